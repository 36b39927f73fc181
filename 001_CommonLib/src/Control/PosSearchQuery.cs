/*
 * A command describing a POS text search: a time range, a track id, match-all and case-sensitivity
 * flags, and the text, each tagged with a JSON key and command marker.
 */
using System;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib.Control
{
    [Serializable()]
    public class PosSearchQuery : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("StartTime")]
        public SYSTEM_TIME m_tStartTime;

        /// <summary>
        /// The end of the range is serialized under the JSON key EventTime, not EndTime.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("EventTime")]
        public SYSTEM_TIME m_tEndTime;

        /// <summary>
        /// Defaults to -1.
        /// </summary>
        [JsonProperty("TrackID")]
        [MessageDistributor(MessageType.Command)]
        public Int32 m_nTrackID = -1;

        [JsonProperty("AllMatch")]
        [MessageDistributor(MessageType.Command)]
        public bool m_bAllMatch = false;

        [JsonProperty("CaseSensitive")]
        [MessageDistributor(MessageType.Command)]
        public bool m_bCaseSensitive = false;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Text")]
        public string m_strText;

        /// <summary>
        /// MemberwiseClone gives a shallow copy, so any reference-typed member is shared with the
        /// original rather than duplicated.
        /// </summary>
        public PosSearchQuery Copy()
        {
            return (PosSearchQuery)MemberwiseClone();
        }
    }
}
