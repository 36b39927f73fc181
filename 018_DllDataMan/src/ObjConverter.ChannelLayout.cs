using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Channels.Entities;
using WebServiceStubDll;

namespace DllDataMan
{
    /// <summary>
    /// The converters the other ObjConverter pieces call and none holds: channels (camera,
    /// sensor, relay, EPOS) and recorders between the SM's JSON bodies and the channel objects,
    /// decoder servers to the SM, and screen layouts from the SM.
    /// </summary>
    public partial class ObjConverter
    {
        #region Channels

        /// <summary>Fills the fields every channel shares; null ids become Guid.Empty and null strings "".</summary>
        private static void ConvertChannelData(BaseChannel unit, ChannelStubModel channel)
        {
            unit.Uuid = channel.guid != null ? new Guid(channel.guid) : Guid.Empty;
            unit.ParentUuid = channel.parentGuid != null ? new Guid(channel.parentGuid) : Guid.Empty;
            unit.ChannelType = (CHANNEL_TYPE)(uint)channel.type;
            unit.ChannelSubType = (CHANNEL_SUB_TYPE)channel.subType;
            unit.Name = channel.name != null ? channel.name : "";
            unit.Name2 = channel.name2 != null ? channel.name2 : "";
            unit.Description = channel.description != null ? channel.description : "";
            unit.Order = (ulong)channel.ordering;
            unit.PeerAddress = channel.peerAddress != null ? channel.peerAddress : "";
            unit.Disable = channel.disable;
            unit.Extension = channel.extension;
            unit.ExtUuid = channel.externalId != null ? channel.externalId : "";
            unit.Capability = (ENTITY_CAPABILITY)channel.capability;
            unit.CreateTime = channel.createTime;

            if (channel.EntityList != null)
            {
                foreach (EntityStubModel entity in channel.EntityList)
                {
                    if (!String.IsNullOrEmpty(entity.guid))
                    {
                        unit.m_lstEntity[new Guid(entity.guid)] = (ENTITY_TYPE)(uint)entity.type;
                    }
                }
            }
        }

        private static ChannelStubModel ConvertChannel(BaseChannel unit)
        {
            ChannelStubModel channel = new ChannelStubModel();
            ConvertBaseUnit(ref channel, unit);
            channel.subType = (long)unit.ChannelSubType;

            channel.EntityList = new List<EntityStubModel>();
            foreach (KeyValuePair<Guid, ENTITY_TYPE> entity in unit.m_lstEntity)
            {
                EntityStubModel entityModel = new EntityStubModel();
                entityModel.guid = entity.Key.ToString();
                entityModel.type = (long)entity.Value;
                channel.EntityList.Add(entityModel);
            }
            return channel;
        }

        public static Camera convertCamera(ChannelStubModel channel)
        {
            Camera camera = new Camera(Guid.Empty, Guid.Empty);
            ConvertChannelData(camera, channel);
            return camera;
        }

        public static Sensor convertSensor(ChannelStubModel channel)
        {
            Sensor sensor = new Sensor(Guid.Empty, Guid.Empty);
            ConvertChannelData(sensor, channel);
            return sensor;
        }

        public static Relay convertRelay(ChannelStubModel channel)
        {
            Relay relay = new Relay(Guid.Empty, Guid.Empty);
            ConvertChannelData(relay, channel);
            return relay;
        }

        public static Epos convertEpos(ChannelStubModel channel)
        {
            Epos epos = new Epos(Guid.Empty, Guid.Empty);
            ConvertChannelData(epos, channel);
            return epos;
        }

        public static ChannelStubModel convert(Camera camera)
        {
            return ConvertChannel(camera);
        }

        public static ChannelStubModel convert(Sensor sensor)
        {
            return ConvertChannel(sensor);
        }

        public static ChannelStubModel convert(Relay relay)
        {
            return ConvertChannel(relay);
        }

        #endregion

        #region Components

        /// <summary>A recorder (DVR, NVR, network camera ...): the component's subType is the recorder type.</summary>
        public static Recorder ConvertRecorder(ComponentStubModel component)
        {
            Recorder recorder = new Recorder(Guid.Empty, Guid.Empty, (RECORDER_TYPE)component.subType);

            ConvertBaseUnitData(recorder, component);
            recorder.SystemUuid = component.systemGuid != null ? new Guid(component.systemGuid) : Guid.Empty;
            recorder.CreateTime = component.createTime;

            if (component.networkInfo != null)
            {
                recorder.NetInfo = ConvertNetworkInfo(component.networkInfo);
            }
            if (component.timeZone != null)
            {
                recorder.m_TimeZone = ConvertTimeZoneInfo(component.timeZone);
            }
            return recorder;
        }

        public static ComponentStubModel convert(Recorder recorder)
        {
            ComponentStubModel component = new ComponentStubModel();
            ConvertBaseUnit(ref component, recorder);
            component.subType = (uint)recorder.RecorderType;
            component.systemGuid = recorder.SystemUuid.ToString();
            component.networkInfo = ConvertNetworkInfo(recorder.NetInfo);
            CommUtil.ConvertbyteOIDTostrOID(ref component.oid, CommUtil.GetOIDFromBaseUnit(recorder));
            return component;
        }

