/*
 * Models a relay channel whose relay kind, beep by default, is kept in its own field apart from
 * ChannelSubType. IsBeep and IsAux compare that field, so a relay of any other kind reports false
 * for both.
 */
using System;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Channels
{
    public class Relay : BaseChannel
    {
        [MessageDistributor(MessageType.Attribute)]
        [JsonProperty("RelayType")]
        public CHANNEL_SUB_TYPE m_nRelayType = CHANNEL_SUB_TYPE.RELAY_BEEP;

        public Relay(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CHANNEL_TYPE.RELAY)
        {
        }

        public bool IsBeep
        {
            get { return m_nRelayType == CHANNEL_SUB_TYPE.RELAY_BEEP; }
        }

        public bool IsAux
        {
            get { return m_nRelayType == CHANNEL_SUB_TYPE.RELAY_AUX; }
        }
    }
}
