/*
 * Decodes compressed video frames into BGRA pixel buffers through a native decoder library, driven
 * by a worker loop. DoDecoding takes MediaObj packets from the head of the shared m_lstMediaObj
 * list and asks GetImageDevideValue for a downscale divisor per frame. It then passes each
 * VideoFrame to ExecuteDecoding, which recreates the native decoder when codec or size changes and
 * calls DecodeFrame to push input and pull an aligned output image. Decoded frames replace the
 * packet's frame list in m_dicBuffer, and clearing m_bDecodingThreadRunning ends the loop and cuts
 * pending decodes short.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using CommonLib;
using LogLib;

namespace PanoramaView
{
    public class Decoder : IDisposable
    {

        #region Member Variables

        /// <summary>
        /// Codec, width and height the native handle was created for; a frame that differs in any
        /// of them makes ExecuteDecoding release and recreate the handle.
        /// </summary>
        private CODEC_TYPE      m_currentCodecType = 0;
        private ushort          m_currentWidth     = 0;
        private ushort          m_currentHeight    = 0;
        /// <summary>
        /// Native decoder handle from DEC_CreateVideo, zero until the first ExecuteDecoding call;
        /// Dispose passes it to DEC_Release.
        /// </summary>
        private IntPtr          m_VideoDecoderHandle = IntPtr.Zero;
        private byte[]          m_OutBuffer;

        /// <summary>
        /// Supplies m_DecodingThreadLocker, which is held while GetImageDevideValue runs.
        /// </summary>
        private PanoramaImageGenerator m_parent;

        public Dele_SendDecodedFrame SendDecodedFrame;

        private DateTime        m_tCurrentDecodingTime;
        /// <summary>
        /// Read at the loop head and between native calls, so clearing it stops the worker within
        /// one frame.
        /// </summary>
        public bool             m_bDecodingThreadRunning;

        /// <summary>
        /// Returns the integer divisor for both dimensions; it must be nonzero, since width, height
        /// and pitch are all divided by it.
        /// </summary>
        public DeleGetImageDevideValue GetImageDevideValue;
        /// <summary>
        /// Input queue consumed from index 0; DoDecoding locks the list itself, so producers must
        /// lock the same object.
        /// </summary>
        public List<MediaObj>   m_lstMediaObj;
        /// <summary>
        /// Decoded packets keyed by m_Uuid; DoDecoding only overwrites keys already present and
        /// never adds new ones.
        /// </summary>
        public Dictionary<Guid, MediaObj> m_dicBuffer;

        public delegate void Dele_SendDecodedFrame(byte[] buffer, VideoFrame originalFrame);
        public delegate int DeleGetImageDevideValue(int nWidth, int nHeight);

        #endregion

        [DllImport("DecoderLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DEC_CreateVideo(int nDecType, int nWidth, int nHeight,
                                                int nFourCC, IntPtr pInBuf,
                                                int nInLength);
        
        [DllImport("DecoderLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DEC_Release(IntPtr hDecID);
        
        [DllImport("DecoderLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DEC_PushVideo(IntPtr hDecID,
                                             IntPtr pInBuf, int nInLength,
                                             int nFrameType,
                                             [In, MarshalAs(UnmanagedType.Bool)] Boolean bDeinteraced, [In, MarshalAs(UnmanagedType.Bool)] Boolean bDeblocking);



        
        [DllImport("DecoderLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DEC_GetVideo(IntPtr hDecID, int nPitch,
                                   IntPtr pOutBuf, int nDevide,
                                   int nInterlaceScan, ref int pnOutLength,
                                   int nFourCC);

        public Decoder( PanoramaImageGenerator parent )
        {
            m_parent = parent;
        }

        public void Dispose()
        {
            Release();
        }

        #region Regular Functions

        private void Release()
        {
            DEC_Release(m_VideoDecoderHandle);
        }

        // return decoded frame.
        public unsafe byte[] ExecuteDecoding(CODEC_TYPE codecType, ushort width, ushort height, byte[] btFrame, FRAME_TYPE frameType, int nDevide)
        {
            byte[] btOutFrame = null;
            int    nMargin = 0;

            #region decoder initiality
            // The first call, or any change of codec or frame size, rebuilds the decoder so its
            // internal size matches the incoming stream.
            if (codecType != m_currentCodecType || width != m_currentWidth || height != m_currentHeight)
            {
                if (m_VideoDecoderHandle != IntPtr.Zero)
                {
                    DEC_Release( m_VideoDecoderHandle );
                }

                int nCodecType;
                // Maps the managed codec enum to the library's integer decoder type; several H.264
                // variants share one value, and any unlisted codec gets 0.
                if ( codecType == CODEC_TYPE.CODEC_TYPE_H264    ) { nCodecType = 7;      }
                else if ( codecType == CODEC_TYPE.CODEC_TYPE_H264_DC ) { nCodecType = 7;      }
                else if ( codecType == CODEC_TYPE.CODEC_TYPE_H264_RM ) { nCodecType = 8;      }
                else if ( codecType == CODEC_TYPE.CODEC_TYPE_H264_VM ) { nCodecType = 8;      }
                else if ( codecType == CODEC_TYPE.CODEC_TYPE_H264_SM ) { nCodecType = 8;      }
                else if ( codecType == CODEC_TYPE.CODEC_TYPE_MPEG4   ) { nCodecType = 6;      }
                else if ( codecType == CODEC_TYPE.CODEC_TYPE_H265    ) { nCodecType = 9;      }
                else if ( codecType == CODEC_TYPE.CODEC_TYPE_MJPEG   ) { nCodecType = 3;      }
                else { nCodecType = 0; }

                // BGRA output is 4 bytes per pixel, which is why every buffer size and pitch below
                // multiplies by 4.
                m_VideoDecoderHandle = DEC_CreateVideo( nCodecType, width, height,
                    (int)FOURCC('B', 'G', 'R', 'A')
                                                          ,IntPtr.Zero
                                                          ,0 );
                m_currentCodecType = codecType;
                m_currentWidth     = width;
                m_currentHeight    = height;
            }
            #endregion

            #region Frame buffer initiality
            // Example: 1920x1080 with divisor 2 gives 960*540*4 = 2073600 image bytes plus 15
            // spare, 2073615 in total.
            if (btOutFrame == null || btOutFrame.Length != ((width / nDevide) * (height / nDevide) * 4 + 15))
            {
                // make output frame buffer with +15 for alignment
                if (btOutFrame == null)
                {
                    btOutFrame = new byte[(width / nDevide) * (height / nDevide) * 4 + 15];
                }else
                {
                    Array.Resize(ref btOutFrame, (width / nDevide) * (height / nDevide) * 4 + 15);
                }

                fixed (byte* pb = btOutFrame)
                {
                    // Rounds the address up to the next multiple of 16; an address ending in
                    // 0x1003 becomes 0x1010, a margin of 13 bytes.
                    Int32 ptrParellelism = (Int32)pb;
                    Int32 ptrParellelismAligned = (ptrParellelism + 15) & (~15);
                    nMargin = ptrParellelismAligned - ptrParellelism;
                }
            }
            #endregion

            // decoding.
            DecodeFrame(m_VideoDecoderHandle, btFrame, btOutFrame, btOutFrame.Length-15, width, frameType, nDevide);

            // A stop request during decoding returns null, which DoDecoding still stores as the
            // frame's data.
            if (m_bDecodingThreadRunning == false)
            {
                return null;
            }

            // Each call returns a new array, so the next call does not overwrite an earlier
            // result.
            if (m_OutBuffer == null)
            {
                m_OutBuffer = new byte[btOutFrame.Length - nMargin];
            }else
            {
                m_OutBuffer = new byte[btOutFrame.Length - nMargin];
            }
            
            // Copies from the same margin formula DecodeFrame used as its write address; with a
            // margin of 13 the result is 2073615 - 13 = 2073602 bytes, image data followed by a
            // short tail.
            Array.Copy(btOutFrame, nMargin, m_OutBuffer, 0, (btOutFrame.Length - nMargin));

            return m_OutBuffer;
        }

        /// <summary>
        /// Packs the first character into the lowest byte, giving the little-endian four-character
        /// code the native calls expect.
        /// </summary>
        public uint FOURCC(char ch1, char ch2, char ch3, char ch4)
        {
            return ((uint)(ch1) | ((uint)(ch2) << 8) | ((uint)(ch3) << 16) | ((uint)(ch4) << 24 ));
        }

        unsafe private void DecodeFrame(IntPtr videoDecoderHandle, byte[] btInBuf, byte[] btOutFrame, int nOutLength, UInt16 nWidth, FRAME_TYPE nFrameType, int nDevide)
        {
            // A null input skips both native calls, leaving the output buffer as allocated.
            if ( btInBuf != null )
            {
                if (m_bDecodingThreadRunning == false)
                {
                    return;
                }

                // Pinning keeps the array from moving while the native library reads it;
                // deinterlacing and deblocking are both requested off.
                fixed(byte* p = btInBuf)
                {
                    IntPtr pNv12 = (IntPtr)p;
                    DEC_PushVideo(videoDecoderHandle, pNv12, btInBuf.Length,
                        (int)nFrameType, false, false);
                }

                // Checked again so a stop request after the push skips fetching the output.
                if (m_bDecodingThreadRunning == false)
                {
                    return;
                }

                fixed(byte* p = btOutFrame)
                {
                    // Output is written at the first 16-byte-aligned address inside the array,
                    // which the 15 spare bytes guarantee still fits the full image.
                    Int32 ptrParellelism = (Int32)p;
                    Int32 ptrParellelismAligned = (ptrParellelism + 15) & (~15);
                    Int32 marginPtr    = ptrParellelismAligned - ptrParellelism;

                    IntPtr pNv12 = (IntPtr)(p + marginPtr);
                    // Pitch is bytes per output row; 1920 wide with divisor 2 gives 960*4 = 3840.
                    DEC_GetVideo(videoDecoderHandle, (nWidth / nDevide) * 4, pNv12, nDevide
                                       , 0, ref nOutLength,
                        (int)FOURCC('B', 'G', 'R', 'A'));
                }
            }
        }

        #endregion
        #region Thread's Functions

        // ReSharper disable once InconsistentNaming
        public void DoDecoding()
        {
            try
            {
                m_tCurrentDecodingTime = DateTime.Now;
                MediaObj mo;

                while (m_bDecodingThreadRunning)
                {
                    // Sleeping every pass, including when the queue is empty, keeps the loop from
                    // spinning a core at full load.
                    Thread.Sleep(1);

                    mo = new MediaObj();
                    lock (m_lstMediaObj)
                    {
                        if (m_lstMediaObj.Count == 0)
                        {
                            continue;
                        }
                        // Copying and removing under the same lock keeps another thread from
                        // taking or changing the head packet between the two steps.
                        mo = m_lstMediaObj[0].Copy();
                        m_lstMediaObj.RemoveAt(0);
                    }

                    //\ 4.1 decoding
                    if (mo.m_lstFrame.Count == 0)
                    {
                        continue;
                    }
                    List<BaseFrame> lstDecodedFrames = new List<BaseFrame>();
                    // The frames are walked from first to last, so lstDecodedFrames keeps the
                    // packet's order.
                    for (int i = 0; i < mo.m_lstFrame.Count; i++)
                    {
                        // Entries that are not VideoFrame instances are skipped and do not appear
                        // in the decoded list.
                        VideoFrame vFrame = mo.m_lstFrame[i] as VideoFrame;
                        VideoFrame vFrameCopy = null;

                        if (vFrame != null)
                        {
                            vFrameCopy = vFrame.Copy();
                        }
                        if (vFrameCopy == null)
                        {
                            continue;
                        }
                        int nDevide = 0;
                        // The parent's lock serialises divisor lookups with other users of that
                        // locker.
                        lock (m_parent.m_DecodingThreadLocker)
                        {
                            nDevide = GetImageDevideValue(vFrameCopy.m_nWidth,
                                      vFrameCopy.m_nHeight);
                        }

                        byte[] decodedBytes = ExecuteDecoding(vFrameCopy.m_nCodecType, vFrameCopy.m_nWidth,
                            vFrameCopy.m_nHeight, vFrameCopy.m_btFrame, vFrameCopy.m_nFrameType, nDevide);
                        vFrameCopy.m_btFrame = decodedBytes;
                        // Stores the downscaled size, e.g. 1920 / 2 = 960; integer division drops
                        // any remainder.
                        vFrameCopy.m_nWidth = UInt16.Parse((vFrameCopy.m_nWidth / UInt16.Parse(nDevide.ToString())).ToString());
                        vFrameCopy.m_nHeight = UInt16.Parse((vFrameCopy.m_nHeight / UInt16.Parse(nDevide.ToString())).ToString());
                        lstDecodedFrames.Add(vFrameCopy);
                    }

                    if (lstDecodedFrames.Count > 0)
                    {
                        lock (m_dicBuffer)
                        {
                            // Writing back only for existing keys means a packet whose entry was
                            // removed meanwhile is discarded after decoding.
                            if (m_dicBuffer.ContainsKey(mo.m_Uuid))
                            {
                                mo.m_lstFrame = lstDecodedFrames;
                                m_dicBuffer[mo.m_Uuid] = mo;

                            }
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // Only thread aborts are caught and logged here; any other exception propagates
                // out of DoDecoding.
                LogManager.OutputDebugString(LogLevel.ERR, this, "[DEBUG] LivePanorama DecodingThread Aborted");
            }
        }

        #endregion
    }
}
