/*
 * Applies event messages to the in-memory caches of the data center and then passes each event on
 * to listeners. UpdateDataCenter branches on the event command. Set and get replies upsert each
 * payload item, keyed by Uuid, into the dictionary for its data family and sub-kind. Successful
 * delete replies find the first cache holding the Uuid, remove it and strip dependent items from
 * related caches. Control events record the selected video wall, and event-table commands merge
 * into or delete from the event table. Each cache has its own lock object, and OnEvent is raised
 * after every call, including calls where no branch matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LogLib;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;

namespace VMM
{
    public partial class DataCenter : Model.IDataCenter
    {
        /// <summary>
        /// Expects a non-null EvtObj whose m_lstData is non-null. The recorder-deletion path
        /// overwrites EvtObj.Uuid before listeners receive the object. Items are applied in list
        /// order, so a later item with the same Uuid replaces an earlier one.
        /// </summary>
        public void UpdateDataCenter(EventObj EvtObj)
        {
            // Set and get replies are handled alike: both carry full objects that become the
            // cached state for their Uuid.
            if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_SET || EvtObj.m_nCommand == EVENT_TYPE.EVENT_GET)
            {
                // Each payload item is routed first by DataType and then by its sub-kind. An item
                // whose sub-kind matches no case below is skipped and changes nothing.
                foreach (BaseObj data in EvtObj.m_lstData)
                {
                    // CONFIG_TYPE items are read as BaseConfig, UNIT_TYPE as BaseChannel and
                    // DEVICE_TYPE as BaseComponent; any other DataType falls to the table handling
                    // in default.
                    switch (data.DataType)
                    {
                        case DATA_TYPE.CONFIG_TYPE:
                            {
                                // A hard cast, so an item whose DataType says config but which is
                                // not a BaseConfig throws InvalidCastException and aborts the rest
                                // of the list. The concrete type is then taken with "as" in each
                                // case.
                                BaseConfig config = (BaseConfig)data;
                                switch (config.ConfigType)
                                {
                                    case CONFIGURATION_TYPE.CFG_TYPE_REMOTE_GROUP://Federation Site 정보
                                        {
                                            FederationSiteInfo fedSite = data as FederationSiteInfo;
                                            // Inside a switch, "continue" applies to the enclosing
                                            // foreach, so a null here skips straight to the next
                                            // payload item rather than leaving the switch.
                                            if (fedSite == null) continue;
                                            lock (m_dicFederationSiteLock)
                                            {
                                                // Dictionary.Add throws ArgumentException on an
                                                // existing key, so an existing entry is removed
                                                // first. The effect is one entry per Uuid holding
                                                // the newest object: receiving site S twice leaves a
                                                // single entry pointing at the second object.
                                                if (m_dicFederationSite.ContainsKey(fedSite.Uuid))
                                                {
                                                    m_dicFederationSite.Remove(fedSite.Uuid);
                                                    m_dicFederationSite.Add(fedSite.Uuid, fedSite);
                                                }
                                                else
                                                {
                                                    m_dicFederationSite.Add(fedSite.Uuid, fedSite);
                                                }
                                            }
                                        }
                                        break;

                                    // User groups are upserted under their own lock. The VMG case
                                    // below reads this dictionary to decide whether a VMG is
                                    // accepted.
                                    case CONFIGURATION_TYPE.CFG_TYPE_USER_GROUP://User Group 정보
                                        {
                                            UserGroup usGroup = data as UserGroup;
                                            if (usGroup == null) continue;
                                            lock (m_dicUserGroupLock)
                                            {
                                                if (m_dicUserGroup.ContainsKey(usGroup.Uuid))
                                                {
                                                    m_dicUserGroup.Remove(usGroup.Uuid);
                                                    m_dicUserGroup.Add(usGroup.Uuid, usGroup);
                                                }
                                                else
                                                {
                                                    m_dicUserGroup.Add(usGroup.Uuid, usGroup);
                                                }
                                            }
                                        }
                                        break;
                                    // Wall layouts are upserted by Uuid under m_dicWallLayoutLock.
                                    // Deleting a video wall or its owning VMG later removes them
                                    // by their Owner.
                                    case CONFIGURATION_TYPE.CFG_TYPE_WALL_LAYOUT:
                                        {
                                            WallLayout wallLayout = data as WallLayout;
                                            if (wallLayout == null) continue;

                                            lock (m_dicWallLayoutLock)
                                            {
                                                if (m_dicWallLayout.ContainsKey(wallLayout.Uuid))
                                                {
                                                    m_dicWallLayout.Remove(wallLayout.Uuid);
                                                    m_dicWallLayout.Add(wallLayout.Uuid, wallLayout);
                                                }
                                                else
                                                {
                                                    m_dicWallLayout.Add(wallLayout.Uuid, wallLayout);
                                                }
                                            }
                                        }
                                        break;
                                    // Wall sequences are upserted by Uuid under
                                    // m_dicWallSequenceLock. Their item lists are edited in place
                                    // when a wall layout is deleted.
                                    case CONFIGURATION_TYPE.CFG_TYPE_WALL_SEQUENCE:
                                        {
                                            WallSequence wallSeq = data as WallSequence;
                                            if (wallSeq == null) continue;

                                            lock (m_dicWallSequenceLock)
                                            {
                                                if (m_dicWallSequence.ContainsKey(wallSeq.Uuid))
                                                {
                                                    m_dicWallSequence.Remove(wallSeq.Uuid);
                                                    m_dicWallSequence.Add(wallSeq.Uuid, wallSeq);
                                                }
                                                else
                                                {
                                                    m_dicWallSequence.Add(wallSeq.Uuid, wallSeq);
                                                }
                                            }
                                        }
                                        break;
                                    // Wall spots are upserted by Uuid under m_dicWallSpotLock.
                                    // Their event lists are pruned when layouts or recorder
                                    // cameras are deleted.
                                    case CONFIGURATION_TYPE.CFG_TYPE_WALL_SPOT:
                                        {
                                            WallSpot wallSpot = data as WallSpot;
                                            if (wallSpot == null) continue;

                                            lock (m_dicWallSpotLock)
                                            {
                                                if (m_dicWallSpot.ContainsKey(wallSpot.Uuid))
                                                {
                                                    m_dicWallSpot.Remove(wallSpot.Uuid);
                                                    m_dicWallSpot.Add(wallSpot.Uuid, wallSpot);
                                                }
                                                else
                                                {
                                                    m_dicWallSpot.Add(wallSpot.Uuid, wallSpot);
                                                }
                                            }
                                        }
                                        break;
                                    // Monitor layouts are stored as Layout objects. Wall layout
                                    // items refer to them through m_MonitorItemUuid.
                                    case CONFIGURATION_TYPE.CFG_TYPE_MONITOR_LAYOUT:
                                        {
                                            Layout monitorLayout = data as Layout;
                                            if (monitorLayout == null) continue;

                                            lock (m_dicMonitorLayoutLock)
                                            {
                                                if (m_dicMonitorLayout.ContainsKey(monitorLayout.Uuid))
                                                {
                                                    m_dicMonitorLayout.Remove(monitorLayout.Uuid);
                                                    m_dicMonitorLayout.Add(monitorLayout.Uuid, monitorLayout);
                                                }
                                                else
                                                {
                                                    m_dicMonitorLayout.Add(monitorLayout.Uuid, monitorLayout);
                                                }
                                            }
                                        }
                                        break;
                                    // Monitor spots are upserted by Uuid under
                                    // m_dicMonitorSpotLock.
                                    case CONFIGURATION_TYPE.CFG_TYPE_MONITOR_SPOT:
                                        {
                                            MonitorSpot monitorSpot = data as MonitorSpot;
                                            if (monitorSpot == null) continue;

                                            lock (m_dicMonitorSpotLock)
                                            {
                                                if (m_dicMonitorSpot.ContainsKey(monitorSpot.Uuid))
                                                {
                                                    m_dicMonitorSpot.Remove(monitorSpot.Uuid);
                                                    m_dicMonitorSpot.Add(monitorSpot.Uuid, monitorSpot);
                                                }
                                                else
                                                {
                                                    m_dicMonitorSpot.Add(monitorSpot.Uuid, monitorSpot);
                                                }
                                            }
                                        }
                                        break;
                                    // Tile spots are upserted by Uuid under m_dicTileSpotLock.
                                    // Their events can refer to a camera through either Uuid or
                                    // EvtData.
                                    case CONFIGURATION_TYPE.CFG_TYPE_TILE_SPOT:
                                        {
                                            TileSpot tileSpot = data as TileSpot;
                                            if (tileSpot == null) continue;

                                            lock (m_dicTileSpotLock)
                                            {
                                                if (m_dicTileSpot.ContainsKey(tileSpot.Uuid))
                                                {
                                                    m_dicTileSpot.Remove(tileSpot.Uuid);
                                                    m_dicTileSpot.Add(tileSpot.Uuid, tileSpot);
                                                }
                                                else
                                                {
                                                    m_dicTileSpot.Add(tileSpot.Uuid, tileSpot);
                                                }
                                            }
                                        }
                                        break;
                                    // Monitor sequences are upserted by Uuid under
                                    // m_dicMonitorSequenceLock.
                                    case CONFIGURATION_TYPE.CFG_TYPE_MONITOR_SEQUENCE:
                                        {
                                            MonitorSequence monitorSeq = data as MonitorSequence;
                                            if (monitorSeq == null) continue;

                                            lock (m_dicMonitorSequenceLock)
                                            {
                                                if (m_dicMonitorSequence.ContainsKey(monitorSeq.Uuid))
                                                {
                                                    m_dicMonitorSequence.Remove(monitorSeq.Uuid);
                                                    m_dicMonitorSequence.Add(monitorSeq.Uuid, monitorSeq);
                                                }
                                                else
                                                {
                                                    m_dicMonitorSequence.Add(monitorSeq.Uuid, monitorSeq);
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        case DATA_TYPE.UNIT_TYPE:
                            {
                                // A hard cast like the config case: a UNIT_TYPE item that is not a
                                // BaseChannel throws and stops processing of the remaining items.
                                BaseChannel channel = (BaseChannel)data;
                                switch (channel.ChannelType)
                                {
                                    case CHANNEL_TYPE.CHANNEL_TYPE_ROOT://Site 정보: ID, Name, Upper IFor MapSector
                                        {
                                            // Sites come from root channels and are upserted into
                                            // m_dicSite by Uuid.
                                            Site site = data as Site;
                                            if (site == null) continue;
                                            lock (m_dicSiteLock)
                                            {
                                                if (m_dicSite.ContainsKey(site.Uuid))
                                                {
                                                    m_dicSite.Remove(site.Uuid);
                                                    m_dicSite.Add(site.Uuid, site);
                                                }
                                                else
                                                {
                                                    m_dicSite.Add(site.Uuid, site);
                                                }
                                            }
                                        }
                                        break;

                                    // Cameras are cached by their own Uuid. Recorder deletion
                                    // later removes every camera whose ParentUuid is the recorder.
                                    case CHANNEL_TYPE.CHANNEL_TYPE_CAMERA:
                                        {
                                            Camera cam = data as Camera;
                                            if (cam == null) continue;

                                            lock (m_dicCameraLock)
                                            {
                                                if (m_dicCamera.ContainsKey(cam.Uuid))
                                                {
                                                    m_dicCamera.Remove(cam.Uuid);
                                                    m_dicCamera.Add(cam.Uuid, cam);
                                                }
                                                else
                                                {
                                                    m_dicCamera.Add(cam.Uuid, cam);
                                                }
                                            }
                                        }
                                        break;
                                    // Alarm inputs are cached as Sensor objects, keyed by Uuid.
                                    case CHANNEL_TYPE.CHANNEL_TYPE_ALARMINPUT:
                                        {
                                            Sensor alarmIn = data as Sensor;
                                            if (alarmIn == null) continue;

                                            lock (m_dicAlarmInLock)
                                            {
                                                if (m_dicAlarmIn.ContainsKey(alarmIn.Uuid))
                                                {
                                                    m_dicAlarmIn.Remove(alarmIn.Uuid);
                                                    m_dicAlarmIn.Add(alarmIn.Uuid, alarmIn);
                                                }
                                                else
                                                {
                                                    m_dicAlarmIn.Add(alarmIn.Uuid, alarmIn);
                                                }
                                            }
                                        }
                                        break;
                                    // Alarm outputs are cached as Relay objects, keyed by Uuid.
                                    case CHANNEL_TYPE.CHANNEL_TYPE_ALARMOUTPUT:
                                        {
                                            Relay alarmOut = data as Relay;
                                            if (alarmOut == null) continue;

                                            lock (m_dicAlarmOutLock)
                                            {
                                                if (m_dicAlarmOut.ContainsKey(alarmOut.Uuid))
                                                {
                                                    m_dicAlarmOut.Remove(alarmOut.Uuid);
                                                    m_dicAlarmOut.Add(alarmOut.Uuid, alarmOut);
                                                }
                                                else
                                                {
                                                    m_dicAlarmOut.Add(alarmOut.Uuid, alarmOut);
                                                }
                                            }
                                        }
                                        break;

                                    // Wall monitors have no dictionary of their own. They live in
                                    // m_lstWallMonitor of the cached VideoWall whose Uuid equals
                                    // the monitor's ParentUuid, so a monitor whose wall is not
                                    // cached yet is dropped without error.
                                    case CHANNEL_TYPE.CHANNEL_TYPE_WALL_MONITOR:
                                        {
                                            WallMonitor newMonitor = data as WallMonitor;
                                            if (newMonitor == null) continue;

                                            lock (m_dicWallDeviceLock)
                                            {
                                                if (m_dicWallDevice.ContainsKey(newMonitor.ParentUuid))
                                                {
                                                    // The existing monitor is found by Uuid match.
                                                    WallMonitor findMonitor = m_dicWallDevice[newMonitor.ParentUuid].m_lstWallMonitor.Find(f => f.Uuid == newMonitor.Uuid);
                                                    if (findMonitor != null)
                                                    {
                                                        List<WallMonitor> lstMonitor = m_dicWallDevice[newMonitor.ParentUuid].m_lstWallMonitor;
                                                        // findMonitor is an element of this same list, so
                                                        // IndexOf gives a slot to overwrite. The new object
                                                        // replaces the old one at that position, keeping the
                                                        // monitor order. Unmatched monitors are appended at
                                                        // the end.
                                                        lstMonitor[lstMonitor.IndexOf(findMonitor)] = newMonitor;
                                                    }
                                                    else
                                                    {
                                                        m_dicWallDevice[newMonitor.ParentUuid].m_lstWallMonitor.Add(newMonitor);
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        case DATA_TYPE.DEVICE_TYPE:
                            {
                                // A DEVICE_TYPE item that is not a BaseComponent throws
                                // InvalidCastException here.
                                BaseComponent device = (BaseComponent)data;
                                switch (device.ChannelType)
                                {
                                    case CHANNEL_TYPE.CHANNEL_TYPE_MANAGEMENT_SERVER://Management Server
                                        {
                                            // Only one management server is kept: each non-null
                                            // one replaces the field, and a null cast leaves the
                                            // previous value in place.
                                            ManagementServer managementServerInfo = data as ManagementServer;
                                            if (managementServerInfo != null)
                                            {
                                                m_MGMTServer = managementServerInfo;
                                            }
                                        }
                                        break;
                                    case CHANNEL_TYPE.CHANNEL_TYPE_VMG://VMG
                                        {
                                            Vmg vmgInfo = data as Vmg;

                                            // Takes the first user group that the dictionary
                                            // enumerates. When no user group is cached, every VMG
                                            // is ignored, so user groups have to arrive before
                                            // VMGs for VMGs to be stored.
                                            UserGroup parentInfo = m_dicUserGroup.Select(f => f.Value).FirstOrDefault();
                                            if (parentInfo != null)
                                            {//VMG 수정명령
                                                // A VMG is stored only if it belongs to that user
                                                // group. Example: group G cached, VMG with
                                                // ParentUuid G is upserted, VMG with any other
                                                // parent is discarded.
                                                if (vmgInfo != null && parentInfo.Uuid == vmgInfo.ParentUuid)
                                                {
                                                    lock (m_dicVmgLock)
                                                    {
                                                        if (m_dicVmg.ContainsKey(vmgInfo.Uuid))
                                                        {
                                                            m_dicVmg.Remove(vmgInfo.Uuid);
                                                            m_dicVmg.Add(vmgInfo.Uuid, vmgInfo);
                                                        }
                                                        else
                                                        {
                                                            m_dicVmg.Add(vmgInfo.Uuid, vmgInfo);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    case CHANNEL_TYPE.CHANNEL_TYPE_DECODER:
                                        {
                                            // Decoders are upserted by Uuid. Deleting the owning
                                            // VMG removes them by Owner.
                                            DecoderServer decoder = data as DecoderServer;
                                            if (decoder == null) continue;

                                            lock (m_dicDecoderLock)
                                            {
                                                if (m_dicDecoder.ContainsKey(decoder.Uuid))
                                                {
                                                    m_dicDecoder.Remove(decoder.Uuid);
                                                    m_dicDecoder.Add(decoder.Uuid, decoder);
                                                }
                                                else
                                                {
                                                    m_dicDecoder.Add(decoder.Uuid, decoder);
                                                }
                                            }
                                        }
                                        break;
                                    case CHANNEL_TYPE.CHANNEL_TYPE_WALL:
                                        {
                                            VideoWall videowall = data as VideoWall;
                                            if (videowall == null) continue;

                                            // Replacing a wall drops the old VideoWall object,
                                            // together with the monitors held in its
                                            // m_lstWallMonitor, before the new object is handed to
                                            // AddToDicWallDevice. Both branches end in that same
                                            // call.
                                            lock (m_dicWallDeviceLock)
                                            {
                                                if (m_dicWallDevice.ContainsKey(videowall.Uuid))
                                                {
                                                    m_dicWallDevice.Remove(videowall.Uuid);
                                                    AddToDicWallDevice(videowall);
                                                }
                                                else
                                                {
                                                    AddToDicWallDevice(videowall);
                                                }
                                            }
                                        }
                                        break;
                                    case CHANNEL_TYPE.CHANNEL_TYPE_RECORDER://Recorder
                                        {
                                            // Recorders are cached in the general device
                                            // dictionary by Uuid.
                                            Recorder recInfo = data as Recorder;
                                            if (recInfo != null)
                                            {//Recorder 수정명령
                                                lock (m_dicDeviceLock)
                                                {
                                                    if (m_dicDevice.ContainsKey(recInfo.Uuid))
                                                    {
                                                        m_dicDevice.Remove(recInfo.Uuid);
                                                        m_dicDevice.Add(recInfo.Uuid, recInfo);
                                                    }
                                                    else
                                                    {
                                                        m_dicDevice.Add(recInfo.Uuid, recInfo);
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    case CHANNEL_TYPE.CHANNEL_TYPE_CLIENT:
                                        {//Client는 서비스상 제외한다.
                                        }
                                        break;
                                }
                            }
                            break;
                        // Any other DataType is matched by runtime type. LayoutTable and SiteTable
                        // items are upserted by Uuid, and every other type is ignored.
                        default:
                            {
                                if (data is LayoutTable)
                                {
                                    // The same remove-then-add pattern as the typed caches, so a
                                    // repeated LayoutTable Uuid replaces the stored table instead
                                    // of throwing.
                                    if (m_dicLayoutAssign.ContainsKey(data.Uuid))
                                    {
                                        m_dicLayoutAssign.Remove(data.Uuid);
                                    }

                                    m_dicLayoutAssign.Add(data.Uuid, (LayoutTable)data);
                                }
                                else if (data is SiteTable)
                                {
                                    // SiteTable entries are later walked during recorder deletion
                                    // to drop nodes for removed cameras.
                                    if (m_dicSiteTable.ContainsKey(data.Uuid))
                                    {
                                        m_dicSiteTable.Remove(data.Uuid);
                                    }

                                    m_dicSiteTable.Add(data.Uuid, (SiteTable)data);
                                }
                            }
                            break;
                    }
                }
            }

            else if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_DEL && EvtObj.m_nResCode == RES_CODE.RES_CODE_OK)
            {
                // Deletes are applied only with an OK result code. The message carries just a
                // Uuid, so the chain probes the caches in a fixed order and acts on the first that
                // contains it. A Uuid found in two caches is removed only from the first in this
                // order.
                if (m_dicSite.ContainsKey(EvtObj.Uuid))
                {
                    lock (m_dicSiteLock) { m_dicSite.Remove(EvtObj.Uuid); }
                }
                else if (m_dicFederationSite.ContainsKey(EvtObj.Uuid))
                {
                    lock (m_dicFederationSiteLock) { m_dicFederationSite.Remove(EvtObj.Uuid); }
                }
                else if (m_dicUserGroup.ContainsKey(EvtObj.Uuid))
                {//User Group 삭제명령
                    lock (m_dicUserGroupLock) { m_dicUserGroup.Remove(EvtObj.Uuid); }
                }
                else if (m_dicVmg.ContainsKey(EvtObj.Uuid))
                {//Vmg 삭제명령
                    // The VMG branch cascades through the walls the VMG owns, then their
                    // configuration, then its decoders, and finally the VMG itself.
                    List<BaseUnit> unitList = SelectItemList(CHANNEL_TYPE.CHANNEL_TYPE_WALL, "list") as List<BaseUnit>;
                    // Keys of walls owned by the VMG are copied into a list with ToList, so the
                    // dictionary can be changed in the removal loop below without breaking an
                    // enumeration.
                    List<Guid> nWallKeyList = m_dicWallDevice.Where(pair => pair.Value.Owner == EvtObj.Uuid).Select(pair => pair.Key).ToList();

                    // For each owned wall, every layout, sequence, spot, monitor spot, tile spot
                    // and monitor sequence whose Owner is that wall is removed. Each removal takes
                    // that cache's own lock.
                    foreach (Guid walluuid in nWallKeyList)
                    {
                        lock (m_dicWallLayoutLock)
                            m_dicWallLayout.RemoveAll(f => f.Owner == walluuid);

                        lock (m_dicWallSequenceLock)
                            m_dicWallSequence.RemoveAll(f => f.Owner == walluuid);

                        lock (m_dicWallSpotLock)
                            m_dicWallSpot.RemoveAll(f => f.Owner == walluuid);

                        lock (m_dicMonitorSpotLock)
                            m_dicMonitorSpot.RemoveAll(f => f.Owner == walluuid);

                        lock (m_dicTileSpotLock)
                            m_dicTileSpot.RemoveAll(f => f.Owner == walluuid);

                        lock (m_dicMonitorSequenceLock)
                            m_dicMonitorSequence.RemoveAll(f => f.Owner == walluuid);

                    }

                    // The walls themselves go next. If the selected wall is among them, the
                    // selection is reset to Guid.Empty so it no longer names a deleted wall.
                    lock (m_dicWallDeviceLock)
                    {
                        foreach (Guid walluuid in nWallKeyList)
                        {
                            m_dicWallDevice.Remove(walluuid);

                            if (m_nSelectedWallUuid == walluuid)
                            {
                                m_nSelectedWallUuid = Guid.Empty;
                            }
                        }
                    }

                    // Decoders owned by the VMG are removed by Owner, then the VMG entry is
                    // removed.
                    lock (m_dicDecoderLock) { m_dicDecoder.RemoveAll(f => f.Owner == EvtObj.Uuid); }

                    lock (m_dicVmgLock) { m_dicVmg.Remove(EvtObj.Uuid); }
                    lock (m_dicVmgLock) { m_dicVmg.Remove(EvtObj.Uuid); }
                }
                else if (m_dicDecoder.ContainsKey(EvtObj.Uuid))
                {//Decoder 삭제명령
                    // Deleting a decoder also removes, from every cached wall, each monitor whose
                    // Parent is that decoder. Walls with no such monitor are left as they are.
                    lock (m_dicDecoderLock) { m_dicDecoder.Remove(EvtObj.Uuid); }

                    lock (m_dicWallDeviceLock)
                    {
                        foreach (KeyValuePair<Guid, VideoWall> pair in m_dicWallDevice)
                        {
                            pair.Value.m_lstWallMonitor.RemoveAll(f => f.Parent == EvtObj.Uuid);
                        }
                    }
                }
                else if (m_dicWallDevice.ContainsKey(EvtObj.Uuid))
                {
                    // Removing a wall also drops its monitor list with it. The selection is
                    // cleared if it pointed at this wall, and then all configuration owned by the
                    // wall is removed cache by cache.
                    lock (m_dicWallDeviceLock)
                    {
                        m_dicWallDevice.Remove(EvtObj.Uuid);

                        if (m_nSelectedWallUuid == EvtObj.Uuid)
                        {
                            m_nSelectedWallUuid = Guid.Empty;
                        }
                    }
                    lock (m_dicWallLayoutLock) { m_dicWallLayout.RemoveAll(f => f.Owner == EvtObj.Uuid); }
                    lock (m_dicWallSequenceLock) { m_dicWallSequence.RemoveAll(f => f.Owner == EvtObj.Uuid); }
                    lock (m_dicWallSpotLock) { m_dicWallSpot.RemoveAll(f => f.Owner == EvtObj.Uuid); }
                    lock (m_dicMonitorSpotLock) { m_dicMonitorSpot.RemoveAll(f => f.Owner == EvtObj.Uuid); }
                    lock (m_dicTileSpotLock) { m_dicTileSpot.RemoveAll(f => f.Owner == EvtObj.Uuid); }
                    lock (m_dicMonitorSequenceLock) { m_dicMonitorSequence.RemoveAll(f => f.Owner == EvtObj.Uuid); }

                }
                else if (m_dicWallDevice.ContainsKey(EvtObj.ParentUuid))
                {//Wall Monitor 삭제명령
                    // Reached only when the Uuid is not itself a wall but its ParentUuid is one,
                    // which is how a monitor delete is recognised. The monitor is looked up by
                    // Uuid in that wall's list, and nothing changes if it is absent.
                    WallMonitor findMonitor = m_dicWallDevice[EvtObj.ParentUuid].m_lstWallMonitor.Find(f => f.Uuid == EvtObj.Uuid);
                    if (findMonitor != null)
                    {
                        m_dicWallDevice[EvtObj.ParentUuid].m_lstWallMonitor.Remove(findMonitor);
                    }
                }
                else if (m_dicWallLayout.ContainsKey(EvtObj.Uuid))
                {
                    // Deleting a wall layout also removes sequence items and wall spot events
                    // whose Uuid is that layout. Example: a sequence listing layouts L1, L2, L1
                    // becomes L2 after L1 is deleted.
                    lock (m_dicWallLayoutLock) { m_dicWallLayout.Remove(EvtObj.Uuid); }

                    lock (m_dicWallSequenceLock)
                    {
                        foreach (KeyValuePair<Guid, WallSequence> pair in m_dicWallSequence)
                        {
                            pair.Value.m_lstWallSequenceItem.RemoveAll(f => f.Uuid == EvtObj.Uuid);
                        }
                    }

                    lock (m_dicWallSpotLock)
                    {
                        foreach (KeyValuePair<Guid, WallSpot> pair in m_dicWallSpot)
                        {
                            pair.Value.m_lstWallSpotEvent.RemoveAll(f => f.Uuid == EvtObj.Uuid);
                        }
                    }
                }
                else if (m_dicWallSequence.ContainsKey(EvtObj.Uuid))
                {
                    // Wall sequences, wall spots, monitor spots, tile spots and monitor sequences
                    // have no dependents handled here and are simply removed from their caches.
                    lock (m_dicWallSequenceLock) { m_dicWallSequence.Remove(EvtObj.Uuid); }
                }
                else if (m_dicWallSpot.ContainsKey(EvtObj.Uuid))
                {
                    lock (m_dicWallSpotLock) { m_dicWallSpot.Remove(EvtObj.Uuid); }
                }
                else if (m_dicMonitorLayout.ContainsKey(EvtObj.Uuid))
                {
                    // Wall layout items that point at the deleted monitor layout are blanked to
                    // Guid.Empty rather than removed, so each wall layout keeps its item count and
                    // positions. Spot events naming the layout are removed, and the layout entry
                    // goes last.
                    lock (m_dicWallLayoutLock)
                    {
                        foreach (KeyValuePair<Guid, WallLayout> pair in m_dicWallLayout)
                        {
                            foreach (WallLayout.WallLayoutItem item in pair.Value.m_lstWallLayoutItem)
                            {
                                if (item.m_MonitorItemUuid == EvtObj.Uuid)
                                {
                                    item.m_MonitorItemUuid = Guid.Empty;
                                }
                            }
                        }
                    }
                    lock (m_dicWallSpotLock)
                    {
                        foreach (KeyValuePair<Guid, WallSpot> pair in m_dicWallSpot)
                        {
                            pair.Value.m_lstWallSpotEvent.RemoveAll(f => f.Uuid == EvtObj.Uuid);
                        }
                    }

                    lock (m_dicMonitorSpotLock)
                    {
                        foreach (KeyValuePair<Guid, MonitorSpot> pair in m_dicMonitorSpot)
                        {
                            pair.Value.m_lstMonitorSpotEvent.RemoveAll(f => f.Uuid == EvtObj.Uuid);
                        }
                    }
                    lock (m_dicMonitorLayoutLock) { m_dicMonitorLayout.Remove(EvtObj.Uuid); }
                }
                else if (m_dicMonitorSpot.ContainsKey(EvtObj.Uuid))
                {
                    lock (m_dicMonitorSpotLock) { m_dicMonitorSpot.Remove(EvtObj.Uuid); }
                }
                else if (m_dicTileSpot.ContainsKey(EvtObj.Uuid))
                {
                    lock (m_dicTileSpotLock) { m_dicTileSpot.Remove(EvtObj.Uuid); }
                }
                else if (m_dicMonitorSequence.ContainsKey(EvtObj.Uuid))
                {
                    lock (m_dicMonitorSequenceLock) { m_dicMonitorSequence.Remove(EvtObj.Uuid); }
                }
                else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.SUB_EVT_RESPONSE && EvtObj.m_lstData.Count > 0)
                {
                    // Recorder deletion arrives as a response sub-command carrying Recorder
                    // objects. It is reached only when the event Uuid matched none of the caches
                    // above, and each listed recorder is processed in turn. Items that are not
                    // recorders, or have an empty Uuid, are skipped.
                    for (int i = 0; i < EvtObj.m_lstData.Count; ++i)
                    {
                        Recorder recInfo = EvtObj.m_lstData[i] as Recorder;
                        if (recInfo == null || recInfo.Uuid == Guid.Empty) continue;
                        // The event Uuid is overwritten with the current recorder's Uuid. The
                        // ParentUuid filters and the m_dicDevice removal below read it, and after
                        // the loop listeners see the Uuid of the last recorder processed.
                        EvtObj.Uuid = recInfo.Uuid;

                        // The "as" cast yields null when the result is not a List<BaseUnit>, and
                        // that case is handled as an empty camera list below.
                        List<BaseUnit> unitList = (SelectItemList(CHANNEL_TYPE.CHANNEL_TYPE_CAMERA, "list") as List<BaseUnit>);
                        // With no camera list there are no camera references to strip; the
                        // recorder is still removed and later recorders are still processed.
                        if (unitList == null)
                        {
                            LogManager.OutputDebugString(9, this, "DataCenter.UdateDataCenter(EventObj EvtObj)-Device가 삭제되었으나 현재 가지고 있는 Camera가 없음", SUB_LOG_TYPE.SUB_LOG_DEBUG);
                            unitList = new List<BaseUnit>();
                        }

                        // Narrows the camera list to this recorder's cameras. Example: cameras A
                        // (parent R1) and B (parent R2) with R1 being deleted leave [A], and only
                        // A's references are stripped below.
                        unitList.RemoveAll(f => f.Parent != recInfo.Uuid);

                        // Every wall spot loses each event whose Uuid is one of the recorder's
                        // cameras. The lambda reads nUuid while RemoveAll runs, so it sees the
                        // value assigned just before the call.
                        lock (m_dicWallSpotLock)
                        {
                            Guid nUuid = System.Guid.Empty;
                            foreach (KeyValuePair<Guid, WallSpot> pair in m_dicWallSpot)
                            {
                                foreach (BaseUnit pairCam in unitList)
                                {
                                    nUuid = pairCam.Uuid;
                                    pair.Value.m_lstWallSpotEvent.RemoveAll(f => f.Uuid == nUuid);
                                }
                            }
                        }

                        // The same stripping for monitor spot events, one camera at a time.
                        lock (m_dicMonitorSpotLock)
                        {
                            Guid nUuid = System.Guid.Empty;
                            foreach (KeyValuePair<Guid, MonitorSpot> pair in m_dicMonitorSpot)
                            {
                                foreach (BaseUnit pairCam in unitList)
                                {
                                    nUuid = pairCam.Uuid;
                                    pair.Value.m_lstMonitorSpotEvent.RemoveAll(f => f.Uuid == nUuid);
                                }
                            }
                        }

                        // Tile spot events can name a camera in either Uuid or EvtData, so both
                        // fields are matched and both kinds of reference are removed.
                        lock (m_dicTileSpotLock)
                        {
                            foreach (KeyValuePair<Guid, TileSpot> pair in m_dicTileSpot)
                            {
                                foreach (BaseUnit pairCam in unitList)
                                {
                                    pair.Value.m_lstTileSpotEvent.RemoveAll(f => f.Uuid == pairCam.Uuid);
                                    pair.Value.m_lstTileSpotEvent.RemoveAll(f => f.EvtData == pairCam.Uuid);
                                }
                            }
                        }

                        // Each cached site table drops the nodes for the recorder's cameras
                        // through DeleteNode, one camera Uuid at a time.
                        lock (m_dicSiteTableLock)
                        {
                            foreach (SiteTable siteTable in m_dicSiteTable.Values)
                            {
                                foreach (BaseUnit unit in unitList)
                                {
                                    siteTable.DeleteNode(unit.Uuid);
                                }
                            }
                        }

                        // Keys are gathered first and removed in a second pass, because removing
                        // from a Dictionary while enumerating it throws InvalidOperationException.
                        // Here cameras are selected by ParentUuid equal to the recorder.
                        lock (m_dicCameraLock)
                        {
                            List<Guid> listCam = new List<Guid>();

                            foreach (KeyValuePair<Guid, Camera> pair in m_dicCamera)
                            {
                                if (pair.Value.ParentUuid == EvtObj.Uuid)
                                {
                                    listCam.Add(pair.Key);
                                }
                            }

                            foreach (Guid uuid in listCam)
                            {
                                if (m_dicCamera.ContainsKey(uuid))
                                {
                                    m_dicCamera.Remove(uuid);
                                }
                            }
                        }

                        // Alarm inputs whose ParentUuid is the recorder are removed with the same
                        // two-pass collect-then-remove pattern.
                        lock (m_dicAlarmInLock)
                        {
                            List<Guid> listCam = new List<Guid>();

                            foreach (KeyValuePair<Guid, Sensor> pair in m_dicAlarmIn)
                            {
                                if (pair.Value.ParentUuid == EvtObj.Uuid)
                                {
                                    listCam.Add(pair.Key);
                                }
                            }

                            foreach (Guid uuid in listCam)
                            {
                                if (m_dicAlarmIn.ContainsKey(uuid))
                                {
                                    m_dicAlarmIn.Remove(uuid);
                                }
                            }
                        }

                        // Alarm outputs whose ParentUuid is the recorder are removed the same way.
                        lock (m_dicAlarmOutLock)
                        {
                            List<Guid> listCam = new List<Guid>();

                            foreach (KeyValuePair<Guid, Relay> pair in m_dicAlarmOut)
                            {
                                if (pair.Value.ParentUuid == EvtObj.Uuid)
                                {
                                    listCam.Add(pair.Key);
                                }
                            }

                            foreach (Guid uuid in listCam)
                            {
                                if (m_dicAlarmOut.ContainsKey(uuid))
                                {
                                    m_dicAlarmOut.Remove(uuid);
                                }
                            }
                        }

                        // The recorder entry goes last. Dictionary.Remove on a missing key returns
                        // false without throwing, so a recorder that was never cached is harmless.
                        lock (m_dicDeviceLock) { m_dicDevice.Remove(EvtObj.Uuid); }
                    }
                }
                else if (m_dicAlarmIn.ContainsKey(EvtObj.Uuid))
                {
                    // Alarm inputs, alarm outputs and cameras are probed last and removed alone,
                    // with no dependent cleanup.
                    lock (m_dicAlarmInLock) { m_dicAlarmIn.Remove(EvtObj.Uuid); }
                }
                else if (m_dicAlarmOut.ContainsKey(EvtObj.Uuid))
                {
                    lock (m_dicAlarmOutLock) { m_dicAlarmOut.Remove(EvtObj.Uuid); }
                }
                else if (m_dicCamera.ContainsKey(EvtObj.Uuid))
                {
                    lock (m_dicCameraLock) { m_dicCamera.Remove(EvtObj.Uuid); }
                }
            }
            else if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_CONTROL)
            {
                // Only the monitor-wall update sub-command is handled. It expects m_lstData to
                // hold at least one item whose first entry is a VideoWall; otherwise indexing or
                // the cast throws.
                if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.SUB_EVT_UPDATE_MONITOR_WALL)
                {
                    VideoWall selectedWall = (VideoWall)EvtObj.m_lstData[0];
                    m_nSelectedWallUuid = selectedWall.Uuid;
                }
            }
            else if ((EvtObj.m_nCommand == EVENT_TYPE.EVENT_EVENTTABLE_GET || EvtObj.m_nCommand == EVENT_TYPE.EVENT_EVENTTABLE_SET ||
                     EvtObj.m_nCommand == EVENT_TYPE.EVENT_EVENTTABLE_DEL) &&
                     EvtObj.m_lstData.Count > 0 && EvtObj.m_lstData[0].GetType() == typeof(EventTable))
            {
                // The guard compares exact runtime types, so a subclass of EventTable does not
                // enter this branch. Only the first payload item is used.
                EventTable eventTable = (EventTable)EvtObj.m_lstData[0];
                if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_EVENTTABLE_GET || EvtObj.m_nCommand == EVENT_TYPE.EVENT_EVENTTABLE_SET)
                {
                    lock (m_EventTableLock)
                    {
                        foreach (EventInfo eventinfo in eventTable.GetList())
                        {
                            // A log type not yet in the table is added with the incoming fields,
                            // and its default-description flag is passed as false.
                            if (m_EventTable.Get(eventinfo.m_nLogType) == null)
                            {
                                m_EventTable.Add(eventinfo.m_nLogType, eventinfo.m_nUnitType, eventinfo.m_nUseType, eventinfo.m_nPriority, eventinfo.m_Color, eventinfo.m_strName, eventinfo.m_strDescription, false, eventinfo.m_strExtKey, eventinfo.m_bEventAction, eventinfo.m_bExternal, eventinfo.m_bExternal);
                            }
                            else
                            {
                                // An empty description means "use the default". The incoming info
                                // is marked as default, and the table's default description for
                                // that log type is stored in place of the empty text. Example:
                                // description "" gives flag true, and
                                // GetDefaultEventDescription(logType) is saved. A null description
                                // throws here.
                                eventinfo.m_bDefaultDescription = eventinfo.m_strDescription.Length > 0 ? false : true;
                                m_EventTable.Update(eventinfo.m_nLogType, eventinfo.m_nUseType, eventinfo.m_nPriority, eventinfo.m_Color, eventinfo.m_strName, ((eventinfo.m_bDefaultDescription == true) ? m_EventTable.GetDefaultEventDescription(eventinfo.m_nLogType) : eventinfo.m_strDescription), eventinfo.m_bDefaultDescription, eventinfo.m_strExtKey);
                            }
                        }
                    }
                }
                else if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_EVENTTABLE_DEL)
                {
                    // Each listed log type is deleted from the event table, taking the lock once
                    // per entry.
                    foreach (EventInfo eventinfo in eventTable.GetList())
                    {
                        lock (m_EventTableLock)
                        {
                            m_EventTable.Delete(eventinfo.m_nLogType);
                        }
                    }
                }
            }

            // Listeners are notified after the cache update for every event, including commands
            // that no branch handled. The callback runs on the calling thread and outside all
            // cache locks.
            if (OnEvent != null)
            {
                OnEvent(EvtObj);
            }
        }
    }
}
