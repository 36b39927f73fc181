/*
 * Holds the client side's sessions in one SessionCenter and passes lookups, removal and locking
 * straight through to it. Start only sets a flag. Stop clears the flag and disposes every stored
 * session. The finalizer runs Stop only while the flag is still set.
 */
using System;
using System.Collections.Generic;

namespace NetworkLib
{
    public class NetClientMan
    {
        private SessionCenter m_SessCenter;

        private bool m_bStarted = false;

        public NetClientMan()
        {
            m_SessCenter = new SessionCenter();
        }

        ~NetClientMan()
        {
            if (m_bStarted)
            {
                Stop();
            }
        }

        public int Start()
        {
            m_bStarted = true;

            return 0;
        }

        public int Stop()
        {
            m_bStarted = false;

            m_SessCenter.DeleteSessionAll();
            return 0;
        }

        /// <summary>
        /// Sessions added here get no delete callback, unlike those an acceptor adds through the
        /// server manager; a session whose ID is already stored is ignored.
        /// </summary>
        public void AddSession(BaseSession Sess)
        {
            m_SessCenter.AddSession(Sess);
        }

        public void DeleteSession(uint nSessID)
        {
            m_SessCenter.DeleteSession(nSessID);
        }

        public void DeleteSessionAll()
        {
            m_SessCenter.DeleteSessionAll();
        }

        public BaseSession GetSession(uint nSessID)
        {
            return m_SessCenter.GetSession(nSessID);
        }

        public BaseSession GetSessionWithParentSessID(uint nParentSessID)
        {
            return m_SessCenter.GetSessionWithParentSessID(nParentSessID);
        }
        public List<BaseSession> GetSessionListWithType(Type SessType)
        {
            return m_SessCenter.GetSessionListWithType(SessType);
        }

        public void Lock()
        {
            m_SessCenter.Lock();
        }

        public void Unlock()
        {
            m_SessCenter.Unlock();
        }
    }
}
