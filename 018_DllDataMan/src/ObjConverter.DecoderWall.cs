using System;

using CommonLib;
using CommonLib.Channels;
using CommonLib.Channels.Entities;

namespace DllDataMan
{
    public partial class ObjConverter
    {
        #region Convert to Object
        // ConvertWallMonitor .. ConvertTileSpot repeat the converters of ObjConverter.VideoWall.cs
        // (ConvertStubModelTo*, which also null-check the ids); one copy is built, callers use those.
#if OBJCONVERTER_REPEATED_CONVERTERS

        /// <summary>
        /// Builds a WallMonitor from a channel stub. Only null is checked on the guid fields, so an
        /// empty or malformed guid string makes new Guid throw FormatException. Null text fields
        /// become "".
        /// </summary>
        public static WallMonitor ConvertWallMonitor(WebServiceStubDll.ChannelStubModel channel) 
        {
            WallMonitor c = new WallMonitor(Guid.Empty, Guid.Empty);
            c.Uuid = channel.guid != null ? new Guid(channel.guid) : Guid.Empty;
            c.ParentUuid = channel.parentGuid != null ? new Guid(channel.parentGuid) : Guid.Empty;

            c.ChannelType = (CHANNEL_TYPE)channel.type;
            c.Name = channel.name != null ? channel.name : "";
            c.Name2 = channel.name2 != null ? channel.name2 : "";
            c.Description = channel.description != null ? channel.description : "";
            c.Order = (ulong)channel.ordering;
            c.PeerAddress = channel.peerAddress != null ? channel.peerAddress : "";
            c.Disable = channel.disable;
            c.Extension = channel.extension;
            c.ExtUuid = channel.externalId != null ? channel.externalId : "";
            c.Capability = (ENTITY_CAPABILITY)channel.capability;

            c.ChannelSubType = (CommonLib.Channels.CHANNEL_SUB_TYPE)channel.subType;
            if (channel.EntityList != null)
            {
                foreach (WebServiceStubDll.EntityStubModel entity in channel.EntityList)
                {
                    // Entities with a null or empty guid are skipped rather than rejected, so the
                    // resulting list can be shorter than EntityList.
                    if(!string.IsNullOrEmpty(entity.guid) )
                        c.m_lstEntity.Add(new Guid(entity.guid), (ENTITY_TYPE)entity.type);
                }
            }

            // Without an svmChannel block, the decoder fields keep the values the constructor gave
            // them.
            if (channel.svmChannel is not null) 
            {
                c.m_DecoderUuid = channel.svmChannel.decoderGuid != null ? new Guid(channel.svmChannel.decoderGuid) : Guid.Empty;
                c.m_DecoderMonitorUuid = channel.svmChannel.decoderMonitorGuid != null ? new Guid(channel.svmChannel.decoderMonitorGuid) : Guid.Empty;
                // These casts to uint are unchecked by default, so a negative index from the stub
                // wraps to a large value instead of throwing.
                c.m_nDecoderMonitorIndex = (uint)channel.svmChannel.decoderMonitorIndex;
                c.m_nWallMonitorIndex = (uint)channel.svmChannel.wallMonitorIndex;
                c.m_nSourceIndex = (uint)channel.svmChannel.sourceIndex;
                c.m_strSourceName = channel.svmChannel.sourceName != null ? channel.svmChannel.sourceName : "";
                c.m_nMonitorSourceType = (SVM_DEVICE_TYPE)channel.svmChannel.monitorSourceType;
            }

            return c;
        }

