namespace MSLib.Units
{
    /// <summary>
    /// Defines the status of disk formatting operations.
    /// </summary>
    public enum FORMAT_STATUS
    {
        /// <summary>
        /// Zero is also the value of an uninitialised field of this enum. The member name is used
        /// exactly as spelled.
        /// </summary>
        DISK_FORAMT_NONE = 0x00,
        FORMATTED = 0x01,
        UNFORMATTED = 0x02,
        FORMATTING = 0x03,
    }
}
