using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

using CommonLib;
using CommonLib.NetworkSVM;
using CommonLib.SVM;

// The tests drive the internal decoder session against a loopback decoder.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace DllZalnoroProxy
{
    /// <summary>
    /// Commands of the decoder protocol, carried in RequestObj.m_nCommand and in the SVM header's
    /// nCommand. Commands the proxy forwards under a CommonLib name carry that name's value, so the
    /// session reads what the proxy sets.
    /// </summary>
    public enum ZALNORO_REQ_TYPE : ushort
    {
        ZALNORO_CONNECT = (ushort)REQ_TYPE.REQ_DEVICECONNECT,
        ZALNORO_SET_LAYOUT = (ushort)REQ_TYPE.REQ_CHANGELAYOUT_EX,
        ZALNORO_SHOW_CAMERA = (ushort)REQ_TYPE.REQ_CHANGELAYOUT,
        ZALNORO_CONFIG_OSD = (ushort)REQ_TYPE.REQ_SHOWOSD,
        ZALNORO_CONNECT_DECODER = (ushort)REQ_TYPE.REQ_REGISTERVMD,
        ZALNORO_UPDATE_ONERROR_OSD_MONITOR = (ushort)REQ_TYPE.REQ_UPDATEMONITOREVENT,
        ZALNORO_UPDATE_MERGE = (ushort)REQ_TYPE.REQ_SETMONITORMERGE,
        ZALNORO_SET_DECODER_OPTION = (ushort)REQ_TYPE.REQ_SETEVENTOPTION,
        ZALNORO_GET_LAYOUT = (ushort)REQ_TYPE.REQ_GETUIMODE,
        ZALNORO_LOGIN = 0x3001,
        ZALNORO_GET_DEVICEINFO = 0x3002,
        ZALNORO_HEART_BEAT = 0x3003,
        ZALNORO_MONITOR_WND_INIT = 0x3004,
        ZALNORO_FORCE_RETRANS_I_FRAME = 0x3005,
        ZALNORO_UPDATE_FRAME_COLOR = 0x3006,
        ZALNORO_UPDATE_FULLSCREEN = 0x3007,
        ZALNORO_PLAYBACK_CONTROL = 0x3008,
        ZALNORO_FAST_FORWARD_REALTIME = 0x3009,
    }

    /// <summary>Sub-commands of ZALNORO_PLAYBACK_CONTROL and ZALNORO_FAST_FORWARD_REALTIME.</summary>
    public enum ZALNORO_PLAYBACK_COMMAND
    {
        ZALNORO_PLAYBACK_DISPLAY = 1,
        ZALNORO_PLAYBACK_CONTROL = 2,
        ZALNORO_FAST_FORWARD_PLAYBACK = 3,
        ZALNORO_FAST_FORWARD_TOLIVE = 4,
        ZALNORO_DISPLAY_MONITOR_RECORDED_DATA = 5,
        ZALNORO_DISPLAY_MONITOR_RECORDED_REQUEST_NAS = 6,
    }

    /// <summary>
    /// Kind of packet in byte 18 of the SVM header (the low byte of its body type): the decoder
    /// answers commands with the body type they were sent with.
    /// </summary>
    public enum ZALNORO_IPC_REQ_TYPE : byte
    {
        ZALNORO_COMMAND = (byte)CommonLib.Network.CS_PACKET_TYPE.PT_REQUEST_MSG,
    }

    /// <summary>Log-in of the proxy at the decoder.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct CS_ZALNORO_LOGIN_PACKET
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string ID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string Password;
    }

    /// <summary>The decoder's answer to GET_DEVICEINFO: its monitor count and MAC address.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct CS_ZALNORO_GETDEVICEINFO_PACKET
    {
        public UInt32 MonitorCount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
        public string MACAddress;

        public void DeMarshal(byte[] btData)
        {
            int nSize = Marshal.SizeOf(typeof(CS_ZALNORO_GETDEVICEINFO_PACKET));
            if (btData == null || btData.Length < nSize)
                throw new ArgumentException("device info body too short");
            IntPtr ptr = Marshal.AllocHGlobal(nSize);
            try
            {
                Marshal.Copy(btData, 0, ptr, nSize);
                this = (CS_ZALNORO_GETDEVICEINFO_PACKET)Marshal.PtrToStructure(ptr, typeof(CS_ZALNORO_GETDEVICEINFO_PACKET));
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }
    }

    /// <summary>One tile of a decoder monitor: the camera it shows.</summary>
    [Serializable]
    public class ZalnoroTile
    {
        public UInt32 TileIndex;
        public Guid CameraUuid;
    }

    /// <summary>A monitor layout for the decoder, with the cameras of its tiles.</summary>
    [Serializable]
    public class ZalnoroMonitorLayoutInfo : MonitorLayoutInfoEx
    {
        public List<ZalnoroTile> Tiles = new List<ZalnoroTile>();
    }

    /// <summary>One monitor of a layout command: pattern and the tiles' cameras.</summary>
    public struct CS_ZALNORO_MONITOR_LAYOUT_PACKET
    {
        public UInt32 MonitorIndex;
        public LAYOUT_PATTERN TilePattern;
        public UInt32 VideosCount;
        public ZalnoroTile[] VideoList;
    }

    /// <summary>
    /// A layout command for several monitors; variable length, written little-endian: count, type,
    /// then per monitor index, pattern, tile count and (tile index, camera id) pairs.
    /// </summary>
    public struct CS_ZALNORO_MONITOR_LAYOUT_TILE_DISPLAY_PACKET
    {
        public UInt32 DataCount;
        public UInt16 PacketType;
        public CS_ZALNORO_MONITOR_LAYOUT_PACKET[] Layouts;

        public byte[] Serialize()
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(ms))
            {
                w.Write(DataCount);
                w.Write(PacketType);
                for (int i = 0; Layouts != null && i < Layouts.Length; i++)
                {
                    w.Write(Layouts[i].MonitorIndex);
                    w.Write((UInt32)Layouts[i].TilePattern);
                    w.Write(Layouts[i].VideosCount);
                    for (int j = 0; Layouts[i].VideoList != null && j < Layouts[i].VideoList.Length; j++)
                    {
                        w.Write(Layouts[i].VideoList[j].TileIndex);
                        w.Write(Layouts[i].VideoList[j].CameraUuid.ToByteArray());
                    }
                }
                return ms.ToArray();
            }
        }
    }

    /// <summary>Monitor merge command: a count, then that many structVmdMergeInfo.</summary>
    public struct SC_ZALNORO_MERGE_PACKET
    {
        public UInt32 MergeMonitorCount;
        public structVmdMergeInfo[] m_lstMergeInfo;

        public byte[] Serialize()
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(ms))
            {
                w.Write(MergeMonitorCount);
                for (int i = 0; m_lstMergeInfo != null && i < m_lstMergeInfo.Length; i++)
                {
                    w.Write(m_lstMergeInfo[i].nMonitorIndex);
                    w.Write(m_lstMergeInfo[i].nWidthResizeRatio);
                    w.Write(m_lstMergeInfo[i].nHeightResizeRatio);
                    w.Write(m_lstMergeInfo[i].nRow);
                    w.Write(m_lstMergeInfo[i].nColumn);
                }
                return ms.ToArray();
            }
        }
    }

    /// <summary>A recorded camera to play on a decoder tile.</summary>
    [Serializable]
    public class CameraPlaybackItem : BaseObj
    {
        public UInt32 m_nMonitorIndex;
        public UInt32 m_nTileIndex;
        public UInt32 m_nDeviceUID;
        public UInt32 m_nCameraUID;
        public Int32 m_nTrackID;
        public structTimeList m_TimeList;
    }

    /// <summary>A play, pause or speed command for a decoder playback tile.</summary>
    [Serializable]
    public class CameraPlaybackControlItem : CameraPlaybackItem
    {
        public MEDIA_CONTROL m_nControl;
        public Int32 m_nSpeed;
    }
}