        /// <summary>
        /// Unlike the channel converters, this one treats both null and "" as a missing id and maps
        /// them to Guid.Empty.
        /// </summary>
        public static WallLayout ConvertWallLayout(WebServiceStubDll.WallLayoutStubModel layoutModel)
        {
            WallLayout c = new WallLayout(Guid.Empty, Guid.Empty);
            c.Uuid = layoutModel.UID != null && layoutModel.UID != "" ? new Guid(layoutModel.UID) : Guid.Empty;
            c.ParentUuid = layoutModel.ParentUID != null && layoutModel.ParentUID != "" ? new Guid(layoutModel.ParentUID) : Guid.Empty;
            // A layout's parent is its wall, so the wall uuid is copied from ParentUuid rather
            // than read separately.
            c.m_WallUuid = c.ParentUuid;

            c.Name = layoutModel.Name != null ? layoutModel.Name : "";
            c.Description = layoutModel.Description != null ? layoutModel.Description : "";
            c.m_nWallLayoutType = (WALL_LAYOUT_TYPE)layoutModel.LayoutType;
            c.m_strWallPattern = layoutModel.Pattern != null ? layoutModel.Pattern : "";

            if (layoutModel.AdditionalInfoList != null)
            {
                foreach (WebServiceStubDll.AdditionalInfoStubModel info in layoutModel.AdditionalInfoList)
                {
                    // Keys are matched exactly and are case sensitive. Unknown keys are ignored,
                    // and a repeated key overwrites the earlier value.
                    if (info.Key == "usergroup_id")
                    {
                        // There is no empty check here, so a usergroup_id value that is not guid
                        // text throws and aborts the whole conversion.
                        c.m_UserGroupUuid = new Guid(info.Value);
                    }                        
                    else if (info.Key == "row")
                    {
                        // When parsing fails, TryParse writes 0 into the field, so a bad "row"
                        // value silently becomes 0 rather than keeping the old value.
                        UInt32.TryParse(info.Value, out c.m_nRow);
                    }
                    else if (info.Key == "column")
                    {
                        UInt32.TryParse(info.Value, out c.m_nCol);
                    }
                }
            }

            if (layoutModel.LayoutItemList != null)
            {
                foreach (WebServiceStubDll.WallLayoutItemStubModel itemModel in layoutModel.LayoutItemList)
                {
                    WallLayout.WallLayoutItem item = new WallLayout.WallLayoutItem();
                    item.m_nMonitorItemType = (MONITOR_ITEM_TYPE)itemModel.ItemType;
                    
                    // ItemType decides which id field of the item is read: 1 uses LayoutID, 3 uses
                    // SequenceID, and 4 or 5 use SpotID. Every other type gets Guid.Empty, even if
                    // an id is present.
                    if (itemModel.ItemType == 1)
                        item.m_MonitorItemUuid = itemModel.LayoutID != null && itemModel.LayoutID != "" ? new Guid(itemModel.LayoutID) : Guid.Empty;
                    else if (itemModel.ItemType == 3)
                        item.m_MonitorItemUuid = itemModel.SequenceID != null && itemModel.SequenceID != "" ? new Guid(itemModel.SequenceID) : Guid.Empty;
                    else if (itemModel.ItemType == 4 || itemModel.ItemType == 5)
                        item.m_MonitorItemUuid = itemModel.SpotID != null && itemModel.SpotID != "" ? new Guid(itemModel.SpotID) : Guid.Empty;
                    else
                        item.m_MonitorItemUuid = Guid.Empty;

                    // Items are appended in stub order. No sorting or duplicate check is done on
                    // the monitor index.
                    item.m_nWallMonitorIndex = (uint)itemModel.ItemIndex;
                    c.m_lstWallLayoutItem.Add(item);
                }
            }

            return c;
        }

