namespace XTile
{
    public partial class Decoder
    {
        /// <summary>
        /// What the last key frame's sequence header said (PushVideoFrame): the coding-unit size
        /// class (8, 32 or 128), whether the height is cropped, and frame (not field) coding.
        /// </summary>
        public static int g_pic_unit_size = 0;
        public static byte g_mb_y_flag = 0;
        public static byte g_frame_mbs_only_flag = 0;

        /// <summary>The picture size (pixels) this decoder has counted into nTotalVideoSize.</summary>
        private int m_nCountedVideoSize = 0;
    }
}
