/*
 * Holds the proxy's decoder sessions and turns their connect and disconnect callbacks into unit
 * events. AddZalnoroDecoder opens a ZalnoroSession to a decoder's default address. Once Connect
 * returns 0, it hooks OnConnected and OnDisConnected to the session and stores it. The delete
 * methods take sessions out of the list, disconnect them and dispose them. Every access to the
 * session list locks on the list itself. The three delegates given to the constructor are handed
 * to each new session and also carry the events raised here, so replies, events and media from all
 * sessions reach the same owner.
 */
using System;
using System.Collections.Generic;

using NetworkLib;
using CommonLib;
using LogLib;
using CommonLib.Channels;
using CommonLib.NetworkSVM;
using IManager = CommonLib.IManager;

namespace DllZalnoroProxy
{
    /// <summary>
    /// Keeps the list of decoder sessions and forwards socket events as unit events. Every lookup
    /// considers only sessions whose exact runtime type is ZalnoroSession, so subclasses are skipped
    /// too.
    /// </summary>
    class SessionCenter
    {
        /// <summary>
        /// Started in the constructor and stopped in the finalizer, so it runs for as long as this
        /// object lives.
        /// </summary>
        private NetClientMan m_ClientMan = null;
        /// <summary>
        /// The list object is also the lock for every read and write of it, so a lookup never sees
        /// the list part-way through a change made by another caller.
        /// </summary>
        private List<BaseSession> m_lstSession = new List<BaseSession>();

        // 소켓 이벤트
        private IManager.DeleOnResponse D_OnResponse = null;
        /// <summary>
        /// Used for the unit-communication events raised here, and passed into each new session
        /// together with the other two delegates.
        /// </summary>
        private IManager.DeleOnEvent D_OnEvent = null;
        private IManager.DeleOnMedia D_OnMedia = null;


        /// <summary>
        /// The delegates are stored after the client manager starts; they are only needed once a
        /// session is added, which cannot happen before the constructor returns.
        /// </summary>
        public SessionCenter(IManager.DeleOnResponse _OnResponse, IManager.DeleOnEvent _OnEvent, IManager.DeleOnMedia _OnMedia)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.SessionCenter() - ++++++ENTER++++++");
            }

            m_ClientMan = new NetClientMan();
            m_ClientMan.Start();