        /// <summary>
        /// Every id here goes straight to new Guid, so UID, ParentUID and each WallLayoutID must be
        /// valid guid text. Null throws ArgumentNullException. Name and Description stay null when
        /// the stub has null, because there is no "" fallback.
        /// </summary>
        public static WallSequence ConvertWallLayoutSeq(WebServiceStubDll.SequenceStubModel sequenceStubModel)
        {
            WallSequence c = new WallSequence(Guid.Empty, Guid.Empty);
            c.Uuid = new Guid(sequenceStubModel.UID);
            c.ParentUuid = new Guid(sequenceStubModel.ParentUID);
            c.m_WallUuid = c.ParentUuid;

            c.Name = sequenceStubModel.Name;
            c.Description = sequenceStubModel.Description;

            if (sequenceStubModel.SequenceItemList != null)
            {
                foreach (WebServiceStubDll.SequenceItemStubModel itemModel in sequenceStubModel.SequenceItemList)
                {
                    WallSequence.WallSequenceItem item = new WallSequence.WallSequenceItem();
                    item.m_WallLayoutUuid = new Guid(itemModel.WallLayoutID);
                    item.m_nDuration = (UInt32)itemModel.Duration;
                    // Order is copied as given. The list keeps stub order, not the order given by
                    // m_nOrder.
                    item.m_nOrder = (UInt32)itemModel.Order;
                    c.m_lstWallSequenceItem.Add(item);
                }
            }

            if (sequenceStubModel.AdditionalInfoList != null)
            {
                foreach (WebServiceStubDll.AdditionalInfoStubModel info in sequenceStubModel.AdditionalInfoList)
                {
                    if (info.Key == "usergroup_id")
                        c.m_UserGroupUuid = new Guid(info.Value);
                }
            }

            return c;
        }

        /// <summary>
        /// Same rules as the wall sequence, except each item refers to a monitor layout through
        /// MonitorLayoutID.
        /// </summary>
        public static MonitorSequence ConvertMonitorLayoutSeq(WebServiceStubDll.SequenceStubModel sequenceStubModel)
        {
            MonitorSequence c = new MonitorSequence(Guid.Empty, Guid.Empty);
            c.Uuid = new Guid(sequenceStubModel.UID);
            c.ParentUuid = new Guid(sequenceStubModel.ParentUID);
            c.m_WallUuid = c.ParentUuid;

            c.Name = sequenceStubModel.Name;
            c.Description = sequenceStubModel.Description;

            if (sequenceStubModel.SequenceItemList != null)
            {
                foreach (WebServiceStubDll.SequenceItemStubModel itemModel in sequenceStubModel.SequenceItemList)
                {
                    MonitorSequence.MonitorSequenceItem item = new MonitorSequence.MonitorSequenceItem();
                    item.m_MonitorLayoutUuid = new Guid(itemModel.MonitorLayoutID);
                    item.m_nDuration = (UInt32)itemModel.Duration;
                    item.m_nOrder = (UInt32)itemModel.Order;
                    c.m_lstMonitorSequenceItem.Add(item);
                }
            }

            if (sequenceStubModel.AdditionalInfoList != null)
            {
                foreach (WebServiceStubDll.AdditionalInfoStubModel info in sequenceStubModel.AdditionalInfoList)
                {
                    if (info.Key == "usergroup_id")
                        c.m_UserGroupUuid = new Guid(info.Value);
                }
            }

            return c;
        }

