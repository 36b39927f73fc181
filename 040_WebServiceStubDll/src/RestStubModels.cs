using System.Collections.Generic;

namespace WebServiceStubDll
{
    // JSON bodies of the SM's REST API that 018 reads and writes, inferred from ObjConverter and the
    // other readers (field names as the readers spell them; JSON keys are the member names).
    public partial class ActionListStubModel
    {
        public partial class AlarmOutActionStubModel
        {
            public string TargetUID { get; set; }
            public string WorkflowUID { get; set; }
            public int bAlarmOutEnable { get; set; }
        }

        public partial class CameraActionStubModel
        {
            public int PTZGroup { get; set; }
            public int PTZSwing { get; set; }
            public int PTZTouring { get; set; }
            public int ShowThumbnail { get; set; }
            public string TargetUID { get; set; }
            public int UseTalk { get; set; }
            public string WorkflowUID { get; set; }
            public int bInstantViewer { get; set; }
            public int bInstantViewerRecord { get; set; }
            public int bRecordingStop { get; set; }
            public int eventRecordTimeSec { get; set; }
            public int nPresetIndex { get; set; }
        }

        public partial class ConsoleActionStubModel
        {
            public string WorkflowUID { get; set; }
            public int bPopUp { get; set; }
            public int bSound { get; set; }
        }

        public partial class SystemManagerActionStubModel
        {
            public string WorkflowUID { get; set; }
            public int bEmail { get; set; }
        }

        public List<AlarmOutActionStubModel> AlarmOutAction { get; set; }
        public List<CameraActionStubModel> CameraAction { get; set; }
        public List<ConsoleActionStubModel> ConsoleAction { get; set; }
        public List<SystemManagerActionStubModel> SystemManagerAction { get; set; }
    }

    public partial class AdditionalInfoStubModel
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public partial class AddressStubModel
    {
        public string http { get; set; }
        public string https { get; set; }
        public string rtsp { get; set; }
        public string tcp { get; set; }
        public string wan { get; set; }
    }

    public partial class AlarmOutActionStubModel
    {
    }

    public partial class CameraActionStubModel
    {
    }

    public partial class ChannelMappingStubModel
    {
    }

    public partial class ChannelStubModel
    {
        public List<EntityStubModel> EntityList { get; set; }
        public long capability { get; set; }
        public long createTime { get; set; }
        public string description { get; set; }
        public bool disable { get; set; }
        public bool extension { get; set; }
        public string externalId { get; set; }
        public string guid { get; set; }
        public string name { get; set; }
        public string name2 { get; set; }
        public string oid { get; set; }
        public long ordering { get; set; }
        public string parentGuid { get; set; }
        public string peerAddress { get; set; }
        public long subType { get; set; }
        public VmChannelStubModel svmChannel { get; set; }
        public long type { get; set; }
    }

    public partial class ComponentStubModel
    {
        public long capability { get; set; }
        public long createTime { get; set; }
        public string currentDomainGuid { get; set; }
        public string description { get; set; }
        public bool disable { get; set; }
        public bool extension { get; set; }
        public string externalId { get; set; }
        public string guid { get; set; }
        public string name { get; set; }
        public string name2 { get; set; }
        public NetworkInfoStubModel networkInfo { get; set; }
        public long ordering { get; set; }
        public string parentGuid { get; set; }
        public string peerAddress { get; set; }
        public string serverGuid { get; set; }
        public uint subType { get; set; }
        public VmComponentStubModel svmComponent { get; set; }
        public string systemGuid { get; set; }
        public TimeZoneStubModel timeZone { get; set; }
        public bool transcoderEnable { get; set; }
        public bool transcoderLicense { get; set; }
        public long transcoderMaxCpuUsage { get; set; }
        public long transcoderMaxMemoryUsage { get; set; }
        public long type { get; set; }
    }

    public partial class ConsoleActionStubModel
    {
    }

    public partial class CreatedtimeStubModel
    {
    }

    public partial class DataBaseImportResultStubModel
    {
        public int Code { get; set; }
    }

    public partial class EmailListStubModel
    {
        public List<EmailStubModel> EMAIL { get; set; }
    }

    public partial class EmailReceiverStubModel
    {
    }

    public partial class EmailStubModel
    {
        public partial class EmailReceiverStubModel
        {
            public string Address { get; set; }
            public string EmailUID { get; set; }
            public int IsCC { get; set; }
            public string UserUID { get; set; }
        }

