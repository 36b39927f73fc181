/*
 * Applies server response objects to the in-memory cache of configuration, channel and component
 * data, then passes each response on to the OnResponse subscribers. Full or changed data sets and
 * ping replies are merged by upsert: each object goes into the dictionary for its data type and
 * sub-type, keyed by Uuid, under that dictionary's own lock. Removal responses delete one cached
 * entry per object and cascade the deletion to dependent entries, either dropping them or clearing
 * the reference they hold. Event-state responses merge event settings into m_EventTable. The
 * dictionaries and their lock objects are fields of the partial DataCenter class that other
 * methods read, so every write here takes the matching lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using LogLib;
using VMM.Model;

using Uuid = System.Guid;

namespace VMM
{
    public partial class DataCenter : IDataCenter
    {
        /// <summary>
        /// Chooses one of three paths from ResObj.m_nCommand: upsert for data-all and ping replies,
        /// cascaded deletion for removal replies, and an event-table merge for event-state replies.
        /// Any other command changes no state. Whichever path runs, OnResponse is raised at the end
        /// with the same ResObj.
        /// </summary>
        public void UpdateDataCenter(RequestObj ResObj)
        {
            #region To be Changed
            #region 초기 전체 구성정보
            // Initial loads, changed-data loads and ping replies are all merged the same way, so a
            // ping that carries objects also refreshes the cache. Nothing is removed here, and
            // cached entries missing from the list are kept.
            if ((ResObj.m_nCommand == REQ_TYPE.RES_GET_INITIAL_DATA_ALL)
                || (ResObj.m_nCommand == REQ_TYPE.RES_GET_CHANGED_DATA_ALL)
                || (ResObj.m_nCommand == REQ_TYPE.RES_PING))

            {
                // Objects are handled in list order. If the same Uuid appears twice, the later
                // object wins because each case replaces by key.
                foreach (BaseObj obj in ResObj.m_lstData)
                {
                    // DataType picks the family of objects, and then ConfigType or ChannelType
                    // picks the dictionary. An object whose sub-type has no case here is ignored.
                    if (obj.DataType == DATA_TYPE.CONFIG)
                    {
                        #region Configuration

                        // A direct cast, unlike the 'as' casts below. It relies on every object
                        // tagged CONFIG deriving from BaseConfig.
                        BaseConfig config = (BaseConfig)obj;

                        // ConfigType decides which concrete type the object is expected to be. If
                        // the 'as' cast then yields null, the object is skipped.
                        switch (config.ConfigType)
                        {
                            case CONFIGURATION_TYPE.FEDERATION_SITE:
                                {
                                    //Federation Site
                                    FederationSiteInfo federationSiteInfo = obj as FederationSiteInfo;
                                    // The tag and the real type can disagree. In that case the
                                    // object is dropped rather than stored under a mismatched
                                    // dictionary.
                                    if (null == federationSiteInfo)
                                    {
                                        // Inside a switch nested in foreach, continue moves on to
                                        // the next object in the list. Only the switch is left by
                                        // break.
                                        continue;
                                    }
                                    // The lock covers both the key check and the write, so another
                                    // thread holding the same lock never sees the key briefly
                                    // missing between the Remove and the Add.
                                    lock (m_dicFederationSiteLock)
                                    {
                                        // The Remove followed by Add is a replace. Add never meets
                                        // an existing key, and the stored object becomes the newly
                                        // received instance rather than an update of the old one.
                                        if (m_dicFederationSite.ContainsKey(federationSiteInfo.Uuid) == true)
                                        {
                                            m_dicFederationSite.Remove(federationSiteInfo.Uuid);
                                            m_dicFederationSite.Add(federationSiteInfo.Uuid, federationSiteInfo);
                                        }
                                        else
                                        {
                                            m_dicFederationSite.Add(federationSiteInfo.Uuid, federationSiteInfo);
                                        }
                                    }
                                }
                                break;

                            // User groups follow the same replace-by-Uuid pattern under
                            // m_dicUserGroupLock.
                            case CONFIGURATION_TYPE.USER_GROUP:
                                {
                                    UserGroup UserGroupInfo = obj as UserGroup;
                                    if (null == UserGroupInfo)
                                    {
                                        continue;
                                    }
                                    lock (m_dicUserGroupLock)
                                    {
                                        if (m_dicUserGroup.ContainsKey(UserGroupInfo.Uuid) == true)
                                        {
                                            m_dicUserGroup.Remove(UserGroupInfo.Uuid);
                                            m_dicUserGroup.Add(UserGroupInfo.Uuid, UserGroupInfo);
                                        }
                                        else
                                        {
                                            m_dicUserGroup.Add(UserGroupInfo.Uuid, UserGroupInfo);
                                        }
                                    }
                                }
                                break;

                            // Wall layouts are stored by their own Uuid. The wall they belong to
                            // is held in m_VideoWallUuid, which the removal path uses for
                            // cascades.
                            case CONFIGURATION_TYPE.WALL_LAYOUT:
                                {
                                    //Video Wall Layout
                                    WallLayout wallLayoutInfo = obj as WallLayout;
                                    if (null == wallLayoutInfo)
                                    {
                                        continue;
                                    }
                                    lock (m_dicWallLayoutLock)
                                    {
                                        if (m_dicWallLayout.ContainsKey(wallLayoutInfo.Uuid) == true)
                                        {
                                            m_dicWallLayout.Remove(wallLayoutInfo.Uuid);
                                            m_dicWallLayout.Add(wallLayoutInfo.Uuid, wallLayoutInfo);
                                        }
                                        else
                                        {
                                            m_dicWallLayout.Add(wallLayoutInfo.Uuid, wallLayoutInfo);
                                        }
                                    }
                                }
                                break;

                            // Wall sequences are upserted here. Their m_lstWallSequenceItem
                            // entries reference wall layouts, and those entries are pruned when a
                            // layout is removed.
                            case CONFIGURATION_TYPE.WALL_SEQUENCE:
                                {
                                    //Video Wall Sequence
                                    WallSequence wallSequenceInfo = obj as WallSequence;
                                    if (null == wallSequenceInfo)
                                    {
                                        continue;
                                    }
                                    lock (m_dicWallSequenceLock)
                                    {
                                        if (m_dicWallSequence.ContainsKey(wallSequenceInfo.Uuid) == true)
                                        {
                                            m_dicWallSequence.Remove(wallSequenceInfo.Uuid);
                                            m_dicWallSequence.Add(wallSequenceInfo.Uuid, wallSequenceInfo);
                                        }
                                        else
                                        {
                                            m_dicWallSequence.Add(wallSequenceInfo.Uuid, wallSequenceInfo);
                                        }
                                    }
                                }
                                break;

                            // Wall spots carry m_lstWallSpotEvent, whose events reference layouts,
                            // monitor layouts and cameras. The removal path prunes those
                            // references.
                            case CONFIGURATION_TYPE.WALL_SPOT:
                                {
                                    //Video Wall Spot
                                    WallSpot wallSpotInfo = obj as WallSpot;
                                    if (null == wallSpotInfo)
                                    {
                                        continue;
                                    }

                                    lock (m_dicWallSpotLock)
                                    {
                                        if (m_dicWallSpot.ContainsKey(wallSpotInfo.Uuid) == true)
                                        {
                                            m_dicWallSpot.Remove(wallSpotInfo.Uuid);
                                            m_dicWallSpot.Add(wallSpotInfo.Uuid, wallSpotInfo);
                                        }
                                        else
                                        {
                                            m_dicWallSpot.Add(wallSpotInfo.Uuid, wallSpotInfo);
                                        }
                                    }
                                }
                                break;

                            // Monitor layouts go into m_dicMonitorLayout. Wall layout items and
                            // spot events may point at them by Uuid.
                            case CONFIGURATION_TYPE.MONITOR_LAYOUT:
                                {
                                    //Monitor Layout
                                    Layout monitorLayoutInfo = obj as Layout;
                                    if (null == monitorLayoutInfo)
                                    {
                                        continue;
                                    }
                                    lock (m_dicMonitorLayoutLock)
                                    {
                                        if (m_dicMonitorLayout.ContainsKey(monitorLayoutInfo.Uuid) == true)
                                        {
                                            m_dicMonitorLayout.Remove(monitorLayoutInfo.Uuid);
                                            m_dicMonitorLayout.Add(monitorLayoutInfo.Uuid, monitorLayoutInfo);
                                        }
                                        else
                                        {
                                            m_dicMonitorLayout.Add(monitorLayoutInfo.Uuid, monitorLayoutInfo);
                                        }
                                    }
                                }
                                break;

                            // Monitor spots are stored by Uuid. Their m_VideoWallUuid ties them to
                            // a wall for cascading deletion.
                            case CONFIGURATION_TYPE.MONITOR_SPOT:
                                {
                                    //Monitor Spot
                                    MonitorSpot monitorSpotInfo = obj as MonitorSpot;
                                    if (null == monitorSpotInfo)
                                    {
                                        continue;
                                    }
                                    lock (m_dicMonitorSpotLock)
                                    {
                                        if (m_dicMonitorSpot.ContainsKey(monitorSpotInfo.Uuid) == true)
                                        {
                                            m_dicMonitorSpot.Remove(monitorSpotInfo.Uuid);
                                            m_dicMonitorSpot.Add(monitorSpotInfo.Uuid, monitorSpotInfo);
                                        }
                                        else
                                        {
                                            m_dicMonitorSpot.Add(monitorSpotInfo.Uuid, monitorSpotInfo);
                                        }
                                    }
                                }
                                break;

                            // Tile spots are held in m_dicTileSpot under m_dicTileSpotLock. Their
                            // events may reference up to two cameras (m_CameraId and m_CameraId2).
                            case CONFIGURATION_TYPE.MONITOR_TILE_SPOT:
                                {
                                    //Monitor Tile Spot
                                    TileSpot monitorTileSpotInfo = obj as TileSpot;
                                    if (null == monitorTileSpotInfo)
                                    {
                                        continue;
                                    }
                                    lock (m_dicTileSpotLock)
                                    {
                                        if (m_dicTileSpot.ContainsKey(monitorTileSpotInfo.Uuid) == true)
                                        {
                                            m_dicTileSpot.Remove(monitorTileSpotInfo.Uuid);
                                            m_dicTileSpot.Add(monitorTileSpotInfo.Uuid, monitorTileSpotInfo);
                                        }
                                        else
                                        {
                                            m_dicTileSpot.Add(monitorTileSpotInfo.Uuid, monitorTileSpotInfo);
                                        }
                                    }
                                }
                                break;

                            // Monitor sequences are upserted by Uuid. A wall layout item can
                            // reference one through m_MonitorItemUuid.
                            case CONFIGURATION_TYPE.MONITOR_SEQUENCE:
                                {
                                    //Monitor Sequence
                                    MonitorSequence monitorSequenceInfo = obj as MonitorSequence;
                                    if (null == monitorSequenceInfo)
                                    {
                                        continue;
                                    }
                                    lock (m_dicMonitorSequenceLock)
                                    {
                                        if (m_dicMonitorSequence.ContainsKey(monitorSequenceInfo.Uuid) == true)
                                        {
                                            m_dicMonitorSequence.Remove(monitorSequenceInfo.Uuid);
                                            m_dicMonitorSequence.Add(monitorSequenceInfo.Uuid, monitorSequenceInfo);
                                        }
                                        else
                                        {
                                            m_dicMonitorSequence.Add(monitorSequenceInfo.Uuid, monitorSequenceInfo);
                                        }
                                    }
                                }
                                break;
                        }
                        #endregion
                    }
                    else if (obj.DataType == DATA_TYPE.DEVICE_CHANNEL)
                    {
                        #region DEVICE_CHANNEL
                        // Channels are cast straight to BaseChannel. ChannelType then selects
                        // site, camera, sensor or relay storage.
                        BaseChannel channel = (BaseChannel)obj;

                        switch (channel.ChannelType)
                        {
                            // Sites are replaced by Uuid under m_dicSiteLock, like the
                            // configuration cases above.
                            case CHANNEL_TYPE.SITE:
                                {
                                    //Site
                                    Site siteInfo = obj as Site;
                                    if (null == siteInfo)
                                    {
                                        continue;
                                    }
                                    lock (m_dicSiteLock)
                                    {
                                        if (m_dicSite.ContainsKey(siteInfo.Uuid) == true)
                                        {
                                            m_dicSite.Remove(siteInfo.Uuid);
                                            m_dicSite.Add(siteInfo.Uuid, siteInfo);
                                        }
                                        else
                                        {
                                            m_dicSite.Add(siteInfo.Uuid, siteInfo);
                                        }
                                    }
                                }
                                break;

                            // Cameras are keyed by their own Uuid. Their ParentUuid links them to
                            // a device, which is how deleting a device finds its cameras.
                            case CHANNEL_TYPE.CAMERA:
                                {
                                    //Camera
                                    Camera cameraInfo = obj as Camera;
                                    if (null == cameraInfo)
                                    {
                                        continue;
                                    }
                                    lock (m_dicCameraLock)
                                    {
                                        if (m_dicCamera.ContainsKey(cameraInfo.Uuid) == true)
                                        {
                                            m_dicCamera.Remove(cameraInfo.Uuid);
                                            m_dicCamera.Add(cameraInfo.Uuid, cameraInfo);
                                        }
                                        else
                                        {
                                            m_dicCamera.Add(cameraInfo.Uuid, cameraInfo);
                                        }
                                    }
                                }
                                break;

                            // SENSOR channels are stored as Sensor objects in m_dicAlarmIn.
                            case CHANNEL_TYPE.SENSOR:
                                {
                                    //AlarmIn
                                    Sensor alarmInInfo = obj as Sensor;
                                    if (null == alarmInInfo)
                                    {
                                        continue;
                                    }
                                    lock (m_dicAlarmInLock)
                                    {
                                        if (m_dicAlarmIn.ContainsKey(alarmInInfo.Uuid) == true)
                                        {
                                            m_dicAlarmIn.Remove(alarmInInfo.Uuid);
                                            m_dicAlarmIn.Add(alarmInInfo.Uuid, alarmInInfo);
                                        }
                                        else
                                        {
                                            m_dicAlarmIn.Add(alarmInInfo.Uuid, alarmInInfo);
                                        }
                                    }
                                }
                                break;

                            // RELAY channels are stored as Relay objects in m_dicAlarmOut.
                            case CHANNEL_TYPE.RELAY:
                                {
                                    //AlarmOut
                                    Relay alarmOutInfo = obj as Relay;
                                    lock (m_dicAlarmOutLock)
                                    {
                                        if (m_dicAlarmOut.ContainsKey(alarmOutInfo.Uuid) == true)
                                        {
                                            m_dicAlarmOut.Remove(alarmOutInfo.Uuid);
                                            m_dicAlarmOut.Add(alarmOutInfo.Uuid, alarmOutInfo);
                                        }
                                        else
                                        {
                                            m_dicAlarmOut.Add(alarmOutInfo.Uuid, alarmOutInfo);
                                        }
                                    }
                                }
                                break;

                            // ALARM_CHANNEL objects are accepted but not cached.
                            case CHANNEL_TYPE.ALARM_CHANNEL:
                                {
                                    //AlarmChannel
                                }
                                break;
                        }
                        #endregion
                    }
                    else if (obj.DataType == DATA_TYPE.DEVICE_COMPONENT)
                    {
                        #region DEVICE_COMPONENT
                        // Components are cast to BaseComponent. Their ChannelType selects which
                        // server or device store receives them.
                        BaseComponent component = (BaseComponent)obj;

                        switch (component.ChannelType)
                        {
                            // The management server is held as a single object rather than in a
                            // dictionary.
                            case CHANNEL_TYPE.MANAGEMENT_SERVER:
                                {
                                    //mgmt ServerInfo
                                    ManagementServer mgmtServerInfo = obj as ManagementServer;
                                    if (null == mgmtServerInfo)
                                    {
                                        continue;
                                    }

                                    // The field is replaced outright, so only the most recently
                                    // received management server is kept.
                                    m_MGMTServer = mgmtServerInfo;
                                }
                                break;

                            // VMGs are keyed by Uuid. Decoders and walls whose ParentUuid equals a
                            // VMG's Uuid are deleted along with it.
                            case CHANNEL_TYPE.VIDEO_MANAGEMENT_GATEWAY:
                                {
                                    //VMG
                                    Vmg vmgInfo = obj as Vmg;
                                    if (null == vmgInfo)
                                    {
                                        continue;
                                    }
                                    lock (m_dicVmgLock)
                                    {
                                        if (m_dicVmg.ContainsKey(vmgInfo.Uuid) == true)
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
                                break;

                            // Decoder servers are stored in m_dicDecoder. Wall monitors reference
                            // them through m_DecoderId.
                            case CHANNEL_TYPE.DECODER_SERVER:
                                {
                                    //DecoderServer
                                    DecoderServer decoderServerInfo = obj as DecoderServer;
                                    if (null == decoderServerInfo)
                                    {
                                        continue;
                                    }
                                    lock (m_dicDecoderLock)
                                    {
                                        if (m_dicDecoder.ContainsKey(decoderServerInfo.Uuid) == true)
                                        {
                                            m_dicDecoder.Remove(decoderServerInfo.Uuid);
                                            m_dicDecoder.Add(decoderServerInfo.Uuid, decoderServerInfo);
                                        }
                                        else
                                        {
                                            m_dicDecoder.Add(decoderServerInfo.Uuid, decoderServerInfo);
                                        }
                                    }
                                }
                                break;

                            // Video walls are written through AddToDicWallDevice instead of a
                            // direct Add. The existing entry is removed first while
                            // m_dicWallDeviceLock is held.
                            case CHANNEL_TYPE.WALL:
                                {
                                    VideoWall wallServerInfo = obj as VideoWall;
                                    if (null == wallServerInfo)
                                    {
                                        continue;
                                    }

                                    // The lock is taken here, so AddToDicWallDevice runs with
                                    // m_dicWallDeviceLock already held.
                                    lock (m_dicWallDeviceLock)
                                    {
                                        if (m_dicWallDevice.ContainsKey(wallServerInfo.Uuid) == true)
                                        {
                                            m_dicWallDevice.Remove(wallServerInfo.Uuid);
                                            AddToDicWallDevice(wallServerInfo);
                                        }
                                        else
                                        {
                                            AddToDicWallDevice(wallServerInfo);
                                        }
                                    }

                                }
                                break;

                            // Storage servers arrive as Recorder objects and go into m_dicDevice.
                            // That is the device store whose deletion cascades to cameras.
                            case CHANNEL_TYPE.STORAGE_SERVER:
                                {
                                    //StorageServer
                                    Recorder storageServerInfo = obj as Recorder;
                                    if (null == storageServerInfo)
                                    {
                                        continue;
                                    }

                                    lock (m_dicDeviceLock)
                                    {
                                        if (m_dicDevice.ContainsKey(storageServerInfo.Uuid) == true)
                                        {
                                            m_dicDevice.Remove(storageServerInfo.Uuid);
                                            m_dicDevice.Add(storageServerInfo.Uuid, storageServerInfo);
                                        }
                                        else
                                        {
                                            m_dicDevice.Add(storageServerInfo.Uuid, storageServerInfo);
                                        }
                                    }
                                }
                                break;

                            // General server, unified client, map server and VUMS device
                            // components have empty cases, so they are read but not cached.
                            case CHANNEL_TYPE.GENERAL_SERVER:
                                {
                                    //GeneralServer
                                }
                                break;

                            case CHANNEL_TYPE.UNIFIED_CLIENT:
                                {
                                    //UnifiedClient
                                }
                                break;

                            case CHANNEL_TYPE.MAP_SERVER:
                                {
                                    //MapServer
                                }
                                break;

                            case CHANNEL_TYPE.VUMS_DEVICE:
                                {
                                    //VumsDevice
                                }
                                break;
                        }
                        #endregion
                    }
                    else
                    {
                        #region etc
                        // Objects of any other data type are matched by runtime type. Only
                        // LayoutTable and SiteTable are kept; anything else is ignored.
                        if (obj is LayoutTable)
                        {
                            //Layout Assign (New Camera) is added from VMG.
                            //This part is used to get Layout Assign (New Camera) when VMM is executed.

                            if (m_dicLayoutAssign.ContainsKey(obj.Uuid) == true)
                            {
                                // Any older table with this Uuid is removed first, so the Add
                                // below stores the newly received table.
                                m_dicLayoutAssign.Remove(obj.Uuid);
                            }

                            // The cast cannot fail because the 'is' test above has already matched
                            // LayoutTable.
                            m_dicLayoutAssign.Add(obj.Uuid, (LayoutTable)obj);
                        }
                        else if (obj is SiteTable)
                        {
                            // Site tables use the same remove-then-add replacement by Uuid as
                            // layout tables.
                            if (m_dicSiteTable.ContainsKey(obj.Uuid) == true)
                            {
                                m_dicSiteTable.Remove(obj.Uuid);
                            }
                            m_dicSiteTable.Add(obj.Uuid, (SiteTable)obj);
                        }
                        #endregion
                    }
                }
            }
            #endregion
            else
            #region 변경사항
            {
                // A removal reply carries objects that only need to supply a Uuid. Their type is
                // never inspected; the Uuid alone decides what is deleted.
                if (ResObj.m_nCommand == REQ_TYPE.RES_REMOVE_CHANGED_DATA)
                {
                    foreach (BaseObj obj in ResObj.m_lstData)
                    {
                        // The result code is for the whole response. When it is not SUCCESS, every
                        // object is skipped and nothing is deleted, but OnResponse is still
                        // raised.
                        if (ResObj.m_nResCode != RES_CODE.SUCCESS)
                        {
                            // This continue stops the else-if chain, so a failed reply never
                            // reaches any dictionary.
                            continue;
                        }

                        //Site
                        else if (m_dicSite.ContainsKey(obj.Uuid) == true)
                        {
                            // The else-if chain tests the dictionaries in a fixed order and acts
                            // only on the first one holding the Uuid. Each object therefore
                            // removes at most one primary entry, plus whatever that branch
                            // cascades.
                            lock (m_dicSiteLock)
                            {
                                m_dicSite.Remove(obj.Uuid);
                            }
                        }

                        //FederationSite
                        else if (m_dicFederationSite.ContainsKey(obj.Uuid) == true)
                        {
                            // Federation sites are dropped by Uuid with no cascade.
                            lock (m_dicFederationSiteLock)
                            {
                                m_dicFederationSite.Remove(obj.Uuid);
                            }
                        }

                        //UserGroup
                        else if (m_dicUserGroup.ContainsKey(obj.Uuid) == true)
                        {
                            // User groups are removed by Uuid only. Nothing else in this method
                            // references them.
                            lock (m_dicUserGroupLock)
                            {
                                m_dicUserGroup.Remove(obj.Uuid);
                            }
                        }

                        //VMG
                        else if (m_dicVmg.ContainsKey(obj.Uuid) == true)
                        {
                            // Removing a VMG takes down the walls it owns, everything tied to
                            // those walls, its decoders, and finally the VMG itself.
                            List<BaseUnit> lstWallDevice = SelectItemList(CHANNEL_TYPE.WALL, "list") as List<BaseUnit>;
                            // The matching wall Uuids are copied into a list with ToList before
                            // any wall is removed. This lets the loops below delete from
                            // m_dicWallDevice without enumerating it at the same time. For
                            // example, if walls W1 and W2 have ParentUuid V and W3 does not,
                            // removing V yields [W1, W2].
                            List<Uuid> lstUuid = m_dicWallDevice.Where(pair => pair.Value.ParentUuid == obj.Uuid).Select(pair => pair.Key).ToList();

                            // For each wall being removed, every wall- and monitor-level object
                            // whose m_VideoWallUuid points at it is purged. Each store is purged
                            // under its own lock.
                            foreach (Uuid uuid in lstUuid)
                            {
                                lock (m_dicWallLayoutLock)
                                {
                                    // Each purge uses RemoveAll with a predicate on the stored
                                    // value, keyed on the wall Uuid captured by this loop
                                    // iteration.
                                    m_dicWallLayout.RemoveAll(layout => layout.m_VideoWallUuid == uuid);
                                }
                                lock (m_dicWallSequenceLock)
                                {
                                    m_dicWallSequence.RemoveAll(sequence => sequence.m_VideoWallUuid == uuid);
                                }
                                lock (m_dicWallSpotLock)
                                {
                                    m_dicWallSpot.RemoveAll(spot => spot.m_VideoWallUuid == uuid);
                                }
                                // Monitor spots can also target a wall, so they are purged by wall
                                // Uuid too.
                                lock (m_dicMonitorSpotLock)
                                {
                                    //특정 월을 Spot으로 지정했을 때 Wall이 삭제되면 Spot으로 지정된 정보도 찾아서 지워줘야됨.
                                    m_dicMonitorSpot.RemoveAll(spot => spot.m_VideoWallUuid == uuid);
                                }
                                lock (m_dicTileSpotLock)
                                {
                                    m_dicTileSpot.RemoveAll(spot => spot.m_VideoWallUuid == uuid);
                                }
                                lock (m_dicMonitorSequenceLock)
                                {
                                    m_dicMonitorSequence.RemoveAll(sequence => sequence.m_VideoWallUuid == uuid);
                                }
                            }
                            // The walls themselves are removed only after their dependents are
                            // gone, and all of them under one hold of m_dicWallDeviceLock.
                            lock (m_dicWallDeviceLock)
                            {
                                foreach (Uuid uuid in lstUuid)
                                {
                                    m_dicWallDevice.Remove(uuid);
                                }
                            }

                            //DecoderServer
                            lock (m_dicDecoderLock)
                            {
                                // Decoders are matched by ParentUuid, the same link used for the
                                // walls above.
                                m_dicDecoder.RemoveAll(decoder => decoder.ParentUuid == obj.Uuid);
                            }

                            //VMG
                            lock (m_dicVmgLock)
                            {
                                // The VMG entry is removed last, after everything found through
                                // its Uuid has been cleared.
                                m_dicVmg.Remove(obj.Uuid);
                            }
                        }

                        //DECODER
                        else if (m_dicDecoder.ContainsKey(obj.Uuid) == true)
                        {
                            // Deleting a decoder removes it and then detaches it from every wall's
                            // monitor list.
                            lock (m_dicDecoderLock)
                            {
                                m_dicDecoder.Remove(obj.Uuid);
                            }

                            lock (m_dicWallDeviceLock)
                            {
                                // Every cached wall is visited, because any wall may hold monitors
                                // driven by this decoder.
                                foreach (KeyValuePair<Uuid, VideoWall> kvp in m_dicWallDevice)
                                {
                                    // Only the wall's monitor entries whose m_DecoderId matches
                                    // are dropped. The wall itself stays in the cache.
                                    kvp.Value.m_lstWallMonitor.RemoveAll(pair => pair.m_DecoderId == obj.Uuid);
                                }
                            }
                        }

                        //WALL
                        else if (m_dicWallDevice.ContainsKey(obj.Uuid) == true)
                        {
                            // Deleting a single wall runs the same per-wall cascade as the VMG
                            // branch, but for one Uuid and with the wall removed first.
                            lock (m_dicWallDeviceLock)
                            {
                                m_dicWallDevice.Remove(obj.Uuid);
                            }
                            // Layouts, sequences, wall spots, monitor spots, tile spots and
                            // monitor sequences tied to the wall by m_VideoWallUuid are each
                            // purged under their own lock.
                            lock (m_dicWallLayoutLock)
                            {
                                m_dicWallLayout.RemoveAll(layout => layout.m_VideoWallUuid == obj.Uuid);
                            }
                            lock (m_dicWallSequenceLock)
                            {
                                m_dicWallSequence.RemoveAll(sequence => sequence.m_VideoWallUuid == obj.Uuid);
                            }
                            lock (m_dicWallSpotLock)
                            {
                                m_dicWallSpot.RemoveAll(spot => spot.m_VideoWallUuid == obj.Uuid);
                            }
                            lock (m_dicMonitorSpotLock)
                            {
                                //특정 월을 Spot으로 지정했을 때 Wall이 삭제되면 Spot으로 지정된 정보도 찾아서 지워줘야됨.
                                m_dicMonitorSpot.RemoveAll(spot => spot.m_VideoWallUuid == obj.Uuid);
                            }
                            lock (m_dicTileSpotLock)
                            {
                                m_dicTileSpot.RemoveAll(spot => spot.m_VideoWallUuid == obj.Uuid);
                            }
                            lock (m_dicMonitorSequenceLock)
                            {
                                m_dicMonitorSequence.RemoveAll(sequence => sequence.m_VideoWallUuid == obj.Uuid);
                            }
                        }

                        //WALL LAYOUT
                        else if (m_dicWallLayout.ContainsKey(obj.Uuid) == true)
                        {
                            // Deleting a wall layout removes it and then strips references to it
                            // from sequences and spots, which stay cached.
                            lock (m_dicWallLayoutLock)
                            {
                                m_dicWallLayout.Remove(obj.Uuid);
                            }

                            // Sequence items pointing at the layout via m_WallLayoutId are
                            // removed. A sequence left with no items is kept.
                            lock (m_dicWallSequenceLock)
                            {
                                foreach (KeyValuePair<Uuid, WallSequence> kvp in m_dicWallSequence)
                                {
                                    kvp.Value.m_lstWallSequenceItem.RemoveAll(pair => pair.m_WallLayoutId == obj.Uuid);
                                }
                            }

                            // Wall spot events that switch to this layout are removed from every
                            // wall spot.
                            lock (m_dicWallSpotLock)
                            {
                                foreach (KeyValuePair<Uuid, WallSpot> kvp in m_dicWallSpot)
                                {
                                    kvp.Value.m_lstWallSpotEvent.RemoveAll(pair => pair.m_WallLayoutId == obj.Uuid);
                                }
                            }
                        }

                        //WALL SEQUENCE
                        else if (m_dicWallSequence.ContainsKey(obj.Uuid) == true)
                        {
                            // Wall sequences have no dependents in this cache, so only the entry
                            // is removed.
                            lock (m_dicWallSequenceLock)
                            {
                                m_dicWallSequence.Remove(obj.Uuid);
                            }
                        }

                        //WALL SPOT
                        else if (m_dicWallSpot.ContainsKey(obj.Uuid) == true)
                        {
                            // Wall spots are likewise removed alone.
                            lock (m_dicWallSpotLock)
                            {
                                m_dicWallSpot.Remove(obj.Uuid);
                            }
                        }

                        //Monitor Sequence
                        else if (m_dicMonitorSequence.ContainsKey(obj.Uuid) == true)
                        {
                            // Deleting a monitor sequence removes it, then clears any wall layout
                            // item that was showing it.
                            lock (m_dicMonitorSequenceLock)
                            {
                                m_dicMonitorSequence.Remove(obj.Uuid);
                            }

                            // Every item of every wall layout is scanned, and matching items are
                            // edited in place.
                            lock (m_dicWallLayoutLock)
                            {
                                foreach (KeyValuePair<Uuid, WallLayout> kvp in m_dicWallLayout)
                                {
                                    foreach (WallLayout.WallLayoutItem item in kvp.Value.m_lstWallLayoutItem)
                                    {
                                        if (item.m_MonitorItemUuid == obj.Uuid)
                                        {
                                            // The item stays in the layout but points at nothing.
                                            // Its type is reset to SITE so it no longer claims to
                                            // hold a sequence.
                                            item.m_MonitorItemUuid = Guid.Empty;
                                            item.m_nMonitorItemType = MONITOR_ITEM_TYPE.SITE;
                                        }
                                    }
                                }
                            }
                        }

                        //Monitor Layout
                        else if (m_dicMonitorLayout.ContainsKey(obj.Uuid) == true)
                        {
                            // Deleting a monitor layout first clears wall layout items that
                            // referenced it. Here only the Uuid is emptied and m_nMonitorItemType
                            // is left as it was.
                            lock (m_dicWallLayoutLock)
                            {
                                foreach (KeyValuePair<Uuid, WallLayout> kvp in m_dicWallLayout)
                                {
                                    foreach (WallLayout.WallLayoutItem item in kvp.Value.m_lstWallLayoutItem)
                                    {
                                        if (item.m_MonitorItemUuid == obj.Uuid)
                                        {
                                            item.m_MonitorItemUuid = Guid.Empty;
                                        }
                                    }
                                }
                            }

                            // Wall spot events that switch to the monitor layout are dropped via
                            // m_MonitorLayoutId.
                            lock (m_dicWallSpotLock)
                            {
                                foreach (KeyValuePair<Uuid, WallSpot> kvp in m_dicWallSpot)
                                {
                                    kvp.Value.m_lstWallSpotEvent.RemoveAll(pair => pair.m_MonitorLayoutId == obj.Uuid);
                                }
                            }

                            // Monitor spot events that reference the layout are dropped the same
                            // way.
                            lock (m_dicMonitorSpotLock)
                            {
                                foreach (KeyValuePair<Uuid, MonitorSpot> kvp in m_dicMonitorSpot)
                                {
                                    kvp.Value.m_lstMonitorSpotEvent.RemoveAll(pair => pair.m_MonitorLayoutId == obj.Uuid);
                                }
                            }

                            // Here the monitor layout entry is removed last, after references in
                            // layouts and spots have been cleared.
                            lock (m_dicMonitorLayoutLock)
                            {
                                m_dicMonitorLayout.Remove(obj.Uuid);
                            }
                        }

                        //MONITOR SPOT
                        else if (m_dicMonitorSpot.ContainsKey(obj.Uuid) == true)
                        {
                            // Deleting a monitor spot removes it, then resets wall layout items
                            // that showed it to an empty SITE item.
                            lock (m_dicMonitorSpotLock)
                            {
                                m_dicMonitorSpot.Remove(obj.Uuid);
                            }

                            // This is the same in-place reset as for monitor sequences. It clears
                            // m_MonitorItemUuid and sets the type to SITE.
                            lock (m_dicWallLayoutLock)
                            {
                                foreach (KeyValuePair<Uuid, WallLayout> kvp in m_dicWallLayout)
                                {
                                    foreach (WallLayout.WallLayoutItem item in kvp.Value.m_lstWallLayoutItem)
                                    {
                                        if (item.m_MonitorItemUuid == obj.Uuid)
                                        {
                                            item.m_MonitorItemUuid = Guid.Empty;
                                            item.m_nMonitorItemType = MONITOR_ITEM_TYPE.SITE;
                                        }
                                    }
                                }
                            }
                        }

                        //Monitor Tile Spot
                        else if (m_dicTileSpot.ContainsKey(obj.Uuid) == true)
                        {
                            // Tile spots are handled like monitor spots: the entry is removed and
                            // wall layout items pointing at it are reset.
                            lock (m_dicTileSpotLock)
                            {
                                m_dicTileSpot.Remove(obj.Uuid);
                            }

                            lock (m_dicWallLayoutLock)
                            {
                                foreach (KeyValuePair<Uuid, WallLayout> kvp in m_dicWallLayout)
                                {
                                    foreach (WallLayout.WallLayoutItem item in kvp.Value.m_lstWallLayoutItem)
                                    {
                                        if (item.m_MonitorItemUuid == obj.Uuid)
                                        {
                                            item.m_MonitorItemUuid = Guid.Empty;
                                            item.m_nMonitorItemType = MONITOR_ITEM_TYPE.SITE;
                                        }
                                    }
                                }
                            }
                        }

                        //Device
                        else if (m_dicDevice.ContainsKey(obj.Uuid) == true)
                        {
                            // Deleting a device cascades to its cameras. The current camera list
                            // is fetched first, so spot events that reference those cameras can be
                            // found.
                            List<BaseUnit> lstCamera = SelectItemList(CHANNEL_TYPE.CAMERA, "list") as List<BaseUnit>;
                            // A null result, from a failed 'as' cast or from SelectItemList
                            // returning null, is logged and replaced by an empty list. The spot
                            // loops below then do nothing, while the camera and device removals
                            // still run.
                            if (lstCamera == null)
                            {
                                LogManager.OutputDebugString(9, this, "DataCenter.UdateDataCenter(EventObj EvtObj)-Device가 삭제되었으나 현재 가지고 있는 Camera가 없음", default(DEBUG_LOG_TYPE));
                                lstCamera = new List<BaseUnit>();
                            }

                            // The list is reduced to the cameras whose ParentUuid is the deleted
                            // device. For example, cameras C1 (parent D), C2 (parent E) and C3
                            // (parent D) leave [C1, C3] when D is removed.
                            lstCamera.RemoveAll(pair => pair.ParentUuid != obj.Uuid);

                            //Video Wall Spot
                            lock (m_dicWallSpotLock)
                            {
                                // The predicate below captures the variable nCameraUuid, not its
                                // value. Reassigning the variable before each RemoveAll retargets
                                // the same delegate to the current camera.
                                Uuid nCameraUuid = Guid.Empty;
                                // An event is matched when m_CameraId equals whatever nCameraUuid
                                // holds at the moment RemoveAll calls the predicate.
                                Predicate<WallSpot.WallSpotEvent> predicate = delegate (WallSpot.WallSpotEvent item)
                                {
                                    return item.m_CameraId == nCameraUuid;
                                };
                                foreach (KeyValuePair<Uuid, WallSpot> kvp in m_dicWallSpot)
                                {
                                    foreach (BaseUnit camera in lstCamera)
                                    {
                                        nCameraUuid = camera.Uuid;
                                        // With cameras [C1, C3], each wall spot gets two passes:
                                        // first events for C1 are removed, then events for C3.
                                        kvp.Value.m_lstWallSpotEvent.RemoveAll(predicate);
                                    }
                                }
                            }

                            //Monitor Spot
                            lock (m_dicMonitorSpotLock)
                            {
                                // The monitor spot cleanup uses the same captured-variable
                                // technique, with its own nCameraUuid scoped to this block.
                                Uuid nCameraUuid = Guid.Empty;
                                Predicate<MonitorSpot.MonitorSpotEvent> predicate = delegate (MonitorSpot.MonitorSpotEvent item)
                                {
                                    return item.m_CameraId == nCameraUuid;
                                };
                                foreach (KeyValuePair<Uuid, MonitorSpot> kvp in m_dicMonitorSpot)
                                {
                                    foreach (BaseUnit camera in lstCamera)
                                    {
                                        nCameraUuid = camera.Uuid;
                                        kvp.Value.m_lstMonitorSpotEvent.RemoveAll(predicate);
                                    }
                                }
                            }

                            //Monitor Tile Spot
                            lock (m_dicTileSpotLock)
                            {
                                // Tile spot events can name two cameras, so two predicates are
                                // built per camera. An event goes if either m_CameraId or
                                // m_CameraId2 is a camera of the deleted device.
                                Predicate<TileSpot.TileSpotEvent> predicateCamID;
                                Predicate<TileSpot.TileSpotEvent> predicateCamID2;
                                foreach (KeyValuePair<Uuid, TileSpot> kvp in m_dicTileSpot)
                                {
                                    foreach (BaseUnit camera in lstCamera)
                                    {
                                        // A fresh delegate is created inside the loop and captures
                                        // the loop variable camera, so it matches the current
                                        // camera's Uuid.
                                        predicateCamID = delegate (TileSpot.TileSpotEvent item)
                                        {
                                            return item.m_CameraId == camera.Uuid;
                                        };
                                        predicateCamID2 = delegate (TileSpot.TileSpotEvent item)
                                        {
                                            return item.m_CameraId2 == camera.Uuid;
                                        };
                                        // Running both RemoveAll calls in turn removes an event
                                        // that references the camera in either slot.
                                        kvp.Value.m_lstTileSpotEvent.RemoveAll(predicateCamID);
                                        kvp.Value.m_lstTileSpotEvent.RemoveAll(predicateCamID2);
                                    }
                                }
                            }

                            lock (m_dicCameraLock)
                            {
                                // Cameras are removed by scanning a ToList snapshot of
                                // m_dicCamera. This lets entries be deleted inside the loop
                                // without changing the collection being enumerated. The scan uses
                                // the live cache, independent of the list fetched above.
                                foreach (KeyValuePair<Uuid, Camera> kvp in m_dicCamera.ToList())
                                {
                                    if (kvp.Value.ParentUuid == obj.Uuid)
                                    {
                                        m_dicCamera.Remove(kvp.Key);
                                    }
                                }
                            }

                            // The device entry itself is removed only after its cameras and their
                            // spot references are gone.
                            lock (m_dicDeviceLock)
                            {
                                m_dicDevice.Remove(obj.Uuid);
                            }
                        }

                        //Camera
                        else if (m_dicCamera.ContainsKey(obj.Uuid) == true)
                        {
                            // A single camera is removed by Uuid, with no cascade into spot
                            // events.
                            lock (m_dicCameraLock)
                            {
                                m_dicCamera.Remove(obj.Uuid);
                            }
                        }

                        //AlarmIn
                        else if (m_dicAlarmIn.ContainsKey(obj.Uuid) == true)
                        {
                            lock (m_dicAlarmInLock)
                            {
                                m_dicAlarmIn.Remove(obj.Uuid);
                            }
                        }

                        //AlarmOut
                        else if (m_dicAlarmOut.ContainsKey(obj.Uuid) == true)
                        {
                            lock (m_dicAlarmOutLock)
                            {
                                m_dicAlarmOut.Remove(obj.Uuid);
                            }
                        }
                    }
                }
                //이벤트 설정 변경
                else if (ResObj.m_nCommand == REQ_TYPE.RES_GET_EVENT_STATE)
                {
                    // Only the first element is examined, and only when its runtime type is
                    // exactly EventTable; a derived type does not match. Empty lists and other
                    // first elements leave the table untouched.
                    if (ResObj.m_lstData.Count > 0 && ResObj.m_lstData[0].GetType() == typeof(EventTable))
                    {
                        // The whole merge runs under m_EventTableLock, so readers of m_EventTable
                        // never see it half applied.
                        lock (m_EventTableLock)
                        {
                            // Each received EventInfo is matched to the local table by m_nLogType.
                            // Unknown log types are added and known ones are updated.
                            foreach (EventInfo info in ((EventTable)ResObj.m_lstData[0]).GetList())
                            {
                                // A null from Get means this log type is not yet in the local
                                // table.
                                if (m_EventTable.Get(info.m_nLogType) == null)
                                {
                                    // New entries are added with the received settings and false
                                    // for the argument placed where the update path passes
                                    // m_bDefaultDescription.
                                    m_EventTable.Add(info.m_nLogType, info.m_nUnitType, info.m_nUseType, info.m_nPriority, info.m_Color, info.m_strName, info.m_strDescription, false, info.m_strExtKey, info.m_bEventAction, info.m_bExternal, info.m_bExternal);
                                }
                                else
                                {
                                    // An empty received description marks the entry as using the
                                    // default text. For example, "" has Length 0 and yields true,
                                    // while "Door opened" yields false. The flag is also written
                                    // back onto the received EventInfo.
                                    info.m_bDefaultDescription = info.m_strDescription.Length > 0 ? false : true;
                                    // When the default flag is set, the table's own default
                                    // description for this log type is stored instead of the empty
                                    // string, so an update cannot blank out the text.
                                    m_EventTable.Update(info.m_nLogType, info.m_nUseType, info.m_nPriority, info.m_Color, info.m_strName, info.m_bDefaultDescription ? m_EventTable.GetDefaultEventDescription(info.m_nLogType) : info.m_strDescription, info.m_bDefaultDescription, info.m_strExtKey);
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            #endregion

            //event함수 호출
            if (OnResponse != null)
            {
                // Subscribers are notified after the cache changes are done, for every command
                // including failed removals and commands with no branch here, and always with the
                // original ResObj.
                OnResponse(ResObj);
            }
        }
    }
}