        /// <summary>
        /// Each event needs valid guid text in WallLayoutID, TargetID and SenderID, or the
        /// conversion throws. For wall spots, TargetID fills the monitor layout uuid.
        /// </summary>
        public static WallSpot ConvertWallSpot(WebServiceStubDll.SpotStubModel spotStubModel)
        {
            WallSpot c = new WallSpot(Guid.Empty, Guid.Empty);
            c.Uuid = new Guid(spotStubModel.UID);
            c.ParentUuid = new Guid(spotStubModel.ParentUID);
            c.m_WallUuid = c.ParentUuid;

            c.Name = spotStubModel.Name;
            c.Description = spotStubModel.Description;

            if (spotStubModel.SpotEventList != null)
            {
                foreach (WebServiceStubDll.SpotEventStubModel eventModel in spotStubModel.SpotEventList)
                {
                    WallSpot.WallSpotEvent item = new WallSpot.WallSpotEvent();
                    item.m_nWallLayoutUuid = new Guid(eventModel.WallLayoutID);
                    item.m_MonitorLayoutUuid = new Guid(eventModel.TargetID);
                    item.m_EventSenderUuid = new Guid(eventModel.SenderID);
                    item.m_nEventSenderType = (SPOT_EVENT_SENDER_TYPE)eventModel.SenderType;
                    // If EventFlag does not parse as a UInt64, the flag becomes 0, which is the
                    // same as no flags set.
                    UInt64.TryParse(eventModel.EventFlag, out item.m_nEventFlag);
                    c.m_lstWallSpotEvent.Add(item);
                }
            }

            if (spotStubModel.AdditionalInfoList != null)
            {
                foreach (WebServiceStubDll.AdditionalInfoStubModel info in spotStubModel.AdditionalInfoList)
                {
                    if (info.Key == "usergroup_id")
                        c.m_UserGroupUuid = new Guid(info.Value);
                    else if (info.Key == "reset_time")
                        UInt32.TryParse(info.Value, out c.m_nResetTime);
                }
            }

            return c;
        }
        /// <summary>
        /// Monitor spots read the monitor layout from MonitorLayoutID, not TargetID as wall spots
        /// do, and take only usergroup_id from the additional info.
        /// </summary>
        public static MonitorSpot ConvertMonitorSpot(WebServiceStubDll.SpotStubModel spotStubModel)
        {
            MonitorSpot c = new MonitorSpot(Guid.Empty, Guid.Empty);
            c.Uuid = new Guid(spotStubModel.UID);
            c.ParentUuid = new Guid(spotStubModel.ParentUID);
            c.m_WallUuid = c.ParentUuid;

            c.Name = spotStubModel.Name;
            c.Description = spotStubModel.Description;

            if (spotStubModel.SpotEventList != null)
            {
                foreach (WebServiceStubDll.SpotEventStubModel eventModel in spotStubModel.SpotEventList)
                {
                    MonitorSpot.MonitorSpotEvent item = new MonitorSpot.MonitorSpotEvent();
                    item.m_MonitorLayoutUuid = new Guid(eventModel.MonitorLayoutID);
                    item.m_EventSenderUuid = new Guid(eventModel.SenderID);
                    item.m_nEventSenderType = (SPOT_EVENT_SENDER_TYPE)eventModel.SenderType;
                    UInt64.TryParse(eventModel.EventFlag, out item.m_nEventFlag);
                    c.m_lstMonitorSpotEvent.Add(item);
                }
            }

            if (spotStubModel.AdditionalInfoList != null)
            {
                foreach (WebServiceStubDll.AdditionalInfoStubModel info in spotStubModel.AdditionalInfoList)
                {
                    if (info.Key == "usergroup_id")
                        c.m_UserGroupUuid = new Guid(info.Value);
                }
            }

            return c;
        }
        /// <summary>
        /// For tile spots, TargetID is read as a camera uuid. Tile items come from SpotItemList,
        /// which the other spot kinds do not read.
        /// </summary>
        public static TileSpot ConvertTileSpot(WebServiceStubDll.SpotStubModel spotStubModel)
        {
            TileSpot c = new TileSpot(Guid.Empty, Guid.Empty);
            c.Uuid = new Guid(spotStubModel.UID);
            c.ParentUuid = new Guid(spotStubModel.ParentUID);
            c.m_WallUuid = c.ParentUuid;

            c.Name = spotStubModel.Name;
            c.Description = spotStubModel.Description;

            if (spotStubModel.SpotEventList != null)
            {
                foreach (WebServiceStubDll.SpotEventStubModel eventModel in spotStubModel.SpotEventList)
                {
                    TileSpot.TileSpotEvent item = new TileSpot.TileSpotEvent();
                    item.m_CameraUuid = new Guid(eventModel.TargetID);
                    item.m_EventSenderUuid = new Guid(eventModel.SenderID);
                    item.m_nEventSenderType = (SPOT_EVENT_SENDER_TYPE)eventModel.SenderType;
                    UInt64.TryParse(eventModel.EventFlag, out item.m_nEventFlag);
                    c.m_lstTileSpotEvent.Add(item);
                }
            }

            if (spotStubModel.SpotItemList != null)
            {
                foreach (WebServiceStubDll.SpotItemStubModel itemModel in spotStubModel.SpotItemList)
                {
                    TileSpot.TileSpotItem item = new TileSpot.TileSpotItem();
                    item.m_nMonitorNumber = (UInt32)itemModel.MonitorNum;
                    item.m_nTilePatternID = (UInt32)itemModel.PatternID;
                    // Order is stored as int here, unlike the UInt32 order used in sequence items.
                    item.m_nOrder = (int)itemModel.Order;
                    c.m_lstTileSpotItem.Add(item);
                }

            }

            if (spotStubModel.AdditionalInfoList != null)
            {
                foreach (WebServiceStubDll.AdditionalInfoStubModel info in spotStubModel.AdditionalInfoList)
                {
                    if (info.Key == "usergroup_id")
                    {
                        c.m_UserGroupUuid = new Guid(info.Value);
                    }
                    else if (info.Key == "tile_pattern_id")
                    {
                        // The value starts at 0 and TryParse also yields 0 on failure, so a bad
                        // tile_pattern_id becomes LAYOUT_PATTERN value 0. The number is cast
                        // without checking that it is a defined enum member.
                        var layoutPatternType = 0u;
                        UInt32.TryParse(info.Value, out layoutPatternType);
                        c.m_nLayoutPattern = (LAYOUT_PATTERN)layoutPatternType;
                    }      
                }
            }
         

            return c;
        }

#endif
        /// <summary>
        /// networkInfo is handed to ConvertNetworkInfo as it is. svmComponent is dereferenced
        /// without a null check, so a component stub must always carry it.
        /// </summary>
        public static DecoderServer ConvertDecoderServer(WebServiceStubDll.ComponentStubModel component)
        {
            DecoderServer c = new DecoderServer();
            // Here the parent is taken from serverGuid, not from a parentGuid field.
            c.Uuid = component.guid != null ? new Guid(component.guid) : Guid.Empty;
            c.ParentUuid = component.serverGuid != null ? new Guid(component.serverGuid) : Guid.Empty;

            c.ChannelType = (CommonLib.CHANNEL_TYPE)component.type;
            c.Name = component.name != null ? component.name : "";
            c.Name2 = component.name2 != null ? component.name2 : "";
            c.Description = component.description != null ? component.description : "";
            c.Order = (ulong)component.ordering;
            c.PeerAddress = component.peerAddress != null ? component.peerAddress : "";
            c.Disable = component.disable;
            c.Extension = component.extension;
            c.ExtUuid = component.externalId != null ? component.externalId : "";
            c.Capability = (ENTITY_CAPABILITY)component.capability;
            c.NetInfo = ConvertNetworkInfo(component.networkInfo);

            c.m_nActiveMonitorCnt = (int)component.svmComponent.activeMonitorCnt;
            c.m_UserGroupUuid = component.svmComponent.userGroupGuid != null ? new Guid(component.svmComponent.userGroupGuid) : Guid.Empty;
            c.m_strPCSpec = component.svmComponent.pcSpec != null ? component.svmComponent.pcSpec : "";
            c.m_nDecoderType = (DECODER_TYPE)component.svmComponent.decoderType;
            c.m_nMaxMonitorCnt = (int)component.svmComponent.maxMonitorCnt;
            c.m_nDisplayOSD = (DISPLAY_OSD_TYPE)component.svmComponent.displayOSD;
            c.m_nTilePatternCap = (int)component.svmComponent.tilePatternCap;
            c.m_nUseIFrame = (int)component.svmComponent.useIFrame;
            c.m_nUseLowResolution = (int)component.svmComponent.useLowResolution;
            c.m_nVideoBuffer = (int)component.svmComponent.videoBuffer;
            // The CUDA capability and the CUDA usage setting are kept as separate flags, and both
            // are copied as given.
            c.m_bCudaDecoderCap = component.svmComponent.cudaDecoderCap;
            c.m_bUseCudaDecoder = component.svmComponent.useCudaDecoder;
            c.m_nCudaDecoderChannel = (int)component.svmComponent.cudaDecoderChannel;

            return c;
        }

