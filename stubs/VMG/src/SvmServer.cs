// Stands in for the VMG's side of the VMM's link (the VMG is not in the tree): takes SVM-framed
// requests (SC_HEADER_PACKET, "SVM\0", an SC_VMG_* body) on its port, prints each (command, wall,
// values) and answers it with success and, where the VMM reads one back, a body: the wall mode last
// set, the device status (the VMG itself connected; it commands no VMD, so the others not), the
// units a scan found (none). A packet it can't read is answered ERR_INVALID_PACKET_LENGTH.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using CommonLib;
using CommonLib.NetworkSVM;
using CommonLib.SVM;

namespace VMG
{
    static class SvmServer
    {
        /// <summary>The bodies each command of the VMM comes with (told apart by their size).</summary>
        private static readonly Dictionary<REQ_TYPE, Type[]> Bodies = new Dictionary<REQ_TYPE, Type[]>
        {
            { REQ_TYPE.WALLMODE_ADD, new[] { typeof(SC_VMG_WALLMODE_PACKET) } },
            { REQ_TYPE.REQ_GET_LAST_WALLMODE, new[] { typeof(SC_VMG_WALLMODE_PACKET) } },
            { REQ_TYPE.REQ_SAVE_WALL_LAYOUT, new[] { typeof(SC_VMG_WALLLAYOUT_INFO_EX_PACKET) } },
            { REQ_TYPE.REQ_SAVE_WALL_TO_DEVICE, new[] { typeof(SC_VMG_WALLLAYOUT_INFO_EX_PACKET) } },
            { REQ_TYPE.REQ_GET_IP_WALL_DIR_PATH, new[] { typeof(SC_VMG_WALLLAYOUT_INFO_EX_PACKET) } },
            { REQ_TYPE.REQ_SET_SVM_DECODERSERVER, new[] { typeof(SC_VMG_WALLLAYOUT_INFO_EX_PACKET) } },
            { REQ_TYPE.REQ_SHOWOSD, new[] { typeof(SC_VMG_CONFIG_OSD_PACKET) } },
            { REQ_TYPE.SCREEN_GET, new[] { typeof(SC_VMG_WALLMODE_PACKET), typeof(SC_VMG_WALLLAYOUT_EX_PACKET), typeof(SC_VMG_WALL_INFO_EX_PACKET) } },
            { REQ_TYPE.REQ_CHANGELAYOUT, new[] { typeof(SC_VMG_MONITORLAYOUT_PACKET) } },
            { REQ_TYPE.REQ_CHANGELAYOUT_EX, new[] { typeof(SC_VMG_MONITORLAYOUT_EX_PACKET) } },
            { REQ_TYPE.GET_IMPORT_MONITOR_LAYOUT_INFO, new[] { typeof(SC_VMG_WALL_INFO_EX_PACKET), typeof(SC_VMG_MONITORLAYOUT_EX_PACKET) } },
            { REQ_TYPE.VMD_TILE_CONTROL, new[] { typeof(SC_VMG_FULLSCREEN_PACKET) } },
            { REQ_TYPE.VMD_CHANGE_OPTION, new[] { typeof(SC_VMD_OPTION_PACKET) } },
            { REQ_TYPE.SYSTEM_POWER_OFF, new[] { typeof(SC_VMG_POWER_SAVING_PACKET) } },
            { REQ_TYPE.CHANGED_WINDOW_DATA, new[] { typeof(SC_VMG_IPWALL_WINDOW_PACKET) } },
            { REQ_TYPE.EVENT_ALARM_RESET, new[] { typeof(SC_VMG_WALLMODE_PACKET), typeof(SC_VMG_MONITORLAYOUT_PACKET), typeof(SC_SHOW_CAMERA_PACKET), typeof(SC_VMG_WALLLAYOUT_INFO_EX_PACKET) } },
            { REQ_TYPE.GET_DEVICE_STATUS, new[] { typeof(SC_VMG_DEVICE_STATUS_PACKET) } },
            { REQ_TYPE.REGISTER_VMG, new[] { typeof(SC_REGISTER_DEVICE_PACKET) } },
            { REQ_TYPE.REQ_CONNECT_DECODERSERVER, new[] { typeof(SC_VMG_REGISTER_DECODER_PACKET) } },
            { REQ_TYPE.REQ_REGISTER, new Type[0] },
            { REQ_TYPE.DEVICE_SCAN, new[] { typeof(SC_DEVICE_AUTOSCAN_PACKET) } },
            { REQ_TYPE.DEVICE_AUTOSCAN, new[] { typeof(SC_DEVICE_AUTOSCAN_PACKET) } },
            { REQ_TYPE.DEVICE_SEARCH, new[] { typeof(SC_DEVICE_AUTOSCAN_PACKET) } },
        };

