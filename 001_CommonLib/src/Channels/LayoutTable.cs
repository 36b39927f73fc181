/*
 * Holds a tree of layout nodes in a dictionary keyed by uuid; each node stores its parent uuid, a
 * screen mode and a list of child nodes. AddNode replaces any node with the same uuid and links
 * the new node under its parent if that parent is present. It also adopts stored nodes that name
 * the new node as parent, so nodes can arrive in any order. DeleteNode removes a node together
 * with its whole subtree. Every method locks the dictionary, and because C# locks are re-entrant
 * these methods can call each other while holding it. Caught exceptions are written to Trace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Channels
{
    public class LayoutTable : BaseObj
    {
        [MessageDistributor(MessageType.Configuration)]
        [JsonProperty("LayoutTable")]
        private Dictionary<Guid, LayoutNode> m_lstLayoutTable = new Dictionary<Guid, LayoutNode>();

        public LayoutTable(Guid uuid, Guid parentUuid)
        {
            m_Uuid = uuid;
            m_ParentUuid = parentUuid;
        }

        ~LayoutTable()
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Re-adding an existing uuid first deletes it with its whole subtree, so its children are
        /// not re-adopted. For example, after adding A and then its child B, calling AddNode(A)
        /// again leaves A with no children and B gone from the table.
        /// </summary>
        public void AddNode(Guid guid, Guid parentGuid, SCREEN_MODE screenMode)
        {
            try
            {
                lock (m_lstLayoutTable)
                {
                    if (GetNode(guid) != null)
                    {
                        DeleteNode(guid);
                    }

                    LayoutNode node = new LayoutNode();
                    node.m_parentUuid = parentGuid;
                    node.m_Uuid = guid;
                    node.m_nScreenMode = screenMode;

                    LayoutNode pNode = GetNode(node.m_parentUuid);

                    if (pNode != null)
                    {
                        pNode.m_lstChild.Add(node);
                    }

                    List<LayoutNode> childList = GetChildNodes(node.m_Uuid);
                    node.m_lstChild.AddRange(childList);

                    m_lstLayoutTable.Add(guid, node);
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
                lock (m_lstLayoutTable)
                {
                    LayoutNode node = GetNode(uuid);
                    if (node == null) return;

                    LayoutNode pNode = GetNode(node.m_parentUuid);
                    if (pNode != null)
                    {
                        pNode.m_lstChild.Remove(node);
                    }

                    // Create a temporary list to recursively delete the child nodes.
                    List<LayoutNode> tmplist = new List<LayoutNode>(node.m_lstChild);
                    // The loop walks a copy because each recursive DeleteNode still finds this
                    // node as the child's parent and removes the child from m_lstChild while the
                    // loop runs.
                    foreach (LayoutNode child in tmplist)
                    {
                        DeleteNode(child.m_Uuid);
                    }

                    m_lstLayoutTable.Remove(uuid);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("[EXCEPTION] AssignedChannelTable.DeleteNode(uuid({0})) : {1}", uuid.ToString(), ex.Message));
            }
        }

        public LayoutNode GetNode(Guid uuid)
        {
            try
            {
                LayoutNode node = null;
                lock (m_lstLayoutTable)
                {
                    m_lstLayoutTable.TryGetValue(uuid, out node); // node can be null if not found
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
        /// Scans a snapshot of every node and matches on the stored parent uuid rather than on
        /// child lists, so the cost grows with the size of the table.
        /// </summary>
        public List<LayoutNode> GetChildNodes(Guid uuid)
        {
            return List.FindAll(c => c.m_parentUuid == uuid);
        }

        /// <summary>
        /// Snapshot copy read under the table lock.
        /// </summary>
        public List<LayoutNode> List
        {
            get
            {
                lock (m_lstLayoutTable)
                {
                    return m_lstLayoutTable.Select(kv => kv.Value).ToList();
                }
            }
        }

        /// <summary>
        /// A node built with the parameterless constructor has Guid.Empty for both ids until they
        /// are set.
        /// </summary>
        public class LayoutNode
        {
            public Guid m_parentUuid;
            public Guid m_Uuid;
            public SCREEN_MODE m_nScreenMode;
            public List<LayoutNode> m_lstChild = new List<LayoutNode>();

            public LayoutNode() { }

            public LayoutNode(Guid guid, Guid parentGuid)
            {
                m_Uuid = guid;
                m_parentUuid = parentGuid;
            }
        }
        /// <summary>A copy of the whole tree.</summary>
        public LayoutTable DeepCopy() { return DeepCloner.Clone(this); }
    }
}