        public List<EmailReceiverStubModel> EMAILRECEIVER { get; set; }
        public int SMTPPort { get; set; }
        public int SendInterval { get; set; }
        public string SenderAddress { get; set; }
        public string SenderID { get; set; }
        public string SenderName { get; set; }
        public string SenderPassword { get; set; }
        public string SenderServer { get; set; }
        public string Subject { get; set; }
        public string UID { get; set; }
        public int UseAuthentication { get; set; }
        public int UseSSL { get; set; }
    }

    public partial class EntityStubModel
    {
        public long audioCodecCap { get; set; }
        public long bitsPerSample { get; set; }
        public long capability { get; set; }
        public long channel { get; set; }
        public long codec { get; set; }
        public long frameSize { get; set; }
        public string guid { get; set; }
        public long playCap { get; set; }
        public long sampleRate { get; set; }
        public long slowSpeedCap { get; set; }
        public long speedCap { get; set; }
        public long type { get; set; }
        public long videoCodecCap { get; set; }
    }

    public partial class EventActionListStubModel
    {
        public List<EventActionStubModel> Workflow { get; set; }
    }

    public partial class EventActionQueryStubModel
    {
        public string SourceID { get; set; }
        public int Type { get; set; }
    }

    public partial class EventActionStubModel
    {
        public ActionListStubModel ActionList { get; set; }
        public EventListStubModel EventList { get; set; }
        public WorkflowInfoStubModel WorkflowInfo { get; set; }
    }

    public partial class EventListStubModel
    {
        public partial class EventStubModel
        {
            public string RootUID { get; set; }
            public string WorkflowUID { get; set; }
            public int nEventType { get; set; }
        }

        public List<EventStubModel> Event { get; set; }
    }

    public partial class EventStubModel
    {
    }

    public partial class EventTypeListStubModel
    {
        public List<EventTypeStubModel> EventType { get; set; }
    }

    public partial class EventTypeStubModel
    {
        public MetaInfoStubModel MetaInfo { get; set; }
        public string description { get; set; }
        public string extkey { get; set; }
        public long filter { get; set; }
        public string name { get; set; }
        public long type { get; set; }
        public uint value { get; set; }
    }

    public partial class FavoriteChannelStubModel
    {
        public string CamUID { get; set; }
        public int Channel { get; set; }
    }

    public partial class FavoriteListStubModel
    {
        public List<FavoriteStubModel> Favorite { get; set; }
    }

    public partial class FavoriteStubModel
    {
        public string Description { get; set; }
        public List<FavoriteChannelStubModel> FavoriteChannel { get; set; }
        public string Name { get; set; }
        public string ParentUID { get; set; }
        public int Pattern { get; set; }
        public int Type { get; set; }
        public string UID { get; set; }
    }

    public partial class FederationEventFilterStubModel
    {
        public int EventCode { get; set; }
        public string Name { get; set; }
        public long Source { get; set; }
        public int Status { get; set; }
        public string SystemUuid { get; set; }
    }

    public partial class FederationRequestListStubModel
    {
        public List<FederationRequestStubModel> request { get; set; }
    }

    public partial class FederationRequestStubModel
    {
        public CreatedtimeStubModel createdtime { get; set; }
        public long id { get; set; }
        public string ip { get; set; }
        public string name { get; set; }
        public string note { get; set; }
        public string requestorid { get; set; }
        public int status { get; set; }
        public UpdatedtimeStubModel updatedtime { get; set; }
        public string uuid { get; set; }
    }

    public partial class FederationSyncStubModel
    {
        public string ParentUID { get; set; }
        public int Type { get; set; }
        public string UID { get; set; }
    }

    public partial class FederationsiteStubModel
    {
        public partial class SyncjobStubModel
        {
            public bool enable { get; set; }
            public int jobid { get; set; }
            public string jobname { get; set; }
            public bool lastsyncstatus { get; set; }
            public long lastsynctime { get; set; }
            public string siteuid { get; set; }
            public int status { get; set; }
            public int timeinterval { get; set; }
        }

