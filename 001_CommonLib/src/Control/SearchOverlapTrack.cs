/*
 * Holds an overlap-track search: start and end times, both defaulting to SYSTEM_TIME.Now, and a
 * list of track ids, all tagged with JSON keys.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib.Control
{
    [Serializable()]
    public class SearchOverlapTrack : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("StartTime")]
        public SYSTEM_TIME m_tStart = SYSTEM_TIME.Now;

        [JsonProperty("EndTime")]
        [MessageDistributor(MessageType.Command)]
        public SYSTEM_TIME m_tEnd = SYSTEM_TIME.Now;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("TrackIDList")]
        public List<int> m_lstTrackID = new List<int>();

        /// <summary>
        /// A shallow copy: the clone and the original share one m_lstTrackID list.
        /// </summary>
        public SearchOverlapTrack Copy()
        {
            return (SearchOverlapTrack)MemberwiseClone();
        }
    }
}
