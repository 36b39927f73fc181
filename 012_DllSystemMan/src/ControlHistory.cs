/*
 * Keeps a queue of control commands for each channel, keyed by the channel's Guid, in a dictionary
 * that every method locks on. GetAgent(BaseUnit) looks an agent up and creates and registers one
 * when none exists. AddAgent replaces any entry with the same Guid. Each HistoryAgent locks its
 * own queue, so enqueue, dequeue and count reads can come from different threads.
 * GetUsingAgentList copies the agents that have queued commands while holding the dictionary lock,
 * so callers can walk the result without holding it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using CommonLib;
using CommonLib.Control;


namespace DllSystemMan
{
    class ControlHistory
    {
        /// <summary>
        /// Returns null for a null channel, for an empty Guid, and when any exception occurs (the
        /// exception is written to Trace). The new agent replaces an existing one with the same
        /// Guid, so that agent's queued commands are dropped.
        /// </summary>
        public HistoryAgent AddAgent(BaseUnit channel)
        {
            HistoryAgent agent;
            try
            {
                if (channel == null)	return null;
                if (channel.Uuid == Guid.Empty)	return null;

                agent = new HistoryAgent(channel);
                
                lock (m_lstAgent)
                {
                    // Dictionary.Add throws on a duplicate key, so any old entry is removed first.
                    if(m_lstAgent.ContainsKey(agent.m_Uuid) == true )	m_lstAgent.Remove(agent.m_Uuid);
                    
                    m_lstAgent.Add(agent.m_Uuid, agent);
                }                
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] HistoryAgent.AddAgent : " + ex.Message);

                return null;
            }

            return agent;
        }
        public HistoryAgent GetAgent(Guid uuid)
        {
            HistoryAgent agent = null;

            try
            {
                lock (m_lstAgent)
                {
                    m_lstAgent.TryGetValue(uuid, out agent);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] HistoryAgent.GetAgent : " + ex.Message);
            }

            return agent;
        }
        /// <summary>
        /// The channel must not be null, because its Uuid is read before AddAgent's null check. A
        /// channel with an empty Guid is never stored, so the lookup misses, AddAgent refuses it,
        /// and the result is null.
        /// </summary>
        public HistoryAgent GetAgent(BaseUnit channel)
        {
            HistoryAgent agent = GetAgent(channel.Uuid);	

            if ( agent == null)
            {
                agent = AddAgent(channel);	//새로 Agent 추가
            }

            return agent;
        }
        /// <summary>
        /// The list is a new copy, but it holds the live agents. Their counts can change once the
        /// lock is released.
        /// </summary>
        public List<HistoryAgent> GetUsingAgentList()
        {
            List<HistoryAgent> lstHistoryAgent = new List<HistoryAgent>();

            lock (m_lstAgent)
            {
                lstHistoryAgent = (
                    from kv in m_lstAgent
                    where kv.Value.HistoryCount > 0        
                    select kv.Value
                ).ToList();
            }
            
            return lstHistoryAgent;
        }
        /// <summary>
        /// A Guid that is not present leaves the dictionary unchanged.
        /// </summary>
        public void DeleteAgent(Guid uuid)
        {
            try
            {
                lock (m_lstAgent)
                {
                    if(m_lstAgent.ContainsKey(uuid) == true )	m_lstAgent.Remove(uuid);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] HistoryAgent.DeleteAgent : " + ex.Message);
            }
        }

        public void ClearAllHistAgent()
        {
            lock (m_lstAgent)
            {
                m_lstAgent.Clear();
            }
        }


        /// <summary>
        /// Maps a channel Uuid to its agent. The dictionary also serves as the lock object for
        /// every method of the outer class.
        /// </summary>
        protected Dictionary<Guid, HistoryAgent> m_lstAgent = new Dictionary<Guid, HistoryAgent>();

        /// <summary>
        /// ControlHistory Agent
        /// </summary>
        public class HistoryAgent
        {
            public CHANNEL_TYPE m_nType;
            public Guid m_Uuid;		//해당 Channel의 Uuid(=Key)
            public Guid m_ParentUuid;	//Parent Channel의 Uuid

            /// <summary>
            /// Control Request를 내릴 경우 담기는 Queue
            /// </summary>
            private Queue<BaseCommand> m_lstCtrlHist = new Queue<BaseCommand>();

            /// <summary>
            /// Type, Uuid and ParentUuid are copied once here and nothing in this class updates
            /// them later.
            /// </summary>
            public HistoryAgent(BaseUnit channel)
            {
                m_nType = channel.ChannelType;
                m_Uuid = channel.Uuid;
                m_ParentUuid = channel.ParentUuid;
            }

            /// <summary>
            /// 마지막 히스토리에 저장된 명령어
            /// </summary>
            public void Enqueue_Control(BaseCommand ctrl)
            {
                lock (m_lstCtrlHist)
                {
                    m_lstCtrlHist.Enqueue(ctrl);
                }
            }

            /// <summary>
            /// Control Queue의 첫번째 값을 반환한다.
            /// </summary>
            public BaseCommand Dequeue_Control()
            {
                lock (m_lstCtrlHist)
                {
                    // Checking the count under the lock keeps Dequeue from throwing on an empty
                    // queue. An empty queue gives null.
                    if (m_lstCtrlHist.Count > 0)
                    {
                        return m_lstCtrlHist.Dequeue();                        
                    }
                }

                return null;
            }

            /// <summary>
            /// Control History Count 반환.
            /// </summary>
            public int HistoryCount
            {
                get
                {
                    lock (m_lstCtrlHist)
                    {
                        return m_lstCtrlHist.Count;
                    }
                }
            }

            /// <summary>
            /// Reads the CreateTick of the oldest queued command without removing it. An empty
            /// queue gives 0, the same value a command created at tick 0 would give.
            /// </summary>
            public uint FisrtHistoryTick
            {
                get
                {
                    lock (m_lstCtrlHist)
                    {
                        if (m_lstCtrlHist.Count > 0)
                        {
                            BaseCommand cmd = m_lstCtrlHist.Peek();

                            return cmd.CreateTick;
                        }
                    }

                    return 0;
                }
            }
        }
    }
}
