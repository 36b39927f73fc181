/*
 * Keeps outstanding requests as tokens so that a reply can be matched to its request by sequence
 * ID and command. Tokens that have waited too long are discarded during the search. Every access
 * to the list happens under a lock on the list itself.
 */
using System;
using System.Collections.Generic;

using CommonLib;

namespace DllIPVProxy
{
    public class ReqToken
    {
        public UInt32 m_nSeqID = 0;
        public REQ_TYPE m_nCommand = REQ_TYPE.RRQ_INVALID;
        /// <summary>
        /// Set when the token is created, so the age checked by PopRequest counts from creation.
        /// </summary>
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
                UInt32 nNowTick = Win32API.GetTickCount();
                for (int i = 0; i < m_lstToken.Count; i++)
                {
                    ReqToken token = m_lstToken[i];

                    if ((token.m_nSeqID == nSeqID) && (token.m_nCommand == nCommand))
                    {
                        m_lstToken.RemoveAt(i);
                        return token;
                    }

                    // Only tokens before the match get an age check. Live and playback stream
                    // opens are allowed 600000 ticks and all others 120000.
                    int iTimeOut = 120000;
                    if (token.m_nCommand == REQ_TYPE.RRQ_STREAM_LIVE_open)
                        iTimeOut = 600000;
                    else if (token.m_nCommand == REQ_TYPE.RRQ_STREAM_PLAYBACK_open)
                        iTimeOut = 600000;
                    // Unsigned subtraction survives a wrap of the tick counter: a token registered
                    // at 0xFFFFFF00 and checked at 0x100 has an age of 0x200.
                    if ((nNowTick - token.m_tRegTick) > (UInt32)iTimeOut)
                    {
                        m_lstToken.RemoveAt(i);
                        // Step back so the element shifted into slot i is not skipped.
                        i--;
                    }
                }
            }

            return null;
        }
    }
}
