/*
 * Edits the wall spots of the selected video wall, that is, which camera flags and input-device
 * event types in a spot bring up which wall layout and monitor layout. A wall selection fills the
 * spot tree and the wall layout grid. Selecting a spot loads its stored event list into
 * CurrentSpotEventList, and selecting a wall layout draws the tile preview and lists the cameras
 * of the chosen tile or monitor layout. Before every selection change, UpdateCurrentSpotEventList
 * folds the camera checkboxes and input-type checkboxes back into that list, and Apply sends the
 * spot to the system manager. Data center events and request responses arrive through OnEvent and
 * OnResponse and keep the static bound collections in step.
 */
using CommonLib;
using CommonLib.Channels;
using LogLib;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using VMM.Infrastructure;
using VMM.Model;
using VMM.Common;
using Unity;
using EventInfo = CommonLib.Control.EventInfo;
using WallSpotEvent = CommonLib.Channels.WallSpot.WallSpotEvent;
using LOG_TYPE = CommonLib.LOG_TYPE;
namespace VMM
{
    public partial class SpotManagementWall : UserControl
    {
        /// <summary>
        /// Static, so every instance of the control and any code that uses
        /// SpotManagementWall.WallSpotNodeCollection share one collection; clearing it anywhere
        /// empties every view bound to it. The four collections below are shared in the same way.
        /// </summary>
        public static ObservableCollection<WallSpotNodeItem> WallSpotNodeCollection = new ObservableCollection<WallSpotNodeItem>();
        public static ObservableCollection<WallLayoutGridItem> WallLayoutItemCollection = new ObservableCollection<WallLayoutGridItem>();
        public static ObservableCollection<CameraGridItem> CameraItemCollection = new ObservableCollection<CameraGridItem>();
        public static ObservableCollection<MonitorLayoutGridItem> MonitorLayoutItemCollection = new ObservableCollection<MonitorLayoutGridItem>();
        public static ObservableCollection<SpotEventGridItem> SpotEventItemCollection = new ObservableCollection<SpotEventGridItem>();
        /// <summary>
        /// Working event list of the selected spot. Camera entries are keyed by (wall layout,
        /// monitor layout, sender camera) and hold combined bit flags. Input-port entries are keyed
        /// by (wall layout, sender device, log type) and hold a single log type in m_nEventFlag.
        /// The field is replaced by a new copy when a spot is selected. UpdateCurrentSpotEventList
        /// and SetInputDeviceEventType make it the same object as the node's m_lstWallSpotEvent.
        /// </summary>
        List<CommonLib.Channels.WallSpot.WallSpotEvent> CurrentSpotEventList = new List<CommonLib.Channels.WallSpot.WallSpotEvent>();

        #region For Tree

        /// <summary>
        /// Event types offered for the device selected in ExternalDeviceTree. The list is rebuilt
        /// on each device selection, and every entry gets item_eventTypeTreeItemChecked as its
        /// checked handler.
        /// </summary>
        private static ObservableCollection<EventTypeTreeItemModel> lstInputDeviceEvenType = new ObservableCollection<EventTypeTreeItemModel>();
        /// <summary>
        /// Root item that is never shown; its Children are the top-level nodes of the device tree
        /// (recorders), exposed through ExternalDevices.
        /// </summary>
        protected static EnhancedTreeViewItem rootExternalDeviceItem = new EnhancedTreeViewItem();

        public static ObservableCollection<EventTypeTreeItemModel> LstInputDeviceEvenType
        {
            get { return lstInputDeviceEvenType; }
        }

        /// <summary>
        /// The setter swaps the root's Children collection. SortUnitListAsUnitModel fills and
        /// returns that same collection, so RefreshDeviceTree assigns the collection to itself.
        /// </summary>
        public static ObservableCollection<EnhancedTreeViewItem> ExternalDevices
        {
            get { return rootExternalDeviceItem.Children; } set { rootExternalDeviceItem.Children = value; }
        }
        
        #endregion
       
        private readonly IDataCenter dataCenter;
        private readonly ISystemManager systemManager;
        /// <summary>
        /// Monitor layout whose cameras fill the camera grid. OnChecked uses it for alarm handling
        /// and falls back to the selected tile when it is still empty.
        /// </summary>
        private Guid m_nSelectedMLUID = Guid.Empty;
        /// <summary>
        /// Wall layout Uuid stamped on the events that UpdateCurrentSpotEventList creates.
        /// WLDataGrid_SelectionChanged updates it only after saving, so the previous layout's
        /// checkboxes are stored under the previous Uuid.
        /// </summary>
        private Guid m_nSelectedWLUID = Guid.Empty;
        /// <summary>
        /// Null until the first wall selection. Evt_WallDeviceComboItemChanged creates it once and
        /// afterwards only swaps its wallDevice.
        /// </summary>
        private WallComboItem m_selectedWall = null;

        /// <summary>
        /// Snapshot of the camera list taken after each wall layout or tile selection.
        /// textboxSearch_TextChanged restores the grid from it when the search box is emptied.
        /// </summary>
        List<CameraGridItem> comp_Origin = new List<CameraGridItem>();

        #region For Container
        /// <summary>
        /// Cleared on every device tree rebuild in SortUnitListAsUnitModel.
        /// </summary>
        public Dictionary<Guid, UnitModel> _siteDictionary = new Dictionary<Guid, UnitModel>();   // (장소 Uuid, UnitModel 장소 Object)
        public Dictionary<UnitModel, UnitModel> _cameraToDevice = new Dictionary<UnitModel, UnitModel>(); // (Camera, Device)
        /// <summary>
        /// Filled by SortUnitListAsUnitModel with every unit it attaches under a recorder. It also
        /// serves as the check that a unit is placed only once.
        /// </summary>
        public Dictionary<Guid, UnitModel> _allCameraDictionary = new Dictionary<Guid, UnitModel>();   // (Camera Uuid, Camera Object)
        public Dictionary<UnitModel, List<UnitModel>> _siteToDevices = new Dictionary<UnitModel, List<UnitModel>>();    // (장소, Device들)
        #endregion

        /// <summary>
        /// Set when an add-spot request is sent and cleared when the ADD_OBJECT response with
        /// ADD_SVM_WALLSPOT arrives. While it is true, the Add button only shows a message.
        /// </summary>
        bool IsSavingWallSpot = false;
        /// <summary>
        /// Device whose event types are currently in lstInputDeviceEvenType.
        /// ExternalDeviceTree_SelectedItemChanged saves before it updates this field, so the
        /// checked types are stored under the device they belonged to.
        /// </summary>
        private Guid nBeforeSelectedDevice = Guid.Empty;

        /// <summary>
        /// Services are resolved only outside the designer, so in design mode dataCenter and
        /// systemManager stay null. DataContext is the control itself so that the XAML can bind to
        /// its properties, including the static collections.
        /// </summary>
        public SpotManagementWall()
        {
            InitializeComponent();
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                dataCenter = App.UnityContainer.Resolve<IDataCenter>();
                systemManager = App.UnityContainer.Resolve<ISystemManager>();
            }
            ucVideoWallCombo.SelectedItemChanged += new ucSpotManagementVideoWallSetting.WallComboItemEventHandler(ucVideoWallCombo_SelectedItemChanged);
            ucSpread.InitSpread += new ucSpreadSheet.InitSpreadEventHandler(ucSpread_InitSpread);
            MLDataGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(MLDataGrid_SelectionChanged);
            DataContext = this;
        }

        #region Events 
        /// <summary>
        /// Selection handler for the monitor layout grid, used for VIDEOWALL_EX walls. It saves the
        /// current camera checkboxes before the grid is cleared, because clearing first would lose
        /// them. It then lists the cameras of the chosen monitor layout.
        /// </summary>
        private void MLDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateCurrentSpotEventList();

