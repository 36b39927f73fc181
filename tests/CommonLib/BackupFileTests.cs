using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonLib;
using CommonLib.Backup;
using Xunit;

namespace Tests.CommonLib
{
    public class BackupFileTests : IDisposable
    {
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "commonlib_backup_" + Guid.NewGuid().ToString("N"));

        public BackupFileTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(m_dir, true); } catch (IOException) { }
        }

        static AudioFrame Pcm(byte fill, int length)
        {
            AudioFrame frame = new AudioFrame();
            frame.m_nCodecType = CODEC_TYPE.PCM;
            frame.m_nChannel = 1;
            frame.m_nSampling = 8000;
            frame.m_nBits = 16;
            frame.m_btFrame = Enumerable.Repeat(fill, length).ToArray();
            return frame;
        }

        [Fact]
        public void WavWriterFileIsReadBackWithItsFormatAndSamples()
        {
            string file = Path.Combine(m_dir, "talk.wav");
            WavWriter writer = new WavWriter(file);
            Assert.Equal(0, writer.WriteAudioFrame(Pcm(0x11, 800)));
            Assert.Equal(0, writer.WriteAudioFrame(Pcm(0x22, 800)));
            writer.Close();

            WavReader reader = new WavReader(file);
            Assert.Equal(CODEC_TYPE.PCM, reader.AudioCodec);
            Assert.Equal(1, reader.channels);
            Assert.Equal(8000, reader.sampleRate);
            Assert.Equal(16, reader.bitDepth);
            Assert.Equal(1600, reader.dataSize);
            Assert.Equal(36 + 1600, reader.fileSize);

            // One frame is 1/20 s: 8000 * 1 * 16 / 8 / 20 = 800 bytes.
            AudioFrame first = (AudioFrame)reader.GetNextFrame(MEDIA_TYPE.AUDIO);
            AudioFrame second = (AudioFrame)reader.GetNextFrame(MEDIA_TYPE.AUDIO);
            Assert.True(first.m_btFrame.All(b => b == 0x11) && first.m_btFrame.Length == 800);
            Assert.True(second.m_btFrame.All(b => b == 0x22) && second.m_btFrame.Length == 800);
            reader.Close();
        }

        [Fact]
        public void WavWriterRefusesCodecsAWaveFileCannotHold()
        {
            WavWriter writer = new WavWriter(Path.Combine(m_dir, "refused.wav"));
            AudioFrame frame = Pcm(0, 10);
            frame.m_nCodecType = CODEC_TYPE.H264;

            Assert.Equal(258, writer.WriteAudioFrame(frame));
            Assert.Equal(256, writer.WriteAudioFrame(null));
            writer.Close();
        }

        static VideoFrame H264(int index, FRAME_TYPE type)
        {
            VideoFrame frame = new VideoFrame();
            frame.m_nCodecType = CODEC_TYPE.H264;
            frame.m_nFrameType = type;
            frame.m_nWidth = 640;
            frame.m_nHeight = 480;
            frame.m_nTimeStamp = (uint)(1000 + index * 33);
            frame.m_tRecTime = new SYSTEM_TIME(2022, 5, 17, 8, 30, index / 30, 0);
            frame.m_btFrame = new byte[] { 0, 0, 0, 1, (byte)index, 0xAB, 0xCD, 0xEF };
            return frame;
        }

        [Fact]
        public void AviWriterFileIsReadBackFrameByFrame()
        {
            AviWriter writer = new AviWriter();
            writer.Init(Path.Combine(m_dir, "backup.avi"), "dev", "cam", -1);
            // Recording starts at the first I-frame: the P-frame before it is dropped.
            writer.WriteVideoFrame(H264(99, FRAME_TYPE.P_FRAME));
            for (int i = 0; i < 10; i++)
                Assert.Equal(0, writer.WriteVideoFrame(H264(i, i == 0 ? FRAME_TYPE.I_FRAME : FRAME_TYPE.P_FRAME)));
            writer.Close();

            string file = Directory.GetFiles(m_dir, "*.avi").Single();
            AviReader reader = new AviReader(file);
            Assert.Equal(640, reader.Width);
            Assert.Equal(480, reader.Height);
            Assert.Equal(CODEC_TYPE.H264, reader.VideoCodec);

            List<VideoFrame> frames = new List<VideoFrame>();
            BaseFrame frame;
            while ((frame = reader.GetNextFrame(MEDIA_TYPE.VIDEO)) != null)
            {
                if (frame is VideoFrame)
                    frames.Add((VideoFrame)frame);
            }
            reader.Close();

            Assert.True(frames.Count >= 10);
            Assert.Equal(FRAME_TYPE.I_FRAME, frames[0].m_nFrameType);
            // Payloads are stored padded to 4 bytes; the first eight bytes are the frame's own.
            for (int i = 0; i < 10; i++)
                Assert.Equal(H264(i, FRAME_TYPE.P_FRAME).m_btFrame, frames[i].m_btFrame.Take(8).ToArray());
        }

        [Fact]
        public void AviWithAStreamOfAnotherKindOpensAndPlays()
        {
            AviWriter writer = new AviWriter();
            writer.Init(Path.Combine(m_dir, "backup.avi"), "dev", "cam", -1);
            for (int i = 0; i < 3; i++)
                writer.WriteVideoFrame(H264(i, i == 0 ? FRAME_TYPE.I_FRAME : FRAME_TYPE.P_FRAME));
            writer.Close();

            // A MIDI stream list ('mids') takes the first 76 bytes of the header's JUNK filler.
            string file = Directory.GetFiles(m_dir, "*.avi").Single();
            byte[] avi = File.ReadAllBytes(file);
            int junk = Enumerable.Range(0, avi.Length - 4).First(p => avi[p] == 'J' && avi[p + 1] == 'U' && avi[p + 2] == 'N' && avi[p + 3] == 'K');
            int junkSize = BitConverter.ToInt32(avi, junk + 4);
            byte[] list = new byte[76];
            System.Text.Encoding.ASCII.GetBytes("LIST").CopyTo(list, 0);
            BitConverter.GetBytes(68).CopyTo(list, 4);
            System.Text.Encoding.ASCII.GetBytes("strlstrh").CopyTo(list, 8);
            BitConverter.GetBytes(56).CopyTo(list, 16);
            System.Text.Encoding.ASCII.GetBytes("mids").CopyTo(list, 20);
            list.CopyTo(avi, junk);
            System.Text.Encoding.ASCII.GetBytes("JUNK").CopyTo(avi, junk + 76);
            BitConverter.GetBytes(junkSize - 76).CopyTo(avi, junk + 80);
            File.WriteAllBytes(file, avi);

            System.Threading.Tasks.Task<AviReader> open = System.Threading.Tasks.Task.Run(() => new AviReader(file));
            Assert.True(open.Wait(10000), "the file opens");
            AviReader reader = open.Result;
            Assert.Equal(H264(0, FRAME_TYPE.I_FRAME).m_btFrame, reader.GetNextFrame(MEDIA_TYPE.VIDEO).m_btFrame.Take(8).ToArray());
            reader.Close();
        }

        [Fact]
        public void SecFileWithoutAnIFrameIndexPlaysBackwardToNoFrame()
        {
            // No index at the file's end: the reader opens it with an empty I-frame list.
            string file = Path.Combine(m_dir, "noindex.sec");
            File.WriteAllBytes(file, new byte[100]);
            SecReader reader = new SecReader(file);
            Assert.False(reader.IsClose);

            Assert.Null(reader.GetNextVideoIFrame(-8));
            reader.Close();
        }
    }
}