        public string description { get; set; }
        public string domainGuid { get; set; }
        public int errorcode { get; set; }
        public string guid { get; set; }
        public string ip { get; set; }
        public string mqInfo { get; set; }
        public string parentguid { get; set; }
        public string password { get; set; }
        public string port { get; set; }
        public long requestid { get; set; }
        public string siteName { get; set; }
        public long status { get; set; }
        public SyncjobStubModel syncJob { get; set; }
        public string userName { get; set; }
    }

    public partial class FileInfoStubModel
    {
        public int Index { get; set; }
    }

    public partial class FileUploadResultStubModel
    {
        public IndexStubModel Index { get; set; }
    }

    public partial class GisServerStubModel
    {
        public string description { get; set; }
        public uint gisType { get; set; }
        public string guid { get; set; }
        public string id { get; set; }
        public string license { get; set; }
        public string name { get; set; }
        public string parentGuid { get; set; }
        public string password { get; set; }
        public long portNum { get; set; }
        public string serverIP { get; set; }
        public long type { get; set; }
    }

    public partial class IndexStubModel
    {
    }

    public partial class LayoutInfoStubModel
    {
        public LayoutStubModel LAYOUT { get; set; }
        public List<MapStubModel> MAP { get; set; }
        public string Panorama { get; set; }
    }

    public partial class LayoutItemStubModel
    {
        public long Channel { get; set; }
        public string CamUID { get; set; }
        public long ProfileID { get; set; }
    }

    public partial class LayoutListStubModel
    {
        public List<LayoutInfoStubModel> LAYOUTINFO { get; set; }
    }

    public partial class LayoutStubModel
    {
        public int ScreenMode { get; set; }
        public string UID { get; set; }
        public string ParentUID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public long PatternID { get; set; }
        public long LayoutType { get; set; }
        public List<LayoutItemStubModel> LayoutItem { get; set; }
    }

    public partial class LicenseListStubModel
    {
        public List<LicenseStubModel> License { get; set; }
    }

    public partial class LicenseStubModel
    {
        public string UID { get; set; }
        public string ServerName { get; set; }
        public string ProductName { get; set; }
        public string LicenseID { get; set; }
        public int Activate { get; set; }
    }

    public partial class LogMessageStubModel
    {
        public partial class MetaInfoStubModel
        {
            public string Message { get; set; }
        }

    }

    public partial class LoginRequestStubModel
    {
        public bool? force { get; set; }
    }

    public partial class LoginResponseStubModel
    {
        public uint Result { get; set; }
        public uint PasswordChangePeriod { get; set; }
        public uint FailCount { get; set; }
        public uint LockTime { get; set; }
        public uint LicenseStatus { get; set; }
        public uint LicenseFeatureID { get; set; }
        public uint LicenseCap { get; set; }
        public string UserUID { get; set; }
        public string UserGroupUID { get; set; }
        public string SiteUID { get; set; }
        public string InstanceID { get; set; }
    }

    public partial class ManagementServerDdnsStubModel
    {
        public int Active { get; set; }
        public string DdnsId { get; set; }
        public long Status { get; set; }
    }

    public partial class ManagementServerStubModel
    {
        public string Description { get; set; }
        public long EventDiscardDuration { get; set; }
        public string GoogleLicenseKey { get; set; }
        public int KeepDeviceEvent { get; set; }
        public long LockMaintainTime { get; set; }
        public long LogExpireDay { get; set; }
        public string Name { get; set; }
        public string ParentUID { get; set; }
        public long PasswordChangePeriod { get; set; }
        public long PasswordMissCount { get; set; }
        public long Type { get; set; }
        public string UID { get; set; }
    }

    public partial class MapStubModel
    {
        public string MapImagePath { get; set; }
        public string IconCabPath { get; set; }
    }

    public partial class MappingStubModel
    {
    }

    public partial class MediaGatewayMappingStubModel
    {
        public partial class MappingStubModel
        {
            public string MappingID { get; set; }
            public string MappingPID { get; set; }
        }

        public List<MappingStubModel> Mapping { get; set; }
        public string TargetID { get; set; }
    }

    public partial class MetaInfoStubModel
    {
        public string color { get; set; }
        public long display { get; set; }
        public long priority { get; set; }
        public long unit_type { get; set; }
        public long used_event_action { get; set; }
    }

