/*
 * Converts between web service stub models and the client's video-wall configuration objects, in
 * both directions. The reader methods build a new client object from a component, channel, layout,
 * sequence or spot stub. They turn id strings into Guids with new Guid and replace null strings
 * with empty strings where checked. They also pick known keys such as usergroup_id, row, column,
 * reset_time and tile_pattern_id out of the flat additional-info list. The writer methods build
 * stubs from client objects, putting each id in the field and key that the matching reader looks
 * at, and the private helpers build the parts the writers share. No state is kept between calls,
 * since every method is static and works only on its argument.
 */
using System;

using CommonLib;
using CommonLib.Channels;
using CommonLib.Channels.Entities;

using LogLib;

using WebServiceStubDll;

namespace DllDataMan
{
    public partial class ObjConverter
    {
        #region WebServiceStubModel을 클라이언트Class로 변환
        // Caller는 stub의 SMV 항목 중 필요한 내용만 채워 넘겨줘야 한다.
        public static VideoWall ConvertStubModelToVideoWall(ComponentStubModel component)
        {
            // Built with two empty Guids, after which every identifying field is overwritten from
            // the stub.
            VideoWall video = new VideoWall(Guid.Empty, Guid.Empty);

            // A null id becomes Guid.Empty, but a non-null string must parse as a Guid; new Guid
            // throws FormatException for anything else, including an empty string, and no
            // VideoWall is returned.
            video.Uuid = component.guid != null ? new Guid(component.guid) : Guid.Empty;
            video.ParentUuid = component.parentGuid != null ? new Guid(component.parentGuid) : Guid.Empty;
            // The stub's type goes through uint before becoming CHANNEL_TYPE, and enum casts never
            // check the value, so an unknown number is kept as an undefined CHANNEL_TYPE rather
            // than rejected.
            video.ChannelType = (CHANNEL_TYPE)(uint)component.type;
            // Each null string from the stub becomes an empty string, so the VideoWall never holds
            // null in Name, Name2, Description, PeerAddress or ExtUuid.
            video.Name = component.name != null ? component.name : "";
            video.Name2 = component.name2 != null ? component.name2 : "";
            video.Description = component.description != null ? component.description : "";
            video.Order = (ulong)component.ordering;
            video.PeerAddress = component.peerAddress != null ? component.peerAddress : "";
            video.Disable = component.disable;
            video.Extension = component.extension;
            video.ExtUuid = component.externalId != null ? component.externalId : "";
            video.Capability = (ENTITY_CAPABILITY)component.capability;

            video.NetInfo = ConvertNetworkInfo(component.networkInfo);
            
            // component.svmComponent is dereferenced with no null check, so a stub without it ends
            // here with NullReferenceException before any wall field is set.
            video.m_UserGroupUuid   = component.svmComponent.userGroupGuid != null ? new Guid(component.svmComponent.userGroupGuid) : Guid.Empty;
            video.m_nLicenseChannel = (uint)component.svmComponent.licenseChannel;
            video.m_nWallType       = (WALL_TYPE)(uint)component.svmComponent.wallType;
            // m_nRow is read from the stub field lowCount, and m_nColumn from columnCount.
            video.m_nRow            = (uint)component.svmComponent.lowCount;
            video.m_nColumn         = (uint)component.svmComponent.columnCount;
            video.m_strWallPattern  = component.svmComponent.wallPattern != null ? component.svmComponent.wallPattern : "";
            video.m_nMaxPortCnt     = (uint)component.svmComponent.maxPortCnt;

            // The last wall mode id and its type are read as a pair: a null id gives Guid.Empty
            // while the type is still cast from whatever number the stub holds.
            video.m_LastWallModeUuid = component.svmComponent.lastWallModeGuid != null ? new Guid(component.svmComponent.lastWallModeGuid) : Guid.Empty;
            video.m_LastWallModeType = (WALLMODE)component.svmComponent.lastWallModeType;

            video.m_strWallOsdflag  = component.svmComponent.wallOsdFlag != null ? component.svmComponent.wallOsdFlag : "";
            video.m_nOsdTextSize    = (uint)component.svmComponent.osdTextSize;
            video.m_nOsdIconSize    = (uint)component.svmComponent.osdIconSize;
            video.m_nMapTileSize    = (uint)component.svmComponent.mapTileSize;

            return video;
        }

