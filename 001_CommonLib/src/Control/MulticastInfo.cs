/*
 * Command giving a multicast address for one stream, picked by profile and media id, with two
 * UInt16 ports.
 */
using System;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    [Serializable]
    public class MulticastInfo : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Profile")]
        public UInt32 m_nProfile;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("MediaID")]
        public UInt32 m_nMediaID;

        /// <summary>
        /// Strings start empty rather than null, and the ports start at 0 until set.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("MulticastIP")]
        public String m_strMulticastIP = "";

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("MulticastPort")]
        public UInt16 m_nMulticastPort;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("MulticastPort2")]
        public UInt16 m_nMulticastPort2;

        public MulticastInfo()
        {
        }
    }
}
