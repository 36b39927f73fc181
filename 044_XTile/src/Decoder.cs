using System;
using System.Text;
using System.Runtime.InteropServices;

#pragma warning disable 1591

using CommonLib;
using LogLib;
using Channels = CommonLib.Channels;

namespace XTile
{
    public partial class Decoder : IDisposable
    {
        private CommonLib.Control.TileStatus			m_rStatus;
        private DxLibDirect3D.Format					m_PixFormat;
        
        [DllImport("DecoderLib.dll", EntryPoint = "DEC_CreateVideo2", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DEC_CreateVideo2(int nDecType, int nWidth, int nHeight, int nFourCC, IntPtr pInBuf, int nInLength, ref bool bUseHwAccel);

        [DllImport("DecoderLib.dll", EntryPoint = "DEC_CreateVideoEx2", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DEC_CreateVideoEx2(int nDecType, int nWidth, int nHeight, int nFourCC, IntPtr pInBuf, int nInLength, IntPtr nCamID, int camIdLength, uint nProfile, ref bool bUseHwAccel);
        
        [DllImport("DecoderLib.dll", EntryPoint = "DEC_CreateAudio", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DEC_CreateAudio(int nDecType);
        

        [DllImport("DecoderLib.dll", EntryPoint = "DEC_Release", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DEC_Release(IntPtr hDecID);

        [DllImport("DecoderLib.dll", EntryPoint = "DEC_PushVideo", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DEC_PushVideo(IntPtr hDecID, IntPtr pInBuf, int nInLength, int nFrameType, bool bDeinteraced, bool bDeblocking);

        [DllImport("DecoderLib.dll", EntryPoint = "DEC_GetVideo", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DEC_GetVideo(IntPtr hDecID, int nPitch, IntPtr pOutBuf, int nDevide, bool bDeinteraced, ref int pnOutLength, int nFourCC);

        [DllImport("DecoderLib.dll", EntryPoint = "DEC_DecodeAudio", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DEC_DecodeAudio(IntPtr hDecID, int nKbps, int nHz, IntPtr pInBuf, int nInLength, IntPtr pOutBuf, ref int pnOutLength);
        
        [DllImport("DecoderLib.dll", EntryPoint = "DEC_UseBilinearScaler", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DEC_UseBilinearScaler(IntPtr hDecID, int nUseBilinear);

        [DllImport("DecoderLib.dll", EntryPoint = "DEC_SetMaxCUDACount", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DEC_SetMaxCUDACount(int nMaxCount);

        [DllImport("DecoderLib.dll", EntryPoint = "DEC_GetCreatableCUDACount", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DEC_GetCreatableCUDACount(int nDecType, ref int nCreatedCount);

        [DllImport("FilterLib.dll", EntryPoint = "FLT_CreateDefog", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr FLT_CreateDefog(int Width, int Height);

        [DllImport("FilterLib.dll", EntryPoint = "FLT_RunDefog", CallingConvention = CallingConvention.Cdecl)]
        public static extern void FLT_RunDefog(IntPtr hDefogFltID, IntPtr pInbuf, IntPtr pOutBuf);

        [DllImport("FilterLib.dll", EntryPoint = "FLT_ReleaseDefog", CallingConvention = CallingConvention.Cdecl)]
        public static extern void FLT_ReleaseDefog(IntPtr hDefogFltID);

        [DllImport("FilterLib.dll", EntryPoint = "FLT_CreateStabilizer", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr FLT_CreateStabilizer(int Width, int Height);

        [DllImport("FilterLib.dll", EntryPoint = "FLT_RunStabilizer", CallingConvention = CallingConvention.Cdecl)]
        public static extern int FLT_RunStabilizer(IntPtr hStabilizerFltID, IntPtr pInbuf, IntPtr pOutBuf);

        [DllImport("FilterLib.dll", EntryPoint = "FLT_ReleaseStabilizer", CallingConvention = CallingConvention.Cdecl)]
        public static extern void FLT_ReleaseStabilizer(IntPtr hStabilizerFltID);

        public Object				m_hDecoderLock			= new Object();
        public IntPtr				m_pVDecID				= IntPtr.Zero;
        private IntPtr				m_pADecID				= IntPtr.Zero;
        private ushort				m_nSequence             = 0;

        public Object				m_hDefogFLTLock			= new Object();
        private IntPtr				m_pDefogFLTID			= IntPtr.Zero;

        public Object				m_hStabilizerFLTLock	= new Object();
        private IntPtr				m_pStabilizerFLTID		= IntPtr.Zero;
        private byte[]				m_bt_StabilizerOut		= null;
        private int					m_nStabilizerPassedFrameCnt = 0;

        public UInt32				m_nFourCC               = 0;
        private bool				m_bWaitNextIFrame       = false;


        public CODEC_TYPE			m_nVideoCodec			= 0;
        public CODEC_TYPE			m_nAudioCodec			= 0;
        public ushort				m_nWidth				= 0;
        public ushort				m_nHeight				= 0;
        private int					m_nPbSpeed				= 0;
		public int					m_nDecType				= 0;
		public bool					m_bHwAccel				= false;

		public FRAME_TYPE			m_nDecodingFrameType;
		public ushort				m_nDecodingFrameIGroupCount;
		public ushort				m_nDecodingFramePGroupCount;
		public ushort				m_nDecodingFrameFrameRate;
		public uint					m_nDecodingFrameTimeStamp;
		public SYSTEM_TIME			m_tDecodingFrameRecTime;
		public int					m_nDecodingFrameLength;

		private Byte[]				m_btAudioBuf = new Byte[0];
        private Object				m_hAudioBufLock = new Object();

        static public Int32			nTotalVideoSize =  0;
        static public Object 	    hVideoSizeLock = new Object();

        public MAN_TYPE				m_nViewerType = MAN_TYPE.PLAYER;

        public Decoder(CommonLib.Control.TileStatus Status, DxLibDirect3D.Format PixFormat)
        {
            this.m_rStatus   = Status;
            this.m_PixFormat = PixFormat;
        }

        ~Decoder()
        {
            Release();
        }

        public void Dispose()
        {
            Release();
        }

        public void Release()
        {
            lock (m_hDecoderLock)
            {
                if (m_pVDecID != IntPtr.Zero) DEC_Release(m_pVDecID);
                m_pVDecID = IntPtr.Zero;

                if (m_pADecID != IntPtr.Zero) DEC_Release(m_pADecID);
                m_pADecID = IntPtr.Zero;
            }
            m_nSequence  = 0;
            m_nWidth     = 0;
            m_nHeight    = 0;
            m_nVideoCodec = 0;
            m_nAudioCodec = 0;

            ReleaseDefog();
            ReleaseStabilizer();
        }

        /// <summary>
        /// Counts this decoder's picture size (in pixels) into the total that all tiles decode;
        /// true when the new size would take the total past what the tiles may decode (as many
        /// full-HD pictures as there are tiles), in which case nothing is counted.
        /// </summary>
        private bool CheckTotalVideo(int framem_nWidth, int framem_nHeight)
        {
            lock (hVideoSizeLock)
            {
                int nSize = framem_nWidth * framem_nHeight;
                if (nTotalVideoSize - m_nCountedVideoSize + nSize > DEF_VALUE.MAX_TOTAL_TILE_NUM * 1920 * 1080)
                    return true;
                nTotalVideoSize += nSize - m_nCountedVideoSize;
                m_nCountedVideoSize = nSize;
                return false;
            }
        }


        /// <summary>Takes this decoder's picture size back out of the total.</summary>
        public void ResetTotalVideo()
        {
            lock (hVideoSizeLock)
            {
                nTotalVideoSize -= m_nCountedVideoSize;
                m_nCountedVideoSize = 0;
            }
        }

        public void CreateDefog()
        {
            ReleaseDefog();
            lock (m_hDefogFLTLock)
            {
                m_pDefogFLTID = FLT_CreateDefog(m_nWidth, m_nHeight);
            }
        }

        public void RunDefog(IntPtr pInbuf, IntPtr pOutBuf)
        {
            lock (m_hDefogFLTLock)
            {
                if (m_pDefogFLTID == IntPtr.Zero) return;
                FLT_RunDefog(m_pDefogFLTID, pInbuf, pOutBuf);
            }
        }

        public void ReleaseDefog()
        {
            lock (m_hDefogFLTLock)
            {
                if (m_pDefogFLTID != IntPtr.Zero) FLT_ReleaseDefog(m_pDefogFLTID);
                m_pDefogFLTID = IntPtr.Zero;
            }
        }

        public void CreateStabilizer()
        {
            ReleaseStabilizer();

            lock (m_hStabilizerFLTLock)
            {
                m_pStabilizerFLTID = FLT_CreateStabilizer(m_nWidth, m_nHeight);
                m_bt_StabilizerOut = new byte[m_nWidth * m_nHeight * 4];
                m_nStabilizerPassedFrameCnt = 0;
            }
        }

        public unsafe void RunStabilizer(IntPtr pInbuf, IntPtr pOutBuf)
        {
            int nRet = 0;
            IntPtr pStabilizerOut;

            lock (m_hStabilizerFLTLock)
            {
                if (m_pStabilizerFLTID == IntPtr.Zero) return;
                if (m_bt_StabilizerOut == null) return;

                if (pInbuf == pOutBuf)
                {
                    fixed (byte* pCharStabilizerOut = m_bt_StabilizerOut)
                    {
                        pStabilizerOut = new IntPtr((void*)pCharStabilizerOut);
                        nRet = FLT_RunStabilizer(m_pStabilizerFLTID, pInbuf, pStabilizerOut);
                        if (nRet == 1)
                        {
                            if (m_nStabilizerPassedFrameCnt > 10)
                            {
                                Marshal.Copy(m_bt_StabilizerOut, 0, pOutBuf, m_bt_StabilizerOut.Length);
                            }
                            else
                            {
                                m_nStabilizerPassedFrameCnt++;
                            }
                        }
                    }
                }
                else
                {
                    FLT_RunStabilizer(m_pStabilizerFLTID, pInbuf, pOutBuf);
                }
            }
        }

        public void ReleaseStabilizer()
        {
            lock (m_hStabilizerFLTLock)
            {
                if (m_pStabilizerFLTID != IntPtr.Zero) FLT_ReleaseStabilizer(m_pStabilizerFLTID);
                m_pStabilizerFLTID = IntPtr.Zero;
                m_bt_StabilizerOut = null;
            }
        }

		public int GetDecoderType(CODEC_TYPE nType)
		{
			int nDecType;

			switch (nType)
			{
				case CODEC_TYPE.H264: nDecType = 2; break;
				case CODEC_TYPE.H264V2: nDecType = 2; break;
				case CODEC_TYPE.H265: nDecType = 2; break;
				case CODEC_TYPE.H265V2: nDecType = 1; break;
				case CODEC_TYPE.MPEG4: nDecType = 1; break;
				case CODEC_TYPE.JPEG: nDecType = 3; break;
				case CODEC_TYPE.VIDEO_JPEG: nDecType = 2; break;
				case CODEC_TYPE.VIDEO_JPEG2000: nDecType = 4; break;
				case CODEC_TYPE.AV1: nDecType = 5; break;
				case CODEC_TYPE.AV1V2: nDecType = 6; break;
				default: nDecType = 0; break;
			}

			return nDecType;
		}
		
        public bool CheckCreatableHwAccelDecoder(CODEC_TYPE nType, int nWidth, int nHeight, SCREEN_TYPE nScreenType, int nPbSpeed)
		{
		    int nDecType       = GetDecoderType(nType);
			int nCreatableCUDA = 0;

			if (Channels.DataCenter.GetInstance().SysInfo.m_bUseCUDADecoder == false) return false;
            if (nScreenType == SCREEN_TYPE.MINI_PIP_SCREEN) return false;
            if (nPbSpeed == 0) return false;
            DEC_SetMaxCUDACount(Channels.DataCenter.GetInstance().SysInfo.m_nCUDADecChannelCnt);
			if (DEC_GetCreatableCUDACount(nDecType, ref nCreatableCUDA) <= 0) return false;
			
			return true;
		}

        public int GetVideoFrame(int nPitch, IntPtr pOutBuf, int nDivide, bool bInterlaceScan, ref int nOutLen, UInt32 nFourCC)
        {
            int nRet = 0;

            lock (m_hDecoderLock)
            {
                if (m_pVDecID != IntPtr.Zero)
                {
                    nRet = DEC_UseBilinearScaler(m_pVDecID, 1);
                    if ((nRet = DEC_GetVideo(m_pVDecID, nPitch, pOutBuf, nDivide, bInterlaceScan, ref nOutLen, (int)nFourCC)) == 0)
                    {
                        this.m_bWaitNextIFrame = false;
                    }
                    else
                    {
                        LogManager.OutputDebugString(LOG_LEVEL.LEVEL_ERROR, this, string.Format("[ERROR] GetVideo Failed: nPitch[{0}] nDivide[{1}] nOutLen[{2}] UID[{3}] Stream[{4}] Decoder[{5}]", nPitch, nDivide, nOutLen, this.m_rStatus.m_CamUuid, this.m_rStatus.m_nStreamType, this.m_pVDecID), SUB_LOG_TYPE.VIDEO);
                        this.m_bWaitNextIFrame = true;
                        nRet = 65535;     // Failure
                    }
                }
                else
                {
                    this.m_bWaitNextIFrame = true;
                    nRet = 4128;
                }
            }

            return nRet;
        }

        private void ConvertPictureFormatToRGB24(int nWidth, int nHeight, DxLibDirect3D.Format PixFormat, byte[] btSrc, ref byte[] btDest)
        {
            if (PixFormat == DxLibDirect3D.Format.A8R8G8B8 || PixFormat == DxLibDirect3D.Format.X8R8G8B8)
            {
                for (int x = 0; x < nHeight; x++)
                {
                    for (int i = 0; i < nWidth; i++)
                    {
                        btDest[x * nWidth * 3 + i * 3] = btSrc[x * nWidth * 4 + i * 4];
                        btDest[x * nWidth * 3 + i * 3 + 1] = btSrc[x * nWidth * 4 + i * 4 + 1];
                        btDest[x * nWidth * 3 + i * 3 + 2] = btSrc[x * nWidth * 4 + i * 4 + 2];

                    }
                }
            }
            else if (PixFormat == DxLibDirect3D.Format.R8G8B8)
            {
                System.Buffer.BlockCopy(btSrc, 0, btDest, 0x00000000, btDest.Length);
            }
            else if (m_PixFormat == DxLibDirect3D.Format.R5G6B5)
            {
                for (int x = 0; x < nHeight; x++)
                {
                    for (int i = 0; i < nWidth; i++)
                    {
                        int nLowByte = btSrc[x * nWidth * 2 + i * 2];
                        int nHighByte = btSrc[x * nWidth * 2 + i * 2 + 1];
                        int n = (nHighByte << 8) + nLowByte;

                        btDest[x * nWidth * 3 + i * 3 + 2] = (byte)((n >> 11) * 8);
                        btDest[x * nWidth * 3 + i * 3 + 1] = (byte)((n >> 5 & 0x0000003F) * 4);
                        btDest[x * nWidth * 3 + i * 3] = (byte)((n & 0x0000001F) * 8);
                    }
                }
            }
            else if (m_PixFormat == DxLibDirect3D.Format.X1R5G5B5)
            {
                for (int x = 0; x < nHeight; x++)
                {
                    for (int i = 0; i < nWidth; i++)
                    {
                        int nLowByte = btSrc[x * nWidth * 2 + i * 2];
                        int nHighByte = btSrc[x * nWidth * 2 + i * 2 + 1];
                        int n = (nHighByte << 8) + nLowByte;

                        btDest[x * nWidth * 3 + i * 3 + 2] = (byte)((n >> 10 & 0x0000001F) * 8);
                        btDest[x * nWidth * 3 + i * 3 + 1] = (byte)((n >> 5 & 0x0000001F) * 8);
                        btDest[x * nWidth * 3 + i * 3] = (byte)((n & 0x0000001F) * 8);
                    }
                }
            }
        }

        // AAC - ADTS
        public int Get_AAC_SampleFrequency(AudioFrame frame)
        {
            switch (frame.m_nSampling)
            {
                case 0: return 96000;
                case 1: return 88200;
                case 2: return 64000;
                case 3: return 48000;
                case 4: return 44100;
                case 5: return 32000;
                case 6: return 24000;
                case 7: return 22050;
                case 8: return 16000;
                case 9: return 12000;
                case 10: return 11025;
                case 11: return 8000;
                case 12: return 7350;
                default: return 0;
            }
        }

        public ushort nSequence
        {
            get { return m_nSequence; }
        }

        public bool bWaitNextIFrame
        {
            get { return m_bWaitNextIFrame; }
            set { m_bWaitNextIFrame = value; }
        }

        public int nWidth
        {
            get { return (int)m_nWidth; }
        }

        public int nHeight
        {
            get { return (int)m_nHeight; }
        }

        public CommonLib.CODEC_TYPE nVideoCodec
        {
            get { return m_nVideoCodec; }
        }

        public int PushVideoFrame(IntPtr pInBuf, int nInLength, int nFrameType, bool bDeinteraced, bool bDeblock)
        {
            int nRet = 0, pic_unit_size_max_flag = -1, pic_unit_size_plus128 = -1;
            ushort tmp_mb_x = 0, tmp_mb_y = 0;
            byte tmp_sps_mb_y_flag = 0, field_pic_flag = 0, frame_mbs_only_flag = 0;
            byte[] btRecvFrameHead = new byte[FrameHead.SIZE];                       // pcodec.h FrameHead

            this.m_nDecodingFrameLength = nInLength;

            if (pInBuf == IntPtr.Zero || nInLength < FrameHead.SIZE)
            {
                m_bWaitNextIFrame = true;
                return 1;
            }

            // Copy Read Frame Header
            Marshal.Copy(pInBuf, btRecvFrameHead, 0, FrameHead.SIZE);

            this.m_nDecodingFrameType =((FrameHead)pInBuf.GetStructure(typeof(FrameHead))).m_nFrameType;

            if (this.m_nDecodingFrameType == FRAME_TYPE.VIDEO_I_FRAME)
            {
                if (XTile.IsTranscodingCam(m_rStatus.m_bReceiveMobileStream))
                {
                    if (btRecvFrameHead[19] == (byte)DvrConfig.VideoFrameFlag.H264_STREAM)
                    {
                        pInBuf = pInBuf + FrameHead.SIZE;
                        nInLength -= FrameHead.SIZE;

                        nRet = BitReader.get_H264_SPS_Info(pInBuf, nInLength, out tmp_mb_x, out tmp_mb_y, out tmp_sps_mb_y_flag, out field_pic_flag, out frame_mbs_only_flag, out pic_unit_size_max_flag, out pic_unit_size_plus128);
                        if (nRet <= 0)
                        {
                            m_bWaitNextIFrame = false;
                            return nRet;
                        }

                        pInBuf = pInBuf - FrameHead.SIZE;
                        nInLength += FrameHead.SIZE;
                    }
                }
                else
                {
					if (m_rStatus.m_nVideoCodec == CODEC_TYPE.H264)
					{
						pInBuf = pInBuf + FrameHead.SIZE;
						nInLength -= FrameHead.SIZE;

						nRet = BitReader.get_H264_SPS_Info(pInBuf, nInLength, out tmp_mb_x, out tmp_mb_y, out tmp_sps_mb_y_flag, out field_pic_flag, out frame_mbs_only_flag, out pic_unit_size_max_flag, out pic_unit_size_plus128);
						if (nRet <= 0)
						{
							m_bWaitNextIFrame = false;
							return nRet;
						}

						pInBuf = pInBuf - FrameHead.SIZE;
						nInLength += FrameHead.SIZE;
					}
					if (m_rStatus.m_nVideoCodec == CODEC_TYPE.H265 || m_rStatus.m_nVideoCodec == CODEC_TYPE.H265V2)
					{
						pInBuf = pInBuf + FrameHead.SIZE;
						nInLength -= FrameHead.SIZE;

						nRet = BitReader.get_H265_SPS_Info(pInBuf, nInLength, out tmp_sps_mb_y_flag, out pic_unit_size_max_flag, out pic_unit_size_plus128);
						if (nRet <= 0)
						{
							m_bWaitNextIFrame = false;
						}

						pInBuf = pInBuf - FrameHead.SIZE;
						nInLength += FrameHead.SIZE;
					}
				}
        
		        if (pic_unit_size_plus128 == 1 && pic_unit_size_max_flag == 1)
		        {
			        g_pic_unit_size = 128;
			        g_mb_y_flag = tmp_sps_mb_y_flag;
			        g_frame_mbs_only_flag = frame_mbs_only_flag;
		        }
		        else if (pic_unit_size_plus128 == 1 && pic_unit_size_max_flag == 0)
		        {
			        g_pic_unit_size = 32;
			        g_mb_y_flag = tmp_sps_mb_y_flag;
			        g_frame_mbs_only_flag = frame_mbs_only_flag;
		        }
		        else if (pic_unit_size_plus128 == 0 && pic_unit_size_max_flag == 0)
		        {
			        g_pic_unit_size = 8;
			        g_mb_y_flag = tmp_sps_mb_y_flag;
			        g_frame_mbs_only_flag = frame_mbs_only_flag;
		        }
	        }

            m_bWaitNextIFrame = false;

            if (m_nWidth != XTile.RECV_WIDTH || m_nHeight != XTile.RECV_HEIGHT)
            {
                m_nWidth = XTile.RECV_WIDTH;
                m_nHeight = XTile.RECV_HEIGHT;

                if (XTile.IsTranscodingCam(m_rStatus.m_bReceiveMobileStream))
                {
                    this.m_nVideoCodec = CODEC_TYPE.H264;
                }
                else
                {
                    this.m_nVideoCodec = m_rStatus.m_nVideoCodec;
                }
                if (CheckTotalVideo(m_nWidth, m_nHeight) == true)
                {
                    m_bWaitNextIFrame = true;
                    return 2;
                }

                m_nSequence = 0;

                if (m_pVDecID != IntPtr.Zero)
                {
#if _VIEWER
					if (m_nViewerType != MAN_TYPE.MASTER && m_nViewerType != MAN_TYPE.CLIENT)
						DEC_Release(m_pVDecID);
#else
					DEC_Release(m_pVDecID);
#endif
					m_pVDecID = IntPtr.Zero;
                }

				if (Channels.DataCenter.GetInstance().SysInfo.m_bDefog == true)
				{
					this.CreateDefog();
				}

				if (Channels.DataCenter.GetInstance().SysInfo.m_bStabilizer == true)
				{
					this.CreateStabilizer();
				}
            }

            m_nSequence = ((FrameHead)pInBuf.GetStructure(typeof(FrameHead))).m_nDataSequence;
            m_nFourCC = 0;
            m_nPbSpeed = Channels.DataCenter.GetInstance().SysInfo.m_bPlaySpeed;

            // Video Profile Table If (XProfile)
            uint nProfile = (uint)DvrDefine.XPROFILES.XPROFILE_NONE;
            Level enLevel = Level.LEVEL_AUTO;
            if (m_nViewerType != MAN_TYPE.LIVECLIENT)
            {
                nProfile = Channels.DataCenter.GetInstance().SysInfo.m_XProfile;
                enLevel = Channels.DataCenter.GetInstance().SysInfo.m_LevelMode;
            }
            int nDecType = GetDecoderType(m_nVideoCodec);

            bool bCreatableHwAccel = CheckCreatableHwAccelDecoder(m_nVideoCodec, m_nWidth, m_nHeight, m_rStatus.m_nScreenType, m_nPbSpeed);
            if (bCreatableHwAccel == true && m_pVDecID == IntPtr.Zero)
            {
                var camIdBytes = ASCIIEncoding.ASCII.GetBytes("");
                var camId = Marshal.AllocHGlobal(camIdBytes.Length);
                Marshal.Copy(camIdBytes, 0, camId, camIdBytes.Length);
                try
                {
                    m_pVDecID = FacilityLib.FacilityLib.CreateVideoDecodeWithChunkHeader(this.nVideoCodec, nDecType, m_nWidth, m_nHeight, (int)m_nFourCC, pInBuf, nInLength, ref m_bHwAccel, (int)nProfile, enLevel, true, camId, m_rStatus.m_UuidSize);
                }
                finally
                {
                    Marshal.FreeHGlobal(camId);
                }
            }
            if (m_pVDecID == IntPtr.Zero)
            {
                bool bDummy = false;
                var camIdBytes = ASCIIEncoding.ASCII.GetBytes("");
                var camId = Marshal.AllocHGlobal(camIdBytes.Length);
                Marshal.Copy(camIdBytes, 0, camId, camIdBytes.Length);
                try
                {
                    m_pVDecID = FacilityLib.FacilityLib.CreateVideoDecodeWithChunkHeader(this.nVideoCodec, nDecType, m_nWidth, m_nHeight, (int)m_nFourCC, pInBuf, nInLength, ref bDummy, (int)nProfile, enLevel, false, camId, m_rStatus.m_UuidSize);
                }
                finally
                {
                    Marshal.FreeHGlobal(camId);
                }
                m_bHwAccel = false;
            }

            if (m_pVDecID == IntPtr.Zero) return 2;

            nRet = DEC_PushVideo(m_pVDecID, pInBuf, nInLength, nFrameType, bDeinteraced, bDeblock);
            if (nRet != 0)
            {
                if (nRet == 4103)   // E_NEED_RESET_DECODER
                {
                    m_bWaitNextIFrame = true;
                    return 2;
                }
                else
                {
                    LogManager.OutputDebugString(LOG_LEVEL.LEVEL_NORMAL, this, string.Format("[WARNING] DEC_PushVideo Failed: [uid:{0}][codec:{1}][nDecType:{2}][width:{3}][Height:{4}][FourCC:{5}][StreamCount{6}][teardown:{7}][Length:{8}]", this.m_rStatus.m_CamUuid, m_nVideoCodec, nDecType, m_nWidth, m_nHeight, (int)m_nFourCC, m_rStatus.m_nStreamCnt, m_rStatus.m_bTearDown, nInLength), SUB_LOG_TYPE.VIDEO);
                    m_bWaitNextIFrame = true;
                    return nRet;
                }
            }

            return 0;
        }
    }
}
