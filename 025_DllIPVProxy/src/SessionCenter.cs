/*
 * Owns the list of open sessions to video walls and the network client manager they run on. It
 * creates one control session per wall UID and tears sessions down on request or on disconnect.
 * The manager is started in the constructor and stopped only in the finalizer. Each new control
 * session gets OnConnected and OnDisConnected as callbacks, which turn network events into
 * EventObj notifications for the owner's event delegate, while replies go from the session to the
 * owner's response delegate. Every lookup and change of the list happens under a lock on it, and
 * only objects whose exact type is ControlSession are matched.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

using CommonLib ;
using CommonLib.IManager ;
using IManager = CommonLib.IManager;
using NetworkLib;

namespace DllIPVProxy
{
    class SessionCenter
    {
        private NetClientMan m_ClientMan = null;
        private List<BaseSession> m_lstSession = new List<BaseSession>();

        private CommonLib.IManager.DeleOnResponse D_OnResponse = null;
        private CommonLib.IManager.DeleOnEvent D_OnEvent = null;

        public SessionCenter(CommonLib.IManager.DeleOnResponse _OnResponse, CommonLib.IManager.DeleOnEvent _OnEvent)
        {
            m_ClientMan = new NetClientMan();
            m_ClientMan.Start();

            D_OnResponse = _OnResponse;
            D_OnEvent = _OnEvent;
        }
        ~SessionCenter()
        {
            m_ClientMan.Stop();
        }

        #region 网络回调函数

        public void OnConnected(int nErrCode, BaseSession session)
        {
            if (session.GetType() == typeof(ControlSession))
            {
                EventObj evt = new EventObj(
                    EVENT_TYPE.EVT_STATE_CHANGED,
                    SUB_EVENT_TYPE.SUBEVT_DEVICE_AGENT);
                // A new IPVideoWall carrying only the UID goes into the event data, and the event
                // takes its Uuid from that wall. Its session ID is the UID, which is how
                // IPVProxy.OnEvent finds its parked connect.
                IPVideoWall wall = new IPVideoWall();
                wall.UID = ((ControlSession)session).nUID;
                evt.Uuid = wall.Uuid;
                evt.m_nSessID = ((ControlSession)session).nUID;
                // The network error code is cast directly to RES_CODE.
                evt.m_nResCode = (RES_CODE)nErrCode;
                evt.m_lstData.Add(wall);
                D_OnEvent(evt);
            }
        }

        public void OnDisConnected(BaseSession session)
        {
            if (session.GetType() != typeof(ControlSession))
                return;

            //关闭关联的流信息
            DeleteSession(((ControlSession)session).nUID, STREAM_TYPE.STREAM_ALL);

            EventObj evt = new EventObj(
                EVENT_TYPE.EVT_DISCONNECTED,
                SUB_EVENT_TYPE.SUBEVT_DEVICE_AGENT);
            // The disconnect event carries only the session's Uuid, not a session ID.
            evt.Uuid = ((ControlSession)session).Uuid;
            D_OnEvent(evt);
        }
        #endregion

        #region 会话管理

        public void AddIPVideoWall(IPVideoWall server)
        {
            // This path gives a wall UID at most one control session; a second call for the same
            // UID leaves the existing session untouched.
            BaseSession session = GetSession(server.UID, STREAM_TYPE.STREAM_CONTROL);
            if (session == null)
            {
                //创建控制连接
                session = new ControlSession(STREAM_TYPE.STREAM_CONTROL, server.UID,  D_OnResponse, D_OnEvent);
                ((ControlSession)session).Connect(server.Address , (ushort)server.Port);
                ((ControlSession)session).SetSessionEvent(new DeleOnConnected(this.OnConnected), new DeleOnDisConnected(this.OnDisConnected));
                AddSession(session);
            }
        }
        public void UpdateIPVideoWall(IPVideoWall server)
        {
            //连接
            BaseSession session = GetSession(server.UID, STREAM_TYPE.STREAM_CONTROL);
            // An unknown UID is added as a new wall; a known one keeps its session object and is
            // reconnected to the possibly changed address and port.
            if (session == null)
            {
                AddIPVideoWall(server);
                return;
            }

            ((ControlSession)session).Connect(server.Address, (ushort)server.Port);
        }
        /// <summary>
        /// Walks backwards so RemoveAt does not shift entries still to be checked.
        /// </summary>
        public void DeleteIPVideoWall(UInt32 nUID)
        {
            lock (m_lstSession)
            {
                for (int i = m_lstSession.Count - 1; i >= 0; i--)
                {
                    BaseSession session = m_lstSession[i];
                    if (session.GetType() != typeof(ControlSession))
                        continue;
                    if (((ControlSession)session).nUID != nUID)
                        continue;
                    // Each matching session is removed from the list before it is disconnected,
                    // and every control session with this UID goes, whatever its stream type.
                    m_lstSession.RemoveAt(i);
                    //断开
                    ((ControlSession)session).DisConnect();
                    session.Dispose();
                }
            }
        }

        //连接可以有多个流会话
        public void AddSession(BaseSession session)
        {
            lock (m_lstSession)
            {
                m_lstSession.Add(session);
            }
        }
        public void DeleteSession(UInt32 nUID, STREAM_TYPE nSessType)
        {
            lock (m_lstSession)
            {
                for (int i = m_lstSession.Count - 1; i >= 0; i--)
                {
                    BaseSession session = m_lstSession[i];
                    if (session.GetType() != typeof(ControlSession))
                        continue;
                    if (((ControlSession)session).nUID != nUID)
                        continue;
                    // STREAM_NONE removes every session of the wall. Any other type removes
                    // sessions only if its own lowest bit is set, and then takes the wall's
                    // sessions whose type has that bit set. A type with the bit clear removes
                    // nothing.
                    if (nSessType == STREAM_TYPE.STREAM_NONE)
                    {
                        ((ControlSession)session).DisConnect();
                        session.Dispose();
                        m_lstSession.RemoveAt(i);
                    }
                    else if (((ushort)nSessType & 1) == 1)
                    {//是video session
                        if (((ushort)((ControlSession)session).nSessType & 1) != 1)
                            continue;
                        ((ControlSession)session).DisConnect();
                        session.Dispose();
                        m_lstSession.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Matches the session's own nSessID rather than the wall UID, and returns the first match
        /// or null.
        /// </summary>
        public BaseSession GetSessionBySessID(UInt32 nSessID)
        {
            lock (m_lstSession)
            {
                foreach (BaseSession session in m_lstSession)
                {
                    if (session.GetType() != typeof(ControlSession))
                        continue;
                    if (session.nSessID == nSessID)
                    {
                        return session;
                    }
                }
            }
            return null;
        }

        public BaseSession GetSession(UInt32 nUID, STREAM_TYPE nSessType)
        {
            lock (m_lstSession)
            {
                foreach (BaseSession session in m_lstSession)
                {
                    if (session.GetType() == typeof(ControlSession))
                    {
                        if (((ControlSession)session).nUID == nUID)
                        {
                            // Matching uses the lowest bit of the stream type: a requested type
                            // with that bit clear never finds a session. Otherwise the first
                            // session of the wall whose type has the bit set is returned.
                            if (((ushort)nSessType & 1) == 1)
                            {//是video session
                                if (((ushort)((ControlSession)session).nSessType & 1) == 1)
                                {
                                    return session;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        public UInt32 GetUnitBySessionID(UInt32 nSessionID, STREAM_TYPE nSessType)
        {
            lock (m_lstSession)
            {
                foreach (BaseSession session in m_lstSession)
                {
                    if (session.GetType() == typeof(ControlSession))
                    {
                        if (((ControlSession)session).nSessID == nSessionID)
                        {
                            if (((ushort)nSessType & 1) == 1)
                            {//是video session
                                if (((ushort)((ControlSession)session).nSessType & 1) == 1)
                                {
                                    return ((ControlSession)session).nUID;
                                }
                            }
                        }
                    }
                }
            }
            // 0 means no matching session, and 0 is also the UID that IPVProxy.neo_disconnect
            // refuses.
            return 0;
        }
        public List<BaseSession> GetSessionList(UInt32 nUID, STREAM_TYPE nSessType)
        {
            List<BaseSession> rltSession = new List<BaseSession>();

            lock (m_lstSession)
            {
                for (int i = 0; i < m_lstSession.Count; i++)
                {
                    BaseSession session = m_lstSession[i];

                    if (session.GetType() == typeof(ControlSession))
                    {
                        if (((ControlSession)session).nUID == nUID)
                        {
                            // STREAM_NONE collects all of the wall's sessions; otherwise the same
                            // lowest-bit rule as GetSession applies, and a type with that bit
                            // clear yields an empty list.
                            if (nSessType == STREAM_TYPE.STREAM_NONE)
                                rltSession.Add(session);
                            else if (((ushort)nSessType & 1) == 1)
                            {//是video session
                                if (((ushort)((ControlSession)session).nSessType & 1) == 1)
                                    rltSession.Add(session);
                            }
                        }
                    }
                }

            }

            return rltSession;
        }

        /// <summary>
        /// Builds a new list under the lock holding every ControlSession, so the caller can walk it
        /// without holding the lock.
        /// </summary>
        public List<BaseSession> GetSessionList(Type nSessionType)
        {
            List<BaseSession> rltSession = new List<BaseSession>();

            lock (m_lstSession)
            {
                foreach (BaseSession session in m_lstSession)
                {
                    if (session.GetType() != typeof(ControlSession))
                        continue;
                    rltSession.Add(session);
                }
            }

            return rltSession;
        }
        #endregion
    }
}
