using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Control;

namespace DllInstantMan
{
    /// <summary>
    /// What an instant-viewer pop-up shows: the event's log entry, the cameras its action names,
    /// the camera and time to play back, and the IMV/fisheye preset to move to. InstantMan fills
    /// it from the event and hands it to InstantViewer.SetEventInformation.
    /// </summary>
    public class InstantViewerPopupInfo
    {
        /// <summary>
        /// The camera view preset the event action asks for (ImmerVision or fisheye dewarp).
        /// </summary>
        public class IMVPreset
        {
            public Guid nCamUID = Guid.Empty;
            public float fPan;
            public float fTilt;
            public float fZoom;
            public bool bImmerVison;
            public bool bFishEye;
        }

        public Log log = new Log();
        public List<Guid> ActionCamList = new List<Guid>();
        public Guid m_nPlayBackUID = Guid.Empty;
        public Guid m_nParentPlaybackUID = Guid.Empty;
        public SYSTEM_TIME PlaybackTimestamp = new SYSTEM_TIME();
        public SYSTEM_TIME EventOccurTime = new SYSTEM_TIME();
        public IMVPreset imvPrest = new IMVPreset();
        public Guid nPosID = Guid.Empty;
        public bool bPlayBack;
        public bool bVideoExport;
        /// <summary>True when the pop-up was opened by an event action rather than by the user.</summary>
        public bool bAuto;
    }
}
