/*
 * Holds POS search results: a total count and a list of PosInfo entries. Each entry holds the
 * matched text, its uuid, related camera uuids, and event and playback times. All fields carry
 * JSON keys and command markers.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib.Control
{
    [Serializable()]
    public class PosSearchResult : BaseCommand
    {
        /// <summary>
        /// Serialized under the JSON key TotalCaount exactly as spelled, so any reader or writer of
        /// this JSON must use that spelling.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("TotalCaount")]
        public UInt32 m_nTotalCount = 0;

        [Serializable()]
        public class PosInfo
        {
            [MessageDistributor(MessageType.Command)]
            [JsonProperty("Text")]
            public string m_strText;

            [JsonProperty("EposUuid")]
            [MessageDistributor(MessageType.Command)]
            public Guid m_nEposUuid = Guid.Empty;

            [JsonProperty("CamUuid")]
            [MessageDistributor(MessageType.Command)]
            public List<Guid> m_lstCamUuid = new List<Guid>();
               
            /// <summary>
            /// This time and the next are both set from SYSTEM_TIME.Now each time a PosInfo is
            /// constructed.
            /// </summary>
            [MessageDistributor(MessageType.Command)]
            [JsonProperty("EventTime")]
            public SYSTEM_TIME m_tEventTime = SYSTEM_TIME.Now;

            [JsonProperty("PlayTime")]
            [MessageDistributor(MessageType.Command)]
            public SYSTEM_TIME m_tPlayTime = SYSTEM_TIME.Now;
        }

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("PosInfoList")]
        public List<PosInfo> m_lstPosInfo = new List<PosInfo>();

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares m_lstPosInfo with the original, so adding or
        /// removing entries through either shows in both.
        /// </summary>
        public PosSearchResult Copy()
        {
            return (PosSearchResult)MemberwiseClone();
        }
    }
}
