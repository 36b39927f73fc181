/*
 * Runs a UDP broadcast discovery for one device type at a time. Start picks the channel type and a
 * time budget, arms a one-shot timer that broadcasts a marshalled CS_AUTOSCAN_PACKET to that
 * type's server port, and starts a thread that listens on a fixed client port and raises OnEvent
 * for each accepted reply. The timer callback and the receive thread share m_nRecvTimeOut: the
 * thread counts it down, and the timer uses it to cap how often it re-arms. Stop is also called
 * from Dispose and at the top of Start, and it halts the timer, the sockets and the thread.
 */
using CommonLib.Control;
using CommonLib.Network;
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;

namespace CommonLib
{
    public class AutoScanClient : IDisposable
    {
		/// <summary>
		/// Raised on the receive thread, not on the caller's thread, once for each accepted reply;
		/// each event carries one DeviceIpScan in m_lstData.
		/// </summary>
		public IManager.DeleOnEvent OnEvent;

		/// <summary>
		/// Selects the destination port for broadcasts and the sub-event type for replies; the
		/// timer callback and the receive thread read it after Start sets it.
		/// </summary>
		private CHANNEL_TYPE m_nChannelType;
		private Timer m_SendTimer;
        /// <summary>
        /// Number of times the timer has been re-armed in the current scan; Start resets it.
        /// </summary>
        private int m_nSendCount;

		private Thread m_RecvThread;
        /// <summary>
        /// Remaining receive time in milliseconds, which also serves as the receive loop's run
        /// flag. Stop sets it to 0 and the thread leaves at its next check, which comes roughly
        /// every 100 ms because of the receive timeout.
        /// </summary>
        private int m_nRecvTimeOut;
        
        private Socket m_SendSock;
        private Socket m_RecvSock;

        //*----------------------------------------------------------------------------
		/// <summary>
		/// 생성자 함수.
		/// </summary>
		//*----------------------------------------------------------------------------
		public AutoScanClient()
		{
		}

		//*----------------------------------------------------------------------------
		/// <summary>
		/// Dispose 함수.
		/// </summary>
		//*----------------------------------------------------------------------------
		public void Dispose()
		{
			Stop();
		}

		//*----------------------------------------------------------------------------
		/// <summary>
		/// AutoScan 시작 함수.
        /// Management server, Media gateway, Transaction server의 AutoScan은 동시에 사용할 수 없다.
		/// </summary>
        /// <param name="nUnitType">장비 타입</param>
        /// <param name="nTimeOut">타임 아웃</param>
		//*----------------------------------------------------------------------------
        public void Start(CHANNEL_TYPE nUnitType, int nTimeOut)
		{
			// Stop leaves m_SendTimer null, so a fresh timer is created below for every scan, and
			// any previous receive thread has ended or been aborted before the new one starts.
			Stop();

            m_nChannelType = nUnitType;
            m_nRecvTimeOut = nTimeOut;

            if (m_SendTimer == null)
            {
                // Created with a zero due time and zero period, so each firing is one-shot and the
                // callback re-arms the timer itself.
                m_SendTimer = new Timer(OnTimer_SendAutoScan, this, 0, 0);
            }

            m_nSendCount = 0;
            // Schedules the first broadcast almost at once (1 ms).
            m_SendTimer.Change(1, 0);

            // Management server, Media gateway와 Transaction server 검색하는 port가 다르므로
            // 함수내에서 검사 할 필요없이 한 Thread에서 수신 받는다.
            if (m_RecvThread == null || !m_RecvThread.IsAlive)
            {
                m_RecvThread = new Thread(new ParameterizedThreadStart(Thread_ReceiveAutoScan));
                m_RecvThread.Start();
            }
        }


