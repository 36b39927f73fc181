/*
 * Keeps the DataCenter's wall device registry and answers whether a configuration item can stay in
 * use under a wall's current wall mode. CheckItemInWallMode picks the dictionary that matches the
 * mode (wall layouts, wall sequences, wall spots or monitor spots), looks up the mode's own item
 * and walks its entries. It hands monitor-level lookups to IsWLContainsMonitorItem, which searches
 * a wall layout's items and one level into the monitor sequences and monitor spots they name.
 * IsChangedOnlyWallMode compares an incoming wall against the stored one, and the Get methods read
 * the site and layout tables under their own locks, returning null on a miss.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonLib.Channels;
using System.Security.Cryptography;
using System.Threading;
using VMM.Model;
using CommonLib;
using DllDataMan;

namespace VMM
{
    public partial class DataCenter : IDataCenter
    {
        #region Lock 객체 선언
        /// <summary>
        /// Static lock objects, one per dictionary or table, shared by every DataCenter instance;
        /// GetSiteTable takes m_dicSiteTableLock and GetLayoutTable takes m_dicLayoutAssignLock.
        /// </summary>
        private static object m_dicFederationSiteLock = null;
        private static object m_dicSiteLock = null;
        private static object m_dicUserGroupLock = null;
        private static object m_dicVmgLock = null;
        private static object m_dicDecoderLock = null;
        private static object m_dicWallDeviceLock = null;
        private static object m_dicWallLayoutLock = null;
        private static object m_dicWallSequenceLock = null;
        private static object m_dicWallSpotLock = null;
        private static object m_dicMonitorSpotLock = null;
        private static object m_dicTileSpotLock = null;
        private static object m_dicMonitorSequenceLock = null;
        private static object m_dicMonitorLayoutLock = null;
        private static object m_dicDeviceLock = null; 
        private static object m_dicCameraLock = null;
        private static object m_dicAlarmInLock = null;
        private static object m_dicAlarmOutLock = null;
        private static object m_EventTableLock = null;
        private static object m_dicSiteTableLock = null;
        private static object m_dicLayoutAssignLock = null;
        private static object m_dicAppLock = null;
        #endregion Lock 객체 선언 끝

        /// <summary>
        /// 각 VMG에 속한 WallDevice Dictionary 구현
        /// </summary>
        /// <param name="wallDevice"></param>
        private void AddToDicWallDevice(VideoWall wallDevice)
        {
            // A wall device is kept only when its ParentUuid is a key in m_dicVmg; a device whose
            // parent VMG is unknown is dropped without any error.
            if (this.m_dicVmg.Any(find => find.Key == wallDevice.ParentUuid))
            {
                // Dictionary.Add throws ArgumentException when a device with the same Uuid was
                // already added, so the same wall must not be registered twice.
                m_dicWallDevice.Add(wallDevice.Uuid, wallDevice);
            }
        }

        /// <summary>
        /// WallMode만 변경된 상태인지 검사하는 기능
        /// </summary>
        /// <param name="newWallDevice"></param>
        /// <returns></returns>
        public bool IsChangedOnlyWallMode(VideoWall newWallDevice)
        {
            // A wall that is not registered yet counts as unchanged, so a new device gives false
            // rather than true.
            if (!m_dicWallDevice.ContainsKey(newWallDevice.Uuid))
            {
                return false;
            }

            VideoWall oldWallDevicePair = m_dicWallDevice[newWallDevice.Uuid].DeepCopy();

            // Only the last wall mode type and last wall mode Uuid are compared. If either
            // differs, the result is true: for example, the type stays LAYOUT_MODE but the Uuid
            // moves to another layout. No other fields of the two walls are compared here.
            if (newWallDevice.m_LastWallModeType == oldWallDevicePair.m_LastWallModeType &&
                newWallDevice.m_LastWallModeUuid == oldWallDevicePair.m_LastWallModeUuid)
                return false;
            return true;
        }

        /// <summary>
        /// 월모드 유지 조건을 체크하기 위해 사용 (현재 월모드, 체크할 Item ID, 체크할 Item 타입)
        /// </summary>
        /// <param name="currentWallMode"></param>
        /// <param name="nWallModeItemUID"></param>
        /// <param name="itemTypetoCheck"></param>
        /// <param name="nUIDtoCheck"></param>
        /// <returns></returns>
        public RES_CODE CheckItemInWallMode(WALLMODE currentWallMode, Guid nWallModeItemUID,CONFIGURATION_TYPE itemTypetoCheck,Guid nUIDtoCheck)
        {
            // Each case returns SUCCESS when the item is used by the current mode's item and
            // WALL_MODE_UNCOMPATIBLE when it is not. It returns WALL_MODE_TYPE when that item type
            // cannot be checked in this mode, and NO_EXIST when the mode's own item is not
            // registered.
            switch (currentWallMode)
            {
                case WALLMODE.LAYOUT_MODE:
                    // In layout mode the existence check comes before the type check, so an
                    // unknown layout yields NO_EXIST for any item type, while the sequence and
                    // spot modes test the type first.
                    if (m_dicWallLayout.ContainsKey(nWallModeItemUID))
                    {
                        WallLayout wl = m_dicWallLayout[nWallModeItemUID].DeepCopy();
                        if (itemTypetoCheck == CONFIGURATION_TYPE.WALL_LAYOUT)
                        {
                            // A wall layout passes only if it is the very layout the mode points
                            // at.
                            if (nUIDtoCheck == nWallModeItemUID)
                            {
                                return RES_CODE.SUCCESS;
                            }
                            return RES_CODE.WALL_MODE_UNCOMPATIBLE;
                        }
                        else if (itemTypetoCheck == CONFIGURATION_TYPE.MONITOR_SEQUENCE ||
                            itemTypetoCheck == CONFIGURATION_TYPE.MONITOR_SPOT ||
                            itemTypetoCheck == CONFIGURATION_TYPE.WALL_SEQUENCE ||
                            itemTypetoCheck == CONFIGURATION_TYPE.WALL_SPOT)
                        {
                            // Monitor sequences, monitor spots, wall sequences and wall spots are
                            // all searched for among the layout's items, including inside its
                            // monitor sequences and monitor spots.
                            if (IsWLContainsMonitorItem(nWallModeItemUID, nUIDtoCheck))
                            {
                                return RES_CODE.SUCCESS;
                            }
                            return RES_CODE.WALL_MODE_UNCOMPATIBLE;
                        }
                        // Any other item type cannot be judged in layout mode.
                        return RES_CODE.WALL_MODE_TYPE;
                    }
                    else
                    {
                        return RES_CODE.NO_EXIST;
                    }

                case WALLMODE.WALL_SEQUENCE_MODE:
                    // Only wall layouts and monitor sequences can be checked against a wall
                    // sequence.
                    if (itemTypetoCheck == CONFIGURATION_TYPE.WALL_LAYOUT || itemTypetoCheck == CONFIGURATION_TYPE.MONITOR_SEQUENCE)
                    {
                        if(m_dicWallSequence.ContainsKey(nWallModeItemUID))
                        {
                            WallSequence wls = m_dicWallSequence[nWallModeItemUID].DeepCopy();
                            // Walks the sequence's steps in order and stops at the first match.
                            // For example, steps referencing layouts A and B with nUIDtoCheck = B
                            // succeed on the second step, while an empty step list falls through
                            // to WALL_MODE_UNCOMPATIBLE.
                            foreach(WallSequence.WallSequenceItem wlInfo in wls.m_lstWallSequenceItem)
                            {
                                if (itemTypetoCheck == CONFIGURATION_TYPE.WALL_LAYOUT && wlInfo.m_WallLayoutUuid == nUIDtoCheck)
                                {
                                    return RES_CODE.SUCCESS;
                                }
                                else if (itemTypetoCheck == CONFIGURATION_TYPE.MONITOR_SEQUENCE && IsWLContainsMonitorItem(wlInfo.m_WallLayoutUuid, nUIDtoCheck))
                                {
                                    return RES_CODE.SUCCESS;
                                }
                            }
                            return RES_CODE.WALL_MODE_UNCOMPATIBLE;

                        }
                        return RES_CODE.NO_EXIST;
                    }
                    return RES_CODE.WALL_MODE_TYPE;

                case WALLMODE.WALL_EVENT_SPOT_MODE:
                    if (itemTypetoCheck == CONFIGURATION_TYPE.WALL_LAYOUT || itemTypetoCheck == CONFIGURATION_TYPE.MONITOR_SEQUENCE)
                    {
                        if (m_dicWallSpot.ContainsKey(nWallModeItemUID))
                        {
                            WallSpot ws = m_dicWallSpot[nWallModeItemUID].DeepCopy();
                            // Same search as for wall sequences, but over the spot's events and
                            // their m_nWallLayoutUuid.
                            foreach (WallSpot.WallSpotEvent wlInfo in ws.m_lstWallSpotEvent)
                            {
                                if (itemTypetoCheck == CONFIGURATION_TYPE.WALL_LAYOUT && wlInfo.m_nWallLayoutUuid == nUIDtoCheck)
                                {
                                    return RES_CODE.SUCCESS;
                                }
                                else if (itemTypetoCheck == CONFIGURATION_TYPE.MONITOR_SEQUENCE && IsWLContainsMonitorItem(wlInfo.m_nWallLayoutUuid, nUIDtoCheck))
                                {
                                    return RES_CODE.SUCCESS;
                                }
                            }
                            return RES_CODE.WALL_MODE_UNCOMPATIBLE;

                        }
                        return RES_CODE.NO_EXIST;
                    }
                    return RES_CODE.WALL_MODE_TYPE;

                case WALLMODE.MONITOR_EVENT_SPOT_MODE:
                    // In monitor spot mode only monitor sequences are checked, and each event's
                    // m_MonitorLayoutUuid is compared directly, without looking into wall layouts.
                    if (itemTypetoCheck == CONFIGURATION_TYPE.MONITOR_SEQUENCE)
                    {
                        if (m_dicMonitorSpot.ContainsKey(nWallModeItemUID))
                        {
                            MonitorSpot ms = m_dicMonitorSpot[nWallModeItemUID].DeepCopy();
                            foreach (MonitorSpot.MonitorSpotEvent wlInfo in ms.m_lstMonitorSpotEvent)
                            {
                                if (itemTypetoCheck == CONFIGURATION_TYPE.MONITOR_SEQUENCE && wlInfo.m_MonitorLayoutUuid == nUIDtoCheck)
                                {
                                    return RES_CODE.SUCCESS;
                                }
                            }
                            return RES_CODE.WALL_MODE_UNCOMPATIBLE;

                        }
                        return RES_CODE.NO_EXIST;
                    }
                    return RES_CODE.WALL_MODE_TYPE;

                // Tile spot mode, like any unlisted mode, always reports the item as incompatible,
                // whatever its type.
                case WALLMODE.TILE_EVENT_SPOT_MODE:
                    return RES_CODE.WALL_MODE_UNCOMPATIBLE;

                default:
                    return RES_CODE.WALL_MODE_UNCOMPATIBLE;
            }
        }


        /// <summary>
        /// WallLayout 하위 유닛들 중 해당 Monitor 또는 Codec이 포함된게 있는지 여부 확인.
        /// </summary>
        /// <param name="nWLUuid"></param>
        /// <param name="nMonitorItemUuid"></param>
        /// <returns></returns>
        private bool IsWLContainsMonitorItem(Guid nWLUuid, Guid nMonitorItemUuid)
        {
            // An unregistered layout contains nothing, so the method returns false.
            if (m_dicWallLayout.ContainsKey(nWLUuid))
            {
                WallLayout wl = m_dicWallLayout[nWLUuid].DeepCopy();

                // Returns on the first match. A layout item matches either directly by its monitor
                // item Uuid or, when it refers to a monitor sequence or monitor spot, through the
                // monitor layout Uuids listed in that sequence or spot.
                foreach (WallLayout.WallLayoutItem wlItem in wl.m_lstWallLayoutItem)
                {
                    if (wlItem.m_MonitorItemUuid == nMonitorItemUuid)
                    {
                        return true;
                    }
                    else
                    {
                        if (wlItem.m_nMonitorItemType == MONITOR_ITEM_TYPE.MONITOR_SEQUENCE)
                        {
                            // The search goes only one level deep: the sequence's monitor layouts
                            // are compared but not expanded further, and a sequence missing from
                            // m_dicMonitorSequence is skipped.
                            if (m_dicMonitorSequence.ContainsKey(wlItem.m_MonitorItemUuid))
                            {
                                MonitorSequence ms = m_dicMonitorSequence[wlItem.m_MonitorItemUuid].DeepCopy();
                                foreach (MonitorSequence.MonitorSequenceItem mSequenceItem in ms.m_lstMonitorSequenceItem)
                                {
                                    if (nMonitorItemUuid == mSequenceItem.m_MonitorLayoutUuid)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                        else if (wlItem.m_nMonitorItemType == MONITOR_ITEM_TYPE.MONITOR_EVENT_SPOT)
                        {
                            // A monitor spot matches when any of its events names the searched
                            // monitor layout.
                            if (m_dicMonitorSpot.ContainsKey(wlItem.m_MonitorItemUuid))
                            {
                                MonitorSpot mspot = m_dicMonitorSpot[wlItem.m_MonitorItemUuid].DeepCopy();
                                foreach (MonitorSpot.MonitorSpotEvent mspotEventItem in mspot.m_lstMonitorSpotEvent)
                                {
                                    if (mspotEventItem.m_MonitorLayoutUuid == nMonitorItemUuid)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        #region Get
        /// <summary>
        /// SiteTable를 얻어오는 메소드
        /// </summary>
        /// <param name="guid">찾을 SiteUuid</param>
        /// <returns></returns>
        public SiteTable GetSiteTable(Guid guid)
        {
            // The lookup and DeepCopy both run while m_dicSiteTableLock is held, so a writer
            // holding the same lock cannot change the entry between the two steps.
            lock (m_dicSiteTableLock)
            {
                if (m_dicSiteTable.ContainsKey(guid))
                {
                    return m_dicSiteTable[guid].DeepCopy();
                }

                // null means no site table is registered for this Uuid; callers must check for it.
                return null;
            }
        }

        /// <summary>
        /// LayoutTable를 얻어오는 메소드
        /// </summary>
        /// <param name="guid">찾을 SiteUuid</param>
        /// <returns></returns>
        public LayoutTable GetLayoutTable(Guid guid)
        {
            lock (m_dicLayoutAssignLock)
            {
                // Keyed by the given Uuid in m_dicLayoutAssign; a miss returns null, as in
                // GetSiteTable.
                if (m_dicLayoutAssign.ContainsKey(guid))
                {
                    return m_dicLayoutAssign[guid].DeepCopy();
                }

                return null;
            }
        }

        /// <summary>
        /// On first call with no server set, creates a ManagementServer with Guid.Empty
        /// identifiers, then returns m_MGMTServer.Copy() rather than the stored object.
        /// </summary>
        public ManagementServer GetMGMTServer() { if (m_MGMTServer == null) m_MGMTServer = new ManagementServer(Guid.Empty, Guid.Empty); return m_MGMTServer.Copy(); }
        #endregion
    }
}