        // Caller는 stub의 SMV 항목 중 필요한 내용만 채워 넘겨줘야 한다.
        public static WallMonitor ConvertStubModelToWallMonitor(ChannelStubModel channel)
        {
            // Starts from empty ids and then copies the same common unit fields as the VideoWall
            // conversion, plus ChannelSubType from the channel stub.
            WallMonitor monitor = new WallMonitor(Guid.Empty, Guid.Empty);

            monitor.Uuid = channel.guid != null ? new Guid(channel.guid) : Guid.Empty;
            monitor.ParentUuid = channel.parentGuid != null ? new Guid(channel.parentGuid) : Guid.Empty;
            monitor.ChannelType = (CHANNEL_TYPE)(uint)channel.type;
            monitor.Name = channel.name != null ? channel.name : "";
            monitor.Name2 = channel.name2 != null ? channel.name2 : "";
            monitor.Description = channel.description != null ? channel.description : "";
            monitor.Order = (ulong)channel.ordering;
            monitor.PeerAddress = channel.peerAddress != null ? channel.peerAddress : "";
            monitor.Disable = channel.disable;
            monitor.Extension = channel.extension;
            monitor.ExtUuid = channel.externalId != null ? channel.externalId : "";
            monitor.Capability = (ENTITY_CAPABILITY)channel.capability;
            monitor.ChannelSubType = (CHANNEL_SUB_TYPE)channel.subType;

            // A null EntityList adds nothing. Entries whose guid is null or empty are skipped
            // rather than turned into Guid.Empty, so no empty id is added from them.
            if(channel.EntityList != null)
            {
                foreach(EntityStubModel entity in channel.EntityList)
                {
                    if(!String.IsNullOrEmpty(entity.guid))
                    {
                        // Each entity is stored as its Guid with its type, which is cast through
                        // uint into ENTITY_TYPE; a guid string that is non-empty but malformed
                        // still throws FormatException.
                        monitor.m_lstEntity.Add(new Guid(entity.guid), (ENTITY_TYPE)(uint)entity.type);
                    }
                }
            }

            // Unlike the VideoWall conversion, the svm part is optional here. When svmChannel is
            // null, the decoder, index and source fields keep the values the WallMonitor
            // constructor gave them.
            if (channel.svmChannel != null)
            {
                monitor.m_DecoderUuid        = channel.svmChannel.decoderGuid != null ? new Guid(channel.svmChannel.decoderGuid) : Guid.Empty;
                monitor.m_DecoderMonitorUuid = channel.svmChannel.decoderMonitorGuid != null ? new Guid(channel.svmChannel.decoderMonitorGuid) : Guid.Empty;
                monitor.m_nDecoderMonitorIndex  = (uint)channel.svmChannel.decoderMonitorIndex;
                monitor.m_nWallMonitorIndex     = (uint)channel.svmChannel.wallMonitorIndex;
                monitor.m_nSourceIndex          = (uint)channel.svmChannel.sourceIndex;
                monitor.m_strSourceName         = channel.svmChannel.sourceName != null ? channel.svmChannel.sourceName : "";
                monitor.m_nMonitorSourceType    = (SVM_DEVICE_TYPE)channel.svmChannel.monitorSourceType;
            }

            return monitor;
        }

        public static WallLayout ConvertStubModelToWallLayout(WallLayoutStubModel layoutModel)
        {
            // UID and ParentUID are not guarded, so both must be valid Guid strings; new Guid
            // throws ArgumentNullException on null and FormatException on bad text.
            WallLayout wallLayout = new WallLayout(Guid.Empty, Guid.Empty);
            wallLayout.Uuid         = new Guid(layoutModel.UID);
            wallLayout.ParentUuid   = new Guid(layoutModel.ParentUID);
            // m_WallUuid is set from ParentUuid rather than from a stub field of its own, and the
            // reverse convert does not write it, so it is always rebuilt from the parent.
            wallLayout.m_WallUuid   = wallLayout.ParentUuid;
            // Name, Description and Pattern are copied as they are, so a null from the stub stays
            // null here, unlike in the component converters.
            wallLayout.Name         = layoutModel.Name;
            wallLayout.Description  = layoutModel.Description;
            wallLayout.m_nWallLayoutType = (WALL_LAYOUT_TYPE)layoutModel.LayoutType;
            wallLayout.m_strWallPattern = layoutModel.Pattern;
            // Keys other than the three handled below are ignored. If a key repeats, the last
            // entry wins, because each match overwrites the field.
            if(layoutModel.AdditionalInfoList != null)
            {
                foreach (AdditionalInfoStubModel  additionalInfo in layoutModel.AdditionalInfoList)
                {
                    // usergroup_id goes through new Guid and throws on bad text. row and column
                    // use TryParse, which writes straight into m_nRow or m_nCol and stores 0 on
                    // failure: "3" gives 3, while "abc", "-1" or a null value gives 0.
                    if (additionalInfo.Key == "usergroup_id")
                    {
                        // 추가정보중 USERGROUP_ID
                        wallLayout.m_UserGroupUuid = new Guid(additionalInfo.Value);
                    }
                    else if (additionalInfo.Key == "row")
                    {
                        // 추가정보중 LAYOUT행
                        UInt32.TryParse(additionalInfo.Value, out wallLayout.m_nRow);
                    }
                    else if (additionalInfo.Key == "column")
                    {
                        // 추가정보중 LAYOUT열
                        UInt32.TryParse(additionalInfo.Value,out wallLayout.m_nCol);
                    }
                }
            }

            // Each stub item becomes one WallLayoutItem in list order, and a null LayoutItemList
            // adds no items.
            if (layoutModel.LayoutItemList != null)
            {
                foreach (WallLayoutItemStubModel item in layoutModel.LayoutItemList)
                {
                    WallLayout.WallLayoutItem layoutItem = new WallLayout.WallLayoutItem();
                    // The raw ItemType is kept as MONITOR_ITEM_TYPE even when it matches none of
                    // the cases below.
                    layoutItem.m_nMonitorItemType = (MONITOR_ITEM_TYPE)item.ItemType;
                    // ItemType picks the stub field that holds the target id: LIVE reads
                    // MonitorLayoutID, SEQUENCE reads SequenceID, and TILED and MONITOR_SPOT both
                    // read SpotID. The chosen field must hold a valid Guid string, because there
                    // is no null check.
                    if (item.ItemType == (int)MONITOR_ITEM_TYPE.LIVE)
                    {
                        // 단일채널 비디오모니터의 경우
                        layoutItem.m_MonitorItemUuid = new Guid(item.MonitorLayoutID);
                    }
                    else if (item.ItemType == (int)MONITOR_ITEM_TYPE.SEQUENCE)
                    {
                        // Sequence의 경우
                        layoutItem.m_MonitorItemUuid = new Guid(item.SequenceID);
                    }
                    else if (item.ItemType == (int)MONITOR_ITEM_TYPE.TILED || item.ItemType == (int)MONITOR_ITEM_TYPE.MONITOR_SPOT)  // etc 4 Tiled, 5 Spot
                    {
                        // Tiled 또는 SPOT의 경우
                        layoutItem.m_MonitorItemUuid = new Guid(item.SpotID);
                    }
                    else
                    {
                        // Any other item type has no target and gets Guid.Empty, but it still
                        // keeps its type and index and is still added to the list.
                        layoutItem.m_MonitorItemUuid = Guid.Empty;
                    }

                    // ItemIndex becomes the wall monitor index, changed only by the cast to uint.
                    layoutItem.m_nWallMonitorIndex = (uint)item.ItemIndex;
                    wallLayout.m_lstWallLayoutItem.Add(layoutItem);
                } //end Foreach
            }

            return wallLayout;
        }