        #endregion
        #region Convert to Stub

        /// <summary>
        /// The base fields are filled by ConvertBaseUnit first. Then the decoder fields are written
        /// into a new svmChannel, which replaces any svmChannel left by that call.
        /// </summary>
        public static WebServiceStubDll.ChannelStubModel convert(DecoderMonitor decoderMonitor)
        {
            WebServiceStubDll.ChannelStubModel channel = new WebServiceStubDll.ChannelStubModel();
            ConvertBaseUnit(ref channel, decoderMonitor);

            channel.svmChannel = new WebServiceStubDll.VmChannelStubModel();
            // Guid.ToString gives the 36-character hyphenated form, so a round trip through
            // ConvertDecoderMonitor parses it back to the same value.
            channel.svmChannel.decoderGuid = decoderMonitor.m_DecoderServerUuid.ToString();
            channel.svmChannel.decoderMonitorIndex = decoderMonitor.m_nDecoderMonitorIndex;
            channel.svmChannel.activated = decoderMonitor.m_bActivated;

            // oid gets 20 characters drawn from this 16-character hex alphabet, appended to
            // whatever value oid already had after ConvertBaseUnit. A string null concatenates as
            // "", so a null oid yields exactly 20 characters.
            string word = "ABCDEF0123456789";
            char[] chars = word.ToCharArray();
            for (int i = 0; i < 20; i++)
            {
                channel.oid = channel.oid + chars[rd.Next(0, chars.Length - 1)];
            }

            return channel;
        }

