/*
 * Records microphone audio as PCM through a DirectSound capture buffer divided into ten equal
 * segments, each with a position notification. Setting bCapturing to true builds the buffer,
 * creates a native encoder from DecoderLib.dll, and starts two threads. One thread runs
 * AudioCaptureThread, which copies each filled segment into a queue that holds at most 50 blocks;
 * the other runs AudioEncodeThread. Setting bCapturing to false, or calling Dispose, clears the
 * flag so both thread loops end, joins the threads, then frees the encoder and the DirectSound
 * objects. One static lock guards the buffer and encoder handle for every instance of the class.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using CommonLib.Control;
using CommonLib;
using LogLib;
using LOG_TYPE = LogLib.LOG_TYPE;
 

namespace XTile
{
    public partial class AudioCapture : IDisposable
    {


        #region DecoderLib Dll Import ( Encode Only )
        /// <summary>
        /// Creates a native encoder for a numeric type code; a return of IntPtr.Zero is treated as
        /// failure in CreateCaptureBuffer.
        /// </summary>
        [DllImport("DecoderLib.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern IntPtr DEC_CreateAudio(int nDecType);

        /// <summary>
        /// Frees an encoder handle from DEC_CreateAudio; ReleaseCaptureBuffer zeroes the field
        /// afterwards so the handle is never released twice.
        /// </summary>
        [DllImport("DecoderLib.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void DEC_Release(IntPtr hDecID);

        [DllImport("DecoderLib.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int DEC_EncodeAudio(IntPtr hDecID, IntPtr pInBuf, int nInLength, IntPtr pOutBuf, ref int pnOutLength);

        #endregion


        /// <summary>
        /// Static, so every AudioCapture instance shares it and their capture work is serialized
        /// against one another.
        /// </summary>
        public static object m_hAudioCaptureLock = new object();
        public Del_TalkMediaData OnTalkMediaData;

        TileStatus          m_rStatus = null;
        DxSound.Capture     m_DsCapture = null;
        DxSound.CaptureBuffer m_DsBuffer = null;
        DxSound.Notify      m_DsNotify = null;
        AutoResetEvent      m_EvtPosNotify = null;
        IntPtr m_pAEncID = IntPtr.Zero;

        /// <summary>
        /// Filled in by CreateCaptureBuffer before the capture buffer description is built from it.
        /// </summary>
        DxSound.WaveFormat  m_DsWaveFormat = new DxSound.WaveFormat();

        /// <summary>
        /// Filled by the capture thread and capped at 50 blocks; it is cleared on release so stale
        /// audio is not carried into the next session.
        /// </summary>
        Queue<byte[]>       m_AudioQueue = new Queue<byte[]>();
        /// <summary>
        /// Number of notification segments in the ring; it is set to 10 each time the buffer is
        /// created.
        /// </summary>
        int                 m_nNotifyCount = 0;
        /// <summary>
        /// Bytes per notification segment; the whole capture ring is m_nWaveLength * m_nNotifyCount
        /// bytes.
        /// </summary>
        int                 m_nWaveLength = 0;
 
        /// <summary>
        /// Both thread loops poll this flag, so it must be true before the threads start and false
        /// before ReleaseCaptureBuffer joins them.
        /// </summary>
        bool                m_bCapturing = false;
        Thread              m_hCaptureThread = null;
        Thread              m_hEncodeThread = null;

        /// <summary>
        /// Kept across restarts and reset to 20000 bytes each time a buffer is created.
        /// </summary>
        byte[] m_btAudioBuf = null;



        public AudioCapture(TileStatus Status)
        {
            m_rStatus = Status;
        }

        /// <summary>
        /// Does nothing; the native handles are freed only through Dispose or by setting bCapturing
        /// to false.
        /// </summary>
        ~AudioCapture()
        {

        }

        public void Dispose()
        {
            // Clearing the flag first lets the thread loops exit, so the joins in
            // ReleaseCaptureBuffer finish normally.
            m_bCapturing = false;
            ReleaseCaptureBuffer();

            GC.SuppressFinalize(this);
        }



        public bool CreateCaptureBuffer()
        {
            return CreateCaptureBuffer(    m_rStatus.m_nTalkCodec
                                        ,  m_rStatus.m_nTalkSampleRate
                                        ,  m_rStatus.m_nTalkBitsPerSample
                                        ,  m_rStatus.m_nTalkChannel
                                        ,  m_rStatus.m_nTalkFrameSize );
        }
        /// <summary>
        /// A channel count of 0 is treated as mono. For 16-bit stereo at 8000 Hz, BlockAlign is
        /// 2*16/8 = 4 and AverageBytesPerSecond is 32000.
        /// </summary>
        private bool CreateCaptureBuffer(CODEC_TYPE nCodec, int nSamplesPerSecond, short nBitsPerSample, short nChannels, int nFrameLength)
        {
            int nAudioEncType = 0;

            if (nChannels == 0)
                nChannels = 1;

            try
            {
                m_DsWaveFormat.FormatTag = DxSound.WaveFormatTag.Pcm;
                m_DsWaveFormat.SamplesPerSecond = nSamplesPerSecond;
                m_DsWaveFormat.BitsPerSample = nBitsPerSample;       /* 8, 16 bits */
                m_DsWaveFormat.Channels = nChannels;              /* 1, 2 mono, sterio */
                m_DsWaveFormat.BlockAlign = (short)(m_DsWaveFormat.Channels * m_DsWaveFormat.BitsPerSample / 8);
                m_DsWaveFormat.AverageBytesPerSecond = m_DsWaveFormat.SamplesPerSecond * m_DsWaveFormat.BlockAlign;

                // Chooses the segment size and the encoder type code. For Speex with nFrameLength
                // 320, a segment is 640 bytes. Vorbis uses integer math left to right: 1024 gives
                // 2048/3 = 682, times 8 = 5456. An unlisted codec leaves the segment size at 0 and
                // passes type 0 to DEC_CreateAudio.
                switch (nCodec)
                {
                    case CODEC_TYPE.AUDIO_XIPH_SPEEX:
                        m_nWaveLength = nFrameLength * 2;
                        nAudioEncType = 4096;
                        break;

                    case CODEC_TYPE.AUDIO_G711_ULAW:
                        m_nWaveLength = 2048;
                        nAudioEncType = 4097;
                        break;
                    case CODEC_TYPE.AUDIO_IMA_ADPCM:
                        m_nWaveLength = nFrameLength * 2;
                        nAudioEncType = 4098;
                        break;
                    case CODEC_TYPE.AUDIO_WM9:
                        m_nWaveLength = nFrameLength * 2;
                        nAudioEncType = 4099;
                        break;

                    case CODEC_TYPE.AUDIO_XIPH_VORBIS:
                        m_nWaveLength = nFrameLength * 2 / 3 * 8;
                        nAudioEncType = 4100;
                        break;

                    case CODEC_TYPE.AUDIO_G726_32K:
                        m_nWaveLength = 8192;
                        nAudioEncType = 4102;
                        break;

                    case CODEC_TYPE.AUDIO_G711_ALAW:
                        m_nWaveLength = 2048;
                        nAudioEncType = 4103;
                        break;

                    case CODEC_TYPE.AUDIO_WAZAAR:
                        m_nWaveLength = 3200;
                        nAudioEncType = 4104;
                        break;

                    case CODEC_TYPE.AUDIO_FREE_SCAPE:
                        m_nWaveLength = 3200;
                        nAudioEncType = 4105;
                        break;

                    default:
                        m_nWaveLength = 0;
                        break;

                }

                lock (m_hAudioCaptureLock)
                {
                    m_nNotifyCount = 10;

                    m_DsCapture = new DxSound.Capture();

                    DxSound.CaptureBufferDescription aCapDes = new DxSound.CaptureBufferDescription(m_DsWaveFormat);
                    // With 640-byte segments, the ring is 6400 bytes.
                    aCapDes.BufferBytes = m_nWaveLength * m_nNotifyCount;
                    m_DsBuffer = new DxSound.CaptureBuffer(aCapDes, m_DsCapture);

                    m_DsNotify = new DxSound.Notify(m_DsBuffer);
                    m_EvtPosNotify = new AutoResetEvent(false);

                    DxSound.BufferPositionNotify[] aPosNotify = new DxSound.BufferPositionNotify[m_nNotifyCount];
                    for (int ii = 0; ii < m_nNotifyCount; ii++)
                    {
                        aPosNotify[ii] = new DxSound.BufferPositionNotify();
                        // Each notification fires on the last byte of a segment: 639, 1279, …
                        // 6399. All ten positions signal the same auto-reset event.
                        aPosNotify[ii].Offset = (m_nWaveLength * (ii + 1)) - 1;
                        aPosNotify[ii].EventNotifyHandle = m_EvtPosNotify.Handle;
                    }
                    m_DsNotify.SetNotificationPositions(aPosNotify);

                    if ((m_pAEncID = DEC_CreateAudio(nAudioEncType)) == IntPtr.Zero)
                        return false;

                    if( m_btAudioBuf == null )
                    {
                        m_btAudioBuf = new byte[20000];
                    }
                    else
                    {
                        Array.Resize(ref m_btAudioBuf, 20000);
                    }

                    // Starts looping capture only after the notifications and the encoder are
                    // ready; the threads are started outside the lock.
                    m_DsBuffer.Start(true);

                }

                m_hCaptureThread = new Thread(new ThreadStart(AudioCaptureThread));
                m_hCaptureThread.Start();

                m_hEncodeThread = new Thread(new ThreadStart(AudioEncodeThread));
                m_hEncodeThread.Start();
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LOG_TYPE.Vlog, this, "[EXCEPTION] CreateCaptureBuffer() : " + ex.Message);
                LogManager.OutputDebugString(LOG_TYPE.Vlog, this, string.Format("nCodec: {0}, nSamplesPerSecond: {1}, nBitsPerSample: {2}, nChannels: {3}, nFrameLength: {4}"
                                                                                    , nCodec.ToString(), nSamplesPerSecond.ToString(), nBitsPerSample.ToString(), nChannels.ToString(), nFrameLength.ToString()));

                // Tears down whatever was built before the exception so a later attempt starts
                // clean.
                ReleaseCaptureBuffer();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Waits up to 5 seconds for each thread and aborts it if it is still alive. Both threads
        /// must be stopped before the encoder and DirectSound objects are freed under the lock,
        /// because the capture thread uses them while holding the same lock.
        /// </summary>
        private void ReleaseCaptureBuffer()
        {
            try
            {
                if (m_hEncodeThread != null)
                {
                    if (m_hEncodeThread.Join(5000) != true && m_hEncodeThread.IsAlive == true)
                    {
                        m_hEncodeThread.Abort();
                        m_hEncodeThread.Join();
                    }
                    m_hEncodeThread = null;
                }

                if (m_hCaptureThread != null)
                {
                    if (m_hCaptureThread.Join(5000) != true && m_hCaptureThread.IsAlive == true)
                    {
                        m_hCaptureThread.Abort();
                        m_hCaptureThread.Join();
                    }
                    m_hCaptureThread = null;
                }

                lock (m_hAudioCaptureLock)
                {
                    if (m_pAEncID != IntPtr.Zero)
                    {
                        DEC_Release(m_pAEncID);
                        m_pAEncID = System.IntPtr.Zero;
                    }
                    if (m_DsBuffer != null)
                    {
                        m_DsBuffer.Stop();
                        m_DsBuffer.Dispose();
                        m_DsBuffer = null;
                    }

                    if (m_DsNotify != null)
                    {
                        m_DsNotify.Dispose();
                        m_DsNotify = null;
                    }

                    if (m_DsCapture != null)
                    {
                        m_DsCapture.Dispose();
                        m_DsCapture = null;
                    }

                    m_AudioQueue.Clear();
                }
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LOG_TYPE.Vlog, this, "[EXCEPTION] ReleaseCaptureBuffer() : " + ex.Message + " \n Err Loacate: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Reads only whole segments between its own read offset and the DirectSound write cursor.
        /// The 100 ms wait timeout lets it recheck m_bCapturing even when no notification arrives.
        /// </summary>
        public void AudioCaptureThread()
        {
            int      nReadPos = 0;
            int      nWritePos = 0;
            int      nSrcAudioPos = 0;
            int      nLength = 0;
            byte[]      btSrcAudio = null;

            try
            {
                nReadPos = 0;
                nSrcAudioPos = 0;
                nLength = 0;

                while (m_bCapturing)
                {
                    if (m_EvtPosNotify.WaitOne(100, true))
                    {
                        lock (m_hAudioCaptureLock)
                        {
                            m_DsBuffer.GetCurrentPosition(ref nReadPos, ref nWritePos);

                            // Handles wraparound in the ring. With a 6400-byte ring, an offset of
                            // 5760 and a write cursor of 1300: 1300 - 5760 = -4460, plus 6400 =
                            // 1940. Dropping 1940 % 640 = 20 leaves 1920, three whole segments.
                            nLength = nWritePos - nSrcAudioPos;

                            if (nLength < 0)
                                nLength += (m_nWaveLength * m_nNotifyCount);

                            nLength -= (nLength % m_nWaveLength);

                            // This continue exits the lock block, so the lock is released before
                            // the next wait.
                            if (nLength == 0)
                                continue;


                            btSrcAudio = m_DsBuffer.Read(nSrcAudioPos, DxSound.LockFlag.None, nLength);
                            if (btSrcAudio != null)
                            {
                                lock (m_AudioQueue)
                                {
                                    // When the queue already holds 50 blocks, the new block is
                                    // discarded. The offset still advances, so that audio is
                                    // skipped rather than read again.
                                    if (m_AudioQueue.Count < 50)
                                    {
                                        m_AudioQueue.Enqueue(btSrcAudio);
                                    }
                                }
                                nSrcAudioPos += btSrcAudio.Length;
                                // Continuing the example, (5760 + 1920) % 6400 = 1280, the start
                                // of the next unread segment.
                                nSrcAudioPos %= m_nWaveLength * m_nNotifyCount;
                            }

                        }//lock
                    }//if
                }//while
            }
            catch (ThreadAbortException ex)
            {
                LogManager.OutputDebugString(LOG_TYPE.Vlog, this, "[EXCEPTION] AudioCapture.AudioCaptureThread : " + ex.Message);
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LOG_TYPE.Vlog, this, "[EXCEPTION] AudioCapture.AudioCaptureThread : " + ex.Message);
            }
        }

        public bool bCapturing
        {
            get
            {
                return m_bCapturing;
            }
            set
            {
                if (m_bCapturing != value)
                {
                    if (value == true)
                    {
                        // Sets the flag before creating the buffer because the new threads exit at
                        // once if they see it false. It is then replaced by the creation result,
                        // so a failed start reads back as not capturing.
                        m_bCapturing = true;
                        m_bCapturing = CreateCaptureBuffer();
                    }
                    else
                    {
                        // Cleared before release so the thread loops end and the joins do not wait
                        // out their 5-second timeout.
                        m_bCapturing = false;
                        ReleaseCaptureBuffer();
                    }
                }
            }
        }

    }
}
