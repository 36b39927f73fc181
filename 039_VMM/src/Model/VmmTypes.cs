using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Channels;
using VMM.Infrastructure;

namespace VMM
{
    /// <summary>What a window on the IP wall did (moved, resized, changed, brought up).</summary>
    public enum TARGET_ACTION_TYPE
    {
        NONE = 0,
        MOVE,
        RESIZE,
        MOVE_RESIZE,
        TARGET_ACTION_CHANGE_WVI,
        TARGET_ACTION_CHANGE_WS,
        TARGET_ACTION_CHANGE_WC,
        TARGET_ACTION_CHANGE_WMIN,
        TARGET_ACTION_CHANGE_ZLAYER,
    }

    /// <summary>The video-analysis events a spot can react to (the log's sub type).</summary>
    public enum SVM_SPOT_EVENT_TYPE
    {
        SPOT_EVENT_TYPE_MOTION_DETECTION = 0,
        SPOT_EVENT_TYPE_VIDEOLOSS_DETECTION,
        SPOT_EVENT_TYPE_ANALYSIS,
        SPOT_EVENT_TYPE_APP_DEAPP_DETECTION,
        SPOT_EVENT_TYPE_AUDIO_DETECTION,
        SPOT_EVENT_TYPE_DEFOCUS,
        SPOT_EVENT_TYPE_DIRECTION_DETECTION,
        SPOT_EVENT_TYPE_FACEDETECTION,
        SPOT_EVENT_TYPE_INTRUSION_DETECTION,
        SPOT_EVENT_TYPE_LEAVING_DETECTION,
        SPOT_EVENT_TYPE_LINED_DETECTION,
        SPOT_EVENT_TYPE_TAMPERING_DETECTION,
        SPOT_EVENT_TYPE_TRACKING_DETECTION,
    }

    /// <summary>A device's connection state as an event reports it.</summary>
    [Serializable()]
    public class DeviceStatus : BaseObj
    {
        public CHANNEL_TYPE m_nDeviceType;
        public ENTITY_STATUS m_nConnected;
    }

    /// <summary>A wall layout with the monitor layouts its monitors show.</summary>
    public class CameraWallLayout : WallLayout
    {
        public List<Layout> m_lstLayoutInfo = new List<Layout>();

        public CameraWallLayout() : base(Guid.Empty, Guid.Empty) { }
        public CameraWallLayout(Guid uuid, Guid parentUuid) : base(uuid, parentUuid) { }

        /// <summary>The same list as m_lstWallLayoutItem.</summary>
        public List<WallLayoutItem> m_lstWalllayoutItem { get { return m_lstWallLayoutItem; } set { m_lstWallLayoutItem = value; } }

        public CameraWallLayout DeepCopy()
        {
            CameraWallLayout copy = new CameraWallLayout(Uuid, ParentUuid);
            copy.Name = Name;
            copy.Description = Description;
            copy.m_WallUuid = m_WallUuid;
            copy.m_UserGroupUuid = m_UserGroupUuid;
            copy.m_nRow = m_nRow;
            copy.m_nCol = m_nCol;
            copy.m_nWallLayoutType = m_nWallLayoutType;
            copy.m_strWallPattern = m_strWallPattern;
            foreach (WallLayoutItem item in m_lstWallLayoutItem) copy.m_lstWallLayoutItem.Add(item.Copy());
            copy.m_lstLayoutInfo.AddRange(m_lstLayoutInfo);
            return copy;
        }
    }

    /// <summary>The shape of a wall-layout pattern: rows, columns, areas and sources.</summary>
    public class WallLayoutPatternInfo
    {
        public int nRow;
        public int nCol;
        public int nAreaCnt;
        public int nMaxSource;
    }

    /// <summary>A wall's last mode and the item it ran.</summary>
    [Serializable()]
    public class WallInfo : BaseObj
    {
        public WallInfo() { }
        public WallInfo(Guid wallUuid, WALLMODE nWallMode, Guid wallItemUuid) { m_WallUuid = wallUuid; m_nWallMode = nWallMode; m_WallItemUuid = wallItemUuid; }

        public Guid m_WallUuid = Guid.Empty;
        public Guid m_WallItemUuid = Guid.Empty;
        public WALLMODE m_nWallMode;
    }

    /// <summary>A wall's state read back on import.</summary>
    public class LastWallStatus
    {
        public string Wall_strLastWallPattern = "";
    }

    /// <summary>A monitor's state read back on import.</summary>
    public class LastMonitorInfo
    {
        public uint nWallMonitorIndex;
        public Guid LayoutItemUuid = Guid.Empty;
    }

