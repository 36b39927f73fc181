using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DllDataMan
{
    /// <summary>
    /// Holds one MQServiceImplementation per management server, keyed by Guid. ltSMServerInfo and
    /// ltMQServiceImpl are index-parallel.
    /// </summary>
    public class MQManager
    {
        private DataMan m_dataMan;
        private List<MQServiceImplementation> ltMQServiceImpl;

        private List<SMServerInfo> ltSMServerInfo;
        
        public MQManager()
        {
            ltSMServerInfo  = new List<SMServerInfo>();
            ltMQServiceImpl = new List<MQServiceImplementation>();
        }
        public MQManager(DataMan parentMan):this()
        {
            m_dataMan = parentMan;
        }
        /// <summary>
        /// SM Server 식별값에 해당하는 MQManager Connection 이 있는지 확인한다.
        /// </summary>
        /// <param name="nSMKey">SM Key 값</param>
        public bool IsExistMQSession(System.Guid nSMKey)
        {
            // An empty list means no server has been added yet.
            if (ltSMServerInfo.Count <= 0)
            {
                return false;
            }
            int i;
            for (i = 0; i < ltSMServerInfo.Count; ++i)
            {
                if (ltSMServerInfo[i].IsSMKey(nSMKey))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false when the original key is not registered. Both the key entry and its
        /// connection receive the new key.
        /// </summary>
        public bool ChangeSMKey(System.Guid nOriginSMKey, System.Guid nNewSMKey)
        {
            if (ltSMServerInfo.Count <= 0)
            {
                return false;
            }
            int i;
            for (i = 0; i < ltSMServerInfo.Count; ++i)
            {
                if (ltSMServerInfo[i].IsSMKey(nOriginSMKey))
                {
                    ltSMServerInfo[i].ChangeKey(nNewSMKey);

                    // The key was just changed above, so looking up the new key finds this same
                    // entry, and its position matches the connection's position in
                    // ltMQServiceImpl.
                    int nIndex = (int)GetMQSessionIndex(nNewSMKey);
                    ltMQServiceImpl[nIndex].ChangeSMKey(nNewSMKey);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// SM Server 에 MQManager Connnection 을 추가한다
        /// 중복될 경우 추가하지 않는다.
        /// </summary>
        /// <param name="nSMSMKey">추가할 SMServer 의 키값</param>
        public void AddMQSession(System.Guid nSMSMKey)
        {
            // The key check keeps one connection per server, so adding the same Guid twice has no
            // effect.
            if (IsExistMQSession(nSMSMKey) == false)
            {
                ltMQServiceImpl.Add(new MQServiceImplementation(nSMSMKey, m_dataMan));
                // Both lists grow together, so the stored index equals the entry's position in
                // each list. For example, the third key added gets index 2.
                SMServerInfo newSM = new SMServerInfo((uint)(ltMQServiceImpl.Count - 1), nSMSMKey);  // Vector Index 값 0 부터 시작
                ltSMServerInfo.Add(newSM);
            }
        }

        /// <summary>
        /// SM 서버의 SM Key 값으로 MQManager 번호를 리턴한다
        /// 만약 존재하지 않으면 최초 연결된 MQManager를 리턴한다.
        /// </summary>
        /// <param name="nSMKey">SM 서버의 SM Key 값</param>
        public uint GetMQSessionIndex(System.Guid nSMKey)
        {
            // An unknown key leaves this at 0, so calls fall back to the first connection added.
            // With an empty list, callers will then index past the end.
            uint nRet = 0;
            // With a single server, any key, even an unknown one, maps to connection 0 without
            // comparing keys.
            if (this.ltSMServerInfo.Count == 1)
            {
                return 0;
            }

            int i;
            for (i = 0; i < ltSMServerInfo.Count; ++i)
            {
                if (ltSMServerInfo[i].IsSMKey(nSMKey))
                {
                    nRet = (uint)i;
                    break;
                }
            }
            return nRet;
        }

        ~MQManager()
        {
            // The finalizer releases connections if the caller never called Release or
            // ClearAllSession. Release can therefore run more than once, which it tolerates
            // because the lists end up empty.
            Release();
        }
        public void ClearAllSession()
        {
            Release();
        }
        public void Release()
        {
            // Connections are released before the lists are cleared. Clearing both lists keeps
            // their positions aligned for later adds.
            if (ltMQServiceImpl != null)
            {
                int i;
                for (i = 0; i < ltMQServiceImpl.Count; ++i)
                {
                    ltMQServiceImpl[i].Release();
                }
                ltMQServiceImpl.Clear();
            }
            if (ltSMServerInfo != null)
            {
                ltSMServerInfo.Clear();
            }
        }
        #region Method
        /// <summary>
        /// This and the other forwarding calls pick the connection through GetMQSessionIndex, so an
        /// unregistered key goes to connection 0.
        /// </summary>
        public bool InitMOMStub(System.Guid nSMKey, string strIp, uint nPort, ref string strClientIp, ref uint nErrStatus)
        {
            int i = (int)GetMQSessionIndex(nSMKey);
            return ltMQServiceImpl[i].InitMOMStub(strIp, nPort, ref strClientIp, ref nErrStatus);
        }
        public void SetServerInfo(System.Guid nSMKey, string strIp, uint nPort)
        {
            int nSMIndex = (int)GetMQSessionIndex(nSMKey);
            ltMQServiceImpl[nSMIndex].SetServerInfo(strIp, nPort);
        }
        public int SetSessionID(System.Guid nSMKey, string strClientIp, string strSessionID, Guid nUID, Guid nLogInUserGroupID)
        {
            int nSMSession = (int)GetMQSessionIndex(nSMKey);
            return ltMQServiceImpl[nSMSession].SetSessionID(strClientIp, strSessionID, nUID, nLogInUserGroupID);
        }
        public int PostLogin(System.Guid nSMKey, Guid cms_uid, Guid cms_group_id, string cms_group_level)
        {
            int i = (int)GetMQSessionIndex(nSMKey);
            return ltMQServiceImpl[i].PostLogin(cms_uid, cms_group_id, cms_group_level);
        }
        public void StubDisconnect(System.Guid nSMKey)
        {
            int nSMSession = (int)GetMQSessionIndex(nSMKey);
            ltMQServiceImpl[nSMSession].StubDisconnect();
        }
        #endregion
        #region SMServerInfo
        /// <summary>
        /// SM 서버별 연결 정보를 담는 SMServerInfo
        /// SM 서버의 SM Key 와 MQManager Connection Vector 의 Index
        /// 를 저장한다, MQManager::GetMQSessionIndex 를 이용해서
        /// 조회할 수 있다. 
        /// </summary>
        public class SMServerInfo
        {
            private uint m_nServerIndex;                // Connection Vector Index
            private System.Guid m_nSMKey;               // SM Server Key

            /// <summary>
            /// nServerIndex is the position of the matching connection in ltMQServiceImpl, starting
            /// from 0.
            /// </summary>
            public SMServerInfo(uint nServerIndex, System.Guid nSMKey)
            {
                m_nServerIndex = nServerIndex;
                m_nSMKey = nSMKey;
            }
            public bool IsSMKey(System.Guid nSMKey)
            {
                if (this.m_nSMKey == nSMKey)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Only the key changes. The stored index stays, so the entry still points at the same
            /// connection.
            /// </summary>
            public void ChangeKey(System.Guid nNewSMKey)
            {
                this.m_nSMKey = nNewSMKey;
            }
        }
        #endregion
        // Repeat of MQServiceImplementation.AlredorDBUpdateMsg (the one the broker messages fill);
        // one copy is built.
#if MQMANAGER_REPEATED_DBUPDATEMSG
        public class AlredorDBUpdateMsg
        {
            public int m_nType;  //Session, User, UserGroup, DEF . . . . Value
            public int m_nOperation;  //Create, Modify, Delete . . . . . Value
            public int m_nRequestUid;  //요청자 UID

            private List<uint> m_lstChannelUIDList; //Update Channel List, 남은 채널 목록만 저장
            private List<uint> m_lstExternalChannelUIDList; //Update ExternalChannel List, 남은 채널 목록만 저장
            private List<uint> m_lstParentUIDList; //파라매터가 변경된 UID를 저장하기 위한 List, 남은 채널이 저장
            private List<uint> m_lstExternalParentUIDList; //Update ExternalChannel List, 남은 채널 목록만 저장
            public AlredorDBUpdateMsg()
            {
                m_nType = 0;
                m_nOperation = 0;
                m_nRequestUid = 0;

                m_lstChannelUIDList = new List<uint>();
                m_lstParentUIDList = new List<uint>();
                m_lstExternalChannelUIDList = new List<uint>();
                m_lstExternalParentUIDList = new List<uint>();
            }
        }
#endif
    }
}
