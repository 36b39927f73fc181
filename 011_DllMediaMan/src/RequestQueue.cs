/*
 * Tracks outstanding requests so that a reply can be matched back to the request that produced it.
 * Tokens sit in a list, and every change to the list happens under a lock on that list.
 * PushRequest appends a token. PopRequest removes the first token whose sequence ID and command
 * match, and can also filter on sub-command. While PopRequest scans, it drops tokens that have
 * passed a per-command timeout counted from when they were registered. PeekRequest reads the
 * request objects for one command without removing anything.
 */
using System.Collections.Generic;

using CommonLib;

namespace DllMediaMan
{
    public class ReqToken
    {
        public uint m_nSeqID;
        public REQ_TYPE m_nCommand;
        public SUB_REQ_TYPE m_nSubCommand;
        public RequestObj m_ReqObj;
        /// <summary>
        /// Registration time in tick milliseconds, set when the token is constructed; PopRequest
        /// subtracts it from the current tick to decide expiry.
        /// </summary>
        public uint m_tRegTick = Win32API.GetTickCount();
    }

    class RequestQueue
    {
        private List<ReqToken> m_lstToken = new List<ReqToken> ();
        public RequestQueue() { }
        ~RequestQueue() { Clear(); }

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

        /// <summary>
        /// Walks every token in insertion order and returns the request objects whose command
        /// equals nReqType, leaving the queue unchanged; with no match it returns an empty list.
        /// </summary>
        public List<RequestObj> PeekRequest(REQ_TYPE nReqType)
        {
            List<RequestObj> lstObj = new List<RequestObj>();
            lock (m_lstToken) 
            {
                for (int i = 0; i < m_lstToken.Count; i++)
                {
                    ReqToken token = m_lstToken[i];
                    if (token.m_nCommand == nReqType)
                    {
                        lstObj.Add(token.m_ReqObj);
                    }
                }
            }
            return lstObj;
        }
        public ReqToken PopRequest(uint nSeqID, REQ_TYPE nCommand) 
        {
            // SUB_REQ_TYPE.NULL acts as a wildcard, so a token with any sub-command matches.
            return PopRequest(nSeqID, nCommand, SUB_REQ_TYPE.NULL); 
        }
        public ReqToken PopRequest(uint nSeqID, REQ_TYPE nCommand, SUB_REQ_TYPE nSubCommand) 
        {
            uint dwTick = Win32API.GetTickCount();
            lock (m_lstToken)
            {
                for (int i = 0; i < m_lstToken.Count; i++)
                {
                    ReqToken token = m_lstToken[i];
                    if (token.m_nSeqID == nSeqID && token.m_nCommand == nCommand)
                    {
                        if (nSubCommand == SUB_REQ_TYPE.NULL || token.m_nSubCommand == nSubCommand)
                        {
                            m_lstToken.RemoveAt(i);
                            // Returning here ends the scan, so tokens after the match are not
                            // checked for expiry on this call.
                            return token;
                        }
                    }

                    // Timeouts are in milliseconds: 140000 by default, 600000 for backup and
                    // playback, 2400000 for media data. The check runs only for tokens that did
                    // not match, so a matching token is returned even when it is overdue.
                    int nTimeout = 140000;
                    switch (token.m_nCommand)
                    {
                        case REQ_TYPE.BACKUP_REQUEST://40
                        case REQ_TYPE.PLAYBACK_REQUEST://41
                            nTimeout = 600000;
                            break;

                        case REQ_TYPE.MEDIA_DATA:    //29:
                            nTimeout = 2400000;
                            break;
                        case REQ_TYPE.CONFIG_GET://72:
                            if (token.m_ReqObj.m_nSubCommand == SUB_REQ_TYPE.MS_SYSTEM_INIT || token.m_ReqObj.m_nSubCommand == SUB_REQ_TYPE.MS_SYSTEM_IMPORT
                                || token.m_ReqObj.m_nSubCommand == SUB_REQ_TYPE.MS_CAMERA_IMPORT)
                            {
                                nTimeout = 600000;
                            }
                            break;
                    }
                    // Both values are widened to long before subtracting. Example: tick 200000
                    // with registration 50000 gives 150000, which exceeds 140000, so a
                    // default-timeout token is dropped.
                    if ((long)dwTick - (long)token.m_tRegTick > nTimeout)
                    {
                        m_lstToken.RemoveAt(i);
                        // The next token has shifted into index i, so i steps back to keep that
                        // token from being skipped.
                        i--;
                    }
                }
            }
            return null;
        }
        public int Count 
        { 
            // Count includes expired tokens that no PopRequest scan has removed yet.
            get { return m_lstToken.Count; } 
        }
    }
}