        private static readonly int HeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
        private static readonly Dictionary<Guid, SC_VMG_WALLMODE_PACKET> WallModes = new Dictionary<Guid, SC_VMG_WALLMODE_PACKET>();

        /// <summary>Listens on [COMMON] SVMS_PORT of the ini (else 19191), on VMGNIC where it is an address.</summary>
        public static void Start(string strIni)
        {
            int nPort = DEF_VALUE.DEFAULT_VMG_PORT;
            IPAddress address = IPAddress.Any;
            if (File.Exists(strIni))
            {
                foreach (string line in File.ReadAllLines(strIni))
                {
                    string[] kv = line.Split(new[] { '=' }, 2);
                    if (kv.Length != 2) continue;
                    int n;
                    IPAddress ip;
                    if (kv[0].Trim() == "SVMS_PORT" && int.TryParse(kv[1].Trim(), out n) && n > 0) nPort = n;
                    if (kv[0].Trim() == "VMGNIC" && IPAddress.TryParse(kv[1].Trim(), out ip)) address = ip;
                }
            }
            TcpListener listener = new TcpListener(address, nPort);
            try { listener.Start(); }
            catch (SocketException e)
            {
                Console.WriteLine("VMG can't listen on " + address + ":" + nPort + ": " + e.Message);
                return;
            }
            Console.WriteLine("VMG listening on " + address + ":" + nPort);
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                Console.WriteLine("VMM connected from " + client.Client.RemoteEndPoint);
                byte[] head = new byte[HeaderSize];
                while (ReadFull(stream, head, HeaderSize))
                {
                    SC_HEADER_PACKET header = SC_HEADER_PACKET.Read_BytesToHeader(head);
                    if (header.delimeter[0] != 'S' || header.delimeter[1] != 'V' || header.delimeter[2] != 'M' || header.delimeter[3] != 0 || header.nBodySize < 0)
                    {
                        Console.WriteLine("not an SVM packet: connection closed");
                        return;
                    }
                    byte[] body = new byte[header.nBodySize];
                    if (!ReadFull(stream, body, body.Length))
                        return;
                    byte[] answer = Answer(ref header, body);
                    byte[] packet = SC_HEADER_PACKET.Binary_StructuresToBytes(header, answer);
                    stream.Write(packet, 0, packet.Length);
                }
            }
        }

        private static bool ReadFull(Stream stream, byte[] buffer, int nLength)
        {
            for (int nRead = 0, n; nRead < nLength; nRead += n)
            {
                try { n = stream.Read(buffer, nRead, nLength - nRead); }
                catch (IOException) { return false; }
                if (n <= 0) return false;
            }
            return true;
        }

