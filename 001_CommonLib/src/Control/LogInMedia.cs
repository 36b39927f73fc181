/*
 * Login command for a media session: session and client type, SSL use and port, session and parent
 * session ids, credentials and host name. Every field carries the command message marker and an
 * explicit JSON name, and the strings start empty rather than null.
 */
using CommonLib.IManager;
using CommonLib.Json;
using Newtonsoft.Json;
using System;

namespace CommonLib.Control
{
    [Serializable]
    public class LogInMedia : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("SessionType")]
        public STREAM_TYPE m_nSessType;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ClientType")]
        public MODEL_TYPE m_nClientType;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("UseSSL")]
        public bool m_bUseSSL;

        /// <summary>
        /// UInt16, so the SSL port is limited to 0 to 65535.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("SSLPort")]
        public UInt16 m_nSSLPort;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("SessionID")]
        public UInt32 m_nSessID;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ParentSessionID")]
        public UInt32 m_nParentSessID;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ID")]
        public string m_strID = "";

        /// <summary>
        /// The password travels as a plain string field named "Password" in the JSON.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Password")]
        public string m_strPassword = "";

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("HostName")]
        public string m_strHostName = "";

        public LogInMedia()
        {
        }
    }
}
