/*
 * Component of type MANAGEMENT_SERVER holding serialized settings, with defaults
 * EventDiscardDuration 5, LogExpireDay 90, LogInFailCount 3, ExpirePassword on with
 * ExpirePasswordDay 30, and an empty CertFileName.
 */
using System;
using CommonLib.Json;


namespace CommonLib.Channels
{
	public class ManagementServer : BaseComponent
	{
		public ManagementServer(Guid uuid, Guid parent_uuid)
			: base(uuid, parent_uuid, CHANNEL_TYPE.MANAGEMENT_SERVER)
		{
		}

		[Newtonsoft.Json.JsonProperty("EventDiscardDuration")]
		public int m_nEventDiscardDuration = 5;
		[Newtonsoft.Json.JsonProperty("LogExpireDay")]
		public int m_nLogExpireDay = 90;
		[Newtonsoft.Json.JsonProperty("LogInFailCount")]
		public uint m_nLogInFailCnt = 3;
		[Newtonsoft.Json.JsonProperty("ExpirePassword")]
		public bool m_bExpirePassword = true;
		[Newtonsoft.Json.JsonProperty("ExpirePasswordDay")]
		public uint m_nExpirePasswordDay = 30;
		[Newtonsoft.Json.JsonProperty("CertFileName")]
		public string m_strCertFileName = "";
	    /// <summary>
	    /// Parameterless constructor passes empty Guids, so Json.NET can create the object before
	    /// filling its fields.
	    /// </summary>
	    public ManagementServer() : this(Guid.Empty, Guid.Empty) { }
	    public new ManagementServer Copy() { return (ManagementServer)MemberwiseClone(); }
	}


}
