/*
 * Request to open media: profile, media id, stream and protocol type, multicast address and ports,
 * time ranges and other options carried in the JSON message, plus fields without JSON names such
 * as screen and tile ids, numeric ids, a callback and a file name. TimeInfo holds one start and
 * end time pair for m_lstTime. Copy makes a shallow clone for reuse.
 */
using System;
using System.Collections.Generic;
using CommonLib.Channels;
using Newtonsoft.Json;
using CommonLib.Json;
using CommonLib.Channels.Entities;

namespace CommonLib.Control
{
    [Serializable]
    public class MediaReq : BaseCommand
    {
        [Serializable]
        public class TimeInfo
        {
            /// <summary>
            /// Both times start as new SYSTEM_TIME values rather than the field default.
            /// </summary>
            [MessageDistributor(MessageType.Command)]
            [JsonProperty("StartTime")]
            public SYSTEM_TIME m_tStart = new SYSTEM_TIME();

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("EndTime")]
            public SYSTEM_TIME m_tEnd = new SYSTEM_TIME();
        }

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ProfileType")]
        public PROFILE_TYPE m_nProfileType;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Profile")]
        public UInt32 m_nProfile;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("MediaID")]
        public UInt32 m_nMediaID;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("StreamType")]
        public STREAM_TYPE m_nStreamType;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Pause")]
        public bool m_bPause = false;

        /// <summary>
        /// JSON names these "MulticastVideoPort" and "MulticastAudioPort", while MulticastInfo
        /// sends same-named fields as "MulticastPort" and "MulticastPort2".
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("MulticastVideoPort")]
        public UInt16 m_nMulticastPort;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("MulticastAudioPort")]
        public UInt16 m_nMulticastPort2;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("MultiBackupCount")]
        public UInt32 m_nMultiBackupCount;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("MetadataType")]
        public METADATA_TYPE m_nMetadataType;

        public UInt32 m_nScreenID;
        public UInt32 m_nTileID;

        public Boolean m_bEncrypted = false;

        public MAN_TYPE m_nFirstReqManType;

        public IManager.DeleOnMedia D_OnMedia = null;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("TimeList")]
        public List<TimeInfo> m_lstTime = new List<TimeInfo>();

		[MessageDistributor(MessageType.Command)]
		[JsonProperty("TrackID")]
		public Int32 m_nTrackID = -1;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("TranscoderProfile")]
        public TRANSCODER_PROFILE_TYPE m_nTranscoderProfile;

        /// <summary>
        /// Defaults to TCP unless the sender sets another protocol.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ProtocolType")]
        public MEDIA_PROTOCOL_TYPE m_nPtclType = MEDIA_PROTOCOL_TYPE.TCP;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("MulticastIP")]
        public string m_strMulticastIP = "";

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("AgentMID")]
        public UInt32 m_nAgentMID;

        // Numeric ids of the device, the user and the video the device manager opens media by.
        public UInt32 m_nParentUID;
        public UInt32 m_nUID;
        public UInt32 m_nVideoUID;

        public String m_strPassword = "";
        public String m_strFileName = "";

        public MediaReq()
        {
        }

        /// <summary>
        /// MemberwiseClone copies fields one level deep: the copy shares m_lstTime and its TimeInfo
        /// objects with the original, so adding a range to one list shows in both, and it keeps the
        /// original's creation tick rather than taking a new one.
        /// </summary>
        public MediaReq Copy()
        {
            return (MediaReq)this.MemberwiseClone();
        }
    }
}