    /// <summary>A check-box tree node for one event type (log type) a spot reacts to.</summary>
    public class EventTypeTreeItemModel : EnhancedTreeViewItem
    {
        public delegate void EventTypeTreeItemModelEventHandler(EventTypeTreeItemModel item);
        public event EventTypeTreeItemModelEventHandler eventTypeTreeItemChecked;

        private bool m_bIsChecked, m_bIsCheckBoxEnabled = true;
        public LOG_TYPE LogType { get; private set; }
        public int SubType { get; private set; }

        public EventTypeTreeItemModel(LOG_TYPE logType, int subType)
        {
            LogType = logType;
            SubType = subType;
        }

        public string Text { get { return CommonLib.Language.GetInstance().GetText(LogType.ToString()); } }

        public bool IsCheckBoxEnabled { get { return m_bIsCheckBoxEnabled; } set { m_bIsCheckBoxEnabled = value; RaisePropertyChanged("IsCheckBoxEnabled"); } }

        /// <summary>Shows the text again in the language now set.</summary>
        public void SetLanguage() { RaisePropertyChanged("Text"); }

        /// <summary>Checking or unchecking raises eventTypeTreeItemChecked.</summary>
        public bool IsChecked
        {
            get { return m_bIsChecked; }
            set
            {
                if (m_bIsChecked == value) return;
                m_bIsChecked = value;
                RaisePropertyChanged("IsChecked");
                eventTypeTreeItemChecked?.Invoke(this);
            }
        }
    }
}

namespace VMM.Model
{
    /// <summary>A monitor sequence in the sequence editor, with the name and description being edited.</summary>
    public class MonitorLayoutSequenceModel : VMM.Common.ModelBase
    {
        private bool m_bIsSelected;
        private string m_strEditName = "", m_strEditDescription = "";

        public MonitorSequence Unit { get; set; }
        public MonitorLayoutSequenceModel(MonitorSequence unit) { Unit = unit; CreateTime = unit != null ? unit.CreateTime : 0; }

        public Guid UID { get { return Unit != null ? Unit.Uuid : Guid.Empty; } }
        public string Name { get { return Unit != null ? Unit.Name : ""; } set { if (Unit != null) Unit.Name = value; OnPropertyChanged("Name"); } }
        public string Description { get { return Unit != null ? Unit.Description : ""; } set { if (Unit != null) Unit.Description = value; OnPropertyChanged("Description"); } }
        public long CreateTime { get; set; }
        public string EditName { get { return m_strEditName; } set { m_strEditName = value; OnPropertyChanged("EditName"); } }
        public string EditDescription { get { return m_strEditDescription; } set { m_strEditDescription = value; OnPropertyChanged("EditDescription"); } }
        public bool IsSelected { get { return m_bIsSelected; } set { m_bIsSelected = value; OnPropertyChanged("IsSelected"); } }
    }

    /// <summary>One row of a monitor sequence: its order, layout and time.</summary>
    public class MonitorLayoutSequenceItemModel : VMM.Common.ModelBase
    {
        private MonitorLayoutItemModel m_SelectedLayout;
        private int? m_nTime;

        public int Index { get; set; }
        public MonitorLayoutItemModel SelectedLayout { get { return m_SelectedLayout; } set { m_SelectedLayout = value; OnPropertyChanged("SelectedLayout"); } }
        public int? Time { get { return m_nTime; } set { m_nTime = value; OnPropertyChanged("Time"); } }
    }
}

namespace VMM
{
    /// <summary>An IP wall's windows as its VMD reports them (import).</summary>
    [Serializable()]
    public class IPWallInfoEx2 : BaseObj
    {
        public List<TARGETSOURCEINFO> m_lstTargetSourceInfo = new List<TARGETSOURCEINFO>();
    }

    /// <summary>A window change on an IP wall as its VMD reports it: the window and what was done to it.</summary>
    [Serializable()]
    public class VmgIPWallItemInfo : BaseObj
    {
        public WINUNIT m_TargetWinUnit = new WINUNIT();
        public TARGET_ACTION_TYPE m_nTargetActionType;
    }

    /// <summary>The answer to a matrix (video wall) registration: the address it was registered at.</summary>
    [Serializable()]
    public class MatrixRegist : BaseObj
    {
        public string m_strName = "";
        public string m_strAddress = "";
        public int m_nPort;
    }

    /// <summary>One merged area of a wall pattern ("Z,row,col,rows,cols,source").</summary>
    public class LAYOUT_RANGE_AREA
    {
        public string strZoomArea = "";

        /// <summary>Matches a pattern string equal to this area's.</summary>
        public bool findItem(string item) { return item == strZoomArea; }
    }

    /// <summary>A user group's assignment of a unit (developer's test view).</summary>
    public class USERGROUPASSIGN
    {
        public int Type;
        public uint UID;
        public uint UserGroupUID;
    }
}
