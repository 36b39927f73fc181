/*
 * Tracks authorization per device. DeviceAuthStatus maps agent Guids to AuthAgent objects, and
 * each AuthAgent keeps a list of AuthToken entries matched on parent Guid, stream type and
 * requesting manager type. A request enters through AuthAgent.AddToken, which runs CheckValidation
 * against the existing tokens and appends a new token only when the result is 0. DeleteToken and
 * DeleteAllToken remove tokens again. Each collection is guarded by locking on itself, and setting
 * Authority also stamps Tick with the current system tick count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DllSystemMan
{    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    internal class DeviceAuthStatus
    {
        /// <summary>
        /// Keyed by AuthAgent.m_Uuid; every method below locks on this dictionary itself.
        /// </summary>
        protected Dictionary<Guid, AuthAgent> m_lstAgent = new Dictionary<Guid, AuthAgent>();

        public DeviceAuthStatus()
        {
        }
        /// <summary>
        /// The finalizer only empties the map and leaves each agent's tokens untouched.
        /// </summary>
        ~DeviceAuthStatus()
        {
            ClearAllAuthAgent();
        }

        public void AddAuthAgent(AuthAgent agent)
        {
            try
            {
                // Agents with an empty Guid are ignored and never stored.
                if (agent.m_Uuid == Guid.Empty)
                {
                    return;
                }

                lock (m_lstAgent)
                {
                    // A second agent with the same Guid replaces the first, so the latest
                    // registration wins.
                    if (m_lstAgent.ContainsKey(agent.m_Uuid))
                    {
                        m_lstAgent.Remove(agent.m_Uuid);
                    }

                    m_lstAgent.Add(agent.m_Uuid, agent);
                }
            }
            catch (Exception ex)
            {
                // Failures, including a null agent, are only written to the trace output and never
                // rethrown.
                System.Diagnostics.Trace.WriteLine("[EXCEPTION] AuthProvider.AddAuthAgent : " + ex.Message);
            }
        }
        public AuthAgent GetAuthAgent(Guid uuid)
        {
            AuthAgent agent = null;
            try
            {
                lock (m_lstAgent)
                {
                    // TryGetValue leaves agent null when the Guid is unknown, and that null is
                    // what the caller receives.
                    m_lstAgent.TryGetValue(uuid, out agent);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("[EXCEPTION] AuthProvider.GetAuthAgent : " + ex.Message);
            }

            return agent;
        }
        public void DeleteAuthAgent(Guid uuid)
        {
            try
            {
                lock (m_lstAgent)
                {
                    if (m_lstAgent.ContainsKey(uuid))
                    {
                        m_lstAgent.Remove(uuid);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("[EXCEPTION] AuthProvider.DeleteAuthAgent : " + ex.Message);
            }
        }

        public void ClearAllAuthAgent()
        {
            lock (m_lstAgent)
            {
                m_lstAgent.Clear();
            }
        }

        public int GetAgentCountPerMediaGateway(Guid mg_uuid)
        {
            try
            {
                lock (m_lstAgent)
                {
                    // Counts agents whose m_MgUuid equals mg_uuid; three agents under gateway A
                    // and one under B give 3 for A.
                    List<KeyValuePair<Guid, AuthAgent>> rc = m_lstAgent.Where(n => (n.Value.m_MgUuid == mg_uuid)).ToList();

                    return ((rc == null) ? 0 : rc.Count);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("[EXCEPTION] ObjectStatus.GetAgentCountPerMediaGateway : " + ex.Message);
            }

            // Reached only after an exception, so an error reports zero agents.
            return 0;
        }
    }




    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    internal class AuthAgent
    {
        private bool m_bAsyncPlayback = false;
        private int m_nAuthority = 0;
        private uint m_nTick = 0;
        public Guid m_MgUuid = Guid.Empty;
        public Guid m_Uuid = Guid.Empty;
        private List<AuthToken> m_lstToken = new List<AuthToken>();


        public AuthAgent(Guid uuid, Guid mg_uuid, bool bAsyncPlayback)
        {
            m_Uuid = uuid;
            m_MgUuid = mg_uuid;
            m_bAsyncPlayback = bAsyncPlayback;
        }



		/// <summary>
		/// Returns 0 when the request may be added; AddToken returns any nonzero code unchanged.
		/// </summary>
		private int CheckValidation(Guid parent_uuid, CommonLib.STREAM_TYPE nStreamType, CommonLib.MAN_TYPE nReqMan)
        {
            lock (m_lstToken)
            {
                foreach (AuthToken token in m_lstToken)                 
                {
	                // An identical token already exists, so the result is 17 while m_nAuthority is
	                // 1 and 1052 otherwise.
	                if (token.m_ParentUuid == parent_uuid && token.m_nStreamType == nStreamType && token.m_nReqMan == nReqMan)
	                {
		                if (m_nAuthority == 1)
		                {
			                return 17;
		                }
		                else
		                {
			                return 1052;
		                }
	                }
                }

                // On an agent created with async playback, playback and preview streams are
                // accepted whatever other tokens exist.
                if (m_bAsyncPlayback)                                            // 비동기 Stream 사용중
                {
	                if (nStreamType == CommonLib.STREAM_TYPE.PB_STREAM || nStreamType == CommonLib.STREAM_TYPE.PREVIEW_STREAM)
	                {
		                return 0;                // 비동기 Stream에 추가허용
	                }
                }

                foreach (AuthToken token in m_lstToken)                     // 동기 Stream
                {
	                // A stream type already held by a different manager type is refused. On a
	                // non-async agent holding (P, PB_STREAM, A), a request (Q, PB_STREAM, B) gets
	                // 1051, while (Q, PB_STREAM, A) gets 0.
	                if (token.m_nStreamType == nStreamType && token.m_nReqMan != nReqMan)
	                {
		                return 1051;		// 동기 Stream에 추가 X
	                }
                }
            }

            return 0;
        }
        public int AddToken(ref CommonLib.RequestObj ReqObj)
        {
            // Expects the first data item to be a SearchAuthority; an empty list or another type
            // throws here, outside any catch.
            CommonLib.Control.SearchAuthority objData = (CommonLib.Control.SearchAuthority)ReqObj.m_lstData[0];
            int nErr = 0;

            // CheckValidation and GetToken lock m_lstToken again, which works because a thread may
            // re-enter a Monitor it holds. Holding the lock across the check and the insert stops
            // another thread from adding a token between them.
            lock (m_lstToken)
            {
                // 검증 실패시
                if ((nErr = CheckValidation(objData.ParentUuid, objData.m_nStreamType, ReqObj.PeekLastManType())) != 0)
                {
                    return nErr;
                }

                // 토큰 등록
                AuthToken token = GetToken(objData.ParentUuid, objData.m_nStreamType, ReqObj.PeekLastManType());
                if (token == null)
                {
                    // The token takes parent, stream type and manager type from the same request,
                    // so later lookups match on these three values.
                    token = new AuthToken(ref ReqObj);

                    m_lstToken.Add(token);
                }
                else                                                        // 기존에 존재하는가?
                {
                    token.m_ParentUuid = objData.ParentUuid;
                    token.m_nReqMan = ReqObj.PeekLastManType();
                }
            }

            return 0;
        }
        public int DeleteToken(Guid parent_uuid, CommonLib.STREAM_TYPE nStreamType, CommonLib.MAN_TYPE nReqMan)
        {
            lock (m_lstToken)
            {
                foreach (AuthToken token in m_lstToken)
                {
                    if (token.m_ParentUuid == parent_uuid && token.m_nStreamType == nStreamType && token.m_nReqMan == nReqMan)
                    {
                        // The method returns right after removing, so the enumerator is never
                        // advanced over the changed list, and only the first match is removed.
                        m_lstToken.Remove(token);
                        return 0;
                    }
                }
            }

            // 65535 means no token matched.
            return 65535;
        }

        public int DeleteAllToken()
        {
            lock (m_lstToken)
            {
                // Authority is reset through the field rather than the property, so Tick keeps its
                // previous value.
                m_nAuthority = 0;                       // 권한 초기화

                m_lstToken.Clear();
            }

            return 0;
        }

        public List<AuthToken> GetTokenList()
        {
            List<AuthToken> aList = null;

            lock (m_lstToken)
            {
                // Returns a new list so callers can iterate without the lock; the AuthToken
                // objects themselves are shared.
                aList = m_lstToken.ToList();
            }

            return aList;
        }
        /// <summary>
        /// Linear search for a token matching all three values; null if there is none.
        /// </summary>
        public AuthToken GetToken(Guid parent_uuid, CommonLib.STREAM_TYPE nStreamType, CommonLib.MAN_TYPE nReqMan)
        {
            lock (m_lstToken)
            {
                foreach (AuthToken token in m_lstToken)
                {
                    if (token.m_ParentUuid == parent_uuid && token.m_nStreamType == nStreamType && token.m_nReqMan == nReqMan)
                    {
                        return token;
                    }
                }
            }

            return null;
        }

        public int GetTokenCount()
        {
            int rc = 0;

            lock (m_lstToken)
            {
                rc = m_lstToken.Count;
            }

            return rc;
        }

        /// <summary>
        /// Tick count captured at the last Authority assignment, or 0 before the first one.
        /// </summary>
        public UInt32 Tick
        {
            get
            {
                return m_nTick;
            }
        }

        public int Authority
        {
            get
            {
                return m_nAuthority;
            }
            set
            {
                // The tick is stamped on every set, even when the value does not change.
                m_nTick = CommonLib.Win32API.GetTickCount();
                m_nAuthority = value;
            }
        }
        public bool AsyncPlayback
        {
            get
            {
                return m_bAsyncPlayback;
            }
        }


        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public class AuthToken
        {
            public CommonLib.STREAM_TYPE m_nStreamType;
            public CommonLib.MAN_TYPE m_nReqMan;
            public Guid m_ParentUuid = Guid.Empty;
            public CommonLib.RequestObj m_ReqObj;

            public AuthToken(ref CommonLib.RequestObj ReqObj)
            {
                // Parent and stream type are read only when the first item's exact runtime type is
                // SearchAuthority; otherwise they stay Guid.Empty and the enum default.
                if (ReqObj.m_lstData.Count > 0 && ReqObj.m_lstData[0].GetType() == typeof(CommonLib.Control.SearchAuthority))
                {
                    m_ParentUuid = ((CommonLib.Control.SearchAuthority)ReqObj.m_lstData[0]).ParentUuid;
                    m_nStreamType = ((CommonLib.Control.SearchAuthority)ReqObj.m_lstData[0]).m_nStreamType;
                }

                m_nReqMan = ReqObj.PeekLastManType();
                m_ReqObj = ReqObj;
            }
        }
    }
}
