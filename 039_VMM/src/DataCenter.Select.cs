/*
 * Answers queries against the DataCenter's in-memory dictionaries, which are keyed by Guid and
 * hold sites, devices, walls, layouts, spots, sequences, user groups and cameras. SelectItemList
 * and the two SelectItem overloads pick a dictionary from a channel or configuration type enum and
 * return either the whole collection or one entry, with null for an unknown type or key. The
 * SelectAll methods gather related objects into one flat BaseObj list, following ParentUuid links
 * or, for SelectAllItems, the layout and site tables of the first user group. Some kinds come back
 * through DeepCopy or Copy, while others are the stored instances themselves. None of the shown
 * methods add entries to or remove entries from the dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VMM
{
    public partial class DataCenter : Model.IDataCenter
    {
        #region Select...
        /// <summary>
        /// Returns one of two shapes as a plain object: a List&lt;BaseConfig&gt; when type equals
        /// "list", and a Dictionary&lt;Guid, BaseConfig&gt; for any other string, so callers must
        /// cast to the shape they asked for. Only the dictionary path filters out the Guid.Empty
        /// key. For example, if user groups are stored under Guid.Empty and two other keys, the
        /// list holds three entries and the dictionary holds two. An unsupported type returns null.
        /// </summary>
        public System.Object SelectItemList(CommonLib.Channels.CONFIGURATION_TYPE UnitType, string type = "list")
        {
            // Both containers are created fresh on each call, but only one is filled and returned,
            // so each caller gets its own collection even when the elements are shared.
            List<CommonLib.Channels.BaseConfig> result = new List<CommonLib.Channels.BaseConfig>();
            Dictionary<System.Guid, CommonLib.Channels.BaseConfig> resultMap = new Dictionary<Guid, CommonLib.Channels.BaseConfig>();
            switch (UnitType)
            {
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIGURATION_TYPE_FEDERATION_SITE_INFO:
                    {
                        // Federation sites, and user groups in the next case, are returned as the
                        // stored objects, not copies.
                        if (type == "list")
                        {
                            foreach (var item in m_dicFederationSite)
                            {
                                result.Add(item.Value);
                            }
                            return result;
                        }
                        else
                        {
                            // Add cannot throw on a duplicate key here, because the keys come from
                            // a source dictionary and are already unique.
                            foreach (var item in m_dicFederationSite.Where(x => x.Key != Guid.Empty))
                            {
                                resultMap.Add(item.Key, item.Value);
                            }
                            return resultMap;
                        }
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIGURATION_TYPE_USER_GROUP:
                    {
                        if (type == "list")
                        {
                            foreach (var item in m_dicUserGroup)
                            {
                                result.Add(item.Value);
                            }
                            return result;
                        }
                        else
                        {
                            foreach (var item in m_dicUserGroup.Where(x => x.Key != Guid.Empty))
                            {
                                resultMap.Add(item.Key, item.Value);
                            }
                            return resultMap;
                        }
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_WALLLAYOUT:
                    {
                        if (type == "list")
                        {
                            // From this case on, every element is passed through DeepCopy before
                            // it is returned, unlike in the first two cases.
                            foreach (var item in m_dicWallLayout)
                            {
                                result.Add(item.Value.DeepCopy());
                            }
                            return result;
                        }
                        else
                        {
                            foreach (var item in m_dicWallLayout.Where(x => x.Key != Guid.Empty))
                            {
                                resultMap.Add(item.Key, item.Value.DeepCopy());
                            }
                            return resultMap;
                        }
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_VIDEOWALL_SEQUENCE:
                    {
                        if (type == "list")
                        {
                            foreach (var item in m_dicWallSequence)
                            {
                                result.Add(item.Value.DeepCopy());
                            }
                            return result;
                        }
                        else
                        {
                            foreach (var item in m_dicWallSequence.Where(x => x.Key != Guid.Empty))
                            {
                                resultMap.Add(item.Key, item.Value.DeepCopy());
                            }
                            return resultMap;
                        }
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_WALLSPOT:
                    {
                        if (type == "list")
                        {
                            foreach (var item in m_dicWallSpot)
                            {
                                result.Add(item.Value.DeepCopy());
                            }
                            return result;
                        }
                        else
                        {
                            foreach (var item in m_dicWallSpot.Where(x => x.Key != Guid.Empty))
                            {
                                resultMap.Add(item.Key, item.Value.DeepCopy());
                            }
                            return resultMap;
                        }
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIGURATION_TYPE_MONITOR_LAYOUT:
                    {
                        if (type == "list")
                        {
                            foreach (var item in m_dicMonitorLayout)
                            {
                                result.Add(item.Value.DeepCopy());
                            }
                            return result;
                        }
                        else
                        {
                            foreach (var item in m_dicMonitorLayout.Where(x => x.Key != Guid.Empty))
                            {
                                resultMap.Add(item.Key, item.Value.DeepCopy());
                            }
                            return resultMap;
                        }
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_MONITORSPOT:
                    {
                        if (type == "list")
                        {
                            foreach (var item in m_dicMonitorSpot)
                            {
                                result.Add(item.Value.DeepCopy());
                            }
                            return result;
                        }
                        else
                        {
                            foreach (var item in m_dicMonitorSpot.Where(x => x.Key != Guid.Empty))
                            {
                                resultMap.Add(item.Key, item.Value.DeepCopy());
                            }
                            return resultMap;
                        }
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_TILESPOT:
                    {
                        if (type == "list")
                        {
                            foreach (var item in m_dicTileSpot)
                            {
                                result.Add(item.Value.DeepCopy());
                            }
                            return result;
                        }
                        else
                        {
                            foreach (var item in m_dicTileSpot.Where(x => x.Key != Guid.Empty))
                            {
                                resultMap.Add(item.Key, item.Value.DeepCopy());
                            }
                            return resultMap;
                        }
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_MONITOR_SEQUENCE:
                    {
                        if (type == "list")
                        {
                            foreach (var item in m_dicMonitorSequence)
                            {
                                result.Add(item.Value.DeepCopy());
                            }
                            return result;
                        }
                        else
                        {
                            foreach (var item in m_dicMonitorSequence.Where(x => x.Key != Guid.Empty))
                            {
                                resultMap.Add(item.Key, item.Value.DeepCopy());
                            }
                            return resultMap;
                        }
                    }
                // An unlisted configuration type yields null rather than an empty collection, so
                // callers must check for null.
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Ignores both arguments and always returns null.
        /// </summary>
        public System.Object SelectItemsListByParentUID(CommonLib.UNIT_TYPE UnitType, UInt32 ParentUID)
        {
            return null;
        }
        /// <summary>
        /// Looks up one entry by Guid in the dictionary chosen by channel type; a missing key and
        /// an unlisted type both give null. Site, device, camera and alarm entries are returned as
        /// stored, while VMS entries go through Copy and decoders and walls go through DeepCopy.
        /// </summary>
        public CommonLib.BaseObj SelectItem(CommonLib.CHANNEL_TYPE ChannelType, System.Guid Uuid)
        {
            switch (ChannelType)
            {
                case CommonLib.CHANNEL_TYPE.CHANNEL_TYPE_SITE:
                    {
                        return this.m_dicSite.ContainsKey(Uuid) ? this.m_dicSite[Uuid] : null;
                    }
                case CommonLib.CHANNEL_TYPE.CHANNEL_TYPE_VMS:
                    {
                        // VMS entries use Copy rather than DeepCopy, unlike decoders and walls.
                        return this.m_dicVmg.ContainsKey(Uuid) ? this.m_dicVmg[Uuid].Copy() : null;
                    }
                case CommonLib.CHANNEL_TYPE.CHANNEL_TYPE_DECODER:
                    {
                        return this.m_dicDecoder.ContainsKey(Uuid) ? this.m_dicDecoder[Uuid].DeepCopy() : null;
                    }
                case CommonLib.CHANNEL_TYPE.CHANNEL_TYPE_VIDEO_WALL:
                    {
                        return this.m_dicWallDevice.ContainsKey(Uuid) ? this.m_dicWallDevice[Uuid].DeepCopy() : null;
                    }
                case CommonLib.CHANNEL_TYPE.CHANNEL_TYPE_DEVICE:
                    {
                        return this.m_dicDevice.ContainsKey(Uuid) ? this.m_dicDevice[Uuid] : null;
                    }
                case CommonLib.CHANNEL_TYPE.CHANNELTYPE_CAMERA:
                    {
                        return this.m_dicCamera.ContainsKey(Uuid) ? this.m_dicCamera[Uuid] : null;
                    }
                case CommonLib.CHANNEL_TYPE.CHANNELTYPE_ALARM_IN:
                    {
                        return this.m_dicAlarmIn.ContainsKey(Uuid) ? this.m_dicAlarmIn[Uuid] : null;
                    }
                case CommonLib.CHANNEL_TYPE.CHANNELTYPE_ALARM_OUT:
                    {
                        return this.m_dicAlarmOut.ContainsKey(Uuid) ? this.m_dicAlarmOut[Uuid] : null;
                    }
                default:
                    break;
            }
            return null;
        }
        /// <summary>
        /// Configuration-type counterpart of the overload above, covering the same kinds as
        /// SelectItemList. It returns federation sites and user groups as stored, deep-copies the
        /// rest, and returns null for a missing key or any other type. Unlike the dictionary form
        /// of SelectItemList, it does not filter out Guid.Empty, so an entry stored under that key
        /// can be fetched here.
        /// </summary>
        public CommonLib.BaseObj SelectItem(CommonLib.Channels.CONFIGURATION_TYPE ConfigType, System.Guid Uuid)
        {
            switch (ConfigType)
            {
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIGURATION_TYPE_FEDERATION_SITE_INFO:
                    {
                        return m_dicFederationSite.ContainsKey(Uuid) ? m_dicFederationSite[Uuid] : null;
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIGURATION_TYPE_USER_GROUP:
                    {
                        return this.m_dicUserGroup.ContainsKey(Uuid) ? this.m_dicUserGroup[Uuid] : null;
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_WALLLAYOUT:
                    {
                        return this.m_dicWallLayout.ContainsKey(Uuid) ? this.m_dicWallLayout[Uuid].DeepCopy() : null;
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_VIDEOWALL_SEQUENCE:
                    {
                        return this.m_dicWallSequence.ContainsKey(Uuid) ? this.m_dicWallSequence[Uuid].DeepCopy() : null;
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_WALLSPOT:
                    {
                        return this.m_dicWallSpot.ContainsKey(Uuid) ? this.m_dicWallSpot[Uuid].DeepCopy() : null;
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_MONITOR_SEQUENCE:
                    {
                        return this.m_dicMonitorSequence.ContainsKey(Uuid) ? this.m_dicMonitorSequence[Uuid].DeepCopy() : null;
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIGURATION_TYPE_MONITOR_LAYOUT:
                    {
                        return this.m_dicMonitorLayout.ContainsKey(Uuid) ? this.m_dicMonitorLayout[Uuid].DeepCopy() : null;
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_MONITORSPOT:
                    {
                        return this.m_dicMonitorSpot.ContainsKey(Uuid) ? this.m_dicMonitorSpot[Uuid].DeepCopy() : null;
                    }
                case CommonLib.Channels.CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_TILESPOT:
                    {
                        return this.m_dicTileSpot.ContainsKey(Uuid) ? this.m_dicTileSpot[Uuid].DeepCopy() : null;
                    }
            }
            return null;
        }
        #endregion
        #region ...All...
        /// <summary>
        /// Returns null when the VMG Guid is unknown. Otherwise it returns a list whose first
        /// element is that VMG, followed by every wall device and then every decoder whose
        /// ParentUuid equals it. For example, a VMG with one wall and two decoders yields four
        /// elements in that order. Within each group, the order follows dictionary enumeration.
        /// </summary>
        public List<CommonLib.BaseObj> SelectAllItemsOfVMG(Guid VmgUuid)
        {
            if (!this.m_dicVmg.ContainsKey(VmgUuid))
            {
                return null;
            }
            List<CommonLib.BaseObj> result = new List<CommonLib.BaseObj>();
            // The VMG is added as the stored instance, whereas SelectItem returns a Copy of it.
            result.Add(this.m_dicVmg[VmgUuid]);
            var WallList = this.m_dicWallDevice.Where(x => x.Value.ParentUuid == VmgUuid);
            foreach (var item in WallList)
            {
                result.Add(item.Value.DeepCopy());
            }
            // Decoders are added as stored instances, whereas the walls above are deep-copied and
            // SelectItem deep-copies decoders.
            var DecoderList = this.m_dicDecoder.Where(x => x.Value.ParentUuid == VmgUuid);
            foreach (var item in DecoderList)
            {
                result.Add(item.Value);
            }
            return result;
        }
        /// <summary>
        /// Returns null for an unknown wall. Otherwise the list starts with a deep copy of the
        /// wall, followed by each wall layout whose ParentUuid matches it. These layouts are added
        /// as the stored objects, not the DeepCopy results that SelectItemList returns. A wall with
        /// no layouts gives a one-element list.
        /// </summary>
        public List<CommonLib.BaseObj> SelectAllItemsOfWall(Guid WallUuid)
        {
            if (!this.m_dicWallDevice.ContainsKey(WallUuid))
                return null;

            List<CommonLib.BaseObj> result = new List<CommonLib.BaseObj>();
            result.Add(this.m_dicWallDevice[WallUuid].DeepCopy());
            var LayoutList = this.m_dicWallLayout.Where(x => x.Value.ParentUuid == WallUuid);
            foreach (var item in LayoutList)
            {
                result.Add(item.Value);
            }
            return result;
        }
        /// <summary>
        /// Builds one flat list in a fixed order: sites, user groups, federation sites, the first
        /// group's monitor layouts, VMGs, decoders, device entries, walls, and then the first
        /// group's cameras.
        /// </summary>
        public List<CommonLib.BaseObj> SelectAllItems()
        {
            List<CommonLib.BaseObj> result = new List<CommonLib.BaseObj>();

            // The current group is taken to be the first value in m_dicUserGroup. With no user
            // groups at all, there is no current group and no layouts or cameras are added.
            List<CommonLib.Channels.UserGroup> userGroupList = new List<CommonLib.Channels.UserGroup>(m_dicUserGroup.Values);
            CommonLib.Channels.UserGroup userGroup = userGroupList.FirstOrDefault();
            // Guid.Empty here only marks the case with no group. The Guid is passed to
            // GetSiteTable only when userGroup is non-null, so Guid.Empty never reaches it.
            Guid currentUserUuid = userGroup != null ? userGroup.Uuid : Guid.Empty;

            // 사이트를 정렬후 추가
            Dictionary<Guid, CommonLib.Channels.Site> dicSite = m_dicSite.OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value);
            // Sites are ordered by Guid key, rebuilt into a dictionary, and that dictionary's
            // values are appended. Federation sites below follow the same pattern.
            result.AddRange(new List<CommonLib.Channels.Site>(dicSite.Values));

            // User groups are appended in their dictionary's own order, without sorting.
            result.AddRange(userGroupList);

            // 연합 사이트를 정렬후 추가
            Dictionary<Guid, CommonLib.Channels.FederationSiteInfo> dicFederationSite = m_dicFederationSite.OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value);
            result.AddRange(new List<CommonLib.Channels.FederationSiteInfo>(dicFederationSite.Values));

            // A monitor layout is included only if the first group has an entry in
            // m_dicLayoutAssign and that entry's LayoutTable returns a node for the layout's Uuid.
            // Included layouts are deep copies. With no group, or no assignment for it, no layouts
            // are added.
            List<CommonLib.Channels.Layout> LayoutList = new List<CommonLib.Channels.Layout>();
            foreach (var Layout in m_dicMonitorLayout)
            {
                // The group and assignment checks do not depend on the layout, so they give the
                // same answer on every pass.
                if (userGroup != null && m_dicLayoutAssign.ContainsKey(userGroup.Uuid))
                {
                    CommonLib.Channels.LayoutTable table = m_dicLayoutAssign[userGroup.Uuid];
                    if (table.GetNode(Layout.Value.Uuid) != null)
                    {
                        LayoutList.Add(Layout.Value.DeepCopy());
                    }
                }
            }
            result.AddRange(LayoutList);

            result.AddRange(new List<CommonLib.Channels.Vmg>(m_dicVmg.Values));
            result.AddRange(new List<CommonLib.Channels.DecoderServer>(m_dicDecoder.Values));
            // m_dicDevice values are added as Recorder entries, as stored instances like the VMGs
            // and decoders.
            result.AddRange(new List<CommonLib.Channels.Recorder>(m_dicDevice.Values));

            // Walls are the only devices in this list that are deep-copied.
            foreach (var Wall in m_dicWallDevice.Values)
            {
                result.Add(Wall.DeepCopy());
            }

            List<CommonLib.Channels.Camera> cameraList = new List<CommonLib.Channels.Camera>();
            // The site table comes from GetSiteTable for the first group's Guid.
            CommonLib.Channels.SiteTable siteTable = userGroup != null ? GetSiteTable(currentUserUuid) : null;
            if (siteTable != null)
            {
                // Only entries whose channel type is camera and whose Uuid exists in m_dicCamera
                // become results, in site-table order. Camera entries missing from m_dicCamera are
                // skipped, and a Uuid listed twice is added twice.
                foreach (var item in siteTable.List)
                {
                    if (item.m_nChannelType == CommonLib.CHANNEL_TYPE.CHANNELTYPE_CAMERA)
                    {
                        if (this.m_dicCamera.ContainsKey(item.m_Uuid))
                        {
                            cameraList.Add(m_dicCamera[item.m_Uuid]);
                        }
                    }
                }
            }
           
            // Cameras are appended last, as the stored instances.
            result.AddRange(cameraList);

            return result;
        }
        /// <summary>
        /// VmgUuid에 해당하는 비디오월 아이템 얻기
        /// </summary>
        public CommonLib.BaseUnit SelectWallDeviceFromVMGUID(Guid VmgUuid)
        {
            // An unknown VMG and a VMG with no wall both return null. When several walls share the
            // VMG as parent, only the first in dictionary enumeration order is returned, as a deep
            // copy.
            if (m_dicVmg.ContainsKey(VmgUuid))
            {
                // FirstOrDefault on a sequence of KeyValuePair values gives a default pair rather
                // than null when nothing matches, so the test is on that pair's Value.
                if (this.m_dicWallDevice.Where(x => x.Value.ParentUuid == VmgUuid).FirstOrDefault().Value != null)
                {
                    // The same predicate is evaluated again with First, which cannot throw here
                    // because the check above already found a match.
                    return m_dicWallDevice.First(x => x.Value.ParentUuid == VmgUuid).Value.DeepCopy();
                }
                return null;
            }
            return null;
        }
        #endregion
    }
}
