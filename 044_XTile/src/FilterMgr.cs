/*
 * Runs a background worker thread that passes frames through optional image filters, all kept in
 * byte buffers shared with callers. The filters are a panoramic lens correction (m_ImmerVision) or
 * a fisheye dewarp, then defog, then stabilizer. CheckFilterBuffer sizes the buffers and records
 * frame sizes, CreateFilterThread starts the worker, and RunFilter raises a request flag. The
 * worker runs each enabled stage on 16-byte aligned views of the buffers, copying output back to
 * input between stages so each stage reads the previous stage's result. When m_bRun is cleared,
 * the loop exits, shrinks the buffers, zeroes the sizes and releases every native filter handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Drawing;

namespace XTile
{
    public class FilterMgr
    {
        /// <summary>
        /// Input frame holding 4 bytes per pixel plus 16 slack bytes for alignment, e.g. 640x480
        /// gives 1,228,816 bytes. It starts empty, so the first CheckFilterBuffer call with a
        /// nonzero size always sees a mismatch and resizes it.
        /// </summary>
        public byte[] m_btFilterInBuf = new byte[0];
        /// <summary>
        /// Output frame sized from the destination size in the same way; every filter stage writes
        /// here.
        /// </summary>
        public byte[] m_btFilterOutBuf = new byte[0];


        /// <summary>
        /// Loop condition for RunThread; ReleaseFilterThread clears it to end the loop.
        /// </summary>
        public bool m_bRun;
        /// <summary>
        /// When set, an idle worker forces a refresh once more than 200 ms pass without a filter
        /// pass.
        /// </summary>
        private bool m_bKeepRefreshRequest;
        /// <summary>
        /// Makes the worker re-run the filters on the current input without a new RunFilter call; a
        /// real request clears it.
        /// </summary>
        private bool m_bForceRefresh;
        /// <summary>
        /// Raised by RunFilter and cleared by the worker at the start of each pass.
        /// </summary>
        private bool m_bNeedRunFilter;
        public Thread m_hRunThread;

        /// <summary>
        /// Filters are created from these sizes only when the worker starts, so CheckFilterBuffer
        /// stops the thread before changing them.
        /// </summary>
        public int m_nSourceWidth;
        public int m_nSourceHeight;
        public int m_nOutWidth;
        public int m_nOutHeight;
        public int m_nTileWidth;
        public int m_nTileHeight;

        
        public object m_FilterInBufLock = new object();

        /// <summary>
        /// Byte offset (0 to 15) from the start of the array to its first 16-byte aligned address.
        /// It is recomputed on each pass because the pinned address can differ each time.
        /// </summary>
        public int m_nFilterInBufStartIdx;
        public int m_nFilterOutBufStartIdx;
        public byte[] m_stOutputBufData;
        public object m_stOutputBufDataLock;

        public object m_hDefogFLTLock = new object();
        private IntPtr m_pDefogFLTID = IntPtr.Zero;

        public object m_hStabilizerFLTLock = new object();
        private IntPtr m_pStabilizerFLTID = IntPtr.Zero;
        /// <summary>
        /// Frames handed to the stabilizer since it was created; while below 10 the frame is
        /// flagged to return the original.
        /// </summary>
        private int m_nStabilizerPassedFrameCnt = 0;


        // 필터기능
        public ImmerVision m_ImmerVision = new ImmerVision();
        public Fisheye m_Fisheye = new Fisheye();
        private bool m_bEnableIMV = false;
        private bool m_bEnableFisheye = false;
        private bool m_bEnableDefog = false;
        private bool m_bEnableStabilizer = false;
        private int m_nAvgReceivedFPS = 0;
        /// <summary>
        /// Set when a lens stage fails or the stabilizer result is not usable; cleared when a lens
        /// stage succeeds or neither lens stage is enabled.
        /// </summary>
        private bool m_bNeedReturnOriginalFrame = false;
        /// <summary>
        /// Set after every loop iteration, idle ones included, and cleared when the loop ends.
        /// </summary>
        public bool m_bOutFrameReady = false;


        /// <summary>
        /// Millisecond system time; the unsigned subtraction in RunThread still gives the right
        /// elapsed time across wraparound.
        /// </summary>
        [DllImport("winmm.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint timeGetTime();

        [DllImport("DecoderLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DEC_ImageScale(IntPtr pInBuf, int nInLength, int nInPitch,
            IntPtr pOutBuf, int nOutLength, int nOutPitch,
            int nWidth, int nHeight, int nDevide, int nFourCC);

        /// <summary>
        /// Returns a native defog handle; a zero handle is treated as "no filter" by RunDefog and
        /// ReleaseDefog.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr FLT_CreateDefog(int Width, int Height);

        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void FLT_RunDefog(IntPtr hDefogFltID, IntPtr pInbuf, IntPtr pOutBuf);

        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void FLT_ReleaseDefog(IntPtr hDefogFltID);

        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr FLT_CreateStabilizer(int Width, int Height);

        /// <summary>
        /// A return value of 1 is the only one the worker treats as a usable stabilized frame.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int FLT_RunStabilizer(IntPtr hmcDISID, IntPtr pInbuf, IntPtr pOutBuf);

        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void FLT_ReleaseStabilizer(IntPtr hmcDISID);


        /// <summary>
        /// Buffers and sizes must already be set through CheckFilterBuffer, because the worker
        /// creates its filters from them as soon as it starts. Also clears the ready flag and the
        /// panomorph error flag.
        /// </summary>
        public void CreateFilterThread(bool bKeepRefreshReq)
        {
            m_bRun = true;
            m_bOutFrameReady = false;
            m_hRunThread = new Thread(new ThreadStart(RunThread));
            m_hRunThread.Start();
            m_bKeepRefreshRequest = bKeepRefreshReq;
            m_bForceRefresh = false;
            m_ImmerVision.m_bErrNotPanomorph = false;
        }

        /// <summary>
        /// Taken under the buffer lock so the lens size cannot change while the worker is creating
        /// or running the fisheye filter.
        /// </summary>
        public void SetLensSize(int Width, int Height)
        {
            lock (m_FilterInBufLock)
            {
                if (m_Fisheye != null)
                {
                    m_Fisheye.SetLensSize(Width, Height);
                }
            }
        }

        /// <summary>
        /// Returns 0x0 when there is no fisheye object.
        /// </summary>
        public System.Drawing.Size GetLensSize()
        {
            if (m_Fisheye != null)
            {
                return m_Fisheye.GetLensSize();
            }
            return new System.Drawing.Size(0, 0);
        }

        /// <summary>
        /// Clears m_bRun and waits up to 5 s for the loop to exit; a thread still alive after that
        /// is aborted and joined without a limit. Nulling the field makes further calls do nothing.
        /// Exceptions are logged, not rethrown.
        /// </summary>
        public void ReleaseFilterThread()
        {
            try
            {
                if (m_hRunThread != null)
                {
                    m_bRun = false;
                    if (!m_hRunThread.Join(5000) && m_hRunThread.IsAlive)
                    {
                        m_hRunThread.Abort();
                        m_hRunThread.Join();
                    }
                    m_hRunThread = null;
                }
            }
            catch (System.Exception ex)
            {
                LogLib.LogManager.OutputDebugString(1, this, "[EXCEPTION] ReleaseFilterThread() : " + ex.Message + " \n Err Loacate: " + ex.StackTrace);
            }
        }

        public void RunThread()
        {
            try
            {
                LogLib.LogManager.OutputDebugString(1, this, "[Thread report] FilterMgr:RunThread ID : " + AppDomain.GetCurrentThreadId().ToString());

                //Create Filter
                CreateDefog(m_nSourceWidth, m_nSourceHeight);
                // Filters are built with the sizes current at thread start; new sizes only take
                // effect after the thread is restarted.
                CreateStabilizer(m_nSourceWidth, m_nSourceHeight);
                m_ImmerVision.CreateIMV(m_nSourceWidth, m_nSourceHeight);

                lock (m_FilterInBufLock)
                {
                    // Created under the buffer lock because SetLensSize reaches the same fisheye
                    // object under that lock.
                    m_Fisheye.CreateFisheye(m_nSourceWidth, m_nSourceHeight, m_nOutWidth, m_nOutHeight);
                }

                int nStabilizerResult = 0;
                // Time of the last filter pass, used by the idle branch for the 200 ms refresh
                // timeout.
                uint nLastTime = timeGetTime();

                while (m_bRun)
                {
                    if (m_bNeedRunFilter || (m_bForceRefresh))
                    {
                        // A real request clears the force flag. A forced pass leaves it set, so
                        // forced passes repeat about every 30 ms until a request arrives.
                        if (m_bNeedRunFilter)
                            m_bForceRefresh = false;

                        m_bNeedRunFilter = false;
                        nLastTime = timeGetTime();
                        lock (m_FilterInBufLock)
                        {
                            if (m_btFilterInBuf != null && m_btFilterOutBuf != null)
                            {
                                unsafe
                                {
                                    // Filter input buffer를 16 Byte Align 시킴
                                    fixed (byte* pInPbuf = m_btFilterInBuf)
                                    {
                                        // Example: an address of 0x1004 rounds up to 0x1010,
                                        // giving an offset of 12. The 16 slack bytes keep the
                                        // aligned frame inside the array.
                                        int pInBufAddr = (int)pInPbuf;
                                        m_nFilterInBufStartIdx = (((pInBufAddr + 0x0F) & ~0x0F) - pInBufAddr);
                                        IntPtr pIntPtrInBuf = new IntPtr(pInBufAddr + m_nFilterInBufStartIdx);
                                        byte* pByteInBuf = (byte*)(pInBufAddr + m_nFilterInBufStartIdx);

                                        // Filter output buffer를 16 Byte Align 시킴
                                        fixed (byte* pOutPbuf = m_btFilterOutBuf)
                                        {
                                            int pOutBufAddr = (int)pOutPbuf;
                                            m_nFilterOutBufStartIdx = (((pOutBufAddr + 0x0F) & ~0x0F) - pOutBufAddr);
                                            IntPtr pIntPtrOutBuf = new IntPtr(pOutBufAddr + m_nFilterOutBufStartIdx);
                                            byte* pByteOutBuf = (byte*)(pOutBufAddr + m_nFilterOutBufStartIdx);

                                            // With no lens stage enabled, the original-frame flag
                                            // is reset here; defog and stabilizer may set it again
                                            // below.
                                            if (!m_bEnableIMV && !m_bEnableFisheye)
                                            {
                                                m_bNeedReturnOriginalFrame = false;
                                            }

                                            // Run IMV
                                            if (m_bEnableIMV)
                                            {
                                                ErrorCode nErrCode = ErrorCode.ERR_OK;
                                                nErrCode = m_ImmerVision.RunIMV(
                                                    pByteInBuf, pByteOutBuf, m_nSourceWidth, m_nSourceHeight, m_nAvgReceivedFPS);

                                                if (nErrCode == ErrorCode.ERR_OK)
                                                {
                                                    // Copies the corrected frame back into the input
                                                    // only when defog or stabilizer follows, since those
                                                    // stages read from the input. The length is the
                                                    // input payload, which excludes the 16 slack bytes.
                                                    if (m_bEnableDefog || m_bEnableStabilizer)
                                                    {
                                                        Array.Copy(m_btFilterOutBuf, m_nFilterOutBufStartIdx, m_btFilterInBuf, m_nFilterInBufStartIdx, ((m_btFilterInBuf.Length) - 16));
                                                    }
                                                    m_bNeedReturnOriginalFrame = false;
                                                }
                                                else if (nErrCode == ErrorCode.ERR_IN_BUF_INVALID)
                                                {
                                                    // An invalid-input error rebuilds the IMV filter
                                                    // with the current source size, and this frame is
                                                    // flagged to return the original.
                                                    m_ImmerVision.ReleaseIMV();
                                                    m_ImmerVision.CreateIMV(m_nSourceWidth, m_nSourceHeight);
                                                    m_bNeedReturnOriginalFrame = true;
                                                }
                                                else
                                                {
                                                    m_bNeedReturnOriginalFrame = true;
                                                }
                                            }
                                            else if (m_bEnableFisheye)
                                            {
                                                // Run Fisheye
                                                ErrorCode nErrCode = ErrorCode.ERR_OK;
                                                // Fisheye runs only when IMV is disabled, because
                                                // IMV takes precedence.
                                                nErrCode = m_Fisheye.RunFisheye(pByteInBuf, pByteOutBuf, m_nSourceWidth, m_nSourceHeight, m_nOutWidth, m_nOutHeight, m_nTileWidth, m_nTileHeight, m_nAvgReceivedFPS);
                                                if (nErrCode == ErrorCode.ERR_OK)
                                                {
                                                    if (m_bEnableDefog || m_bEnableStabilizer)
                                                    {
                                                        Array.Copy(m_btFilterOutBuf, m_nFilterOutBufStartIdx, m_btFilterInBuf, m_nFilterInBufStartIdx, (Math.Min(m_btFilterInBuf.Length, m_btFilterOutBuf.Length) - 16));
                                                    }
                                                    m_bNeedReturnOriginalFrame = false;
                                                }
                                                else if (nErrCode == ErrorCode.ERR_IN_BUF_INVALID)
                                                {
                                                    // Same recovery as IMV: recreate the fisheye filter
                                                    // with the current sizes and flag the frame.
                                                    m_Fisheye.ReleaseFisheye();
                                                    m_Fisheye.CreateFisheye(m_nSourceWidth, m_nSourceHeight, m_nOutWidth, m_nOutHeight);
                                                    m_bNeedReturnOriginalFrame = true;
                                                }
                                                else
                                                {
                                                    m_bNeedReturnOriginalFrame = true;
                                                }
                                            }

                                            if (m_bEnableDefog)
                                            {
                                                // Run Defog

                                                RunDefog(pIntPtrInBuf, pIntPtrOutBuf);
                                                if (m_bEnableStabilizer)
                                                {
                                                    Array.Copy(m_btFilterOutBuf, m_nFilterOutBufStartIdx, m_btFilterInBuf, m_nFilterInBufStartIdx, (Math.Min(m_btFilterInBuf.Length, m_btFilterOutBuf.Length) - 16));
                                                }
                                            }

                                            if (m_bEnableStabilizer)
                                            {
                                                // Run Stabilizer
                                                nStabilizerResult = RunStabilizer(pIntPtrInBuf, pIntPtrOutBuf);
                                                // The counter is incremented before each native
                                                // call, so calls 1 to 9 are flagged. From the tenth
                                                // call on, only a result other than 1 flags the
                                                // frame. A zero handle returns 0 without counting
                                                // and is flagged too.
                                                if ((m_nStabilizerPassedFrameCnt < 10) || (nStabilizerResult != 1))
                                                {
                                                    m_bNeedReturnOriginalFrame = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The idle branch only checks the refresh timeout; no filter runs here.
                        if (m_bKeepRefreshRequest)
                        {
                            uint nCurrTime = timeGetTime();
                            if ((nCurrTime - nLastTime) > 200)
                                m_bForceRefresh = true;
                        }
                    }

                    m_bOutFrameReady = true;
                    // Forced refresh sleeps 30 ms between passes; otherwise the loop polls for
                    // requests every 1 ms.
                    if (m_bForceRefresh)
                    {
                        Thread.Sleep(30);
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }
                }

                // Teardown runs only when the loop ends normally; an exception or abort skips it.
                m_bOutFrameReady = false;
                {
                    lock (m_FilterInBufLock)
                    {
                        // Shrinking to 4 bytes leaves a payload of -12, so the next
                        // CheckFilterBuffer with real sizes always resizes.
                        Array.Resize(ref m_btFilterInBuf, 4);
                        Array.Resize(ref m_btFilterOutBuf, 4);
                        m_nSourceWidth = 0;
                        m_nSourceHeight = 0;
                        m_nOutWidth = 0;
                        m_nOutHeight = 0;
                    }
                    // Native handles are released outside the buffer lock, each under its own
                    // lock.
                    ReleaseDefog();
                    ReleaseStabilizer();

                    m_ImmerVision.ReleaseIMV();

                    lock (m_FilterInBufLock)
                    {
                        m_Fisheye.ReleaseFisheye();
                    }
                }

            }
            catch (ThreadAbortException ex)
            {
                LogLib.LogManager.OutputDebugString(1, this, "[EXCEPTION] FilterMgr.RunThread : " + ex.Message);
            }
            catch (System.Exception ex)
            {
                LogLib.LogManager.OutputDebugString(1, this, "[EXCEPTION] FilterMgr.RunThread : " + ex.Message + " \n Err Loacate: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Compares each buffer's payload (length minus 16) with width*height*4; a side whose sizes
        /// are zero is skipped. On any mismatch it stops the worker, resizes and zeroes the
        /// buffers, and records the new sizes. It does not restart the thread, so
        /// CreateFilterThread must follow. Tile sizes are stored only when a reset happens. Returns
        /// the input payload size, e.g. 8,294,400 for 1920x1080.
        /// </summary>
        public int CheckFilterBuffer(int sourceWidth, int sourceHeight, int destWidth, int destHeight, int tileWidth, int tileHeight)
        {
            bool bNeedReset = false;

            if (sourceWidth != 0 && sourceHeight != 0)
            {
                if (m_btFilterInBuf.Length - 16 != sourceWidth * sourceHeight * 4)
                {
                    bNeedReset = true;
                }
            }

            if (destWidth != 0 && destHeight != 0)
            {
                if (m_btFilterOutBuf.Length - 16 != destWidth * destHeight * 4)
                {
                    bNeedReset = true;
                }
            }

            if (bNeedReset)
            {
                // The worker must be stopped first because it pins these arrays and built its
                // filters for the old sizes.
                ReleaseFilterThread();

                lock (m_FilterInBufLock)
                {
                    if (sourceWidth != 0 && sourceHeight != 0)
                    {
                        Array.Resize(ref m_btFilterInBuf, sourceWidth * sourceHeight * 4 + 16);
                        Array.Clear(m_btFilterInBuf, 0, m_btFilterInBuf.Length);
                        m_nSourceWidth = sourceWidth;
                        m_nSourceHeight = sourceHeight;
                    }
                    if (destWidth != 0 && destHeight != 0)
                    {
                        Array.Resize(ref m_btFilterOutBuf, destWidth * destHeight * 4 + 16);
                        Array.Clear(m_btFilterOutBuf, 0, m_btFilterOutBuf.Length);
                        m_nOutWidth = destWidth;
                        m_nOutHeight = destHeight;
                    }
                    m_nTileWidth = tileWidth;
                    m_nTileHeight = tileHeight;
                }
            }
            return (m_btFilterInBuf.Length - 16);
        }

        /// <summary>
        /// Only records the stage flags and frame rate and raises the request flag, then returns
        /// without waiting; the worker reads these values on its next pass.
        /// </summary>
        public void RunFilter(bool bEnableIMV, bool bEnableFisheye, bool bEnableDefog, bool bEnableStabilizer, int nAvgReceivedFPS)
        {
            m_bEnableIMV = bEnableIMV;
            m_bEnableFisheye = bEnableFisheye;
            m_bEnableDefog = bEnableDefog;
            m_bEnableStabilizer = bEnableStabilizer;
            m_nAvgReceivedFPS = nAvgReceivedFPS;
            m_bNeedRunFilter = true;                

        }

        /// <summary>
        /// Does nothing unless the DEFOG setting is on. Any previous handle is released first, so a
        /// repeated create replaces it instead of keeping two.
        /// </summary>
        public void CreateDefog(int nWidth, int nHeight)
        {
            if (CommonLib.INI_VALUE.DEFOG)
            {
                ReleaseDefog();
                lock (m_hDefogFLTLock)
                {
                    m_pDefogFLTID = FLT_CreateDefog(nWidth, nHeight);
                }
            }
        }

        /// <summary>
        /// With no handle, nothing is written and the output buffer keeps its previous contents.
        /// </summary>
        public void RunDefog(IntPtr pInbuf, IntPtr pOutBuf)
        {
            if (CommonLib.INI_VALUE.DEFOG)
            {
                lock (m_hDefogFLTLock)
                {
                    if (m_pDefogFLTID != IntPtr.Zero)
                    {
                        FLT_RunDefog(m_pDefogFLTID, pInbuf, pOutBuf);
                    }
                }
            }
        }

        /// <summary>
        /// The handle is zeroed after release, so calling this twice releases only once.
        /// </summary>
        public void ReleaseDefog()
        {
            if (CommonLib.INI_VALUE.DEFOG)
            {
                lock (m_hDefogFLTLock)
                {
                    if (m_pDefogFLTID != IntPtr.Zero)
                    {
                        FLT_ReleaseDefog(m_pDefogFLTID);
                    }
                    m_pDefogFLTID = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Recreating also restarts the frame count, so a new stabilizer gets its settling frames
        /// again.
        /// </summary>
        public void CreateStabilizer(int nWidth, int nHeight)
        {
            if (CommonLib.INI_VALUE.STABILIZER)
            {
                ReleaseStabilizer();
                lock (m_hStabilizerFLTLock)
                {
                    m_pStabilizerFLTID = FLT_CreateStabilizer(nWidth, nHeight);
                    m_nStabilizerPassedFrameCnt = 0;
                }
            }
        }

        /// <summary>
        /// Returns 0 when the setting is off or no handle exists; the worker treats 0 as an
        /// unusable result.
        /// </summary>
        public int RunStabilizer(IntPtr pInbuf, IntPtr pOutBuf)
        {
            if (CommonLib.INI_VALUE.STABILIZER)
            {
                int result = 0;
                lock (m_hStabilizerFLTLock)
                {
                    if (m_pStabilizerFLTID == IntPtr.Zero)
                        return 0;
                    m_nStabilizerPassedFrameCnt++;
                    result = FLT_RunStabilizer(m_pStabilizerFLTID, pInbuf, pOutBuf);
                    return result;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Same single-release pattern as ReleaseDefog, under the stabilizer lock.
        /// </summary>
        public void ReleaseStabilizer()
        {
            if (CommonLib.INI_VALUE.STABILIZER)
            {
                lock (m_hStabilizerFLTLock)
                {
                    if (m_pStabilizerFLTID != IntPtr.Zero)
                    {
                        FLT_ReleaseStabilizer(m_pStabilizerFLTID);
                    }
                    m_pStabilizerFLTID = IntPtr.Zero;
                }
            }
        }
    }
}
