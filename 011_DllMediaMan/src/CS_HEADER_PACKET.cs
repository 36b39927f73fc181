using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

using CommonLib;
using CommonLib.Json;
using CommonLib.Network;
using Newtonsoft.Json;

namespace DllMediaMan
{
    /// <summary>
    /// Header of every media gateway packet: 'T','S','M',0, then the body type, command, result
    /// and ids, then the sizes of the JSON (or struct) body and of the binary tail after it.
    /// Pack = 1, 28 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CS_HEADER_PACKET
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] delimeter;
        public CS_PACKET_TYPE nBodyType;
        public ushort nCommand;
        public ushort nSubCommand;
        public ushort nResCode;
        public uint nSeqID;
        public uint nSessID;
        public int nBodySize;
        public int nExtBodySize;

        public void SetHeader(uint nSessID, CS_PACKET_TYPE nBodyType, RequestObj ReqObj, int nBodySize)
        {
            SetHeader(nSessID, nBodyType, ReqObj, nBodySize, 0);
        }

        public void SetHeader(uint nSessID, CS_PACKET_TYPE nBodyType, RequestObj ReqObj, int nBodySize, int nExtBodySize)
        {
            delimeter = new byte[] { (byte)'T', (byte)'S', (byte)'M', 0 };
            this.nBodyType = nBodyType;
            nCommand = (ushort)ReqObj.m_nCommand;
            nSubCommand = (ushort)ReqObj.m_nSubCommand;
            nResCode = (ushort)ReqObj.m_nResCode;
            nSeqID = ReqObj.m_nSeqID;
            this.nSessID = nSessID;
            this.nBodySize = nBodySize;
            this.nExtBodySize = nExtBodySize;
        }

        public static CS_HEADER_PACKET Read_BytesToHeader(byte[] btPacket)
        {
            int nSize = Marshal.SizeOf(typeof(CS_HEADER_PACKET));
            IntPtr ptr = Marshal.AllocHGlobal(nSize);
            try
            {
                Marshal.Copy(btPacket, 0, ptr, nSize);
                return (CS_HEADER_PACKET)Marshal.PtrToStructure(ptr, typeof(CS_HEADER_PACKET));
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// The header followed by the body; the header's nBodySize is what the reader trusts.
        /// </summary>
        public static byte[] Binary_StructuresToBytes(CS_HEADER_PACKET header, byte[] btBody)
        {
            int nSize = Marshal.SizeOf(typeof(CS_HEADER_PACKET));
            int nBody = (btBody != null) ? btBody.Length : 0;
            byte[] btPacket = new byte[nSize + nBody];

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
            if (nBody > 0)
                Buffer.BlockCopy(btBody, 0, btPacket, nSize, nBody);
            return btPacket;
        }

        /// <summary>
        /// A request as one packet: its data list as the JSON body under a header taken from it.
        /// Returns null for anything but a RequestObj.
        /// </summary>
        public static byte[] Marshal_ObjectToBytes(object obj, Type type, uint nSessID)
        {
            RequestObj ReqObj = obj as RequestObj;
            if (ReqObj == null || type != typeof(RequestObj))
                return null;

            byte[] btJson = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(ReqObj.m_lstData));
            CS_HEADER_PACKET header = new CS_HEADER_PACKET();
            header.SetHeader(nSessID, CS_PACKET_TYPE.REQQUEST_JSON, ReqObj, btJson.Length);
            return Binary_StructuresToBytes(header, btJson);
        }

        /// <summary>
        /// A JSON packet back into the object it carries: a RequestObj for a response body, an
        /// EventObj for an event body; null for other bodies or a body that does not parse.
        /// </summary>
        public static object UnMarshal_BytesToObject(byte[] btPacket)
        {
            CS_HEADER_PACKET header = Read_BytesToHeader(btPacket);
            int nSize = Marshal.SizeOf(typeof(CS_HEADER_PACKET));
            try
            {
                List<BaseObj> lstObj = JsonConvert.DeserializeObject<List<BaseObj>>(
                    Encoding.UTF8.GetString(btPacket, nSize, header.nBodySize), new JsonObjectConverter());
                if (header.nBodyType == CS_PACKET_TYPE.REQQUEST_JSON)
                {
                    RequestObj ResObj = new RequestObj((REQ_TYPE)header.nCommand, (SUB_REQ_TYPE)header.nSubCommand);
                    ResObj.m_nSeqID = header.nSeqID;
                    ResObj.m_nSessID = header.nSessID;
                    ResObj.m_nResCode = (RES_CODE)header.nResCode;
                    if (lstObj != null) ResObj.m_lstData.AddRange(lstObj);
                    return ResObj;
                }
                if (header.nBodyType == CS_PACKET_TYPE.EVENT_JSON)
                {
                    EventObj EvtObj = new EventObj((EVENT_TYPE)header.nCommand, (SUB_EVENT_TYPE)header.nSubCommand);
                    EvtObj.m_nSessID = header.nSessID;
                    EvtObj.m_nResCode = (RES_CODE)header.nResCode;
                    if (lstObj != null) EvtObj.m_lstData.AddRange(lstObj);
                    return EvtObj;
                }
            }
            catch (JsonException)
            {
            }
            return null;
        }
    }

    /// <summary>
    /// Commands of a LOGIN_MEDIA body: the media session's log-in and log-out and their replies.
    /// </summary>
    public enum LOGIN_MEDIA : ushort
    {
        REQUEST_LOGIN = 1,
        RESPONSE_LOGIN = 2,
        REQUEST_LOGOUT = 3,
        RESPONSE_LOGOUT = 4,
    }

    public enum CS_SIZE_MAX : int
    {
        /// <summary>Largest media body a frame may carry (8 MiB).</summary>
        RECORD_FRAME_BUF_SIZE = 8 * 1024 * 1024,
    }

    public enum HEARTBEAT_TYPE : uint
    {
        NORMAL = 0,
    }

    public enum VIDEO_ERR_CODE : int
    {
        NONE = 0,
        ERR_INVALID_IP_ADDRESS = -1,
    }

    /// <summary>
    /// Return codes of the manager and its sessions.
    /// </summary>
    public enum ERRORCODE : int
    {
        NONE = 0,
        DATA_OFFSET_ERROR = -1,
        DATA_TYPE_UNKOWN_ERROR = -2,
        MISSING_SYSTEM_SINK_ERROR = -3,
    }

    /// <summary>
    /// Levels of the session log lines (LogLib's level numbers: 0 is always written).
    /// </summary>
    public enum LVL : int
    {
        ERROR = 0,
        INFO = 1,
        DEBUG = 2,
        HEAT = 3,
    }

    /// <summary>
    /// The media header that follows a 'TSM' header of body type MEDIA: what the frame is and
    /// where it belongs; the frame bytes (and nXmlExtPktLen bytes of meta XML) follow it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CS_MEDIA_HEADER_PACKET_EX
    {
        public Guid uuid;
        public uint nMediaID;
        public uint nMediaCtrlSeqID;
        public STREAM_TYPE nStreamType;
        public uint nViewMode;
        public MEDIA_TYPE nMediaType;
        public uint nCodecType;
        public uint nSequence;
        public SYSTEM_TIME tRecTime;
        public uint nTimeStamp;
        public uint nFrameType;
        public ushort nIGroupCount;
        public ushort nPGroupCount;
        public ushort nFrameRate;
        public ushort nWidth;
        public ushort nHeight;
        public uint nATCEnable;
        public uint nChannel;
        public ushort nSampling;
        public ushort nBits;
        public uint nXmlExtPktLen;
    }
}
