namespace MSLib.Units
{
    /// <summary>
    /// Defines the types of record deletion options.
    /// </summary>
    public enum RECORD_DELETE_TYPE
    {
        NONE = 0x00,
        ALL = 0x01,
        DAY_BEFORE = 0x02,
        DAY_AFTER_ALL = 0x03,
    }
}
