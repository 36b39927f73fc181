/*
 * Plays a stream of fixed-size PCM frames through a looping sound buffer split into ten
 * frame-sized slots. OnAudio copies each incoming frame into a queue capped at 50 and rebuilds the
 * buffer whenever the format or frame length changes. A background thread wakes at each slot
 * boundary, writes the next queued frame (or silence) one slot ahead of the play cursor, and
 * blanks the slot after it. m_bPlaying drives the thread loop, so it must be set true before a
 * buffer is created and set false before ReleaseSoundBuffer joins the thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DxSound;

using CommonLib;
using CommonLib.Control;


namespace XTile
{
    public class AudioRender : IDisposable
    {
        private TileStatus m_rStatus = null;
        private Device m_rDsDevice = null;
        private DxSound.WaveFormat m_DsWaveFormat = new DxSound.WaveFormat();
        private SecondaryBuffer m_DsBuffer = null;
        private Notify m_DsNotify = null;
        /// <summary>
        /// A single auto-reset event is signalled by every notification position, so the play
        /// thread cannot tell which slot fired and reads the play cursor instead.
        /// </summary>
        private AutoResetEvent m_EvtPosNotify;
        private byte[] m_btEmptyFrame;
        /// <summary>
        /// Shared between OnAudio and the play thread; every access locks the queue object itself.
        /// </summary>
        private Queue<byte[]> m_AudioQueue = new Queue<byte[]>();
        private int m_nNotifyCount = 0;
        private int m_nFrameLength = 0;
        /// <summary>
        /// Loop condition for AudioPlayThread; clearing it lets the thread exit within one 100 ms
        /// wait.
        /// </summary>
        private bool m_bPlaying = false;
        private Thread m_hPlayThread = null;
        private bool m_bNoAudio = false;

        public AudioRender(TileStatus Status, Device DsDevice)
        {
            m_rStatus = Status;
            m_rDsDevice = DsDevice;
        }
        
        /// <summary>
        /// Finalizer path; m_bPlaying is not cleared here, so the join can wait the full 5 seconds
        /// before aborting.
        /// </summary>
        ~AudioRender()
        {
            ReleaseSoundBuffer();
        }

        public void Dispose()
        {
            m_bPlaying = false;
            ReleaseSoundBuffer();
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only swaps the device reference; an existing buffer is untouched and the new device is
        /// used on the next CreateSoundBuffer.
        /// </summary>
        public void RestoreDxSound(Device DsDevice)
        {
            this.m_rDsDevice = DsDevice;
        }

        public bool CreateSoundBuffer(int nSamplesPerSecond, short nBitsPerSample, short nChannels, int nFrameLength)
        {
            try
            {
                m_DsWaveFormat.FormatTag = WaveFormatTag.Pcm;
                m_DsWaveFormat.SamplesPerSecond = nSamplesPerSecond;
                m_DsWaveFormat.BitsPerSample = nBitsPerSample; 
                m_DsWaveFormat.Channels = nChannels;
                // For example, 2 channels of 16 bits give a block align of 4, and at 44100 Hz that
                // is 176400 bytes per second.
                m_DsWaveFormat.BlockAlign = (short)(m_DsWaveFormat.Channels * m_DsWaveFormat.BitsPerSample / 8);
                m_DsWaveFormat.AverageBytesPerSecond = m_DsWaveFormat.SamplesPerSecond * m_DsWaveFormat.BlockAlign;

                m_nFrameLength = nFrameLength;
                m_nNotifyCount = 10;

                // Silence is 128 for unsigned 8-bit PCM and 0 for signed 16-bit.
                m_btEmptyFrame = new byte[m_nFrameLength];
                for (int i = 0; i < m_btEmptyFrame.Length; i++)
                {
                    m_btEmptyFrame[i] = (m_DsWaveFormat.BitsPerSample == 8)?(byte)128:(byte)0;
                }

                m_bNoAudio = false;

                BufferDescription bufferDescription = new BufferDescription(m_DsWaveFormat);
                bufferDescription.ControlVolume = true;
                bufferDescription.ControlPan = true;
                bufferDescription.ControlPositionNotify = true;
                bufferDescription.CanGetCurrentPosition = true;
                bufferDescription.GlobalFocus = true;
                // For example, a 4096-byte frame gives a 40960-byte ring of ten slots.
                bufferDescription.BufferBytes = nFrameLength * m_nNotifyCount;
                m_DsBuffer = new SecondaryBuffer(bufferDescription, m_rDsDevice);
                
                m_DsNotify = new Notify(m_DsBuffer);
                m_EvtPosNotify = new AutoResetEvent(false);
                BufferPositionNotify[] DsPosNotify = new BufferPositionNotify[m_nNotifyCount];
                for (int i = 0; i < m_nNotifyCount; i++)
                {
                    DsPosNotify[i] = new BufferPositionNotify();
                    // Each position sits on the last byte of a slot: 4095, 8191, … 40959 for
                    // 4096-byte frames.
                    DsPosNotify[i].Offset = (m_nFrameLength * (i + 1)) - 1;
                    DsPosNotify[i].EventNotifyHandle = m_EvtPosNotify.Handle;
                }
                m_DsNotify.SetNotificationPositions(DsPosNotify);

                // The thread is started before Play, and it exits at once unless m_bPlaying is
                // already true, as OnAudio ensures.
                m_hPlayThread = new Thread(this.AudioPlayThread);
                m_hPlayThread.Start();

                m_DsBuffer.Play(0, BufferPlayFlags.Looping);
            }
            catch (System.Exception e)
            {
                LogLib.LogManager.OutputDebugString(LogLib.LogType.Error, this, "[EXCEPTION] CreateSoundBuffer() : " + e.Message + " \n Err Loacate: " + e.StackTrace);
                return false;
            }

            return true;
        }

        private void ReleaseSoundBuffer()
        {
            if (m_DsBuffer == null) return;

            // Waits up to 5 seconds for the play loop to see m_bPlaying false, then aborts it as a
            // last resort.
            if (m_hPlayThread != null && !m_hPlayThread.Join(5000))
            {
                if (m_hPlayThread.IsAlive)
                {
                    // 5초 기다렸지만 스레드가 종료 되기 않았을 경우 강제 종료시킨다.
                    m_hPlayThread.Abort();
                    m_hPlayThread.Join();
                }
            }
            m_hPlayThread = null;


            try
            {
                this.m_DsBuffer.Stop();
                this.m_DsBuffer.Dispose();
                this.m_DsBuffer = null;

                this.m_DsNotify.Dispose();
                this.m_DsNotify = null;

                m_AudioQueue.Clear();
                m_bNoAudio = false;
            }
            catch (System.Exception e)
            {
                LogLib.LogManager.OutputDebugString(LogLib.LogType.Error, this, "[EXCEPTION] AudioRender.ReleaseSoundBuffer : " + e.Message);
            }
        }

        /// <summary>
        /// Loop body of the play thread, fed by OnAudio through m_AudioQueue.
        /// </summary>
        public void AudioPlayThread()
        {
            try
            {
                int nOffsetIndex = 0;
                while (this.m_bPlaying)
                {
                    // The 100 ms timeout lets the loop re-check m_bPlaying even when no
                    // notification arrives.
                    if (m_EvtPosNotify.WaitOne(100, true))
                    {
                        // 재생할 음성 패킷이 없으면 무음 상태로..
                        int nQueued;
                        lock (m_AudioQueue) nQueued = m_AudioQueue.Count;
                        if (nQueued == 0)
                        {
                            m_bNoAudio = true;
                        }
                        else
                        {
                            m_bNoAudio = false;
                        }

                        // Truncating gives the slot now playing: position 5000 with 4096-byte
                        // frames gives 1.22, so slot 1, and the write goes to slot 2, one ahead of
                        // the cursor.
                        nOffsetIndex = (int)System.Math.Round((double)m_DsBuffer.PlayPosition / (double)m_nFrameLength, 10);
                        nOffsetIndex = (nOffsetIndex + 1) % m_nNotifyCount;

                        if (!m_bNoAudio)
                        {
                            byte[] btFrame;
                            lock (m_AudioQueue) btFrame = m_AudioQueue.Dequeue();
                            WriteDsBuffer(nOffsetIndex, btFrame);
                        }
                        else
                        {
                            WriteDsBuffer(nOffsetIndex, null);
                        }
                    }
                }
            }
            catch (ThreadAbortException err)
            {
                LogLib.LogManager.OutputDebugString(LogLib.LogType.Error, this, "[EXCEPTION] AudioRender.AudioPlayThread : " + err.Message);
                return;
            }
            catch (System.Exception err)
            {
                LogLib.LogManager.OutputDebugString(LogLib.LogType.Error, this, "[EXCEPTION] AudioRender.AudioPlayThread : " + err.Message);
            }

        }

        /// <summary>
        /// Writes one frame into slot nPosIndex and silence into the following slot, both as byte
        /// offsets of slot index times frame length.
        /// </summary>
        private void WriteDsBuffer(int nPosIndex, byte[] btAudioBuf)
        {
            // 음성 패킷이 재생하려는 버퍼 단위와 일치하지 않으면 버퍼를 새로 만들어 준다.
            int nLength = 0;
            if (btAudioBuf != null) nLength = btAudioBuf.Length;
            // The silence frame is rebuilt at frame length with the format's silence value
            // whenever its length differs from the incoming data, including the null case, where
            // that length is 0.
            if (m_btEmptyFrame == null || m_btEmptyFrame.Length != nLength)
            {
                m_btEmptyFrame = new byte[m_nFrameLength];
                for (int i = 0; i < m_btEmptyFrame.Length; i++)
                {
                    m_btEmptyFrame[i] = (m_DsWaveFormat.BitsPerSample == 8) ? (byte)128 : (byte)0;
                }
            }

            if (btAudioBuf != null)
            {
                m_DsBuffer.Write(nPosIndex * m_nFrameLength, btAudioBuf, LockFlag.None);
            }
            else
            {
                m_DsBuffer.Write(nPosIndex * m_nFrameLength, m_btEmptyFrame, LockFlag.None);
            }

            // Blanking the next slot means that if the thread misses a wakeup, the cursor plays
            // silence there, not the frame left from the previous lap.
            m_DsBuffer.Write(((nPosIndex + 1) % m_nNotifyCount) * m_nFrameLength, m_btEmptyFrame, LockFlag.None);
        }
        
        public int OnAudio(int nSamplesPerSecond, short nBitsPerSample, short nChannels, byte[] btAudioBuf)
        {
            // Returns 0xFFFF without queuing when there is no device, the media is not open, or
            // playback is off; returns 0 once a frame is queued.
            if (m_rDsDevice == null || !m_rStatus.m_bMediaOpen || !m_bPlaying) return 0xFFFF;

            // Any change of rate, bit depth, channels or frame length tears the buffer down and
            // rebuilds it, discarding queued frames.
            if (m_DsBuffer == null || m_DsWaveFormat.SamplesPerSecond != nSamplesPerSecond || 
                m_DsWaveFormat.BitsPerSample != nBitsPerSample || m_DsWaveFormat.Channels != nChannels ||
                btAudioBuf.Length != m_nFrameLength)
            {
                m_bPlaying = false;
                ReleaseSoundBuffer();

                // Set before creation so the new play thread's loop runs; a failed creation
                // returns 0x416 with the flag still true.
                m_bPlaying = true;
                if (!CreateSoundBuffer(nSamplesPerSecond, nBitsPerSample, nChannels, btAudioBuf.Length))
                {
                    return 0x416;
                }
                // 볼륨 설정
                SetVolume(m_rStatus.m_nVolume);
            }

            // The caller's array is copied, so the caller may reuse it after this returns.
            byte[] btAudioBufCopy = new byte[btAudioBuf.Length];
            btAudioBuf.CopyTo(btAudioBufCopy, 0);

            lock (m_AudioQueue)
            {
                m_AudioQueue.Enqueue(btAudioBufCopy);
                // Caps the backlog at 50 frames by dropping the oldest, which bounds latency.
                if (m_AudioQueue.Count > 50)
                {
                    m_AudioQueue.Dequeue();
                }
            }

            return 0;
        }

        //볼륨 설정
        public int SetVolume(int nVolume)
        {
            // Clamped to 0..100 before conversion.
            nVolume = (nVolume > 100) ? 100 : ((nVolume < 0) ? 0 : nVolume);
            if (m_DsBuffer != null)
            {
                if (nVolume > 0)
                {
                    float v = nVolume / 100f;
                    double minVol = System.Math.Pow(10, -10);
                    // The floor of 1e-10 keeps the logarithm finite; volume 50 gives e≈0.5, about
                    // −3.01 dB, stored as −301 (hundredths of a dB), while 100 gives 0.
                    double e = (1d - minVol) * v + minVol;
                    double db = 10 * System.Math.Log10(e);
                    db *= 100;

                    m_DsBuffer.Volume = (int)db;
                }
                else
                {
                    // Zero maps straight to −10000, the most negative value this method writes.
                    m_DsBuffer.Volume = -10000;
                }
            }
            return nVolume;
        }

        public bool bPlaying
        {
            get { return m_bPlaying; }
            // Setting false releases the buffer and its thread; setting true only enables OnAudio,
            // which builds the buffer on the next frame.
            set
            {
                m_bPlaying = value;
                if (!m_bPlaying) ReleaseSoundBuffer();
            }
        }
    }
}
