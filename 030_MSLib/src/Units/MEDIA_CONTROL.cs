namespace MSLib.Units
{
    /// <summary>
    /// Defines the media control commands.
    /// </summary>
    public enum MEDIA_CONTROL
    {
        /// <summary>
        /// STOP is zero, so an uninitialised value means STOP. 0x05 to 0x0F are unused, and the
        /// talk commands start at 0x10.
        /// </summary>
        STOP = 0x00,
        PLAY = 0x01,
        SLOW_PLAY = 0x02,
        SEEK = 0x03,
        STEP = 0x04,
        TALK_START = 0x10,
        TALK_STOP = 0x11,
        TALK_SEND = 0x12
    }
}
