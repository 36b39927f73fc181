using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib.Control
{
    /// <summary>
    /// 오픈 api 클래스 
    /// </summary>
   [Serializable]
    public class OpenAppList : BaseCommand
    {
        /// <summary>
        /// 어플 단위 구문 
        /// </summary>
        public class OpenApp
        {
            /// <summary>
            /// OPEN_SDK_STATUS_XXX 
            /// </summary>
            [JsonProperty(PropertyName = "Status")]
            [MessageDistributor(MessageType.Command)]
            public OPEN_SDK_STATUS m_AppStatus;
            /// <summary>
            /// OPEN_SDK_PERMISSION_XXX 
            /// </summary>
            [JsonProperty(PropertyName = "Permission")]
            [MessageDistributor(MessageType.Command)]
            public OPEN_SDK_PERMISSION m_AppPermission;
            /// <summary>
            /// 어플리케이션 id , app name 
            /// </summary>
            [JsonProperty(PropertyName = "AppID")]
            [MessageDistributor(MessageType.Command)]
            public string m_strAppID = "";
            /// <summary>
            /// 버전 
            /// </summary>
            [JsonProperty(PropertyName = "Version")]
            [MessageDistributor(MessageType.Command)]
            public string m_strVersion = "";
            
        }

        /// <summary>
        /// 등록된 OPEN SDK 목록 
        /// </summary>
        [JsonProperty(PropertyName = "AppList")]
        [MessageDistributor(MessageType.Command)]
        public List<OpenApp> m_lstOpenAppList = new List<OpenApp>();
    }
}
