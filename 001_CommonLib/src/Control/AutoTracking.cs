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
    public class AutotrackingOptions : BaseCommand
    {
        /// <summary>
        /// 초점화각 좌표값 설정 사용 
        /// </summary>
        [JsonProperty(PropertyName = "TargetLockCoodinateAction")]
        [MessageDistributor(MessageType.Command)]
        public CAMERA_SETTING_ACTION m_nTargetLockCoodinateAction;
        /// <summary>
        /// 추적설정 사용 
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "EnableAction")]
        public CAMERA_SETTING_ACTION m_nEnableAction;

        /// <summary>
        /// Reports which auto-tracking settings may be changed: the target lock coordinate and
        /// tracking on or off.
        /// </summary>
        public AutotrackingOptions()
        {

        }
    }

    /// <summary>
    /// AutotrackingControl
    /// </summary>
    /// 
    [Serializable]
    public class AutotrackingControl : BaseCommand
    {
        /// <summary>
        /// AUTOTRACKING_XXX
        /// </summary>
        [JsonProperty(PropertyName = "Parameter")]
        [MessageDistributor(MessageType.Command)]
        public AUTOTRACKING_PARAM m_nParameter;
        /// <summary>
        /// 자동추적된 물체의 화각상의 위치였던 포인팅 위치를 고정 
        /// </summary>
        [JsonProperty(PropertyName = "TargetLockCoordinateX")]
        [MessageDistributor(MessageType.Command)]
        public int m_nTargetLockCoordinateX;
        /// <summary>
        /// 자동추적된 물체의 화각상의 위치였던 포인팅 위치를 고정 
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "TargetLockCoordinateY")]
        public int m_nTargetLockCoordinateY;

        /// <summary>
        /// Fixes the on-screen point where the tracked object was; the parameter field tells which
        /// of the values a command carries.
        /// </summary>
        public AutotrackingControl()
        {

        }
    }

    /// <summary>
    /// 카메라 옵션
    /// </summary>
    /// 
    [Serializable]
    public class Autotracking : BaseCommand
    {
        /// <summary>
        /// AutotrackingParam
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "Parameter")]
        public AUTOTRACKING_PARAM m_nParameter;
        /// <summary>
        /// Autotrack Ansble
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "Enable")]
        public bool m_bEnable;

        /// <summary>
        /// Turns auto-tracking on or off; the parameter field selects what the command changes.
        /// </summary>
        public Autotracking()
        {

        }
    }
}
