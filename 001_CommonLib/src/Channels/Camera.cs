/*
 * Describes a camera channel: install and lens settings, PTZ capability, stream on/off flags,
 * privacy mask rectangles, and a table that maps each profile type to a profile number. Each of
 * these fields has a JSON name and a message-type tag. The constructor seeds five profile slots
 * with 0, GetVideoProfile reads the table and SetVideoProfile upserts into it. PanoramaCamera adds
 * a frame rate and a profile choice, and it sets its sub-type to panorama.
 */
using System;
using System.Collections.Generic;
using CommonLib.Channels.Entities;
using CommonLib.Control; // for MaskRect
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Channels
{
    public class Camera : BaseChannel
    {
        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("Covert")]
        public bool m_bCovert;

        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("Angle")]
        public float m_fAngle;

        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("InstallType")]
        public PTZ_INSTALL_TYPE m_nInstType;

        /// <summary>
        /// The JSON key has a trailing space, so serialized data uses "LensType " and readers must
        /// match that exact key.
        /// </summary>
        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("LensType ")]
        public uint m_nLensType;

        [MessageDistributor(MessageType.Attribute)]
        [JsonProperty("PtzCap")]
        public PTZ_CAP_TYPE m_nPtzCap;

        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("ProfileList")]
        public Dictionary<PROFILE_TYPE, ushort> m_lstProfile = new Dictionary<PROFILE_TYPE, ushort>();

        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("MediaProtocol")]
        public MEDIA_PROTOCOL_TYPE m_nPtclType = MEDIA_PROTOCOL_TYPE.MULTICAST;

        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("VideoOn")]
        public bool m_bVideoOn = true;

        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("AudioOn")]
        public bool m_bAudioOn = true;

        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("ShortCut")]
        public string m_strShortCut = "";

        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("MaskList")]
        public List<CommonLib.Control.MaskRect> m_ltMask = new List<CommonLib.Control.MaskRect>();

        /// <summary>
        /// Seeds LARGE, MEDIUM, SMALL, LIVETIME and PLAYBACK with 0, so each has an entry before
        /// any SetVideoProfile call. Dictionary.Add would throw on a duplicate key, but the fresh
        /// dictionary cannot hold one here.
        /// </summary>
        public Camera(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CHANNEL_TYPE.CAMERA)
        {
            if (m_lstProfile == null)
                m_lstProfile = new Dictionary<PROFILE_TYPE, ushort>();

            m_lstProfile.Add(PROFILE_TYPE.LARGE, 0);
            m_lstProfile.Add(PROFILE_TYPE.MEDIUM, 0);
            m_lstProfile.Add(PROFILE_TYPE.SMALL, 0);
            m_lstProfile.Add(PROFILE_TYPE.LIVETIME, 0);
            m_lstProfile.Add(PROFILE_TYPE.PLAYBACK, 0);
        }

        /// <summary>
        /// A missing type and a stored 0 both return 0, so a caller cannot tell an unset profile
        /// from profile 0.
        /// </summary>
        public ushort GetVideoProfile(PROFILE_TYPE type)
        {
            ushort nResult = 0;

            if (m_lstProfile.TryGetValue(type, out nResult))
            {
                return nResult;
            }

            return 0;
        }

        /// <summary>
        /// Overwrites an existing entry or adds a new one, so a type outside the five seeded ones
        /// is accepted too.
        /// </summary>
        public void SetVideoProfile(PROFILE_TYPE type, ushort nProfile)
        {
            if (m_lstProfile.ContainsKey(type))
            {
                m_lstProfile[type] = nProfile;
            }
            else
            {
                m_lstProfile.Add(type, nProfile);
            }
        }

        /// <summary>
        /// Camera derives from BaseChannel rather than BaseComponent, so it declares its own
        /// NetInfo and SetupURI under the same JSON names.
        /// </summary>
        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("NetworkInfo")]
        public NetworkInfo NetInfo
        {
            get { return m_NetworkInfo; }
            set { m_NetworkInfo = value; }
        }

        [MessageDistributor(MessageType.Setup)]
        [JsonProperty("SetupURI")]
        public string SetupURI
        {
            get { return m_strSetupURI; }
            set { m_strSetupURI = value; }
        }
    }

    public class PanoramaCamera : Camera
    {
        /// <summary>
        /// Defaults to 10. Unlike Camera's fields, this field and the profile type carry no
        /// MessageDistributor tag.
        /// </summary>
        [JsonProperty("FrameRate")]
        public uint m_nFrameRate = 10;

        [JsonProperty("ProfileType")]
        public PROFILE_TYPE m_nProfileType = PROFILE_TYPE.MEDIUM;

        public PanoramaCamera(Guid uuid, Guid parentUuid) : base(uuid, parentUuid)
        {
            ChannelSubType = CHANNEL_SUB_TYPE.CAMERA_PANORAMA;
        }
    }
}
