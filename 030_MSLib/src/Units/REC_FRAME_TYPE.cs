namespace MSLib.Units
{
    /// <summary>
    /// Defines the types of recording frames.
    /// </summary>
    public enum REC_FRAME_TYPE
    {
        /// <summary>
        /// These are plain choices, not bits: key frames only or all frames.
        /// </summary>
        NONE = 0x00,
        KEY_FRAME = 0x01,
        ALL_FRAMES = 0x02,
    }
}
