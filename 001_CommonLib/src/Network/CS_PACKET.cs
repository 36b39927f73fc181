/*
 * Client–server packet type codes and the binary layouts of packets copied to and from byte
 * buffers with Marshal. Every struct is sequential with Pack = 1, so fields sit back to back with
 * no padding and Marshal.SizeOf equals the sum of the field sizes. Strings and byte arrays are
 * fixed inline buffers, not pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace CommonLib.Network
{
    /// <summary>
    /// Codes are grouped by the high nibble: 0x0_ for the M family, 0x1_ for B and 0x2_ for X, and
    /// the caller-named members continue from 0x23. Each family gives a request and its response
    /// the same code, so the code alone can't tell them apart, and the two names can't both be case
    /// labels in one switch.
    /// </summary>
    public enum CS_PACKET_TYPE : ushort
    {
        M_REQUEST = 0x01,
        M_RESPONSE = 0x01,
        M_EVENT = 0x02,
        M_MEDIA = 0x03,

        B_REQUEST = 0x11,
        B_RESPONSE = 0x11,
        B_EVENT = 0x12,
        B_MEDIA = 0x13,

        X_REQUEST = 0x21,
        X_RESPONSE = 0x21,
        X_EVENT = 0x22,
        // members the callers name
        CONTROL_PACKET_TYPE = 0x23,
        EVENT_JSON = 0x24,
        LOGIN_MEDIA = 0x25,
        MEDIA = 0x26,
        PT_REQUEST_MSG = 0x27,
        REQQUEST_JSON = 0x28,
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct CS_RTP_HEADER_PACKET
    {
        /// <summary>
        /// This is the packed first RTP word. For version 2 with the extension bit set and payload
        /// 96, the value is 2&lt;&lt;14 | 1&lt;&lt;12 | 96 = 0x9060.
        /// </summary>
        public ushort nRTPHead;         // 2 VERSION << 14 | PADDING << 13 | EXTENSION << 12 | CSRC_COUNT << 8 | MARKER_BIT << 7 | PAYLOAD

        public ushort nSeqNumber;       // 2 SEQUENCE

        public uint nTimeStamp;         // 4 TIMESTAMP

        public uint nSyncSrcID;         // 4 SYNC SOURCE

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] bExtProfile;      // 2

        public ushort nExtLength;       // 2

        public ushort nExtention1;      // 2

        public ushort nExtention2;      // 2

        public uint nExtention3;        // 4

        /// <summary>
        /// This layout is 32 bytes and has no nExtention4, so nExtention5 starts at byte 24. The
        /// _EX layout below inserts nExtention4 at byte 24, which moves nExtention5 to byte 28 and
        /// makes it 36 bytes long.
        /// </summary>
        public uint nExtention5;        // 4

        public uint nExtention6;        // 4
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct CS_RTP_HEADER_PACKET_EX
    {
        public ushort nRTPHead;         // 2 VERSION << 14 | PADDING << 13 | EXTENSION << 12 | CSRC_COUNT << 8 | MARKER_BIT << 7 | PAYLOAD

        public ushort nSeqNumber;       // 2 SEQUENCE

        public uint nTimeStamp;         // 4 TIMESTAMP

        public uint nSyncSrcID;         // 4 SYNC SOURCE

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] bExtProfile;      // 2

        public ushort nExtLength;    // 2

        public ushort nExtention1;      // 2          

        public ushort nExtention2;      // 2

        public uint nExtention3;        // 4

        public uint nExtention4;        // 4

        public uint nExtention5;        // 4

        public uint nExtention6;        // 4
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CS_AUTOSCAN_PACKET
    {
        public CommonLib.CHANNEL_TYPE m_nUnitType;

        /// <summary>
        /// A ByValTStr buffer holds SizeConst - 1 characters plus a terminator, and longer strings
        /// are cut. 18 bytes fit a colon-separated MAC of 17 characters, and 16 bytes fit a dotted
        /// IPv4 address of up to 15.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
        public string m_strMACAddress;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string m_strIPAddress;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string m_strGatewayAddress;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string m_strSubnetMask;

        public int m_nPort;

        public Guid m_ParentUuid;

        public Guid m_Uuid;

        public int m_nReserved1;

        public int m_nReserved2;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CS_LOGIN_PACKET
    {
        /// <summary>
        /// The fixed widths are 10, 54 and 64 bytes, so the version, ID and password keep at most
        /// 9, 53 and 63 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string strProtocolVersion;   //10

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 54)]
        public string strID;                //54

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string strPassword;          //64

        public STREAM_TYPE nSessType;

        public uint nParentSessID;
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct CS_HEART_BEAT_PACKET
    {
        public uint nTime;
        public uint nHeartbeatType;
    }

    /// <summary>
    /// 268 bytes on the wire: the flag byte, a reserved byte, the port at offset 2, a 256-byte host
    /// name at offset 4, then two reserved ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct CS_SSL_INFO_PACKET
    {
        public byte bSSL;                             // 1

        public byte nReserved1;                       // 1

        public ushort nSslPort;                        // 2

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string strHostName;                 // 256
                                                                
        public Int32 nReserved2;                    // 4

        public Int32 nReserved3;                    // 4
    }
}
