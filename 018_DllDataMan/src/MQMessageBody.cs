using System.Collections.Generic;

namespace DllDataMan
{
    // The JSON bodies the SM publishes on its broker topic, one class per MQMessage.mesgType that
    // MQServiceImplementation.NotifyEvent3 decodes (the class is named as the type). Members are
    // the JSON keys, spelled as the decoder reads them.

    /// <summary>A list of unit ids.</summary>
    public class UIDList
    {
        public string[] UID { get; set; }
    }

    /// <summary>A list of unit ids split into the units of this SM (Original) and of federated ones (External).</summary>
    public class UIDMappingList
    {
        public UIDList External { get; set; }
        public UIDList Original { get; set; }
    }

    public class GuidList
    {
        public string[] UID { get; set; }
    }

    public class GuidMappingList
    {
        public GuidList External { get; set; }
        public GuidList Original { get; set; }
    }

    /// <summary>"DBUpdateMsg" (and the items of "DBUpdateMsgList", "DBUpdateMsgEntityList"): one unit changed.</summary>
    public class DBUpdateMsg
    {
        public string UpdatedUnit { get; set; }
        public string ParentUID { get; set; }
        public int Type { get; set; }
        public int CRUDOperation { get; set; }
        public string FromWhere { get; set; }
        public List<string> units { get; set; }
    }

    /// <summary>"DBUpdateMsgNew": channels assigned to parents.</summary>
    public class DBUpdateMsgNew
    {
        public int Type { get; set; }
        public int CRUDOperation { get; set; }
        public string FromWhere { get; set; }
        public UIDList ChannelUIDList { get; set; }
        public UIDList ParentUIDList { get; set; }
    }

    /// <summary>"DBUpdateMsgMapping": channels assigned to parents, own and federated apart.</summary>
    public class DBUpdateMsgMapping
    {
        public int Type { get; set; }
        public int CRUDOperation { get; set; }
        public string FromWhere { get; set; }
        public UIDMappingList ChannelList { get; set; }
        public UIDMappingList ParentList { get; set; }
    }

    /// <summary>"DBUpdateNotiDeviceAssignment": devices of a child federation assigned to sites.</summary>
    public class DBUpdateNotiDeviceAssignment
    {
        public int Type { get; set; }
        public int CRUDOperation { get; set; }
        public string FromWhere { get; set; }
        public GuidMappingList ParentList { get; set; }
        public string[] SiteUIDList { get; set; }
    }

    public class MQParameter
    {
        public string key { get; set; }
        public string value { get; set; }
    }

    public class EventMessageMetaInfo
    {
        public string ElementID { get; set; }
        public string Message { get; set; }
    }

    /// <summary>"EventMessageNotification": an event log of the SM's workflow.</summary>
    public class EventMessageNotification
    {
        public uint ID { get; set; }
        public long Type { get; set; }
        public long SubType { get; set; }
        public string Classification { get; set; }
        public long Status { get; set; }
        public long Operation { get; set; }
        public long SourceType { get; set; }
        public string SourceID { get; set; }
        public string SourceParentID { get; set; }
        public string UserID { get; set; }
        public string ResultKeyword { get; set; }
        public string ResultDescription { get; set; }
        public long OccurrenceTime { get; set; }
        public long DetectionTime { get; set; }
        public EventMessageMetaInfo MetaInfo { get; set; }
        public MQParameter[] Parameter { get; set; }
    }

    /// <summary>"MsgCMSLogConfirmAnnouncement": an event log was confirmed.</summary>
    public class MsgCMSLogConfirmAnnouncement
    {
        public uint logID { get; set; }
        public long subType { get; set; }
        public string uid { get; set; }
        public string deviceUID { get; set; }
        public string userID { get; set; }
        public string keyword { get; set; }
        public string description { get; set; }
        public string className { get; set; }
        public long confirmTime { get; set; }
        public long resCode { get; set; }
        public long logStatus { get; set; }
        public MQParameter[] Parameter { get; set; }
    }

    /// <summary>"MsgCMSCameraControlChangedNotification": status is the id of the user now holding the camera's PTZ.</summary>
    public class MsgCMSCameraControlChangedNotification
    {
        public string cameraUID { get; set; }
        public string status { get; set; }
    }

    /// <summary>"MsgForcedDisconnect": the user logged in elsewhere.</summary>
    public class MsgForcedDisconnect
    {
        public string name { get; set; }
    }

    public class MappingListUpdate
    {
        public string MappingPID { get; set; }
        public string MappingID { get; set; }
    }

    /// <summary>"assign_device", "add_mapping_msg", "delete_mapping_msg": devices mapped to a (new) parent.</summary>
    public class MappingListUpdateList
    {
        public string TargetID { get; set; }
        public List<MappingListUpdate> Mapping { get; set; }
    }

    /// <summary>"MsgAnnouncement".</summary>
    public class MsgAnnouncement
    {
        public string AnnouncementID { get; set; }
        public string AnnouncementDate { get; set; }
    }

    public class ActionPresetInfo
    {
        public int isAbsolute { get; set; }
        public int index { get; set; }
        public double pan { get; set; }
        public double tilt { get; set; }
        public double zoom { get; set; }
    }

    public class ActionCameraPTZ
    {
        public string camID { get; set; }
        public int cameraType { get; set; }
        public int actionType { get; set; }
        public ActionPresetInfo presetInfo { get; set; }
    }

    public class ActionInstantViewer
    {
        public string CamID { get; set; }
    }

    public class ActionMetaInfo
    {
        public EventMessageNotification EventMessageNotification { get; set; }
        public ActionInstantViewer InstantViewer { get; set; }
        public ActionCameraPTZ[] CameraPTZ { get; set; }
    }

    public class ActionTarget
    {
        public string ID { get; set; }
        public int Type { get; set; }
    }

    /// <summary>"ActionMessage": an action of an event-action rule for this client.</summary>
    public class ActionMessage
    {
        public string ID { get; set; }
        public long Type { get; set; }
        public long SubType { get; set; }
        public ActionMetaInfo MetaInfo { get; set; }
        public ActionTarget Target { get; set; }
    }

    /// <summary>"OrderingMsg" items: the place of a unit among its parent's children.</summary>
    public class ordering
    {
        public string UID { get; set; }
        public string ParentUID { get; set; }
        public long Order { get; set; }
    }
}

namespace DllDataMan
{
    /// <summary>One unit mapped to a target (a box camera to a panorama): its parent, its id and the kind of mapping.</summary>
    public class Mapping
    {
        public string MappingPID { get; set; }
        public string MappingID { get; set; }
        public int MappingType { get; set; }
    }

    /// <summary>The units mapped to a target (GET/PUT .../mapping of the SM).</summary>
    public class MappingList
    {
        public string TargetID { get; set; }
        public List<Mapping> Mapping { get; set; }
    }
}
