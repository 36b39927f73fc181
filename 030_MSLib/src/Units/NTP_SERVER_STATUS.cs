namespace MSLib.Units
{
    /// <summary>
    /// Defines the status of the NTP server.
    /// </summary>
    public enum NTP_SERVER_STATUS
    {
        /// <summary>
        /// STOP is zero and is therefore the default.
        /// </summary>
        STOP = 0x00,
        START = 0x01,
    }
}