        /// <summary>Prints the request and sets the header's result; returns the answer's body.</summary>
        private static byte[] Answer(ref SC_HEADER_PACKET header, byte[] body)
        {
            REQ_TYPE nCommand = (REQ_TYPE)header.nCommand;
            string strCommand = nCommand + (header.nSubCommand != 0 ? "/" + (SUB_REQ_TYPE)header.nSubCommand : "");
            Type[] types;
            Type type = null;
            if (Bodies.TryGetValue(nCommand, out types))
                type = types.FirstOrDefault(t => Marshal.SizeOf(t) == body.Length);
            if (type == null && !(types != null && types.Length == 0 && body.Length == 0))
            {
                Console.WriteLine(strCommand + ": can't read it (" + body.Length + " bytes), answered " + RES_CODE.ERR_INVALID_PACKET_LENGTH);
                header.nResCode = (ushort)RES_CODE.ERR_INVALID_PACKET_LENGTH;
                return null;
            }
            object packet = type == null ? null : Read(body, type);
            Console.WriteLine(strCommand + (packet == null ? "" : " " + Format(packet)));
            header.nResCode = (ushort)RES_CODE.SUCCESS;
            switch (nCommand)
            {
                case REQ_TYPE.WALLMODE_ADD:
                    SC_VMG_WALLMODE_PACKET mode = (SC_VMG_WALLMODE_PACKET)packet;
                    lock (WallModes) WallModes[mode.m_WallUuid] = mode;
                    return body;
                case REQ_TYPE.REQ_GET_LAST_WALLMODE:
                    SC_VMG_WALLMODE_PACKET last;
                    lock (WallModes)
                        if (WallModes.TryGetValue(((SC_VMG_WALLMODE_PACKET)packet).m_WallUuid, out last)) return Write(last);
                    return body;
                case REQ_TYPE.GET_DEVICE_STATUS:
                    SC_VMG_DEVICE_STATUS_PACKET status = (SC_VMG_DEVICE_STATUS_PACKET)packet;
                    for (int i = 0; i < status.m_nLength && i < status.m_arrDevice.Length; i++)
                    {
                        CHANNEL_TYPE nType = status.m_arrDevice[i].m_nDeviceType;
                        status.m_arrDevice[i].m_nConnected = nType == CHANNEL_TYPE.CHANNEL_TYPE_VMS || nType == CHANNEL_TYPE.VMG ? UNIT_STATUS.CONNECT : UNIT_STATUS.DISCONNECT;
                    }
                    return Write(status);
                case REQ_TYPE.DEVICE_SCAN:
                case REQ_TYPE.DEVICE_AUTOSCAN:
                case REQ_TYPE.DEVICE_SEARCH:
                case REQ_TYPE.REQ_REGISTER:
                    return null;
                default:
                    return body;
            }
        }

        private static object Read(byte[] body, Type type)
        {
            IntPtr ptr = Marshal.AllocHGlobal(body.Length);
            try
            {
                Marshal.Copy(body, 0, ptr, body.Length);
                return Marshal.PtrToStructure(ptr, type);
            }
            finally { Marshal.FreeHGlobal(ptr); }
        }

        private static byte[] Write(object packet)
        {
            SC_HEADER_PACKET empty = new SC_HEADER_PACKET { delimeter = new byte[4] };
            byte[] whole = SC_HEADER_PACKET.Binary_StructuresToBytes(empty, packet);
            return whole.Skip(HeaderSize).ToArray();
        }

        /// <summary>The wall first, then every field that holds something (empty ones, and empty array entries, left out).</summary>
        private static string Format(object packet)
        {
            FieldInfo[] fields = packet.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
            FieldInfo wall = fields.FirstOrDefault(f => f.Name == "m_WallUuid");
            IEnumerable<string> values = fields.Where(f => f != wall && !IsEmpty(f.GetValue(packet))).Select(f => f.Name + "=" + Value(f.GetValue(packet)));
            return string.Join(" ", (wall != null ? new[] { "wall=" + wall.GetValue(packet) } : new string[0]).Concat(values));
        }

        private static string Value(object value)
        {
            Array arr = value as Array;
            if (arr != null)
                return "[" + string.Join(", ", arr.Cast<object>().Select((v, i) => IsEmpty(v) ? null : i + ":" + Value(v)).Where(s => s != null)) + "]";
            if (value is ValueType && !value.GetType().IsPrimitive && !value.GetType().IsEnum && !(value is Guid))
                return "{" + Format(value) + "}";
            return value.ToString();
        }

        private static bool IsEmpty(object value)
        {
            if (value == null) return true;
            if (value is string) return ((string)value).Length == 0;
            Array arr = value as Array;
            if (arr != null) return arr.Cast<object>().All(IsEmpty);
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is Guid)
                return value.Equals(Activator.CreateInstance(type));
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance).All(f => IsEmpty(f.GetValue(value)));
        }
    }
}
