/*
 * Pairs a list of listening acceptors with a SessionCenter that receives the sessions they accept.
 * AddAcceptor wires each acceptor's add-session callback to the center, and starts the acceptor at
 * once if listening is on, so acceptors may be added before or after StartListen. StopListen halts
 * every acceptor and disposes all sessions but keeps the acceptors, so StartListen can run them
 * again; only DeleteAcceptor and DeleteAcceptorAll release them.
 */
using System;
using System.Collections.Generic;

namespace NetworkLib
{
    public class NetServerMan
    {
        private SessionCenter m_SessCenter;

        private bool m_bStarted = false;

        /// <summary>
        /// Holds at most one acceptor per session type, protocol and port, because AddAcceptor
        /// replaces any existing match.
        /// </summary>
        private List<BaseAcceptor> m_lstAcceptor;

        public NetServerMan()
        {
            m_SessCenter = new SessionCenter();

            m_lstAcceptor = new List<BaseAcceptor>();
        }
        ~NetServerMan()
        {
            DeleteAcceptorAll();
        }

        public int StartListen()
        {
            m_bStarted = true;

            foreach (BaseAcceptor acceptor in m_lstAcceptor)
            {
                acceptor.StartListen();
            }

            return 0;
        }

        public int StopListen()
        {
            m_bStarted = false;

            foreach (BaseAcceptor acceptor in m_lstAcceptor)
            {
                acceptor.StopListen();
            }

            m_SessCenter.DeleteSessionAll();
            return 0;
        }

        public void AddAcceptor(BaseAcceptor Acceptor)
        {
            // An acceptor already registered for the same session type, protocol and port is
            // stopped and released before the new one is stored; for example, adding a second TCP
            // acceptor on port 8000 for one session type replaces the first.
            BaseAcceptor NowAcceptor = GetAcceptor(Acceptor.SessionType, Acceptor.nProtocolType, Acceptor.nPort);
            if (NowAcceptor != null)
            {
                NowAcceptor.StopListen();

                DeleteAcceptor(NowAcceptor.SessionType, NowAcceptor.nProtocolType, NowAcceptor.nPort);
            }

            // A callback set by the caller is kept; otherwise accepted sessions go into this
            // manager's center, which also gives each one a delete callback.
            if (Acceptor.OnAddSessionEx == null)
            {
                Acceptor.OnAddSessionEx = new Dele_AddSession(m_SessCenter.AddSessionEx);
            }

            if (m_bStarted)
            {
                Acceptor.StartListen();
            }

            m_lstAcceptor.Add(Acceptor);
        }

        public void DeleteAcceptor(Type SessionType, PROTOCOL_TYPE nPtclType, int nPort)
        {
            foreach (BaseAcceptor acceptor in m_lstAcceptor)
            {
                if ((acceptor.SessionType == SessionType) && (acceptor.nProtocolType == nPtclType) && (acceptor.nPort == nPort))
                {
                    acceptor.Release();

                    m_lstAcceptor.Remove(acceptor);
                    // Leaving the loop right after Remove keeps the foreach from going on over a
                    // list it has just changed.
                    break;
                }
            }
        }

        public void DeleteAcceptorAll()
        {
            // Walking from the end lets RemoveAt drop each item without shifting the ones still to
            // be visited.
            for (int i = (m_lstAcceptor.Count - 1); i >= 0; i--)
            {
                BaseAcceptor acceptor = m_lstAcceptor[i];

                acceptor.Release();

                m_lstAcceptor.RemoveAt(i);
            }
        }

        public BaseAcceptor GetAcceptor(Type SessionType, PROTOCOL_TYPE nPtclType, int nPort)
        {
            foreach (BaseAcceptor acceptor in m_lstAcceptor)
            {
                if ((acceptor.SessionType == SessionType) && (acceptor.nProtocolType == nPtclType) && (acceptor.nPort == nPort))
                    return acceptor;
            }

            return null;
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

        public List<BaseSession> GetSessionListWithParentSessID(uint nParentSessID)
        {
            return m_SessCenter.GetSessionListWithParentSessID(nParentSessID);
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
