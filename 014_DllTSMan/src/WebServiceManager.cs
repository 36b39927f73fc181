/*
 * Keeps one WebServiceImplementation per key, with a parallel list of SMServerInfo records holding
 * the same keys, and routes each call by key. A key's position in ltSMServerInfo is used directly
 * as its position in ltWebserviceImpl. Both lists are therefore added to and removed from at the
 * same index, under the same locks. A key must be added with AddWebSession before any forwarding
 * method is called for it.
 */
using System;
using System.Collections.Generic;
using static DllTSMan.JSonSchema;

namespace DllTSMan
{
    /// <summary>
    /// Records a key and the list position at which its session was added. The position is set once
    /// and is not updated when earlier entries are removed.
    /// </summary>
    class SMServerInfo
    {
        private uint m_nServerIndex;
        private Guid m_nSMKey;

        public SMServerInfo(uint nServerIndex, Guid nSMKey)
        {
            m_nServerIndex = nServerIndex;
            m_nSMKey = nSMKey;
        }
        
        public bool IsSMKey(Guid nSMKey)
        {
            if (m_nSMKey == nSMKey)
            {
                return true;
            }
            return false;
        }

        public void ChangeKey(Guid nNewSMKey)
        {
            m_nSMKey = nNewSMKey;
        }
    }

    class WebServiceManager
    {
        private List<WebServiceImplementation> ltWebserviceImpl = new List<WebServiceImplementation>();
        private List<SMServerInfo> ltSMServerInfo = new List<SMServerInfo>();

        public WebServiceManager()
        {

        }

        ~WebServiceManager()
        {
            Release();
        }

        /// <summary>
        /// Calls Release on each implementation and empties ltWebserviceImpl; ltSMServerInfo is
        /// left as it is.
        /// </summary>
        private void Release()
        {
            if (ltWebserviceImpl != null)
            {
                for (int i = 0; i < ltWebserviceImpl.Count; ++i)
                {
                    ltWebserviceImpl[i].Release();
                }
                ltWebserviceImpl.Clear();
            }
        }

        private void ClearAllSession()
        {
            Release();
        }
        
        /// <summary>
        /// Linear scan with no lock of its own. AddWebSession and RemoveSession call it while
        /// holding the ltSMServerInfo lock.
        /// </summary>
        public bool IsExistWebSession(Guid nSMKey)
        {
            for (int i = 0; i < ltSMServerInfo.Count; i++)
            {
                if (ltSMServerInfo[i].IsSMKey(nSMKey))
                {
                    return true;
                }
            }

            return false;
        }

        public void AddWebSession(Guid nTSUID)
        {
            // The existence check and both appends happen under one lock. A duplicate key is
            // ignored, and the new record's index is the implementation's position, Count - 1.
            lock (ltSMServerInfo)
            {
                if (IsExistWebSession(nTSUID) == false)
                {
                    ltWebserviceImpl.Add(new WebServiceImplementation(nTSUID));

                    SMServerInfo caldaVioServerInfo = new SMServerInfo((UInt32)(ltWebserviceImpl.Count - 1), nTSUID);

                    ltSMServerInfo.Add(caldaVioServerInfo);
                }
            }
        }

        /// <summary>
        /// Finds the position once and removes it from both lists, so later entries shift down by
        /// one in each and stay aligned. An unknown key leaves both lists unchanged.
        /// </summary>
        public void RemoveSession(Guid nTSUID)
        {
            int nIdx = -1;

            lock (ltSMServerInfo)
            {
                if (IsExistWebSession(nTSUID))
                {
                    nIdx = GetWebSessionIndex(nTSUID);
                }
                if (nIdx > -1)
                {
                    ltSMServerInfo.RemoveAt(nIdx);
                }

                lock (ltWebserviceImpl)
                {
                    if (nIdx > -1)
                    {
                        ltWebserviceImpl.RemoveAt(nIdx);
                    }
                }
            }
        }

        public void RemoveAllSession()
        {
            // Takes the locks in the same order as RemoveSession: ltSMServerInfo, then
            // ltWebserviceImpl.
            lock (ltSMServerInfo)
            {
                ltSMServerInfo.Clear();

                lock (ltWebserviceImpl)
                {
                    ltWebserviceImpl.Clear();
                }
            }
        }

        /// <summary>
        /// Returns -1 when no session has the given key.
        /// </summary>
        private int GetWebSessionIndex(Guid nTSUID)
        {
            int nRetIndex = -1;

            // Shortcut for a single session that gives the same answer as the loop.
            if (ltSMServerInfo.Count == 1 && ltSMServerInfo[0].IsSMKey(nTSUID))
            {
                return 0;
            }

            // Returns the first match; AddWebSession keeps keys unique.
            for (int i = 0; i < ltSMServerInfo.Count; i++)
            {
                if (ltSMServerInfo[i].IsSMKey(nTSUID))
                {
                    nRetIndex = i;
                    break;
                }
            }


            return nRetIndex;
        }

        public void SetWebServerInfo(Guid nTSUID, String URL, int nPort)
        {
            // The index is used unchecked. A key that was never added gives -1, and indexing a
            // List with -1 throws ArgumentOutOfRangeException; the forwarding methods below do the
            // same.
            int nIdx = GetWebSessionIndex(nTSUID);

            ltWebserviceImpl[nIdx].SetWebServerInfo(URL, nPort);
        }

        /// <summary>
        /// Re-keys only the first matching record. The implementation at that position keeps its
        /// own state, and later lookups must use nNewTSUID.
        /// </summary>
        public bool ChangeKey(Guid nOriginSMKey, Guid nNewTSUID)
        {
            if (ltSMServerInfo.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < ltSMServerInfo.Count; i++)
            {
                if (ltSMServerInfo[i].IsSMKey(nOriginSMKey))
                {
                    ltSMServerInfo[i].ChangeKey(nNewTSUID);
                    return true;
                }
            }

            return false;
        }

        public Res_RegisterTStoSM RegisterTStoSM(Guid nTSUID, ref int resCode, RegisterTStoSM content)
	    {
            int nIdx = GetWebSessionIndex(nTSUID);

            return ltWebserviceImpl[nIdx].RegisterTStoSM(ref resCode, content);
	    }

        public void GetTSStatus(Guid nTSUID, ref int resCode)
        {
            int nIdx = GetWebSessionIndex(nTSUID);

            ltWebserviceImpl[nIdx].GetTSStatus(ref resCode);
        }

        public Res_TSStatus GetTSChildDeviceStatus(Guid nTSUID, ref int resCode, Guid nDeviceUID)
        {
            int nIdx = GetWebSessionIndex(nTSUID);

            return ltWebserviceImpl[nIdx].GetTSChildDeviceStatus(ref resCode, nDeviceUID);
        }

        public int TsCommand(Guid nTSUid, TsCommand content)
        {
            int nIdx = GetWebSessionIndex(nTSUid);

            return ltWebserviceImpl[nIdx].TsCommand(content);
        }

        public void SetTSInfo(Guid nTSUid, String strTSOid, Guid nSystemUID)
        {
            int nIdx = GetWebSessionIndex(nTSUid);

            // Replaces the OID and UID that this session signs its requests with.
            ltWebserviceImpl[nIdx].SetTSInfo(nTSUid, strTSOid, nSystemUID);
        }
    }
}
