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

            public string m_strMapImagePath = "";
            public string m_strIconCabPath = "";
            public List<MapEntry> m_lstEntry = new List<MapEntry>();
            // How the map is shown: name, description, view position and angles, image size and
            // revision, icon scale, text size and place, 2D/3D, zoom, coordinates, floor.
            public string m_strMapName = "";
            public string m_strDescription = "";
            public float m_fMapPosX;
            public float m_fMapPosY;
            public float m_fMapPosZ;
            public float m_fMapAngX;
            public float m_fMapAngY;
            public int m_nMapImageRevNum;
            public int m_nMapImageWidth;
            public int m_nMapImageHeight;
            public float m_fIconScale = 1f;
            public int m_nFontSize;
            public int m_nTextLocation;
            public bool m_b3DMapMode;
            public float m_fMapZoom = 1f;
            public MAP_COORD_TYPE m_nCoordType;
            public int m_nFloor;

            /// <summary>One object placed on the map (camera tile, icon, link): what it is and where.</summary>
            [Serializable]
            public class MapEntry
            {
                public MAP_OBJECT_TYPE m_nEntryType;
                public MAP_OBJECT_SUBTYPE m_nEntrySubType;
                public Guid m_nEntryGUID;
                public Guid m_nParentGUID;
                public uint m_nEntrySubUID;
                public string m_strEntryName = "";
                public uint m_nMediaID;
                public float m_fX;
                public float m_fY;
                public float m_fAngle;
                public float m_fSize;
                public float m_fLatitude;
                public float m_fLongitude;
                public Guid m_nLinkedLayoutGUID;
                public string m_strEntryImageName = "";
            }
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

        public Layout Copy()
        {
            return (Layout)MemberwiseClone();
        }

        /// <summary>
        /// A panorama layout's camera (043 opens it before the free-style cameras); null otherwise.
        /// </summary>
        [Serializable]
        public class PanoramaInfo
        {
            public Guid m_nPanoramaCamGUID;
        }

        public PanoramaInfo m_PanoramaInfo = null;
    }

    [Serializable]
    public class UserGroup : BaseConfig
    {
        public USER_CAP m_nPermission;
        public USER_GROUP_TYPE m_userGroupType;

        public UserGroup Copy()
        {
            return (UserGroup)MemberwiseClone();
        }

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
        public USER_TYPE m_userType;
        public string m_strUserName = "";
        public string m_strPassword = "";
        public bool m_bEncryption;
        public string m_strPhone = "";
        public string m_strEmail = "";
        public string m_strAddress = "";
        /// <summary>The key of the SM the user logged in to.</summary>
        public Guid m_nLogInSMKey;

        public User Copy()
        {
            return (User)MemberwiseClone();
        }

        /// <summary>An SM the user logs in to: its address, the account, and what the login returned.</summary>
        [Serializable]
        public class ServerInfo
        {
            public string m_strServerIp = "";
            public int m_nServerPort;
            public string m_strId = "";
            public string m_strPassword = "";
            public Guid m_nSMKey;
            public User m_LogInUser;
            public UserGroup m_LogInUserGroup;
        }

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
        public CHANNEL_TYPE ChannelType { get; set; }
        public long CreateTime { get; set; }
        public bool IsTopSite { get; set; }
        public Guid SystemGuid { get; set; }

        public Site(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.NONE)
        {
        }
    }

    [Serializable]
    public class ClientConfig : BaseConfig
    {
        public bool m_bKeepDeviceEvent;
        public bool m_bLoginLock;
        public uint m_nLogInLockTime;

        public ClientConfig(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.CLIENT)
        {
        }
    }

    [Serializable]
    public class Favorite : BaseConfig
    {
        /// <summary>Cameras of the favorite's tiles, by tile (0-based).</summary>
        public Guid[] m_lstCamGUID = new Guid[64];
        public LAYOUT_PATTERN m_nPattern;

        public Favorite()
            : this(Guid.Empty, Guid.Empty)
        {
        }

        public Favorite(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.FAVORITE)
        {
        }
    }

    [Serializable]
    public class EventActionTable : BaseConfig
    {
        /// <summary>An event of the rule: the unit it comes from and its log type.</summary>
        [Serializable]
        public class BaseEvent
        {
            public Guid m_Uuid;
            public LOG_TYPE m_nUnitType;
        }

        /// <summary>An action of the rule on a unit; m_nUnitType tells the kind (6000 alarm out, 4000 camera).</summary>
        [Serializable]
        public class BaseAction
        {
            public Guid m_Uuid;
            public LOG_TYPE m_nUnitType;
        }

        [Serializable]
        public class RelayAction : BaseAction
        {
            public bool m_bUse;
        }

        [Serializable]
        public class CameraAction : BaseAction
        {
            public bool m_bBroadcast;
            public bool m_bPreset;
            public int m_nPresetIndex;
            public uint m_bInstantViewer;
            public bool m_bVideoExport;
            public bool m_bShowThumbnail;
            public bool m_bTour;
            public int m_nTourIndex;
            public bool m_bSwing;
            public int m_nSwingIndex;
            public bool m_bGroup;
            public int m_nGroupIndex;
            public bool m_bRecording;
            public uint m_nRecordingTime;
            public bool m_bRecordingStop;
        }

        public bool m_bEnable;
        public Guid m_nScheduleGuid;
        public uint m_nReturnTime;
        public uint m_nLevel;
        public uint m_nBroadcastFileIndex;
        public string m_strBroadcastFileName = "";
        public string m_strBroadcastPath = "";
        public COMPOSITE_EVENT_TYPE m_nCompositeEventType;
        public uint m_nCompositeEventDurationTime;
        public bool m_bSound;
        public bool m_bPopupMsg;
        public bool m_bEmail;
        public List<BaseEvent> m_lstEvent = new List<BaseEvent>();
        public List<BaseAction> m_lstAction = new List<BaseAction>();

        public EventActionTable()
            : this(Guid.Empty, Guid.Empty)
        {
        }

        public EventActionTable(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.EVENTACTION_TABLE)
        {
        }
    }
}
