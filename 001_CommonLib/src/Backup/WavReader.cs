/*
 * Reads a WAV file as a sequence of audio frames. The constructor calls the base Init, wraps the
 * stream in a BinaryReader and parses the header once, which leaves the reader at the first sample
 * byte. GetNextFrame and GetNextAudioFrame both take samples from that shared reader, so calls to
 * the two split the data between them.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace CommonLib.Backup
{
    /// <summary>
    /// Header values are kept as public fields in the order they appear in the file, and frame
    /// sizes are computed from channels, sampleRate and bitDepth.
    /// </summary>
    public class WavReader : BaseReader
    {
        /// <summary>
        /// Wraps m_fsReader, so the two share one position; the end-of-data checks below test
        /// m_fsReader.Position.
        /// </summary>
        protected BinaryReader m_binReader = null;

        public int chunkID;
        public int fileSize;
        public int riffType;
        public int fmtID;
        public int fmtSize;
        public Int16 fmtCode;
        public Int16 channels;
        public int sampleRate;
        public int fmtAvgBPS;
        public Int16 fmtBlockAlign;
        public Int16 bitDepth;
        public int dataID;
        public int dataSize;

        public WavReader() { }
        public WavReader(string strFileName)
        {
            // If Init fails, no BinaryReader is created and the header fields stay zero.
            if (Init(strFileName) == false)
            {
                return;
            }

            try
            {
                m_binReader = new BinaryReader(m_fsReader);
                ReadStreamDataHeader();
            }
            catch (Exception e)
            {
                // If the header cannot be read, both streams are closed and set to null.
                Trace.WriteLine("[EXCEPTION] WavReader.Init() : " + e.Message);
                if (m_fsReader != null)
                {
                    m_fsReader.Close();
                }
                m_fsReader = null;
                if (m_binReader != null)
                {
                    m_binReader.Close();
                }
                m_binReader = null;
            }

        }
        
        ~WavReader() 
        {
            Close();
            if (m_binReader != null)
            {
                m_binReader.Close();
            }
            m_binReader = null;
        }

        /// <summary>
        /// Reads the fixed RIFF/WAVE layout in order, assuming fmt comes first and data follows fmt
        /// with nothing in between. Ids are stored as raw little-endian integers and are not
        /// checked. An 18-byte fmt chunk carries a size word followed by that many extra bytes,
        /// which are skipped. Format code 1 maps to PCM, 7 maps to G711_IPCAM, and anything else
        /// maps to NONE.
        /// </summary>
        private void ReadStreamDataHeader()
        {
            chunkID = m_binReader.ReadInt32();
            fileSize = m_binReader.ReadInt32();
            riffType = m_binReader.ReadInt32();
            fmtID = m_binReader.ReadInt32();
            fmtSize = m_binReader.ReadInt32();
            fmtCode = m_binReader.ReadInt16();
            channels = m_binReader.ReadInt16();
            sampleRate = m_binReader.ReadInt32();
            fmtAvgBPS = m_binReader.ReadInt32();
            fmtBlockAlign = m_binReader.ReadInt16();
            bitDepth = m_binReader.ReadInt16();

            if (fmtSize == 18)
            {
                int fmtExtraSize = m_binReader.ReadInt16();
                m_binReader.ReadBytes(fmtExtraSize);
            }

            dataID = m_binReader.ReadInt32();
            dataSize = m_binReader.ReadInt32();

            if (fmtCode == 1)
            {
                m_nAudioCodec = CODEC_TYPE.PCM;
            }
            else if (fmtCode == 7)
            {
                m_nAudioCodec = CODEC_TYPE.G711_IPCAM;
            }
            else
            {
                m_nAudioCodec = CODEC_TYPE.NONE;
            }
        }

        /// <summary>
        /// Returns the next 1/20 second of raw sample data in the file's own format; for 8000 Hz
        /// mono 16-bit that is 8000*1*16/8/20 = 800 bytes. The last frame can be shorter, because
        /// ReadBytes returns only what is left.
        /// </summary>
        public override BaseFrame GetNextFrame(MEDIA_TYPE nMediaType)
        {
            if (m_fsReader.Position >= m_fsReader.Length)
            {
                return null;
            }

            try
            {
                AudioFrame data = null;
                data = new AudioFrame();
                data.m_nCodecType = m_nAudioCodec;
                data.m_nTimeStamp = 0;
                data.m_nChannel = (ushort)channels;
                data.m_nSampling = (ushort)sampleRate;
                data.m_nBits = (ushort)bitDepth;
                data.m_btFrame = m_binReader.ReadBytes(sampleRate * channels * bitDepth / 8 / 20);

                return data;
            }
            catch (Exception e)
            {
                Trace.WriteLine("[EXCEPTION] WavReader.ReadVideoFrame : " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Converts the next block of 16-bit PCM to nTargetSampleRate by picking, for each output
        /// frame, the source frame at or just before its scaled position; the channel count and
        /// sample size are kept. Any other format returns null.
        /// </summary>
        public BaseFrame GetNextAudioFrame(int nTargetSampleRate, int nTargetBitRate, int nTargetDurationMilSec)
        {
            if (m_fsReader.Position >= m_fsReader.Length)
            {
                return null;
            }

            if (nTargetDurationMilSec <= 0)
            {
                nTargetDurationMilSec = 50;
            }

            try
            {
                if ((fmtCode == 1) && (bitDepth == 16) && (nTargetBitRate == 16))
                {
                    // 1000 / duration gives the number of blocks per second, so 16000 Hz mono at
                    // 50 ms reads 16000*1*16/8/20 = 1600 bytes, which is 800 samples.
                    byte[] btPcm = m_binReader.ReadBytes(sampleRate * channels * bitDepth / 8 / (1000 / nTargetDurationMilSec));
                    short[] sSrcSamples = new short[btPcm.Length / 2];
                    Buffer.BlockCopy(btPcm, 0, sSrcSamples, 0, btPcm.Length);

                    // The destination holds one block at the target rate; 8000 Hz mono at 50 ms
                    // gives 400 samples.
                    short[] sDstSamples = new short[nTargetSampleRate / (1000 / nTargetDurationMilSec) * channels];
                    int i = 0;
                    // Step in source frames is scaled by 10000 to keep four decimals. For
                    // example, 16000 to 8000 gives 20000, so every second frame is kept.
                    int rate = (sampleRate * 10000) / nTargetSampleRate;
                    for (i = 0; i < sDstSamples.Length; i++)
                    {
                        // The output frame index i / channels is scaled back to a source frame and
                        // the channel offset i % channels is kept, so interleaved channels stay in
                        // place. With rate 20000, output frame 3 takes source frame 6.
                        int pos = (((i / channels) * rate) / 10000) * channels + (i % channels);
                        // A short final read can end the source early; the loop then stops, and
                        // only the samples filled so far are returned.
                        if (pos >= sSrcSamples.Length)
                        {
                            break;
                        }
                        else
                        {
                            sDstSamples[i] = sSrcSamples[pos];
                        }
                    }

                    // i is the number of samples written, at two bytes each.
                    btPcm = new byte[i * 2];
                    Buffer.BlockCopy(sDstSamples, 0, btPcm, 0, btPcm.Length);

                    AudioFrame data = null;
                    data = new AudioFrame();
                    data.m_nCodecType = CODEC_TYPE.PCM;
                    data.m_nTimeStamp = 0;
                    data.m_nChannel = (ushort)channels;
                    data.m_nSampling = (ushort)nTargetSampleRate;
                    data.m_nBits = (ushort)nTargetBitRate;
                    data.m_btFrame = btPcm;

                    return data;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("[EXCEPTION] WavReader.GetNextAudioFrame : " + e.Message);
                return null;
            }
        }

    }
}
