/*
 * Edits the tile spots of the currently selected video wall. A tree lists the wall's spots, two
 * spread controls show which monitor cells each spot uses and its layout pattern, and grids and
 * trees map device events to cameras. Selecting a spot loads its event list and item list into
 * working lists, then rebuilds the camera grid, the external-device tree and the spot-event grid.
 * Picking a device, then an event type, fills a camera check list, and checking a camera records
 * one spot event for that device and type. Apply copies the name, description, pattern, events and
 * checked cells back into the spot and sends it through the system manager. Data-center events and
 * request responses keep the spot tree in step with adds, updates and deletes, and several
 * collections are static, so all instances share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Threading;

using LogLib;
using Unity;

using VMM.Model;
using CommonLib;
using VMM.Common;

using LOG_TYPE = CommonLib.LOG_TYPE;
using System.Windows.Controls.Primitives;
namespace VMM
{
    public partial class SpotManagementCamera : UserControl
    {
        /// <summary>
        /// Source of the spot tree, holding only spots of the selected wall. RefreshSpotTreeView
        /// clears and refills it, and add, update and delete events and responses edit it in place.
        /// Being static, it is shared by every instance of this control.
        /// </summary>
        public static ObservableCollection<TileSpotNodeItem> TileSpotNodeCollection =
            new ObservableCollection<TileSpotNodeItem>();

        /// <summary>
        /// Rows of the camera grids. RefreshCameraList clears and rebuilds it, and
        /// DEviceAlarmChanged and Button_EventClear_Click change flags on the rows it holds.
        /// </summary>
        public static ObservableCollection<CameraGridItem> CameraItemCollection =
            new ObservableCollection<CameraGridItem>();

        /// <summary>
        /// Rows of the spot-event grid, one per device and event type pair of the selected spot. It
        /// is rebuilt on spot selection, and the camera check handlers and the delete button edit
        /// it afterwards.
        /// </summary>
        public static ObservableCollection<SpotEventGridItem> SpotEventItemCollection =
            new ObservableCollection<SpotEventGridItem>();

        /// <summary>
        /// Hidden root whose Children list is exposed as ExternalDevices; the device tree shows
        /// that list, not the root itself.
        /// </summary>
        protected static VMM.Infrastructure.EnhancedTreeViewItem rootExternalDeviceItem = new VMM.Infrastructure.EnhancedTreeViewItem();

        /// <summary>
        /// Event types offered for the device selected in the device tree.
        /// ExternalDeviceTree_SelectedItemChanged refills it from the event table.
        /// </summary>
        private static ObservableCollection<EventTypeTreeItemModel> lstInputDeviceEvenType = new ObservableCollection<EventTypeTreeItemModel>();

        /// <summary>
        /// Cameras offered for the selected device and event type pair. RefreshCameraCheckBoxTree
        /// fills it and hooks the check handlers of each item.
        /// </summary>
        private static ObservableCollection<CameraCheckBoxTreeItemModel> cameraCheckBoxTreeItemCollection = new ObservableCollection<CameraCheckBoxTreeItemModel>();

        /// <summary>
        /// Working event list of the selected spot. On selection it is assigned the spot's own
        /// m_lstTileSpotEvent list by reference, so removals and additions through it change the
        /// spot object directly.
        /// </summary>
        private List<CommonLib.Channels.TileSpot.TileSpotEvent> CurrentSpotEventList = new List<CommonLib.Channels.TileSpot.TileSpotEvent>();
        /// <summary>
        /// Working monitor-item list of the selected spot, assigned the spot's own list by
        /// reference on selection. UpdateCurrentSpotItemList clears it before refilling, so the
        /// spot's list is emptied too before the cells are read back.
        /// </summary>
        private List<CommonLib.Channels.TileSpot.TileSpotItem> CurrentSpotItemList = new List<CommonLib.Channels.TileSpot.TileSpotItem>();
        /// <summary>
        /// Wall being edited; null until the first wall change. Evt_WallDeviceComboItemChanged
        /// creates the wrapper once and later only swaps its wallDevice, and most handlers do
        /// nothing while it is null.
        /// </summary>
        WallComboItem m_selectedWall = null;

        /// <summary>
        /// Resolved from the Unity container only outside design mode; in the designer both stay
        /// null, which RefreshCameraList and RefreshCameraCheckBoxTree check for.
        /// </summary>
        readonly VMM.Model.IDataCenter dataCenter;
        readonly VMM.Model.ISystemManager systemManager;

        private List<CameraGridItem> comp_Origin = new List<CameraGridItem>();

        /// <summary>
        /// Unsaved event flags of camera rows, keyed by camera UID, kept while the same spot stays
        /// selected. RefreshCameraList saves non-zero flags here before clearing the grid and puts
        /// them back on the rebuilt rows; SaveTileSpotInfo empties it.
        /// </summary>
        private Dictionary<Guid, ulong> _beforeCameraCheckStatus = new Dictionary<Guid, ulong>();

        /// <summary>
        /// Lookup tables reset on every device-tree rebuild. Of these, only _allCameraDictionary is
        /// filled there, with every non-recorder unit that was attached under a recorder, so it
        /// holds sensors and relays as well as cameras.
        /// </summary>
        public Dictionary<Guid, VMM.Model.UnitModel> _siteDictionary = new Dictionary<Guid, VMM.Model.UnitModel>();
        public Dictionary<VMM.Model.UnitModel, VMM.Model.UnitModel> _cameraToDevice = new Dictionary<VMM.Model.UnitModel, VMM.Model.UnitModel>();
        public Dictionary<Guid, VMM.Model.UnitModel> _allCameraDictionary = new Dictionary<Guid, VMM.Model.UnitModel>();
        public Dictionary<VMM.Model.UnitModel, List<VMM.Model.UnitModel>> _siteToDevices = new Dictionary<VMM.Model.UnitModel, List<VMM.Model.UnitModel>>();

        #region DelegateCommandd
        // Tree검색용
        private DelegateCommand _treeViewSearchCommand;
        #endregion

        /// <summary>
        /// Hash code of the spot-tree selection seen by the last RefreshCameraList call;
        /// int.MinValue means no spot. A match tells RefreshCameraList that the grid is being
        /// rebuilt for the same spot, so unsaved flags are kept.
        /// </summary>
        int _beforeSelectedTileSpotHashCode = int.MinValue;
        /// <summary>
        /// Last device and event type picked in the two trees. UpdateCurrentSpotEventList writes
        /// the camera chosen for this pair into the working event list before either selection
        /// moves on; Guid.Empty or UNDEFINE means nothing is picked.
        /// </summary>
        Guid g_nBeforeSelectedDevice = Guid.Empty;
        CommonLib.LOG_TYPE g_nBeforeSelectedEventType = CommonLib.LOG_TYPE.UNDEFINE;

        /// <summary>
        /// Pattern of the monitor-layout preview. It is taken from the spot when a wall cell is
        /// selected or from the pattern popup, and SaveTileSpotInfo copies it into the spot.
        /// </summary>
        CommonLib.LAYOUT_PATTERN CurrentLayoutPattern
        {
            get;
            set;
        }

        /// <summary>
        /// Set when an add request is sent and cleared by the ADD response with the TILESPOT
        /// sub-command. While set, the Add button refuses a second request.
        /// </summary>
        private bool IsSavingCameraSpot = false;

        /// <summary>
        /// Hooks the spread controls' events and sets DataContext to this control, so the XAML
        /// binds to its static collections and command properties.
        /// </summary>
        public SpotManagementCamera()
        {
            InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                dataCenter = App.UnityContainer.Resolve<VMM.Model.IDataCenter>();
                systemManager = App.UnityContainer.Resolve<VMM.Model.ISystemManager>();
            }

            ucWallSpread.SelectedItemChanged += ucWallSpread_SelectedItemChanged;
            ucWallSpread.InitSpread += ucWallSpread_InitSpread;
            ucMLSpread.InitSpread += ucMLSpread_InitSpread;

            this.DataContext = this;
        }

        /// <summary>
        /// Reloads the monitor-layout preview from the selected spot's stored pattern whenever a
        /// wall cell is selected; the tile argument is not read. CurrentLayoutPattern is
        /// overwritten here, so a pattern picked in the popup but not yet applied is replaced by
        /// the stored one.
        /// </summary>
        void ucWallSpread_SelectedItemChanged(MonitorTile item)
        {
            TileSpotNodeItem selectedSpotItem = (TileSpotNodeItem)(TileSpotTree.SelectedItem);
            if (selectedSpotItem != null)
            {
                CurrentLayoutPattern = selectedSpotItem.TSpotInfo.m_nLayoutPattern;
                ucMLSpread.MakeMonitorLayoutTable(CurrentLayoutPattern);
            }
        }

        #region 외부 디바이스/트리뷰 선택에 대한 정보

        /// <summary>
        /// Setter replaces the root's Children; RefreshExternalDeviceTree assigns back the same
        /// collection it had cleared and refilled.
        /// </summary>
        public static ObservableCollection<VMM.Infrastructure.EnhancedTreeViewItem> ExternalDevices
        {
            get { return rootExternalDeviceItem.Children; }
            set { rootExternalDeviceItem.Children = value; }
        }

        #region ICommand TreeViewSearchCommand
        // Tree 검색용
        public System.Windows.Input.ICommand TreeViewSearchCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command object;
                // executing it runs SearchEngine.
                if (_treeViewSearchCommand == null)
                {
                    _treeViewSearchCommand = new DelegateCommand(() => this.OnSearchCommand());
                }
                return _treeViewSearchCommand;
            }
        }

        private void OnSearchCommand()
        {
            SearchEngine();
        }
        #endregion

        /// <summary>
        /// Rebuilds the device tree from the data center's device list, reapplies the search filter
        /// and sort, and then makes sure every top-level recorder has a Name2. Elapsed time is
        /// logged in seconds from DateTime ticks at 10,000,000 per second, e.g. 25,000,000 ticks
        /// logs 2.5.
        /// </summary>
        public void RefreshExternalDeviceTree()
        {
            long nStartTime = DateTime.Now.Ticks;

            //신규 TreeView 추가
            var units = dataCenter.SelectAllDeviceUnitList();

            // NetworkTopology is the same list object as units, so the RemoveAll below also
            // affects what the sort call receives.
            var NetworkTopology = units;
            var typeFilter = new List<Type>
                                 {
                                     typeof (CommonLib.Channels.Site), typeof (CommonLib.Channels.Recorder),
                                     typeof(CommonLib.Channels.Camera), typeof (CommonLib.Channels.Sensor), typeof (CommonLib.Channels.Relay)
                                 };

            // Bit test on Capability: a camera is kept only when its IS_ALARM bit is clear, so
            // alarm cameras never appear in the device tree.
            units.RemoveAll(x => x.ChannelType == CommonLib.CHANNEL_TYPE.CAMERA && (((CommonLib.Channels.Camera)x).Capability & CommonLib.Channels.CAMERA_CAPABILITY.IS_ALARM) == CommonLib.Channels.CAMERA_CAPABILITY.IS_ALARM);

            // SortUnitListAsUnitModel adds recorders straight into ExternalDevices and returns
            // that same collection, so this Clear is what removes the previous recorders.
            ExternalDevices.Clear();
            ExternalDevices = SortUnitListAsUnitModel(NetworkTopology, typeFilter);


            SearchEngine();


            long nFinishTime = DateTime.Now.Ticks;
            LogLib.LogManager.OutputDebugString("VMM.LayoutManagement.RefreshCameraTreeView() - !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!카메라 트리 그리는데 걸린 시간은? " + ((nFinishTime - nStartTime) / 10000000.0).ToString() + "초");

            try
            {
                // Top-level items are recorders only, since SortUnitListAsUnitModel adds nothing
                // else at that level. An empty or null Name2 is filled with Name so display-name
                // lookups have a value. Any exception is logged and swallowed, leaving the rest of
                // the tree as built.
                int nTargetIndex = 0;
                CommonLib.Channels.Recorder targetUnit = null;
                foreach (VMM.Model.UnitModel externalDevice in ExternalDevices)
                {
                    targetUnit = (CommonLib.Channels.Recorder)externalDevice.Unit;
                    if (targetUnit.Name2 == null || targetUnit.Name2 == string.Empty)
                    {
                        ((CommonLib.Channels.Recorder)((VMM.Model.UnitModel)ExternalDevices[nTargetIndex]).Unit).Name2 = targetUnit.Name;
                    }
                    nTargetIndex++;
                }
            }
            catch (Exception expEx)
            {
                LogLib.LogManager.OutputDebugString(LOG_ID.UI_VMM, this, expEx.Message);
            }
        }

        /// <summary>
        /// Builds a recorder-rooted device tree. Units of the filtered types are wrapped in
        /// UnitModel, recorders become collapsed top-level items, and each other unit is attached
        /// under the recorder whose UUID equals its ParentUuid. Units with no such recorder are
        /// left out, and the result is ExternalDevices itself.
        /// </summary>
        public ObservableCollection<VMM.Infrastructure.EnhancedTreeViewItem> SortUnitListAsUnitModel(IEnumerable<CommonLib.BaseObj> units, List<Type> typeFilter)
        {
            CommonLib.Channels.UserGroup root = null;

            foreach (var unit in units)
            {
                if (unit is CommonLib.Channels.UserGroup)
                {
                    root = unit as CommonLib.Channels.UserGroup;
                    break;
                }
            }

            var manager = new ObservableCollection<VMM.Infrastructure.EnhancedTreeViewItem>();

            // OrderBy is stable, so the rank sort below keeps this ParentUuid order among units of
            // the same rank. Ranks are Site 1, Recorder 2, Camera, Sensor and Relay 3, anything
            // else 4.
            units = units.OrderBy(x => x.ParentUuid);

            // Where를 OrderBy보다 선행 진행할 경우 성능이 느려짐..
            var orderQuery = from e in units.OrderBy(e => (e.GetType() == typeof(CommonLib.Channels.Site)) ? 1 : (e.GetType() == typeof(CommonLib.Channels.Recorder)) ? 2 : ((e.GetType() == typeof(CommonLib.Channels.Camera) ||
                                                                                                                                                                      e.GetType() == typeof(CommonLib.Channels.Sensor) ||
                                                                                                                                                                      e.GetType() == typeof(CommonLib.Channels.Relay))) ? 3 : 4)
                             where
                                typeFilter.Exists(t => t == e.GetType())
                             select new VMM.Model.UnitModel(e); // 신규 트리뷰를 위한 신규 UnitModel Class 추가

            // Materialized once, so the ordering and the UnitModel wrapping run a single time and
            // later loops see the same objects.
            var unitModels = orderQuery.ToList();

            var siteSingle = new Dictionary<uint, ObservableCollection<VMM.Infrastructure.EnhancedTreeViewItem>>();
            var siteToModel = new List<VMM.Model.UnitModel>();

            // The lookup tables are emptied on every rebuild so entries from an earlier spot or
            // device list do not survive.
            _siteDictionary.Clear();
            _cameraToDevice.Clear();
            _siteToDevices.Clear();
            _allCameraDictionary.Clear();

            Dictionary<Guid, UnitModel> recorderDictionary = new Dictionary<Guid, UnitModel>();
            Dictionary<Guid, UnitModel> otherDeviceDictionary = new Dictionary<Guid, UnitModel>();

            // First pass. Recorders go straight into the tree; everything else waits in
            // otherDeviceDictionary. When UUIDs repeat, only the first unit in sorted order is
            // kept.
            foreach (var oderedUnit in unitModels)
            {
                if (oderedUnit.UnitType == typeof(CommonLib.Channels.Recorder))
                {
                    oderedUnit.IsExpand = false;
                    ExternalDevices.Add(oderedUnit);
                    if (!recorderDictionary.ContainsKey(oderedUnit.Uuid))
                    {
                        recorderDictionary.Add(oderedUnit.Uuid, oderedUnit);
                    }
                }
                else
                {
                    if (!otherDeviceDictionary.ContainsKey(oderedUnit.Uuid))
                    {
                        otherDeviceDictionary.Add(oderedUnit.Uuid, oderedUnit);
                    }
                }
            }

            // Second pass, attaching non-recorders. Relays are looked up again in the data center,
            // and those whose sub-type is not RELAY_NETWORK_TOPOLOGY are skipped.
            foreach (KeyValuePair<Guid, UnitModel> pair in otherDeviceDictionary)
            {
                if (pair.Value.UnitType == typeof(CommonLib.Channels.Relay))
                {
                    CommonLib.Channels.Relay relay = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.RELAY, pair.Key) as CommonLib.Channels.Relay;
                    if (relay == null)
                    {
                        return null;
                    }

                    if (relay.ChannelSubType != CommonLib.Channels.CHANNEL_SUB_TYPE.RELAY_NETWORK_TOPOLOGY)
                    {
                        continue;
                    }
                }

                if (_allCameraDictionary.ContainsKey(pair.Key))
                {
                    continue;
                }

                if (otherDeviceDictionary.ContainsKey(pair.Key))
                {
                    VMM.Model.UnitModel orderedUnit = otherDeviceDictionary[pair.Key];
                    VMM.Model.UnitModel parentDevice;
                    // TryGetValue leaves parentDevice null when ParentUuid is not a recorder's
                    // UUID, e.g. a unit hanging under a site; such units get no place in the tree.
                    recorderDictionary.TryGetValue(orderedUnit.ParentUuid, out parentDevice);
                    if (parentDevice == null && recorderDictionary.ContainsKey(orderedUnit.ParentUuid))
                    {
                        parentDevice = new VMM.Model.UnitModel(recorderDictionary[orderedUnit.ParentUuid].Unit);
                        parentDevice.IsExpand = false;
                    }
                    if (parentDevice != null)
                    {
                        // Attaches the unit under its recorder and records it in
                        // _allCameraDictionary, whose ContainsKey check above then stops a second
                        // attach.
                        parentDevice.AddChild(orderedUnit, false);
                        _allCameraDictionary.Add(orderedUnit.Uuid, orderedUnit);
                    }
                }
            }

            foreach (var site in siteToModel)
            {
                site.Children = new ObservableCollection<VMM.Infrastructure.EnhancedTreeViewItem>(site.Children.OrderBy(c =>
                {
                    CommonLib.BaseObj bottomUnit = ((VMM.Model.UnitModel)c).Unit;
                    return 0;
                }).ToList());
            }

            return ExternalDevices;
        }
        #endregion
        #region Public Fields

        /// <summary>
        /// Read-only static accessors for XAML binding; the lists behind them are shared by all
        /// instances.
        /// </summary>
        public static ObservableCollection<EventTypeTreeItemModel> LstInputDeviceEvenType
        {
            get { return SpotManagementCamera.lstInputDeviceEvenType; }
        }

        public static ObservableCollection<CameraCheckBoxTreeItemModel> CameraCheckBoxTreeItemCollection
        {
            get { return SpotManagementCamera.cameraCheckBoxTreeItemCollection; }
        }

        #endregion

        /// <summary>
        /// Both spreads ask for sizing when they initialize, with the same call
        /// gridSpreadSheet_SizeChanged makes.
        /// </summary>
        private void ucWallSpread_InitSpread()
        {
            ucWallSpread.MakeWallLayoutSize(0, 0);
        }

        private void ucMLSpread_InitSpread()
        {
            ucMLSpread.MakeWallLayoutSize(0, 0);
        }

        private void ucWallSpread_fpSpreadResize()
        {

        }

        private void ucMLSpread_fpSpreadResize()
        {

        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }


        /// <summary>
        /// Rebuilds the spot tree with every configured tile spot whose wall UUID matches the
        /// selected wall. With no wall selected the tree stays empty.
        /// </summary>
        public void RefreshSpotTreeView()
        {
            // 다른 화면을 거치면서 트리 Node가 중복되지 않도록 기존 모든 Collection 제거후 재생성
            TileSpotNodeCollection.Clear();

            // Attached on every refresh; ItemContainerGenerator_StatusChanged detaches itself once
            // containers exist for all of the wall's spots.
            TileSpotTree.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;

            List<CommonLib.Channels.BaseConfig> tileSpotList = dataCenter.SelectItemList(CommonLib.Channels.CONFIGURATION_TYPE.TILESPOT, "list")
                as List<CommonLib.Channels.BaseConfig>;
            if (tileSpotList != null)
            {
                foreach (CommonLib.Channels.TileSpot tileSpot in tileSpotList)
                {
                    if (m_selectedWall != null && m_selectedWall.wallDevice.Uuid == tileSpot.m_WallUuid)
                    {
                        TileSpotNodeCollection.Add(new TileSpotNodeItem(tileSpot));
                    }
                }
                // Forces a layout pass so item containers exist for later ContainerFromIndex
                // lookups, such as the selections made in OnResponse.
                TileSpotTree.UpdateLayout();
            }
        }

        /// <summary>
        /// Rebuilds the camera grid. Cameras are kept only if they are in the first user group's
        /// site table and are not alarm cameras, and an optional filter word is matched
        /// case-insensitively against camera and recorder display names. Each row gets flags from
        /// the working event list, unsaved flags are carried over when the same spot is still
        /// selected, and both grids are then sorted and numbered in display order.
        /// </summary>
        private void RefreshCameraList(string filterWord = "")
        {
            if (dataCenter == null)
            {
                return;
            }

            // Provisional row numbers; the final Number values are reassigned after sorting,
            // below.
            uint pos = 0;
            if (TileSpotTree.SelectedItem != null)
            {
                // Same hash as last time counts as the same spot, so non-zero flags of the current
                // rows are saved before the grid is cleared. A different spot discards the saved
                // flags. Only the first flag seen per camera UID is stored.
                if (_beforeSelectedTileSpotHashCode != TileSpotTree.SelectedItem.GetHashCode())
                {
                    _beforeCameraCheckStatus.Clear();
                }
                else
                {
                    foreach (CameraGridItem item in CameraItemCollection)
                    {
                        ulong status = item.GetEventFlag();
                        if (status != 0)
                        {
                            if (!_beforeCameraCheckStatus.ContainsKey(item.CamUID))
                            {
                                _beforeCameraCheckStatus.Add(item.CamUID, item.GetEventFlag());
                            }
                        }
                    }
                }
                _beforeSelectedTileSpotHashCode = TileSpotTree.SelectedItem.GetHashCode();
            }
            else
            {
                _beforeCameraCheckStatus.Clear();
                _beforeSelectedTileSpotHashCode = int.MinValue;
            }
            CameraItemCollection.Clear();

            List<CommonLib.Channels.BaseConfig> ugList = dataCenter.SelectItemList(CommonLib.Channels.CONFIGURATION_TYPE.USER_GROUP, "list")
                as List<CommonLib.Channels.BaseConfig>;
            if (ugList != null)
            {
                // The first user group's site table decides which cameras belong; cameras it has
                // no node for are skipped.
                CommonLib.Channels.UserGroup userGroup = ugList[0] as CommonLib.Channels.UserGroup;
                CommonLib.Channels.SiteTable siteTable = dataCenter.GetSiteTable(userGroup.Uuid);

                List<CommonLib.BaseUnit> cameraList = dataCenter.SelectItemList(CommonLib.CHANNEL_TYPE.CAMERA, "list")
                    as List<CommonLib.BaseUnit>;
                if (cameraList != null)
                {
                    foreach (CommonLib.Channels.Camera camera in cameraList)
                    {
                        if(siteTable.GetNode(camera.Uuid) == null)
                        {
                            continue;
                        }

                        if ((camera.Capability & CommonLib.Channels.CAMERA_CAPABILITY.IS_ALARM) == CommonLib.Channels.CAMERA_CAPABILITY.IS_ALARM)
                        {
                            continue;
                        }
                        CommonLib.Channels.Recorder recorder = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.RECORDER, camera.ParentUuid)
                            as CommonLib.Channels.Recorder;
                        // App.GetUseDeviceName chooses Name2 over Name for both recorder and
                        // camera; a missing recorder gives an empty recorder name.
                        string recordername = recorder == null ? "" : !App.GetUseDeviceName() ? recorder.Name : recorder.Name2;
                        string sourceName = !App.GetUseDeviceName() ? camera.Name ?? "" : camera.Name2 ?? "";
                        // Both sides are lowercased before the substring test, e.g. filter "lobby"
                        // keeps camera "Lobby-01" and also any camera on recorder "LOBBY NVR". An
                        // empty filter keeps every camera.
                        if (filterWord != "" &&
                            !sourceName.ToLower().Contains(filterWord.ToLower()) &&
                            !recordername.ToLower().Contains(filterWord.ToLower()))
                        {
                            continue;
                        }
                        // Pre-increment, so the first row gets 1.
                        CameraGridItem cameraItem = new CameraGridItem(++pos, Guid.Empty, camera, recordername);
                        CommonLib.Channels.TileSpot.TileSpotEvent SpotEvent = null;
                        // Takes the first event whose sender is this camera and applies only its
                        // flag to the row.
                        SpotEvent = CurrentSpotEventList.Find(delegate(CommonLib.Channels.TileSpot.TileSpotEvent item)
                        {
                            return (item.m_EventSenderUuid == cameraItem.CamUID);
                        });
                        if (SpotEvent != null)
                        {
                            cameraItem.SetEventFlag(SpotEvent.m_nEventFlag);
                        }

                        // Every row gets the same fixed disable mask.
                        cameraItem.SetEventDisble(0x7FFF800000000000UL);

                        if (recorder != null &&
                            recorder.RecorderType != CommonLib.Channels.RECORDER_TYPE.VIRTUAL_VMS &&
                            recorder.RecorderType != CommonLib.Channels.RECORDER_TYPE.VIRTUAL_EMAP &&
                            recorder.RecorderType != CommonLib.Channels.RECORDER_TYPE.VIRTUAL_RS)
                        {
                            List<CommonLib.BaseUnit> sensorList = dataCenter.SelectItemList(CommonLib.CHANNEL_TYPE.SENSOR, "list")
                                as List<CommonLib.BaseUnit>;
                            if (sensorList != null)
                            {
                                foreach (CommonLib.BaseUnit sensor in sensorList)
                                {
                                    if (recorder.Uuid == sensor.ParentUuid)
                                    {
                                        CommonLib.Channels.Sensor sensorTemp = sensor as CommonLib.Channels.Sensor;
                                        if (sensorTemp != null)
                                        {
                                        }
                                    }
                                }
                            }
                        }
                        CameraItemCollection.Add(cameraItem);
                    }

                    // Each row already marked as alarm runs DEviceAlarmChanged(true), so the alarm
                    // setting reaches the other rows of the same virtual recorder.
                    foreach (var cameraItem in CameraItemCollection)
                    {
                        if (cameraItem.IsAlarm) DEviceAlarmChanged(true, cameraItem.CamUID);
                    }

                }
            }

            // Restores the flags saved before the clear; each saved entry is removed once applied.
            foreach (CameraGridItem item in CameraItemCollection)
            {
                if (_beforeCameraCheckStatus.ContainsKey(item.CamUID))
                {
                    item.SetEventFlag(_beforeCameraCheckStatus[item.CamUID]);
                    _beforeCameraCheckStatus.Remove(item.CamUID);
                }
            }

            // Combo index 0 sorts by Name, any other index by CamUID; a checked toggle means
            // ascending, unchecked or null means descending.
            CameraDataGrid.Items.SortDescriptions.Clear();
            CameraAlarmDataGrid.Items.SortDescriptions.Clear();

            if (comboboxDevice1.SelectedIndex == 0)
            {
                CameraDataGrid.Items.SortDescriptions.Add(new SortDescription("Name",
                                        (OrderToggleButton.IsChecked == true ? ListSortDirection.Ascending : ListSortDirection.Descending)));

                CameraAlarmDataGrid.Items.SortDescriptions.Add(new SortDescription("Name",
                                                        (OrderToggleButton.IsChecked == true ? ListSortDirection.Ascending : ListSortDirection.Descending)));
            }
            else
            {
                CameraDataGrid.Items.SortDescriptions.Add(new SortDescription("CamUID",
                                        (OrderToggleButton.IsChecked == true ? ListSortDirection.Ascending : ListSortDirection.Descending)));

                CameraAlarmDataGrid.Items.SortDescriptions.Add(new SortDescription("CamUID",
                                                                        (OrderToggleButton.IsChecked == true ? ListSortDirection.Ascending : ListSortDirection.Descending)));
            }

            CameraDataGrid.Items.Refresh();
            CameraAlarmDataGrid.Items.Refresh();

            // Numbers follow the sorted view order, e.g. three rows sorted descending are numbered
            // 1, 2, 3 from top to bottom. Number lives on the item, so a row shown in both grids
            // keeps the alarm grid's number, which is assigned last.
            uint nIndex = 1;

            foreach (object DataGridItem in CameraDataGrid.Items)
            {
                (DataGridItem as CameraGridItem).Number = nIndex++;
            }

            nIndex = 1;

            foreach (object DataGridItem in CameraAlarmDataGrid.Items)
            {
                (DataGridItem as CameraGridItem).Number = nIndex++;
            }
        }



        /// <summary>
        /// Only the switch to visible does work: it clears the search box, registers OnEvent and
        /// OnResponse with the data center, and loads the selected wall. With no wall it empties
        /// the spot tree and the camera grid instead. Hiding the control changes nothing.
        /// </summary>
        private void LayoutRoot_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {
                textboxSearch.Text = "";
                dataCenter.SetEventHandler(new DeleOnEvent(OnEvent), new DeleOnResponse(OnResponse));
                CommonLib.Channels.VideoWall wallDevice = dataCenter.GetSelectedWall() as CommonLib.Channels.VideoWall;
                if(wallDevice != null)
                {
                    Evt_WallDeviceComboItemChanged(wallDevice);
                }
                else
                {
                    RefreshSpotTreeView();
                    CameraItemCollection.Clear();
                }
                UpdateLanguage();
            }
        }

        /// <summary>
        /// Detaches itself once containers are generated, the tree holds as many items as the
        /// selected wall has spots, and a container exists at index 0. Until then it stays attached
        /// and checks again on the next status change.
        /// </summary>
        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            if (TileSpotTree.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
            {
                List<CommonLib.Channels.BaseConfig> tileSpotList = dataCenter.SelectItemList(CommonLib.Channels.CONFIGURATION_TYPE.TILESPOT, "list")
                    as List<CommonLib.Channels.BaseConfig>;
                if (tileSpotList != null && m_selectedWall!=null)
                {
                    List<CommonLib.Channels.BaseConfig> sortTileSpotList = tileSpotList.FindAll(x => ((CommonLib.Channels.TileSpot)x).m_WallUuid == m_selectedWall.wallDevice.Uuid);

                    if (sortTileSpotList.Count == TileSpotTree.Items.Count)
                    {
                        var treeItem = TileSpotTree.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
                        if (treeItem != null)
                        {
                            TileSpotTree.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;
                        }
                    }
                } 
            }
        }

        /// <summary>
        /// Dispatches data-center events by command and returns 0 in all cases. A language change
        /// rebuilds the camera list and search so names and sorting follow the new texts.
        /// </summary>
        public int OnEvent(CommonLib.EventObj EvtObj)
        {
            switch (EvtObj.m_nCommand)
            {
                default:
                    break;

                case CommonLib.EVENT_TYPE.SYSTEM:
                    {
                        if (EvtObj.m_nSubCommand == CommonLib.SUB_EVENT_TYPE.WALL_DEVICE_COMBO_ITEM_CHANGED)
                        {
                            // The changed wall is read from the first data item.
                            Evt_WallDeviceComboItemChanged((CommonLib.Channels.VideoWall)EvtObj.m_lstData[0]);
                        }
                        else if (EvtObj.m_nSubCommand == CommonLib.SUB_EVENT_TYPE.UPDATE_LANGUAGE)
                        {
                            RefreshCameraList();
                            SearchEngine();

                            UpdateLanguage();
                        }
                    }
                    break;

                case CommonLib.EVENT_TYPE.ADD:
                    {
                        Evt_AddObject(EvtObj);
                    }
                    break;

                case CommonLib.EVENT_TYPE.DELETE:
                    {
                        Evt_DeleteObject(EvtObj);
                    }
                    break;

                case CommonLib.EVENT_TYPE.UPDATE:
                    {
                        Evt_UpdateObject(EvtObj);
                    }
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Adds each tile spot in the event that belongs to the selected wall and is not yet in the
        /// tree by UUID; objects of other types are ignored. OnResponse makes the same check, so a
        /// spot reported by both paths appears once.
        /// </summary>
        private void Evt_AddObject(CommonLib.EventObj EvtObj)
        {
            foreach (CommonLib.BaseObj addedObject in EvtObj.m_lstData)
            {
                CommonLib.Channels.TileSpot tileSpot = addedObject as CommonLib.Channels.TileSpot;
                if (tileSpot != null && m_selectedWall != null && m_selectedWall.wallDevice.Uuid == tileSpot.m_WallUuid)
                {
                    bool isSame = false;
                    foreach (TileSpotNodeItem nodeItem in TileSpotNodeCollection)
                    {
                        if (nodeItem.TSpotInfo.Uuid == tileSpot.Uuid)
                        {
                            isSame = true;
                            break;
                        }
                    }
                    if (!isSame)
                    {
                        TileSpotNodeCollection.Add(new TileSpotNodeItem(tileSpot));
                    }
                }
            }
        }

        /// <summary>
        /// Only the first data item is read. The matching node gets the new spot object and its
        /// name; spots not in the tree are ignored.
        /// </summary>
        private void Evt_UpdateObject(CommonLib.EventObj EvtObj)
        {
            switch (EvtObj.m_nSubCommand)
            {
                case CommonLib.SUB_EVENT_TYPE.TILESPOT_UPDATED:
                    if (EvtObj.m_lstData.Count > 0)
                    {
                        CommonLib.Channels.TileSpot tileSpot = EvtObj.m_lstData[0] as CommonLib.Channels.TileSpot;

                        if (tileSpot == null)
                        {
                            return;
                        }
                        foreach (TileSpotNodeItem spotNodeItem in TileSpotNodeCollection)
                        {
                            if (spotNodeItem.TSpotInfo.Uuid == tileSpot.Uuid)
                            {
                                spotNodeItem.TSpotInfo = tileSpot;
                                spotNodeItem.Text = tileSpot.Name;
                                break;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Removes the first node whose spot UUID equals the event's Uuid; only the
        /// TILESPOT_UPDATED sub-command is handled here.
        /// </summary>
        private void Evt_DeleteObject(CommonLib.EventObj EvtObj)
        {
            switch (EvtObj.m_nSubCommand)
            {
                case CommonLib.SUB_EVENT_TYPE.TILESPOT_UPDATED:
                    int nIndex = 0;
                    bool isExist = false;
                    foreach (TileSpotNodeItem spotNodeItem in TileSpotNodeCollection)
                    {
                        if (spotNodeItem.TSpotInfo.Uuid == EvtObj.Uuid)
                        {
                            isExist = true;
                            break;
                        }
                        nIndex++;
                    }
                    if (isExist)
                    {
                        TileSpotNodeCollection.RemoveAt(nIndex);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reloads every label, header and tooltip from the Language singleton by resource ID.
        /// </summary>
        private void UpdateLanguage()
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            textblockTileSpotList.Text = lang.GetText("IDS_SVM_TILE_SPOT_LIST");
            textblockTileSpotName.Text = lang.GetText("IDS_SVM_NAME");
            textblockTileSpotDesc.Text = lang.GetText("IDS_SVM_DESCRIPTION");

            textblockWallLayoutOverview.Text = lang.GetText("IDS_SVM_PREVIEW_WALLLAYOUT");
            textblockUsedMonitor.Text = lang.GetText("IDS_SVM_MSG_USEDMONITOR");
            textblockCameraList.Text = lang.GetText("IDS_SVM_CAMERA_LIST");

            datagridCameraName.Header = lang.GetText("IDS_SVM_NAME");
            datagridCameraList_Name1.Header = lang.GetText("IDS_SVM_NAME");

            tabNormalEvent.Header = lang.GetText("IDS_SVM_NORMAL_EVENT");
            tabAlarmEvent.Header = lang.GetText("IDS_SVM_ALARM_EVENT");
            tabExternalEvent.Header = lang.GetText("IDS_SVM_EXTERNAL_EVENT");

            // Position 0 of the combo means order by name and position 1 order by registration;
            // RefreshCameraList, SearchEngine and RefreshCameraCheckBoxTree read SelectedIndex
            // with that same meaning.
            int index = 0;
            foreach (ComboBoxItem cmbitem in comboboxDevice1.Items)
            {
                if (index == 0)
                {
                    cmbitem.Content = lang.GetText("IDS_SVM_ORDER_BY_NAME");
                }
                else if (index == 1)
                {
                    cmbitem.Content = lang.GetText("IDS_SVM_ORDER_BY_REGIST");
                }
                index++;
            }


            buttonApply.Content = lang.GetText("IDS_SVM_APPLY");

            buttonEventClear.Content = lang.GetText("IDS_SVM_CLEAR");
            btnMLPattern.ToolTip = lang.GetText("IDS_SVM_MONITOR_PATTERN");
            textblockEventAD.Text = lang.GetText("IDS_SVM_ALARM_AUDIODETECTION");
            textblockEventMD.Text = lang.GetText("IDS_SVM_ALARM_MOTION");
            textblockEventAppear.Text = lang.GetText("IDS_SVM_ALARM_APP_DISAPP");
            textblockEventFace.Text = lang.GetText("IDS_SVM_ALARM_FACEDETECTING");
            textblockEventVL.Text = lang.GetText("IDS_SVM_ALARM_VIDEOLOSS");
            textblockEventAlarm.Text = lang.GetText("IDS_SVM_ALARM_ALARM");
            textblockEventTamp.Text = lang.GetText("IDS_SVM_ALARM_TAMPERING");
            textblockEventPass.Text = lang.GetText("IDS_SVM_ALARM_PASSING");
            textblockEventEnter.Text = lang.GetText("IDS_SVM_ALARM_ENTERING");
            textblockEventExit.Text = lang.GetText("IDS_SVM_ALARM_EXITING");
            textblockEventTrack.Text = lang.GetText("IDS_SVM_ALARM_TRACKING");
            textblockEventVA.Text = lang.GetText("IDS_SVM_ALARM_VIDEOANALYSIS");
            textblockEventAlarm1.Text = lang.GetText("IDS_SVM_ALARM_ALARM");
            textblockEventDefocus.Text = lang.GetText("IDS_SVM_DEFOCUS");

            Button_PlayTileSpot.ToolTip = lang.GetText("IDS_SVM_RUN");
            Button_AddTileSpot.ToolTip = lang.GetText("IDS_SVM_ADD");
            Button_DeleteTileSpot.ToolTip = lang.GetText("IDS_SVM_DELETE");
            buttonApply.ToolTip = lang.GetText("IDS_SVM_SAVE");
            ADColumn.Header = lang.GetText("IDS_SVM_ALARM_AUDIODETECTION");
            MDColumn.Header = lang.GetText("IDS_SVM_ALARM_MOTION");
            AlarmColumn.Header = lang.GetText("IDS_SVM_ALARM_ALARM");
            APDPColumn.Header = lang.GetText("IDS_SVM_ALARM_APP_DISAPP");
            FDColumn.Header = lang.GetText("IDS_SVM_ALARM_FACEDETECTING");
            VLColumn.Header = lang.GetText("IDS_SVM_ALARM_VIDEOLOSS");
            SCColumn.Header = lang.GetText("IDS_SVM_ALARM_TAMPERING");
            PSColumn.Header = lang.GetText("IDS_SVM_ALARM_PASSING");
            ENColumn.Header = lang.GetText("IDS_SVM_ALARM_ENTERING");
            EXColumn.Header = lang.GetText("IDS_SVM_ALARM_EXITING");
            TRColumn.Header = lang.GetText("IDS_SVM_ALARM_TRACKING");
            IVColumn.Header = lang.GetText("IDS_SVM_ALARM_VIDEOANALYSIS");
            DFColumn.Header = lang.GetText("IDS_SVM_DEFOCUS");
            textblockEventInput.Text = lang.GetText("IDS_SVM_EVENT_INPUT");
            textblockEventOutput.Text = lang.GetText("IDS_SVM_EVENT_OUTPUT");

            foreach (var item in LstInputDeviceEvenType)
            {
                item.SetLanguage();
            }

            // Spot-event rows store only their flag, so each name is rebuilt by creating an
            // EventTypeTreeItemModel for the flag and taking its Text.
            EventTypeTreeItemModel model;
            foreach (SpotEventGridItem item in SpotEventItemCollection)
            {
                model = new EventTypeTreeItemModel(item.m_nEventFlag, 0);
                item.EventName = model.Text;
            }

            spoteventDatagrid_DeviceName.Header = lang.GetText("IDS_SVM_EVENT_INPUT");
            spoteventDatagrid_EventType.Header = lang.GetText("IDS_SVM_TYPE2");
            spoteventDatagrid_Output.Header = lang.GetText("IDS_SVM_EVENT_OUTPUT");
            spoteventDatagrid_Delete.Header = lang.GetText("IDS_SVM_DELETE");


        }

        /// <summary>
        /// Handles replies to this control's requests and returns 0 in all cases.
        /// </summary>
        public int OnResponse(CommonLib.RequestObj ResObj)
        {
            switch (ResObj.m_nCommand)
            {
                default:
                    break;
                case CommonLib.REQ_TYPE.ADD:
                    {
                        if (ResObj.m_nSubCommand == CommonLib.SUB_REQ_TYPE.TILESPOT)
                        {
                            // Clears the pending-add flag for any TILESPOT add reply, even one
                            // without data, so the Add button works again.
                            IsSavingCameraSpot = false;
                        }
                        if (ResObj.m_lstData != null && ResObj.m_lstData.Count > 0)
                        {
                            CommonLib.Channels.TileSpot tileSpot = ResObj.m_lstData[0] as CommonLib.Channels.TileSpot;
                            if (tileSpot != null && m_selectedWall != null && m_selectedWall.wallDevice.Uuid == tileSpot.m_WallUuid)
                            {
                                bool isSame = false;
                                foreach (TileSpotNodeItem nodeItem in TileSpotNodeCollection)
                                {
                                    if (nodeItem.TSpotInfo.Uuid == tileSpot.Uuid)
                                    {
                                        isSame = true;
                                        break;
                                    }
                                }
                                if (!isSame)
                                {
                                    TileSpotNodeCollection.Add(new TileSpotNodeItem(tileSpot));
                                }
                                //화면이 다른 화면으로 이동했다가 다시 이 화면으로오면 트리의 선택이 해제되어있어서
                                //버튼 기능이 동작하지않으므로 항상 최근에 추가된 것으로 포커스를 강제로 잡아줌
                                System.Windows.Controls.TreeViewItem treeItem = TileSpotTree.ItemContainerGenerator.ContainerFromIndex(
                                            TileSpotTree.Items.Count - 1) as TreeViewItem;
                                if (treeItem != null)
                                {
                                    treeItem.IsSelected = true;
                                }
                            }
                        }
                    }
                    break;
                case CommonLib.REQ_TYPE.DELETE:
                    {
                        CommonLib.Channels.TileSpot tileSpot = null;
                        if (ResObj.m_lstData != null && ResObj.m_lstData.Count > 0)
                        {
                            tileSpot = ResObj.m_lstData[0] as CommonLib.Channels.TileSpot;
                        }
                        if (tileSpot == null)
                        {
                            break;
                        }
                        int nIndex = 0;
                        bool isExist = false;
                        foreach (TileSpotNodeItem nodeItem in TileSpotNodeCollection)
                        {
                            if (nodeItem.TSpotInfo.Uuid == tileSpot.Uuid)
                            {
                                isExist = true;
                                break;
                            }
                            nIndex++;
                        }
                        // After removal the selection moves to the node now at the same index, or
                        // to the previous one when the last was removed. E.g. with three nodes,
                        // deleting index 1 selects the old third node (now index 1), and deleting
                        // index 2 selects index 1.
                        if (isExist)
                        {
                            TileSpotNodeCollection.RemoveAt(nIndex);
                            // 제거했을때 남은 인덱스가 있다면 해당 인덱스를 선택
                            if (TileSpotNodeCollection.Count > nIndex)
                            {
                                System.Windows.Controls.TreeViewItem treeItem = TileSpotTree.ItemContainerGenerator.ContainerFromIndex(nIndex) as TreeViewItem;
                                if (treeItem != null)
                                {
                                    treeItem.IsSelected = true;
                                }               
                            }
                            // 제거후 더 이상 인덱스가 없다면 이전 인덱스 선택
                            // 다 제거하고 하나도 없을 수도 있으니 카운트 검사함
                            else if (TileSpotNodeCollection.Count == nIndex)
                            {
                                System.Windows.Controls.TreeViewItem treeItem = TileSpotTree.ItemContainerGenerator.ContainerFromIndex(nIndex - 1) as TreeViewItem;
                                if (treeItem != null)
                                {
                                    treeItem.IsSelected = true;
                                }
                            }
                            // 아예 없을 경우 잘못된 선택을 방지하기 위해 리스트가 존재하면 첫번째 인덱스를 선택
                            else if (TileSpotNodeCollection.Count > 0)
                            {
                                System.Windows.Controls.TreeViewItem treeItem = TileSpotTree.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
                                if (treeItem != null)
                                {
                                    treeItem.IsSelected = true;
                                }
                            }
                        }
                    }
                    break;
                case CommonLib.REQ_TYPE.UPDATE:
                    {
                        if (ResObj.m_nSubCommand == CommonLib.SUB_REQ_TYPE.TILESPOT)
                        {
                            // The renamed spot is read from the first data item; the tree text
                            // changes only when the reply reports SUCCESS and the spot is the one
                            // currently selected.
                            CommonLib.Channels.TileSpot tileSpot = (CommonLib.Channels.TileSpot)ResObj.m_lstData[0];

                            TileSpotNodeItem selectedTileSpot = (TileSpotNodeItem)TileSpotTree.SelectedItem;
                            if (selectedTileSpot != null)
                            {
                                if (tileSpot.Uuid == selectedTileSpot.TSpotInfo.Uuid)
                                {
                                    if (ResObj.m_nResCode == CommonLib.RES_CODE.SUCCESS)
                                    {
                                        selectedTileSpot.Text = tileSpot.Name;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Switches to another wall. wallDevice is set before RefreshSpotTreeView because that
        /// method filters spots by m_selectedWall. The camera grid, spot-event grid, device tree
        /// and text boxes are then emptied, since no spot of the new wall is selected yet.
        /// </summary>
        private void Evt_WallDeviceComboItemChanged(CommonLib.Channels.VideoWall wallDevice)
        {
            if (m_selectedWall == null)
            {
                m_selectedWall = new WallComboItem(new CommonLib.Channels.VideoWall());
            }
            m_selectedWall.wallDevice = wallDevice;

            ucWallSpread.OnCellSpread();
            // No spot is selected after a wall change, so the monitor-layout table gets the
            // UNDEFINE pattern.
            ucMLSpread.MakeMonitorLayoutTable(LAYOUT_PATTERN.UNDEFINE);
            RefreshSpotTreeView();
            CameraItemCollection.Clear();
            SpotEventItemCollection.Clear();
            ExternalDevices.Clear();


            InitAllControl();
        }

        private void InitAllControl()
        {
            txtSpotName.Text = "";
            txtDescription.Text = "";
        }

        /// <summary>
        /// Starts the selected spot on the wall. Any wall mode other than NO_MODE blocks the start
        /// and shows a warning naming the running mode; otherwise the wall is set to TILE_SPOT with
        /// the spot's UUID. Without a spot a warning is shown, and without a wall nothing happens.
        /// </summary>
        private void Button_PlayTileSpot_Click(object sender, RoutedEventArgs e)
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();


            TileSpotNodeItem selectedSpotItem = (TileSpotNodeItem)TileSpotTree.SelectedItem;
            if (m_selectedWall != null)
            {
                WALLMODE nWallMode = systemManager.SVMC_GetWallMode(m_selectedWall.wallDevice.Uuid);

                if (nWallMode != CommonLib.WALLMODE.NO_MODE)
                {
                    string ConfirmMessage = lang.GetText("IDS_SVM_MSG_ERR_WALLMODE_OPERATING") + Environment.NewLine;

                    if (nWallMode == CommonLib.WALLMODE.WALL_SEQUENCE)
                    {
                        ConfirmMessage += "[" + lang.GetText("IDS_SVM_WALL_SEQUENCE") + "]";
                    }
                    else if (nWallMode == WALLMODE.MONITOR_SEQUENCE)
                    {
                        ConfirmMessage += "[모니터 시퀀스]";
                    }
                    else if (nWallMode == CommonLib.WALLMODE.WALL_SPOT)
                    {
                        ConfirmMessage += "[" + lang.GetText("IDS_SVM_WALL_SPOT") + "]";
                    }
                    else if (nWallMode == CommonLib.WALLMODE.MONITOR_SPOT)
                    {
                        ConfirmMessage += "[" + lang.GetText("IDS_SVM_MONITOR_SPOT") + "]";
                    }
                    else if (nWallMode == CommonLib.WALLMODE.TILE_SPOT)
                    {
                        ConfirmMessage += "[" + lang.GetText("IDS_SVM_TILE_SPOT") + "]";
                    }
                    else if (nWallMode == CommonLib.WALLMODE.SAVED_LAYOUT)
                    {
                        ConfirmMessage += "[" + lang.GetText("IDS_SVM_WALLLAYOUT_VIEWER") + "]";
                    }
                    else
                    {
                        ConfirmMessage += "[" + lang.GetText("IDS_SVM_ERROR_UNKNOWN") + "]";
                    }
                    popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.WARNING, ConfirmMessage, this);
                }
                else if (selectedSpotItem != null)
                {
                    systemManager.SVMC_SetWallMode(m_selectedWall.wallDevice.ParentUuid, m_selectedWall.wallDevice.Uuid,
                        CommonLib.WALLMODE.TILE_SPOT, selectedSpotItem.TSpotInfo.Uuid);
                }
                else
                {
                    popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.WARNING,
                        lang.GetText("IDS_SVM_MSG_ALERT_SELECT_TILESPOT"), this);
                }
            }
        }

        /// <summary>
        /// Requests a new spot for the selected wall unless an add is still pending or the wall
        /// already has the maximum number of spots. The new node arrives later through OnResponse
        /// or Evt_AddObject.
        /// </summary>
        private void Button_AddTileSpotClick(object sender, RoutedEventArgs e)
        {
            if (m_selectedWall != null)
            {
                CommonLib.Language lang = CommonLib.Language.GetInstance();
                if(IsSavingCameraSpot)
                {
                    popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.WARNING,
                        lang.GetText("IDS_SVM_ERROR_MSG_SAVING"), this);
                    return;
                }
                int nMaxSpotCount = 72;
                // The registry value may override the cap; 72 is both the starting value and the
                // default passed. E.g. with the default and 72 spots already on this wall, the
                // count check below refuses the add.
                CommonLib.CommUtil.GetRegValue("SVM(VMM)\\MaxTileSpotCnt", ref nMaxSpotCount, 72);
                uint nCurrentSpotCount = 0;
                List<CommonLib.Channels.BaseConfig> tileSpotList = dataCenter.SelectItemList(CommonLib.Channels.CONFIGURATION_TYPE.TILESPOT, "list")
                    as List<CommonLib.Channels.BaseConfig>;
                if (tileSpotList != null)
                {
                    foreach (CommonLib.Channels.TileSpot tileSpot in tileSpotList)
                    {
                        if (tileSpot.m_WallUuid == m_selectedWall.wallDevice.Uuid)
                        {
                            nCurrentSpotCount++;
                        }
                    }
                }
                if (nMaxSpotCount <= nCurrentSpotCount)
                {
                    popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.WARNING,
                        lang.GetText("IDS_SVM_MSG_MAXTILESPOT_COUNT_REACHED"), this);
                    return;
                }
                // Set just before the request so a second click is refused until the ADD reply
                // clears it.
                IsSavingCameraSpot = true;
                systemManager.SVMC_AddTileSpot(m_selectedWall.wallDevice.Uuid, "New Tile Spot", "");
            }
        }

        /// <summary>
        /// Deletes the selected spot. If its wall is showing a saved layout that contains an item
        /// for this spot, the user must first agree to stop the wall mode: on Yes the mode is
        /// stopped and the spot deleted, on No nothing is deleted. Without that conflict the spot
        /// is deleted directly, and if the wall lookup fails nothing happens.
        /// </summary>
        private void Button_DeleteTileSpot_Click(object sender, RoutedEventArgs e)
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            TileSpotNodeItem treeViewItem = (TileSpotNodeItem)TileSpotTree.SelectedItem;
            if (m_selectedWall != null && treeViewItem != null)
            {
                CommonLib.Channels.VideoWall vw = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.VIDEO_WALL,
                                                  treeViewItem.TSpotInfo.m_WallUuid) as CommonLib.Channels.VideoWall;
                if (vw != null)
                {
                    CommonLib.Channels.WallLayout wl = dataCenter.SelectItem(CommonLib.Channels.CONFIGURATION_TYPE.SAVED_LAYOUT,
                        vw.m_LastWallModeUuid) as CommonLib.Channels.WallLayout;
                    if (vw.m_LastWallModeType == CommonLib.WALLMODE.SAVED_LAYOUT && wl != null)
                    {
                        foreach (CommonLib.Channels.WallLayout.WallLayoutItem item in wl.m_lstWallLayoutItem)
                        {
                            if (item.m_MonitorItemUuid == treeViewItem.TSpotInfo.Uuid)
                            {
                                MessageBoxResult dlgBgrResult = new popupMessageBoxYesNo().ShowDialog(
                                    CommonLib.MESSAGEBOX_TITLE.WARNING, lang.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), this);

                                if (dlgBgrResult == MessageBoxResult.Yes)
                                {
                                    // The wall's last-mode fields are cleared and saved only when
                                    // stopping the mode succeeded; the delete request is sent
                                    // either way after a Yes.
                                    if (systemManager.SVMC_SetWallMode(m_selectedWall.wallDevice.ParentUuid, m_selectedWall.wallDevice.Uuid,
                                        CommonLib.WALLMODE.NO_MODE, Guid.Empty))
                                    {
                                        m_selectedWall.wallDevice.m_LastWallModeUuid = Guid.Empty;
                                        m_selectedWall.wallDevice.m_LastWallModeType = CommonLib.WALLMODE.NO_MODE;
                                        systemManager.SVMC_SetWallInfo(m_selectedWall.wallDevice, true);
                                    }
                                    systemManager.SVMC_DeleteTileSpot(treeViewItem.TSpotInfo.Uuid);
                                }
                                return;
                            }
                        }
                        systemManager.SVMC_DeleteTileSpot(treeViewItem.TSpotInfo.Uuid);
                    }
                    else
                    {
                        systemManager.SVMC_DeleteTileSpot(treeViewItem.TSpotInfo.Uuid);
                    }
                }
            }
            else
            {
                popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.WARNING,
                    lang.GetText("IDS_SVM_MSG_ALERT_SELECT_TILESPOT"), this);
            }
        }

        /// <summary>
        /// Loads the selected spot into every editor. It takes the spot's event and item lists by
        /// reference, rebuilds the camera grid and device tree, marks the wall cells the spot uses,
        /// and refreshes the preview from cell (0,0). It then fills the name and description boxes
        /// and rebuilds the spot-event grid. With no spot or wall, these views are emptied instead.
        /// </summary>
        private void TileSpotTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TileSpotNodeItem selectedSpotItem = (TileSpotNodeItem)TileSpotTree.SelectedItem;

            if (m_selectedWall != null && selectedSpotItem != null)
            {
                CurrentSpotEventList = selectedSpotItem.TSpotInfo.m_lstTileSpotEvent;
                // Drops events whose sender no longer exists; because the list is the spot's own,
                // the spot object loses them too.
                CheckEventSenderExist();

                CurrentSpotItemList = selectedSpotItem.TSpotInfo.m_lstTileSpotItem;
                RefreshCameraList();
                RefreshExternalDeviceTree();

                ucWallSpread.MakeCheckTable(new CommonLib.Channels.VideoWall());
                ucWallSpread.MakeCheckTable(m_selectedWall.wallDevice);
                ucWallSpread.DisableHWDecoder();
                ucWallSpread.MakeWallLayoutSize(0, 0);
                // A cell is checked when the spot has an item for that cell's monitor index, and
                // the item's pattern is copied into the cell's tag. E.g. a cell with monitor index
                // 6 and a spot item with m_nMonitorNumber 6 and pattern ID 4 is checked with
                // pattern (LAYOUT_PATTERN)4.
                for (int row = 0; row < m_selectedWall.wallDevice.m_nRow; row++)
                {
                    for (int col = 0; col < m_selectedWall.wallDevice.m_nColumn; col++)
                    {
                        var monitorTile = ucWallSpread.GetMonitorTileTag(row, col);

                        bool isChecked = false;
                        CommonLib.Channels.TileSpot.TileSpotItem spotItem = selectedSpotItem.TSpotInfo.m_lstTileSpotItem.Find(delegate(CommonLib.Channels.TileSpot.TileSpotItem item)
                        {
                            return (item.m_nMonitorNumber == monitorTile.nWallMonitorIndex);
                        });
                        if (spotItem != null)
                        {
                            isChecked = true;
                            MonitorTile tempMonitorTile = ucWallSpread.GetMonitorTileTag(row, col);
                            tempMonitorTile.nLayoutPattern = (LAYOUT_PATTERN)spotItem.m_nTilePatternID;
                            ucWallSpread.SetMonitorTileTag(row, col, tempMonitorTile);
                        }
                        ucWallSpread.SetCellChecked(row, col, isChecked);
                    }
                }

                // Runs the cell-selection handler for cell (0,0), which sets CurrentLayoutPattern
                // from the spot.
                MonitorTile firstTile = ucWallSpread.GetMonitorTileTag(0, 0);
                ucWallSpread_SelectedItemChanged(firstTile);

                txtSpotName.Text = selectedSpotItem.TSpotInfo.Name;
                txtDescription.Text = selectedSpotItem.TSpotInfo.Description;

                SpotEventItemCollection.Clear();

                uint rowNumber = 1;

                // The sender is searched only among children of top-level devices, so events from
                // a recorder itself, from a unit missing from the tree, or whose camera or
                // recorder lookup fails get no row. Numbering goes up one per row added.
                foreach (CommonLib.Channels.TileSpot.TileSpotEvent SpotEvent in CurrentSpotEventList)
                {
                    Func<VMM.Infrastructure.EnhancedTreeViewItem, bool> matchesSender = null;
                    UnitModel findDevice = null;
                    foreach (UnitModel device in ExternalDevices)
                    {
                        var child = device.Children;
                        matchesSender = x => ((VMM.Model.UnitModel)x).Unit.Uuid == SpotEvent.m_EventSenderUuid;
                        findDevice = child.FirstOrDefault(matchesSender) as VMM.Model.UnitModel;
                        if (findDevice != null)
                        {
                            break;
                        }
                    }
                    if (findDevice != null)
                    {
                        CommonLib.Channels.Camera camera = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.CAMERA, SpotEvent.m_CameraUuid) as CommonLib.Channels.Camera;
                        if (camera != null)
                        {
                            CommonLib.Channels.Recorder recorder = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.RECORDER, camera.ParentUuid) as CommonLib.Channels.Recorder;
                            if (recorder != null)
                            {
                                string devicename = !App.GetUseDeviceName() ? recorder.Name ?? "" : recorder.Name2 ?? "";
                                string sourcename = !App.GetUseDeviceName() ? camera.Name ?? "" : camera.Name2 ?? "";

                                // An empty recorder name falls back to the camera name, e.g.
                                // camera "Gate" on an unnamed recorder shows "Gate (Gate)".
                                if (devicename == "")
                                {
                                    devicename = sourcename;
                                }
                                UnitModel model = findDevice;
                                EventTypeTreeItemModel eventModel = new EventTypeTreeItemModel((CommonLib.LOG_TYPE)SpotEvent.m_nEventFlag, 0);

                                SpotEventItemCollection.Add(new SpotEventGridItem(rowNumber++,
                                                                                     model.Name,
                                                                                    eventModel.Text,
                                                                                    SpotEvent.m_EventSenderUuid,
                                                                                    (CommonLib.LOG_TYPE)SpotEvent.m_nEventFlag,
                                                                                    sourcename + " (" + devicename + ")"));
                            }
                        }

                    }
                }

                CameraCheckBoxTreeItemCollection.Clear();

                RefreshExternalDeviceTree();
            }
            else
            {
                txtSpotName.Text = "";
                txtDescription.Text = "";
                ExternalDevices.Clear();
                SpotEventItemCollection.Clear();
                CameraCheckBoxTreeItemCollection.Clear();
            }

            // Done for both branches: the search box, the event-type list and the device tree's
            // remembered selection are reset.
            textboxSearch.Text = "";
            LstInputDeviceEvenType.Clear();
            ExternalDeviceTree.OnClearBeforeSelectedItem();
        }

        /// <summary>
        /// Entering a checkbox cell starts editing at once, and CameraDataGrid_PreparingCellForEdit
        /// flips the checkbox, so a single click toggles it.
        /// </summary>
        private void CameraDataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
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
            if (e.EditingElement is CheckBox)
            {
                CheckBox check = e.EditingElement as CheckBox;
                if (check != null)
                {
                    check.IsChecked = !(check.IsChecked);
                }

            }
        }

        private void CameraDataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
        }

        /// <summary>
        /// Commits the camera chosen for the last device and event type pair to the working list.
        /// The existing device event for that pair is removed, then one event is added for the
        /// first checked camera, so with none checked the pair ends up with no event. It runs
        /// before device or event-type selection changes and on save, while the camera list still
        /// belongs to the previous pair.
        /// </summary>
        private void UpdateCurrentSpotEventList()
        {
            TileSpotNodeItem selectedSpotItem = (TileSpotNodeItem)TileSpotTree.SelectedItem;
            if (selectedSpotItem == null)
            {
                return;
            }
            if (g_nBeforeSelectedDevice != Guid.Empty && g_nBeforeSelectedEventType != CommonLib.LOG_TYPE.UNDEFINE)
            {
                CommonLib.Channels.TileSpot.TileSpotEvent SpotEvent = null;
                SpotEvent = CurrentSpotEventList.Find(delegate(CommonLib.Channels.TileSpot.TileSpotEvent item)
                {
                    return item.m_nEventSenderType == CommonLib.SPOT_EVENT_SENDER_TYPE.TYPE_DEVICE
                        && item.m_EventSenderUuid == g_nBeforeSelectedDevice
                        && item.m_nEventFlag == (uint)g_nBeforeSelectedEventType;
                });
                // The old event is removed only while a camera list is shown; with the list empty,
                // nothing was shown for the pair and its event is kept.
                if (SpotEvent != null && CameraCheckBoxTreeItemCollection.Count > 0)
                {
                    CurrentSpotEventList.Remove(SpotEvent);
                }
                foreach (CameraCheckBoxTreeItemModel cameraBoxItem in CameraCheckBoxTreeItemCollection)
                {
                    if (cameraBoxItem.IsChecked)
                    {
                        SpotEvent = new CommonLib.Channels.TileSpot.TileSpotEvent();
                        SpotEvent.m_CameraUuid = cameraBoxItem.UID;
                        SpotEvent.m_EventSenderUuid = g_nBeforeSelectedDevice;
                        SpotEvent.m_nEventFlag = (uint)g_nBeforeSelectedEventType;
                        SpotEvent.m_nEventSenderType = CommonLib.SPOT_EVENT_SENDER_TYPE.TYPE_DEVICE;
                        CurrentSpotEventList.Add(SpotEvent);
                        // One camera per pair, matching CameraCheckBoxTree_ItemChecked, which
                        // unchecks every other camera.
                        break;
                    }
                }
            }
            CheckEventSenderExist();
            // Writes the working list back so the spot object and CurrentSpotEventList are the
            // same list after this call.
            selectedSpotItem.TSpotInfo.m_lstTileSpotEvent = CurrentSpotEventList;
        }

        /// <summary>
        /// Collects every recorder, camera, sensor and relay from the data center and removes
        /// events whose sender UUID matches none of them. Removal is done in a second loop because
        /// removing from a List during its foreach throws InvalidOperationException.
        /// </summary>
        private void CheckEventSenderExist()
        {
            List<CommonLib.BaseObj> SoruceList = new List<CommonLib.BaseObj>();
            List<CommonLib.BaseUnit> RecList = dataCenter.SelectItemList(CommonLib.CHANNEL_TYPE.RECORDER, "list") as List<CommonLib.BaseUnit>;
            if (RecList != null)
            {
                SoruceList.AddRange(RecList);
            }
            List<CommonLib.BaseUnit> CamList = dataCenter.SelectItemList(CommonLib.CHANNEL_TYPE.CAMERA, "list") as List<CommonLib.BaseUnit>;
            if (CamList != null)
            {
                SoruceList.AddRange(CamList);
            }
            List<CommonLib.BaseUnit> SenList = dataCenter.SelectItemList(CommonLib.CHANNEL_TYPE.SENSOR, "list") as List<CommonLib.BaseUnit>;
            if (SenList != null)
            {
                SoruceList.AddRange(SenList);
            }
            List<CommonLib.BaseUnit> RelList = dataCenter.SelectItemList(CommonLib.CHANNEL_TYPE.RELAY, "list") as List<CommonLib.BaseUnit>;
            if (RelList != null)
            {
                SoruceList.AddRange(RelList);
            }
            List<CommonLib.Channels.TileSpot.TileSpotEvent> RemoveList = new List<CommonLib.Channels.TileSpot.TileSpotEvent>();
            foreach (CommonLib.Channels.TileSpot.TileSpotEvent spotevent in CurrentSpotEventList)
            {
                if (SoruceList.Find(item => item.Uuid == spotevent.m_EventSenderUuid) == null)
                {
                    RemoveList.Add(spotevent);
                }
            }
            foreach (CommonLib.Channels.TileSpot.TileSpotEvent spotevent in RemoveList)
            {
                CurrentSpotEventList.Remove(spotevent);
            }
        }

        /// <summary>
        /// Acts only for a camera whose recorder is VIRTUAL_VMS, VIRTUAL_EMAP or VIRTUAL_RS. The
        /// device name is cut from the row's Name between the first "(" and the first ")", e.g.
        /// "Cam1 (NVR-A)" gives "NVR-A". Every row whose Name contains it is then updated: with
        /// value true, alarm rows get SetAlarmEventEnable and others SetEventDisble; with value
        /// false, all matching rows get SetAlarmEventEnable.
        /// </summary>
        public void DEviceAlarmChanged(bool value,Guid CamUID)
        {
            // With an empty grid there are no rows to match, so nothing is done.
            if (CameraItemCollection.Count > 0) 
            {
                if (value)
                {
                    bool bFind = false;
                    string devicename = null;
                    foreach (CameraGridItem item in CameraItemCollection)
                    {
                        if (item.CamUID.Equals(CamUID))
                        {
                            CommonLib.Channels.Camera camera = (CommonLib.Channels.Camera)dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.CAMERA, item.CamUID);
                            if (camera != null)
                            {
                                CommonLib.Channels.Recorder recorder = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.RECORDER, camera.ParentUuid) as CommonLib.Channels.Recorder;
                                if (recorder.RecorderType == CommonLib.Channels.RECORDER_TYPE.VIRTUAL_VMS ||
                                    recorder.RecorderType == CommonLib.Channels.RECORDER_TYPE.VIRTUAL_EMAP ||
                                    recorder.RecorderType == CommonLib.Channels.RECORDER_TYPE.VIRTUAL_RS)
                                {
                                    int nOpenIndex = item.Name.IndexOf("(");
                                    int nCloseIndex = item.Name.IndexOf(")");
                                    devicename = item.Name.Substring(nOpenIndex + 1, nCloseIndex - nOpenIndex - 1);
                                    bFind = true;
                                }
                            }

                        }
                    }

                    if (bFind == true)
                    {
                        foreach (CameraGridItem item in CameraItemCollection)
                        {
                            if (item.IsAlarm)
                            {
                                if (item.Name.Contains(devicename)) item.SetAlarmEventEnable((ulong)CommonLib.SPOT_EVENT_RECORD.SVM_CAMERA_EVENTLOG_ENABLED);
                            }
                            else
                            {
                                if (item.Name.Contains(devicename)) item.SetEventDisble((ulong)CommonLib.SPOT_EVENT_RECORD.SVM_CAMERA_EVENTLOG_ENABLED);
                            }
                        }
                    }
                }
                else
                {
                    bool bFind = false;
                    string devicename = null;
                    foreach (CameraGridItem item in CameraItemCollection)
                    {
                        if (item.CamUID.Equals(CamUID))
                        {
                            CommonLib.Channels.Camera camera = (CommonLib.Channels.Camera)dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.CAMERA, item.CamUID);
                            if (camera == null)
                            {
                                // A camera missing from the data center ends the call without
                                // changing any row.
                                return;
                            }
                            CommonLib.Channels.Recorder recorder = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.RECORDER, camera.ParentUuid) as CommonLib.Channels.Recorder;
                            if (recorder.RecorderType == CommonLib.Channels.RECORDER_TYPE.VIRTUAL_VMS ||
                                    recorder.RecorderType == CommonLib.Channels.RECORDER_TYPE.VIRTUAL_EMAP ||
                                    recorder.RecorderType == CommonLib.Channels.RECORDER_TYPE.VIRTUAL_RS)
                            {
                                int nOpenIndex = item.Name.IndexOf("(");
                                int nCloseIndex = item.Name.IndexOf(")");
                                devicename = item.Name.Substring(nOpenIndex + 1, nCloseIndex - nOpenIndex - 1);
                                bFind = true;
                            }
                        }
                    }

                    if (bFind == true)
                    {
                        foreach (CameraGridItem item in CameraItemCollection)
                        {
                            if (item.Name.Contains(devicename)) item.SetAlarmEventEnable((ulong)CommonLib.SPOT_EVENT_RECORD.SVM_CAMERA_EVENTLOG_ENABLED);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clicks on cells that are not in edit mode are marked handled and go no further. In edit
        /// mode with a wall selected, the visual tree is walked up from the cell to its DataGridRow
        /// to find the row item, and a change in the IsAlarm column runs DEviceAlarmChanged(true).
        /// </summary>
        private void OnChecked(object sender, RoutedEventArgs e)
        {
            if (sender == null) return;
            
            if (((DataGridCell)sender).IsEditing == false)
            {
                e.Handled = true;
            }
            else
            {
                if (m_selectedWall != null)
                {
                    DependencyObject parent = sender as DependencyObject;
                    CameraGridItem selItem = null;
                    if (parent != null)
                    {
                        while (!(parent is DataGridRow))
                            parent = VisualTreeHelper.GetParent(parent);

                        selItem = ((DataGridRow)parent).Item as CameraGridItem;
                    }
                    DataGridCell cell = sender as DataGridCell;
                    if (cell.Column.SortMemberPath == "IsAlarm")
                    {
                        if (selItem != null)
                        {
                            DEviceAlarmChanged(true, selItem.CamUID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of OnChecked for clearing the IsAlarm column, calling DEviceAlarmChanged(false).
        /// </summary>
        private void OnUnChecked(object sender, RoutedEventArgs e)
        {
            if (sender == null) return;
            
            if (((DataGridCell)sender).IsEditing == false)
            {
                e.Handled = true;
            }
            else
            {
                if (m_selectedWall != null)
                {
                    DependencyObject parent = sender as DependencyObject;
                    CameraGridItem selItem = null;
                    if (parent != null)
                    {
                        while (!(parent is DataGridRow))
                            parent = VisualTreeHelper.GetParent(parent);

                        selItem = ((DataGridRow)parent).Item as CameraGridItem;
                    }
                    DataGridCell cell = sender as DataGridCell;
                    if (cell.Column.SortMemberPath == "IsAlarm")
                    {
                        if (selItem != null)
                        {
                            DEviceAlarmChanged(false, selItem.CamUID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the spot's item list from the checked wall cells, read row by row and left to
        /// right, numbering m_nOrder from 1. E.g. on a 2x2 wall with cells (0,1) and (1,0) checked,
        /// they get orders 1 and 2. The list is the spot's own, so the Clear empties the spot's
        /// items before the refill.
        /// </summary>
        private void UpdateCurrentSpotItemList()
        {
            TileSpotNodeItem selectedSpotItem = (TileSpotNodeItem)TileSpotTree.SelectedItem;
            if (m_selectedWall == null || selectedSpotItem == null)
            {
                return;
            }
            int order = 0;
            CurrentSpotItemList.Clear();
            for (int row = 0; row < m_selectedWall.wallDevice.m_nRow; row++)
            {
                for (int col = 0; col < m_selectedWall.wallDevice.m_nColumn; col++)
                {
                    if (ucWallSpread.GetCellChecked(row, col))
                    {
                        MonitorTile monitorTile = ucWallSpread.GetMonitorTileTag(row, col);
                        CommonLib.Channels.TileSpot.TileSpotItem spotItem = new CommonLib.Channels.TileSpot.TileSpotItem();
                        spotItem.m_nMonitorNumber = monitorTile.nWallMonitorIndex;
                        spotItem.m_nTilePatternID = (uint)monitorTile.nLayoutPattern;
                        spotItem.m_nOrder = ++order;
                        CurrentSpotItemList.Add(spotItem);
                    }
                }
            }
            selectedSpotItem.TSpotInfo.m_lstTileSpotItem = CurrentSpotItemList;
        }

        /// <summary>
        /// Saves the selected spot. If its wall is showing a saved layout with a SPOT item for this
        /// spot, the user is asked first: Yes stops the wall mode and saves, No saves nothing.
        /// Without that conflict it saves directly; if the wall lookup fails nothing is saved, and
        /// with no wall or spot an error alert is shown.
        /// </summary>
        private void Button_Apply_Click(object sender, RoutedEventArgs e)
        {
            bool isCanceled = false;
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            TileSpotNodeItem selectedSpotItem = (TileSpotNodeItem)TileSpotTree.SelectedItem;
            if (m_selectedWall != null && selectedSpotItem != null)
            {
                CommonLib.Channels.VideoWall vw = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.VIDEO_WALL,
                                                  selectedSpotItem.TSpotInfo.m_WallUuid) as CommonLib.Channels.VideoWall;
                if (vw != null)
                {
                    CommonLib.Channels.WallLayout wl = dataCenter.SelectItem(CommonLib.Channels.CONFIGURATION_TYPE.SAVED_LAYOUT,
                        vw.m_LastWallModeUuid) as CommonLib.Channels.WallLayout;
                    if (vw.m_LastWallModeType == CommonLib.WALLMODE.SAVED_LAYOUT && wl != null)
                    {
                        foreach (CommonLib.Channels.WallLayout.WallLayoutItem item in wl.m_lstWallLayoutItem)
                        {
                            if (item.m_nMonitorItemType == CommonLib.MONITOR_ITEM_TYPE.SPOT &&
                                item.m_MonitorItemUuid == selectedSpotItem.TSpotInfo.Uuid)
                            {
                                popupMessageBoxYesNo popup = new popupMessageBoxYesNo();
                                MonitorSequenceControl monitorTarget = new MonitorSequenceControl();
                                    
                                isCanceled = true;
                                MessageBoxResult dlgBgrResult = new popupMessageBoxYesNo().ShowDialog(
                                    CommonLib.MESSAGEBOX_TITLE.WARNING, lang.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), monitorTarget);

                                if (dlgBgrResult == MessageBoxResult.Yes)
                                {
                                    if (systemManager.SVMC_SetWallMode(vw.ParentUuid, vw.Uuid,
                                        CommonLib.WALLMODE.NO_MODE, Guid.Empty))
                                    {
                                        vw.m_LastWallModeUuid = Guid.Empty;
                                        vw.m_LastWallModeType = CommonLib.WALLMODE.NO_MODE;
                                        systemManager.SVMC_SetWallInfo(vw, true);
                                    }
                                    SaveTileSpotInfo();
                                }
                                // Only the first matching layout item is handled; isCanceled then
                                // keeps the save below from running a second time.
                                break;
                            }
                        }
                        if (!isCanceled)
                        {
                            SaveTileSpotInfo();
                        }
                    }
                    else
                    {
                        SaveTileSpotInfo();
                    }
                }
            }
            else
            {
                popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.ERROR,
                    lang.GetText("IDS_SVM_MSG_ALERT_SELECT_TILESPOT"));
            }

        }

        /// <summary>
        /// Copies the name (trimmed), description and pattern into the spot, then commits the event
        /// list and item list into it before sending the whole spot with SVMC_SetTileSpot. Clearing
        /// the saved check status makes the next RefreshCameraList take flags from the stored spot.
        /// </summary>
        private void SaveTileSpotInfo()
        {
            TileSpotNodeItem selectedSpotItem = (TileSpotNodeItem)TileSpotTree.SelectedItem;
            if (m_selectedWall != null && selectedSpotItem != null)
            {
                selectedSpotItem.TSpotInfo.Name = txtSpotName.Text.Trim();
                selectedSpotItem.TSpotInfo.Description = txtDescription.Text;
                selectedSpotItem.TSpotInfo.m_nLayoutPattern = CurrentLayoutPattern;

                UpdateCurrentSpotEventList();
                UpdateCurrentSpotItemList();

                systemManager.SVMC_SetTileSpot(selectedSpotItem.TSpotInfo);
                _beforeCameraCheckStatus.Clear();
            }
        }

        /// <summary>
        /// Walks up the visual tree one parent per call until a Window is found; returns null when
        /// the control is not in a window's visual tree.
        /// </summary>
        private System.Windows.Window FindParentWindow(DependencyObject child)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            if (parent == null) return null;

            Window result = parent as Window;
            if (result != null)
            {
                return result;
            }
            else
            {
                return FindParentWindow(parent);
            }
        }

        /// <summary>
        /// Shows the pattern popup centred over the parent window, e.g. parent Top 100 and
        /// ActualHeight 800 with a popup Height 300 gives Top 100 + 400 - 150 = 350. Without a
        /// parent window the popup centres on the screen. The chosen pattern reaches the preview
        /// and CurrentLayoutPattern, but the spot only when Apply is used.
        /// </summary>
        private void Button_MLPattern_Click(object sender, RoutedEventArgs e)
        {
            popupWindowSelectedLayout popupSelectedLayout = null;
            popupSelectedLayout = new popupWindowSelectedLayout();
            System.Windows.Window parentWindow = FindParentWindow(this);
            if (parentWindow != null)
            {
                popupSelectedLayout.Top = parentWindow.Top + (parentWindow.ActualHeight / 2) -
                    (popupSelectedLayout.Height / 2);
                popupSelectedLayout.Left = parentWindow.Left + (parentWindow.ActualWidth / 2) -
                    (popupSelectedLayout.Width / 2);

            }
            else
            {
                popupSelectedLayout.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            }
            popupSelectedLayout.ShowDialog();

            ucMLSpread.MakeMonitorLayoutTable(popupSelectedLayout.LayoutPattern);

            CurrentLayoutPattern = popupSelectedLayout.LayoutPattern;
        }

        /// <summary>
        /// Typing only re-runs the search once the box is emptied; a non-empty word is searched
        /// when Enter is pressed.
        /// </summary>
        private void textboxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            string strtext = textboxSearch.Text;
            if (strtext.Trim() == "")
            {
                SearchEngine();
            }
        }

        private void textboxSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SearchEngine();
            }
        }

        /// <summary>
        /// Refreshes the camera grid with the search word, then sorts and filters the device tree.
        /// Top-level items are sorted by Name or CreateTime, and each recorder's children are
        /// replaced by a new collection in the same order.
        /// </summary>
        private void SearchEngine()
        {
            string strtext = textboxSearch.Text;
            if (strtext.Trim() == "")
            {
                RefreshCameraList();
            }
            else
            {
                RefreshCameraList(strtext);
            }
            ExternalDeviceTree.Items.SortDescriptions.Clear();

            
            // Without OrderToggleButton no sort description is added and the tree keeps its source
            // order.
            if (null != OrderToggleButton)
            {
                if (comboboxDevice1.SelectedIndex == 0)
                {
                    ExternalDeviceTree.Items.SortDescriptions.Add(new SortDescription("Name",
                                            (OrderToggleButton.IsChecked == true ? ListSortDirection.Ascending : ListSortDirection.Descending)));
                }
                else
                {
                    ExternalDeviceTree.Items.SortDescriptions.Add(new SortDescription("CreateTime",
                        (OrderToggleButton.IsChecked == true ? ListSortDirection.Ascending : ListSortDirection.Descending)));
                }
            }
            ExternalDeviceTree.Items.Refresh();

            bool allHide = false;
            foreach (var item in ExternalDeviceTree.Items)
            {
                if (null != OrderToggleButton)
                {
                    if (comboboxDevice1.SelectedIndex == 0)
                    {
                        UnitModel uitem = item as UnitModel;
                        if (uitem != null)
                            uitem.Children = (OrderToggleButton.IsChecked == true ? uitem.Children.OrderBy(f => ((UnitModel)f).Name).ToObservableCollection() : uitem.Children.OrderByDescending(f => ((UnitModel)f).Name).ToObservableCollection());
                    }
                    else
                    {
                        UnitModel uitem = item as UnitModel;
                        if (uitem != null)
                            uitem.Children = (OrderToggleButton.IsChecked == true ? uitem.Children.OrderBy(f => ((UnitModel)f).CreateTime).ToObservableCollection() : uitem.Children.OrderByDescending(f => ((UnitModel)f).CreateTime).ToObservableCollection());
                    }
                }
                
                // Every top-level item is cast to UnitModel. A recorder whose NameWithoutIP
                // contains the word stays visible with all children; otherwise non-matching
                // children are hidden and the recorder is hidden only when none match. E.g. word
                // "cam" under recorder "NVR1" keeps "Cam1" and NVR1 visible and hides "Door".
                if (!((UnitModel)item).NameWithoutIP.ToLower().Contains(textboxSearch.Text.ToLower()))
                {
                    allHide = true;

                    foreach (UnitModel unit in ((UnitModel)item).Children)
                    {
                        if (!unit.NameWithoutIP.ToLower().Contains(textboxSearch.Text.ToLower()))
                        {
                            unit.SearchFiltered = true;
                        }
                        else
                        {
                            unit.SearchFiltered = false;
                            allHide = false;
                        }
                    }
                    ((UnitModel)item).SearchFiltered = allHide;
                }
                else
                {
                    ((UnitModel)item).SearchFiltered = false;

                    foreach (UnitModel unit in ((UnitModel)item).Children)
                    {
                        unit.SearchFiltered = false;
                    }
                }
            }
        }

        /// <summary>
        /// Longer than 64 characters shows a warning and cuts the text to its first 64; the
        /// assignment raises TextChanged again, which passes at length 64.
        /// </summary>
        private void txtSpotName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtSpotName.Text.Length > 64)
            {
                CommonLib.Language lang = CommonLib.Language.GetInstance();

                popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.WARNING,
                    lang.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                txtSpotName.Text = txtSpotName.Text.Substring(0, 64);
            }
        }

        /// <summary>
        /// Same 64-character cap as the spot name.
        /// </summary>
        private void txtDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtDescription.Text.Length > 64)
            {
                CommonLib.Language lang = CommonLib.Language.GetInstance();

                popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.WARNING, 
                    lang.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                txtDescription.Text = txtDescription.Text.Substring(0, 64);
            }
        }


        private void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        /// <summary>
        /// Both spreads are re-sized whenever the host grid changes size.
        /// </summary>
        private void gridSpreadSheet_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ucWallSpread.MakeWallLayoutSize(0, 0);
            ucMLSpread.MakeWallLayoutSize(0, 0);
        }

        /// <summary>
        /// Sets every camera row's event flag to 0; only the grid rows change.
        /// </summary>
        private void Button_EventClear_Click(object sender, RoutedEventArgs e)
        {
            foreach (CameraGridItem item in CameraItemCollection)
            {
                item.SetEventFlag(0);
            }
        }


        /// <summary>
        /// Re-sorts and re-filters so the new order setting applies at once.
        /// </summary>
        private void comboboxDevice1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SearchEngine();
        }

        private void OrderToggleButton_Click(object sender, RoutedEventArgs e)
        {
            SearchEngine();
        }


        /// <summary>
        /// Commits the previous device and event pair before the camera list is cleared, then
        /// remembers the new device and lists its event types. The event-table list is chosen by
        /// unit type and sub-type, keeping only entries with m_bEventAction. Each type shows a
        /// disabled checkbox, checked when the spot already has a device event for it; a selected
        /// recorder gets no types.
        /// </summary>
        private void ExternalDeviceTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            UpdateCurrentSpotEventList();
            LstInputDeviceEvenType.Clear();
            CameraCheckBoxTreeItemCollection.Clear();
            VMM.Model.UnitModel selectedUnitModel = ExternalDeviceTree.SelectedItem as VMM.Model.UnitModel;
            CommonLib.Control.EventTable eveTable = dataCenter.GetEventTable();
            if (selectedUnitModel == null)
            {
                return;
            }
            g_nBeforeSelectedDevice = selectedUnitModel.Unit.Uuid;

            // Sensors pick their list by sub-type: IOBOX alarm in, SR unit alarm in, IOBOX audio
            // in, and everything else as a plain sensor.
            if (selectedUnitModel.UnitType == typeof(CommonLib.Channels.Sensor))
            {
                CommonLib.Channels.Sensor sensor = (CommonLib.Channels.Sensor)selectedUnitModel.Unit;
                if (sensor.ChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.IOBOX_ALARM_IN)
                {
                    List<CommonLib.Control.EventInfo> templist = eveTable.GetList(CommonLib.UNIT_TYPE.EVENTNODE_ALARMIN);
                    foreach (CommonLib.Control.EventInfo evtInfo in templist)
                    {
                        if (evtInfo.m_bEventAction)
                        {
                            EventTypeTreeItemModel model = new EventTypeTreeItemModel(evtInfo.m_nLogType, 0);
                            model.IsCheckBoxEnabled = false;
                            model.IsChecked = FindDeviceEventChecked(selectedUnitModel.Uuid, evtInfo.m_nLogType);
                            LstInputDeviceEvenType.Add(model);
                        }
                    }
                }
                else if (sensor.ChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.SRUNIT_ALARM_IN)
                {
                    List<CommonLib.Control.EventInfo> templist = eveTable.GetList(CommonLib.UNIT_TYPE.EVENTNODE_SRUNIT_IN);
                    foreach (CommonLib.Control.EventInfo evtInfo in templist)
                    {
                        if (evtInfo.m_bEventAction)
                        {
                            EventTypeTreeItemModel model = new EventTypeTreeItemModel(evtInfo.m_nLogType, 0);
                            model.IsCheckBoxEnabled = false;
                            model.IsChecked = FindDeviceEventChecked(selectedUnitModel.Uuid, evtInfo.m_nLogType);
                            LstInputDeviceEvenType.Add(model);
                        }
                    }
                }
                else if (sensor.ChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.IOBOX_AUDIO_IN)
                {
                    List<CommonLib.Control.EventInfo> templist = eveTable.GetList(CommonLib.UNIT_TYPE.EVENTNODE_AUDIOIN);
                    foreach (CommonLib.Control.EventInfo evtInfo in templist)
                    {
                        if (evtInfo.m_bEventAction)
                        {
                            EventTypeTreeItemModel model = new EventTypeTreeItemModel(evtInfo.m_nLogType, 0);
                            model.IsCheckBoxEnabled = false;
                            model.IsChecked = FindDeviceEventChecked(selectedUnitModel.Uuid, evtInfo.m_nLogType);
                            LstInputDeviceEvenType.Add(model);
                        }
                    }
                }
                else
                {
                    List<CommonLib.Control.EventInfo> templist = eveTable.GetList(CommonLib.UNIT_TYPE.EVENTNODE_SENSOR);
                    foreach (CommonLib.Control.EventInfo evtInfo in templist)
                    {
                        if (evtInfo.m_bEventAction)
                        {
                            EventTypeTreeItemModel model = new EventTypeTreeItemModel(evtInfo.m_nLogType, 0);
                            model.IsCheckBoxEnabled = false;
                            model.IsChecked = FindDeviceEventChecked(selectedUnitModel.Uuid, evtInfo.m_nLogType);
                            LstInputDeviceEvenType.Add(model);
                        }
                    }
                }
            }
            else if (selectedUnitModel.UnitType == typeof(CommonLib.Channels.Relay))
            {
                CommonLib.Channels.Relay relay = (CommonLib.Channels.Relay)selectedUnitModel.Unit;
                // Only network-topology relays list alarm-out event types; other relays get none.
                if (relay.ChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.RELAY_NETWORK_TOPOLOGY)
                {
                    List<CommonLib.Control.EventInfo> templist = eveTable.GetList(CommonLib.UNIT_TYPE.EVENTNODE_ALARMOUT);
                    foreach (CommonLib.Control.EventInfo evtInfo in templist)
                    {
                        if (evtInfo.m_bEventAction)
                        {
                            EventTypeTreeItemModel model = new EventTypeTreeItemModel(evtInfo.m_nLogType, 0);
                            model.IsCheckBoxEnabled = false;
                            model.IsChecked = FindDeviceEventChecked(selectedUnitModel.Uuid, evtInfo.m_nLogType);
                            LstInputDeviceEvenType.Add(model);
                        }
                    }
                }
            }
            else if (selectedUnitModel.UnitType == typeof(CommonLib.Channels.Camera))
            {
                CommonLib.Channels.Camera camera = selectedUnitModel.Unit as CommonLib.Channels.Camera;
                if (camera != null)
                {
                    CommonLib.Channels.Recorder recorder = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.RECORDER, camera.ParentUuid)
                        as CommonLib.Channels.Recorder;
                    List<CommonLib.Control.EventInfo> templist = eveTable.GetList(UNIT_TYPE.EVENTNODE_CAMERA);
                    foreach (CommonLib.Control.EventInfo evtInfo in templist)
                    {
                        if (evtInfo.m_bEventAction)
                        {
                            // LOG_SVM2_RECORDER_LOST_CONNECTION is offered only for cameras on a
                            // VIRTUAL_RS recorder, or when the recorder is unknown;
                            // LOG_SVM_DEVICE_LOST_CONNECTION is left out for VIRTUAL_RS cameras.
                            if (evtInfo.m_nLogType == LOG_TYPE.LOG_SVM2_RECORDER_LOST_CONNECTION)
                            {
                                if (recorder != null && recorder.RecorderType != CommonLib.Channels.RECORDER_TYPE.VIRTUAL_RS)
                                {
                                    continue;
                                }
                            }
                            else if (evtInfo.m_nLogType == LOG_TYPE.LOG_SVM_DEVICE_LOST_CONNECTION)
                            {
                                if (recorder != null && recorder.RecorderType == CommonLib.Channels.RECORDER_TYPE.VIRTUAL_RS)
                                {
                                    continue;
                                }
                            }
                            EventTypeTreeItemModel model = new EventTypeTreeItemModel(evtInfo.m_nLogType, 0);
                            model.IsCheckBoxEnabled = false;
                            model.IsChecked = FindDeviceEventChecked(selectedUnitModel.Uuid, evtInfo.m_nLogType);
                            LstInputDeviceEvenType.Add(model);
                        }
                    }
                }
            }
            // Adds checks from the spot's stored events on top of the ones set above.
            SetInputDeviceEventType();
        }

        /// <summary>
        /// 우측 화면에 목록 자동 리스팅.
        /// </summary>
        private void SetInputDeviceEventType()
        {
            // Reloads the working list from the selected spot, prunes missing senders, and checks
            // each listed event type for which an event from the selected device carries that
            // flag. Unlike FindDeviceEventChecked, the sender type is not compared here.
            VMM.Model.UnitModel selectedUnitModel = ExternalDeviceTree.SelectedItem as VMM.Model.UnitModel;
            if(selectedUnitModel == null)
            {
                return;
            }
            TileSpotNodeItem selectedSpotItem = (TileSpotNodeItem)TileSpotTree.SelectedItem;
            if (selectedSpotItem == null)
            {
                return;
            }
            CurrentSpotEventList = selectedSpotItem.TSpotInfo.m_lstTileSpotEvent;
            CheckEventSenderExist();

            for (int i = 0; i < CurrentSpotEventList.Count; i++)
            {
                if (CurrentSpotEventList[i].m_EventSenderUuid == selectedUnitModel.Uuid)
                {
                    foreach (EventTypeTreeItemModel eventTypeModel in LstInputDeviceEvenType)
                    {
                        if (CurrentSpotEventList[i].m_nEventFlag == (uint)eventTypeModel.LogType) eventTypeModel.IsChecked = true;
                    }
                }
            }

        }

        /// <summary>
        /// tilespot에 predefined된 이벤트중에서 Recorder Uid와 매칭되는 이벤트 가있는지 찾는다.
        /// </summary>
        private bool FindDeviceEventChecked(Guid nDeviceUID, CommonLib.LOG_TYPE EventType)
        {
            // True when the working list has a TYPE_DEVICE event from this device whose flag
            // equals the event type's uint value.
            CommonLib.Channels.TileSpot.TileSpotEvent SpotEvent = null;
            SpotEvent = CurrentSpotEventList.Find(delegate(CommonLib.Channels.TileSpot.TileSpotEvent item)
            {
                return item.m_nEventSenderType == CommonLib.SPOT_EVENT_SENDER_TYPE.TYPE_DEVICE && item.m_EventSenderUuid == nDeviceUID &&
                       item.m_nEventFlag == (uint)EventType;
            });
            if (SpotEvent != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Commits the pair for the previous event type first, then remembers the new one and
        /// rebuilds the camera list. A null selection keeps the old event type remembered.
        /// </summary>
        private void EventTypeTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            UpdateCurrentSpotEventList();
            EventTypeTreeItemModel selectedEventType = EvenTypeTree.SelectedItem as EventTypeTreeItemModel;
            if (selectedEventType != null)
            {
                g_nBeforeSelectedEventType = selectedEventType.LogType;
            }
            RefreshCameraCheckBoxTree();
        }

        /// <summary>
        /// Lists every non-alarm camera for the selected device and event type, checking those that
        /// already have a matching device event in the working list. Registration order (combo
        /// index 1) sorts raw cameras by CreateTime before items are built; name order (index 0)
        /// sorts the built items by Text. Nothing is listed unless both trees have a selection.
        /// </summary>
        private void RefreshCameraCheckBoxTree()
        {
            if (dataCenter == null || ExternalDeviceTree.SelectedItem == null || EvenTypeTree.SelectedItem == null)
            {
                return;
            }
            CameraCheckBoxTreeItemCollection.Clear();

            List<CommonLib.BaseUnit> cameraList = dataCenter.SelectItemList(CommonLib.CHANNEL_TYPE.CAMERA, "list")
                as List<CommonLib.BaseUnit>;
            if (cameraList == null)
            {
                return;
            }

            if (comboboxDevice1.SelectedIndex == 1)
            {
                cameraList = (OrderToggleButton.IsChecked == true ? cameraList.OrderBy(f => f.CreateTime).ToList() : cameraList.OrderByDescending(f => f.CreateTime).ToList());
            }

            List<CameraCheckBoxTreeItemModel> cameraItemList = new List<CameraCheckBoxTreeItemModel>();
            foreach (CommonLib.Channels.Camera camera in cameraList)
            {
                if ((camera.Capability & CommonLib.Channels.CAMERA_CAPABILITY.IS_ALARM) == CommonLib.Channels.CAMERA_CAPABILITY.IS_ALARM)
                {
                    continue;
                }
                CommonLib.Channels.Recorder recorder = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.RECORDER, camera.ParentUuid)
                    as CommonLib.Channels.Recorder;
                string recorderName = recorder == null ? "" : recorder.Name;
                string recorderName2 = recorder == null ? "" : recorder.Name2;
                // An empty recorder Name2 falls back to Name for the item's second name.
                if (recorderName2 == "")
                {
                    recorderName2 = recorderName;
                }
                CameraCheckBoxTreeItemModel cameraItem = new CameraCheckBoxTreeItemModel(camera.Uuid, camera.Name, camera.Name2, recorderName, recorderName2);

                VMM.Model.UnitModel selectedUnitModel = ExternalDeviceTree.SelectedItem as VMM.Model.UnitModel;
                EventTypeTreeItemModel selectedEventType = EvenTypeTree.SelectedItem as EventTypeTreeItemModel;
                if (selectedUnitModel != null && selectedEventType != null)
                {
                    CommonLib.Channels.TileSpot.TileSpotEvent SpotEvent = CurrentSpotEventList.Find(delegate(CommonLib.Channels.TileSpot.TileSpotEvent item)
                    {
                        return item.m_nEventSenderType == CommonLib.SPOT_EVENT_SENDER_TYPE.TYPE_DEVICE
                            && item.m_EventSenderUuid == selectedUnitModel.Uuid
                            && item.m_CameraUuid == camera.Uuid
                            && item.m_nEventFlag == (uint)selectedEventType.LogType;
                    });
                    if (SpotEvent != null)
                    {
                        cameraItem.IsChecked = true;
                    }
                }
                // Every new item reports its check changes to the two handlers below.
                cameraItem.TreeItemChecked += CameraCheckBoxTree_ItemChecked;
                cameraItem.TreeItemUnchecked += CameraCheckBoxTree_ItemUnchecked;
                cameraItemList.Add(cameraItem);
            }

            if (comboboxDevice1.SelectedIndex == 0)
            {
                cameraItemList = (OrderToggleButton.IsChecked == true ? cameraItemList.OrderBy(f => f.Text).ToList() : cameraItemList.OrderByDescending(f => f.Text).ToList());
            }

            foreach (CameraCheckBoxTreeItemModel cameraItem in cameraItemList)
            {
                CameraCheckBoxTreeItemCollection.Add(cameraItem);
            }
        }

        /// <summary>
        /// Marks the event type as used and puts a grid row for the device and type pair. An
        /// existing row for the pair is replaced and its number kept, otherwise the new row is
        /// numbered Count + 1. E.g. with three rows a new pair gets 4, while a pair already at row
        /// 2 is re-added with 2 at the end of the list.
        /// </summary>
        private void CameraCheckBoxTree_ItemChecked(Guid nCameraUID)
        {
            EventTypeTreeItemModel selectedEventType = EvenTypeTree.SelectedItem as EventTypeTreeItemModel;
            if (selectedEventType != null)
            {
                selectedEventType.IsChecked = true;
                UnitModel selectedDeviceModel = ExternalDeviceTree.SelectedItem as UnitModel;
                if (selectedDeviceModel != null)
                {
                    uint Number = (uint)SpotEventItemCollection.Count + 1;
                    SpotEventGridItem gridItem = SpotEventItemCollection.FirstOrDefault(x => x.m_EventSenderUuid == selectedDeviceModel.Uuid &&
                        x.m_nEventFlag == selectedEventType.LogType);
                    if (gridItem != null)
                    {
                        Number = gridItem.Number;
                        SpotEventItemCollection.Remove(gridItem);
                    }
                    

                    CommonLib.Channels.Camera camera = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.CAMERA, nCameraUID) as CommonLib.Channels.Camera;
                    if (camera != null)
                    {
                        CommonLib.Channels.Recorder recorder = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.RECORDER, camera.ParentUuid) as CommonLib.Channels.Recorder;
                        if (recorder != null)
                        {
                            string devicename = !App.GetUseDeviceName() ? recorder.Name ?? "" : recorder.Name2 ?? "";
                            string sourcename = !App.GetUseDeviceName() ? camera.Name ?? "" : camera.Name2 ?? "";

                            if (devicename == "")
                            {
                                devicename = sourcename;
                            }
                            SpotEventItemCollection.Add(new SpotEventGridItem(Number,
                                                                              selectedDeviceModel.Name,
                                                                              selectedEventType.Text,
                                                                              selectedDeviceModel.Uuid,
                                                                              selectedEventType.LogType,
                                                                              sourcename + " (" + devicename + ")"));
                        }
                    }
                }
            }
            // Unchecks every other camera so at most one stays checked, the single camera
            // UpdateCurrentSpotEventList records for the pair.
            foreach (CameraCheckBoxTreeItemModel camera in CameraCheckBoxTreeItemCollection)
            {
                if (camera.IsChecked && camera.UID != nCameraUID)
                {
                    camera.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Acts only when no camera is left checked: it unchecks the event type, removes the pair's
        /// grid row and renumbers the other rows from 1. E.g. rows 1, 2, 3 with row 2 removed leave
        /// the old row 3 numbered 2.
        /// </summary>
        private void CameraCheckBoxTree_ItemUnchecked(Guid nCameraUID)
        {
            bool isAny = false;
            foreach (CameraCheckBoxTreeItemModel camera in CameraCheckBoxTreeItemCollection)
            {
                if (camera.IsChecked)
                {
                    isAny = true;
                    break;
                }
            }
            if (!isAny)
            {
                EventTypeTreeItemModel selectedEventType = EvenTypeTree.SelectedItem as EventTypeTreeItemModel;
                if (selectedEventType != null)
                {
                    selectedEventType.IsChecked = false;
                    UnitModel selectedDeviceModel = ExternalDeviceTree.SelectedItem as UnitModel;
                    if (selectedDeviceModel != null)
                    {
                        uint Number = 1;
                        SpotEventGridItem removeItem = null;
                        foreach (SpotEventGridItem gridItem in SpotEventItemCollection)
                        {
                            if (gridItem.m_EventSenderUuid == selectedDeviceModel.Uuid && gridItem.m_nEventFlag == selectedEventType.LogType)
                            {
                                removeItem = gridItem;
                            }
                            else
                            {
                                gridItem.Number = Number++;
                            }
                        }
                        if (removeItem != null)
                        {
                            SpotEventItemCollection.Remove(removeItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes one spot-event row, found through the button's templated ContentPresenter. If
        /// the row is for the current device and event type and a camera is checked, only that
        /// camera is unchecked and the row and working list are left untouched here. If the row is
        /// for the current device with another type, that type is unchecked and the row removed.
        /// </summary>
        private void btn_EvtItemDelete_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            ContentPresenter dataContext = button.TemplatedParent as ContentPresenter;
            SpotEventGridItem deleteItem = dataContext.Content as SpotEventGridItem;
            VMM.Model.UnitModel selectedDevice = ExternalDeviceTree.SelectedItem as UnitModel;
            EventTypeTreeItemModel selectedEventType = EvenTypeTree.SelectedItem as EventTypeTreeItemModel;
            bool isCameraRemoved = true;
            if (selectedDevice != null && selectedDevice.Uuid == deleteItem.m_EventSenderUuid)
            {
                if (selectedEventType != null && selectedEventType.LogType == deleteItem.m_nEventFlag)
                {
                    foreach (CameraCheckBoxTreeItemModel camera in CameraCheckBoxTreeItemCollection)
                    {
                        if (camera.IsChecked)
                        {
                            camera.IsChecked = false;
                            isCameraRemoved = false;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (EventTypeTreeItemModel eventType in LstInputDeviceEvenType)
                    {
                        if (eventType.LogType == deleteItem.m_nEventFlag)
                        {
                            eventType.IsChecked = false;
                            break;
                        }
                    }
                }
            }
            // Removes the first event with the row's sender and flag from the working list,
            // whatever its camera, then drops the row and renumbers the remaining rows from 1 in
            // order.
            if (isCameraRemoved)
            {
                CommonLib.Channels.TileSpot.TileSpotEvent SpotEvent = null;
                SpotEvent = CurrentSpotEventList.Find(delegate(CommonLib.Channels.TileSpot.TileSpotEvent evt)
                {
                    return evt.m_EventSenderUuid == deleteItem.m_EventSenderUuid && evt.m_nEventFlag == (uint) deleteItem.m_nEventFlag;
                });
                if (SpotEvent != null)
                {
                    CurrentSpotEventList.Remove(SpotEvent);
                }
                uint Number = 1;
                foreach (SpotEventGridItem gridItem in SpotEventItemCollection)
                {
                    if (gridItem != deleteItem)
                    {
                        gridItem.Number = Number++;
                    }
                }
                SpotEventItemCollection.Remove(deleteItem);
            }
        }

    }
}
