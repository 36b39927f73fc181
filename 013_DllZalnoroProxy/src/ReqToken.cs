/*
 * Matches replies to pending requests: PushRequest stores a token under a lock on the list, and
 * PopRequest removes and returns the first token with the same sequence id and command. While
 * scanning, PopRequest also drops tokens older than their timeout, but only among those it passes
 * before the match. A token's age counts from the tick read when it was constructed.
 */
using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Channels;
using NetworkLib;
using DllZalnoroProxy;


namespace DllZalnoroProxy
{
    public class ReqToken
    {
        public UInt32 m_nSeqID = 0;
        public REQ_TYPE m_nCommand = REQ_TYPE.NONE;
        public UInt32 m_tRegTick = Win32API.GetTickCount();
        public RequestObj m_ReqObj = null;
    }

    class RequestQueue
    {
        private List<ReqToken> m_lstToken = new List<ReqToken>();

        public RequestQueue()
        {
        }

        ~RequestQueue()
        {
            Clear();
        }

        public void Clear()
        {
            lock (m_lstToken)
            {
                m_lstToken.Clear();
            }
        }

        public void PushRequest(ReqToken token)
        {
            lock (m_lstToken)
            {
                m_lstToken.Add(token);
            }
        }

        public ReqToken PopRequest(UInt32 nSeqID, REQ_TYPE nCommand)
        {
            lock (m_lstToken)
            {
                UInt32 CurrTick = Win32API.GetTickCount();

                for (int i = 0; i < m_lstToken.Count; i++)
                {
                    ReqToken item = m_lstToken[i];

                    if (item.m_nSeqID == nSeqID && item.m_nCommand == nCommand)
                    {
                        m_lstToken.RemoveAt(i);
                        return item;
                    }
                    else
                    {
                        int nTimeOut;
                        if (item.m_nCommand == REQ_TYPE.GET_SLAVE_STATUS)
                            nTimeOut = 600000;
                        else if (item.m_nCommand == REQ_TYPE.REQ_PROGRESS)
                            nTimeOut = 600000;
                        else
                            nTimeOut = 120000;

                        // Unsigned subtraction keeps the age right across a tick-count wrap: a
                        // token registered at 4294967000 and checked at 1000 has an age of 1296
                        // ms, far below 120000.
                        if ((CurrTick - item.m_tRegTick) > nTimeOut)
                        {
                            m_lstToken.RemoveAt(i);
                            // Steps back so the token that shifted into slot i is still checked.
                            i--;
                        }
                    }

                }
                return null;
            }
        }
    }
}
