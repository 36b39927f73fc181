
namespace ElvoVio.Units
{
    /// <summary>
    /// On/off state; STOP is 0, which is also the default value.
    /// </summary>
    public enum NTP_SERVER_STATUS : int
    {
        STOP = 0,
        START = 1,
    }
}