        public static WallSequence ConvertStubModelToWallSequence(SequenceStubModel sequenceStubModel)
        {
            // Follows the layout conversion: UID and ParentUID must parse as Guids, the parent id
            // is also used as m_WallUuid, and Name and Description keep null.
            WallSequence wallSequence = new WallSequence(Guid.Empty, Guid.Empty);
            wallSequence.Uuid       = new Guid(sequenceStubModel.UID);
            wallSequence.ParentUuid = new Guid(sequenceStubModel.ParentUID);
            wallSequence.m_WallUuid = wallSequence.ParentUuid;
            wallSequence.Name       = sequenceStubModel.Name;
            wallSequence.Description = sequenceStubModel.Description;


            // Items are added in the stub's list order. Their Order value is copied rather than
            // used for sorting, so list position and Order can differ.
            if (sequenceStubModel.SequenceItemList != null)
            {
                foreach (SequenceItemStubModel itemModel in sequenceStubModel.SequenceItemList)
                {
                    WallSequence.WallSequenceItem WallSequenceItem = new WallSequence.WallSequenceItem();

                    // A null WallLayoutID gives Guid.Empty instead of throwing, so an item can
                    // exist without a layout id.
                    WallSequenceItem.m_WallLayoutUuid = (itemModel.WallLayoutID != null) ? new Guid(itemModel.WallLayoutID) : Guid.Empty;
                    WallSequenceItem.m_nDuration = (uint)itemModel.Duration;
                    WallSequenceItem.m_nOrder = (uint)itemModel.Order;

                    wallSequence.m_lstWallSequenceItem.Add(WallSequenceItem);
                }
            }

            // Only usergroup_id is read for a wall sequence; other keys are skipped, and a
            // repeated key keeps the last value.
            if (sequenceStubModel.AdditionalInfoList != null)
            {
                foreach (AdditionalInfoStubModel additionalInfo in sequenceStubModel.AdditionalInfoList)
                {
                    if (additionalInfo.Key == "usergroup_id")
                    {
                        // 추가정보중 USERGROUP_ID
                        wallSequence.m_UserGroupUuid = new Guid(additionalInfo.Value);
                    }
                }
            }

            return wallSequence;
        }

        // Caller는 stub의 SPOT_EVENT 항목 중 필요한 내용만 채워 spotModel에 매핑시켜 넘겨줘야 한다.
        public static WallSpot ConvertStubModelToWallSpot(SpotStubModel spotStubModel)
        {
            // UID and ParentUID must be valid Guid strings, and the wall id again comes from the
            // parent.
            WallSpot wallSpot = new WallSpot(Guid.Empty, Guid.Empty);
            wallSpot.Uuid = new Guid(spotStubModel.UID);
            wallSpot.ParentUuid = new Guid(spotStubModel.ParentUID);
            wallSpot.m_WallUuid = wallSpot.ParentUuid;
            wallSpot.Name = spotStubModel.Name;
            wallSpot.Description = spotStubModel.Description;


            // Each event stub becomes one WallSpotEvent, which carries both a wall layout from
            // WallLayoutID and a monitor layout, read for this type from TargetID.
            if (spotStubModel.SpotEventList != null)
            {
                foreach (SpotEventStubModel eventModel in spotStubModel.SpotEventList)
                {
                    WallSpot.WallSpotEvent spotEvent = new WallSpot.WallSpotEvent();

                    // Null ids become Guid.Empty, while non-null ones must parse or new Guid
                    // throws.
                    spotEvent.m_nWallLayoutUuid = (eventModel.WallLayoutID != null) ? new Guid(eventModel.WallLayoutID) : Guid.Empty;
                    spotEvent.m_MonitorLayoutUuid   = (eventModel.TargetID != null) ? new Guid(eventModel.TargetID) : Guid.Empty;
                    spotEvent.m_EventSenderUuid     = (eventModel.SenderID != null) ? new Guid(eventModel.SenderID) : Guid.Empty;
                    spotEvent.m_nEventSenderType    = (SPOT_EVENT_SENDER_TYPE)eventModel.SenderType;
                    // EventFlag arrives as text and is parsed as an unsigned 64-bit value;
                    // TryParse stores 0 when the text is null or not a number, so "12" gives 12
                    // and "x" gives 0.
                    UInt64.TryParse(eventModel.EventFlag, out spotEvent.m_nEventFlag);
                    wallSpot.m_lstWallSpotEvent.Add(spotEvent);
                }
            }

            // Wall spots read two keys. usergroup_id is parsed with new Guid and throws on bad
            // text, while reset_time goes through TryParse into m_nResetTime and becomes 0 when it
            // does not parse.
            if (spotStubModel.AdditionalInfoList != null)
            {
                foreach (AdditionalInfoStubModel additionalInfo in spotStubModel.AdditionalInfoList)
                {
                    if (additionalInfo.Key == "usergroup_id")
                    {
                        // 추가정보중 USERGROUP_ID
                        wallSpot.m_UserGroupUuid = new Guid(additionalInfo.Value);
                    }
                    else if (additionalInfo.Key == "reset_time")
                    {
                        // 추가정보중 ResetTime
                        UInt32.TryParse(additionalInfo.Value, out wallSpot.m_nResetTime);
                    }
                }
            }

            return wallSpot;
        }

