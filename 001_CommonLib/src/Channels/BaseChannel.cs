/*
 * Models a channel as a unit that records the entities belonging to it, keyed by entity uuid, with
 * the entity type as the value. Adding an entity and both lookups lock that dictionary. The
 * lookups return a new list or a single uuid, never the dictionary itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonLib.Channels.Entities;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Channels
{
    public class BaseChannel : BaseUnit
    {
        protected CHANNEL_SUB_TYPE m_nChannelSubType;

        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("EntityList")]
        public Dictionary<Guid, ENTITY_TYPE> m_lstEntity = new Dictionary<Guid, ENTITY_TYPE>();

        public BaseChannel(Guid uuid, Guid parent_uuid, CHANNEL_TYPE type)
            : base(uuid, parent_uuid, type)
        {
            m_nDataType = DATA_TYPE.CHANNEL;
        }

        public BaseChannel(CHANNEL_TYPE type)
            : base(type)
        {
            m_nDataType = DATA_TYPE.CHANNEL;
        }

        /// <summary>
        /// Adding a uuid that is already present does nothing, even when the type differs: adding x
        /// as type A and then as type B leaves x recorded as A.
        /// </summary>
        public void AddEntityUuid(ENTITY_TYPE type, Guid uuid)
        {
            lock (m_lstEntity)
            {
                if (!m_lstEntity.ContainsKey(uuid))
                {
                    m_lstEntity.Add(uuid, type);
                }
            }
        }

        /// <summary>
        /// BASE works as a wildcard and returns every key, while any other type filters by value.
        /// The result is always a new list, and it is empty rather than null when nothing matches.
        /// </summary>
        public List<Guid> GetEntityUuidList(ENTITY_TYPE type)
        {
            List<Guid> result = null;

            lock (m_lstEntity)
            {
                if (type == ENTITY_TYPE.BASE)
                {
                    result = m_lstEntity.Select(kv => kv.Key).ToList(); // Collect all
                }
                else
                {
                    result = m_lstEntity.Where(kv => kv.Value == type).Select(kv => kv.Key).ToList();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first match in dictionary enumeration order, or Guid.Empty when no entity
        /// has that type. BASE is not a wildcard here.
        /// </summary>
        public Guid GetEntityUuid(ENTITY_TYPE type)
        {
            lock (m_lstEntity)
            {
                List<Guid> list = m_lstEntity.Where(kv => kv.Value == type).Select(kv => kv.Key).ToList();
                if (list.Count > 0)
                {
                    return list[0];
                }
            }

            return Guid.Empty;
        }

        public void ClearEntity()
        {
            m_lstEntity.Clear();
        }

        [MessageDistributor(MessageType.Info)]
        public virtual CHANNEL_SUB_TYPE ChannelSubType
        {
            get { return m_nChannelSubType; }
            set { m_nChannelSubType = value; }
        }
    }
}
