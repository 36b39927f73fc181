/*
 * Stores sessions in a dictionary keyed by session ID, and every operation locks on that
 * dictionary, so calls from different threads run one at a time. Deleting disposes a session
 * before removing it. AddSessionEx hands each session a callback to DeleteSession so the session
 * can remove itself. Lock and Unlock take the same reentrant monitor by hand, so a caller can
 * group several calls, and the holding thread can still use the other methods.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;

namespace NetworkLib
{
    internal class SessionCenter
    {
        private Dictionary<uint, BaseSession> m_dicSession;

        /// <summary>
        /// Returns a copy made under the lock, so callers can iterate it while other threads add or
        /// delete.
        /// </summary>
        public List<BaseSession> lstSession
        {
            get
            {
                lock (m_dicSession)
                {
                    return m_dicSession.Values.ToList();
                }
            }
        }

        /// <summary>
        /// Gives the live dictionary without locking; enumerate it only between Lock and Unlock.
        /// </summary>
        public Dictionary<uint, BaseSession> dicSession { get { return m_dicSession; } }


        public SessionCenter()
        {
            m_dicSession = new Dictionary<uint, BaseSession>();
        }

        ~SessionCenter()
        {
            DeleteSessionAll();
        }

        public void AddSession(BaseSession session)
        {
            lock (m_dicSession)
            {
                // A second session with an ID already present is dropped and the first one stays.
                if (!m_dicSession.ContainsKey(session.nSessID))
                {
                   m_dicSession.Add(session.nSessID, session);
                }
            }
        }
		
        public void AddSessionEx(BaseSession session)
        {
            lock (m_dicSession)
            {
                // The callback is set before the ID check, so a session whose ID is already taken
                // still gets it even though it is not stored.
                session.OnDeleteSession = this.DeleteSession;

                if (!m_dicSession.ContainsKey(session.nSessID))
                {
                    m_dicSession.Add(session.nSessID, session);
                }
            }
        }

        public void DeleteSession(uint nSessID)
        {
            lock (m_dicSession)
            {
                BaseSession session;

                // An unknown ID does nothing.
                if (m_dicSession.TryGetValue(nSessID, out session))
                {
                    session.Dispose();

                    m_dicSession.Remove(nSessID);
                }
            }
        }

        public void DeleteSessionAll()
        {
            lock (m_dicSession)
            {
                foreach (KeyValuePair<uint, BaseSession> pair in m_dicSession)
                {
                    pair.Value.Dispose();
                }

                m_dicSession.Clear();
            }
        }

        public BaseSession GetSession(uint nSessID)
        {
            lock (m_dicSession)
            {
                BaseSession session;

                if (m_dicSession.TryGetValue(nSessID, out session))
                {
                    return session;
                }
                else
                {
                    return null;
                }
            }
        }

        public BaseSession GetSessionWithParentSessID(uint nParentSessID)
        {
            lock (m_dicSession)
            {
                List<BaseSession> lstSessions = m_dicSession.Values.ToList<BaseSession>();

                if (lstSessions != null)
                {
                    // Returns the first match in dictionary enumeration order, or null; several
                    // sessions sharing a parent need GetSessionListWithParentSessID.
                    return lstSessions.Find(item => item.nParentSessID == nParentSessID);
                }
                else
                {
                    return null;
                }
            }
        }

        public List<BaseSession> GetSessionListWithParentSessID(uint nParentSessID)
        {
            lock (m_dicSession)
            {
                List<BaseSession> lstSessions = m_dicSession.Values.ToList<BaseSession>();
                if (lstSessions != null)
                {
                    return lstSessions.FindAll(item => item.nParentSessID == nParentSessID);
                }
                else
                {
                    return null;
                }
            }
        }

        // 获取指定类型的Session列表
        public List<BaseSession> GetSessionListWithType(Type SessType)
        {
            lock (m_dicSession)
            {
                List<BaseSession> lstSessions = m_dicSession.Values.ToList<BaseSession>();
                if (lstSessions != null)
                {
                    // Compares exact runtime types, so a session of a class derived from SessType
                    // is not included.
                    return lstSessions.FindAll(item => item.GetType() == SessType);
                }
                else
                {
                    return lstSessions;
                }
            }
        }

        public void Lock()
        {
            // Needs a matching Unlock on the same thread, since Monitor.Exit throws when the
            // caller does not hold the monitor; meanwhile other threads block in every method
            // here.
            Monitor.Enter(m_dicSession);
        }

        public void Unlock()
        {
            Monitor.Exit(m_dicSession);
        }
    }
}