    public partial class NetworkInfoStubModel
    {
        public AddressStubModel addressList { get; set; }
        public int addressType { get; set; }
        public string ddnsID { get; set; }
        public string ddnsPassword { get; set; }
        public int devProtocolType { get; set; }
        public string id { get; set; }
        public string macAddress { get; set; }
        public int medProtocolType { get; set; }
        public string modelName { get; set; }
        public string modelType { get; set; }
        public string password { get; set; }
        public PortStubModel portList { get; set; }
        public bool useDdns { get; set; }
        public bool useSSL { get; set; }
        public string vendorName { get; set; }
        public string version { get; set; }
    }

    public partial class NtpSettingStubModel
    {
        public string lastSyncTime { get; set; }
        public bool ntpEnabled { get; set; }
        public string ntpHostName { get; set; }
        public bool ntpServerEnabled { get; set; }
        public int ntpSyncInterval { get; set; }
    }

    public partial class ParameterStubModel
    {
    }

    public partial class PasswordChangeStubModel
    {
        public string ConfirmPassword { get; set; }
        public string NewPassword { get; set; }
        public string OldPassword { get; set; }
        public string UserID { get; set; }
    }

    public partial class PortStubModel
    {
        public long httpPort { get; set; }
        public long httpsPort { get; set; }
        public long rtspPort { get; set; }
        public long tcpPort { get; set; }
        public long wanPort { get; set; }
    }

    public partial class PresetGroupListStubModel
    {
        public List<PresetGroupStubModel> PresetGroup { get; set; }
    }

    public partial class PresetGroupStubModel
    {
        public partial class PresetSequenceStubModel
        {
            public List<int> Index { get; set; }
        }

        public string CamID { get; set; }
        public int PatrolInterval { get; set; }
        public PresetSequenceStubModel Sequence { get; set; }
    }

    public partial class PresetListStubModel
    {
        public List<PresetStubModel> PRESET { get; set; }
    }

    public partial class PresetSequenceStubModel
    {
    }

    public partial class PresetStubModel
    {
        public string CameraUID { get; set; }
        public int Index { get; set; }
        public string Name { get; set; }
        public float Pan { get; set; }
        public float Tilt { get; set; }
        public float Zoom { get; set; }
    }

    public partial class RegisterChannelResStubModel
    {
        public string externalId { get; set; }
        public string guid { get; set; }
    }

    public partial class RegisterResListStubModel
    {
        public List<string> UID { get; set; }
    }

    public partial class RegisterResStubModel
    {
        public string externalId { get; set; }
        public string guid { get; set; }
    }

    public partial class SequenceItemStubModel
    {
        public long Duration { get; set; }
        public string MonitorLayoutID { get; set; }
        public long Order { get; set; }
        public string WallLayoutID { get; set; }
    }

    public partial class SequenceListStubModel
    {
        public List<SequenceStubModel> LayoutList { get; set; }
    }

    public partial class SequenceStubModel
    {
        public List<AdditionalInfoStubModel> AdditionalInfoList { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public string ParentUID { get; set; }
        public List<SequenceItemStubModel> SequenceItemList { get; set; }
        public string UID { get; set; }
        public List<int> Index { get; set; }
    }

    public partial class SiteListStubModel
    {
        public List<SiteStubModel> SITE { get; set; }
    }

    public partial class SiteStubModel
    {
        public string Description { get; set; }
        public string Name { get; set; }
        public string ParentUID { get; set; }
        public long Type { get; set; }
        public string UID { get; set; }
        public long createTime { get; set; }
        public string systemuid { get; set; }
        public bool top { get; set; }
        public string uuid { get; set; }
    }

    public partial class SpotEventStubModel
    {
        public string EventFlag { get; set; }
        public string MonitorLayoutID { get; set; }
        public string SenderID { get; set; }
        public long SenderType { get; set; }
        public string TargetID { get; set; }
        public string WallLayoutID { get; set; }
    }

    public partial class SpotItemStubModel
    {
        public long MonitorNum { get; set; }
        public long Order { get; set; }
        public long PatternID { get; set; }
    }

    public partial class SpotListStubModel
    {
        public List<SpotStubModel> SpotList { get; set; }
    }

    public partial class SpotStubModel
    {
        public List<AdditionalInfoStubModel> AdditionalInfoList { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public string ParentUID { get; set; }
        public List<SpotEventStubModel> SpotEventList { get; set; }
        public List<SpotItemStubModel> SpotItemList { get; set; }
        public string UID { get; set; }
    }

    public partial class SyncjobStubModel
    {
    }

