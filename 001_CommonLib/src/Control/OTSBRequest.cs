using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib.Control
{
    /// <summary>
    /// 히트맵 요청 
    /// </summary>
    /// 
    [Serializable]
    public class OTSBRequest : BaseCommand
    {
        /// <summary>
        /// 요청 타입 
        /// </summary>
        public int m_nResType;
        /// <summary>
        /// 세션 아이디 
        /// </summary>
        public UInt32 m_nSessionID;  
        /// <summary>
        /// 히트맵 정보 
        /// </summary>
        public List<SBStatusList> m_SBStatusList = new List<SBStatusList>();
        /// <summary>
        /// xml 정보 
        /// </summary>
        public string m_strDataXml = "";

        /// <summary>
        /// 소멸장 
        /// </summary>
        ~OTSBRequest()
        {

        }
    }

}
