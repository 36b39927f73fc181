/*
 * Writes audio frames into a WAV file. Init creates the file and writes a 44-byte header whose
 * size fields are still zero, WriteAudioFrame appends raw frame bytes after it, and Close rewrites
 * the header in place once the totals are known. The format fields come from the first accepted
 * frame, and only PCM or G711_IPCAM frames are accepted. The header fields, dataSize and the
 * stream inherited from BaseWriter tie the calls together, so Init must come first and Close last.
 */
using System;
using System.IO;
using System.Diagnostics;


namespace CommonLib.Backup
{
    public class WavWriter : BaseWriter
    {
		// RIFF WAVE data
		public int chunkID		 = 1179011410;
		/// <summary>
		/// Stays 0 until Close sets it to 36 + dataSize, the number of bytes after the first two
		/// 4-byte header fields (44 - 8).
		/// </summary>
		public int fileSize		 = 0;
		public int riffType		 = 1163280727;
		
		public int fmtID		 = 544501094;
		public int fmtSize		 = 16;
		public short fmtCode	 = 0;
		public short channels	 = 0;
		public int sampleRate	 = 0;
		public int fmtAvgBPS	 = 0;
		public short fmtBlockAlign = 0;
		public short bitDepth	 = 0;
		
		public int dataID		 = 1635017060;
		public int dataSize		 = 0;

		protected BinaryWriter m_binWriter = null;

		public WavWriter()
		{}

		public WavWriter(string strFileName)
		{
			Init(strFileName);
		}

		~WavWriter()
		{
			Close();

			if (m_binWriter != null)
				m_binWriter.Close();
			m_binWriter = null;
		}

		public void Init(string strFileName)
		{
			try
			{
				// Closing first finishes any file this writer already had open, rewriting that
				// file's header before the new stream replaces it.
				Close();

				m_strOrgFileName = string.Copy(strFileName);
				m_strFileName = m_strOrgFileName;

				// 같은이름의 파일이 있으면 삭제
				if (File.Exists(m_strFileName))
					File.Delete(m_strFileName);

				m_fsWriter = new FileStream(m_strFileName, FileMode.Create, FileAccess.ReadWrite);
				m_binWriter = new BinaryWriter(m_fsWriter);

				// 파일의 헤더 기록
				WriteStreamDataHeader();
			}
			catch (System.Exception e)
			{
				Trace.WriteLine("[EXCEPTION] BaseWriter.Init() : " + e.Message);
			}
		}

		public override int WriteAudioFrame(AudioFrame frame)
		{
			if (frame == null)
				return 256; // 에러 처리

			if (CODEC_TYPE.PCM != frame.m_nCodecType && CODEC_TYPE.G711_IPCAM != frame.m_nCodecType)
				return 258;
			
			try
			{
				// The format is set only once; later frames are written under the first frame's
				// format even when their own values differ.
				if (!m_bFirstFrame)
				{
					// 처음이면 헤더 설정
					channels = (short)frame.m_nChannel;
					sampleRate = frame.m_nSampling;
					bitDepth = (short)frame.m_nBits;

					// Example: 2 channels of 16-bit samples at 8000 Hz give a block align of 2 *
					// 16 / 8 = 4 bytes and 8000 * 4 = 32000 bytes per second.
					fmtAvgBPS = sampleRate * (frame.m_nChannel * frame.m_nBits / 8);
					fmtBlockAlign = (short)(frame.m_nChannel * frame.m_nBits / 8);

					if (CODEC_TYPE.PCM == frame.m_nCodecType)
						fmtCode = 1;
					else if(CODEC_TYPE.G711_IPCAM == frame.m_nCodecType)
						fmtCode = 7;
										
					m_bFirstFrame = true;
				}

				// Frame bytes go straight to the file stream, not through m_binWriter; the header
				// left the position at byte 44, so the frames follow it.
				m_fsWriter.Write(frame.m_btFrame, 0, frame.m_btFrame.Length);
				dataSize += frame.m_btFrame.Length;
			}
			catch (IOException e)
			{
				Trace.WriteLine("[EXCEPTION] WavWriter.WriteAudioFrame : " + e.Message);
				return 1060;
			}
			catch (System.Exception e)
			{
				Trace.WriteLine("[EXCEPTION] WavWriter.WriteAudioFrame : " + e.Message);
				return 1068;
			}

			return 0; // 정상		
		}

		/// <summary>
		/// Writes the 13 fields in order from offset 0, as 4-byte ints and 2-byte shorts totalling
		/// 44 bytes, so a later call overwrites the earlier header exactly.
		/// </summary>
		private void WriteStreamDataHeader()
		{
			m_fsWriter.Seek(0, SeekOrigin.Begin);

			// write the wav file per the wav file format
			m_binWriter.Write(chunkID);
			m_binWriter.Write(fileSize);
			m_binWriter.Write(riffType);
			m_binWriter.Write(fmtID);
			m_binWriter.Write(fmtSize);
			m_binWriter.Write(fmtCode);
			m_binWriter.Write(channels);
			m_binWriter.Write(sampleRate);
			m_binWriter.Write(fmtAvgBPS);
			m_binWriter.Write(fmtBlockAlign);
			m_binWriter.Write(bitDepth);
			m_binWriter.Write(dataID);
			m_binWriter.Write(dataSize);
		}

		public override string Close()
		{
			if (m_fsWriter == null)
				return null;

			try
			{
				// The header is rewritten with the final sizes before the BinaryWriter, and the
				// file stream under it, is closed; an exception here is traced and base.Close
				// still runs.
				fileSize = 36 + dataSize;
				WriteStreamDataHeader();

				if (m_binWriter != null)
					m_binWriter.Close();
				m_binWriter = null;
			}
			catch (System.Exception e)
			{
				Trace.WriteLine("[EXCEPTION] WavWriter.Close : " + e.Message);
			}

			base.Close();
			return null;
		}
    }
}