        // Caller는 stub의 SPOT_EVENT 항목 중 필요한 내용만 채워 넘겨줘야 한다.
        public static MonitorSpot ConvertStubModelToMonitorSpot(SpotStubModel spotStubModel)
        {
            // The base mapping is the same as for the wall spot, with the wall id taken from the
            // parent.
            MonitorSpot spot = new MonitorSpot(Guid.Empty, Guid.Empty);
            spot.Uuid = new Guid(spotStubModel.UID);
            spot.ParentUuid = new Guid(spotStubModel.ParentUID);

            spot.m_WallUuid = spot.ParentUuid;
            spot.Name = spotStubModel.Name;
            spot.Description = spotStubModel.Description;


            // A monitor spot event reads its layout from MonitorLayoutID, not TargetID as the wall
            // spot does, and it has no wall layout. The reverse convert writes the same field, so
            // the two must change together.
            if (spotStubModel.SpotEventList != null)
            {
                foreach (SpotEventStubModel eventModel in spotStubModel.SpotEventList)
                {
                    MonitorSpot.MonitorSpotEvent monitorSpotEvent = new MonitorSpot.MonitorSpotEvent();
                    monitorSpotEvent.m_MonitorLayoutUuid = (eventModel.MonitorLayoutID != null) ? new Guid(eventModel.MonitorLayoutID) : Guid.Empty;
                    monitorSpotEvent.m_EventSenderUuid = (eventModel.SenderID != null) ? new Guid(eventModel.SenderID) : Guid.Empty;
                    monitorSpotEvent.m_nEventSenderType = (SPOT_EVENT_SENDER_TYPE)eventModel.SenderType;
                    // A null or unparsable EventFlag gives 0 rather than an error.
                    UInt64.TryParse(eventModel.EventFlag, out monitorSpotEvent.m_nEventFlag);

                    spot.m_lstMonitorSpotEvent.Add(monitorSpotEvent);
                }
            }

            // Only usergroup_id is read for monitor spots; reset_time or tile_pattern_id entries
            // are ignored if present.
            if (spotStubModel.AdditionalInfoList != null)
            {
                foreach (AdditionalInfoStubModel additionalInfo in spotStubModel.AdditionalInfoList)
                {
                    if(additionalInfo.Key == "usergroup_id")
                    {
                        // 추가정보중 USERGROUP_ID
                        spot.m_UserGroupUuid = new Guid(additionalInfo.Value);
                    }
                }
            }

            return spot;
        }

        // Caller는 stub의 SPOT_EVENT과 SPOT_ITEM 항목 중 필요한 내용만 채워 넘겨줘야 한다.
        public static TileSpot ConvertStubModelToTileSpot(SpotStubModel spotStubModel)
        {
            // A tile spot carries events, items and a layout pattern, and its wall id comes from
            // the parent as in the other spot conversions.
            TileSpot Tilespot = new TileSpot(Guid.Empty, Guid.Empty);
            Tilespot.Uuid = new Guid(spotStubModel.UID);
            Tilespot.ParentUuid = new Guid(spotStubModel.ParentUID);

            Tilespot.m_WallUuid = Tilespot.ParentUuid;
            Tilespot.Name = spotStubModel.Name;
            Tilespot.Description = spotStubModel.Description;

            // For tile spot events TargetID holds a camera id rather than a layout id, so the same
            // stub field is read into m_CameraUuid here.
            if (spotStubModel.SpotEventList != null)
            {
                foreach (SpotEventStubModel eventModel in spotStubModel.SpotEventList)
                {
                    TileSpot.TileSpotEvent tileEvent = new TileSpot.TileSpotEvent();
                    tileEvent.m_CameraUuid = (eventModel.TargetID != null) ? new Guid(eventModel.TargetID) : Guid.Empty;
                    tileEvent.m_EventSenderUuid = (eventModel.SenderID != null) ? new Guid(eventModel.SenderID) : Guid.Empty;
                    tileEvent.m_nEventSenderType = (SPOT_EVENT_SENDER_TYPE)eventModel.SenderType;
                    UInt64.TryParse(eventModel.EventFlag, out tileEvent.m_nEventFlag);

                    Tilespot.m_lstTileSpotEvent.Add(tileEvent);
                }
            }

            // Only this converter reads SpotItemList. Each item keeps its monitor number, pattern
            // id and order, with the order cast to int and kept in list order.
            if (spotStubModel.SpotItemList != null)
            {
                foreach (SpotItemStubModel itemModel in spotStubModel.SpotItemList)
                {
                    TileSpot.TileSpotItem tileItem = new TileSpot.TileSpotItem();
                    tileItem.m_nMonitorNumber = (uint) itemModel.MonitorNum;
                    tileItem.m_nTilePatternID = (uint) itemModel.PatternID;
                    tileItem.m_nOrder = (int)itemModel.Order;

                    Tilespot.m_lstTileSpotItem.Add(tileItem);
                }
            }

            // usergroup_id and tile_pattern_id are handled here; other keys are ignored, and a
            // repeated key keeps its last value.
            if (spotStubModel.AdditionalInfoList != null)
            {
                foreach (AdditionalInfoStubModel additionalInfo in spotStubModel.AdditionalInfoList)
                {
                    if (additionalInfo.Key == "usergroup_id")
                    {
                        // 추가정보중 USERGROUP_ID
                        Tilespot.m_UserGroupUuid = new Guid(additionalInfo.Value);
                    }
                    else if (additionalInfo.Key == "tile_pattern_id")
                    {
                        // 추가정보중 Tile Pattern ID
                        uint iPattern = 0;
                        // The pattern is parsed into a local uint because TryParse cannot write an
                        // enum field. A failed parse leaves 0, so "2" gives (LAYOUT_PATTERN)2 and
                        // "abc" gives (LAYOUT_PATTERN)0.
                        UInt32.TryParse(additionalInfo.Value, out iPattern);
                        Tilespot.m_nLayoutPattern = (LAYOUT_PATTERN)iPattern; 
                    }
                }
            }

            return Tilespot;
        }

