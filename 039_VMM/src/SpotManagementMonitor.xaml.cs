/*
 * Edits monitor spots of the selected video wall. A tree lists the wall's spots, a spreadsheet
 * control marks which wall monitors a spot uses, and grids attach camera event flags and external
 * device event types to each non-wall layout. Edits gather in CurrentSpotEventList, which is
 * flushed from the camera grid and the device checklist whenever the layout or device selection
 * moves, pruned of senders the data center no longer has, and sent with the monitor string on
 * Apply. Add, delete and update requests go out through the system manager, and their results come
 * back through OnResponse and OnEvent, which patch the spot tree in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using Unity;
using VMM.Common;
using VMM.Infrastructure;
using VMM.Model;
using Layout = CommonLib.Channels.Layout;
using LOG_TYPE = CommonLib.LOG_TYPE;
using MessageBox = System.Windows.MessageBox;
using Relay = CommonLib.Channels.Relay;
using UserControl = System.Windows.Controls.UserControl;
using WallLayout = CommonLib.Channels.WallLayout;

namespace VMM
{
    public partial class SpotManagementMonitor : UserControl
    {
        /// <summary>
        /// These collections are static, so every instance of the control shares them. The
        /// constructor sets DataContext to this so bindings can reach them.
        /// MonitorSpotNodeCollection holds only spots of the selected wall,
        /// MonitorLayoutItemCollection the non-wall layouts, CameraItemCollection the camera rows
        /// of the selected layout, and SpotEventItemCollection the device events of that layout.
        /// </summary>
        public static ObservableCollection<MonitorSpotNodeItem> MonitorSpotNodeCollection = new ObservableCollection<MonitorSpotNodeItem>();
        public static ObservableCollection<MonitorLayoutGridItem> MonitorLayoutItemCollection = new ObservableCollection<MonitorLayoutGridItem>();
        public static ObservableCollection<CameraGridItem> CameraItemCollection = new ObservableCollection<CameraGridItem>();
        public static ObservableCollection<SpotEventGridItem> SpotEventItemCollection = new ObservableCollection<SpotEventGridItem>();
        /// <summary>
        /// Event types offered for the device selected in ExternalDeviceTree.
        /// ExternalDeviceTree_SelectedItemChanged rebuilds it, and it is emptied whenever the spot
        /// or layout selection changes. UpdateCurrentSpotEventList reads its check states back.
        /// </summary>
        private static ObservableCollection<EventTypeTreeItemModel> lstInputDeviceEvenType = new ObservableCollection<EventTypeTreeItemModel>();
        public static ObservableCollection<EventTypeTreeItemModel> LstInputDeviceEvenType
        {
            get { return lstInputDeviceEvenType; }
        }

        #region ExternalModuleInfo
        /// <summary>
        /// Root holder whose Children collection is the external device tree. ExternalDevices reads
        /// and replaces that collection, and SortUnitListAsUnitModel fills it with one root node
        /// per recorder.
        /// </summary>
        protected static EnhancedTreeViewItem rootExternalDeviceItem = new EnhancedTreeViewItem();

        /// <summary>
        /// 외부 임포트에 대한 내용을 보여주는 트리
        /// </summary>
        public static ObservableCollection<EnhancedTreeViewItem> ExternalDevices
        {
            get { return rootExternalDeviceItem.Children; }
            set { rootExternalDeviceItem.Children = value; }
        }
        #endregion

        #region Member Variables
        //스팟에 설정된 설정 목록
        private List<MonitorSpot.MonitorSpotEvent> CurrentSpotEventList = new List<MonitorSpot.MonitorSpotEvent>();
        private readonly IDataCenter dataCenter;
        private readonly ISystemManager systemManager;
        private DelegateCommand _treeViewSearchCommand;
        /// <summary>
        /// Wrapper around the wall being edited, null until a wall is first chosen. While it is
        /// null, Add and Play do nothing, and Delete and Apply only show the select-a-spot alert.
        /// Evt_WallDeviceComboItemChanged creates it once and afterwards only swaps its wallDevice.
        /// </summary>
        private WallComboItem m_selectedWall = null;
        private List<CameraGridItem> comp_Origin = new List<CameraGridItem>();
        /// <summary>
        /// Set just before an add request is sent and cleared when the matching ADD_OBJECT response
        /// reaches OnResponse, so a second Add click in between is refused.
        /// </summary>
        bool IsSavingMonitorSpot = false;
        /// <summary>
        /// Layout and device whose checklist state is still pending. UpdateCurrentSpotEventList
        /// writes device events under these two ids, so they must still name the previous selection
        /// when it runs, and only afterwards move to the new one.
        /// </summary>
        private Guid nBeforeSelectedMLUid = Guid.Empty;
        private Guid nBeforeSelectedDevice = Guid.Empty;
        #endregion

        /// <summary>
        /// Lookup tables rebuilt by SortUnitListAsUnitModel, which clears all four. Of them only
        /// _allCameraDictionary is filled there, keyed by the Uuid of each camera, sensor or relay
        /// attached under a recorder.
        /// </summary>
        public Dictionary<Guid, UnitModel> _siteDictionary = new Dictionary<Guid, UnitModel>();
        public Dictionary<UnitModel, UnitModel> _cameraToDevice = new Dictionary<UnitModel, UnitModel>();
        public Dictionary<Guid, UnitModel> _allCameraDictionary = new Dictionary<Guid, UnitModel>();
        public Dictionary<UnitModel, List<UnitModel>> _siteToDevices = new Dictionary<UnitModel, List<UnitModel>>();

        /// <summary>
        /// Services are resolved only outside the designer, so in design mode dataCenter and
        /// systemManager stay null; RefreshMonitorLayoutList checks for that. DataContext is the
        /// control itself, so XAML bindings reach the static collections and TreeViewSearchCommand.
        /// </summary>
        public SpotManagementMonitor()
        {
            InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                dataCenter = App.UnityContainer.Resolve<IDataCenter>();
                systemManager = App.UnityContainer.Resolve<ISystemManager>();
            }
            #region Event Handler
            ucVideoWallCombo.SelectedItemChanged += ucVideoWallCombo_SelectedItemChanged;
            ucSpread.InitSpread += ucSpread_InitSpread;

            this.DataContext = this;
            #endregion
        }
        #region Events
        /// <summary>
        /// Created on first read and reused afterwards. It runs the same SearchEngine pass as
        /// pressing Enter in the search box.
        /// </summary>
        public ICommand TreeViewSearchCommand
        {
            get
            {
                if (_treeViewSearchCommand == null)
                {
                    _treeViewSearchCommand = new DelegateCommand(() => OnSearchCommand());
                }
                return _treeViewSearchCommand;
            }
        }
        private void OnSearchCommand()
        {
            SearchEngine();
        }
        private void ucVideoWallCombo_SelectedItemChanged(WallComboItem item)
        {
        }
        /// <summary>
        /// The spreadsheet starts with zero rows and columns. ucSpread_fpSpreadResize is the method
        /// shown here that passes the wall's real m_nRow and m_nColumn.
        /// </summary>
        private void ucSpread_InitSpread()
        {
            ucSpread.MakeWallLayoutSize(0, 0);
        }

        /// <summary>
        /// Resizes the spreadsheet to the selected wall's grid; for example, a 3 x 4 wall gives
        /// MakeWallLayoutSize(3, 4). Without a selected wall nothing changes.
        /// </summary>
        private void ucSpread_fpSpreadResize()
        {
            if (m_selectedWall != null)
            {
                VideoWall selectWall = m_selectedWall.wallDevice;
                ucSpread.MakeWallLayoutSize(selectWall.m_nRow, selectWall.m_nColumn);
            }
        }

        /// <summary>
        /// Rebuilds the spot tree from the data center's full MONITORSPOT list, keeping only spots
        /// whose m_WallUuid matches the selected wall. With no wall selected the tree is simply
        /// left empty. Each node wraps the result of DeepCopy rather than the stored object itself.
        /// </summary>
        public void RefreshSpotTreeView()
        {
            MonitorSpotNodeCollection.Clear();

            // The result is cast to List<BaseConfig>; any other result leaves the tree empty after
            // the Clear above.
            var MonitorSpotlist = dataCenter.SelectItemList(CONFIGURATION_TYPE.MONITORSPOT, "list") as List<BaseConfig>;
            if (MonitorSpotlist != null)
            {
                foreach (MonitorSpot monitorSpot in MonitorSpotlist)
                {
                    if (m_selectedWall != null)
                    {
                        if (m_selectedWall.wallDevice.Uuid == monitorSpot.m_WallUuid)
                        {
                            MonitorSpotNodeCollection.Add(new MonitorSpotNodeItem(monitorSpot.DeepCopy()));
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Fills the layout grid with every layout except WALLLAYOUT ones, optionally keeping only
        /// names that contain filterWord, compared case-insensitively. Keys count only the kept
        /// layouts, starting at 1: with layouts A (a wall layout), B and C and no filter, B gets 1
        /// and C gets 2. The method returns at once without a data center, as in the designer.
        /// </summary>
        public void RefreshMonitorLayoutList(string filterWord = "")
        {
            if (dataCenter == null) return;

            MonitorLayoutItemCollection.Clear();

            var monitorItemUuid = dataCenter.SelectItemList(CONFIGURATION_TYPE.LAYOUT, "list") as List<BaseConfig>;
            if(monitorItemUuid != null)
            {
                uint key = 0;
                foreach (Layout layout in monitorItemUuid)
                {
                    // Layouts of type WALLLAYOUT never appear in this grid, and they do not
                    // consume a key number.
                    if(layout.m_nLayoutType == LAYOUT_TYPE.WALLLAYOUT)
                    {
                        continue;
                    }
                    if (filterWord != "")
                    {
                        if (!layout.Name.ToLower().Contains(filterWord.ToLower()))
                        {
                            continue;
                        }
                    }

                    MonitorLayoutItemCollection.Add(new MonitorLayoutGridItem(++key, layout));
                }
            }
        }

        #region UserControlEvents
        /// <summary>
        /// Runs each time the control becomes visible (NewValue true). The handler hooked here
        /// removes itself once tree containers are generated. OnEvent and OnResponse are registered
        /// with the data center again on every show. If the data center has a selected wall, the
        /// full wall switch runs; otherwise only the spot tree is rebuilt.
        /// </summary>
        private void LayoutRoot_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                MonitorSpotTree.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;

                textboxSearch.Text = "";
                dataCenter.SetEventHandler(OnEvent, OnResponse);

                var video_Wall = dataCenter.GetSelectedWall() as VideoWall;
                if (video_Wall != null)
                {
                    Evt_WallDeviceComboItemChanged(video_Wall);
                }
                else
                {
                    RefreshSpotTreeView();
                }
                // Camera rows are cleared after the wall switch, so no layout's cameras show until
                // a layout row is picked.
                CameraItemCollection.Clear();
                UpdateLanguage();
            }
        }
        /// <summary>
        /// One-shot handler: it detaches itself as soon as the generator reports
        /// ContainersGenerated and does nothing else.
        /// </summary>
        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            if (MonitorSpotTree.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                MonitorSpotTree.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;
            }
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Dispatches data center events, and the return value is always 0. A SELECTED_WALL event
        /// carries the new wall as its first list item. A CHANGE event on the wall refreshes the
        /// camera rows, reapplies search and sort, and relabels the UI.
        /// </summary>
        public int OnEvent(EventObj EvtObj)
        {
            switch (EvtObj.m_nCommand)
            {
                case EVENT_TYPE.WALL:
                    if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.SELECTED_WALL)
                    {
                        // The event's first data item is cast straight to VideoWall.
                        Evt_WallDeviceComboItemChanged((VideoWall)EvtObj.m_lstData[0]);
                    }
                    else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.CHANGE)
                    {
                        RefreshCameraList();
                        SearchEngine();
                        UpdateLanguage();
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
            return 0;
        }
        /// <summary>
        /// Adds spots announced by the data center, but only those on the selected wall and not
        /// already in the tree by Uuid. A spot already added through OnResponse therefore does not
        /// get a second node. Non-spot objects in the list are ignored.
        /// </summary>
        private void Evt_AddObject(EventObj EvtObj)
        {
            foreach (BaseObj obj in EvtObj.m_lstData)
            {
                MonitorSpot spot = obj as MonitorSpot;
                if (spot != null)
                {
                    //Wall Mode인 경우에만 추가
                    if (m_selectedWall != null)
                    {
                        if (m_selectedWall.wallDevice.Uuid == spot.m_WallUuid)
                        {
                            bool isExist = false;
                            foreach (MonitorSpotNodeItem item in MonitorSpotNodeCollection)
                            {
                                MonitorSpotNodeItem node = item;
                                if (node.MSpotInfo.Uuid == spot.Uuid)
                                {
                                    isExist = true;
                                    break;
                                }
                            }
                            if (!isExist)
                            {
                                MonitorSpotNodeCollection.Add(new MonitorSpotNodeItem(spot));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For a MONITOR_SPOT update, the node with the same Uuid gets the incoming spot object
        /// itself as MSpotInfo and its Name as text. When the first list item is not a MonitorSpot,
        /// a message box is shown instead; an empty list does nothing.
        /// </summary>
        private void Evt_UpdateObject(EventObj EvtObj)
        {
            switch (EvtObj.m_nSubCommand)
            {
                case SUB_EVENT_TYPE.MONITOR_SPOT:
                    if (EvtObj.m_lstData.Count > 0)
                    {
                        MonitorSpot spot = EvtObj.m_lstData[0] as MonitorSpot;
                        if (spot != null)
                        {
                            foreach (MonitorSpotNodeItem node in MonitorSpotNodeCollection)
                            {
                                if (node.MSpotInfo.Uuid == spot.Uuid)
                                {
                                    // The node now refers to the incoming spot object, and the
                                    // caption follows the new name.
                                    node.MSpotInfo = spot;
                                    node.Text = spot.Name;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("삭제된 개체입니다.");
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Finds the node whose spot Uuid equals the event's own Uuid (not an item of m_lstData)
        /// and removes it by index. Unknown Uuids leave the tree unchanged. Unlike the delete
        /// response, no other node is selected afterwards.
        /// </summary>
        private void Evt_DeleteObject(EventObj EvtObj)
        {
            switch (EvtObj.m_nSubCommand)
            {
                case SUB_EVENT_TYPE.MONITOR_SPOT:
                    int i = 0;
                    bool isExist = false;
                    foreach (var node in MonitorSpotNodeCollection)
                    {
                        if (node.MSpotInfo.Uuid == EvtObj.Uuid)
                        {
                            isExist = true;
                            break;
                        }
                        i++;
                    }

                    if (isExist)
                    {
                        // Removing by index after the loop avoids changing the collection while it
                        // is being enumerated.
                        MonitorSpotNodeCollection.RemoveAt(i);
                    }
                    break;
            }
        }
        #endregion

        #region Local Event Handlers
        /// <summary>
        /// Pulls every visible label from the language table. The first two sort combo items get
        /// the name-order and registration-order texts. SearchEngine treats index 0 as sort by name
        /// and any other index as sort by id or creation time, so the item order must match those
        /// texts.
        /// </summary>
        private void UpdateLanguage()
        {
            var language = CommonLib.Language.GetInstance();

            tabNormalEvent.Header = language.GetText("IDS_SVM_NORMAL_EVENT");
            tabAlarmEvent.Header = language.GetText("IDS_SVM_ALARM_EVENT");
            tabExternalEvent.Header = language.GetText("IDS_SVM_EXTERNAL_EVENT");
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
            textblockMonitorSpotList.Text = language.GetText("IDS_SVM_MONITOR_SPOT_LIST");
            textblockMonitorSpotName.Text = language.GetText("IDS_SVM_NAME");
            textblockMonitorSpotDesc.Text = language.GetText("IDS_SVM_DESCRIPTION");
            textblockUsedMonitor.Text = language.GetText("IDS_SVM_MSG_USEDMONITOR");
            textblockMonitorLayoutList.Text = language.GetText("IDS_SVM_MONITOR_LAYOUT_LIST");
            textblockCameraList.Text = language.GetText("IDS_SVM_CAMERA_LIST");
            datagridMonitorLayoutList_EventSetting.Header = language.GetText("IDS_SVM_EVENT_SETTING");
            datagridMonitorLayoutList_Name.Header = language.GetText("IDS_SVM_NAME");
            datagridCameraList_Name.Header = language.GetText("IDS_SVM_NAME");
            datagridCameraList_Name1.Header = language.GetText("IDS_SVM_NAME");
            buttonApply.Content = language.GetText("IDS_SVM_APPLY");
            buttonEventClear.Content = language.GetText("IDS_SVM_CLEAR");
            textblockEventAD.Text = language.GetText("IDS_SVM_ALARM_AUDIODETECTION");
            textblockEventMD.Text = language.GetText("IDS_SVM_ALARM_MOTION");
            textblockEventAppear.Text = language.GetText("IDS_SVM_ALARM_APP_DISAPP");
            textblockEventFace.Text = language.GetText("IDS_SVM_ALARM_FACEDETECTING");
            textblockEventVL.Text = language.GetText("IDS_SVM_ALARM_VIDEOLOSS");
            textblockEventAlarm.Text = language.GetText("IDS_SVM_ALARM_ALARM");
            textblockEventTamp.Text = language.GetText("IDS_SVM_ALARM_TAMPERING");
            textblockEventPass.Text = language.GetText("IDS_SVM_ALARM_PASSING");
            textblockEventEnter.Text = language.GetText("IDS_SVM_ALARM_ENTERING");
            textblockEventExit.Text = language.GetText("IDS_SVM_ALARM_EXITING");
            textblockEventTrack.Text = language.GetText("IDS_SVM_ALARM_TRACKING");
            textblockEventVA.Text = language.GetText("IDS_SVM_ALARM_VIDEOANALYSIS");
            textblockEventAlarm1.Text = language.GetText("IDS_SVM_ALARM_ALARM");
            textblockEventDefocus.Text = language.GetText("IDS_SVM_DEFOCUS");
            Button_PlayMonitorSpot.ToolTip = language.GetText("IDS_SVM_RUN");
            Button_AddMonitorSpot.ToolTip = language.GetText("IDS_SVM_ADD");
            Button_DeleteMonitorSpot.ToolTip = language.GetText("IDS_SVM_DELETE");
            buttonApply.ToolTip = language.GetText("IDS_SVM_SAVE");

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
            textblockEventInput.Text = language.GetText("IDS_SVM_EVENT_INPUT");
            // Offered event types reload their own text for the current language.
            foreach (EventTypeTreeItemModel item in LstInputDeviceEvenType)
            {
                item.SetLanguage();
            }
            // Spot event rows are relabelled by building a throwaway EventTypeTreeItemModel from
            // each row's m_nEventFlag and copying its Text.
            foreach (SpotEventGridItem Item in SpotEventItemCollection)
            {
                EventTypeTreeItemModel evtmodel = new EventTypeTreeItemModel(Item.m_nEventFlag, 0);
                Item.EventName = evtmodel.Text;
            }
            spoteventDatagrid_DeviceName.Header = language.GetText("IDS_SVM_EVENT_INPUT");
            spoteventDatagrid_EventType.Header = language.GetText("IDS_SVM_TYPE2");
            spoteventDatagrid_Delete.Header = language.GetText("IDS_SVM_DELETE");
        }

        #endregion

        #region Response
        /// <summary>
        /// Handles completed requests and always returns 0. ADD_OBJECT clears the saving flag when
        /// the sub-command is MONITOR_SPOT, before the payload is examined, so Add is re-enabled
        /// even when the payload turns out empty.
        /// </summary>
        public int OnResponse(RequestObj ResObj)
        {
            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.ADD_OBJECT:
                    if (ResObj.m_nSubCommand == SUB_REQ_TYPE.MONITOR_SPOT)
                    {
                        IsSavingMonitorSpot = false;
                    }

                    if (ResObj.m_lstData != null)
                        if (ResObj.m_lstData.Count > 0)
                        {
                            MonitorSpot spot = ResObj.m_lstData[0] as MonitorSpot;
                            if (spot != null)
                            {
                                //Only Current Wall
                                if (m_selectedWall != null)
                                {
                                    if (m_selectedWall.wallDevice.Uuid == spot.m_WallUuid)
                                    {
                                        bool isExist = false;

                                        foreach (MonitorSpotNodeItem obj in MonitorSpotNodeCollection)
                                        {
                                            var result = obj;
                                            if (result.MSpotInfo.Uuid == spot.Uuid)
                                            {
                                                isExist = true;
                                                break;
                                            }
                                        }
                                        if (!isExist)
                                        {
                                            MonitorSpotNodeCollection.Add(new MonitorSpotNodeItem(spot));
                                        }
                                        // Selects the last tree row, which is where a new node is
                                        // appended. If the spot was already present, the last row
                                        // is still the one selected. If the container is not
                                        // generated yet, no TreeViewItem comes back and nothing is
                                        // selected.
                                        var container = MonitorSpotTree.ItemContainerGenerator.ContainerFromIndex(MonitorSpotTree.Items.Count - 1);
                                        TreeViewItem item = container as TreeViewItem;
                                        if (item != null)
                                        {
                                            item.IsSelected = true;
                                        }
                                    }
                                }
                            }
                        }
                    break;
                // Removes the deleted spot's node and moves the selection to a neighbour, so the
                // detail panes follow a remaining spot.
                case REQ_TYPE.DELETE_OBJECT:
                    {
                        MonitorSpot delete_obj = null;
                        if (ResObj.m_lstData != null)
                            if (ResObj.m_lstData.Count > 0)
                            {
                                delete_obj = ResObj.m_lstData[0] as MonitorSpot;
                            }
                        // A missing or non-spot payload ends the handler at once with 0.
                        if (delete_obj == null)
                            return 0;

                        int i = 0;
                        bool isExist = false;
                        foreach (MonitorSpotNodeItem node in MonitorSpotNodeCollection)
                        {
                            if (node.MSpotInfo.Uuid == delete_obj.Uuid)
                            {
                                isExist = true;
                                break;
                            }
                            i++;
                        }

                        if (isExist)
                        {
                            MonitorSpotNodeCollection.RemoveAt(i);

                            //선택된 노드를 재선정하기 위해
                            if (MonitorSpotNodeCollection.Count > i)
                            {
                                // With i as the removed index: five nodes with i = 2 leave four,
                                // so the node now at index 2 (formerly 3) is selected.
                                var container = MonitorSpotTree.ItemContainerGenerator.ContainerFromIndex(i);
                                TreeViewItem item = container as TreeViewItem;
                                if (item != null)
                                {
                                    item.IsSelected = true;
                                }
                            }
                            else if (MonitorSpotNodeCollection.Count == i)
                            {
                                // Removing the last node of five (i = 4) leaves Count == i, so the
                                // node at index 3, now the last one, is selected.
                                var container = MonitorSpotTree.ItemContainerGenerator.ContainerFromIndex(i - 1);
                                TreeViewItem item = container as TreeViewItem;
                                if (item != null)
                                {
                                    item.IsSelected = true;
                                }
                            }
                            else if (MonitorSpotNodeCollection.Count > 0)
                            {
                                var container = MonitorSpotTree.ItemContainerGenerator.ContainerFromIndex(0);
                                TreeViewItem item = container as TreeViewItem;
                                if (item != null)
                                {
                                    item.IsSelected = true;
                                }
                            }
                        }
                    }
                    break;
                // For MONITOR_SPOT, only the selected node's caption is refreshed, and only when
                // that node is the spot in the response. The first list item is cast directly to
                // MonitorSpot.
                case REQ_TYPE.UPDATE_OBJECT:
                    SUB_REQ_TYPE subCommand = ResObj.m_nSubCommand;
                    if (subCommand == SUB_REQ_TYPE.MONITOR_SPOT)
                    {
                        MonitorSpot spot = (MonitorSpot)ResObj.m_lstData[0];
                        MonitorSpotNodeItem current_item = (MonitorSpotNodeItem)MonitorSpotTree.SelectedItem;

                        if (current_item != null)
                        {
                            if (spot.Uuid == current_item.MSpotInfo.Uuid)
                            {
                                current_item.Text = spot.Name;
                            }
                        }
                    }
                    break;
            }
            return 0;
        }
        /// <summary>
        /// Switches the view to another wall. Layout rows, spot events and the external tree are
        /// cleared before the spot tree is rebuilt, so nothing from the previous wall's spot stays
        /// on screen until a new spot is picked.
        /// </summary>
        private void Evt_WallDeviceComboItemChanged(VideoWall wallDevice)
        {
            if (m_selectedWall == null)
            {
                // A placeholder VideoWall is built only on the first switch; the next line
                // replaces it with the real wall.
                m_selectedWall = new WallComboItem(new VideoWall());
            }
            m_selectedWall.wallDevice = wallDevice;

            ucSpread.OnCellSpread();
            MonitorLayoutItemCollection.Clear();
            SpotEventItemCollection.Clear();
            ExternalDevices.Clear();
            RefreshSpotTreeView();
        }
        #endregion

        #region Button Handlers
        /// <summary>
        /// Requests a new spot named "New Monitor Spot" on the selected wall, after two guards: no
        /// add may be pending, and the wall's spot count must stay under the limit.
        /// </summary>
        private void Button_AddMonitorSpot_Click(object sender, RoutedEventArgs e)
        {
            if (m_selectedWall != null)
            {
                Language language = CommonLib.Language.GetInstance();
                // A pending add request blocks further adds until OnResponse clears the flag.
                if (IsSavingMonitorSpot)
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.REGI_DEVICE, language.GetText("IDS_SVM_ERROR_MSG_SAVING"), this);
                    return;
                }

                // The limit starts at 72 and is passed by ref to CommUtil.GetRegValue, with 72 as
                // the last argument. Spots are counted only on this wall. With a limit of 72 and
                // 72 spots already on the wall, 72 <= 72 refuses the add; with 71 spots it goes
                // through.
                int nMaxMonitorSpotCnt = 72;
                CommUtil.GetRegValue("SVM(VMM)\\MaxMonitorSpotCnt", ref nMaxMonitorSpotCnt, nMaxMonitorSpotCnt);

                uint nCurrentMonitorSpotCnt = 0;
                var monitorSpot = dataCenter.SelectItemList(CONFIGURATION_TYPE.MONITORSPOT, "list") as List<BaseConfig>;
                if(monitorSpot != null)
                {
                    foreach (MonitorSpot value in monitorSpot)
                    {
                        if (value.m_WallUuid == m_selectedWall.wallDevice.Uuid)
                        {
                            nCurrentMonitorSpotCnt++;
                        }
                    }
                }

                if (nMaxMonitorSpotCnt <= nCurrentMonitorSpotCnt)
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.REGI_DEVICE, language.GetText("IDS_SVM_MSG_MAXMONTSPOT_COUNT_REACHED"), this);
                    return;
                }

                // Set before the request so that a click arriving before OnResponse sees it. No
                // tree node is added here; the node appears when the response or the add event
                // comes back.
                IsSavingMonitorSpot = true;
                systemManager.SVMC_AddMonitorSpot(m_selectedWall.wallDevice.Uuid, "New Monitor Spot", "");
            }
        }
        /// <summary>
        /// Deletes the selected spot. If the spot's wall is in WALLLAYOUT mode and its wall layout
        /// has an item pointing at the spot, the user is asked first. Yes switches the wall back to
        /// NORMAL and then deletes; No leaves everything as is. If the spot's wall record cannot be
        /// found, nothing happens at all.
        /// </summary>
        private void Button_DeleteMonitorSpot_Click(object sender, RoutedEventArgs e)
        {
            var language = CommonLib.Language.GetInstance();
            MonitorSpotNodeItem selectedNode = (MonitorSpotNodeItem)MonitorSpotTree.SelectedItem;

            if (m_selectedWall != null && selectedNode != null)
            {
                // The wall is fetched by the spot's own m_WallUuid, and its last wall layout by
                // the wall's m_LastWallModeUuid.
                var videoWall = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALL, selectedNode.MSpotInfo.m_WallUuid) as VideoWall;
                if (videoWall != null)
                {
                    var walllayout = dataCenter.SelectItem(CONFIGURATION_TYPE.WALLLAYOUT, videoWall.m_LastWallModeUuid) as WallLayout;
                    if (videoWall.m_LastWallModeType == WALLMODE.WALLLAYOUT && walllayout != null)
                    {
                        foreach (var obj in walllayout.m_lstWallLayoutItem)
                        {
                            if (obj.m_MonitorItemUuid == selectedNode.MSpotInfo.Uuid)
                            {
                                if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.REGI_DEVICE, language.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), this) == MessageBoxResult.Yes)
                                {
                                    // The wall goes back to NORMAL mode with an empty mode Uuid.
                                    // The local wall fields are changed and pushed only when that
                                    // call returns true, but the delete below is sent either way.
                                    if (systemManager.SVMC_SetWallMode(m_selectedWall.wallDevice.ParentUuid, m_selectedWall.wallDevice.Uuid, WALLMODE.NORMAL, Guid.Empty))
                                    {
                                        m_selectedWall.wallDevice.m_LastWallModeUuid = Guid.Empty;
                                        m_selectedWall.wallDevice.m_LastWallModeType = WALLMODE.NORMAL;
                                        systemManager.SVMC_SetWallInfo(m_selectedWall.wallDevice, true);
                                    }
                                    systemManager.SVMC_DeleteMonitorSpot(m_selectedWall.wallDevice.Uuid, selectedNode.MSpotInfo.Uuid);
                                }
                                // After the prompt the handler returns whichever answer was
                                // chosen, so the delete after this loop is never reached for a
                                // spot used by the wall layout.
                                return;
                            }
                        }
                        // Reached when the wall layout exists but has no item for this spot.
                        systemManager.SVMC_DeleteMonitorSpot(m_selectedWall.wallDevice.Uuid, selectedNode.MSpotInfo.Uuid);
                    }
                    else
                    {
                        // Reached when the wall is not in WALLLAYOUT mode or its wall layout
                        // record is missing.
                        systemManager.SVMC_DeleteMonitorSpot(m_selectedWall.wallDevice.Uuid, selectedNode.MSpotInfo.Uuid);
                    }
                }
            }
            else
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.REGI_DEVICE, language.GetText("IDS_SVM_MSG_PLEASE_SELECT_MONITORSPOT"), this);
            }
        }
        #endregion

        #region Monitor Spot Event Handlers
        /// <summary>
        /// Loads the selected spot into every pane: the spreadsheet check table, the layout grid,
        /// monitor checks decoded from m_strActivMonitor, the layout marks, name and description,
        /// and the external device tree. With no spot or no wall, the panes are emptied instead.
        /// </summary>
        private void MonitorSpotTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            MonitorSpotNodeItem selectedNode = (MonitorSpotNodeItem)MonitorSpotTree.SelectedItem;

            #region Monitor Display
            if (m_selectedWall != null && selectedNode != null)
            {
                // The check table is rebuilt from the wall before any tile is read or set below.
                ucSpread.MakeCheckTable(m_selectedWall.wallDevice);
                RefreshMonitorLayoutList();

                Dictionary<uint, string> monitorString = new Dictionary<uint, string>();
                // m_strActivMonitor is a comma list whose tokens are a one-letter mode followed by
                // a wall monitor index. For "L1,X2,L3" the map becomes {1: L, 2: X, 3: L}. Empty
                // tokens are skipped, a token whose number cannot be parsed maps to index 0, and a
                // repeated index keeps the last mode.
                string[] monitorStrArr = selectedNode.MSpotInfo.m_strActivMonitor.Split(new char[] { ',' });
                foreach (string monStr in monitorStrArr)
                {
                    if (monStr != "")
                    {
                        string mode = monStr.Substring(0, 1);
                        uint monitorNumber = 0;
                        uint.TryParse(monStr.Substring(1), out monitorNumber);

                        if (!monitorString.ContainsKey(monitorNumber))
                        {
                            monitorString.Add(monitorNumber, mode);
                        }
                        else
                        {
                            monitorString[monitorNumber] = mode;
                        }
                    }
                }

                // A tile is checked only when its wall monitor index maps to mode L. With the map
                // above, tiles with index 1 or 3 are checked, and index 2 or any unlisted index
                // stays unchecked. Several tiles sharing one index all get the same state.
                for (int row = 0; row < m_selectedWall.wallDevice.m_nRow; row++)
                {
                    for (int col = 0; col < m_selectedWall.wallDevice.m_nColumn; col++)
                    {
                        MonitorTile tag = ucSpread.GetMonitorTileTag(row, col);
                        bool isChecked = false;

                        if (monitorString.ContainsKey(tag.nWallMonitorIndex))
                        {
                            if (monitorString[tag.nWallMonitorIndex] == "L")
                                isChecked = true;
                        }
                        ucSpread.SetCellChecked(row, col, isChecked);
                    }
                }
                #endregion

                #region SpotEventList Display
                // The event list is read from a DeepCopy of the spot stored in the data center,
                // not from the node. Senders that no longer exist are pruned at once.
                MonitorSpot spot = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITORSPOT, selectedNode.MSpotInfo.Uuid) as MonitorSpot;
                if (spot != null)
                {
                    CurrentSpotEventList = spot.DeepCopy().m_lstMonitorSpotEvent;
                    //존재하지 않는 이벤트 소스 제거
                    CheckEventSenderExist();
                }

                // A layout row is marked IsSelected when the spot has at least one event for that
                // layout, so the grid shows which layouts already carry settings.
                foreach (MonitorLayoutGridItem item in MonitorLayoutItemCollection)
                {
                    if (CurrentSpotEventList.Find(SpotEvent => SpotEvent.m_MonitorLayoutUuid == item.MLInfo.Uuid) != null)
                    {
                        item.IsSelected = true;
                    }
                    else
                    {
                        item.IsSelected = false;
                    }
                }

                // Name and description come from the node's spot, not from the stored spot read
                // above.
                txtSpotName.Text = selectedNode.MSpotInfo.Name;
                txtDescription.Text = selectedNode.MSpotInfo.Description;

                RefreshExternalDeviceTree();
            }
            else
            {
                // Without a spot or a wall, every detail pane is emptied.
                txtSpotName.Text = "";
                txtDescription.Text = "";
                ExternalDevices.Clear();
                SpotEventItemCollection.Clear();
                MonitorLayoutItemCollection.Clear();
            }
            #endregion

            // Camera rows and the pending device are reset. SelectedIndex goes to -1 first so that
            // the later 0 is always a real change. That change raises MLDataGrid_SelectionChanged,
            // which builds the camera and spot event grids for the first layout.
            CameraItemCollection.Clear();
            MLDataGrid.SelectedIndex = -1;
            nBeforeSelectedDevice = Guid.Empty;

            if (selectedNode != null && MonitorLayoutItemCollection.Count > 0)
                MLDataGrid.SelectedIndex = 0;

            #region EventHandler Setting
            // Read again because selecting row 0 above ran MLDataGrid_SelectionChanged, which
            // merged grid state into CurrentSpotEventList and stored that list on the node. This
            // restarts the working list from the stored spot's DeepCopy and prunes it again.
            if (m_selectedWall != null && selectedNode != null)
            {
                MonitorSpot spot = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITORSPOT, selectedNode.MSpotInfo.Uuid) as MonitorSpot;
                if (spot != null)
                {
                    CurrentSpotEventList = spot.DeepCopy().m_lstMonitorSpotEvent;
                    //존재하지 않는 이벤트 소스 제거
                    CheckEventSenderExist();
                }
            }
            #endregion

            // Clearing the search box raises textboxSearch_TextChanged, which reruns SearchEngine
            // on the blank text. The device checklist is emptied so it no longer shows types left
            // over from the previous spot.
            textboxSearch.Text = "";
            lstInputDeviceEvenType.Clear();
        }

        /// <summary>
        /// Saves the selected spot. If its wall is in WALLLAYOUT mode and that wall layout has a
        /// MONITOR_SPOT item for this spot, the user must confirm: Yes puts the wall back in NORMAL
        /// mode and saves, No returns without saving. In every other case, including a wall layout
        /// that does not use this spot, it saves directly. Nothing is saved if the wall record is
        /// missing.
        /// </summary>
        private void Button_Apply_Click(object sender, RoutedEventArgs e)
        {
            bool isNeed = false;
            MonitorSpotNodeItem selectedNode = (MonitorSpotNodeItem)MonitorSpotTree.SelectedItem;
            Language language = CommonLib.Language.GetInstance();
            if (m_selectedWall != null && selectedNode != null)
            {
                var videoWall = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALL, selectedNode.MSpotInfo.m_WallUuid) as VideoWall;
                if (videoWall != null)
                {
                    var walllayout = dataCenter.SelectItem(CONFIGURATION_TYPE.WALLLAYOUT, videoWall.m_LastWallModeUuid) as WallLayout;
                    if (videoWall.m_LastWallModeType == WALLMODE.WALLLAYOUT && walllayout != null)
                    {
                        foreach (var obj in walllayout.m_lstWallLayoutItem)
                        {
                            // Only wall layout items of type MONITOR_SPOT that point at this spot
                            // need the prompt; other items are ignored.
                            if (obj.m_nMonitorItemType == MONITOR_ITEM_TYPE.MONITOR_SPOT)
                            {
                                if (obj.m_MonitorItemUuid == selectedNode.MSpotInfo.Uuid)
                                {
                                    var tempPopup = new popupMessageBoxYesNo();
                                    var ownerControl = new MonitorSequenceControl();
                                    isNeed = true;
                                    // The Yes/No prompt is shown with a new MonitorSequenceControl
                                    // as its owner rather than this control.
                                    if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.REGI_DEVICE, language.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), ownerControl) == MessageBoxResult.Yes)
                                    {
                                        if (systemManager.SVMC_SetWallMode(videoWall.ParentUuid, videoWall.Uuid, WALLMODE.NORMAL, Guid.Empty))
                                        {
                                            videoWall.m_LastWallModeUuid = Guid.Empty;
                                            videoWall.m_LastWallModeType = WALLMODE.NORMAL;
                                            systemManager.SVMC_SetWallInfo(videoWall, true);
                                        }
                                        SaveMonitorSpotInfo();
                                    }
                                    else
                                    {
                                        // Choosing No leaves both the wall mode and the spot
                                        // untouched.
                                        return;
                                    }
                                    // Stops after the first matching item, so the prompt appears
                                    // at most once.
                                    break;
                                }
                            }
                        }
                        // No item of the wall layout used this spot, so the save goes ahead
                        // without asking.
                        if (!isNeed)
                        {
                            SaveMonitorSpotInfo();
                        }
                    }
                    else
                    {
                        SaveMonitorSpotInfo();
                    }
                }
            }
            else
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.DEL_DEVICE, language.GetText("IDS_SVM_MSG_PLEASE_SELECT_MONITORSPOT"));
            }
        }

        /// <summary>
        /// Writes the panes back onto the selected node and sends it. Callers have already checked
        /// that a wall and a spot are selected. The monitor string holds one token per distinct
        /// wall monitor index: L if that tile is checked, X if not.
        /// </summary>
        private void SaveMonitorSpotInfo()
        {
            MonitorSpotNodeItem selectedNode = (MonitorSpotNodeItem)MonitorSpotTree.SelectedItem;
            Dictionary<uint, string> channelModel = new Dictionary<uint, string>();

            for (int i = 0; i < m_selectedWall.wallDevice.m_nRow; i++)
            {
                for (int j = 0; j < m_selectedWall.wallDevice.m_nColumn; j++)
                {
                    var tile = ucSpread.GetMonitorTileTag(i, j);
                    // Only the first tile seen for a given wall monitor index, in row-major order,
                    // sets its token; later tiles with that index are ignored.
                    if (!channelModel.ContainsKey(tile.nWallMonitorIndex))
                    {
                        if (ucSpread.GetCellChecked(i, j))
                        {
                            channelModel.Add(tile.nWallMonitorIndex, "L" + tile.nWallMonitorIndex);
                        }
                        else
                        {
                            channelModel.Add(tile.nWallMonitorIndex, "X" + tile.nWallMonitorIndex);
                        }
                    }
                }
            }

            // Tokens are joined with commas, with no trailing separator. For a 2 x 2 wall with
            // indexes 1 to 4 and tiles 1 and 4 checked, the tokens are L1, X2, X3 and L4.
            // MonitorSpotTree_SelectedItemChanged parses the same format back.
            string strMonitorString = "";
            foreach (string token in channelModel.Values)
            {
                if (strMonitorString == "")
                {
                    strMonitorString += token;
                }
                else
                {
                    strMonitorString = strMonitorString + "," + token;
                }
            }

            // The name is trimmed; the description is stored as typed.
            selectedNode.MSpotInfo.Name = txtSpotName.Text.Trim();
            selectedNode.MSpotInfo.Description = txtDescription.Text;
            selectedNode.MSpotInfo.m_strActivMonitor = strMonitorString;

            // Flushes the camera grid and the device checklist into CurrentSpotEventList and
            // attaches that list to the node, so the spot sent next carries the latest events.
            UpdateCurrentSpotEventList();

            // The full spot, with name, description, monitor string and event list, goes to the
            // system manager. The tree caption is updated when the UPDATE_OBJECT response arrives.
            systemManager.SVMC_SetMonitorSpot(selectedNode.MSpotInfo);
        }

        #endregion
        /// <summary>
        /// Runs when the layout row changes. Without a spot or a row, the camera rows are just
        /// emptied. Otherwise the previous layout's edits are flushed first, while
        /// CameraItemCollection and nBeforeSelectedMLUid still describe that layout. Only then are
        /// the rows rebuilt and the new layout remembered; reversing that order would file edits
        /// under the wrong layout.
        /// </summary>
        private void MLDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (MonitorSpotTree.SelectedItem == null || MLDataGrid.SelectedIndex == -1)
            {
                CameraItemCollection.Clear();
                return;
            }
            UpdateCurrentSpotEventList();
            RefreshCameraList();

            MonitorLayoutGridItem current_item = (MonitorLayoutGridItem)MLDataGrid.SelectedItem;
            // Remembered so the next flush files device events under this layout.
            nBeforeSelectedMLUid = current_item.MLInfo.Uuid;

            // The device checklist and the tree's remembered selection are cleared. The spot event
            // grid is then rebuilt with this layout's device events, numbered from 1.
            lstInputDeviceEvenType.Clear();

            ExternalDeviceTree.OnClearBeforeSelectedItem();
            SpotEventItemCollection.Clear();
            uint i = 1;
            foreach (MonitorSpot.MonitorSpotEvent spotEvent in CurrentSpotEventList)
            {
                if (spotEvent.m_MonitorLayoutUuid == current_item.MLInfo.Uuid)
                {
                    // The sender is looked up among the children of each recorder node in
                    // ExternalDevices. An event whose sender is not in the tree gets no row,
                    // though it stays in CurrentSpotEventList.
                    UnitModel matchingDevice = null;
                    foreach (UnitModel device in ExternalDevices)
                    {
                        matchingDevice = device.Children.FirstOrDefault(x => ((UnitModel)x).Unit.Uuid == spotEvent.m_EventSenderUuid) as UnitModel;
                        if (matchingDevice != null)
                        {
                            break;
                        }
                    }

                    if (matchingDevice != null)
                    {
                        // For device senders, m_nEventFlag holds a single LOG_TYPE value
                        // (UpdateCurrentSpotEventList writes it that way), so it is cast back to
                        // build the localized name.
                        EventTypeTreeItemModel evtTreeModel = new EventTypeTreeItemModel((LOG_TYPE)(int)spotEvent.m_nEventFlag, 0);
                        SpotEventItemCollection.Add(new SpotEventGridItem(i++, matchingDevice.Name, evtTreeModel.Text, spotEvent.m_EventSenderUuid, (LOG_TYPE)(int)spotEvent.m_nEventFlag, ""));
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds camera items for the selected layout; with no layout row selected, the current
        /// rows are left as they are.
        /// </summary>
        private void RefreshCameraList()
        {
            var selectedMLItem = MLDataGrid.SelectedItem as MonitorLayoutGridItem;
            if (selectedMLItem != null)
            {
                CameraItemCollection.Clear();
                InsertCameraList(selectedMLItem.MLInfo.Uuid);
            }
        }

        /// <summary>
        /// Builds camera items for a layout from two sources: the layout's camera Uuid list and
        /// analog camera entries in its maps. Each item starts from this spot's own non-device
        /// entry for the same layout and camera. It then has flags disabled that the same camera
        /// already uses in other layouts. Uuids with no camera record are skipped.
        /// </summary>
        private void InsertCameraList(Guid nMLUID)
        {
            uint i = 0;
            // A missing layout leaves nothing to build.
            var monitorMapping = (Layout)dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, nMLUID);
            if (monitorMapping != null)
            {
                foreach (Guid itemid in monitorMapping.m_arrCamUuid)
                {
                    Camera cam = (Camera)dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, itemid);
                    if (cam != null)
                    {
                        Recorder rec = dataCenter.SelectItem(CHANNEL_TYPE.RECORDER, cam.ParentUuid) as Recorder;
                        // The recorder name column is empty when there is no recorder or
                        // App.GetUseDeviceName() returns true; otherwise it shows the recorder's
                        // Name.
                        string recName = rec == null ? "" : App.GetUseDeviceName() ? "" : rec.Name;
                        CameraGridItem camItem = new CameraGridItem(++i, nMLUID, cam, recName);
                        // Only non-device entries for this exact layout and camera set the initial
                        // checks; device entries are shown in the spot event grid instead.
                        var evtitem = CurrentSpotEventList.Find(SpotEvent => SpotEvent.m_MonitorLayoutUuid == nMLUID && SpotEvent.m_EventSenderUuid == camItem.CamUID && SpotEvent.m_nEventSenderType != SPOT_EVENT_SENDER_TYPE.DEVICE);
                        if (evtitem != null)
                        {
                            camItem.SetEventFlag(evtitem.m_nEventFlag);
                        }

                        // Every entry for this camera under another layout disables its flags
                        // here. For example, an entry with flag F under layout B makes F
                        // unavailable while layout A is edited. Entries of the current layout are
                        // skipped.
                        var motionDeviceCollection = CurrentSpotEventList.FindAll(SpotEvent => SpotEvent.m_EventSenderUuid == camItem.CamUID);
                        if (motionDeviceCollection != null)
                        {
                            foreach (var item in motionDeviceCollection)
                            {
                                MonitorSpot.MonitorSpotEvent motionDeviceInfo = item;
                                if (motionDeviceInfo.m_MonitorLayoutUuid != nMLUID)
                                {
                                    camItem.SetEventDisble(motionDeviceInfo.m_nEventFlag);
                                }
                            }
                        }
                        // A fixed mask is disabled on every camera item, in both the list and the
                        // map branches.
                        camItem.SetEventDisble(0x7FFF800000000000UL);
                        // For DIGITAL, ANALOG or SIP recorders, bit value 8 is disabled when an
                        // entry from a different camera of the same recorder has that bit set.
                        // With cameras A and B on one DIGITAL recorder and A's entry carrying 8,
                        // B's item loses bit 8; cameras of other recorders are unaffected.
                        if (rec != null && (rec.RecorderType == RECORDER_TYPE.DIGITAL || rec.RecorderType == RECORDER_TYPE.ANALOG || rec.RecorderType == RECORDER_TYPE.SIP))
                        {
                            var evtSpotItemColl = CurrentSpotEventList.FindAll(SpotEvent => SpotEvent.m_EventSenderUuid != camItem.CamUID && (SpotEvent.m_nEventFlag & 8UL) == 8UL);
                            if (evtSpotItemColl != null)
                            {
                                foreach (var evtSpot in evtSpotItemColl)
                                {
                                    var evtCam = (Camera)dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, evtSpot.m_EventSenderUuid);
                                    if (evtCam != null)
                                    {
                                        if (rec.Uuid == evtCam.ParentUuid)
                                        {
                                            camItem.SetEventDisble(8UL);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Analog cameras placed on the layout's maps get the same per-layout checks and
                // other-layout disabling, but not the recorder-wide rule above.
                foreach (var map in monitorMapping.m_lstMap)
                {
                    foreach (var entry in map.m_lstEntry)
                    {
                        if (entry.m_nEntryType == MAP_OBJECT_TYPE.ANALOG_CAM_OBJECT)
                        {
                            var analog_cam = (Camera)dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, entry.m_nEntryGUID);
                            if (analog_cam != null)
                            {
                                Recorder rec = dataCenter.SelectItem(CHANNEL_TYPE.RECORDER, analog_cam.ParentUuid) as Recorder;
                                string recName = rec == null ? "" : App.GetUseDeviceName() ? "" : rec.Name;
                                CameraGridItem camItem = new CameraGridItem(++i, nMLUID, analog_cam, recName);
                                var evtitem = CurrentSpotEventList.Find(SpotEvent => SpotEvent.m_MonitorLayoutUuid == nMLUID && SpotEvent.m_EventSenderUuid == camItem.CamUID && SpotEvent.m_nEventSenderType != SPOT_EVENT_SENDER_TYPE.DEVICE);
                                if (evtitem != null)
                                {
                                    camItem.SetEventFlag(evtitem.m_nEventFlag);
                                }

                                var motionDeviceCollection = CurrentSpotEventList.FindAll(SpotEvent => SpotEvent.m_EventSenderUuid == camItem.CamUID);
                                if (motionDeviceCollection != null)
                                {
                                    foreach (var item in motionDeviceCollection)
                                    {
                                        MonitorSpot.MonitorSpotEvent motionDeviceInfo = item;
                                        if (motionDeviceInfo.m_MonitorLayoutUuid != nMLUID)
                                        {
                                            camItem.SetEventDisble(motionDeviceInfo.m_nEventFlag);
                                        }
                                    }
                                }
                                camItem.SetEventDisble(0x7FFF800000000000UL);
                            }
                        }
                    }
                }

                // Rows of CameraItemCollection with IsAlarm set run the alarm rule again, so
                // related rows get bit value 8 enabled or disabled to match.
                foreach (CameraGridItem obj in CameraItemCollection)
                {
                    if(obj.IsAlarm)
                        DEviceAlarmChanged(true, monitorMapping.Uuid, obj.CamUID);
                }
            }
        }

        /// <summary>
        /// Merges the grids into CurrentSpotEventList, the working list of the selected spot's
        /// events across all layouts, and stores that list on the node. Each camera row replaces
        /// its non-device entry for the same layout and camera. A row whose flag is 0 just loses
        /// its entry, which is how clearing all checks deletes it.
        /// </summary>
        private void UpdateCurrentSpotEventList()
        {
            MonitorSpotNodeItem selectedNode = (MonitorSpotNodeItem)MonitorSpotTree.SelectedItem;
            if (selectedNode == null)
                return;

            //DataGrid의 이벤트 설정을 CurrentSpotEventList에 업데이트
            foreach (var camItem in CameraItemCollection)
            {
                // A fresh entry is built from the row. Only layout, camera and flag are assigned,
                // so the sender type is whatever the entry's constructor sets.
                MonitorSpot.MonitorSpotEvent spotevent = new MonitorSpot.MonitorSpotEvent();

                spotevent.m_MonitorLayoutUuid = camItem.MLUID;
                spotevent.m_EventSenderUuid = camItem.CamUID;
                spotevent.m_nEventFlag = camItem.GetEventFlag();
                // The old non-device entry for the same layout and camera is removed first, so the
                // row's new flag replaces it rather than being added beside it.
                var dcName = CurrentSpotEventList.Find(SpotEvent => SpotEvent.m_MonitorLayoutUuid == camItem.MLUID && SpotEvent.m_EventSenderUuid == camItem.CamUID && SpotEvent.m_nEventSenderType != SPOT_EVENT_SENDER_TYPE.DEVICE);

                if (dcName != null)
                {
                    CurrentSpotEventList.Remove(dcName);
                }

                // A zero flag is not stored, so an unchecked camera row leaves no entry.
                if (spotevent.m_nEventFlag != 0)
                {
                    CurrentSpotEventList.Add(spotevent);
                }
            }

            UnitModel selectedDeviceModel = ExternalDeviceTree.SelectedItem as UnitModel;
            MonitorLayoutGridItem selectedML = (MonitorLayoutGridItem)MLDataGrid.SelectedItem;
            if (selectedML != null)
            {
                // Device events are written under nBeforeSelectedMLUid and nBeforeSelectedDevice,
                // not the current selections, because callers run this before those ids move. For
                // each offered type, the old entry is removed and re-added only when the type is
                // checked and both ids are set. With device D under layout L, checked T1 and
                // unchecked T2, (L, D, T1) remains and (L, D, T2) is gone. Device events are
                // skipped when no layout row is selected.
                foreach (EventTypeTreeItemModel eventtype in LstInputDeviceEvenType)
                {
                    var matchingEvent = CurrentSpotEventList.Find(SpotEvent => SpotEvent.m_nEventSenderType == SPOT_EVENT_SENDER_TYPE.DEVICE && SpotEvent.m_MonitorLayoutUuid == nBeforeSelectedMLUid && SpotEvent.m_EventSenderUuid == nBeforeSelectedDevice && SpotEvent.m_nEventFlag == (uint)(int)eventtype.LogType);
                    if (matchingEvent != null)
                    {
                        CurrentSpotEventList.Remove(matchingEvent);
                    }

                    MonitorSpot.MonitorSpotEvent spotevent = new MonitorSpot.MonitorSpotEvent();
                    if (eventtype.IsChecked == true && nBeforeSelectedMLUid != Guid.Empty && nBeforeSelectedDevice != Guid.Empty)
                    {
                        spotevent.m_MonitorLayoutUuid = nBeforeSelectedMLUid;
                        spotevent.m_EventSenderUuid = nBeforeSelectedDevice;
                        spotevent.m_nEventSenderType = SPOT_EVENT_SENDER_TYPE.DEVICE;
                        spotevent.m_nEventFlag = (uint)(int)eventtype.LogType;
                        if (spotevent.m_nEventFlag != 0)
                        {
                            CurrentSpotEventList.Add(spotevent);
                        }
                    }
                }
            }


            // Senders deleted from the data center are pruned before the list is assigned to the
            // node, which then holds this same list object.
            CheckEventSenderExist();

            selectedNode.MSpotInfo.m_lstMonitorSpotEvent = CurrentSpotEventList;
        }

        /// <summary>
        /// Removes every event whose sender Uuid is not among the data center's recorders, cameras,
        /// sensors or relays. Removal happens in a second pass, so the list is not changed while it
        /// is enumerated. If none of the four lists can be read, the unit list is empty and every
        /// event is removed.
        /// </summary>
        private void CheckEventSenderExist()
        {
            List<BaseObj> lstUnits = new List<BaseObj>();

            // Each list is cast to List<BaseUnit>; a list that is missing or of another type adds
            // nothing.
            var allDevice = dataCenter.SelectItemList(CHANNEL_TYPE.RECORDER, "list") as List<BaseUnit>;
            if (allDevice != null)
            {
                lstUnits.AddRange(allDevice);
            }
            var allCamera = dataCenter.SelectItemList(CHANNEL_TYPE.CAMERA, "list") as List<BaseUnit>;
            if (allCamera != null)
            {
                lstUnits.AddRange(allCamera);
            }
            var allSensor = dataCenter.SelectItemList(CHANNEL_TYPE.SENSOR, "list") as List<BaseUnit>;
            if (allSensor != null)
            {
                lstUnits.AddRange(allSensor);
            }
            var allRelay = dataCenter.SelectItemList(CHANNEL_TYPE.RELAY, "list") as List<BaseUnit>;
            if (allRelay != null)
            {
                lstUnits.AddRange(allRelay);
            }

            List<MonitorSpot.MonitorSpotEvent> dismissedEvts = new List<MonitorSpot.MonitorSpotEvent>();
            foreach (MonitorSpot.MonitorSpotEvent spotevent in CurrentSpotEventList)
            {
                // Only the sender Uuid is checked; the event's layout plays no part.
                var matchedObj = lstUnits.Find(item => item.Uuid == spotevent.m_EventSenderUuid);
                if (matchedObj == null)
                {
                    dismissedEvts.Add(spotevent);
                }
            }

            foreach (MonitorSpot.MonitorSpotEvent dismissedEvt in dismissedEvts)
            {
                CurrentSpotEventList.Remove(dismissedEvt);
            }
        }
        /// <summary>
        /// Entering a checkbox column starts edit mode at once, and PreparingCellForEdit then flips
        /// the box, so one click both enters the cell and toggles it. The alarm grid is checked
        /// only when the main camera grid's current column is not a checkbox column.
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

        /// <summary>
        /// Inverts the editing checkbox so the click that opened the edit also changes its value. A
        /// null IsChecked stays null under the lifted negation.
        /// </summary>
        private void CameraDataGrid_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            var checkBox = e.EditingElement as CheckBox;
            if (checkBox != null)
            {
                CheckBox cb = checkBox;
                cb.IsChecked = !cb.IsChecked;
            }
        }
        #region DeivceAlarmEvent
        /// <summary>
        /// Keeps bit value 8 consistent across camera rows that share a bracketed part of their
        /// name. The key is the text between the first ( and the first ) of the given camera's
        /// name; for example, "Cam 3 (DVR-A)" gives DVR-A. Only cameras on DIGITAL, ANALOG or SIP
        /// recorders provide a key.
        /// </summary>
        public void DEviceAlarmChanged(bool value, Guid nMLUID, Guid CamUID)
        {
            //감지영역 알람이 설정되면 해당 레이아웃의 장비 알람을 모두 해제시킴
            Layout monitormapping = (Layout)dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, nMLUID);
            // Counts the layout's camera Uuids that resolve to a camera record.
            int nDeviceCount = 0;
            if (monitormapping != null)
            {
                foreach (Guid items in monitormapping.m_arrCamUuid)
                {
                    Camera camera = (Camera)dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, items);
                    if (camera != null)
                    {
                        nDeviceCount += 1;
                    }
                }
            }
            // The rule runs only when the grid has exactly that many rows. With four Uuids in the
            // layout and one lacking a record, three rows are needed.
            if (CameraItemCollection.Count == nDeviceCount)
            {
                if (value)
                {
                    bool isExistVA = false;
                    string sData = null;
                    foreach (var cam in CameraItemCollection)
                    {
                        //value가 true일 경우 CamItem이 체크상태인지 체크하여 상태에 따라 변경
                        if (cam.CamUID.Equals(CamUID))
                        {
                            Camera camera = (Camera)dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, cam.CamUID);
                            if (camera != null)
                            {
                                Recorder rec = dataCenter.SelectItem(CHANNEL_TYPE.RECORDER, camera.ParentUuid) as Recorder;
                                if (rec != null && (rec.RecorderType == RECORDER_TYPE.DIGITAL || rec.RecorderType == RECORDER_TYPE.ANALOG || rec.RecorderType == RECORDER_TYPE.SIP))
                                {
                                    int openIndex = cam.Name.IndexOf("(");
                                    int closeIndex = cam.Name.IndexOf(")");
                                    sData = cam.Name.Substring(openIndex + 1, closeIndex - openIndex - 1);
                                    isExistVA = true;
                                }
                            }
                        }
                    }
                    // With value true, rows whose name contains the key get bit 8 enabled as an
                    // alarm if their IsAlarm is set, and disabled otherwise.
                    if (isExistVA)
                    {
                        foreach (CameraGridItem camItem in CameraItemCollection)
                        {
                            if (camItem.IsAlarm)
                            {
                                if (camItem.Name.Contains(sData))
                                    camItem.SetAlarmEventEnable(8UL);
                            }
                            else
                            {
                                if (camItem.Name.Contains(sData))
                                    camItem.SetEventDisble(8UL);
                            }
                        }
                    }
                }
                else
                {
                    // With value false, every row whose name contains the key gets bit 8 enabled
                    // again. If the given camera has no record, the method ends without changes.
                    bool isExistVA = false;
                    string sData = null;
                    foreach (CameraGridItem camItem in CameraItemCollection)
                    {
                        if (camItem.CamUID.Equals(CamUID))
                        {
                            Camera camera = null;
                            if ((camera = (Camera)dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, camItem.CamUID)) == null)
                            {
                                return;
                            }
                            Recorder rec = dataCenter.SelectItem(CHANNEL_TYPE.RECORDER, camera.ParentUuid) as Recorder;
                            if (rec != null && (rec.RecorderType == RECORDER_TYPE.DIGITAL || rec.RecorderType == RECORDER_TYPE.ANALOG || rec.RecorderType == RECORDER_TYPE.SIP))
                            {
                                int openIndex = camItem.Name.IndexOf("(");
                                int closeIndex = camItem.Name.IndexOf(")");
                                sData = camItem.Name.Substring(openIndex + 1, closeIndex - openIndex - 1);
                                isExistVA = true;
                            }
                        }
                    }
                    if (isExistVA)
                    {
                        foreach (CameraGridItem camItem in CameraItemCollection)
                        {
                            if (camItem.Name.Contains(sData))
                                camItem.SetAlarmEventEnable(8UL);
                        }
                    }
                }
            }
        }
        #endregion
        #region Grid Datacolumn CheckBox CheckEvent
        /// <summary>
        /// A Checked event from a cell that is not in edit mode is marked handled and ignored. For
        /// a real edit, the layout row is marked as having settings. The row item is then found
        /// through the visual tree, and a check in the IsAlarm column runs DEviceAlarmChanged for
        /// that camera.
        /// </summary>
        private void OnChecked(object sender, RoutedEventArgs e)
        {
            if (sender == null)
                return;
            if (((DataGridCell)sender).IsEditing == false)
            {
                e.Handled = true;
            }
            else
            {
                MonitorLayoutGridItem selectedML = (MonitorLayoutGridItem)MLDataGrid.SelectedItem;
                if (selectedML != null)
                {
                    selectedML.IsSelected = true;

                    DependencyObject dep = sender as DependencyObject;
                    CameraGridItem item = null;
                    if (dep != null)
                    {
                        // Walks up from the cell until it reaches the DataGridRow that holds the
                        // camera item.
                        while (!(dep is DataGridRow))
                        {
                            dep = VisualTreeHelper.GetParent(dep);
                        }
                        item = ((DataGridRow)dep).Item as CameraGridItem;
                    }

                    DataGridCell cell = sender as DataGridCell;

                    // Only the column sorted by IsAlarm triggers the alarm rule.
                    if(cell.Column.SortMemberPath=="IsAlarm")
                    {
                        if (selectedML.MLInfo.Uuid == Guid.Empty)
                        {
                            MonitorTile videoWall;
                            videoWall = ucSpread.GetSelectedMonitorTileTag();
                        }
                        if(item!=null)
                        { 
                            DEviceAlarmChanged(true, selectedML.MLInfo.Uuid, item.CamUID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of OnChecked for unchecking. An uncheck in the IsAlarm column runs
        /// DEviceAlarmChanged with false for that camera.
        /// </summary>
        private void OnUnChecked(object sender, RoutedEventArgs e)
        {
            if (((DataGridCell)sender).IsEditing == false)
            {
                e.Handled = true;
            }
            else
            {
                MonitorLayoutGridItem selectedML = (MonitorLayoutGridItem)MLDataGrid.SelectedItem;
                if (selectedML != null)
                {
                    bool isAllUnchecked = false;
                    foreach (CameraGridItem item in CameraItemCollection)
                    {
                        if ((item.GetEventFlag() != 0))
                        {
                            isAllUnchecked = true;
                            break;
                        }
                    }
                    // isAllUnchecked is true when any row still has a non-zero flag, so the layout
                    // stays marked in that case and is unmarked only when every flag is 0.
                    selectedML.IsSelected = isAllUnchecked;

                    DependencyObject dep = sender as DependencyObject;
                    CameraGridItem rowItem = null;
                    if (dep != null)
                    {
                        while (dep != null && !(dep is DataGridRow))
                        {
                            dep = VisualTreeHelper.GetParent(dep);
                        }
                        if (dep != null)
                        {
                            rowItem = ((DataGridRow)dep).Item as CameraGridItem;
                        }
                    }

                    DataGridCell cell = sender as DataGridCell;

                    if (cell.Column.SortMemberPath == "IsAlarm")
                    {
                        DEviceAlarmChanged(false, selectedML.MLInfo.Uuid, rowItem.CamUID);
                    }
                }
            }
        }
        #endregion

        #region LayoutMonitorMapping Event Handlers
        /// <summary>
        /// Starts the selected spot on the wall by requesting SPOT mode with the spot's Uuid. A
        /// wall already in another mode is refused with a message naming that mode. The
        /// monitor-sequence case uses a fixed label instead of a language key.
        /// </summary>
        private void Button_PlayMonitorSpot_Click(object sender, RoutedEventArgs e)
        {
            Language language = CommonLib.Language.GetInstance();
            var selectedNode = (MonitorSpotNodeItem)MonitorSpotTree.SelectedItem;

            if (m_selectedWall != null)
            {
                // The wall's current mode comes from the system manager; any mode except NORMAL
                // blocks the start.
                WALLMODE mode = systemManager.SVMC_GetWallMode(m_selectedWall.wallDevice.Uuid);
                if (mode != WALLMODE.NORMAL)
                {
                    string msg = language.GetText("IDS_SVM_MSG_ERR_WALLMODE_OPERATING") + Environment.NewLine;
                    if (mode == WALLMODE.SEQUENSE)
                    {
                        msg += "[" + language.GetText("IDS_SVM_WALL_SEQUENCE") + "]";
                    }
                    else if (mode == WALLMODE.WALL_MONITOR_SEQUENCE)
                    {
                        msg += "[모니터 시퀀스]";
                    }
                    else if (mode == WALLMODE.WINDOW)
                    {
                        msg += "[" + language.GetText("IDS_SVM_WALL_SPOT") + "]";
                    }
                    else if (mode == WALLMODE.SPOT)
                    {
                        msg += "[" + language.GetText("IDS_SVM_MONITOR_SPOT") + "]";
                    }
                    else if (mode == WALLMODE.TILESPOT)
                    {
                        msg += "[" + language.GetText("IDS_SVM_TILE_SPOT") + "]";
                    }
                    else if (mode == WALLMODE.WALLLAYOUT)
                    {
                        msg += "[" + language.GetText("IDS_SVM_WALLLAYOUT_VIEWER") + "]";
                    }
                    else
                    {
                        msg += "[" + language.GetText("IDS_SVM_ERROR_UNKNOWN") + "]";
                    }
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.REGI_DEVICE, msg, this);
                    return;
                }

                if (selectedNode != null)
                {
                    // Starts the spot on the wall; the return value of SVMC_SetWallMode is not
                    // checked here.
                    systemManager.SVMC_SetWallMode(m_selectedWall.wallDevice.ParentUuid, m_selectedWall.wallDevice.Uuid, WALLMODE.SPOT, selectedNode.MSpotInfo.Uuid);
                }
                else
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.REGI_DEVICE, language.GetText("IDS_SVM_MSG_PLEASE_SELECT_MONITORSPOT"), this);
                }
            }
        }
        #endregion

        /// <summary>
        /// Reruns the search only when the box becomes blank, which restores the full lists; a
        /// non-empty search waits for Enter.
        /// </summary>
        private void textboxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            string searchText = textboxSearch.Text;
            if (searchText.Trim() == string.Empty)
            {
                SearchEngine();
            }
        }
        private void textboxSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the search for any text, including non-empty text that TextChanged does
            // not act on.
            if (e.Key == Key.Return)
            {
                SearchEngine();
            }
        }
        /// <summary>
        /// Applies the search text and ordering to the camera grid, the alarm grid and the device
        /// tree. The camera grid is filtered by CameraSearchPredicate; the alarm grid is only
        /// sorted. Index 0 of comboboxDevice1 sorts by Name, and any other index sorts the grids by
        /// CamUID and the tree by CreateTime. A checked toggle means ascending order.
        /// </summary>
        private void SearchEngine()
        {
            string searchText = textboxSearch.Text;
            if(searchText.Trim()=="")
            {
                // A blank term removes the filter rather than applying a predicate.
                CameraDataGrid.Items.Filter = null;
            }
            else
            {
                CameraDataGrid.Items.Filter = CameraSearchPredicate;
            }

            // Existing sort descriptions are cleared first, so each run leaves exactly one sort
            // key per control. Sorting is skipped entirely while OrderToggleButton is null.
            CameraDataGrid.Items.SortDescriptions.Clear();
            CameraAlarmDataGrid.Items.SortDescriptions.Clear();
            ExternalDeviceTree.Items.SortDescriptions.Clear();

            if (OrderToggleButton != null)
            {
                if (comboboxDevice1.SelectedIndex == 0)
                {

                    CameraDataGrid.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Name", OrderToggleButton.IsChecked == true ? ListSortDirection.Ascending : ListSortDirection.Descending));
                    CameraAlarmDataGrid.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Name", OrderToggleButton.IsChecked == true ? ListSortDirection.Ascending : ListSortDirection.Descending));
                    ExternalDeviceTree.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Name", OrderToggleButton.IsChecked == true ? ListSortDirection.Ascending : ListSortDirection.Descending));
                }
                else
                {

                    CameraDataGrid.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("CamUID", OrderToggleButton.IsChecked == true ? ListSortDirection.Ascending : ListSortDirection.Descending));
                    CameraAlarmDataGrid.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("CamUID", OrderToggleButton.IsChecked == true ? ListSortDirection.Ascending : ListSortDirection.Descending));
                    ExternalDeviceTree.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("CreateTime", OrderToggleButton.IsChecked == true ? ListSortDirection.Ascending : ListSortDirection.Descending));
                }
            }
            
            CameraDataGrid.Items.Refresh();
            CameraAlarmDataGrid.Items.Refresh();
            ExternalDeviceTree.Items.Refresh();

            // Each recorder node has its children re-sorted with the same key and then filtered. A
            // matching recorder name (without IP, case-insensitive) shows the recorder and all its
            // children. Otherwise each child is shown only if it matches itself. Searching "lobby"
            // under NVR1 with children Lobby Cam and Gate hides Gate and keeps NVR1 and Lobby Cam.
            foreach (UnitModel site in ExternalDeviceTree.Items)
            {
                if (OrderToggleButton != null)
                {
                    if (comboboxDevice1.SelectedIndex == 0)
                    {
                        // Children are re-sorted by replacing the Children collection with a new
                        // ordered one.
                        site.Children = OrderToggleButton.IsChecked==true? site.Children.OrderBy(f => ((UnitModel)f).Name).ToObservableCollection() : site.Children.OrderByDescending(f => ((UnitModel)f).Name).ToObservableCollection();
                    }
                    else
                    {
                        site.Children = OrderToggleButton.IsChecked==true? site.Children.OrderBy(f => ((UnitModel)f).CreateTime).ToObservableCollection() : site.Children.OrderByDescending(f => ((UnitModel)f).CreateTime).ToObservableCollection();
                    }
                }
                if(!site.NameWithoutIP.ToLower().Contains(textboxSearch.Text.ToLower()))
                {
                    bool bFiltered = true;
                    foreach(EnhancedTreeViewItem item in site.Children)
                    {
                        UnitModel device = (UnitModel)item;
                        if(!device.NameWithoutIP.ToLower().Contains(textboxSearch.Text.ToLower()))
                        {
                            device.SearchFiltered = true;
                        }
                        else
                        {
                            device.SearchFiltered = false;
                            bFiltered = false;
                        }
                    }
                    // The recorder is hidden only when none of its children matched.
                    site.SearchFiltered = bFiltered;
                }
                else
                {
                    site.SearchFiltered = false;
                    foreach (EnhancedTreeViewItem item in site.Children)
                    {
                        UnitModel device = (UnitModel)item;
                        device.SearchFiltered = false;
                    }
                }
            }
            // Row numbers are reassigned 1, 2, 3 in the order the grids now show, after filtering
            // and sorting.
            uint i = 1;
            foreach (var item in CameraDataGrid.Items)
            {
                (item as CameraGridItem).Number = i++;
            }
            i = 1;
            foreach (var item in CameraAlarmDataGrid.Items)
            {
                (item as CameraGridItem).Number = i++;
            }
        }
        /// <summary>
        /// Case-insensitive substring test on the trimmed name, with a null name treated as empty.
        /// A blank search term matches every row because IndexOf of an empty string returns 0.
        /// Items that are not camera rows are rejected.
        /// </summary>
        public bool CameraSearchPredicate(object obj)
        {
            var camera = obj as CameraGridItem;
            if (camera != null)
            {
                if ((camera.Name ?? "").ToLower().Trim().IndexOf(textboxSearch.Text.ToLower().Trim()) == -1)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Caps the spot name at 64 characters: a 70-character paste shows the alert and keeps the
        /// first 64. Setting Text raises this handler again, but the length is then 64 and nothing
        /// more happens.
        /// </summary>
        private void txtSpotName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtSpotName.Text.Length > 64)
            {
                Language language = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.REGI_DEVICE, language.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                txtSpotName.Text = txtSpotName.Text.Substring(0, 64);
            }
        }

        /// <summary>
        /// Applies the same 64-character cap and alert to the description.
        /// </summary>
        private void txtDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtDescription.Text.Length > 64)
            {
                Language language = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.REGI_DEVICE, language.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                txtDescription.Text = txtDescription.Text.Substring(0, 64);
            }
        }
        /// <summary>
        /// Walks up the visual tree one parent at a time until it meets a Window. It returns null
        /// when the chain ends first, for example before the control is attached to a window.
        /// </summary>
        private Window FindParentWindow(DependencyObject child)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            if (parent == null) return null;

            Window parentWindow = parent as Window;
            if (parentWindow != null)
            {
                return parentWindow;
            }
            return FindParentWindow(parent);
        }
        /// <summary>
        /// Resizes the spreadsheet with zero rows and columns, the same call made on InitSpread.
        /// </summary>
        private void gridSpreadSheet_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ucSpread.MakeWallLayoutSize(0,0);
        }

        /// <summary>
        /// Sets every camera row's flag to 0 on screen only. The entries leave CurrentSpotEventList
        /// at the next UpdateCurrentSpotEventList, because zero flags are not added back.
        /// </summary>
        private void Button_EventClear_Click(object sender, RoutedEventArgs e)
        {
            foreach (CameraGridItem item in CameraItemCollection)
            {
                item.SetEventFlag(0);
            }
        }

        /// <summary>
        /// Changing the sort key or the direction reruns SearchEngine, which reads both controls.
        /// </summary>
        private void comboboxDevice1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SearchEngine();
        }

        private void OrderToggleButton_Click(object sender, RoutedEventArgs e)
        {
            SearchEngine();
        }

        private void CameraDataGrid_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }
        #region ExternalEventInput Tree
        /// <summary>
        /// Rebuilds the external device tree from every device unit and reapplies search and sort.
        /// Cameras whose Capability has its lowest bit set are dropped first; siteList is the same
        /// list object, so they are gone from it too. The elapsed time goes to the debug log in
        /// seconds: Ticks count 100 ns, so 2,500,000 ticks print 0.25.
        /// </summary>
        public void RefreshExternalDeviceTree()
        {
            long start = System.DateTime.Now.Ticks;

            // The list returned by SelectAllDeviceUnitList is changed in place by the RemoveAll
            // below.
            List<BaseUnit> lstUnits = dataCenter.SelectAllDeviceUnitList();
            var siteList = lstUnits;
            List<System.Type> typeFilter = new List<System.Type> { typeof(CommonLib.Channels.Site), typeof(Recorder), typeof(Camera), typeof(Sensor), typeof(CommonLib.Channels.Relay) };
            lstUnits.RemoveAll(x => x.ChannelType == CHANNEL_TYPE.CAMERA && ((long)x.Capability & 1L) == 1L);
            ExternalDevices.Clear();
            ExternalDevices = SortUnitListAsUnitModel(siteList, typeFilter);
            SearchEngine();

            long interval = System.DateTime.Now.Ticks;
            LogLib.LogManager.OutputDebugString("VMM.LayoutManagement.RefreshCameraTreeView()-!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!카메라 트리 그리는데 걸린 시간은? " + ((interval - start) / 10000000.0) + "초");
        }
        /// <summary>
        /// Builds the tree from units whose exact type is in typeFilter, wrapped as UnitModel and
        /// ranked Site 1, Recorder 2, and Camera, Sensor or Relay 3. The query's orderby is a new
        /// stable sort after the ParentUuid ordering, so within one rank the ParentUuid order
        /// remains. Recorders are added straight into ExternalDevices as roots, and that same
        /// collection is returned.
        /// </summary>
        public ObservableCollection<EnhancedTreeViewItem> SortUnitListAsUnitModel(IEnumerable<BaseObj> units,
            List<System.Type> typeFilter)
        {
            units = units.OrderBy(x => x.ParentUuid);

            var result = from e in units
                         where typeFilter.Exists(t => t == ((BaseUnit)e).GetType())
                         orderby e.GetType() == typeof(Site) ? 1 : e.GetType() == typeof(Recorder) ? 2 : (e.GetType() == typeof(Camera) || e.GetType() == typeof(Sensor) || e.GetType() == typeof(CommonLib.Channels.Relay)) ? 3 : 4
                         select new UnitModel((BaseUnit)e);

            var unitModels = result.ToList();
            #region Camera-Site-Device Tree 완성
            // All four lookup tables are emptied before the rebuild.
            _siteDictionary.Clear();
            _cameraToDevice.Clear();
            _siteToDevices.Clear();
            _allCameraDictionary.Clear();

            Dictionary<Guid, UnitModel> recorderDictionary = new Dictionary<Guid, UnitModel>();
            Dictionary<Guid, UnitModel> nonRecorderModelDictionary = new Dictionary<Guid, UnitModel>();
            //모든 레코더 먼저 
            foreach (UnitModel model in unitModels)
            {
                // Recorders become collapsed roots, with one dictionary entry per Uuid.
                if (model.UnitType == typeof(Recorder))
                {
                    model.IsExpand = false;
                    ExternalDevices.Add(model);
                    if (!recorderDictionary.ContainsKey(model.Uuid))
                    {
                        recorderDictionary.Add(model.Uuid, model);
                    }
                }
                else
                {
                    if (!nonRecorderModelDictionary.ContainsKey(model.Uuid))
                    {
                        nonRecorderModelDictionary.Add(model.Uuid, model);
                    }
                }
            }
            // Non-recorders are attached under the recorder whose Uuid equals their ParentUuid.
            // Any other unit, including sites and units whose parent is not a recorder, stays out
            // of the tree. Relays are attached only if they are ALARM_RELAY, and if a relay's
            // record cannot be found, the method returns null at once.
            foreach (KeyValuePair<Guid, UnitModel> childModelItem in nonRecorderModelDictionary)
            {
                if (childModelItem.Value.UnitType == typeof (Relay))
                {
                    var relayinfo = dataCenter.SelectItem(CHANNEL_TYPE.RELAY, childModelItem.Key) as Relay;
                    if (relayinfo == null)
                        return null;
                    if (relayinfo.ChannelSubType != CHANNEL_SUB_TYPE.ALARM_RELAY)
                        continue;
                }
                if (!_allCameraDictionary.ContainsKey(childModelItem.Key))
                {
                    if (nonRecorderModelDictionary.ContainsKey(childModelItem.Key))
                    {
                        UnitModel model = nonRecorderModelDictionary[childModelItem.Key];
                        UnitModel parentModel;
                        recorderDictionary.TryGetValue(model.ParentUuid, out parentModel);

                        if(parentModel == null && recorderDictionary.ContainsKey(model.ParentUuid))
                        {
                            parentModel = new UnitModel(recorderDictionary[model.ParentUuid].Unit);
                            parentModel.IsExpand = false;
                        }

                        if (parentModel != null)
                        {
                            // AddChild is called with false, and the attached unit is also
                            // recorded in _allCameraDictionary.
                            parentModel.AddChild(model, false);
                            _allCameraDictionary.Add(model.Uuid, model);
                        }
                    }
                }
            }
            #endregion
            return ExternalDevices;
        }
        /// <summary>
        /// Runs when another device is picked. The previous device's checklist is flushed first,
        /// while nBeforeSelectedDevice still names it. The checklist is then rebuilt for the new
        /// device from the data center's event table, keeping only entries with m_bEventAction.
        /// Recorders and other types offer no event types. SetInputDeviceEventType then restores
        /// the check states.
        /// </summary>
        private void ExternalDeviceTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            UpdateCurrentSpotEventList();
            lstInputDeviceEvenType.Clear();
            var selectedItem = ExternalDeviceTree.SelectedItem as UnitModel;

            // The event table is fetched before the null check below.
            EventTable _evtTable = dataCenter.GetEventTable();

            // With nothing selected, the list stays empty and nBeforeSelectedDevice keeps the old
            // device.
            if (selectedItem == null)
                return;

            // The new device becomes the pending one only after the old one has been flushed
            // above.
            nBeforeSelectedDevice = selectedItem.Unit.Uuid;
            if (selectedItem.UnitType == typeof(Sensor))
            {
                Sensor sensor = (Sensor)selectedItem.Unit;
                // Each listed sensor sub-type reads the event table list for its own unit type;
                // any other sub-type falls back to the generic sensor list.
                if (sensor.ChannelSubType == CHANNEL_SUB_TYPE.SENSOR_VAS)
                {
                    List<EventInfo> evtInfoCollection = _evtTable.GetList(UNIT_TYPE.UNIT_VA_SVR);
                    foreach (EventInfo item in evtInfoCollection)
                    {
                        EventInfo eventInfo = item;
                        if (eventInfo.m_bEventAction)
                        {
                            EventTypeTreeItemModel evtTreeModel = new EventTypeTreeItemModel(eventInfo.m_nLogType, 0);
                            lstInputDeviceEvenType.Add(evtTreeModel);
                            evtTreeModel.eventTypeTreeItemChecked += item_eventTypeTreeItemChecked;
                        }
                    }
                }
                else if (sensor.ChannelSubType == CHANNEL_SUB_TYPE.SENSOR_AF)
                {
                    List<EventInfo> evtInfoCollection = _evtTable.GetList(UNIT_TYPE.UNIT_AUDIO_SERVER);
                    foreach (EventInfo item in evtInfoCollection)
                    {
                        EventInfo eventInfo = item;
                        if (eventInfo.m_bEventAction)
                        {
                            EventTypeTreeItemModel evtTreeModel = new EventTypeTreeItemModel(eventInfo.m_nLogType, 0);
                            lstInputDeviceEvenType.Add(evtTreeModel);
                            evtTreeModel.eventTypeTreeItemChecked += item_eventTypeTreeItemChecked;
                        }
                    }
                }
                else if (sensor.ChannelSubType == CHANNEL_SUB_TYPE.SENSOR_ALARM_BOX)
                {
                    List<EventInfo> evtInfoCollection = _evtTable.GetList(UNIT_TYPE.UNIT_233_SERVER);
                    foreach (EventInfo item in evtInfoCollection)
                    {
                        EventInfo eventInfo = item;
                        if (eventInfo.m_bEventAction)
                        {
                            EventTypeTreeItemModel evtTreeModel = new EventTypeTreeItemModel(eventInfo.m_nLogType, 0);
                            lstInputDeviceEvenType.Add(evtTreeModel);
                            evtTreeModel.eventTypeTreeItemChecked += item_eventTypeTreeItemChecked;
                        }
                    }
                }
                else
                {
                    List<EventInfo> evtInfoCollection = _evtTable.GetList(UNIT_TYPE.UNIT_SENSOR);
                    foreach (EventInfo item in evtInfoCollection)
                    {
                        EventInfo eventInfo = item;
                        if (eventInfo.m_bEventAction)
                        {
                            EventTypeTreeItemModel evtTreeModel = new EventTypeTreeItemModel(eventInfo.m_nLogType, 0);
                            lstInputDeviceEvenType.Add(evtTreeModel);
                            evtTreeModel.eventTypeTreeItemChecked += item_eventTypeTreeItemChecked;
                        }
                    }
                }
            }
            else if (selectedItem.UnitType == typeof(Relay))
            {
                Relay relay = (Relay)selectedItem.Unit;
                // Only ALARM_RELAY relays offer event types; other relays leave the list empty.
                if (relay.ChannelSubType == CHANNEL_SUB_TYPE.ALARM_RELAY)
                {
                    List<EventInfo> evtInfoCollection = _evtTable.GetList(UNIT_TYPE.UNIT_ALARM_CONTROLLER);
                    foreach (EventInfo item in evtInfoCollection)
                    {
                        EventInfo eventInfo = item;
                        if (eventInfo.m_bEventAction)
                        {
                            EventTypeTreeItemModel evtTreeModel = new EventTypeTreeItemModel(eventInfo.m_nLogType, 0);
                            LstInputDeviceEvenType.Add(evtTreeModel);
                            evtTreeModel.eventTypeTreeItemChecked += item_eventTypeTreeItemChecked;
                        }
                    }
                }
            }
            else if (selectedItem.UnitType == typeof(Camera))
            {
                Camera camera = selectedItem.Unit as Camera;
                if (camera != null)
                {
                    var record = dataCenter.SelectItem(CHANNEL_TYPE.RECORDER, camera.ParentUuid) as Recorder;
                    List<EventInfo> evtInfoCollection = _evtTable.GetList(UNIT_TYPE.UNIT_CAMERA);
                    foreach (EventInfo item in evtInfoCollection)
                    {
                        EventInfo eventInfo = item;
                        if (eventInfo.m_bEventAction)
                        {
                            // Motion types depend on the parent recorder. Under a SIP recorder,
                            // MOTION_IVE_START is offered and MOTION_DETECTION_START is not; under
                            // any other recorder it is the reverse. With no recorder record, both
                            // are offered.
                            if (eventInfo.m_nLogType == LOG_TYPE.MOTION_IVE_START)
                            {
                                if (record != null && record.RecorderType != RECORDER_TYPE.SIP)
                                    continue;
                            }
                            else if (eventInfo.m_nLogType == LOG_TYPE.MOTION_DETECTION_START)
                            {
                                if (record != null && record.RecorderType == RECORDER_TYPE.SIP)
                                    continue;
                            }
                            EventTypeTreeItemModel evtTreeModel = new EventTypeTreeItemModel(eventInfo.m_nLogType, 0);
                            LstInputDeviceEvenType.Add(evtTreeModel);
                            evtTreeModel.eventTypeTreeItemChecked += item_eventTypeTreeItemChecked;
                        }
                    }
                }
            }

            SetInputDeviceEventType();
        }

        /// <summary>
        /// Keeps the spot event grid in step with one event type checkbox of the selected device.
        /// Checking marks the layout and adds a row numbered Count + 1, unless a row for this
        /// device and type already exists. Unchecking renumbers the other rows and removes this
        /// one: rows 1 A, 2 B, 3 C with B unchecked become A 1 and C 2.
        /// </summary>
        private void item_eventTypeTreeItemChecked(EventTypeTreeItemModel item)
        {
            MonitorLayoutGridItem selectedML = (MonitorLayoutGridItem)MLDataGrid.SelectedItem;
            UnitModel selectedDeviceModel = ExternalDeviceTree.SelectedItem as UnitModel;

            if (selectedML == null || selectedDeviceModel == null)
                return;

            if (item.IsChecked)
            {
                selectedML.IsSelected = true;
                // Matched by device Uuid and log type, so checking a type that already has a row
                // adds nothing.
                SpotEventGridItem eventitem = SpotEventItemCollection.FirstOrDefault(x => x.m_EventSenderUuid == selectedDeviceModel.Uuid && x.m_nEventFlag == item.LogType);
                if (eventitem == null)
                {
                    SpotEventItemCollection.Add(new SpotEventGridItem((uint)(SpotEventItemCollection.Count + 1), selectedDeviceModel.Name, item.Text, selectedDeviceModel.Uuid, item.LogType, ""));
                }
            }
            else
            {
                // dcName is any entry in this layout from a different sender. Its presence, or any
                // type still checked, keeps the layout marked.
                var dcName = CurrentSpotEventList.Find(spotevent => spotevent.m_MonitorLayoutUuid == selectedML.MLInfo.Uuid && spotevent.m_EventSenderUuid != selectedDeviceModel.Uuid);

                bool isAllUnCheck = false;

                foreach (EventTypeTreeItemModel model in LstInputDeviceEvenType)
                {
                    if (model.IsChecked)
                    {
                        isAllUnCheck = true;
                        break;
                    }
                }

                if (dcName != null || isAllUnCheck)
                {
                    selectedML.IsSelected = true;
                }
                else
                {
                    selectedML.IsSelected = false;
                }

                uint i = 1;
                SpotEventGridItem spotItem = null;

                foreach (SpotEventGridItem spotEventItem in SpotEventItemCollection)
                {
                    if (spotEventItem.m_EventSenderUuid == selectedDeviceModel.Uuid && spotEventItem.m_nEventFlag == item.LogType)
                    {
                        spotItem = spotEventItem;
                    }
                    else
                    {
                        spotEventItem.Number = i++;
                    }
                }
                if (spotItem != null)
                {
                    SpotEventItemCollection.Remove(spotItem);
                }
            }
        }

        #region Tree Control
        /// <summary>
        /// Restores the checklist for the selected device, pruning vanished senders first. A device
        /// entry whose flag equals an offered type is checked when it belongs to the selected
        /// layout. When it belongs to another layout, that checkbox is disabled instead. With (L1,
        /// D, T1) and (L2, D, T2) and L1 selected, T1 is checked and T2 is locked.
        /// </summary>
        private void SetInputDeviceEventType()
        {
            UnitModel selectedDeviceModel = ExternalDeviceTree.SelectedItem as UnitModel;

            if (selectedDeviceModel == null)
                return;

            MonitorSpotNodeItem selectedSpot = (MonitorSpotNodeItem)MonitorSpotTree.SelectedItem;

            if (selectedSpot == null)
                return;

            // Assigning the node's list here means later edits to CurrentSpotEventList change the
            // node's list directly.
            CurrentSpotEventList = selectedSpot.MSpotInfo.m_lstMonitorSpotEvent;

            //존재하지 않는 이벤트 소스 제거
            CheckEventSenderExist();

            MonitorLayoutGridItem selectedML = (MonitorLayoutGridItem)MLDataGrid.SelectedItem;

            // Only entries whose sender is the selected device are examined.
            for (int i = 0; i < CurrentSpotEventList.Count; i++)
            {
                if (CurrentSpotEventList[i].m_EventSenderUuid == selectedDeviceModel.Uuid)
                {

                    foreach (EventTypeTreeItemModel eventtype in LstInputDeviceEvenType)
                    {

                        if (CurrentSpotEventList[i].m_nEventSenderType == SPOT_EVENT_SENDER_TYPE.DEVICE && CurrentSpotEventList[i].m_nEventFlag == (uint)(int)eventtype.LogType)
                        {
                            if (CurrentSpotEventList[i].m_MonitorLayoutUuid == selectedML.MLInfo.Uuid)
                            {
                                eventtype.IsChecked = true;
                            }
                            else
                            {
                                eventtype.IsCheckBoxEnabled = false;
                            }
                        }
                    }
                }
            }
        }

        private void EventTypeTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
        }
        #endregion
        #endregion

        /// <summary>
        /// Deletes one spot event row. If the row's device is the one selected in the tree, the
        /// method only unchecks the matching event type and returns, without touching the grid or
        /// CurrentSpotEventList here. Otherwise it removes the first entry with the same sender and
        /// flag, whatever its layout. It then renumbers the other rows from 1 and removes the row.
        /// </summary>
        private void btn_EvtItemDelete_Click(object sender, RoutedEventArgs e)
        {
            Button delItemBtn = sender as Button;
            ContentPresenter evtItemUCContentPre = delItemBtn.TemplatedParent as ContentPresenter;
            SpotEventGridItem deleteItem = evtItemUCContentPre.Content as SpotEventGridItem;

            var selectedDeviceModel = ExternalDeviceTree.SelectedItem as UnitModel;


            // The row item is reached through the delete button's TemplatedParent, a
            // ContentPresenter whose Content is the row.
            if (selectedDeviceModel != null && selectedDeviceModel.Uuid == deleteItem.m_EventSenderUuid)
            {
                var eventtype = LstInputDeviceEvenType.FirstOrDefault(x => x.LogType == deleteItem.m_nEventFlag);
                if (eventtype != null)
                {
                    eventtype.IsChecked = false;
                }
                return;
            }

            var dcName = CurrentSpotEventList.Find(evt => evt.m_EventSenderUuid == deleteItem.m_EventSenderUuid && evt.m_nEventFlag == (uint)(int)deleteItem.m_nEventFlag);
            if (dcName != null)
            {
                CurrentSpotEventList.Remove(dcName);
            }

            uint i = 1;
            foreach (SpotEventGridItem item in SpotEventItemCollection)
            {
                if (item != deleteItem)
                {
                    item.Number = i++;
                }
            }

            SpotEventItemCollection.Remove(deleteItem);

            // When the last row is removed, the layout row is no longer marked.
            if (SpotEventItemCollection.Count == 0 && MLDataGrid.SelectedItem != null)
            {
                MonitorLayoutGridItem selectedML = (MonitorLayoutGridItem)MLDataGrid.SelectedItem;
                selectedML.IsSelected = false;
            }
        }
    }
}
