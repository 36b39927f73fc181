/*
 * Defines codec identifiers and two fixed-size header records, a metadata header and a video-frame
 * header, laid out field by field for interop marshaling. Both structs use C#'s default sequential
 * layout, and their inline string and arrays have fixed sizes, so each marshals to a constant byte
 * length.
 */
using System.Runtime.InteropServices;

namespace CommonLib.Backup
{
    /// <summary>
    /// Every value is a distinct single bit, so codecs can be tested or combined as a mask,
    /// although the enum carries no Flags attribute.
    /// </summary>
    public enum XNSE_MEDIA_CODEC : uint
    {
        XNSE_CODEC_UNKNOWN = 0u,
        XNSE_CODEC_JPEG = 1u,
        XNSE_CODEC_MJPEG = 2u,
        XNSE_CODEC_MP4V = 4u,
        XNSE_CODEC_MP4V_ASP = 8u,
        XNSE_CODEC_PENTA = 16u,
        XNSE_CODEC_SOLO = 32u,
        XNSE_CODEC_H264 = 64u,
        XNSE_CODEC_HIKMPG = 128u,
        XNSE_CODEC_H265 = 1024u,
        XNSE_CODEC_VP8 = 2048u,
        XNSE_CODEC_G711 = 65536u,
        XNSE_CODEC_G726 = 131072u,
        XNSE_CODEC_PCM = 262144u,
        XNSE_CODEC_G726_504X = 524288u,
        XNSE_CODEC_IMA_ADPCM = 1048576u,
        XNSE_CODEC_G723 = 2097152u,
        XNSE_CODEC_G723_SVR = 4194304u,
        XNSE_CODEC_PCM_WESP = 8388608u,
        XNSE_CODEC_G726_SNR = 16777216u,
        XNSE_CODEC_DVI4_HISILICON = 33554432u,
        XNSE_CODEC_G711U_HISILICON = 67108864u,
        XNSE_CODEC_G726_VER = 134217728u,
        XNSE_CODEC_G711_IPCAM = 268435456u,
        XNSE_CODEC_AAC = 536870912u,
    }

    /// <summary>
    /// Marshaled size is 224 bytes: 8 name bytes, seven uints (28), 172 zone bytes, two uints (8)
    /// and 8 reserved bytes.
    /// </summary>
    public struct XNS_METADATA_HEADER
    {
        /// <summary>
        /// Default ANSI marshaling makes this 8 bytes inline, and the terminator leaves at most 7
        /// characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string vendor_name;
        public uint major_ver;
        public uint minor_ver;
        public uint header_size;
        public uint media_type;
        public uint time_stamp;
        public uint camera_index;
        public uint frame_size;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 172)]
        public byte[] time_zone;
        public uint content_type;
        public uint rec_time;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public uint[] reserved;
    }

    /// <summary>
    /// Marshaled size is 296 bytes, and all uint fields fall on 4-byte offsets.
    /// </summary>
    public struct XNS_VIDEO_HEADER
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string vendor_name;
        public uint major_ver;
        public uint minor_ver;
        public uint header_size;
        public uint media_type;
        public uint camera_index;
        /// <summary>
        /// The enum's uint base type makes this a 4-byte field, like its neighbours.
        /// </summary>
        public XNSE_MEDIA_CODEC codec_type;
        public uint replay_sequence;
        public uint time_stamp;
        public uint frame_size;
        public uint frame_type;
        /// <summary>
        /// These four bytes fill one 4-byte slot, which keeps frame_rate at offset 52.
        /// </summary>
        public byte igroup_count;
        public byte pgroup_count;
        public byte exist_bframe;
        public byte reserved1;
        public uint frame_rate;
        public uint is_audiosrc;
        public uint is_videoloss;
        public uint is_alarm;
        public uint is_motion;
        public uint is_motion_region;
        public uint frame_width;
        public uint frame_height;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 172)]
        public byte[] time_zone;
        public uint rec_time;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public uint[] water_mark;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public uint[] reserved;
    }
}
