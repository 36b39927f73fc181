/*
 * Reads recorded SEC media files: frame headers in three layouts, a time index, an I-frame index,
 * an optional encryption check block and privacy masks, all found through fixed offsets from the
 * file end. ReadTimeIndex decodes the time index and picks the header version and encryption flag.
 * ReadIFrameIndex loads video I-frame offsets and bounds the frame area, and ReadFileInfo samples
 * the first video and audio frames. GetNextFrame walks frames from m_nCurPosition, which every
 * seek method sets before calling it. Encrypted payloads are returned only after SetPassword has
 * verified the password.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

using CommonLib.Control;
using CommonLib;

namespace CommonLib.Backup
{
    /// <summary>
    /// Reader over one SEC file, built on BaseReader's m_fsReader stream and m_nCurPosition cursor.
    /// The header layout is chosen by m_SecVer, so frames decode with the right layout only after
    /// ReadTimeIndex has inspected the trailer version bytes. Until then the default of 0x01 makes
    /// every read assume the 48-byte version-1 header.
    /// </summary>
    public class SecReader : BaseReader
    {
        #region SEC 파일 구조체
        /// <summary>
        /// Version-1 frame header, 48 bytes with Pack = 1: six single bytes, then 5-byte PTS, DTS
        /// and record-time fields, a 3-byte length, 4-byte width and height and a 16-byte block.
        /// The struct is filled by marshalling a raw byte buffer, so field order and array sizes
        /// must match the file byte for byte. The properties below decode multi-byte values
        /// big-endian.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SEC_HEADER
        {
            private byte start_code;
            private byte media_type;
            private byte channel_id;
            /// <summary>
            /// Looked up in the video table or the audio table of CodecType, depending on
            /// media_type.
            /// </summary>
            private byte codec_type;
            private byte vop;
            private byte reserved;
            /// <summary>
            /// Packed 5-byte time read by RecTime.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            private Byte[] btPts;
            /// <summary>
            /// Packed 5-byte value read by TimeStamp.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            private Byte[] btDts;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            private Byte[] btRecTime;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
			private Byte[] btPesLength;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			private Byte[] btWidth;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			private Byte[] btHeight;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			private Byte[] btMD5;

			/// <summary>
			/// Only the byte 0xE0 means video; every other value, including unexpected ones, is
			/// reported as audio in this layout.
			/// </summary>
			public MEDIA_TYPE MediaType
			{
				get
				{
					if (0xE0 == media_type)
						return MEDIA_TYPE.VIDEO;
					else
						return MEDIA_TYPE.AUDIO;
				}
			}
			/// <summary>
			/// The same codec_type number names different codecs depending on media_type, so video
			/// and audio use separate tables, and unlisted numbers give CODEC_TYPE.NONE. For
			/// example codec_type 3 is H264 for a 0xE0 frame but PCM for any other frame.
			/// </summary>
			public CODEC_TYPE CodecType
			{
				get
				{
					if (media_type == 0xE0)
					{
						switch (codec_type)
						{
							case 1: return CODEC_TYPE.JPEG;
							case 2: return CODEC_TYPE.MJPEG;
							case 3: return CODEC_TYPE.H264;
							case 4: return CODEC_TYPE.MPEG;
							case 7: return CODEC_TYPE.MPEG_SOLO;
							case 8: return CODEC_TYPE.MPEG_ASP;
							case 9: return CODEC_TYPE.MPEG_PENTA;
							case 10: return CODEC_TYPE.H265;
							case 11: return CODEC_TYPE.VP8;
						}
						return CODEC_TYPE.NONE;
					}
					else
					{
						switch (codec_type)
						{
							case 1: return CODEC_TYPE.G711_PENTA;
							case 2: return CODEC_TYPE.G711_IPCAM;
							case 3: return CODEC_TYPE.PCM;
							case 4: return CODEC_TYPE.G726_504X;
							case 5: return CODEC_TYPE.IMA_ADPCM;
							case 6: return CODEC_TYPE.G723_SOLO;
							case 7: return CODEC_TYPE.G723_SVR;
							case 8: return CODEC_TYPE.PCM_WESP;
							case 9: return CODEC_TYPE.DVI4_HISILICON;
							case 10: return CODEC_TYPE.G711U_HISILICON;
							case 11: return CODEC_TYPE.G726_VER;
							case 12: return CODEC_TYPE.AAC;
							default: return CODEC_TYPE.NONE;
						}
					}
				}
			}
			/// <summary>
			/// Big-endian 4-byte value: bytes 00 00 07 80 give 0x780 = 1920. For G726_VER audio,
			/// GetNextFrame reads this same field as bits per sample.
			/// </summary>
			public Int32 Width
			{
				get
				{
					Int32 nWidth = 0;
					nWidth = btWidth[0] << 24;
					nWidth += btWidth[1] << 16;
					nWidth += btWidth[2] << 8;
					nWidth += btWidth[3] & 0xff;
					return nWidth;
				}
			}
			/// <summary>
			/// Decoded like Width; bytes 00 00 04 38 give 1080. For G726_VER and AAC audio,
			/// GetNextFrame uses this value as the sampling rate.
			/// </summary>
			public Int32 Height
			{
				get
				{
					Int32 nHeight = 0;
					nHeight = btHeight[0] << 24;
					nHeight += btHeight[1] << 16;
					nHeight += btHeight[2] << 8;
					nHeight += btHeight[3] & 0xff;
					return nHeight;
				}
			}
			/// <summary>
			/// vop values 1, 2 and 3 map to I, P and B frames; any other value gives
			/// FRAME_TYPE.NONE. GetVideoFramesByGOP relies on I_FRAME to find where a group ends.
			/// </summary>
			public FRAME_TYPE FrameType
			{
				get
				{
					switch (vop)
					{
						case 0x01:
							return FRAME_TYPE.I_FRAME;
						case 0x02:
							return FRAME_TYPE.P_FRAME;
						case 0x03:
							return FRAME_TYPE.B_FRAME;
					}
					return FRAME_TYPE.NONE;
				}
			}
			/// <summary>
			/// Three-byte big-endian length, so the largest value is 16,777,215. It includes the
			/// header: GetNextFrame subtracts the 48-byte header size, so bytes 00 04 30 (1072)
			/// leave 1024 payload bytes.
			/// </summary>
			public Int64 FrameLength
			{
				get
				{
					return (btPesLength[0] << 16) + (btPesLength[1] << 8) + (btPesLength[2] & 0xFF);
				}
			}
			/// <summary>
			/// Builds 32 bits from the 5-byte PTS: 7 bits of byte 0 at bit 25, byte 1 at bit 17, 7
			/// bits of byte 2 at bit 10, byte 3 at bit 2 and bits 5-6 of byte 4 as the lowest two
			/// bits. Bytes 01 00 01 00 20 give 33,554,432 + 1,024 + 1 = 33,555,457, which
			/// CommUtil.ConvertLocalTimeTToSystemTime turns into a SYSTEM_TIME. The other 5-byte
			/// times and the trailer pointers use the same packing; only SEC_IFRAME_INDEX.Position
			/// packs differently.
			/// </summary>
			public SYSTEM_TIME RecTime
			{
				get
				{
					return CommUtil.ConvertLocalTimeTToSystemTime((((uint)btPts[0] & 0x7f) << 25) | ((uint)btPts[1] << 17)
																| (((uint)btPts[2] & 0x7f) << 10) | ((uint)btPts[3] << 2)
																| (((uint)btPts[4] & 0x60) >> 5));
				}
			}

			/// <summary>
			/// Same packing as RecTime but applied to the DTS bytes and returned as a raw number;
			/// GetNextFrame casts it to UInt32 for m_nTimeStamp.
			/// </summary>
			public Int64 TimeStamp
			{
				get
				{
					return (btDts[0] & 0x7f) << 25 | (btDts[1]) << 17 | (btDts[2] & 0x7f) << 10 | (btDts[3]) << 2 | (btDts[4] & 0x60) >> 5;
				}
			}
		}

		/// <summary>
		/// Version-2 frame header, 53 bytes: it differs from SEC_HEADER by a 4-byte length field
		/// and a trailing 4-byte original length. GetNextFrame uses it when m_SecVer is 0x02, and
		/// the payload after it may be encrypted.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct SEC_HEADER2
		{
			#region Private deterministic properties
			/// <summary>
			/// StartCode. Fixed : 0x01.
			/// </summary>
			private byte start_code;
			/// <summary>
			/// Media Type of Frame.
			/// </summary>
			private byte media_type;
			/// <summary>
			/// ChannelID. If MediaType is Video, ChannelID is GOP Error Count. 
			/// </summary>
			private byte channel_id;

			/// <summary>
			/// CodecType of Frame.
			/// </summary>
			private byte codec_type;
			/// <summary>
			/// Video Type of Frame. I,P,B Frame.
			/// </summary>
			private byte vop;
			// Reserved property. Fixed : 0x00
			private byte reserved;

			/// <summary>
			/// TimeStamp. Positive byte => Minute | Negative byte => Timezone
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
			private Byte[] btPts;

			/// <summary>
			/// TimeStamp of Decoding(PTS).
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
			private Byte[] btDts;

			/// <summary>
			/// Real Recording Time.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
			private Byte[] btRecTime;

			/// <summary>
			/// Real length of binary to be saved.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			private Byte[] btPesLength;

			/// <summary>
			/// Resolution of Width. If Audio Frame, it is nBits.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			private Byte[] btWidth;

			/// <summary>
			/// Resolution of Height. If Audio Frame, it is nSampling.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			private Byte[] btHeight;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			private Byte[] btMD5;

			/// <summary>
			/// Original length of binary.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			private Byte[] btOriginalLength;
			#endregion

			#region Public dependent properties
			/// <summary>
			/// As in SEC_HEADER, only 0xE0 is video and anything else is audio, so version-2 files
			/// never produce metadata frames.
			/// </summary>
			public MEDIA_TYPE MediaType
			{
				get
				{
					if (0xE0 == media_type)
						return MEDIA_TYPE.VIDEO;
					else
						return MEDIA_TYPE.AUDIO;
				}
			}
			/// <summary>
			/// Repeats the tables of SEC_HEADER.CodecType, so a codec number added to one header
			/// version is not recognised by the others.
			/// </summary>
			public CODEC_TYPE CodecType
			{
				get
				{
					if (media_type == 0xE0)
					{
						switch (codec_type)
						{
							case 1: return CODEC_TYPE.JPEG;
							case 2: return CODEC_TYPE.MJPEG;
							case 3: return CODEC_TYPE.H264;
							case 4: return CODEC_TYPE.MPEG;
							case 7: return CODEC_TYPE.MPEG_SOLO;
							case 8: return CODEC_TYPE.MPEG_ASP;
							case 9: return CODEC_TYPE.MPEG_PENTA;
							case 10: return CODEC_TYPE.H265;
							case 11: return CODEC_TYPE.VP8;
						}
						return CODEC_TYPE.NONE;
					}
					else
					{
						switch (codec_type)
						{
							case 1: return CODEC_TYPE.G711_PENTA;
							case 2: return CODEC_TYPE.G711_IPCAM;
							case 3: return CODEC_TYPE.PCM;
							case 4: return CODEC_TYPE.G726_504X;
							case 5: return CODEC_TYPE.IMA_ADPCM;
							case 6: return CODEC_TYPE.G723_SOLO;
							case 7: return CODEC_TYPE.G723_SVR;
							case 8: return CODEC_TYPE.PCM_WESP;
							case 9: return CODEC_TYPE.DVI4_HISILICON;
							case 10: return CODEC_TYPE.G711U_HISILICON;
							case 11: return CODEC_TYPE.G726_VER;
							case 12: return CODEC_TYPE.AAC;
							default: return CODEC_TYPE.NONE;
						}
					}
				}
			}
			/// <summary>
			/// Same big-endian decoding as SEC_HEADER.Width.
			/// </summary>
			public Int32 Width
			{
				get
				{
					Int32 nWidth = 0;
					nWidth = btWidth[0] << 24;
					nWidth += btWidth[1] << 16;
					nWidth += btWidth[2] << 8;
					nWidth += btWidth[3] & 0xff;
					return nWidth;
				}
			}
			/// <summary>
			/// Same big-endian decoding as SEC_HEADER.Height.
			/// </summary>
			public Int32 Height
			{
				get
				{
					Int32 nHeight = 0;
					nHeight = btHeight[0] << 24;
					nHeight += btHeight[1] << 16;
					nHeight += btHeight[2] << 8;
					nHeight += btHeight[3] & 0xff;
					return nHeight;
				}
			}
			public FRAME_TYPE FrameType
			{
				get
				{
					switch (vop)
					{
						case 0x01:
							return FRAME_TYPE.I_FRAME;
						case 0x02:
							return FRAME_TYPE.P_FRAME;
						case 0x03:
							return FRAME_TYPE.B_FRAME;
					}
					return FRAME_TYPE.NONE;
				}
			}
			/// <summary>
			/// Four-byte big-endian length that includes the 53-byte header, so bytes 00 00 04 35
			/// (1077) leave 1024 payload bytes. A first byte of 0x80 or above makes the Int32
			/// negative, and GetNextFrame then stops at its nLength &lt; 0 check.
			/// </summary>
			public Int64 FrameLength
			{
				get
				{
					Int32 nLength = 0;
					nLength = btPesLength[0] << 24;
					nLength += btPesLength[1] << 16;
					nLength += btPesLength[2] << 8;
					nLength += btPesLength[3] & 0xff;
					return nLength;
				}
			}
			/// <summary>
			/// Same 5-byte packing as SEC_HEADER.RecTime.
			/// </summary>
			public SYSTEM_TIME RecTime
			{
				get
				{
					return CommUtil.ConvertLocalTimeTToSystemTime((((uint)btPts[0] & 0x7f) << 25) | ((uint)btPts[1] << 17)
																| (((uint)btPts[2] & 0x7f) << 10) | ((uint)btPts[3] << 2)
																| (((uint)btPts[4] & 0x60) >> 5));
				}
			}

			public Int64 TimeStamp
			{
				get
				{
					return (btDts[0] & 0x7f) << 25 | (btDts[1]) << 17 | (btDts[2] & 0x7f) << 10 | (btDts[3]) << 2 | (btDts[4] & 0x60) >> 5;
				}
			}
			/// <summary>
			/// Decoded big-endian like FrameLength: bytes 00 01 00 00 give 65,536.
			/// </summary>
			public Int32 OriginalLength
			{
				get
				{
					Int32 nLength = 0;
					nLength = btOriginalLength[0] << 24;
					nLength += btOriginalLength[1] << 16;
					nLength += btOriginalLength[2] << 8;
					nLength += btOriginalLength[3] & 0xff;
					return nLength;
				}
			}
			#endregion
		}

        /// <summary>
        /// Version-3 frame header with the same 53-byte layout as SEC_HEADER2; only MediaType
        /// differs, because it separates audio from metadata. ReadTimeIndex picks this layout when
        /// the trailer's major version is above 1 or its minor version is at least 7.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SEC_HEADER3
        {
            #region Private deterministic properties
            /// <summary>
            /// StartCode. Fixed : 0x01.
            /// </summary>
            private byte start_code;
            /// <summary>
            /// Media Type of Frame.
            /// </summary>
            private byte media_type;
            /// <summary>
            /// ChannelID. If MediaType is Video, ChannelID is GOP Error Count. 
            /// </summary>
            private byte channel_id;

            /// <summary>
            /// CodecType of Frame.
            /// </summary>
            private byte codec_type;
            /// <summary>
            /// Video Type of Frame. I,P,B Frame.
            /// </summary>
            private byte vop;
            // Reserved property. Fixed : 0x00
            private byte reserved;

            /// <summary>
            /// TimeStamp. Positive byte => Minute | Negative byte => Timezone
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            private Byte[] btPts;

            /// <summary>
            /// TimeStamp of Decoding(PTS).
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            private Byte[] btDts;

            /// <summary>
            /// Real Recording Time.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            private Byte[] btRecTime;

            /// <summary>
            /// Real length of binary to be saved.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            private Byte[] btPesLength;

            /// <summary>
            /// Resolution of Width. If Audio Frame, it is nBits.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            private Byte[] btWidth;

            /// <summary>
            /// Resolution of Height. If Audio Frame, it is nSampling.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            private Byte[] btHeight;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            private Byte[] btMD5;

            /// <summary>
            /// Original length of binary.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            private Byte[] btOriginalLength;
            #endregion

            #region Public dependent properties
            /// <summary>
            /// 0xE0 is video, 0xC0 audio and every other byte metadata. GetNextFrame returns only
            /// video and audio frames, so metadata frames are read and passed over.
            /// </summary>
            public MEDIA_TYPE MediaType
            {
                get
                {
                    if (0xE0 == media_type)
                        return MEDIA_TYPE.VIDEO;
                    else if (0xC0 == media_type)
                        return MEDIA_TYPE.AUDIO;
                    else
                        return MEDIA_TYPE.METADATA;
                }
            }
            /// <summary>
            /// Any non-video media_type, metadata included, goes through the audio table.
            /// </summary>
            public CODEC_TYPE CodecType
            {
                get
                {
                    if (media_type == 0xE0)
                    {
                        switch (codec_type)
                        {
                            case 1: return CODEC_TYPE.JPEG;
                            case 2: return CODEC_TYPE.MJPEG;
                            case 3: return CODEC_TYPE.H264;
                            case 4: return CODEC_TYPE.MPEG;
                            case 7: return CODEC_TYPE.MPEG_SOLO;
                            case 8: return CODEC_TYPE.MPEG_ASP;
                            case 9: return CODEC_TYPE.MPEG_PENTA;
                            case 10: return CODEC_TYPE.H265;
                            case 11: return CODEC_TYPE.VP8;
                        }
                        return CODEC_TYPE.NONE;
                    }
                    else
                    {
                        switch (codec_type)
                        {
                            case 1: return CODEC_TYPE.G711_PENTA;
                            case 2: return CODEC_TYPE.G711_IPCAM;
                            case 3: return CODEC_TYPE.PCM;
                            case 4: return CODEC_TYPE.G726_504X;
                            case 5: return CODEC_TYPE.IMA_ADPCM;
                            case 6: return CODEC_TYPE.G723_SOLO;
                            case 7: return CODEC_TYPE.G723_SVR;
                            case 8: return CODEC_TYPE.PCM_WESP;
                            case 9: return CODEC_TYPE.DVI4_HISILICON;
                            case 10: return CODEC_TYPE.G711U_HISILICON;
                            case 11: return CODEC_TYPE.G726_VER;
                            case 12: return CODEC_TYPE.AAC;
                            default: return CODEC_TYPE.NONE;
                        }
                    }
                }
            }
            public Int32 Width
            {
                get
                {
                    Int32 nWidth = 0;
                    nWidth = btWidth[0] << 24;
                    nWidth += btWidth[1] << 16;
                    nWidth += btWidth[2] << 8;
                    nWidth += btWidth[3] & 0xff;
                    return nWidth;
                }
            }
            public Int32 Height
            {
                get
                {
                    Int32 nHeight = 0;
                    nHeight = btHeight[0] << 24;
                    nHeight += btHeight[1] << 16;
                    nHeight += btHeight[2] << 8;
                    nHeight += btHeight[3] & 0xff;
                    return nHeight;
                }
            }
            public FRAME_TYPE FrameType
            {
                get
                {
                    switch (vop)
                    {
                        case 0x01:
                            return FRAME_TYPE.I_FRAME;
                        case 0x02:
                            return FRAME_TYPE.P_FRAME;
                        case 0x03:
                            return FRAME_TYPE.B_FRAME;
                    }
                    return FRAME_TYPE.NONE;
                }
            }
            /// <summary>
            /// Decoded like SEC_HEADER2.FrameLength; it includes the 53-byte header.
            /// </summary>
            public Int64 FrameLength
            {
                get
                {
                    Int32 nLength = 0;
                    nLength = btPesLength[0] << 24;
                    nLength += btPesLength[1] << 16;
                    nLength += btPesLength[2] << 8;
                    nLength += btPesLength[3] & 0xff;
                    return nLength;
                }
            }
            /// <summary>
            /// Same 5-byte packing as SEC_HEADER.RecTime.
            /// </summary>
            public SYSTEM_TIME RecTime
            {
                get
                {
                    return CommUtil.ConvertLocalTimeTToSystemTime((((uint)btPts[0] & 0x7f) << 25) | ((uint)btPts[1] << 17)
                                                                | (((uint)btPts[2] & 0x7f) << 10) | ((uint)btPts[3] << 2)
                                                                | (((uint)btPts[4] & 0x60) >> 5));
                }
            }

            public Int64 TimeStamp
            {
                get
                {
                    return (btDts[0] & 0x7f) << 25 | (btDts[1]) << 17 | (btDts[2] & 0x7f) << 10 | (btDts[3]) << 2 | (btDts[4] & 0x60) >> 5;
                }
            }
            /// <summary>
            /// Decoded big-endian like FrameLength.
            /// </summary>
            public Int32 OriginalLength
            {
                get
                {
                    Int32 nLength = 0;
                    nLength = btOriginalLength[0] << 24;
                    nLength += btOriginalLength[1] << 16;
                    nLength += btOriginalLength[2] << 8;
                    nLength += btOriginalLength[3] & 0xff;
                    return nLength;
                }
            }
            #endregion
        }

        /// <summary>
        /// One 17-byte privacy-mask record: a flag byte, 4-byte start and end times and four 2-byte
        /// coordinates, all big-endian. ReadPrivacyMaskIndex reads a counted run of these records
        /// and GetPrivacyMaskList exposes them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SEC_PRIVACY_MASK
        {
            public byte bAllTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] start_time;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] end_time;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] x1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] y1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] x2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] y2;

            /// <summary>
            /// Big-endian 4-byte number: bytes 00 00 01 2C give 300. Unlike the 5-byte time fields
            /// it is returned as a plain Int32, with no time conversion.
            /// </summary>
            public Int32 StartTime
            {
                get
                {
                    Int32 nTime = 0;
                    nTime = (Int32)start_time[0] << 24;
                    nTime += start_time[1] << 16;
                    nTime += start_time[2] << 8;
                    nTime += start_time[3] & 0xff;
                    return nTime;
                }
            }
            /// <summary>
            /// Decoded the same way as StartTime.
            /// </summary>
            public Int32 EndTime
            {
                get
                {
                    Int32 nTime = 0;
                    nTime = (Int32)end_time[0] << 24;
                    nTime += end_time[1] << 16;
                    nTime += end_time[2] << 8;
                    nTime += end_time[3] & 0xff;
                    return nTime;
                }
            }
            /// <summary>
            /// Two bytes big-endian, narrowed to Int16: 01 F4 gives 500, while a first byte of 0x80
            /// or more wraps to a negative value, so FF FF gives -1.
            /// </summary>
            public Int16 X1
            {
                get
                {
                    Int32 nX1 = 0;
                    nX1 += (Int32)x1[0] << 8;
                    nX1 += x1[1] & 0xff;
                    return (Int16)nX1;
                }
            }
            /// <summary>
            /// Same decoding as X1.
            /// </summary>
            public Int16 Y1
            {
                get
                {
                    Int32 nY1 = 0;
                    nY1 += (Int32)y1[0] << 8;
                    nY1 += y1[1] & 0xff;
                    return (Int16)nY1;
                }
            }
            /// <summary>
            /// Same decoding as X1.
            /// </summary>
            public Int16 X2
            {
                get
                {
                    Int32 nX2 = 0;
                    nX2 += (Int32)x2[0] << 8;
                    nX2 += x2[1] & 0xff;
                    return (Int16)nX2;
                }
            }
            /// <summary>
            /// Same decoding as X1.
            /// </summary>
            public Int16 Y2
            {
                get
                {
                    Int32 nY2 = 0;
                    nY2 += (Int32)y2[0] << 8;
                    nY2 += y2[1] & 0xff;
                    return (Int16)nY2;
                }
            }
        }

        /// <summary>
        /// Two-byte big-endian count that comes before the privacy-mask records; 00 03 means three
        /// 17-byte records follow.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NUMBER_SEC_PRIVACY_MASK
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] npm;

            /// <summary>
            /// The result is narrowed to Int16, so a count with the high bit set becomes negative
            /// and the read loop in ReadPrivacyMaskIndex runs zero times.
            /// </summary>
            public Int16 Num_SEC_PRIVACY_MASK
            {
                get
                {
                    Int32 nSize = 0;
                    nSize += (Int32)npm[0] << 8;
                    nSize += npm[1] & 0xff;
                    return (Int16)nSize;
                }
            }
        }
        /// <summary>
        /// One 11-byte I-frame index record: a channel byte, a 5-byte file offset and a 5-byte PTS.
        /// ReadIFrameIndex keeps only the video records, in file order. The seek methods search
        /// this order by position and by time.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SEC_IFRAME_INDEX
        {
            private byte channel_id;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            private Byte[] btPos;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            private Byte[] btPts;
            /// <summary>
            /// A channel_id below 70 counts as video; 70 and above counts as audio.
            /// </summary>
            public MEDIA_TYPE MediaType
            {
                get
                {
                    if (channel_id < 70)
                        return MEDIA_TYPE.VIDEO;
                    else
                        return MEDIA_TYPE.AUDIO;
                }
            }
            /// <summary>
            /// Packs 32 bits differently from the time fields: bits 5-6 of byte 0 go to bits 30-31,
            /// 7 bits of byte 1 to bits 23-29, byte 2 to bits 15-22, 7 bits of byte 3 to bits 8-14
            /// and byte 4 to bits 0-7. Bytes 00 00 01 00 10 give 32,768 + 16 = 32,784, the offset
            /// GetVideoIFrame assigns to m_nCurPosition.
            /// </summary>
            public Int64 Position
            {
                get
                {
                    return (btPos[0] & 0x60) << 25
                         | (btPos[1] & 0x7f) << 23
                         | (btPos[2] & 0xff) << 15
                         | (btPos[3] & 0x7f) << 8
                         | (btPos[4] & 0xff);
                }
            }

            /// <summary>
            /// Same packing as SEC_HEADER.RecTime. FindNextIFrameIndex and
            /// GetVideoIFrame(SYSTEM_TIME) compare these times through Ticks.
            /// </summary>
            public SYSTEM_TIME RecTime
            {
                get
                {
                    return CommUtil.ConvertLocalTimeTToSystemTime((((uint)btPts[0] & 0x7f) << 25) | ((uint)btPts[1] << 17)
                                                          | (((uint)btPts[2] & 0x7f) << 10) | ((uint)btPts[3] << 2)
                                                          | (((uint)btPts[4] & 0x60) >> 5));
                }
            }
        }

        /// <summary>
        /// One 11-byte time-index record: a period byte and 5-byte start and end times.
        /// ReadTimeIndex loads these records in file order, and GetTimeIndexInfo turns each one
        /// into a search record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SEC_TIME_INDEX
        {
            private byte period_id;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            private Byte[] btStart;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            private Byte[] btEnd;
            public byte PeriodID { get { return period_id; } }
            /// <summary>
            /// Same 5-byte packing as SEC_HEADER.RecTime, converted through
            /// CommUtil.ConvertLocalTimeTToSystemTime.
            /// </summary>
            public SYSTEM_TIME StartTime
            {
                get
                {
                    return CommUtil.ConvertLocalTimeTToSystemTime((((uint)btStart[0] & 0x7f) << 25) | ((uint)btStart[1] << 17)
                                                                | (((uint)btStart[2] & 0x7f) << 10) | ((uint)btStart[3] << 2)
                                                                | (((uint)btStart[4] & 0x60) >> 5));
                }
            }
            /// <summary>
            /// Decoded like StartTime from the btEnd bytes.
            /// </summary>
            public SYSTEM_TIME EndTime
            {
                get
                {
                    return CommUtil.ConvertLocalTimeTToSystemTime((((uint)btEnd[0] & 0x7f) << 25) | ((uint)btEnd[1] << 17)
                                                                | (((uint)btEnd[2] & 0x7f) << 10) | ((uint)btEnd[3] << 2)
                                                                | (((uint)btEnd[4] & 0x60) >> 5));
                }
            }
        }
        #endregion

        #region Member
        /// <summary>
        /// ReadTimeIndex sets this from the flag byte after the fixed trailer blocks, for version-2
        /// and version-3 files only; version-1 files leave it false. When it is true, GetNextFrame
        /// decrypts each payload before handing it out.
        /// </summary>
        private bool m_bEncrypt = false;

		/// <summary>
		/// Recording periods from the time index. Each ReadTimeIndex call that finds a valid index
		/// refills it, and GetTimeIndexInfo reads it.
		/// </summary>
		private List<SEC_TIME_INDEX> m_lstTimeIndex = new List<SEC_TIME_INDEX>();
		
        /// <summary>
        /// Video I-frame entries in file order. Every I-frame seek method indexes into this list,
        /// and m_nCurIFrameIndex is a position in it.
        /// </summary>
        private List<SEC_IFRAME_INDEX> m_lstIFrameIndex = new List<SEC_IFRAME_INDEX>();

        /// <summary>
        /// Filled only for version-3 files, by ReadPrivacyMaskIndex. GetPrivacyMaskList returns
        /// this same instance, so callers see a later reload.
        /// </summary>
        private List<SEC_PRIVACY_MASK> m_lstPrivacyMask = new List<SEC_PRIVACY_MASK>();

        /// <summary>
        /// Header version 0x01, 0x02 or 0x03, chosen by ReadTimeIndex. ReadFileInfo and
        /// GetNextFrame branch on it, and any other value makes GetNextFrame return null.
        /// </summary>
        private int m_SecVer = 0x01;


		/// <summary>
		/// The last non-empty password passed to SetPassword.
		/// </summary>
		private string m_strPassword = "";
		/// <summary>
		/// UTF-8 bytes of the password, set by SetPassword only for encrypted files and passed to
		/// OpenSSLDecrypt for each frame.
		/// </summary>
		private byte[] m_btPassword;

        /// <summary>
        /// Starts true and becomes false only when SetPassword decrypts the check block to the
        /// expected text. While it is true, GetNextFrame returns null for encrypted files instead
        /// of handing out raw ciphertext.
        /// </summary>
        private bool m_bWrongPWD = true;
        #endregion

        /// <summary>
        /// Opens no file; the index lists still start empty, so the lookup methods see zero
        /// entries.
        /// </summary>
        public SecReader()
        { 
        
        }

        /// <summary>
        /// Hands the file name to Init from the base class.
        /// </summary>
        public SecReader(string strFileName)
        {
            Init(strFileName);
        }

        /// <summary>
        /// Finalizer that empties the I-frame and time-index lists before calling Close.
        /// </summary>
        ~SecReader()
        {
            m_lstIFrameIndex.Clear();
            m_lstTimeIndex.Clear();

            Close();
        }


        #region PrivacyMask Index
        /// <summary>
        /// Reads the privacy-mask table of a version-3 file; curPosition must point at the
        /// encryption flag byte that follows the fixed trailer blocks. Both branches skip
        /// fixed-size blocks to reach the 2-byte mask count. That count lies 464 bytes past
        /// curPosition in plain files, and 464 bytes plus the check-block length in encrypted ones
        /// (1 + 4 + length + 8 + 4 + 180 + 261 + 6). The mask list is then cleared and refilled
        /// with that many 17-byte records.
        /// </summary>
        protected void ReadPrivacyMaskIndex(long curPosition)
        {
            // A file too short for the 10 trailer-pointer bytes gets no masks, and the list keeps
            // whatever it held before.
            if (m_fsReader.Length < 10)
            {
                return;
            }
            m_fsReader.Seek(-50, SeekOrigin.End);
            byte[] Buf = new byte[Marshal.SizeOf(typeof(SEC_PRIVACY_MASK))];
            m_fsReader.Read(Buf, 0, Buf.Length);
            GCHandle handle = GCHandle.Alloc(Buf, GCHandleType.Pinned);
            SEC_PRIVACY_MASK iPrivacyMask = (SEC_PRIVACY_MASK)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(SEC_PRIVACY_MASK));
            handle.Free();


            // Rewinds to the encryption flag; in the plain branch the flag byte is part of the
            // first 8-byte skip.
            m_fsReader.Seek(curPosition, SeekOrigin.Begin);

            byte[] tmpBuf = new byte[500];
            // Plain files: 8 + 4 + 180 + 261 + 11 = 464 bytes lie between the flag byte and the
            // mask count.
            if (!this.bEncrypt)
            {
                m_fsReader.Read(tmpBuf, 0, 8);
                m_fsReader.Read(tmpBuf, 0, 4);
                m_fsReader.Read(tmpBuf, 0, 180);
                m_fsReader.Read(tmpBuf, 0, 261);
                m_fsReader.Read(tmpBuf, 0, 11);
            }
            else
            {
                // Encrypted files carry a variable-length check block after the flag, so its
                // 4-byte big-endian length is read first; bytes 00 00 00 20 mean a 32-byte block.
                byte[] buf = new byte[100];
                m_fsReader.Seek(curPosition + 1, SeekOrigin.Begin);
                m_fsReader.Read(buf, 0, 4);
                Int64 nSecHeaderLen = 0;
                // Each byte is masked into its own slot. Because the mask constant widens the
                // expression to 64 bits, a first byte of 0x80 or more still gives a positive
                // length.
                nSecHeaderLen = (buf[0] << 24) & 0xff000000;
                nSecHeaderLen += (buf[1] << 16) & 0x00ff0000;
                nSecHeaderLen += (buf[2] << 8) & 0x0000ff00;
                nSecHeaderLen += (buf[3]) & 0xff & 0x000000ff;

                // A length beyond the bytes left in the file ends the read and leaves the mask
                // list unchanged.
                if (nSecHeaderLen > m_fsReader.Length - m_fsReader.Position)
                {
                    return;
                }

                byte[] btSecHeader = new byte[nSecHeaderLen];
                m_fsReader.Read(btSecHeader, 0, btSecHeader.Length);


                // Skips the same fixed blocks as the plain branch. The last skip is 6 bytes
                // instead of 11 because the flag and length bytes were already consumed.
                m_fsReader.Read(tmpBuf, 0, 8);
                m_fsReader.Read(tmpBuf, 0, 4);
                GCHandle handle1 = GCHandle.Alloc(tmpBuf, GCHandleType.Pinned);
                Int32 n = (Int32)Marshal.PtrToStructure(handle1.AddrOfPinnedObject(), typeof(Int32));
                handle1.Free();
                m_fsReader.Read(tmpBuf, 0, 180);

                m_fsReader.Read(tmpBuf, 0, 261);

                m_fsReader.Read(tmpBuf, 0, 6);
            }

            // Reads the big-endian mask count. The struct is marshalled from the start of tmpBuf,
            // where these two bytes were just placed.
            m_fsReader.Read(tmpBuf, 0, 2);
            GCHandle handle2 = GCHandle.Alloc(tmpBuf, GCHandleType.Pinned);
            NUMBER_SEC_PRIVACY_MASK Num_iPrivacyMask = (NUMBER_SEC_PRIVACY_MASK)Marshal.PtrToStructure(handle2.AddrOfPinnedObject(), typeof(NUMBER_SEC_PRIVACY_MASK));
            handle2.Free();
            m_lstPrivacyMask.Clear();
            // Each record is read at the running stream position, so the count must match the
            // records stored; a count of zero leaves the list empty.
            for (int i = 0; i < Num_iPrivacyMask.Num_SEC_PRIVACY_MASK; i++ )
            {
                byte[] pBuf = new byte[Marshal.SizeOf(typeof(SEC_PRIVACY_MASK))];
                m_fsReader.Read(pBuf, 0, pBuf.Length);
                GCHandle ph = GCHandle.Alloc(pBuf, GCHandleType.Pinned);
                SEC_PRIVACY_MASK stPrivacyMask = (SEC_PRIVACY_MASK)Marshal.PtrToStructure(ph.AddrOfPinnedObject(), typeof(SEC_PRIVACY_MASK));
                ph.Free();
                m_lstPrivacyMask.Add(stPrivacyMask);
            }
        }
        /// <summary>
        /// Returns the live list, which is empty unless ReadPrivacyMaskIndex has run on a version-3
        /// file.
        /// </summary>
        public override List<SEC_PRIVACY_MASK> GetPrivacyMaskList()
        {
            return m_lstPrivacyMask;
        }
        #endregion

        /// <summary>
        /// Fills the base reader's codec and resolution fields from the first video frame and the
        /// first audio frame of the file. It reads the header at offset 0, rewinds, and pulls
        /// frames of any type until both kinds are found or GetNextFrame returns null. A file
        /// without audio is therefore scanned to the end of its frame area. m_nCurPosition is saved
        /// first and restored last, so the playback position is kept.
        /// </summary>
        protected override void ReadFileInfo()
        {
			Int64 nSavePosition = m_nCurPosition;
            bool bVideo = false;
            bool bAudio = false;
            BaseFrame iFrame = null;

            m_fsReader.Seek(0, SeekOrigin.Begin);
            // The three branches differ only in which header reader runs before the rewind; the
            // scan itself goes through GetNextFrame, which branches on m_SecVer again.
            if (m_SecVer == 0x01)
            {
                ReadSecHeader();
                m_fsReader.Seek(0, SeekOrigin.Begin);
                m_nCurPosition = 0;
                // The loop ends once both kinds are seen or at the first null frame. That covers
                // the end of the frame area, a bad header length and encrypted data read without a
                // verified password.
                while (!bVideo || !bAudio)
                {
                    iFrame = GetNextFrame(MEDIA_TYPE.NONE);
                    if (null == iFrame)
                        break;
                    if (iFrame.GetType() == typeof(VideoFrame))
                    {
                        if (!bVideo)
                        {
                            bVideo = true;
                            // Only the first video frame sets the codec and size; later frames
                            // with other values do not change them.
                            m_nVideoCodec = ((VideoFrame)iFrame).m_nCodecType;
                            m_nWidth = ((VideoFrame)iFrame).m_nWidth;
                            m_nHeight = ((VideoFrame)iFrame).m_nHeight;
                        }
                    }
                    else if (iFrame.GetType() == typeof(AudioFrame))
                    {
                        if (!bAudio)
                        {
                            bAudio = true;
                            // Only the first audio frame sets the audio codec.
                            m_nAudioCodec = ((AudioFrame)iFrame).m_nCodecType;
                        }
                    }
                }
            }
            else if (m_SecVer == 0x02)
            {
                ReadSecHeader2();
                m_fsReader.Seek(0, SeekOrigin.Begin);
                m_nCurPosition = 0;
                while (!bVideo || !bAudio)
                {
                    iFrame = GetNextFrame(MEDIA_TYPE.NONE);
                    if (null == iFrame)
                        break;
                    if (iFrame.GetType() == typeof(VideoFrame))
                    {
                        if (!bVideo)
                        {
                            bVideo = true;
                            m_nVideoCodec = ((VideoFrame)iFrame).m_nCodecType;
                            m_nWidth = ((VideoFrame)iFrame).m_nWidth;
                            m_nHeight = ((VideoFrame)iFrame).m_nHeight;
                        }
                    }
                    else if (iFrame.GetType() == typeof(AudioFrame))
                    {
                        if (!bAudio)
                        {
                            bAudio = true;
                            m_nAudioCodec = ((AudioFrame)iFrame).m_nCodecType;
                        }
                    }
                }
            }
            else if (m_SecVer == 0x03)
            {
                ReadSecHeader3();
                m_fsReader.Seek(0, SeekOrigin.Begin);
                m_nCurPosition = 0;
                while (!bVideo || !bAudio)
                {
                    iFrame = GetNextFrame(MEDIA_TYPE.NONE);
                    if (null == iFrame)
                        break;
                    if (iFrame.GetType() == typeof(VideoFrame))
                    {
                        if (!bVideo)
                        {
                            bVideo = true;
                            m_nVideoCodec = ((VideoFrame)iFrame).m_nCodecType;
                            m_nWidth = ((VideoFrame)iFrame).m_nWidth;
                            m_nHeight = ((VideoFrame)iFrame).m_nHeight;
                        }
                    }
                    else if (iFrame.GetType() == typeof(AudioFrame))
                    {
                        if (!bAudio)
                        {
                            bAudio = true;
                            m_nAudioCodec = ((AudioFrame)iFrame).m_nCodecType;
                        }
                    }
                }
            }
            // Puts the cursor back where it was before the scan.
            m_nCurPosition = nSavePosition;
        }

        /// <summary>
        /// Loads the time index and inspects the trailer to decide the header version and
        /// encryption. The file ends with two 5-byte pointers; the one 10 bytes before the end
        /// gives the time index start. There a 5-byte length is followed by 11-byte SEC_TIME_INDEX
        /// records. After the records come fixed blocks of 256, 256, 20 and 20 bytes, then either
        /// only the 10 pointer bytes or an encryption flag byte and more data.
        /// </summary>
        protected override void ReadTimeIndex()
        {
            //TimeIndex가 파일 끝에서 순차적으로 2이상의 값을 가지면 TimeIndex로 인식한다.
            byte[] buf = new byte[5];

            Int64 nIndexStartPos = 0;
            Int64 nIndexLength = 0;

            // Files shorter than the two 5-byte pointers keep the default version and an untouched
            // time-index list.
            if (m_fsReader.Length < 10)
            {
                return;
            }

            m_fsReader.Seek(-(10), SeekOrigin.End);
            m_fsReader.Read(buf, 0, buf.Length);

            //200과 220이 등장하지 않아야 한다.
            //index 시작 위치
            nIndexStartPos = ((buf[0] & 0x7f) << 25)
                                | (buf[1] << 17)
                                | ((buf[2] & 0x7f) << 10)
                                | (buf[3] << 2)
                                | ((buf[4] & 0x60) >> 5);

            // The pointer must lie strictly inside the file. A zero or out-of-range value means
            // there is no index, and the method returns before the version is decided. Example:
            // bytes 00 00 00 40 00 decode to 0x40 << 2 = 256.
            if (nIndexStartPos <= 0 || nIndexStartPos >= m_fsReader.Length)
            {//Index성 정보를 판단하지 못했다.
                return;
            }
            //index 길이
            m_fsReader.Seek(nIndexStartPos, SeekOrigin.Begin);
            m_fsReader.Read(buf, 0, buf.Length);
            // The length counts from the index start, including these 5 bytes, because the loop
            // compares the stream position with nIndexStartPos + nIndexLength. With start 1000 and
            // length 27, two 11-byte records are read, covering 1005 to 1027.
            nIndexLength = ((buf[0] & 0x7f) << 25)
                            | (buf[1] << 17)
                            | ((buf[2] & 0x7f) << 10)
                            | (buf[3] << 2)
                            | ((buf[4] & 0x60) >> 5);


            // The list is cleared only after the pointer checks pass, so a file without a valid
            // index keeps any earlier entries.
            m_lstTimeIndex.Clear();

            // Whole 11-byte records are read until the position reaches or passes the end, so the
            // records must fill the length exactly for the offsets that follow to line up.
            while (m_fsReader.Position < (nIndexStartPos + nIndexLength))
            {
                byte[] btIndex = new byte[Marshal.SizeOf(typeof(SEC_TIME_INDEX))];
                m_fsReader.Read(btIndex, 0, btIndex.Length);
                GCHandle handle = GCHandle.Alloc(btIndex, GCHandleType.Pinned);
                SEC_TIME_INDEX iIndex = (SEC_TIME_INDEX)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(SEC_TIME_INDEX));
                handle.Free();

                m_lstTimeIndex.Add(iIndex);
            }

            // Skips four fixed blocks totalling 552 bytes; SetPassword skips the same 552 bytes
            // with Seek, so both land at the same offset.
            byte[] tmpBuf = new byte[256];
            m_fsReader.Read(tmpBuf, 0, tmpBuf.Length);
            m_fsReader.Read(tmpBuf, 0, tmpBuf.Length);
            m_fsReader.Read(tmpBuf, 0, 20);
            m_fsReader.Read(tmpBuf, 0, 20);

            Int64 curPosition = m_fsReader.Position;

            // The major and minor version bytes sit just before the two 5-byte trailer pointers,
            // 12 and 11 bytes from the end.
            m_fsReader.Seek(-12L, SeekOrigin.End);
            int nMajorVer = m_fsReader.ReadByte();
            m_fsReader.Seek(-11L, SeekOrigin.End);
            int nMinorVer = m_fsReader.ReadByte();


            // A major version above 1, or a minor version of 7 or more, selects version 3: 1.7 and
            // 2.0 choose SEC_HEADER3, while 1.6 does not.
            if ((nMajorVer > 1) || (nMinorVer >= 7))
            {
                m_SecVer = 0x03;

                // Version-3 files are read as always having the encryption flag byte right after
                // the fixed blocks.
                m_fsReader.Position = curPosition;
                m_fsReader.Read(buf, 0, 1);

                byte bEncrypt = buf[0];
                m_bEncrypt = (bEncrypt != 0);

				// The privacy masks are read starting from the same flag offset, and the stream is
				// left wherever that read ends.
				ReadPrivacyMaskIndex(curPosition);
            }
            else
            {
                m_fsReader.Seek(curPosition, SeekOrigin.Begin);
                // For older files the version comes from what follows the fixed blocks. Exactly
                // the 10 pointer bytes means version 1; anything more means version 2, with a
                // leading encryption flag byte.
                if ((m_fsReader.Length - m_fsReader.Position) == 10)
                {
                    m_SecVer = 0x01;
                }
                else
                {
                    m_SecVer = 0x02;

                    m_fsReader.Read(buf, 0, 1);

                    byte bEncrypt = buf[0];
                    m_bEncrypt = (bEncrypt != 0);
                }
            }
        }

        /// <summary>
        /// Loads video I-frame entries. The last 5 bytes of the file point to the index start and
        /// are decoded like the time-index pointer. The index opens with a 5-byte length counted
        /// from its start, followed by 11-byte SEC_IFRAME_INDEX records. It also sets
        /// m_nEndFramePosition to the byte before the index, which GetNextFrame checks on entry.
        /// </summary>
        protected override void ReadIFrameIndex()
        {   //IFrameIndex가 파일 끝에서 순차적으로 2이상의 값을 가지면 IFrameIndex로 인식한다.
            //인덱스 파일 끝에서 5번째 바이트
            byte[] buf = new byte[5];            
            Int32 nRead = 0;

            Int64 nIndexStartPos = 0;
            Int64 nIndexLength = 0;

            // Reads the second trailer pointer, the last 5 bytes of the file.
            m_fsReader.Seek(-(5), SeekOrigin.End);
            nRead = m_fsReader.Read(buf, 0, buf.Length);

            nIndexStartPos = ((buf[0] & 0x7f) << 25)
                                    | (buf[1] << 17)
                                    | ((buf[2] & 0x7f) << 10)
                                    | (buf[3] << 2)
                                    | ((buf[4] & 0x60) >> 5);

            // An invalid pointer leaves both the list and m_nEndFramePosition as they were.
            if (nIndexStartPos <= 0 || nIndexStartPos >= m_fsReader.Length)
            {
                return;
            }
            //Index 시작 위치
            m_fsReader.Seek(nIndexStartPos, SeekOrigin.Begin);
            nRead = m_fsReader.Read(buf, 0, buf.Length);
            nIndexLength = ((buf[0] & 0x7f) << 25)
                                    | (buf[1] << 17)
                                    | ((buf[2] & 0x7f) << 10)
                                    | (buf[3] << 2)
                                    | ((buf[4] & 0x60) >> 5);

            m_lstIFrameIndex.Clear();
            // Same stopping rule as the time-index loop. Read returns 0 at the end of the file and
            // the position then stops growing, so the zero-read break keeps an index length that
            // runs past the file end from looping forever.
            while (m_fsReader.Position < (nIndexStartPos + nIndexLength))
            {
                byte[] btIndex = new byte[Marshal.SizeOf(typeof(SEC_IFRAME_INDEX))];
                nRead = m_fsReader.Read(btIndex, 0, btIndex.Length);
                if(nRead == 0)
                {
                    // remote test 중 crash, index 파일에 이상이 있음.
                    // 이런 경우 loop를 빠져나감.
                    break;
                }
                GCHandle handle = GCHandle.Alloc(btIndex, GCHandleType.Pinned);
                SEC_IFRAME_INDEX iIndex = (SEC_IFRAME_INDEX)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(SEC_IFRAME_INDEX));
                handle.Free();

                // Audio entries are dropped, so list positions count video I-frames only.
                if (iIndex.MediaType == MEDIA_TYPE.VIDEO)
                    m_lstIFrameIndex.Add(iIndex);
            }
			// Frames occupy the bytes before the index: with the index at offset 50,000,
			// GetNextFrame returns null once m_nCurPosition reaches 49,999.
			m_nEndFramePosition = nIndexStartPos - 1;
        }
        /// <summary>
        /// Returns the next frame from m_nCurPosition onward whose media type matches nMediaType,
        /// or a frame of either kind when it is MEDIA_TYPE.NONE. Each pass reads a header for the
        /// current m_SecVer and then a payload of the header's length minus the header size. The
        /// pass advances m_nCurPosition past the frame even when the frame is skipped. Null comes
        /// back on a header read exception, a negative or oversized length, a short read, and for
        /// encrypted files until SetPassword succeeds.
        /// </summary>
        public override BaseFrame GetNextFrame(MEDIA_TYPE nMediaType)
        {
			// Checked once on entry: with m_nEndFramePosition at 49,999, a cursor at 49,999 or
			// beyond gives null.
			if (m_nCurPosition >= m_nEndFramePosition)
				return null;

            BaseFrame iFrame = null;
            // The stream is repositioned on each call, so other methods may move m_fsReader freely
            // as long as m_nCurPosition is right.
            m_fsReader.Seek(m_nCurPosition, SeekOrigin.Begin);

            Int64 nLength = 0;
            if (m_SecVer == 0x01)
            {
                SEC_HEADER m_header;
                while (true)
                {
                    try
                    {
                        // Exceptions do not propagate; any failure while reading or marshalling
                        // the header ends the search with null.
                        m_header = ReadSecHeader();
                    }
                    catch
					{
                        return null;
                    }
                    // The header here is 48 bytes, so a FrameLength of 1072 gives 1024 payload
                    // bytes, and a FrameLength below 48 gives a negative size and null.
                    nLength = m_header.FrameLength - Marshal.SizeOf(typeof(SEC_HEADER));
                    if (nLength < 0 || nLength > m_fsReader.Length - m_fsReader.Position)
                    {
                        return null;
                    }

                    byte[] buf = new byte[nLength];
                    if (m_fsReader.Read(buf, 0, buf.Length) != buf.Length)
                    {
                        return null;
                    }
                    // The cursor moves past the frame before the type test, so a frame of the
                    // unwanted type is consumed and the loop goes on to the next one.
                    m_nCurPosition = m_fsReader.Position;
					// In version-1 files any frame that is not video is treated as audio.
					if (m_header.MediaType == MEDIA_TYPE.VIDEO)
					{
						if (nMediaType == MEDIA_TYPE.VIDEO || nMediaType == MEDIA_TYPE.NONE)
						{
							// Width and Height are narrowed to UInt16, keeping only their low 16
							// bits.
							iFrame = new VideoFrame();
							iFrame.m_nCodecType = m_header.CodecType;
							iFrame.m_tRecTime = m_header.RecTime;
							// The packed DTS value is stored as an unsigned 32-bit timestamp.
							iFrame.m_nTimeStamp = (UInt32)m_header.TimeStamp;
							iFrame.m_btFrame = buf;
							((VideoFrame)iFrame).m_nFrameType = m_header.FrameType;
							((VideoFrame)iFrame).m_nWidth = (UInt16)(m_header.Width);
							((VideoFrame)iFrame).m_nHeight = (UInt16)(m_header.Height);
							break;
						}
					}
					else
					{
						if (nMediaType == MEDIA_TYPE.AUDIO || nMediaType == MEDIA_TYPE.NONE)
						{
							// Audio frames get no record time; only G726_VER and AAC carry extra
							// format fields.
							iFrame = new AudioFrame();
							iFrame.m_nCodecType = m_header.CodecType;
							iFrame.m_nTimeStamp = (UInt32)m_header.TimeStamp;
							iFrame.m_btFrame = buf;
							// G726_VER reuses Width as bits per sample and Height as sampling
							// rate, with a fixed single channel; AAC takes only the sampling rate
							// from Height.
							if (CODEC_TYPE.G726_VER == m_header.CodecType)
							{
								((AudioFrame)iFrame).m_nChannel = 1;
								((AudioFrame)iFrame).m_nBits = ((UInt16)(m_header.Width));
								((AudioFrame)iFrame).m_nSampling = ((UInt16)(m_header.Height));
							}
							else if (CODEC_TYPE.AAC == m_header.CodecType)
							{
								((AudioFrame)iFrame).m_nSampling = ((UInt16)(m_header.Height));
							}
							break;
						}
					}
                }
            }
            else if (m_SecVer == 0x02)
            {
                SEC_HEADER2 m_header;
                while (true)
                {
                    try
                    {
                        m_header = ReadSecHeader2();
                    }
                    catch
					{
                        return null;
                    }
                    // Version-2 and version-3 headers are 53 bytes, so a FrameLength of 1077
                    // leaves 1024 payload bytes.
                    nLength = m_header.FrameLength - Marshal.SizeOf(typeof(SEC_HEADER2));

                    if (nLength < 0 || nLength > m_fsReader.Length - m_fsReader.Position)
                    {
                        return null;
                    }

                    byte[] buf = new byte[nLength];
                    if (m_fsReader.Read(buf, 0, buf.Length) != buf.Length)
                    {
                        return null;
                    }
                    m_nCurPosition = m_fsReader.Position;
                    // The payload is decrypted before the type test, so frames that end up skipped
                    // are decrypted too; the decrypted buffer, not the raw one, becomes m_btFrame.
                    if (m_bEncrypt == true)
                    {
                        // Without a verified password the method returns null at the first
                        // encrypted frame, and m_nCurPosition has already moved past that frame.
                        if (m_bWrongPWD == false)
                        {
                            // A new decryptor is created for each frame and given the password
                            // bytes set by SetPassword.
                            OpenSSLDecryptor openssldecryptor = new OpenSSLDecryptor();
                            byte[] btDecrypted = openssldecryptor.OpenSSLDecrypt(buf, m_btPassword);

                            if (m_header.MediaType == MEDIA_TYPE.VIDEO)
                            {
                                if (nMediaType == MEDIA_TYPE.VIDEO || nMediaType == MEDIA_TYPE.NONE)
                                {
                                    iFrame = new VideoFrame();
                                    iFrame.m_nCodecType = m_header.CodecType;
                                    iFrame.m_tRecTime = m_header.RecTime;
                                    iFrame.m_nTimeStamp = (UInt32)m_header.TimeStamp;
                                    iFrame.m_btFrame = btDecrypted;
                                    ((VideoFrame)iFrame).m_nFrameType = m_header.FrameType;
                                    ((VideoFrame)iFrame).m_nWidth = (UInt16)(m_header.Width);
                                    ((VideoFrame)iFrame).m_nHeight = (UInt16)(m_header.Height);
                                    break;
                                }
                            }
                            else if (m_header.MediaType == MEDIA_TYPE.AUDIO)
                            {
                                if (nMediaType == MEDIA_TYPE.AUDIO || nMediaType == MEDIA_TYPE.NONE)
                                {
                                    iFrame = new AudioFrame();
                                    iFrame.m_nCodecType = m_header.CodecType;
                                    iFrame.m_nTimeStamp = (UInt32)m_header.TimeStamp;
                                    iFrame.m_btFrame = btDecrypted;
                                    if (CODEC_TYPE.G726_VER == m_header.CodecType)
                                    {
                                        ((AudioFrame)iFrame).m_nChannel = 1;
                                        ((AudioFrame)iFrame).m_nBits = ((UInt16)(m_header.Width));
                                        ((AudioFrame)iFrame).m_nSampling = ((UInt16)(m_header.Height));
                                    }
                                    else if (CODEC_TYPE.AAC == m_header.CodecType)
                                    {
                                        ((AudioFrame)iFrame).m_nSampling = ((UInt16)(m_header.Height));
                                    }
                                    break;
                                }
                            }
                        }
                        else
                            return null;
                    }
                    else
                    {
                        // Unencrypted payloads are returned exactly as read.
                        if (m_header.MediaType == MEDIA_TYPE.VIDEO)
                        {
                            if (nMediaType == MEDIA_TYPE.VIDEO || nMediaType == MEDIA_TYPE.NONE)
                            {
                                iFrame = new VideoFrame();
                                iFrame.m_nCodecType = m_header.CodecType;
                                iFrame.m_tRecTime = m_header.RecTime;
                                iFrame.m_nTimeStamp = (UInt32)m_header.TimeStamp;
                                iFrame.m_btFrame = buf;
                                ((VideoFrame)iFrame).m_nFrameType = m_header.FrameType;
                                ((VideoFrame)iFrame).m_nWidth = (UInt16)(m_header.Width);
                                ((VideoFrame)iFrame).m_nHeight = (UInt16)(m_header.Height);
                                break;
                            }
                        }
                        else if (m_header.MediaType == MEDIA_TYPE.AUDIO)
                        {
                            if (nMediaType == MEDIA_TYPE.AUDIO || nMediaType == MEDIA_TYPE.NONE)
                            {
                                iFrame = new AudioFrame();
                                iFrame.m_nCodecType = m_header.CodecType;
                                iFrame.m_nTimeStamp = (UInt32)m_header.TimeStamp;
                                iFrame.m_btFrame = buf;
                                if (CODEC_TYPE.G726_VER == m_header.CodecType)
                                {
                                    ((AudioFrame)iFrame).m_nChannel = 1;
                                    ((AudioFrame)iFrame).m_nBits = ((UInt16)(m_header.Width));
                                    ((AudioFrame)iFrame).m_nSampling = ((UInt16)(m_header.Height));
                                }
                                else if (CODEC_TYPE.AAC == m_header.CodecType)
                                {
                                    ((AudioFrame)iFrame).m_nSampling = ((UInt16)(m_header.Height));
                                }
                                break;
                            }
                        }
                    }
                }              

            }
            else if (m_SecVer == 0x03)
            {
                SEC_HEADER3 m_header;
                while (true)
                {
                    try
                    {
                        m_header = ReadSecHeader3();
                    }
                    catch
                    {
                        return null;
                    }
                    nLength = m_header.FrameLength - Marshal.SizeOf(typeof(SEC_HEADER3));

                    if (nLength < 0 || nLength > m_fsReader.Length - m_fsReader.Position)
                    {
                        return null;
                    }

                    byte[] buf = new byte[nLength];
                    if (m_fsReader.Read(buf, 0, buf.Length) != buf.Length)
                    {
                        return null;
                    }
                    m_nCurPosition = m_fsReader.Position;
                    // Same flow as version 2. SEC_HEADER3 can also report METADATA, and such
                    // frames match neither the video nor the audio branch, so the loop reads on to
                    // the next frame.
                    if (m_bEncrypt == true)
                    {
                        if (m_bWrongPWD == false)
                        {
                            OpenSSLDecryptor openssldecryptor = new OpenSSLDecryptor();
                            byte[] btDecrypted = openssldecryptor.OpenSSLDecrypt(buf, m_btPassword);

                            if (m_header.MediaType == MEDIA_TYPE.VIDEO)
                            {
                                if (nMediaType == MEDIA_TYPE.VIDEO || nMediaType == MEDIA_TYPE.NONE)
                                {
                                    iFrame = new VideoFrame();
                                    iFrame.m_nCodecType = m_header.CodecType;
                                    iFrame.m_tRecTime = m_header.RecTime;
                                    iFrame.m_nTimeStamp = (UInt32)m_header.TimeStamp;
                                    iFrame.m_btFrame = btDecrypted;
                                    ((VideoFrame)iFrame).m_nFrameType = m_header.FrameType;
                                    ((VideoFrame)iFrame).m_nWidth = (UInt16)(m_header.Width);
                                    ((VideoFrame)iFrame).m_nHeight = (UInt16)(m_header.Height);
                                    break;
                                }
                            }
                            else if (m_header.MediaType == MEDIA_TYPE.AUDIO)
                            {
                                if (nMediaType == MEDIA_TYPE.AUDIO || nMediaType == MEDIA_TYPE.NONE)
                                {
                                    iFrame = new AudioFrame();
                                    iFrame.m_nCodecType = m_header.CodecType;
                                    iFrame.m_nTimeStamp = (UInt32)m_header.TimeStamp;
                                    iFrame.m_btFrame = btDecrypted;
                                    if (CODEC_TYPE.G726_VER == m_header.CodecType)
                                    {
                                        ((AudioFrame)iFrame).m_nChannel = 1;
                                        ((AudioFrame)iFrame).m_nBits = ((UInt16)(m_header.Width));
                                        ((AudioFrame)iFrame).m_nSampling = ((UInt16)(m_header.Height));
                                    }
                                    else if (CODEC_TYPE.AAC == m_header.CodecType)
                                    {
                                        ((AudioFrame)iFrame).m_nSampling = ((UInt16)(m_header.Height));
                                    }
                                    break;
                                }
                            }
                        }
                        else
                            return null;
                    }
                    else
                    {
                        // Unencrypted version-3 payloads are returned as read.
                        if (m_header.MediaType == MEDIA_TYPE.VIDEO)
                        {
                            if (nMediaType == MEDIA_TYPE.VIDEO || nMediaType == MEDIA_TYPE.NONE)
                            {
                                iFrame = new VideoFrame();
                                iFrame.m_nCodecType = m_header.CodecType;
                                iFrame.m_tRecTime = m_header.RecTime;
                                iFrame.m_nTimeStamp = (UInt32)m_header.TimeStamp;
                                iFrame.m_btFrame = buf;
                                ((VideoFrame)iFrame).m_nFrameType = m_header.FrameType;
                                ((VideoFrame)iFrame).m_nWidth = (UInt16)(m_header.Width);
                                ((VideoFrame)iFrame).m_nHeight = (UInt16)(m_header.Height);
                                break;
                            }
                        }
                        else if (m_header.MediaType == MEDIA_TYPE.AUDIO)
                        {
                            if (nMediaType == MEDIA_TYPE.AUDIO || nMediaType == MEDIA_TYPE.NONE)
                            {
                                iFrame = new AudioFrame();
                                iFrame.m_nCodecType = m_header.CodecType;
                                iFrame.m_nTimeStamp = (UInt32)m_header.TimeStamp;
                                iFrame.m_btFrame = buf;
                                if (CODEC_TYPE.G726_VER == m_header.CodecType)
                                {
                                    ((AudioFrame)iFrame).m_nChannel = 1;
                                    ((AudioFrame)iFrame).m_nBits = ((UInt16)(m_header.Width));
                                    ((AudioFrame)iFrame).m_nSampling = ((UInt16)(m_header.Height));
                                }
                                else if (CODEC_TYPE.AAC == m_header.CodecType)
                                {
                                    ((AudioFrame)iFrame).m_nSampling = ((UInt16)(m_header.Height));
                                }
                                break;
                            }
                        }
                    }
                }
            }
            // iFrame is still null here only when m_SecVer is not 1, 2 or 3; every loop above
            // leaves either by break with a frame or by returning null.
            return iFrame;
        }
        /// <summary>
        /// Picks an I-frame entry relative to index for fast playback. For a positive speed it
        /// scans forward to the first entry whose record time is at least speed / 8 ticks later.
        /// For a negative speed it scans backward to the first entry at least -(speed / 8) ticks
        /// earlier. Integer division truncates toward zero, so speeds from -7 to 7 step to the
        /// neighbouring entry when times increase along the list. With no qualifying entry, an
        /// index of -1 or a speed of 0, index itself is returned.
        /// </summary>
        private int FindNextIFrameIndex(int index, int speed)
        {
            int rtn = index;

            if (index != -1)
            {
                int nPos = 1;
                if (speed > 0)
                {
                    while (true)
                    {
                        if (index + nPos >= m_lstIFrameIndex.Count)
                            break;

                        SEC_IFRAME_INDEX stFrameIndex = m_lstIFrameIndex[index + nPos];
                        SYSTEM_TIME tIndexRecTime = stFrameIndex.RecTime;
                        // Example: speed 16 gives a threshold of 2; with entry times 100, 101 and
                        // 102 and index 0, entry 2 is chosen.
                        if ((tIndexRecTime.Ticks - m_lstIFrameIndex[index].RecTime.Ticks) >= (speed / 8))
                        {
                            rtn = index + nPos;
                            break;
                        }
                        nPos++;
                    }

                }
                else if (speed < 0)
                {
                    while (true)
                    {
                        if (index - nPos < 0)
                            break;

                        SEC_IFRAME_INDEX stFrameIndex = m_lstIFrameIndex[index - nPos];
                        SYSTEM_TIME tIndexRecTime = stFrameIndex.RecTime;
                        // Example: speed -16 gives a threshold of -2, so the first entry scanning
                        // back that is 2 or more ticks earlier is chosen.
                        if ((int)(tIndexRecTime.Ticks - m_lstIFrameIndex[index].RecTime.Ticks) <= (speed / 8))
                        {
                            rtn = index - nPos;
                            break;
                        }
                        nPos++;
                    }
                }
            }
            return rtn;
        }

        /// <summary>
        /// Moves to an I-frame near the current position, stepped by speed, and reads it. It finds
        /// the first entry at or after m_nCurPosition; the entry before that one is the last
        /// I-frame starting before the cursor, so the step is taken from there. It returns null if
        /// no stream is open. When no entry lies at or after the cursor and speed is not negative,
        /// m_nCurIFrameIndex keeps its previous value and that entry is read.
        /// </summary>
        public override BaseFrame GetNextVideoIFrame(int nSpeed)
        {
            if (m_fsReader == null)
                return null;
            m_fsReader.Seek(m_nCurPosition, SeekOrigin.Begin);

            int index = m_lstIFrameIndex.FindIndex(delegate(SEC_IFRAME_INDEX iIndex)
                                            {
                                                return (iIndex.Position >= m_nCurPosition);
                                            });

            if (index > -1)
            {
                // Example: entries at 100, 5,000 and 9,000 with the cursor at 5,200 give index 2,
                // so the step starts at entry 1; indexes 0 and 1 both start from entry 0.
                if (index > 1)
                    m_nCurIFrameIndex = FindNextIFrameIndex(index - 1, nSpeed);
                else
                    m_nCurIFrameIndex = FindNextIFrameIndex(0, nSpeed);
            }
            else if (index == -1)
            {
                // Past the last entry while rewinding, and with at least two entries, the
                // second-to-last entry is read directly without a speed step.
                if (nSpeed < 0)
                {
                    if(m_lstIFrameIndex.Count >= 2)
                        if(m_lstIFrameIndex[m_lstIFrameIndex.Count-1].Position <= m_nCurPosition)
                            m_nCurIFrameIndex = m_lstIFrameIndex.Count-2;
                }
            }
            // m_nCurIFrameIndex comes from the base class, and GetVideoIFrame updates it again.
            return GetVideoIFrame(m_nCurIFrameIndex);
        }

        /// <summary>
        /// Reads the I-frame at list entry nIFrameIndex: it sets the cursor to that entry's file
        /// offset, records the entry as m_nCurIFrameIndex, and asks GetNextFrame for the next video
        /// frame. An index at or beyond the list count gives null without moving the cursor.
        /// </summary>
        public override BaseFrame GetVideoIFrame(int nIFrameIndex)
        {
            if (nIFrameIndex >= m_lstIFrameIndex.Count)
            {
                return null;
            }
            SEC_IFRAME_INDEX iIndex = m_lstIFrameIndex[nIFrameIndex];
            BaseFrame iFrame = null;

            m_nCurPosition = iIndex.Position;
            m_nCurIFrameIndex = nIFrameIndex;

			iFrame = GetNextFrame(MEDIA_TYPE.VIDEO);
            return iFrame;
        }

        /// <summary>
        /// Positions on the I-frame for a record time and reads it. A target at or before the first
        /// entry's time picks the first entry, and an exact match picks that entry. Otherwise the
        /// last entry earlier than the target is used, and a target at or after the last entry's
        /// time picks the last entry. With times 10, 20 and 30: target 5 reads entry 0, 20 and 25
        /// read entry 1, and 35 reads entry 2. An empty list gives null.
        /// </summary>
        public override BaseFrame GetVideoIFrame(SYSTEM_TIME tRecTime)
        {
			BaseFrame iFrame = null;

            if (m_lstIFrameIndex.Count <= 0)
            {
                return null;
            }

			// Holds the previous entry during the scan, so the later-than-target case can fall
			// back one entry.
			SEC_IFRAME_INDEX m_IFrameIndex = m_lstIFrameIndex[0];
			for (int i = 0; i < m_lstIFrameIndex.Count; i++)
			{
				SEC_IFRAME_INDEX iIFrameIndex = m_lstIFrameIndex[i];
				if(i == 0)
				{
					if(iIFrameIndex.RecTime.Ticks >= tRecTime.Ticks)
					{
						m_nCurPosition = m_lstIFrameIndex[0].Position;
						m_nCurIFrameIndex = 0;
						break;
					}
				}
				else if(iIFrameIndex.RecTime.Ticks == tRecTime.Ticks)
				{
					m_nCurPosition = iIFrameIndex.Position;
					m_nCurIFrameIndex = i;
					break;
				}
				else if(iIFrameIndex.RecTime.Ticks > tRecTime.Ticks)
				{
					// The entry just passed is the last one earlier than the target, so its offset
					// becomes the read position.
					m_nCurPosition = m_IFrameIndex.Position;
					m_nCurIFrameIndex = i;
					break;
				}
				else
				{
					if(i == m_lstIFrameIndex.Count-1)
					{
						if (iIFrameIndex.RecTime.Ticks <= tRecTime.Ticks)
						{
							m_nCurPosition = m_lstIFrameIndex[i].Position;
							m_nCurIFrameIndex = i;
							break;
						}
					}
				}
				m_IFrameIndex = m_lstIFrameIndex[i];
			}

			m_fsReader.Seek(m_nCurPosition, SeekOrigin.Begin);
			iFrame = GetNextFrame(MEDIA_TYPE.VIDEO);
			return iFrame;
        }

        /// <summary>
        /// Returns the video frames of one GOP: from the I-frame at list entry nIFrameIndex up to,
        /// but not including, the next I-frame, or to the end of the frame area. The closing
        /// I-frame has already been read, so m_nCurPosition ends after it. Audio frames are skipped
        /// by GetNextFrame. An out-of-range index gives null, and a failed first read gives an
        /// empty list.
        /// </summary>
        public override List<BaseFrame> GetVideoFramesByGOP(int nIFrameIndex)
        {
            if (nIFrameIndex >= m_lstIFrameIndex.Count)
            {
                return null;
            }
            SEC_IFRAME_INDEX iIndex = m_lstIFrameIndex[nIFrameIndex];
            BaseFrame iFrame = null;
            List<BaseFrame> lstFrame = new List<BaseFrame>();
            m_nCurPosition = iIndex.Position;

            iFrame = GetNextFrame(MEDIA_TYPE.VIDEO);
            while (iFrame != null)
			{
                if (iFrame.GetType() == typeof(VideoFrame))
                {
                    // The first frame is kept even though it is an I-frame; only a later I-frame
                    // ends the group.
                    if (lstFrame.Count > 0 && ((VideoFrame)iFrame).m_nFrameType == FRAME_TYPE.I_FRAME)
						break;
                }
                lstFrame.Add(iFrame);
                iFrame = GetNextFrame(MEDIA_TYPE.VIDEO);
            }
            return lstFrame;
        }

        #region ReadSecHeader
        /// <summary>
        /// Reads one 48-byte header at the stream's current position and marshals it. The buffer is
        /// pinned so the garbage collector cannot move it while its address is used, and the handle
        /// is freed right after the copy.
        /// </summary>
        private SEC_HEADER ReadSecHeader()
        {
            byte[] Buf = new byte[Marshal.SizeOf(typeof(SEC_HEADER))];

            m_fsReader.Read(Buf, 0, Buf.Length);
            GCHandle handle = GCHandle.Alloc(Buf, GCHandleType.Pinned);
            SEC_HEADER m_header = (SEC_HEADER)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(SEC_HEADER));
            handle.Free();

            return m_header;
        }
        /// <summary>
        /// Same as ReadSecHeader, for the 53-byte version-2 layout.
        /// </summary>
        private SEC_HEADER2 ReadSecHeader2()
        {
            byte[] Buf = new byte[Marshal.SizeOf(typeof(SEC_HEADER2))];

            m_fsReader.Read(Buf, 0, Buf.Length);
            GCHandle handle = GCHandle.Alloc(Buf, GCHandleType.Pinned);
            SEC_HEADER2 m_header = (SEC_HEADER2)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(SEC_HEADER2));
            handle.Free();

            return m_header;
        }
        /// <summary>
        /// Same as ReadSecHeader, for the 53-byte version-3 layout.
        /// </summary>
        private SEC_HEADER3 ReadSecHeader3()
        {
            byte[] Buf = new byte[Marshal.SizeOf(typeof(SEC_HEADER3))];

            m_fsReader.Read(Buf, 0, Buf.Length);
            GCHandle handle = GCHandle.Alloc(Buf, GCHandleType.Pinned);
            SEC_HEADER3 m_header = (SEC_HEADER3)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(SEC_HEADER3));
            handle.Free();

            return m_header;
        }
        #endregion

        #region Information
        //-------------------------------------------------------------------------------------
        // 하나의 Sec 파일 정보가 SearchInfo에서 사용하는 구조체에 매핑이 가능하다
        //-------------------------------------------------------------------------------------
        /// <summary>
        /// 파일 정보 구조체 리턴
        /// </summary>
        /// <returns>SearchTime Class</returns>
        public SearchTime GetTimeIndexInfo()
        {
            // Every record is tagged with this reader's camera id and the manual record type, and
            // each loaded time-index entry becomes one record with its start and end times. An
            // empty time index gives a SearchTime with no records.
            SearchTime iTime = new SearchTime();
            iTime.m_lstCamUuid.Add(m_nCamUuid);
            iTime.m_nStreamType = STREAM_TYPE.PLAYBACK_FILE;
            iTime.m_nRecType = RECORD_TYPE.MANUAL;

            SearchTime.Record iRecord;
            foreach (SEC_TIME_INDEX iIndex in m_lstTimeIndex)
            {
                iRecord = new SearchTime.Record();
                iRecord.m_CamUuid = m_nCamUuid;
                iRecord.m_tStart = iIndex.StartTime;
                iRecord.m_tEnd = iIndex.EndTime;
                iRecord.m_nRecType = RECORD_TYPE.MANUAL;
                iTime.m_lstRecData.Add(iRecord);
            }

            return iTime;
        }
        #endregion
		#region Encryption
		/// <summary>
		/// Checks a password against the encrypted check block and, on success, unlocks frame
		/// decryption. It walks the trailer the same way ReadTimeIndex does, but by seeking, and
		/// then reads the encryption flag. It returns 1 when the password decrypts the block to the
		/// expected text. It returns 0 for no valid index, no flag byte or no encryption. It
		/// returns -1 for an empty password, a bad block length, a null decryption result or a
		/// mismatch.
		/// </summary>
		public int SetPassword(string strPassword)
		{
			if (strPassword == "")
				return -1;
			// The password is stored before any check, so it is kept even when verification fails.
			m_strPassword = strPassword;

			byte[] buf = new byte[5];

			Int64 nIndexStartPos = 0;
			Int64 nIndexLength = 0;

			// A file too short for the trailer pointers is treated as not encrypted.
			if (m_fsReader.Length < 10)
			{
				return 0;
			}

			m_fsReader.Seek(-(10), SeekOrigin.End);
			m_fsReader.Read(buf, 0, buf.Length);

			//200과 220이 등장하지 않아야 한다.
			//index 시작 위치
			nIndexStartPos = ((buf[0] & 0x7f) << 25)
								| (buf[1] << 17)
								| ((buf[2] & 0x7f) << 10)
								| (buf[3] << 2)
								| ((buf[4] & 0x60) >> 5);

			if (nIndexStartPos <= 0 || nIndexStartPos >= m_fsReader.Length)
			{//Index성 정보를 판단하지 못했다.
				return 0;
			}
			//index 길이
			m_fsReader.Seek(nIndexStartPos, SeekOrigin.Begin);
			m_fsReader.Read(buf, 0, buf.Length);
			nIndexLength = ((buf[0] & 0x7f) << 25)
							| (buf[1] << 17)
							| ((buf[2] & 0x7f) << 10)
							| (buf[3] << 2)
							| ((buf[4] & 0x60) >> 5);

			// Skips 11-byte records up to the index end, landing on the same offsets that
			// ReadTimeIndex reads.
			while (m_fsReader.Position < (nIndexStartPos + nIndexLength))
			{
				m_fsReader.Seek(Marshal.SizeOf(typeof(SEC_TIME_INDEX)), SeekOrigin.Current);
			}

			// Skips the same 552 bytes of fixed blocks that ReadTimeIndex reads past.
			m_fsReader.Seek(256, SeekOrigin.Current);
			m_fsReader.Seek(256, SeekOrigin.Current);
			m_fsReader.Seek(20, SeekOrigin.Current);
			m_fsReader.Seek(20, SeekOrigin.Current);

			// Exactly the 10 pointer bytes left means the file has no flag byte; the version bytes
			// are not consulted here.
			if ((m_fsReader.Length - m_fsReader.Position) == 10)
			{
				return 0;
			}
			else
			{
				m_fsReader.Read(buf, 0, 1);

				bool bEncrypt = (buf[0] != 0);
				if (bEncrypt)
				{
					// The check-block length is 4 bytes big-endian, so 00 00 00 20 gives 32; a
					// first byte of 0x80 or more makes it negative, and the method returns -1.
					m_fsReader.Read(buf, 0, 4);
					Int32 length = 0;
					length = buf[0] << 24;
					length += buf[1] << 16;
					length += buf[2] << 8;
					length += buf[3] & 0xff;
					if (length < 0 || length > m_fsReader.Length - m_fsReader.Position)
					{
						return -1;
					}
					byte[] btSecHeader = new byte[length];
					m_fsReader.Read(btSecHeader, 0, btSecHeader.Length);

					// The decrypted block must equal this text exactly; string == compares
					// ordinally and is case-sensitive.
					String strCheck = "quavilor backupviewer sec file";
					// The UTF-8 bytes of the password are used here and, after a match, for every
					// frame in GetNextFrame.
					m_btPassword = Encoding.UTF8.GetBytes(m_strPassword);
					OpenSSLDecryptor openssldecryptor = new OpenSSLDecryptor();
					byte[] btDecRslt = openssldecryptor.OpenSSLDecrypt(btSecHeader, m_btPassword);
					if (btDecRslt == null)
					{
						return -1;
					}
					String strCheckRslt = Encoding.UTF8.GetString(btDecRslt);
					if (strCheckRslt == strCheck)
					{
						// This is the only place m_bWrongPWD is cleared.
						m_bWrongPWD = false;
						return 1;
					}
					else
						return -1;
				}
				else
				{
					return 0;
				}
			}
		}
		#endregion

		/// <summary>
		/// Sec 파일의 암호화 여부 확인
		/// </summary>
		public bool bEncrypt
		{
			// Reports the flag set by ReadTimeIndex; SetPassword reads the flag on its own and
			// does not update this value.
			get { return m_bEncrypt; }
		}
	}
}
