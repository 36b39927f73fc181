using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib.Control
{
    /// <summary>
    /// Bookmark : 복합베이스로 
    /// </summary>
    /// 
    [Serializable]
    public class Bookmark : BaseCommand
    {
        /// <summary>
        /// 시작 
        /// </summary>
        [JsonProperty(PropertyName = "StartTime")]
        [MessageDistributor(MessageType.Command)]
        public SYSTEM_TIME m_tStart = new SYSTEM_TIME();
        /// <summary>
        /// 종료 
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "EndTime")]
        public SYSTEM_TIME m_tEnd = new SYSTEM_TIME();
        /// <summary>
        /// 북마크 설명 
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "Description")]
        public string m_strDescription = "";
        /// <summary>
        /// 북마크 ID 
        /// </summary>
        [JsonProperty(PropertyName = "BookmarkID")]
        [MessageDistributor(MessageType.Command)]
        public uint m_nBookmarkID = 0;
        /// <summary>
        /// 잠금여부 
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "LockFlag")]
        public bool m_bLockFlag = false;
        /// <summary>
        /// 트랙ID (타입으로 봐서는 PTZID) 
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "TrackID")]
        public int m_nTrackID = -1;
        /// <summary>
        /// 스트림 타입 , jpeg, mpeg4, h264 
        /// </summary>
        [JsonProperty(PropertyName = "StreamType")]
        [MessageDistributor(MessageType.Command)]
        public STREAM_TYPE m_nStreamType =0;

        /// <summary>
        /// Shallow copy: the start and end time objects stay shared, so changing a time on the copy
        /// also changes the original.
        /// </summary>
        public Bookmark Copy()
        {
            return (Bookmark)this.MemberwiseClone();
        }

    }

    /// <summary>
    /// 북마크 쿼리 시작, 종료
    /// </summary>
    /// 
    [Serializable]
    public class BookmarkQuery : BaseCommand
    {
        /// <summary>
        /// 시작 
        /// </summary>
        [JsonProperty(PropertyName = "StartTime")]
        [MessageDistributor(MessageType.Command)]
        public SYSTEM_TIME m_tStart = new SYSTEM_TIME();
        /// <summary>
        /// 종료 
        /// </summary>
        [JsonProperty(PropertyName = "EndTime")]
        [MessageDistributor(MessageType.Command)]
        public SYSTEM_TIME m_tEnd = new SYSTEM_TIME();
        /// <summary>
        /// 트랙ID (타입으로 봐서는 PTZID) 
        /// </summary>
        [JsonProperty(PropertyName = "TrackID")]
        [MessageDistributor(MessageType.Command)]
        public int m_nTrackID = -1;

        /// <summary>
        /// Shallow copy; the start and end time objects stay shared with the original.
        /// </summary>
        public BookmarkQuery Copy()
        {
            return (BookmarkQuery)this.MemberwiseClone();
        }

    }
    /// <summary>
    /// 북마크 이벤트 move xxx
    /// </summary>
    /// 
    [Serializable]
    public class BookmarkEvtSession : BaseCommand
    {
        /// <summary>
        /// 요청한 timepoint 에 있는 이벤트 SESSION 목록 
        /// </summary>
        public List<uint> m_lstSessID = new List<uint>();

        /// <summary>
        /// Shallow copy; the session ID list is shared, so adding to the copy's list also adds to
        /// the original's.
        /// </summary>
        public BookmarkEvtSession Copy()
        {
            return (BookmarkEvtSession)this.MemberwiseClone();
        }
    }
    /// <summary>
    /// 썸네일 
    /// </summary>
    /// 
    [Serializable]
    public class Thumbnail : BaseCommand
    {
        /// <summary>
        /// 시각 UTC
        /// </summary>
        [JsonProperty(PropertyName = "UTC")]
        [MessageDistributor(MessageType.Command)]
        public uint m_nUTC;
        /// <summary>
        /// 로그 ID
        /// </summary>
        [JsonProperty(PropertyName = "LogID")]
        [MessageDistributor(MessageType.Command)]
        public string m_strLogID = "";
        /// <summary>
        /// 이미지 
        /// </summary>
        public byte[] m_btImage;

        /// <summary>
        /// Shallow copy; the image byte array is shared, not duplicated.
        /// </summary>
        public new Thumbnail Copy()
        {
            return (Thumbnail)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// HTTPS 인증서 정보 
    /// </summary>
    /// 
    [Serializable]
    public class SSLInformation : BaseCommand
    {
        /// <summary>
        /// 인증서명 
        /// </summary>
        public string m_strCertificationName = "";
        /// <summary>
        /// 인는서 유효기간, ~라는 형식으로 
        /// </summary>
        public string m_strExpireDate = "";
        /// <summary>
        /// SSL 사용 옵션  SSL_OPTION_XXX 
        /// </summary>
        public uint m_nOption = 0;

        /// <summary>
        /// Copies the object; its fields are only strings and a number, so the copy's fields can be
        /// set again without touching the original.
        /// </summary>
        public new SSLInformation Copy()
        {
            return (SSLInformation)this.MemberwiseClone();
        }    
    }

    /// <summary>
    /// 헬스체크 리스트 
    /// </summary>
    /// 
    [Serializable]
    public class HealthcheckInfo : BaseCommand
    {
        /// <summary>
        /// 헬스체크 정보 
        /// </summary>
        public string m_strHealthInfo = "";
        /// <summary>
        /// 타입 정보 
        /// </summary>
        public string m_type = "";//HEALTH_ == whit or black
        /// <summary>
        /// 마우스 클릭 지점 
        /// </summary>
        public System.Drawing.Point m_Loction = new System.Drawing.Point();

        /// <summary>
        /// The click point is a struct and is duplicated by the copy; the strings are shared
        /// references, which is harmless because they cannot be changed.
        /// </summary>
        public new HealthcheckInfo Copy()
        {
            return (HealthcheckInfo)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// 전체광각 카메라 디바이스 배정 정보 
    /// </summary>
    /// 
    [Serializable]
    public class PanoramaAssignInfo : BaseCommand
    {
        /// <summary>
        /// Links one box camera, by its UUID and parent UUID, to a panorama camera.
        /// </summary>
        [Serializable]
        public class PanoramaAssignCamInfo
        { 
            public Guid m_BoxCamUuid;
            public Guid m_BoxCamParentUuid;//디바이스에서 나오는 여부 속성아님 그래서 북숙후
        }
        /// <summary>
        /// Starts empty; a panorama camera with no assigned box cameras has an empty list, not
        /// null.
        /// </summary>
        public List<PanoramaAssignCamInfo> m_lstPanoramaAssignCamInfo = new List<PanoramaAssignCamInfo>();

         /// <summary>
         /// Shallow copy; the assignment list and its entries are shared with the original.
         /// </summary>
         public new PanoramaAssignInfo Copy()
        {
            return (PanoramaAssignInfo)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// 전체광각 카메라 화각 매핑 정보 
    /// </summary>
    /// 
    [Serializable]
    public class PanoramaMapInfo : BaseCommand
    {
        /// <summary>
        /// 올바른 정보인지 체크 
        /// </summary>
        public bool m_bIsValid =false;
        /// <summary>
        /// 이미지 경로 정리하기. 
        /// </summary>
        public string m_strMapFilePath=string.Empty;
       
        /// <summary>
        /// The validity flag starts false, so a new map counts as invalid until something sets it.
        /// </summary>
        public new PanoramaMapInfo Copy()
        {
            return (PanoramaMapInfo)this.MemberwiseClone();
        }
    }
}