        /// <summary>
        /// This is the inverse of convert(DecoderMonitor). Only null guids fall back to Guid.Empty,
        /// and activated and the monitor index are read only when svmChannel exists.
        /// </summary>
        public static CommonLib.Channels.DecoderMonitor ConvertDecoderMonitor(WebServiceStubDll.ChannelStubModel channel)
        {
            DecoderMonitor c = new DecoderMonitor(Guid.Empty, Guid.Empty);
            c.Uuid = channel.guid != null ? new Guid(channel.guid) : Guid.Empty;
            c.ParentUuid = channel.parentGuid != null ? new Guid(channel.parentGuid) : Guid.Empty;

            c.ChannelType = (CHANNEL_TYPE)channel.type;
            c.Name = channel.name != null ? channel.name : "";
            c.Name2 = channel.name2 != null ? channel.name2 : "";
            c.Description = channel.description != null ? channel.description : "";
            c.Order = (ulong)channel.ordering;
            c.PeerAddress = channel.peerAddress != null ? channel.peerAddress : "";
            c.Disable = channel.disable;
            c.Extension = channel.extension;
            c.ExtUuid = channel.externalId != null ? channel.externalId : "";
            c.Capability = (ENTITY_CAPABILITY)channel.capability;

            c.ChannelSubType = (CommonLib.Channels.CHANNEL_SUB_TYPE)channel.subType;
            if (channel.EntityList != null)
            {
                foreach (WebServiceStubDll.EntityStubModel entity in channel.EntityList)
                {
                    if (!string.IsNullOrEmpty(entity.guid))
                        c.m_lstEntity.Add(new Guid(entity.guid), (ENTITY_TYPE)entity.type);
                }
            }

            if (channel.svmChannel is not null)
            {
                c.m_DecoderServerUuid = channel.svmChannel.decoderGuid != null ? new Guid(channel.svmChannel.decoderGuid) : Guid.Empty;
                c.m_nDecoderMonitorIndex = (uint)channel.svmChannel.decoderMonitorIndex;
                c.m_bActivated = channel.svmChannel.activated;
            }

            return c;
        }

        /// <summary>
        /// This writes back every svmChannel field that ConvertWallMonitor reads. Unlike the
        /// decoder monitor and wall converters, it does not generate an oid.
        /// </summary>
        public static WebServiceStubDll.ChannelStubModel convert(WallMonitor wallMonitor)
        {
            WebServiceStubDll.ChannelStubModel channel = new WebServiceStubDll.ChannelStubModel();
            ConvertBaseUnit(ref channel, wallMonitor);

            channel.svmChannel = new WebServiceStubDll.VmChannelStubModel();
            channel.svmChannel.decoderGuid = wallMonitor.m_DecoderUuid.ToString();
            channel.svmChannel.decoderMonitorIndex = wallMonitor.m_nDecoderMonitorIndex;
            channel.svmChannel.wallMonitorIndex = wallMonitor.m_nWallMonitorIndex;
            // The decoder monitor uuid is written as a string even when it is Guid.Empty, so the
            // reader's null check never applies to stubs built here.
            channel.svmChannel.decoderMonitorGuid = wallMonitor.m_DecoderMonitorUuid.ToString();
            channel.svmChannel.sourceIndex = wallMonitor.m_nSourceIndex;
            channel.svmChannel.sourceName = wallMonitor.m_strSourceName;
            channel.svmChannel.monitorSourceType = (int)wallMonitor.m_nMonitorSourceType;

            return channel;
        }

