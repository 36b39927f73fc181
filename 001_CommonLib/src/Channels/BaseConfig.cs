using System;
using System.Collections.Generic;
using CommonLib.Json;

namespace CommonLib.Channels
{
    /// <summary>
    /// Base of every configuration the DataCenter keeps (users, groups, layouts, schedules ...):
    /// a BaseObj marked CONFIGURATION with its configuration type, name and description.
    /// </summary>
    [Serializable]
    public class BaseConfig : BaseObj
    {
        protected CONFIGURATION_TYPE m_nConfigType;
        protected String m_strName = "";
        protected String m_strDescription = "";

        public BaseConfig()
            : base(DATA_TYPE.CONFIGURATION)
        {
        }

        public BaseConfig(Guid uuid, Guid parent_uuid, CONFIGURATION_TYPE type)
            : base(DATA_TYPE.CONFIGURATION)
        {
            m_Uuid = uuid;
            m_ParentUuid = parent_uuid;
            m_nConfigType = type;
        }

        [MessageDistributor(MessageType.All)]
        public CONFIGURATION_TYPE ConfigType
        {
            get { return m_nConfigType; }
            set { m_nConfigType = value; }
        }

        [MessageDistributor(MessageType.Attribute)]
        public String Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        [MessageDistributor(MessageType.Attribute)]
        public String Description
        {
            get { return m_strDescription; }
            set { m_strDescription = value; }
        }
    }

    /// <summary>
    /// A screen layout: screen mode, split pattern and the camera of each tile (CamUID1..64 in
    /// the layout XML).
    /// </summary>
    [Serializable]
    public class Layout : BaseConfig
    {
        /// <summary>
        /// A map of a map layout: its image and the objects (cameras, links ...) placed on it.
        /// </summary>
        [Serializable]
        public class Map
        {
            [Serializable]
            public class MapEntry
            {
                public Guid m_nEntryGUID;
                public Guid m_nParentGUID;
                public uint m_nEntrySubUID;
                public MAP_OBJECT_TYPE m_nEntryType;
                public MAP_OBJECT_SUBTYPE m_nEntrySubType;
                public string m_strEntryName = "";
                public string m_strEntryImageName = "";
                public float m_fX;
                public float m_fY;
                public float m_fAngle;
                public float m_fSize = 1.0f;
                public double m_fLatitude;
                public double m_fLongitude;
            }

            public string m_strMapImagePath = "";
            public string m_strIconCabPath = "";
            public List<MapEntry> m_lstEntry = new List<MapEntry>();
        }

        public uint m_nScreenID;
        public SCREEN_MODE m_nScreenMode;
        public LAYOUT_PATTERN m_nPattern;
        public LAYOUT_TYPE m_nLayoutType;
        public Guid[] m_lstCamGUID = new Guid[DEF_VALUE.MAX_SCREEN_TILE_NUM];
        public Guid[] m_arrCamUuid = new Guid[DEF_VALUE.MAX_SCREEN_TILE_NUM];
        public uint[] m_lstProfileID = new uint[DEF_VALUE.MAX_SCREEN_TILE_NUM];
        public List<Map> m_lstMap = new List<Map>();

        public Layout()
            : base(Guid.Empty, Guid.Empty, CONFIGURATION_TYPE.LAYOUT)
        {
        }

        public Layout(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.LAYOUT)
        {
        }
    }

    [Serializable]
    public class UserGroup : BaseConfig
    {
        public USER_CAP m_nPermission;

        public UserGroup(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.USER_GROUP)
        {
        }
    }

    [Serializable]
    public class User : BaseConfig
    {
        public USER_CAP m_nPermission;
        // Servers the user holds permissions of its own on; empty: the group's permissions apply.
        public List<Guid> m_lstServerInfo = new List<Guid>();

        public User(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.USER)
        {
        }
    }

    /// <summary>
    /// A site of the site tree; m_lstOrdering keeps the order of its members.
    /// </summary>
    [Serializable]
    public class Site : BaseConfig
    {
        public List<Guid> m_lstOrdering = new List<Guid>();

        public Site(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.NONE)
        {
        }
    }

    [Serializable]
    public class ClientConfig : BaseConfig
    {
        public ClientConfig(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.CLIENT)
        {
        }
    }

    [Serializable]
    public class Favorite : BaseConfig
    {
        public Favorite(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.FAVORITE)
        {
        }
    }

    [Serializable]
    public class EventActionTable : BaseConfig
    {
        public EventActionTable(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.EVENTACTION_TABLE)
        {
        }
    }
}
