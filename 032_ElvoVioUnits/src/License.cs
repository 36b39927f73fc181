/*
 * Serializable record of licence terms: a start and end date and a MAC address as strings, a
 * server unit type, a serial number, device and client counts, and three feature switches.
 */
using System;
using CommonLib;

namespace ElvoVio.Units
{
    [Serializable]
    public class License : BaseObj
    {
        public string m_strStartDate;
        public string m_strEndDate;
        public string m_strMACAddress;
        public UNIT_TYPE m_nServerType;
        public string m_strSerialNumber;
        public int m_nDeviceCount; // maximum camera count
        public int m_nClientCount;
        /// <summary>
        /// The m_b switch fields are ints rather than bools, and the constructor starts each one at
        /// 0.
        /// </summary>
        public int m_bMacro;
        public int m_bMap;
        public int m_bATMPOS;

        public License()
        {
            this.m_strStartDate = "";
            this.m_strEndDate = "";
            this.m_strMACAddress = "";
            this.m_nServerType = UNIT_TYPE.NONE;
            this.m_strSerialNumber = "";
            this.m_nDeviceCount = 0;
            this.m_nClientCount = 0;
            this.m_bMacro = 0;
            this.m_bMap = 0;
            this.m_bATMPOS = 0;
        }
    }
}
