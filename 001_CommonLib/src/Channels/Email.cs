/*
 * Configuration record for sending email: SMTP server and sender credentials, send options, and a
 * list of receivers, each given by user id or address and flagged as CC or not.
 */
using CommonLib.Channels.Entities;
using System;
using System.Collections.Generic;

namespace CommonLib.Channels
{
    [Serializable]
    public class Email : BaseConfig
    {
        [Serializable]
        public class Receiver
        {
            public Guid m_nUserGuID = Guid.Empty;
            public string m_strAddress = "";
            public bool m_bCC;
        }

        public string m_strSubject = "";
        public string m_strSenderName = "";
        public string m_strSenderAddr = "";
        public string m_strSenderServer = "";
        public string m_strSenderID = "";
        public string m_strSenderPwd = "";
        /// <summary>
        /// Defaults to 25, the standard SMTP port, while m_bUseSSL starts false.
        /// </summary>
        public int m_nSMTPPort = 25;
        public bool m_bUseSSL = false;
        public int m_nUseAuthentication = 0;
        public int m_nSendInterval = 1;

        public List<Receiver> m_lstReceiver = new List<Receiver>();

        /// <summary>
        /// Leaves the config type to BaseConfig's parameterless constructor, unlike the overload
        /// below, which passes EMAIL.
        /// </summary>
        public Email()
        {
        }

        public Email(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.EMAIL)
        {
        }
    }
}
