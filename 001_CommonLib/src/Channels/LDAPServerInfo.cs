/*
 * Configuration record for an LDAP server: URL, port, credentials, automatic sync time, user
 * attribute names and text fields for sync status and times.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Channels
{
    public class LDAPServerInfo : BaseConfig
    {
        public string m_strLDAPurl = "";

        public UInt32 m_nPort;
        public bool bAutsync;
        /// <summary>
        /// Plain UInt32 values; nothing here limits them to hours 0 to 23 or minutes 0 to 59.
        /// </summary>
        public UInt32 nSyncHour;
        public UInt32 nSyncMin;
        public string m_strID = "";
        public string m_strPassword = "";
        public List<string> ltUserAttribute = new List<string>();
        public string m_strLastUpdateInformation;
        public string m_strSyncStatus;
        public string m_strRequestSyncTime;

        public LDAPServerInfo()
        {
        }

        public LDAPServerInfo(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.LDAP_SERVER)
        {
        }
    }
}
