/*
 * Answers UDP autoscan broadcasts so that clients on the network can discover this VMD agent.
 * DoWork binds a receive socket to the server autoscan port and posts one asynchronous receive.
 * Each completion in ReceiveDataPacket hands the buffer to OnResponseEx and then posts the next
 * receive, so one receive is pending at a time. OnResponseEx unmarshals the request into
 * CS_AUTOSCAN_PACKET and ignores it unless its unit type is SVM. It then fills in this host's MAC,
 * IP address and port from the registry and network adapters, and broadcasts the structure back on
 * the client port through a separate broadcast-enabled socket. RequestStop or Release close both
 * sockets, which ends the receive loop.
 */
namespace DllVmdAgentMan
{
    using CommonLib;
    using CommonLib.Channels;
    using CommonLib.Network;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.InteropServices;

    internal class IPAutoScanServer : IDisposable
    {
        /// <summary>
        /// Size of each receive buffer, so at most 1024 bytes of a datagram are read per receive.
        /// </summary>
        private const int DATA_PACKET_SIZE = 0x400;
        /// <summary>
        /// Bound to the server autoscan port in DoWork and used only to receive requests.
        /// </summary>
        private Socket m_RecvSock;
        /// <summary>
        /// Unbound socket used only to send replies; Broadcast is enabled below so SendTo the
        /// broadcast address is allowed.
        /// </summary>
        private Socket m_SendSock;

        public IPAutoScanServer()
        {
            this.m_RecvSock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // ReuseAddress lets the bind in DoWork share the autoscan port with other sockets on
            // the host.
            this.m_RecvSock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            this.m_SendSock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            this.m_SendSock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
        }

        ~IPAutoScanServer()
        {
        }

        public void Dispose()
        {
            this.Release();
        }

        public void DoWork()
        {
            // Listens on every local interface; remoteEP starts as the same endpoint because
            // BeginReceiveFrom needs an initialized EndPoint by ref, and the sender's address is
            // read later in ReceiveDataPacket.
            IPEndPoint localEP = new IPEndPoint(IPAddress.Any, (int)DEF_VALUE.AUTOSCAN_SERVER_VMD_PORT);
            EndPoint remoteEP = localEP;
            try
            {
                this.m_RecvSock.Bind(localEP);
                byte[] buffer = new byte[DATA_PACKET_SIZE];
                // Returns at once; the buffer is passed as async state so ReceiveDataPacket can
                // read the datagram from it.
                this.m_RecvSock.BeginReceiveFrom(buffer, 0, DATA_PACKET_SIZE, SocketFlags.None, ref remoteEP, new AsyncCallback(this.ReceiveDataPacket), buffer);
            }
            catch (SocketException exception)
            {
                if ((exception.SocketErrorCode == SocketError.OperationAborted) && (exception.NativeErrorCode == 0x3e3))
                {
                    this.m_RecvSock.Close();
                }
            }
        }

