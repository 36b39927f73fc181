namespace MSLib.Units
{
    /// <summary>
    /// Defines the cycle types for holidays.
    /// </summary>
    public enum HOLIDAY_CYCLE_TYPE
    {
        /// <summary>
        /// Values run in order from DAY to YEAR and are not bits. Zero is the default when no cycle
        /// is set.
        /// </summary>
        NONE = 0x00,
        DAY = 0x01,
        WEEK = 0x02,
        MONTH = 0x03,
        YEAR = 0x04,
    }
}
