/*
 * Shares one upstream media session among several client requests for the same camera or Epos
 * channel and stream type, tracking each client as a MediaToken keyed by its media ID.
 * Req_MediaOpen either forwards the first open to the media manager through RequestEx or answers
 * later openers at once with the shared m_nAgentMID. Opens that arrive while the first one is
 * still pending wait in m_ReqQueue until Res_MediaOpen answers them all with the cached video
 * entity and profile. Req_MediaClose removes a token and closes the shared session only when no
 * token is left. Media events are copied and sent to each token's own manager.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using CommonLib;
using CommonLib.IManager;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.Channels.Entities;

namespace DllSystemMan
{
    class MediaAgent
    {
        /// <summary>
        /// System manager used for both directions: RequestEx forwards to the media manager and
        /// OnResponseEx/OnEventEx answer clients.
        /// </summary>
        private IBaseMan m_ISysMan;
        /// <summary>
        /// Channel lookup and user permission checks for the covert flag.
        /// </summary>
        private DataCenter m_DataCenter;
        private DeleGetNextMediaID D_GetNextMediaID;
        public Guid m_MgUuid = Guid.Empty;
        public Guid m_RecorderUuid = Guid.Empty;
        public Guid m_CamUuid = Guid.Empty;
        public PROFILE_TYPE m_nProfileType;
        public uint			m_nProfile;
        /// <summary>
        /// Media ID of the shared upstream session; this class only reads it, copying it into
        /// joiners' requests, close requests, control requests and Key.
        /// </summary>
        public uint			m_nAgentMID;
        public STREAM_TYPE		m_nStreamType;
        /// <summary>
        /// True once a session has been opened and not yet closed; with the token count it decides
        /// whether an open is the first one.
        /// </summary>
        public bool			m_bMediaOpened;					
        /// <summary>
        /// Tick count recorded when a remote playback session is first opened.
        /// </summary>
        public uint			m_tLastMediaReceived;
        public bool			m_bTalk;
        /// <summary>
        /// When zero while m_bTalk is set, GetTalkingMediaToken returns a detached token instead of
        /// searching the list.
        /// </summary>
        public uint			m_nTalkMediaID;
        public uint			m_nTalkReqTick;
        /// <summary>
        /// True when the camera is marked covert and the current user lacks the covert viewing
        /// permission for this stream type.
        /// </summary>
        public bool			m_bCovert;
        /// <summary>
        /// One token per client media ID; also the monitor object for every lock here and for
        /// Lock/UnLock.
        /// </summary>
        public List <MediaToken> m_lstToken = new List<MediaToken>();
        /// <summary>
        /// Original open requests waiting for the upstream answer; non-empty means a first open is
        /// still in flight.
        /// </summary>
        public Queue<RequestObj> m_ReqQueue = new Queue<RequestObj>();
        public ENTITY_CAPABILITY m_nCapability;
        public CHANNEL_SUB_TYPE m_nCameraType;
        /// <summary>
        /// Last video entity seen in an open response, attached to later responses that lack one.
        /// </summary>
        public BaseVideoEntity m_VideoEntity = null;
        public VideoProfileInfo m_VideoProfile = null;
        public TalkEntity       m_TalkEntity = null;

        public MediaAgent(IBaseMan ISysMan, CommonLib.Channels.DataCenter data_center, DeleGetNextMediaID _GetNextMediaID)
        {
            m_ISysMan = ISysMan;
            m_DataCenter=data_center;
            D_GetNextMediaID = _GetNextMediaID;
        }
        /// <summary>
        /// Empties both collections, each under its own lock.
        /// </summary>
        ~MediaAgent()
        {
            lock (m_lstToken)
            {
                m_lstToken.Clear();
            }
            lock (m_ReqQueue)
            {
                m_ReqQueue.Clear();
            }
        }

        /// <summary>
        /// Records which camera, recorder and profile this agent serves and computes the covert
        /// flag for the given stream type.
        /// </summary>
        public void SetCameraInfo(BaseUnit camera, PROFILE_TYPE nProfileType, uint nProfile, STREAM_TYPE nStreamType)
        {
            m_nStreamType = nStreamType;
            m_RecorderUuid = camera.ParentUuid;
            m_CamUuid = camera.Uuid;
            m_nProfileType = nProfileType;
            m_nProfile = nProfile;
            BaseUnit parent = null;
            // m_MgUuid is set only when a parent channel of type CAMERA is found; otherwise it
            // keeps its earlier value.
            if ((parent = m_DataCenter.FindParentChannel(camera.Uuid, CHANNEL_TYPE.CAMERA)) != null)
                m_MgUuid = parent.Uuid;
            
            // Subtype, covert flag and capability are only set for Camera units; other BaseUnit
            // types leave them unchanged.
            if (camera is Camera)
            {
                m_nCameraType = ((Camera)camera).ChannelSubType;
                // Stream types other than remote playback and on-site preview leave m_bCovert as
                // it was.
                if (m_nStreamType == STREAM_TYPE.REMOTE_PLAYBACK)
                    m_bCovert = (((Camera)camera).m_bCovert && !m_DataCenter.CheckUserPermission(camera.Uuid, USER_CAP.USER_CAP_COVERT_REMOTE_VIEWING)) ? true : false;
                else if (m_nStreamType == STREAM_TYPE.ON_SITE_PREVIEW)
                    m_bCovert = (((Camera)camera).m_bCovert && !m_DataCenter.CheckUserPermission(camera.Uuid, USER_CAP.USER_CAP_COVERT_ON_SITE_VIEWING)) ? true : false;
                m_nCapability = camera.Capability;
            }
        }
        /// <summary>
        /// Inserts or updates the token for the request's media ID, so a repeated open for the same
        /// ID never creates a duplicate; it always returns 0.
        /// </summary>
        private int AddMediaToken(MediaReq MedReq, MAN_TYPE nReqMan)
        {
            MediaToken pToken=null;
         lock (m_lstToken)
		    {
                // The lock is reentrant, so this lookup can take the same monitor again inside
                // this block.
                pToken = GetMediaToken(MedReq.m_nMediaID);
                if (pToken == null)
                {
                    pToken = new MediaToken();
                    pToken.m_nMediaID = MedReq.m_nMediaID;
                    pToken.m_nScreenID = MedReq.m_nScreenID;
                    pToken.D_OnMedia = MedReq.D_OnMedia;
                    pToken.m_nReqMan = nReqMan;
                    m_lstToken.Add(pToken);
                }
                else
                {
                    // An existing token keeps its m_bListen flag; only the ID, screen, callback
                    // and manager are replaced.
                    pToken.m_nMediaID = MedReq.m_nMediaID;
                    pToken.m_nScreenID = MedReq.m_nScreenID;
                    pToken.D_OnMedia = MedReq.D_OnMedia;
                    pToken.m_nReqMan = nReqMan;
                }
            }
           
            return 0;
        }
        /// <summary>
        /// Removes the first token with the given media ID and returns 0, or -1 when none matches.
        /// </summary>
        public int DeleteMediaToken(uint nMediaID)
        {
         lock (m_lstToken)
		    {
                foreach (MediaToken pToken in m_lstToken)
                {
                    if (pToken.m_nMediaID == nMediaID)
                    {
                        // Returning right after Remove keeps the foreach from advancing over the
                        // changed list.
                        m_lstToken.Remove(pToken);
                        return 0;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Also marks the session as closed, so the next Req_MediaOpen is treated as a first open.
        /// </summary>
        public int DeleteAllMediaToken()
        {
            lock (m_lstToken)
            {
                m_bMediaOpened = false;
                m_lstToken.Clear();
            }
            return 0;
        }
        public MediaToken GetMediaToken(uint nMediaID)
        {
          lock (m_lstToken)
		    {
                foreach (MediaToken pt in m_lstToken)
                {
                    if (pt.m_nMediaID == nMediaID)
                        return pt;
                }
            }
            return null;
        }
        public int GetMediaTokenCount()
        {
            // Read without taking the lock; callers that need a consistent value hold m_lstToken
            // themselves.
            return m_lstToken.Count;
        }
        /// <summary>
        /// Counts tokens whose client has switched audio to the remote server; Req_MediaControl
        /// uses it to decide whether to forward a switch.
        /// </summary>
        public int GetListenCount()
        {
            int count = 0;
          lock (m_lstToken)
		    {
		        foreach (MediaToken pToken in m_lstToken)
		        {
                    if (pToken.m_bListen) count++;
		        }
            }
        return count;
        }
        /// <summary>
        /// Returns null when not talking; with a talk media ID of zero it returns a new system
        /// token that is not added to the list.
        /// </summary>
        public MediaToken GetTalkingMediaToken()
        {
            if (!m_bTalk) return null;
            if (m_nTalkMediaID > 0)
            {
              lock (m_lstToken)
              {
                  foreach (MediaToken pt in m_lstToken)
                  {
                      if (pt.m_nMediaID == m_nTalkMediaID)
                          return pt;
                  }
              }
            }
            else
            {
                MediaToken pToken = new MediaToken();
                pToken.m_nMediaID = 0;
                pToken.m_nScreenID = 0;
                pToken.m_nReqMan = MAN_TYPE.TAG_SYSTEM;
                return pToken;
            }
            return null;
        }
        /// <summary>
        /// Returns the first listening token in list order, or null.
        /// </summary>
        public MediaToken GetListeningMediaToken()
        {
          lock (m_lstToken)
		    {
                foreach (MediaToken pt in m_lstToken)
                {
                    if (pt.m_bListen)
                        return pt;
                }
            }
            return null;
        }
        private bool IsValidMediaID(uint nMediaID)
        {
          lock (m_lstToken)
		    {
                foreach (MediaToken pToken in m_lstToken)
                {
                    if (pToken.m_nMediaID == nMediaID)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Handles an open: data item 0 must be a MediaReq; returns -1 on empty data, REC_NOT_FOUND
        /// for a missing or wrong channel type, otherwise 0.
        /// </summary>
        public int Req_MediaOpen(ref RequestObj reqobj)
        {
            if (reqobj.m_lstData.Count == 0) return -1;
            MediaReq medreq = (MediaReq)reqobj.m_lstData[0];
            int result = 0;

            BaseUnit entity=m_DataCenter.GetChannel(medreq.Uuid);
            if (entity == null || ((!(entity is Camera))&&(!(entity is Epos))))
                return (int)RES_CODE.REC_NOT_FOUND;

            // Capability is refreshed from the channel on every open, overriding what
            // SetCameraInfo stored.
            m_nCapability = entity.Capability;//channel capability 

            if (entity is Camera)
            {
                if (medreq.m_nStreamType == STREAM_TYPE.REMOTE_PLAYBACK)
                {
                    // The manager that sent the request; TAG_UNKNOWN means no client token is kept
                    // for it.
                    MAN_TYPE nReqMan = reqobj.PeekLastManType();
                    // In-device audio needs no upstream session here: each listener gets a token
                    // and an immediate answer.
                    if (((Camera)entity).ChannelSubType == CHANNEL_SUB_TYPE.INDEVICE_AUDIO)
                    {//inbound audio support multiple listener
                        if (nReqMan == MAN_TYPE.TAG_UNKNOWN)
                            return 0;
                        AddMediaToken(medreq, nReqMan);
                        LogLib.LogManager.OutputDebugString(5, this, string.Format("----- [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]", reqobj.m_nCommand, reqobj.m_nSubCommand, reqobj.m_nSeqID, reqobj.PeekLastManType(), medreq.m_nScreenID) +
                         string.Format(" : MID({0}/{1}),TOKEN_NUM({2})", medreq.m_nMediaID, medreq.m_nAgentMID, m_lstToken.Count));
                        Res_MediaOpen(reqobj);
                    }
                    else if ((entity.Status & ENTITY_STATUS.STATUS_INUSE) == ENTITY_STATUS.STATUS_INUSE && (entity.Capability & ENTITY_CAPABILITY.CAP_LIVE_VIDEO) == ENTITY_CAPABILITY.CAP_LIVE_VIDEO)
                    {
                        // First open, or reopen after all tokens left: this request sets up the
                        // upstream session.
                        if (!m_bMediaOpened || GetMediaTokenCount() == 0)
                        {
                            m_bCovert = (((Camera)entity).m_bCovert && !m_DataCenter.CheckUserPermission(entity.Uuid, USER_CAP.USER_CAP_COVERT_REMOTE_VIEWING)) ? true : false;
                            m_bMediaOpened = true;
                            // Agent MID 0 marks the request as a new session rather than a join.
                            medreq.m_nAgentMID = 0;
                            if (nReqMan != MAN_TYPE.TAG_UNKNOWN)
                                AddMediaToken(medreq, nReqMan);
                            m_tLastMediaReceived = Win32API.GetTickCount();
                            // These result codes are set on the request before it is copied and
                            // forwarded; disabled takes priority over discontinuous capability.
                            if (entity.Disable)
                                reqobj.m_nResCode = RES_CODE.CAM_DISABLED;
                            else if ((entity.Capability & ENTITY_CAPABILITY.CAP_DISCONTINUOUS) == ENTITY_CAPABILITY.CAP_DISCONTINUOUS)
                                reqobj.m_nResCode = RES_CODE.CAM_COVERT;
                            LogLib.LogManager.OutputDebugString(5, this, string.Format("----- [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]", reqobj.m_nCommand, reqobj.m_nSubCommand, reqobj.m_nSeqID, reqobj.PeekLastManType(), medreq.m_nScreenID) +
                             string.Format(" : MID({0}/{1}),TOKEN_NUM({2})", medreq.m_nMediaID, medreq.m_nAgentMID, m_lstToken.Count));
                            if (nReqMan != MAN_TYPE.TAG_UNKNOWN)
                            {
                                // The copy goes upstream with no requestor, while the original
                                // waits in m_ReqQueue for Res_MediaOpen to answer it.
                                RequestObj reqobj_agent = reqobj.Copy();
                                reqobj_agent.m_Requestor.Clear();
                                lock (m_ReqQueue)
                                {
                                    // Pending opens left from an earlier session are dropped
                                    // together with their tokens before this request becomes the
                                    // only waiting one.
                                    while (m_ReqQueue.Count > 0)
                                    {
                                        RequestObj reqobj_tmp = m_ReqQueue.Dequeue();
                                        MediaReq medreq_tmp = (MediaReq)reqobj_tmp.m_lstData[0];
                                        DeleteMediaToken(medreq_tmp.m_nMediaID);
                                    }
                                    m_ReqQueue.Clear();
                                    m_ReqQueue.Enqueue(reqobj);
                                }
                                m_ISysMan.RequestEx(ref reqobj_agent, MAN_TYPE.TAG_MEDIA);
                            }
                            else
                                m_ISysMan.RequestEx(ref reqobj, MAN_TYPE.TAG_MEDIA);
                        }
                        else
                        {
                            // A joiner reuses the running session, so its request carries the
                            // existing agent MID.
                            medreq.m_nAgentMID = m_nAgentMID;
                            if (nReqMan != MAN_TYPE.TAG_UNKNOWN)
                                AddMediaToken(medreq, nReqMan);
                            LogLib.LogManager.OutputDebugString(5, this, string.Format("----- [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]", reqobj.m_nCommand, reqobj.m_nSubCommand, reqobj.m_nSeqID, reqobj.PeekLastManType(), medreq.m_nScreenID) +
                                string.Format(" : MID({0}/{1}),TOKEN_NUM({2})", medreq.m_nMediaID, medreq.m_nAgentMID, m_lstToken.Count));
                            bool bQueued = false;
                            lock (m_ReqQueue)
                            {
                                // If the first open is still waiting for its answer, the joiner
                                // waits too; otherwise it is answered at once with cached data.
                                if (m_ReqQueue.Count > 0)
                                {
                                    m_ReqQueue.Enqueue(reqobj);
                                    bQueued = true;
                                }
                            }
                            if (!bQueued)
                            {
                                Res_MediaOpen(reqobj);
                            }
                        }
                    }
                    else
                    {
                        // Channel offline or without live video: known clients get an answer with
                        // an error code but keep a token, so a later close finds it.
                        if (nReqMan == MAN_TYPE.TAG_UNKNOWN) return 0;
                        AddMediaToken(medreq, nReqMan);
                        LogLib.LogManager.OutputDebugString(6, this, string.Format("----- [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]", reqobj.m_nCommand, reqobj.m_nSubCommand, reqobj.m_nSeqID, reqobj.PeekLastManType(), medreq.m_nScreenID) +
                         string.Format(" : MID({0}/{1}),TOKEN_NUM({2})", medreq.m_nMediaID, medreq.m_nAgentMID, m_lstToken.Count));
                        if ((entity.Status & ENTITY_STATUS.STATUS_INUSE) != ENTITY_STATUS.STATUS_INUSE)
                            reqobj.m_nResCode = RES_CODE.DEV_OFFLINE;
                        else
                            reqobj.m_nResCode = RES_CODE.CAM_NO_CAPABILITY;
                        Res_MediaOpen(reqobj);
                    }
                }
                else if (medreq.m_nStreamType == STREAM_TYPE.ON_SITE_PREVIEW
                     || medreq.m_nStreamType == STREAM_TYPE.AUDIO_PLAYBACK
                     || medreq.m_nStreamType == STREAM_TYPE.BITMAP_DIRECT_UPDATE
                     || medreq.m_nStreamType == STREAM_TYPE.AUDIO_PREVIEW
                     || medreq.m_nStreamType == STREAM_TYPE.VIDEO_PREVIEW)
                {
                    // Preview-type streams take an on-site covert check and always forward to the
                    // media manager, except the case below.
                    m_bCovert = (((Camera)entity).m_bCovert && !m_DataCenter.CheckUserPermission(entity.Uuid, USER_CAP.USER_CAP_COVERT_ON_SITE_VIEWING)) ? true : false;
                    lock (m_lstToken)
                    {
                        AddMediaToken(medreq, reqobj.PeekLastManType());
                        m_bMediaOpened = true;
                    }

                    LogLib.LogManager.OutputDebugString(5, this, string.Format("----- [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]", reqobj.m_nCommand, reqobj.m_nSubCommand, reqobj.m_nSeqID, reqobj.PeekLastManType(), medreq.m_nScreenID) +
                       string.Format(" : MID({0}/{1}),TOKEN_NUM({2})", medreq.m_nMediaID, medreq.m_nAgentMID, m_lstToken.Count));
                    // A second or later audio playback client is answered locally instead of
                    // opening another upstream stream.
                    if (medreq.m_nStreamType == STREAM_TYPE.AUDIO_PLAYBACK && m_lstToken.Count > 1)
                    {
                        return Res_MediaOpen(reqobj);
                    }
                    m_ISysMan.RequestEx(ref reqobj, MAN_TYPE.TAG_MEDIA);
                    if (result != 0)
                        Res_MediaOpen(reqobj);
                }
            }
            else if (entity is Epos)
            {
                // Epos remote playback mirrors the camera path, but does not check live video
                // capability and does not use the wait queue.
                if (medreq.m_nStreamType == STREAM_TYPE.REMOTE_PLAYBACK)
                {
                    MAN_TYPE nReqMan = reqobj.PeekLastManType();
                    if ((entity.Status & ENTITY_STATUS.STATUS_INUSE) == ENTITY_STATUS.STATUS_INUSE)
                    {
                        if (!m_bMediaOpened || GetMediaTokenCount() == 0)
                        {
                            m_bMediaOpened = true;
                            medreq.m_nAgentMID = 0;
                            if (nReqMan != MAN_TYPE.TAG_UNKNOWN)
                                AddMediaToken(medreq, nReqMan);
                            m_tLastMediaReceived = Win32API.GetTickCount();
                            LogLib.LogManager.OutputDebugString(5, this, string.Format("----- [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]", reqobj.m_nCommand, reqobj.m_nSubCommand, reqobj.m_nSeqID, reqobj.PeekLastManType(), medreq.m_nScreenID) +
                            string.Format(" : MID({0}/{1}),TOKEN_NUM({2})", medreq.m_nMediaID, medreq.m_nAgentMID, m_lstToken.Count));
                            // The first Epos client is answered immediately; clearing the
                            // requestor afterwards means the forwarded request carries no client
                            // to reply to.
                            if (nReqMan != MAN_TYPE.TAG_UNKNOWN)
                            {
                                Res_MediaOpen(reqobj);
                                reqobj.m_Requestor.Clear();
                            }
                            m_ISysMan.RequestEx(ref reqobj, MAN_TYPE.TAG_MEDIA);
                        }
                        else
                        {
                            // Later Epos clients join the running session and are answered at
                            // once.
                            medreq.m_nAgentMID = m_nAgentMID;
                            if (nReqMan != MAN_TYPE.TAG_UNKNOWN)
                                AddMediaToken(medreq, nReqMan);
                            LogLib.LogManager.OutputDebugString(5, this, string.Format("----- [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]", reqobj.m_nCommand, reqobj.m_nSubCommand, reqobj.m_nSeqID, reqobj.PeekLastManType(), medreq.m_nScreenID) +
                                string.Format(" : MID({0}/{1}),TOKEN_NUM({2})", medreq.m_nMediaID, medreq.m_nAgentMID, m_lstToken.Count));
                            Res_MediaOpen(reqobj);
                        }
                    }
                    else
                    {
                        if (nReqMan == MAN_TYPE.TAG_UNKNOWN) return 0;
                        AddMediaToken(medreq, nReqMan);
                        LogLib.LogManager.OutputDebugString(6, this, string.Format("----- [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]", reqobj.m_nCommand, reqobj.m_nSubCommand, reqobj.m_nSeqID, reqobj.PeekLastManType(), medreq.m_nScreenID) +
                        string.Format(" : MID({0}/{1}),TOKEN_NUM({2})", medreq.m_nMediaID, medreq.m_nAgentMID, m_lstToken.Count));
                        if ((entity.Status & ENTITY_STATUS.STATUS_INUSE) != ENTITY_STATUS.STATUS_INUSE)
                            reqobj.m_nResCode = RES_CODE.DEV_OFFLINE;
                        else
                            reqobj.m_nResCode = RES_CODE.CAM_NO_CAPABILITY;
                        Res_MediaOpen(reqobj);
                    }
                }
                else if (medreq.m_nStreamType == STREAM_TYPE.ON_SITE_PREVIEW
                    || medreq.m_nStreamType == STREAM_TYPE.BITMAP_DIRECT_UPDATE
                    || medreq.m_nStreamType == STREAM_TYPE.AUDIO_PREVIEW
                    || medreq.m_nStreamType == STREAM_TYPE.VIDEO_PREVIEW)
                {
                    lock (m_lstToken)
                    {
                        AddMediaToken(medreq, reqobj.PeekLastManType());
                        m_bMediaOpened = true;
                    }

                    LogLib.LogManager.OutputDebugString(5, this, string.Format("----- [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]", reqobj.m_nCommand, reqobj.m_nSubCommand, reqobj.m_nSeqID, reqobj.PeekLastManType(), medreq.m_nScreenID) +
                       string.Format(" : MID({0}/{1}),TOKEN_NUM({2})",medreq.m_nMediaID , medreq.m_nAgentMID, m_lstToken.Count));
                    m_ISysMan.RequestEx(ref reqobj, MAN_TYPE.TAG_MEDIA);
                    if (result != 0)
                        Res_MediaOpen(reqobj);
                }
            }
            return result;
        }
        /// <summary>
        /// Answers an open: caches or re-attaches the video entity and profile, releases every
        /// queued open, then answers this response itself.
        /// </summary>
        public int Res_MediaOpen(RequestObj resobj)
        {
            MediaReq medreq = (MediaReq)resobj.m_lstData[0];
            // The profile is taken only from the first response that reaches a zero profile; later
            // responses do not change it.
            if (m_nProfile == 0)
                m_nProfile = medreq.m_nProfile;

            // Example: a response carrying a BaseVideoEntity replaces the cache, while one without
            // it gets the cached entity appended so joiners still receive it.
            BaseObj pall = resobj.m_lstData.Find(delegate(BaseObj obj)
            {
                return (obj is BaseVideoEntity);
            });
            if (pall != null)
            {
                m_VideoEntity = (BaseVideoEntity)pall;
            }
            else if (m_VideoEntity != null)
            {
                resobj.m_lstData.Add(m_VideoEntity);
            }

            pall = resobj.m_lstData.Find(delegate(BaseObj obj)
            {
                return (obj is VideoProfileInfo);
            });
            if (pall != null)
            {
                m_VideoProfile = (VideoProfileInfo)pall;
            }
            else if (m_VideoProfile != null)
            {
                resobj.m_lstData.Add(m_VideoProfile);
            }

            // dispatch pending request
            List<RequestObj> reqQueue = new List<RequestObj>();
            // The queue is copied and emptied under the lock, so responses are sent without
            // holding it and new opens start a fresh queue.
            lock (m_ReqQueue)
            {
                reqQueue.AddRange(m_ReqQueue);
                m_ReqQueue.Clear();
            }
            
            foreach (RequestObj ro in reqQueue)
            {
                // Each queued request keeps only its MediaReq at index 0; queued items always have
                // it because Req_MediaOpen rejects empty data first.
                ro.m_lstData.RemoveRange(1,ro.m_lstData.Count-1);
                if (m_VideoEntity != null)
                    ro.m_lstData.Add(m_VideoEntity);
                if (m_VideoProfile != null)
                    ro.m_lstData.Add(m_VideoProfile);

                // Queued clients are answered before resobj; for a camera first open the original
                // request is among them.
                m_ISysMan.OnResponseEx(ro);
            }
            // respone request
            return m_ISysMan.OnResponseEx(resobj);
        }
        /// <summary>
        /// Handles a close: removes the client's token and closes the shared session only if no
        /// token remains or the request is not from a known manager.
        /// </summary>
        public int Req_MediaClose(ref RequestObj reqobj)
        {
            if (reqobj.m_lstData.Count == 0) return -1;
            MediaReq medreq = (MediaReq)reqobj.m_lstData[0];
            MAN_TYPE nReqMan = reqobj.PeekLastManType();

            // Wait for the agent media ID before closing
            if (medreq.m_nStreamType == STREAM_TYPE.ON_SITE_PREVIEW 
                || medreq.m_nStreamType == STREAM_TYPE.AUDIO_PLAYBACK)
            {
                // Polls up to 501 times at 10 ms (about 5 s) for a non-zero agent MID, then
                // proceeds even if it is still zero.
                int count = 0;
                while (m_nAgentMID == 0)
                {
                    if (count++ > 500) break;
                    System.Threading.Thread.Sleep(10);
                }
            }

            bool bCloseAgent;
            lock (m_lstToken)
            {
                if (nReqMan != MAN_TYPE.TAG_UNKNOWN)
                    DeleteMediaToken(medreq.m_nMediaID);
                // The close carries the shared session ID so the media manager knows which
                // upstream stream to stop.
                medreq.m_nAgentMID = m_nAgentMID;
                LogLib.LogManager.OutputDebugString(5, this, string.Format("----- [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]", reqobj.m_nCommand, reqobj.m_nSubCommand, reqobj.m_nSeqID, reqobj.PeekLastManType(), medreq.m_nScreenID) +
                string.Format(" : MID({0}/{1}),TOKEN_NUM({2})", medreq.m_nMediaID , medreq.m_nAgentMID, m_lstToken.Count));
                // Example: three clients open, one closes, two tokens remain, so it is answered
                // locally; the last close makes the count 0 and closes the session.
                bCloseAgent = GetMediaTokenCount() == 0 || nReqMan == MAN_TYPE.TAG_UNKNOWN;
                if (bCloseAgent)
                    m_bMediaOpened = false;
            }
            if (bCloseAgent)
            {
                // Preview and audio playback forward the client's own request, so the upstream
                // answer goes back to that client.
                if (medreq.m_nStreamType == STREAM_TYPE.ON_SITE_PREVIEW || medreq.m_nStreamType == STREAM_TYPE.AUDIO_PLAYBACK)
                    return m_ISysMan.RequestEx(ref reqobj, MAN_TYPE.TAG_MEDIA);
                else
                {
                    // For other streams the client is answered first; the upstream close is sent
                    // as a copy with no requestor.
                    if (nReqMan != MAN_TYPE.TAG_UNKNOWN)
                        Res_MediaClose(reqobj);
                    // In-device audio never opened an upstream session, so there is nothing to
                    // close.
                    if (m_nCameraType == CHANNEL_SUB_TYPE.INDEVICE_AUDIO)
                        return 0;
                    RequestObj reqobj_agent = reqobj.Copy();
                    reqobj_agent.m_Requestor.Clear();

                    return m_ISysMan.RequestEx(ref reqobj_agent, MAN_TYPE.TAG_MEDIA);
                }
            }
            else
            {
                Res_MediaClose(reqobj);
                return 0;
            }
        }
        /// <summary>
        /// Removes the token again and answers; if it was already removed, the delete just returns
        /// -1.
        /// </summary>
        public int Res_MediaClose(RequestObj resobj)
        {
            MediaReq medreq = (MediaReq)resobj.m_lstData[0];
            DeleteMediaToken(medreq.m_nMediaID);
            return m_ISysMan.OnResponseEx(resobj);
        }
        /// <summary>
        /// Handles a media control for a known token; returns -1 when data is empty, the token is
        /// missing, or the control is not supported for this stream type.
        /// </summary>
        public int Req_MediaControl(RequestObj reqobj)
        {
            if (reqobj.m_lstData.Count == 0) return -1;
            MediaCtrl medctrl = (MediaCtrl)reqobj.m_lstData[0];
            MediaToken pToken = GetMediaToken(medctrl.m_nMediaID);
            if (pToken == null) return -1;// return immediately

            // Switching to the remote server is forwarded only for the first listener. Example: A
            // switches, count 1, forwarded; B switches, count 2, answered locally.
            if (medctrl.m_nControl == MEDIA_CONTROL.FP_TO_REMOTE_SERVER)
            {
                pToken.m_bListen = true;
                if (GetListenCount() > 1) return m_ISysMan.OnResponseEx(reqobj);

                // The request's media ID is overwritten in place with the shared session ID before
                // forwarding.
                medctrl.m_nMediaID = m_nAgentMID;
                return m_ISysMan.RequestEx(ref reqobj, MAN_TYPE.TAG_MEDIA);
            }
            else if (medctrl.m_nControl == MEDIA_CONTROL.FP_TO_LOCAL)
            {
                // Switching back is forwarded only when the last listener leaves: with A and B
                // listening, A's switch leaves count 1 and is answered locally.
                pToken.m_bListen = false;
                if (GetListenCount() >= 1) return m_ISysMan.OnResponseEx(reqobj);

                medctrl.m_nMediaID = m_nAgentMID;
                return m_ISysMan.RequestEx(ref reqobj, MAN_TYPE.TAG_MEDIA);
            }

            // Other controls are forwarded only for on-site preview agents; a supplied callback
            // replaces the token's one.
            if (m_nStreamType == STREAM_TYPE.ON_SITE_PREVIEW)
            {
                lock (m_lstToken)
                {
                    medctrl.m_nMediaID = m_nAgentMID;
                    if (medctrl.D_OnMedia != null)
                       pToken.D_OnMedia = medctrl.D_OnMedia;
                }
                return m_ISysMan.RequestEx(ref reqobj, MAN_TYPE.TAG_MEDIA);
            }
            return -1;
        }
        public int Res_MediaControl(RequestObj ResObj)
        {
            return m_ISysMan.OnResponseEx(ResObj);
        }
        /// <summary>
        /// Sends a copy of one upstream event to every token's manager, giving each copy that
        /// token's media ID.
        /// </summary>
        public int Evt_MediaEvent(EventObj EvtObj)
        {
            MediaToken[] copy=null;
            lock (m_lstToken)
            {                
                // For remote playback, end of play or a missing file marks the session closed so
                // the next open starts a new one.
                if (m_nStreamType == STREAM_TYPE.REMOTE_PLAYBACK)
                    if (EvtObj.m_nCommand == EVENT_TYPE.MEDIA_PLAY_TO_END || EvtObj.m_nCommand == EVENT_TYPE.DVR_NOT_FOUND_FILE)
                        m_bMediaOpened = false;
                // Events are sent from a snapshot taken under the lock, so handlers may add or
                // remove tokens without breaking the loop.
                copy = new MediaToken[m_lstToken.Count];
                m_lstToken.CopyTo(copy);
            }

            foreach (MediaToken token in copy)
            {
                List<MAN_TYPE> lstReqMan = new List<MAN_TYPE>();
                EventObj eObj = EvtObj.Copy();
                eObj.m_nParam = (int)token.m_nMediaID;
                lstReqMan.Add(token.m_nReqMan);
                // Control events get a new MediaCtrl per token, so each client sees its own media
                // ID rather than the shared one.
                if (EvtObj.m_nCommand == EVENT_TYPE.MEDIA_CONTROL)
                {
                    MediaCtrl MedCtrl = (MediaCtrl)EvtObj.m_lstData[0];
                    MediaCtrl pMedCtrl = new MediaCtrl();
                    pMedCtrl.m_nControl = MedCtrl.m_nControl;
                    pMedCtrl.Uuid = MedCtrl.Uuid;
                    pMedCtrl.m_nMediaID = token.m_nMediaID;
                    pMedCtrl.m_nSpeed = MedCtrl.m_nSpeed;
                    eObj.m_lstData.Clear();
                    eObj.m_lstData.Add(pMedCtrl);
                }
                else if (EvtObj.m_nCommand == EVENT_TYPE.MEDIA_PLAY_TO_END)
                {
                    // End-of-play events carry a new MediaReq with the token's ID and this agent's
                    // stream type.
                    MediaReq medReq = (MediaReq)EvtObj.m_lstData[0];
                    MediaReq tokenMedReq = new MediaReq();
                    tokenMedReq.Uuid = medReq.Uuid;
                    tokenMedReq.m_nProfile = medReq.m_nProfile;
                    tokenMedReq.m_nMediaID = token.m_nMediaID;
                    tokenMedReq.m_nStreamType = m_nStreamType;
                    eObj.m_lstData.Clear();
                    eObj.m_lstData.Add(tokenMedReq);
                }
                m_ISysMan.OnEventEx(eObj, lstReqMan);
            }
            return 0;
        }
        /// <summary>
        /// Sends a bare event of the given type, tagged with the camera UUID, to each token's
        /// manager.
        /// </summary>
        public int Evt_MediaEvent(EVENT_TYPE nType)
        {
            MediaToken[] copy = null;
            lock (m_lstToken)
            {
                copy = new MediaToken[m_lstToken.Count];
                m_lstToken.CopyTo(copy);
            }

            foreach (MediaToken token in copy)
            {
                List<MAN_TYPE> lstReqMan = new List<MAN_TYPE>();
                EventObj eObj = new EventObj();
                eObj.m_nCommand = nType;
                eObj.m_Uuid = m_CamUuid;
                eObj.m_nParam = (int)token.m_nMediaID;
                lstReqMan.Add(token.m_nReqMan);
                m_ISysMan.OnEventEx(eObj, lstReqMan);
            }
            return 0;
        }
        /// <summary>
        /// Enters the same monitor as the lock blocks above, so callers can keep several calls
        /// atomic; each Lock must be paired with UnLock on the same thread.
        /// </summary>
        public void Lock()
        {
            System.Threading.Monitor.Enter(m_lstToken);
        }
        public void UnLock()
        {
            System.Threading.Monitor.Exit(m_lstToken);
        }
        public bool bMediaOpened
        {
            get { return m_bMediaOpened; }
        }
        public string Key
        {
            // Camera UUID text followed directly by the agent MID in decimal, e.g. MID 12 appends
            // "12"; the key changes whenever m_nAgentMID changes.
            get { return m_CamUuid.ToString() + m_nAgentMID.ToString(); }
        }
    }
}
