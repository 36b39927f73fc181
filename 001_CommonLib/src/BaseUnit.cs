/*
 * Holds the common state of a unit on top of BaseObj's identity: channel type, names, flags,
 * order, create time and network info. Both constructors set the channel type and a fresh
 * NetworkInfo, and only the first one also sets Uuid and ParentUuid. Capability and Status each
 * store one raw UInt64 that is exposed both as an enum and as the raw number, so the two views
 * always read the same field. Copy is member-wise, so a copy shares its NetworkInfo and
 * m_lstTempParam with the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonLib.Json;

namespace CommonLib
{
    /// <summary>
    /// Most properties carry a MessageDistributor category (All, Attribute, Control, Name or
    /// Status); CapabilityEx, StatusEx, Order, Parent, Owner and Id carry none.
    /// </summary>
    public class BaseUnit : BaseObj
    {
        #region Member Variable
        private Int64 m_nCreateTime; // 생성일자 - 로그검색을 위한 검색서버Web APP에서 사용하기 위해 추가 (ex:20170422130730)

        protected CHANNEL_TYPE m_nChannelType;

        /// <summary>
        /// These strings start as empty strings, not null, so their getters never return null for a
        /// unit whose values were never assigned.
        /// </summary>
        protected String m_strName = "";
        protected String m_strName2 = "";
        protected String m_strDescription = "";
        protected UInt64 m_nOrder;
        protected String m_strPeerAddress = "";
        protected String m_strExtUuid = "";
        protected bool m_bDisable;
        protected bool m_bExtension;

        /// <summary>
        /// These are the raw words behind Capability/CapabilityEx and Status/StatusEx; the enum
        /// properties cast to and from these numbers.
        /// </summary>
        protected UInt64 m_Capability;
        protected UInt64 m_Status;

        protected NetworkInfo m_NetworkInfo;

        protected String m_strSetupURI;

        /// <summary>
        /// Created with each unit; Copy leaves the copy pointing at this same dictionary.
        /// </summary>
        public Dictionary<String, String> m_lstTempParam = new Dictionary<string, string>();
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a unit with its identity and parent set; nUnitType is stored as the channel
        /// type.
        /// </summary>
        public BaseUnit(Guid uuid, Guid parent_uuid, CHANNEL_TYPE nUnitType)
        {
            m_Uuid = uuid;
            m_ParentUuid = parent_uuid;
            m_nChannelType = nUnitType;
            m_NetworkInfo = new NetworkInfo();
        }

        /// <summary>
        /// Leaves Uuid and ParentUuid at Guid.Empty until they are set through the BaseObj
        /// properties.
        /// </summary>
        public BaseUnit(CHANNEL_TYPE nUnitType)
        {
            m_nChannelType = nUnitType;
            m_NetworkInfo = new NetworkInfo();
        }
        #endregion

        #region Get/Set
        [MessageDistributor(MessageType.All)]
        public virtual CHANNEL_TYPE ChannelType
        {
            get { return m_nChannelType; }
            set { m_nChannelType = value; }
        }

        [MessageDistributor(MessageType.Attribute)]
        public override String Name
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

        [MessageDistributor(MessageType.Attribute)]
        public String PeerAddress
        {
            get { return m_strPeerAddress; }
            set { m_strPeerAddress = value; }
        }

        [MessageDistributor(MessageType.Attribute)]
        public ENTITY_CAPABILITY Capability
        {
            // Cast view of m_Capability; CapabilityEx reads and writes the same field as a raw
            // number.
            get { return (ENTITY_CAPABILITY)m_Capability; }
            set { m_Capability = (UInt64)value; }
        }

        public UInt64 CapabilityEx
        {
            get { return m_Capability; }
            set { m_Capability = value; }
        }

        [MessageDistributor(MessageType.Attribute)]
        public bool Extension
        {
            get { return m_bExtension; }
            set { m_bExtension = value; }
        }

        [MessageDistributor(MessageType.Attribute)]
        public String ExtUuid
        {
            get { return m_strExtUuid; }
            set { m_strExtUuid = value; }
        }

        [MessageDistributor(MessageType.Control)]
        public bool Disable
        {
            get { return m_bDisable; }
            set { m_bDisable = value; }
        }

        [MessageDistributor(MessageType.Name)]
        public String Name2
        {
            get { return m_strName2; }
            set { m_strName2 = value; }
        }

        [MessageDistributor(MessageType.Status)]
        public ENTITY_STATUS Status
        {
            // Cast view of m_Status; StatusEx reads and writes the same field as a raw number.
            get { return (ENTITY_STATUS)m_Status; }
            set { m_Status = (UInt64)value; }
        }

        public UInt64 StatusEx
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Newtonsoft.Json serializes this under the explicit name CreateTime.
        /// </summary>
        [MessageDistributor(MessageType.Attribute)]
        [Newtonsoft.Json.JsonProperty("CreateTime")]
        public Int64 CreateTime
        {
            get { return m_nCreateTime; }
            set { m_nCreateTime = value; }
        }

        public UInt64 Order
        {
            get { return m_nOrder; }
            set { m_nOrder = value; }
        }
        #endregion
        /// <summary>The unit this one belongs to (ParentUuid).</summary>
        public Guid Parent { get { return ParentUuid; } }
        /// <summary>
        /// Owner and Parent both return ParentUuid; there is no separate owner field.
        /// </summary>
        public Guid Owner { get { return ParentUuid; } }
        /// <summary>A member-wise copy typed as a unit.</summary>
        public new BaseUnit Copy() { return (BaseUnit)MemberwiseClone(); }
        /// <summary>
        /// Alias of Uuid.
        /// </summary>
        public Guid Id { get { return Uuid; } }
    }
}
