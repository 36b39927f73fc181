/*
 * Carries one device's settings for an IP install. These are the media gateway it goes through,
 * its command and HTTP ports, and its vendor, model and device names. They also include its MAC,
 * IP, subnet and gateway addresses, a password and a result code. Every field but the last is
 * tagged with a JSON key and a MessageDistributor command marker, and the class has no logic of
 * its own.
 */
using System;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    [Serializable()]
    public class DeviceIpInstall : BaseCommand
    {
        
        /// <summary>
        /// Serialized under the JSON key MediaGatewayUuid rather than a name taken from the field,
        /// and stays Guid.Empty until set.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("MediaGatewayUuid")]
        public Guid m_MediaServerUuid = Guid.Empty;

        [JsonProperty("Port")]
        [MessageDistributor(MessageType.Command)]
        public ushort m_nPort = 0;

        [JsonProperty("HttpPort")]
        [MessageDistributor(MessageType.Command)]
        public ushort m_nHttpPort = 0;

        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value until a result code is stored.
        /// </summary>
        [JsonProperty("ResCode")]
        [MessageDistributor(MessageType.Command)]
        public RES_CODE m_nResCode;

        [JsonProperty("VendorName")]
        [MessageDistributor(MessageType.Command)]
        public string m_strVendorName = "";

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ModelName")]
        public string m_strModelName = "";

        [JsonProperty("DeviceName")]
        [MessageDistributor(MessageType.Command)]
        public string m_strDeviceName = "";

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("MACAddress")]
        public string m_strMACAddress = "";

        [JsonProperty("IPAddress")]
        [MessageDistributor(MessageType.Command)]
        public string m_strIPAddress = "";

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("SubnetMask")]
        public string m_strSubnetMask = "";

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Gateway")]
        public string m_strGateway = "";

        [JsonProperty("Password")]
        [MessageDistributor(MessageType.Command)]
        public string m_strPassword = "";

        /// <summary>
        /// The only field here without a JsonProperty or MessageDistributor attribute.
        /// </summary>
        public int m_nResWaitTime = 0;
    }
}
