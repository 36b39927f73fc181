/*
 * Writes video, an optional audio stream and a once-per-second text timestamp stream into a RIFF
 * AVI file, then rewrites the header block on close so it holds the final counts and sizes. Init
 * writes placeholder headers. The first I-frame seen by WriteVideoFrame pads the header block with
 * JUNK so the 'movi' list ends at byte 4096, and each later frame is appended as a chunk. Every
 * chunk also goes into m_lstChunk, and Close turns that list into the idx1 index before seeking to
 * 0 and regenerating the headers. Timing gaps in the video are filled with empty key-frame chunks
 * so playback time tracks the camera timestamps.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace CommonLib.Backup
{
	/// <summary>
	/// AVI 백업 포맷으로 영상과 오디오 모두 백업을 수행한다.
	/// 포맷: RIFF(AVI[L(hdrl[avih[strl[str[h, str[h]]]]]L[movi])])
	/// </summary>
	public class AviWriter : BaseWriter
	{
		/// <summary>
		/// Frames written, real and dummy, since m_nPoleTimeStamp. Together with that timestamp it
		/// gives the expected-versus-written frame count used for padding.
		/// </summary>
		private int m_nPoleVideoCount = 0;
		/// <summary>
		/// Camera timestamp, in milliseconds, used as the reference point for the padding
		/// calculation. It is reset on the first frame and after a gap longer than 5 seconds.
		/// </summary>
		private long m_nPoleTimeStamp = 0;
		/// <summary>
		/// Timestamp of the previously written video frame, used to detect gaps longer than 5000
		/// ms.
		/// </summary>
		private long m_nLastTimeStamp = 0;
		/// <summary>
		/// Local time_t of the last video frame. A later I-frame with an earlier time starts a new
		/// file.
		/// </summary>
		private uint m_nLastRecTimeT = 0;
		/// <summary>
		/// Frames per second used for dummy padding and the header timing. It stays 30 or 25 unless
		/// the first frame reports more than 30, or the timestamp estimate switches it to 60.
		/// </summary>
		private int m_nFrameRate = 30;
		/// <summary>
		/// Record time of the last text chunk written. A change in any field from second to year
		/// allows the next text chunk.
		/// </summary>
		private SYSTEM_TIME m_tLastRecTime = new SYSTEM_TIME();

		private int m_nVideoCount = 0;
		private int m_nAudioCount = 0;
		private int m_nTextCount = 0;
		/// <summary>
		/// Set by any call to WriteAudioFrame, even one dropped before the first video frame.
		/// Nothing in this class clears it. It decides whether the text stream id is 01tx or 02tx
		/// and the stream header order written in Close.
		/// </summary>
		private bool m_bAudioExist = false;
		/// <summary>
		/// Four timestamp slots used to estimate the frame rate. A zero marks a free slot, so a
		/// real timestamp of 0 is indistinguishable from empty.
		/// </summary>
		private uint[] m_lstVideoTimeStamp = null;

		/// <summary>
		/// Packs four characters little-endian, so ch1 lands in the low byte and the tag appears in
		/// written order when the uint is marshalled to the file.
		/// </summary>
		private static UInt32 FOURCC(char ch1, char ch2, char ch3, char ch4)
		{
			return ch1 | ((UInt32)ch2 << 8) | ((UInt32)ch3 << 16) | ((UInt32)ch4 << 24);
		}


#region AVI Chunk Flags
		/// <summary>
		/// Mixes main-header flags, index flags and wave format tags in one enum. Several members
		/// share a value, such as SF_VIDEO_PALCHANGES and F_WASCAPTUREFILE, so converting a value
		/// back to a name is ambiguous.
		/// </summary>
		public enum AVI_FLAG
		{
			NONE                    = 0x00000000,
			//AVI Header
			SF_DISABLED             = 0x00000001,
			SF_VIDEO_PALCHANGES     = 0x00010000,
			F_HASINDEX              = 0x00000010,
			F_MUSTUSEINDEX          = 0x00000020,
			F_ISINTERLEAVED         = 0x00000100,
			F_WASCAPTUREFILE        = 0x00010000,
			F_COPYRIGHTED           = 0x00020000,
			//AVI Index Flags
			IF_LIST                 = 0x00000001,
			IF_KEYFRAME             = 0x00000010,
			IF_FIRSTPART            = 0x00000020,
			IF_LASTPART             = 0x00000040,
			IF_NOTIME               = 0x00000100,
			//Audio Tag
			FORMAT_TAG_MULAW        = 0x00000007,
			FORMAT_TAG_PCM_WESP     = 0x00000001,
			FORMAT_TAG_ADPCM        = 0x00000011,
			FORMAT_TAG_G711_PENTA   = 0x00000011,
			FORMAT_TAG_G711_IPCAM   = 0x00000007,
			FORMAT_TAG_G723_SOLO    = 0x00000014,
			FORMAT_TAG_G723_SVR     = 0x00000014,
			FORMAT_TAG_G726_4XXX    = 0x00000045,
			FORMAT_TAG_G726_504X    = 0x00000011,
		};
#endregion

#region AVI Chunk
		/// <summary>
		/// Fourteen uints, 56 bytes when marshalled, written as the 'avih' payload.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct AVI_HEADER
		{
			public uint dwMicroSecPerFrame;
			public uint dwMaxBytesPerSec;
			public uint dwPaddingGranularity;
			public uint dwFlags;
			public uint dwTotalFrames;
			public uint dwInitialFrames;
			public uint dwStreams;
			public uint dwSuggestedBufferSize;
			public uint dwWidth;
			public uint dwHeight;
			public uint dwReserved0;
			public uint dwReserved1;
			public uint dwReserved2;
			public uint dwReserved3;
		}

		/// <summary>
		/// Marshals to 56 bytes and is written as each 'strh' payload. MakeMainHeader's size
		/// arithmetic assumes that size.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct AVI_STREAM_HEADER
		{
			public uint fccType;
			public uint fccHandler;
			public uint dwFlags;
			public ushort wPriority;
			public ushort wLanguage;
			public uint dwInitialFrames;
			public uint dwScale;
			public uint dwRate;
			public uint dwStart;
			public uint dwLength;
			public uint dwSuggestedBufferSize;
			public uint dwQuality;
			public uint dwSampleSize;
			public ushort rcLeft;
			public ushort rcTop;
			public ushort rcRight;
			public ushort rcBottom;
		};

		/// <summary>
		/// Forty bytes when marshalled; written as the video 'strf' payload.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct AVI_BITMAP_INFO_HEADER
		{
			public uint biSize;
			public int biWidth;
			public int biHeight;
			public short biPlanes;
			public short biBitCount;
			public uint biCompression;
			public uint biSizeImage;
			public int biXPelsPerMeter;
			public int biYPelsPerMeter;
			public uint biClrUsed;
			public uint biClrImportant;
		}
	
		/// <summary>
		/// Eighteen bytes of fields, padded to 20 when marshalled because of the uint members.
		/// MakeMainHeader's audio term of 28 is 8 bytes of 'strf' header plus those 20.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct AVI_WAVE_FORMAT
		{
			public ushort wFormatTag;
			public ushort nChannels;
			public uint nSamplesPerSec;
			public uint nAvgBytesPerSec;
			public ushort nBlockAlign;
			public ushort wBitsPerSample;
			public ushort cbSize;
		};

		/// <summary>
		/// One idx1 entry in memory. nOffset is relative to the 'movi' tag, and nFrameSize is the
		/// size written in the chunk header, excluding its 8 header bytes.
		/// </summary>
		public struct AVI_CHUNK
		{
			public string strType;
			public int nOffset;
			public int nFrameSize;
			public bool bKeyFrame;
		};
#endregion

		/// <summary>
		/// Every chunk written into 'movi', in file order. GetCurrentOffset derives the next offset
		/// from its last element, and MakeIndexEntries serialises it.
		/// </summary>
		private System.Collections.Generic.List<AVI_CHUNK> m_lstChunk = new System.Collections.Generic.List<AVI_CHUNK>();

		public AviWriter()
		{
		}

		/// <summary>
		/// Replaces characters that Windows forbids in file names with '.', then joins the name to
		/// the directory and opens via Init with empty device and camera names.
		/// </summary>
		public AviWriter(string strPath, string strFileName, int nTrackID)
		{
			strFileName = strFileName.Replace("\\", ".");
			strFileName = strFileName.Replace("/", ".");
			strFileName = strFileName.Replace(":", ".");
			strFileName = strFileName.Replace("*", ".");
			strFileName = strFileName.Replace("?", ".");
			strFileName = strFileName.Replace("\"", ".");
			strFileName = strFileName.Replace("<", ".");
			strFileName = strFileName.Replace(">", ".");
			strFileName = strFileName.Replace("|", ".");

			// For a bare drive root such as "D:\", the split gives ["D:", ""], so the result is
			// "D:\name". A path such as "D:\backup" becomes "D:\backup\name".
			string[] strDirs = strPath.Split('\\');
			string strDriveName = strDirs[0] + "\\";
			if (strDirs.Length == 2 && strDirs[1] == "")
			{
				strPath = strDriveName + strFileName;
			}
			else
			{
				strPath = strPath + @"\" + strFileName;
			}

			Init(strPath, "", "", nTrackID, "");
		}

		/// <summary>
		/// The finalizer closes the file. Close returns at once when the stream is already null, so
		/// an explicit Close followed by the finalizer does not write twice.
		/// </summary>
		~AviWriter()
		{
			Close();
		}

		/// <summary>
		/// Opens the file through the base class, resets the counters, and writes the header block
		/// with the placeholder values Close later overwrites. The 'movi' header is not written
		/// here; the first accepted I-frame writes it.
		/// </summary>
		public override void Init(string strFileName, string strDevName, string strCamName, int nTrackID, string posName = "")
		{
			base.Init(strFileName, strDevName, strCamName, nTrackID);

			// Cleared so the next WriteVideoFrame waits for an I-frame and then writes the JUNK
			// padding and 'movi' header.
			m_bFirstFrame = false;

			m_nPoleVideoCount = 0;
			m_nPoleTimeStamp = 0;
			m_nLastTimeStamp = 0;
			m_nLastRecTimeT = 0;
			m_nVideoCount = 0;
			m_nAudioCount = 0;
			m_nTextCount = 0;

			// On any failure the base writer is closed, so later writes fail inside their own try
			// blocks and return error codes.
			try
			{
				MakeRIFF();
				MakeMainHeader();
				MakeVideoStreamHeader();
				MakeTextStreamHeader();
				MakeAudioStreamHeader();
			}
			catch (Exception e)
			{
				Trace.WriteLine("[EXCEPTION] AviWriter.Init() : " + e.Message);
				base.Close();
			}
		}

		/// <summary>
		/// Appends tail padding and the idx1 index, then goes back and regenerates RIFF, avih, strl
		/// and JUNK/movi headers with the final lengths. Then it resets all per-file state and
		/// closes the base writer.
		/// </summary>
		public override string Close()
		{
			if (m_fsWriter == null)
				return null;

			try
			{
				// The tail padding must come before MakeIndexEntries, because the dummy chunks it
				// adds need to appear in the index.
				MakeStreamDataTail();
				MakeIndexEntries();

				// Seek to offset 0 to write final information fully
				// This have to have same configuration with the on in Init()
				// The size of metadata is fixed before recording created.
				m_fsWriter.Seek(0, System.IO.SeekOrigin.Begin);

				// MakeRIFF now reads the full file length, including idx1, so the RIFF size is
				// final. MakeStreamDataHeader then pads with JUNK to the same 4084-byte mark. A
				// header block shorter than the first pass, for example when the audio header is
				// omitted, still lines up with the 'movi' list at 4096.
				MakeRIFF();
				MakeMainHeader();
				MakeVideoStreamHeader();
				if (m_bAudioExist)
				{
					MakeAudioStreamHeader();
					MakeTextStreamHeader();
				}
				else
				{
					MakeTextStreamHeader();
				}
				MakeStreamDataHeader();
			}
			catch
			{
				Trace.WriteLine("[SEARCH][BACKUP]: IOException occurred while AVI file format backup.");
			}

			// Resets run even when the rewrite threw, so the object can be reused after Init.
			m_nFrameRate = 30;
			m_nPoleVideoCount = 0;
			m_nPoleTimeStamp = 0;
			m_nLastTimeStamp = 0;
			m_nLastRecTimeT = 0;
			m_tLastRecTime.Reset();
			m_lstChunk.Clear();
			m_nVideoCount = 0;
			m_nAudioCount = 0;
			m_nTextCount = 0;
            
			// The file name is changed only after the base writer has closed the stream; the
			// renamed result is what Close returns.
			base.Close();

			//파일명 변경작업
			return RenameWithStartEndTime();
		}

		/// <summary>
		/// Appends one video frame, inserting empty dummy chunks for missing time and a text
		/// timestamp chunk about once per second. It returns 0 on success or on a dropped frame,
		/// otherwise an ERROR code. An I-frame whose size, codec, length or time breaks the current
		/// file's limits rolls over to a new file first.
		/// </summary>
		public override int WriteVideoFrame(VideoFrame frame)
		{
			try
			{
				int nDummyCount = 0;
				int nFrameCount = 0;

				lock (this)
				{
					// Nothing is written until an I-frame arrives, so every file starts with a key
					// frame. That frame fixes the width, height, codec and frame rate for the
					// file.
					if (m_bFirstFrame == false)
					{
						if (frame.m_nFrameType != FRAME_TYPE.I_FRAME)
							return 0;

						m_nWidth = frame.m_nWidth;
						m_nHeight = frame.m_nHeight;
						m_nVideoCodec = frame.m_nCodecType;
						// Heights divisible by 288 start at 25 fps and others at 30. A height of 0
						// also gives 25.
						m_nFrameRate = (m_nHeight % 288) == 0 ? 25 : 30;
						// A reported rate above 30 is trusted as is. Otherwise the rate is
						// estimated from the next four frame timestamps.
						if (frame.m_nFrameRate > 30)
						{
							m_nFrameRate = frame.m_nFrameRate;
						}
						else
						{
							m_lstVideoTimeStamp = new uint[4];
							for (int i = 0; i < 4; i++)
								m_lstVideoTimeStamp[i] = 0;
						}

						m_bFirstFrame = true;

						m_nPoleVideoCount = 0;
						m_nPoleTimeStamp = frame.m_nTimeStamp;
						m_nLastTimeStamp = frame.m_nTimeStamp;
						m_tStart = frame.m_tRecTime;
						m_nStartTimeT = CommUtil.ConvertSystemTimeToLocalTimeT(m_tStart);
						m_nLastRecTimeT = CommUtil.ConvertSystemTimeToLocalTimeT(frame.m_tRecTime);

						// The first frame writes JUNK and the 'movi' list header here, so the
						// frame data that follows begins at byte 4096.
						MakeStreamDataHeader();
					}
					else
					{
						// The roll-over check runs only on I-frames, so the new file again starts
						// with a key frame. A record time earlier than the previous frame also
						// forces a new file.
						uint nFrameRecTimeT2 = CommUtil.ConvertSystemTimeToLocalTimeT(frame.m_tRecTime);
						// 코덱, 크기, 초과, 5분 제한
						if (frame.m_nFrameType == FRAME_TYPE.I_FRAME
						&&  (m_nWidth != frame.m_nWidth
						  || m_nHeight != frame.m_nHeight
						  || m_nVideoCodec != frame.m_nCodecType
						  || m_fsWriter.Length > MAX_FILE_LENGTH
						  || (nFrameRecTimeT2 - m_nStartTimeT) > MAX_REC_SECOND
						  || m_nLastRecTimeT > nFrameRecTimeT2))
						{
							// After RemakeFile the same frame is written again through a recursive
							// call, and its result is returned as 0.
							RemakeFile();
							WriteVideoFrame(frame);
							return 0;
						}

						m_nLastRecTimeT = nFrameRecTimeT2;
					}

					m_tEnd = frame.m_tRecTime;

					//최대 1000ms 내에 Video Frame 5개가 모두 들어오지 못했기 때문에,
					//FrameRate는 기존 기본값인 30으로 설정한다.
					if (m_nFrameRate <= 30)
					{
						// Runs only while slot 3 is empty, so the estimate is made once per
						// allocated array. A rate above 30 skips it entirely.
						if (m_lstVideoTimeStamp != null && m_lstVideoTimeStamp[3] == 0)
						{
							for (int i = 0; i < 4; i++)
							{
								if (m_lstVideoTimeStamp[i] == 0)
								{
									m_lstVideoTimeStamp[i] = frame.m_nTimeStamp;
									break;
								}
							}

							// With four timestamps the mean of the three intervals is used. Any
							// interval that does not increase sets the running total to 1000, and
							// later intervals add to that. The result is usually at least 1000 ms,
							// which leaves the rate unchanged.
							if (m_lstVideoTimeStamp[3] != 0)
							{
								uint nElapsedTime = 30;
								uint nElapsedTotalTime = 0;
								for (int i = 0; i < 3; i++)
								{
									if (m_lstVideoTimeStamp[i+1] > m_lstVideoTimeStamp[i])
									{
										nElapsedTotalTime += (m_lstVideoTimeStamp[i+1] - m_lstVideoTimeStamp[i]);
									}
									else
									{
										nElapsedTotalTime = 1000;
									}
								}

								// Example: timestamps 1000, 1017, 1033 and 1050 give a total of 50
								// and a mean of 16, so 1000/16 = 62 fps, which becomes 60.
								// Intervals of 33 ms give 30. Only 30 or 60 can result.
								nElapsedTime = (uint)((double)nElapsedTotalTime / 3);
								if (nElapsedTime < 1000 && nElapsedTime > 0)
								{
									m_nFrameRate = (int)(1000 / nElapsedTime);
									if (m_nFrameRate > 30)
										m_nFrameRate = 60;
									else
										m_nFrameRate = 30;
								}
							}
						}
					}

					// 비디오가 5초간 들어오지 않았다면?
					if (frame.m_nTimeStamp - m_nLastTimeStamp > 5000) //5초
					{
						// After a gap longer than 5 s, the current one-second group is completed
						// and the reference point is reset. Example: rate 30 and 47 frames since
						// the reference gives 47 % 30 = 17, so 13 dummies. A count that is already
						// a multiple of 30 adds a full 30.
						nDummyCount = m_nFrameRate - (m_nPoleVideoCount % m_nFrameRate);
						WriteVideoDumyFrame(FRAME_TYPE.I_FRAME, nDummyCount);
						nDummyCount = 0;
						m_nPoleVideoCount = 0;
						m_nPoleTimeStamp = frame.m_nTimeStamp;
						m_nLastTimeStamp = frame.m_nTimeStamp;
					}

					// 프레임 레이트가 보정되었을 때, 이 가중치가 반영되게 한다.
					int nFrameRate = m_nFrameRate;

					// 밀린 프레임 수신 얼마나 밀렸는지 체크
					nDummyCount = (int)(((frame.m_nTimeStamp - m_nPoleTimeStamp) * nFrameRate) / 1000) - m_nPoleVideoCount;
					// The count just above is frames expected since the reference minus frames
					// written. Example: 2000 ms at 30 fps with 40 written gives 20 dummies. When
					// more than one second is missing, nFrameCount grows so that extra text chunks
					// are written; 65 dummies at 30 fps gives 1 + 2 = 3.
					nFrameCount = 1;
					if (nDummyCount > nFrameRate)
						nFrameCount += nDummyCount / nFrameRate;

					// 프레임을 매꾸고 다시 복구 해줌
					WriteVideoDumyFrame(FRAME_TYPE.I_FRAME, nDummyCount);
					nDummyCount = 0;

					// 비디오 프레임 시작위치 보정
					int nSkipFrameSize = 0;
					// MPEG-family frames that begin with 00 00 01 followed by a byte whose high
					// nibble is E or C have their first 32 bytes dropped before storage.
					switch (frame.m_nCodecType)
					{
						case CODEC_TYPE.MPEG_PENTA:
						case CODEC_TYPE.MPEG:
						case CODEC_TYPE.MPEG_ASP:
						case CODEC_TYPE.MPEG_SOLO:
							if (frame.m_btFrame[0] == 0x00 &&
								frame.m_btFrame[1] == 0x00 &&
								frame.m_btFrame[2] == 1 &&
								((frame.m_btFrame[3] & 0xF0) == 0xE0 || (frame.m_btFrame[3] & 0xF0) == 0xC0))
							{
								nSkipFrameSize = 32;
							}
							break;
						default:
							break;
					}

					// 프레임 1개 쓰기 ('00dc' : 비디오, '01wb' : 오디오)
					byte[] btChunk = new byte[8+((frame.m_btFrame.Length - nSkipFrameSize + 3) & ~0x03)]; //Read/Write시 4바이트 크기에 맞게 읽고 쓰기 해서 4바이트로 align 시켜 줘야 함
					System.Buffer.BlockCopy(frame.m_btFrame, nSkipFrameSize, btChunk, 8, (frame.m_btFrame.Length - nSkipFrameSize));
					MakeByteFOURCC('0', '0', 'd', 'c', ref btChunk, 0);
					MakeByteInt32(btChunk.Length - 8, ref btChunk, 4);

					// The offset comes from the chunk list, not the stream position, so it stays
					// relative to the 'movi' tag.
					AVI_CHUNK idx = new AVI_CHUNK();
					idx.strType = "00dc";
					idx.bKeyFrame = (frame.m_nFrameType == FRAME_TYPE.I_FRAME) ? true : false;
					idx.nFrameSize = btChunk.Length - 8;
					idx.nOffset = GetCurrentOffset();
					m_lstChunk.Add(idx);

					m_fsWriter.Write(btChunk, 0, btChunk.Length);

					m_nVideoCount++;
					m_nPoleVideoCount++;

					// 텍스트 1개 쓰기
					// 1초에 한 프레임만 쓰기
					if (nFrameCount > 1
					 || frame.m_tRecTime.wSecond != m_tLastRecTime.wSecond
					 || frame.m_tRecTime.wMinute != m_tLastRecTime.wMinute
					 || frame.m_tRecTime.wHour   != m_tLastRecTime.wHour
					 || frame.m_tRecTime.wDay    != m_tLastRecTime.wDay
					 || frame.m_tRecTime.wMonth  != m_tLastRecTime.wMonth
					 || frame.m_tRecTime.wYear   != m_tLastRecTime.wYear)
					{
						// Text is written only after more than one second's worth of frames
						// exists. Until then m_tLastRecTime is not updated, so the condition above
						// stays true on the following frames.
						while (nFrameCount-- > 0)
						{
							if (m_nVideoCount > m_nFrameRate)
							{
								string strTime = String.Format("{0:d04}-{1:d02}-{2:d02} {3:d02}:{4:d02}:{5:d02}", frame.m_tRecTime.wYear, frame.m_tRecTime.wMonth, frame.m_tRecTime.wDay, frame.m_tRecTime.wHour, frame.m_tRecTime.wMinute, frame.m_tRecTime.wSecond);

								ASCIIEncoding encoding = new ASCIIEncoding();
								byte[] btTime = encoding.GetBytes(strTime);

								// A fixed 32-byte payload holding the 19-character ASCII time,
								// zero padded, which matches the text stream's suggested buffer
								// size of 32.
								btChunk = new byte[8+32];
								System.Buffer.BlockCopy(btTime, 0, btChunk, 8, btTime.Length);
								// The stream number follows the header order Close writes: with
								// audio, the text stream is third (02), otherwise second (01).
								if (m_bAudioExist)
									MakeByteFOURCC('0', '2', 't', 'x', ref btChunk, 0);
								else
									MakeByteFOURCC('0', '1', 't', 'x', ref btChunk, 0);
								MakeByteInt32(btChunk.Length - 8, ref btChunk, 4);

								idx = new AVI_CHUNK();
								if (m_bAudioExist)
									idx.strType = "02tx";
								else
									idx.strType = "01tx";
								idx.bKeyFrame = false;
								idx.nFrameSize = btChunk.Length - 8;
								idx.nOffset = GetCurrentOffset();
								m_lstChunk.Add(idx);

								m_fsWriter.Write(btChunk, 0, btChunk.Length);

								m_tLastRecTime = frame.m_tRecTime;

								m_nTextCount++;
							}
						}
					}

					m_nLastTimeStamp = frame.m_nTimeStamp;
				}
			}
			catch (System.IO.IOException e)
			{
				Trace.WriteLine("[EXCEPTION] AviWriter.WriteVideoFrame : " + e.Message);
				return (int)BaseWriter.ERROR.IO_ERROR;
			}
			catch (NullReferenceException e)
			{
				// A missing file is reported as IO_ERROR so callers treat it like a failed write;
				// otherwise the null is reported as UNKNOWN_ERROR.
				if (System.IO.File.Exists(m_strFileName))
				{
					Trace.WriteLine("[EXCEPTION] AviWriter.WriteVideoFrame : " + e.Message);
					return (int)BaseWriter.ERROR.UNKNOWN_ERROR;
				}
				else
				{
					Trace.WriteLine("[EXCEPTION] AviWriter.WriteVideoFrame : " + e.Message);
					return (int)BaseWriter.ERROR.IO_ERROR;
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine("[EXCEPTION] AviWriter.WriteVideoFrame : " + e.Message);
				return (int)BaseWriter.ERROR.UNKNOWN_ERROR;
			}

			return 0;
		}

		/// <summary>
		/// Metadata frames are discarded and reported as success.
		/// </summary>
		public override int WriteMetaFrame(MetaFrame frame)
		{
			return 0;
		}

		/// <summary>
		/// Appends one audio frame unpadded, marked as a key frame in the index. Frames before the
		/// first video I-frame are dropped. A codec change after the first audio codec is set
		/// starts a new file and drops the frame.
		/// </summary>
		public override int WriteAudioFrame(AudioFrame frame)
		{
			try
			{
				// Set before the lock and the first-frame check, so even a dropped frame makes
				// Close write the audio stream header.
				m_bAudioExist = true;

				lock (this)
				{
					if (m_bFirstFrame == false)
						return 0;

					// The first audio frame adopts its codec when none is set. A later different
					// codec triggers RemakeFile, and that frame is not written.
					if (m_nAudioCodec != frame.m_nCodecType)
					{
						if (m_nAudioCodec != CODEC_TYPE.NONE)
						{
							RemakeFile();
							return 0;
						}
						else
						{
							m_nAudioCodec = frame.m_nCodecType;
						}
					}

					// 프레임 1개 쓰기
					byte[] btChunk = new byte[8];
					// The size field holds the raw payload length, which is not rounded to 4 as
					// video chunks are.
					MakeByteFOURCC('0', '1', 'w', 'b', ref btChunk, 0);
					MakeByteInt32(frame.m_btFrame.Length, ref btChunk, 4);
					m_fsWriter.Write(btChunk, 0, btChunk.Length);

					AVI_CHUNK idx = new AVI_CHUNK();
					idx.strType = "01wb";
					idx.bKeyFrame = true;
					idx.nFrameSize = frame.m_btFrame.Length;
					// Computed after the header is written, but GetCurrentOffset reads only the
					// chunk list, so the stream position does not affect it.
					idx.nOffset = GetCurrentOffset();
					m_lstChunk.Add(idx);

					m_fsWriter.Write(frame.m_btFrame, 0, frame.m_btFrame.Length);
					m_nAudioCount++;
				}
			}
			catch (System.IO.IOException e)
			{
				Trace.WriteLine("[EXCEPTION] AviWriter.WriteAudioFrame : " + e.Message);
				return (int)BaseWriter.ERROR.IO_ERROR;
			}
			catch (Exception e)
			{
				Trace.WriteLine("[EXCEPTION] AviWriter.WriteAudioFrame : " + e.Message);
				return (int)BaseWriter.ERROR.UNKNOWN_ERROR;
			}
			return 0;
		}

		/// <summary>
		/// Writes the four characters as single bytes and returns the byte count, 4.
		/// </summary>
		private int WriteFOURCC(char ch1, char ch2, char ch3, char ch4)
		{
			byte[] btFourCC = new byte[4];
			btFourCC[0] = (byte)ch1;
			btFourCC[1] = (byte)ch2;
			btFourCC[2] = (byte)ch3;
			btFourCC[3] = (byte)ch4;
			m_fsWriter.Write(btFourCC, 0, 4);

			return 4;
		}

		/// <summary>
		/// Writes the value little-endian, as RIFF requires.
		/// </summary>
		private void WriteInt32(int nParam)
		{
			byte[] btInt32 = new byte[4];
			btInt32[0] = (byte)(nParam & 0xFF);
			btInt32[1] = (byte)((nParam >> 8) & 0xFF);
			btInt32[2] = (byte)((nParam >> 16) & 0xFF);
			btInt32[3] = (byte)((nParam >> 24) & 0xFF);
			m_fsWriter.Write(btInt32, 0, 4);
		}

		/// <summary>
		/// Same byte layout as WriteFOURCC and WriteInt32, but into a buffer at nStartIdx, so a
		/// whole chunk can be built before one Write call.
		/// </summary>
		private void MakeByteFOURCC(char ch1, char ch2, char ch3, char ch4, ref byte[] btParam, int nStartIdx)
		{
			btParam[nStartIdx + 0] = (byte)ch1;
			btParam[nStartIdx + 1] = (byte)ch2;
			btParam[nStartIdx + 2] = (byte)ch3;
			btParam[nStartIdx + 3] = (byte)ch4;
		}

		private void MakeByteInt32(int nParam, ref byte[] btParam, int nStartIdx)
		{
			btParam[nStartIdx + 0] = (byte)(nParam & 0xFF);
			btParam[nStartIdx + 1] = (byte)((nParam >> 8) & 0xFF);
			btParam[nStartIdx + 2] = (byte)((nParam >> 16) & 0xFF);
			btParam[nStartIdx + 3] = (byte)((nParam >> 24) & 0xFF);
		}

		/// <summary>
		/// The size is the file length minus the 8-byte RIFF header, or 0 on a new file shorter
		/// than 8 bytes. Only the rewrite in Close therefore gets the real size.
		/// </summary>
		private void MakeRIFF()
		{
			int nSize = ((((int)m_fsWriter.Length - 8) > 0) ? (int)m_fsWriter.Length - 8 : 0);
			WriteFOURCC('R', 'I', 'F', 'F');
			WriteInt32(nSize);
			WriteFOURCC('A', 'V', 'I', ' ');
		}

		/// <summary>
		/// Writes the 'hdrl' LIST header and 'avih'. The LIST size counts 'hdrl' plus the avih,
		/// video strl and text strl, and the audio strl only when an audio codec is known.
		/// </summary>
		private void MakeMainHeader()
		{
			// With 56-byte strh, 40-byte bitmap info and 20-byte wave format, the total is 4 + 64
			// + 124 + 88 = 280, or 384 with the 104-byte audio strl.
			int nSize = (4);
			nSize += (8 + Marshal.SizeOf(typeof(AVI_HEADER)));
			nSize += (20 + Marshal.SizeOf(typeof(AVI_STREAM_HEADER)) + 8 + Marshal.SizeOf(typeof(AVI_BITMAP_INFO_HEADER)));
			nSize += (20 + Marshal.SizeOf(typeof(AVI_STREAM_HEADER)) + 12);
			if (m_nAudioCodec != CODEC_TYPE.NONE)
			{
				nSize += (20 + Marshal.SizeOf(typeof(AVI_STREAM_HEADER)) + 28);
			}

			WriteFOURCC('L', 'I', 'S', 'T');
			WriteInt32(nSize);
			WriteFOURCC('h', 'd', 'r', 'l');
			WriteFOURCC('a', 'v', 'i', 'h');
			WriteInt32(Marshal.SizeOf(typeof(AVI_HEADER)));

			AVI_HEADER Header = new AVI_HEADER();
			// Example: 30 fps gives 33333 microseconds, and 60 fps gives 16666.
			Header.dwMicroSecPerFrame		= (uint)(1000.0 * 1000 / m_nFrameRate);
			Header.dwMaxBytesPerSec			= 0;
			Header.dwPaddingGranularity		= 0;
			Header.dwFlags					= (uint)AVI_FLAG.F_HASINDEX | (uint)AVI_FLAG.F_ISINTERLEAVED;
			Header.dwTotalFrames			= (uint)m_nVideoCount;
			Header.dwInitialFrames			= 0;
			// A video codec counts as two streams (video plus text) and audio adds one. With no
			// video codec the count ignores the text header, which is still written.
			Header.dwStreams				= (uint)(((m_nVideoCodec == CODEC_TYPE.NONE) ? 0 : 2) + ((m_nAudioCodec == CODEC_TYPE.NONE) ? 0 : 1));
			Header.dwSuggestedBufferSize	= 0;
			Header.dwWidth					= (uint)m_nWidth;
			Header.dwHeight					= (uint)m_nHeight;
			Header.dwReserved0				= 0;
			Header.dwReserved1				= 0;
			Header.dwReserved2				= 0;
			Header.dwReserved3				= 0;

			byte[] btBuffer = new byte[Marshal.SizeOf(typeof(AVI_HEADER))];
			IntPtr intpBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AVI_HEADER)));
			Marshal.StructureToPtr(Header, intpBuffer, false);
			Marshal.Copy(intpBuffer, btBuffer, 0, btBuffer.Length);
			Marshal.FreeHGlobal(intpBuffer);

			m_fsWriter.Write(btBuffer, 0, btBuffer.Length);
		}

		/// <summary>
		/// Writes the video 'strl' LIST: strh with the codec handler and timing, then strf with
		/// bitmap info. The LIST size 12 + 56 + 8 + 40 = 116 covers everything after the size
		/// field.
		/// </summary>
		private void MakeVideoStreamHeader()
		{
			int nSize = (12 + Marshal.SizeOf(typeof(AVI_STREAM_HEADER)) + 8 + Marshal.SizeOf(typeof(AVI_BITMAP_INFO_HEADER)));

			WriteFOURCC('L', 'I', 'S', 'T');
			WriteInt32(nSize);
			WriteFOURCC('s', 't', 'r', 'l');
			WriteFOURCC('s', 't', 'r', 'h');
			WriteInt32(Marshal.SizeOf(typeof(AVI_STREAM_HEADER)));

			// 영상용 Chunk
			AVI_STREAM_HEADER StreamHeader = new AVI_STREAM_HEADER();
			StreamHeader.fccType		    = FOURCC('v', 'i', 'd', 's');
			// Lower-case handler tags, with 'dvsd' for any codec not listed. biCompression below
			// uses the upper-case forms, except H265.
			StreamHeader.fccHandler		    = ((m_nVideoCodec == CODEC_TYPE.JPEG) ? FOURCC('m', 'j', 'p', 'g') :
                                               ((m_nVideoCodec == CODEC_TYPE.MJPEG) ? FOURCC('m', 'j', 'p', 'g') :
                                                ((m_nVideoCodec == CODEC_TYPE.MPEG) ? FOURCC('d', 'i', 'v', 'x') :
                                                 ((m_nVideoCodec == CODEC_TYPE.MPEG_ASP) ? FOURCC('d', 'i', 'v', 'x') :
                                                  ((m_nVideoCodec == CODEC_TYPE.MPEG_PENTA) ? FOURCC('d', 'i', 'v', 'x') :
                                                   ((m_nVideoCodec == CODEC_TYPE.MPEG_SOLO) ? FOURCC('x', 'v', 'i', 'd') :
                                                    ((m_nVideoCodec == CODEC_TYPE.H264) ? FOURCC('h', '2', '6', '4') :
                                                     ((m_nVideoCodec == CODEC_TYPE.JP2K) ? FOURCC('m', 'j', '2', 'c') :
                                                      ((m_nVideoCodec == CODEC_TYPE.H265) ? FOURCC('h', '2', '6', '5') : FOURCC('d', 'v', 's', 'd'))))))))));
            StreamHeader.dwFlags		    = 0;
			StreamHeader.wPriority		    = 0;
			StreamHeader.wLanguage		    = 0;
			StreamHeader.dwInitialFrames	= 0;
			// Rate/scale gives the frame rate through integer division. Example: 900 frames at 30
			// fps gives scale 30 and rate 900, which is 30 fps. With fewer frames than the rate,
			// as in Init, the scale is 0.
			StreamHeader.dwScale		    = (uint)(m_nVideoCount / m_nFrameRate);
			StreamHeader.dwRate			    = (uint)m_nVideoCount;
			StreamHeader.dwStart		    = 0;
			StreamHeader.dwLength		    = (uint)m_nVideoCount;
			StreamHeader.dwSuggestedBufferSize = 0;
			StreamHeader.dwQuality		    = 0;
			StreamHeader.dwSampleSize	    = 0;
			StreamHeader.rcLeft			    = 0;
			StreamHeader.rcTop			    = 0;
			StreamHeader.rcRight		    = (ushort)(m_nWidth);
			StreamHeader.rcBottom		    = (ushort)(m_nHeight);

			byte[] btBuffer = new byte[Marshal.SizeOf(typeof(AVI_STREAM_HEADER))];
			IntPtr intpBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AVI_STREAM_HEADER)));
			Marshal.StructureToPtr(StreamHeader, intpBuffer, false);
			Marshal.Copy(intpBuffer, btBuffer, 0, btBuffer.Length);
			Marshal.FreeHGlobal(intpBuffer);

			m_fsWriter.Write(btBuffer, 0, btBuffer.Length);

            WriteFOURCC('s', 't', 'r', 'f');
			WriteInt32(Marshal.SizeOf(typeof(AVI_BITMAP_INFO_HEADER)));

			AVI_BITMAP_INFO_HEADER bmpHeader = new AVI_BITMAP_INFO_HEADER();
			bmpHeader.biSize			= (uint)Marshal.SizeOf(typeof(AVI_BITMAP_INFO_HEADER));
			bmpHeader.biWidth			= m_nWidth;
			bmpHeader.biHeight			= m_nHeight;
			bmpHeader.biPlanes			= 1;
			bmpHeader.biBitCount		= 24;
            bmpHeader.biCompression     = ((m_nVideoCodec == CODEC_TYPE.JPEG) ? FOURCC('M', 'J', 'P', 'G') : 
                                           ((m_nVideoCodec == CODEC_TYPE.MJPEG) ? FOURCC('M', 'J', 'P', 'G') :
                                            ((m_nVideoCodec == CODEC_TYPE.MPEG) ? FOURCC('D', 'I', 'V', 'X') :
                                             ((m_nVideoCodec == CODEC_TYPE.MPEG_ASP) ? FOURCC('D', 'I', 'V', 'X') :
                                              ((m_nVideoCodec == CODEC_TYPE.MPEG_PENTA) ? FOURCC('D', 'I', 'V', 'X') :
                                               ((m_nVideoCodec == CODEC_TYPE.MPEG_SOLO) ? FOURCC('X', 'V', 'I', 'D') :
                                                ((m_nVideoCodec == CODEC_TYPE.H264) ? FOURCC('H', '2', '6', '4') :
                                                 ((m_nVideoCodec == CODEC_TYPE.JP2K) ? FOURCC('M', 'J', '2', 'C') :
                                                  ((m_nVideoCodec == CODEC_TYPE.H265) ? FOURCC('h', '2', '6', '5') : FOURCC('d', 'v', 's', 'd'))))))))));
			// Sized as an uncompressed 24-bit image, matching biBitCount.
			bmpHeader.biSizeImage		= (uint)(m_nWidth * m_nHeight * 3);
			bmpHeader.biXPelsPerMeter	= 0;
			bmpHeader.biYPelsPerMeter	= 0;
			bmpHeader.biClrUsed			= 0;
			bmpHeader.biClrImportant	= 0;

			btBuffer = new byte[Marshal.SizeOf(typeof(AVI_BITMAP_INFO_HEADER))];
			intpBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AVI_BITMAP_INFO_HEADER)));
			Marshal.StructureToPtr(bmpHeader, intpBuffer, false);
			Marshal.Copy(intpBuffer, btBuffer, 0, btBuffer.Length);
			Marshal.FreeHGlobal(intpBuffer);

			m_fsWriter.Write(btBuffer, 0, btBuffer.Length);
		}

		/// <summary>
		/// Writes the text 'strl': strh of type 'txts' and a 4-byte strf whose payload is the value
		/// 4. Its LIST size 80 plus 8 matches the 88 counted in MakeMainHeader.
		/// </summary>
		private void MakeTextStreamHeader()
		{
			int nSize = (12 + Marshal.SizeOf(typeof(AVI_STREAM_HEADER)) + 12);

			WriteFOURCC('L', 'I', 'S', 'T');
			WriteInt32(nSize);
			WriteFOURCC('s', 't', 'r', 'l');
			WriteFOURCC('s', 't', 'r', 'h');
			WriteInt32(Marshal.SizeOf(typeof(AVI_STREAM_HEADER)));

			// 텍스트용 Chunk
			AVI_STREAM_HEADER StreamHeader = new AVI_STREAM_HEADER();
			StreamHeader.fccType		    = FOURCC('t', 'x', 't', 's');
			StreamHeader.fccHandler		    = 0;
            StreamHeader.dwFlags		    = 0;
			StreamHeader.wPriority		    = 0;
			StreamHeader.wLanguage		    = 0;
			StreamHeader.dwInitialFrames	= 0;
			// Scale and rate are both the text chunk count, giving one unit per second. Before any
			// text is written both are 0.
			StreamHeader.dwScale		    = (uint)m_nTextCount;
			StreamHeader.dwRate			    = (uint)m_nTextCount;
			StreamHeader.dwStart		    = 0;
			StreamHeader.dwLength		    = 1;
			// Matches the 32-byte text payload written in WriteVideoFrame.
			StreamHeader.dwSuggestedBufferSize = 32;
			StreamHeader.dwQuality		    = 0;
			StreamHeader.dwSampleSize	    = 0;
			StreamHeader.rcLeft			    = 0;
			StreamHeader.rcTop			    = 0;
			StreamHeader.rcRight		    = 0;
			StreamHeader.rcBottom		    = 0;

            byte[] btBuffer = new byte[Marshal.SizeOf(typeof(AVI_STREAM_HEADER))];
            IntPtr intpBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AVI_STREAM_HEADER)));
            Marshal.StructureToPtr(StreamHeader, intpBuffer, false);
            Marshal.Copy(intpBuffer, btBuffer, 0, btBuffer.Length);
			Marshal.FreeHGlobal(intpBuffer);

			m_fsWriter.Write(btBuffer, 0, btBuffer.Length);

			// strf tag, length 4, then the 4-byte payload itself.
			WriteFOURCC('s', 't', 'r', 'f');
			WriteInt32(4);
			WriteInt32(4);
		}

		/// <summary>
		/// Writes the audio 'strl', deriving sample rate, bits per sample and format tag from
		/// m_nAudioCodec. An unlisted codec, including NONE, yields zeros throughout.
		/// </summary>
		private void MakeAudioStreamHeader()
		{
			ushort wChannels = 1;
            // Sample rate by codec: 16000 for PCM_WESP and both G723 types, 8000 for the other
            // listed codecs.
            uint nSamplesPerSecond = (uint)(((m_nAudioCodec == CODEC_TYPE.PCM)            ? 8000 :
									   ((m_nAudioCodec == CODEC_TYPE.PCM_WESP)     ? 16000 :
							            ((m_nAudioCodec == CODEC_TYPE.IMA_ADPCM)   ? 8000 :
							             ((m_nAudioCodec == CODEC_TYPE.G711_PENTA)   ? 8000 :
							              ((m_nAudioCodec == CODEC_TYPE.G711_IPCAM)   ? 8000 :
							               ((m_nAudioCodec == CODEC_TYPE.G723_SOLO)    ? 16000 :
							                ((m_nAudioCodec == CODEC_TYPE.G723_SVR)     ? 16000 :
							                 ((m_nAudioCodec == CODEC_TYPE.G726_4XXX)    ? 8000 :
							                  ((m_nAudioCodec == CODEC_TYPE.G726_504X)    ? 8000 : 0
							                   ))))))))));
            ushort wBitsPerSample = ((m_nAudioCodec == CODEC_TYPE.PCM)          ? (ushort)8 : 
									  ((m_nAudioCodec == CODEC_TYPE.PCM_WESP)   ? (ushort)16 : 
					                   ((m_nAudioCodec == CODEC_TYPE.IMA_ADPCM) ? (ushort)8 : 
					                    ((m_nAudioCodec == CODEC_TYPE.G711_PENTA) ? (ushort)4 : 
					                     ((m_nAudioCodec == CODEC_TYPE.G711_IPCAM) ? (ushort)8 : 
					                      ((m_nAudioCodec == CODEC_TYPE.G723_SOLO) ? (ushort)3 : 
					                       ((m_nAudioCodec == CODEC_TYPE.G723_SVR) ? (ushort)3 : 
					                        ((m_nAudioCodec == CODEC_TYPE.G726_4XXX) ? (ushort)4 : 
					                         ((m_nAudioCodec == CODEC_TYPE.G726_504X) ? (ushort)4 : (ushort)0 
														)))))))));

			int nSize = (12 + Marshal.SizeOf(typeof(AVI_STREAM_HEADER)) + 8 + Marshal.SizeOf(typeof(AVI_WAVE_FORMAT)));
			WriteFOURCC('L', 'I', 'S', 'T');
			WriteInt32(nSize);
			WriteFOURCC('s', 't', 'r', 'l');
			WriteFOURCC('s', 't', 'r', 'h');
			WriteInt32(Marshal.SizeOf(typeof(AVI_STREAM_HEADER)));
			
			// 오디오용 Chunk
			AVI_STREAM_HEADER StreamHeader = new AVI_STREAM_HEADER();
			StreamHeader.fccType		    = FOURCC('a', 'u', 'd', 's');
			// A codec FOURCC only for the G711_PENTA, G723 and G726 types; the rest use 0.
			StreamHeader.fccHandler = ((m_nAudioCodec == CODEC_TYPE.PCM)          ? 0x0000:
									         ((m_nAudioCodec == CODEC_TYPE.PCM_WESP)    ? 0x0000:
							                  ((m_nAudioCodec == CODEC_TYPE.IMA_ADPCM)  ? 0x0000:
							                   ((m_nAudioCodec == CODEC_TYPE.G711_PENTA)  ? FOURCC('G','7','1','1') :
							                    ((m_nAudioCodec == CODEC_TYPE.G711_IPCAM)  ? 0x0000:
							                     ((m_nAudioCodec == CODEC_TYPE.G723_SOLO)   ? FOURCC('G','7','2','3') : 
							                      ((m_nAudioCodec == CODEC_TYPE.G723_SVR)    ? FOURCC('G','7','2','3') :
							                       ((m_nAudioCodec == CODEC_TYPE.G726_4XXX)   ? FOURCC('G','7','2','6') : 
							                        ((m_nAudioCodec == CODEC_TYPE.G726_504X)   ? FOURCC('G','7','2','6') : 0
														)))))))));

			StreamHeader.dwFlags		    = 0;
			StreamHeader.wPriority		    = 0;
			StreamHeader.wLanguage		    = 0;
			StreamHeader.dwInitialFrames	= 0;
			StreamHeader.dwScale		    = 1;
			StreamHeader.dwRate			    = nSamplesPerSecond * StreamHeader.dwScale;
			StreamHeader.dwStart		    = 0;
			// A fixed length of 26880, independent of how much audio was written.
			StreamHeader.dwLength		    = 60 * 4 * 112;
			StreamHeader.dwSuggestedBufferSize = (1 << 15); // 32768 bytes;
			StreamHeader.dwQuality		    = 0;
			// Integer division, so 8-bit gives 1 and 16-bit gives 2, while 3- and 4-bit codecs
			// give 0.
			StreamHeader.dwSampleSize	    = (ushort)(wChannels * wBitsPerSample / 8);
			StreamHeader.rcLeft			    = 0;
			StreamHeader.rcTop			    = 0;
			StreamHeader.rcRight		    = 0;
			StreamHeader.rcBottom		    = 0;

			byte[] btBuffer = new byte[Marshal.SizeOf(typeof(AVI_STREAM_HEADER))];
			IntPtr intpBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AVI_STREAM_HEADER)));
			Marshal.StructureToPtr(StreamHeader, intpBuffer, false);
			Marshal.Copy(intpBuffer, btBuffer, 0, btBuffer.Length);
			Marshal.FreeHGlobal(intpBuffer);

			m_fsWriter.Write(btBuffer, 0, btBuffer.Length);

			WriteFOURCC('s', 't', 'r', 'f');
			WriteInt32(Marshal.SizeOf(typeof(AVI_WAVE_FORMAT)));
			
			AVI_WAVE_FORMAT waveformat = new AVI_WAVE_FORMAT();
            waveformat.wFormatTag       = ((m_nAudioCodec == CODEC_TYPE.PCM)         ? (ushort)AVI_FLAG.FORMAT_TAG_MULAW : 
									         ((m_nAudioCodec == CODEC_TYPE.PCM_WESP)   ? (ushort)AVI_FLAG.FORMAT_TAG_PCM_WESP  :
							                  ((m_nAudioCodec == CODEC_TYPE.IMA_ADPCM) ? (ushort)AVI_FLAG.FORMAT_TAG_ADPCM :
							                   ((m_nAudioCodec == CODEC_TYPE.G711_PENTA)   ? (ushort)AVI_FLAG.FORMAT_TAG_G711_PENTA : 
							                    ((m_nAudioCodec == CODEC_TYPE.G711_IPCAM) ? (ushort)AVI_FLAG.FORMAT_TAG_G711_IPCAM :
							                     ((m_nAudioCodec == CODEC_TYPE.G723_SOLO) ? (ushort)AVI_FLAG.FORMAT_TAG_G723_SOLO : 
							                      ((m_nAudioCodec == CODEC_TYPE.G723_SVR) ? (ushort)AVI_FLAG.FORMAT_TAG_G723_SVR :
							                       ((m_nAudioCodec == CODEC_TYPE.G726_4XXX) ? (ushort)AVI_FLAG.FORMAT_TAG_G726_4XXX : 
							                        ((m_nAudioCodec == CODEC_TYPE.G726_504X)  ? (ushort)AVI_FLAG.FORMAT_TAG_G726_504X : (ushort)0
																	)))))))));
            waveformat.nChannels        = wChannels;
			waveformat.nSamplesPerSec	= nSamplesPerSecond;
			waveformat.wBitsPerSample	= wBitsPerSample;
			// Block alignment rounds up to whole bytes, so 4-bit mono gives 1. Average bytes per
			// second, for example, is 8000 × 4 / 8 = 4000 for a 4-bit 8 kHz codec and 16000 × 3 /
			// 8 = 6000 for G723.
			waveformat.nBlockAlign		= (ushort)((waveformat.nChannels * waveformat.wBitsPerSample + 7) / 8);
			waveformat.nAvgBytesPerSec	= waveformat.nSamplesPerSec * waveformat.nChannels * waveformat.wBitsPerSample / 8;
			waveformat.cbSize		= 0;	// For CODEC_TYPE.PCM

			byte[] btBuffer2 = new byte[Marshal.SizeOf(typeof(AVI_WAVE_FORMAT))];
			IntPtr intpBuffer2 = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AVI_WAVE_FORMAT)));
			Marshal.StructureToPtr(waveformat, intpBuffer2, false);
			Marshal.Copy(intpBuffer2, btBuffer2, 0, btBuffer2.Length);
			Marshal.FreeHGlobal(intpBuffer2);

			m_fsWriter.Write(btBuffer2, 0, btBuffer2.Length);
		}

		private void MakeStreamDataHeader()
		{
            //해더 크기를 4 Kbytes로 강제로 고정시킨다(FileSystem의 Cluster Size(4KB)하고 동일하게 맞춰주어 마치 하나의 Cluster에만 Header 정보가 있는것처럼 보일 수 있도록)
            //Dummy Header를 끝까지 채우는 로직에 문제가 있으면 문제가 될 수 있다(문제가 되면 파일의 처음부분이 JUNK로 나올 수 있다)

			long dummy = (4084) - m_fsWriter.Position - 8;
			// The JUNK payload runs up to byte 4084, and the 12-byte LIST/size/'movi' header then
			// ends at exactly 4096. This holds only while the headers written before it are under
			// 4076 bytes.
			WriteFOURCC('J', 'U', 'N', 'K');
			WriteInt32((int)dummy);

			for (int i = 0; i < dummy; i++)
				m_fsWriter.WriteByte(0);

			// With chunks recorded, the 'movi' size is the file length minus everything up to the
			// 'movi' tag and minus the idx1 chunk (8 + 16 per entry). On the first frame the list
			// is empty and 0 is written, to be replaced in Close.
			int idx1 = (m_lstChunk.Count > 0) ? (int)(m_fsWriter.Length - (m_fsWriter.Position + 8) - (8 + m_lstChunk.Count * 16)) : 0;
			WriteFOURCC('L', 'I', 'S', 'T');
			WriteInt32(idx1);
			WriteFOURCC('m', 'o', 'v', 'i');
		}

		/// <summary>
		/// Completes the last one-second group with dummy frames before the index is written.
		/// </summary>
		private void MakeStreamDataTail()
		{
			// 남은 프레임을 매꿈
			int nDummyCount;
			// Example: rate 30 and 47 frames since the reference gives 13 dummies. An exact
			// multiple of 30 adds a full 30.
			nDummyCount = m_nFrameRate - (m_nPoleVideoCount % m_nFrameRate);
			WriteVideoDumyFrame(FRAME_TYPE.I_FRAME, nDummyCount);
		}

		/// <summary>
		/// Writes 'idx1' with one 16-byte entry per recorded chunk: tag, flags, offset from the
		/// 'movi' tag, and chunk size.
		/// </summary>
		private void MakeIndexEntries()
		{
			WriteFOURCC('i', 'd', 'x', '1');
			WriteInt32((m_lstChunk.Count * 16));

			// One buffer is reused for every entry, and all four fields are overwritten each time.
			byte[] btBuffer = new byte[(4 + 4 + 4 + 4)];
			foreach (AVI_CHUNK idx in m_lstChunk)
			{
				if (idx.strType == "00dc")
					MakeByteFOURCC('0', '0', 'd', 'c', ref btBuffer, 0);
				else if (idx.strType == "01tx")
					MakeByteFOURCC('0', '1', 't', 'x', ref btBuffer, 0);
				else if (idx.strType == "02tx")
					MakeByteFOURCC('0', '2', 't', 'x', ref btBuffer, 0);
				else if (idx.strType == "01wb")
					MakeByteFOURCC('0', '1', 'w', 'b', ref btBuffer, 0);

				// Key frames carry IF_KEYFRAME (0x10); every other entry has flags 0.
				MakeByteInt32((idx.bKeyFrame == true) ? (int)AVI_FLAG.IF_KEYFRAME : (int)AVI_FLAG.NONE, ref btBuffer, 4);
				MakeByteInt32(idx.nOffset, ref btBuffer, 8);
				MakeByteInt32(idx.nFrameSize, ref btBuffer, 12);

				m_fsWriter.Write(btBuffer, 0, btBuffer.Length);
			}
		}

		/// <summary>
		/// Returns the offset of the next chunk relative to the 'movi' tag, derived from the
		/// previous entry rather than the stream position.
		/// </summary>
		private int GetCurrentOffset()
		{
			int nOffset = 0;
			if (m_lstChunk.Count == 0)
			{
				// The first chunk sits right after the 4-byte 'movi' tag.
				nOffset = 4; // 'movi'
			}
			else
			{
				AVI_CHUNK idx = m_lstChunk[m_lstChunk.Count - 1];
				// Example: a first chunk at 4 with a 1004-byte payload puts the next one at 4 + 8
				// + 1004 = 1016.
				nOffset = idx.nOffset + 4 + idx.nFrameSize + 4; // Offset + sizeof(idx.strType) + idx.nFrameSize + sizeof(idx.nFrameSize)
			}

			return nOffset;
		}

		/// <summary>
		/// Writes one empty '00dc' chunk and records it in the index, counting it as a video frame.
		/// </summary>
		private void WriteVideoDumyFrame(FRAME_TYPE nFrameType)
		{
			byte[] btChunk = new byte[(4 + 4)];
			MakeByteFOURCC('0', '0', 'd', 'c', ref btChunk, 0);
			MakeByteInt32(0, ref btChunk, 4);
			m_fsWriter.Write(btChunk, 0, btChunk.Length);

			AVI_CHUNK idx = new AVI_CHUNK();
			idx.strType = "00dc";
			idx.bKeyFrame = (nFrameType == FRAME_TYPE.I_FRAME) ? true : false;
			idx.nFrameSize = 0;
			idx.nOffset = GetCurrentOffset();
			m_lstChunk.Add(idx);

			m_nVideoCount++;
			m_nPoleVideoCount++;
		}

		/// <summary>
		/// Writes nCount empty '00dc' chunks in one Write call, each indexed with size 0. A zero or
		/// negative count writes nothing, which is how negative padding estimates are absorbed.
		/// </summary>
		private void WriteVideoDumyFrame(FRAME_TYPE nFrameType, int nCount)
		{
			if (nCount <= 0)
				return;

			// Each empty chunk is 8 bytes, so 13 dummies take 104 bytes.
			byte[] btChunk = new byte[(4 + 4) * nCount];
			for (int i = 0; i < nCount; i++)
			{
				MakeByteFOURCC('0', '0', 'd', 'c', ref btChunk, (4+4) * i);
				MakeByteInt32(0, ref btChunk, (4+4) * i + 4);

				AVI_CHUNK idx = new AVI_CHUNK();
				idx.strType = "00dc";
				idx.bKeyFrame = (nFrameType == FRAME_TYPE.I_FRAME) ? true : false;
				idx.nFrameSize = 0;
				idx.nOffset = GetCurrentOffset();
				m_lstChunk.Add(idx);
			}
			m_fsWriter.Write(btChunk, 0, btChunk.Length);

			m_nVideoCount += nCount;
			m_nPoleVideoCount += nCount;
		}

		/// <summary>
		/// Always returns 1 regardless of any state.
		/// </summary>
		private int GetDumyFrameCount()
		{
            int nFrameCount = 1;

			return nFrameCount;
		}
	}
}
