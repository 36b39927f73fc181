using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    /// <summary>
    /// Codec and resolution settings reported for one camera stream; every field is serialized by
    /// Newtonsoft.Json under the name given in its JsonProperty attribute, so renaming a C# field
    /// does not change the wire name.
    /// </summary>
    [Serializable]
    public class CodecInfo : BaseObj
    {
        [Newtonsoft.Json.JsonPropertyAttribute("CodecID")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nCodecID = 0;

        [Newtonsoft.Json.JsonPropertyAttribute("ChangedType")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public VIDEO_CHANGE_TYPE m_ChangedType;   // M,Resolution 변경여부

        [Newtonsoft.Json.JsonPropertyAttribute("CodecType")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public CODEC_TYPE m_CodecType; //M, Codec Type

        /// <summary>
        /// Supported frame rates; m_nFrameRateCount is kept as a separate field and is not derived
        /// from this list's Count, so the two can disagree.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("FrameRateInfoList")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public List<UInt16> m_lstFrameRateInfo = new List<UInt16>(); // M, 지원하는 Frame Rate list

        [Newtonsoft.Json.JsonPropertyAttribute("QualityCount")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nQualityCount = 0; //M, 지원하는 Quality 갯수

        [Newtonsoft.Json.JsonPropertyAttribute("QualityValue")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nQualityValue = 0; //M, Device기준의 현재 Quality 값 1~7

        [Newtonsoft.Json.JsonPropertyAttribute("CompressCount")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nCompressCount = 0;//M, 지원하는 Compression 갯수

        [Newtonsoft.Json.JsonPropertyAttribute("CompressValue")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nCompressValue = 0; //M, Device기준의 현재 Compression 값 1~7

        [Newtonsoft.Json.JsonPropertyAttribute("FrameRateCount")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nFrameRateCount = 0;//M, 지원하는 Frame Rate list 갯수

        /// <summary>
        /// For example, at a 30 fps limit this ranges 0 to 30, at 60 fps 0 to 60.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("FrameRateValue")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nFrameRateValue = 0; //m_FrameRateType Frame Rate Limit  value:0~30 or 0~60 fps
        
        [Newtonsoft.Json.JsonPropertyAttribute("ResolutionCount")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nResolutionCount = 0;//M, 지원하는 Resolution 갯수

        [Newtonsoft.Json.JsonPropertyAttribute("ResolutionValue")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nResolutionValue = 0; //M,Device기준의 현재 Resolution 값 1-15

        /// <summary>
        /// Each entry carries its own bitrate limits, so the current bitrate should be checked
        /// against the entry matching the chosen width and height.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ResolutionInfoList")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public List<CameraResolution> m_lstResolutionInfo = new List<CameraResolution>();

        [Newtonsoft.Json.JsonPropertyAttribute("BitrateControlCount")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nBitrateControlCount = 0;//Bit Rate Type (VBR/CBR/...) 1~3

        [Newtonsoft.Json.JsonPropertyAttribute("BitrateControlValue")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public BITRATE_CONTROL_TYPE m_BitrateControlValue;  // Device기준의 현재 Bitrate Control 값 BITRATE_CONTROL_TYPE

        [Newtonsoft.Json.JsonPropertyAttribute("BitrateValue")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt32 m_nBitrateValue = 0; //Device기준의 현재 Bitrate Limit 값 : 128 ~ m_nMaxBitrate

        /// <summary>
        /// GOP sizes are counted in frames, so the time they cover depends on frame rate: at 30 fps
        /// a GOP of 30 is one second and 900 is thirty seconds.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("GOPSizeMin")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nGOPSizeMin = 0;//GOP Size 최소값 : 0~900 ( Ex: Frame 기준 : 30 Frame Rate 일 경우 30 = 1초 )

        [Newtonsoft.Json.JsonPropertyAttribute("GOPSizeMax")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nGOPSizeMax = 0; //GOP Size 최대값 : 0~900 ( Ex: Frame 기준 : 30 Frame Rate 일 경우 30 = 1초 )

        [Newtonsoft.Json.JsonPropertyAttribute("GOPSizeValue")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nGOPSizeValue = 0; //Device기준의 현재 GOP Size 값 : 0~900 ( Ex: Frame 기준 : 30 Frame Rate 일 경우 30 = 1초 )

        [Newtonsoft.Json.JsonPropertyAttribute("ProfileMode")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt32 m_ProfileMode = 0; //Device기준의 현재 Profile 값 (B,M,H,Auto)

        [Newtonsoft.Json.JsonPropertyAttribute("SensorResolutionWidth")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nSensorResolutionWidth = 0; //센서 해상도 Width

        [Newtonsoft.Json.JsonPropertyAttribute("SensorResolutionHeight")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nSensorResolutionHeight = 0;  // 센서 해상도 Height

        
        /// <summary>
        /// Crop fields are only meaningful relative to the sensor size above; the crop rectangle is
        /// stored as X, Y, width and height in pixels.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CropMode")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nCropMode = 0; // Crop 기본값 센서 원본 사이즈

        [Newtonsoft.Json.JsonPropertyAttribute("CropX")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nCropX = 0; //Crop 할 X 시작점

        [Newtonsoft.Json.JsonPropertyAttribute("CropY")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nCropY = 0;  // Crop 할 Y 시작점

        [Newtonsoft.Json.JsonPropertyAttribute("CropWidth")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nCropWidth = 0; // Crop 할 Width

        [Newtonsoft.Json.JsonPropertyAttribute("CropHeight")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nCropHeight = 0; // Crop 할 Height

        public CodecInfo()
        {
        }

        /// <summary>
        /// Deep copy of the two lists; every other field is a value type or enum, so
        /// MemberwiseClone alone would leave the copy sharing both lists with the original.
        /// </summary>
        public CodecInfo Copy()
        {
            CodecInfo obj = (CodecInfo)MemberwiseClone();

            //Frame Rate 리스트 copy
            List<UInt16> frameRateList = new List<UInt16>();
            // UInt16 is a value type, so copying the elements is enough for this list.
            foreach (var item in m_lstFrameRateInfo)
            {
                frameRateList.Add(item);
            }
            obj.m_lstFrameRateInfo = frameRateList;

            // Resolution 리스트 copy
            List<CameraResolution> reslist = new List<CameraResolution>();
            foreach (var item in m_lstResolutionInfo)
            {
                // CameraResolution entries are copied individually so edits to a copy's resolution
                // limits never reach the original.
                reslist.Add(item.Copy());
            }
            obj.m_lstResolutionInfo = reslist;

            return obj;
        }
    }

    /// <summary>
    /// Limits for one resolution; the min and max bitrate pairs bound the bitrate allowed for CBR
    /// and VBR respectively.
    /// </summary>
    [Serializable]
    public class CameraResolution : BaseObj
    {
        [Newtonsoft.Json.JsonPropertyAttribute("Width")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nWidth = 0; // m_ResolutionType

        [Newtonsoft.Json.JsonPropertyAttribute("Height")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nHeight = 0; // m_ResolutionType

        [Newtonsoft.Json.JsonPropertyAttribute("MaxFramerate")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt32 m_nMaxFramerate = 0;

        [Newtonsoft.Json.JsonPropertyAttribute("MinCBRBitrate")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt32 m_nMinCBRBitrate = 0; // Limit용

        [Newtonsoft.Json.JsonPropertyAttribute("MaxCBRBitrate")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt32 m_nMaxCBRBitrate = 0; // Limit용

        [Newtonsoft.Json.JsonPropertyAttribute("MinVBRBitrate")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt32 m_nMinVBRBitrate = 0; //Limit용

        [Newtonsoft.Json.JsonPropertyAttribute("MaxVBRBitrate")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt32 m_nMaxVBRBitrate = 0; // Limit용

        [Newtonsoft.Json.JsonPropertyAttribute("DefaultCBRBitrate")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt32 m_nDefaultCBRBitrate = 0;
    
        [Newtonsoft.Json.JsonPropertyAttribute("DefaultVBRBitrate")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt32 m_nDefaultVBRBitrate = 0; // 기존 Device의 정책상 VBR에는 Default Bitrate를 Mbit/s Max로 사용하고 Client에서 계산 10/30 kbps 단위로 나가고 있다.

        /// <summary>
        /// Nonzero when this resolution has been cut down by a channel option.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("IsTruncated")]
        [CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.ALL)]
        public UInt16 m_nIsTruncated = 0; //Resolution 이 Channel Option 으로 짤린 여부.

        public CameraResolution()
        {
        }

        /// <summary>
        /// Every field is a value type, so a memberwise clone is a full copy.
        /// </summary>
        public CameraResolution Copy()
        {
            return (CameraResolution)MemberwiseClone();
        }
    }

}