        /// <summary>A decoder server (the VMD) as the SM registers it; ConvertDecoderServer reads it back.</summary>
        public static ComponentStubModel convert(DecoderServer decoder)
        {
            ComponentStubModel component = new ComponentStubModel();
            ConvertBaseUnit(ref component, decoder);
            component.serverGuid = decoder.ParentUuid.ToString();
            component.networkInfo = ConvertNetworkInfo(decoder.NetInfo);
            // The OID is made from the MAC (GetOIDFromBaseUnit); a decoder the VMM changes without
            // one keeps the OID the SM registered.
            if (!string.IsNullOrEmpty(decoder.NetInfo.m_strMacAddress))
                CommUtil.ConvertbyteOIDTostrOID(ref component.oid, CommUtil.GetOIDFromBaseUnit(decoder));

            component.svmComponent = new VmComponentStubModel();
            component.svmComponent.activeMonitorCnt = decoder.m_nActiveMonitorCnt;
            component.svmComponent.userGroupGuid = decoder.m_UserGroupUuid.ToString();
            component.svmComponent.pcSpec = decoder.m_strPCSpec;
            component.svmComponent.decoderType = (long)decoder.m_nDecoderType;
            component.svmComponent.maxMonitorCnt = decoder.m_nMaxMonitorCnt;
            component.svmComponent.displayOSD = (long)decoder.m_nDisplayOSD;
            component.svmComponent.tilePatternCap = decoder.m_nTilePatternCap;
            component.svmComponent.useIFrame = decoder.m_nUseIFrame;
            component.svmComponent.useLowResolution = decoder.m_nUseLowResolution;
            component.svmComponent.videoBuffer = decoder.m_nVideoBuffer;
            component.svmComponent.cudaDecoderCap = decoder.m_bCudaDecoderCap;
            component.svmComponent.useCudaDecoder = decoder.m_bUseCudaDecoder;
            component.svmComponent.cudaDecoderChannel = decoder.m_nCudaDecoderChannel;
            return component;
        }

        #endregion

        #region Layouts

        /// <summary>The camera of each tile is read from the layout's item list (1-based tile numbers).</summary>
        public static Layout ConvertLayout(LayoutInfoStubModel layoutInfo)
        {
            Layout layout = new Layout();
            LayoutStubModel model = layoutInfo.LAYOUT;
            if (model == null)
            {
                return layout;
            }

            layout.Uuid = !String.IsNullOrEmpty(model.UID) ? new Guid(model.UID) : Guid.Empty;
            layout.ParentUuid = !String.IsNullOrEmpty(model.ParentUID) ? new Guid(model.ParentUID) : Guid.Empty;
            layout.Name = model.Name != null ? model.Name : "";
            layout.Description = model.Description != null ? model.Description : "";
            layout.m_nScreenMode = (SCREEN_MODE)model.ScreenMode;
            layout.m_nPattern = (LAYOUT_PATTERN)model.PatternID;
            layout.m_nLayoutType = (LAYOUT_TYPE)model.LayoutType;

            if (model.LayoutItem != null)
            {
                foreach (LayoutItemStubModel item in model.LayoutItem)
                {
                    int nTile = (int)item.Channel - 1;
                    if (nTile >= 0 && nTile < layout.m_lstCamGUID.Length && !String.IsNullOrEmpty(item.CamUID))
                    {
                        layout.m_lstCamGUID[nTile] = new Guid(item.CamUID);
                        layout.m_lstProfileID[nTile] = (uint)item.ProfileID;
                    }
                }
            }

            if (layoutInfo.MAP != null && layoutInfo.MAP.Count > 0)
            {
                ConvertMapInfo(layoutInfo.MAP[0], ref layout);
            }
            return layout;
        }

        public static LayoutListStubModel convert(Layout layout)
        {
            LayoutStubModel model = new LayoutStubModel();
            model.UID = layout.Uuid.ToString();
            model.ParentUID = layout.ParentUuid.ToString();
            model.Name = layout.Name;
            model.Description = layout.Description;
            model.ScreenMode = (int)layout.m_nScreenMode;
            model.PatternID = (long)layout.m_nPattern;
            model.LayoutType = (long)layout.m_nLayoutType;
            model.LayoutItem = new List<LayoutItemStubModel>();
            for (int i = 0; i < layout.m_lstCamGUID.Length; i++)
            {
                if (layout.m_lstCamGUID[i] != Guid.Empty)
                {
                    LayoutItemStubModel item = new LayoutItemStubModel();
                    item.Channel = i + 1;
                    item.CamUID = layout.m_lstCamGUID[i].ToString();
                    item.ProfileID = layout.m_lstProfileID[i];
                    model.LayoutItem.Add(item);
                }
            }

            LayoutListStubModel layoutList = new LayoutListStubModel();
            layoutList.LAYOUTINFO = new List<LayoutInfoStubModel>();
            layoutList.LAYOUTINFO.Add(new LayoutInfoStubModel() { LAYOUT = model });
            return layoutList;
        }

        /// <summary>The layouts of a video-wall client (VMC): those with a layout type set.</summary>
        public static List<Layout> ConvertLayoutListForVMC(LayoutListStubModel layoutList)
        {
            List<Layout> list = new List<Layout>();
            if (layoutList == null || layoutList.LAYOUTINFO == null)
            {
                return list;
            }
            foreach (LayoutInfoStubModel layoutInfo in layoutList.LAYOUTINFO)
            {
                if (layoutInfo.LAYOUT != null && layoutInfo.LAYOUT.LayoutType != 0)
                {
                    list.Add(ConvertLayout(layoutInfo));
                }
            }
            return list;
        }

        /// <summary>The layout's map: the image and icon files the SM keeps for it.</summary>
        public static void ConvertMapInfo(MapStubModel map, ref Layout layout)
        {
            Layout.Map layoutMap = layout.m_lstMap.Count > 0 ? layout.m_lstMap[0] : new Layout.Map();
            if (map.MapImagePath != null)
            {
                layoutMap.m_strMapImagePath = map.MapImagePath;
            }
            if (map.IconCabPath != null)
            {
                layoutMap.m_strIconCabPath = map.IconCabPath;
            }
            if (layout.m_lstMap.Count == 0)
            {
                layout.m_lstMap.Add(layoutMap);
            }
        }

        #endregion
    }
}
