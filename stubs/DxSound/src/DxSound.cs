// Stand-in for the maker's DirectSound wrapper (namespace DxSound): the devices and buffers the
// tile's audio render and capture use. Nothing reaches a sound card: a playback buffer plays
// nothing, and a capture buffer records silence. Positions do not move,
// so no notification is ever signalled and the callers' waits time out as with a silent device.
using System;

namespace DxSound
{
    public enum CooperativeLevel
    {
        Priority = 2,
    }

    public enum WaveFormatTag : short
    {
        Pcm = 1,
    }

    [Flags]
    public enum LockFlag
    {
        None = 0,
    }

    [Flags]
    public enum BufferPlayFlags
    {
        Looping = 1,
    }

    /// <summary>PCM format of a buffer.</summary>
    public class WaveFormat
    {
        public WaveFormatTag FormatTag { get; set; }
        public short Channels { get; set; }
        public int SamplesPerSecond { get; set; }
        public int AverageBytesPerSecond { get; set; }
        public short BlockAlign { get; set; }
        public short BitsPerSample { get; set; }
    }

    /// <summary>The sound device: there is no sound card behind it.</summary>
    public class Device : IDisposable
    {
        public void SetCooperativeLevel(IntPtr owner, CooperativeLevel level)
        {
        }

        public void Dispose()
        {
        }
    }

    public class BufferDescription
    {
        public BufferDescription(WaveFormat format)
        {
        }

        public int BufferBytes { get; set; }
        public bool ControlVolume { get; set; }
        public bool ControlPan { get; set; }
        public bool ControlPositionNotify { get; set; }
        public bool CanGetCurrentPosition { get; set; }
        public bool GlobalFocus { get; set; }
    }

    /// <summary>A playback buffer that plays nothing: what is written is dropped.</summary>
    public class SecondaryBuffer : IDisposable
    {
        public SecondaryBuffer(BufferDescription desc, Device device)
        {
            if (desc == null) throw new ArgumentNullException("desc");
            if (device == null) throw new ArgumentNullException("device");
        }

        public int PlayPosition { get; private set; }
        public int Volume { get; set; }

        public void Play(int priority, BufferPlayFlags flags)
        {
        }

        public void Stop()
        {
        }

        public void Write(int offset, byte[] data, LockFlag flags)
        {
        }

        public void Dispose()
        {
        }
    }

    public class CaptureBufferDescription
    {
        public CaptureBufferDescription(WaveFormat format)
        {
            Format = format;
        }

        internal WaveFormat Format;
        public int BufferBytes { get; set; }
    }

    /// <summary>The capture device; there is no microphone behind it.</summary>
    public class Capture : IDisposable
    {
        public void Dispose()
        {
        }
    }

    /// <summary>A capture buffer that records silence.</summary>
    public class CaptureBuffer : IDisposable
    {
        private byte[] m_Data;

        public CaptureBuffer(CaptureBufferDescription desc, Capture capture)
        {
            if (desc == null) throw new ArgumentNullException("desc");
            if (capture == null) throw new ArgumentNullException("capture");
            m_Data = new byte[desc.BufferBytes];
            if (desc.Format != null && desc.Format.BitsPerSample == 8)
            {
                for (int i = 0; i < m_Data.Length; i++) m_Data[i] = 128;
            }
        }

        public void Start(bool looping)
        {
        }

        public void Stop()
        {
        }

        public void GetCurrentPosition(ref int capturePosition, ref int readPosition)
        {
            capturePosition = 0;
            readPosition = 0;
        }

        /// <summary>Returns length bytes from offset, wrapping at the buffer's end.</summary>
        public byte[] Read(int offset, LockFlag flags, int length)
        {
            byte[] result = new byte[length];
            for (int i = 0; i < length && m_Data.Length > 0; i++)
            {
                result[i] = m_Data[(offset + i) % m_Data.Length];
            }
            return result;
        }

        public void Dispose()
        {
        }
    }

    public class BufferPositionNotify
    {
        public int Offset { get; set; }
        public IntPtr EventNotifyHandle { get; set; }
    }

    /// <summary>Notification positions of a buffer; never reached, as nothing plays.</summary>
    public class Notify : IDisposable
    {
        public Notify(SecondaryBuffer buffer)
        {
        }

        public Notify(CaptureBuffer buffer)
        {
        }

        public void SetNotificationPositions(BufferPositionNotify[] positions)
        {
        }

        public void Dispose()
        {
        }
    }
}
