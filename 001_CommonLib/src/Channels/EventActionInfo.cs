using System;
using System.Collections.Generic;
using CommonLib.Control;

namespace CommonLib.Channels
{
    /// <summary>
    /// One action of an event-action rule that the SM sends a client (ActionMessage): the action's
    /// type, the event log that set it off, the camera to show, the PTZ presets to go to, and the
    /// target (monitor, layout) it is for.
    /// </summary>
    [Serializable]
    public class EventActionInfo : BaseObj
    {
        [Serializable]
        public class PresetInfo
        {
            public uint m_nIsAbsolute;
            public uint m_nIndex;
            public float m_nPan;
            public float m_nTilt;
            public float m_nZoom;
        }

        /// <summary>A camera (fisheye or PTZ) to turn to a preset as part of the action.</summary>
        [Serializable]
        public class ImmervisionPresetInfo
        {
            public Guid m_nCamGUID;
            public CAMERA_SUBTYPE m_nCamType;
            public uint m_nEventActionType;
            public PresetInfo m_PresetInfo = new PresetInfo();
        }

        [Serializable]
        public class InstantViewerInfo
        {
            public Guid m_cameraGuid;
        }

        [Serializable]
        public class ActionMetaInfo
        {
            public Log m_Log = new Log();
            public InstantViewerInfo m_InstantViewer = new InstantViewerInfo();
            public List<ImmervisionPresetInfo> m_lstImmvPresetInfo = new List<ImmervisionPresetInfo>();
        }

        [Serializable]
        public class ActionTarget
        {
            public Guid m_Guid;
            public uint m_nType;
        }

        public string m_strID;
        public uint m_nActionType;
        public uint m_nActionSubType;
        public ActionMetaInfo m_MetaInfo = new ActionMetaInfo();
        public ActionTarget m_Target = new ActionTarget();

        public EventActionInfo(Guid uuid, Guid parent_uuid)
            : base(DATA_TYPE.CONFIGURATION)
        {
            m_Uuid = uuid;
            m_ParentUuid = parent_uuid;
        }
    }
}
