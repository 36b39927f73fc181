/*
 * Plain data records for a video wall setup: gateways, decoder servers and their monitors, video
 * walls and their monitors, wall and monitor layouts, sequences and spots, tile spots, and
 * connection and service records. Fields are public and are read and written directly. Fields
 * marked JsonProperty are serialized by Newtonsoft.Json under the key given in that attribute.
 * Container types own lists of child items. Each type can clone itself with MemberwiseClone, and
 * each container's DeepCopy also rebuilds its child list from per-item Copy() calls, so that list
 * edits on a copy do not reach the original. Many types add get-only properties that return one of
 * their stored fields under another name.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using CommonLib.Json;

namespace CommonLib.Channels
{
    public class Vmg : BaseComponent
    {
        [MessageDistributor(MessageType.Attribute)]
        [JsonProperty("UserGroupUuid")]
        public Guid m_UserGroupUuid = Guid.Empty;

        [MessageDistributor(MessageType.Attribute)]
        [JsonProperty("LicenseChannel")]
        public UInt32 m_nLicenseChannel = 0;

        [MessageDistributor(MessageType.Attribute)]
        [JsonProperty("PCSpec")]
        public String m_strPCSpec = "";

        /// <summary>
        /// Unlike the three fields above, this field has neither MessageDistributor nor
        /// JsonProperty, so no JSON key name is set for it here.
        /// </summary>
        public String m_strSession = "";

        public Vmg(Guid uuid, Guid parent_uuid): base(uuid, parent_uuid, CHANNEL_TYPE.VM_GATEWAY)
        {
        }

        /// <summary>
        /// The base constructor runs first, and then both ids are set to Guid.Empty. A Vmg built
        /// this way has no identity until a caller assigns Uuid and ParentUuid.
        /// </summary>
        public Vmg(): base(CHANNEL_TYPE.VM_GATEWAY)
        {
            Uuid = Guid.Empty;
            ParentUuid = Guid.Empty;
        }

        /// <summary>
        /// This is a shallow copy. Every field Vmg declares is a Guid, number or string, so the
        /// clone shares nothing mutable through these fields; any inherited reference fields are
        /// shared.
        /// </summary>
        public Vmg Copy()
        {
            return (Vmg)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Holds the decoder server's settings and owns its DecoderMonitor children in
    /// m_lstDecoderMonitor. Use DeepCopy, not a plain clone, when a copy's monitor list will be
    /// edited.
    /// </summary>
    public class DecoderServer : BaseComponent
    {
        [MessageDistributor(MessageType.Attribute)]
        [JsonProperty("UserGroupUuid")]
        public Guid m_UserGroupUuid = Guid.Empty;

        [MessageDistributor(MessageType.Attribute)]
        [JsonProperty("DecoderType")]
        public DECODER_TYPE m_nDecoderType = DECODER_TYPE.NONE;

        [MessageDistributor(MessageType.Attribute)]
        [JsonProperty("MaxMonitorCnt")]
        public Int32 m_nMaxMonitorCnt = 0;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("ActiveMonitorCnt")]
        public Int32 m_nActiveMonitorCnt = 0;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("TilePatternCap")]
        public Int32 m_nTilePatternCap = 0;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("UseIFrame")]
        public Int32 m_nUseIFrame = 0;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("UseLowResolution")]
        public Int32 m_nUseLowResolution = 0;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("VideoBuffer")]
        public Int32 m_nVideoBuffer = 0;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("CudaDecoderCap")]
        public Boolean m_bCudaDecoderCap = false;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("UseCudaDecoder")]
        public Boolean m_bUseCudaDecoder = false;

        /// <summary>
        /// This field starts at 16; the other numeric fields in this class start at 0.
        /// </summary>
        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("CudaDecoderChannel")]
        public int m_nCudaDecoderChannel = 16;

        [MessageDistributor(MessageType.Attribute)]
        [JsonProperty("PCSpec")]
        public String m_strPCSpec = "";

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("DisplayOSD")]
        public DISPLAY_OSD_TYPE m_nDisplayOSD = DISPLAY_OSD_TYPE.ALL;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("DecoderMonitorList")]
        public List<DecoderMonitor> m_lstDecoderMonitor = new List<DecoderMonitor>();

        /// <summary>
        /// Both constructors create a new NetworkInfo, so each server gets its own NetInfo instance
        /// when it is built.
        /// </summary>
        public DecoderServer(Guid uuid, Guid parent_uuid) :
            base(uuid, parent_uuid, CHANNEL_TYPE.DECODER_SERVER)
        {
            this.NetInfo = new NetworkInfo();
        }

        public DecoderServer() :
            base(CHANNEL_TYPE.DECODER_SERVER)
        {
            this.NetInfo = new NetworkInfo();
        }

        /// <summary>
        /// MemberwiseClone copies the fields, and then a new list filled with Copy() of each
        /// monitor replaces the list. Adding a monitor to the copy leaves this server's list at its
        /// old count. Setting m_bActivated on a copied monitor leaves the original monitor
        /// unchanged. NetInfo is not rebuilt here, so if it is a class instance, both servers point
        /// at the same one.
        /// </summary>
        public DecoderServer DeepCopy()
        {
            DecoderServer cpy = (DecoderServer)this.MemberwiseClone();

            cpy.m_lstDecoderMonitor = new List<DecoderMonitor>();
            foreach (DecoderMonitor monitor in this.m_lstDecoderMonitor)
            {
                cpy.m_lstDecoderMonitor.Add(monitor.Copy());
            }

            return cpy;
        }
    }

    /// <summary>
    /// One output of a decoder server, identified by m_DecoderServerUuid and
    /// m_nDecoderMonitorIndex. New monitors start with m_bActivated set to true.
    /// </summary>
    public class DecoderMonitor : BaseChannel
    {
        [MessageDistributor(MessageType.Attribute)]
        [JsonProperty("DecoderServerUuid")]
        public Guid m_DecoderServerUuid = Guid.Empty;

        [MessageDistributor(MessageType.Attribute)]
        [JsonProperty("DecoderMonitorIndex")]
        public UInt32 m_nDecoderMonitorIndex = 0;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("Activated")]
        public bool m_bActivated = true;

        public DecoderMonitor(Guid uuid, Guid parent_uuid):
            base(uuid, parent_uuid, CHANNEL_TYPE.DECODER_MONITOR)
        {
        }

        public DecoderMonitor() :
            base(CHANNEL_TYPE.DECODER_MONITOR)
        {
        }

        public DecoderMonitor Copy()
        {
            return (DecoderMonitor)this.MemberwiseClone();
        }
        /// <summary>
        /// This is a get-only alias of m_nDecoderMonitorIndex, so a change of index must be written
        /// to the field itself.
        /// </summary>
        public UInt32 nMonitorIndex { get { return m_nDecoderMonitorIndex; } }
    }

    /// <summary>
    /// Holds the wall's settings and owns its WallMonitor children in m_lstWallMonitor. The row,
    /// column, pattern and OSD fields are plain values copied by MemberwiseClone.
    /// </summary>
    public class VideoWall : BaseComponent
    {
        [MessageDistributor(MessageType.Attribute)]
        [JsonProperty("UserGroupUuid")]
        public Guid m_UserGroupUuid = Guid.Empty;

        [MessageDistributor(MessageType.Attribute)]
        [JsonProperty("LicenseChannel")]
        public UInt32 m_nLicenseChannel = 0;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("Row")]
        public UInt32 m_nRow = 0;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("Column")]
        public UInt32 m_nColumn = 0;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("MaxPortCnt")]
        public UInt32 m_nMaxPortCnt = 0;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("LastWallModeUuid")]
        public Guid m_LastWallModeUuid = Guid.Empty;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("LastWallModeType")]
        public WALLMODE m_LastWallModeType;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("WallType")]
        public WALL_TYPE m_nWallType = WALL_TYPE.MONITORWALL;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("WallPattern")]
        public String m_strWallPattern = "";

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("WallOsdFlag")]
        public String m_strWallOsdflag = "1111111110";

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("OsdTextSize")]
        public UInt32 m_nOsdTextSize = 13;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("OsdIconSize")]
        public UInt32 m_nOsdIconSize = 1;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("MapTileSize")]
        public UInt32 m_nMapTileSize = 1;

        [MessageDistributor(MessageType.NonAttribute)]
        [JsonProperty("WallMonitorList")]
        public List<WallMonitor> m_lstWallMonitor = new List<WallMonitor>();

        public VideoWall(Guid uuid, Guid parent_uuid) :
            base(uuid, parent_uuid, CHANNEL_TYPE.VIDEO_WALL)
        {
        }

        public VideoWall() :
            base(CHANNEL_TYPE.VIDEO_WALL)
        {
        }

        /// <summary>
        /// Uses the same pattern as DecoderServer.DeepCopy. The wall monitor list is rebuilt from
        /// WallMonitor.Copy(), so the copy and the original hold different monitor objects; all
        /// other reference fields remain shared.
        /// </summary>
        public VideoWall DeepCopy()
        {
            VideoWall cpy = (VideoWall)this.MemberwiseClone();

            cpy.m_lstWallMonitor = new List<WallMonitor>();
            foreach(WallMonitor monitor in this.m_lstWallMonitor)
            {
                cpy.m_lstWallMonitor.Add(monitor.Copy());
            }

            return cpy;
        }
    }

    /// <summary>
    /// Links a slot on the wall (m_nWallMonitorIndex) to a decoder output (m_DecoderUuid,
    /// m_DecoderMonitorUuid, m_nDecoderMonitorIndex). None of its fields carry JsonProperty or
    /// MessageDistributor.
    /// </summary>
    public class WallMonitor : BaseChannel
    {
        public Guid m_DecoderUuid = Guid.Empty;
        public UInt32 m_nWallMonitorIndex    = 0;
        public Guid m_DecoderMonitorUuid     = Guid.Empty;
        public UInt32 m_nDecoderMonitorIndex = 0;
        public UInt32 m_nSourceIndex         = 0;
        public String m_strSourceName        = "";
        public SVM_DEVICE_TYPE m_nMonitorSourceType;
        public Boolean m_bAlarmMonitor = false;


        public WallMonitor(Guid uuid, Guid parent_uuid) :
            base(uuid, parent_uuid, CHANNEL_TYPE.WALL_MONITOR)
        {
        }

        public WallMonitor() :
            base(CHANNEL_TYPE.WALL_MONITOR)
        {
        }

        public WallMonitor Copy()
        {
            return (WallMonitor)this.MemberwiseClone();
        }
        /// <summary>The decoder that drives this monitor.</summary>
        public new Guid Parent { get { return m_DecoderUuid; } }
        /// <summary>
        /// m_DecoderId and the Parent getter above both return m_DecoderUuid and have no setter. To
        /// move a monitor to another decoder, assign m_DecoderUuid.
        /// </summary>
        public Guid m_DecoderId { get { return m_DecoderUuid; } }
        public UInt32 nWallMonitorIndex { get { return m_nWallMonitorIndex; } }
    }

    /// <summary>
    /// A saved layout for one wall (m_WallUuid) that is m_nRow by m_nCol. Each WallLayoutItem
    /// places a monitor item, given by type and uuid, at a wall monitor index.
    /// </summary>
    public class WallLayout : BaseConfig
    {
        public Guid m_WallUuid      = Guid.Empty;
        public Guid m_UserGroupUuid = Guid.Empty;
        public UInt32 m_nRow        = 0;
        public UInt32 m_nCol        = 0;
        public WALL_LAYOUT_TYPE m_nWallLayoutType;
        public String m_strWallPattern = "";
        public List<WallLayoutItem> m_lstWallLayoutItem = new List<WallLayoutItem>();

        /// <summary>
        /// Every field of this item is a value type, so its MemberwiseClone is already a full copy.
        /// </summary>
        public class WallLayoutItem
        {
            public UInt32 m_nWallMonitorIndex    = 0;
            public MONITOR_ITEM_TYPE m_nMonitorItemType;
            public Guid m_MonitorItemUuid = Guid.Empty;

            public WallLayoutItem Copy()
            {
                return (WallLayoutItem)this.MemberwiseClone();
            }
        }

        public WallLayout(Guid uuid, Guid parent_uuid):
            base(uuid, parent_uuid, CONFIGURATION_TYPE.WALL_LAYOUT)
        {
        }

        /// <summary>
        /// Rebuilds m_lstWallLayoutItem from the item copies, so reordering or editing items on the
        /// copy does not affect this layout.
        /// </summary>
        public WallLayout DeepCopy()
        {
            WallLayout cpy = (WallLayout)this.MemberwiseClone();

            cpy.m_lstWallLayoutItem = new List<WallLayoutItem>();
            foreach (WallLayoutItem item in this.m_lstWallLayoutItem)
            {
                cpy.m_lstWallLayoutItem.Add(item.Copy());
            }

            return cpy;
        }
        /// <summary>The wall this item belongs to (m_WallUuid).</summary>
        public Guid Owner { get { return m_WallUuid; } }
        /// <summary>
        /// This property, like Owner above, returns m_WallUuid and is get-only; the wall is changed
        /// through the field.
        /// </summary>
        public Guid m_VideoWallUuid { get { return m_WallUuid; } }
        /// <summary>
        /// Chains to the two-argument constructor with empty ids, so the configuration type is
        /// still set to WALL_LAYOUT.
        /// </summary>
        public WallLayout() : this(Guid.Empty, Guid.Empty) { }
    }

    /// <summary>
    /// Each WallSequenceItem names a layout, a duration and an order number. The item's m_nOrder
    /// and its list position are stored separately, and nothing here sorts the list by m_nOrder.
    /// </summary>
    public class WallSequence : BaseConfig
    {
        public Guid m_WallUuid      = Guid.Empty;
        public Guid m_UserGroupUuid = Guid.Empty;
        public List<WallSequenceItem> m_lstWallSequenceItem = new List<WallSequenceItem>();

        public class WallSequenceItem
        {
            public Guid m_WallLayoutUuid = Guid.Empty;
            public UInt32 m_nDuration    = 0;
            public UInt32 m_nOrder       = 0;

            public WallSequenceItem Copy()
            {
                return (WallSequenceItem)this.MemberwiseClone();
            }
            /// <summary>
            /// m_WallLayoutId and Uuid both return m_WallLayoutUuid. An item's Uuid is therefore
            /// the id of the layout it points at, not an id of its own; two items that use the same
            /// layout report the same Uuid.
            /// </summary>
            public Guid m_WallLayoutId { get { return m_WallLayoutUuid; } }
            public Guid Uuid { get { return m_WallLayoutUuid; } }
        }

        public WallSequence(Guid uuid, Guid parent_uuid):
            base(uuid, parent_uuid, CONFIGURATION_TYPE.WALL_SEQUENCE)
        {
        }

        /// <summary>
        /// Rebuilds the item list from per-item copies. The copied items hold the same layout
        /// uuids, durations and orders.
        /// </summary>
        public WallSequence DeepCopy()
        {
            WallSequence cpy = (WallSequence)this.MemberwiseClone();

            cpy.m_lstWallSequenceItem = new List<WallSequenceItem>();
            foreach (WallSequenceItem item in this.m_lstWallSequenceItem)
            {
                cpy.m_lstWallSequenceItem.Add(item.Copy());
            }

            return cpy;
        }
        /// <summary>The wall this item belongs to (m_WallUuid).</summary>
        public Guid Owner { get { return m_WallUuid; } }
        public Guid m_VideoWallUuid { get { return m_WallUuid; } }
        public WallSequence() : this(Guid.Empty, Guid.Empty) { }
    }

    /// <summary>
    /// Spot settings for a wall, with m_nResetTime and a list of WallSpotEvent entries. Each entry
    /// ties an event sender and a 64-bit m_nEventFlag to a wall layout and a monitor layout.
    /// </summary>
    public class WallSpot : BaseConfig
    {
        public Guid m_WallUuid      = Guid.Empty;
        public Guid m_UserGroupUuid = Guid.Empty;
        public UInt32 m_nResetTime  = 0;
        public List<WallSpotEvent> m_lstWallSpotEvent = new List<WallSpotEvent>();

        public class WallSpotEvent
        {
            public Guid m_nWallLayoutUuid               = Guid.Empty;
            public Guid m_MonitorLayoutUuid             = Guid.Empty;
            public SPOT_EVENT_SENDER_TYPE m_nEventSenderType;
            public Guid m_EventSenderUuid   = Guid.Empty;
            public ulong m_nEventFlag       = 0;

            public WallSpotEvent Copy()
            {
                return (WallSpotEvent)this.MemberwiseClone();
            }
            /// <summary>
            /// m_WallLayoutId and m_MonitorLayoutId return the two layout fields. Uuid below
            /// returns the sender id, the same value as m_CameraId.
            /// </summary>
            public Guid m_WallLayoutId { get { return m_nWallLayoutUuid; } }
            public Guid m_MonitorLayoutId { get { return m_MonitorLayoutUuid; } }
            /// <summary>The camera (event sender) the event comes from.</summary>
            public Guid m_CameraId { get { return m_EventSenderUuid; } }
            public Guid Uuid { get { return m_EventSenderUuid; } }
        }

        public WallSpot(Guid uuid, Guid parent_uuid):
            base(uuid, parent_uuid, CONFIGURATION_TYPE.WALL_SPOT)
        {
        }

        /// <summary>
        /// Rebuilds the event list from per-event copies, so events added to or removed from the
        /// copy do not change this spot.
        /// </summary>
        public WallSpot DeepCopy()
        {
            WallSpot cpy = (WallSpot)this.MemberwiseClone();

            cpy.m_lstWallSpotEvent = new List<WallSpotEvent>();
            foreach (WallSpotEvent eventObj in this.m_lstWallSpotEvent)
            {
                cpy.m_lstWallSpotEvent.Add(eventObj.Copy());
            }

            return cpy;
        }
        /// <summary>The wall this item belongs to (m_WallUuid).</summary>
        public Guid Owner { get { return m_WallUuid; } }
        public Guid m_VideoWallUuid { get { return m_WallUuid; } }
        public WallSpot() : this(Guid.Empty, Guid.Empty) { }
    }

    /// <summary>
    /// A per-wall list of monitor layouts, each with a duration and an order number. Only the
    /// two-argument constructor is declared, so a caller must pass both ids.
    /// </summary>
    public class MonitorSequence : BaseConfig
    {
        public Guid m_WallUuid      = Guid.Empty;
        public Guid m_UserGroupUuid = Guid.Empty;
        public List<MonitorSequenceItem> m_lstMonitorSequenceItem = new List<MonitorSequenceItem>();

        public class MonitorSequenceItem
        {
            public Guid m_MonitorLayoutUuid = Guid.Empty;
            public UInt32 m_nDuration       = 0;
            public UInt32 m_nOrder          = 0;

            public MonitorSequenceItem Copy()
            {
                return (MonitorSequenceItem)this.MemberwiseClone();
            }
        }

        public MonitorSequence(Guid uuid, Guid parent_uuid) :
            base(uuid, parent_uuid, CONFIGURATION_TYPE.MONITOR_SEQUENCE)
        {
        }

        /// <summary>
        /// Rebuilds m_lstMonitorSequenceItem from item copies; all other fields are copied as-is by
        /// MemberwiseClone.
        /// </summary>
        public MonitorSequence DeepCopy()
        {
            MonitorSequence cpy = (MonitorSequence)this.MemberwiseClone();

            cpy.m_lstMonitorSequenceItem = new List<MonitorSequenceItem>();
            foreach (MonitorSequenceItem item in this.m_lstMonitorSequenceItem)
            {
                cpy.m_lstMonitorSequenceItem.Add(item.Copy());
            }

            return cpy;
        }
        /// <summary>The wall this item belongs to (m_WallUuid).</summary>
        public Guid Owner { get { return m_WallUuid; } }
        public Guid m_VideoWallUuid { get { return m_WallUuid; } }
    }

    /// <summary>
    /// Spot settings with a text field m_strActivMonitor and a list of MonitorSpotEvent entries.
    /// Each entry ties an event sender and its flags to a monitor layout.
    /// </summary>
    public class MonitorSpot : BaseConfig
    {
        public Guid m_WallUuid      = Guid.Empty;
        public Guid m_UserGroupUuid = Guid.Empty;
        public String m_strActivMonitor = "";
        public List<MonitorSpotEvent> m_lstMonitorSpotEvent = new List<MonitorSpotEvent>();

        public class MonitorSpotEvent
        {
            public Guid m_MonitorLayoutUuid             = Guid.Empty;
            public SPOT_EVENT_SENDER_TYPE m_nEventSenderType;
            public Guid m_EventSenderUuid   = Guid.Empty;
            public ulong m_nEventFlag       = 0;

            public MonitorSpotEvent Copy()
            {
                return (MonitorSpotEvent)this.MemberwiseClone();
            }
            public Guid m_MonitorLayoutId { get { return m_MonitorLayoutUuid; } }
            /// <summary>The camera (event sender) the event comes from.</summary>
            public Guid m_CameraId { get { return m_EventSenderUuid; } }
            /// <summary>
            /// Uuid returns m_EventSenderUuid, the same value as m_CameraId above.
            /// </summary>
            public Guid Uuid { get { return m_EventSenderUuid; } }
        }

        public MonitorSpot(Guid uuid, Guid parent_uuid) :
            base(uuid, parent_uuid, CONFIGURATION_TYPE.MONITOR_SPOT)
        {
        }

        /// <summary>
        /// Rebuilds the event list from per-event copies before returning.
        /// </summary>
        public MonitorSpot DeepCopy()
        {
            MonitorSpot cpy = (MonitorSpot)this.MemberwiseClone();

            cpy.m_lstMonitorSpotEvent = new List<MonitorSpotEvent>();
            foreach (MonitorSpotEvent eventObj in this.m_lstMonitorSpotEvent)
            {
                cpy.m_lstMonitorSpotEvent.Add(eventObj.Copy());
            }

            return cpy;
        }
        /// <summary>The wall this item belongs to (m_WallUuid).</summary>
        public Guid Owner { get { return m_WallUuid; } }
        public Guid m_VideoWallUuid { get { return m_WallUuid; } }
        public MonitorSpot() : this(Guid.Empty, Guid.Empty) { }
    }

    /// <summary>
    /// Holds two independent child lists, events and items, plus a layout pattern that defaults to
    /// LAYOUT_PATTERN.SQURE_4X4.
    /// </summary>
    public class TileSpot : BaseConfig
    {
        public Guid m_WallUuid = Guid.Empty;
        public Guid m_UserGroupUuid = Guid.Empty;
        public List<TileSpotEvent> m_lstTileSpotEvent = new List<TileSpotEvent>();
        public List<TileSpotItem> m_lstTileSpotItem = new List<TileSpotItem>();
        public LAYOUT_PATTERN m_nLayoutPattern = LAYOUT_PATTERN.SQURE_4X4;

        public class TileSpotEvent
        {
            public Guid m_CameraUuid = Guid.Empty;
            public SPOT_EVENT_SENDER_TYPE m_nEventSenderType;
            public Guid m_EventSenderUuid = Guid.Empty;
            public ulong m_nEventFlag = 0;

            public TileSpotEvent Copy()
            {
                return (TileSpotEvent)this.MemberwiseClone();
            }
            /// <summary>The camera shown on the tile.</summary>
            public Guid m_CameraId { get { return m_CameraUuid; } }
            /// <summary>
            /// EvtData returns m_CameraUuid, the same value as m_CameraId. Uuid below returns
            /// m_EventSenderUuid, like m_CameraId2, so Uuid and EvtData can differ for the same
            /// event.
            /// </summary>
            public Guid EvtData { get { return m_CameraUuid; } }
            /// <summary>The unit (event sender) the event comes from.</summary>
            public Guid m_CameraId2 { get { return m_EventSenderUuid; } }
            public Guid Uuid { get { return m_EventSenderUuid; } }
        }

        public class TileSpotItem
        {
            public UInt32 m_nMonitorNumber = 0;
            public UInt32 m_nTilePatternID = 0;
            /// <summary>
            /// Here m_nOrder is signed (Int32), while the order fields of the sequence items are
            /// UInt32.
            /// </summary>
            public Int32 m_nOrder = 0;

            public TileSpotItem Copy()
            {
                return (TileSpotItem)this.MemberwiseClone();
            }
            /// <summary>
            /// m_nWallLayout_Index returns m_nMonitorNumber.
            /// </summary>
            public UInt32 m_nWallLayout_Index { get { return m_nMonitorNumber; } }
        }

        public TileSpot(Guid uuid, Guid parent_uuid) :
            base(uuid, parent_uuid, CONFIGURATION_TYPE.TILE_SPOT)
        {
        }

        /// <summary>
        /// Rebuilds both lists, each from per-element Copy(), and the two loops do not depend on
        /// each other. m_nLayoutPattern is a value type and is copied by MemberwiseClone.
        /// </summary>
        public TileSpot DeepCopy()
        {
            TileSpot cpy = (TileSpot)this.MemberwiseClone();

            cpy.m_lstTileSpotEvent = new List<TileSpotEvent>();
            foreach (TileSpotEvent eventObj in this.m_lstTileSpotEvent)
            {
                cpy.m_lstTileSpotEvent.Add(eventObj.Copy());
            }

            cpy.m_lstTileSpotItem = new List<TileSpotItem>();
            foreach (TileSpotItem item in this.m_lstTileSpotItem)
            {
                cpy.m_lstTileSpotItem.Add(item.Copy());
            }

            return cpy;
        }
        /// <summary>The wall this item belongs to (m_WallUuid).</summary>
        public Guid Owner { get { return m_WallUuid; } }
        public Guid m_VideoWallUuid { get { return m_WallUuid; } }
        public TileSpot() : this(Guid.Empty, Guid.Empty) { }
    }

    /// <summary>
    /// Connection settings for two endpoints, an address/port pair and an SM address/port pair,
    /// plus ID, password and session text. m_nPort is a UInt16 (0–65535), while m_nSMPort is a
    /// UInt32.
    /// </summary>
    public class ZeroConfig : BaseObj
    {
        public String m_strAddress = "";
        public UInt16 m_nPort  = 0;
        public String m_strSMAddress = "";
        public UInt32 m_nSMPort  = 0;
        public String m_strID = "";
        public String m_strPassword = "";
        public String m_strSessionID = "";

        public ZeroConfig() {
        }

        /// <summary>
        /// Every field declared here is a string or a number, so the shallow clone shares nothing
        /// mutable through them.
        /// </summary>
        public ZeroConfig Copy()
        {
            return (ZeroConfig)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Describes one service by its type, address, port and status.
    /// </summary>
    public class ServiceInfo : BaseObj
    {
        public UNIT_TYPE m_nServiceType;
        public String m_strAddress = "";
        public UInt16 m_nPort = 0;
        public Z_SERVICE_STATUS m_nServiceStatus;

        public ServiceInfo()
        {
        }

        public ServiceInfo Copy()
        {
            return (ServiceInfo)this.MemberwiseClone();
        }
    }
}
