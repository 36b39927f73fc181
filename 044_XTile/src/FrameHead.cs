using System;
using System.Runtime.InteropServices;
using CommonLib;

namespace XTile
{
    /// <summary>
    /// The 20-byte head in front of every video frame the decoder takes (pcodec.h FrameHead):
    /// frame type, sequence, size, time stamp and length; byte 19 flags the stream kind
    /// (DvrConfig.VideoFrameFlag).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FrameHead
    {
        public FRAME_TYPE m_nFrameType;     // 0
        public ushort m_nDataSequence;      // 2
        public ushort m_nWidth;             // 4
        public ushort m_nHeight;            // 6
        public uint m_nTimeStamp;           // 8
        public uint m_nDataLength;          // 12
        public ushort m_nFrameRate;         // 16
        public byte m_nCodec;               // 18
        public byte m_nVideoFlag;           // 19

        public const int SIZE = 20;
    }

    public static class PtrExtension
    {
        /// <summary>Reads a structure of the given type from unmanaged memory.</summary>
        public static object GetStructure(this IntPtr ptr, Type type)
        {
            return Marshal.PtrToStructure(ptr, type);
        }
    }

    /// <summary>Stream flags of the recorder (DVR) protocol.</summary>
    public static class DvrConfig
    {
        public enum VideoFrameFlag : byte
        {
            NONE = 0,
            H264_STREAM = 1,
            H265_STREAM = 2,
        }
    }

    /// <summary>Video profiles of the recorder (DVR) protocol.</summary>
    public static class DvrDefine
    {
        public enum XPROFILES : uint
        {
            XPROFILE_NONE = 0,
        }
    }

    /// <summary>
    /// State of the tile engine: the picture size of the frame being decoded on this thread (the
    /// received frame's, or what its sequence header says: BitReader), and which streams come
    /// transcoded.
    /// </summary>
    public static class XTile
    {
        [ThreadStatic] public static ushort RECV_WIDTH;
        [ThreadStatic] public static ushort RECV_HEIGHT;

        /// <summary>A stream sent for mobile clients is transcoded to H.264 by the server.</summary>
        public static bool IsTranscodingCam(bool bReceiveMobileStream)
        {
            return bReceiveMobileStream;
        }
    }
}
