/*
 * Configuration records for federation: one site's connection details and status, one federation
 * request, and the sync job settings attached to a site. Both BaseConfig types offer a
 * parameterless constructor and one taking the object's and parent's ids, which passes
 * FEDERATION_SITE or FEDERATION_REQUEST to the base.
 */
using CommonLib.Channels.Entities;
using System;
using System.Drawing;

namespace CommonLib.Channels
{
    [Serializable]
    public class FederationSiteInfo : BaseConfig
    {
        public Guid m_MgmtUuid;
        public string m_strServerIP = "";
        public UInt32 m_nPortNum;
        public string m_strPassword = "";
        public string m_strUsername = "";
        public string m_strmqInfo = "";
        /// <summary>
        /// Despite its prefix, holds a UInt32 request id, not a string.
        /// </summary>
        public UInt32 m_strReqID;
        public int m_nErrorCode;
        public FederationStatus m_fedStatus = FederationStatus.Defederated;
        /// <summary>
        /// Each site gets its own SyncConfigurationDetails, enabled by default and with
        /// lastSyncStatus true.
        /// </summary>
        public SyncConfigurationDetails syncObj = new SyncConfigurationDetails();
        public FederationSiteInfo()
        {

        }

        public FederationSiteInfo(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.FEDERATION_SITE)
        {
        }
    }

    [Serializable]
    public class FederationSiteRequestInfo : BaseConfig
    {
        public UInt32 m_id;
        public string m_ip;
        public string m_requestorid;
        public string m_createdtime = "";
        public string m_updatedtime = "";
        public FederationStatus m_fedStatus = FederationStatus.Defederated;
        /// <summary>
        /// Stores the colour by name, so it starts as the string "Black".
        /// </summary>
        public string m_statusColor = Color.Black.Name;
        public string m_note = "";

        public FederationSiteRequestInfo()
        {

        }

        public FederationSiteRequestInfo(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.FEDERATION_REQUEST)
        {
        }
    }

    public class SyncConfigurationDetails
    {
        public string jobName;
        public int jobID;
        public Guid siteGUID;
        public bool isEnabled = true;
        public Int64 timeInterval;
        public string lastSync;
        public int status;
        public bool lastSyncStatus = true;

    }
}
