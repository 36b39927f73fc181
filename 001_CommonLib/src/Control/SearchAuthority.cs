/*
 * Command carrying a stream type, a second connection id and a nested MultiPasswordInfo, which
 * builds its own BaseCommand state and so its own CreateTick.
 */
using CommonLib.Channels;
using CommonLib.Json;
using Newtonsoft.Json;
using System;

namespace CommonLib.Control
{
    [Serializable]
    public class SearchAuthority : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("StreamType")]
        public STREAM_TYPE m_nStreamType;
        /// <summary>
        /// Has no attributes of its own; the ones above belong to m_nStreamType.
        /// </summary>
        public UInt32 m_nCnxID2;

        [MessageDistributor(MessageType.Command)]
        public MultiPasswordInfo m_MultiPasswordInfo = new MultiPasswordInfo();

        public SearchAuthority()
        {

        }
    }
}
