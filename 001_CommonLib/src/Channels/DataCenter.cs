/*
 * Keeps an in-memory model of units, configurations, entities, site tables, layout tables and
 * roles, each in a Guid-keyed dictionary, and exposes it through the shared instance returned by
 * GetInstance. Units and configurations are also linked into parent/child trees through UnitNode
 * and ConfigNode. The dictionaries act as the lookup index, and the trees let the subtree walkers
 * and the Delete...With... methods reach descendants without scanning. Add, Update and Delete call
 * into each other: a known uuid of the same kind becomes an update, and a changed kind becomes
 * delete-then-add. Each store is guarded by locking its own dictionary, and nested calls rely on
 * the monitor being reentrant. Permission and federation queries combine both trees with the
 * UserUuid and UserGroupUuid properties, which callers set.
 */
using CommonLib.Control;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CommonLib.Channels
{
    public class DataCenter : IDisposable
    {
        /// <summary>
        /// Tree node for one unit. UpdateChannel can swap m_Unit in place while m_lstChild keeps
        /// the children, so parent lists hold the node object, not the unit.
        /// </summary>
        public class UnitNode
        {
            public BaseUnit m_Unit;
            public List<UnitNode> m_lstChild;

            public UnitNode(BaseUnit unit)
            {
                this.m_Unit = unit;
                this.m_lstChild = new List<UnitNode>();
            }
        }

        /// <summary>
        /// Same shape as UnitNode, for configurations. DeleteConfig relies on List.Remove finding
        /// this exact node object in the parent's m_lstChild.
        /// </summary>
        public class ConfigNode
        {
            public BaseConfig m_Config;
            public List<ConfigNode> m_lstChild;

            public ConfigNode(BaseConfig config)
            {
                m_Config = config;
                m_lstChild = new List<ConfigNode>();
            }
        }

        /// <summary>
        /// Index of every unit node by unit Uuid. Units whose parent is not registered are indexed
        /// here too. The dictionary is also the monitor for all channel operations and for
        /// Lock/UnLock, so any multi-step channel change should hold it.
        /// </summary>
        protected Dictionary<Guid, UnitNode> m_lstChannel = new Dictionary<Guid, UnitNode>();
        /// <summary>
        /// Index of config nodes by config Uuid. A config whose Uuid is Guid.Empty never enters it,
        /// because AddConfig diverts that case to m_SystemInfo.
        /// </summary>
        protected Dictionary<Guid, ConfigNode> m_lstConfig = new Dictionary<Guid, ConfigNode>();
        protected Dictionary<Guid, Entities.BaseEntity> m_lstEntity = new Dictionary<Guid, Entities.BaseEntity>();
        protected Dictionary<Guid, SiteTable> m_lstSiteTable = new Dictionary<Guid, SiteTable>();
        /// <summary>
        /// Layout tables keyed by a Guid the caller chooses. Only the Layout region uses it, and
        /// Clear does not empty it.
        /// </summary>
        protected Dictionary<Guid, LayoutTable> m_lstLayoutAssign = new Dictionary<Guid, LayoutTable>();

        /// <summary>
        /// Roles keyed by Guid; within this class only Clear touches this dictionary.
        /// </summary>
        protected Dictionary<Guid, Role> m_lstRole = new Dictionary<Guid, Role>();
        // Channel Uuid, UnitNode
        protected Dictionary<Guid, List<UnitNode>> m_dicMissingParentUnitNode = new Dictionary<Guid, List<UnitNode>>();

        /// <summary>
        /// Created during type initialization, and GetInstance returns this same object each time.
        /// The public constructor can still build separate, independent stores.
        /// </summary>
        protected static DataCenter m_Instance = new DataCenter();
        protected SystemInfo m_SystemInfo = new SystemInfo();     // until the local DB gives one (the VMD has none)
        /// <summary>
        /// Stays null until EvtTable is first read.
        /// </summary>
        protected CommonLib.Control.EventTable m_EventTable = null;

        public static DataCenter GetInstance()
        {
            return m_Instance;
        }

        public DataCenter()
        {

        }

        /// <summary>
        /// The finalizer and Dispose both just call Clear. The dictionaries are emptied rather than
        /// replaced, so the object can still be used afterwards.
        /// </summary>
        ~DataCenter()
        {
            Clear();
        }

        public void Dispose()
        {
            Clear();
        }

        /// <summary>
        /// Empties the channel, entity, config, site table and role dictionaries, each under its
        /// own lock and one after another, not as one atomic step. Layout tables, parked
        /// missing-parent nodes, SysInfo and the event table are left as they are.
        /// </summary>
        public virtual void Clear()
        {
            lock (m_lstChannel)
            {
                m_lstChannel.Clear();
            }

            lock (m_lstEntity)
            {
                m_lstEntity.Clear();
            }

            lock (m_lstConfig)
            {
                m_lstConfig.Clear();
            }

            lock (m_lstSiteTable)
            {
                m_lstSiteTable.Clear();
            }
            lock (m_lstRole)
            {
                m_lstRole.Clear();
            }
        }

        /// <summary>
        /// Enters the same monitor that every channel method locks, so a caller can run several
        /// channel calls with no other locking thread changing channels in between. Each call must
        /// be paired with UnLock on the same thread, because Monitor.Exit throws
        /// SynchronizationLockException when the calling thread does not hold the lock.
        /// </summary>
        public void Lock()
        {
            System.Threading.Monitor.Enter(m_lstChannel);
        }

        public void UnLock()
        {
            System.Threading.Monitor.Exit(m_lstChannel);
        }

        #region Channel
        /// <summary>
        /// Registers a unit and links it into the tree. Exceptions are written to Trace and
        /// swallowed, so callers get no failure signal. The ref parameter is never reassigned in
        /// this method.
        /// </summary>
        public virtual void AddChannel(ref BaseUnit channel)
        {
            try
            {
                lock (m_lstChannel)
                {
                    BaseUnit oldChannel = null;
                    if ((oldChannel = GetChannel(channel.Uuid)) != null)
                    {
                        // This branch chooses update or replace by ChannelType, while
                        // UpdateChannel also compares the runtime class. A unit with the same
                        // ChannelType but a different class therefore still ends up deleted and
                        // re-added inside UpdateChannel.
                        if (channel.ChannelType == oldChannel.ChannelType)
                        {
                            UpdateChannel(channel);
                            return;
                        }
                        else
                        {
                            // DeleteChannel unlinks the old node from its parent and from the
                            // index, so the Dictionary.Add below cannot hit a duplicate key.
                            DeleteChannel(channel.Uuid);
                        }
                    }

                    UnitNode node = new UnitNode(channel);

                    //add child node
                    UnitNode parentNode = GetChannelNode(channel.ParentUuid);
                    // If the parent is not registered yet, the node is parked in
                    // m_dicMissingParentUnitNode under the parent's uuid. This lets children
                    // arrive before their parent and be adopted when it comes.
                    if (parentNode != null)
                    {
                        parentNode.m_lstChild.Add(node);
                    }
                    else
                    {
                        if (!m_dicMissingParentUnitNode.ContainsKey(channel.ParentUuid))
                        {
                            m_dicMissingParentUnitNode.Add(channel.ParentUuid, new List<UnitNode>());
                        }

                        m_dicMissingParentUnitNode[channel.ParentUuid].Add(node);
                    }

                    //add missing uuid
                    if (m_dicMissingParentUnitNode.ContainsKey(channel.Uuid))
                    {
                        // The reverse case: children that arrived earlier and were parked under
                        // this uuid are attached now. Example: C (parent P) is added first and
                        // parked under P; when P is added, C joins P's m_lstChild and the P entry
                        // is removed from the parking dictionary.
                        List<UnitNode> lstChildren = m_dicMissingParentUnitNode[channel.Uuid];
                        foreach (UnitNode missingParentUnitNode in lstChildren)
                        {
                            // A self-parented unit (Uuid equal to ParentUuid) parks itself under
                            // its own uuid in the step above. The node != check keeps it from
                            // becoming its own child, and the Exists check stops the same child
                            // uuid from being linked twice.
                            if (missingParentUnitNode != node && !node.m_lstChild.Exists(child => child.m_Unit.Uuid == missingParentUnitNode.m_Unit.Uuid))
                                node.m_lstChild.Add(missingParentUnitNode);
                        }
                        m_dicMissingParentUnitNode.Remove(channel.Uuid);
                    }

                    // The node is indexed last, after linking. Dictionary.Add would throw on an
                    // existing key, but every earlier path that found one has already returned or
                    // deleted it.
                    m_lstChannel.Add(channel.Uuid, node);

                    // A ManagementServer gets a placeholder BaseConfig with the same uuid, a
                    // Guid.Empty parent and CONFIGURATION_TYPE.NONE. This gives configs whose
                    // ParentUuid is the server a node to attach to in the config tree. The config
                    // lock is taken while the channel lock is held.
                    if (channel is ManagementServer)
                    {
                        BaseConfig config = this.GetConfig(channel.Uuid);
                        if (config == null)
                        {
                            config = new BaseConfig(channel.Uuid, Guid.Empty, CONFIGURATION_TYPE.NONE);
                            AddConfig(ref config);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.AddChannel(uuid({0})) : {1}", channel.Uuid.ToString(), e.Message));
            }
        }

        /// <summary>
        /// Holds the channel lock for the whole batch, so other locking threads see either none or
        /// all of the list added. The monitor is reentrant, so each AddChannel can lock again.
        /// </summary>
        public void AddChannels(ref List<BaseUnit> lstChannel)
        {
            lock (m_lstChannel)
            {
                for (int i = 0; i < lstChannel.Count; i++)
                {
                    BaseUnit channel = lstChannel[i];
                    AddChannel(ref channel);
                }
            }
        }

        /// <summary>
        /// Has three outcomes. An unknown uuid goes to AddChannel, and a different runtime class is
        /// deleted and re-added. Otherwise only m_Unit is replaced, which keeps the node, its
        /// parent link and its children. In that last case the node stays where it is even if the
        /// new unit carries a different ParentUuid.
        /// </summary>
        public virtual void UpdateChannel(BaseUnit channel)
        {
            if (channel == null)
            {
                return;
            }

            try
            {
                lock (m_lstChannel)
                {
                    UnitNode node = GetChannelNode(channel.Uuid);
                    if (node == null)
                    {
                        // AddChannel finds no existing entry for this uuid, so it links and
                        // indexes the unit without calling back into this method.
                        AddChannel(ref channel);
                        return;
                    }
                    else if (node.m_Unit.GetType() != channel.GetType())
                    {
                        DeleteChannel(channel.Uuid);
                        AddChannel(ref channel);
                        return;
                    }
                    node.m_Unit = channel;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.UpdateChannel(uuid({0})) : {1}", channel.Uuid.ToString(), e.Message));
            }
        }

        /// <summary>
        /// Batches updates the same way AddChannels batches adds, with one lock held across every
        /// update.
        /// </summary>
        public void UpdateChannels(List<BaseUnit> lstChannel)
        {
            lock (m_lstChannel)
            {
                foreach (BaseUnit channel in lstChannel)
                {
                    UpdateChannel(channel);
                }
            }
        }

        /// <summary>
        /// Unlinks the node from its parent's children and drops it from the index. The node's own
        /// children keep their index entries and remain linked under this detached node; they are
        /// not parked as missing-parent nodes. For a ManagementServer, the config sharing its uuid
        /// is deleted as well.
        /// </summary>
        public virtual void DeleteChannel(Guid uuid)
        {

            try
            {
                lock (m_lstChannel)
                {
                    UnitNode node = GetChannelNode(uuid);
                    if (node == null)
                    {
                        return;
                    }

                    UnitNode parentNode = GetChannelNode(node.m_Unit.ParentUuid);
                    if (parentNode != null)
                    {
                        parentNode.m_lstChild.Remove(node);
                    }

                    m_lstChannel.Remove(uuid);

                    if (node.m_Unit is ManagementServer)
                    {
                        DeleteConfig(uuid);
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.DeleteChannel(uuid({0})) : {1}", uuid.ToString(), e.Message));
            }
        }

        /// <summary>
        /// Unlinks and unindexes the node like DeleteChannel. It also deletes, from the central
        /// entity store, the entities listed by each direct child whose DataType is CHANNEL. Only
        /// one level of children is scanned, the children themselves stay indexed, and no config is
        /// removed.
        /// </summary>
        public virtual void DeleteChannelWithEntity(Guid uuid)
        {
            try
            {
                lock (m_lstChannel)
                {
                    UnitNode node = GetChannelNode(uuid);
                    if (node == null)
                    {
                        return;
                    }

                    UnitNode parentNode = GetChannelNode(node.m_Unit.ParentUuid);
                    if (parentNode != null)
                    {
                        parentNode.m_lstChild.Remove(node);
                    }

                    //delete entity
                    foreach (UnitNode childNode in node.m_lstChild)
                    {
                        if (childNode.m_Unit.DataType == DATA_TYPE.CHANNEL)
                        {
                            // Reads the keys of the child's own entity dictionary and deletes each
                            // uuid from m_lstEntity; the child's dictionary itself is not changed.
                            foreach (Guid entity_uuid in (childNode.m_Unit as BaseChannel).m_lstEntity.Keys)
                            {
                                DeleteEntity(entity_uuid);
                            }
                        }
                    }

                    m_lstChannel.Remove(uuid);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.DeleteChannel(uuid({0})) : {1}", uuid.ToString(), e.Message));
            }
        }

        public void DeleteChannels(List<BaseUnit> lstChannel)
        {
            foreach (BaseUnit child in lstChannel)
            {
                DeleteChannel(child.Uuid);
            }
        }

        /// <summary>
        /// Fetches the root node before DeleteChannelWithEntity removes it from the index. The node
        /// object keeps its m_lstChild, so DeleteSubChannelsAsTree can still walk the whole subtree
        /// afterwards.
        /// </summary>
        public void DeleteChannelWithSubChannels(Guid uuid)
        {
            lock (m_lstChannel)
            {
                UnitNode root = GetChannelNode(uuid);
                if (root == null)
                {
                    return;
                }

                DeleteChannelWithEntity(uuid);
                // This pass removes the root key again; Dictionary.Remove returns false for a
                // missing key without throwing.
                DeleteSubChannelsAsTree(root);
            }
        }

        /// <summary>
        /// Post-order walk that removes every node of the subtree from the index. m_lstChild is
        /// only read, not modified, so enumerating it directly is fine. Links inside the removed
        /// subtree are left in place.
        /// </summary>
        protected virtual void DeleteSubChannelsAsTree(UnitNode root)
        {
            foreach (UnitNode child in root.m_lstChild)
            {
                DeleteSubChannelsAsTree(child);
            }

            m_lstChannel.Remove(root.m_Unit.Uuid);
        }

        /// <summary>
        /// TryGetValue leaves the out value null for an unknown uuid, so the method returns null in
        /// that case without throwing.
        /// </summary>
        protected UnitNode GetChannelNode(Guid uuid)
        {
            try
            {
                lock (m_lstChannel)
                {
                    UnitNode node = null;
                    m_lstChannel.TryGetValue(uuid, out node);

                    return node;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.GetChannelNode(uuid({0})) : {1}", uuid.ToString(), e.Message));
                return null;
            }
        }

        /// <summary>
        /// Same lookup as GetChannelNode, but it returns the unit. The result is null for an
        /// unknown uuid or after a logged exception.
        /// </summary>
        public BaseUnit GetChannel(Guid uuid)
        {
            try
            {
                lock (m_lstChannel)
                {
                    UnitNode node = null;
                    m_lstChannel.TryGetValue(uuid, out node);
                    if (node == null)
                    {
                        return null;
                    }

                    return node.m_Unit;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.GetChannel(uuid({0})) : {1}", uuid.ToString(), e.Message));
                return null;
            }
        }

        /// <summary>
        /// Guid.Empty marks an unknown uuid, so the caller cannot tell it apart from a unit whose
        /// ParentUuid is itself Guid.Empty.
        /// </summary>
        public Guid GetParentUuid(Guid uuid)
        {
            BaseUnit node = GetChannel(uuid);
            if (node != null)
            {
                return node.ParentUuid;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Returns null when either the unit or its parent is not registered. A self-parented unit
        /// returns itself.
        /// </summary>
        public BaseUnit GetParentChannel(Guid uuid)
        {
            BaseUnit node = GetChannel(uuid);
            if (node == null)
            {
                return null;
            }

            return GetChannel(node.ParentUuid);
        }

        /// <summary>
        /// Builds a new list under the lock, so callers can iterate or change it freely; the units
        /// in it are the stored objects. Returns null only after a caught exception.
        /// </summary>
        public List<BaseUnit> GetChannelList(CHANNEL_TYPE type)
        {
            try
            {
                List<BaseUnit> lstChannel = null;

                lock (m_lstChannel)
                {
                    lstChannel = (from kv in m_lstChannel where kv.Value.m_Unit.ChannelType == type select kv.Value.m_Unit).ToList();
                }

                return lstChannel;
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.GetChannel(type({0})) : {1}", type.ToString(), e.Message));
                return null;
            }
        }

        /// <summary>
        /// Scans every node's ParentUuid instead of using m_lstChild. It therefore also finds
        /// indexed units whose parent node does not exist yet, such as units parked in
        /// m_dicMissingParentUnitNode.
        /// </summary>
        public List<BaseUnit> GetChannelsByParentUuid(Guid parent_uuid)
        {
            List<BaseUnit> lstChannel = null;

            lock (m_lstChannel)
            {
                lstChannel = (from kv in m_lstChannel where kv.Value.m_Unit.ParentUuid == parent_uuid select kv.Value.m_Unit).ToList();
            }

            return lstChannel;
        }

        /// <summary>
        /// Same scan as the overload above, with a ChannelType filter added.
        /// </summary>
        public List<BaseUnit> GetChannelsByParentUuid(Guid parent_uuid, CHANNEL_TYPE type)
        {
            List<BaseUnit> lstChannel = null;

            lock (m_lstChannel)
            {
                lstChannel = (from kv in m_lstChannel where kv.Value.m_Unit.ParentUuid == parent_uuid && kv.Value.m_Unit.ChannelType == type select kv.Value.m_Unit).ToList();
            }

            return lstChannel;
        }

        /// <summary>
        /// Appends the subtree below uuid, without the root itself, to the caller's list in the
        /// pre-order of GetSubChannelsAsTree. The list is not cleared first, and Guid.Empty or an
        /// unknown uuid leaves it unchanged. Example: A with children B (which has child D) and C
        /// adds B, D, C.
        /// </summary>
        public void GetSubChannels(Guid uuid, ref List<BaseUnit> lstChannel)
        {
            if (uuid == Guid.Empty)
            {
                return;
            }

            lock (m_lstChannel)
            {
                UnitNode root = GetChannelNode(uuid);
                if (root != null)
                {
                    List<BaseUnit> lstSubTree = GetSubChannelsAsTree(root);
                    lstChannel.AddRange(from e in lstSubTree where e.Uuid != uuid select e);
                }
            }
        }

        /// <summary>
        /// Wraps the single type in a list for the overload below.
        /// </summary>
        public void GetSubChannels(Guid uuid, ref List<BaseUnit> lstChannel, CHANNEL_TYPE type)
        {
            GetSubChannels(uuid, ref lstChannel, new List<CHANNEL_TYPE> { type });
        }

        /// <summary>
        /// Works like GetSubChannels but keeps only descendants whose ChannelType is in types; an
        /// empty types list adds nothing.
        /// </summary>
        public void GetSubChannels(Guid uuid, ref List<BaseUnit> lstChannel, List<CHANNEL_TYPE> types)
        {
            if (uuid == Guid.Empty)
            {
                return;
            }

            lock (m_lstChannel)
            {
                UnitNode root = GetChannelNode(uuid);
                if (root != null)
                {
                    List<BaseUnit> lstSubTree = GetSubChannelsAsTree(root);
                    lstChannel.AddRange(from e in lstSubTree where e.Uuid != uuid && types.Exists(t => t == e.ChannelType) select e);
                }
            }
        }

        /// <summary>
        /// Returns the root followed by its descendants in pre-order. The list is empty when uuid
        /// is Guid.Empty or not registered.
        /// </summary>
        public List<BaseUnit> GetChannelWithSubChannels(Guid uuid)
        {
            List<BaseUnit> lstChannel = new List<BaseUnit>();
            if (uuid == Guid.Empty)
            {
                return lstChannel;
            }

            lock (m_lstChannel)
            {
                BaseUnit root = GetChannel(uuid);
                if (root == null)
                {
                    return lstChannel;
                }

                lstChannel.Add(root);
                GetSubChannels(uuid, ref lstChannel);
            }

            return lstChannel;
        }

        /// <summary>
        /// New list of every indexed unit in dictionary order, including units still waiting for
        /// their parent. Returns null only after a caught exception.
        /// </summary>
        public List<BaseUnit> GetAllChannelList()
        {
            try
            {
                List<BaseUnit> lstChannel = null;

                lock (m_lstChannel)
                {
                    lstChannel = (from kv in m_lstChannel select kv.Value.m_Unit).ToList();
                }

                return lstChannel;
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.GetAllChannelList: {0}", e.Message));
                return null;
            }
        }

        /// <summary>
        /// Pre-order recursion: the root comes first, then each child's full subtree in m_lstChild
        /// order, which is the order the children were linked.
        /// </summary>
        protected List<BaseUnit> GetSubChannelsAsTree(UnitNode root)
        {
            List<BaseUnit> lstChannel = new List<BaseUnit>();
            lstChannel.Add(root.m_Unit);

            foreach (UnitNode child in root.m_lstChild)
            {
                lstChannel.AddRange(GetSubChannelsAsTree(child));
            }

            return lstChannel;
        }

        /// <summary>
        /// Walks up from uuid itself, so the start unit is returned if it already has parentType.
        /// It stops with null at an unregistered parent or at a self-parented node. The self-parent
        /// check runs before the type check, so a self-parented unit of parentType is never
        /// returned. Example: A (parent B, type X) and B (parent B, type Y): asking for Y from A
        /// checks A, reaches B, breaks and returns null.
        /// </summary>
        public BaseUnit FindParentChannel(Guid uuid, CHANNEL_TYPE parentType)
        {
            UnitNode node = GetChannelNode(uuid);
            while (node != null)
            {
                if (node.m_Unit.Uuid == node.m_Unit.ParentUuid)
                    break;

                if (node.m_Unit.ChannelType == parentType)
                {
                    return node.m_Unit;
                }

                node = GetChannelNode(node.m_Unit.ParentUuid);
            }

            return null;
        }

        /// <summary>
        /// Compares the TCP address and port with every unit of the same ChannelType, cast with as
        /// to BaseComponent. No Uuid is excluded, so a component already in the store matches its
        /// own entry.
        /// </summary>
        public bool IsDuplicatedComponent(BaseComponent server)
        {
            lock (m_lstChannel)
            {
                List<BaseUnit> lstChannel = (from kv in m_lstChannel where kv.Value.m_Unit.ChannelType == server.ChannelType select kv.Value.m_Unit).ToList();

                foreach (BaseUnit node in lstChannel)
                {
                    if (server.NetInfo.GetAddress(ADDRESS_TYPE.TCP) == (node as BaseComponent).NetInfo.GetAddress(ADDRESS_TYPE.TCP)
                        && server.NetInfo.GetPort(ADDRESS_TYPE.TCP) == (node as BaseComponent).NetInfo.GetPort(ADDRESS_TYPE.TCP))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false for the listed DDNS connect types without looking at the store. Candidates
        /// are units whose runtime class is exactly Recorder, so subclasses are not compared, and
        /// federated units are skipped through CheckFederatedUnit.
        /// </summary>
        public bool IsDuplicatedRecorder(Recorder recorder)
        {
            //ddns to camera means device port not IP
            if (recorder.NetInfo.m_nConnectType == CONNECT_TYPE.DALBEREX_DDNS || recorder.NetInfo.m_nConnectType == CONNECT_TYPE.S1_DDNS || recorder.NetInfo.m_nConnectType == CONNECT_TYPE.SAMSUNG_DDNS)
            {
                return false;
            }

            lock (m_lstChannel)
            {
                List<BaseUnit> lstRecorder = (from kv in m_lstChannel where kv.Value.m_Unit.GetType() == typeof(Recorder) select kv.Value.m_Unit).ToList();

                foreach (BaseUnit node in lstRecorder)
                {
                    Guid federatedUuid = Guid.Empty;
                    if (this.CheckFederatedUnit(node, ref federatedUuid))
                    {
                        continue;
                    }

                    // A duplicate needs both the TCP address and the TCP port to be equal.
                    if (recorder.NetInfo.GetAddress(ADDRESS_TYPE.TCP) == (node as Recorder).NetInfo.GetAddress(ADDRESS_TYPE.TCP)
                        && recorder.NetInfo.GetPort(ADDRESS_TYPE.TCP) == (node as Recorder).NetInfo.GetPort(ADDRESS_TYPE.TCP))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same candidate set and skips as IsDuplicatedRecorder, but matches on MAC
        /// address instead of address and port.
        /// </summary>
        public bool IsDuplicatedRecorderEx(Recorder recorder)
        {
            //ddns to camera means device port not IP
            if (recorder.NetInfo.m_nConnectType == CONNECT_TYPE.DALBEREX_DDNS || recorder.NetInfo.m_nConnectType == CONNECT_TYPE.S1_DDNS || recorder.NetInfo.m_nConnectType == CONNECT_TYPE.SAMSUNG_DDNS)
            {
                return false;
            }

            lock (m_lstChannel)
            {
                List<BaseUnit> lstRecorder = (from kv in m_lstChannel where kv.Value.m_Unit.GetType() == typeof(Recorder) select kv.Value.m_Unit).ToList();

                foreach (BaseUnit node in lstRecorder)
                {
                    Guid federatedUuid = Guid.Empty;
                    if (this.CheckFederatedUnit(node, ref federatedUuid))
                    {
                        continue;
                    }

                    // Both MAC strings must be non-empty and are compared case-insensitively
                    // through ToLower. So "AA:BB" and "aa:bb" match, while two empty MACs never
                    // do.
                    if (recorder.NetInfo.m_strMacAddress != "" && (node as Recorder).NetInfo.m_strMacAddress != ""
                        && recorder.NetInfo.m_strMacAddress.ToLower() == (node as Recorder).NetInfo.m_strMacAddress.ToLower())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only cameras under the same ParentUuid are compared. Federated cameras and cameras
        /// flagged DEACTIVATE are skipped. A match on either the TCP address plus port or a
        /// non-empty MAC counts as a duplicate.
        /// </summary>
        public bool IsDuplicatedCamera(Camera camera)
        {
            //ddns to camera means device port not IP
            if (camera.NetInfo.m_nConnectType == CONNECT_TYPE.DALBEREX_DDNS || camera.NetInfo.m_nConnectType == CONNECT_TYPE.S1_DDNS || camera.NetInfo.m_nConnectType == CONNECT_TYPE.SAMSUNG_DDNS)
            {
                return false;
            }

            lock (m_lstChannel)
            {
                List<BaseUnit> lstCamera = (from kv in m_lstChannel where kv.Value.m_Unit.ChannelType == CHANNEL_TYPE.CAMERA select kv.Value.m_Unit).ToList();

                foreach (BaseUnit node in lstCamera)
                {
                    Guid federatedUuid = Guid.Empty;
                    if (this.CheckFederatedUnit(node, ref federatedUuid))
                    {
                        continue;
                    }

                    // Cameras under a different parent are never duplicates, so the same address
                    // can appear once under each parent.
                    if (camera.ParentUuid != (node as Camera).ParentUuid)
                    {
                        continue;
                    }

                    // 2016.10.20 논리적으로 삭제된 카메라 정보가 중복체크되는 문제 처리
                    if ((node.Capability & ENTITY_CAPABILITY.DEACTIVATE) == ENTITY_CAPABILITY.DEACTIVATE)
                    {
                        continue;
                    }

                    // Address and port must match together here. The MAC test below is a separate
                    // alternative, so either one alone is enough.
                    if (camera.NetInfo.GetAddress(ADDRESS_TYPE.TCP) == (node as Camera).NetInfo.GetAddress(ADDRESS_TYPE.TCP)
                        && camera.NetInfo.GetPort(ADDRESS_TYPE.TCP) == (node as Camera).NetInfo.GetPort(ADDRESS_TYPE.TCP))
                    {
                        return true;
                    }

                    if (camera.NetInfo.m_strMacAddress != "" && camera.NetInfo.m_strMacAddress.ToLower() == (node as Camera).NetInfo.m_strMacAddress.ToLower())
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        
        /// <summary>
        /// 추가된 카메라와 MAC 및 IP 가 같은 것이 있는지 체크
        /// </summary>
        /// <param name="camera"></param>
        /// <returns></returns>
        public bool IsDuplicatedCameraEx(Camera camera)
        {
            //ddns to camera means device port not IP
            if (camera.NetInfo.m_nConnectType == CONNECT_TYPE.DALBEREX_DDNS || camera.NetInfo.m_nConnectType == CONNECT_TYPE.S1_DDNS || camera.NetInfo.m_nConnectType == CONNECT_TYPE.SAMSUNG_DDNS)
            {
                // DDNS cameras are never reported, as in IsDuplicatedCamera.
                return false;
            }

            lock (m_lstChannel)
            {
                List<BaseUnit> lstCamera = (from kv in m_lstChannel where kv.Value.m_Unit.ChannelType == CHANNEL_TYPE.CAMERA select kv.Value.m_Unit).ToList();

                foreach (BaseUnit node in lstCamera)
                {
                    Guid federatedUuid = Guid.Empty;
                    if (this.CheckFederatedUnit(node, ref federatedUuid))
                    {
                        continue;
                    }

                    if (camera.ParentUuid != (node as Camera).ParentUuid)
                    {
                        continue;
                    }

                    // 2016.10.20 논리적으로 삭제된 카메라 정보가 중복체크되는 문제 처리
                    if ((node.Capability & ENTITY_CAPABILITY.DEACTIVATE) == ENTITY_CAPABILITY.DEACTIVATE)
                    {
                        continue;
                    }

                    // Unlike IsDuplicatedCamera, the port is ignored: the same address with port
                    // 80 on one camera and 8080 on another already counts as a duplicate.
                    if (camera.NetInfo.GetAddress(ADDRESS_TYPE.TCP) == (node as Camera).NetInfo.GetAddress(ADDRESS_TYPE.TCP))
                    {
                        return true;
                    }

                    if (camera.NetInfo.m_strMacAddress != "" && camera.NetInfo.m_strMacAddress.ToLower() == (node as Camera).NetInfo.m_strMacAddress.ToLower())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 추가된 카메라와 MAC 가 같은 것이 있는지 체크
        /// </summary>
        /// <param name="camera"></param>
        /// <returns></returns>
        public bool IsDuplicatedCameraMAC(Camera camera)
        {
            //ddns to camera means device port not IP
            if (camera.NetInfo.m_nConnectType == CONNECT_TYPE.DALBEREX_DDNS || camera.NetInfo.m_nConnectType == CONNECT_TYPE.S1_DDNS || camera.NetInfo.m_nConnectType == CONNECT_TYPE.SAMSUNG_DDNS)
            {
                return false;
            }

            lock (m_lstChannel)
            {
                List<BaseUnit> lstCamera = (from kv in m_lstChannel where kv.Value.m_Unit.ChannelType == CHANNEL_TYPE.CAMERA select kv.Value.m_Unit).ToList();

                foreach (BaseUnit node in lstCamera)
                {
                    // Skipping the candidate's own uuid lets this check run on a camera that is
                    // already stored without matching itself.
                    if (camera.Uuid == node.Uuid)
                        continue;

                    Guid federatedUuid = Guid.Empty;
                    if (this.CheckFederatedUnit(node, ref federatedUuid))
                    {
                        continue;
                    }

                    if (camera.ParentUuid != (node as Camera).ParentUuid)
                    {
                        continue;
                    }

                    // Unlike IsDuplicatedCamera, cameras flagged DEACTIVATE are not skipped here,
                    // so a deactivated camera with the same MAC still counts.
                    if (camera.NetInfo.m_strMacAddress != "" && camera.NetInfo.m_strMacAddress.ToLower() == (node as Camera).NetInfo.m_strMacAddress.ToLower())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 추가된 카메라와 IP 가 같은 것이 있는지 체크
        /// </summary>
        /// <param name="camera"></param>
        /// <returns></returns>
        public bool IsDuplicatedCameraIP(Camera camera)
        {
            // Has no DDNS early return, unlike the other camera checks, and compares only the TCP
            // address, ignoring the port. The candidate's own uuid, federated cameras and cameras
            // under other parents are skipped.
            lock (m_lstChannel)
            {
                List<BaseUnit> lstCamera = (from kv in m_lstChannel where kv.Value.m_Unit.ChannelType == CHANNEL_TYPE.CAMERA select kv.Value.m_Unit).ToList();

                foreach (BaseUnit node in lstCamera)
                {
                    if (camera.Uuid == node.Uuid)
                        continue;

                    Guid federatedUuid = Guid.Empty;
                    if (this.CheckFederatedUnit(node, ref federatedUuid))
                    {
                        continue;
                    }

                    if (camera.ParentUuid != (node as Camera).ParentUuid)
                    {
                        continue;
                    }

                    if (camera.NetInfo.GetAddress(ADDRESS_TYPE.TCP) == (node as Camera).NetInfo.GetAddress(ADDRESS_TYPE.TCP))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        #endregion /////////////////////////////////////////////////////////////////////////////////////////////////

        #region Entity
        /// <summary>
        /// Routes add-or-replace like AddChannel, but by Type and with no tree, since entities live
        /// only in the flat dictionary. A known uuid with an equal Type goes through UpdateEntity;
        /// a different Type is deleted and then added.
        /// </summary>
        public virtual void AddEntity(ref Entities.BaseEntity entity)
        {
            try
            {
                lock (m_lstEntity)
                {
                    Entities.BaseEntity oldEntity = null;
                    if ((oldEntity = GetEntity(entity.Uuid)) != null)
                    {
                        if (entity.Type == oldEntity.Type)
                        {
                            // UpdateEntity deletes and re-adds when the Type is equal, so this
                            // call ends in a second AddEntity that finds the slot empty and stores
                            // the new object.
                            UpdateEntity(entity);
                            return;
                        }
                        else
                        {
                            DeleteEntity(entity.Uuid);
                        }
                    }

                    m_lstEntity.Add(entity.Uuid, entity);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.AddEntity(uuid({0})) : {1}", entity.Uuid.ToString(), e.Message));
            }
        }

        /// <summary>
        /// Batch add under one entity lock, which is reentrant for each AddEntity call.
        /// </summary>
        public void AddEntities(ref List<Entities.BaseEntity> lstEntity)
        {
            lock (m_lstEntity)
            {
                for (int i = 0; i < lstEntity.Count; i++)
                {
                    Entities.BaseEntity entity = lstEntity[i];
                    AddEntity(ref entity);
                }
            }
        }

        /// <summary>
        /// An unknown uuid is added, and an equal Type is replaced by delete then add. When the
        /// stored entity has a different Type, this method leaves it unchanged; AddEntity is the
        /// path that replaces an entity across Types.
        /// </summary>
        public virtual void UpdateEntity(Entities.BaseEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            try
            {
                lock (m_lstEntity)
                {
                    Entities.BaseEntity oldEntity = GetEntity(entity.Uuid);
                    if (oldEntity == null)
                    {
                        AddEntity(ref entity);
                        return;
                    }
                    else
                    {
                        if (entity.Type == oldEntity.Type)
                        {
                            DeleteEntity(entity.Uuid);
                            AddEntity(ref entity);
                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.UpdateEntity(uuid({0})) : {1}", entity.Uuid.ToString(), e.Message));
            }
        }

        /// <summary>
        /// Looking the uuid up first makes an unknown uuid a quiet no-op before anything is
        /// removed.
        /// </summary>
        public virtual void DeleteEntity(Guid uuid)
        {
            try
            {
                lock (m_lstEntity)
                {
                    Entities.BaseEntity entity = GetEntity(uuid);
                    if (entity == null)
                    {
                        return;
                    }

                    m_lstEntity.Remove(uuid);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.DeleteEntity(uuid({0})) : {1}", uuid.ToString(), e.Message));
            }
        }

        public Entities.BaseEntity GetEntity(Guid uuid)
        {
            try
            {
                lock (m_lstEntity)
                {
                    Entities.BaseEntity entity = null;
                    m_lstEntity.TryGetValue(uuid, out entity);

                    return entity;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.GetEntity(uuid({0})) : {1}", uuid.ToString(), e.Message));
                return null;
            }
        }

        /// <summary>
        /// Snapshot list of entities with the given Type; returns null only after a caught
        /// exception.
        /// </summary>
        public List<Entities.BaseEntity> GetEntityList(Entities.ENTITY_TYPE type)
        {
            try
            {
                List<Entities.BaseEntity> lstEntity = null;

                lock (m_lstEntity)
                {
                    lstEntity = (from kv in m_lstEntity where kv.Value.Type == type select kv.Value).ToList();
                }

                return lstEntity;
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.GetEntityList(typeof({0})) : {1}", type.ToString(), e.Message));
                return null;
            }
        }

        /// <summary>
        /// Returns a new list of all stored entities in dictionary order.
        /// </summary>
        public List<Entities.BaseEntity> GetAllEntityList()
        {
            return m_lstEntity.Values.ToList();
        }
        #endregion /////////////////////////////////////////////////////////////////////////////////////////////////

        #region Config
        /// <summary>
        /// A config with a Guid.Empty Uuid never enters the tree. Only a SystemInfo is accepted in
        /// that case, and it replaces m_SystemInfo; any other class is logged and dropped. Other
        /// configs are routed like AddChannel, but by ConfigType.
        /// </summary>
        public virtual void AddConfig(ref BaseConfig config)
        {
            try
            {
                if (config.Uuid == Guid.Empty)
                {
                    if (config.GetType() != typeof(SystemInfo))
                    {
                        Trace.WriteLine(string.Format(@"[ERROR] DataCenter.AddConfig(uuid({0})) : Invalid config class({1})", config.Uuid.ToString(), config.GetType().Name));
                        return;
                    }

                    m_SystemInfo = (SystemInfo)config;
                    return;
                }

                lock (m_lstConfig)
                {
                    BaseConfig oldConfig = null;
                    if ((oldConfig = GetConfig(config.Uuid)) != null)
                    {
                        if (config.ConfigType == oldConfig.ConfigType)
                        {
                            UpdateConfig(config);
                            return;
                        }
                        else
                        {
                            DeleteConfig(config.Uuid);
                        }
                    }

                    // Parent linking has no missing-parent queue. If the parent is absent now, the
                    // link is made later from the parent's side, by the scan below when the parent
                    // is added.
                    ConfigNode node = new ConfigNode(config);

                    ConfigNode parentNode = GetConfigNode(config.ParentUuid);
                    if (parentNode != null)
                    {
                        parentNode.m_lstChild.Add(node);
                    }

                    // Adopts indexed configs that name this uuid as parent, found by scanning
                    // every ParentUuid. Example: child K (parent P) is added first and stays
                    // unlinked; when P is added, this scan finds K and appends its node. The new
                    // config is not indexed yet, so it cannot find itself.
                    List<BaseConfig> lstConfig = GetConfigsByParentUuid(config.Uuid);
                    Guid parent = config.Uuid;
                    foreach (BaseConfig child in lstConfig)
                    {
                        // Children that are already linked are skipped, so the same node is not
                        // added twice.
                        ConfigNode childNode = node.m_lstChild.Find(obj => obj.m_Config.Uuid == child.Uuid);
                        if (childNode == null)
                        {
                            childNode = GetConfigNode(child.Uuid);
                            node.m_lstChild.Add(childNode);
                        }
                    }

                    m_lstConfig.Add(config.Uuid, node);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.AddConfig(uuid({0})) : {1}", config.Uuid.ToString(), e.Message));
            }
        }

        /// <summary>
        /// Batch add under one config lock; AddConfig locks again reentrantly.
        /// </summary>
        public void AddConfigs(ref List<BaseConfig> lstConfig)
        {
            lock (m_lstConfig)
            {
                for (int i = 0; i < lstConfig.Count; i++)
                {
                    BaseConfig config = lstConfig[i];
                    AddConfig(ref config);
                }
            }
        }

        /// <summary>
        /// Mirrors UpdateEntity. A Guid.Empty SystemInfo replaces m_SystemInfo, an unknown uuid is
        /// added, and an equal ConfigType is replaced by delete then add. A different ConfigType
        /// leaves the stored config unchanged.
        /// </summary>
        public virtual void UpdateConfig(BaseConfig config)
        {
            if (config == null)
            {
                return;
            }

            try
            {
                if (config.Uuid == Guid.Empty)
                {
                    if (config.GetType() != typeof(SystemInfo))
                    {
                        Trace.WriteLine(string.Format(@"[ERROR] DataCenter.UpdateConfig(uuid({0})) : Invalid config class({1})", config.Uuid.ToString(), config.GetType().Name));
                        return;
                    }

                    m_SystemInfo = (SystemInfo)config;
                    return;
                }

                lock (m_lstConfig)
                {
                    ConfigNode node = GetConfigNode(config.Uuid);
                    if (node == null)
                    {
                        AddConfig(ref config);
                        return;
                    }
                    else if (node.m_Config.ConfigType == config.ConfigType)
                    {
                        // Delete-then-add builds a new ConfigNode. The old node's children are
                        // left behind, but AddConfig's parent scan relinks every indexed config
                        // that names this uuid as parent, so the children are reattached to the
                        // new node.
                        DeleteConfig(config.Uuid);
                        AddConfig(ref config);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.UpdateConfig(uuid({0})) : {1}", config.Uuid.ToString(), e.Message));
            }
        }

        /// <summary>
        /// Removes one config and unlinks it from its parent. Its children stay indexed and are
        /// adopted again if a config with this uuid is added later.
        /// </summary>
        public virtual void DeleteConfig(Guid uuid)
        {
            try
            {
                lock (m_lstConfig)
                {
                    ConfigNode node = GetConfigNode(uuid);
                    if (node == null)
                    {
                        return;
                    }

                    ConfigNode parentNode = GetConfigNode(node.m_Config.ParentUuid);
                    if (parentNode != null)
                    {
                        parentNode.m_lstChild.Remove(node);
                    }

                    m_lstConfig.Remove(uuid);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.DeleteConfig(uuid({0})) : {1}", uuid.ToString(), e.Message));
            }
        }

        /// <summary>
        /// Post-order: children are deleted before the node itself. It iterates a ToList copy
        /// because each DeleteConfig removes the child from this node's m_lstChild; changing the
        /// list during foreach would throw InvalidOperationException.
        /// </summary>
        public void DeleteConfigWithSubConfigs(Guid uuid)
        {
            lock (m_lstConfig)
            {
                ConfigNode node = GetConfigNode(uuid);
                if (node == null)
                {
                    return;
                }

                foreach (ConfigNode child in node.m_lstChild.ToList())
                {
                    DeleteConfigWithSubConfigs(child.m_Config.Uuid);
                }

                DeleteConfig(uuid);
            }
        }

        /// <summary>
        /// Returns null for an unknown uuid, since TryGetValue leaves the out value null.
        /// </summary>
        protected ConfigNode GetConfigNode(Guid uuid)
        {
            try
            {
                lock (m_lstConfig)
                {
                    ConfigNode node = null;
                    m_lstConfig.TryGetValue(uuid, out node);

                    return node;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.GetConfigNode(uuid({0})) : {1}", uuid.ToString(), e.Message));
                return null;
            }
        }

        /// <summary>
        /// Same lookup as GetConfigNode, but it returns the config, or null when the uuid is
        /// unknown.
        /// </summary>
        public BaseConfig GetConfig(Guid uuid)
        {
            try
            {
                lock (m_lstConfig)
                {
                    ConfigNode node = null;
                    m_lstConfig.TryGetValue(uuid, out node);
                    if (node == null)
                    {
                        return null;
                    }

                    return node.m_Config;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.GetConfig(uuid({0})) : {1}", uuid.ToString(), e.Message));
                return null;
            }
        }

        /// <summary>
        /// Snapshot list of configs with the given ConfigType; returns null only after a caught
        /// exception.
        /// </summary>
        public List<BaseConfig> GetConfigList(CONFIGURATION_TYPE configType)
        {
            try
            {
                List<BaseConfig> lstConfig = null;

                lock (m_lstConfig)
                {
                    lstConfig = (from kv in m_lstConfig where kv.Value.m_Config.ConfigType == configType select kv.Value.m_Config).ToList();
                }

                return lstConfig;
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.GetConfigList(typeof({0})) : {1}", configType.ToString(), e.Message));
                return null;
            }

        }

        /// <summary>
        /// Scans ParentUuid on every indexed config rather than following m_lstChild. AddConfig
        /// relies on this to find children that arrived before their parent.
        /// </summary>
        public List<BaseConfig> GetConfigsByParentUuid(Guid parent_uuid)
        {
            List<BaseConfig> lstConfig = null;

            lock (m_lstConfig)
            {
                lstConfig = (from kv in m_lstConfig where kv.Value.m_Config.ParentUuid == parent_uuid select kv.Value.m_Config).ToList();
            }

            return lstConfig;
        }

        public List<BaseConfig> GetConfigsByParentUuid(Guid parent_uuid, CONFIGURATION_TYPE type)
        {
            List<BaseConfig> lstConfig = null;

            lock (m_lstConfig)
            {
                lstConfig = (from kv in m_lstConfig where kv.Value.m_Config.ParentUuid == parent_uuid && kv.Value.m_Config.ConfigType == type select kv.Value.m_Config).ToList();
            }

            return lstConfig;
        }

        /// <summary>
        /// Config counterpart of GetSubChannels: appends the descendants in pre-order to the
        /// caller's list, without the root.
        /// </summary>
        public void GetSubConfigs(Guid uuid, ref List<BaseConfig> lstConfig)
        {
            if (uuid == Guid.Empty)
            {
                return;
            }

            lock (m_lstConfig)
            {
                ConfigNode root = GetConfigNode(uuid);
                if (root != null)
                {
                    List<BaseConfig> lstSubTree = GetSubConfigsAsTree(root);
                    lstConfig.AddRange(from e in lstSubTree where e.Uuid != uuid select e);
                }
            }
        }

        public void GetSubConfigs(Guid uuid, ref List<BaseConfig> lstConfig, CONFIGURATION_TYPE type)
        {
            GetSubConfigs(uuid, ref lstConfig, new List<CONFIGURATION_TYPE> { type });
        }

        /// <summary>
        /// Keeps only descendants whose ConfigType is in types; Guid.Empty or an unknown uuid
        /// leaves the list unchanged.
        /// </summary>
        public void GetSubConfigs(Guid uuid, ref List<BaseConfig> lstConfig, List<CONFIGURATION_TYPE> types)
        {
            if (uuid == Guid.Empty)
            {
                return;
            }

            lock (m_lstChannel)
            {
                ConfigNode root = GetConfigNode(uuid);
                if (root != null)
                {
                    List<BaseConfig> lstSubTree = GetSubConfigsAsTree(root);
                    lstConfig.AddRange(from e in lstSubTree where e.Uuid != uuid && types.Exists(t => t == e.ConfigType) select e);
                }
            }
        }

        /// <summary>
        /// Pre-order recursion over the config tree: the node comes first, then each child's
        /// subtree in link order.
        /// </summary>
        protected List<BaseConfig> GetSubConfigsAsTree(ConfigNode root)
        {
            List<BaseConfig> lstConfig = new List<BaseConfig>();
            lstConfig.Add(root.m_Config);

            foreach (ConfigNode child in root.m_lstChild)
            {
                lstConfig.AddRange(GetSubConfigsAsTree(child));
            }

            return lstConfig;
        }

        /// <summary>
        /// Returns the root config followed by its descendants. The list is empty for Guid.Empty or
        /// an unknown uuid.
        /// </summary>
        public List<BaseConfig> GetConfigWithSubConfigs(Guid uuid)
        {
            List<BaseConfig> lstConfig = new List<BaseConfig>();
            if (uuid == Guid.Empty)
            {
                return lstConfig;
            }

            lock (m_lstConfig)
            {
                BaseConfig config = GetConfig(uuid);
                if (config == null)
                {
                    return lstConfig;
                }

                lstConfig.Add(config);
                GetSubConfigs(uuid, ref lstConfig);
            }

            return lstConfig;
        }

        /// <summary>
        /// Snapshot list of every indexed config; returns null only after a caught exception.
        /// </summary>
        public List<BaseConfig> GetAllConfigList()
        {
            try
            {
                List<BaseConfig> lstConfig = null;

                lock (m_lstConfig)
                {
                    lstConfig = (from kv in m_lstConfig select kv.Value.m_Config).ToList();
                }

                return lstConfig;
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.GetAllConfigList() : {0}", e.Message));
                return null;
            }
        }

        /// <summary>
        /// Finds the management server that owns uuid through FindParentChannel, and requires its
        /// runtime class to be exactly ManagementServer. Among UserGroup configs whose parent is
        /// that server, it returns the one whose Uuid equals UserGroupUuid. Returns null if any
        /// step fails.
        /// </summary>
        public UserGroup FindParentUserGroup(Guid uuid)
        {
            List<BaseConfig> lstConfig = null;

            BaseUnit mgmt = FindParentChannel(uuid, CHANNEL_TYPE.MANAGEMENT_SERVER);
            if (mgmt == null || mgmt.GetType() != typeof(ManagementServer))
            {
                return null;
            }

            lock (m_lstConfig)
            {
                lstConfig = (from kv in m_lstConfig where kv.Value.m_Config.GetType() == typeof(UserGroup) && kv.Value.m_Config.ParentUuid == mgmt.Uuid select kv.Value.m_Config).ToList();
            }

            if (lstConfig != null && lstConfig.Count > 0)
            {
                UserGroup userGroup = lstConfig.Find(config => config.Uuid == this.UserGroupUuid) as UserGroup;
                if (userGroup != null)
                {
                    return userGroup;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns NONE when FindParentUserGroup finds no matching group.
        /// </summary>
        public USER_CAP FindParentUserPermission(Guid uuid)
        {
            UserGroup userGroup = this.FindParentUserGroup(uuid);
            if (userGroup != null)
            {
                return userGroup.m_nPermission;
            }

            return USER_CAP.NONE;
        }

        /// <summary>
        /// The config at UserGroupUuid must be a UserGroup; otherwise every permission is denied.
        /// </summary>
        public bool CheckUserPermission(Guid uuid, USER_CAP nPermission)
        {
            UserGroup userGroupParent = null;
            BaseConfig userGroup = GetConfig(this.UserGroupUuid);
            if (userGroup == null || userGroup.GetType() != typeof(UserGroup))
            {
                return false;
            }

            //VMD 옵션은 무조건 디코딩 그룹에서 설정한 권한을 따른다
            if (CommUtil.GetModelType() == MODEL_TYPE.SVM_VMD)
            {
                //vmd client check
                List<BaseUnit> lstDecoder = GetChannelList(CHANNEL_TYPE.DECODER_SERVER);
                // On the VMD model only the first decoder server in GetChannelList order is
                // consulted, and its m_UserGroupUuid group must hold every bit of nPermission. The
                // user's own group is not checked in this branch.
                if (lstDecoder != null && lstDecoder.Count > 0)
                {
                    DecoderServer decoder_server = (DecoderServer)lstDecoder[0];
                    userGroupParent = GetConfig(decoder_server.m_UserGroupUuid) as UserGroup;
                }
                return userGroupParent != null && (userGroupParent.m_nPermission & nPermission) == nPermission;
            }

            // Capabilities with no case label here fall to default and are denied.
            switch (nPermission)
            {
                case USER_CAP.LIVE:
                case USER_CAP.LIVE_PTZ:
                case USER_CAP.LIVE_ALARM_OUT:
                case USER_CAP.LIVE_DEVICE_REC:
                case USER_CAP.LIVE_PRINT:
                case USER_CAP.LIVE_EVENT_CONFIRM:
                case USER_CAP.LIVE_LOCAL_REC:
                case USER_CAP.DEVICE_CONTROL:
                case USER_CAP.SEARCH:
                case USER_CAP.SEARCH_BACKUP:
                case USER_CAP.SEARCH_PRINT:
                case USER_CAP.GOOGLE_MAP:
                case USER_CAP.LIVE_COVERT:
                case USER_CAP.SEARCH_COVERT:
                case USER_CAP.EVENT:
                case USER_CAP.EVENT_GOOGLE:
                    // The effective group is the user's own group when the User config is missing
                    // or lists no server info; otherwise it is the group under the management
                    // server that owns uuid. The right must be in both that group and the user's
                    // own group. Example: own group LIVE|SEARCH and server group LIVE allow LIVE
                    // but not SEARCH.
                    BaseConfig userConfig = GetConfig(this.UserUuid);
                    if (userConfig == null || (userConfig as User).m_lstServerInfo == null || (userConfig as User).m_lstServerInfo.Count == 0)
                        userGroupParent = userGroup as UserGroup;
                    else
                        userGroupParent = FindParentUserGroup(uuid);
                    if (userGroupParent != null)
                    {
                        if ((userGroupParent.m_nPermission & (userGroup as UserGroup).m_nPermission & nPermission) == nPermission)
                        {
                            return true;
                        }
                    }
                    break;
                // These capabilities depend only on the user's own group, whatever uuid is passed.
                case USER_CAP.CONFIGMAN:
                case USER_CAP.SCHEDULE_BACKUP:
                case USER_CAP.VIDEO_WALL:
                case USER_CAP.CONSOLE:
                case USER_CAP.WEB:
                case USER_CAP.MOBILE:
                    if (((userGroup as UserGroup).m_nPermission & nPermission) == nPermission)
                    {
                        return true;
                    }
                    break;
                default:
                    break;
            }

            return false;
        }

        #endregion /////////////////////////////////////////////////////////////////////////////////////////////////

        #region SiteTable
        /// <summary>
        /// Inserts or replaces under one lock; a later call with the same guid overwrites the
        /// earlier table.
        /// </summary>
        public void AddSiteTable(Guid guid, SiteTable siteTable)
        {
            lock (m_lstSiteTable)
            {
                if (m_lstSiteTable.ContainsKey(guid))
                {
                    m_lstSiteTable[guid] = siteTable;
                }
                else
                {
                    m_lstSiteTable.Add(guid, siteTable);
                }
            }
        }

        /// <summary>
        /// Returns null when no table is stored under guid.
        /// </summary>
        public SiteTable GetSiteTable(Guid guid)
        {
            lock (m_lstSiteTable)
            {
                if (m_lstSiteTable.ContainsKey(guid))
                {
                    return m_lstSiteTable[guid];
                }
            }

            return null;
        }

        public void DeleteSiteTable(Guid guid)
        {
            lock (m_lstSiteTable)
            {
                if (m_lstSiteTable.ContainsKey(guid))
                {
                    m_lstSiteTable.Remove(guid);
                }
            }
        }

        /// <summary>
        /// Returns a new list of the stored site tables.
        /// </summary>
        public IList<SiteTable> GetAllSiteTable()
        {
            return m_lstSiteTable.Values.ToList();
        }

        /// <summary>
        /// The table must already be stored under siteTableInfo.Uuid, because the dictionary
        /// indexer throws KeyNotFoundException otherwise. UPDATE adds every listed channel node
        /// under ParentNodeGuid, REMOVE deletes each one by ChannelNodeGuid, and any other
        /// operation changes nothing.
        /// </summary>
        public void UpdateSiteTable(SiteTableInfo siteTableInfo)
        {
            SiteTable siteTable = m_lstSiteTable[siteTableInfo.Uuid];
            if (siteTableInfo.Operation == SiteTableInfo.OPERATION.UPDATE)
            {
                foreach (var siteTableNode in siteTableInfo.ChannelNodeList)
                {
                    siteTable.AddNode(siteTableNode.ChannelNodeGuid, siteTableInfo.ParentNodeGuid, 0, siteTableNode.ChannelType);
                }
            }
            else if (siteTableInfo.Operation == SiteTableInfo.OPERATION.REMOVE)
            {
                foreach (var siteTableNode in siteTableInfo.ChannelNodeList)
                {
                    siteTable.DeleteNode(siteTableNode.ChannelNodeGuid);
                }
            }
        }
        #endregion /////////////////////////////////////////////////////////////////////////////////////////////////

        #region Site Select
        /// <summary>
        /// Accepts a management server uuid or the uuid of any unit below one. If the uuid is not
        /// exactly a ManagementServer, FindParentChannel searches its ancestors for ChannelType
        /// MANAGEMENT_SERVER. Returns the first direct child, in dictionary order, whose runtime
        /// class is exactly Site, or null.
        /// </summary>
        public BaseUnit GetTopSite(Guid mgmt_uuid)
        {
            BaseUnit mgmt = GetChannel(mgmt_uuid);
            if (mgmt == null || mgmt.GetType() != typeof(ManagementServer))
            {
                mgmt = FindParentChannel(mgmt_uuid, CHANNEL_TYPE.MANAGEMENT_SERVER);
            }

            if (mgmt == null)
            {
                return null;
            }

            List<BaseUnit> lstChild = GetChannelsByParentUuid(mgmt.Uuid);
            foreach (BaseUnit child in lstChild)
            {
                if (child.GetType() == typeof(Site))
                {
                    return child;
                }
            }

            return null;
        }
        #endregion /////////////////////////////////////////////////////////////////////////////////////////////////

        #region Layout
        /// <summary>
        /// Inserts or replaces under one lock; a later call with the same guid overwrites the
        /// earlier table.
        /// </summary>
        public void AddLayoutList(Guid guid, LayoutTable layoutList)
        {
            lock (m_lstLayoutAssign)
            {
                if (m_lstLayoutAssign.ContainsKey(guid))
                {
                    m_lstLayoutAssign[guid] = layoutList;
                }
                else
                {
                    m_lstLayoutAssign.Add(guid, layoutList);
                }
            }
        }

        /// <summary>
        /// Returns null when no layout table is stored under guid.
        /// </summary>
        public LayoutTable GetLayoutList(Guid guid)
        {
            lock (m_lstLayoutAssign)
            {
                if (m_lstLayoutAssign.ContainsKey(guid))
                {
                    return m_lstLayoutAssign[guid];
                }
            }

            return null;
        }

        public void DeleteLayoutList(Guid guid)
        {
            lock (m_lstLayoutAssign)
            {
                if (m_lstLayoutAssign.ContainsKey(guid))
                {
                    m_lstLayoutAssign.Remove(guid);
                }
            }
        }

        /// <summary>
        /// Returns a new list of the stored layout tables.
        /// </summary>
        public IList<LayoutTable> GetAllLayoutList()
        {
            return m_lstLayoutAssign.Values.ToList();
        }
        #endregion /////////////////////////////////////////////////////////////////////////////////////////////////

        #region Federation
        /// <summary>
        /// Walks up from the unit to the first unit that is a BaseComponent but not a Recorder. It
        /// reports that unit as federated when its SystemUuid differs from
        /// DEF_VALUE.LOCAL_SYSTEM_GUID. Recorders are passed over, so a recorder's answer comes
        /// from the nearest non-recorder component above it. Reaching an unregistered uuid gives
        /// false.
        /// </summary>
        public bool CheckFederatedUnit(BaseUnit unit, ref Guid mgmt_uuid)
        {
            UnitNode node = GetChannelNode(unit.Uuid);
            while (node != null)
            {
                if (node.m_Unit is BaseComponent && !(node.m_Unit is Recorder))
                {
                    if ((node.m_Unit as BaseComponent).SystemUuid != DEF_VALUE.LOCAL_SYSTEM_GUID)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                node = GetChannelNode(node.m_Unit.ParentUuid);
            }

            return false;
        }

        /// <summary>
        /// Guid.Empty selects the FEDERATION_SITE config whose ParentUuid is Guid.Empty; any other
        /// uuid selects by the config's own Uuid. The first match in list order wins, and null is
        /// returned when nothing matches.
        /// </summary>
        public BaseConfig GetFederationUnit(Guid uuid)
        {
            List<BaseConfig> lstConfig = GetConfigList(CONFIGURATION_TYPE.FEDERATION_SITE);
            BaseConfig config = null;
            if (lstConfig != null)
            {
                if (uuid == Guid.Empty)
                {
                    config = (FederationSiteInfo)lstConfig.Find(v => v.ParentUuid == uuid);
                }
                else
                {
                    config = (FederationSiteInfo)lstConfig.Find(v => v.Uuid == uuid);
                }
            }

            return config;
        }

        /// <summary>
        /// Counts configs whose runtime class is exactly FederationSiteInfo and needs at least two:
        /// none or one gives false, two or more gives true.
        /// </summary>
        public bool IsFederated()
        {
            try
            {
                List<BaseConfig> lstFederatedConfig = null;

                lock (m_lstConfig)
                {
                    lstFederatedConfig = (from kv in m_lstConfig where kv.Value.m_Config.GetType() == typeof(FederationSiteInfo) select kv.Value.m_Config).ToList();
                }

                if (lstFederatedConfig.Count <= 1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format(@"[EXCEPTION] DataCenter.GetAllConfigList() : {0}", e.Message));
                return false;
            }
        }

        #endregion Federation ///////////////////////////////////////////////////////////////////////////////////////
        #region Property
        /// <summary>
        /// The table is created and Init is called on the first read; every later read returns the
        /// same object.
        /// </summary>
        public CommonLib.Control.EventTable EvtTable
        {
            get
            {
                if (m_EventTable == null)
                {
                    m_EventTable = new CommonLib.Control.EventTable();
                    m_EventTable.Init();
                }

                return m_EventTable;
            }
        }

        /// <summary>
        /// AddConfig and UpdateConfig also replace this value when given a SystemInfo whose Uuid is
        /// Guid.Empty.
        /// </summary>
        public SystemInfo SysInfo
        {
            get { return m_SystemInfo; }
            set { m_SystemInfo = value; }
        }

        /// <summary>
        /// CheckUserPermission reads this to find the current User config.
        /// </summary>
        public Guid UserUuid
        {
            get;
            set;
        }

        /// <summary>
        /// FindParentUserGroup and CheckUserPermission both use this to pick the current user's
        /// group.
        /// </summary>
        public Guid UserGroupUuid
        {
            get;
            set;
        }

        public Guid MgmtUuid
        {
            get;
            set;
        }

        public Guid DefaultSiteUuid
        {
            get;
            set;
        }
        #endregion /////////////////////////////////////////////////////////////////////////////////////////////////
    }
}
