using System.Drawing.Imaging;
using System.Runtime.InteropServices;


namespace CommonLib.Backup
{
	/// <summary>
	/// header structure of audio stream
	/// </summary>
	public struct XNS_AUDIO_HEADER
	{
		//vendor name
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
		public string vendor_name;
		//major version
		public uint major_ver;
		//minor version
		public uint minor_ver;
		//header size
		public uint header_size;
		//media type
		public uint media_type;
		//mic_index
		public uint mic_index;
		//codec type - audio codec type
		public XNSE_MEDIA_CODEC codec_type;
		//time stamp - creation time
		public uint time_stamp;
		//frame size
		public uint frame_size;
		//time zone
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 172)]
		public byte[] time_zone;

		//bit split members (order, size in bits)
		//channel - (1st, 2b)
		//sampling - (2nd, 6b)
		//bits - (3rd, 4b)
		//reserved - (4th, 20b)
		uint bit_split;

		/// <summary>
		/// channel - (1st, 2b)
		/// </summary>
		public uint channel
		{
			// channel is bits 0-1 of bit_split, so it holds 0 to 3.
			get { return (bit_split & 0x3); }
			// Values above 3 lose their high bits, and the other packed fields keep their bits.
			set { bit_split = (bit_split & ~0x3U) | (value & 0x3); }
		}

		/// <summary>
		/// sampling - (2nd, 6b)
		/// </summary>
		public uint sampling
		{
			get { return ((bit_split & 0xFC) >> 2); }
			// sampling is bits 2-7. For example, 44 is stored as 44 << 2 = 0xB0. Values above 63
			// are truncated to 6 bits.
			set { bit_split = (bit_split & ~0xFCU) | ((value & 0x3F) << 2); }
		}

		/// <summary>
		/// bits - (3rd, 4b)
		/// </summary>
		public uint bits
		{
			get { return ((bit_split & 0xF00) >> 8); }
			// bits is bits 8-11, so values above 15 are truncated.
			set { bit_split = (bit_split & ~0xF00U) | ((value & 0xF) << 8); }
		}

		/// <summary>
		/// reserved - (4th, 20b)
		/// </summary>
		public uint reserved
		{
			get { return ((bit_split & 0xFFFFF000) >> 12); }
			// reserved is bits 12-31. Shifting 20 bits left by 12 fills the whole upper part of
			// the word.
			set { bit_split = (bit_split & ~0xFFFFF000U) | ((value & 0xFFFFF) << 12); }
		}
	}
}