    public partial class SystemManagerActionStubModel
    {
    }

    public partial class TimeZoneStubModel
    {
        public long bias { get; set; }
        public string endDST { get; set; }
        public long gmt { get; set; }
        public string startDst { get; set; }
    }

    public partial class TsmResponseStubModel
    {
        public string code { get; set; }
    }

    public partial class TypeConfigStubModel
    {
        public partial class TypeStubModel
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }

        public List<TypeStubModel> Type { get; set; }
    }

    public partial class TypeStubModel
    {
    }

    public partial class UpdatedtimeStubModel
    {
    }

    public partial class UserGroupListStubModel
    {
        public List<UserGroupStubModel> USERGROUP { get; set; }
    }

    public partial class UserGroupStubModel
    {
        public string Description { get; set; }
        public long GroupType { get; set; }
        public string Name { get; set; }
        public string ParentUID { get; set; }
        public long Permission { get; set; }
        public string UID { get; set; }
    }

    public partial class UserListStubModel
    {
        public List<UserStubModel> USER { get; set; }
    }

    public partial class UserLogStubModel
    {
        public Dictionary<string, string> parameter { get; set; }
        public string permission { get; set; }
    }

    public partial class UserStubModel
    {
        public string Address { get; set; }
        public string Description { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string ParentUID { get; set; }
        public string Password { get; set; }
        public long Permission { get; set; }
        public string Phone { get; set; }
        public string UID { get; set; }
        public string UserName { get; set; }
        public long UserType { get; set; }
    }

    public partial class VmChannelStubModel
    {
        public bool activated { get; set; }
        public string decoderGuid { get; set; }
        public string decoderMonitorGuid { get; set; }
        public long decoderMonitorIndex { get; set; }
        public long monitorSourceType { get; set; }
        public long sourceIndex { get; set; }
        public string sourceName { get; set; }
        public long wallMonitorIndex { get; set; }
    }

    public partial class VmComponentStubModel
    {
        public long activeMonitorCnt { get; set; }
        public long columnCount { get; set; }
        public bool cudaDecoderCap { get; set; }
        public long cudaDecoderChannel { get; set; }
        public long decoderType { get; set; }
        public long displayOSD { get; set; }
        public string lastWallModeGuid { get; set; }
        public long lastWallModeType { get; set; }
        public long licenseChannel { get; set; }
        public long lowCount { get; set; }
        public long mapTileSize { get; set; }
        public long maxMonitorCnt { get; set; }
        public long maxPortCnt { get; set; }
        public long osdIconSize { get; set; }
        public long osdTextSize { get; set; }
        public string pcSpec { get; set; }
        public long tilePatternCap { get; set; }
        public bool useCudaDecoder { get; set; }
        public long useIFrame { get; set; }
        public long useLowResolution { get; set; }
        public string userGroupGuid { get; set; }
        public long videoBuffer { get; set; }
        public string wallOsdFlag { get; set; }
        public string wallPattern { get; set; }
        public int wallType { get; set; }
    }

    public partial class WallLayoutItemStubModel
    {
        public long ItemIndex { get; set; }
        public long ItemType { get; set; }
        public string LayoutID { get; set; }
        public string MonitorLayoutID { get; set; }
        public string SequenceID { get; set; }
        public string SpotID { get; set; }
    }

    public partial class WallLayoutListStubModel
    {
        public List<WallLayoutStubModel> LayoutList { get; set; }
    }

    public partial class WallLayoutStubModel
    {
        public List<AdditionalInfoStubModel> AdditionalInfoList { get; set; }
        public string Description { get; set; }
        public List<WallLayoutItemStubModel> LayoutItemList { get; set; }
        public long LayoutType { get; set; }
        public string Name { get; set; }
        public string ParentUID { get; set; }
        public string Pattern { get; set; }
        public string UID { get; set; }
    }

    public partial class WorkflowInfoStubModel
    {
        public string Description { get; set; }
        public int Duration { get; set; }
        public int Level { get; set; }
        public string Name { get; set; }
        public string Option { get; set; }
        public int ReturnTime { get; set; }
        public string ScheduleID { get; set; }
        public string TalkFileName { get; set; }
        public int TalkIndex { get; set; }
        public int Type { get; set; }
        public string WorkflowUID { get; set; }
        public int bEnable { get; set; }
    }

}
