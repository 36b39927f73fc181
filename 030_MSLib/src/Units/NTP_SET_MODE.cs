namespace MSLib.Units
{
    /// <summary>
    /// Defines the modes for setting the NTP server.
    /// </summary>
    public enum NTP_SET_MODE
    {
        /// <summary>
        /// Zero is not defined, so an unset value matches neither mode.
        /// </summary>
        ADDRESS = 0x01,
        MANUAL = 0x02,
    }
}
