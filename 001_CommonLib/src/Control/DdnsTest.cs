/*
 * Holds a DDNS test request made up of an address, a port and a DDNS ID, plus a status flag tagged
 * as a response field.
 */
using System;
using CommonLib;
using CommonLib.Json;
using CommonLib.Network;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    //[NTCIP] DdnsTest
    [Serializable]
    public class DdnsTest : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Address")]
        public string m_strAddress;   //Test Address. IPv4 주소
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Port")]
        public UInt32 m_nPort;		//Test Port. 0~65535
        [JsonProperty("DdnsID")]
        [MessageDistributor(MessageType.Command)]      
        public string m_strDdnsID;	//Test Ddns ID. 1~64Char

        /// <summary>
        /// Serialized under the JSON key "Statis". Changing that key changes what a peer must send
        /// or read.
        /// </summary>
        [JsonProperty("Statis")]
        [MessageDistributor(MessageType.Response)]
        public bool m_bStatus;
    }
}
