/*
 * Holds one device IP scan's fields. These are the media gateway, a scan wait time, command and
 * HTTP ports, and an IP install support flag. They also include channel and protocol types, a
 * numeric device id, and the device's names and network addressing. Every field is tagged with a
 * JSON key and a MessageDistributor command marker. The read-only m_btOID property returns the MAC
 * string itself, so the two never differ.
 */
using System;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    [Serializable()]
    public class DeviceIpScan : BaseCommand
    {
        /// <summary>
        /// Serialized under the JSON key MediaGatewayUuid and defaults to Guid.Empty.
        /// </summary>
        [JsonProperty("MediaGatewayUuid")]
        [MessageDistributor(MessageType.Command)]
        public Guid m_MediaServerUuid = Guid.Empty;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ScanWaitTime")]
        public int m_nScanWaitTime = 0;

        [JsonProperty("Port")]
        [MessageDistributor(MessageType.Command)]
        public ushort m_nPort = 0;

        [JsonProperty("HttpPort")]
        [MessageDistributor(MessageType.Command)]
        public ushort m_nHttpPort = 0;

        /// <summary>
        /// Serialized under the JSON key SupportIpInstall, and false by default.
        /// </summary>
        [JsonProperty("SupportIpInstall")]
        [MessageDistributor(MessageType.Command)]
        public bool m_bIpInstall = false;
        
        /// <summary>
        /// Serialized under the JSON key ChannelType despite the field's name, and with no
        /// initializer it starts at the enum's zero value.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ChannelType")]
        public CHANNEL_TYPE m_nUnitType;

        [JsonProperty("DeviceProtocolType")]
        [MessageDistributor(MessageType.Command)]
        public DEVICE_PROTOCOL_TYPE m_nDeviceProtocolType;

        /// <summary>
        /// Zero by default, like the wait time and both ports.
        /// </summary>
        [JsonProperty("DeviceID")]
        [MessageDistributor(MessageType.Command)]
        public UInt32 m_nDeviceID = 0;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("VendorName")]
        public string m_strVendorName = "";

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ModelName")]
        public string m_strModelName = "";

        [JsonProperty("ModelType")]
        [MessageDistributor(MessageType.Command)]
        public string m_strModelType = "";

        [JsonProperty("DeviceName")]
        [MessageDistributor(MessageType.Command)]
        public string m_strDeviceName = "";

        [JsonProperty("MACAddress")]
        [MessageDistributor(MessageType.Command)]
        public string m_strMACAddress = "";

        [JsonProperty("IPAddress")]
        [MessageDistributor(MessageType.Command)]
        public string m_strIPAddress = "";

        [JsonProperty("SubnetMask")]
        [MessageDistributor(MessageType.Command)]
        public string m_strSubnetMask = "";

        [JsonProperty("Gateway")]
        [MessageDistributor(MessageType.Command)]
        public string m_strGateway = "";
        /// <summary>The device's hardware id: its MAC address.</summary>
        public string m_btOID { get { return m_strMACAddress; } }
    }
}
