using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.IManager;

namespace DllInstantMan
{
    /// <summary>
    /// The instant-viewer manager of the VMD (VmdForm creates it, hides it, hands its input to
    /// the system manager and starts/stops it with the others). An instant-viewer event
    /// (EVENT_TYPE.UI_START_INSTANT_VIEWER, which SystemMan sends to MAN_TYPE.EVENT) carrying the
    /// event's log entry opens an InstantViewer pop-up on it; the pop-ups' requests go out through
    /// the input, and the media that comes back is handed to them.
    /// </summary>
    public class InstantMan : BaseFormMan
    {
        private readonly IInstantInput m_Input;
        private readonly List<InstantViewer> m_lstViewer = new List<InstantViewer>();

        public InstantMan()
        {
            m_nManType = MAN_TYPE.EVENT;
            m_Input = new IInstantInput(this, MAN_TYPE.MAN_INSTANT_EVENT);
            AddInput(m_Input);
        }

        /// <summary>The pop-ups open now.</summary>
        public InstantViewer[] Viewers
        {
            get { lock (m_lstViewer) return m_lstViewer.ToArray(); }
        }

        public override int StartService()
        {
            StartMsgTimer();
            m_nStatus = SERVICE_STATUS.START;
            return 0;
        }

        public override int StopService()
        {
            StopMsgTimer();
            foreach (InstantViewer viewer in Viewers)
                viewer.Close();
            m_nStatus = SERVICE_STATUS.STOP;
            return 0;
        }

        public void Release()
        {
            StopService();
            ClearInput();
            ClearInputSink();
        }

        /// <summary>The pop-ups' requests go to the system manager through the input.</summary>
        public override int Request(ref RequestObj ReqObj)
        {
            if (m_Input.Request == null)
                return -1;
            ReqObj.PushRequestor(m_nManType);
            return m_Input.Request(ref ReqObj);
        }

        public override int OnEvent(EventObj EvtObj)
        {
            if (EvtObj.m_nCommand != EVENT_TYPE.UI_START_INSTANT_VIEWER)
                return 0;

            Log log = null;
            foreach (BaseObj obj in EvtObj.m_lstData)
            {
                if ((log = obj as Log) != null)
                    break;
            }
            if (log == null)
                return -1;

            OpenViewer(log, EvtObj.m_tEvent);
            return 0;
        }

        public override int OnMedia(MediaObj MedObj)
        {
            foreach (InstantViewer viewer in Viewers)
                viewer.OnMedia(MedObj);
            return 0;
        }

        /// <summary>
        /// A pop-up on the event: the event's camera replayed from the event time, its log entry
        /// shown for confirmation.
        /// </summary>
        private InstantViewer OpenViewer(Log log, DateTime tEvent)
        {
            InstantViewerPopupInfo info = new InstantViewerPopupInfo();
            info.log = log;
            info.ActionCamList.Add(log.Uuid);
            info.m_nPlayBackUID = log.Uuid;
            info.m_nParentPlaybackUID = log.m_DeviceUuid;
            DateTime tOccur = log.m_tTime != DateTime.MinValue ? log.m_tTime : tEvent;
            info.EventOccurTime = new SYSTEM_TIME(tOccur);
            info.PlaybackTimestamp = new SYSTEM_TIME(tOccur);
            info.bPlayBack = true;
            info.bAuto = true;

            InstantViewer viewer = new InstantViewer();
            viewer.SetDataCenter(DataCenter.GetInstance());
            viewer.SetRequest(new DeleRequest(this.Request));
            viewer.m_CurInsPopUpInfo = info;
            viewer.FormClosed += (s, e) => { lock (m_lstViewer) m_lstViewer.Remove(viewer); };
            lock (m_lstViewer)
                m_lstViewer.Add(viewer);
            viewer.Show();
            viewer.SetEventInformation(info);
            viewer.Start(info.m_nPlayBackUID, log.m_nLogID, info.PlaybackTimestamp);
            return viewer;
        }
    }

    /// <summary>
    /// InstantMan's input (MAN_INSTANT_EVENT) that the system manager accepts: events and
    /// responses are queued onto the manager's UI thread, media goes straight through.
    /// </summary>
    public class IInstantInput : IManInput
    {
        public IInstantInput(IBaseMan IMan, MAN_TYPE nDestManType)
        {
            m_nManType = MAN_TYPE.EVENT;
            m_nDestManType = nDestManType;
            m_BaseMan = IMan;
        }

        public override int OnResponse(RequestObj ResObj)
        {
            if (((InstantMan)m_BaseMan).InvokeRequired)
            {
                ((InstantMan)m_BaseMan).PushMessage(ResObj);
                return 0;
            }
            return m_BaseMan.OnResponse(ResObj);
        }

        public override int OnEvent(EventObj EvtObj)
        {
            if (((InstantMan)m_BaseMan).InvokeRequired)
            {
                ((InstantMan)m_BaseMan).PushMessage(EvtObj);
                return 0;
            }
            return m_BaseMan.OnEvent(EvtObj);
        }

        public override int OnMedia(MediaObj MedObj)
        {
            return m_BaseMan.OnMedia(MedObj);
        }
    }
}
