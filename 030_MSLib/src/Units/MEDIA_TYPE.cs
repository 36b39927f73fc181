namespace MSLib.Units
{
    /// <summary>
    /// Defines the media types supported by the system.
    /// </summary>
    public enum MEDIA_TYPE
    {
        /// <summary>
        /// BACKUP_END follows the media kinds as a plain number. It is not a bit.
        /// </summary>
        NONE = 0x00,
        VIDEO = 0x01,
        AUDIO = 0x02,
        BACKUP_END = 0x03
    }
}
