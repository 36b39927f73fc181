using System;
using CommonLib.Json;

namespace CommonLib.Channels.Entities
{
    /// <summary>
    /// An entity a channel offers (live video, playback, talk ...): a BaseObj marked ENTITY with
    /// its entity type; the DataCenter keys entities by Uuid.
    /// </summary>
    [Serializable]
    public class BaseEntity : BaseObj
    {
        protected ENTITY_TYPE m_nType;

        public BaseEntity(Guid uuid, ENTITY_TYPE type)
            : base(DATA_TYPE.ENTITY)
        {
            m_Uuid = uuid;
            m_nType = type;
        }

        [MessageDistributor(MessageType.All)]
        public ENTITY_TYPE Type
        {
            get { return m_nType; }
            set { m_nType = value; }
        }
    }

    [Serializable]
    public class LiveVideoEntity : BaseVideoEntity
    {
        public ENTITY_CAPABILITY Capability { get; set; }
        public CODEC_TYPE m_nVideoCodecCap;
        public CODEC_TYPE m_nAudioCodecCap;

        public LiveVideoEntity(Guid uuid)
            : base(uuid, ENTITY_TYPE.MEDIA_VIDEO_LIVE)
        {
        }
    }

    [Serializable]
    public class PlaybackVideoEntity : BaseVideoEntity
    {
        public CODEC_TYPE m_nVideoCodecCap;
        public CODEC_TYPE m_nAudioCodecCap;
        public PLAYBACK_CAP m_nPlayCap;
        public PLAYBACK_SPEED_CAP m_nSpeedCap;
        public PLAYBACK_SPEED_CAP m_nSlowSpeedCap;

        public PlaybackVideoEntity(Guid uuid)
            : base(uuid, ENTITY_TYPE.MEDIA_VIDEO_PLAYBACK)
        {
        }
    }

    /// <summary>A video entity, live or playback (what a MediaAgent caches for its viewers).</summary>
    [Serializable]
    public class BaseVideoEntity : BaseEntity
    {
        public BaseVideoEntity(Guid uuid, ENTITY_TYPE type)
            : base(uuid, type)
        {
        }
    }

    [Serializable]
    public class TalkEntity : BaseEntity
    {
        public CODEC_TYPE m_nCodec;
        public short m_nChannel;
        public short m_nBitsPerSample;
        public int m_nSampleRate;
        public int m_nFrameSize;

        public TalkEntity(Guid uuid)
            : base(uuid, ENTITY_TYPE.MEDIA_AUDIO_TALK)
        {
        }
    }
}
