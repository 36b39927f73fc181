using System.Collections.Generic;

namespace WebServiceStubDll
{
    // JSON bodies of the SM's REST API that the files use and no file held. No JsonProperty
    // attributes: each key is the member name as spelled, as in the other *StubModel files.
    // Fields are the ones their readers use; the bodies that only 017's WebServiceStub passes
    // through carry none yet (their readers are in 018).

    /// <summary>Fields every SM unit (schedule, record schedule) shares.</summary>
    public class UnitStubModel
    {
        public string UID { get; set; }
        public string ParentUID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public uint Type { get; set; }
    }

    public class SiteUserGroupMappingStubModel
    {
        public List<UserGroupMappingUIDListStubModel> UserGroupMappingUIDList { get; set; }
    }

    public class UserGroupMappingUIDListStubModel
    {
        public string ParentUID { get; set; }
        public string UID { get; set; }
    }

    /// <summary>One workflow (event log) message.</summary>
    public class LogMessageStubModel
    {
        public class MetaInfoStubModel
        {
            public string ElementID { get; set; }
        }

        public class ParameterStubModel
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
    public class RegisterResStubModel
    {
        public string UID { get; set; }
        public string PID { get; set; }
    }

    public class ComponentStubModel
    {
        /// <summary>The OID the SM gave the component.</summary>
        public string oid { get; set; }
    }

    public class LoginRequestStubModel
    {
        public string id { get; set; }
        public string password { get; set; }
        public string ip { get; set; }
        public long service { get; set; }
        public string clientVersion { get; set; }
    }

    public class LoginResponseStubModel
    {
        public string SessionId { get; set; }
    }

    public class EvtMsgParam
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class EventMetaInfo
    {
        public string Message { get; set; }
    }

    /// <summary>An event reported to the SM's workflow.</summary>
    public class EventMessageStubModel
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

    public class ComponentListStubModel { }
    public class DDNSStubModel { }
    public class DeviceStubModel { }
    public class DeviceListStubModel { }
    public class ChannelStubModel { }
    public class ChannelListStubModel { }
    public class LayoutStubModel { }
    public class LayoutListStubModel { }
    public class SequenceStubModel { }
    public class SequenceListStubModel { }
    public class SpotStubModel { }
    public class SpotListStubModel { }
    public class ProgramStubModel { }
    public class ProgramListStubModel { }
    public class DeviceChannelMappingListStubModel { }
}
