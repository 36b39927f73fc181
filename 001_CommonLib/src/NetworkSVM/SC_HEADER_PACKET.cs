using System;
using System.Runtime.InteropServices;

using CommonLib.Network;

namespace CommonLib.NetworkSVM
{
    /// <summary>
    /// Header of every wall-controller ('SVM') packet: 'S','V','M',0, the sequence and session
    /// ids, the size of the struct body after the header, the result, then the body type (byte 18,
    /// which the decoder proxy reads to tell commands apart), command and sub-command.
    /// Pack = 1, 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_HEADER_PACKET
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] delimeter;
        public uint nSeqID;
        public uint nSessID;
        public int nBodySize;
        public ushort nResCode;
        public ushort nBodyType;
        public ushort nCommand;
        public ushort nSubCommand;

        public void SetHeader(uint nSessID, CS_PACKET_TYPE nBodyType, RequestObj ReqObj, int nBodySize)
        {
            delimeter = new byte[] { (byte)'S', (byte)'V', (byte)'M', 0 };
            this.nBodyType = (ushort)nBodyType;
            nCommand = (ushort)ReqObj.m_nCommand;
            nSubCommand = (ushort)ReqObj.m_nSubCommand;
            nSeqID = ReqObj.m_nSeqID;
            this.nSessID = nSessID;
            nResCode = (ushort)ReqObj.m_nResCode;
            this.nBodySize = nBodySize;
        }

        public static SC_HEADER_PACKET Read_BytesToHeader(byte[] btPacket)
        {
            int nSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
            IntPtr ptr = Marshal.AllocHGlobal(nSize);
            try
            {
                Marshal.Copy(btPacket, 0, ptr, nSize);
                return (SC_HEADER_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_HEADER_PACKET));
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// The header and the marshalled body struct (or raw bytes) in one buffer; nBodySize is
        /// set to the body's size.
        /// </summary>
        public static byte[] Binary_StructuresToBytes(SC_HEADER_PACKET header, object body)
        {
            byte[] btBody = body as byte[];
            if (btBody == null && body != null)
            {
                btBody = new byte[Marshal.SizeOf(body)];
                IntPtr pBody = Marshal.AllocHGlobal(btBody.Length);
                try
                {
                    Marshal.StructureToPtr(body, pBody, false);
                    Marshal.Copy(pBody, btBody, 0, btBody.Length);
                }
                finally
                {
                    Marshal.FreeHGlobal(pBody);
                }
            }
            header.nBodySize = (btBody != null) ? btBody.Length : 0;

            int nSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
            byte[] btPacket = new byte[nSize + header.nBodySize];
            IntPtr ptr = Marshal.AllocHGlobal(nSize);
            try
            {
                Marshal.StructureToPtr(header, ptr, false);
                Marshal.Copy(ptr, btPacket, 0, nSize);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            if (header.nBodySize > 0)
                Buffer.BlockCopy(btBody, 0, btPacket, nSize, btBody.Length);
            return btPacket;
        }
    }

    /// <summary>
    /// A decoder (or other device) that asks the wall controller to register it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct SC_REGISTER_DEVICE_PACKET
    {
        public CHANNEL_TYPE m_nType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string m_DeviceIP;
        public UInt32 m_nDevicePort;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string m_strID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string m_strPass;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string m_strSMIPaddr;
        public UInt32 m_nSMPort;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string m_strSession;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string m_strName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strDescription;
        public Guid m_Uuid;
        public Guid m_ParentUuid;
        public Guid m_UserGroupUuid;

        // The names the decoder proxy writes the same fields under.
        public string m_strAddress { get { return m_DeviceIP; } set { m_DeviceIP = value; } }
        public UInt32 m_nPort { get { return m_nDevicePort; } set { m_nDevicePort = value; } }
        public string m_strPW { get { return m_strPass; } set { m_strPass = value; } }
    }

    /// <summary>Decoding options the proxy sends to a decoder.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_DECODER_OPTION_PACKET
    {
        public UInt32 m_nLowResolutionCount;
        public UInt32 m_nBufferingDuration;
    }

    /// <summary>Frame colours of up to four decoder monitors.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMD_FRAME_COLOR_PACKET
    {
        public UInt32 nListCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.Struct)]
        public CommonLib.SVM.structFrameColorInfo[] lstFrameColorInfo;
    }
}

namespace CommonLib.SVM
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct structFrameColorInfo
    {
        public UInt32 m_nVmdMonitorIndex;
        public FRAME_DRAW_TYPE m_nMonitorFrameDrawType;
        public UInt32 m_nMonitorColorRed;
        public UInt32 m_nMonitorColorGreen;
        public UInt32 m_nMonitorColorBlue;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public FRAME_DRAW_TYPE[] m_arrTileFrameDrawType;
        public UInt32 m_nTileColorRed;
        public UInt32 m_nTileColorGreen;
        public UInt32 m_nTileColorBlue;
    }
}
