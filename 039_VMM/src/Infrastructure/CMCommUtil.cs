/*
 * Builds the item hierarchies behind WPF tree views of units, picks the icon path for each tree
 * item, and flattens an existing tree into a lookup keyed by Uuid. Each builder keeps certain unit
 * types from a flat collection and wraps each one in a UnitModel. The tree builders then make two
 * passes over the result: the first puts top-level items under rootItem and groups the rest by
 * ParentUuid, and the second hands each group to the item whose Uuid matches. Every builder clears
 * and refills the caller's rootItem.Children and returns that same collection, so rootItem is
 * state shared with the caller. GetTreeHeaderImageString maps a UnitModel's unit type, subtype and
 * hover state to an icon resource path under the VMM assembly's Icon folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonLib;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using VMM.ViewModel;
using VMM.Model;
using VMM.View;
using CommonLib.Channels;
using Unity;
using System.Windows.Interop;
using System.Runtime.InteropServices;

using EM_UNIT_SUB_TYPE = CommonLib.Channels.CHANNEL_SUB_TYPE;

namespace VMM.Infrastructure
{
    /// <summary>
    /// All working members are static. The public constructor adds nothing, so an instance carries
    /// no state.
    /// </summary>
    class CMCommUtil
    {
        /// <summary>
        /// Walks the tree depth-first, adding each node before its children, and appends every
        /// UnitModel to the list stored under its Uuid. Items that share a Uuid end up in the same
        /// list in visit order. The dictionary passed in is added to and never cleared, so entries
        /// from earlier calls remain.
        /// </summary>
        public static void GetLinearUnitModelsFromRootUnitModels(ObservableCollection<EnhancedTreeViewItem> rootUnitModels, ref SortedList<Guid, List<UnitModel>> linearUnitModels)
        {
            // The foreach loop casts each element to UnitModel. Every item in the collection and
            // in any nested Children must therefore be a UnitModel, or the cast throws.
            foreach (UnitModel item in rootUnitModels)
            {
                // A list is created only the first time a Uuid is seen. For example, two models
                // with the same Uuid give one key whose list holds both.
                if (!linearUnitModels.ContainsKey(item.Uuid))
                    linearUnitModels[item.Uuid] = new List<UnitModel>();

                linearUnitModels[item.Uuid].Add(item);

                // The recursion passes the same dictionary down, so children at every depth are
                // gathered into one flat lookup.
                if (item.Children.Count > 0)
                {
                    GetLinearUnitModelsFromRootUnitModels(item.Children, ref linearUnitModels);
                }
            }
        }

        /// <summary>
        /// Returns a resource path such as "/VMM;component\Icon\..._normal.png" for the item's unit
        /// type and its current visual status. The result is an empty string when the item is not a
        /// UnitModel, when Unit is null, when the unit type or subtype has no branch below, or when
        /// status is not one of NORMAL, MOUSE_OVER, MOUSE_DOWN or DIM.
        /// </summary>
        public static string GetTreeHeaderImageString(EnhancedTreeViewItem treeViewItem, EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS status)
        {
            // Starts empty so that every combination with no matching branch returns an empty
            // string.
            string image_source = string.Empty;
            UnitModel model = treeViewItem as UnitModel;
            if (model != null)
            {
                if (model.Unit != null)
                {
                    if (model.UnitType == typeof(Vmg))
                    {
                        // Every chained conditional in this method follows the same pattern:
                        // NORMAL, MOUSE_OVER, MOUSE_DOWN and DIM pick the normal, over, press and
                        // disable files of one icon set, and any other status gives an empty
                        // string.
                        image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\setup_tree_vmg_normal.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\setup_tree_vmg_over.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\setup_tree_vmg_press.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\setup_tree_vmg_disable.png" : string.Empty))));
                    }
                    else if (model.UnitType == typeof(DecoderServer))
                    {
                        // Decoder servers are split by m_nDecoderType. NYX_L and NYX_K use the
                        // hwdecoder set, NYX1_4_S and NYX1_9_S use the swdecoder set, and
                        // NYX_EXTERNAL uses the tree_ext set. Any other decoder type leaves the
                        // result empty.
                        if (((DecoderServer)model.Unit).m_nDecoderType == DECODER_TYPE.TYPE_NYX_L || ((DecoderServer)model.Unit).m_nDecoderType == DECODER_TYPE.TYPE_NYX_K)
                        {
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\setup_tree_hwdecoder_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\setup_tree_hwdecoder_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\setup_tree_hwdecoder_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\setup_tree_hwdecoder_disable.png" : string.Empty))));
                        }
                        else if (((DecoderServer)model.Unit).m_nDecoderType == DECODER_TYPE.TYPE_NYX1_4_S || ((DecoderServer)model.Unit).m_nDecoderType == DECODER_TYPE.TYPE_NYX1_9_S)
                        {
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\setup_tree_swdecoder_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\setup_tree_swdecoder_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\setup_tree_swdecoder_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\setup_tree_swdecoder_disable.png" : string.Empty))));
                        }
                        else if (((DecoderServer)model.Unit).m_nDecoderType == DECODER_TYPE.TYPE_NYX_EXTERNAL)
                        {
                            // External decoders use icons named without the setup_tree_ prefix.
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\tree_ext_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\tree_ext_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\tree_ext_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\tree_ext_disable.png" : string.Empty))));
                        }
                    }
                    else if (model.UnitType == typeof(DecoderMonitor))
                    {
                        image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\manager_tree_swmonitor_normal.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\manager_tree_swmonitor_over.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\manager_tree_swmonitor_press.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\manager_tree_swmonitor_disable.png" : string.Empty))));
                    }
                    else if (model.UnitType == typeof(VideoWall))
                    {
                        // Only two wall types are matched by name here. Every other WALL_TYPE
                        // value falls through to the wallmatrix set in the final else.
                        if (((VideoWall)model.Unit).m_nWallType == WALL_TYPE.TYPE_MONITORWALL)
                        {
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\setup_tree_wall_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\setup_tree_wall_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\setup_tree_wall_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\setup_tree_wall_disable.png" : string.Empty))));
                        }
                        else if (((VideoWall)model.Unit).m_nWallType == WALL_TYPE.TYPE_IPMONITOR)
                        {
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\setup_tree_IPVideoWall_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\setup_tree_IPVideoWall_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\setup_tree_IPVideoWall_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\setup_tree_IPVideoWall_disable.png" : string.Empty))));
                        }
                        else
                        {
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\setup_tree_wallmatrix_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\setup_tree_wallmatrix_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\setup_tree_wallmatrix_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\setup_tree_wallmatrix_disable.png" : string.Empty))));
                        }
                    }
                    else if (model.UnitType == typeof(Recorder))
                    {
                        image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\manager_tree_device_normal.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\manager_tree_device_over.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\manager_tree_device_press.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\manager_tree_device_disable.png" : string.Empty))));
                    }
                    else if (model.UnitType == typeof(Camera))
                    {
                        // The Capability value is cast to long and masked with 0x80. When that bit
                        // is set the ptz_camera set is used, otherwise the plain camera set.
                        if (((long)(model.Unit as Camera).Capability & 0x00000080) == 0x00000080)
                        {
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\manager_tree_ptz_camera_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\manager_tree_ptz_camera_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\manager_tree_ptz_camera_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\manager_tree_ptz_camera_disable.png" : string.Empty))));
                        }
                        else
                        {
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\manager_tree_camera_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\manager_tree_camera_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\manager_tree_camera_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\manager_tree_camera_disable.png" : string.Empty))));
                        }
                    }
                    else if (model.UnitType == typeof(Sensor))
                    {
                        // The cast uses as, so it relies on UnitType having already matched
                        // Sensor. A null here would fail when ChannelSubType is read below.
                        Sensor sensor = model.Unit as Sensor;
                        // The generic sensor set is assigned first and then overwritten by the
                        // subtype checks that follow. A sensor whose ChannelSubType matches none
                        // of them keeps the generic sensor icon.
                        image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\manager_tree_sensor_normal.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\manager_tree_sensor_over.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\manager_tree_sensor_press.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\manager_tree_sensor_disable.png" : string.Empty))));

                        if (sensor.ChannelSubType == EM_UNIT_SUB_TYPE.UST_ACCESS_CONTROLLER_CAMERA)
                        {
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\manager_tree_AccessController_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\manager_tree_AccessController_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\manager_tree_AccessController_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\manager_tree_AccessController_disable.png" : string.Empty))));
                        }
                        else if (sensor.ChannelSubType == EM_UNIT_SUB_TYPE.UST_SPECIAL_SENSOR_INTERCOM)
                        {
                            // The intercom set names its MOUSE_OVER file with a _focus suffix, not
                            // _over like the other sets.
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\manager_tree_intercom_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\manager_tree_intercom_focus.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\manager_tree_intercom_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\manager_tree_intercom_disable.png" : string.Empty))));
                        }
                        else if (sensor.ChannelSubType == EM_UNIT_SUB_TYPE.UST_IVS_VIDEO_CONTENTS_ANALYTICS_PROFILE)
                        {
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\manager_tree_InterusionDetection_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\manager_tree_InterusionDetection_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\manager_tree_InterusionDetection_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\manager_tree_InterusionDetection_disable.png" : string.Empty))));
                        }
                    }
                    else if (model.UnitType == typeof(Relay))
                    {
                        // Only door relays get an icon. Every other relay subtype returns an empty
                        // string.
                        if ((model.Unit as Relay).ChannelSubType == EM_UNIT_SUB_TYPE.UST_RELAY_DOOR_RELAY)
                        {
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\manager_tree_door_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\manager_tree_door_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\manager_tree_door_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\manager_tree_door_disable.png" : string.Empty))));
                        }
                    }
                    else if (model.UnitType == typeof(WallLayout))
                    {
                        // Wall layouts of types other than the two matched here return an empty
                        // string.
                        if (((WallLayout)model.Unit).m_nWallLayoutType == WALL_LAYOUT_TYPE.TYPE_MONITORWALL)
                        {
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\setup_tree_WL_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\setup_tree_WL_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\setup_tree_WL_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\setup_tree_WL_disable.png" : string.Empty))));
                        }
                        else if (((WallLayout)model.Unit).m_nWallLayoutType == WALL_LAYOUT_TYPE.TYPE_VIDEOWALL)
                        {
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\setup_tree_AdvancedWL_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\setup_tree_AdvancedWL_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\setup_tree_AdvancedWL_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\setup_tree_AdvancedWL_disable.png" : string.Empty))));
                        }
                    }
                    else if (model.UnitType == typeof(Layout))
                    {
                        // Layouts whose m_nLayoutType is not NORMAL all use the SVM set. NORMAL
                        // layouts are split again by m_nScreenMode.
                        if (((Layout)model.Unit).m_nLayoutType == LAYOUT_TYPE.NORMAL)
                        {
                            // SCREEN_INDIVIDUAL uses the monitorlayout set and SCREEN_MAP uses the
                            // map_group set. Every other screen mode falls to the map set in the
                            // final else.
                            if (((Layout)model.Unit).m_nScreenMode == SCREEN_MODE.SCREEN_INDIVIDUAL)
                            {
                                image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\tree_monitorlayout_normal.png" :
                                    ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\tree_monitorlayout_over.png" :
                                    ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\tree_monitorlayout_press.png" :
                                    ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\tree_monitorlayout_disable.png" : string.Empty))));
                            }
                            else if (((Layout)model.Unit).m_nScreenMode == SCREEN_MODE.SCREEN_MAP)
                            {
                                image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\tree_monitor_map_group_normal.png" :
                                    ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\tree_monitor_map_group_over.png" :
                                    ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\tree_monitor_map_group_press.png" :
                                    ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\tree_monitor_map_group_disable.png" : string.Empty))));
                            }
                            else
                            {
                                image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\tree_monitor_map_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\tree_monitor_map_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\tree_monitor_map_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\tree_monitor_map_disable.png" : string.Empty))));
                            }
                        }
                        else
                        {
                            image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\tree_monitor_SVM_normal.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\tree_monitor_SVM_over.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\tree_monitor_SVM_press.png" :
                                ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\tree_monitor_SVM_disable.png" : string.Empty))));
                        }
                    }
                    else if (model.UnitType == typeof(FederationSiteInfo))
                    {
                        // Federation sites and sites name their DIM file with a _dim suffix, not
                        // _disable.
                        image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\setup_tree_federationsite_normal.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\setup_tree_federationsite_over.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\setup_tree_federationsite_press.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\setup_tree_federationsite_dim.png" : string.Empty))));
                    }
                    else if (model.UnitType == typeof(Site))
                    {
                        image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\setup_tree_site_normal.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\setup_tree_site_over.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\setup_tree_site_Press.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\setup_tree_site_dim.png" : string.Empty))));
                    }
                    else if (model.UnitType == typeof(MonitorSequence))
                    {
                        image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\setup_tree_MonitorSequence_normal.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\setup_tree_MonitorSequence_over.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\setup_tree_MonitorSequence_press.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\setup_tree_MonitorSequence_disable.png" : string.Empty))));
                    }
                    else if (model.UnitType == typeof(MonitorSpot))
                    {
                        image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\tree_monitorspot_normal.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\tree_monitorspot_over.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\tree_monitorspot_press.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\tree_monitorspot_disable.png" : string.Empty))));
                    }
                    else if (model.UnitType == typeof(TileSpot))
                    {
                        image_source = ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.NORMAL) ? "/VMM;component\\Icon\\tree_tilespot_normal.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_OVER) ? "/VMM;component\\Icon\\tree_tilespot_over.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.MOUSE_DOWN) ? "/VMM;component\\Icon\\tree_tilespot_press.png" :
                            ((status == EnhancedTreeViewItem.TREE_VIEW_ITEM_STATUS.DIM) ? "/VMM;component\\Icon\\tree_tilespot_disable.png" : string.Empty))));
                    }
                }
            }

            // A single return at the end, so each branch only has to assign image_source.
            return image_source;
        }

        /// <summary>
        /// Builds a flat, single-level tree of Vmg units. Only objects whose runtime type is
        /// exactly Vmg are kept, sorted by Name, and only those whose ParentUuid equals
        /// UserGroupUuid are placed under rootItem. Vmgs with any other parent are left out of the
        /// returned tree altogether.
        /// </summary>
        public static ObservableCollection<EnhancedTreeViewItem> SortUnitListAsUnitModelsForVMG(IEnumerable<BaseObj> units, EnhancedTreeViewItem rootItem, System.Guid UserGroupUuid)
        {
            rootItem.Children.Clear();

            // The query is deferred. The ToList call below runs it once, so the UnitModel wrappers
            // in listResult are the only instances used after that.
            IEnumerable<UnitModel> res = from e in units.OrderBy(e => e.GetType() == typeof(Vmg) ? 0 : 1)
                                         where e.GetType() == typeof(Vmg)
                                         select new UnitModel(e);

            List<UnitModel> listResult = res.ToList();

            // Sorting by Name happens after wrapping, so the comparison uses UnitModel.Name.
            listResult = listResult.OrderBy(item => item.Name).ToList();


            for (int i = 0; i < listResult.Count; i++)
            {
                UnitModel result = listResult[i];

                if (result.UnitType == typeof(Site))
                {
                }
                else if (result.UnitType == typeof(Vmg))
                {
                    // This is the only place an item is attached. Setting Parent right after Add
                    // keeps the upward link in step with the root's Children.
                    if (result.ParentUuid == UserGroupUuid)
                    {
                        rootItem.Children.Add(result);
                        result.Parent = rootItem;
                    }

                }
            }

            // Returns the live rootItem.Children collection, not a copy. Later changes through
            // either reference affect both.
            return rootItem.Children;
        }

        /// <summary>
        /// Builds a tree of Vmgs, decoder servers and their decoder monitors. Items whose
        /// ParentUuid equals UserGroupUuid go under rootItem, and every other item goes under the
        /// item whose Uuid matches its ParentUuid. Monitors are taken from every kept decoder
        /// server, whatever its parent.
        /// </summary>
        public static ObservableCollection<EnhancedTreeViewItem> SortUnitListAsUnitModelsForDecoderTree(IEnumerable<BaseObj> units, EnhancedTreeViewItem rootItem, System.Guid UserGroupUuid)
        {
            rootItem.Children.Clear();

            List<CommonLib.BaseObj> unitList = units.ToList();
            // Removes everything that is not a BaseUnit, so the cast to BaseUnit in the Name sort
            // below cannot fail.
            unitList.RemoveAll(item => !(item is CommonLib.BaseUnit));
            // Sorting by name first, then by type rank, keeps the name order within each rank
            // because LINQ OrderBy is a stable sort. For example, DecoderServer "B", Vmg "Z" and
            // DecoderServer "A" come out as Vmg Z, DecoderServer A, DecoderServer B.
            units = unitList.OrderBy(item => ((CommonLib.BaseUnit)item).Name);

            IEnumerable<UnitModel> res = from e in units.OrderBy(e => e.GetType() == typeof(Vmg) ? 0 : e.GetType() == typeof(DecoderServer) ? 1 : 2)
                                         where e.GetType() == typeof(Vmg) || e.GetType() == typeof(DecoderServer)
                                         select new UnitModel(e);

            // listResult holds the Vmg and DecoderServer wrappers first. Monitors are appended
            // after them, so both passes below see every item.
            List<UnitModel> listResult = res.ToList();

            // Groups non-root items by ParentUuid during the first pass. Buckets can be filled
            // before their parent is reached, so the order of listResult does not matter for
            // linking.
            Dictionary<Guid, ObservableCollection<EnhancedTreeViewItem>> tmpChildren = new Dictionary<Guid, ObservableCollection<EnhancedTreeViewItem>>();


            // Enumerating res again runs the deferred query a second time, so these UnitModel
            // wrappers are new objects and not the ones in listResult. Only the wrapped
            // DecoderServer is read and changed here.
            foreach (var item in res.Where(x => x.Unit.GetType() == typeof(DecoderServer)))
            {
                ((DecoderServer)item.Unit).m_lstDecoderMonitor = ((DecoderServer)item.Unit).m_lstDecoderMonitor.OrderBy(f => f.m_nDecoderMonitorIndex).ToList();
                // The monitor list is first sorted by m_nDecoderMonitorIndex and written back onto
                // the server itself. This changes the server's own list order as a side effect,
                // and the monitors are added in that index order.
                foreach (DecoderMonitor decodermonuint in ((DecoderServer)item.Unit).m_lstDecoderMonitor)
                {
                    listResult.Add(new UnitModel(decodermonuint));
                }
            }

            for (int i = 0; i < listResult.Count; i++)
            {
                UnitModel result = listResult[i];
                // Only these three types take part in linking. An item of any other type would be
                // neither a root nor anyone's child.
                if (result.UnitType == typeof(DecoderServer) || result.UnitType == typeof(Vmg) || result.UnitType == typeof(DecoderMonitor))
                {
                    // Items whose ParentUuid equals the user group become top-level nodes. All
                    // other items wait in the bucket for their parent.
                    if (result.ParentUuid == UserGroupUuid)
                    {
                        rootItem.Children.Add(result);
                        result.Parent = rootItem;
                    }
                    else
                    {
                        if (!tmpChildren.ContainsKey(result.ParentUuid))
                        {
                            tmpChildren[result.ParentUuid] = new ObservableCollection<EnhancedTreeViewItem>();
                        }

                        tmpChildren[result.ParentUuid].Add(result);
                    }
                }
            }

            // Second pass: each item takes the bucket keyed by its own Uuid as its Children, or
            // else an empty collection. Either way, whatever Children it held before is replaced.
            for (int i = 0; i < listResult.Count; i++)
            {
                UnitModel result = listResult[i];
                if (result.UnitType != typeof(DecoderServer) && result.UnitType != typeof(Vmg) && result.UnitType != typeof(DecoderMonitor))
                {
                    result.IsEnabled = false;
                }

                if (result.UnitType == typeof(DecoderServer))
                {
                    // Decoder servers start collapsed. IsExpand is not touched for the other
                    // types.
                    result.IsExpand = false;
                }

                // A bucket is removed once it has been attached, so it is used only once. A bucket
                // whose ParentUuid matches no item in listResult is never attached, and its items
                // do not appear in the returned tree.
                if (tmpChildren.ContainsKey(result.Uuid))
                {
                    result.Children = tmpChildren[result.Uuid];

                    for (int j = 0; j < result.Children.Count; j++)
                    {
                        // Every bucket entry was added as a UnitModel, so this as-cast yields the
                        // same object and Parent can be set on it.
                        var item = result.Children[j] as UnitModel;
                        item.Parent = result;
                    }

                    tmpChildren.Remove(result.Uuid);
                }
                else
                {
                    result.Children = new ObservableCollection<EnhancedTreeViewItem>();
                }

            }
            return rootItem.Children;
        }

        /// <summary>
        /// Builds a tree of Vmgs and video walls using the same two-pass linking as the decoder
        /// tree. Units are filtered to BaseUnit, sorted by Name, and then grouped with Vmgs ahead
        /// of video walls. Items under UserGroupUuid become roots, and every other item goes under
        /// the item whose Uuid matches its ParentUuid.
        /// </summary>
        public static ObservableCollection<EnhancedTreeViewItem> SortUnitListAsUnitModelsForWallTree(IEnumerable<BaseObj> units, EnhancedTreeViewItem rootItem, System.Guid UserGroupUuid)
        {
            rootItem.Children.Clear();

            List<CommonLib.BaseObj> unitList = units.ToList();
            unitList.RemoveAll(item => !(item is CommonLib.BaseUnit));
            // As in the decoder tree, ordering by Name first keeps name order within each type
            // rank, because the type OrderBy that follows is stable.
            units = unitList.OrderBy(item => ((CommonLib.BaseUnit)item).Name);

            IEnumerable<UnitModel> res = from e in units.OrderBy(e => e.GetType() == typeof(Vmg) ? 0 : e.GetType() == typeof(VideoWall) ? 1 : 2)
                                         where e.GetType() == typeof(Vmg) || e.GetType() == typeof(VideoWall)
                                         select new UnitModel(e);

            List<UnitModel> listResult = res.ToList();

            Dictionary<Guid, ObservableCollection<EnhancedTreeViewItem>> tmpChildren = new Dictionary<Guid, ObservableCollection<EnhancedTreeViewItem>>();
            Dictionary<Guid, List<UnitModel>> vmgTupleDecoderServer = new Dictionary<Guid, List<UnitModel>>();
            List<UnitModel> decodermons = new List<UnitModel>();


            foreach (var vmg in listResult.Where(x => x.Unit.GetType() == typeof(Vmg)))
            {
                IEnumerable<UnitModel> decoderWithVmg = listResult.Where(x => x.Unit.GetType() == typeof(VideoWall) && x.Unit.ParentUuid == vmg.Unit.Uuid);
                vmgTupleDecoderServer.Add(vmg.Unit.Uuid, decoderWithVmg.ToList());
            }

            for (int i = 0; i < listResult.Count; i++)
            {
                UnitModel result = listResult[i];

                if (result.UnitType == typeof(Site))
                {
                }
                else if (result.UnitType == typeof(VideoWall) || result.UnitType == typeof(Vmg))
                {
                    // Vmgs and walls whose parent is the user group become roots. The rest are
                    // grouped by ParentUuid and attached in the next loop.
                    if (result.ParentUuid == UserGroupUuid)
                    {
                        rootItem.Children.Add(result);
                        result.Parent = rootItem;
                    }
                    else
                    {
                        if (!tmpChildren.ContainsKey(result.ParentUuid))
                        {
                            tmpChildren[result.ParentUuid] = new ObservableCollection<EnhancedTreeViewItem>();
                        }

                        tmpChildren[result.ParentUuid].Add(result);
                    }
                }
            }

            // Each item receives its bucket of children or a fresh empty collection, and each
            // bucket is removed after use. Items whose ParentUuid matches no item in listResult
            // stay in tmpChildren and are dropped from the tree.
            for (int i = 0; i < listResult.Count; i++)
            {
                UnitModel result = listResult[i];
                // Items that are neither VideoWall nor Vmg are set to disabled.
                if (result.UnitType != typeof(VideoWall) && result.UnitType != typeof(Vmg))
                    result.IsEnabled = false;

                if (tmpChildren.ContainsKey(result.Uuid))
                {
                    result.Children = tmpChildren[result.Uuid];

                    for (int j = 0; j < result.Children.Count; j++)
                    {
                        var item = result.Children[j] as UnitModel;
                        item.Parent = result;
                    }

                    tmpChildren.Remove(result.Uuid);
                }
                else
                {
                    result.Children = new ObservableCollection<EnhancedTreeViewItem>();
                }

            }



            return rootItem.Children;
        }



        /// <summary>
        /// Builds a tree of Vmgs, their decoder servers, and those servers' decoder monitors.
        /// Monitors are gathered only from decoder servers whose ParentUuid equals the Uuid of a
        /// Vmg in the list, and each monitor is given icon paths based on its server's decoder
        /// type. Linking then uses the same two passes as the other builders, and every item other
        /// than a monitor has MultiSelected cleared.
        /// </summary>
        public static ObservableCollection<EnhancedTreeViewItem> SortUnitListAsUnitModelsForDecoderMonitorTree(IEnumerable<BaseObj> units, EnhancedTreeViewItem rootItem, System.Guid UserGroupUuid)
        {
            rootItem.Children.Clear();

            List<CommonLib.BaseObj> unitList = units.ToList();
            unitList.RemoveAll(item => !(item is CommonLib.BaseUnit));
            // Name order set here survives the type-rank OrderBy below, because that sort is
            // stable.
            units = unitList.OrderBy(item => ((CommonLib.BaseUnit)item).Name);

            IEnumerable<UnitModel> res = from e in units.OrderBy(e => e.GetType() == typeof(Vmg) ? 0 : e.GetType() == typeof(DecoderServer) ? 1 : 2)
                                         where e.GetType() == typeof(Vmg) || e.GetType() == typeof(DecoderServer)
                                         select new UnitModel(e);

            List<UnitModel> listResult = res.ToList();


            Dictionary<Guid, ObservableCollection<EnhancedTreeViewItem>> tmpChildren = new Dictionary<Guid, ObservableCollection<EnhancedTreeViewItem>>();

            Dictionary<Guid, List<UnitModel>> vmgTupleDecoderServer = new Dictionary<Guid, List<UnitModel>>();

            List<UnitModel> decodermons = new List<UnitModel>();

            foreach (var vmg in listResult.Where(x => x.Unit.GetType() == typeof(Vmg)))
            {
                // listResult is a materialized list, so the servers found here are the same
                // UnitModel objects that the linking passes will later attach.
                IEnumerable<UnitModel> decoderWithVmg = listResult.Where(x => x.Unit.GetType() == typeof(DecoderServer) && x.Unit.ParentUuid == vmg.Unit.Uuid);
                vmgTupleDecoderServer.Add(vmg.Unit.Uuid, decoderWithVmg.ToList());

                // The server's monitor list is sorted by m_nDecoderMonitorIndex and stored back on
                // the server, so that list is reordered as a side effect before the monitors are
                // wrapped.
                foreach (var decoderserver in decoderWithVmg.ToList())
                {
                    ((DecoderServer)decoderserver.Unit).m_lstDecoderMonitor = ((DecoderServer)decoderserver.Unit).m_lstDecoderMonitor.OrderBy(f => f.m_nDecoderMonitorIndex).ToList();
                    foreach (DecoderMonitor decodermonuint in ((DecoderServer)decoderserver.Unit).m_lstDecoderMonitor)
                    {
                        UnitModel model = new UnitModel(decodermonuint);

                        // Software decoder types give their monitors the swmonitor set, and NYX_L
                        // and NYX_K give the hwmonitor set. Monitors of any other decoder type get
                        // no image strings from this method.
                        if (((DecoderServer)decoderserver.Unit).m_nDecoderType == CommonLib.DECODER_TYPE.TYPE_NYX1_4_S || ((DecoderServer)decoderserver.Unit).m_nDecoderType == CommonLib.DECODER_TYPE.TYPE_NYX1_9_S)
                        {
                            model.NormalImageString = "/VMM;component\\Icon\\manager_tree_swmonitor_normal.png";
                            model.MouseOverImageString = "/VMM;component\\Icon\\manager_tree_swmonitor_over.png";
                            model.MouseDownImageString = "/VMM;component\\Icon\\manager_tree_swmonitor_press.png";
                            model.DimImageString = "/VMM;component\\Icon\\manager_tree_swmonitor_disable.png";
                        }
                        else if (((DecoderServer)decoderserver.Unit).m_nDecoderType == CommonLib.DECODER_TYPE.TYPE_NYX_L || ((DecoderServer)decoderserver.Unit).m_nDecoderType == CommonLib.DECODER_TYPE.TYPE_NYX_K)
                        {

                            model.NormalImageString = "/VMM;component\\Icon\\manager_tree_hwmonitor_normal.png";
                            model.MouseOverImageString = "/VMM;component\\Icon\\manager_tree_hwmonitor_over.png";
                            model.MouseDownImageString = "/VMM;component\\Icon\\manager_tree_hwmonitor_press.png";
                            model.DimImageString = "/VMM;component\\Icon\\manager_tree_hwmonitor_disable.png";
                        }

                        // Monitors are collected separately and appended after the loop. This
                        // keeps listResult unchanged while it is still being queried for servers.
                        decodermons.Add(model);
                    }

                }

            }

            // Appending puts all monitors after the Vmgs and servers. This does not affect
            // linking, because buckets are keyed by parent Uuid and not by position.
            listResult.AddRange(decodermons);

            for (int i = 0; i < listResult.Count; i++)
            {
                UnitModel result = listResult[i];
                if (result.UnitType == typeof(Site))
                {
                }
                else if (result.UnitType == typeof(DecoderServer) || result.UnitType == typeof(Vmg) || result.UnitType == typeof(DecoderMonitor))
                {
                    // A monitor whose ParentUuid equals the user group would become a root.
                    // Otherwise it lands in the bucket of its server's Uuid.
                    if (result.ParentUuid == UserGroupUuid)
                    {
                        rootItem.Children.Add(result);
                        result.Parent = rootItem;
                    }
                    else
                    {
                        if (!tmpChildren.ContainsKey(result.ParentUuid))
                        {
                            tmpChildren[result.ParentUuid] = new ObservableCollection<EnhancedTreeViewItem>();
                        }

                        tmpChildren[result.ParentUuid].Add(result);
                    }
                }
            }

            for (int i = 0; i < listResult.Count; i++)
            {
                UnitModel result = listResult[i];
                // Items of other types are disabled. The three tree types keep whatever IsEnabled
                // value they already had.
                if (result.UnitType != typeof(DecoderServer) && result.UnitType != typeof(Vmg) && result.UnitType != typeof(DecoderMonitor))
                    result.IsEnabled = false;

                // Only decoder monitors keep their existing MultiSelected value. Vmgs and decoder
                // servers always have it set to false here.
                if (result.UnitType != typeof(DecoderMonitor))
                    result.MultiSelected = false;

                // The bucket is moved into Children and removed from tmpChildren, so no later item
                // can claim it. Monitors whose server was not attached remain unlinked.
                if (tmpChildren.ContainsKey(result.Uuid))
                {
                    result.Children = tmpChildren[result.Uuid];

                    for (int j = 0; j < result.Children.Count; j++)
                    {
                        var item = result.Children[j] as UnitModel;
                        item.Parent = result;
                    }

                    tmpChildren.Remove(result.Uuid);
                }
                else
                {
                    result.Children = new ObservableCollection<EnhancedTreeViewItem>();
                }

            }
            return rootItem.Children;
        }

        /// <summary>
        /// To sort units as unit models.
        /// </summary>
        public static ObservableCollection<EnhancedTreeViewItem> SortUnitListAsUnitModels(IEnumerable<BaseObj> units, EnhancedTreeViewItem rootItem,
            List<Type> typeFilter, System.Func<UnitModel, bool> rootUnitChecker, System.Func<UnitModel, bool> checkSomethingForEachUnitModel = null,
            System.Func<UnitModel, object> doSomethingForEachUnitModel = null)
        {
            // Despite the typeFilter parameter, only objects whose runtime type is exactly Site
            // are wrapped and linked, in Uuid order. rootUnitChecker decides which Sites become
            // top-level items.
            rootItem.Children.Clear();

            IEnumerable<UnitModel> res = from e in units.OrderBy(e => e.Uuid)
                                         where (typeof(Site) == e.GetType())
                                         select new UnitModel(e);

            List<UnitModel> listResult = res.ToList();

            Dictionary<Guid, ObservableCollection<EnhancedTreeViewItem>> tmpChildren = new Dictionary<Guid, ObservableCollection<EnhancedTreeViewItem>>();

            for (int i = 0; i < listResult.Count; i++)
            {
                UnitModel result = listResult[i];

                // When rootUnitChecker returns true, the Site goes under rootItem. When it returns
                // false, the Site is grouped under its ParentUuid, and it appears in the tree only
                // if another Site has that Uuid.
                if (rootUnitChecker.Invoke(result))
                {
                    rootItem.Children.Add(result);
                    result.Parent = rootItem;
                }
                else
                {
                    if (!tmpChildren.ContainsKey(result.ParentUuid))
                    {
                        tmpChildren[result.ParentUuid] = new ObservableCollection<EnhancedTreeViewItem>();
                    }

                    tmpChildren[result.ParentUuid].Add(result);
                }
            }

            // Second pass: attaches each bucket to the Site whose Uuid matches and sets each
            // child's Parent back to that Site. Every leaf gets a fresh empty collection.
            for (int i = 0; i < listResult.Count; i++)
            {
                UnitModel result = listResult[i];
                if (tmpChildren.ContainsKey(result.Uuid))
                {
                    result.Children = tmpChildren[result.Uuid];
                    foreach (UnitModel item in result.Children)
                    {
                        item.Parent = result;
                    }
                    tmpChildren.Remove(result.Uuid);
                }
                else
                {
                    result.Children = new ObservableCollection<EnhancedTreeViewItem>();
                }

                // doSomethingForEachUnitModel runs only when checkSomethingForEachUnitModel is
                // given and returns true for that item. It runs after the item's Children have
                // been attached, in Uuid order, and its return value is ignored.
                if (checkSomethingForEachUnitModel != null)
                    if (checkSomethingForEachUnitModel.Invoke(result))
                        if (doSomethingForEachUnitModel != null)
                            doSomethingForEachUnitModel.Invoke(result);
            }

            // First throws InvalidOperationException if units holds no object whose runtime type
            // is exactly UserGroup. A UserGroup must therefore be present for the method to reach
            // its return.
            UserGroup userGroup = units.First(x => x.GetType() == typeof(UserGroup)) as UserGroup;

            IEnumerable<UnitModel> unitModels = from e in units.OrderBy(e => e.Uuid)
                                          where typeFilter.Exists(t => t == e.GetType())
                                          select new UnitModel(e);

            // Returns the live rootItem.Children, now filled with the root Sites and their nested
            // Site children.
            return rootItem.Children;
        }

        public CMCommUtil() { }
    }
}
