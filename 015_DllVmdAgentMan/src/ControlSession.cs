/*
 * Handles one control connection from an SVM peer. IsDoneRecvPacket frames the incoming byte
 * stream by a fixed-size header whose body size is bounded, and OnReceived passes each complete
 * packet to ExecuteCommandOne. ExecuteCommandOne unmarshals the body struct chosen by command and
 * sub-command and turns it into an EventObj for the manager's event callback; for some commands it
 * also queues a RequestObj in m_ReqQueue. The manager answers later through OnResponse, which
 * builds and sends a reply packet, and it can look up queued requests through PopRequest. Packets
 * whose handling returns SVM_PRECOMM_ERROR are held back and replayed on the first successful
 * AGENT_LIVE_CHECK passed to Request.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net.Security;
using NetworkLib;
using CommonLib;
using CommonLib.NetworkSVM;
using CommonLib.Network;
using IManager = CommonLib.IManager;
using System.Runtime.InteropServices;
using System.Diagnostics;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.SVM;


namespace DllVmdAgentMan
{
    /// <summary>
    /// A BaseSession of type SESSION_TYPE_SVM. Its receive overrides decode control commands, and
    /// its public Request, OnResponse, OnEvent and PopRequest methods are the entry points for
    /// outgoing traffic and for looking up queued requests.
    /// </summary>
    class ControlSession : BaseSession
    {
        /// <summary>
        /// Callbacks supplied by the constructor. Every command case in ExecuteCommandOne hands its
        /// EventObj to Fire_OnEvent, and the int that Fire_OnEvent returns becomes that command's
        /// result code.
        /// </summary>
        IManager.DeleOnResponse Fire_OnResponse = null;
        IManager.DeleOnEvent Fire_OnEvent = null;
        
        /// <summary>
        /// Holds RequestObjs for commands that expect a later answer, so PopRequest can find them
        /// by sequence ID or by camera UUID and monitor index. OnDisConnected clears it.
        /// </summary>
        RequestQueue m_ReqQueue = null;
        /// <summary>
        /// Becomes true on the first successful AGENT_LIVE_CHECK seen by Request. This class only
        /// ever sets it to true, so later live checks do not replay preCommQueue again.
        /// </summary>
        bool m_bIsPreCommExecuted = false;
        /// <summary>
        /// Packets whose handling returned SVM_PRECOMM_ERROR, kept in arrival order until
        /// ExecutePreCommandQueueFromVMG replays them.
        /// </summary>
        Queue<RecvPacket> preCommQueue = new Queue<RecvPacket>();
        /// <summary>
        /// Upper bound for header.nBodySize, computed once when the type is initialised.
        /// IsDoneRecvPacket closes the session for any larger body.
        /// </summary>
        static readonly int m_nMaxBodySize = GetMaxBodySize();

        /// <summary>
        /// Returns the largest unmarshalled size among the thirteen body structs that
        /// ExecuteCommandOne reads. No valid command body can be longer than this value.
        /// </summary>
        private static int GetMaxBodySize()
        {
            Type[] types = { typeof(SC_SVM_LOGIN_PACKET), typeof(SC_REGISTER_DEVICE_PACKET), typeof(SC_SHOW_CAMERA_VMD_PACKET),
                             typeof(SC_SHOWLAYOUT_PACKET), typeof(SC_SHOWCUSTOM_LAYOUT_PACKET), typeof(SC_CHANGE_PATTERN_PACKET),
                             typeof(SC_CONFIG_OSD_VMD_PACKET), typeof(SC_VMDOPTION_PACKET), typeof(SC_VMD_FULLSCREEN_PACKET),
                             typeof(SC_VMD_MERGE_PACKET), typeof(SC_PLAYBACK_CAMERA_VMD_PACKET),
                             typeof(SC_VMD_PLAYBACK_DISPLAY_PACKET), typeof(SC_VMD_PLAYBACK_CONTROL_PACKET) };
            // Marshal.SizeOf gives the unmanaged layout size, which is the number of bytes each
            // case later copies out of the buffer. Example: if the structs measured 120, 4,000 and
            // 900 bytes, nMax ends at 4,000, and a body of 4,001 bytes would be rejected.
            int nMax = 0;
            foreach (Type t in types)
                nMax = Math.Max(nMax, Marshal.SizeOf(t));
            return nMax;
        }

        /// <summary>
        /// Constructor that stores a plain socket directly. Both constructors mark the session as
        /// SVM, keep the two callbacks, create a request queue bound to the DataCenter instance and
        /// set m_bThreadPool to false.
        /// </summary>
        public ControlSession(Socket Sock, IManager.DeleOnResponse _OnResponse, IManager.DeleOnEvent _OnEvent)
        {
            this.m_nSessType = (uint)SESSION_TYPE.SESSION_TYPE_SVM;
            this.m_Sock = Sock;

            this.Fire_OnResponse = _OnResponse;
            this.Fire_OnEvent = _OnEvent;

            // The queue is created per session, so requests from different SVM connections are
            // never mixed together.
            this.m_ReqQueue = new RequestQueue(DataCenter.GetInstance());
            m_bThreadPool = false;
        }

        /// <summary>
        /// Constructor for a TLS connection. The socket and SslStream go to the base constructor as
        /// a TCP server session instead of being assigned here.
        /// </summary>
        public ControlSession(Socket sock, IManager.DeleOnResponse _OnResponse, IManager.DeleOnEvent _OnEvent, SslStream stream)
            : base(sock, stream, PROTOCOL_TYPE.PROTOCOL_TCP_SERVER)
        {
            this.m_nSessType = (uint)SESSION_TYPE.SESSION_TYPE_SVM;
            this.Fire_OnResponse = _OnResponse;
            this.Fire_OnEvent = _OnEvent;

            this.m_ReqQueue = new RequestQueue(DataCenter.GetInstance());
            m_bThreadPool = false;
        }

        /// <summary>
        /// Called by the base receive path to decide whether packet holds a whole frame. A frame is
        /// the header followed by header.nBodySize body bytes. The method returns true only once
        /// all of those bytes are present, and it records the frame size in PacketLength.
        /// </summary>
        protected override bool IsDoneRecvPacket(RecvPacket packet)
        {
            int nSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));

            // Until the whole header has arrived, nBodySize cannot be read, so the method waits
            // for more data.
            if (packet.RecvLength < nSize)
                return false;

            try
            {
                // A header that fails the delimiter or size checks ends the connection at once,
                // since there is no way to find the next frame boundary in the stream.
                SC_HEADER_PACKET header = SC_HEADER_PACKET.Read_BytesToHeader(packet.Buffer);

                //check delimeter
                if (header.delimeter[0] != 'S' || header.delimeter[1] != 'V' ||
                    header.delimeter[2] != 'M' || header.delimeter[3] != 0x00)
                {
                    //패킷 이상이므로 세션 종료
                    this.Close();
                    return false;
                }

                // The negative test implies nBodySize is signed. Bounding it by m_nMaxBodySize
                // stops a bad header from making the session grow its buffer without limit at the
                // next step.
                if (header.nBodySize < 0 || header.nBodySize > m_nMaxBodySize)
                {
                    //패킷 이상이므로 세션 종료
                    this.Close();
                    return false;
                }

                // Body not complete yet. Example with header size H: nBodySize 100 and RecvLength
                // H+40 means the method returns false and waits for more data.
                if (packet.RecvLength < nSize + header.nBodySize)
                {
                    // Grows the expected packet length to H+nBodySize so the receive buffer can
                    // hold the whole frame. It is only raised, never lowered.
                    if (packet.Length < nSize + header.nBodySize)
                        packet.Length = nSize + header.nBodySize;

                    return false;
                }

                // Marks where this frame ends inside the received bytes.
                packet.PacketLength = nSize + header.nBodySize;
            }
            catch (Exception)
            {
                // A parse exception is treated as an incomplete frame: the method returns false
                // without closing the session.
                return false;
            }

            return true;
        }

        public override void OnConnected(int nErrCode, object state)
        {
            Trace.WriteLine(String.Format("[LOG] DllVmdAgentMan.OnConnected() : IP({0}:{1}), Err({2})", m_strAddress, m_nPort, nErrCode));
        }

        /// <summary>
        /// Logs the peer, then drops every queued request, so responses that arrive after a
        /// reconnect cannot match requests from the old connection.
        /// </summary>
        public override void OnDisConnected()
        {
            Trace.WriteLine(String.Format("[LOG] DllVmdAgentMan.OnDisConnected() : IP({0}:{1})", m_strAddress, m_nPort));

            if (m_ReqQueue != null)
            {
                m_ReqQueue.Clear();
            }
        }

        /// <summary>
        /// Entry point for each complete frame. The result code from ExecuteCommandOne decides the
        /// follow-up: CONNECT_ERR closes the session, SVM_PRECOMM_ERROR defers the packet, and any
        /// other code needs no further action here.
        /// </summary>
        public override void OnReceived(RecvPacket packet)
        {
            SC_HEADER_PACKET header = SC_HEADER_PACKET.Read_BytesToHeader(packet.Buffer);

            int result = 0;
            result = ExecuteCommandOne(packet);
                
           switch(result)
            {
                    case (int)RES_CODE.CONNECT_ERR:
                    this.Close();
                     break;
                     case (int)RES_CODE.SVM_PRECOMM_ERROR:
                     // The RecvPacket object itself is kept, so its Buffer must stay valid until
                     // ExecutePreCommandQueueFromVMG runs.
                     preCommQueue.Enqueue(packet);
                     break;
                    }
        }

        //vmd agent VMG에 접속하였을 때 precommqueue에 담았던 명령을 먼저 실행
        private void ExecutePreCommandQueueFromVMG()
        {
            // Replays deferred packets in arrival order through the same decoder.
            // ExecuteCommandOne never touches preCommQueue, so enumerating the queue while calling
            // it is allowed.
            foreach (var item in preCommQueue)
            {
                RecvPacket packet = item;
                this.ExecuteCommandOne(packet);

            }

            // The queue is emptied after the replay whatever each call returned, so a packet that
            // fails again is not kept for another try.
            preCommQueue.Clear();
        }
        

        /// <summary>
        /// Decodes one control packet. The header sits at offset 0 and the body starts right after
        /// it at offset nSize. The method picks a body struct by nCommand (and by nSubCommand for
        /// some commands), copies the body into a matching data object, and returns the result of
        /// Fire_OnEvent.
        /// </summary>
        private int ExecuteCommandOne(RecvPacket packet)
        {
            SC_HEADER_PACKET header = SC_HEADER_PACKET.Read_BytesToHeader(packet.Buffer);
            int nSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));

            // Stays 0 when the body type is not CONTROL_PACKET_TYPE, when the command has no case
            // here, or when a sub-command is not one of those handled.
            int nRet = 0;

            //Command
            if (header.nBodyType == (ushort)CS_PACKET_TYPE.CONTROL_PACKET_TYPE)
            {
                // Built for every control packet, but only the show-camera, show-tripwire and
                // CHANGE_CONFIG sub-command cases push it to m_ReqQueue for OnResponse and
                // PopRequest to use.
                RequestObj ReqObj = new RequestObj((CommonLib.REQ_TYPE)header.nCommand, (CommonLib.SUB_REQ_TYPE)header.nSubCommand);

                //CMD 패킷 공통부분
                ReqObj.m_nSeqID = header.nSeqID;
                // The session ID comes from this session, not from the packet, so replies are
                // routed back to this connection.
                ReqObj.m_nSessID = m_nSessID;

                //SubCommand에 따라 Packet처리 & EventOBj생성

                switch ((CommonLib.REQ_TYPE)header.nCommand)
                {
                    ///////////////////////////////////////////////////////////////////////
                    //CMD : LOGIN
                    ///////////////////////////////////////////////////////////////////////
                    case CommonLib.REQ_TYPE.VMD_LOGIN:
                        {
                            // Every case uses the same pattern: allocate unmanaged memory the size
                            // of the struct, copy that many bytes from just after the header,
                            // marshal them into the struct, then free the memory.
                            int size = Marshal.SizeOf(typeof(SC_SVM_LOGIN_PACKET));

                            IntPtr ptr = Marshal.AllocHGlobal(size);
                            // Marshal.Copy needs packet.Buffer to hold at least nSize + size bytes
                            // from offset nSize; otherwise it throws.
                            Marshal.Copy(packet.Buffer, nSize, ptr, size);
                            SC_SVM_LOGIN_PACKET login = (SC_SVM_LOGIN_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_SVM_LOGIN_PACKET));
                           
                            VmdLogInInfo logIN = new VmdLogInInfo();
                            // Only the UUID is taken from the login body. The SSL fields of
                            // VmdLogInInfo are filled by the manager and sent back by OnResponse.
                            logIN.Uuid = login.m_Uuid;

                            EventObj EvtObj = new EventObj(EVENT_TYPE.EVT_SM_STATUS, SUB_EVENT_TYPE.SUB_EVT_VMD_LOGIN);
                            EvtObj.m_nSessID = this.m_nSessID;
                            EvtObj.m_lstData.Add(logIN);

                            Marshal.FreeHGlobal(ptr);

                            // The login request is not queued. The manager answers it through
                            // OnResponse with a RequestObj whose m_lstData[0] is a VmdLogInInfo.
                            nRet = Fire_OnEvent(EvtObj);
                            break;
                        }

                    ///////////////////////////////////////////////////////////////////////
                    //CMD : DEVICE REG
                    ///////////////////////////////////////////////////////////////////////
                    case CommonLib.REQ_TYPE.DEVICE_REG:
                        {
                            // Device registration is answered right away, inside this case, rather
                            // than through OnResponse.
                            int size = Marshal.SizeOf(typeof(SC_REGISTER_DEVICE_PACKET));

                            IntPtr ptr = Marshal.AllocHGlobal(size);
                            Marshal.Copy(packet.Buffer, nSize, ptr, size);
                            SC_REGISTER_DEVICE_PACKET reg_device = (SC_REGISTER_DEVICE_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_REGISTER_DEVICE_PACKET));

                            RegisterToSM RegData = new RegisterToSM();

                            RegData.m_nType = reg_device.m_nType;
                            RegData.m_strIPAddr = reg_device.m_DeviceIP;
                            RegData.m_nPort = reg_device.m_nDevicePort;
                            RegData.m_strID = reg_device.m_strID;
                            RegData.m_strPassword = reg_device.m_strPass;

                            RegData.m_strSMIPAddr = reg_device.m_strSMIPaddr;
                            RegData.m_nSMPort = reg_device.m_nSMPort;

                            RegData.m_strSession = reg_device.m_strSession;

                            RegData.m_strName = reg_device.m_strName;
                            RegData.m_strDescription = reg_device.m_strDescription;
                            RegData.Uuid = reg_device.m_Uuid;
                            RegData.ParentUuid = reg_device.m_ParentUuid;
                            RegData.m_UserGroupUuid = reg_device.m_UserGroupUuid;

                            Marshal.FreeHGlobal(ptr);

                            //////////////////////////////////////////////////////////////
                            //Callback 호출 : 등록 정보 요청
                            //////////////////////////////////////////////////////////////
                            EventObj EvtObj = new EventObj(EVENT_TYPE.EVENT_DEVICE_STATUS, SUB_EVENT_TYPE.SUB_EVT_REGISTER_DEVICE);
                            EvtObj.m_lstData.Add(RegData);

                            // The callback's result becomes both the method's return value and the
                            // response code sent to the peer.
                            nRet = Fire_OnEvent(EvtObj);

                            //////////////////////////////////////////////////////////////
                            //Response 전송
                            //////////////////////////////////////////////////////////////
                            byte[] buffer = null;

                            //패킷 헤더 처리
                            header.nResCode = (ushort)nRet;

                            //패킷 바디 처리 및 전체 데이타 write
                            buffer = SC_HEADER_PACKET.Binary_StructuresToBytes(header, reg_device);

                            // The reply reuses the received header with nResCode set to the
                            // callback result cast to ushort. It then serialises the unchanged
                            // reg_device body again, so the peer gets its own request back tagged
                            // with the outcome.
                            SendPacket sendPacket = new SendPacket(this.m_Sock, buffer);
                            base.BeginSend(sendPacket);

                            break;
                        }
                    ///////////////////////////////////////////////////////////////////////
                    //CMD : SHOW CAMERA
                    ///////////////////////////////////////////////////////////////////////
                    case CommonLib.REQ_TYPE.VMD_SHOW_CAMERA:
                    // Both commands share one body struct. Only the EventObj type differs, chosen
                    // from nCommand.
                    case CommonLib.REQ_TYPE.VMD_SHOW_TRIPWIRE:
                        {
                            int size = Marshal.SizeOf(typeof(SC_SHOW_CAMERA_VMD_PACKET));

                            IntPtr ptr = Marshal.AllocHGlobal(size);
                            Marshal.Copy(packet.Buffer, nSize, ptr, size);
                            SC_SHOW_CAMERA_VMD_PACKET showCamera_packet = (SC_SHOW_CAMERA_VMD_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_SHOW_CAMERA_VMD_PACKET));
                            
                            CameraItem item = new CameraItem();
                            item.m_CameraUuid = showCamera_packet.m_CameraUuid;
                            item.m_DeviceUuid = showCamera_packet.m_DeviceUuid;
                            item.m_nMonitorIndex = showCamera_packet.m_nMonitorIndex;
                            item.m_nTileIndex = showCamera_packet.m_nTileIndex;
                            item.m_nEventType = showCamera_packet.m_nEventType;
                            Marshal.FreeHGlobal(ptr);

                            // The request sequence ID travels in m_nParam, so the handler can
                            // report which request it is serving. The same CameraItem is put in
                            // both the event and the queued request.
                            EventObj EvtObj = new EventObj(header.nCommand == (ushort)CommonLib.REQ_TYPE.VMD_SHOW_CAMERA ? EVENT_TYPE.CONTROL_CAMERAS : EVENT_TYPE.CONTROL_TRIPWIRE);
                            EvtObj.m_nParam = (int)ReqObj.m_nSeqID;//req seqid
                            EvtObj.m_lstData.Add(item);
                            ReqObj.m_lstData.Add(item);

                            // Queued before the event fires, so the request is already there if
                            // the handler looks it up with PopRequest during the callback.
                            m_ReqQueue.PushRequest(ReqObj);

                            nRet = Fire_OnEvent(EvtObj);
                            break;
                        }
                    ///////////////////////////////////////////////////////////////////////
                    //CMD : CONFIG
                    ///////////////////////////////////////////////////////////////////////
                    case CommonLib.REQ_TYPE.VMD_CHANGE_CONFIG:
                        {
                            Trace.WriteLine("///////////");
                            Trace.WriteLine("[OnReceived] SubCommand: " + (CommonLib.REQ_TYPE)(header.nSubCommand));
                            Trace.WriteLine("");
                            // nSubCommand is read as another REQ_TYPE value. Any sub-command not
                            // listed leaves nRet at 0 and raises no event.
                            switch ((CommonLib.REQ_TYPE)(header.nSubCommand))
                            {
                                case CommonLib.REQ_TYPE.VMD_CHANGE_LAYOUT:
                                    {
                                        int size = Marshal.SizeOf(typeof(SC_SHOWLAYOUT_PACKET));

                                        IntPtr ptr = Marshal.AllocHGlobal(size);
                                        Marshal.Copy(packet.Buffer, nSize, ptr, size);
                                        SC_SHOWLAYOUT_PACKET showLayout_packet = (SC_SHOWLAYOUT_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_SHOWLAYOUT_PACKET));

                                        EventObj EvtObj = new EventObj(EVENT_TYPE.VIEWER_MONITOR, SUB_EVENT_TYPE.CONTROL_LAYOUT);
                                        EvtObj.m_nParam = (int)ReqObj.m_nSeqID;     // control_layout에 대한 seqid

                                        int index = 0;
                                        // Walks every element of the layout array, since the count
                                        // field is not consulted. Each MonitorLayoutInfo is shared
                                        // by the event and the queued request.
                                        foreach (var obj in showLayout_packet.lstLayout)
                                        {
                                            MonitorLayoutInfo newobj = new MonitorLayoutInfo(showLayout_packet.lstLayout[index].m_nMonitorIndex,
                                                                            showLayout_packet.lstLayout[index].m_nMonitorItemType,
                                                                            showLayout_packet.lstLayout[index].m_nMonitorLayoutUUID,
                                                                            showLayout_packet.lstLayout[index].m_strMonitorName,
                                                                            showLayout_packet.lstLayout[index].m_nWallLayoutUUID
                                                                            );
                                            EvtObj.m_lstData.Add(newobj);
                                            index++;
                                            ReqObj.m_lstData.Add(newobj);
                                        }

                                        Marshal.FreeHGlobal(ptr);
                                        
                                        m_ReqQueue.PushRequest(ReqObj);
                                        
                                        nRet = Fire_OnEvent(EvtObj);
                                        break;
                                    }
                                case CommonLib.REQ_TYPE.VMD_CHANPGE_CUSTOM_LAYOUT:
                                    {
                                        int size = Marshal.SizeOf(typeof(SC_SHOWCUSTOM_LAYOUT_PACKET));

                                        IntPtr ptr = Marshal.AllocHGlobal(size);
                                        Marshal.Copy(packet.Buffer, nSize, ptr, size);
                                        SC_SHOWCUSTOM_LAYOUT_PACKET show_custom_layout_packet = (SC_SHOWCUSTOM_LAYOUT_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_SHOWCUSTOM_LAYOUT_PACKET));

                                        EventObj EvtObj = new EventObj(EVENT_TYPE.VIEWER_MONITOR, SUB_EVENT_TYPE.VMD_CHANGE_CUSTOM_LAYOUT);
                                        EvtObj.m_nParam = (int)ReqObj.m_nSeqID;     // control_layout에 대한 seqid

                                        foreach (var obj in show_custom_layout_packet.lstLayout)
                                        {
                                            // Trace output only for entries with a monitor index
                                            // above 0. Every entry, including index 0, is still
                                            // converted below.
                                            if (obj.m_nMonitorIndex > 0)
                                            {
                                                Trace.WriteLine("***********");
                                                Trace.WriteLine("[OnReceived] MonitorIndex: " + obj.m_nMonitorIndex);
                                                Trace.WriteLine("[OnReceived] Pattern: " + obj.m_nPattern);
                                                Trace.WriteLine("[OnReceived] MONITOR ITEM UID: " + obj.m_nMonitorLayoutUUID);
                                                Trace.WriteLine("");
                                            }

                                            // The extended layout adds the pattern, the camera
                                            // UUID array and the sequence flag to the fields of
                                            // the plain layout.
                                            MonitorLayoutInfoEx newobj = new MonitorLayoutInfoEx(
                                                obj.m_nMonitorIndex,
                                                obj.m_nMonitorItemType,
                                                obj.m_nMonitorLayoutUUID,
                                                obj.m_strMonitorName,
                                                obj.m_nWallLayoutUUID,
                                                obj.m_nPattern,
                                                obj.m_arrCamUUID,
                                                obj.m_bIsSequence);

                                            EvtObj.m_lstData.Add(newobj);
                                             ReqObj.m_lstData.Add(newobj);
                                        }

                                        Marshal.FreeHGlobal(ptr);
                            
                                        m_ReqQueue.PushRequest(ReqObj);

                                        nRet = Fire_OnEvent(EvtObj);
                                        break;
                                    }
                                case CommonLib.REQ_TYPE.VMD_CHANGE_MULTISCREEN_STEP:
                                    {
                                        //struct SC_CHANGE_PATTERN_PACKET
                                        int size = Marshal.SizeOf(typeof(SC_CHANGE_PATTERN_PACKET));

                                        IntPtr ptr = Marshal.AllocHGlobal(size);
                                        Marshal.Copy(packet.Buffer, nSize, ptr, size);
                                        SC_CHANGE_PATTERN_PACKET multiScreenStep_packet = (SC_CHANGE_PATTERN_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_CHANGE_PATTERN_PACKET));

                                        EventObj EvtObj = new EventObj(EVENT_TYPE.VIEWER_MONITOR, SUB_EVENT_TYPE.VMD_CHANGE_MULTISCREEN_STEP);
                                        EvtObj.m_nParam = (int)ReqObj.m_nSeqID;     // control_layout에 대한 seqid

                                        // Stops at nListCount or at the array length, whichever is
                                        // smaller. Example: nListCount 10 with a 4-element array
                                        // gives 4 patterns, and nListCount 0 gives an empty event.
                                        for (int i = 0; i < multiScreenStep_packet.nListCount && i < multiScreenStep_packet.lstPattern.Length; i++)
                                        {
                                            CSvmPattern obj = new CSvmPattern();

                                            obj.nSMIdx = multiScreenStep_packet.lstPattern[i].nSMIdx;
                                            obj.nPattern = multiScreenStep_packet.lstPattern[i].nPattern;

                                            EvtObj.m_lstData.Add(obj);
                                             ReqObj.m_lstData.Add(obj);
                                        }

                                        Marshal.FreeHGlobal(ptr);
                            
                                        m_ReqQueue.PushRequest(ReqObj);

                                        nRet = Fire_OnEvent(EvtObj);
                                        break;
                                    }
                            }
                            break;
                        }

                    case CommonLib.REQ_TYPE.VMD_CHANGE_OSD_CONFIG:
                        {
                            int size = Marshal.SizeOf(typeof(SC_CONFIG_OSD_VMD_PACKET));

                            IntPtr ptr = Marshal.AllocHGlobal(size);
                            Marshal.Copy(packet.Buffer, nSize, ptr, size);
                            SC_CONFIG_OSD_VMD_PACKET config_osd_packet = (SC_CONFIG_OSD_VMD_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_CONFIG_OSD_VMD_PACKET));

                            // The OSD event carries no sequence ID and is not queued, so no reply
                            // is expected from OnResponse for it.
                            EventObj EvtObj = new EventObj(EVENT_TYPE.VIEWER_VMD_MONITOR);

                            // Bounded by both m_lstCount and the array length, like the other
                            // counted lists in this method.
                            for (int i = 0; i < config_osd_packet.m_lstCount && i < config_osd_packet.m_lstMonitorOsdInfo.Length; i++)
                            {
                                // The wall flag string supplies the on/off flags and display
                                // formats. The three sizes are then copied as numbers on top of
                                // the parsed object.
                                VmdViewerOsdInfo obj = this.GetVmdViewerOSDInfo(config_osd_packet.m_lstMonitorOsdInfo[i].m_nVmdMonitorIndex,
                                    config_osd_packet.m_lstMonitorOsdInfo[i].strWallOsdFlag);

                                obj.m_nOSD_TextSize = config_osd_packet.m_lstMonitorOsdInfo[i].m_nOsdTextSize;  //Pixcel단위로 처리, 5~72  
                                obj.m_nOSD_IconSize = config_osd_packet.m_lstMonitorOsdInfo[i].m_nOsdIconSize;  //Pixcel단위로 처리, 5~72
                                obj.m_nMapTileSize = config_osd_packet.m_lstMonitorOsdInfo[i].m_nMapTileSize;  //Pixcel단위로 처리,0~10

                                EvtObj.m_lstData.Add(obj);
                            }

                            Marshal.FreeHGlobal(ptr);

                            nRet = Fire_OnEvent(EvtObj);
                            break;
                        }
                    case CommonLib.REQ_TYPE.VMD_CHANGE_OPTION:
                        {
                            int size = Marshal.SizeOf(typeof(SC_VMDOPTION_PACKET));

                            IntPtr ptr = Marshal.AllocHGlobal(size);
                            Marshal.Copy(packet.Buffer, nSize, ptr, size);
                            SC_VMDOPTION_PACKET option_packet = (SC_VMDOPTION_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_VMDOPTION_PACKET));

                            EventObj EvtObj = new EventObj(EVENT_TYPE.VIEWER_VMD_OPTION);
                            // One VmdOption copied field by field. The values are passed on
                            // unchanged, without range checks.
                            VmdOption obj = new VmdOption();
                            obj.m_nLowResolutionCount = option_packet.m_nLowResolutionCount;
                            obj.m_nIFrameCount = option_packet.m_nIFrameCount;
                            obj.m_nVmdMonitorCount = option_packet.m_nVmdMonitorCount;
                            obj.m_nGisMonitorIndex = option_packet.m_nGisMonitorIndex;
                            obj.m_nBufferingDuration = option_packet.m_nBufferingDuration;
                            obj.m_bUseCudaDecoder = option_packet.m_bUseCudaDecoder;
                            obj.m_nCudaDecoderChannel = option_packet.m_nCudaDecoderChannel;
                            
                            EvtObj.m_lstData.Add(obj);

                            Marshal.FreeHGlobal(ptr);

                            nRet = Fire_OnEvent(EvtObj);
                            break;
                        }

                    // Uses the same body struct as VMD_CHANGE_LAYOUT. Unlike that sub-command, it
                    // raises VIEWER_LAYOUT and sets no sequence ID in m_nParam.
                    case CommonLib.REQ_TYPE.VMD_MANS_CHANGE_LAYOUT_ALL:
                        {
                            int size = Marshal.SizeOf(typeof(SC_SHOWLAYOUT_PACKET));

                            IntPtr ptr = Marshal.AllocHGlobal(size);
                            Marshal.Copy(packet.Buffer, nSize, ptr, size);
                            SC_SHOWLAYOUT_PACKET showLayout_packet = (SC_SHOWLAYOUT_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_SHOWLAYOUT_PACKET));

                            EventObj EvtObj = new EventObj(EVENT_TYPE.VIEWER_LAYOUT);

                            int index = 0;
                            foreach (var obj in showLayout_packet.lstLayout)
                            {
                                MonitorLayoutInfo newobj = new MonitorLayoutInfo(showLayout_packet.lstLayout[index].m_nMonitorIndex,
                                                                showLayout_packet.lstLayout[index].m_nMonitorItemType,
                                                                showLayout_packet.lstLayout[index].m_nMonitorLayoutUUID,
                                                                showLayout_packet.lstLayout[index].m_strMonitorName,
                                                                showLayout_packet.lstLayout[index].m_nWallLayoutUUID
                                                                );
                                EvtObj.m_lstData.Add(newobj);
                                index++;
                                ReqObj.m_lstData.Add(newobj);
                            }

                            Marshal.FreeHGlobal(ptr);
                        
                            nRet = Fire_OnEvent(EvtObj);

                            break;
                        }

                    ///////////////////////////////////////////////////////////////////////
                    //CMD : CHANGE TILE OPTION
                    ///////////////////////////////////////////////////////////////////////
                    case CommonLib.REQ_TYPE.VMD_CHANGE_TILE_OPTION:
                    {
                        // The full-screen body is mapped to one VmdViewerFullScreenInfo. Its
                        // m_nMonitorIndex goes into m_nVmdMonitorIndex.
                        int size = Marshal.SizeOf(typeof(SC_VMD_FULLSCREEN_PACKET));

                        IntPtr ptr = Marshal.AllocHGlobal(size);
                        Marshal.Copy(packet.Buffer, nSize, ptr, size);
                        SC_VMD_FULLSCREEN_PACKET tilteConfig_packet = (SC_VMD_FULLSCREEN_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_VMD_FULLSCREEN_PACKET));

                        EventObj EvtObj = new EventObj(EVENT_TYPE.VIEWER_VMD_SUB_TILE);
                        VmdViewerFullScreenInfo obj = new VmdViewerFullScreenInfo();


                        obj.m_bFullScreen = tilteConfig_packet.m_bFullScreen;
                        obj.m_bFullScreenMediaClose = tilteConfig_packet.m_bFullScreenMediaClose;
                        obj.m_CameraUuid = tilteConfig_packet.m_CameraUuid;
                        obj.m_nTileIndex = tilteConfig_packet.m_nTileIndex;
                        obj.m_nVmdMonitorIndex = tilteConfig_packet.m_nMonitorIndex;

                        Marshal.FreeHGlobal(ptr);

                        EvtObj.m_lstData.Add(obj);

                        nRet = Fire_OnEvent(EvtObj);

                        break;

                    }

                    ///////////////////////////////////////////////////////////////////////
                    //CMD : vmd_monitor_config
                    ///////////////////////////////////////////////////////////////////////
                    case CommonLib.REQ_TYPE.VMD_MONITOR_CONFIG:
                    {
                        int size = Marshal.SizeOf(typeof(SC_VMD_MERGE_PACKET));

                        IntPtr ptr = Marshal.AllocHGlobal(size);
                        Marshal.Copy(packet.Buffer, nSize, ptr, size);
                        SC_VMD_MERGE_PACKET mergePakcet = (SC_VMD_MERGE_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_VMD_MERGE_PACKET));

                        EventObj EvtObj = new EventObj(EVENT_TYPE.VIEWER_VMD_MERGE);

                        // Bounded by m_nCount and the array length. Each entry gives the resize
                        // ratios and the row and column for one monitor.
                        for (int i = 0; i < mergePakcet.m_nCount && i < mergePakcet.m_lstMergeInfo.Length; i++)
                        {
                            VmdMergeInfo vmdMerge_info = new VmdMergeInfo();
                            
                            vmdMerge_info.nMonitorIndex = mergePakcet.m_lstMergeInfo[i].nMonitorIndex;
                            vmdMerge_info.nWidthResizeRatio = mergePakcet.m_lstMergeInfo[i].nWidthResizeRatio;
                            vmdMerge_info.nHeightResizeRatio = mergePakcet.m_lstMergeInfo[i].nHeightResizeRatio;
                            vmdMerge_info.nRow = mergePakcet.m_lstMergeInfo[i].nRow;
                            vmdMerge_info.nColumn = mergePakcet.m_lstMergeInfo[i].nColumn;

                            EvtObj.m_lstData.Add(vmdMerge_info);
                        }

                        Marshal.FreeHGlobal(ptr);

                        nRet = Fire_OnEvent(EvtObj);
                    
                        break;
                    }

                    case CommonLib.REQ_TYPE.VMD_VIEW_PLAYBACK:
                    {       
                        // Like the show-camera case, but it adds a playback media ID and raises
                        // VIEWER_PLAYBACK without queuing a request.
                        int size = Marshal.SizeOf(typeof(SC_PLAYBACK_CAMERA_VMD_PACKET));

                        IntPtr ptr = Marshal.AllocHGlobal(size);
                        Marshal.Copy(packet.Buffer, nSize, ptr, size);
                        SC_PLAYBACK_CAMERA_VMD_PACKET showCamera_packet = (SC_PLAYBACK_CAMERA_VMD_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_PLAYBACK_CAMERA_VMD_PACKET));
                        
                        EventObj EvtObj = new EventObj(EVENT_TYPE.VIEWER_PLAYBACK);
                        CameraItem item = new CameraItem();
                        item.m_nMonitorIndex = showCamera_packet.m_nMonitorIndex;
                        item.m_nTileIndex = showCamera_packet.m_nTileIndex;
                        item.m_DeviceUuid = showCamera_packet.m_DeviceUuid;
                        item.m_CameraUuid = showCamera_packet.m_CameraUuid;
                        item.m_nPlaybackMediaID = showCamera_packet.m_nPlaybackMediaID;
                        EvtObj.m_lstData.Add(item);

                        Marshal.FreeHGlobal(ptr);
                            
                        nRet = Fire_OnEvent(EvtObj);
                        break;
                    }

                    case CommonLib.REQ_TYPE.VMD_TILE_CONTROL:
                    {
                        // Only the display-time and time-control sub-commands are decoded. Any
                        // other sub-command raises no event and leaves nRet at 0.
                        if (header.nSubCommand == (ushort)CommonLib.REQ_TYPE.VMD_PLAYBACK_DISPLAY_TIME)
                        {
                            int size = Marshal.SizeOf(typeof(SC_VMD_PLAYBACK_DISPLAY_PACKET));

                            IntPtr ptr = Marshal.AllocHGlobal(size);
                            Marshal.Copy(packet.Buffer, nSize, ptr, size);
                            SC_VMD_PLAYBACK_DISPLAY_PACKET displayTime_packet = (SC_VMD_PLAYBACK_DISPLAY_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_VMD_PLAYBACK_DISPLAY_PACKET));

                            EventObj EvtObj = new EventObj(EVENT_TYPE.VIEWER_VMD_PALYBACK_DISPLAY);

                            VmdPlaybackDisplayInfo obj = new VmdPlaybackDisplayInfo();

                            obj.nMonitorIndex = displayTime_packet.m_nMonitorIndex;
                            obj.nTileIndex = displayTime_packet.m_nTileIndex;
                            obj.nDeviceUUID = displayTime_packet.m_DeviceUuid;
                            obj.nCameraUUID = displayTime_packet.m_CameraUuid;
                            obj.timeList = displayTime_packet.m_TimeList;

                            EvtObj.m_lstData.Add(obj);

                            Marshal.FreeHGlobal(ptr);

                            nRet = Fire_OnEvent(EvtObj);
                        }
                        else if (header.nSubCommand == (ushort)CommonLib.REQ_TYPE.VMD_PLAYBACK_TIME_CONTROL)
                        {
                            int size = Marshal.SizeOf(typeof(SC_VMD_PLAYBACK_CONTROL_PACKET));

                            IntPtr ptr = Marshal.AllocHGlobal(size);
                            Marshal.Copy(packet.Buffer, nSize, ptr, size);
                            SC_VMD_PLAYBACK_CONTROL_PACKET timeControl_packet = (SC_VMD_PLAYBACK_CONTROL_PACKET)Marshal.PtrToStructure(ptr, typeof(SC_VMD_PLAYBACK_CONTROL_PACKET));

                            EventObj EvtObj = new EventObj(EVENT_TYPE.VIEWER_VMD_PLAYBACK_CONTROL);

                            VmdPlaybackControlInfo obj = new VmdPlaybackControlInfo();

                            obj.nMonitorIndex = timeControl_packet.m_nMonitorIndex;
                            obj.nTileIndex = timeControl_packet.m_nTileIndex;
                            obj.nDeviceUUID = timeControl_packet.m_DeviceUuid;
                            obj.nCameraUUID = timeControl_packet.m_CameraUuid;
                            obj.nControl = timeControl_packet.m_nControl;
                            obj.nSpeed = timeControl_packet.m_nSpeed;
                            obj.timeList = timeControl_packet.m_TimeList;

                            EvtObj.m_lstData.Add(obj);

                            Marshal.FreeHGlobal(ptr);

                            nRet = Fire_OnEvent(EvtObj);
                        }
                    }

                    // This break belongs to VMD_TILE_CONTROL and ends the command switch.
                    break;
                }
            }

            // The return value is what OnReceived checks for CONNECT_ERR and SVM_PRECOMM_ERROR.
            return nRet;
        }


        /// <summary>
        /// Parses a positional flag string. Each index from 0 to 9 controls one setting, and
        /// characters past index 9 are ignored. Example: "1011102110" gives OSD on, IV rule off,
        /// DATE|TITLE|ICON|MULTI, date MDY, time DAY, second camera name off. A null string throws
        /// when Length is read.
        /// </summary>
        private VmdViewerOsdInfo GetVmdViewerOSDInfo(uint MonitorIdx, string strOsdInfo)
        {
            VmdViewerOsdInfo obj = new VmdViewerOsdInfo();

            obj.m_nVmdMonitorIndex = MonitorIdx;

            // The switch on idx makes each position read exactly once. A string shorter than ten
            // characters leaves the settings for the missing positions at the defaults of a new
            // VmdViewerOsdInfo.
            for (int idx = 0; idx < strOsdInfo.Length; idx++)
            {
                switch (idx)
                {
                    case 0:
                        // Characters other than '0' and '1' leave the flag at its default instead
                        // of setting it.
                        if (strOsdInfo[0] == '0')   //OSD? enable/disable flag
                            obj.m_bOsdEnable = false;
                        else if (strOsdInfo[0] == '1')
                            obj.m_bOsdEnable = true;
                        break;
                    case 1:
                        if (strOsdInfo[1] == '0')    //MOTION OSD enable/disable flag
                            obj.m_bIVRuleEnable = false;
                        else if (strOsdInfo[1] == '1')
                            obj.m_bIVRuleEnable = true;
                        break;
                    case 2:
                        // Display bits are OR-ed into m_nDisplayOSD, so several positions add up
                        // and a '0' adds nothing.
                        if (strOsdInfo[2] == '1')
                            obj.m_nDisplayOSD |= DISPLAY_OSD_TYPE.DISPLAY_OSD_DATE;
                        break;
                    case 3:
                        if (strOsdInfo[3] == '1')
                            obj.m_nDisplayOSD |= DISPLAY_OSD_TYPE.DISPLAY_OSD_TITLE;
                        break;
                    case 4:
                        if (strOsdInfo[4] == '1')
                            obj.m_nDisplayOSD |= DISPLAY_OSD_TYPE.DISPLAY_OSD_ICON;
                        break;
                    case 5:
                        if (strOsdInfo[5] == '1')
                            obj.m_nDisplayOSD |= DISPLAY_OSD_TYPE.DISPLAY_OSD_CAMERA_NAME;
                        break;
                    case 6:
                        // '1', '2' and '3' select the three date orders. Any other character
                        // leaves the default format.
                        if (strOsdInfo[6] == '1')
                            obj.m_nDateFormat = DATE_FORMAT_TYPE.DATE_FORMAT_YMD;
                        if (strOsdInfo[6] == '2')
                            obj.m_nDateFormat = DATE_FORMAT_TYPE.DATE_FORMAT_MDY;
                        if (strOsdInfo[6] == '3')
                            obj.m_nDateFormat = DATE_FORMAT_TYPE.DATE_FORMAT_DMY;
                        break;
                    case 7:
                        // Only '1' and '2' change the time format. Other characters keep the
                        // default.
                        if (strOsdInfo[7] == '1')
                            obj.m_nTimeFormat = TIME_FORMAT_TYPE.TIME_FORMAT_DAY;
                        if (strOsdInfo[7] == '2')
                            obj.m_nTimeFormat = TIME_FORMAT_TYPE.TIME_FORMAT_24H;
                        break;
                    case 8:
                        if (strOsdInfo[8] == '1')
                            obj.m_nDisplayOSD |= DISPLAY_OSD_TYPE.DISPLAY_OSD_MULTI;
                        break;
                    case 9:
                        // Same two-state rule as positions 0 and 1: '0' clears the flag, '1' sets
                        // it, and anything else keeps the default.
                        if (strOsdInfo[9] == '0')
                            obj.m_bViewCamName2 = false;
                        else if (strOsdInfo[9] == '1')
                            obj.m_bViewCamName2 = true;
                        break;
                    default:
                        break;
                }
            }

            return obj;
        }


        /// <summary>
        /// Nothing needs doing once a send completes or the send buffer blocks, so both
        /// notifications are left empty.
        /// </summary>
        public override void OnSent(SendPacket packet)
        {
        }

        public override void OnBlockSendBuffer()
        {
        }


        // worker thread interface
        public int Request(ref RequestObj ReqObj)
        {
            byte[] buffer = null;
            SendPacket sendPacket = null;

            // Without a live connection nothing is sent, and the caller gets SVM_NO_SESSION.
            if (!this.IsConnected)
            {
                return (int)RES_CODE.SVM_NO_SESSION;
            }

            REQ_TYPE req = ReqObj.m_nCommand;
            if(req==REQ_TYPE.AGENT_LIVE_CHECK)
            {
                // Deferred packets are replayed only once the peer answers a live check with
                // RES_OK, and only the first time, as guarded by m_bIsPreCommExecuted.
                if (ReqObj.m_nResCode == RES_CODE.RES_OK && !m_bIsPreCommExecuted)
                    //succeed & first after connect
                {
                       // The flag is set before the replay, so a replayed command that somehow
                       // reaches Request again does not start a second replay.
                       m_bIsPreCommExecuted = true;
                       ExecutePreCommandQueueFromVMG();
                }
            }

            /////////////////////////////////////////////////////////////
            if (buffer == null)    //buffer 생성 실패
                return -1;

            sendPacket = new SendPacket(this.Client, buffer);
            base.BeginSend(sendPacket);

            return 0;
        }

        /// <summary>
        /// Sends the reply for a request the manager has finished. Show-camera, show-tripwire and
        /// CHANGE_CONFIG get a header-only reply. VMD_LOGIN gets a header plus a login body. Every
        /// other command sends nothing and returns RES_OK.
        /// </summary>
        public int OnResponse(RequestObj ResObj)
        {
            byte[] buffer = null;
            SendPacket sendPacket = null;

            // A reply for a closed session is dropped, and SVM_NO_SESSION is returned.
            if (!this.IsConnected)
            {
                return (int)RES_CODE.SVM_NO_SESSION;
            }

            /////////////////////////////////////////////////////////////
            //응답처리는 새로운 패킷으로 요청에 대한 결과를 SVM에게 전달한다.
            switch (ResObj.m_nCommand)
            {
                // These three commands are answered with a header alone, since the peer only needs
                // the sequence ID and result code to match its request.
                case CommonLib.REQ_TYPE.VMD_SHOW_CAMERA:
                case CommonLib.REQ_TYPE.VMD_SHOW_TRIPWIRE:
                case CommonLib.REQ_TYPE.VMD_CHANGE_CONFIG:
                    {
                        SC_HEADER_PACKET rsp_header = new SC_HEADER_PACKET();
                        int nSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));

                        // The assignments after SetHeader set command, sub-command, session,
                        // sequence ID and result code explicitly, whatever SetHeader filled in.
                        // The body size argument is 0.
                        rsp_header.SetHeader(0, CS_PACKET_TYPE.CONTROL_PACKET_TYPE, ResObj, 0);
                        rsp_header.nCommand = (ushort)ResObj.m_nCommand;
                        rsp_header.nSubCommand = (ushort)ResObj.m_nSubCommand;
                        rsp_header.nSessID = ResObj.m_nSessID;
                        rsp_header.nSeqID = ResObj.m_nSeqID;
                        rsp_header.nResCode = (ushort)ResObj.m_nResCode;

                        buffer = new byte[nSize];
                        
                        // The header struct is marshalled into a temporary unmanaged block and
                        // copied into the byte array. The block is freed straight away.
                        IntPtr ptr = Marshal.AllocHGlobal(nSize);
                        Marshal.StructureToPtr(rsp_header, ptr, false);
                        Marshal.Copy(ptr, buffer, 0, nSize);
                        Marshal.FreeHGlobal(ptr);
                        
                        break;
                    }
                    
                case CommonLib.REQ_TYPE.VMD_LOGIN:
                    {
                        SC_HEADER_PACKET rsp_header = new SC_HEADER_PACKET();
                        int nSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));

                        // Here the body size passed to SetHeader is the size of the login struct,
                        // so the peer reads exactly one SC_SVM_LOGIN_PACKET after the header.
                        rsp_header.SetHeader(ResObj.m_nSessID, CS_PACKET_TYPE.CONTROL_PACKET_TYPE, ResObj, Marshal.SizeOf(typeof(SC_SVM_LOGIN_PACKET)));

                        SC_SVM_LOGIN_PACKET login_packet = new SC_SVM_LOGIN_PACKET();
                        // ResObj.m_lstData[0] must be a VmdLogInInfo; an empty list or any other
                        // type throws. The UUID and the SSL settings come from that object.
                        login_packet.m_Uuid = ((VmdLogInInfo)ResObj.m_lstData[0]).Uuid;
                        login_packet.m_bUseSSL = ((VmdLogInInfo)ResObj.m_lstData[0]).m_bUseSSL;
                        login_packet.m_nSSLPort = ((VmdLogInInfo)ResObj.m_lstData[0]).m_nSSLPort;
                        login_packet.m_strHostName = ((VmdLogInInfo)ResObj.m_lstData[0]).m_strHostName;

                        buffer = SC_HEADER_PACKET.Binary_StructuresToBytes(rsp_header, login_packet);

                        break;
                    }
                    
                
                // Commands without a reply format here count as success, so the caller does not
                // treat them as errors.
                default:
                    return (int)RES_CODE.RES_OK;
            }
            /////////////////////////////////////////////////////////////

            if (buffer == null || buffer.Length == 0)    //buffer 생성 실패
                return (int)RES_CODE.RES_OK;

            // The reply goes to this.Client, whereas the device registration reply in
            // ExecuteCommandOne uses m_Sock.
            sendPacket = new SendPacket(this.Client, buffer);
            base.BeginSend(sendPacket);

            return (int)RES_CODE.RES_OK;
        }

        /// <summary>
        /// Events for the peer are accepted and not acted on; the method always reports RES_OK.
        /// </summary>
        public int OnEvent(EventObj EvtObj)
        {
            return (int)RES_CODE.RES_OK;
        }

        /// <summary>
        /// Removes and returns the queued request with this sequence ID, as stored by
        /// ExecuteCommandOne.
        /// </summary>
        public RequestObj PopRequest(uint nSeqID)
        {
            return m_ReqQueue.PopRequest(nSeqID);
        }

        /// <summary>
        /// Looks up a queued request by camera UUID and monitor index, for callers that only know
        /// which camera was shown where.
        /// </summary>
        public RequestObj PopRequest(Guid nCamUUID, uint nMonitorIndex)
        {
            return m_ReqQueue.PopRequest(nCamUUID, nMonitorIndex);
        }
    }
}