        // Caller는 stub의 SEQUENCE 항목 중 필요한 내용만 채워 넘겨줘야 한다.
        public static MonitorSequence ConvertStubModelToMonitorSequence(SequenceStubModel sequenceStubModel)
        {
            // Unlike the other sequence and spot readers, this one accepts a null UID, ParentUID,
            // Name or Description. Null ids give Guid.Empty and null text gives an empty string,
            // instead of throwing or keeping null.
            MonitorSequence sequence = new MonitorSequence(Guid.Empty, Guid.Empty);
            sequence.Uuid = sequenceStubModel.UID != null ? new Guid(sequenceStubModel.UID) : Guid.Empty;
            sequence.ParentUuid = sequenceStubModel.ParentUID != null ? new Guid(sequenceStubModel.ParentUID) : Guid.Empty;
            sequence.m_WallUuid = sequence.ParentUuid;
            sequence.Name = sequenceStubModel.Name != null ? sequenceStubModel.Name : "";
            sequence.Description = sequenceStubModel.Description != null ? sequenceStubModel.Description : "";

            if(sequenceStubModel.SequenceItemList != null)
            {
                foreach(SequenceItemStubModel itemModel in sequenceStubModel.SequenceItemList)
                {
                    MonitorSequence.MonitorSequenceItem sequenceItem = new MonitorSequence.MonitorSequenceItem();

                    // Monitor sequence items point to a monitor layout through MonitorLayoutID,
                    // while wall sequence items use WallLayoutID, though both come from
                    // SequenceItemStubModel.
                    sequenceItem.m_MonitorLayoutUuid = (itemModel.MonitorLayoutID != null) ? new Guid(itemModel.MonitorLayoutID) : Guid.Empty;
                    sequenceItem.m_nDuration = (uint)itemModel.Duration;
                    sequenceItem.m_nOrder = (uint)itemModel.Order;

                    sequence.m_lstMonitorSequenceItem.Add(sequenceItem);
                }
            }

            // Only usergroup_id is read; a repeated key keeps the last value.
            if(sequenceStubModel.AdditionalInfoList != null)
            {
                foreach(AdditionalInfoStubModel additionalInfo in sequenceStubModel.AdditionalInfoList)
                {
                    if(additionalInfo.Key == "usergroup_id")
                    {
                        // 추가정보중 USERGROUP_ID
                        sequence.m_UserGroupUuid = new Guid(additionalInfo.Value);
                    }
                }
            }

            return sequence;
        }
        #endregion

        #region 클라이언트Class를 WebServiceStubModel로 변환 (the reverse of the converters above)
        /// <summary>
        /// Builds one key/value entry. The writers pass the same key strings the readers compare
        /// against, so a key spelled differently here would be ignored when read back.
        /// </summary>
        private static AdditionalInfoStubModel AdditionalInfo(string strKey, string strValue)
        {
            AdditionalInfoStubModel info = new AdditionalInfoStubModel();
            info.Key = strKey;
            info.Value = strValue;
            return info;
        }

