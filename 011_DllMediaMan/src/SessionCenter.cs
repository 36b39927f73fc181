/*
 * Keeps a registry of network sessions to media gateways in a dictionary keyed by strings, with
 * all access under a lock on that dictionary. Each gateway gets one control session.
 * ConnectMediaSession opens a live, playback or backup session to the control session's address,
 * using its ports plus one. Multicast sessions are keyed by camera and profile. Every removal path
 * takes the entry out of the dictionary first, then disconnects control and media sessions, and
 * then disposes the session. When a control session drops, OnDisConnected removes that gateway's
 * media sessions and raises a gateway-disconnected event through the callbacks passed to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommonLib;
using CommonLib.Channels;

using NetworkLib;
using Newtonsoft.Json;

namespace DllMediaMan
{
    /// <summary>
    /// ToString of these names, such as "LIVE", is the prefix of every key MakeKey builds; the
    /// numeric value is compared against BaseSession.SessType when filtering.
    /// </summary>
    enum SESSION_TYPE : ushort
    {
        CONTROL = 1,                //Management with MediaGateway
        LIVE = 2,
        PLAYBACK = 4,
        BACKUP = 16,
        LIVE_MULTICAST = 32,
        LIVE_MULTICAST2 = 64,
    }

    enum SESSION_STAT
    {
        STAT_INIT = 0,
        STAT_CONNECTING = 1,
        STAT_CONNECTED = 2,
        STAT_DISCONNECTING = 3,
        STAT_DISCONNECTED = 4,
    }
    
    /// <summary>
    /// Sessions created here receive SessionCenter's own OnConnected and OnDisConnected through
    /// these delegates.
    /// </summary>
    delegate void DeleOnConnected(int nErrCode, BaseSession session);
    delegate void DeleOnDisConnected(BaseSession session);
    class SessionCenter
    {
        private NetClientMan m_ClientMan;
        /// <summary>
        /// Lookups use strings from MakeKey, while inserts use BaseSession.Key, so a session is
        /// found only if its Key follows the same format.
        /// </summary>
        private Dictionary<string, BaseSession> m_lstSession = new Dictionary<string, BaseSession>();

        /// <summary>
        /// These consumer callbacks are handed to each session created here; Fire_OnEvent is also
        /// invoked directly when a gateway disconnects.
        /// </summary>
        private CommonLib.IManager.DeleOnResponse Fire_OnResponse;
        private CommonLib.IManager.DeleOnEvent Fire_OnEvent;
        private CommonLib.IManager.DeleOnMedia Fire_OnMedia;

        private DataCenter m_DataCenter;

        public SessionCenter(DataCenter center, CommonLib.IManager.DeleOnResponse _OnResponse, CommonLib.IManager.DeleOnEvent _OnEvent, CommonLib.IManager.DeleOnMedia _OnMedia)
        {
            // The client manager is started at construction and stopped by Release, which the
            // finalizer also calls.
            m_ClientMan = new NetClientMan();
            m_ClientMan.Start(); 
            
            m_DataCenter = center;

            Fire_OnResponse = _OnResponse;
            Fire_OnEvent = _OnEvent;
            Fire_OnMedia = _OnMedia;
        }

        ~SessionCenter() {  Release(); }


        public void Release() 
        {
            m_ClientMan.Stop();
        }

        public void OnConnected(int nErrCode, BaseSession session)
        {
            if (session.GetType() == typeof(ControlSession))
            {
            }
            else if (session.GetType() == typeof(MediaSession))
            {
            }
        }
        public void OnDisConnected(BaseSession session)
        {
            if (session.GetType() == typeof(ControlSession))
            {
                LogLib.LogManager.OutputDebugString(1, this, string.Format("[LOG] MediaSession.OnDisConnected() [IP:Port({0}:{1}), MgUUID({2})]"
                    , session.strAddress, session.nPort, ((ControlSession)session).Uuid));
                // Removes the gateway's LIVE, PLAYBACK, BACKUP and LIVE_MULTICAST entries,
                // matching by gateway UUID and SessType rather than by key; the control session
                // itself stays registered, so it can be reused later.
                DeleteSession(session.Uuid, Guid.Empty, 0, SESSION_TYPE.LIVE);
                DeleteSession(session.Uuid, Guid.Empty, 0, SESSION_TYPE.PLAYBACK);
                DeleteSession(session.Uuid, Guid.Empty, 0, SESSION_TYPE.BACKUP);
                DeleteSession(session.Uuid, Guid.Empty, 0, SESSION_TYPE.LIVE_MULTICAST);
				EventObj evt = new EventObj (EVENT_TYPE.EVT_DEVICE, SUB_EVENT_TYPE.MEDIA_GATEWAY_DISCONNECTED);
				evt.m_Uuid= ((ControlSession)session).Uuid;
				Fire_OnEvent (evt);
            }
            else if (session.GetType() == typeof(MediaSession))
            {
                // A media session drop tears things down only when nSessionStatus is non-zero;
                // with zero, nothing happens here.
                if (((MediaSession)session).nSessionStatus != 0)
                {
                    BaseSession ssMg = GetSession(((MediaSession)session).Uuid, SESSION_TYPE.CONTROL);
                    // The sibling media sessions are removed and the control session is closed
                    // only while that control session is still connected.
                    if (ssMg != null && ssMg.IsConnected == true)
                    {
                        LogLib.LogManager.OutputDebugString(1, this, string.Format("[LOG] MediaSession.OnDisConnected() [IP:Port({0}:{1}), MgUID({2}), SessType({3})] Close by MediaSession"
                            , session.strAddress, session.nPort, ((MediaSession)session).Uuid, ((MediaSession)session).SessType));
                        DeleteSession(session.Uuid, Guid.Empty, 0, SESSION_TYPE.LIVE);
                        DeleteSession(session.Uuid, Guid.Empty, 0, SESSION_TYPE.PLAYBACK);
                        DeleteSession(session.Uuid, Guid.Empty, 0, SESSION_TYPE.BACKUP);
                        DeleteSession(session.Uuid, Guid.Empty, 0, SESSION_TYPE.LIVE_MULTICAST);
                        ssMg.Close();
                    }
                }
            }
        }

		public void AddMediaGateway (MediaGateway mg, bool bUseDDNS)
        {
			// Returns early when the gateway already has a control session, so a repeated add
			// leaves the existing connection info in place; UpdateMediaGateway is the call that
			// replaces it.
			BaseSession session = GetSession (mg.Uuid, SESSION_TYPE.CONTROL);
            if (session != null)
                return;

			session = new ControlSession (STREAM_TYPE.CONTROL, mg.Uuid, Fire_OnResponse, Fire_OnEvent, Fire_OnMedia);
            ((ControlSession)session).SetSessionEvent(new DeleOnConnected(OnConnected), new DeleOnDisConnected(OnDisConnected));
			((ControlSession)session).SetConnectionInfo (mg.NetInfo.GetAddress(ADDRESS_TYPE.PUBLIC), mg.NetInfo.GetAddress(ADDRESS_TYPE.DDNS), mg.NetInfo.GetPort (ADDRESS_TYPE.PUBLIC), bUseDDNS);
            AddSession(session);
        }

        public void UpdateMediaGateway(MediaGateway mg, bool bUseDDNS)
        {
			BaseSession session = GetSession(mg.Uuid, SESSION_TYPE.CONTROL);
            // With no control session yet, an update becomes a full add.
            if (session == null)
            {
                AddMediaGateway(mg, bUseDDNS);
                return;
            }
			((ControlSession)session).SetConnectionInfo(mg.NetInfo.GetAddress(ADDRESS_TYPE.PUBLIC), mg.NetInfo.GetAddress(ADDRESS_TYPE.DDNS), mg.NetInfo.GetPort(ADDRESS_TYPE.PUBLIC), bUseDDNS);
        }

        public void DeleteMediaGateway(Guid mg_uuid)
        {
            lock (m_lstSession)
            {
                // The matches are copied with ToList so entries can be removed from the dictionary
                // during the loop; this covers every session whose Uuid equals mg_uuid, whatever
                // its type.
                List<BaseSession> lstSession = m_lstSession.Where(kv => kv.Value.Uuid == mg_uuid).Select(kv => kv.Value).ToList();
                foreach (BaseSession ss in lstSession)
                {
                    m_lstSession.Remove(ss.Key);
                    if (ss.GetType() == typeof(ControlSession))
                    {
                        ((ControlSession)ss).DisConnect(false);
                        ss.Dispose();
                    }
                    else if (ss.GetType() == typeof(MediaSession))
                    {
                        ((MediaSession)ss).DisConnect();
                        ss.Dispose();
                    }
                    else if (ss.GetType() == typeof(MulticastSession))
                    {
                        ss.Dispose();
                    }
                }
            }
        }

        
        /// <summary>
        /// Example: LIVE for gateway G gives "LIVE_" followed by G, and LIVE_MULTICAST for camera C
        /// with profile 2 gives "LIVE_MULTICAST_" followed by C and "_2". Other types ignore
        /// cam_uuid and nProfile, so a gateway holds at most one session per non-multicast type.
        /// </summary>
        public string MakeKey(Guid mg_uuid, Guid cam_uuid, uint nProfile, SESSION_TYPE nSessType)
        {
            if (nSessType == SESSION_TYPE.LIVE_MULTICAST)
            {
                return nSessType.ToString() + "_" + cam_uuid.ToString() + "_" + nProfile.ToString();
            }
            else
            {
                return nSessType.ToString() + "_" + mg_uuid.ToString();
            }
        }

        public void AddSession(BaseSession session)
        {
            lock (m_lstSession)
            {
                // An existing session under the same key is disconnected and disposed first, so
                // Add never meets a duplicate key. DeleteSession takes the same lock again, which
                // Monitor allows on the owning thread.
                if (m_lstSession.ContainsKey(session.Key) == true)
                {
                    DeleteSession(session.Key);
                }
                m_lstSession.Add(session.Key, session);
            }
        }
        public BaseSession AddMulticastSession(Guid mg_uuid, Guid cam_uuid, uint nProfile, uint nMediaID, string strAddress, ushort nVideoPort, ushort nAudioPort)
        {
            // A multicast session needs the gateway's control session and records that session's
            // ID as its parent; with no control session, the method returns null and registers
            // nothing.
            BaseSession ssMg = GetSession(mg_uuid, SESSION_TYPE.CONTROL);
            if (ssMg == null)
                return null;

            MulticastSession ss = new MulticastSession(mg_uuid, cam_uuid, nProfile, nMediaID, strAddress, nVideoPort, Fire_OnMedia);
            ss.nParentSessID = ssMg.nSessID;
            // An audio port of zero means the session gets no audio stream.
            if (nAudioPort != 0)
                ss.SetAudioSession(nAudioPort);
            AddSession(ss);
            return ss;
        }
        public void DeleteSession(string strKey)
        {
            lock (m_lstSession)
            {
                BaseSession ss = null;
                // An unknown key or a null entry is ignored.
                if (m_lstSession.TryGetValue(strKey, out ss) == true && ss != null)
                {
                    m_lstSession.Remove(ss.Key);
                    if (ss.GetType() == typeof(ControlSession))
                    {
                        ((ControlSession)ss).DisConnect(false);
                        ss.Dispose();
                    }
                    else if (ss.GetType() == typeof(MediaSession))
                    {
                        ((MediaSession)ss).DisConnect();
                        ss.Dispose();
                    }
                    else if (ss.GetType() == typeof(MulticastSession))
                    {
                        ss.Dispose();
                    }
                }
            }
        }
        public void DeleteSession(Guid mg_uuid, Guid cam_uuid, uint nProfile, SESSION_TYPE nSessType)
        {
            lock (m_lstSession)
            {
                // There are two modes. With a gateway UUID and a non-zero type, every session of
                // that gateway and type is removed. Otherwise, with a camera UUID and
                // LIVE_MULTICAST, the one multicast session for that camera and profile is
                // removed. Any other combination does nothing.
                if (mg_uuid != Guid.Empty && nSessType != 0)
                {
                    List<BaseSession> lstSession = m_lstSession.Where(kv => kv.Value.Uuid == mg_uuid && kv.Value.SessType == (ushort)nSessType).Select(kv => kv.Value).ToList();
                    foreach (BaseSession ss in lstSession)
                    {
                        m_lstSession.Remove(ss.Key);
                        if (ss.GetType() == typeof(ControlSession))
                        {
                            ((ControlSession)ss).DisConnect(false);
                            ss.Dispose();
                        }
                        else if (ss.GetType() == typeof(MediaSession))
                        {
                            ((MediaSession)ss).DisConnect();
                            ss.Dispose();
                        }
                        else if (ss.GetType() == typeof(MulticastSession))
                        {
                            ss.Dispose();
                        }
                    }
                }
                else if (cam_uuid != Guid.Empty && nSessType == SESSION_TYPE.LIVE_MULTICAST)
                {
                    // GetMulticastSession takes the same lock again on this thread.
                    BaseSession ss = GetMulticastSession(cam_uuid, nProfile);
                    if (ss == null) return;
                    m_lstSession.Remove(ss.Key);
                    // The multicast session is only disposed, with no disconnect call, as in the
                    // other removal paths.
                    if (ss.GetType() == typeof(MulticastSession))
                    {
                        ss.Dispose();
                    }
                }
            }
        }

        public BaseSession GetSession(Guid mg_uuid, SESSION_TYPE nSessType)
        {
            lock (m_lstSession)
            {
                // Only mg_uuid and the type shape the key here, so this lookup suits control,
                // live, playback and backup sessions.
                string key = MakeKey(mg_uuid, Guid.Empty, 0, nSessType);
                BaseSession session = null;
                m_lstSession.TryGetValue(key, out session);
                if (session != null)
                    return session;
            }
            return null;
        }
        public BaseSession GetMulticastSession(Guid cam_uuid, uint nProfile)
        {
            lock (m_lstSession)
            {
                string key = MakeKey(Guid.Empty, cam_uuid, nProfile, SESSION_TYPE.LIVE_MULTICAST);
                BaseSession session = null;
                m_lstSession.TryGetValue(key, out session);
                if (session != null)
                    return session;
            }
            return null;
        }

        public List<BaseSession> GetSessionList(STREAM_TYPE nSessType)
        {
            lock (m_lstSession)
            {
                // The result is a snapshot list built inside the lock, so callers can iterate it
                // while other threads change the registry.
                return m_lstSession.Where(kv => kv.Value.SessType == (uint)nSessType).Select(kv => kv.Value).ToList();
            }
        }

        /// <summary>
        /// Returns null when the gateway has no control session, when a session of the requested
        /// type already exists, or when the type is not LIVE, PLAYBACK or BACKUP.
        /// </summary>
        public MediaSession ConnectMediaSession(Guid uuid, SESSION_TYPE nSessType)
        {
            BaseSession ssMg = GetSession(uuid, SESSION_TYPE.CONTROL);
            MediaSession session = null;
            if (ssMg == null)
                return null;

            DeleOnConnected deleConnected = new DeleOnConnected(OnConnected);
            DeleOnDisConnected deleDisConnected = new DeleOnDisConnected(OnDisConnected);

            switch (nSessType)
            {
                case SESSION_TYPE.LIVE:
                case SESSION_TYPE.PLAYBACK:
                case SESSION_TYPE.BACKUP:
                    {
                        BaseSession v = GetSession(uuid, nSessType);
                        if (v != null)
                            break;

                        // The event callback is passed as null, so media sessions created here get
                        // no event delegate.
                        session = new MediaSession(nSessType, uuid, Fire_OnResponse, null, Fire_OnMedia);
                        // WebSocket, with the control session's host name, is used only when the
                        // control session uses WebSocket and is authenticated; otherwise the
                        // MediaSession default protocol stays.
                        if (ssMg.nProtocolType == PROTOCOL_TYPE.WEBSOCKET && ssMg.IsAuthenticated == true)
                        {
                            session.nProtocolType = PROTOCOL_TYPE.WEBSOCKET;
                            session.strHostName = ssMg.strHostName;
                        }
                        session.SetSessionEvent(deleConnected, deleDisConnected);
                        session.nParentSessID = ssMg.nSessID;

                        // The media ports are one above the control session's ports. For example,
                        // a control port of 8000 and an SSL port of 8443 give 8001 and 8444.
                        // Connect is called before the session is registered.
                        session.Connect(((ControlSession)ssMg).strAddress, (ushort)(((ControlSession)ssMg).nPort + 1), (ushort)(((ControlSession)ssMg).nSSLPort + 1));

                        AddSession(session);
                    }
                    break;
            }

            return session;
        }
    }
}
