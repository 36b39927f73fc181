using System;

namespace CommonLib.Control
{
    /// <summary>
    /// Login details and options; the flag fields are UInt32 where zero means off.
    /// </summary>
    [System.Serializable]
    public class LogInInfo : BaseObj
    {
        public string m_strID = "";
        public string m_strPassword = "";
        public string m_strAddress = "";     // IP or FQDN
        public UInt32 m_nPort = 0;           // Port
        public UInt32 m_IsLocalAccess = 0;   // Local Access ?
        public UInt32 m_IsSaveID = 0;        // Save ID/PW ?
        public UInt32 m_IsAutoLogIn = 0;     // Is Auto LogIn ?
        public bool m_bMulticast = false;    // Use Multicast ?
        public int m_nSMSelectedType;        // Auto selected mode <--> Manual mode

        // Check Permission
        public bool m_bForceLogIn = false;
        public UInt32 m_nLockTime = 0;
        public UInt32 m_nLogInFailCnt = 0;

        public UInt32 m_nLicenseFeatureID = 0;

        public LogInInfo()
        {
        }

        /// <summary>
        /// All fields are strings or value types, so the clone does not share any mutable state
        /// with the original.
        /// </summary>
        public LogInInfo Copy()
        {
            return (LogInInfo)MemberwiseClone();
        }
    }
}
