/*
 * Keeps the set of media agents, one per camera or EPOS channel for each profile and stream type,
 * and sends media open, close, control and talk requests and their responses to the right agent.
 * Agents whose agent MID is still 0 sit in m_lstWaitAgent; once a response brings a nonzero agent
 * MID, UpdateAgentList moves them into the keyed dictionary. Both collections are guarded by one
 * lock on m_lstAgent, and work that can block is done on snapshots taken under that lock. Incoming
 * frames and VA line events are fanned out to every token of the matching agents, through either
 * the token's own delegate or the input sink of the manager that asked for the stream.
 * CheckMediaStatus and ChangeMediaStatus close and reopen live streams when they stall or when the
 * channel's connection state changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Channels.Entities;
using CommonLib.IManager;
using CommonLib.Control;
using LogLib;
using LOG_TYPE = LogLib.LOG_TYPE;

namespace DllSystemMan
{
    /// <summary>
    /// Owns the MediaAgent objects for the system manager. The IBaseMan given to the constructor
    /// receives all responses, events and forwarded PTZ requests produced here.
    /// </summary>
    internal class MediaProvider : IDisposable
    {
        // Local vars
        private Dictionary<String, MediaAgent> m_lstAgent = new Dictionary<String, MediaAgent>();
        /// <summary>
        /// Agents whose m_nAgentMID is 0, so they have no usable dictionary key yet. Lookups search
        /// this list by camera UUID and other fields instead of by key, and it shares the
        /// m_lstAgent lock.
        /// </summary>
        private List<MediaAgent> m_lstWaitAgent = new List<MediaAgent>();
        /// <summary>
        /// Sink for responses (OnResponseEx), events (OnEvent, OnEventEx), requests forwarded to
        /// the PTZ manager (RequestEx) and per-manager input sinks used to deliver media.
        /// </summary>
        private IBaseMan m_ISysMan;
        /// <summary>
        /// Source of channel objects (cameras and EPOS units) and of user permission checks. Every
        /// lookup here re-reads the channel, so a channel removed from the data center makes the
        /// request paths return errors.
        /// </summary>
        private DataCenter m_DataCenter;

        /// <summary>
        /// Last media ID handed out by GetNextMediaID. Only that method changes it, and it stays in
        /// 1..65535.
        /// </summary>
        private UInt32 m_nNextMediaID = 0;
        
        /// <summary>
        /// Only stores the two references. No agents exist until a request creates them.
        /// </summary>
        public MediaProvider(IBaseMan ISysMan, DataCenter data_center)
        {
            m_ISysMan = ISysMan;
            m_DataCenter = data_center;
        }

        /// <summary>
        /// Finalizer. It runs the same teardown as Dispose, which closes every keyed agent that has
        /// an open stream.
        /// </summary>
        ~MediaProvider()
        {
            Release();
        }

        /// <summary>
        /// Does not call GC.SuppressFinalize, so Release can run a second time from the finalizer.
        /// By then both collections are empty and the second run only clears them again.
        /// </summary>
        public void Dispose()
        {
            Release();
        }

        /// <summary>
        /// Shared teardown for Dispose and the finalizer.
        /// </summary>
        public void Release()
        {
            DeleteMediaAgentAll();
        }

        /// <summary>
        /// Returns the next 16-bit media ID not in use as the agent MID or a token media ID of any
        /// keyed agent. Agents in the wait list are not checked. The search holds the m_lstAgent
        /// lock, so two callers cannot get the same value.
        /// </summary>
        public UInt32 GetNextMediaID()
        {
            Boolean bLoop = true;
            MediaAgent agent;

            // The same lock keeps agents from being added or moved while the candidate ID is
            // tested against them.
            lock (m_lstAgent)
            {
                while (bLoop)
                {
                    bLoop = false;

                    // Wraps at 65536. For example, after 65535 this gives 0, and the next line
                    // turns that into 1, so 0 is never returned.
                    m_nNextMediaID = (m_nNextMediaID + 1) % 65536;
                    // 0 is avoided because callers read a media ID of 0 as "not assigned yet" and
                    // call this method again.
                    m_nNextMediaID = m_nNextMediaID == 0 ? (UInt16)1 : m_nNextMediaID;

                    // Any clash sets bLoop, and the while loop then tries the next number and
                    // scans all agents again from the start.
                    foreach (KeyValuePair<String, MediaAgent> kv in m_lstAgent)
                    {
                        agent = kv.Value;

                        // A candidate is rejected if it equals the agent's own MID or if the agent
                        // already has a token with that media ID.
                        if (agent.m_nAgentMID == m_nNextMediaID || agent.GetMediaToken(m_nNextMediaID) != null)
                        {
                            bLoop = true;

                            break;
                        }
                    }
                }

                // Returned while still inside the lock, so the value is the one this caller
                // claimed.
                return m_nNextMediaID;
            }
        }

        /// <summary>
        /// Watchdog for live streams that stop delivering frames. Any agent that meets every
        /// condition below is closed and, if it still has clients, reopened with the same
        /// parameters. Because of the one-second sleeps it must run on a background thread.
        /// </summary>
        public void CheckMediaStatus()
        {
            List<KeyValuePair<String, MediaAgent>> lstAgent;

            // Works on a snapshot, so the close and reopen calls below run without holding the
            // agent lock.
            lock(m_lstAgent)
            {
                lstAgent = m_lstAgent.ToList();
            }

            foreach(KeyValuePair<String, MediaAgent> kv in lstAgent)
            {
                MediaAgent agent = kv.Value;
                // OnMedia sets this tick each time a frame arrives. A value of 0 means no frame
                // has arrived yet, and such an agent is never treated as stalled.
                UInt32 nLastMediaReceivedTick = agent.m_tLastMediaReceived;
                UInt32 nCurrTick = Win32API.GetTickCount();
                // Looked up again each time, because the channel status can change between checks.
                BaseUnit unit = m_DataCenter.GetChannel(agent.m_CamUuid);

                // Restarts only when the channel is connected without CONN_CREATED, the agent is
                // opened, live, has clients, is not an ONVIF search camera, and has been silent
                // for more than 60000 ticks. The unsigned subtraction still works across a
                // tick-counter wrap: last 4294960000, now 60000 gives 67296, so the stream counts
                // as stalled.
                if (unit != null && (unit.Status & CHANNEL_STATUS.CONNECTED) == CHANNEL_STATUS.CONNECTED && agent.bMediaOpened == true
                    && agent.GetMediaTokenCount() > 0 && agent.m_nStreamType == STREAM_TYPE.LIVE_STREAM
                    && (unit.Status & CHANNEL_STATUS.CONN_CREATED) != CHANNEL_STATUS.CONN_CREATED
                    && agent.m_nCameraType != CHANNEL_SUB_TYPE.ONVIF_SEARCH_CAM
                    && nLastMediaReceivedTick > 0 && nCurrTick - nLastMediaReceivedTick > 60000)
                {
                    // The agent's own recorder, camera, profile, agent MID and stream type are
                    // enough for the agent to close its device stream. No client media ID is set.
                    RequestObj reqobj = new RequestObj(REQ_TYPE.MED_CLOSE);
                    MediaReq medreq = new MediaReq();

                    medreq.ParentUuid = agent.m_RecorderUuid;
                    medreq.Uuid = agent.m_CamUuid;
                    medreq.m_nProfile = agent.m_nProfile;
                    medreq.m_nAgentMID = agent.m_nAgentMID;
                    medreq.m_nStreamType = agent.m_nStreamType;
                    reqobj.m_nSeqID = CommUtil.GetNextSeqID();
                    reqobj.m_lstData.Add(medreq);

                    // The timeout in this log line is given in seconds, because the tick
                    // difference is divided by 1000.
                    LogManager.OutputDebugString((int)MSG_CLASS.REC_MEDIA, this, String.Format("##### [CMD({0}/{1}/REOPEN),SEQ({2}),ReqMan({3})]", reqobj.m_nCommand, reqobj.m_nSubCommand, reqobj.m_nSeqID, MAN_TYPE.MAN) + String.Format(" : MID({0}/{1}),TOKEN_NUM({2}),TIMEOUT({3})", medreq.m_nMediaID, medreq.m_nAgentMID, agent.m_lstToken.Count, (nCurrTick - agent.m_tLastMediaReceived) / 1000));
                    // The close goes straight to the agent rather than through Req_MediaClose.
                    // That way no media-ID lookup is done and the agent is never deleted here.
                    agent.Req_MediaClose(ref reqobj);

                    // Reopens only if clients are still attached after the close. If the close
                    // removed every token, the stream stays closed.
                    if (agent.GetMediaTokenCount() > 0)
                    {
                        // Waits one second between close and reopen. The reopen sends the same
                        // MediaReq under a new sequence ID.
                        Thread.Sleep(1000);
                        RequestObj reqobjReopen = new RequestObj(REQ_TYPE.MED_OPEN);
                        reqobjReopen.m_nSeqID = CommUtil.GetNextSeqID();
                        reqobjReopen.m_lstData.Add(medreq);
                        agent.Req_MediaOpen(ref reqobjReopen);
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the covert flag and capability mask that OnMedia uses to filter frames.
        /// Guid.Empty means every keyed agent; any other value means only that camera's agents.
        /// Agents in the wait list are not touched.
        /// </summary>
        public void UpdateMediaPermission(Guid cam_uuid)
        {
            List<KeyValuePair<String, MediaAgent>> lstAgent = null;

            lock(m_lstAgent)
            {
                // The snapshot is taken under the lock, and the permission checks then run without
                // it.
                if (cam_uuid != Guid.Empty)
                    lstAgent = m_lstAgent.Where(n => n.Value.m_CamUuid == cam_uuid).ToList();
                else
                    lstAgent = m_lstAgent.ToList();
            }

            foreach (KeyValuePair<String, MediaAgent> kv in lstAgent)
            {
                MediaAgent agent = kv.Value;
                BaseUnit unit = m_DataCenter.GetChannel(agent.m_CamUuid);

                // Only camera channels carry a covert setting. Agents for EPOS units or missing
                // channels keep their current values.
                if (unit != null && unit is Camera)
                {
                    // Covert means the camera is marked covert and the user lacks the matching
                    // cover right: COVER_LIVE for live and COVER_PLAY for all-play. Other stream
                    // types keep their previous flag.
                    if (agent.m_nStreamType == STREAM_TYPE.LIVE_STREAM)
                        agent.m_bCovert = ((Camera)unit).m_bCovert & !m_DataCenter.CheckUserPermission(((Camera)unit).Uuid, USER_CAP.COVER_LIVE) ? true:false;
                    else if (agent.m_nStreamType == STREAM_TYPE.ALL_PLAY_STREAM)
                        agent.m_bCovert = ((Camera)unit).m_bCovert & !m_DataCenter.CheckUserPermission(((Camera)unit).Uuid, USER_CAP.COVER_PLAY) ? true : false;

                    // Copied for every stream type. OnMedia tests this mask for live, play and
                    // download capability.
                    agent.m_nCapability = unit.Capability;
                }
            }
        }

        /// <summary>
        /// Entry point for opening a stream. It checks the channel, fills in the media ID, parent
        /// UUID, profile and agent MID of the first MediaReq, finds or creates the agent, and then
        /// passes the request to that agent. The channel-not-found and illegal cases reply to the
        /// caller themselves. An empty payload (-1), a missing agent MID for play control, or an
        /// agent creation failure only return a code and send no response.
        /// </summary>
        public int Req_MediaOpen(ref RequestObj reqobj)
        {
            // Only the first element of m_lstData is used, and it must be a MediaReq or the cast
            // throws.
            if (reqobj.m_lstData.Count == 0)
                return -1;

            MediaReq medreq = (MediaReq)reqobj.m_lstData[0];
            BaseUnit unit = m_DataCenter.GetChannel(medreq.Uuid);
            MediaAgent agent = null;

            // Because && binds tighter than ||, this rejects a missing channel and any channel
            // that is neither a Camera nor an Epos.
            if (unit == null ||!(unit is Camera) && !(unit is Epos))
            {
                reqobj.m_nResCode = RES_CODE.RES_NO_DATA;
                m_ISysMan.OnResponseEx(reqobj);

                return (int)reqobj.m_nResCode;
            }

            // The parent UUID from the channel replaces whatever the client sent, so the agent is
            // filed under the channel's actual parent.
            medreq.ParentUuid = unit.ParentUuid;

            if (unit is Camera)
            {
                if (medreq.m_nStreamType == STREAM_TYPE.LIVE_STREAM)
                {
                    // Refuses live streaming only for extension cameras without the LIVE_STREAM
                    // capability. ONVIF search cameras are exempt from this check.
                    if ((((Camera)unit).Extension == true) && (((Camera)unit).Capability & CHANNEL_CAP.LIVE_STREAM) != CHANNEL_CAP.LIVE_STREAM
                        && ((Camera)unit).ChannelSubType != CHANNEL_SUB_TYPE.ONVIF_SEARCH_CAM)
                    {
                        reqobj.m_nResCode = RES_CODE.ILLEGAL_REQUEST;
                        m_ISysMan.OnResponseEx(reqobj);

                        return (int)reqobj.m_nResCode;
                    }

                    //////////////////////////////////////////////////////////////////////////
                    if (medreq.m_nMediaID == 0)
                    {

                        // Clients may send their own media ID. 0 means the provider picks a free
                        // one.
                        medreq.m_nMediaID = GetNextMediaID();
                    }

                    // The value this returns is not used here.
                    reqobj.PeekLastManType();

                    //////////////////////////////////////////////////////////////////////////
                    if (medreq.m_nProfile == 0)
                    {
                        // When no explicit profile number is given, the profile type decides it,
                        // and an unknown type defaults to PRIMARY. Play requests below skip this
                        // and always resolve the profile from the type.
                        if (medreq.m_nProfileType == PROFILE_TYPE.UNKNOWN)
                            medreq.m_nProfileType = PROFILE_TYPE.PRIMARY;

                        medreq.m_nProfile = ((Camera)unit).GetVideoProfile(medreq.m_nProfileType);
                    }

                    // Live agents are shared, so this usually returns an existing agent for the
                    // same camera, profile and stream type.
                    agent = CreateMediaAgent(medreq);
                    if (agent == null)
                        return (int)RES_CODE.INTERNAL_ERROR;
                    else
                        medreq.m_nAgentMID = agent.m_nAgentMID != 0 ? (UInt32)agent.m_nAgentMID : 0;
                }
                else
                {
                    // A play-control request must name the agent MID of an existing playback. With
                    // 0 it returns an error code and sends no response.
                    if (medreq.m_nStreamType == STREAM_TYPE.PLAYCTRL_STREAM && medreq.m_nAgentMID == 0)
                        return (int)RES_CODE.INVALID_MED_TOKEN;

                    //////////////////////////////////////////////////////////////////////////
                    if (medreq.m_nMediaID == 0)
                    {
                        medreq.m_nMediaID = GetNextMediaID();
                    }

                    //////////////////////////////////////////////////////////////////////////
                    medreq.m_nProfile = ((Camera)unit).GetVideoProfile(medreq.m_nProfileType);

                    // The chosen agent's MID is written back into the request so the device layer
                    // can match its stream to the agent.
                    agent = CreateMediaAgent(medreq);
                    if (agent == null)
                        return (int)RES_CODE.INTERNAL_ERROR;
                    else
                        medreq.m_nAgentMID = agent.m_nAgentMID;
                }
            }
            else if (unit is Epos)
            {
                // EPOS units have no video profile. Their agents are found with profile number 0,
                // which is what GetMediaAgentWithProfileEx yields for a non-camera channel.
                if (medreq.m_nMediaID == 0)
                {
                    medreq.m_nMediaID = GetNextMediaID();
                }

                agent = CreateMediaAgent(medreq);
                if (agent == null)
                    return (int)RES_CODE.INTERNAL_ERROR;
                else
                    medreq.m_nAgentMID = agent.m_nAgentMID;
            }

            // The agent does the actual open and the reply, and its return code is passed back to
            // the caller.
            return agent.Req_MediaOpen(ref reqobj);
        }

        /// <summary>
        /// Handles the device's reply to a media open. It finds the agent, gives it the agent MID
        /// from the reply, lets the agent answer its clients, and then raises events or cleans up
        /// based on the result.
        /// </summary>
        public int Res_MediaOpen(RequestObj resobj)
        {
            if (resobj.m_lstData.Count == 0)
                return -1;

            MediaReq medreq = (MediaReq)resobj.m_lstData[0];
            MediaAgent agent = null;

            BaseUnit unit = m_DataCenter.GetChannel(medreq.Uuid);

            lock (m_lstAgent)
            {
                // First tries an exact profile-number match. If that fails it tries the camera's
                // current profile for the requested profile type, which covers a device that
                // answered with a different profile number than the one requested.
                if ((agent = GetMediaAgentWithProfile(medreq.Uuid, medreq.m_nProfile, medreq.m_nStreamType)) != null)
                {
                    // Moves the agent into the keyed dictionary under the agent MID assigned by
                    // the device. If that MID is 0, the agent goes back to the wait list.
                    UpdateAgentList(agent, medreq.m_nAgentMID);
                }
                else if ((agent = GetMediaAgentWithProfileEx(medreq.Uuid, medreq.m_nProfileType, medreq.m_nStreamType)) != null)
                {
                    // Adopts the profile the device actually opened so later exact-profile lookups
                    // find this agent.
                    agent.m_nProfile = medreq.m_nProfile;

                    UpdateAgentList(agent, medreq.m_nAgentMID);
                }
            }

            // No matching agent means the request side never created one. The client gets
            // INVALID_MEDIA.
            if (agent == null)
            {
                resobj.m_nResCode = RES_CODE.INVALID_MEDIA;
                return m_ISysMan.OnResponseEx(resobj);
            }

            // Called before the events below so the clients have their open result before any
            // follow-up event.
            agent.Res_MediaOpen(resobj);

            if (agent.m_nStreamType == STREAM_TYPE.LIVE_STREAM)
            {
                // A live open refused for lack of rights raises a NOPERMISSION_MEDIA_OPEN event
                // for the camera.
                if (resobj.m_nResCode == RES_CODE.NO_PLAYBACK_RIGHT)
                {
                    EventObj evt_nopermission = new EventObj(EVENT_TYPE.NOPERMISSION_MEDIA_OPEN);
                    evt_nopermission.m_Uuid = agent.m_CamUuid;
                    m_ISysMan.OnEvent(evt_nopermission);
                }

                // A reply whose m_nParam is 1 raises REQ_CHANGE_MEDIA carrying the reply's data
                // list. ChangeMediaStatus marks its reopen requests with m_nParam 1.
                if (resobj.m_nParam == 1)
                {
                    EventObj evt = new EventObj(EVENT_TYPE.REQ_CHANGE_MEDIA);
                    evt.m_Uuid = medreq.Uuid;
                    evt.m_lstData.AddRange(resobj.m_lstData);

                    m_ISysMan.OnEvent(evt);
                }
            }
            else if (agent.m_nStreamType != STREAM_TYPE.LIVE_STREAM)
            {
                // A failed playback or download open is closed again at once. A failed live open
                // keeps its agent.
                if (resobj.m_nResCode != RES_CODE.SUCCESS)
                {
                    RequestObj request = new RequestObj();

                    request.m_nCommand = REQ_TYPE.MED_CLOSE;
                    request.m_nSeqID = CommUtil.GetNextSeqID();
                    request.m_lstData.Add(medreq);

                    agent.Req_MediaClose(ref request);
                }
            }

            return 0;
        }

        /// <summary>
        /// Closes one client's stream, found by that client's media ID. If the agent reports a
        /// non-zero result and is a non-live agent with no clients left, the agent is removed as
        /// well.
        /// </summary>
        public int Req_MediaClose(ref RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0)
                return -1;

            MediaReq medreq = (MediaReq)ReqObj.m_lstData[0];
            MediaAgent agent = null;
            int nRet = 0;

            // The media ID is searched among the tokens of all agents. It is not treated as an
            // agent MID here.
            if ((agent = GetMediaAgentWithMediaID(medreq.m_nMediaID)) == null)
            {
                ReqObj.m_nResCode = RES_CODE.INVALID_MEDIA;
                return m_ISysMan.OnResponseEx(ReqObj);
            }

            // The profile in the request is overwritten with the agent's own, so the close matches
            // the stream that was actually opened.
            medreq.m_nProfile = agent.m_nProfile;

            nRet = agent.Req_MediaClose(ref ReqObj);

            // Live agents are never deleted here. They are kept for reuse and only move to the
            // wait list when Res_MediaClose resets their MID.
            if (nRet != 0 && agent.m_nStreamType != STREAM_TYPE.LIVE_STREAM && agent.GetMediaTokenCount() == 0)
                DeleteMediaAgent(agent.m_CamUuid, agent.m_nAgentMID, agent.m_nStreamType, false);

            return nRet;
        }

        /// <summary>
        /// Handles the device's reply to a close, found by camera UUID and agent MID. An unknown
        /// agent still gets the reply passed to the caller.
        /// </summary>
        public int Res_MediaClose(RequestObj ResObj)
        {
            if (ResObj.m_lstData.Count == 0)
                return -1;

            MediaReq medreq = (MediaReq)ResObj.m_lstData[0];
            MediaAgent agent = null;
            int nRet = 0;

            // The lookup uses the agent MID, not a client media ID, because the close reply
            // carries the agent's identity.
            if ((agent = GetMediaAgent(medreq.Uuid, medreq.m_nAgentMID)) == null)
            {
                return m_ISysMan.OnResponseEx(ResObj);
            }

            // The agent handles its own clients first. The result decides whether the agent is
            // kept.
            nRet = agent.Res_MediaClose(ResObj);

            // Non-live agents without clients are removed. Anything else, including every live
            // agent, drops to MID 0, which moves it to the wait list until the next open reply.
            if (agent.m_nStreamType != STREAM_TYPE.LIVE_STREAM && agent.GetMediaTokenCount() == 0)
                DeleteMediaAgent(agent.m_CamUuid, agent.m_nAgentMID, agent.m_nStreamType, false);
            else
                UpdateAgentList(agent, 0);

            return nRet;
        }

        /// <summary>
        /// Handles media control requests. Listen on and off are managed here so that at most one
        /// token across all agents listens at a time, and for cameras with NOTIFY_LISTEN the change
        /// is also sent to the PTZ manager. Every other control goes to the agent.
        /// </summary>
        public int Req_MediaControl(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0)
                return -1;

            MediaCtrl medctrl = (MediaCtrl)ReqObj.m_lstData[0];
            MediaAgent agent = null;
            MediaToken token = null;

            // The client's media ID selects both the agent and that client's token. An unknown ID
            // returns -1 and sends no response.
            if ((agent = GetMediaAgentWithMediaID(medctrl.m_nMediaID)) == null)
            {
                //Log or Error
                return -1;
            }

            if ((token = agent.GetMediaToken(medctrl.m_nMediaID)) == null)
            {
                //Log or Error
                return -1;
            }

            // The listen flag is per token. Turning it on for one client first turns it off for
            // whoever is listening now.
            if (medctrl.m_nControl == MEDIA_CONTROL.LISTEN_ON)
            {
                // Returns the first keyed agent with any listening token, or null if nobody is
                // listening.
                MediaAgent listeningAgent = GetListeningMediaAgent();
                if (listeningAgent != null)
                {
                    MediaToken listeningToken = listeningAgent.GetListeningMediaToken();
                    // Only when another client's token is listening does that client get a
                    // LISTEN_OFF event. The event carries that client's own media ID and goes only
                    // to the manager that opened its stream.
                    if (listeningToken != null && token != listeningToken)
                    {
                        // listen on 중이던 agent에게 listen off 전송
                        listeningToken.m_bListen = false;

                        EventObj evt1 = new EventObj(EVENT_TYPE.MED_CONTROL);
                        evt1.m_Uuid = listeningAgent.m_CamUuid;

                        MediaCtrl medctrlListen = new MediaCtrl();
                        medctrlListen.m_nControl = MEDIA_CONTROL.LISTEN_OFF;
                        medctrlListen.Uuid = listeningAgent.m_CamUuid;
                        medctrlListen.m_nMediaID = listeningToken.m_nMediaID;
                        medctrlListen.m_nStreamType = listeningAgent.m_nStreamType;

                        evt1.m_lstData.Add(medctrlListen);

                        m_ISysMan.OnEventEx(evt1, new List<MAN_TYPE> { listeningToken.m_nReqMan });
                    }

                    // The device side is told only when the listening agent's camera reports
                    // NOTIFY_LISTEN. Other cameras have listen handled only in these token flags.
                    Camera camera = m_DataCenter.GetChannel(listeningAgent.m_CamUuid) as Camera;

                    if (camera != null && (camera.Capability & CHANNEL_CAP.NOTIFY_LISTEN) == CHANNEL_CAP.NOTIFY_LISTEN)
                    {
                        // A second client on the same camera does not need a device command,
                        // because the device is already streaming audio for this agent. The
                        // request is answered at once.
                        if (agent == listeningAgent)
                        {
                            if ((token = agent.GetMediaToken(medctrl.m_nMediaID)) != null)
                            {
                                token.m_bListen = true;
                            }

                            return m_ISysMan.OnResponseEx(ReqObj);
                        }

                        // Turns listening off on the device for the previously listening camera
                        // before the new camera is turned on below.
                        RequestObj request = new RequestObj(REQ_TYPE.LST_OFF);
                        request.m_nSeqID = CommUtil.GetNextSeqID();

                        MediaCtrl medctrlListen = new MediaCtrl();

                        medctrlListen.m_nControl = MEDIA_CONTROL.LISTEN_OFF;
                        medctrlListen.Uuid = listeningAgent.m_CamUuid;
                        // Device-side requests carry the agent MID in the media ID field, unlike
                        // client events, which carry the token's media ID.
                        medctrlListen.m_nMediaID = listeningAgent.m_nAgentMID;
                        medctrlListen.m_nStreamType = listeningAgent.m_nStreamType;

                        request.m_lstData.Add(medctrlListen);

                        m_ISysMan.RequestEx(ref request, MAN_TYPE.PTZ);
                    }
                }

                // Set before the device request, so the token counts as listening even if that
                // request later fails.
                token.m_bListen = true;

                // localplay의 경우도 전송을 해주도록 한다.
                {
                    // The new listener's camera is checked separately from the previous one's,
                    // because they can differ.
                    Camera camera = m_DataCenter.GetChannel(agent.m_CamUuid) as Camera;

                    if (camera != null && (camera.Capability & CHANNEL_CAP.NOTIFY_LISTEN) == CHANNEL_CAP.NOTIFY_LISTEN)
                    {
                        // The ID is rewritten in place, so the forwarded request identifies the
                        // agent's device stream and no longer the client's media ID.
                        medctrl.m_nMediaID = agent.m_nAgentMID;

                        return m_ISysMan.RequestEx(ref ReqObj, MAN_TYPE.PTZ);
                    }
                    else
                        return m_ISysMan.OnResponseEx(ReqObj);
                }

            }
            else if (medctrl.m_nControl == MEDIA_CONTROL.LISTEN_OFF)
            {
                // The flag is cleared before any device request, so later listen-on requests no
                // longer see this token as listening.
                token.m_bListen = false;

                Camera camera = m_DataCenter.GetChannel(agent.m_CamUuid) as Camera;

                if (camera != null && (camera.Capability & CHANNEL_CAP.NOTIFY_LISTEN) == CHANNEL_CAP.NOTIFY_LISTEN)
                {
                    // Same rewrite from client media ID to agent MID as for listen on.
                    medctrl.m_nMediaID = agent.m_nAgentMID;

                    return m_ISysMan.RequestEx(ref ReqObj, MAN_TYPE.PTZ);
                }
                else
                    return m_ISysMan.OnResponseEx(ReqObj);
            }
            else
                return agent.Req_MediaControl(ReqObj);
        }

        /// <summary>
        /// Passes a device reply for a media control to its agent. The reply's media ID is read as
        /// an agent MID, matching the rewrite done by the request path.
        /// </summary>
        public int Res_MediaControl(RequestObj ResObj)
        {
            if (ResObj.m_lstData.Count == 0)
                return -1;

            MediaCtrl medctrl = (MediaCtrl)ResObj.m_lstData[0];
            MediaAgent agent = null;

            // Returns -1 without replying if the agent has been removed since the request.
            if ((agent = GetMediaAgent(medctrl.Uuid, medctrl.m_nMediaID)) == null)
            {
                //Log or Error
                return -1;
            }

            agent.Res_MediaControl(ResObj);

            return 0;
        }

        /// <summary>
        /// Handles two-way audio. It finds or creates the camera's primary live agent, rejects a
        /// request made within 2000 ticks of the last one, takes talk away from other clients when
        /// needed, and forwards the request to the PTZ manager with the client's media ID kept in
        /// m_nParam so Res_MediaTalk can restore it.
        /// </summary>
        public int Req_MediaTalk(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0)
                return -1;

            MediaTalkCtrl medctrl = (MediaTalkCtrl)ReqObj.m_lstData[0];
            // Only the first talk entry is used. An empty entry list throws here.
            MediaTalkCtrl.TalkEntry entry = medctrl.m_lstEntry[0];
            MediaAgent agent = null;
            MediaToken token = null;

            // A client with an open stream names it by media ID. A client without one sends 0 and
            // is served by the camera's primary live agent.
            if (entry.m_nMediaID != 0)
            {
                if ((agent = GetMediaAgentWithMediaID(entry.m_nMediaID)) == null)
                {
                    //Log or Error
                    return -1;
                }

                if ((token = agent.GetMediaToken(entry.m_nMediaID)) == null)
                {
                    //Log or Error
                    return -1;
                }
            }

            else
            {
                // The channel may already be gone from the data center, for example after a camera
                // was deleted. Only a TALK_OFF can still go through, so the device stops talking.
                BaseUnit unit = m_DataCenter.GetChannel(medctrl.Uuid);
                if (unit == null)//camera 관련 insert, delete 전까지 전송 받도록 한다.
                {
                    if (medctrl.m_nControl == MEDIA_CONTROL.TALK_OFF)
                    {
                        // With the channel missing, the profile lookup falls back to profile
                        // number 0, so this finds only an agent that was stored under profile 0.
                        if ((agent = GetMediaAgentWithProfileEx(entry.m_Uuid, PROFILE_TYPE.PRIMARY, STREAM_TYPE.LIVE_STREAM)) != null)
                        {
                            agent.m_bTalk = false;
                            agent.m_nTalkMediaID = 0;
                            agent.m_nTalkReqTick = Win32API.GetTickCount();

                            // Keeps the client's media ID in m_nParam and puts the agent MID in
                            // the entry. Res_MediaTalk reverses this swap.
                            medctrl.m_nParam = medctrl.m_lstEntry[0].m_nMediaID;
                            medctrl.m_lstEntry[0].m_nMediaID = agent.m_nAgentMID;

                            return m_ISysMan.RequestEx(ref ReqObj, MAN_TYPE.PTZ);
                        }
                    }

                    return -1;

                }
                // Talk is offered only for cameras.
                if (!(unit is Camera))
                {
                    //Log or Error
                    return -1;
                }

                // A talk request with no stream may still need an agent to carry talk state. If
                // the primary live agent does not exist, one is created with MID 0, and
                // AddAgentList puts it in the wait list.
                if ((agent = GetMediaAgentWithProfileEx(((Camera)unit).Uuid, PROFILE_TYPE.PRIMARY, STREAM_TYPE.LIVE_STREAM)) == null)
                {
                    // The new agent gets GetNextMediaID as its delegate, so IDs it draws come from
                    // the same counter as every other agent.
                    agent = new MediaAgent(m_ISysMan, m_DataCenter, new DeleGetNextMediaID(GetNextMediaID));

                    UInt32 nProfile = ((Camera)unit).GetVideoProfile(PROFILE_TYPE.PRIMARY);
                    agent.SetCameraInfo(unit, PROFILE_TYPE.PRIMARY, nProfile, STREAM_TYPE.LIVE_STREAM);

                    AddAgentList(agent);
                }
            }

            // Busy guard. A request within 2000 ticks of the previous talk request on this agent
            // is refused with RES_TALK_BUSY. Res_MediaTalk resets the tick to 0, which releases
            // the guard as soon as the device answers.
            if (agent.m_nTalkReqTick != 0 && Win32API.GetTickCount() - agent.m_nTalkReqTick < 2000)
            {
                ReqObj.m_nResCode = RES_CODE.RES_TALK_BUSY;
                return m_ISysMan.OnResponseEx(ReqObj);
            }

            // Any control other than TALK_ON falls through to the talk-off path at the end of this
            // method.
            if (medctrl.m_nControl == MEDIA_CONTROL.TALK_ON)
            {
                // Only keyed agents with m_bTalk set are returned. Agents in the wait list are not
                // included.
                List<MediaAgent> lstTalkingAgent = GetTalkingMediaAgent();

                foreach (MediaAgent talkingAgent in lstTalkingAgent)
                {
                    if (agent.m_CamUuid == talkingAgent.m_CamUuid)//동일한 agent내에 사용 중인 전송
                    {
                        MediaToken talkingToken = talkingAgent.GetTalkingMediaToken();//토큰을 찾아서
                        if (talkingToken != null)
                        {
                            talkingAgent.m_bTalk = false;
                            talkingAgent.m_nTalkMediaID = 0;
                            talkingAgent.m_nTalkReqTick = Win32API.GetTickCount();

                            EventObj evt = new EventObj(EVENT_TYPE.MED_CONTROL);
                            evt.m_Uuid = talkingAgent.m_CamUuid;

                            MediaCtrl medctrl2 = new MediaCtrl();
                            medctrl2.m_nControl = MEDIA_CONTROL.TALK_OFF;
                            medctrl2.Uuid = talkingAgent.m_CamUuid;
                            medctrl2.m_nMediaID = talkingToken.m_nMediaID;

                            evt.m_lstData.Add(medctrl2);

                            m_ISysMan.OnEventEx(evt, new List<MAN_TYPE> { talkingToken.m_nReqMan });//회수!
                        }

                        // Same profile means the device is already talking on this agent's stream,
                        // so talk is handed over without a device round trip. The reply carries
                        // the cached TalkEntity from the last successful talk reply, if there is
                        // one.
                        if (agent.m_nProfile == talkingAgent.m_nProfile)//회수된 agent의 profile이 talk이 나가는 agent의 profile과 같은 경우
                        {
                            agent.m_bTalk = true;
                            agent.m_nTalkMediaID = (token != null ? token.m_nMediaID : 0);
                            agent.m_nTalkReqTick = Win32API.GetTickCount();

                            if (agent.m_TalkEntity != null)
                                ReqObj.m_lstData.Add(agent.m_TalkEntity);

                            return m_ISysMan.OnResponseEx(ReqObj);
                        }
                        else//회수된 agent와 talk이 나가는 agent의 프로파일이 서로 다른 경우
                        {
                            // A different profile on the same camera means the device's current
                            // talk has to be stopped through the PTZ manager first. The one-second
                            // sleep below gives it time before the new request is sent.
                            RequestObj reset_req = new RequestObj(REQ_TYPE.TALK_REQ);
                            reset_req.m_nSeqID = CommUtil.GetNextSeqID();

                            MediaTalkCtrl reset_ctrl = new MediaTalkCtrl();
                            reset_ctrl.Uuid = talkingAgent.m_CamUuid;
                            reset_ctrl.AddTalkEntry(talkingAgent.m_CamUuid, talkingAgent.m_nProfile, talkingAgent.m_nAgentMID, talkingAgent.m_MgUuid);
                            reset_ctrl.m_nControl = MEDIA_CONTROL.TALK_OFF;

                            reset_req.m_lstData.Add(reset_ctrl);

                            m_ISysMan.RequestEx(ref reset_req, MAN_TYPE.PTZ);

                            Thread.Sleep(1000);
                        }
                    }
                    else if (INI_VALUE.MULTI_TALK == false && entry.m_nMediaID != 0)//다른 camera에서 talk이 돌아가지만, multi talk이 disable 상태인 경우
                    {
                        // With multi-talk disabled, only one camera may talk at a time. This
                        // applies only when the new request names a stream, and only to a talking
                        // token with a nonzero media ID.
                        MediaToken talkingToken = talkingAgent.GetTalkingMediaToken();
                        if (talkingToken != null && talkingToken.m_nMediaID != 0)
                        {
                            talkingAgent.m_bTalk = false;
                            talkingAgent.m_nTalkMediaID = 0;
                            talkingAgent.m_nTalkReqTick = Win32API.GetTickCount();

                            EventObj evt = new EventObj(EVENT_TYPE.MED_CONTROL);
                            evt.m_Uuid = talkingAgent.m_CamUuid;

                            MediaCtrl medctrl2 = new MediaCtrl();
                            medctrl2.m_nControl = MEDIA_CONTROL.TALK_OFF;
                            medctrl2.Uuid = talkingAgent.m_CamUuid;
                            medctrl2.m_nMediaID = talkingToken.m_nMediaID;

                            evt.m_lstData.Add(medctrl2);

                            m_ISysMan.OnEventEx(evt, new List<MAN_TYPE> { talkingToken.m_nReqMan });//talk을 발생한 camera로 명령 전송

                            //talk camera를 재설정해준다. 
                            RequestObj reset_req = new RequestObj(REQ_TYPE.TALK_REQ);
                            reset_req.m_nSeqID = CommUtil.GetNextSeqID();

                            MediaTalkCtrl reset_ctrl = new MediaTalkCtrl();
                            reset_ctrl.Uuid = talkingAgent.m_CamUuid;
                            reset_ctrl.AddTalkEntry(talkingAgent.m_CamUuid, talkingAgent.m_nProfile, talkingAgent.m_nAgentMID, talkingAgent.m_MgUuid);
                            reset_ctrl.m_nControl = MEDIA_CONTROL.TALK_OFF;

                            reset_req.m_lstData.Add(reset_ctrl);

                            // Stops talk on the other camera's device before the new camera
                            // starts. The sleep that follows blocks this request thread for a
                            // second.
                            m_ISysMan.RequestEx(ref reset_req, MAN_TYPE.PTZ);

                            Thread.Sleep(1000);
                        }
                    }
                }


                // m_bTalk is not set here. Res_MediaTalk sets it only when the device reports
                // success for TALK_ON.
                agent.m_nTalkMediaID = medctrl.m_lstEntry[0].m_nMediaID;
                agent.m_nTalkReqTick = Win32API.GetTickCount();

                // Stores the client's media ID and replaces it with the agent MID before
                // forwarding. For a request without a stream, 0 is stored.
                medctrl.m_nParam = medctrl.m_lstEntry[0].m_nMediaID;
                medctrl.m_lstEntry[0].m_nMediaID = agent.m_nAgentMID;

                return m_ISysMan.RequestEx(ref ReqObj, MAN_TYPE.PTZ);
            }
            //MEDIA_CONTROL.TALK_OFF
            agent.m_bTalk = false;
            // For talk off, the state is cleared at once, before the device answers. Res_MediaTalk
            // clears it again unless the reply is a successful TALK_ON.
            agent.m_nTalkMediaID = 0;
            agent.m_nTalkReqTick = Win32API.GetTickCount();

            // Same client-ID-to-agent-MID swap as the talk-on path, so the reply handler finds the
            // agent the same way.
            medctrl.m_nParam = medctrl.m_lstEntry[0].m_nMediaID;
            medctrl.m_lstEntry[0].m_nMediaID = agent.m_nAgentMID;

            return m_ISysMan.RequestEx(ref ReqObj, MAN_TYPE.PTZ);
        }

        /// <summary>
        /// Applies a device talk reply to the agent's talk state and passes the reply to the
        /// client.
        /// </summary>
        public int Res_MediaTalk(RequestObj ResObj)
        {
            if (ResObj.m_lstData.Count == 0)
                return -1;

            MediaTalkCtrl medctrl = (MediaTalkCtrl)ResObj.m_lstData[0];
            MediaAgent agent = null;

            // Restores the client's media ID that Req_MediaTalk saved in m_nParam, so the client
            // sees its own ID in the reply.
            medctrl.m_lstEntry[0].m_nMediaID = medctrl.m_nParam;
            // 0 means the talk was requested without a stream, and the camera's primary live agent
            // is used, as on the request side.
            if (medctrl.m_lstEntry[0].m_nMediaID != 0)
            {
                if ((agent = GetMediaAgentWithMediaID(medctrl.m_lstEntry[0].m_nMediaID)) == null)
                {
                    //Log or Error
                    return -1;
                }
            }
            else
            {
                BaseUnit unit = m_DataCenter.GetChannel(medctrl.m_lstEntry[0].m_Uuid);
                if (unit == null || !(unit is Camera))
                {
                    //Log or Error
                    return -1;
                }

                // This lookup has no creation fallback, unlike the request path. If the primary
                // live agent has been removed since the request, -1 is returned and the client
                // gets no reply.
                if ((agent = GetMediaAgentWithProfileEx(((Camera)unit).Uuid, PROFILE_TYPE.PRIMARY, STREAM_TYPE.LIVE_STREAM)) == null)
                {
                    //Log or Error
                    return -1;
                }
            }

            // Talk is marked on only for a successful TALK_ON. A failed TALK_ON and every TALK_OFF
            // clear it.
            if (ResObj.m_nResCode == RES_CODE.SUCCESS && medctrl.m_nControl == MEDIA_CONTROL.TALK_ON)
            {
                agent.m_bTalk = true;
                agent.m_nTalkMediaID = medctrl.m_lstEntry[0].m_nMediaID;
            }
            else
            {
                agent.m_bTalk = false;
                agent.m_nTalkMediaID = 0;
            }

            // reset request timekick
            agent.m_nTalkReqTick = 0;

            // Caches the device's TalkEntity. If the reply holds several, the last one wins.
            // Req_MediaTalk later attaches it when talk is handed over between clients on the same
            // profile.
            foreach (BaseObj data in ResObj.m_lstData)
            {
                if (data is TalkEntity)
                {
                    agent.m_TalkEntity = (TalkEntity)data;
                }
            }

            return m_ISysMan.OnResponseEx(ResObj);
        }

        /// <summary>
        /// Passes device media events to the matching agent. MED_CONTROL and DEVICE_OFFLINE are
        /// handled, and any other command returns 0 without doing anything.
        /// </summary>
        public int Evt_MediaEvent(EventObj EvtObj)
        {
            MediaAgent agent = null;
            int nRet = 0;

            if (EvtObj.m_nCommand == EVENT_TYPE.MED_CONTROL)
            {
                // The first data element must be a MediaCtrl. Its media ID is read as an agent MID
                // for the lookup.
                MediaCtrl medctrl = (MediaCtrl)EvtObj.m_lstData[0];

                if ((agent = GetMediaAgent(medctrl.Uuid, medctrl.m_nMediaID)) == null)
                {
                    //Log or Error
                    return -1;
                }

                nRet = agent.Evt_MediaEvent(EvtObj);
            }
            else if (EvtObj.m_nCommand == EVENT_TYPE.MEDIA_EVENT_DEVICE_OFFLINE)
            {
                // For DEVICE_OFFLINE the first element must be a MediaReq. Its media ID is again
                // read as an agent MID.
                MediaReq medreq = (MediaReq)EvtObj.m_lstData[0];

                if ((agent = GetMediaAgent(medreq.Uuid, medreq.m_nMediaID)) == null)
                {
                    //Log or Error
                    return -1;
                }


                nRet = agent.Evt_MediaEvent(EvtObj);

                // Playback and play-control agents end when the device goes offline. Live and
                // download agents stay registered.
                if (agent.m_nStreamType == STREAM_TYPE.ALL_PLAY_STREAM || agent.m_nStreamType == STREAM_TYPE.PLAYCTRL_STREAM)
                    DeleteMediaAgent(agent.m_CamUuid, agent.m_nAgentMID, agent.m_nStreamType, false);
            }

            return nRet;
        }

        /// <summary>
        /// Reacts to channel status events for a list of channels. On AUTH_OK it reopens closed
        /// agents that still have clients. On AUTH_FAIL or CONN_FAIL it closes opened agents.
        /// Requests built here carry m_nParam 1.
        /// </summary>
        public int ChangeMediaStatus(List<BaseObj> lstUnit, EVENT_TYPE evt_type)
        {
            // Each element must be a BaseUnit, or the cast in this foreach throws. Channels that
            // are neither Camera nor Epos are skipped.
            foreach (BaseUnit unit in lstUnit)
            {
                if (unit is Camera)
                {
                    Camera camera = (Camera)unit;
                    // Covers both keyed and waiting live agents, because an agent waiting for its
                    // first open reply may need to be closed too.
                    List<MediaAgent> lstAgent = GetMediaAgentList(camera.Uuid, STREAM_TYPE.LIVE_STREAM);

                    foreach (MediaAgent agent in lstAgent)
                    {
                        RequestObj reqobj = new RequestObj();
                        MediaReq medreq = new MediaReq();

                        medreq.ParentUuid = agent.m_RecorderUuid;
                        medreq.Uuid = agent.m_CamUuid;
                        medreq.m_nProfileType = agent.m_nProfileType;
                        medreq.m_nProfile = agent.m_nProfile;
                        medreq.m_nAgentMID = agent.m_nAgentMID;
                        medreq.m_nStreamType = agent.m_nStreamType;

                        if (evt_type == EVENT_TYPE.CHANNEL_STATUS_AUTH_OK)
                        {
                            // Reopens only agents that are not open and still have clients. An
                            // agent with no clients is left closed.
                            if (agent.bMediaOpened == false && agent.m_lstToken.Count > 0)
                            {
                                reqobj.m_nCommand = REQ_TYPE.MED_OPEN;
                                reqobj.m_nSeqID = CommUtil.GetNextSeqID();
                                // Marks this open as automatic. Res_MediaOpen raises
                                // REQ_CHANGE_MEDIA when a reply carries m_nParam 1.
                                reqobj.m_nParam = 1;

                                reqobj.m_lstData.Add(medreq);

                                agent.Req_MediaOpen(ref reqobj);
                            }
                        }
                        else if (evt_type == EVENT_TYPE.CHANNEL_STATUS_AUTH_FAIL || evt_type == EVENT_TYPE.CHANNEL_STATUS_CONN_FAIL)
                        {
                            // Only opened agents are closed, but every listening token is cleared
                            // on failure, so a later listen-on starts from a clean state.
                            if (agent.bMediaOpened == true)
                            {
                                reqobj.m_nCommand = REQ_TYPE.MED_CLOSE;
                                reqobj.m_nSeqID = CommUtil.GetNextSeqID();
                                reqobj.m_nParam = 1;

                                reqobj.m_lstData.Add(medreq);

                                agent.Req_MediaClose(ref reqobj);
                            }

                            MediaToken listenToken = null;

                            if ((listenToken = agent.GetListeningMediaToken()) != null)
                                listenToken.m_bListen = false;
                        }
                    }
                }
                else if (unit is Epos)
                {
                    MediaAgent agent = null;

                    // An EPOS unit has a single live agent under profile number 0. It uses
                    // EPOS_OPEN and EPOS_CLOSE instead of the media commands.
                    if ((agent = GetMediaAgentWithProfile(unit.Uuid, 0, STREAM_TYPE.LIVE_STREAM)) != null)
                    {
                        RequestObj reqobj = new RequestObj();
                        MediaReq medreq = new MediaReq();

                        medreq.ParentUuid = agent.m_RecorderUuid;
                        medreq.Uuid = agent.m_CamUuid;
                        medreq.m_nAgentMID = agent.m_nAgentMID;
                        medreq.m_nStreamType = agent.m_nStreamType;

                        if (evt_type == EVENT_TYPE.CHANNEL_STATUS_AUTH_OK)
                        {
                            if (agent.bMediaOpened == false && agent.m_lstToken.Count > 0)
                            {
                                reqobj.m_nCommand = REQ_TYPE.EPOS_OPEN;
                                reqobj.m_nSeqID = CommUtil.GetNextSeqID();
                                reqobj.m_nParam = 1;

                                reqobj.m_lstData.Add(medreq);

                                agent.Req_MediaOpen(ref reqobj);
                            }
                        }
                        else if (evt_type == EVENT_TYPE.CHANNEL_STATUS_AUTH_FAIL || evt_type == EVENT_TYPE.CHANNEL_STATUS_CONN_FAIL)
                        {
                            if (agent.bMediaOpened == true)
                            {
                                reqobj.m_nCommand = REQ_TYPE.EPOS_CLOSE;
                                reqobj.m_nSeqID = CommUtil.GetNextSeqID();
                                reqobj.m_nParam = 1;

                                reqobj.m_lstData.Add(medreq);

                                agent.Req_MediaClose(ref reqobj);
                            }
                        }
                    }
                }


            }

            return 0;
        }

        /// <summary>
        /// Handles every incoming media packet. It finds the agent by camera UUID and agent MID,
        /// records the arrival time, drops video and audio that the agent may not show, and passes
        /// the same MediaObj to each client token.
        /// </summary>
        public int OnMedia(MediaObj MedObj)
        {
            MediaAgent agent = null;
            IManInputSink sink = null;
            MAN_TYPE mnttype = 0;
            MediaToken[] tokens = null;

            // The packet's media ID is the agent MID here. It is changed to each client's own
            // media ID just before delivery.
            if ((agent = GetMediaAgent(MedObj.m_Uuid, MedObj.m_nMediaID)) == null)
            {
                //Log or Error
                return -1;
            }

            // Stamped before any filtering, so CheckMediaStatus sees the stream as alive even
            // while covert frames are being dropped.
            agent.m_tLastMediaReceived = Win32API.GetTickCount();

            // Only video and audio frames are filtered. Packets whose first frame is of another
            // type, or that have no frames, always go through.
            if (MedObj.m_lstFrame.Count > 0)
            {
                if (MedObj.m_lstFrame[0] is VideoFrame || MedObj.m_lstFrame[0] is AudioFrame)
                {
                    if (agent.m_bCovert)
                        return 0;

                    // Each stream type needs its capability bit. Live needs LIVE_STREAM, all-play
                    // and play-control need PLAY_STREAM, and download needs DOWNLOAD_STREAM. Any
                    // other stream type is not checked.
                    if (agent.m_nStreamType == STREAM_TYPE.LIVE_STREAM && (agent.m_nCapability & CHANNEL_CAP.LIVE_STREAM) != CHANNEL_CAP.LIVE_STREAM)
                        return 0;
                    if (agent.m_nStreamType == STREAM_TYPE.ALL_PLAY_STREAM || agent.m_nStreamType == STREAM_TYPE.PLAYCTRL_STREAM)
                    {
                        if ((agent.m_nCapability & CHANNEL_CAP.PLAY_STREAM) != CHANNEL_CAP.PLAY_STREAM)
                            return 0;
                    }
                    if (agent.m_nStreamType == STREAM_TYPE.DOWNLOAD_STREAM && (agent.m_nCapability & CHANNEL_CAP.DOWNLOAD_STREAM) != CHANNEL_CAP.DOWNLOAD_STREAM)
                        return 0;
                }
            }


            //////////////////////////////////////////////////////////////////////////
            lock (agent.m_lstToken)
            {
                // Copies the tokens under the token lock and delivers from the copy, so clients
                // can be added or removed while a frame is being delivered.
                tokens = new MediaToken[agent.m_lstToken.Count];
                agent.m_lstToken.CopyTo(tokens);
            }

            // The same MediaObj is reused for every token and its media and screen IDs are
            // overwritten each time. A receiver that keeps the object sees the IDs of the last
            // token.
            foreach (MediaToken token in tokens)
            {
                // A token with its own delegate gets the packet directly. Otherwise it goes to the
                // input sink of the manager that opened the stream.
                if (token.D_OnMedia != null)
                {
                    MedObj.m_nMediaID = token.m_nMediaID;
                    MedObj.m_nScreenID = token.m_nScreenID;
                    token.D_OnMedia(MedObj);

                }
                else
                {
                    // Reuses the sink while consecutive tokens belong to the same manager, so a
                    // lookup happens only when the manager type changes.
                    if (mnttype != token.m_nReqMan)
                    {
                        if ((sink = m_ISysMan.GetInputSink(token.m_nReqMan)) == null)
                        {
                            mnttype = 0;
                            continue;
                        }
                        else 
                        {
                            mnttype = token.m_nReqMan;
                        }
                    }

                    // Delivered with this token's IDs, so each client sees its own media ID and
                    // screen number.
                    MedObj.m_nMediaID = token.m_nMediaID;
                    MedObj.m_nScreenID = token.m_nScreenID;
                    if (sink != null)
                        sink.OnMedia(MedObj);
                }
            }

            return 0;
        }

        /// <summary>
        /// Turns VA line log events into metadata packets for the camera's live viewers. It returns
        /// -1 if the event carries no Log as its first element, and 0 otherwise, including for
        /// other log types.
        /// </summary>
        public int OnEvent(EventObj EvtObj)
        {
            // Only Log entries are accepted, and only the first data element is read.
            if (EvtObj.m_lstData.Count == 0 || !(EvtObj.m_lstData[0] is CommonLib.Control.Log))
                return -1;

            CommonLib.Control.Log log = (CommonLib.Control.Log)EvtObj.m_lstData[0];

            // Only VA line logs produce output. Any other log type ends at the return 0 below.
            if (log.m_nType == CommonLib.LOG_TYPE.EVENT_LOG_VA_LINE)
            {
                MAN_TYPE mnttype = 0;
                IManInputSink sink = null;

                MediaObj mediaobj = new MediaObj();
                mediaobj.m_Uuid = log.Uuid;
                mediaobj.m_nStreamType = STREAM_TYPE.META_STREAM;

                // m_evtExtraInfo must hold an MQ_Event for this log type, or the cast throws.
                MQ_Event evt_va_line = (MQ_Event)log.m_evtExtraInfo;

                Dictionary<String, String> dicParam = evt_va_line.Parameter;

                MetaInfo meta = new MetaInfo();
                MetaRect metarect = new MetaRect();
                RectangleF rectTetra = new RectangleF();

                dicParam.TryGetValue("Top", out string strTop);
                dicParam.TryGetValue("Left", out string strLeft);
                dicParam.TryGetValue("Right", out string strRight);
                dicParam.TryGetValue("Bottom", out string strBottom);

                // 화면비는 9:16
                float sTop = (float)(Convert.ToDouble(strTop) * 720);
                // The fractions are scaled to a 1280x720 frame and parsed with the current
                // culture. For example, Left 0.25 and Right 0.75 give 320 and 960, and Top 0.5
                // gives 360.
                float sLeft = (float)(Convert.ToDouble(strLeft) * 1280);
                float sRight = (float)(Convert.ToDouble(strRight) * 1280);
                float sBottom = (float)(Convert.ToDouble(strBottom) * 720);

                // The rectangle is built from the four edges, so its width is Right minus Left and
                // its height is Bottom minus Top.
                rectTetra = RectangleF.FromLTRB(sLeft, sTop, sRight, sBottom);

                // meta data 생성
                metarect.Uuid = log.Uuid;
                metarect.m_rectBoundingBox = rectTetra;
                metarect.m_nObjectID = 1;
                metarect.m_tDateTime = DateTime.Now;

                // Scale and translate are fixed values, and a single rectangle under object ID 1
                // is stored.
                meta.m_Scale = new SizeF(1, 1);
                meta.m_Translate = new SizeF(-1279, -721);
                meta.m_dicMetaRect.Add(metarect.m_nObjectID, metarect);
                meta.m_VAType = MetaInfo.VA_TYPE.VA_LINE_UNKNOWN;

                mediaobj.m_MetaInfo = meta;

                // Only live agents for the log's camera, keyed ones only, receive the metadata.
                List<MediaAgent> lstAgent = null;
                lock (m_lstAgent)
                {
                    // Snapshot under the lock. Delivery below runs without it, as in OnMedia.
                    lstAgent = m_lstAgent.Where(kv => kv.Value.m_CamUuid == log.Uuid && kv.Value.m_nStreamType == STREAM_TYPE.LIVE_STREAM).Select(kv => kv.Value).ToList();
                }

                foreach (MediaAgent agent in lstAgent)
                {
                    MediaToken[] tokens = null;
                    lock (agent.m_lstToken)
                    {
                        tokens = new MediaToken[agent.m_lstToken.Count];
                        agent.m_lstToken.CopyTo(tokens);
                    }

                    foreach (MediaToken token in tokens)
                    {
                        if (token.D_OnMedia != null)
                        {
                            mediaobj.m_nMediaID = token.m_nMediaID;
                            mediaobj.m_nScreenID = token.m_nScreenID;
                            token.D_OnMedia(mediaobj);
                        }
                        else
                        {
                            if (mnttype != token.m_nReqMan)
                            {
                                if ((sink = m_ISysMan.GetInputSink(token.m_nReqMan)) == null)
                                {
                                    mnttype = 0;
                                    continue;
                                }
                                else
                                {
                                    mnttype = token.m_nReqMan;
                                }
                            }

                            mediaobj.m_nMediaID = token.m_nMediaID;
                            mediaobj.m_nScreenID = token.m_nScreenID;
                            if (sink != null)
                                sink.OnMedia(mediaobj);
                        }
                    }

                }
            }

            return 0;
        }

        //
        // Private methods
        //
        private void AddAgentList(MediaAgent agent)
        {
            // Files an agent by its MID. MID 0 goes to the wait list with no duplicate check. Any
            // other MID goes into the dictionary under agent.Key and replaces an existing entry
            // with the same key. Callers already holding the lock re-enter it, which Monitor
            // allows.
            lock (m_lstAgent)
            {
                // An agent that has not yet received an MID from the device has no stable
                // identity, so it is kept in the list.
                if (agent.m_nAgentMID == 0)
                {
                    m_lstWaitAgent.Add(agent);
                }
                else
                {
                    // Removing first makes Add act as a replace. Dictionary.Add would throw on a
                    // duplicate key.
                    if (m_lstAgent.ContainsKey(agent.Key))
                        m_lstAgent.Remove(agent.Key);

                    m_lstAgent.Add(agent.Key, agent);
                }
            }
        }

        /// <summary>
        /// Gives an agent a new MID and refiles it. The whole move happens under one lock, so no
        /// lookup sees the agent missing from both collections.
        /// </summary>
        private void UpdateAgentList(MediaAgent agent, UInt32 nAgentMID)
        {
            lock (m_lstAgent)
            {
                // Removal uses the agent's key from before the MID changes. If the agent is not
                // keyed, it is taken out of the wait list instead.
                if (m_lstAgent.ContainsKey(agent.Key))
                    m_lstAgent.Remove(agent.Key);
                else
                    m_lstWaitAgent.Remove(agent);

                // A new MID of 0 puts the agent in the wait list when it is added back below.
                agent.m_nAgentMID = nAgentMID;

                // Re-added under the key for the new MID, or into the wait list if the MID is 0.
                AddAgentList(agent);
            }
        }

        /// <summary>
        /// Finds a reusable agent for the request or creates one. Live and play-control agents are
        /// shared. For other stream types an existing agent that still has clients has its first
        /// client's stream closed, and a new agent is created either way. Returns null only when
        /// the channel is missing.
        /// </summary>
        private MediaAgent CreateMediaAgent(MediaReq medreq)
        {
            BaseUnit unit = m_DataCenter.GetChannel(medreq.Uuid);
            MediaAgent agent = null;

            if (unit == null)
            {
                return null;
            }

            // Search and creation happen under one lock, so two concurrent opens for the same
            // camera, profile and stream do not both create live agents.
            lock (m_lstAgent)
            {
                //  Agent의 profile 변경시 기존 mediaid가 client에 전송되지 않은 경우 request 재 전송 시 문제 발생하여 uuid_프롸이트_스트림 추가함
                if (medreq.m_nProfileType != PROFILE_TYPE.UNKNOWN)
                {
                    // A known profile type is matched through the camera's current profile number
                    // for that type, which finds the agent even after that number has changed.
                    agent = GetMediaAgentWithProfileEx(medreq.Uuid, medreq.m_nProfileType, medreq.m_nStreamType);
                }
                else
                {
                    agent = GetMediaAgentWithProfile(medreq.Uuid, medreq.m_nProfile, medreq.m_nStreamType);
                }
                
                if (agent != null)
                {
                    // A live agent is reused. If it has no clients, it drops to MID 0 and the wait
                    // list so the coming open reply gives it a fresh MID.
                    if (medreq.m_nStreamType == STREAM_TYPE.LIVE_STREAM)
                    {
                        // An agent that still has clients keeps its MID and key, and the new
                        // client joins it.
                        if (agent.m_lstToken.Count == 0)
                            UpdateAgentList(agent, 0);

                        return agent;
                    }
                    else if (medreq.m_nStreamType == STREAM_TYPE.PLAYCTRL_STREAM)
                    {
                        return agent;
                    }
                    else
                    {
                        // For all-play and download streams, an existing agent with clients has
                        // its first client's stream closed before a new agent is created.
                        if (agent.m_lstToken.Count > 0)
                        {
                            MediaReq mediareq = new MediaReq();

                            mediareq.ParentUuid = agent.m_RecorderUuid;
                            mediareq.Uuid = agent.m_CamUuid;
                            mediareq.m_nProfileType = agent.m_nProfileType;
                            mediareq.m_nProfile = agent.m_nProfile;
                            mediareq.m_nAgentMID = agent.m_nAgentMID;
                            // The first token's media ID selects which client stream the close
                            // ends.
                            mediareq.m_nMediaID = agent.m_lstToken[0].m_nMediaID;
                            mediareq.m_nStreamType = agent.m_nStreamType;

                            RequestObj reqobj = new RequestObj(REQ_TYPE.MED_CLOSE);
                            reqobj.m_lstData.Add(mediareq);
                            agent.Req_MediaClose(ref reqobj);
                            
                            // The closed all-play client is told through a DEVICE_OFFLINE event
                            // that carries the agent MID. Only the manager that opened that stream
                            // gets it.
                            EventObj evt = new EventObj(EVENT_TYPE.MEDIA_EVENT_DEVICE_OFFLINE);
                            evt.m_Uuid = agent.m_CamUuid;
                            evt.m_nParam = (Int32)agent.m_nAgentMID;

                            if (agent.m_nStreamType == STREAM_TYPE.ALL_PLAY_STREAM)
                                m_ISysMan.OnEventEx(evt, new List<MAN_TYPE> { agent.m_lstToken[0].m_nReqMan });
                        }
                    }


                }

                // Reached when no agent matched, or when the match was a non-live,
                // non-play-control agent. The new agent draws media IDs from this provider's
                // counter.
                agent = new MediaAgent(m_ISysMan, m_DataCenter, new DeleGetNextMediaID(GetNextMediaID));

                agent.SetCameraInfo(unit, medreq.m_nProfileType, medreq.m_nProfile, medreq.m_nStreamType);

                // A play-control agent takes the MID of the playback it controls, so AddAgentList
                // files it under that MID and not in the wait list.
                if (medreq.m_nStreamType == STREAM_TYPE.PLAYCTRL_STREAM)
                {
                    agent.m_nAgentMID = medreq.m_nAgentMID;
                }

                AddAgentList(agent);
            }

            return agent;
        }

        /// <summary>
        /// Returns a new list, keyed agents first and waiting ones after. Changing the list does
        /// not change the provider's collections.
        /// </summary>
        public List<MediaAgent> GetMediaAgentAll()
        {
            List<MediaAgent> lstReturn;

            // Copying both collections under one lock gives a consistent view while an agent is
            // moving between them.
            lock (m_lstAgent)
            {
                lstReturn = m_lstAgent.Select(kv => kv.Value).ToList();

                foreach (MediaAgent agent in m_lstWaitAgent)
                {
                    lstReturn.Add(agent);
                }
            }

            return lstReturn;
        }

        /// <summary>
        /// All agents for one camera and stream type, both keyed and waiting, in a new list.
        /// </summary>
        public List<MediaAgent> GetMediaAgentList(Guid cam_uuid, STREAM_TYPE nType)
        {
            List<MediaAgent> lstReturn;

            lock (m_lstAgent)
            {
                lstReturn = m_lstAgent.Where(kv => kv.Value.m_CamUuid == cam_uuid && kv.Value.m_nStreamType == nType).Select(kv => kv.Value).ToList();

                foreach (MediaAgent agent in m_lstWaitAgent)
                {
                    if (agent.m_CamUuid == cam_uuid && agent.m_nStreamType == nType)
                    {
                        lstReturn.Add(agent);
                    }
                }
            }

            return lstReturn;
        }

        /// <summary>
        /// Finds an agent by camera, profile number and stream type, searching the wait list first.
        /// Among keyed agents the first match in dictionary order is returned, which is not a
        /// defined order when several match. Returns null if none.
        /// </summary>
        public MediaAgent GetMediaAgentWithProfile(Guid cam_uuid, UInt32 nProfile, STREAM_TYPE nType)
        {
            lock (m_lstAgent)
            {
                // Waiting agents come first, so an agent whose open is still pending is found
                // before a keyed one with the same profile.
                foreach (MediaAgent agent in m_lstWaitAgent)
                {
                    if (agent.m_CamUuid == cam_uuid && agent.m_nProfile == nProfile && agent.m_nStreamType == nType)
                    {
                        return agent;
                    }
                }

                // The filter materializes every match, but only the first is returned.
                List<KeyValuePair<String, MediaAgent>> kvListWorking = m_lstAgent.Where(n => n.Value.m_CamUuid == cam_uuid && n.Value.m_nProfile == nProfile && n.Value.m_nStreamType == nType).ToList();
                foreach(KeyValuePair<String, MediaAgent> kv in kvListWorking)
                {
                    return kv.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Converts a profile type to the camera's current profile number for that type, then looks
        /// up by number. For a missing or non-camera channel the number is 0, which is how EPOS
        /// agents are filed.
        /// </summary>
        public MediaAgent GetMediaAgentWithProfileEx(Guid cam_uuid, PROFILE_TYPE profile_type, STREAM_TYPE stream_type)
        {
            uint n_mprofile = 0;

            // The conversion is done on every call, so it follows the camera's current profile
            // settings.
            BaseUnit unit = m_DataCenter.GetChannel(cam_uuid);
            if (unit != null && unit is Camera)
            {
                n_mprofile = ((Camera)unit).GetVideoProfile(profile_type);
            }

            return GetMediaAgentWithProfile(cam_uuid, n_mprofile, stream_type);
        }

        /// <summary>
        /// Looks up an agent by camera UUID and agent MID, first by dictionary key and then by
        /// scanning the wait list. Returns null if neither has it.
        /// </summary>
        public MediaAgent GetMediaAgent(Guid cam_uuid, UInt32 nAgentMID)
        {
            lock (m_lstAgent)
            {
                // The key is the camera UUID string followed by the decimal agent MID with no
                // separator. DeleteMediaAgent builds its key the same way.
                String key = cam_uuid.ToString() + nAgentMID.ToString();

                MediaAgent agent = null;
                m_lstAgent.TryGetValue(key, out agent);

                if (agent != null)
                    return agent;

                // A waiting agent's MID is normally 0, so only a lookup with MID 0 will match
                // here.
                foreach (MediaAgent wait_agent in m_lstWaitAgent)
                {
                    if (wait_agent.m_CamUuid == cam_uuid && wait_agent.m_nAgentMID == nAgentMID)
                        return wait_agent;
                }

                return null;
            }
        }

        /// <summary>
        /// Finds the agent that holds a client token with this media ID, keyed agents first and
        /// then waiting ones. Returns null if none.
        /// </summary>
        public MediaAgent GetMediaAgentWithMediaID(UInt32 nMediaID)
        {
            MediaAgent agent;

            lock (m_lstAgent)
            {
                // The dictionary copy is taken while the lock is already held, so it only serves
                // the iteration.
                List<KeyValuePair<String, MediaAgent>> kvList = m_lstAgent.ToList();
                foreach (KeyValuePair<String, MediaAgent> kv in kvList)
                {
                    agent = kv.Value;

                    // Locks are taken in the order m_lstAgent, then the agent's token list, which
                    // is the order used everywhere in this class where both are held.
                    lock (agent.m_lstToken)
                    {
                        foreach (MediaToken token in agent.m_lstToken)
                        {
                            if (token.m_nMediaID == nMediaID)
                            {
                                return agent;
                            }
                        }
                    }
                }

                // A client can already hold a token on an agent whose open reply has not yet
                // arrived, so the wait list is searched as well.
                foreach (MediaAgent wait_agent in m_lstWaitAgent)
                {
                    lock (wait_agent.m_lstToken)
                    {
                        foreach (MediaToken token in wait_agent.m_lstToken)
                        {
                            if (token.m_nMediaID == nMediaID)
                            {
                                return wait_agent;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Agents currently marked as talking, keyed only, in a new list.
        /// </summary>
        private List<MediaAgent> GetTalkingMediaAgent()
        {
            List<MediaAgent> agents = new List<MediaAgent>();

            lock (m_lstAgent)
            {
                // The empty list created above is replaced by this query result.
                agents = m_lstAgent.Where(kv => kv.Value.m_bTalk == true).Select(kv => kv.Value).ToList();
            }

            return agents;
        }

        /// <summary>
        /// Returns the first keyed agent with any listening token, or null. Listen-on allows only
        /// one listener at a time, so normally at most one agent matches.
        /// </summary>
        private MediaAgent GetListeningMediaAgent()
        {
            List<KeyValuePair<String, MediaAgent>> kvList;

            lock (m_lstAgent)
            {
                kvList = m_lstAgent.ToList();
            }

            foreach (KeyValuePair<String, MediaAgent> kv in kvList)
            {
                MediaAgent agent = kv.Value;

                // Checked outside the lock on the snapshot, so an agent removed in the meantime
                // can still be returned.
                if (agent.GetListenCount() > 0)
                {
                    return agent;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes one agent, then closes its open client streams and drops its tokens. Returns -1
        /// when no agent matches, and 0 otherwise.
        /// </summary>
        private int DeleteMediaAgent(Guid cam_uuid, UInt32 nAgentMID, STREAM_TYPE nStreamType, Boolean bNotifyEvent)
        {
            MediaAgent agent = null;

            String key = cam_uuid.ToString() + nAgentMID.ToString();

            lock (m_lstAgent)
            {
                // Exact key lookup first. If that fails, the wait list is searched by camera and
                // stream type only, because a waiting agent's MID gives no match.
                m_lstAgent.TryGetValue(key, out agent);

                if (agent != null)
                {
                    m_lstAgent.Remove(key);
                }
                else
                {
                    // Among several waiting agents with the same camera and stream type, the first
                    // is removed, which need not be the one the caller meant.
                    foreach (MediaAgent wait_agent in m_lstWaitAgent)
                    {
                        if (wait_agent.m_CamUuid == cam_uuid && wait_agent.m_nStreamType == nStreamType)
                        {
                            // Removing while iterating is allowed here only because the loop
                            // breaks right after. Continuing the foreach would throw.
                            m_lstWaitAgent.Remove(wait_agent);

                            agent = wait_agent;

                            break;
                        }
                    }

                    if (agent == null)
                        return -1;
                }
            }

            // Close requests are sent only for an opened stream. For an unopened agent the tokens
            // are just dropped.
            if (agent.bMediaOpened == true)
            {
                // Callers pass true when the device itself went away, so clients get an offline
                // event before their streams are closed.
                if (bNotifyEvent)
                {
                    agent.Evt_MediaEvent(EVENT_TYPE.MEDIA_EVENT_DEVICE_OFFLINE);
                }

                MediaToken[] tokens = null;
                lock (agent.m_lstToken)
                {
                    tokens = new MediaToken[agent.m_lstToken.Count];
                    agent.m_lstToken.CopyTo(tokens);
                }

                // One MED_CLOSE per client token, each with that client's media ID, sent directly
                // to the agent without a reply to the caller.
                foreach (MediaToken token in tokens)
                {
                    RequestObj reset_req = new RequestObj(REQ_TYPE.MED_CLOSE);
                    MediaReq reset_ctrl = new MediaReq();

                    reset_req.m_nCommand = REQ_TYPE.MED_CLOSE;
                    reset_req.m_nSeqID = CommUtil.GetNextSeqID();
                    reset_ctrl.m_nStreamType = agent.m_nStreamType;
                    reset_ctrl.m_nAgentMID = agent.m_nAgentMID;
                    reset_ctrl.m_nMediaID = token.m_nMediaID;

                    reset_ctrl.ParentUuid = agent.m_RecorderUuid;
                    reset_ctrl.Uuid = agent.m_CamUuid;
                    reset_ctrl.m_nProfile = agent.m_nProfile;

                    reset_req.m_lstData.Add(reset_ctrl);

                    agent.Req_MediaClose(ref reset_req);
                }
            }

            // Runs for opened and unopened agents alike, after every close, so the agent leaves
            // with no clients.
            agent.DeleteAllMediaToken();

            return 0;
        }

        /// <summary>
        /// Removes every agent under one recorder. Keyed agents go first, then waiting ones, and
        /// each is deleted outside the lock with the same offline-notify flag.
        /// </summary>
        public int DeleteMediaAgentWithDeviceUID(Guid recorder_uuid, Boolean bNotifyEvent)
        {
            List<KeyValuePair<String, MediaAgent>> lstKV = null;

            lock (m_lstAgent)
            {
                lstKV = m_lstAgent.Where(n => n.Value.m_RecorderUuid == recorder_uuid).ToList();
            }

            // Deleting by each snapshot entry's own camera, MID and stream type finds it by exact
            // key.
            foreach (KeyValuePair<String, MediaAgent> kv in lstKV)
            {
                MediaAgent agent = kv.Value;

                DeleteMediaAgent(agent.m_CamUuid, agent.m_nAgentMID, agent.m_nStreamType, bNotifyEvent);
            }

            // The wait list is read again after the keyed deletions, so it reflects any changes
            // they made.
            List<MediaAgent> lstWaitAgent = null;

            lock (m_lstAgent)
            {
                lstWaitAgent = m_lstWaitAgent.Where(n => n.m_RecorderUuid == recorder_uuid).Select(kv => kv).ToList();
            }

            for (int i = 0; i < lstWaitAgent.Count; i++)
            {
                MediaAgent agent = lstWaitAgent[i];

                // A waiting agent is deleted by camera and stream type, so this can remove another
                // waiting agent of the same camera and stream instead. Each call still removes
                // one.
                DeleteMediaAgent(agent.m_CamUuid, agent.m_nAgentMID, agent.m_nStreamType, bNotifyEvent);
            }

            return 0;
        }

        /// <summary>
        /// Same two passes as DeleteMediaAgentWithDeviceUID, but filtered by camera UUID instead of
        /// recorder UUID.
        /// </summary>
        public int DeleteMediaAgentWithCameraUID(Guid cam_uuid, Boolean bNotifyEvent)
        {
            List<KeyValuePair<String, MediaAgent>> lstKV = null;

            lock (m_lstAgent)
            {
                lstKV = m_lstAgent.Where(n => n.Value.m_CamUuid == cam_uuid).ToList();
            }

            foreach (KeyValuePair<String, MediaAgent> kv in lstKV)
            {
                MediaAgent agent = kv.Value;

                DeleteMediaAgent(agent.m_CamUuid, agent.m_nAgentMID, agent.m_nStreamType, bNotifyEvent);
            }

            List<MediaAgent> lstWaitAgent = null;

            lock (m_lstAgent)
            {
                // Snapshot of the waiting agents for this camera, taken after the keyed deletions.
                lstWaitAgent = m_lstWaitAgent.Where(n => n.m_CamUuid == cam_uuid).Select(kv => kv).ToList();
            }

            for (int i = 0; i < lstWaitAgent.Count; i++)
            {
                MediaAgent agent = lstWaitAgent[i];

                // DeleteMediaAgent returns -1 if an earlier call in this loop already removed the
                // matching waiting agent, which is harmless here.
                DeleteMediaAgent(agent.m_CamUuid, agent.m_nAgentMID, agent.m_nStreamType, bNotifyEvent);
            }

            return 0;
        }


        /// <summary>
        /// Empties the wait list and copies the keyed agents under the lock, then closes keyed
        /// agents outside it and empties the keyed list. Wait-list agents
        /// are dropped without close requests.
        /// </summary>
        public void DeleteMediaAgentAll()
        {
            // Clearing the wait list first means the deletions below cannot fall back to a waiting
            // agent.
            List<KeyValuePair<String, MediaAgent>> lstKV = null;

            lock (m_lstAgent)
            {
                m_lstWaitAgent.Clear();

                lstKV = m_lstAgent.ToList();
            }

            // Each keyed agent goes through DeleteMediaAgent outside the lock, so its open streams
            // are closed without blocking other callers.
            foreach (KeyValuePair<String, MediaAgent> kv in lstKV)
            {
                MediaAgent agent = kv.Value;

                // A keyed agent with MID 0 is skipped here and removed by the final Clear.
                if (agent != null && agent.m_nAgentMID != 0)
                {
                    DeleteMediaAgent(agent.m_CamUuid, agent.m_nAgentMID, agent.m_nStreamType, false);
                }
            }

            // Removes anything added to the dictionary while the deletions ran.
            lock (m_lstAgent)
            {
                m_lstAgent.Clear();
            }
        }
    }
}