		//*----------------------------------------------------------------------------
		/// <summary>
		///  AutoScan 중단 함수.
		/// </summary>
		//*----------------------------------------------------------------------------
		public void Stop()
		{
			// Disposing with a wait handle and blocking until it is signalled makes Stop wait for
			// any callback already running, so no send is in progress when the send socket is
			// closed below.
			if (m_SendTimer != null)
			{
				Timer timer = m_SendTimer;
				// Cleared before disposing, so a running callback sees null in its finally block
				// and does not re-arm the timer.
				m_SendTimer = null;
				WaitHandle handle = new AutoResetEvent(false);
				timer.Dispose(handle);
				handle.WaitOne(Timeout.Infinite, false);
                handle.Close();
			}
            m_SendTimer = null;

            if (m_SendSock != null)
            {
                m_SendSock.Close();
            }
            m_SendSock = null;


            // Zero ends the receive loop's while condition; the thread then gets one second to
            // exit before it is aborted.
            m_nRecvTimeOut = 0;
            if (m_RecvThread != null)
            {
                if (!m_RecvThread.Join(1000) && m_RecvThread.IsAlive)
                {
                    m_RecvThread.Abort();
                    m_RecvThread.Join();
                }
                m_RecvThread = null;
            }
            
            // Closed after the thread has stopped; the thread also closes and clears this socket
            // itself in its finally block.
            if (m_RecvSock != null)
            {
                m_RecvSock.Close();
            }
            m_RecvSock = null;
        }


		/// <summary>
		/// Timer callback that sends one broadcast and then decides whether to fire again. Send
		/// errors are only traced, so a failed send still counts toward the re-arm limit.
		/// </summary>
		private void OnTimer_SendAutoScan(object state)
		{
            try
            {
                Send_AutoScanPacket(m_nChannelType);
            }
            catch(Exception e) 
            {
                Trace.WriteLine("[EXCEPTION] AutoScanClient.OnTimer_SendAutoScan : " + e.Message);
            }
            finally
            {
                Timer timer = m_SendTimer;
                if (timer != null)
                {
                    const int PERIOD = 2000;
                    // The limit is recomputed on every firing from the remaining receive time,
                    // which the receive thread keeps lowering. With 10000 ms left the limit is 5,
                    // and the timer is disarmed once m_nSendCount reaches it. A budget under 2000
                    // ms gives a limit of 0, so the timer does not re-arm.
                    int nLimitSendCount = (m_nRecvTimeOut / PERIOD);

                    if (m_nSendCount < nLimitSendCount)
                    {
                        m_nSendCount++;

                        // ObjectDisposedException is ignored because Stop may dispose the timer
                        // between the null check and this call.
                        try { timer.Change(PERIOD, 0); } catch (ObjectDisposedException) { }
                    }
                    else
                    {
                        try { timer.Change(Timeout.Infinite, 0); } catch (ObjectDisposedException) { }
                    }
                }
            }
		}

		//*-------+---------+---------+---------+---------+---------+---------+---------+
		/// <summary>
        /// AustoScan 패킷 송신 함수.
		/// </summary>
		/// <param name="nChType">채널 타입</param>
		//*-------+---------+---------+---------+---------+---------+---------+---------+
        private void Send_AutoScanPacket(CHANNEL_TYPE nChType)
        {
            //
            // Send
            //
            if(m_SendSock == null)
            {
                // Created lazily on the first send and kept for later sends; Broadcast must be
                // enabled before sending to IPAddress.Broadcast.
                m_SendSock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                m_SendSock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
            }

		    CS_AUTOSCAN_PACKET packet = new CS_AUTOSCAN_PACKET();
            IPEndPoint ipep = null;

            // Each supported channel type gets its own server port; any other type returns without
            // sending, and the timer still re-arms.
            if (nChType == CHANNEL_TYPE.MANAGEMENT_SERVER)
            {
                packet.m_nUnitType = CHANNEL_TYPE.MANAGEMENT_SERVER;
                ipep = new IPEndPoint(IPAddress.Broadcast, (int)DEF_VALUE.AUTOSCAN_SERVER_SM_PORT);
            }
            else if (nChType == CHANNEL_TYPE.MEDIA_GATEWAY)
            {
                packet.m_nUnitType = CHANNEL_TYPE.MEDIA_GATEWAY;
                ipep = new IPEndPoint(IPAddress.Broadcast, (int)DEF_VALUE.AUTOSCAN_SERVER_MG_PORT);
            }
            else if (nChType == CHANNEL_TYPE.TRANSACTION_SERVER)
            {
                packet.m_nUnitType = CHANNEL_TYPE.TRANSACTION_SERVER;
                ipep = new IPEndPoint(IPAddress.Broadcast, (int)DEF_VALUE.AUTOSCAN_SERVER_TS_PORT);
            }
            else return;
            

            // The struct is copied through an unmanaged buffer of its marshalled size to get its
            // marshalled byte layout.
            int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(CS_AUTOSCAN_PACKET));
            Byte[] buffer = new byte[size];

