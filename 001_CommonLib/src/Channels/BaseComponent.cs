/*
 * Models a component unit with a time zone, an owning system uuid, network info and a setup
 * address; each public member has a fixed JSON name and a MessageDistributor message type.
 * HAServer is a component whose channel type is fixed to HA_SERVER.
 */
using System;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Channels
{
    public class BaseComponent : BaseUnit
    {
        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("TimeZone")]
        public TimeZoneInfo2 m_TimeZone;

        /// <summary>
        /// Unlike the other members here, it has no JsonProperty or MessageDistributor tag, and it
        /// is exposed through SystemUuid.
        /// </summary>
        protected Guid m_SystemUuid;

        public BaseComponent(Guid uuid, Guid parent_uuid, CHANNEL_TYPE type)
            : base(uuid, parent_uuid, type)
        {
            m_nDataType = DATA_TYPE.COMPONENT;
        }

        public BaseComponent(CHANNEL_TYPE type)
            : base(type)
        {
            m_nDataType = DATA_TYPE.COMPONENT;
        }

        public Guid SystemUuid
        {
            get { return m_SystemUuid; }
            set { m_SystemUuid = value; }
        }

        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("NetworkInfo")]
        public NetworkInfo NetInfo
        {
            get { return m_NetworkInfo; }
            set { m_NetworkInfo = value; }
        }

        [MessageDistributor(MessageType.Setup)]
        [JsonProperty("SetupURI")]
        public string SetupURI
        {
            get { return m_strSetupURI; }
            set { m_strSetupURI = value; }
        }
    }

    public class HAServer : BaseComponent
    {
        public HAServer(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CHANNEL_TYPE.HA_SERVER)
        {
        }
    }
}
