using System;
using System.Runtime.InteropServices;
using CommonLib;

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

        /// <summary>DecoderLib's audio type for a codec (the numbering the talk encoder uses); 0 when none.</summary>
        private static int GetAudioDecoderType(CODEC_TYPE nCodec)
        {
            switch (nCodec)
            {
                case CODEC_TYPE.AUDIO_XIPH_SPEEX: return 4096;
                case CODEC_TYPE.AUDIO_G711_ULAW: return 4097;
                case CODEC_TYPE.AUDIO_IMA_ADPCM: return 4098;
                case CODEC_TYPE.AUDIO_WM9: return 4099;
                case CODEC_TYPE.AUDIO_XIPH_VORBIS: return 4100;
                case CODEC_TYPE.AUDIO_G726_32K: return 4102;
                case CODEC_TYPE.AUDIO_G711_ALAW: return 4103;
                default: return 0;
            }
        }

        /// <summary>
        /// Decodes one audio frame to 16-bit PCM (for the speaker); null when its codec cannot be
        /// decoded. The audio decoder is made on the first frame and again when the codec changes.
        /// </summary>
        public byte[] DecodeAudio(AudioFrame frame, out int nSampleRate)
        {
            nSampleRate = frame.m_nSampling > 1000 ? frame.m_nSampling : 8000;
            if (frame.m_btFrame == null || frame.m_btFrame.Length == 0)
                return null;
            lock (m_hDecoderLock)
            {
                if (m_pADecID == IntPtr.Zero || m_nAudioCodec != frame.m_nCodecType)
                {
                    if (m_pADecID != IntPtr.Zero) DEC_Release(m_pADecID);
                    int nType = GetAudioDecoderType(frame.m_nCodecType);
                    m_pADecID = nType == 0 ? IntPtr.Zero : DEC_CreateAudio(nType);
                    m_nAudioCodec = frame.m_nCodecType;
                }
                if (m_pADecID == IntPtr.Zero)
                    return null;

                byte[] btOut = new byte[frame.m_btFrame.Length * 8 + 4096];
                int nOutLength = btOut.Length;
                GCHandle hIn = GCHandle.Alloc(frame.m_btFrame, GCHandleType.Pinned);
                GCHandle hOut = GCHandle.Alloc(btOut, GCHandleType.Pinned);
                int nRet;
                try
                {
                    nRet = DEC_DecodeAudio(m_pADecID, 32, nSampleRate, hIn.AddrOfPinnedObject(), frame.m_btFrame.Length, hOut.AddrOfPinnedObject(), ref nOutLength);
                }
                finally
                {
                    hIn.Free();
                    hOut.Free();
                }
                if (nRet != 0 || nOutLength <= 0)
                    return null;
                Array.Resize(ref btOut, nOutLength);
                return btOut;
            }
        }
    }
}
