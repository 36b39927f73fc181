/*
 * Defines the camera image-setting messages, and maps each field to a fixed JSON name tagged with
 * MessageType.Command. ImageCameraOptions reports, for each setting, a CAMERA_SETTING_ACTION flag.
 * It also carries the allowed compensation and day/night modes and the PIRIS position bounds.
 * ImageCamera groups three plain setting blocks: backlight, exposure and day/night. Each block
 * names the setting it concerns through its Parameter field and then carries the values for it.
 * Only ImageCameraOptions and ImageCamera derive from BaseCommand; in this file the three blocks
 * are reached only by nesting inside ImageCamera.
 */
using System;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib.Control
{
    /// <summary>
    /// 카메라 옵션
    /// </summary>
    /// 
    [Serializable]
    public class ImageCameraOptions : BaseCommand
    {
        /// <summary>
        /// 보상 모드 설정 상태 
        /// </summary>
        [JsonProperty(PropertyName = "CompensationModeAction")]
        [MessageDistributor(MessageType.Command)]
        public CAMERA_SETTING_ACTION m_nCompensationModeAction;
        /// <summary>
        /// WDR 레벨 설정 상태 
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "WDRLevelAction")]
        public CAMERA_SETTING_ACTION m_nWDRLevelAction;
        /// <summary>
        /// PI-Iris 지원 상태 
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "PIRISPositionAction")]
        public CAMERA_SETTING_ACTION m_nPIRISPositionAction;
        /// <summary>
        /// DayNight 모드 설정 상태 
        /// </summary>
        [JsonProperty(PropertyName = "DayNightModeAction")]
        [MessageDistributor(MessageType.Command)]
        public CAMERA_SETTING_ACTION m_nDayNightModeAction;
        /// <summary>
        /// IMAGE_CAMERA_COMPENSATION
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "CompensationModeRange")]
        public IMAGE_CAMERA_COMPENSATION_MODE m_nCompensationModeRange;
        /// <summary>
        /// PI-Iris 최대값 
        /// </summary>
        [JsonProperty(PropertyName = "PIRISPositionMax")]
        [MessageDistributor(MessageType.Command)]
        public uint m_nPIRISPositionMax;
        /// <summary>
        /// PI-Iris 최소값 
        /// </summary>
        [JsonProperty(PropertyName = "PIRISPositionMin")]
        [MessageDistributor(MessageType.Command)]
        public uint m_nPIRISPositionMin;
        /// <summary>
        /// IMAGE_CAMERA_DAYANDNIGHT
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "DayNightModeRange")]
        public IMAGE_CAMERA_DAYNIGHT_MODE m_nDayNightModeRange;

        /// <summary>
        /// Empty constructor, so every field keeps its default: each action flag and mode range
        /// holds its enum's zero value, and both PIRIS bounds are 0 until a sender fills them.
        /// </summary>
        public ImageCameraOptions()
        {

        }
    }

    /// <summary>
    /// 백라이트 모드 
    /// </summary>
    /// 
    [Serializable]
    public class ImageCameraBacklight
    {
        /// <summary>
        /// BACKLIGHT 관련 
        /// </summary>
        [JsonProperty(PropertyName = "Parameter")]
        [MessageDistributor(MessageType.Command)]
        public IMAGE_CAMERA_BACKLIGHT_PARAM m_nParameter;
        /// <summary>
        /// IMAGE_CAMERA_COMPENSATION
        /// </summary>
        [JsonProperty(PropertyName = "CompensationMode")]
        [MessageDistributor(MessageType.Command)]
        public IMAGE_CAMERA_COMPENSATION_MODE m_nCompensationMode;
        /// <summary>
        /// IMAGE_SETTING_LEVEL 레벨 
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "WDRLevel")]
        public IMAGE_SETTING_LEVEL m_nWDRLevel;

        /// <summary>
        /// Empty constructor; m_nParameter, m_nCompensationMode and m_nWDRLevel start at their
        /// enums' zero values. The class has no BaseCommand base, and in this file it is reached
        /// only through ImageCamera's Backlight field.
        /// </summary>
        public ImageCameraBacklight()
        {
        }
    }

    /// <summary>
    /// 노출모드 
    /// </summary>
    /// 
    [Serializable]
    public class ImageCameraExposure
    {
        /// <summary>
        /// EXPOSURE_PARAM_XXX
        /// </summary>
        [JsonProperty(PropertyName = "Parameter")]
        [MessageDistributor(MessageType.Command)]
        public IMAGE_CAMERA_EXPOSURE_PARAM m_nParameter;
        /// <summary>
        /// IMAGE_CAMERA_PIRIS_MODE
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "PIRISMode")]
        public IMAGE_CAMERA_PIRISMODE m_nPIRISMode;
        /// <summary>
        /// PI_RIS position
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "PIRISPosition")]
        public uint m_nPIRISPosition;

        /// <summary>
        /// Empty constructor that leaves m_nPIRISPosition at 0. Nothing in this class checks that
        /// position against the PIRISPositionMin and PIRISPositionMax reported by
        /// ImageCameraOptions.
        /// </summary>
        public ImageCameraExposure()
        {

        }
    }

    /// <summary>
    /// 야간모드
    /// </summary>
    /// 
    [Serializable]
    public class ImageCameraDayNight
    {
        /// <summary>
        /// DAY N NIGHT 관련 
        /// </summary>
        [JsonProperty(PropertyName = "Parameter")]
        [MessageDistributor(MessageType.Command)]
        public IMAGE_CAMERA_DAYNIGHT_PARAM m_nParameter;
        /// <summary>
        /// IMAGE_CAMERA_DAYANDNIGHT
        /// </summary>
        [JsonProperty(PropertyName = "DayNightMode")]
        [MessageDistributor(MessageType.Command)]
        public IMAGE_CAMERA_DAYNIGHT_MODE m_nDayNightMode;

        /// <summary>
        /// Empty constructor; both the parameter selector and m_nDayNightMode start at their enums'
        /// zero values.
        /// </summary>
        public ImageCameraDayNight()
        {
        }
    }

    /// <summary>
    /// Wraps the three setting blocks in one command, serialized under the keys Backlight, Exposure
    /// and DayNight. Each block is created by its field initializer, so a newly built ImageCamera
    /// has no null section until one of these public fields is reassigned.
    /// </summary>
    [Serializable]
    public class ImageCamera : BaseCommand
    {
        /// <summary>
        /// ImageCameraBacklight 정보 
        /// </summary>
        [JsonProperty(PropertyName = "Backlight")]
        [MessageDistributor(MessageType.Command)]
        public ImageCameraBacklight m_ImageCameraBacklight = new ImageCameraBacklight();
        /// <summary>
        /// ImageCameraExposure 정보 
        /// </summary>
        [JsonProperty(PropertyName = "Exposure")]
        [MessageDistributor(MessageType.Command)]
        public ImageCameraExposure m_ImageCameraExposure = new ImageCameraExposure();
        /// <summary>
        /// ImageCameraDayNight 정보 
        /// </summary>
        [JsonProperty(PropertyName = "DayNight")]
        [MessageDistributor(MessageType.Command)]
        public ImageCameraDayNight m_ImageCameraDayNight = new ImageCameraDayNight();

    }
}
