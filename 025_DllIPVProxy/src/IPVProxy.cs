/*
 * Manages connections to IP video walls and relays control commands and their replies between the
 * caller and a session center. A connect request is parked in m_dicRequestConnection under the
 * wall's UID while SessionCenter opens a control session. The session's state-change event then
 * triggers a login with the wall's user and password, and a confirmed login triggers a server-info
 * request. The server-info reply goes back to the caller as the connect response, carrying the
 * original sequence ID, and a failure at any step completes the parked request with an error code
 * instead. Outgoing commands are renamed for the session through m_dicToSession, and replies are
 * renamed back through m_dicFromSession.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NetworkLib;
using CommonLib;
using CommonLib.IManager;
using IManager = CommonLib.IManager;

namespace DllIPVProxy
{
    /// <summary>
    /// Connection details for one wall: neo_connect reads UID, Address and Port, and OnEvent reads
    /// User and Password to build the login.
    /// </summary>
    [Serializable]
    public class IPVideoWall : BaseObj
    {
        public UInt32 UID;
        public UInt32 WallType;
        public string ModelName;
        public string Address;
        public Int32 Port;
        public UInt32 CountOfMonitor;
        public UInt32 Row;
        public UInt32 Column;
        public string User;
        public string Password;
    }

    public class IPVProxy:IManager .BaseMan
    {
        /// <summary>
        /// Connect requests waiting for login and server info, keyed by wall UID. The UID also
        /// serves as the session ID in events and replies, which is how OnEvent and OnResponse find
        /// an entry.
        /// </summary>
        private Dictionary<uint,RequestObj> m_dicRequestConnection=new Dictionary<uint, RequestObj>();
        private object m_dicRequestConnectionLock = new object();

        /// <summary>
        /// The control commands this proxy takes and the control session's names for them; the
        /// session answers under those names (a login, server-info or unit-list request under its
        /// DATA_ACK_* name), which the second table turns back.
        /// </summary>
        private static readonly Dictionary<REQ_TYPE, REQ_TYPE> m_dicToSession = new Dictionary<REQ_TYPE, REQ_TYPE>
        {
            { REQ_TYPE.REQ_CONTROL_LOGIN, REQ_TYPE.DATA_REQ_LOGIN }, { REQ_TYPE.REQ_CONTROL_GetServerInfo, REQ_TYPE.DATA_REQ_SERVER_INFO },
            { REQ_TYPE.REQ_CONTROL_WinCreate, REQ_TYPE.DATA_REQ_WIN_CREATE }, { REQ_TYPE.REQ_CONTROL_WinClose, REQ_TYPE.DATA_REQ_WIN_CLOSE },
            { REQ_TYPE.REQ_CONTROL_WinMaximize, REQ_TYPE.DATA_REQ_WIN_MAXIMIZE }, { REQ_TYPE.REQ_CONTROL_WinMinimize, REQ_TYPE.DATA_REQ_WIN_MINIMIZE },
            { REQ_TYPE.REQ_CONTROL_WinRestore, REQ_TYPE.DATA_REQ_WIN_RESTORE }, { REQ_TYPE.REQ_CONTROL_WinTop, REQ_TYPE.DATA_REQ_WIN_TOP },
            { REQ_TYPE.REQ_CONTROL_LYT_REQ_UNIT_LIST, REQ_TYPE.DATA_REQ_UNIT_LIST }, { REQ_TYPE.REQ_CONTROL_WinMove, REQ_TYPE.DATA_REQ_WIN_MOVE },
            { REQ_TYPE.REQ_CONTROL_Clear, REQ_TYPE.DATA_REQ_WIN_CLEAR }, { REQ_TYPE.REQ_CONTROL_NetPcListDelete, REQ_TYPE.DATA_REQ_NETPC_DELETE },
            { REQ_TYPE.REQ_CONTROL_NetPcListAdd, REQ_TYPE.DATA_REQ_NETPC_ADD }, { REQ_TYPE.REQ_CONTROL_NetPcListModify, REQ_TYPE.DATA_REQ_NETPC_MODIFY },
            { REQ_TYPE.REQ_CONTROL_NetPcCreate, REQ_TYPE.DATA_REQ_NETPC_CREATE }, { REQ_TYPE.REQ_CONTROL_GetDirInfo, REQ_TYPE.DATA_REQ_DIR_INFO },
        };
        /// <summary>
        /// Reverse table: the three reply names are added to the forward pairs, then key and value
        /// are swapped. Example: DATA_ACK_LOGIN maps to REQ_CONTROL_LOGIN, and DATA_REQ_WIN_MOVE
        /// maps to REQ_CONTROL_WinMove. ToDictionary throws during type initialization if two
        /// entries share a session name.
        /// </summary>
        private static readonly Dictionary<REQ_TYPE, REQ_TYPE> m_dicFromSession = m_dicToSession.Concat(new Dictionary<REQ_TYPE, REQ_TYPE>
        {
            { REQ_TYPE.REQ_CONTROL_LOGIN, REQ_TYPE.DATA_ACK_LOGIN }, { REQ_TYPE.REQ_CONTROL_GetServerInfo, REQ_TYPE.DATA_ACK_SERVER_INFO },
            { REQ_TYPE.REQ_CONTROL_LYT_REQ_UNIT_LIST, REQ_TYPE.DATA_ACK_UNIT_LIST },
        }).ToDictionary(p => p.Value, p => p.Key);

        private SessionCenter m_SessCenter = null;

        private IManager.DeleOnEvent  _OnEvent = null;
        private IManager.DeleOnResponse _OnResponse = null;

        public IPVProxy(IManager.DeleOnEvent _DeleOnEvent, IManager.DeleOnResponse _DeleOnResponse)  
        {
            _OnEvent = _DeleOnEvent;
            _OnResponse = _DeleOnResponse;
            m_nManType = MAN_TYPE.MAN_IPVPROXY ;

            // The session center reports back through this proxy's OnResponse and OnEvent, which
            // intercept the connect handshake before calling the caller's delegates.
            m_SessCenter = new SessionCenter(new IManager.DeleOnResponse(this.OnResponse), new IManager.DeleOnEvent(this.OnEvent));
        }

        private RES_CODE neo_connect(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count <= 0) 
                return RES_CODE.NEOE_PARAMS_ERR;
            IPVideoWall  ivwInfo = null;
            ivwInfo =ReqObj.m_lstData[0] as IPVideoWall ;
            if (ivwInfo == null)
                return RES_CODE.NEOE_ERROR;
            System.Net.IPAddress address;
            if (!System.Net.IPAddress.TryParse(ivwInfo.Address, out address))
                return RES_CODE.NEOE_INVALID_DEV_IP;
            UInt16 port;
            // The port goes through its string form so that only 0 to 65535 pass; 70000 or -1
            // gives NEOE_INVALID_DEV_PORT.
            if (!UInt16.TryParse(ivwInfo.Port.ToString (), out port))
                return RES_CODE.NEOE_INVALID_DEV_PORT;
            lock (m_dicRequestConnectionLock)
            {
                // A repeated connect for the same UID replaces the parked request, so only the
                // latest one gets the answer.
                if (m_dicRequestConnection.ContainsKey(ivwInfo.UID ))
                {
                    m_dicRequestConnection.Remove(ivwInfo.UID);
                }
                m_dicRequestConnection.Add(ivwInfo.UID,ReqObj);
            }
            // Does nothing if a control session for this UID already exists, so a repeated connect
            // reuses that session.
            m_SessCenter.AddIPVideoWall (ivwInfo);
            return RES_CODE.NEOE_OK;
        }
        private RES_CODE neo_disconnect(uint uid)
        {
            if (uid ==0)
                return RES_CODE.NEOE_ERROR ;
            // Only an open control session can be closed; otherwise the caller gets
            // NEOE_STREAM_NOT_OPENED.
            if (m_SessCenter.GetSession(uid, STREAM_TYPE.STREAM_CONTROL) == null)
                return RES_CODE.NEOE_STREAM_NOT_OPENED ;
            m_SessCenter .DeleteSession(uid,STREAM_TYPE .STREAM_CONTROL );
            return RES_CODE.NEOE_OK;
        }
        //override
        public override int StartService()
        {
            // No work here; the session center starts its network manager when the proxy is
            // constructed.
            return 0;
        }
        //override
        public override int StopService()
        {
            return 0;
        }
        //override
        public override int Request(ref RequestObj ReqObj)
        {
            // A request's session ID is looked up as a wall UID. Every command except connect
            // needs an existing session whose exact type is ControlSession.
            BaseSession  session=m_SessCenter.GetSession (ReqObj.m_nSessID,STREAM_TYPE.STREAM_CONTROL );
            if((ReqObj.m_nCommand !=REQ_TYPE .RRQ_CONTROL_CONNECT )&&(session==null))
                return (int)RES_CODE.NEOE_ERROR;
            if ((ReqObj.m_nCommand != REQ_TYPE.RRQ_CONTROL_CONNECT) && (session.GetType() != typeof(ControlSession)))
                return (int)RES_CODE.NEOE_ERROR;
            switch (ReqObj.m_nCommand )
            {
                case REQ_TYPE.RRQ_CONTROL_CONNECT :
                    // An empty data list gets NEOE_PARAMS_ERR, as neo_connect gives it.
                    if (ReqObj.m_lstData.Count <= 0)
                        return (int)RES_CODE.NEOE_PARAMS_ERR;
                    IPVideoWall ivwInfo = ReqObj.m_lstData[0] as IPVideoWall;
                    // A first item of any other type falls out of the switch and gets
                    // NEOE_INVALID_REQUEST.
                    if (ivwInfo != null)
                        return (int)neo_connect(ReqObj);
                    break;
                case REQ_TYPE.RRQ_CONTROL_DISCONNECT :
                    return (int)neo_disconnect(ReqObj.m_nSessID);
                case REQ_TYPE.REQ_CONTROL_LOGIN:
                case REQ_TYPE.REQ_CONTROL_GetServerInfo:
                case REQ_TYPE.REQ_CONTROL_WinCreate:
                case REQ_TYPE.REQ_CONTROL_WinClose:
                case REQ_TYPE.REQ_CONTROL_WinMaximize:
                case REQ_TYPE.REQ_CONTROL_WinMinimize:
                case REQ_TYPE.REQ_CONTROL_WinRestore:
                case REQ_TYPE.REQ_CONTROL_WinTop:
                case REQ_TYPE.REQ_CONTROL_LYT_REQ_UNIT_LIST:
                case REQ_TYPE.REQ_CONTROL_WinMove:
                case REQ_TYPE.REQ_CONTROL_Clear:
                case REQ_TYPE.REQ_CONTROL_LYT_REQ_New_WinCreate:
                case REQ_TYPE.REQ_CONTROL_NetPcListDelete:
                case REQ_TYPE.REQ_CONTROL_NetPcListAdd:
                case REQ_TYPE.REQ_CONTROL_NetPcListModify:
                case REQ_TYPE.REQ_CONTROL_NetPcCreate:
                case REQ_TYPE.REQ_CONTROL_GetDirInfo:
                    // All control commands are forwarded under the session's names for them; the
                    // cast holds because of the type check above.
                    REQ_TYPE nSessCommand;
                    // A command missing from the table, such as REQ_CONTROL_LYT_REQ_New_WinCreate,
                    // is forwarded under its own name.
                    if (m_dicToSession.TryGetValue(ReqObj.m_nCommand, out nSessCommand))
                        ReqObj.m_nCommand = nSessCommand;
                    return ((ControlSession)session).Request(ReqObj);
                default:
                    break;
            }
            return (int)RES_CODE.NEOE_INVALID_REQUEST;
        }
        //override
        public override int OnResponse(RequestObj ResObj)
        {
            REQ_TYPE nCommand;
            // Replies come back under the session's names; renaming them first lets the switch
            // below and the caller see the proxy's own command names.
            if (m_dicFromSession.TryGetValue(ResObj.m_nCommand, out nCommand))
                ResObj.m_nCommand = nCommand;
            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.REQ_CONTROL_LOGIN:
                    CommonLib_Xsd.WrapperAckLogin ackObj = ResObj.m_lstData[0] as CommonLib_Xsd.WrapperAckLogin;
                    // A confirmed login at once chains a server-info request on the same session
                    // and returns that request's result; the login reply itself is not passed on.
                    if ((ackObj != null) && (ackObj.acklogin != null) && (ackObj.acklogin.Confirm))
                    {
                        RequestObj ro = new RequestObj(REQ_TYPE.REQ_CONTROL_GetServerInfo , SUB_REQ_TYPE.SUB_REQ_INVALID );
                        ro.m_nSessID = ResObj.m_nSessID;
                        ro.m_lstData.Add(new CommonLib_Xsd.WrapperReqServerInfo(new CommonLib_Xsd.reqServerInfo()));
                        return Request (ref ro );
                    }
                    // An unconfirmed login completes the parked connect. If the transport reported
                    // NEOE_OK, the rejection still becomes NEOE_ERROR, and any other code is
                    // passed through. Without a parked entry the login reply is forwarded
                    // unchanged.
                    if (m_dicRequestConnection.ContainsKey(ResObj.m_nSessID))
                    {
                        RequestObj  ro = m_dicRequestConnection[ResObj.m_nSessID];
                        m_dicRequestConnection.Remove(ResObj.m_nSessID);
                        if (ResObj.m_nResCode == RES_CODE.NEOE_OK)
                        {
                            ro.m_nResCode = RES_CODE.NEOE_ERROR;
                        }
                        else
                        {
                            ro.m_nResCode = ResObj.m_nResCode;
                        }

                        ro.m_nSessID = ResObj.m_nSessID;
                        return _OnResponse.Invoke(ro);//将response发送出去
                    }
                    break;
                case REQ_TYPE.REQ_CONTROL_GetServerInfo :
                    // The server-info reply becomes the answer to the original connect. Copying
                    // the parked request's sequence ID lets the caller match the reply to that
                    // connect, and the entry is then removed. With no parked entry the reply keeps
                    // its own sequence ID.
                    ResObj.m_nCommand = REQ_TYPE.RRQ_CONTROL_CONNECT ;
                    lock (m_dicRequestConnectionLock)
                    {
                        if (m_dicRequestConnection.ContainsKey(ResObj.m_nSessID ))
                        {
                            ResObj.m_nSeqID = m_dicRequestConnection[ResObj.m_nSessID].m_nSeqID;
                            m_dicRequestConnection.Remove(ResObj.m_nSessID);
                        }
                    }
                    
                    break;
                default:
                    break;
            }
            return _OnResponse.Invoke(ResObj);
        }
        //override
        public override int OnEvent(EventObj EvtObj)
        {
            if (EvtObj.m_nCommand == EVENT_TYPE.EVT_STATE_CHANGED)
            {
                // Only state changes for a wall with a parked connect take part in the handshake;
                // every other event goes straight to the caller's event delegate.
                if (m_dicRequestConnection.ContainsKey(EvtObj.m_nSessID))
                {
                    if (EvtObj.m_nResCode == RES_CODE.NEOE_OK)
                    {
                        RequestObj ro = m_dicRequestConnection[EvtObj.m_nSessID];
                        if (ro.m_lstData.Count > 0)
                        {
                            IPVideoWall ivw = ro.m_lstData[0] as IPVideoWall;
                            CommonLib_Xsd.reqLogin reqlogin = new CommonLib_Xsd.reqLogin ();
                            // If the parked item is not an IPVideoWall, the login goes out without
                            // a user name or password set.
                            if (ivw != null)
                            {
                                reqlogin.UserName = ivw.User;
                                reqlogin.Password = ivw.Password;
                            }
                            RequestObj  sendro = new RequestObj(REQ_TYPE.REQ_CONTROL_LOGIN, SUB_REQ_TYPE.SUB_REQ_INVALID );
                            sendro.m_nSessID = EvtObj.m_nSessID;
                            sendro.m_lstData.Add(new CommonLib_Xsd.WrapperReqLogin (reqlogin));
                            // The event is still forwarded, with its result code replaced by the
                            // outcome of sending the login; the parked entry stays until the login
                            // reply arrives.
                            EvtObj.m_nResCode = (RES_CODE)Request(ref sendro);
                        }
                    }
                    else
                    {
                        // A failed connection completes the parked connect with the event's code,
                        // and the event itself is not forwarded.
                        RequestObj ro = m_dicRequestConnection[EvtObj.m_nSessID];
                        m_dicRequestConnection.Remove(EvtObj.m_nSessID);
                        ro.m_nResCode = EvtObj.m_nResCode;
                        ro.m_nSessID = EvtObj.m_nSessID;
                        return _OnResponse.Invoke(ro);
                    }
                }
            }

            return _OnEvent.Invoke(EvtObj);
        }
        //override
        public override int AcceptInput(IManager.IManInput  Input)
        {
            return 0;
        }
    }
}
