namespace MSLib.Units
{
    /// <summary>
    /// Defines the execution options for processes or commands.
    /// </summary>
    public enum EXECUTE_OPTION_TYPE
    {
        NONE = 0x00,
        OPTION_WAIT = 0x01,
        OPTION_HIDDEN = 0x02,
    }
}