        /// <summary>Read back by ConvertStubModelToWallLayout: the item's target goes in the field its type reads.</summary>
        public static WallLayoutStubModel convert(WallLayout wallLayout)
        {
            WallLayoutStubModel model = new WallLayoutStubModel();
            // Guid.ToString gives the hyphenated 36-character form, which new Guid on the reading
            // side accepts, so ids come back unchanged.
            model.UID = wallLayout.Uuid.ToString();
            model.ParentUID = wallLayout.ParentUuid.ToString();
            model.Name = wallLayout.Name;
            model.Description = wallLayout.Description;
            model.LayoutType = (long)wallLayout.m_nWallLayoutType;
            model.Pattern = wallLayout.m_strWallPattern;
            // All three keys are written, even when the values are empty or zero. For example, 4
            // rows and 3 columns are written as "4" and "3", and the reader parses them back to 4
            // and 3.
            model.AdditionalInfoList = new System.Collections.Generic.List<AdditionalInfoStubModel>();
            model.AdditionalInfoList.Add(AdditionalInfo("usergroup_id", wallLayout.m_UserGroupUuid.ToString()));
            model.AdditionalInfoList.Add(AdditionalInfo("row", wallLayout.m_nRow.ToString()));
            model.AdditionalInfoList.Add(AdditionalInfo("column", wallLayout.m_nCol.ToString()));
            model.LayoutItemList = new System.Collections.Generic.List<WallLayoutItemStubModel>();
            // m_lstWallLayoutItem is enumerated without a null check, so the layout must have a
            // list, even an empty one.
            foreach (WallLayout.WallLayoutItem item in wallLayout.m_lstWallLayoutItem)
            {
                WallLayoutItemStubModel itemModel = new WallLayoutItemStubModel();
                itemModel.ItemType = (long)item.m_nMonitorItemType;
                itemModel.ItemIndex = item.m_nWallMonitorIndex;
                // Only the field for the item's type is set, mirroring the reader. An item of any
                // other type gets no id field and reads back as Guid.Empty.
                if (item.m_nMonitorItemType == MONITOR_ITEM_TYPE.LIVE)
                    itemModel.MonitorLayoutID = item.m_MonitorItemUuid.ToString();
                else if (item.m_nMonitorItemType == MONITOR_ITEM_TYPE.SEQUENCE)
                    itemModel.SequenceID = item.m_MonitorItemUuid.ToString();
                else if (item.m_nMonitorItemType == MONITOR_ITEM_TYPE.TILED || item.m_nMonitorItemType == MONITOR_ITEM_TYPE.MONITOR_SPOT)
                    itemModel.SpotID = item.m_MonitorItemUuid.ToString();
                model.LayoutItemList.Add(itemModel);
            }
            return model;
        }

        /// <summary>
        /// Builds the shared start of both sequence stubs: ids, name, description, a usergroup_id
        /// entry and an empty SequenceItemList for the caller to fill. The user group is passed in
        /// separately because the method reads only BaseConfig members.
        /// </summary>
        private static SequenceStubModel ConvertSequenceBase(BaseConfig sequence, Guid userGroupUuid)
        {
            SequenceStubModel model = new SequenceStubModel();
            model.UID = sequence.Uuid.ToString();
            model.ParentUID = sequence.ParentUuid.ToString();
            model.Name = sequence.Name;
            model.Description = sequence.Description;
            model.AdditionalInfoList = new System.Collections.Generic.List<AdditionalInfoStubModel>();
            model.AdditionalInfoList.Add(AdditionalInfo("usergroup_id", userGroupUuid.ToString()));
            model.SequenceItemList = new System.Collections.Generic.List<SequenceItemStubModel>();
            return model;
        }

        /// <summary>Read back by ConvertStubModelToWallSequence.</summary>
        public static SequenceStubModel convert(WallSequence wallSequence)
        {
            // The base stub already holds an empty item list, so items go straight in, with
            // Duration and Order copied as stored and no sorting.
            SequenceStubModel model = ConvertSequenceBase(wallSequence, wallSequence.m_UserGroupUuid);
            foreach (WallSequence.WallSequenceItem item in wallSequence.m_lstWallSequenceItem)
            {
                SequenceItemStubModel itemModel = new SequenceItemStubModel();
                // Only WallLayoutID is set, which is the field ConvertStubModelToWallSequence
                // reads. Guid.Empty is still written as text, so it reads back as Guid.Empty.
                itemModel.WallLayoutID = item.m_WallLayoutUuid.ToString();
                itemModel.Duration = item.m_nDuration;
                itemModel.Order = item.m_nOrder;
                model.SequenceItemList.Add(itemModel);
            }
            return model;
        }

        /// <summary>Read back by ConvertStubModelToMonitorSequence.</summary>
        public static SequenceStubModel convert(MonitorSequence monitorSequence)
        {
            // Uses the same base as the wall sequence; the items differ only in writing
            // MonitorLayoutID instead of WallLayoutID.
            SequenceStubModel model = ConvertSequenceBase(monitorSequence, monitorSequence.m_UserGroupUuid);
            foreach (MonitorSequence.MonitorSequenceItem item in monitorSequence.m_lstMonitorSequenceItem)
            {
                SequenceItemStubModel itemModel = new SequenceItemStubModel();
                itemModel.MonitorLayoutID = item.m_MonitorLayoutUuid.ToString();
                itemModel.Duration = item.m_nDuration;
                itemModel.Order = item.m_nOrder;
                model.SequenceItemList.Add(itemModel);
            }
            return model;
        }

        /// <summary>
        /// Builds the shared start of every spot stub: ids, name, description, a usergroup_id entry
        /// and an empty SpotEventList. SpotItemList is left unset; only the tile spot writer
        /// creates it, and the readers skip a null list.
        /// </summary>
        private static SpotStubModel ConvertSpotBase(BaseConfig spot, Guid userGroupUuid)
        {
            SpotStubModel model = new SpotStubModel();
            model.UID = spot.Uuid.ToString();
            model.ParentUID = spot.ParentUuid.ToString();
            model.Name = spot.Name;
            model.Description = spot.Description;
            model.AdditionalInfoList = new System.Collections.Generic.List<AdditionalInfoStubModel>();
            model.AdditionalInfoList.Add(AdditionalInfo("usergroup_id", userGroupUuid.ToString()));
            model.SpotEventList = new System.Collections.Generic.List<SpotEventStubModel>();
            return model;
        }

