using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib.Control
{
    /// <summary>
    /// 하트비트 
    /// </summary>
    /// 
    [Serializable]
    public class HeartBeat : BaseObj
    {
        /// <summary>
        /// 체크 시간 
        /// </summary>
        [JsonProperty(PropertyName = "Time")]
        [MessageDistributor(MessageType.Command)]
        public uint m_nTime = 0;
        /// <summary>
        /// 관리자 체크 유무  0 : 없음, 1 : 있음 
        /// </summary>
        [JsonProperty(PropertyName = "HeartbeatType")]
        [MessageDistributor(MessageType.Command)]
        public uint m_nHeartbeatType = 0;
        /// <summary>
        /// 현재 구현 아직 안됨 
        /// </summary>
        [JsonProperty(PropertyName = "Reserved")]
        [MessageDistributor(MessageType.Command)]
        public uint m_nReserved = 0;

    }

    /// <summary>
    /// 등록 디바이스 정보 
    /// </summary>
    /// 
    [Serializable]
    public class RegInfo : BaseObj
    {
        /// <summary>
        /// 사용 device ID 리스트 
        /// </summary>
        public List<DeviceID> m_lstDeviceID = new List<DeviceID>();
        /// <summary>
        /// 제조사별 등록 리스트 
        /// </summary>
        public List<Vendor> m_lstVendor = new List<Vendor>();
    }

    /// <summary>
    /// 다바이스 ID
    /// </summary>
    /// 
    [Serializable]
    public class DeviceID : BaseObj
    {
        /// <summary>
        /// Numeric device ID, matched against Vendor.m_nDeviceID.
        /// </summary>
        public int m_nDeviceID;
        /// <summary>
        /// componenet UUID 
        /// </summary>
        public Guid m_DeviceUuid;
        /// <summary>
        /// 설치경로 
        /// </summary>
        public string m_strSPPath = "";
    }

    /// <summary>
    /// 제조사 정보 
    /// </summary>
    /// 
    [Serializable]
    public class Vendor : BaseObj
    {
        /// <summary>
        /// Same ID space as DeviceID.m_nDeviceID; it ties a vendor entry to a registered device.
        /// </summary>
        public int m_nDeviceID;
        /// <summary>
        /// componet UUID 
        /// </summary>
        public Guid m_ComponentUuid;
        /// <summary>
        /// 업데이트 여부 1이면 업데이트 
        /// </summary>
        public int m_nUpdate;
        /// <summary>
        /// 벤더 스트링 값 
        /// </summary>
        public string m_strVendorName = "";
        /// <summary>
        /// 모델명 
        /// </summary>
        public string m_strDeviceName = "";
        /// <summary>
        /// 어드레스 타입 
        /// </summary>
        public string m_strAddressType = "";
        /// <summary>
        /// 아이피 주소  
        /// </summary>
        public string m_strIP = "";
        /// <summary>
        /// 벤더 URL 
        /// </summary>
        public string m_strURL = "";
        /// <summary>
        /// 삼성 전용 DDNS 
        /// </summary>
        public string m_strSamsungDDNS = "";
        /// <summary>
        /// dalbeRex 전용 DDNS 
        /// </summary>
        public string m_striPOLiSDDNS = "";
        /// <summary>
        /// 인증 여부 
        /// </summary>
        public string m_strSetup = "";
        /// <summary>
        /// The vendor's DDNS under the name the registry reader uses ("Quavilor DDNS"): the same value as m_strSamsungDDNS.
        /// </summary>
        public string m_strQuavilorDDNS
        {
            get { return m_strSamsungDDNS; }
            set { m_strSamsungDDNS = value; }
        }
        /// <summary>
        /// 1 when the device reports its MAC address (registry "ExistMAC").
        /// </summary>
        public int m_nExistMAC;
        /// <summary>
        /// 1 when the device speaks SUNAPI (registry "SUNAPI").
        /// </summary>
        public int m_nSupportSUNAPI;
    }

    /// <summary>
    /// 비디오 Set, CSG에 보내는 구조
    /// </summary>
    /// 
    [Serializable]
    public class VideoSetInfo : BaseObj
    {
        /// <summary>
        /// 프루파일 값 porfile_xxx ,프로파일 변경 요청에서만 사용됨 
        /// </summary>
        [MessageDistributor(MessageType.Video)]
        [JsonProperty(PropertyName = "Profile")]
        public uint m_nProfile = 0;
        /// <summary>
        /// Profile 기타 프로파일, CHANGE_TYPE_XXX 
        /// </summary>
        [MessageDistributor(MessageType.Video)]
        [JsonProperty(PropertyName = "ChangedType")]
        public VIDEO_CHANGE_TYPE m_ChangedType;
        /// <summary>
        /// 비디오 코덱 frame,frameLimit ,Codc변경 요청 에서만 사용됨 
        /// </summary>
        [MessageDistributor(MessageType.Video)]
        [JsonProperty(PropertyName = "CodecType")]
        public CODEC_TYPE m_CodecType;
        /// <summary>
        /// 비디오 화질 , Quality 변경 요청에서만 사용됨  1~100 
        /// </summary>
        [MessageDistributor(MessageType.Video)]
        [JsonProperty(PropertyName = "QualityValue")]
        public ushort m_Quality = 0;
        /// <summary>
        /// 압축률 (기본 0) ~ Codc변경 요청에서만 사용됨 0~100 
        /// </summary>
        [MessageDistributor(MessageType.Video)]
        [JsonProperty(PropertyName = "CompressValue")]
        public ushort m_nCompress = 0;
        /// <summary>
        /// 지속적으로 보내줄 FPS, 녹화 모드 또는 이벤트 녹화 모드 일 때 최대 영상 프레임 설정에 사용됨 Codc변경 요청에서만 사용됨1~30 
        /// </summary>
        [JsonProperty(PropertyName = "FrameRateValue")]
        [MessageDistributor(MessageType.Video)]
        public ushort m_FrameRate = 0;
        /// <summary>
        /// 전송 영상의 Bitrate 설정 Fixed(고정), VBR(가변), Custom(중첩) Codc변경 요청에서만 사용됨 
        /// </summary>
        [JsonProperty(PropertyName = "BitrateControlValue")]
        [MessageDistributor(MessageType.Video)]
        public BITRATE_CONTROL_TYPE m_BitrateControl;
        /// <summary>
        /// Bitrate Control 이 Custom 설정일 때 사용되며 Bit/sec(초당 비트율) Codc변경 요청에서만 사용됨16,000~Sensor  Bit 
        /// </summary>
        [MessageDistributor(MessageType.Video)]
        [JsonProperty(PropertyName = "BitrateValue")]
        public UInt32 m_Bitrate = 0;
        /// <summary>
        /// H.264 Codec 사용시 비디오 압축을 위해 Group of Picture 설정시에 분할되는 Frame의 수 Codc변경 요청에서만 사용됨 
        /// </summary>
        [MessageDistributor(MessageType.Video)]
        [JsonProperty(PropertyName = "GOPSizeValue")]
        public ushort m_GOPSize = 0;
        /// <summary>
        /// 컴포넌트의 요청한 현재 지원 FPS 리스트 
        /// </summary>
        [MessageDistributor(MessageType.Video)]
        [JsonProperty(PropertyName = "ResolutionInfoList")]
        public CameraResolution m_Resolution = new CameraResolution();
        
    }

    /// <summary>
    /// 비디오 정보
    /// </summary>
    /// 
    [Serializable]
    public class VideoInfo : BaseObj
    {
        /// <summary>
        /// 뷰의 인테페인스 제어 모드 의미 
        /// </summary>
        [MessageDistributor(MessageType.Video)]
        [JsonProperty(PropertyName = "Profile")]
        public uint m_nProfile;
        /// <summary>
        /// 컴포넌트 지원 코덱 리스트 수, == m_lstCodecInfo.Count  
        /// </summary>
        [MessageDistributor(MessageType.Video)]
        [JsonProperty(PropertyName = "CodecCount")]
        public ushort m_nCodecCount = 0;
        /// <summary>
        /// 컴포넌트 지원 현재 코덱 
        /// </summary>
        [MessageDistributor(MessageType.Video)]
        [JsonProperty(PropertyName = "CurrentCodec")]
        public ushort m_nCurrentCodecID = 0;
        /// <summary>
        /// 컴포넌트 지원 코덱 정보 리스트 
        /// </summary>
        [MessageDistributor(MessageType.Video)]
        [JsonProperty(PropertyName = "CodecInfoList")]
        public List<CodecInfo> m_lstCodecInfo = new List<CodecInfo>();

        /// <summary>
        /// Deep-copies the codec list by calling Copy on each entry, so editing codecs on the copy
        /// leaves the original alone. The resulting list is a new list and never aliases the
        /// original's.
        /// </summary>
        public new VideoInfo Copy()
        {
            VideoInfo copy = (VideoInfo)this.MemberwiseClone();

            List<CodecInfo> codecInfos = new List<CodecInfo>();

            foreach (CodecInfo codecInfo in this.m_lstCodecInfo)
            {
                // Throws if the list holds a null entry, because Copy is called on each item.
                codecInfos.Add(codecInfo.Copy());
            }
            // Replaces the list reference that MemberwiseClone copied over; without this line both
            // objects would share one list.
            copy.m_lstCodecInfo = codecInfos;
            return copy;
        }
    }
}
