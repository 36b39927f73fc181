using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib.Control
{
    /// <summary>
    /// 서버 공지사항 조회 
    /// </summary>
    [Serializable]
    public class AnnouncementQuery : BaseCommand
    {
        /// <summary>
        /// 조회 분류 
        /// </summary>
        [JsonProperty(PropertyName = "Type")]
        [MessageDistributor(MessageType.Command)]
        public ANNOUNCEMENT_QUERY_TYPE m_nQueryType;
        /// <summary>
        /// 조회 키워드 
        /// </summary>
        [JsonProperty(PropertyName = "Keyword")]
        [MessageDistributor(MessageType.Command)]
        public string m_strQueryKeyword;

        /// <summary>
        /// The keyword is read according to the query type; it has no default and may be null.
        /// </summary>
        public AnnouncementQuery()
        {
        }
    }

    /// <summary>
    /// 서버 공지사항  
    /// </summary>
    /// 
    [Serializable]
    public class AnnouncementInfo : BaseCommand
    {
        /// <summary>
        /// 고유 ID 
        /// </summary>
        public Guid m_nAnnouncementID;
        /// <summary>
        /// 제목 
        /// </summary>
        public string m_strAnnouncementTitle;
        /// <summary>
        /// 날짜 ex) 2016/09/01 
        /// </summary>
        public string m_strAnnouncementDate;
        /// <summary>
        /// 초기 작성 날짜 
        /// </summary>
        public ulong m_nInitialDate;
        /// <summary>
        /// 초기 작성자 UUID 
        /// </summary>
        public Guid m_nInitializeAuthorUID;
        /// <summary>
        /// 초기 작성자명 
        /// </summary>
        public string m_strInitializeAuthorName;
        /// <summary>
        /// 공지 객체 
        /// </summary>
        public List<AnnouncementObject> m_ltAnnouncementObj = new List<AnnouncementObject>();
        /// <summary>
        /// 유저 그룹 정보 
        /// </summary>
        public AnnouncementGroup m_AnnouncementGroup = new AnnouncementGroup();

        /// <summary>
        /// Shallow copy: the object list and the group object stay shared with the original, so
        /// changing either through the copy changes the original too.
        /// </summary>
        public new AnnouncementInfo Copy()
        {
            return (AnnouncementInfo)this.MemberwiseClone();
        }

        /// <summary>
        /// 공지사항 작성 정보 
        /// </summary>
        [Serializable]
        public class AnnouncementObject
        {
            /// <summary>
            /// 작성자 ID 
            /// </summary>
            public string m_strAuthorID;
            /// <summary>
            /// 작성자 UUID 
            /// </summary>
            public Guid m_nAuthorUUID;
            /// <summary>
            /// 작성자 부모 UUID 
            /// </summary>
            public Guid m_nAuthorParentUUID;
            /// <summary>
            /// 작성 날짜 
            /// </summary>
            public ulong m_nLastUpdate;
            /// <summary>
            /// 내용 
            /// </summary>
            public string m_strDescription;
            /// <summary>
            /// 상태 값 
            /// </summary>
            public ulong m_nStautus;
        }

        /// <summary>
        /// 사용자 그룹 정보 
        /// </summary>
        [Serializable]
        public class AnnouncementGroup
        {
            /// <summary>
            /// 그룹 UUID
            /// </summary>
            public List<Guid> m_ltUserGroupUUID = new List<Guid>();
        }
    }
}
