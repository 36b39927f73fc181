/*
 * Component of type RECORDER_SERVER that adds a recorder type, a user authority key and a
 * Configurable flag. Each is exposed as a JSON property and tagged with a MessageDistributor
 * category. The first constructor sets Configurable to true. The copy constructor builds an
 * independent recorder from another one's base and own state.
 */
using System;
using System.Collections.Generic;
using CommonLib.Json;


namespace CommonLib.Channels
{
public class Recorder : BaseComponent
	{
		private RECORDER_TYPE m_nRecoderType;
		private string m_strUserAuthorityKey;
		private bool   m_bConfigurable;

		public Recorder(Guid uuid, Guid parent_uuid, RECORDER_TYPE recoderType)
			: base(uuid, parent_uuid, CHANNEL_TYPE.RECORDER_SERVER)
		{
			this.m_nRecoderType = recoderType;
			m_bConfigurable = true;
		}

		/// <summary>
		/// Copies base members one by one. The temp-param dictionary is rebuilt and NetInfo goes
		/// through its own Copy, so neither is shared with the source; other reference members are
		/// assigned directly. Throws if recorder, its m_lstTempParam or its NetInfo is null.
		/// </summary>
		public Recorder(Recorder recorder)
			: base(recorder.Uuid, recorder.ParentUuid, CHANNEL_TYPE.RECORDER_SERVER)
		{
			this.Name = recorder.Name;
			this.Description = recorder.Description;			
			this.PeerAddress = recorder.PeerAddress;
			this.Capability = recorder.Capability;
			this.Extension = recorder.Extension;
			this.ExtUuid = recorder.ExtUuid;
			this.Disable = recorder.Disable;
			this.Name2 = recorder.Name2;
			this.Order = recorder.Order;
			this.CreateTime = recorder.CreateTime;
			this.Status = recorder.Status;
			Dictionary<string, string> TempParam = new Dictionary<string, string>(recorder.m_lstTempParam);
			this.m_lstTempParam = TempParam;
			this.SystemUuid = recorder.SystemUuid;
			this.m_TimeZone = recorder.m_TimeZone;
			this.NetInfo = recorder.NetInfo.Copy();
			this.RecorderType = recorder.RecorderType;
			this.UserAuthorityKey = recorder.UserAuthorityKey;
			this.Configurable = recorder.Configurable;

		}

		[MessageDistributor(MessageType.Configuration)]
		[Newtonsoft.Json.JsonProperty("RecorderType")]
		public RECORDER_TYPE RecorderType
		{
			get { return m_nRecoderType; }
			set { m_nRecoderType = value; }
		}


		[Newtonsoft.Json.JsonProperty("UserAuthorityKey")]
		[MessageDistributor(MessageType.Status)]
		public string UserAuthorityKey
		{
			get { return m_strUserAuthorityKey; }
			set { m_strUserAuthorityKey = value; }
		}

		[Newtonsoft.Json.JsonProperty("Configurable")]
		[MessageDistributor(MessageType.Attribute)]
		public bool Configurable
		{
			get { return m_bConfigurable; }
			set { m_bConfigurable = value; }
		}
}

}