        /// <summary>Read back by ConvertStubModelToWallSpot (TargetID: the monitor layout).</summary>
        public static SpotStubModel convert(WallSpot wallSpot)
        {
            SpotStubModel model = ConvertSpotBase(wallSpot, wallSpot.m_UserGroupUuid);
            // reset_time is written only for wall spots, and ConvertStubModelToWallSpot is the
            // only reader that looks for it.
            model.AdditionalInfoList.Add(AdditionalInfo("reset_time", wallSpot.m_nResetTime.ToString()));
            foreach (WallSpot.WallSpotEvent spotEvent in wallSpot.m_lstWallSpotEvent)
            {
                SpotEventStubModel eventModel = new SpotEventStubModel();
                // The wall layout goes in WallLayoutID and the monitor layout in TargetID, the two
                // fields ConvertStubModelToWallSpot reads.
                eventModel.WallLayoutID = spotEvent.m_nWallLayoutUuid.ToString();
                eventModel.TargetID = spotEvent.m_MonitorLayoutUuid.ToString();
                eventModel.SenderID = spotEvent.m_EventSenderUuid.ToString();
                eventModel.SenderType = (long)spotEvent.m_nEventSenderType;
                // EventFlag is written as the decimal text of the 64-bit value, which
                // UInt64.TryParse on the reading side turns back into the same number.
                eventModel.EventFlag = spotEvent.m_nEventFlag.ToString();
                model.SpotEventList.Add(eventModel);
            }
            return model;
        }

        /// <summary>Read back by ConvertStubModelToMonitorSpot (MonitorLayoutID).</summary>
        public static SpotStubModel convert(MonitorSpot monitorSpot)
        {
            SpotStubModel model = ConvertSpotBase(monitorSpot, monitorSpot.m_UserGroupUuid);
            foreach (MonitorSpot.MonitorSpotEvent spotEvent in monitorSpot.m_lstMonitorSpotEvent)
            {
                SpotEventStubModel eventModel = new SpotEventStubModel();
                // The monitor layout goes in MonitorLayoutID, the field
                // ConvertStubModelToMonitorSpot reads, and TargetID is left unset.
                eventModel.MonitorLayoutID = spotEvent.m_MonitorLayoutUuid.ToString();
                eventModel.SenderID = spotEvent.m_EventSenderUuid.ToString();
                eventModel.SenderType = (long)spotEvent.m_nEventSenderType;
                eventModel.EventFlag = spotEvent.m_nEventFlag.ToString();
                model.SpotEventList.Add(eventModel);
            }
            return model;
        }

        /// <summary>Read back by ConvertStubModelToTileSpot (TargetID: the camera).</summary>
        public static SpotStubModel convert(TileSpot tileSpot)
        {
            SpotStubModel model = ConvertSpotBase(tileSpot, tileSpot.m_UserGroupUuid);
            // The pattern is written as its enum number through uint, which the reader parses with
            // UInt32.TryParse and casts back; a pattern with value 6 is written as "6".
            model.AdditionalInfoList.Add(AdditionalInfo("tile_pattern_id", ((uint)tileSpot.m_nLayoutPattern).ToString()));
            foreach (TileSpot.TileSpotEvent spotEvent in tileSpot.m_lstTileSpotEvent)
            {
                SpotEventStubModel eventModel = new SpotEventStubModel();
                // The camera id goes in TargetID, which ConvertStubModelToTileSpot reads into
                // m_CameraUuid.
                eventModel.TargetID = spotEvent.m_CameraUuid.ToString();
                eventModel.SenderID = spotEvent.m_EventSenderUuid.ToString();
                eventModel.SenderType = (long)spotEvent.m_nEventSenderType;
                eventModel.EventFlag = spotEvent.m_nEventFlag.ToString();
                model.SpotEventList.Add(eventModel);
            }
            // Only tile spots get a SpotItemList. Each item carries its monitor number, pattern id
            // and order in list order, with Order written from the int field.
            model.SpotItemList = new System.Collections.Generic.List<SpotItemStubModel>();
            foreach (TileSpot.TileSpotItem item in tileSpot.m_lstTileSpotItem)
            {
                SpotItemStubModel itemModel = new SpotItemStubModel();
                itemModel.MonitorNum = item.m_nMonitorNumber;
                itemModel.PatternID = item.m_nTilePatternID;
                itemModel.Order = item.m_nOrder;
                model.SpotItemList.Add(itemModel);
            }
            return model;
        }

        /// <summary>A VMG (video-wall gateway) as the SM registers it; ConvertVmg reads it back.</summary>
        public static ComponentStubModel convert(Vmg vmg)
        {
            ComponentStubModel component = new ComponentStubModel();
            // The component is passed by ref to ConvertBaseUnit together with the Vmg before the
            // network info and svm part are set.
            ConvertBaseUnit(ref component, vmg);
            component.networkInfo = ConvertNetworkInfo(vmg.NetInfo);
            // Only the user group, license channel and PC spec go into svmComponent; wall fields
            // such as wallType or columnCount are not set here.
            component.svmComponent = new VmComponentStubModel();
            component.svmComponent.userGroupGuid = vmg.m_UserGroupUuid.ToString();
            component.svmComponent.licenseChannel = vmg.m_nLicenseChannel;
            component.svmComponent.pcSpec = vmg.m_strPCSpec;
            return component;
        }

