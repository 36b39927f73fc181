/*
 * Talk command: a codec, a parameter, optional frame bytes and a control code, plus a list of
 * entries naming each camera by id, profile, media id and parent device id. AddTalkEntry builds
 * one entry and appends it; the overload without a device id stores Guid.Empty as the parent.
 */
using System;
using System.Collections.Generic;
using CommonLib.Channels;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib.Control
{

    [Serializable]
    public class MediaTalkCtrl : BaseCommand
    {
        public class TalkEntry
        {
            [MessageDistributor(MessageType.Command)]
            [JsonProperty("Profile")]
            public UInt32 m_nProfile;

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("MediaID")]
            public UInt32 m_nMediaID;

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("Uuid")]
            public Guid m_Uuid;

            [MessageDistributor(MessageType.Command)]
            [JsonProperty("ParentUuid")]
            public Guid m_ParentUuid;

            /// <summary>
            /// Parameters arrive camera id first and device id last, landing in m_Uuid and
            /// m_ParentUuid, with profile and media id between them.
            /// </summary>
            public TalkEntry(Guid cam_uuid, UInt32 nProfile, UInt32 nMediaID, Guid device_uuid)
            {
                m_Uuid = cam_uuid;
                m_nProfile = nProfile;
                m_nMediaID = nMediaID;
                m_ParentUuid = device_uuid;
            }
        }

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("CodecType")]
        public CODEC_TYPE m_nCodec;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Parameter")]
        public uint m_nParam;

        /// <summary>
        /// Raw frame bytes with no command marker or JSON name, unlike the other fields.
        /// </summary>
        public byte[] m_btFrameData;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Control")]
        public MEDIA_CONTROL m_nControl = MEDIA_CONTROL.TALK_STOP;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("EntryList")]
        public List<TalkEntry> m_lstEntry = new List<TalkEntry>();

        public MediaTalkCtrl()
        {
        }

        public void AddTalkEntry(Guid cam_uuid, UInt32 nProfile, UInt32 nMediaID)
        {
            TalkEntry cam = new TalkEntry(cam_uuid, nProfile, nMediaID, Guid.Empty);
            // No check for duplicates: calling twice with the same camera adds two entries.
            m_lstEntry.Add(cam);
        }

        public void AddTalkEntry(Guid cam_uuid, UInt32 nProfile, UInt32 nMediaID, Guid device_uuid)
        {
            TalkEntry cam = new TalkEntry(cam_uuid, nProfile, nMediaID, device_uuid);
            m_lstEntry.Add(cam);
        }
    }
}
