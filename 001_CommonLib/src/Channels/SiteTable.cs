/*
 * Holds a site's channel tree in a dictionary keyed by uuid; each node stores its parent uuid, an
 * order value, a channel type and a child list. Both AddNode overloads, one taking a BaseUnit and
 * one taking raw values, replace any node with the same uuid and link the new node under its
 * parent when that parent is present. Only SITE nodes adopt stored nodes that already name them as
 * parent. DeleteNode removes a node with its whole subtree. Every method locks the dictionary and
 * relies on re-entrant C# locks for the nested calls, and caught exceptions are traced.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Channels
{
    public class SiteTable : BaseObj
    {
        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("ChannelTable")]
        private Dictionary<Guid, ChannelNode> m_lstChannelTable = new Dictionary<Guid, ChannelNode>();

        public SiteTable(Guid uuid, Guid parentUuid)
        {
            m_Uuid = uuid;
            m_ParentUuid = parentUuid;
        }

        ~SiteTable()
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Copies the uuid, parent uuid, order and channel type out of the unit, so the node keeps
        /// no reference to the unit itself.
        /// </summary>
        public void AddNode(BaseUnit channel)
        {
            try
            {
                lock (m_lstChannelTable)
                {
                    // Re-adding a uuid deletes the old node and its subtree first. That removal
                    // also keeps the later Dictionary.Add from throwing on a duplicate key.
                    if (GetNode(channel.Uuid) != null)
                    {
                        DeleteNode(channel.Uuid);
                    }

                    ChannelNode node = new ChannelNode();
                    node.m_LParentUuid = channel.ParentUuid;
                    node.m_Uuid = channel.Uuid;
                    node.m_nOrder = channel.Order;
                    node.m_nChannelType = channel.ChannelType;

                    ChannelNode pNode = GetNode(node.m_LParentUuid);
                    if (pNode != null)
                    {
                        pNode.m_lstChild.Add(node);
                    }

                    // Only SITE nodes adopt children. Camera C added under site S before S exists
                    // stays unlinked until S is added, but a non-site parent added after its
                    // children never lists them.
                    if (channel.ChannelType == CHANNEL_TYPE.SITE)
                    {
                        List<ChannelNode> childList = GetChildNodes(node.m_Uuid);
                        node.m_lstChild.AddRange(childList);
                    }

                    m_lstChannelTable.Add(channel.Uuid, node);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("[EXCEPTION] AssignedChannelTable.AddNode(uuid({0})) : {1}", channel.Uuid.ToString(), ex.Message));
            }
        }

        /// <summary>
        /// Follows the same steps as the BaseUnit overload, using the values passed in directly.
        /// </summary>
        public void AddNode(Guid guid, Guid parentGuid, ulong order, CHANNEL_TYPE type)
        {
            try
            {
                lock (m_lstChannelTable)
                {
                    if (GetNode(guid) != null)
                    {
                        DeleteNode(guid);
                    }

                    ChannelNode node = new ChannelNode();
                    node.m_LParentUuid = parentGuid;
                    node.m_Uuid = guid;
                    node.m_nOrder = order;
                    node.m_nChannelType = type;

                    ChannelNode pNode = GetNode(node.m_LParentUuid);
                    if (pNode != null)
                    {
                        pNode.m_lstChild.Add(node);
                    }

                    if (type == CHANNEL_TYPE.SITE)
                    {
                        List<ChannelNode> childList = GetChildNodes(node.m_Uuid);
                        node.m_lstChild.AddRange(childList);
                    }

                    m_lstChannelTable.Add(guid, node);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("[EXCEPTION] AssignedChannelTable.AddNode(uuid({0})) : {1}", guid.ToString(), ex.Message));
            }
        }

        public void DeleteNode(Guid uuid)
        {
            try
            {
                lock (m_lstChannelTable)
                {
                    ChannelNode node = GetNode(uuid);
                    if (node == null) return;

                    ChannelNode pNode = GetNode(node.m_LParentUuid);
                    if (pNode != null)
                    {
                        pNode.m_lstChild.Remove(node);
                    }

                    // Create a temporary list to recursively delete the child nodes.
                    List<ChannelNode> tmplist = new List<ChannelNode>(node.m_lstChild);
                    // The loop walks a copy because each recursive DeleteNode still finds this
                    // node as the child's parent and removes the child from m_lstChild mid-loop.
                    foreach (ChannelNode child in tmplist)
                    {
                        DeleteNode(child.m_Uuid);
                    }

                    m_lstChannelTable.Remove(uuid);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("[EXCEPTION] AssignedChannelTable.DeleteNode(uuid({0})) : {1}", uuid.ToString(), ex.Message));
            }
        }

        public ChannelNode GetNode(Guid uuid)
        {
            try
            {
                ChannelNode node = null;
                lock (m_lstChannelTable)
                {
                    m_lstChannelTable.TryGetValue(uuid, out node); // node can be null if not found
                }

                return node;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("[EXCEPTION] AssignedChannelTable.GetNode(uuid({0})) : {1}", uuid.ToString(), ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Matches on the stored parent uuid across a snapshot of every node rather than on child
        /// lists, so it also finds nodes that were never linked to their parent.
        /// </summary>
        public List<ChannelNode> GetChildNodes(Guid uuid)
        {
            return List.FindAll(c => c.m_LParentUuid == uuid);
        }

        /// <summary>
        /// Returns a snapshot copy of the nodes; it reads the dictionary under the lock.
        /// </summary>
        public List<ChannelNode> List
        {
            get
            {
                lock (m_lstChannelTable)
                {
                    return m_lstChannelTable.Select(kv => kv.Value).ToList();
                }
            }
        }

        public class ChannelNode
        {
            public Guid m_LParentUuid;
            public Guid m_Uuid;
            /// <summary>
            /// Stored as given; child lists keep insertion order and are not sorted by this value.
            /// </summary>
            public ulong m_nOrder;
            public CHANNEL_TYPE m_nChannelType;
            public List<ChannelNode> m_lstChild = new List<ChannelNode>();

            public ChannelNode() { }

            public ChannelNode(Guid guid, Guid parentGuid)
            {
                m_Uuid = guid;
                m_LParentUuid = parentGuid;
            }
            /// <summary>
            /// Read-only aliases that expose the fields under property names.
            /// </summary>
            public Guid m_ParentUuid { get { return m_LParentUuid; } }
            public Guid Id { get { return m_Uuid; } }
            public CHANNEL_TYPE Type { get { return m_nChannelType; } }
        }
        /// <summary>A copy of the whole tree.</summary>
        public SiteTable DeepCopy() { return DeepCloner.Clone(this); }
    }
}
