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
    public class LiveVideoEntity : BaseEntity
    {
        public LiveVideoEntity(Guid uuid)
            : base(uuid, ENTITY_TYPE.MEDIA_VIDEO_LIVE)
        {
        }
    }

    [Serializable]
    public class PlaybackVideoEntity : BaseEntity
    {
        public PlaybackVideoEntity(Guid uuid)
            : base(uuid, ENTITY_TYPE.MEDIA_VIDEO_PLAYBACK)
        {
        }
    }

    [Serializable]
    public class TalkEntity : BaseEntity
    {
        public TalkEntity(Guid uuid)
            : base(uuid, ENTITY_TYPE.MEDIA_AUDIO_TALK)
        {
        }
    }
}
