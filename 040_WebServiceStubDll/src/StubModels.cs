using System.Collections.Generic;

namespace WebServiceStubDll
{
    // JSON bodies of the SM's REST API that the files use and no file held. No JsonProperty
    // attributes: each key is the member name as spelled, as in the other *StubModel files.
    // Fields are the ones their readers use; the bodies that only 017's WebServiceStub passes
    // through carry none yet (their readers are in 018).

    /// <summary>Fields every SM unit (schedule, record schedule) shares.</summary>
    public partial class UnitStubModel
    {
        public string UID { get; set; }
        public string ParentUID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public uint Type { get; set; }
    }

    public partial class SiteUserGroupMappingStubModel
    {
        public List<UserGroupMappingUIDListStubModel> UserGroupMappingUIDList { get; set; }
    }

    public partial class UserGroupMappingUIDListStubModel
    {
        public string ParentUID { get; set; }
        public string UID { get; set; }
    }

    /// <summary>One workflow (event log) message.</summary>
    public partial class LogMessageStubModel
    {
        public partial class MetaInfoStubModel
        {
            public string ElementID { get; set; }
        }

        public partial class ParameterStubModel
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }

        public long Operation { get; set; }
        public long ID { get; set; }
        public int Type { get; set; }
        public int SubType { get; set; }
        public string Classification { get; set; }
        public int Status { get; set; }
        public int SourceType { get; set; }
        public string SourceID { get; set; }
        public string SourceParentID { get; set; }
        public string UserID { get; set; }
        public string ResultKeyword { get; set; }
        public string ResultDescription { get; set; }
        public int OccurrenceTime { get; set; }
        public int DetectionTime { get; set; }
        public int ConfirmTime { get; set; }
        public MetaInfoStubModel MetaInfo { get; set; }
        public List<ParameterStubModel> Parameter { get; set; }
    }

    /// <summary>Answer to a registration (component status, POST of a unit): the new unit's ids.</summary>
    public partial class RegisterResStubModel
    {
        public string UID { get; set; }
        public string PID { get; set; }
    }

    public partial class ComponentStubModel
    {
        /// <summary>The OID the SM gave the component.</summary>
        public string oid;
    }

    public partial class LoginRequestStubModel
    {
        public string id { get; set; }
        public string password { get; set; }
        public string ip { get; set; }
        public long service { get; set; }
        public string clientVersion { get; set; }
    }

    public partial class LoginResponseStubModel
    {
        public string SessionId { get; set; }
    }

    public partial class EvtMsgParam
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public partial class EventMetaInfo
    {
        public string Message { get; set; }
    }

    /// <summary>An event reported to the SM's workflow.</summary>
    public partial class EventMessageStubModel
    {
        public long Operation { get; set; }
        public long Type { get; set; }
        public string Classification { get; set; }
        public long Status { get; set; }
        public long SourceType { get; set; }
        public string SourceID { get; set; }
        public string SourceParentID { get; set; }
        public long OccurrenceTime { get; set; }
        public EventMetaInfo MetaInfo { get; set; }
        public List<EvtMsgParam> Parameter { get; set; } = new List<EvtMsgParam>();
    }

    public partial class ComponentListStubModel { }
    public partial class DDNSStubModel { }
    public partial class DeviceStubModel { }
    public partial class DeviceListStubModel { }
    public partial class ChannelStubModel { }
    public partial class ChannelListStubModel { }
    public partial class LayoutStubModel { }
    public partial class LayoutListStubModel { }
    public partial class SequenceStubModel { }
    public partial class SequenceListStubModel { }
    public partial class SpotStubModel { }
    public partial class SpotListStubModel { }
    public partial class ProgramStubModel { }
    public partial class ProgramListStubModel { }
    public partial class DeviceChannelMappingListStubModel { }
}
