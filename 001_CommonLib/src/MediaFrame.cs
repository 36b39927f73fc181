using System;

namespace CommonLib
{
    /// <summary>
    /// One media frame as received from a gateway or read from a backup file: the frame bytes,
    /// its codec, sequence number, recording time and time stamp (ms).
    /// </summary>
    [Serializable]
    public class BaseFrame : BaseObj
    {
        public MEDIA_TYPE m_nMediaType;
        public CODEC_TYPE m_nCodecType;
        public uint m_nSequence;
        public SYSTEM_TIME m_tRecTime;
        public uint m_nTimeStamp;
        public byte[] m_btFrame;

        public BaseFrame(MEDIA_TYPE nMediaType)
        {
            m_nMediaType = nMediaType;
        }

        public int nLength
        {
            get { return m_btFrame == null ? 0 : m_btFrame.Length; }
        }
    }

    [Serializable]
    public class VideoFrame : BaseFrame
    {
        public FRAME_TYPE m_nFrameType;
        public ushort m_nWidth;
        public ushort m_nHeight;
        public int m_nFrameRate;
        public int m_nIGroupCount;
        public int m_nPGroupCount;
        public bool m_bATCEnable;

        public VideoFrame()
            : base(MEDIA_TYPE.VIDEO)
        {
        }

        public VideoFrame(MEDIA_TYPE nMediaType)
            : base(nMediaType)
        {
        }

        /// <summary>A copy with its own frame bytes.</summary>
        public VideoFrame Copy()
        {
            VideoFrame frame = (VideoFrame)MemberwiseClone();
            if (m_btFrame != null)
                frame.m_btFrame = (byte[])m_btFrame.Clone();
            return frame;
        }
    }

    [Serializable]
    public class AudioFrame : BaseFrame
    {
        public int m_nChannel;
        public ushort m_nSampling;
        public ushort m_nBits;

        public AudioFrame()
            : base(MEDIA_TYPE.AUDIO)
        {
        }
    }

    /// <summary>
    /// Event, text or POS data carried beside the video.
    /// </summary>
    [Serializable]
    public class MetaFrame : BaseFrame
    {
        public MetaFrame(MEDIA_TYPE nMediaType)
            : base(nMediaType)
        {
        }

        /// <summary>A metadata frame (008 builds POS receipts from them).</summary>
        public MetaFrame()
            : base(MEDIA_TYPE.METADATA)
        {
        }
    }
}