        /// <summary>
        /// The wall row count goes into the stub field named lowCount, and the column count goes
        /// into columnCount.
        /// </summary>
        public static WebServiceStubDll.ComponentStubModel convert(VideoWall wall)
        {
            WebServiceStubDll.ComponentStubModel component = new WebServiceStubDll.ComponentStubModel();
            ConvertBaseUnit(ref component, wall);

            // Network info is converted before svmComponent is created. The two are independent,
            // so changing this order has no effect on the result.
            component.networkInfo = ConvertNetworkInfo(wall.NetInfo);
            component.svmComponent = new WebServiceStubDll.VmComponentStubModel();
            component.svmComponent.userGroupGuid = wall.m_UserGroupUuid.ToString();
            component.svmComponent.licenseChannel = wall.m_nLicenseChannel;
            component.svmComponent.wallType = (int)wall.m_nWallType;
            component.svmComponent.lowCount = wall.m_nRow;
            component.svmComponent.columnCount = wall.m_nColumn;
            component.svmComponent.wallPattern = wall.m_strWallPattern;
            component.svmComponent.maxPortCnt = wall.m_nMaxPortCnt;
            component.svmComponent.lastWallModeGuid = wall.m_LastWallModeUuid.ToString();
            component.svmComponent.lastWallModeType = (int)wall.m_LastWallModeType;
            component.svmComponent.wallOsdFlag = wall.m_strWallOsdflag;
            component.svmComponent.osdTextSize = wall.m_nOsdTextSize;
            component.svmComponent.osdIconSize = wall.m_nOsdIconSize;
            component.svmComponent.mapTileSize = wall.m_nMapTileSize;

            // The same 20-character oid generation is used as for decoder monitors. It is appended
            // to any oid that ConvertBaseUnit set.
            string word = "ABCDEF0123456789";
            char[] chars = word.ToCharArray();
            for (int i = 0; i < 20; i++)
            {
                component.oid = component.oid + chars[rd.Next(0, chars.Length - 1)];
            }

            return component;
        }

        #endregion

        #region LogMessage Convert

        /// <summary>
        /// Builds the log stub sent to the central service. The ulong arguments are cast to int
        /// without a check, so a value above int.MaxValue wraps to a negative number.
        /// </summary>
        public static WebServiceStubDll.LogMessageStubModel ConvertLogMessage(ulong log_type, ulong sourceType, Guid uid, Guid device_uid, string class_name, string keyword, string description, string local_time, ulong log_status)
        {
            WebServiceStubDll.LogMessageStubModel messageStubModel = new WebServiceStubDll.LogMessageStubModel();
            messageStubModel.Operation = 161;
            messageStubModel.Type = (int)log_type;
            messageStubModel.SourceType = (int)sourceType;
            messageStubModel.SourceID = uid.ToString();
            messageStubModel.SourceParentID = device_uid.ToString();
            messageStubModel.Classification = class_name;
            messageStubModel.ResultKeyword = keyword;
            messageStubModel.ResultDescription = description;
            // local_time must be integer text that fits in an int. Otherwise int.Parse throws
            // FormatException or OverflowException, and null throws ArgumentNullException.
            messageStubModel.OccurrenceTime = int.Parse(local_time);
            messageStubModel.Status = (int)log_status;

            messageStubModel.MetaInfo = new WebServiceStubDll.LogMessageStubModel.MetaInfoStubModel();
            // The meta element id repeats the device uid that is also sent as SourceParentID.
            messageStubModel.MetaInfo.ElementID = device_uid.ToString();

            return messageStubModel;
        }

        #endregion
    }
}
