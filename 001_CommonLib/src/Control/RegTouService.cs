/*
 * Declares five plain message types whose only behaviour is copying. The registration to SM
 * carries a channel type, both addresses and ports, login id, password, session, name, description
 * and user group. The event log record has its source, status, result text, user and three 64-bit
 * times. The others are a database update notice, a camera control status change, and a close
 * notice naming a controller and converter. Each Copy is a MemberwiseClone.
 */
using System;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    [Serializable()]
    public class RegisterToSM : BaseCommand
    {
        /// <summary>
        /// Initialized with the literal 0, which is the enum's zero value.
        /// </summary>
        public CHANNEL_TYPE m_nType = 0;
        
        public string m_strIPAddr;
        public UInt32 m_nPort = 0;
        public string m_strID;
        public string m_strPassword;
        public string m_strSMIPAddr;
        public UInt32 m_nSMPort = 0;
        public string m_strSession;
        public string m_strName;
        public string m_strDescription;
        public UInt32 m_nUserGroupUID = 0;
        public Guid m_UserGroupUuid = Guid.Empty;
    }

    [Serializable()]
    public class EventMsg : BaseCommand
    {
        public UInt32 m_nOperation = 0;
        public string m_strLogID;
        public UInt32 m_nType = 0;
        public string m_strClassification;
        public UInt32 m_nStatus = 0;
        public UInt32 m_nSourceType = 0;
        public UInt32 m_nSourceID = 0;
        public UInt32 m_nSourceParentID = 0;
        public string m_strResultKeyword;
        public string m_strResultDescription;

        public UInt64 m_nOccurrenceTime = 0;
        public UInt64 m_nDetectionTime = 0;
        public UInt64 m_nConfirmTime = 0;
        public string m_strUserId;

        /// <summary>
        /// Every field declared in this class is a number or a string, so the clone shares no
        /// mutable object declared here with the original.
        /// </summary>
        public EventMsg Copy()
        {
            return (EventMsg)MemberwiseClone();
        }
    }

    [Serializable()]
    public class DBUpdateMessage : BaseCommand
    {
        public UInt64 m_nUpdatedUnit = 0;
        public UInt32 m_nType = 0;
        public UInt32 m_nCRUDOperatione = 0;
        public UInt64 m_nFromWhere = 0;

        public DBUpdateMessage Copy()
        {
            return (DBUpdateMessage)MemberwiseClone();
        }
    }

    [Serializable()]
    public class CamCTRLChangedMsg : BaseCommand
    {
        public UInt64 m_nCamUID = 0;
        public Guid m_CamUuid = Guid.Empty;
        public UInt16 m_nStatus = 0;

        public CamCTRLChangedMsg Copy()
        {
            return (CamCTRLChangedMsg)MemberwiseClone();
        }
    }

    [Serializable()]
    public class OFSCloseMsg : BaseCommand
    {
        public UInt32 m_nControllerID = 0;
        public UInt32 m_nConverterID = 0;
        public UInt32 m_nConverterPort = 0;

        public OFSCloseMsg Copy()
        {
            return (OFSCloseMsg)MemberwiseClone();
        }
    }
}
