using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib.Control
{
    /// <summary>
    /// 카메라 옵션
    /// </summary>
    /// 
    [Serializable]
    public class ImageFocusOptions : BaseCommand
    {
        /// <summary>
        /// 줌 값 표시 사용  
        /// </summary>
        [JsonProperty(PropertyName = "ZoomAction")]
        [MessageDistributor(MessageType.Command)]
        public CAMERA_SETTING_ACTION m_nZoomAction;
        /// <summary>
        /// 초점 값 표시 사용  
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "FocusAction")]
        public CAMERA_SETTING_ACTION m_nFocusAction;
        /// <summary>
        /// 줌 제어 수준 리스트 
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "ZoomControlLevelList")]
        public List <int> m_lstZoomControlLevel = new List<int>();
        /// <summary>
        /// 초점 제어 수준 리스트 
        /// </summary>
        [JsonProperty(PropertyName = "FocusControlLevelList")]
        [MessageDistributor(MessageType.Command)]
        public List<int> m_lstFocusControlLevel=new List<int>();

        /// <summary>
        /// The two level lists start empty, never null, so readers can enumerate them without a
        /// check; an empty list means no control levels were reported.
        /// </summary>
        public ImageFocusOptions()
        {

        }
    }


    /// <summary>
    /// 카메라 옵션
    /// </summary>
    /// 
    [Serializable]
    public class ImageFocusControl : BaseCommand
    {
        /// <summary>
        /// 제어명령 구분 
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "Parameter")]
        public IMAGE_FOCUS_PARAM m_nParameter;
        /// <summary>
        /// 초점값
        /// </summary>
        [JsonProperty(PropertyName = "Focus")]
        [MessageDistributor(MessageType.Command)]
        public int m_nFocus;
        /// <summary>
        /// 줌 값 
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty(PropertyName = "Zoom")]
        public int m_nZoom;

        /// <summary>
        /// One focus or zoom command; the parameter field decides whether Focus or Zoom is the
        /// value that counts.
        /// </summary>
        public ImageFocusControl()
        {

        }
    }
}
