namespace MSLib.Units
{
    /// <summary>
    /// Defines the types of video frames.
    /// </summary>
    public enum FRAME_TYPE
    {
        /// <summary>
        /// Zero is the default and means no frame type. The values are sequential, not bits, so
        /// they cannot be combined.
        /// </summary>
        NONE = 0x00,
        I_FRAME = 0x01,
        P_FRAME = 0x02,
        B_FRAME = 0x03,
    }
}
