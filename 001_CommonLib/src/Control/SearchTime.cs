/*
 * Recording search command with a stream type, record type, IV event type, start and end time,
 * camera id list and track id, plus a 31-byte calendar and a list of Record entries, each naming a
 * camera with its own record type, IV event type, times and track id.
 */
using System;
using System.Collections.Generic;
using CommonLib.Channels;
using CommonLib.Channels.Entities;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    [Serializable]
    public class SearchTime : BaseCommand
    {
        [Serializable]
        public class Record
        {
            [MessageDistributor(MessageType.Command)]
            [JsonProperty("CamUuid")]
            public Guid m_CamUuid;

            /// <summary>
            /// Record reuses the outer JSON names RecType, IVEventType, StartTime, EndTime and
            /// TrackID, adding CamUuid for its camera.
            /// </summary>
            [MessageDistributor(MessageType.Command)]
            [JsonProperty("RecType")]
            public RECORD_TYPE m_nRecType;

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("IVEventType")]
            public IV_EVENT_TYPE m_nIVEvtType;

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("StartTime")]
            public SYSTEM_TIME m_tStart;

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("EndTime")]
            public SYSTEM_TIME m_tEnd;

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("TrackID")]
            public Int32 m_nTrackID = -1;
        }

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("StreamType")]
        public STREAM_TYPE m_nStreamType;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("RecType")]
        public RECORD_TYPE m_nRecType;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("IVEventType")]
        public IV_EVENT_TYPE m_nIVEvtType;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("StartTime")]
        public SYSTEM_TIME m_tStart;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("EndTime")]
        public SYSTEM_TIME m_tEnd;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("CamUuidList")]
        public List<Guid> m_lstCamUuid = new List<Guid>();

        /// <summary>
        /// Defaults to -1 here and in each Record.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("TrackID")]
        public Int32 m_nTrackID = -1;

        /// <summary>
        /// Allocated with 31 bytes, indexes 0 to 30, all zero on a new command.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Calendar")]
        public byte[] m_aCalendar = new byte[31]; 

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("RecDataList")]
        public List<Record> m_lstRecData = new List<Record>();

        public SearchTime()
        {
        }
    }
}
