/*
 * Parses an AVI (RIFF) file so that its video and audio chunks can be read one at a time as
 * frames. ReadFileInfo walks the top-level headers from offset 0, using m_nCurPosition as a
 * cursor, and hands each header to one of the Read*Header helpers. Each helper re-seeks to the
 * cursor and leaves it just past what it consumed. The walk stops at the movi list, loads the idx1
 * index into m_lstChunk, then reads a few frames to fill in codecs and picture size. GetNextFrame
 * then reads movi chunks in order and pairs each video chunk with the next index entry to get its
 * key-frame flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using CommonLib.Control;

namespace CommonLib.Backup
{
    /// <summary>
    /// m_nCurPosition is the file offset where the next parse or frame read begins. Most methods
    /// re-seek the shared m_fsReader to it on entry, so any code that moves the stream must also
    /// update the cursor if the next call is to continue from there.
    /// </summary>
    public class AviReader : BaseReader
    {
        /// <summary>
        /// Several flag groups share this one enum and reuse the same numbers (SF_DISABLED and
        /// IF_LIST are both 1), so a value only has meaning within its own group. The format tags
        /// are compared after a cast to ushort.
        /// </summary>
        public enum AVI_FLAG
        {
            NONE			= 0,
		    SF_DISABLED		= 0x00000001,
		    SF_VIDEO_PALCHANGES	= 0x00010000,
		    F_HASINDEX		= 0x00000010,
		    F_MUSTUSEINDEX	= 0x00000020,
		    F_ISINTERLEAVED	= 0x00000100,
		    F_WASCAPTUREFILE= 0x00010000,
		    F_COPYRIGHTED	= 0x00020000,
		    IF_LIST			= 0x00000001,
		    IF_KEYFRAME		= 0x00000010,
		    IF_FIRSTPART	= 0x00000020,
		    IF_LASTPART		= 0x00000040,
		    IF_NOTIME		= 0x00000100,
		    FORMAT_TAG_MULAW		= 0x0007,
		    FORMAT_TAG_PCM_WESP	= 0x0001,
		    FORMAT_TAG_ADPCM		= 0x0011,
		    FORMAT_TAG_G711_PENTA	= 0x0011,
		    FORMAT_TAG_G711_IPCAM	= 0x0007,
		    FORMAT_TAG_G723_SOLO	= 0x0014,
		    FORMAT_TAG_G723_SVR	= 0x0014,
		    FORMAT_TAG_G726_4XXX	= 0x45,
		    FORMAT_TAG_G726_504X	= 0x11
        }

        /// <summary>
        /// Bitmap format read from the video strf chunk. It is filled by copying raw bytes through
        /// unmanaged memory, so field order and field sizes must match the file layout; with the
        /// default sequential layout the struct is 40 bytes.
        /// </summary>
        public struct AVI_BITMAP_INFO_HEADER{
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
        };

        /// <summary>
        /// One idx1 entry as kept in m_lstChunk. bKeyFrame is true only when the entry's flags word
        /// equals the key-frame value exactly.
        /// </summary>
        public struct AVI_CHUNK{
            public string strType;
            public int nOffset;
            public int nFrameSize;
            public bool bKeyFrame;
        };

        /// <summary>
        /// Main avih header, marshalled from raw bytes. Its fourteen 32-bit fields fix a 56-byte
        /// read, and ReadMainHeader copies only the width, height and total frame count out of it.
        /// </summary>
        public struct AVI_HEADER{
	        public uint dwMicroSecPerFrame; // frame display rate (or 0L) 
	        public uint dwMaxBytesPerSec; // max. transfer rate 
	        public uint dwPaddingGranularity; // pad to multiples of this size. 
	        public uint dwFlags; // the ever-present flags 
	        public uint dwTotalFrames; // # frames in file 
	        public uint dwInitialFrames;
	        public uint dwStreams; 
	        public uint dwSuggestedBufferSize; 
	        public uint dwWidth; 
	        public uint dwHeight; 
	        public uint dwReserved0; 
	        public uint dwReserved1; 
	        public uint dwReserved2; 
	        public uint dwReserved3; 
        };

        /// <summary>
        /// strh stream header, read for video, text and audio streams. With the default layout its
        /// fields pack into 56 bytes, which is the amount each stream reader consumes before it
        /// checks fccType.
        /// </summary>
        public struct AVI_STREAM_HEADER{
	        public uint fccType; 
	        public uint fccHandler; 
	        public uint dwFlags; 	/* Contains AVITF_* flags */ 
	        public ushort wPriority; 
	        public ushort wLanguage; 
	        public uint dwInitialFrames; 
	        public uint dwScale; 
	        public uint dwRate;	/* dwRate / dwScale == samples/second */ 
	        public uint dwStart; 
	        public uint dwLength; /* In units above... */ 
	        public uint dwSuggestedBufferSize; 
	        public uint dwQuality; 
	        public uint dwSampleSize; 
	        public ushort rcLeft; 
	        public ushort rcTop; 
	        public ushort rcRight; 
	        public ushort rcBottom; 
        };

        /// <summary>
        /// Wave format from the audio strf chunk. ReadAudioStreamHeader reads at most the chunk's
        /// stated size into a buffer of this struct's marshalled size, so a shorter chunk leaves
        /// the trailing fields zero.
        /// </summary>
        public struct AVI_WAVE_FORMAT{
            public ushort wFormatTag;
            public ushort nChannels;
            public uint nSamplesPerSec;
            public uint nAvgBytesPerSec;
            public ushort nBlockAlign;
            public ushort wBitsPerSample;
            public ushort cbSize;
        };

        /// <summary>
        /// False means the next GetNextFrame call must first read the movi list header at
        /// m_nCurPosition and restart the video chunk count. ReadFileInfo and GetTimeIndexInfo
        /// clear it.
        /// </summary>
        protected bool m_bFirstFrame;
        /// <summary>
        /// Holds only the idx1 entries for streams 00dc and 01dc, in file order, so the n-th video chunk read
        /// from movi pairs with the n-th entry.
        /// </summary>
        private List<AVI_CHUNK> m_lstChunk = new List<AVI_CHUNK>();
        /// <summary>
        /// Number of video chunks read since the movi header. It selects the matching m_lstChunk
        /// entry and drives each frame's time, timestamp and sequence number.
        /// </summary>
        protected int m_nlstChunkVideoIdx = 0;
        /// <summary>
        /// Total frame count copied from the main header.
        /// </summary>
        protected uint m_dwTotalFrames = 0;
        /// <summary>
        /// Video stream length from strh dwLength, in the stream's own units. Zero makes
        /// GetTimeIndexInfo re-read the headers before it builds the time line.
        /// </summary>
        protected uint m_dwDuration = 0;
        /// <summary>
        /// Offset just past the movi list, where idx1 is expected. Zero means no movi list was
        /// found, and ReadIndexEntries then does nothing.
        /// </summary>
        protected long m_nIndex1Position = 0;

        public AviReader() { }
        public AviReader(string strFileName)
        {
            Init(strFileName);
        }
        ~AviReader() { Close(); }

        /// <summary>
        /// Packs four characters little-endian, with the first character in the low byte.
        /// ReadFOURCC builds values from file bytes in the same order, so the two can be compared
        /// directly. For example, 'R','I','F','F' gives 0x46464952.
        /// </summary>
        private static uint FOURCC(char ch1, char ch2, char ch3, char ch4)
        {
            return (uint)ch1 | ((uint)ch2 << 8) | ((uint)ch3 << 16) | ((uint)ch4 << 24);
        }

        /// <summary>
        /// Each pass peeks at the next 12 bytes at the cursor (id, size, list type); the chosen
        /// helper re-reads them itself and moves the cursor. After the header walk, the index is
        /// loaded and frames are read from the start of movi to take the codecs and size from real
        /// frames. Finally the cursor and m_bFirstFrame are reset so that playback starts again at
        /// movi.
        /// </summary>
        protected override void ReadFileInfo()
        {
            long nOldPos = m_nCurPosition;

            bool bExistVideo = false;
            bool bExistAudio = false;

            bool bInitFinish = false;
            BaseFrame frame = null;

            m_bFirstFrame = false;

            m_fsReader.Seek(0, SeekOrigin.Begin);
            while ((bInitFinish == false) && (m_fsReader.Position < m_fsReader.Length))
            {
                // The seek on every pass is needed because the peek below and the helpers move the
                // stream independently of m_nCurPosition.
                m_fsReader.Seek(m_nCurPosition, SeekOrigin.Begin);

                uint ChunkID = ReadFOURCC();
                int ChunkSize = ReadInt32();
                uint ChunkType = ReadFOURCC();

                // ReadRIFF steps just inside the RIFF header rather than over it, so the lists the
                // RIFF chunk holds are visited next.
                if ((ChunkID == FOURCC('R', 'I', 'F', 'F')))					// RIFF List
                {
                    ReadRIFF();
                }
                else if ((ChunkID == FOURCC('L', 'I', 'S', 'T')) && (ChunkType == FOURCC('h', 'd', 'r', 'l')))	// Main Header
                {
                    ReadMainHeader();
                }
                else if ((ChunkID == FOURCC('L', 'I', 'S', 'T')) && (ChunkType == FOURCC('s', 't', 'r', 'l')))	// Stream Header
                {
                    // The first member of a strl list is expected to be strh. Its id, its size and
                    // its first field (fccType) decide which stream reader runs, and each reader
                    // re-seeks to the start of the list.
                    uint ListID = ReadFOURCC();
                    int nListSize = ReadInt32();
                    uint nListName = ReadFOURCC();

                    if ((ListID == FOURCC('s', 't', 'r', 'h')) && (nListName == FOURCC('v', 'i', 'd', 's')))
                    {
                        ReadVideoStreamHeader();
                    }
                    else if ((ListID == FOURCC('s', 't', 'r', 'h')) && (nListName == FOURCC('t', 'x', 't', 's')))
                    {
                        ReadTextStreamHeader();
                    }
                    else if ((ListID == FOURCC('s', 't', 'r', 'h')) && (nListName == FOURCC('a', 'u', 'd', 's')))
                    {
                        ReadAudioStreamHeader();
                    }
                    else
                    {
                        // Other stream kinds are skipped whole; the 8 covers the LIST id and size.
                        m_nCurPosition += ChunkSize + 8;
                    }
                }
                else if ((ChunkID == FOURCC('L', 'I', 'S', 'T')) && (ChunkType == FOURCC('I', 'N', 'F', 'O')))	// Info
                {
                    ReadInfoHeader();
                }
                else if (ChunkID == FOURCC('J', 'U', 'N', 'K'))	// Junk
                {
                    ReadJunkHeader();
                }
                else if (ChunkType == FOURCC('m', 'o', 'v', 'i'))	// Movi
                {
                    // ChunkSize counts from the list type onward, so adding 8 for the id and size
                    // words gives the offset just past movi. For example, a movi list at 2048 with
                    // size 10000 puts idx1 at 12056. m_nCurPosition stays at the start of the movi
                    // list for GetNextFrame.
                    m_nIndex1Position = m_nCurPosition + ChunkSize + 8;
                    bInitFinish = true;
                }
                else
                {
                    // No known chunk starts here, so the cursor advances one byte and tries again.
                    // This also realigns the walk when a helper stops before the end of a chunk,
                    // for example when strf data runs beyond the fields that were read.
                    m_nCurPosition++;
                }
            }
            // The index must be loaded before frames are read below, so that those video frames
            // get their key-frame flags.
            ReadIndexEntries();

            nOldPos = m_nCurPosition;

            // The loop stops once both kinds have been seen. A file without one of them is read
            // until GetNextFrame returns null.
            while ((bExistVideo == false) || (bExistAudio == false))
            {
                if ((frame = GetNextFrame(MEDIA_TYPE.NONE)) == null)
                {
                    break;
                }

                if (frame.GetType() == typeof(VideoFrame))
                {
                    if (bExistVideo == false)
                    {
                        bExistVideo = true;

                        // GetNextFrame fills each VideoFrame from m_nWidth, m_nHeight and
                        // m_nVideoCodec, so these lines copy those values back through the frame's
                        // 16-bit size fields.
                        m_nVideoCodec = ((VideoFrame)frame).m_nCodecType;
                        m_nWidth = ((VideoFrame)frame).m_nWidth;
                        m_nHeight = ((VideoFrame)frame).m_nHeight;
                    }
                }
                else if (frame.GetType() == typeof(AudioFrame))
                {
                    if (bExistAudio == false)
                    {
                        bExistAudio = true;
                        m_nAudioCodec = ((AudioFrame)frame).m_nCodecType;
                    }
                }
            }

            // After this reset, the next GetNextFrame re-reads the movi header at nOldPos and
            // pairs chunks with the index from entry 0 again.
            m_bFirstFrame = false;
            m_nCurPosition = nOldPos;
        }

        /// <summary>
        /// No time index is built for AVI files; GetTimeIndexInfo derives the time span from the
        /// stream length instead.
        /// </summary>
        protected override void ReadTimeIndex() { }

        /// <summary>
        /// Reads four bytes in file order into one value, first byte lowest, matching FOURCC so
        /// that chunk ids compare as numbers.
        /// </summary>
        private uint ReadFOURCC()
        {
            char chParam1 = (char)m_fsReader.ReadByte();
            char chParam2 = (char)m_fsReader.ReadByte();
            char chParam3 = (char)m_fsReader.ReadByte();
            char chParam4 = (char)m_fsReader.ReadByte();

            return (uint)chParam1 | ((uint)chParam2 << 8) | ((uint)chParam3 << 16) | ((uint)chParam4 << 24);
        }

        /// <summary>
        /// Assembles a little-endian 32-bit value byte by byte; for example, bytes 10 00 00 00 give
        /// 16. Values above 0x7FFFFFFF come back negative, and ClampChunkLength turns those into 0.
        /// </summary>
        private int ReadInt32()
        {
            uint nParam = 0;

            nParam = (nParam & 0xFFFFFF00) | ((uint)m_fsReader.ReadByte());
            nParam = (nParam & 0xFFFF00FF) | ((uint)m_fsReader.ReadByte() << 8);
            nParam = (nParam & 0xFF00FFFF) | ((uint)m_fsReader.ReadByte() << 16);
            nParam = (nParam & 0x00FFFFFF) | ((uint)m_fsReader.ReadByte() << 24);

            return (int)nParam;
        }

        /// <summary>
        /// Limits a length taken from the file to the bytes left after the current position, so a
        /// buffer sized from it never exceeds the remaining data. A negative length or an exhausted
        /// stream gives 0. With 200 bytes left, a stated length of 1000 becomes 200.
        /// </summary>
        private int ClampChunkLength(int nLength)
        {
            long nRemain = m_fsReader.Length - m_fsReader.Position;
            if (nLength < 0 || nRemain <= 0)
            {
                return 0;
            }
            if (nLength > nRemain)
            {
                return (int)nRemain;
            }
            return nLength;
        }

        /// <summary>
        /// Consumes only the 12-byte RIFF header (id, size, form type) and leaves the cursor at the
        /// first list inside it. The values read are not checked.
        /// </summary>
        private void ReadRIFF()
        {
            m_fsReader.Seek(m_nCurPosition, SeekOrigin.Begin);
            uint ChunkID = ReadFOURCC();
            int ChunkSize = ReadInt32();
            uint ChunkType = ReadFOURCC();

            m_nCurPosition = m_fsReader.Position;
        }

        /// <summary>
        /// Expects the cursor at the hdrl list. It skips the list's 12-byte header and the avih id
        /// and size, then marshals the next 56 bytes whatever the avih size says. Afterwards the
        /// cursor points just past avih, where the first strl list normally starts.
        /// </summary>
        private void ReadMainHeader()
        {
            m_fsReader.Seek(m_nCurPosition, SeekOrigin.Begin);
            uint ChunkID = ReadFOURCC();
            int ChunkSize = ReadInt32();
            uint ChunkType = ReadFOURCC();
            uint ckid = ReadFOURCC();
            int ckSize = ReadInt32();

            AVI_HEADER Header = new AVI_HEADER();
            byte[] btBuffer = new byte[Marshal.SizeOf(typeof(AVI_HEADER))];
            // The bytes are copied into unmanaged memory only so that PtrToStructure can lay them
            // out as the struct. The memory is freed as soon as the values have been copied out.
            IntPtr intpBuffer = Marshal.AllocHGlobal((Marshal.SizeOf(typeof(AVI_HEADER))));

            m_fsReader.Read(btBuffer, 0, btBuffer.Length);
            Marshal.Copy(btBuffer, 0, intpBuffer, btBuffer.Length);

            Header = (AVI_HEADER)Marshal.PtrToStructure(intpBuffer, typeof(AVI_HEADER));
            Marshal.FreeHGlobal(intpBuffer);

            m_nWidth = (int)Header.dwWidth;
            m_nHeight = (int)Header.dwHeight;
            m_dwTotalFrames = Header.dwTotalFrames;

            m_nCurPosition = m_fsReader.Position;
        }

        /// <summary>
        /// Expects the cursor at a strl list holding strh followed by strf. The strh handler code
        /// gives a first codec guess; the strf bitmap compression code then replaces it, along with
        /// the width and height, so the strf value wins. Codes not listed map to NONE. The
        /// comparisons are case sensitive, so lower-case and upper-case ids are tested separately.
        /// If the strh is not for video, the method returns with the cursor unmoved.
        /// </summary>
        private void ReadVideoStreamHeader()
        {
            m_fsReader.Seek(m_nCurPosition, SeekOrigin.Begin);
            uint ChunkID = ReadFOURCC();
            int ChunkSize = ReadInt32();
            uint ChunkType = ReadFOURCC();
            uint ckID = ReadFOURCC();
            int ckSize = ReadInt32();

            AVI_STREAM_HEADER StreamHeader = new AVI_STREAM_HEADER();
            byte[] btBuffer = new byte[Marshal.SizeOf(typeof(AVI_STREAM_HEADER))];

            m_fsReader.Read(btBuffer, 0, btBuffer.Length);

            IntPtr intpBuffer = Marshal.AllocHGlobal((Marshal.SizeOf(typeof(AVI_STREAM_HEADER))));
            Marshal.Copy(btBuffer, 0, intpBuffer, btBuffer.Length);
            StreamHeader = (AVI_STREAM_HEADER)Marshal.PtrToStructure(intpBuffer, typeof(AVI_STREAM_HEADER));
            Marshal.FreeHGlobal(intpBuffer);

            if (StreamHeader.fccType != FOURCC('v', 'i', 'd', 's'))
            {
                return;
            }

            m_nVideoCodec = (StreamHeader.fccHandler == FOURCC('m', 'j', 'p', 'g')) ? CODEC_TYPE.MJPG :
                            (StreamHeader.fccHandler == FOURCC('m', 'j', 'p', 'g')) ? CODEC_TYPE.MPEG2 :
                            (StreamHeader.fccHandler == FOURCC('d', 'i', 'v', 'x')) ? CODEC_TYPE.MPEG4 :
                            (StreamHeader.fccHandler == FOURCC('x', 'v', 'i', 'd')) ? CODEC_TYPE.MPEG4_10 :
                            (StreamHeader.fccHandler == FOURCC('h', '2', '6', '4')) ? CODEC_TYPE.H264 :
                            (StreamHeader.fccHandler == FOURCC('a', 'v', 'c', '1')) ? CODEC_TYPE.H264 :
                            (StreamHeader.fccHandler == FOURCC('h', '2', '6', '5')) ? CODEC_TYPE.H265 :
							CODEC_TYPE.NONE;

            // dwLength counts in units of dwRate/dwScale; GetTimeIndexInfo divides it by 30 to get
            // seconds.
            m_dwDuration = StreamHeader.dwLength;

            m_nWidth = StreamHeader.rcRight;
            m_nHeight = StreamHeader.rcBottom;

            // The strf id and size follow strh directly. Only the 40-byte bitmap header is read,
            // so any further strf bytes are left to the one-byte scan in ReadFileInfo.
            ChunkID = ReadFOURCC();
            ChunkSize = ReadInt32();

            AVI_BITMAP_INFO_HEADER biFormat = new AVI_BITMAP_INFO_HEADER();
            btBuffer = new byte[Marshal.SizeOf(typeof(AVI_BITMAP_INFO_HEADER))];
            m_fsReader.Read(btBuffer, 0, btBuffer.Length);
            intpBuffer = Marshal.AllocHGlobal((Marshal.SizeOf(typeof(AVI_BITMAP_INFO_HEADER))));
            Marshal.Copy(btBuffer, 0, intpBuffer, btBuffer.Length);
            biFormat = (AVI_BITMAP_INFO_HEADER)Marshal.PtrToStructure(intpBuffer, typeof(AVI_BITMAP_INFO_HEADER));
            Marshal.FreeHGlobal(intpBuffer);

            m_nWidth = biFormat.biWidth;
            m_nHeight = biFormat.biHeight;
            m_nVideoCodec = (biFormat.biCompression == FOURCC('M', 'J', 'P', 'G')) ? CODEC_TYPE.MJPG :
                            (biFormat.biCompression == FOURCC('D', 'I', 'V', 'X')) ? CODEC_TYPE.MPEG4 :
                            (biFormat.biCompression == FOURCC('X', 'V', 'I', 'D')) ? CODEC_TYPE.MPEG4 :
                            (biFormat.biCompression == FOURCC('H', '2', '6', '4')) ? CODEC_TYPE.H264 :
                            (biFormat.biCompression == FOURCC('a', 'v', 'c', '1')) ? CODEC_TYPE.H264 :
                            (biFormat.biCompression == FOURCC('h', '2', '6', '5')) ? CODEC_TYPE.H265 :
							CODEC_TYPE.NONE;

            m_nCurPosition = m_fsReader.Position;
        }

        /// <summary>
        /// Checks each expected id in turn (LIST, strl, strh, txts, strf) and returns at the first
        /// mismatch without moving the cursor. On success it consumes the strf id and the eight
        /// bytes after it, and leaves the cursor there; any further strf data is passed over by the
        /// byte scan in ReadFileInfo.
        /// </summary>
        private void ReadTextStreamHeader()
        {
            uint ListID = 0;
            m_fsReader.Seek(m_nCurPosition, SeekOrigin.Begin);
            ListID = ReadFOURCC();
            if (ListID != FOURCC('L', 'I', 'S', 'T'))
            {
                return;
            }

            int LISTSize = ReadInt32();
            ListID = ReadFOURCC();
            if (ListID != FOURCC('s', 't', 'r', 'l'))
            {
                return;
            }

            ListID = ReadFOURCC();
            if (ListID != FOURCC('s', 't', 'r', 'h'))
            {
                return;
            }

            int ckSize = ReadInt32();
            byte[] btBuffer = new byte[Marshal.SizeOf(typeof(AVI_STREAM_HEADER))];

            m_fsReader.Read(btBuffer, 0, btBuffer.Length);
            AVI_STREAM_HEADER StreamHeader = new AVI_STREAM_HEADER();
            IntPtr intpBuffer = Marshal.AllocHGlobal((Marshal.SizeOf(typeof(AVI_STREAM_HEADER))));
            Marshal.Copy(btBuffer, 0, intpBuffer, btBuffer.Length);
            StreamHeader = (AVI_STREAM_HEADER)Marshal.PtrToStructure(intpBuffer, typeof(AVI_STREAM_HEADER));
            Marshal.FreeHGlobal(intpBuffer);

            if (StreamHeader.fccType != FOURCC('t', 'x', 't', 's'))
            {
                return;
            }

            ListID = ReadFOURCC();
            if (ListID != FOURCC('s', 't', 'r', 'f'))
            {
                return;
            }

            int ChunkSize = ReadInt32();
            ckSize = ReadInt32();

            m_nCurPosition = m_fsReader.Position;
        }

        /// <summary>
        /// Reads the LIST, strl and strh headers without checking their ids, then reads the stream
        /// header. Unless fccType is auds, it returns with the cursor unmoved. The codec is set
        /// twice, first from the strh handler code and then from the wave format tag, so the tag
        /// decides.
        /// </summary>
        private void ReadAudioStreamHeader()
        {
            int ChunkSize = 0;
            m_fsReader.Seek(m_nCurPosition, SeekOrigin.Begin);
            uint ListID = ReadFOURCC();
            ChunkSize = ReadInt32();
            uint FileType = ReadFOURCC();
            uint Info = ReadFOURCC();
            ChunkSize = ReadInt32();

            byte[] btBuffer = new byte[Marshal.SizeOf(typeof(AVI_STREAM_HEADER))];

            m_fsReader.Read(btBuffer, 0, btBuffer.Length);
            AVI_STREAM_HEADER StreamHeader = new AVI_STREAM_HEADER();
            IntPtr intpBuffer = Marshal.AllocHGlobal((Marshal.SizeOf(typeof(AVI_STREAM_HEADER))));
            Marshal.Copy(btBuffer, 0, intpBuffer, btBuffer.Length);
            StreamHeader = (AVI_STREAM_HEADER)Marshal.PtrToStructure(intpBuffer, typeof(AVI_STREAM_HEADER));
            Marshal.FreeHGlobal(intpBuffer);

            if (StreamHeader.fccType != FOURCC('a', 'u', 'd', 's'))
            {
                return;
            }

            // A zero handler code is taken as MULAW. This first guess is replaced by the wave
            // format tag below.
            m_nAudioCodec = (StreamHeader.fccHandler == 0) ? CODEC_TYPE.MULAW :
                            (StreamHeader.fccHandler == FOURCC('G', '7', '1', '1')) ? CODEC_TYPE.G711 :
                            (StreamHeader.fccHandler == FOURCC('G', '7', '2', '3')) ? CODEC_TYPE.G723 :
                            (StreamHeader.fccHandler == FOURCC('G', '7', '2', '6')) ? CODEC_TYPE.G726 : CODEC_TYPE.NONE;

            uint ckid = ReadFOURCC();
            ChunkSize = ReadInt32();

            AVI_WAVE_FORMAT wave = new AVI_WAVE_FORMAT();
            btBuffer = new byte[Marshal.SizeOf(typeof(AVI_WAVE_FORMAT))];
            // The read is capped by both the struct size and the bytes left in the file, so it
            // never goes past the stated strf size and a short chunk does not consume the next
            // chunk's header.
            m_fsReader.Read(btBuffer, 0, Math.Min(btBuffer.Length, ClampChunkLength(ChunkSize)));
            intpBuffer = Marshal.AllocHGlobal((Marshal.SizeOf(typeof(AVI_WAVE_FORMAT))));
            Marshal.Copy(btBuffer, 0, intpBuffer, btBuffer.Length);
            wave = (AVI_WAVE_FORMAT)Marshal.PtrToStructure(intpBuffer, typeof(AVI_WAVE_FORMAT));
            Marshal.FreeHGlobal(intpBuffer);

            // The conditions are tested top to bottom and the first tag that matches decides the
            // codec.
            m_nAudioCodec = (wave.wFormatTag == (ushort)AVI_FLAG.FORMAT_TAG_MULAW) ? CODEC_TYPE.MULAW :
                            (wave.wFormatTag == (ushort)AVI_FLAG.FORMAT_TAG_PCM_WESP) ? CODEC_TYPE.PCM :
                            (wave.wFormatTag == (ushort)AVI_FLAG.FORMAT_TAG_ADPCM) ? CODEC_TYPE.ADPCM :
                            (wave.wFormatTag == (ushort)AVI_FLAG.FORMAT_TAG_G711_PENTA) ? CODEC_TYPE.G711 :
                            (wave.wFormatTag == (ushort)AVI_FLAG.FORMAT_TAG_G711_IPCAM) ? CODEC_TYPE.G711_IPCAM :
                            (wave.wFormatTag == (ushort)AVI_FLAG.FORMAT_TAG_G723_SOLO) ? CODEC_TYPE.G723 :
                            (wave.wFormatTag == (ushort)AVI_FLAG.FORMAT_TAG_G723_SVR) ? CODEC_TYPE.QUAL :
                            (wave.wFormatTag == (ushort)AVI_FLAG.FORMAT_TAG_G726_4XXX) ? CODEC_TYPE.G726 :
                            (wave.wFormatTag == (ushort)AVI_FLAG.FORMAT_TAG_G726_504X) ? CODEC_TYPE.G726_16K : CODEC_TYPE.NONE;

            // Skips any strf bytes beyond the wave format so that the cursor lands on the next
            // chunk. A 30-byte chunk, for example, skips 30 minus the struct size.
            if (Marshal.SizeOf(typeof(AVI_WAVE_FORMAT)) < ChunkSize)
            {
                ChunkSize -= Marshal.SizeOf(typeof(AVI_WAVE_FORMAT));
                byte[] btSkip = new byte[ClampChunkLength(ChunkSize)];
                m_fsReader.Read(btSkip, 0, btSkip.Length);
            }
            m_nCurPosition = m_fsReader.Position;
        }

        /// <summary>
        /// Reads 12 bytes at the cursor, and advances the cursor past them only when the list type
        /// is movi. Either way the stream is left after those 12 bytes, and GetNextFrame continues
        /// reading from the stream position.
        /// </summary>
        private void ReadStreamDataHeader()
        {
            uint ListID = 0;
            m_fsReader.Seek(m_nCurPosition, SeekOrigin.Begin);
            ListID = ReadFOURCC();
            int LISTSize = ReadInt32();
            ListID = ReadFOURCC();
            if (ListID != FOURCC('m', 'o', 'v', 'i'))
            {
                return;
            }
            m_nCurPosition = m_fsReader.Position;
        }

        /// <summary>
        /// Each idx1 entry is 16 bytes: id, flags, offset and size. The total length is clamped to
        /// what is left of the file, so a stated 160 bytes give ten entries. Only 00dc and 01dc
        /// entries are added to m_lstChunk, in file order; other entries are still read so that the
        /// 16-byte stride holds.
        /// </summary>
        private void ReadIndexEntries() 
        {
            uint ChunkID = 0;
            int dwChunkLength = 0;

            if (m_nIndex1Position == 0)
            {
                return;
            }

            m_fsReader.Seek(m_nIndex1Position, SeekOrigin.Begin);

            ChunkID = ReadFOURCC();
            if (ChunkID == FOURCC('i', 'd', 'x', '1'))	// Index1
            {
                dwChunkLength = ClampChunkLength(ReadInt32());
                for (int i = 0; i < dwChunkLength; i += 16)
                {
                    AVI_CHUNK AviChunk = new AVI_CHUNK();

                    ChunkID = ReadFOURCC();
                    // An entry counts as a key frame only when its flags word equals the key-frame
                    // bit exactly; if any other flag is also set, it counts as not a key frame.
                    AviChunk.bKeyFrame = ReadInt32() == (int)AVI_FLAG.IF_KEYFRAME ? true : false;
                    AviChunk.nOffset = ReadInt32();
                    AviChunk.nFrameSize = ReadInt32();

                    if ((ChunkID == FOURCC('0', '0', 'd', 'c')) || (ChunkID == FOURCC('0', '1', 'd', 'c')))
                    {
                        AviChunk.strType = (ChunkID == FOURCC('0', '0', 'd', 'c')) ? "00dc" : "01dc";
                        m_lstChunk.Add(AviChunk);
                    }
                    else if (ChunkID == FOURCC('0', '1', 't', 'x'))
                    {
                        AviChunk.strType = "01tx";
                    }
                    else if (ChunkID == FOURCC('0', '2', 'w', 'b'))
                    {
                        AviChunk.strType = "02wb";
                    }
                }
            }
        }

        /// <summary>
        /// Skips the JUNK payload by reading it, with the length clamped to the file, and moves the
        /// cursor past it. If the id does not match, the cursor stays where it was.
        /// </summary>
        private void ReadJunkHeader() 
        {
            uint ChunkID = 0;
            int nLength = 0;

            m_fsReader.Seek(m_nCurPosition, SeekOrigin.Begin);
            ChunkID = ReadFOURCC();
            nLength = ReadInt32();
            if (ChunkID != FOURCC('J', 'U', 'N', 'K'))
            {
                return;
            }

            byte[] btSkip = new byte[ClampChunkLength(nLength)];
            m_fsReader.Read(btSkip, 0, btSkip.Length);

            m_nCurPosition = m_fsReader.Position;
        }

        /// <summary>
        /// The LIST size covers the 4-byte INFO type that has already been read, hence the minus 4;
        /// a stated size of 100 skips 96 bytes. If the type is not INFO, the cursor stays where it
        /// was.
        /// </summary>
        private void ReadInfoHeader() 
        {
            uint ChunkID = 0;
            int nLength = 0;

            m_fsReader.Seek(m_nCurPosition, SeekOrigin.Begin);
            ChunkID = ReadFOURCC();
            if (ChunkID != FOURCC('L', 'I', 'S', 'T'))
            {
                return;
            }

            nLength = ReadInt32();
            ChunkID = ReadFOURCC();
            if (ChunkID == FOURCC('I', 'N', 'F', 'O'))
            {
                nLength -= 4;
                byte[] btSkip = new byte[ClampChunkLength(nLength)];
                m_fsReader.Read(btSkip, 0, btSkip.Length);

                m_nCurPosition = m_fsReader.Position;
            }

        }

        /// <summary>
        /// Reads chunks from the stream position until it finds one of the requested kind; chunks
        /// of other kinds are read and dropped, and MEDIA_TYPE.NONE accepts the next video or audio
        /// chunk. On success the cursor moves past the returned chunk. At the end of the data it
        /// returns null, and any exception is logged and also returns null, leaving the cursor at
        /// its last stored value.
        /// </summary>
        public override BaseFrame GetNextFrame(MEDIA_TYPE nMediaType)
        {
            uint ChunkID = 0;
            int nLength = 0;

            if (m_nCurPosition >= m_fsReader.Length)
            {
                return null;
            }

            BaseFrame frame = null;
            m_fsReader.Seek(m_nCurPosition, SeekOrigin.Begin);

            try
            {
                while (true)
                {
                    // On the first call after a reset, this steps over the movi list header and
                    // restarts the video count that pairs chunks with m_lstChunk.
                    if (m_bFirstFrame == false)
                    {
                        ReadStreamDataHeader();
                        m_bFirstFrame = true;
                        m_nlstChunkVideoIdx = 0;
                    }

                    ChunkID = ReadFOURCC();		// Stream data chunks: x**c
                    if ((ChunkID == FOURCC('0', '0', 'd', 'c')) ||
                        (ChunkID == FOURCC('0', '1', 'd', 'c')))
                    {
                        nLength = ReadInt32();

                        frame = new VideoFrame();
                        ((VideoFrame)frame).m_nWidth = (ushort)m_nWidth;
                        ((VideoFrame)frame).m_nHeight = (ushort)m_nHeight;
                        ((VideoFrame)frame).m_nCodecType = m_nVideoCodec;
                        // With an index, the frame type comes from the matching entry; without
                        // a matching entry, the frame counts as a key frame.
                        if (m_nlstChunkVideoIdx < m_lstChunk.Count)
                        {
                            AVI_CHUNK Chunk = new AVI_CHUNK();

                            // The count has been checked against the index size above.
                            Chunk = m_lstChunk[m_nlstChunkVideoIdx];
                            ((VideoFrame)frame).m_nFrameType = Chunk.bKeyFrame ? FRAME_TYPE.I_FRAME : FRAME_TYPE.P_FRAME;
                        }
                        else
                        {
                            ((VideoFrame)frame).m_nFrameType =  FRAME_TYPE.I_FRAME;
                        }
                        // Because the count is incremented before the timing below is computed,
                        // the first video frame is number 1, with timestamp 33 and time 00:00:00.
                        m_nlstChunkVideoIdx++;
                        byte[] btFrame = new byte[ClampChunkLength(nLength)];
                        m_fsReader.Read(btFrame, 0, btFrame.Length);
                        frame.m_btFrame = btFrame;

                        // The frame number is turned into hours, minutes and seconds of a time on
                        // the epoch day, at 30 frames per second; for example, frame 3725 gives
                        // 00:02:04.
                        int h = m_nlstChunkVideoIdx / 30 / 60 / 60;
                        int i = (m_nlstChunkVideoIdx / 30 / 60) % 60;
                        int j = (m_nlstChunkVideoIdx / 30) % 60;
                        DateTime Local = new DateTime(1970, 1, 1, h, i, j);

                        uint tLocalT = (uint)CommUtil.ConvertDateTimeToLocalTimeT(Local);
                        frame.m_tRecTime = CommUtil.ConvertLocalTimeTToSystemTime(tLocalT);

                        // Each frame adds about 33 ms, so frame 3725 gets timestamp 122925. The
                        // sequence number is the count cut to 16 bits.
                        frame.m_nTimeStamp = (uint)((m_nlstChunkVideoIdx * 33));
                        frame.m_nSequence = (ushort)m_nlstChunkVideoIdx;

                        // When video is not wanted, the chunk has already been read, so continue
                        // moves on to the next chunk.
                        if (nMediaType == MEDIA_TYPE.VIDEO || nMediaType == MEDIA_TYPE.NONE)
                        {
                            m_nCurPosition = m_fsReader.Position;
                            return frame;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (ChunkID == FOURCC('0', '1', 't', 'x'))	// Text data
                    {
                        nLength = ReadInt32();	// Chunk-size

                        // A text chunk is taken as 32 data bytes whatever its stated size; any
                        // remainder is passed over by the one-byte realignment below.
                        byte[] btSkip = new byte[32];
                        m_fsReader.Read(btSkip, 0, btSkip.Length);
                    }
                    else if ((ChunkID == FOURCC('0', '0', 'w', 'b')) ||
                            (ChunkID == FOURCC('0', '1', 'w', 'b')) ||
                            (ChunkID == FOURCC('0', '2', 'w', 'b')))
                    {
                        nLength = ReadInt32();	// Chunk-size

                        frame = new AudioFrame();
                        frame.m_nCodecType = m_nAudioCodec;

                        byte[] btFrame = new byte[ClampChunkLength(nLength)];
                        m_fsReader.Read(btFrame, 0, btFrame.Length);

                        // Audio frames get timestamp 0, and the whole chunk becomes the frame
                        // data.
                        frame.m_nTimeStamp = 0;
                        frame.m_btFrame = btFrame;
                        if (m_bFirstFrame && (nMediaType == MEDIA_TYPE.AUDIO || nMediaType == MEDIA_TYPE.NONE))
                        {
                            m_nCurPosition = m_fsReader.Position;
                            return frame;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // For an unknown id, the stream steps back 3 of the 4 bytes just read, so
                        // the next pass tests for an id one byte further on. This scans forward
                        // until a known chunk id appears.
                        if (m_fsReader.Position < m_fsReader.Length)
                        {
                            m_fsReader.Position = (m_fsReader.Position - 3);
                        }
                        else
                        {
                            m_nCurPosition = m_fsReader.Length;
                            return null;
                        }
                    }
                }
            }
            catch (IOException e)
            {
                Trace.WriteLine("[EXCEPTION] AviReader.ReadVideoFrame : " + e.Message);
                frame = null;
            }
            catch (NullReferenceException e)
            {
                Trace.WriteLine("[EXCEPTION] AviReader.ReadVideoFrame : " + e.Message);
                frame = null;
            }
            catch (Exception e)
            {
                Trace.WriteLine("[EXCEPTION] AviReader.ReadVideoFrame : " + e.Message);
                frame = null;
            }
            return frame;
        }

        /// <summary>
        /// Pulls video frames forward from the cursor and returns the first one whose type is
        /// I_FRAME, or null at the end of the data. The cast is valid because GetNextFrame called
        /// with VIDEO returns only video frames.
        /// </summary>
        public override BaseFrame GetVideoIFrame(SYSTEM_TIME tRecTime) 
        {
            BaseFrame frame = null;

            m_fsReader.Seek(m_nCurPosition, SeekOrigin.Begin);
            while (m_nCurPosition < m_fsReader.Length)
            {
                frame = GetNextFrame(MEDIA_TYPE.VIDEO);
                if (frame == null)
                {
                    return null;
                }

                if (((VideoFrame)frame).m_nFrameType == FRAME_TYPE.I_FRAME)
                {
                    return frame;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a single manual-record span from 0 to the stream length for the camera in
        /// m_nCamUuid. When no duration is known, it re-parses from offset 0, assuming the hdrl
        /// list and a video strl follow the RIFF header directly, and then restores the cursor.
        /// Because m_bFirstFrame is cleared, the next GetNextFrame starts by reading a list header
        /// at the cursor and restarts the video count.
        /// </summary>
        public SearchTime GetTimeIndexInfo()
        {
            if (m_dwDuration == 0)
            {
                m_bFirstFrame = false;

                long nOldPos = m_nCurPosition;
                m_nCurPosition = 0;
                m_fsReader.Seek(0, SeekOrigin.Begin);

                ReadRIFF();
                ReadMainHeader();
                ReadVideoStreamHeader();
                m_nCurPosition = nOldPos;
            }
            
            SearchTime TimeLine = new SearchTime();

            TimeLine.m_lstCamUuid.Add(m_nCamUuid);
            TimeLine.m_nStreamType = STREAM_TYPE.PLAYBACK_FILE;
            TimeLine.m_nRecType = RECORD_TYPE.MANUAL;
            TimeLine.m_tStart = CommUtil.ConvertLocalTimeTToSystemTime(0);
            // The time line runs from 0 to the stream length in seconds, at 30 frames per second.
            TimeLine.m_tEnd = CommUtil.ConvertLocalTimeTToSystemTime(m_dwDuration / 30);

            SearchTime.Record record = new SearchTime.Record();
            record.m_CamUuid = m_nCamUuid;
            record.m_tStart = CommUtil.ConvertLocalTimeTToSystemTime(0);
            // The record covers the same span as the time line; for example, a dwLength of 5400
            // ends both at 180 seconds.
            record.m_tEnd = CommUtil.ConvertLocalTimeTToSystemTime(m_dwDuration / 30);
            record.m_nRecType = RECORD_TYPE.MANUAL;

            TimeLine.m_lstRecData.Add(record);

            return TimeLine;
        }
    }
}
