/*
 * VideoProfile carries a list of uuids and a list of VideoProfileInfo entries. Each entry
 * describes one camera's video profile: capability values, codec, VideoInfo, fisheye lens type,
 * PTZ install type, view mode and fisheye sub-menus. VideoProfileInfo.Copy deep-copies the nested
 * VideoInfo and each sub-menu, and two properties expose one stored capability value in two forms.
 */
using System;
using System.Collections.Generic;
using CommonLib.Channels.Entities;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    [Serializable()]
    public class VideoProfile : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("UuidList")]
        public List<Guid> m_lstUuid = new List<Guid>();

        [JsonProperty("ProfileInfoList")]
        [MessageDistributor(MessageType.Command)]
        public List<VideoProfileInfo> m_lstProfile = new List<VideoProfileInfo>();
    }

    public class VideoProfileInfo : BaseObj
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("CamUuid")]
        public Guid m_nCamUuid = Guid.Empty;

        [JsonProperty("Profile")]
        [MessageDistributor(MessageType.Command)]
        public UInt32 m_nProfile = 0;

        [JsonProperty("ResolutionCap")]
        [MessageDistributor(MessageType.Command)]
        public UInt32 m_nResolutionCap = 0;

        [JsonProperty("FrameRateCap")]
        [MessageDistributor(MessageType.Command)]
        public UInt32 m_nFrameRateCap = 0;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("QualityCap")]
        public UInt32 m_nQualityCap = 0;

        [JsonProperty("VideoCodec")]
        [MessageDistributor(MessageType.Command)]
        public CODEC_TYPE m_nVideoCodec;

        [JsonProperty("VideoInfo")]
        [MessageDistributor(MessageType.Command)]
        public VideoInfo m_VideoGetInfo = new VideoInfo();

        [JsonProperty("FishEyeLensType")]
        [MessageDistributor(MessageType.Command)]
        public FISHEYE_LENS_TYPE m_nFisheyeLensType;

        [JsonProperty("PtzInstallType")]
        [MessageDistributor(MessageType.Command)]
        public PTZ_INSTALL_TYPE m_nInstType;

        /// <summary>
        /// Serialized under the JSON key CamearViewMode, and the next field under
        /// FisEyeSubMenuList, spelled exactly so; readers of this JSON must use those keys.
        /// </summary>
        [JsonProperty("CamearViewMode")]
        [MessageDistributor(MessageType.Command)]
        public CAMERA_VIEW_MODE m_nCameraViewMode;
        
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("FisEyeSubMenuList")]
        public List<FishEyeSubMenu> m_lstFishEyeSubMemu = new List<FishEyeSubMenu>();

        public string m_strOID;
        /// <summary>
        /// Backing store shared by Capability and CapabilityEx; it has no JsonProperty attribute of
        /// its own.
        /// </summary>
        protected UInt64 m_nCapability = 0;

        /// <summary>
        /// Starts from a shallow clone, then replaces m_VideoGetInfo and the sub-menu list with
        /// copies, so edits to the copy's VideoInfo or menus leave the original alone. Both
        /// m_VideoGetInfo and the list must be non-null, or this throws a NullReferenceException.
        /// </summary>
        public VideoProfileInfo Copy()
        {
            VideoProfileInfo cpyVideo = (VideoProfileInfo)MemberwiseClone();
            cpyVideo.m_VideoGetInfo = m_VideoGetInfo.Copy();

            List<FishEyeSubMenu> lstSubMenu = new List<FishEyeSubMenu>();
            foreach (var menu in m_lstFishEyeSubMemu)
                lstSubMenu.Add(menu.Copy());

            cpyVideo.m_lstFishEyeSubMemu = lstSubMenu;
            return cpyVideo;
        }

        /// <summary>
        /// Reads and writes m_nCapability through ENTITY_CAPABILITY; setting a value whose number
        /// is 5 makes CapabilityEx return 5 too, since both map onto the same field.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        public ENTITY_CAPABILITY Capability
        {
            get { return (ENTITY_CAPABILITY)m_nCapability; }
            set { m_nCapability = (UInt64)value; }
        }

        /// <summary>
        /// The raw 64-bit view of the same capability value, marked for the distributor as an
        /// attribute rather than a command field.
        /// </summary>
        [MessageDistributor(MessageType.Attribute)]
        public UInt64 CapabilityEx
        {
            get { return m_nCapability; }
            set { m_nCapability = value; }
        }
    }
}