        /// <summary>
        /// Reads back what the Vmg writer produces. ConvertBaseUnitData fills the common unit data
        /// first; network info and svm fields are then read only when present, so a stub lacking
        /// either keeps the Vmg constructor's values for those fields.
        /// </summary>
        public static Vmg ConvertVmg(ComponentStubModel component)
        {
            Vmg vmg = new Vmg(Guid.Empty, Guid.Empty);
            ConvertBaseUnitData(vmg, component);
            if (component.networkInfo != null)
                vmg.NetInfo = ConvertNetworkInfo(component.networkInfo);
            if (component.svmComponent != null)
            {
                // A null user group gives Guid.Empty and a null PC spec gives an empty string.
                vmg.m_UserGroupUuid = component.svmComponent.userGroupGuid != null ? new Guid(component.svmComponent.userGroupGuid) : Guid.Empty;
                vmg.m_nLicenseChannel = (uint)component.svmComponent.licenseChannel;
                vmg.m_strPCSpec = component.svmComponent.pcSpec != null ? component.svmComponent.pcSpec : "";
            }
            return vmg;
        }

        /// <summary>A transaction server as the SM lists it (GET /v2/servers): its unit data and address.</summary>
        public static TransactionServer ConvertTransactionServer(ComponentStubModel component)
        {
            // Only the common unit data and the network info are read; any svmComponent on the
            // stub is ignored.
            TransactionServer ts = new TransactionServer(Guid.Empty, Guid.Empty);
            ConvertBaseUnitData(ts, component);
            if (component.networkInfo != null)
                ts.NetInfo = ConvertNetworkInfo(component.networkInfo);
            return ts;
        }
        #endregion

        #region 공통
        /// <summary>
        /// Fills the fields every BaseUnit shares, by the same rules as the VideoWall reader: null
        /// ids become Guid.Empty, null strings become empty, malformed Guid text throws, and
        /// numeric codes are cast to their enums without range checks. It writes into the object
        /// passed in and returns nothing, so the caller creates that object first.
        /// </summary>
        private static void ConvertBaseUnitData(BaseUnit baseunit, ComponentStubModel component)
        {
            baseunit.Uuid               = component.guid != null ? new Guid(component.guid) : Guid.Empty;
            baseunit.ParentUuid         = component.parentGuid != null ? new Guid(component.parentGuid) : Guid.Empty;
            baseunit.ChannelType        = (CHANNEL_TYPE)(uint)component.type;
            baseunit.Name               = component.name != null ? component.name : "";
            baseunit.Name2              = component.name2 != null ? component.name2 : "";
            baseunit.Description        = component.description != null ? component.description : "";
            baseunit.Order              = (ulong)component.ordering;
            baseunit.PeerAddress        = component.peerAddress != null ? component.peerAddress : "";
            baseunit.Disable            = component.disable;
            baseunit.Extension          = component.extension;
            baseunit.ExtUuid            = component.externalId != null ? component.externalId : "";
            baseunit.Capability         = (ENTITY_CAPABILITY)component.capability;
        }

        /// <summary>
        /// Maps a component stub to a VideoWall field by field, in the same way as
        /// ConvertStubModelToVideoWall, including reading svmComponent without a null check; a
        /// change to one of the two mappings does not reach the other.
        /// </summary>
        public static VideoWall convertVideoWall(ComponentStubModel component)
        {
            VideoWall video = new VideoWall(Guid.Empty, Guid.Empty);

            video.Uuid = component.guid != null ? new Guid(component.guid) : Guid.Empty;
            video.ParentUuid = component.parentGuid != null ? new Guid(component.parentGuid) : Guid.Empty;
            video.ChannelType = (CHANNEL_TYPE)(uint)component.type;
            video.Name = component.name != null ? component.name : "";
            video.Name2 = component.name2 != null ? component.name2 : "";
            video.Description = component.description != null ? component.description : "";
            video.Order = (ulong)component.ordering;
            video.PeerAddress = component.peerAddress != null ? component.peerAddress : "";
            video.Disable = component.disable;
            video.Extension = component.extension;
            video.ExtUuid = component.externalId != null ? component.externalId : "";
            video.Capability = (ENTITY_CAPABILITY)component.capability;

            // The network info is converted here without the null check that ConvertVmg and
            // ConvertTransactionServer apply.
            video.NetInfo = ConvertNetworkInfo(component.networkInfo);

            video.m_UserGroupUuid   = component.svmComponent.userGroupGuid != null ? new Guid(component.svmComponent.userGroupGuid) : Guid.Empty;
            video.m_nLicenseChannel = (uint)component.svmComponent.licenseChannel;
            video.m_nWallType       = (WALL_TYPE)(uint)component.svmComponent.wallType;
            video.m_nRow            = (uint)component.svmComponent.lowCount;
            video.m_nColumn         = (uint)component.svmComponent.columnCount;
            video.m_strWallPattern  = component.svmComponent.wallPattern != null ? component.svmComponent.wallPattern : "";
            video.m_nMaxPortCnt     = (uint)component.svmComponent.maxPortCnt;

            video.m_LastWallModeUuid = component.svmComponent.lastWallModeGuid != null ? new Guid(component.svmComponent.lastWallModeGuid) : Guid.Empty;
            video.m_LastWallModeType = (WALLMODE)component.svmComponent.lastWallModeType;

            video.m_strWallOsdflag  = component.svmComponent.wallOsdFlag != null ? component.svmComponent.wallOsdFlag : "";
            video.m_nOsdTextSize    = (uint)component.svmComponent.osdTextSize;
            video.m_nOsdIconSize    = (uint)component.svmComponent.osdIconSize;
            video.m_nMapTileSize    = (uint)component.svmComponent.mapTileSize;

            return video;
        }
        #endregion
    }
}
