/*
 * Component of type MEDIA_GATEWAY with serialized transcoder and usage-limit settings. Only
 * TranscoderLicense is tagged with the MessageDistributor Attribute category; the limits and
 * UseTranscoder default to zero and false.
 */
using System;
using CommonLib.Json;

namespace CommonLib.Channels
{
	public class MediaGateway : BaseComponent
	{
		public MediaGateway(Guid uuid, Guid parent_uuid)
			: base(uuid, parent_uuid, CHANNEL_TYPE.MEDIA_GATEWAY)
		{
		}

		[MessageDistributor(CommonLib.Json.MessageType.Attribute)]
		[Newtonsoft.Json.JsonProperty("TranscoderLicense")]
		public bool m_bTranscoderLicense = false;

		[Newtonsoft.Json.JsonProperty("UseTranscoder")]
		public bool m_bUseTranscoder;
		[Newtonsoft.Json.JsonProperty("MaxCpuUsage")]
		public int m_nMaxCpuUsage;
		[Newtonsoft.Json.JsonProperty("MaxMemoryUsage")]
		public int m_nMaxMemoryUsage;
	}
}
