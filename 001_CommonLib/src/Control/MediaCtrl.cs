/*
 * Command controlling an open media stream: profile and media id select the stream, then a control
 * code, speed, start time, stream and record type and track id describe what to do. Most fields
 * carry the command marker and a JSON name; the callback and the two user-defined fields do not.
 */
using System;
using CommonLib.Channels;
using Newtonsoft.Json;
using CommonLib.Json;
using CommonLib.Channels.Entities;

namespace CommonLib.Control
{
    [Serializable]
    public class MediaCtrl : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Profile")]
        public UInt32 m_nProfile;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("MediaID")]
        public UInt32 m_nMediaID;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Control")]
        public MEDIA_CONTROL m_nControl;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Speed")]
        public Int32 m_nSpeed;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("StartTime")]
        public SYSTEM_TIME m_tStart;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("StreamType")]
        public STREAM_TYPE m_nStreamType;
        
        public IManager.DeleOnMedia D_OnMedia = null;

		[MessageDistributor(MessageType.Command)]
		[JsonProperty("MediaControlID")]
		public Int32 m_nMediaControlID;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("RecType")]
        public UInt32 m_nRecType;

        public uint m_nUserDefinedEventType;  
        public uint m_nUserDefinedRecPeriod;


        /// <summary>
        /// Starts at -1, the same default MediaReq and SearchTime use for TrackID.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("TrackID")]
        public Int32 m_nTrackID = -1;

        public MediaCtrl()
        {
        }
    }
}
