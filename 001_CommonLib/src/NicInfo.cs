using System;

namespace CommonLib
{
    /// <summary>
    /// One network card as _SystemInfo reads it from Config\NICInfo.ini or from the OS.
    /// </summary>
    [Serializable]
    public class NicInfo
    {
        public string m_strNIC = "";
        public string m_strMACAddress = "";
        public string m_strIPAddress = "";
        public string m_strSubnetMask = "";
        public string m_strGateway = "";
        public string m_strFirstDNS = "";
        public string m_strSecondDNS = "";
        public int m_nUseDHCP;
    }
}