            // struct to byte[]
            IntPtr _StructPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size); 
            System.Runtime.InteropServices.Marshal.StructureToPtr(packet, _StructPtr, false); 
            System.Runtime.InteropServices.Marshal.Copy(_StructPtr, buffer, 0, size); 
            System.Runtime.InteropServices.Marshal.FreeHGlobal(_StructPtr); 

            m_SendSock.SendTo(buffer, ipep);
		}

		//*-------+---------+---------+---------+---------+---------+---------+---------+
		/// <summary>
		/// AutoScan 패킷 수신 쓰레드 함수.
		/// </summary>
		//*-------+---------+---------+---------+---------+---------+---------+---------+
		public void Thread_ReceiveAutoScan(object state)
        {
            try
            {
                // GetTickCount counts milliseconds; the uint subtraction below stays correct when
                // the counter wraps around.
                uint dwStartTick = Win32API.GetTickCount();
                uint dwCurTick = 0;

                // socket create
                if (m_RecvSock != null)
                {
                    m_RecvSock.Close();
                }

                // Replies for every channel type arrive on this one client port.
                IPEndPoint ipep = new IPEndPoint(IPAddress.Any, (int)DEF_VALUE.AUTOSCAN_CLIENT_MG_PORT);
                m_RecvSock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // ReuseAddress is set before Bind so binding the fixed client port is not refused
                // while another socket uses it.
                m_RecvSock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                m_RecvSock.Bind(ipep);
                // A 100 ms receive timeout keeps ReceiveFrom from blocking for long, so the loop
                // rechecks m_nRecvTimeOut regularly.
                m_RecvSock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 100);

                // receive
                DeviceIpScan ipscan = null;

                EventObj evt = null;

                while (m_nRecvTimeOut > 0)
                {
                    dwCurTick = Win32API.GetTickCount();

                    if ((ipscan = Receive_AutoScanPacket()) != null)
                    {
                        if(CheckIpScanInfo(ipscan) == false)
                        {
                            // continue skips the tick bookkeeping, but dwStartTick is not advanced
                            // either, so the elapsed time is still subtracted on the next full
                            // pass.
                            continue;
                        }

                        if (m_nChannelType == CHANNEL_TYPE.MANAGEMENT_SERVER)
                        {
                            evt = new EventObj(EVENT_TYPE.DEVICE_AUTOSCAN, SUB_EVENT_TYPE.MGMT_SERVER);
                        }
                        else if (m_nChannelType == CHANNEL_TYPE.MEDIA_GATEWAY)
                        {
                            evt = new EventObj(EVENT_TYPE.DEVICE_AUTOSCAN, SUB_EVENT_TYPE.MEDIA_GATEWAY);
                        }
                        else if (m_nChannelType == CHANNEL_TYPE.TRANSACTION_SERVER)
                        {
                            evt = new EventObj(EVENT_TYPE.DEVICE_AUTOSCAN, SUB_EVENT_TYPE.TRANSACTION_SERVER);
                        }
                        else
                        {
                            // An unknown channel type ends the loop; the finally block then zeroes
                            // the timeout and closes the socket.
                            break;
                        }

                        evt.m_lstData.Add(ipscan);

                        if (OnEvent != null)
                        {
                            OnEvent(evt);
                        }
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }

                    // Subtracts the milliseconds since the previous pass; for example, ticks of
                    // 5000 and then 5120 take 120 from the budget.
                    m_nRecvTimeOut -= (int)(dwCurTick - dwStartTick);
                    dwStartTick = dwCurTick;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("[EXCEPTION] AutoScanClient.Thread_ReceiveAutoScan : " + e.Message);
            }
            finally
            {
                // Zeroing the timeout here also lowers the timer's re-arm limit to 0, so
                // broadcasting stops once this thread ends.
                m_nRecvTimeOut = 0;

                if (m_RecvSock != null)
                {
                    m_RecvSock.Close();
                }
                m_RecvSock = null;
            }
        }


        //*-------+---------+---------+---------+---------+---------+---------+---------+
        /// <summary>
        /// AutoScan 패킷 수신 함수.
        /// </summary>
        //*-------+---------+---------+---------+---------+---------+---------+---------+
        private DeviceIpScan Receive_AutoScanPacket()
        {
            IPEndPoint ipep = new IPEndPoint(IPAddress.Any, (int)DEF_VALUE.AUTOSCAN_CLIENT_MG_PORT);
            EndPoint endpoint = ipep;

            Byte[] buffer = new Byte[1500];
            DeviceIpScan ipscan = null;

            try
            {
                int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(CS_AUTOSCAN_PACKET));

                // timeout 되면 exception 발생되므로 0이 return 되지는 않음.
                int nLength = m_RecvSock.ReceiveFrom(buffer, ref endpoint);
                // Datagrams longer than the packet struct are dropped. Shorter ones are accepted,
                // and size bytes are still copied from the 1500-byte buffer, so the tail comes
                // from its zero-filled remainder.
                if (nLength > size)
                {
                    return null;
                }

                // byte[] to struct
                IntPtr allocPoint = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
                System.Runtime.InteropServices.Marshal.Copy(buffer, 0, allocPoint, size);

                CS_AUTOSCAN_PACKET pkt = (CS_AUTOSCAN_PACKET)System.Runtime.InteropServices.Marshal.PtrToStructure(allocPoint, typeof(CS_AUTOSCAN_PACKET));
                System.Runtime.InteropServices.Marshal.FreeHGlobal(allocPoint);

                ipscan = new DeviceIpScan();
                ipscan.m_nUnitType = pkt.m_nUnitType;
                ipscan.m_nPort = (ushort)pkt.m_nPort;
                ipscan.ParentUuid = pkt.m_ParentUuid;
                ipscan.Uuid = pkt.m_Uuid;
                ipscan.m_strMACAddress = pkt.m_strMACAddress;
                ipscan.m_strIPAddress = pkt.m_strIPAddress;
                ipscan.m_strGateway = pkt.m_strGatewayAddress;
                ipscan.m_strSubnetMask = pkt.m_strSubnetMask;
            }
            catch (SocketException se)
            {
                // Timeouts are the normal idle case under the 100 ms receive timeout and are not
                // traced; every failure returns null, which the loop treats as no packet.
                if (se.SocketErrorCode != SocketError.TimedOut)
                {
                    Trace.WriteLine("[EXCEPTION] AutoScanClient.Receive_AutoScanPacket : " + se.Message);
                }
                return null;
            }
            catch (Exception e)
            {
                Trace.WriteLine("[EXCEPTION] AutoScanClient.Receive_AutoScanPacket : " + e.Message);
                return null;
            }

            return ipscan;
        }

        /// <summary>
        /// Accepts any reply whose IP address is not loopback. A loopback reply is accepted only if
        /// the local MAC list is empty, if its MAC matches the configured MacAddress ignoring case,
        /// or if it equals one of the listed MACs exactly, with case counting.
        /// </summary>
        private bool CheckIpScanInfo(DeviceIpScan scan)
        {
            if (scan.m_strIPAddress != "127.0.0.1")
            {
                return true;
            }

            List<string> sList = CommUtil.GetMacAddressList();
            string strMac = "";

            if (sList.Count == 0)
            {
                return true;
            }

            strMac = SystemConfig.GetValue("MacAddress", "");
            if(strMac.Length != 0 && strMac.ToUpper() == scan.m_strMACAddress.ToUpper())
            {
                return true;
            }
            
            foreach (var str in sList)
            {
                if(str == scan.m_strMACAddress)
                {
                    return true;
                }
            }
           
            return false;
        }
    }


}
