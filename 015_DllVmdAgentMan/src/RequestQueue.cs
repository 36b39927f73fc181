/*
 * Keeps outstanding requests so that a later reply or event can be matched back to the RequestObj
 * that caused it. PushRequest wraps each request in a ReqToken stamped with its registration tick
 * and appends it. PeekRequest lists requests of one command type without removing them. The two
 * PopRequest overloads remove and return the newest match, by sequence ID or by camera and
 * monitor. Every method works under a lock on the token list, and stale tokens are dropped lazily:
 * those older than 10000 ticks on push, and those older than 20000 ticks or with no data while a
 * pop scans.
 */
namespace DllVmdAgentMan
{
    using CommonLib;
    using CommonLib.Channels;
    using CommonLib.SVM;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class RequestQueue
    {
        /// <summary>
        /// Used only to resolve layout UUIDs into configurations when matching by camera.
        /// </summary>
        private DataCenter m_DataCenter;
        /// <summary>
        /// Oldest token first; also serves as the lock object for every access.
        /// </summary>
        private List<ReqToken> m_lstToken = new List<ReqToken>();

        public RequestQueue(DataCenter datacenter)
        {
            this.m_DataCenter = datacenter;
        }

        ~RequestQueue()
        {
            this.Clear();
        }

        public void Clear()
        {
            lock (this.m_lstToken)
            {
                this.m_lstToken.Clear();
            }
        }

        /// <summary>
        /// Returns a new list built under the lock, so the caller can iterate it after the lock is
        /// released; the tokens stay queued.
        /// </summary>
        public List<CommonLib.RequestObj> PeekRequest(REQ_TYPE nReqType)
        {
            List<CommonLib.RequestObj> lstReqObj = new List<CommonLib.RequestObj>();
            lock (this.m_lstToken)
            {
                for (int i = 0; i < this.m_lstToken.Count; i++)
                {
                    ReqToken token = this.m_lstToken[i];
                    if (token.m_nCommand == nReqType)
                    {
                        lstReqObj.Add(token.m_ReqObj);
                    }
                }
            }
            return lstReqObj;
        }

        /// <summary>
        /// Scans from the newest token backwards so RemoveAt(i) never shifts an entry not yet
        /// visited; with duplicate sequence IDs the most recently pushed one is returned, and
        /// tokens pushed before the match are not purged in that call.
        /// </summary>
        public CommonLib.RequestObj PopRequest(uint nSeqID)
        {
            lock (this.m_lstToken)
            {
                // Read once so every age check in this pass uses the same time.
                uint tickCount = Win32API.GetTickCount();
                for (int i = this.m_lstToken.Count - 1; i >= 0; i--)
                {
                    ReqToken token = this.m_lstToken[i];
                    if (token.m_ReqObj.m_lstData.Count == 0)
                    {
                        this.m_lstToken.RemoveAt(i);
                    }
                    else
                    {
                        if (token.m_nSeqID == nSeqID)
                        {
                            this.m_lstToken.RemoveAt(i);
                            return token.m_ReqObj;
                        }

                        // uint subtraction stays correct across a tick wraparound: a token stamped
                        // at 4294967290 and checked at 14 gives 20, well under 20000.
                        if ((tickCount - token.m_tRegTick) > 20000.0)
                        {
                            this.m_lstToken.RemoveAt(i);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the newest request whose data refers to the given camera on the given monitor,
        /// either directly as a CameraItem or through a layout on that monitor whose camera list
        /// contains it.
        /// </summary>
        public RequestObj PopRequest(Guid nCamUUID, uint nMonitorIndex)
        {
            lock (this.m_lstToken)
            {
                uint tickCount = Win32API.GetTickCount();
                for (int i = this.m_lstToken.Count - 1; i >= 0; i--)
                {
                    ReqToken token = this.m_lstToken[i];
                    if (token.m_ReqObj.m_lstData.Count == 0)
                    {
                        this.m_lstToken.RemoveAt(i);
                    }
                    else
                    {
                        foreach (BaseObj obj in token.m_ReqObj.m_lstData)
                        {
                            // Comparing typeof with GetType matches the exact type only;
                            // subclasses of these items are not recognised.
                            if (typeof(CameraItem) == obj.GetType())
                            {
                                if ((((CameraItem)obj).m_nMonitorIndex == nMonitorIndex) && (((CameraItem)obj).m_CameraUuid == nCamUUID))
                                {

                                    if (((CameraItem)obj).m_nMonitorIndex == nMonitorIndex)
                                    {
                                        this.m_lstToken.RemoveAt(i);
                                        return token.m_ReqObj;
                                    }

                                    continue;
                                }
                            }

                            if (typeof(MonitorLayoutInfo) == obj.GetType())
                            {
                                if (((MonitorLayoutInfo)obj).m_nMonitorIndex == nMonitorIndex)
                                {
                                    // The layout is looked up through the DataCenter at pop time,
                                    // so a request matches the layout's current camera list.
                                    BaseConfig config = this.m_DataCenter.GetConfig(((MonitorLayoutInfo)obj).m_nMonitorItemUUID);
                                    if (typeof(Layout) == config.GetType())
                                    {
                                        Guid[] camGuids = ((Layout)config).m_lstCamGUID;
                                        // Any element of the query means the camera is in the
                                        // layout, so the first iteration removes the token and
                                        // returns.
                                        IEnumerable<Guid> enumerable = from element in camGuids
                                                                       where element == nCamUUID
                                                                       select element;
                                        foreach (Guid guid in enumerable)
                                        {
                                            this.m_lstToken.RemoveAt(i);
                                            return token.m_ReqObj;
                                        }
                                    }
                                }
                                // A MonitorLayoutInfo that does not match moves on to the next
                                // data object.
                                continue;
                            }
                            // Same test as for MonitorLayoutInfo, but the layout UUID comes from
                            // m_nMonitorLayoutUUID and mismatches skip ahead early.
                            if (typeof(MonitorLayoutInfoEx) == obj.GetType())
                            {
                                if (((MonitorLayoutInfoEx)obj).m_nMonitorIndex != nMonitorIndex)
                                {
                                    continue;
                                }
                                BaseConfig config = this.m_DataCenter.GetConfig(((MonitorLayoutInfoEx)obj).m_nMonitorLayoutUUID);
                                if (typeof(Layout) != config.GetType())
                                {
                                    continue;
                                }
                                Guid[] camGuids = ((Layout)config).m_lstCamGUID;
                                IEnumerable<Guid> enumerable = from element in camGuids
                                                                where element == nCamUUID
                                                                select element;
                                foreach (Guid guid in enumerable)
                                {
                                    this.m_lstToken.RemoveAt(i);
                                    return token.m_ReqObj;
                                }
                            }
                        }
                        // Only tokens with no matching data object reach the age check, so a match
                        // is returned however old it is.
                        if ((tickCount - token.m_tRegTick) > 20000.0)
                        {
                            this.m_lstToken.RemoveAt(i);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Copies command and sequence ID into the token at push time; the registration tick is
        /// taken when the ReqToken is constructed, just before the lock.
        /// </summary>
        public void PushRequest(RequestObj ReqObj)
        {
            ReqToken item = new ReqToken();
            item.m_nCommand = ReqObj.m_nCommand;
            item.m_nSeqID = ReqObj.m_nSeqID;
            item.m_ReqObj = ReqObj;
            lock (this.m_lstToken)
            {
                uint tickCount = Win32API.GetTickCount();
                for (int i = this.m_lstToken.Count - 1; i >= 0; i--)
                {
                    ReqToken token = this.m_lstToken[i];
                    // Tokens older than 10000 ticks are dropped on every push, half the 20000
                    // limit the pops use, so the list is pruned even when no pop runs.
                    if ((tickCount - token.m_tRegTick) > 10000.0)
                    {
                        this.m_lstToken.RemoveAt(i);
                    }
                }
                // Appended last, so the backward scans in PopRequest see it first.
                this.m_lstToken.Add(item);
            }
        }

        /// <summary>
        /// One queued request with the fields matched against; m_tRegTick holds the tick when the
        /// token was created.
        /// </summary>
        public class ReqToken
        {
            public uint m_nSeqID;
            public REQ_TYPE m_nCommand;
            public CommonLib.RequestObj m_ReqObj;
            public uint m_tRegTick = Win32API.GetTickCount();
        }
    }
}
