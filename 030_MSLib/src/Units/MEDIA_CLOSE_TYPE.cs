namespace MSLib.Units
{
    /// <summary>
    /// Defines the reasons for closing a media session.
    /// </summary>
    public enum MEDIA_CLOSE_TYPE
    {
        /// <summary>
        /// Zero is the default. The other values record which side closed the media session.
        /// </summary>
        NONE = 0x00,
        BY_CLIENT = 0x01,
        BY_MYSELF = 0x02,
    }
}