            D_OnResponse = _OnResponse;
            D_OnEvent = _OnEvent;
            D_OnMedia = _OnMedia;

            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.SessionCenter() - ++++++EXIT++++++");
            }
        }

        /// <summary>
        /// Only the client manager is stopped here; the sessions still in the list are left as they
        /// are.
        /// </summary>
        ~SessionCenter()
        {
            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.~SessionCenter() - ++++++ENTER++++++");
            }

            m_ClientMan.Stop();

            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.~SessionCenter() - ++++++EXIT++++++");
            }
        }

        /// <summary>
        /// Reports every connect attempt of a decoder session as a UNIT_COMM event, whatever its
        /// outcome, with the socket error code carried over as the event's result code. Sessions of
        /// any other runtime type are ignored.
        /// </summary>
        public void OnConnected(int nErrCode, BaseSession session)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.OnConnected() - ++++++ENTER++++++");
            }

            if (session.GetType() != typeof(ZalnoroSession))
            {
                if (INI_VALUE.LOG_LEVEL > 2)
                {
                    LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.OnConnected() session.GetType() != typeof(SlaveSession) - ++++++EXIT++++++");
                }
                return;
            }

            EventObj EventObj = new EventObj(EVENT_TYPE.UNIT_COMM, SUB_EVENT_TYPE.ZALNORO_DECODER);

            // The event carries a new DecoderServer that holds only the session's Uuid, not the
            // proxy's cached decoder object.
            DecoderServer unit = new DecoderServer();
            unit.Uuid = ((ZalnoroSession)session).Uuid;

            EventObj.Uuid = unit.Uuid;
            EventObj.m_nResCode = (RES_CODE)nErrCode;
            EventObj.m_lstData.Add(unit);

            D_OnEvent(EventObj);

            // Nothing else differs on failure; the event above has already been raised either way.
            if (nErrCode != 0)
            {
                if (INI_VALUE.LOG_LEVEL > 2)
                {
                    LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.OnConnected() nErrCode != 0 - ++++++EXIT++++++");
                }
                return;
            }

            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.OnConnected() - ++++++EXIT++++++");
            }
        }

        /// <summary>
        /// Calls DeleteSession for the unit first and raises UNIT_COMM_LOSS afterwards, so the list
        /// is already updated when handlers of that event run.
        /// </summary>
        public void OnDisConnected(BaseSession session)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.OnDisConnected() - ++++++ENTER++++++");
            }

            if (session.GetType() != typeof(ZalnoroSession)) return;

            DeleteSession(((ZalnoroSession)session).Uuid, STREAM_TYPE.NONE);

            // 슬레이브 시스템 언결합 이벤트 발생시키기
            EventObj EventObj = new EventObj(EVENT_TYPE.UNIT_COMM_LOSS, SUB_EVENT_TYPE.ZALNORO_DECODER);
            EventObj.Uuid = ((ZalnoroSession)session).Uuid;
            D_OnEvent(EventObj);

            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.OnDisConnected() - ++++++EXIT++++++");
            }
        }

        // 외부 인터페이스 제공 함수
        public int AddZalnoroDecoder(DecoderServer server)
        {
            // Returns -1 when the unit already has a session, otherwise the result of Connect; 0
            // is the only result on which the new session is kept.
            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.AddSlaveConsole() - ++++++ENTER++++++");
            }

            // A session of the same unit that carries the ZALNORO_SESSION bit already exists, so -1
            // is returned and no second connection is opened.
            BaseSession session = GetSession(server.Uuid, STREAM_TYPE.DEFAULT);
            if (session != null)
            {
                if (INI_VALUE.LOG_LEVEL > 2)
                {
                    LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.AddSlaveConsole() - ++++++EXIT++++++");
                }
                return -1;
            }

            string sIp = "";
            UInt16 nPort = 0;

            server.NetInfo.GetAddress(ADDRESS_TYPE.DEFAULT, out sIp, out nPort);

            // The new session is created with the ZALNORO_SESSION type, which GetSession later
            // tests for, and with this center's three delegates.
            session = new ZalnoroSession(STREAM_TYPE.ZALNORO_SESSION, server.Uuid, D_OnResponse, D_OnEvent, D_OnMedia);
            int ret = ((ZalnoroSession)session).Connect(sIp, nPort);

            // The connect and disconnect callbacks are attached and the session is stored only
            // after a successful Connect. On a non-zero result the session is not kept, so a later
            // add or update starts over with a new one.
            if (ret == 0)
            {
                ((ZalnoroSession)session).SetSessionEvent(new DeleOnConnected(OnConnected), new DeleOnDisConnected(OnDisConnected));

                AddSession(session);
            }

            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.AddSlaveConsole() - ++++++EXIT++++++");
            }

            return ret;
        }

        /// <summary>
        /// Reconnects a known decoder to its current default address, or adds it through
        /// AddZalnoroDecoder when it has no session; the add's return code is not passed back.
        /// </summary>
        public void UpdateZalnoroDecoder(DecoderServer server)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.UpdateSlaveConsole() - ++++++ENTER++++++");
            }

            BaseSession session = GetSession(server.Uuid, STREAM_TYPE.DEFAULT);
            if (session == null)
            {
                AddZalnoroDecoder(server);

                if (INI_VALUE.LOG_LEVEL > 2)
                {
                    LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.UpdateSlaveConsole() - ++++++EXIT++++++");
                }
            }
            else
            {
                string sIp = "";
                UInt16 nPort = 0;

                server.NetInfo.GetAddress(ADDRESS_TYPE.DEFAULT, out sIp, out nPort);

                ((ZalnoroSession)session).Connect(sIp, nPort);

                if (INI_VALUE.LOG_LEVEL > 2)
                {
                    LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.UpdateSlaveConsole() - ++++++EXIT++++++");
                }
            }
        }

        /// <summary>
        /// Removes, disconnects and disposes the unit's sessions under the list lock; each session
        /// leaves the list before DisConnect and Dispose run on it.
        /// </summary>
        public void DeleteZalnoroDecoder(Guid Uuid)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.DeleteSlaveConsole() - ++++++ENTER++++++");
            }

            // Matches by exact type and Uuid only; unlike DeleteSession, there is no session-type
            // test.
            lock (m_lstSession)
            {
                for (int i = 0; i < m_lstSession.Count; i++)
                {
                    BaseSession session = m_lstSession[i];
                    if (session.GetType() == typeof(ZalnoroSession))
                    {
                        if (((ZalnoroSession)session).Uuid == Uuid)
                        {
                            m_lstSession.RemoveAt(i);

                            ((ZalnoroSession)session).DisConnect();
                            session.Dispose();
                        }
                    }
                }
            }

            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.DeleteSlaveConsole() - ++++++EXIT++++++");
            }
        }

        // 개별 세션 컨트롤 함수
        public void AddSession(BaseSession session)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.AddSession() - ++++++ENTER++++++");
            }

            // Adds without a duplicate check; AddZalnoroDecoder makes its own check through
            // GetSession before calling this.
            lock (m_lstSession)
            {
                m_lstSession.Add(session);
            }

            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.AddSession() - ++++++EXIT++++++");
            }
        }

        public void DeleteSession(Guid Uuid, STREAM_TYPE nSessType)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.DeleteSession() - ++++++ENTER++++++");
            }

            lock (m_lstSession)
            {
                // Walks from the end, so RemoveAt never shifts an entry that has not been checked
                // yet.
                for (int i = m_lstSession.Count - 1; i >= 0; i--)
                {
                    BaseSession session = m_lstSession[i];
                    if (session.GetType() == typeof(ZalnoroSession))
                    {
                        if (((ZalnoroSession)session).Uuid == Uuid)
                        {
                            // A zero type removes every session of the unit. Otherwise both the
                            // requested type and the session's type must contain the
                            // ZALNORO_SESSION bit.
                            if (nSessType == 0 || (((ushort)nSessType & (ushort)STREAM_TYPE.ZALNORO_SESSION) == (ushort)STREAM_TYPE.ZALNORO_SESSION
                                && ((ushort)((ZalnoroSession)session).nSessType & (ushort)STREAM_TYPE.ZALNORO_SESSION) == (ushort)STREAM_TYPE.ZALNORO_SESSION))
                            {
                                ((ZalnoroSession)session).DisConnect();
                                // The session is disconnected and disposed before its removal; the
                                // lock is held throughout, so no lookup can return it in between.
                                session.Dispose();
                                m_lstSession.RemoveAt(i);
                            }
                        }
                    }
                }
            }

            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.DeleteSession() - ++++++EXIT++++++");
            }
        }

        /// <summary>
        /// Matches on the session id alone and returns the first ZalnoroSession that has it, with
        /// no test of the type bits. RequestEx uses this as a fallback when no session is found by
        /// unit.
        /// </summary>
        public BaseSession GetSessionBySessID(UInt32 nSessID)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.GetSessionBySessID() - ++++++ENTER++++++");
            }

            lock (m_lstSession)
            {
                foreach (BaseSession session in m_lstSession)
                {
                    if (session.GetType() != typeof(ZalnoroSession))
                    {
                        continue;
                    }

                    if (session.nSessID == nSessID)
                    {
                        if (INI_VALUE.LOG_LEVEL > 2)
                        {
                            LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.GetSessionBySessID() - ++++++EXIT++++++");
                        }
                        return session;
                    }
                }
            }

            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.GetSessionBySessID() return null - ++++++EXIT++++++");
            }
            return null;
        }

        /// <summary>
        /// Both the requested type and the session's type need the ZALNORO_SESSION bit. Unlike
        /// DeleteSession, a zero type matches nothing here.
        /// </summary>
        public BaseSession GetSession(Guid Uuid, STREAM_TYPE nSessType)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.GetSession() - ++++++ENTER++++++");
            }

            // Returns the first qualifying session in list order. AddZalnoroDecoder refuses a
            // second session for a unit that already has one.
            lock (m_lstSession)
            {
                foreach (BaseSession session in m_lstSession)
                {
                    if (session.GetType() != typeof(ZalnoroSession))
                    {
                        continue;
                    }

                    if (((ZalnoroSession)session).Uuid == Uuid)
                    {
                        // Example: a requested type without the ZALNORO_SESSION bit fails the
                        // first half of the test, so nothing is returned, whatever bits the stored
                        // sessions carry.
                        if ((((ushort)nSessType & (ushort)STREAM_TYPE.ZALNORO_SESSION) == (ushort)STREAM_TYPE.ZALNORO_SESSION
                                && ((ushort)((ZalnoroSession)session).nSessType & (ushort)STREAM_TYPE.ZALNORO_SESSION)
                                    == (ushort)STREAM_TYPE.ZALNORO_SESSION))
                        {
                            if (INI_VALUE.LOG_LEVEL > 2)
                            {
                                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.GetSession() - ++++++EXIT++++++");
                            }
                            return session;
                        }
                    }
                }
            }

            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.GetSession() - return null - ++++++EXIT++++++");
            }
            return null;
        }

        /// <summary>
        /// Maps a session id back to its unit's Uuid under the same type-bit rule as GetSession;
        /// Guid.Empty means no session matched.
        /// </summary>
        public Guid GetUnitBySessionID(UInt32 nSessionID, STREAM_TYPE nSessType)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.GetUnitBySessionID() - s++++++ENTER++++++");
            }

            lock (m_lstSession)
            {
                foreach (BaseSession session in m_lstSession)
                {
                    if (session.GetType() != typeof(ZalnoroSession))
                    {
                        continue;
                    }

                    // Unlike GetSession, the match is by session id rather than Uuid, and the
                    // first qualifying session decides the result.
                    if (((ZalnoroSession)session).nSessID == nSessionID)
                    {
                        if ((((ushort)nSessType & (ushort)STREAM_TYPE.ZALNORO_SESSION) == (ushort)STREAM_TYPE.ZALNORO_SESSION
                                && ((ushort)((ZalnoroSession)session).nSessType & (ushort)STREAM_TYPE.ZALNORO_SESSION)
                                    == (ushort)STREAM_TYPE.ZALNORO_SESSION))
                        {
                            if (INI_VALUE.LOG_LEVEL > 2)
                            {
                                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.GetUnitBySessionID() - ++++++EXIT++++++");
                            }

                            return ((ZalnoroSession)session).Uuid;
                        }
                    }
                }
            }

            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.GetUnitBySessionID() return null - ++++++EXIT++++++");
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Builds a new list on each call, so callers may keep or change it without touching the
        /// center's list; the sessions in it are the same objects.
        /// </summary>
        public List<BaseSession> GetSessionList(Guid Uuid, STREAM_TYPE nSessType)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.GetSessionList(UInt32 nUID, STREAM_TYPE nSessType) - ++++++ENTER++++++");
            }

            List<BaseSession> lst = new List<BaseSession>();

            lock (m_lstSession)
            {
                for (int i = 0; i < m_lstSession.Count; i++)
                {
                    BaseSession session = m_lstSession[i];
                    if (session.GetType() != typeof(ZalnoroSession)) continue;

                    if (((ZalnoroSession)session).Uuid == Uuid)
                    {
                        // A zero type takes every session of the unit; otherwise the type-bit rule
                        // of GetSession applies.
                        if (nSessType == 0)
                            lst.Add(session);
                        else if (((ushort)nSessType & (ushort)STREAM_TYPE.ZALNORO_SESSION) == (ushort)STREAM_TYPE.ZALNORO_SESSION
                                && ((ushort)((ZalnoroSession)session).nSessType & (ushort)STREAM_TYPE.ZALNORO_SESSION) == (ushort)STREAM_TYPE.ZALNORO_SESSION)
                            lst.Add(session);
                    }
                }
            }

            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.GetSessionList(UInt32 nUID, STREAM_TYPE nSessType) - ++++++EXIT++++++");
            }

            return lst;
        }

        /// <summary>
        /// The argument is not used; the result is always every ZalnoroSession in the list.
        /// </summary>
        public List<BaseSession> GetSessionList(Type nSessionType)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.GetSessionList(Type nSessionType - ++++++ENTER++++++");
            }

            List<BaseSession> lst = new List<BaseSession>();

            lock (m_lstSession)
            {
                // The heartbeat thread calls this on each due pass and gets a copy, so its sends
                // happen outside the list lock.
                foreach (BaseSession session in m_lstSession)
                {
                    if (session.GetType() != typeof(ZalnoroSession))
                    {
                        continue;
                    }
                    
                    lst.Add(session);
                }
            }

            if (INI_VALUE.LOG_LEVEL > 2)
            {
                LogManager.OutputDebugString("DllSlaveProxy.SessionCenter.GetSessionList(Type nSessionType) - ++++++EXIT++++++");
            }

            return lst;
        }
    }
}