        /// <summary>
        /// Resolves the IP address to advertise from the registry value VMDNIC. With "Any Address"
        /// it picks an adapter address. A value containing a dot is used as given. Any other value
        /// is treated as a MAC and converted through GetIPAddressFromMac. Returns false when the
        /// registry value is missing or empty.
        /// </summary>
        private bool GetAddressInfo(ref string ipAddress)
        {
            string nic = "";
            string addr = "";
            if (CommonLib.CommUtil.GetRegValue("SVM(VMD)\\VMDNIC", ref nic) && (nic.Length > 0))
            {
                if ((nic == "Any Address") || (nic.Length == 0))
                {
                    addr = "127.0.0.1";
                    List<string> ipAddressList = CommUtil.GetIPAddressList();
                    for (int i = 0; ipAddressList.Count > i; i++)
                    {
                        addr = ipAddressList[i];
                        ipAddress = addr;
                        if (addr != "0.0.0.0")
                        {
                            break;
                        }
                    }
                }
                else if (nic.Contains("."))
                {
                    List<string> ipAddressList = CommUtil.GetIPAddressList();
                    if ((ipAddressList.Count == 0) && (nic != "127.0.0.1"))
                    {
                        return false;
                    }
                    ipAddress = nic;
                }
                else
                {
                    addr = CommUtil.GetIPAddressFromMac(nic);
                    ipAddress = addr;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        private bool GetSMOID(ref byte[] btOID)
        {
            DataCenter dc = DataCenter.GetInstance();

            var lstUnitDefine = dc.GetChannelList(CHANNEL_TYPE.PACKETSERVER);
            if (lstUnitDefine.Count == 0) return false;

            foreach (var unitDefine in lstUnitDefine)
            {
                var chInfo = (BaseComponent)unitDefine;
            }

            return true;
        }

        /// <summary>
        /// Builds the 10-byte OID from the host MAC and returns the MAC text. The MAC comes from
        /// the registry. If none is stored, the first adapter MAC is used, or failing that a random
        /// one. The chosen value is written back so later calls report the same value.
        /// </summary>
        private bool GetVMDOID(ref byte[] mgOID, ref string macAddress)
        {
            string macAddr = "";
            if (!CommonLib.CommUtil.GetRegValue("SVM(VMD)\\MACAddress", ref macAddr) || (macAddr.Length == 0))
            {
                List<string> macAddressList = CommonLib.CommUtil.GetMacAddressList();
                if (macAddressList.Count > 0)
                {
                    CommonLib.CommUtil.SetRegValue("SVM(VMD)\\MACAddress", macAddressList[0]);
                    macAddr = macAddressList[0];
                }
                else
                {
                    Random random = new Random();
                    // Each random byte comes from Random.Next(0, 0xff), giving 0 to 254, formatted
                    // as two lowercase hex digits.
                    macAddr = string.Format("{0:x02}:{1:x02}:{2:x02}:{3:x02}:{4:x02}:{5:x02}", new object[] { random.Next(0, 0xff), random.Next(0, 0xff), random.Next(0, 0xff), random.Next(0, 0xff), random.Next(0, 0xff), random.Next(0, 0xff) });
                    CommonLib.CommUtil.SetRegValue("SVM(VMD)\\MACAddress", macAddr);
                }
            }
            macAddress = macAddr;
            mgOID[0] = 0;
            // After the colons are removed the text must hold at least 12 hex digits and mgOID at
            // least 10 elements, else Substring, byte.Parse or the index throws; for example
            // 00:1a:2b:3c:4d:5e gives OID 00 00 1a 2b 3c 4d 5e 01 00 00.
            macAddr = macAddr.Replace(":", "");
            mgOID[1] = byte.Parse(macAddr.Substring(0, 2), NumberStyles.HexNumber);
            mgOID[2] = byte.Parse(macAddr.Substring(2, 2), NumberStyles.HexNumber);
            mgOID[3] = byte.Parse(macAddr.Substring(4, 2), NumberStyles.HexNumber);
            mgOID[4] = byte.Parse(macAddr.Substring(6, 2), NumberStyles.HexNumber);
            mgOID[5] = byte.Parse(macAddr.Substring(8, 2), NumberStyles.HexNumber);
            mgOID[6] = byte.Parse(macAddr.Substring(10, 2), NumberStyles.HexNumber);
            mgOID[7] = 1;
            mgOID[8] = 0;
            mgOID[9] = 0;
            return true;
        }

        /// <summary>
        /// Builds and broadcasts the reply to one request datagram; any exception, such as a
        /// failing parse or send, is logged and no reply is sent.
        /// </summary>
        private void OnResponseEx(byte[] abytData)
        {
            try
            {
                // Only the first SizeOf(CS_AUTOSCAN_PACKET) bytes of the buffer are read, so
                // trailing bytes of a longer datagram are ignored; the unmanaged copy exists
                // because PtrToStructure works on a pointer.
                int nRecvSize = Marshal.SizeOf(typeof(CS_AUTOSCAN_PACKET));
                IntPtr ptr = Marshal.AllocHGlobal(nRecvSize);
                Marshal.Copy(abytData, 0, ptr, nRecvSize);
                CS_AUTOSCAN_PACKET structure = (CS_AUTOSCAN_PACKET)Marshal.PtrToStructure(ptr, typeof(CS_AUTOSCAN_PACKET));
                Marshal.FreeHGlobal(ptr);

                // Requests for any other unit type get no reply.
                if ((ushort)structure.m_nUnitType != (ushort)UNIT_TYPE.SVM)
                {
                    return;
                }

                byte[] mgOID = new byte[10];
                // The reply reuses the request structure, overwriting its MAC, IP address and port
                // fields in place.
                GetVMDOID(ref mgOID, ref structure.m_strMACAddress);
                if (!this.GetAddressInfo(ref structure.m_strIPAddress))
                {
                    Trace.WriteLine("[ERROR] VMD Autoscan Broadcast : Failed GetAddressInfo");
                    return;
                }
                // The advertised port comes from the registry value VMDPort, falling back to
                // DEFAULT_VMD_PORT when it cannot be read.
                if (!CommUtil.GetRegValue("SVM(VMD)\\VMDPort", ref structure.m_nPort))
                {
                    structure.m_nPort = DEF_VALUE.DEFAULT_VMD_PORT;
                }
                structure.m_strGatewayAddress = "";
                structure.m_strSubnetMask = "";

                // The reply goes to the limited broadcast address on the client port, not to the
                // requester's own address.
                IPEndPoint remoteEP = new IPEndPoint(IPAddress.Broadcast, (int)DEF_VALUE.AUTOSCAN_CLIENT_VMD_PORT);
                int nSize = Marshal.SizeOf(typeof(CS_AUTOSCAN_PACKET));
                byte[] destination = new byte[nSize];
                IntPtr pDest = Marshal.AllocHGlobal(nSize);
                // fDeleteOld is false because pDest is freshly allocated memory holding no earlier
                // structure.
                Marshal.StructureToPtr(structure, pDest, false);
                Marshal.Copy(pDest, destination, 0, nSize);
                Marshal.FreeHGlobal(pDest);
                this.m_SendSock.SendTo(destination, remoteEP);
            }
            catch (Exception exception)
            {
                Trace.WriteLine("[EXCEPTION] DllVmdAgentMan.IPAutoScanServer.OnResponseEx : " + exception.Message);
            }
        }

        /// <summary>
        /// Closes both sockets and clears the fields; the null checks make a second call do
        /// nothing.
        /// </summary>
        public void Release()
        {
            if (this.m_RecvSock != null)
            {
                this.m_RecvSock.Close();
            }
            this.m_RecvSock = null;
            if (this.m_SendSock != null)
            {
                this.m_SendSock.Close();
            }
            this.m_SendSock = null;
        }

        /// <summary>
        /// Completion callback for each receive: it finishes the receive, logs the sender, answers,
        /// then posts the next receive with a fresh buffer.
        /// </summary>
        private void ReceiveDataPacket(IAsyncResult iar)
        {
            byte[] asyncState = (byte[])iar.AsyncState;
            IPEndPoint remoteEP = new IPEndPoint(IPAddress.Any, (int)DEF_VALUE.AUTOSCAN_SERVER_VMD_PORT);
            EndPoint endPoint = remoteEP;
            try
            {
                this.m_RecvSock.EndReceiveFrom(iar, ref endPoint);
                Trace.WriteLine(string.Format("[REQ] SVM(VMD) Autoscan from IP({0}), Port({1})", ((IPEndPoint)endPoint).Address, ((IPEndPoint)endPoint).Port));
                // OnResponseEx catches its own exceptions, so a bad request does not stop the
                // loop.
                this.OnResponseEx(asyncState);
                byte[] buffer = new byte[DATA_PACKET_SIZE];
                // The receive is re-armed only after the reply is sent, so requests are handled
                // one at a time; an exception before this line leaves no receive pending and the
                // server stops listening.
                this.m_RecvSock.BeginReceiveFrom(buffer, 0, DATA_PACKET_SIZE, SocketFlags.None, ref endPoint, new AsyncCallback(this.ReceiveDataPacket), buffer);
            }
            catch (SocketException exception)
            {
                if ((exception.SocketErrorCode == SocketError.OperationAborted) && (exception.NativeErrorCode == 0x3e3))
                {
                    this.m_RecvSock.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Closes both sockets without clearing the fields; the pending receive then completes with
        /// an error and ReceiveDataPacket returns without posting another.
        /// </summary>
        public void RequestStop()
        {
            this.m_RecvSock.Close();
            this.m_SendSock.Close();
        }
    }
}
