
namespace ElvoVio.Units
{
    /// <summary>
    /// Numbered from 1, so a default of 0 matches neither mode.
    /// </summary>
    public enum NTP_SET_MODE : int
    {
        ADDRESS = 1,
        MANUAL = 2,
    }
}