            var MonitorItem = (MonitorLayoutGridItem)MLDataGrid.SelectedItem;
            if (MonitorItem == null)
                return;
            SpotManagementWall.CameraItemCollection.Clear();
            InsertCameraList(MonitorItem.MLInfo.Uuid);
            m_nSelectedMLUID = MonitorItem.MLInfo.Uuid;
        }

        /// <summary>
        /// Reloads the spot list and the wall layout list. Both filter by m_selectedWall, which is
        /// set in Evt_WallDeviceComboItemChanged.
        /// </summary>
        void ucVideoWallCombo_SelectedItemChanged(WallComboItem item)
        {
            RefreshSpotTreeView();
            RefreshWallLayoutList();
        }

        private System.Windows.Input.ICommand _treeViewSearchCommand;
        /// <summary>
        /// Search 명령
        /// </summary>
        public System.Windows.Input.ICommand TreeViewSearchCommand
        {
            get
            {
                // Created on first access; the same command instance is returned after that.
                if (_treeViewSearchCommand == null)
                    _treeViewSearchCommand = new DelegateCommand(() => OnSearchCommand());
                return _treeViewSearchCommand;
            }
        }
        private void OnSearchCommand()
        {
            SearchEngine();
        }

        #region ucSpread
        /// <summary>
        /// Tile selection in the preview follows the same steps: save the checkboxes, list the
        /// tile's layout cameras, remember the layout, then snapshot the list for the search reset.
        /// </summary>
        private void ucSpread_SelectedItemChanged(MonitorTile item)
        {
            UpdateCurrentSpotEventList();
            SpotManagementWall.CameraItemCollection.Clear();
            InsertCameraList(item.LayoutItemUuid);
            m_nSelectedMLUID = item.LayoutItemUuid;
            comp_Origin.Clear();
            foreach (var obj in SpotManagementWall.CameraItemCollection)
            {
                comp_Origin.Add(obj);
            }
        }

        private void ucSpread_InitSpread()
        {
            // A size of 0 by 0 is used before any wall is known.
            ucSpread.MakeWallLayoutSize(0, 0);
        }

        private void ucSpread_fpSpreadResize()
        {
            // Sizes the preview grid to the selected wall's row and column counts; with no wall
            // selected nothing happens.
            if (m_selectedWall != null)
            {
                VideoWall wallDevice = m_selectedWall.wallDevice;
                ucSpread.MakeWallLayoutSize(wallDevice.m_nRow, wallDevice.m_nColumn);
            }
        }
        #endregion
        #endregion

        #region Functions

        // For WallSpot Event Managing

        private void UpdateCurrentSpotEventList()
        {
            // Folds the UI state into CurrentSpotEventList in two passes: first the camera rows,
            // then the input-device event types. Example: camera C in monitor layout M under wall
            // layout W with flags 0x5 replaces any old (W, M, C) entry with a new one holding 0x5.
            // If all its flags are cleared to 0, the old entry is removed and nothing is added.
            WallSpotNodeItem selectedItem = (WallSpotNodeItem)WallSpotTree.SelectedItem;
            WallLayoutGridItem selectedWLItem = (WallLayoutGridItem)WLDataGrid.SelectedItem;
            MonitorLayoutGridItem selectedMLItem = (MonitorLayoutGridItem)MLDataGrid.SelectedItem;

            // Returns without saving when there is no wall, spot or wall layout selected, so edits
            // made in that state are not stored.
            if (m_selectedWall == null || selectedItem == null || selectedWLItem == null)
                return;
            WallSpotEvent NewSpotEvent;

            foreach (var camItem in SpotManagementWall.CameraItemCollection)
            {
                //Get Event Flag
                NewSpotEvent = new WallSpotEvent();
                // The wall layout comes from m_nSelectedWLUID, while the monitor layout comes from
                // each row's own MLUID.
                NewSpotEvent.m_nWallLayoutUuid = m_nSelectedWLUID;
                NewSpotEvent.m_MonitorLayoutUuid = camItem.MLUID;
                NewSpotEvent.m_EventSenderUuid = camItem.CamUID;
                NewSpotEvent.m_nEventFlag = camItem.GetEventFlag();

                // Matches the old entry on wall layout, monitor layout and camera. Entries for the
                // same camera under other layouts stay untouched.
                var oldSpotEvent = CurrentSpotEventList.Find(delegate(WallSpotEvent SpotEvent) { return ((SpotEvent.m_nWallLayoutUuid == m_nSelectedWLUID) && (SpotEvent.m_MonitorLayoutUuid == camItem.MLUID) && (SpotEvent.m_EventSenderUuid == camItem.CamUID)); });
                if (oldSpotEvent != null)
                {
                    CurrentSpotEventList.Remove(oldSpotEvent);
                }

                // A zero flag means the camera has no event in this layout, so no entry is kept
                // for it.
                if (NewSpotEvent.m_nEventFlag != 0)
                    CurrentSpotEventList.Add(NewSpotEvent);
            }

            UnitModel selectedDeviceModel = ExternalDeviceTree.SelectedItem as UnitModel;

            // Input pass for nBeforeSelectedDevice. Each offered log type drops its existing entry
            // and adds it back only if it is checked. Example: types A and B with only A checked
            // leave (W, device, A) and no (W, device, B).
            foreach (var eventtype in lstInputDeviceEvenType)
            {
                var item = CurrentSpotEventList.Find(delegate(WallSpotEvent SpotEvent) { return ((SpotEvent.m_nEventSenderType == SPOT_EVENT_SENDER_TYPE.INPUT_PORT)
                                                                                                    && (SpotEvent.m_nWallLayoutUuid == m_nSelectedWLUID)
                                                                                                    && (SpotEvent.m_EventSenderUuid == nBeforeSelectedDevice)
                                                                                                    && (SpotEvent.m_nEventFlag == (uint)eventtype.LogType)); });
                if (item != null)
                {
                    CurrentSpotEventList.Remove(item);
                }

                NewSpotEvent = new WallSpotEvent();
                // An unchecked type adds nothing, so unchecking a box deletes its entry.
                if (eventtype.IsChecked)
                {
                    NewSpotEvent.m_nWallLayoutUuid = m_nSelectedWLUID;
                    NewSpotEvent.m_MonitorLayoutUuid = Guid.Empty;
                    NewSpotEvent.m_EventSenderUuid = nBeforeSelectedDevice;
                    NewSpotEvent.m_nEventSenderType = SPOT_EVENT_SENDER_TYPE.INPUT_PORT;
                    NewSpotEvent.m_nEventFlag = (uint)eventtype.LogType;

                    // A log type whose value is 0 is never stored, the same rule the camera pass
                    // uses.
                    if (NewSpotEvent.m_nEventFlag != 0)
                        CurrentSpotEventList.Add(NewSpotEvent);
                }
            }
            // Drops entries whose sender no longer exists in the data center before the list is
            // attached to the spot.
            CheckEventSenderExist();

            // Attaches the list object itself, not a copy, so later edits to CurrentSpotEventList
            // also change the node's spot until the field is replaced.
            selectedItem.WSpotInfo.m_lstWallSpotEvent = CurrentSpotEventList;

        }

        private void CheckEventSenderExist()
        {
            // Collects every recorder, camera, sensor and relay from the data center and removes
            // each event whose sender Uuid matches none of them. The lookup is linear for each
            // event. If a category's list does not come back as a List<BaseUnit>, that category is
            // skipped, and the events of its senders are removed.
            List<BaseObj> buList = new List<BaseObj>();
            List<BaseUnit> lstUnit = dataCenter.SelectItemList(CHANNEL_TYPE.RECORDER, "list") as List<BaseUnit>;
            if (lstUnit != null)
            {
                buList.AddRange(lstUnit);
            }

            List<BaseUnit> lstCamUnit = dataCenter.SelectItemList(CHANNEL_TYPE.CAMERA, "list") as List<BaseUnit>;
            if (lstCamUnit != null)
            {
                buList.AddRange(lstCamUnit);
            }

            List<BaseUnit> lstSensorUnit = dataCenter.SelectItemList(CHANNEL_TYPE.SENSOR, "list") as List<BaseUnit>;
            if (lstSensorUnit != null)
            {
                buList.AddRange(lstSensorUnit);
            }

            List<BaseUnit> lstRelayUnit = dataCenter.SelectItemList(CHANNEL_TYPE.RELAY, "list") as List<BaseUnit>;
            if (lstRelayUnit != null)
            {
                buList.AddRange(lstRelayUnit);
            }

            // Removals are collected first because removing from a List while a foreach runs over
            // it throws InvalidOperationException.
            List<CommonLib.Channels.WallSpot.WallSpotEvent> RemoveList = new List<CommonLib.Channels.WallSpot.WallSpotEvent>();

            foreach (var spotevent in CurrentSpotEventList)
            {
                if (buList.Find((item) => item.Uuid == spotevent.m_EventSenderUuid) == null)
                {
                    RemoveList.Add(spotevent);
                }
            }

            foreach (var spoteventremove in RemoveList)
            {
                CurrentSpotEventList.Remove(spoteventremove);
            }
        }

        // End of Spot Event Managing

        private void InsertCameraList(Guid nMLUID)
        {
            // Builds the camera rows for monitor layout nMLUID from two sources: the layout's
            // m_arrCamUuid, then map entries of type CAMERA. index runs across both, so rows are
            // numbered 1..n in that order. Nothing is listed unless a wall layout row is selected
            // and the layout exists.
            uint index = 0;
            Layout layoutInfo = (Layout)dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, nMLUID);
            WallLayoutGridItem WLItem = (WallLayoutGridItem)WLDataGrid.SelectedItem;
            if (WLItem != null && layoutInfo != null)
            {
                foreach (Guid camuid in layoutInfo.m_arrCamUuid)
                {
                    // index 업데이트
                    Camera camera = (Camera)dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, camuid);
                    if (camera != null)
                    {
                        Recorder selectedDevice = dataCenter.SelectItem(CHANNEL_TYPE.RECORDER, camera.ParentUuid) as Recorder;

                        // No recorder gives an empty name. When App.GetUseDeviceName() is false
                        // the recorder's Name is used, otherwise an empty string. The map branch
                        // below uses Name2 in that case.
                        string deviceName = selectedDevice == null ? "" : !App.GetUseDeviceName() ? selectedDevice.Name : "";

                        // The pre-increment makes the first row number 1.
                        var CamItem = new CameraGridItem(++index, nMLUID, camera, deviceName);
                        // Restores this camera's flags from the entry for exactly this wall
                        // layout, monitor layout and camera.
                        var matchedEvent = CurrentSpotEventList.Find(SpotEvent => ((SpotEvent.m_nWallLayoutUuid == WLItem.WLInfo.Uuid) && (SpotEvent.m_MonitorLayoutUuid == nMLUID) && (SpotEvent.m_EventSenderUuid == CamItem.CamUID)));
                        if (matchedEvent != null)
                        {
                            CamItem.SetEventFlag(matchedEvent.m_nEventFlag);
                        }
                        // Entries of the same camera under another wall layout or monitor layout
                        // disable their flags on this row, so a camera flag is configured in only
                        // one place per spot. Example: flag 0x4 set for the camera under W1 shows
                        // 0x4 greyed out when the camera is edited under W2.
                        var SpotEvents = CurrentSpotEventList.FindAll(item => item.m_EventSenderUuid == CamItem.CamUID);

                        if (SpotEvents != null)
                        {
                            foreach (WallSpotEvent item in SpotEvents)
                            {
                                WallSpotEvent Event = item;
                                if ((Event.m_nWallLayoutUuid != WLItem.WLInfo.Uuid) || (Event.m_MonitorLayoutUuid != nMLUID))
                                {
                                    CamItem.SetEventDisble(Event.m_nEventFlag);
                                }
                            }
                        }

                        // A fixed mask is disabled on every tile row.
                        CamItem.SetEventDisble(0x7FFF800000000000);

                        if (selectedDevice == null)
                        {
                        }
                        else if (selectedDevice.RecorderType != RECORDER_TYPE.ANALOG_ND42 && selectedDevice.RecorderType != RECORDER_TYPE.ANALOG_NRC4 && selectedDevice.RecorderType != RECORDER_TYPE.ANALOG_NRC3)
                        {
                            var lstBaseUnitSensor = dataCenter.SelectItemList(CHANNEL_TYPE.SENSOR, "list") as List<BaseUnit>;
                            if (lstBaseUnitSensor != null)
                            {
                                foreach (var sanobject in lstBaseUnitSensor)
                                {
                                    var sensoritem = sanobject;
                                    if (selectedDevice.Uuid == sensoritem.ParentUuid)
                                    {
                                        var item = sensoritem as CommonLib.Channels.Sensor;
                                        if (item != null)
                                        {
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For the three analog recorder types, this looks for entries of other
                            // cameras with the SVME_RECORDER_DUAL_CHECKED bit under any wall
                            // layout. If such a camera shares this camera's recorder, that bit is
                            // disabled here. Example: C1 and C2 on the same analog recorder R;
                            // once C1 holds the bit, C2's row cannot set it.
                            var CamFlags = CurrentSpotEventList.FindAll(item => item.m_EventSenderUuid != CamItem.CamUID && ((item.m_nEventFlag & (uint)SVMEventFlags.SVME_RECORDER_DUAL_CHECKED) == (uint)SVMEventFlags.SVME_RECORDER_DUAL_CHECKED));
                            if (CamFlags != null)
                            {
                                foreach (WallSpotEvent item in CamFlags)
                                {
                                    var RecCamera = dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, item.m_EventSenderUuid) as Camera;
                                    if (RecCamera != null)
                                    {
                                        if (selectedDevice.Uuid == RecCamera.ParentUuid)
                                            CamItem.SetEventDisble((uint)SVMEventFlags.SVME_RECORDER_DUAL_CHECKED);
                                    }
                                }
                            }

                        }

                        SpotManagementWall.CameraItemCollection.Add(CamItem);
                    }                    
                }

                // Second source: cameras placed on the layout's maps. Their index continues after
                // the tile rows.
                foreach (Layout.Map map in layoutInfo.m_lstMap)
                {
                    foreach (Layout.Map.MapEntry entry in map.m_lstEntry)
                    {
                        if (entry.m_nEntryType == MAP_OBJECT_TYPE.CAMERA)
                        {
                            // index 업데이트
                            Camera camera = dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, entry.m_nEntryGUID) as Camera;
                            if (camera != null)
                            {
                                Recorder selectedDevice = dataCenter.SelectItem(CHANNEL_TYPE.RECORDER, camera.ParentUuid) as Recorder;
                                string deviceName = selectedDevice == null ? "" : !App.GetUseDeviceName() ? selectedDevice.Name : selectedDevice.Name2;

                                var CamItem = new CameraGridItem(++index, nMLUID, camera, deviceName);
                                // Flags are restored and disabled exactly as for tile rows.
                                var matchedEvent = CurrentSpotEventList.Find(SpotEvent => (SpotEvent.m_nWallLayoutUuid == WLItem.WLInfo.Uuid) && (SpotEvent.m_MonitorLayoutUuid == nMLUID) && (SpotEvent.m_EventSenderUuid == CamItem.CamUID));
                                if (matchedEvent != null)
                                {
                                    CamItem.SetEventFlag(matchedEvent.m_nEventFlag);
                                }

                                var SpotEvents = CurrentSpotEventList.FindAll(item => item.m_EventSenderUuid == CamItem.CamUID);
                                if (SpotEvents != null)
                                {
                                    foreach (WallSpotEvent item in SpotEvents)
                                    {
                                        WallSpotEvent Event = item;
                                        if ((Event.m_nWallLayoutUuid != WLItem.WLInfo.Uuid) || (Event.m_MonitorLayoutUuid != nMLUID))
                                        {
                                            CamItem.SetEventDisble(Event.m_nEventFlag);
                                        }
                                    }
                                }


                                // The same fixed mask as for tile rows.
                                CamItem.SetEventDisble(0x7FFF800000000000);
                                
                                if (selectedDevice != null && selectedDevice.RecorderType != RECORDER_TYPE.ANALOG_ND42
                                    && selectedDevice.RecorderType != RECORDER_TYPE.ANALOG_NRC4
                                    && selectedDevice.RecorderType != RECORDER_TYPE.ANALOG_NRC3)
                                {
                                    var lstBaseUnitSensor = dataCenter.SelectItemList(CHANNEL_TYPE.SENSOR, "list") as List<BaseUnit>;
                                    if (lstBaseUnitSensor != null)
                                    {
                                        foreach (var sanobject in lstBaseUnitSensor)
                                        {
                                            var sensoritem = sanobject;
                                            if (selectedDevice.Uuid == sensoritem.ParentUuid)
                                            {
                                                var item = sensoritem as CommonLib.Channels.Sensor;
                                                if (item != null)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                                SpotManagementWall.CameraItemCollection.Add(CamItem);
                            }
                        }
                    }
                }


                // Alarm handling runs only after the whole list is built, because
                // DEviceAlarmChanged acts only when the row count equals the number of resolvable
                // tile cameras. When map entries add rows, the counts differ and that call does
                // nothing.
                foreach (CameraGridItem item in SpotManagementWall.CameraItemCollection)
                {
                    
                    if (item.IsAlarm)
                        DEviceAlarmChanged(true, layoutInfo.Uuid, item.CamUID);
                }
            }
        }

        public void RefreshSpotTreeView()
        {
            // The tree is cleared first and refilled with the spots whose m_WallUuid is the
            // selected wall. With no wall selected, it stays empty.
            WallSpotNodeCollection.Clear();
            var result = dataCenter.SelectItemList(CONFIGURATION_TYPE.WALLSPOT, "list") as List<BaseConfig>;
            if (result != null)
            {
                foreach (CommonLib.Channels.WallSpot spot in result)
                {
                    if ((m_selectedWall != null) && (m_selectedWall.wallDevice.Uuid == spot.m_WallUuid))
                    {
                        WallSpotNodeCollection.Add(new WallSpotNodeItem(spot));
                    }
                }

                if (WallSpotNodeCollection.Count > 0)
                {
                    TreeViewItem parentItem = WallSpotTree.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
                    if (parentItem != null)
                    {
                    }
                }
            }
        }

        public void RefreshWallLayoutList()
        {
            // Lists only NORMAL wall layouts of the selected wall, numbered 1..n in the data
            // center's order. SEQUENCE layouts are also excluded by Evt_AddObject and
            // Evt_UpdateObject.
            WallLayoutItemCollection.Clear();
            var result = dataCenter.SelectItemList(CONFIGURATION_TYPE.WALLLAYOUT, "list") as List<BaseConfig>;
            if (result != null)
            {
                uint index = 0;

                foreach (WallLayout wallLayout in result)
                {
                    if (wallLayout.m_nWallLayoutType == WALL_LAYOUT_TYPE.NORMAL)
                    {
                        if ((m_selectedWall != null) && (m_selectedWall.wallDevice.Uuid == wallLayout.m_WallUuid))
                        {
                            WallLayoutItemCollection.Add(new WallLayoutGridItem(++index, wallLayout));
                        }
                    }
                }
            }
        }

        public void RefreshMonitorLayoutList(WallLayout wallLayout)
        {
            // Fills the monitor layout grid used for VIDEOWALL_EX walls. A null wall layout just
            // leaves the grid empty.
            MonitorLayoutItemCollection.Clear();
            if (wallLayout != null)
            {
                uint index = 0;

		foreach( var mitem in wallLayout.m_lstWallLayoutItem )
		{
		    // Only monitor items of type LAYOUT that carry a Uuid are listed; layouts missing from
		    // the data center are skipped without using up a number.
		    if( mitem.m_nMonitorItemType == MONITOR_ITEM_TYPE.LAYOUT
			&& mitem.m_MonitorItemUuid != Guid.Empty )
		    {
			var layout = dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, mitem.m_MonitorItemUuid) as Layout;
			if( layout != null ) {
			    MonitorLayoutItemCollection.Add(new MonitorLayoutGridItem(++index, layout.DeepCopy()));				
			}
		    }
	       }

                // Checks each monitor layout row that has at least one camera (non-input-port)
                // entry in this wall layout. Example: an entry (W, M2, C) checks M2 but not M1.
                foreach( var MLItem in MonitorLayoutItemCollection ) {
                    if (CurrentSpotEventList.Find(
                            (Item) => (Item.m_nEventSenderType != SPOT_EVENT_SENDER_TYPE.INPUT_PORT) 
				   && (Item.m_nWallLayoutUuid == wallLayout.Uuid) 
				   && (Item.m_MonitorLayoutUuid == MLItem.MLInfo.Uuid)) != null) {
                        MLItem.IsSelected = true;
                    }
                }

                if (MonitorLayoutItemCollection.Count != 0)
                {
                    // After the Clear the selection is empty, so selecting row 0 fires
                    // MLDataGrid_SelectionChanged, which lists the first layout's cameras.
                    MLDataGrid.SelectedIndex = 0;
                }
            }
        }

        public void RefreshDeviceTree()
        {
            // DateTime ticks are 100 ns units, so the elapsed time is divided by 10,000,000 to get
            // seconds; 25,000,000 ticks log as 2.5.
            long start = DateTime.Now.Ticks;

            List<BaseUnit> lstUnit = dataCenter.SelectAllDeviceUnitList();

            // Refers to the same list object, so the RemoveAll below also affects what is sorted.
            IEnumerable<BaseUnit> SortedUnitList = lstUnit;
          
            // Create Filter
            var filter = new List<Type>()
            {
                typeof (Site),
                typeof (Recorder),
                typeof (CommonLib.Channels.Camera),
                typeof (Sensor),
                typeof (Relay)
            };

            // Drops every camera whose Capability has bit 0 set. The cast assumes that units with
            // ChannelType CAMERA are Camera objects.
            lstUnit.RemoveAll(x => (x.ChannelType == CHANNEL_TYPE.CAMERA) && 
            							((long)(x as CommonLib.Channels.Camera).Capability & 1) == 1);

            // SortName
            ExternalDevices.Clear();
            // Rebuilds the tree, then SearchEngine reapplies the current sort and search text to
            // the new nodes.
            ExternalDevices = SortUnitListAsUnitModel(SortedUnitList, filter);
            SearchEngine();

            long end = DateTime.Now.Ticks;
            LogManager.OutputDebugString("VMM.LayoutManagement.RefreshCameraTreeView()-!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!카메라 트리 그리는데 걸린 시간은? " + ((end - start) / 10000000.0).ToString() + "초");
        }


        /// <summary>
        /// Unit Model의 객체를 리스트로 변환한 뒤 Tree 구조로 Return
        /// </summary>
        /// <param name="units">
        /// Full List를 가지고 있는 List
        /// </param>
        /// <param name="typeFilter">
        /// 구현 요소는 Site, Recorder, Camera, Sensor, Relay가 있음.
        /// </param>
        /// <returns></returns>
        public ObservableCollection<EnhancedTreeViewItem> SortUnitListAsUnitModel(IEnumerable<BaseObj> units, List<Type> typeFilter)
        {
            UserGroup usergroup = null;
            foreach (BaseObj item in units)
            {
                if (item is UserGroup)
                {
                    usergroup = item as UserGroup;
                    break;
                }
            }
            var result = new ObservableCollection<EnhancedTreeViewItem>();

            // OrderBy is a stable sort, so ranking by type afterwards keeps the ParentUuid order
            // within each rank: Site 1, Recorder 2, Camera/Sensor/Relay 3, anything else 4. The
            // Where compares exact runtime types, so subclasses of the filter types are dropped.
            units = units.OrderBy(x => x.ParentUuid);
            var unitModels = units.OrderBy(e =>
                        e.GetType() == typeof(Site) ? 1 :
                        e.GetType() == typeof(Recorder) ? 2 :
                        (e.GetType() == typeof(CommonLib.Channels.Camera) || e.GetType() == typeof(Sensor) || e.GetType() == typeof(Relay)) ? 3 : 4
                        )
                .Where(e => typeFilter.Exists(t => t == e.GetType()))
                .Select(e => new UnitModel(e));
            // Materialising once matters because the query creates new UnitModel objects;
            // enumerating it again would create different instances.
            var unitsList = unitModels.ToList();


            Dictionary<uint, ObservableCollection<EnhancedTreeViewItem>> parentTypeAndIndexAsKey = new Dictionary<uint, ObservableCollection<EnhancedTreeViewItem>>();
            _siteDictionary.Clear();
            _cameraToDevice.Clear();
            _siteToDevices.Clear();
            _allCameraDictionary.Clear(); 

            var dicRecorder = new Dictionary<Guid, UnitModel>();
            var dicDevice = new Dictionary<Guid, UnitModel>();

            // First pass: recorders become collapsed top-level nodes added straight to
            // ExternalDevices. All other units go into dicDevice. If a Uuid appears twice, the
            // first one is kept.
            foreach (var item in unitsList)
            {
                if (item.UnitType == typeof(CommonLib.Channels.Recorder))
                {
                    item.IsExpand = false;
                    ExternalDevices.Add(item);
                    if (dicRecorder.ContainsKey(item.Uuid) == false)
                    {
                        dicRecorder.Add(item.Uuid, item);
                    }
                }
                else
                {
                    if (dicDevice.ContainsKey(item.Uuid) == false)
                    {
                        dicDevice.Add(item.Uuid, item);
                    }
                }
            }

            // Second pass: each non-recorder unit is attached under the recorder named by its
            // ParentUuid. Relays are attached only when their subtype is CHANNEL_SW. If the data
            // center has no record of a listed relay, the method returns null instead of the
            // collection.
            foreach (var device in dicDevice)
            {
                if (device.Value.UnitType == typeof(Relay))
                {
                    var relay = dataCenter.SelectItem(CHANNEL_TYPE.RELAY, device.Key) as Relay;

                    if (relay == null)
                        return null;

                    if ((ulong)relay.ChannelSubType != (ulong)RELAY_TYPE.CHANNEL_SW)
                        continue;
                }

                // A unit already attached is skipped, so each appears once in the tree.
                if (!_allCameraDictionary.ContainsKey(device.Key))
                {
                    if (dicDevice.ContainsKey(device.Key))
                    {
                        var parent = dicDevice[device.Key];
                        UnitModel parentItem;
                        // TryGetValue leaves parentItem null when the parent is not a recorder in
                        // this list, and such units are not added to the tree.
                        dicRecorder.TryGetValue(parent.ParentUuid, out parentItem);
                        if (parentItem == null && dicRecorder.ContainsKey(parent.ParentUuid))
                        {
                            parentItem = new UnitModel(dicRecorder[parent.ParentUuid].Unit);
                            parentItem.IsExpand = false;
                        }
                        if (parentItem != null)
                        {
                            // The unit is added as a child of its recorder and recorded as
                            // attached.
                            parentItem.AddChild(parent, false);
                            _allCameraDictionary.Add(parent.Uuid, parent);
                        }
                    }
                }

            }

            // The collection that received the recorders in the first pass.
            return ExternalDevices;
        }


        #endregion 
        #region Events

        private void LayoutRoot_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Work is done only when the control becomes visible. Hiding it does nothing.
            if ((bool)e.NewValue)
            {
                // Subscribed on every show; the handler removes itself after the first
                // ContainersGenerated status.
                WallSpotTree.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;

                // Subscribe DataCenter Event
                MainWindow parentWindow = this.Parent as MainWindow;
                // Routes data center events and request responses to OnEvent and OnResponse. This
                // call is made every time the control is shown.
                dataCenter.SetEventHandler(OnEvent, OnResponse);
                VideoWall wall = dataCenter.GetSelectedWall() as VideoWall;

                if (wall != null)
                {
                    // If the data center already has a selected wall, it is adopted; otherwise the
                    // lists are refreshed for whatever m_selectedWall holds.
                    Evt_WallDeviceComboItemChanged(wall);
                }
                else
                {
                    // Data Refresh
                    RefreshSpotTreeView();
                    RefreshWallLayoutList();
                }

                // The preview and the monitor layout grid stay hidden until a spot is selected;
                // WallSpotTree_SelectedItemChanged shows the preview again.
                ucSpread.Visibility = Visibility.Hidden;
                MLDataGrid.Visibility = Visibility.Hidden;
                UpdateLanguage();
            }
        }

        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            // Acts only once the tree's containers exist; earlier statuses are ignored.
            if (WallSpotTree.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {

                WallSpotTree.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;

                TreeViewItem parentItem = WallSpotTree.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
                if (parentItem != null)
                {
                }
            }
        }

        /// <summary>
        /// Dispatches data center events by command, then sub-command. Every path returns ERR_NONE.
        /// </summary>
        public int OnEvent(EventObj EvtObj)
        {
            switch (EvtObj.m_nCommand)
            {
                case EVENT_TYPE.SVM_EVENT_SYSTEM:
                    // The sub-command is compared as an int because SELECTED_WALLDEVICE belongs to
                    // a different enum, SVM_SUB_EVENT_TYPE. The new wall is expected as the first
                    // data object.
                    if ((int)EvtObj.m_nSubCommand == (int)SVM_SUB_EVENT_TYPE.SELECTED_WALLDEVICE)
                    {
                        Evt_WallDeviceComboItemChanged((VideoWall)EvtObj.m_lstData[0]);
                    }
                    else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.ADD_OBJECT)
                    {
                        {
                            // An ADD_OBJECT system event reloads the cameras of the selected tile
                            // and refreshes the texts.
                            RefreshCameraList();
                            UpdateLanguage();
                        }
                    }
                    break;
                case EVENT_TYPE.ADD_OBJECT:
                    Evt_AddObject(EvtObj);
                    break;
                case EVENT_TYPE.UPDATE_OBJECT:
                    Evt_UpdateObject(EvtObj);
                    break;
                case EVENT_TYPE.DELETE_OBJECT:
                    Evt_DeleteObject(EvtObj);
                    break;
            }
            return (int)ERROR_STATUS.ERR_NONE;
        }

        private void Evt_AddObject(EventObj EvtObj)
        {
            // Each added object may be a wall spot, a wall layout, or neither. Only objects that
            // belong to the selected wall are shown.
            foreach (BaseObj Data in EvtObj.m_lstData)
            {
                CommonLib.Channels.WallSpot spot = Data as CommonLib.Channels.WallSpot;
                if (spot != null && m_selectedWall != null && m_selectedWall.wallDevice.Uuid == spot.m_WallUuid)
                {
                    bool exist = false;
                    // Guards against duplicates, since OnResponse may already have added the same
                    // spot after the add request.
                    foreach (WallSpotNodeItem item in WallSpotNodeCollection)
                    {
                        if (item.WSpotInfo.Uuid == spot.Uuid)
                        {
                            exist = true;
                            break;
                        }
                    }
                    if (!exist)
                    {
                        WallSpotNodeCollection.Add(new WallSpotNodeItem(spot));
                    }
                }

                WallLayout wallLayout = Data as WallLayout;
                if (wallLayout != null && m_selectedWall != null && m_selectedWall.wallDevice.Uuid == wallLayout.m_WallUuid)
                {
                    // 모니터 레이아웃 리스트에 등록된 레이아웃은 무시한다.
                    if (wallLayout.m_nWallLayoutType == WALL_LAYOUT_TYPE.SEQUENCE)
                    {
                        // The return ends the whole method, so objects after a SEQUENCE layout in
                        // the same event are not processed.
                        return;
                    }

                    bool exist = false;
                    foreach (WallLayoutGridItem item in WallLayoutItemCollection)
                    {
                        if (item.WLInfo.Uuid == wallLayout.Uuid)
                        {
                            exist = true;
                            break;
                        }
                    }
                    if (!exist)
                    {
                        // Count + 1 keeps the rows numbered 1..n; for example, three rows give the
                        // new one number 4.
                        WallLayoutItemCollection.Add(new WallLayoutGridItem((uint)(WallLayoutItemCollection.Count + 1), wallLayout));
                    }
                }
            }
        }

        private void Evt_UpdateObject(EventObj EvtObj)
        {
            // Only wall spot, wall layout and monitor layout updates are handled; spot event
            // updates are ignored.
            switch (EvtObj.m_nSubCommand)
            {
                case SUB_EVENT_TYPE.UPDATE_WALLSPOT:
                    if (EvtObj.m_lstData.Count > 0)
                    {
                        // Only the first data object is read.
                        CommonLib.Channels.WallSpot spot = EvtObj.m_lstData[0] as CommonLib.Channels.WallSpot;
                        if (spot != null)
                        {
                            foreach (WallSpotNodeItem item in WallSpotNodeCollection)
                            {
                                if (item.WSpotInfo.Uuid == spot.Uuid)
                                {
                                    // Replaces the node's spot object. The event list attached to
                                    // the previous object stays with that object.
                                    item.WSpotInfo = spot;
                                    item.Text = spot.Name;
                                    break;
                                }
                            }
                        }
                    }
                    break;

                case SUB_EVENT_TYPE.UPDATE_WALLLAYOUT:
                    if (EvtObj.m_lstData.Count > 0)
                    {
                        WallLayout wallLayout = EvtObj.m_lstData[0] as WallLayout;
                        if (wallLayout != null)
                        {
                            // Events that no longer point to a valid layout are pruned before the
                            // grid is adjusted.
                            RemoveUnassignedSpotEvent();
                            int dataGridItemSelectIndex = 0;
                            bool bRemoveItem = false;

                            // dataGridItemSelectIndex ends as the position of the matching row.
                            // The increment is skipped by the break, so the index is exact.
                            foreach (WallLayoutGridItem item in WallLayoutItemCollection)
                            {
                                WallLayoutGridItem wallLayoutItem = item;
                                if (wallLayoutItem.WLInfo.Uuid == wallLayout.Uuid)
                                {
                                    // A layout that became SEQUENCE leaves the grid, since only
                                    // NORMAL layouts are listed; otherwise the row takes the new
                                    // data and name.
                                    if (wallLayout.m_nWallLayoutType == WALL_LAYOUT_TYPE.SEQUENCE)
                                    {
                                        bRemoveItem = true;
                                    }
                                    else
                                    {
                                        wallLayoutItem.WLInfo = wallLayout;
                                        wallLayoutItem.Name = wallLayout.Name;
                                    }
                                    break;
                                }
                                ++dataGridItemSelectIndex;
                            }
                            if (bRemoveItem)
                            {
                                // The number is read before removal for renumbering.
                                uint deletedItemNumber = WallLayoutItemCollection[dataGridItemSelectIndex].Number;
                                WallLayoutItemCollection.RemoveAt(dataGridItemSelectIndex);
                                // Keeps a row selected near the removed one: the row that moved
                                // into its place, or the previous row if the last row was removed.
                                // Example: removing index 3 of 4 leaves 3 rows and selects index
                                // 2. Removing the only row sets -1, meaning no selection.
                                if (WallLayoutItemCollection.Count > dataGridItemSelectIndex)
                                {
                                    WLDataGrid.SelectedIndex = dataGridItemSelectIndex;
                                }
                                else
                                {
                                    WLDataGrid.SelectedIndex = dataGridItemSelectIndex - 1;
                                }

                                // Closes the gap in the numbering: rows 1,2,3,4 with 2 removed
                                // become 1,2,3.
                                foreach (WallLayoutGridItem item in WallLayoutItemCollection)
                                {
                                    WallLayoutGridItem LayoutItem = item;
                                    if (LayoutItem.Number > deletedItemNumber)
                                    {
                                        LayoutItem.Number--;
                                    }
                                }
                            }

                            else
                            {
                                if (WLDataGrid.SelectedItem != null)
                                {
                                    WallLayoutGridItem SelectedWLItem = (WallLayoutGridItem)WLDataGrid.SelectedItem;
                                    if (SelectedWLItem.WLInfo.Uuid == wallLayout.Uuid)
                                    {
                                        // When the updated layout is the selected one, the preview
                                        // and lists are rebuilt by rerunning the selection
                                        // handler, which does not use its arguments.
                                        WLDataGrid_SelectionChanged(this, null);
                                    }
                                }
                            }
                        }
                    }
                    break;

                case SUB_EVENT_TYPE.UPDATE_LAYOUT:
                    // A changed monitor layout is redrawn only if the selected wall layout shows
                    // it.
                    MonitorLayoutUpdateProcess(EvtObj.Uuid);
                    break;
                case SUB_EVENT_TYPE.UPDATE_SPOTEVENT:
                default:
                    break;
            }
        }

        private void Evt_DeleteObject(EventObj EvtObj)
        {
            int dataGridItemSelectIndex;
            bool bRemoveItem;
            // Deletions carry only the Uuid in EvtObj.Uuid, so rows are matched on that.
            switch (EvtObj.m_nSubCommand)
            {
                case SUB_EVENT_TYPE.UPDATE_WALLSPOT:
                    dataGridItemSelectIndex = 0;
                    bRemoveItem = false;
                    foreach (WallSpotNodeItem item in WallSpotNodeCollection)
                    {
                        if (item.WSpotInfo.Uuid == EvtObj.Uuid)
                        {
                            bRemoveItem = true;
                            break;
                        }
                        dataGridItemSelectIndex++;
                    }
                    if (bRemoveItem)
                    {
                        // The index is exact because the loop stops before incrementing at the
                        // match.
                        WallSpotNodeCollection.RemoveAt(dataGridItemSelectIndex);
                    }
                    break;

                case SUB_EVENT_TYPE.UPDATE_WALLLAYOUT:
                    dataGridItemSelectIndex = 0;
                    bRemoveItem = false;
                    foreach (WallLayoutGridItem item in WallLayoutItemCollection)
                    {
                        WallLayoutGridItem wallLayoutItem = item;
                        if (wallLayoutItem.WLInfo.Uuid == EvtObj.Uuid)
                        {
                            bRemoveItem = true;
                            break;
                        }
                        dataGridItemSelectIndex++;
                    }
                    // Same removal, reselection and renumbering steps as when a layout turns into
                    // SEQUENCE.
                    if (bRemoveItem)
                    {
                        uint deletedItemNumber = WallLayoutItemCollection[dataGridItemSelectIndex].Number;
                        WallLayoutItemCollection.RemoveAt(dataGridItemSelectIndex);
                        if (WallLayoutItemCollection.Count > dataGridItemSelectIndex)
                        {
                            WLDataGrid.SelectedIndex = dataGridItemSelectIndex;
                        }
                        else
                        {
                            WLDataGrid.SelectedIndex = dataGridItemSelectIndex - 1;
                        }

                        foreach (WallLayoutGridItem item in WallLayoutItemCollection)
                        {
                            WallLayoutGridItem LayoutItem = item;
                            if (LayoutItem.Number > deletedItemNumber)
                            {
                                LayoutItem.Number--;
                            }
                        }
                    }
                    break;

                case SUB_EVENT_TYPE.UPDATE_LAYOUT:
                    MonitorLayoutUpdateProcess(EvtObj.Uuid);
                    break;
                case SUB_EVENT_TYPE.UPDATE_SPOTEVENT:
                default:
                    break;
            }
        }

        private void MonitorLayoutUpdateProcess(Guid nMonitorLayoutUID)
        {
            // Stale events are pruned first, whether or not the preview is redrawn.
            RemoveUnassignedSpotEvent();

            if (WLDataGrid.SelectedItem != null)
            {
                var selectedItem = (WallLayoutGridItem)WLDataGrid.SelectedItem;
                bool bMonitorLayoutInWallLayout = false;

                // Scans the selected wall layout's rows by columns; a 2 by 3 layout takes at most
                // 6 tile lookups. At the first tile showing the changed layout, the selection
                // handler reloads once and both loops stop.
                for (int i = 0; i < selectedItem.WLInfo.m_nRow; i++)
                {
                    for (int j = 0; j < selectedItem.WLInfo.m_nCol; j++)
                    {
                        MonitorTile Item = ucSpread.GetMonitorTileTag(i, j);
                        if (Item != null && Item.LayoutItemUuid == nMonitorLayoutUID)
                        {
                            WLDataGrid_SelectionChanged(this, null);
                            bMonitorLayoutInWallLayout = true;
                            break;
                        }
                    }
                    if (bMonitorLayoutInWallLayout)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the answers to this control's requests. Every path returns ERR_NONE.
        /// </summary>
        public int OnResponse(RequestObj ResObj)
        {
            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.ADD_OBJECT:
                    // Only the wall spot add clears the saving flag; other add responses leave it
                    // as is.
                    if ((int)ResObj.m_nSubCommand == (int)SVM_SUB_REQ_TYPE.ADD_SVM_WALLSPOT)
                    {
                        IsSavingWallSpot = false;
                    }
                    if (ResObj.m_lstData != null && ResObj.m_lstData.Count > 0)
                    {
                        CommonLib.Channels.WallSpot spotInfo = ResObj.m_lstData[0] as CommonLib.Channels.WallSpot;
                        // The spot is listed only if it belongs to the selected wall.
                        if (spotInfo != null && m_selectedWall != null && m_selectedWall.wallDevice.Uuid == spotInfo.m_WallUuid)
                        {
                            bool exist = false;
                            foreach (WallSpotNodeItem item in WallSpotNodeCollection)
                            {
                                WallSpotNodeItem spotItem = item;
                                if (spotItem.WSpotInfo.Uuid == spotInfo.Uuid)
                                {
                                    exist = true;
                                    break;
                                }
                            }
                            if (!exist)
                            {
                                WallSpotNodeCollection.Add(new WallSpotNodeItem(spotInfo));
                            }
                            // Selects the last tree item, where a new spot is appended.
                            // ContainerFromIndex returns null for items whose container is not
                            // generated yet, and then nothing is selected.
                            TreeViewItem newItem = WallSpotTree.ItemContainerGenerator.ContainerFromIndex(WallSpotTree.Items.Count - 1) as TreeViewItem;
                            if (newItem != null)
                            {
                                newItem.IsSelected = true;
                            }
                        }
                    }
                    break;

                case REQ_TYPE.DELETE_OBJECT:
                    CommonLib.Channels.WallSpot deletedSpotInfo = null;
                    if (ResObj.m_lstData != null && ResObj.m_lstData.Count >0 )
                    {
                        deletedSpotInfo = ResObj.m_lstData[0] as CommonLib.Channels.WallSpot;
                    }
                    // A response without a wall spot as its first data object is ignored.
                    if (deletedSpotInfo == null)
                    {
                        break;
                    }                                       
                    int dataGridItemSelectIndex = 0;
                    bool bRemoveItem = false;
                    foreach (WallSpotNodeItem item in WallSpotNodeCollection)
                    {
                        WallSpotNodeItem spotItem = item;
                        if (spotItem.WSpotInfo.Uuid == deletedSpotInfo.Uuid)
                        {
                            bRemoveItem = true;

                            foreach (var layout in ucMainControlBar.WallModeComboItemCollection)
                            {
                                if (layout.WallModeUuid == deletedSpotInfo.Uuid)
                                {
                                    break;
                                }
                            }

                            break;
                        }
                        dataGridItemSelectIndex++;
                    }
                    // After removal, the item now at the same index is selected, or the previous
                    // one when the last item was removed. Example: removing index 1 of 3 selects
                    // the new index 1; removing index 2 of 3 selects index 1. When the list
                    // becomes empty, ContainerFromIndex(-1) gives null and nothing is selected.
                    if (bRemoveItem)
                    {
                        WallSpotNodeCollection.RemoveAt(dataGridItemSelectIndex);
                        if (WallSpotNodeCollection.Count > dataGridItemSelectIndex)
                        {
                            TreeViewItem newItem = WallSpotTree.ItemContainerGenerator.ContainerFromIndex(dataGridItemSelectIndex) as TreeViewItem;
                            if (newItem != null)
                            {
                                newItem.IsSelected = true;
                            }
                        }
                        else if (WallSpotNodeCollection.Count == dataGridItemSelectIndex)
                        {
                            TreeViewItem newItem = WallSpotTree.ItemContainerGenerator.ContainerFromIndex(dataGridItemSelectIndex-1) as TreeViewItem;
                            if (newItem != null)
                            {
                                newItem.IsSelected = true;
                            }
                        }
                        else if (WallSpotNodeCollection.Count > 0)
                        {
                            TreeViewItem newItem = WallSpotTree.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
                            if (newItem != null)
                            {
                                newItem.IsSelected = true;
                            }
                        }
            }
                    break;

                case REQ_TYPE.SET_INFO:
		    var subReqType = ResObj.m_nSubCommand;
                    // A SET_INFO answer for wall spot data renames the selected node when it is
                    // the updated spot. The first data object is cast directly.
                    if ((int)subReqType == (int)SVM_SUB_REQ_TYPE.ADD_SVM_WALLSPOT)
                    {
                        var updateSpotConfig = (CommonLib.Channels.WallSpot)ResObj.m_lstData[0];
                        var selectNode = (WallSpotNodeItem)WallSpotTree.SelectedItem;
                        if (selectNode != null && updateSpotConfig.Uuid == selectNode.WSpotInfo.Uuid)
                        {
                            selectNode.Text = updateSpotConfig.Name;
                        }
                    }
                    break;
            }

            return (int)ERROR_STATUS.ERR_NONE;
        }


        private void Evt_WallDeviceComboItemChanged(VideoWall wallDevice)
        {
            // Data Refresh
            if (m_selectedWall == null)
            {
                // Created only once; later calls just swap the wall inside it.
                m_selectedWall = new WallComboItem(new VideoWall());
            }

            m_selectedWall.wallDevice = wallDevice;
            // Both lists are refilled for the new wall, and the device tree, monitor layouts and
            // event rows are cleared until a spot is picked.
            RefreshSpotTreeView();
            RefreshWallLayoutList();
            ExternalDevices.Clear();
            MonitorLayoutItemCollection.Clear();
            SpotEventItemCollection.Clear();
        }

        #endregion

        #region Button Event

        private void Button_AddWallSpot_Click(object sender, RoutedEventArgs e)
        {
            if (m_selectedWall != null)
            {
                Language language = CommonLib.Language.GetInstance();

                // While an add is still pending, a second click only shows a message.
                if (IsSavingWallSpot)
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFORM, language.GetText("IDS_SVM_ERROR_MSG_SAVING"), this);
                    return;
                }
                else
                {
                    int MaxWallSpotCount = 5;
                    // The per-wall spot limit is read from the registry, with 5 as the default.
                    CommUtil.GetRegValue(@"SVM(VMM)\MaxWallSpotCnt", ref MaxWallSpotCount, 5);

                    uint count = 0;

                    var result = dataCenter.SelectItemList(CONFIGURATION_TYPE.WALLSPOT, "list") as List<BaseConfig>;
                    if (result != null)
                    {
                        // Counts the stored spots of this wall. Example: with the limit 5 and 5
                        // spots stored, the button only shows the limit message.
                        foreach (CommonLib.Channels.WallSpot spot in result)
                        {
                            if (spot.m_WallUuid == m_selectedWall.wallDevice.Uuid)
                            {
                                count++;
                            }
                        }
                    }

                    if (MaxWallSpotCount <= count)
                    {
                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFORM, language.GetText("IDS_SVM_MSG_MAXWALLSPOT_COUNT_REACHED"), this);
                        return;
                    }
                    else
                    {
                        // The flag is set before the request is sent; OnResponse clears it and
                        // adds the new node.
                        IsSavingWallSpot = true;
                        string WallSpotname = "New Wall Spot";
                        systemManager.SVMC_AddWallSpot(m_selectedWall.wallDevice.Uuid, WallSpotname, "");
                    }
                }
            }
        }

        private void Button_DeleteWallSpot_Click(object sender, RoutedEventArgs e)
        {
            Language language = CommonLib.Language.GetInstance();
            var selectedItem = (WallSpotNodeItem)WallSpotTree.SelectedItem;
            if (m_selectedWall != null && selectedItem != null)
            {
                Guid uuid = Guid.Empty;
                // SVMC_GetWallMode fills uuid with the Uuid of the running spot or sequence.
                var WallMode = systemManager.SVMC_GetWallMode(selectedItem.WSpotInfo.m_WallUuid, ref uuid);
                if (WallMode == WALLMODE.WALLSPOT)
                {
                    // Deleting the spot that is currently running needs confirmation. After Yes,
                    // the wall mode is set to NONE. The wall's saved last mode is reset and stored
                    // only if that call succeeds. The delete request is sent either way.
                    if (uuid == selectedItem.WSpotInfo.Uuid)
                    {
                        if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.INFORM, language.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), this) == MessageBoxResult.Yes)
                        {
                            var selectedWall = dataCenter.GetSelectedWall() as VideoWall;
                            if (selectedWall != null)
                            {
                                if (systemManager.SVMC_SetWallMode(selectedWall.ParentUuid, selectedWall.Uuid, WALLMODE.NONE, Guid.Empty))
                                {
                                    selectedWall.m_LastWallModeUuid = Guid.Empty;
                                    selectedWall.m_LastWallModeType = WALLMODE.NONE;
                                    systemManager.SVMC_SetWallInfo(selectedWall, true);
                                }
                                // The wall that is stopped comes from
                                // dataCenter.GetSelectedWall(), while the spot is deleted under
                                // m_selectedWall.
                                systemManager.SVMC_DeleteWallSpot(m_selectedWall.wallDevice.Uuid, selectedItem.WSpotInfo.Uuid);
                            }
                            else
                            {
                                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_SELECTWALL"));
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // A spot that is not running is deleted without asking. The node leaves
                        // the tree when the DELETE_OBJECT response arrives.
                        systemManager.SVMC_DeleteWallSpot(m_selectedWall.wallDevice.Uuid, selectedItem.WSpotInfo.Uuid);
                    }
                }
                else
                {
                    systemManager.SVMC_DeleteWallSpot(m_selectedWall.wallDevice.Uuid, selectedItem.WSpotInfo.Uuid);
                }
            }
            else
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFORM, language.GetText("IDS_SVM_MSG_PLEASE_SELECT_WALLSPOT"), this);
            }
        }

        #endregion

        #region WallLayout DataGrid Selecting

        private void WLDataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            // Starting the edit as soon as a checkbox cell becomes current makes one click toggle
            // the box, instead of one click to select and another to check.
            if (WLDataGrid.CurrentColumn is DataGridCheckBoxColumn)
                WLDataGrid.BeginEdit();
        }

        private void WLDataGrid_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            var checkBox = e.EditingElement as CheckBox;
            // Flipping the box while the cell prepares for editing completes that single-click
            // toggle.
            if (checkBox != null)
                checkBox.IsChecked = !checkBox.IsChecked;
        }

        private void WallSpotTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var selectedItem = (WallSpotNodeItem)WallSpotTree.SelectedItem;

            if (selectedItem != null)
            {
                // Asks the system manager for the spot, then reads the data center's copy. If the
                // copy is found, its event list is deep-copied into CurrentSpotEventList and
                // pruned of missing senders.
                systemManager.SVMC_GetWallSpot(selectedItem.WSpotInfo.m_WallUuid, selectedItem.WSpotInfo.Uuid);
                var element = dataCenter.SelectItem(CONFIGURATION_TYPE.WALLSPOT, selectedItem.WSpotInfo.Uuid) as CommonLib.Channels.WallSpot;

                if (element != null)
                {
                    CurrentSpotEventList = element.DeepCopy().m_lstWallSpotEvent;
                    CheckEventSenderExist();
                }
                else
                    element = selectedItem.WSpotInfo;   // not stored: the node's own name and reset time are shown
                // The fields come from the stored spot when found, otherwise from the node's own
                // info, and are written into both the text boxes and the node.
                selectedItem.WSpotInfo.Name = txtSpotName.Text = element.Name;
                selectedItem.WSpotInfo.Description = txtDescription.Text = element.Description;
                selectedItem.WSpotInfo.m_nResetTime = element.m_nResetTime;
                TextboxResetTime.Text = element.m_nResetTime.ToString();
                // Events that no longer point to a valid layout are pruned, and the device tree is
                // rebuilt for this spot.
                RemoveUnassignedSpotEvent();
                RefreshDeviceTree();

            }
            else
            {
                txtSpotName.Text = "";
                txtDescription.Text = "";
                TextboxResetTime.Text = "";
                ExternalDevices.Clear();
                SpotEventItemCollection.Clear();
            }

            VideoWall videoWall = dataCenter.SelectItem(CHANNEL_TYPE.VIDEO_WALL, m_selectedWall.wallDevice.Uuid) as VideoWall;
            ucSpread.Visibility = Visibility.Visible;
            // The preview starts from an empty WallLayout and an empty camera list until a wall
            // layout row is chosen.
            ucSpread.MakeWalllayoutSpreadTable(SPREAD_TYPE.WALLLAYOUT_SEQUENCE, videoWall, new WallLayout());
            SpotManagementWall.CameraItemCollection.Clear();
            // Clearing the selection first makes the later SelectedIndex = 0 a real change, so
            // WLDataGrid_SelectionChanged fires even if row 0 was selected before.
            WLDataGrid.SelectedIndex = -1;
            foreach (WallLayoutGridItem GridItem in WallLayoutItemCollection)
            {
                WallLayoutGridItem WLItem = GridItem;
                WLItem.IsSelected = false;
            }
            if (selectedItem != null && WallLayoutItemCollection.Count > 0)
            {
                WLDataGrid.SelectedIndex = 0;
                // After the first row is selected, the event list is loaded again from the data
                // center. This replaces what the selection handler folded in while the previous
                // device and its event types were still current.
                var result = dataCenter.SelectItem(CONFIGURATION_TYPE.WALLSPOT, selectedItem.WSpotInfo.Uuid) as CommonLib.Channels.WallSpot;
                if (result != null)
                {
                    CurrentSpotEventList = result.DeepCopy().m_lstWallSpotEvent;
                    CheckEventSenderExist();
                }
                RemoveUnassignedSpotEvent();
                foreach (WallLayoutGridItem GridItem in WallLayoutItemCollection)
                {
                    WallLayoutGridItem WLItem = GridItem;
                    foreach (CommonLib.Channels.WallSpot.WallSpotEvent SpotEvent in CurrentSpotEventList)
                    {
                        // A wall layout row is checked when any event of the spot, camera or
                        // input, targets it.
                        if (SpotEvent.m_nWallLayoutUuid.Equals(WLItem.WLInfo.Uuid))
                        {
                            WLItem.IsSelected = true;
                        }
                    }
                }
            }

            textboxSearch.Text = "";
            // The search box and the offered input types reset; a device must be selected again to
            // show its types.
            lstInputDeviceEvenType.Clear();
        }

        private void RemoveUnassignedSpotEvent()
        {
            // Without a selected wall nothing can be validated, so the list is left as it is.
            if (m_selectedWall == null || m_selectedWall.wallDevice == null)
                return;

            var selectedWall = dataCenter.SelectItem(CHANNEL_TYPE.VIDEO_WALL, m_selectedWall.wallDevice.Uuid) as VideoWall;
            if (selectedWall == null)
            {
                return;
            }

            var RemoveList = new List<WallSpotEvent>();

            foreach (var spotEvent in CurrentSpotEventList)
            {

                // Input-port entries have no monitor layout and are kept here;
                // CheckEventSenderExist is what removes them.
                if (spotEvent.m_nEventSenderType == SPOT_EVENT_SENDER_TYPE.INPUT_PORT)
                    continue;

                // A camera event survives only if three things hold. Its wall layout exists. That
                // layout has an item whose monitor item is the event's monitor layout, on a wall
                // monitor index that the selected wall lists with source type VIDEO_WALL. The
                // event's camera is listed in that monitor layout's m_arrCamUuid.
                bool bRemoveEvent = false;
                // Find WallLayout
                var wallLayout = dataCenter.SelectItem(CONFIGURATION_TYPE.WALLLAYOUT, spotEvent.m_nWallLayoutUuid) as WallLayout;
                if (wallLayout != null)
                {
                    var MonitorItem = wallLayout.m_lstWallLayoutItem.Find((item) =>
                    {
                        return (item.m_MonitorItemUuid == spotEvent.m_MonitorLayoutUuid) && (selectedWall.m_lstWallMonitor.Find((WallMonitor) => WallMonitor.m_nWallMonitorIndex == item.m_nWallMonitorIndex
                     && WallMonitor.m_nMonitorSourceType == SVM_DEVICE_TYPE.VIDEO_WALL) != null);
                    });

                    if (MonitorItem == null)
                    {
                        bRemoveEvent = true;
                    }
                    else
                    {
                        // If the monitor layout itself cannot be read, the event is kept.
                        var monitorLayout = dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, MonitorItem.m_MonitorItemUuid) as Layout;
                        if (monitorLayout != null)
                        {
                            bool MonitorLayoutCameracheck = false;
                            foreach (var uuid in monitorLayout.m_arrCamUuid)
                            {
                                if (uuid == spotEvent.m_EventSenderUuid)
                                {
                                    MonitorLayoutCameracheck = true;
                                    break;
                                }
                            }

                            if (!MonitorLayoutCameracheck)
                            {
                                bRemoveEvent = true;
                            }
                        }
                    }
                }
                else
                {
                    bRemoveEvent = true;
                }

                if (bRemoveEvent)
                {
                    RemoveList.Add(spotEvent);
                }
            }

            // Removed after the scan, because a List cannot change while it is being enumerated.
            foreach (var Event in RemoveList)
            {
                CurrentSpotEventList.Remove(Event);
            }

            // Check Wall Layout Item
            foreach (WallLayoutGridItem item in WLDataGrid.Items)
            {
                // Re-syncs every wall layout checkbox with whether any event for that layout
                // remains, input-port entries included.
                if (CurrentSpotEventList.Find(WallLayout => WallLayout.m_nWallLayoutUuid == item.WLInfo.Uuid) != null)
                {
                    item.IsSelected = true;
                }
                else
                {
                    item.IsSelected = false;
                }
            }
        }


        private void ExternalDeviceTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Saves the checked types of the previously selected device before the list is cleared
            // and nBeforeSelectedDevice changes.
            UpdateCurrentSpotEventList();

            lstInputDeviceEvenType.Clear();
            UnitModel selectedDeviceModel = ExternalDeviceTree.SelectedItem as UnitModel;
            var eventTable = dataCenter.GetEventTable();            //LogType 얻기

            // With nothing selected the type list stays empty and nBeforeSelectedDevice keeps the
            // old device.
            if (selectedDeviceModel == null) return;

            nBeforeSelectedDevice = selectedDeviceModel.Unit.Uuid;

            // The event table list depends on the unit. Sensors use one list per subtype
            // (external, audio, soft event, any other subtype). Relays are offered types only when
            // their subtype is CHANNEL_SW, and cameras use the camera list. In every case, only
            // entries with m_bEventAction set are offered.
            if (selectedDeviceModel.UnitType == typeof(Sensor))
            {
                var sensor = (CommonLib.Channels.Sensor)selectedDeviceModel.Unit;
                if ((ulong)sensor.ChannelSubType == (ulong)SENSOR_TYPE.EXTERNALSENSOR)
                {
                    var inputeventList = eventTable.GetList(UNIT_TYPE.EVENT_SENSOR);
                    foreach (EventInfo item in inputeventList)
                    {
                        if (item.m_bEventAction == true)
                        {
                            var inputEventTypeItem = new EventTypeTreeItemModel(item.m_nLogType, 0);
                            LstInputDeviceEvenType.Add(inputEventTypeItem);
                            // Each offered type reports its checkbox changes to
                            // item_eventTypeTreeItemChecked, which keeps the event grid in step.
                            inputEventTypeItem.eventTypeTreeItemChecked += new EventTypeTreeItemModel.EventTypeTreeItemModelEventHandler(item_eventTypeTreeItemChecked);
                        }

                    }
                }

                else if ((ulong)sensor.ChannelSubType == (ulong)SENSOR_TYPE.AUDIOSENSOR)
                {
                    var inputeventList = eventTable.GetList(UNIT_TYPE.EVENT_AUDIO);
                    foreach (EventInfo item in inputeventList)
                    {
                        if (item.m_bEventAction == true)
                        {
                            var inputEventTypeItem = new EventTypeTreeItemModel(item.m_nLogType, 0);
                            LstInputDeviceEvenType.Add(inputEventTypeItem);
                            inputEventTypeItem.eventTypeTreeItemChecked += new EventTypeTreeItemModel.EventTypeTreeItemModelEventHandler(item_eventTypeTreeItemChecked);
                        }
                    }

                }

                else if ((ulong)sensor.ChannelSubType == (ulong)SENSOR_TYPE.SOFTEVENT)
                {
                    var inputeventList = eventTable.GetList(UNIT_TYPE.EVENT_SOFTEVENT);
                    foreach (EventInfo item in inputeventList)
                    {
                        if (item.m_bEventAction == true)
                        {
                            var inputEventTypeItem = new EventTypeTreeItemModel(item.m_nLogType, 0);
                            LstInputDeviceEvenType.Add(inputEventTypeItem);
                            inputEventTypeItem.eventTypeTreeItemChecked += new EventTypeTreeItemModel.EventTypeTreeItemModelEventHandler(item_eventTypeTreeItemChecked);
                        }

                    }

                }

                else
                {
                    var inputeventList = eventTable.GetList(UNIT_TYPE.EVENT_DALSUNIT);
                    foreach (EventInfo item in inputeventList)
                    {
                        if (item.m_bEventAction == true)
                        {
                            var inputEventTypeItem = new EventTypeTreeItemModel(item.m_nLogType, 0);
                            LstInputDeviceEvenType.Add(inputEventTypeItem);
                            inputEventTypeItem.eventTypeTreeItemChecked += new EventTypeTreeItemModel.EventTypeTreeItemModelEventHandler(item_eventTypeTreeItemChecked);
                        }

                    }

                }

            }
            else if (selectedDeviceModel.UnitType == typeof(Relay))
            {
                var relay = (Relay)selectedDeviceModel.Unit;
                if ((ulong)relay.ChannelSubType == (ulong)RELAY_TYPE.CHANNEL_SW)
                {
                    var inputeventList = eventTable.GetList(UNIT_TYPE.EVENT_SMARTCAM);

                    foreach (EventInfo item in inputeventList)
                    {
                        if (item.m_bEventAction == true)
                        {
                            var inputEventTypeItem = new EventTypeTreeItemModel(item.m_nLogType, 0);
                            LstInputDeviceEvenType.Add(inputEventTypeItem);
                            inputEventTypeItem.eventTypeTreeItemChecked += new EventTypeTreeItemModel.EventTypeTreeItemModelEventHandler(item_eventTypeTreeItemChecked);
                        }

                    }
                }
            }
            else if (selectedDeviceModel.UnitType == typeof(CommonLib.Channels.Camera))
            {
                var camera = selectedDeviceModel.Unit as CommonLib.Channels.Camera;
                if (camera != null)
                {
                    // The parent recorder decides two camera exceptions. When it cannot be found
                    // (null), neither exception applies and both types are offered.
                    var parent = dataCenter.SelectItem(CHANNEL_TYPE.RECORDER, camera.ParentUuid) as Recorder;
                    var inputeventList = eventTable.GetList(UNIT_TYPE.EVENT_CAMERA);

                    foreach (EventInfo item in inputeventList)
                    {
                        if (item.m_bEventAction == true)
                        {
                            var inputEventTypeItem = new EventTypeTreeItemModel(item.m_nLogType, 0);

                            if ((int)item.m_nLogType == (int)EVENT_TYPE_ID.SVME_DUAL_COV_DETECTION)
                            {// 카메라의 경우 Dual_COV 타입인 경우에는 Recorder타입이 DVR(Third)일 때만 LstInputEvent에 추가해준다.
                                if (parent != null && parent.RecorderType != RECORDER_TYPE.ANALOG_NRC3)
                                    continue;
                            }
                            else if ((int)item.m_nLogType == (int)EVENT_TYPE_ID.SVME_VIDEO_LOSS)
                            {// 카메라의 경우 IVS 타입인 경우에는 Recorder 타입이 Analog RC(Fifth) 제외한 DVR 타입에서만 LstInputEvent에 추가해준다.
                                if (parent != null && parent.RecorderType == RECORDER_TYPE.ANALOG_NRC3)
                                    continue;
                            }

                            LstInputDeviceEvenType.Add(inputEventTypeItem);
                            inputEventTypeItem.eventTypeTreeItemChecked += new EventTypeTreeItemModel.EventTypeTreeItemModelEventHandler(item_eventTypeTreeItemChecked);
                        }
                    }
                }
            }


            // Ticks and disables the types already stored for this device.
            SetInputDeviceEventType();
        }

        private void item_eventTypeTreeItemChecked(EventTypeTreeItemModel item)
        {
            // Keeps the wall layout checkbox and the event grid in step with one type's checkbox.
            // CurrentSpotEventList itself changes later, in UpdateCurrentSpotEventList.
            var selectedWL = (WallLayoutGridItem)WLDataGrid.SelectedItem;
            var selectedDeviceModel = ExternalDeviceTree.SelectedItem as UnitModel;
            
            if (selectedWL == null || selectedDeviceModel == null)
            {
                return;
            }

            if (item.IsChecked)
            {
                selectedWL.IsSelected = true;

                // A row is added only if this device and log type are not listed yet; it is
                // numbered Count + 1.
                var eventItem = SpotEventItemCollection.FirstOrDefault(x => x.m_EventSenderUuid == selectedDeviceModel.Uuid && x.m_nEventFlag == item.LogType);
                if (eventItem == null)
                {
                    SpotEventItemCollection.Add(new SpotEventGridItem((uint)(SpotEventItemCollection.Count + 1),
                                        selectedDeviceModel.Name,
                                        item.Text,
                                        selectedDeviceModel.Uuid,
                                        item.LogType, ""));
                }
            }
            else
            {
                // The wall layout stays checked if another sender has an entry in it or any
                // offered type is still checked. Entries of this same device do not count.
                var spotEvent = CurrentSpotEventList.Find(spotevent => spotevent.m_nWallLayoutUuid == selectedWL.WLInfo.Uuid && spotevent.m_EventSenderUuid != selectedDeviceModel.Uuid);
                bool IsCheckedAnyone = false;
                foreach (var Item in lstInputDeviceEvenType)
                {
                    if (Item.IsChecked)
                    {
                        IsCheckedAnyone = true;
                        break;
                    }
                }

                if (spotEvent != null || IsCheckedAnyone)
                {
                    selectedWL.IsSelected = true;
                }
                else
                {
                    selectedWL.IsSelected = false;
                }

                // Renumbers the other rows in order while finding the one to remove. Example: rows
                // 1..4 with row 2 removed become 1, 2, 3.
                uint number = 1;
                SpotEventGridItem deleteItem = null;
                foreach (SpotEventGridItem EventItems in SpotEventItemCollection)
                {
                    if (EventItems.m_EventSenderUuid == selectedDeviceModel.Uuid
                        && EventItems.m_nEventFlag == item.LogType)
                    {
                        deleteItem = EventItems;
                    }
                    else
                    {
                        EventItems.Number = number++;
                    }
                }
                if (deleteItem != null)
                {
                    SpotEventItemCollection.Remove(deleteItem);
                }
            }
        }

        /// <summary>
        /// Monitor Tile 선택 시 Monitor의 Signal Input Type 에 따라 표시되는 Input Device 항목이 달라짐으로 그에 따른 메서드 추가
        /// </summary>
        private void SetInputDeviceEventType()
        {
            // Needs both a device and a spot; without either, the offered types stay unchecked and
            // enabled.
            var selectedDeviceModel = ExternalDeviceTree.SelectedItem as UnitModel;
            if (selectedDeviceModel == null)
                return;

            var selectedSpotItem = (WallSpotNodeItem)WallSpotTree.SelectedItem;
            if (selectedSpotItem == null)
                return;

            var selectedWLItem = (WallLayoutGridItem)WLDataGrid.SelectedItem;
            // Uses the node's own list, not a copy, so the pruning below also changes the node's
            // list.
            CurrentSpotEventList = selectedSpotItem.WSpotInfo.m_lstWallSpotEvent;
            CheckEventSenderExist();
            RemoveUnassignedSpotEvent();

            // Each stored input entry of this device, for an offered log type, is checked when it
            // belongs to the selected wall layout; otherwise its checkbox is disabled. Example:
            // type A stored under W1 shows checked while W1 is viewed and disabled while W2 is
            // viewed, so A drives one wall layout per spot.
            for (int i = 0; i < CurrentSpotEventList.Count; ++i)
            {
                if (CurrentSpotEventList[i].m_EventSenderUuid == selectedDeviceModel.Uuid)
                {
                    foreach (EventTypeTreeItemModel item in lstInputDeviceEvenType)
                    {
                        if ((CurrentSpotEventList[i].m_nEventSenderType == SPOT_EVENT_SENDER_TYPE.INPUT_PORT)
                            && (CurrentSpotEventList[i].m_nEventFlag == (uint)item.LogType))
                        {
                            if (selectedWLItem != null && CurrentSpotEventList[i].m_nWallLayoutUuid == selectedWLItem .WLInfo.Uuid)
                            {
                                item.IsChecked = true;
                            }
                            else
                            {
                                item.IsCheckBoxEnabled = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 월레이아웃에 설정된 InputDevice가 다른 월레이아웃에 설정되지 않도록 Disable하여 LayoutSpot이벤트에 겹치지 않도록 한다.
        /// </summary>
        private void SetDisableEventTypeCheckbox(List<WallSpotEvent> CurrentSpotEventList, WallLayoutGridItem selectedWL, EventTypeTreeItemModel item)
        {
            // Disables the given type's checkbox when any entry in the passed list targets
            // selectedWL. The parameter hides the field of the same name.
            for (int i = 0; i < CurrentSpotEventList.Count; ++i)
            {
                if (CurrentSpotEventList[i].m_nWallLayoutUuid == selectedWL.WLInfo.Uuid)
                {
                    item.IsCheckBoxEnabled = false;
                }
            }
        }
        #region Search

        private void RefreshCameraList()
        {
            // Reloads the camera rows of the selected tile, as used after a system add event. It
            // needs a spot, a wall and a wall layout row.
            var selectedItem = (WallSpotNodeItem)WallSpotTree.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }

            var selectedWLItem = (WallLayoutGridItem)WLDataGrid.SelectedItem;

            if (m_selectedWall != null && selectedWLItem != null)
            {
                SpotManagementWall.CameraItemCollection.Clear();
                MonitorTile selectedTag = ucSpread.GetSelectedMonitorTileTag();
                InsertCameraList(selectedTag.LayoutItemUuid);
            }

            // Search runs even when the list was not reloaded, so the sort and numbering stay
            // current.
            SearchEngine();
        }

        private void SearchEngine()
        {
            string searchWord = textboxSearch.Text;
            // Blank or whitespace text removes the filter; otherwise CameraSearchPredicate decides
            // which camera rows show.
            if (searchWord.Trim() == "")
                CameraDataGrid.Items.Filter = null;
            else
                CameraDataGrid.Items.Filter = CameraSearchPredicate;

            CameraDataGrid.Items.SortDescriptions.Clear();
            CameraAlarmDataGrid.Items.SortDescriptions.Clear();
            ExternalDeviceTree.Items.SortDescriptions.Clear();

            // Combo index 0 sorts the camera grids and the device tree by Name. Any other index
            // sorts cameras by CamUID and devices by CreateTime. The toggle checked means
            // ascending; unchecked or null means descending.
            if (OrderToggleButton != null) // DeSign은 Null임.
            {
                if (comboboxDevice1.SelectedIndex == 0)
                {
                    CameraDataGrid.Items.SortDescriptions.Add(new SortDescription("Name", OrderToggleButton.IsChecked.GetValueOrDefault() == true ? ListSortDirection.Ascending : ListSortDirection.Descending));
                    CameraAlarmDataGrid.Items.SortDescriptions.Add(new SortDescription("Name", OrderToggleButton.IsChecked.GetValueOrDefault() == true ? ListSortDirection.Ascending : ListSortDirection.Descending));
                    ExternalDeviceTree.Items.SortDescriptions.Add(new SortDescription("Name", OrderToggleButton.IsChecked.GetValueOrDefault() == true ? ListSortDirection.Ascending : ListSortDirection.Descending));
                }
                else
                {
                    CameraDataGrid.Items.SortDescriptions.Add(new SortDescription("CamUID", OrderToggleButton.IsChecked.GetValueOrDefault() == true ? ListSortDirection.Ascending : ListSortDirection.Descending));
                    CameraAlarmDataGrid.Items.SortDescriptions.Add(new SortDescription("CamUID", OrderToggleButton.IsChecked.GetValueOrDefault() == true ? ListSortDirection.Ascending : ListSortDirection.Descending));
                    ExternalDeviceTree.Items.SortDescriptions.Add(new SortDescription("CreateTime", OrderToggleButton.IsChecked.GetValueOrDefault() == true ? ListSortDirection.Ascending : ListSortDirection.Descending));
                }
            }

            CameraDataGrid.Items.Refresh();
            CameraAlarmDataGrid.Items.Refresh();
            ExternalDeviceTree.Items.Refresh();

            foreach (var item in ExternalDeviceTree.Items)
            {
                var unitModel = item as UnitModel;

                if (OrderToggleButton != null) // null 일 경우는 Design view 
                    if (comboboxDevice1.SelectedIndex == 0)
                    {
                        // Children are replaced with newly sorted collections, because the
                        // top-level SortDescriptions do not reach nested items.
                        unitModel.Children = OrderToggleButton.IsChecked.GetValueOrDefault() == true ? unitModel.Children.OrderBy(f => ((UnitModel)f).Name).ToObservableCollection() : unitModel.Children.OrderByDescending(f => ((UnitModel)f).Name).ToObservableCollection();
                    }
                    else
                    {
                        unitModel.Children = OrderToggleButton.IsChecked.GetValueOrDefault() == true ? unitModel.Children.OrderBy(f => ((UnitModel)f).CreateTime).ToObservableCollection() : unitModel.Children.OrderByDescending(f => ((UnitModel)f).CreateTime).ToObservableCollection();
                    }

                // equal
                if (unitModel.NameWithoutIP.ToLower().Contains(textboxSearch.Text.ToLower()) == false)
                {
                    // A top-level node is hidden only when its own name and every child's name
                    // miss the text; hidden children are flagged one by one. A matching parent
                    // shows all its children. Example: recorder "R1" with children "Lobby" and
                    // "Gate"; "gate" shows R1 and Gate and hides Lobby, while "r1" shows all
                    // three.
                    bool removeThis = true;
                    foreach (EnhancedTreeViewItem camItem in unitModel.Children)
                    {
                        var camera = camItem as UnitModel;
                        if (camera.NameWithoutIP.ToLower().Contains(textboxSearch.Text.ToLower()) == false)
                        {
                            // Equal 값이 아님.
                            camera.SearchFiltered = true;
                        }
                        else
                        {
                            camera.SearchFiltered = false;
                            removeThis = false;
                        }
                    }
                    unitModel.SearchFiltered = removeThis;
                }
                else
                {
                    unitModel.SearchFiltered = false;
                    foreach (EnhancedTreeViewItem camItem in unitModel.Children)
                    {
                        var camera = camItem as UnitModel;
                        camera.SearchFiltered = false;
                    }
                }
            }

            // Numbers follow the filtered and sorted view order, so the first visible row is 1;
            // rows filtered out keep their old numbers.
            uint number = 1;
            foreach(var SelectItem in CameraDataGrid.Items){
                var cam = SelectItem as CameraGridItem;
                cam.Number = number++;
            }
            number = 1;
            foreach (var SelectItem in CameraAlarmDataGrid.Items)
            {
                var cam = SelectItem as CameraGridItem;
                cam.Number = number++;
            }
        }

        /// <summary>
        /// Case-insensitive substring match on the camera name, with both sides trimmed; a null
        /// name counts as empty. Example: "Front Door" matches " door ". Objects that are not
        /// CameraGridItem never match.
        /// </summary>
        public bool CameraSearchPredicate(object obj)
        {
            CameraGridItem Camera = obj as CameraGridItem;
            if (Camera != null)
            {
                // Eliminate space
                if ((Camera.Name ?? "").ToLower().Trim().IndexOf(textboxSearch.Text.ToLower().Trim()) == -1)
                {
                    return false;
                }
                return true;
            }

            return false;
        }

        private void comboboxDevice1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SearchEngine();
        }

        private void OrderToggleButton_Click(object sender, RoutedEventArgs e)
        {
            SearchEngine();
        }

        private void textboxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Acts only when the box is emptied: the snapshot list comes back and the view is
            // re-sorted. Typed text is applied on Enter.
            string searchWord = textboxSearch.Text;
            if (searchWord.Trim() == "")
            {
                CameraItemCollection.Clear();
                foreach (var obj in comp_Origin)
                {
                    SpotManagementWall.CameraItemCollection.Add(obj);
                }
                SearchEngine();
            }
        }

        private void textboxSearch_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                SearchEngine();
            }
        }

        #endregion

        private void WLDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads the wall before the checks, so a selected wall is required even when the
            // method returns early.
            VideoWall videoWall = dataCenter.SelectItem(CHANNEL_TYPE.VIDEO_WALL, m_selectedWall.wallDevice.Uuid) as VideoWall;
            var selectedItem = (WallSpotNodeItem)WallSpotTree.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }

            var selectedWLItem = (WallLayoutGridItem)WLDataGrid.SelectedItem;
            // With no wall layout row selected, the preview is blank and the camera list empty.
            if (selectedWLItem == null)
            {
                ucSpread.Visibility = Visibility.Visible;
                ucSpread.MakeWalllayoutSpreadTable(SPREAD_TYPE.WALLLAYOUT_SEQUENCE, videoWall, new WallLayout());
                SpotManagementWall.CameraItemCollection.Clear();
            }

            if (m_selectedWall != null && selectedWLItem != null)
            {
                // Save Current SpotEvent
                UpdateCurrentSpotEventList();

                // Ordinary walls draw the tile preview and list the selected tile's cameras.
                // VIDEOWALL_EX walls list the monitor layouts instead, and selecting one fills the
                // cameras.
                if (m_selectedWall.wallDevice.m_nWallType != WALL_TYPE.VIDEOWALL_EX)
                {
                    ucSpread.Visibility = Visibility.Visible;
                    ucSpread.MakeWalllayoutSpreadTable(SPREAD_TYPE.WALLLAYOUT_SEQUENCE, videoWall, selectedWLItem.WLInfo);
                    SpotManagementWall.CameraItemCollection.Clear();
                    var selectedTile = ucSpread.GetSelectedMonitorTileTag();
                    InsertCameraList(selectedTile.LayoutItemUuid);
                }
                else
                {
                    RefreshMonitorLayoutList(selectedWLItem.WLInfo);
                }
                m_nSelectedWLUID = selectedWLItem.WLInfo.Uuid;

                // The offered types and the device tree selection are cleared, so the next device
                // selection saves nothing under the new layout.
                lstInputDeviceEvenType.Clear();

                ExternalDeviceTree.OnClearBeforeSelectedItem();

                SpotEventItemCollection.Clear();
                uint number = 1;
                // Rebuilds the event grid from entries of this wall layout whose sender is found
                // one level below a top-level tree node. Senders not in the tree get no row.
                foreach (WallSpotEvent spotEvent in CurrentSpotEventList)
                {
                    if (spotEvent.m_nWallLayoutUuid == selectedWLItem.WLInfo.Uuid)
                    {
                        UnitModel camera = null;

                        foreach (UnitModel site in ExternalDevices)
                        {
                            camera = site.Children.FirstOrDefault(x => (x as UnitModel).Unit.Uuid == spotEvent.m_EventSenderUuid) as UnitModel;

                            if (camera != null)
                                break;
                        }

                        if (camera != null)
                        {
                            // The stored flag is cast to LOG_TYPE to get the event type's display
                            // text.
                            var eventtype = new EventTypeTreeItemModel((LOG_TYPE)(int)spotEvent.m_nEventFlag, 0);
                            SpotEventItemCollection.Add(new SpotEventGridItem(number++, camera.Name, eventtype.Text, spotEvent.m_EventSenderUuid, (LOG_TYPE)(int)spotEvent.m_nEventFlag, ""));
                        }
                    }
                }
            }

            comp_Origin.Clear();
            foreach (var obj in SpotManagementWall.CameraItemCollection)
            {
                comp_Origin.Add(obj);
            }
        }

        public void DEviceAlarmChanged(bool value, Guid nMLUID, Guid CamUID)
        {
            var layoutInfo = (Layout)dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, nMLUID);
            // taglen counts the layout's tile cameras that still resolve; empty tiles are skipped.
            // Example: 4 tile Uuids with one unresolved give 3, and the method acts only when the
            // grid holds exactly 3 rows.
            int taglen = 0;

            if (layoutInfo != null)
            {
                // 몬타지 일 경우, CamItem.Count에서 비워진 타일을 빼주기 위한 소스.
                foreach (Guid camuid in layoutInfo.m_arrCamUuid)
                {
                    var camera = (Camera)dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, camuid);
                    if (camera != null)  // 빈 모니터는 제외.
                    {
                        taglen++;
                    }
                }
            }

            if (CameraItemCollection.Count == taglen)
            {
                if (value)
                {
                    bool bRecorder = false;
                    string strRecName = null;

                    foreach (var CamItem in CameraItemCollection)
                    {
                        // For a camera on one of the three analog recorder types, the recorder
                        // name is taken from the row name between the first "(" and the first ")".
                        // Example: "Cam 1 (DVR-A)" gives "DVR-A". The name must contain both
                        // brackets in that order.
                        if (CamItem.CamUID.Equals(CamUID))
                        {
                            var Sel_Camera = (Camera)dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, CamItem.CamUID);

                            if (Sel_Camera != null)
                            {
                                var recorder = dataCenter.SelectItem(CHANNEL_TYPE.RECORDER, Sel_Camera.ParentUuid) as Recorder;

                                if (recorder != null &&
                                        (
                                        recorder.RecorderType == RECORDER_TYPE.ANALOG_NRC4
                                        || recorder.RecorderType == RECORDER_TYPE.ANALOG_ND42
                                        || recorder.RecorderType == RECORDER_TYPE.ANALOG_NRC3
                                        )
                                    )
                                {
                                    int first = CamItem.Name.IndexOf("(");
                                    int last = CamItem.Name.IndexOf(")");
                                    strRecName = CamItem.Name.Substring(first + 1, last - first - 1);
                                    bRecorder = true;
                                }
                            }
                        }
                    }

                    // When checking, rows containing that recorder name enable
                    // SVME_RECORDER_DUAL_CHECKED if their alarm is set and disable it otherwise,
                    // so the bit stays with the alarm rows of that recorder.
                    if (bRecorder)
                    {
                        foreach (CameraGridItem item in CameraItemCollection)
                        {
                            CameraGridItem Camera = item;

                            if (Camera.IsAlarm)
                            {
                                if (Camera.Name.Contains(strRecName))
                                    Camera.SetAlarmEventEnable((ulong)SVMEventFlags.SVME_RECORDER_DUAL_CHECKED);
                            }
                            else
                            {
                                if (Camera.Name.Contains(strRecName))
                                    Camera.SetEventDisble((ulong)SVMEventFlags.SVME_RECORDER_DUAL_CHECKED);
                            }
                        }
                    }
                }
                else
                { // 알람체크 제거
                    bool bRecorder = false;
                    string strRecName = null;

                    foreach (var CamItem in CameraItemCollection)
                    {
                        if (CamItem.CamUID.Equals(CamUID))
                        {
                            Camera Sel_Camera;
                            // If the camera is gone, unchecking changes nothing.
                            if ((Sel_Camera = (Camera)dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, CamItem.CamUID)) == null)
                                return;

                            var recorder = dataCenter.SelectItem(CHANNEL_TYPE.RECORDER, Sel_Camera.ParentUuid) as Recorder;
                            if (recorder != null && (recorder.RecorderType == RECORDER_TYPE.ANALOG_NRC4 || recorder.RecorderType == RECORDER_TYPE.ANALOG_ND42 || recorder.RecorderType == RECORDER_TYPE.ANALOG_NRC3))
                            {
                                int first = CamItem.Name.IndexOf("(");
                                int last = CamItem.Name.IndexOf(")");
                                strRecName = CamItem.Name.Substring(first + 1, last - first - 1);
                                bRecorder = true;
                            }
                        }

                    }
                    // When unchecking, every row of the same recorder can set the bit again.
                    if (bRecorder)
                    {
                        foreach (CameraGridItem item in CameraItemCollection)
                        {
                            CameraGridItem Camera = item;

                            if (Camera.Name.Contains(strRecName))
                                Camera.SetAlarmEventEnable((ulong)SVMEventFlags.SVME_RECORDER_DUAL_CHECKED);
                        }
                    }
                }
            }
        }

        #endregion

        #region DataGrid Event

        private void CameraDataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            // The handler looks at both camera grids, so whichever has a checkbox column current
            // enters edit mode at once.
            if (CameraDataGrid.CurrentColumn is DataGridCheckBoxColumn)
            {
                CameraDataGrid.BeginEdit();
            }
            else if (CameraAlarmDataGrid.CurrentColumn is DataGridCheckBoxColumn)
            {
                CameraAlarmDataGrid.BeginEdit();
            }
        }

        private void CameraDataGrid_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            var checkBox = e.EditingElement as CheckBox;
            if (checkBox == null) return;

            // Disabled checkboxes are not flipped, so flags disabled by InsertCameraList stay
            // unchanged by a click.
            if (checkBox.IsEnabled)
            {
                checkBox.IsChecked = !checkBox.IsChecked;
            }
        }

        private void Button_Apply_Click(object sender, RoutedEventArgs e)
        {
            // The checkboxes are saved into the spot's list before anything is sent.
            UpdateCurrentSpotEventList();

            var selectedItem = (WallSpotNodeItem)WallSpotTree.SelectedItem;
            Language language = CommonLib.Language.GetInstance();

            if (selectedItem != null)
            {
                bool futherProcessNeeded = false;
                Guid uuid = Guid.Empty;
                // As with delete, applying to the running spot needs confirmation and stops the
                // wall mode first. If the stop fails, the spot is still applied.
                var WallMode = systemManager.SVMC_GetWallMode(selectedItem.WSpotInfo.m_WallUuid, ref uuid);
                if (WallMode == WALLMODE.WALLSPOT)
                {
                    if (uuid == selectedItem.WSpotInfo.Uuid)
                    {
                        if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.INFORM, language.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), this) == MessageBoxResult.Yes)
                        {
                            var selectedWall = dataCenter.GetSelectedWall() as VideoWall;
                            if (selectedWall != null)
                            {
                                if (systemManager.SVMC_SetWallMode(selectedWall.ParentUuid, selectedWall.Uuid, WALLMODE.NONE, Guid.Empty))
                                {
                                    selectedWall.m_LastWallModeUuid = Guid.Empty;
                                    selectedWall.m_LastWallModeType = WALLMODE.NONE;
                                    systemManager.SVMC_SetWallInfo(selectedWall, true);
                                }
                                futherProcessNeeded = true;
                            }
                            else
                            {
                                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_SELECTWALL"));
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        futherProcessNeeded = true;
                    }
                }
                else
                {
                    futherProcessNeeded = true;
                }

                if (futherProcessNeeded)
                {
                    // The name and description are written to the node before validation, so they
                    // stay changed even if the reset time is rejected.
                    selectedItem.WSpotInfo.Name = txtSpotName.Text.Trim();
                    selectedItem.WSpotInfo.Description = txtDescription.Text;
                    // The reset time must parse as an unsigned number no larger than 300. "45" is
                    // sent, while "301" or "abc" only shows an error. A failed parse still writes
                    // 0 into the node.
                    if (!uint.TryParse(TextboxResetTime.Text.Trim(), out selectedItem.WSpotInfo.m_nResetTime)
                        || selectedItem.WSpotInfo.m_nResetTime < 0 || selectedItem.WSpotInfo.m_nResetTime > 300)
                    {
                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_CHECK_INPUT_ITEM"), this);
                    }
                    else
                    systemManager.SVMC_SetWallSpot(selectedItem.WSpotInfo);
                }
            }
            else
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_SELECT_WALLSPOT"));
            }
        }

        private void Button_PlayWallSpot_Click(object sender, RoutedEventArgs e)
        {
            Language language = CommonLib.Language.GetInstance();
            var selectedItem = (WallSpotNodeItem)WallSpotTree.SelectedItem;

            // WallSpot 사용중인지 체크
            if (m_selectedWall != null)
            {
                // Plays the spot only when the wall runs no mode. Otherwise a message names the
                // running mode in brackets.
                var WallMode = systemManager.SVMC_GetWallMode(m_selectedWall.wallDevice.Uuid);
                string strMsg;
                if (WallMode != WALLMODE.NONE)
                {
                    strMsg = language.GetText("IDS_SVM_MSG_ERR_WALLMODE_OPERATING") + Environment.NewLine;
                    if (WallMode == WALLMODE.WALLSEQUENCE)
                        strMsg += "[" + language.GetText("IDS_SVM_WALL_SEQUENCE") + "]";
                    else if (WallMode == WALLMODE.MONITORSEQUENCE)
                        strMsg += "[모니터 시퀀스]";
                    else if (WallMode == WALLMODE.WALLSPOT)
                        strMsg += "[" + language.GetText("IDS_SVM_WALL_SPOT") + "]";
                    else if (WallMode == WALLMODE.MONITORSPOT)
                        strMsg += "[" + language.GetText("IDS_SVM_MONITOR_SPOT") + "]";
                    else if (WallMode == WALLMODE.TILESPOT)
                        strMsg += "[" + language.GetText("IDS_SVM_TILE_SPOT") + "]";
                    else if (WallMode == WALLMODE.WALLLAYOUT)
                        strMsg += "[" + language.GetText("IDS_SVM_WALL_LAYOUT") + "]";
                    else
                        strMsg += "[" + language.GetText("IDS_SVM_ERROR_UNKNOWN") + "]";
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFORM, strMsg, this);
                }
                else
                {
                    if (selectedItem != null)
                    {
                        // Asks the wall to run this spot in WALLSPOT mode.
                        systemManager.SVMC_SetWallMode(m_selectedWall.wallDevice.ParentUuid, m_selectedWall.wallDevice.Uuid, WALLMODE.WALLSPOT, selectedItem.WSpotInfo.Uuid);
                    }
                    else
                    {
                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFORM, language.GetText("IDS_SVM_MSG_PLEASE_SELECT_WALLSPOT"), this);
                    }
                }
            }
        }

        private void OnChecked(object sender, RoutedEventArgs e)
        {
            if (sender == null)
                return;

            // Changes made while the cell is not editing are marked handled and ignored, so only a
            // user's click goes on.
            if (!((DataGridCell)sender).IsEditing)
            {
                e.Handled = true;
                return;
            }

            // 현재 Row을 체크하므로 Enable=true;
            if (m_selectedWall.wallDevice.m_nWallType != WALL_TYPE.VIDEOWALL_EX)
            {
            }
            else
            {
                // For VIDEOWALL_EX walls, the monitor layout row is checked as well.
                var selectedItem = (MonitorLayoutGridItem)MLDataGrid.SelectedItem;
                if (selectedItem != null)
                {
                    selectedItem.IsSelected = true;
                }
            }

            var WLItem = (WallLayoutGridItem)WLDataGrid.SelectedItem;
            if (WLItem != null)
            {
                // Any checked camera flag checks its wall layout row.
                WLItem.IsSelected = true;

                
		    DependencyObject objSender = sender as DependencyObject;			
		    CameraGridItem CamItem = null;

		    if( objSender != null ) {
			// Walks up the visual tree from the cell to its row to get the camera item.
			while( objSender is DataGridRow == false ) {
			     objSender = VisualTreeHelper.GetParent(objSender);
			}
		        CamItem = ((DataGridRow)objSender).Item as CameraGridItem;
		    }
			

                var cell = sender as DataGridCell;
                // Only the IsAlarm column triggers alarm handling. If no monitor layout was
                // recorded yet, the selected tile's layout is used.
                if (cell.Column.SortMemberPath == "IsAlarm")
                {
                    // ItemSource에서 onChecked 되는 순간에 데이터를 전달받기 힘드므로 넘겨받도록 설정
                    if (m_nSelectedMLUID == Guid.Empty)
                    {
                        MonitorTile selectedTag = ucSpread.GetSelectedMonitorTileTag();
                        m_nSelectedMLUID = selectedTag.LayoutItemUuid;
                    }

                    if (CamItem != null)
                    {
                        DEviceAlarmChanged(true, m_nSelectedMLUID, CamItem.CamUID);
                    }
                }
            }
        }

        private void OnUnChecked(object sender, RoutedEventArgs e)
        {
            // As in OnChecked, only changes made while the cell is editing go on.
            if (!((DataGridCell)sender).IsEditing)
            {
                e.Handled = true;
                return;
            }


            bool existselectevent = false;
            foreach (var camerait in CameraItemCollection)
            {
                if (camerait.GetEventFlag() != 0)
                {
                    existselectevent = true;
                    break;
                }
            }
            if (m_selectedWall.wallDevice.m_nWallType != WALL_TYPE.VIDEOWALL_EX)
            {
            }
            else
            {
                // For VIDEOWALL_EX walls, the current monitor layout row is unchecked.
                var selectedItem = (MonitorLayoutGridItem)MLDataGrid.SelectedItem;
                if (selectedItem != null)
                {
                    selectedItem.IsSelected = false;
                }
            }

            // false로 초기화
            existselectevent = false;
            var selWL = (WallLayoutGridItem)WLDataGrid.SelectedItem;
            if (selWL != null)
            {

                // For ordinary walls the wall layout row is unchecked. For VIDEOWALL_EX it stays
                // checked while any monitor layout row is still checked.
                if (m_selectedWall.wallDevice.m_nWallType != WALL_TYPE.VIDEOWALL_EX)
                {
                }
                else
                {
                    // 월레이아웃에서 모니터레이아웃에 체크된 것이 있으면WallLayout의 체크표시를 없애지 않도록 변경
                    foreach (MonitorLayoutGridItem MLInfo in MonitorLayoutItemCollection)
                    {
                        if (MLInfo.IsSelected)
                        {
                            existselectevent = true;
                            break;
                        }
                    }
                }

                selWL.IsSelected = existselectevent;
		
		DependencyObject objSender = sender as DependencyObject;
                CameraGridItem CamItem = null;
		if( objSender != null ) {

		    // The walk stops at the row, or at the top of the tree when no row is found.
		    while( objSender is DataGridRow == false ) {
		        if( objSender == null ) break;

		        objSender = VisualTreeHelper.GetParent(objSender);
		    }

		    if( objSender != null ) {
                        CamItem = ((DataGridRow)objSender).Item as CameraGridItem;
		    }
		}
                var cell = sender as DataGridCell;
                // Unchecking an alarm lets the same recorder's cameras set the dual bit again.
                if (cell.Column.SortMemberPath == "IsAlarm")
                {
                    DEviceAlarmChanged(false, m_nSelectedMLUID, CamItem.CamUID);
                }
            }
        }
        #endregion

        private void UpdateLanguage()
        {
            Language language = CommonLib.Language.GetInstance();

            //Tab Header
            tabNormalEvent.Header = language.GetText("IDS_SVM_NORMAL_EVENT");
            tabAlarmEvent.Header = language.GetText("IDS_SVM_ALARM_EVENT");
            tabExternalEvent.Header = language.GetText("IDS_SVM_EXTERNAL_EVENT");

            // Index 0 labels name order and index 1 registration order, matching the index test in
            // SearchEngine.
            int index = 0;
            foreach (ComboBoxItem item in comboboxDevice1.Items)
            {
                if (index == 0)
                {
                    item.Content = language.GetText("IDS_SVM_ORDER_BY_NAME");
                }
                else if (index == 1)
                {
                    item.Content = language.GetText("IDS_SVM_ORDER_BY_REGIST");
                }
                index++;
            }

            // wallspot
            textblockWallSpotList.Text = language.GetText("IDS_SVM_WALL_SPOT_LIST");

            // edit information
            textblockWallSpotName.Text = language.GetText("IDS_SVM_NAME");
            textblockWallSpotDesc.Text = language.GetText("IDS_SVM_DESCRIPTION");
            textblockResetTime.Text = language.GetText("IDS_SVM_AUTO_RETURN_TIME");
            // Shows the same 0 to 300 range that Apply checks.
            textblockResetTimeRange.Text = "sec (0~300)";

            datagridWallLayout_EventSetting.Header = language.GetText("IDS_SVM_EVENT_SETTING");
            datagridWallLayout_Name.Header = language.GetText("IDS_SVM_NAME");
            datagridCameraList_Name.Header = language.GetText("IDS_SVM_NAME");
            datagridCameraList_Name1.Header = language.GetText("IDS_SVM_NAME");

            // Tab : Normal Event
            textblockWallLayoutPreview.Text = language.GetText("IDS_SVM_PREVIEW_WALLLAYOUT");
            textblockCameraList.Text = language.GetText("IDS_SVM_CAMERA_LIST");
            buttonApply.Content = language.GetText("IDS_SVM_APPLY");
            buttonEventClear.Content = language.GetText("IDS_SVM_CLEAR");

            Button_PlayWallSpot.ToolTip = language.GetText("IDS_SVM_RUN");
            Button_AddWallSpot.ToolTip = language.GetText("IDS_SVM_ADD");
            Button_DeleteWallSpot.ToolTip = language.GetText("IDS_SVM_DELETE");

            buttonApply.ToolTip = language.GetText("IDS_SVM_SAVE");

            // Tab Cameralist
            ADColumn.Header = language.GetText("IDS_SVM_ALARM_AUDIODETECTION");
            MDColumn.Header = language.GetText("IDS_SVM_ALARM_MOTION");
            AlarmColumn.Header = language.GetText("IDS_SVM_ALARM_ALARM");
            APDPColumn.Header = language.GetText("IDS_SVM_ALARM_APP_DISAPP");
            FDColumn.Header = language.GetText("IDS_SVM_ALARM_FACEDETECTING");
            VLColumn.Header = language.GetText("IDS_SVM_ALARM_VIDEOLOSS");
            SCColumn.Header = language.GetText("IDS_SVM_ALARM_TAMPERING");
            PSColumn.Header = language.GetText("IDS_SVM_ALARM_PASSING");
            ENColumn.Header = language.GetText("IDS_SVM_ALARM_ENTERING");
            EXColumn.Header = language.GetText("IDS_SVM_ALARM_EXITING");
            TRColumn.Header = language.GetText("IDS_SVM_ALARM_TRACKING");
            IVColumn.Header = language.GetText("IDS_SVM_ALARM_VIDEOANALYSIS");
            DFColumn.Header = language.GetText("IDS_SVM_DEFOCUS");

            // Tab : External Input Event

            textblockEventInput.Text = language.GetText("IDS_SVM_EVENT_INPUT");
            // The offered types update their own texts, and the event rows get their type names
            // again from their stored flags.
            foreach (EventTypeTreeItemModel item in lstInputDeviceEvenType)
            {
                item.SetLanguage();
            }

            foreach (var item in SpotEventItemCollection)
            {
                var eventtype = new EventTypeTreeItemModel((LOG_TYPE)(int)item.m_nEventFlag, 0);
                item.EventName = eventtype.Text;
            }

            spoteventDatagrid_DeviceName.Header = language.GetText("IDS_SVM_EVENT_INPUT");
            spoteventDatagrid_EventType.Header = language.GetText("IDS_SVM_TYPE2");
            spoteventDatagrid_Delete.Header = language.GetText("IDS_SVM_DELETE");
        }

        private void txtSpotName_TextChanged(object sender, TextChangedEventArgs e)
        {
            #region 64자리 수 이상 입력하지 못 하도록 변경
            // Longer text is cut to 64 characters; setting Text fires this handler again with 64
            // characters, which passes. Example: pasting 70 characters shows one alert and keeps
            // the first 64.
            if(txtSpotName.Text.Length > 64) {
                CommonLib.Language language = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.INFORM, language.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                txtSpotName.Text = txtSpotName.Text.Substring(0, 64);
            }
            #endregion
        }

        private void txtDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            #region 64자리 수 이상 입력하지 못 하도록 변경
            // Same 64-character limit for the description.
            if(txtDescription.Text.Length > 64) {
                CommonLib.Language language = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.INFORM, language.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                txtDescription.Text = txtDescription.Text.Substring(0, 64);
            }
            #endregion
        }

        private Window FindParentWindow(DependencyObject child)
        {
            // Recurses up the visual tree and returns the first Window. It returns null if the
            // control is not inside one.
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            if (parent == null)
                return null;

            var window = parent as Window;
            if (window != null)
            {
                return window;
            }
            else
            {
                return FindParentWindow(parent);
            }
        }

        private void gridSpreadSheet_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Re-sizes the preview whenever the area around it changes size.
            ucSpread.MakeWallLayoutSize(0, 0);
        }

        private void Button_EventClear_Click(object sender, RoutedEventArgs e)
        {
            // Camera checkboxes are cleared even when nothing further is selected.
            foreach (CameraGridItem item in CameraItemCollection)
            {
                item.SetEventFlag(0);
            }

            var selectedSpotItem = (WallSpotNodeItem)WallSpotTree.SelectedItem;
            var selectedWL = (WallLayoutGridItem)WLDataGrid.SelectedItem;

            if (m_selectedWall == null || selectedSpotItem == null || selectedWL == null)
                return;

            // All SpotEvent Clear
            var SpotEvents = CurrentSpotEventList.FindAll(item => item.m_nWallLayoutUuid == selectedWL.WLInfo.Uuid);
            if (SpotEvents != null)
            {
                foreach (CommonLib.Channels.WallSpot.WallSpotEvent item in SpotEvents)
                {
                    CurrentSpotEventList.Remove(item);
                }
            }
            // The layout row, the event grid and the input checkboxes reset to match the empty
            // layout.
            selectedWL.IsSelected = false;
            SpotEventItemCollection.Clear();
            foreach (EventTypeTreeItemModel item in lstInputDeviceEvenType)
            {
                item.IsChecked = false;
            }
        }

        private void CameraDataGrid_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        #region Evt Table Event
        private void btn_EvtItemDelete_Click(object sender, RoutedEventArgs e)
        {
            // Gets the row's item through the button's templated parent, a ContentPresenter whose
            // Content is the event row.
            var button = sender as Button;
            var presenter = button.TemplatedParent as System.Windows.Controls.ContentPresenter;
            var deleteItem = presenter.Content as SpotEventGridItem;

            var selectedDeviceModel = ExternalDeviceTree.SelectedItem as UnitModel;
            // For the selected device, only the type's checkbox is unchecked;
            // UpdateCurrentSpotEventList removes the entry and item_eventTypeTreeItemChecked
            // handles the grid. Any other sender's row is removed here directly.
            if (selectedDeviceModel != null && selectedDeviceModel.Uuid == deleteItem.m_EventSenderUuid)
            {
                foreach (EventTypeTreeItemModel item in lstInputDeviceEvenType)
                {
                    if (item.LogType == deleteItem.m_nEventFlag)
                    {
                        item.IsChecked = false;
                        break;
                    }
                }
            }
            else
            {
                // Find matches only on sender and flag, and removes the first entry it finds.
                var removeEvent = CurrentSpotEventList.Find(evt => evt.m_EventSenderUuid == deleteItem.m_EventSenderUuid
                                                        && evt.m_nEventFlag == (uint)deleteItem.m_nEventFlag);
                if (removeEvent != null)
                {
                    CurrentSpotEventList.Remove(removeEvent);
                }

                // The remaining rows are renumbered 1..n before the deleted row is removed.
                uint number = 1;
                foreach (SpotEventGridItem item in SpotEventItemCollection)
                {
                    if (item != deleteItem)
                    {
                        item.Number = number++;
                    }
                }

                SpotEventItemCollection.Remove(deleteItem);

                // When no event rows remain, the selected wall layout is unchecked.
                if (SpotEventItemCollection.Count == 0 && WLDataGrid.SelectedItem != null)
                {
                    var selectedWL = (WallLayoutGridItem)WLDataGrid.SelectedItem;
                    selectedWL.IsSelected = false;
                }
            }
        }
        #endregion
    }
}
