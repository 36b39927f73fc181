namespace MSLib.Units
{
    /// <summary>
    /// Defines the range types for holidays.
    /// </summary>
    public enum HOLIDAY_RANGE_TYPE
    {
        /// <summary>
        /// UNLIMITED, COUNT and END are sequential choices, not bits, and only one applies at a
        /// time.
        /// </summary>
        NONE = 0x00,
        UNLIMITED = 0x01,
        COUNT = 0x02,
        END = 0x03,
    }
}
