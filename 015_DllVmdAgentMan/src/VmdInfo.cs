using System;

using CommonLib;
using CommonLib.SVM;

namespace DllVmdAgentMan
{
    // What the wall controller's packets become in the events this agent raises for the display.

    /// <summary>The controller's log-in, and the SSL settings the agent answers it with.</summary>
    [Serializable]
    public class VmdLogInInfo : BaseObj
    {
        public bool m_bUseSSL;
        public ushort m_nSSLPort;
        public string m_strHostName = "";
    }

    /// <summary>OSD settings of one monitor, decoded from the controller's flag string.</summary>
    [Serializable]
    public class VmdViewerOsdInfo : BaseObj
    {
        public uint m_nVmdMonitorIndex;
        public bool m_bOsdEnable;
        public bool m_bIVRuleEnable;
        public DISPLAY_OSD_TYPE m_nDisplayOSD;
        public DATE_FORMAT_TYPE m_nDateFormat;
        public TIME_FORMAT_TYPE m_nTimeFormat;
        public bool m_bViewCamName2;
        public uint m_nOSD_TextSize;
        public uint m_nOSD_IconSize;
        public uint m_nMapTileSize;
    }

    /// <summary>A tile shown full screen, or back (SC_VMD_FULLSCREEN_PACKET).</summary>
    [Serializable]
    public class VmdViewerFullScreenInfo : BaseObj
    {
        public uint m_nVmdMonitorIndex;
        public uint m_nTileIndex;
        public Guid m_CameraUuid;
        public bool m_bFullScreen;
        public bool m_bFullScreenMediaClose;
    }

    /// <summary>The time span a playback tile shows (SC_VMD_PLAYBACK_DISPLAY_PACKET).</summary>
    [Serializable]
    public class VmdPlaybackDisplayInfo : BaseObj
    {
        public int nMonitorIndex;
        public int nTileIndex;
        public Guid nDeviceUUID;
        public Guid nCameraUUID;
        public structTimeList timeList;
    }

    /// <summary>A play, pause or speed command for a playback tile (SC_VMD_PLAYBACK_CONTROL_PACKET).</summary>
    [Serializable]
    public class VmdPlaybackControlInfo : VmdPlaybackDisplayInfo
    {
        public MEDIA_CONTROL nControl;
        public int nSpeed;
    }
}
