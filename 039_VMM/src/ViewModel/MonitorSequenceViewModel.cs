/*
 * Backs a monitor-sequence editor for one video wall. It keeps three bound collections in step
 * with the data center: the wall's sequences, the layouts that can be chosen, and a fixed grid of
 * 100 step rows for the selected sequence. OnRefreshCommand registers OnEvent and OnResponse with
 * the data center and rebuilds both lists for the wall the data center reports as selected. After
 * that, add, delete and update events patch the lists in place, and add replies append new
 * sequences already marked selected. Selecting a sequence fills the step rows from its items.
 * Apply writes the rows back into the sequence's unit and sends it through the system manager, and
 * Remove deletes the sequence; both first offer to switch the wall to normal mode when its current
 * monitor-sequence wall mode refers to that sequence. Delete and modify replies add a localized
 * entry to the shared log list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Unity;
using DllDataMan;
using VMM.Model;
using VMM.Common;
using CommonLib.Channels;
using CommonLib;
using System.Threading;
using CommonCustomControlLib;
using LogLib;

namespace VMM.ViewModel
{
    /// <summary>
    /// The class needs App.UnityContainer to resolve IDataCenter and ISystemManager, and it gets
    /// data-center traffic through the handlers that OnRefreshCommand registers.
    /// </summary>
    class MonitorSequenceViewModel : VMM.Common.ViewModelBase
    {
        /// <summary>
        /// Signature of the static eventOccured event, which passes execute requests from the data
        /// center on to its subscribers.
        /// </summary>
        public delegate void MonitorSequenceViewModelEvtHandler(
            object sender,
            MonitorSequenceViewModelEvtArg args);
        /// <summary>
        /// Number of step rows that OnSequenceChanged builds for a selected sequence. Rows are
        /// numbered 1 to 100, and a row's Index becomes the item's order on Apply, so a stored item
        /// whose order is outside 1 to 100 is never shown.
        /// </summary>
        private const int MAX_LAYOUTLIST = 100;
        private readonly IDataCenter dataCenter;
        private readonly ISystemManager systemManager;

        private ObservableCollection<MonitorLayoutSequenceModel> _monitorLayoutSequences;
        /// <summary>
        /// Sequences of the selected wall, kept in CreateTime order. Add and refresh replace the
        /// whole collection with a sorted copy, so the setter raises a change notification and
        /// bindings must follow the property rather than keep the old instance.
        /// </summary>
        public ObservableCollection<MonitorLayoutSequenceModel> MonitorLayoutSequences
        {
            get
            {
                if(_monitorLayoutSequences == null)
                {
                    _monitorLayoutSequences = new ObservableCollection<MonitorLayoutSequenceModel>();
                }
                return _monitorLayoutSequences;
            }
            set
            {
                _monitorLayoutSequences = value;
                OnPropertyChanged("MonitorLayoutSequences");
            }
        }

        private ObservableCollection<MonitorLayoutSequenceItemModel> _selectedItems;
        /// <summary>
        /// One editable row per step of the selected sequence. OnSequenceChanged disposes and
        /// refills it whenever SelectedSequence is set, and OnApplyCommand reads it back.
        /// </summary>
        public ObservableCollection<MonitorLayoutSequenceItemModel> SelectedItems
        {
            get
            {
                if(_selectedItems == null)
                {
                    _selectedItems = new ObservableCollection<MonitorLayoutSequenceItemModel>();
                }
                return _selectedItems;
            }
            set
            {
                _selectedItems = value;
                OnPropertyChanged("SelectedItems");
            }
        }

        private ObservableCollection<MonitorLayoutItemModel> _monitorLayouts;
        /// <summary>
        /// Layouts offered in each step row. After a refresh, the first entry is a model built from
        /// null, followed by the layouts that are not video-wall layouts, sorted by name.
        /// </summary>
        public ObservableCollection<MonitorLayoutItemModel> MonitorLayouts
        {
            get
            {
                if(_monitorLayouts == null)
                {
                    _monitorLayouts = new ObservableCollection<MonitorLayoutItemModel>();
                }
                return _monitorLayouts;
            }
            set
            {
                _monitorLayouts = value;
                OnPropertyChanged("MonitorLayouts");
            }
        }

        private MonitorLayoutSequenceModel _selectedSequence;
        public MonitorLayoutSequenceModel SelectedSequence
        {
            get
            {
                return _selectedSequence;
            }
            // Any assignment, including the same value or null, rebuilds the step rows through
            // OnSequenceChanged after the change notification is raised.
            set
            {
                _selectedSequence = value;
                OnPropertyChanged("SelectedSequence");
                OnSequenceChanged();
            }
        }

        /// <summary>
        /// Eighteen nullable values from 10 to 180 in steps of 10.
        /// </summary>
        public static readonly int?[] DURATIONS = new int?[]{
            10, 20, 30, 40, 50, 60, 70, 80, 90, 100,
            110, 120, 130, 140, 150, 160, 170, 180
        };

        /// <summary>
        /// Wall whose sequences are shown. It is set by OnRefreshCommand from the data center and
        /// used to filter incoming sequences and to address wall-mode changes. Remove and Apply use
        /// its Uuid whenever a sequence is selected, so a refresh must have set it first.
        /// </summary>
        private VideoWall selectedWall = null;

        public MonitorSequenceViewModel()
        {
            // Both services come from the application's Unity container, and construction throws
            // if either one cannot be resolved.
            dataCenter = App.UnityContainer.Resolve<IDataCenter>();
            systemManager = App.UnityContainer.Resolve<ISystemManager>();
        }

        /// <summary>
        /// Static, so every subscriber receives execute events raised by any instance. OnEvent
        /// raises it with the original EventObj wrapped in the argument.
        /// </summary>
        public static event MonitorSequenceViewModelEvtHandler eventOccured;

        /// <summary>
        /// Dispatches data-center events by command and sub-command. Wall-config events either
        /// rebind the wall or forward execute requests, and channel-manager add, delete and update
        /// events patch the sequence or layout list. Combinations that match no case fall through,
        /// and the method returns 0 in every case.
        /// </summary>
        public int OnEvent(EventObj EvtObj)
        {
            switch (EvtObj.m_nCommand)
            {
                case EVENT_TYPE.WALL_CONFIG_DATAMANAGER:
                    if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.WALL_CONFIG_MONITORSEQUENCE)
                    {
                        // The wall arrives as the first data item, but OnRefreshCommand then
                        // reassigns selectedWall from dataCenter.GetSelectedWall(), so the wall
                        // that ends up shown is the one the data center reports.
                        selectedWall = EvtObj.m_lstData.FirstOrDefault() as VideoWall;
                        OnRefreshCommand();
                    }
                    else if(EvtObj.m_nSubCommand == SUB_EVENT_TYPE.MONITOR_SEQUENCE_EXECUTE)
                    {
                        // Forwards the execute request to the static event's subscribers without
                        // handling it here.
                        eventOccured(this, new MonitorSequenceViewModelEvtArg(EvtObj));
                    }
                    break;
                case EVENT_TYPE.CHANNEL_MANAGER_ADD:
                    if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.CHANNEL_CONFIGURATIONMANAGER_MONITORSEQUENCE)
                    {
                        // Sequences announced by events come in unselected; only server replies
                        // mark the new entry selected.
                        OnAddMonitorSeq(EvtObj.m_lstData, false);
                    }
                    else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.CHANNEL_CONFIGURATIONMANAGER_LAYOUT)
                    {
                        OnAddLayout(EvtObj.m_lstData);
                    }
                    break;
                case EVENT_TYPE.CHANNEL_MANAGER_DELETE:
                    if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.CHANNEL_CONFIGURATIONMANAGER_MONITORSEQUENCE)
                    {
                        // Delete events carry only the id, which is taken from EvtObj.Uuid rather
                        // than from the data list.
                        OnDeleteMonitorSeq(EvtObj.Uuid);
                    }
                    else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.CHANNEL_CONFIGURATIONMANAGER_LAYOUT)
                    {
                        OnDeleteLayout(EvtObj.Uuid);
                    }
                    break;
                case EVENT_TYPE.CHANNEL_MANAGER_UPDATE:
                    if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.CHANNEL_CONFIGURATIONMANAGER_MONITORSEQUENCE)
                    {
                        OnUpdateMonitorSeq(EvtObj.m_lstData);
                    }
                    else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.CHANNEL_CONFIGURATIONMANAGER_LAYOUT)
                    {
                        OnUpdateLayout(EvtObj.m_lstData);
                    }
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Handles replies to requests sent through the system manager. Both add variants insert
        /// the new sequence and mark it selected. Delete and modify replies only write a log entry
        /// that names the sequence and its wall. Returns 0 in every case.
        /// </summary>
        public int OnResponse(RequestObj ResObj)
        {
            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.SVMS_REQ_MONITOR_SEQUENCE_ADD_W:
                    if(ResObj.m_nSubCommand == SUB_REQ_TYPE.SVMS_SUB_REQ_CONFIGURATION_MANAGER_MONITORSEQUENCE)
                    {
                        OnAddMonitorSeq(ResObj.m_lstData, true);
                    }
                    break;
                case REQ_TYPE.SVMS_REQ_MONITOR_SEQUENCE_ADD_S:
                    if (ResObj.m_nSubCommand == SUB_REQ_TYPE.SVMS_SUB_REQ_CONFIGURATION_MANAGER_MONITORSEQUENCE_ADD)
                    {
                        OnAddMonitorSeq(ResObj.m_lstData, true);
                    }
                    break;
                case REQ_TYPE.SVMC_REQ_MONITOR_SEQUENCE_DELETE:
                    if (ResObj.m_nSubCommand == SUB_REQ_TYPE.SVMS_SUB_REQ_CONFIGURATION_MANAGER_MONITORSEQUENCE)
                    {
                        // Only the first data item is read. Indexing an empty data list throws,
                        // and an item that is not a MonitorSequence skips logging.
                        MonitorSequence cfg = ResObj.m_lstData[0] as MonitorSequence;
                        Language lang = CommonLib.Language.GetInstance();
                        if(cfg!=null)
                        {
                            // The log entry needs the wall name, so the wall is looked up by the
                            // sequence's m_WallUuid; if no wall is found, nothing is logged.
                            VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.VIDEO_WALL, cfg.m_WallUuid) as VideoWall;
                            if (wall != null)
                            {
                                WriteLog(lang.GetText("IDS_SVM_MONITOR_SEQUENCE"),
                                    cfg.Name, lang.GetText("IDS_SVM_DELETE"), wall.Name);
                            }
                        }
                    }
                    break;
                case REQ_TYPE.SVMC_REQ_MONITOR_SEQUENCE_MODIFY:
                    if (ResObj.m_nSubCommand == SUB_REQ_TYPE.SVMS_SUB_REQ_CONFIGURATION_MANAGER_MONITORSEQUENCE)
                    {
                        // Same lookup as in the delete reply, logged with the save text instead of
                        // the delete text.
                        MonitorSequence cfg = ResObj.m_lstData[0] as MonitorSequence;
                        Language lang = CommonLib.Language.GetInstance();
                        if (cfg != null)
                        {
                            VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.VIDEO_WALL, cfg.m_WallUuid) as VideoWall;
                            if (wall != null)
                            {
                                WriteLog(lang.GetText("IDS_SVM_MONITOR_SEQUENCE"),
                                    cfg.Name, lang.GetText("IDS_SVM_SAVE"), wall.Name);
                            }
                        }
                    }
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Formats the current time with the culture named by Language, reads the log cap through
        /// CommUtil.GetRegValue, and inserts a new entry at the top of the shared ucLog list while
        /// holding its lock. Any exception is caught and written to the debug log file, so a failed
        /// log write never reaches the caller.
        /// </summary>
        public void WriteLog(string strType, string strItem, string strContents, string strWallDeviceName)
        {
            try
            {
                DateTime currentDateTime = DateTime.Now;
                Language lang = CommonLib.Language.GetInstance();

                string info = lang.GetCulture();
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(info);
                // The pattern gives the date, then the culture's AM/PM designator, then a 12-hour
                // time; under an English culture, 15:05:09 appears as "PM 03:05:09" after the
                // date.
                string strDate = DateTime.Now.ToString("yyyy-MM-dd tt hh:mm:ss", ci);
                int s_nLogListSize = 1000;

                // 1000 is both the initial value and the value passed as the default for the
                // SVM(VMM)\MaxLogCnt setting.
                CommUtil.GetRegValue("SVM(VMM)\\MaxLogCnt", ref s_nLogListSize, 1000);

                LogListData logdata = new LogListData(strWallDeviceName, strDate, strType, strItem, strContents);

                lock (ucLog.LogListDataCollectionLock)
                {
                    // The newest entry goes to index 0 and the oldest is dropped from the end.
                    // Only one entry is removed per call, so a list already above a lowered cap
                    // shrinks by one per call. For example, with a cap of 1000 and 1000 entries,
                    // the last entry is removed and the new one inserted, which keeps the count at
                    // 1000.
                    if (ucLog.LogListDataCollection.Count >= s_nLogListSize)
                        ucLog.LogListDataCollection.RemoveAt(ucLog.LogListDataCollection.Count - 1);

                    ucLog.LogListDataCollection.Insert(0, logdata);
                }
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString("MainWindow.WriteLog()-" + ex.Message, SUB_LOG_TYPE.LOG_TYPE_FILE);
            }
        }

        /// <summary>
        /// Merges incoming sequences that belong to the selected wall. Unknown ids are wrapped in
        /// new models, and known ids only take the new CreateTime. Items of other types or other
        /// walls are ignored, as is every item while no wall is selected.
        /// </summary>
        private void OnAddMonitorSeq(List<BaseObj> source, bool isSelect)
        {
            foreach (BaseObj obj in source)
            {
                MonitorSequence unit = obj as MonitorSequence;
                if(unit != null && selectedWall != null && unit.m_WallUuid == selectedWall.Uuid)
                {
                    var existMonitorLayoutSequence = this.MonitorLayoutSequences.FirstOrDefault(f => f.UID == unit.Uuid);
                    if(existMonitorLayoutSequence == null)
                    {
                        MonitorLayoutSequenceModel newMonitorLayoutSequence = new MonitorLayoutSequenceModel(unit);
                        this.MonitorLayoutSequences.Add(newMonitorLayoutSequence);
                        // isSelect is true for server replies and false for events.
                        newMonitorLayoutSequence.IsSelected = isSelect;
                    }
                    else
                    {
                        existMonitorLayoutSequence.CreateTime = unit.CreateTime;
                    }
                }
            }
            // The list is rebuilt in CreateTime order even when nothing was added. This replaces
            // the collection instance and raises the property change, and a refreshed CreateTime
            // can move an existing entry. OrderBy is stable, so entries with equal times keep
            // their current order.
            this.MonitorLayoutSequences = this.MonitorLayoutSequences.OrderBy(f => f.CreateTime).ToObservableCollection();
        }

        /// <summary>
        /// Disposes the model before removing it from the list; an id that is not listed leaves the
        /// list untouched.
        /// </summary>
        private void OnDeleteMonitorSeq(Guid uid)
        {
            Language lang = CommonLib.Language.GetInstance();
            if (MonitorLayoutSequences.Any(f => f.UID == uid))
            {
                var monitorLayoutSequence = MonitorLayoutSequences.Where(f => f.UID == uid).FirstOrDefault();
                if(monitorLayoutSequence != null)
                {
                    monitorLayoutSequence.Dispose();
                    MonitorLayoutSequences.Remove(monitorLayoutSequence);
                }
            }
        }
        /// <summary>
        /// Every model with the incoming sequence's id takes its name, its description and the
        /// result of unit.DeepCopy(). Updates for sequences not in the list, including those of
        /// other walls, are dropped.
        /// </summary>
        private void OnUpdateMonitorSeq(List<BaseObj> source)
        {
            foreach (BaseObj obj in source)
            {
                MonitorSequence unit = obj as MonitorSequence;
                if(unit != null)
                {
                    foreach (MonitorLayoutSequenceModel monitorLayout in MonitorLayoutSequences.Where(f => f.UID == unit.Uuid))
                    {
                        monitorLayout.Name = unit.Name;
                        monitorLayout.Description = unit.Description;
                        monitorLayout.Unit = unit.DeepCopy();
                    }
                }
            }
        }

        /// <summary>
        /// Appends layouts whose id is not yet listed. Unlike a refresh, it neither filters out
        /// video-wall layouts nor keeps name order, so added layouts sit at the end.
        /// </summary>
        private void OnAddLayout(List<BaseObj> source)
        {
            foreach(BaseObj obj in source)
            {
                Layout unit = obj as Layout;
                if(unit != null)
                {
                    if (!MonitorLayouts.Any(f => f.UID == unit.Uuid))
                    {
                        MonitorLayouts.Add(new MonitorLayoutItemModel(unit));
                    }
                }
            }
        }
        /// <summary>
        /// Before removing the layout, clears it from every step row that uses it, so no row keeps
        /// a layout that is no longer offered. The match is by reference, so it relies on rows
        /// holding the same model instances as MonitorLayouts, as OnSequenceChanged arranges.
        /// </summary>
        private void OnDeleteLayout(Guid uid)
        {
            var monitorLayout = MonitorLayouts.Where(f => f.UID == uid).FirstOrDefault();
            if(monitorLayout != null)
            {
                foreach(MonitorLayoutSequenceItemModel item in SelectedItems)
                {
                    if(item.SelectedLayout == monitorLayout)
                    {
                        item.SelectedLayout = null;
                    }
                }
                MonitorLayouts.Remove(monitorLayout);
            }
        }

        /// <summary>
        /// Refreshes the name and unit of matching layout models in place, so step rows that
        /// reference those models keep their selection.
        /// </summary>
        private void OnUpdateLayout(List<BaseObj> source)
        {
            foreach (BaseObj obj in source)
            {
                Layout unit = obj as Layout;
                if(unit != null)
                {
                    foreach (MonitorLayoutItemModel monitorLayout in MonitorLayouts.Where(f => f.UID == unit.Uuid))
                    {
                        monitorLayout.UID = unit.Uuid;
                        monitorLayout.Name = unit.Name;
                        monitorLayout.Unit = unit.DeepCopy();
                    }
                }
            }
        }


        private ICommand _refreshCommand;
        public ICommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new DelegateCommand(() => OnRefreshCommand()));
            }
        }
        /// <summary>
        /// Full reload. It re-reads the selected wall, registers OnEvent and OnResponse with the
        /// data center, and disposes and clears both lists. Only when a wall is selected does it
        /// load that wall's sequences in CreateTime order and rebuild the layout choices.
        /// </summary>
        private void OnRefreshCommand()
        {
            selectedWall = dataCenter.GetSelectedWall() as VideoWall;
            dataCenter.SetEventHandler(OnEvent, OnResponse);
            foreach(MonitorLayoutSequenceModel item in MonitorLayoutSequences)
            {
                item.Dispose();
            }
            // SelectedSequence and the step rows are left as they are; only the two lists are
            // reset.
            MonitorLayoutSequences.Clear();
            foreach(MonitorLayoutItemModel item in MonitorLayouts)
            {
                if (item != null)
                {
                    item.Dispose();
                }
            }
            MonitorLayouts.Clear();

            if (selectedWall != null && (dataCenter != null))
            {
                // The loop below needs a result that is an IEnumerable<BaseConfig>; any other
                // result becomes null through the as cast.
                var monitorLayoutSequences = dataCenter.SelectItemList(CONFIGURATION_TYPE.MONITOR_SEQUENCE, "list") as IEnumerable<BaseConfig>;
                foreach (BaseConfig layout in monitorLayoutSequences)
                {
                    // Keeps only MonitorSequence entries whose m_WallUuid matches the selected
                    // wall.
                    if ((layout as MonitorSequence != null) && (((MonitorSequence)layout).m_WallUuid == selectedWall.Uuid))
                    {
                        MonitorLayoutSequences.Add(new MonitorLayoutSequenceModel(layout as MonitorSequence));
                    }
                }
                MonitorLayoutSequences = MonitorLayoutSequences.OrderBy(f => f.CreateTime).ToObservableCollection();

                // A model built from null is placed first, ahead of the sorted layouts. Apply
                // skips rows whose selected layout has no Unit.
                MonitorLayouts.Add(new MonitorLayoutItemModel(null));
                var layouts = dataCenter.SelectItemList(CONFIGURATION_TYPE.WALL_LAYOUT, "list") as List<BaseConfig>;
                // Keeps Layout entries except those of LAYOUT_TYPE_VIDEO_WALL. The foreach below
                // relies on this filter, because it casts every remaining element to Layout.
                layouts = layouts.FindAll(item => (item as Layout != null) && (((Layout)item).m_nLayoutType != LAYOUT_TYPE.LAYOUT_TYPE_VIDEO_WALL)).ToList();
                layouts = layouts.OrderBy(f => f.Name).ToList();
                foreach (Layout layout in layouts)
                {
                    MonitorLayouts.Add(new MonitorLayoutItemModel(layout));
                }
            }
        }



        private ICommand _newItemCommand;
        public ICommand NewItemCommand
        {
            get
            {
                return _newItemCommand ?? (_newItemCommand = new DelegateCommand(() => OnNewItemCommand()));
            }
        }
        /// <summary>
        /// Asks the system manager for the user group's sequence list, enforces the count cap, then
        /// requests a new sequence named "New Monitor Sequence" with an empty description for the
        /// selected wall. The list itself is not changed here; the new entry appears when the add
        /// reply or event reaches OnAddMonitorSeq.
        /// </summary>
        public void OnNewItemCommand()
        {
            systemManager.SVMC_GetMonitorSeqList(systemManager.SVMC_GetUserGroupUID());

            // The cap counts the local list, which holds only the selected wall's sequences. For
            // example, with the default of 72 and 72 sequences listed, the alert is shown and no
            // request is sent.
            int iMaximumMonitorLayoutOfList = this.MonitorLayoutSequences.Count;
            int s_nMaximumMonitorLayoutOfList = 72;

            // Reads the SVM(VMM)\MaxMonitorSeqCnt setting, passing 72 as both the initial value
            // and the default.
            CommUtil.GetRegValue("SVM(VMM)\\MaxMonitorSeqCnt", ref s_nMaximumMonitorLayoutOfList, s_nMaximumMonitorLayoutOfList);
            if (iMaximumMonitorLayoutOfList >= s_nMaximumMonitorLayoutOfList)
            {
                Language lang = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFORMATION, lang.GetText("IDS_SVM_MSG_MAXMSEQ_COUNT_REACHED"));
                return;
            }

            // With no wall selected, nothing is requested and no message is shown.
            if (selectedWall == null)
            {
                return;
            }

            systemManager.SVMC_AddMonitorSeq(selectedWall.Uuid, "New Monitor Sequence", "");
        }



        private ICommand _removeCommand;
        public ICommand RemoveCommand
        {
            get
            {
                return _removeCommand ?? (_removeCommand = new DelegateCommand(() => OnRemoveCommand()));
            }
        }
        /// <summary>
        /// Deletes the selected sequence through the system manager and removes it from the list.
        /// When the wall's last mode is monitor sequence and that wall mode has an item with the
        /// sequence's id, the user is asked first. On Yes, the wall is switched to normal mode, its
        /// info is saved only if the switch succeeded, and the deletion goes ahead either way. On
        /// No, nothing is deleted.
        /// </summary>
        private void OnRemoveCommand()
        {
            if (SelectedSequence == null)
            {
                Language lang = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFORMATION, lang.GetText("IDS_SVM_MSG_PLEASE_SELECT_MONITORSEQ"));
                return;
            }

            // The wall is re-read from the data center to check its current mode, while the mode
            // fields written later belong to the cached selectedWall.
            VideoWall CurWall = dataCenter.SelectItem(CHANNEL_TYPE.VIDEO_WALL, selectedWall.Uuid) as VideoWall;
            if (CurWall != null && CurWall.m_LastWallModeType == WALLMODE.MONITOR_SEQUENCE)
            {
                WallLayout wallmode = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_MODE, CurWall.m_LastWallModeUuid) as WallLayout;
                if (wallmode != null)
                {
                    List<WallLayout.WallLayoutItem> items = wallmode.m_lstWallLayoutItem;
                    foreach (WallLayout.WallLayoutItem item in items)
                    {
                        // Matches on the item's id only, whatever its type, whereas Apply also
                        // checks that the item is a monitor sequence.
                        if (item.m_MonitorItemUuid == SelectedSequence.UID)
                        {
                            Language lang = CommonLib.Language.GetInstance();
                            popupMessageBoxYesNo Popup = new popupMessageBoxYesNo();
                            MonitorSequenceControl monitorSequence = new MonitorSequenceControl();
                            if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.INFORMATION, lang.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), monitorSequence) == System.Windows.MessageBoxResult.Yes)
                            {
                                if (systemManager.SVMC_SetWallMode(selectedWall.ParentUuid, selectedWall.Uuid, WALLMODE.NORMAL, Guid.Empty) == true)
                                {
                                    selectedWall.m_LastWallModeUuid = Guid.Empty;
                                    selectedWall.m_LastWallModeType = WALLMODE.NORMAL;
                                    systemManager.SVMC_SetWallInfo(selectedWall, true);
                                }
                                systemManager.SVMC_DeleteMonitorSeqence(SelectedSequence.Unit);
                                MonitorLayoutSequences.Remove(SelectedSequence);
                            }
                            return;
                        }
                    }
                }
                // Reached when the wall mode is not found or none of its items refers to this
                // sequence.
                systemManager.SVMC_DeleteMonitorSeqence(SelectedSequence.Unit);
                MonitorLayoutSequences.Remove(SelectedSequence);
            }
            else
            {
                systemManager.SVMC_DeleteMonitorSeqence(SelectedSequence.Unit);
                MonitorLayoutSequences.Remove(SelectedSequence);
            }

        }


        private ICommand _executeCommand;
        public ICommand ExecuteCommand
        {
            get
            {
                return _executeCommand ?? (_executeCommand = new DelegateCommand(() => OnExecuteCommand()));
            }
        }
        private void OnExecuteCommand()
        {
            if (SelectedSequence != null)
            {
            }
        }

        private ICommand _applyCommand;
        public ICommand ApplyCommand
        {
            get
            {
                return _applyCommand ?? (_applyCommand = new DelegateCommand(() => OnApplyCommand()));
            }
        }
        /// <summary>
        /// Rebuilds the selected sequence's item list from the step rows, copies in the edited name
        /// and description, and sends the unit through the system manager. If the wall's current
        /// monitor-sequence mode includes this sequence, the user is asked to switch the wall to
        /// normal mode first. The save runs only when that switch succeeds, so declining or a
        /// failed switch saves nothing.
        /// </summary>
        private void OnApplyCommand()
        {
            Language lang = CommonLib.Language.GetInstance();
            if (SelectedSequence != null)
            {
                // Warn if the current wall mode contains this sequence
                VideoWall CurWall = dataCenter.SelectItem(CHANNEL_TYPE.VIDEO_WALL, selectedWall.Uuid) as VideoWall;
                // confirm stays true only when the sequence is in use and the wall was not
                // switched to normal mode, and it blocks the save.
                bool confirm = false;
                if (CurWall != null)
                {
                    if (CurWall.m_LastWallModeType == WALLMODE.MONITOR_SEQUENCE)
                    {
                        WallLayout layout = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_MODE, CurWall.m_LastWallModeUuid) as WallLayout;
                        if (layout != null)
                        {
                            foreach (WallLayout.WallLayoutItem item in layout.m_lstWallLayoutItem)
                            {
                                if (item.m_nMonitorItemType == MONITOR_ITEM_TYPE.MONITOR_SEQUENCE)
                                {
                                    if (item.m_MonitorItemUuid == _selectedSequence.UID)
                                    {
                                        confirm = true;
                                        popupMessageBoxYesNo Popup = new popupMessageBoxYesNo();
                                        MonitorSequenceControl monitorSequence = new MonitorSequenceControl();
                                        if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.INFORMATION, lang.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), monitorSequence) == System.Windows.MessageBoxResult.Yes)
                                        {
                                            //월모드 변경
                                            if (systemManager.SVMC_SetWallMode(selectedWall.ParentUuid, selectedWall.Uuid, WALLMODE.NORMAL, Guid.Empty) == true)
                                            {
                                                confirm = false;
                                                selectedWall.m_LastWallModeUuid = Guid.Empty;
                                                selectedWall.m_LastWallModeType = WALLMODE.NORMAL;
                                                systemManager.SVMC_SetWallInfo(selectedWall, true);
                                            }
                                        }
                                        // The first matching item decides the outcome; later items
                                        // are not checked.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                if (confirm == false)
                {
                    // The item list is rebuilt from scratch, so each order value comes from a
                    // row's position and not from the previous items.
                    SelectedSequence.Unit.m_lstMonitorSequenceItem.Clear();
                    foreach (MonitorLayoutSequenceItemModel item in SelectedItems)
                    {
                        // A row is saved only if it has a time, a layout and a layout Unit; other
                        // rows are skipped, which leaves gaps in the order numbers. For example,
                        // rows 1 and 3 filled with row 2 empty give items with orders 1 and 3.
                        if (item.Time != null && item.SelectedLayout != null && item.SelectedLayout.Unit != null)
                        {
                            MonitorSequence.MonitorSequenceItem seqItem = new MonitorSequence.MonitorSequenceItem()
                            {
                                m_MonitorLayoutUuid = item.SelectedLayout.UID,
                                m_nDuration = (uint)item.Time,
                                m_nOrder = (uint)item.Index,
                            };
                            SelectedSequence.Unit.m_lstMonitorSequenceItem.Add(seqItem);
                        }
                    }
                    // The saved name is the edited name with surrounding whitespace trimmed and
                    // null treated as empty; the description is kept untrimmed.
                    SelectedSequence.Unit.Name = SelectedSequence.EditName ?? "";
                    SelectedSequence.Unit.Name = SelectedSequence.Unit.Name.Trim();
                    SelectedSequence.Unit.Description = SelectedSequence.EditDescription ?? "";
                    // Only the model's unit is changed locally. The model's Name and Description
                    // properties are refreshed only when an update event reaches
                    // OnUpdateMonitorSeq.
                    systemManager.SVMC_SetMonitorSeq(SelectedSequence.Unit);
                }
            }
            else
            {
                popupAlert Popup = popupAlert.Instance();
                Popup.ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_PLEASE_SELECT_MONITORSEQ"));
            }
        }

        /// <summary>
        /// Disposes and clears the old rows. For a selected sequence, it then builds 100 rows
        /// numbered from 1 and fills each one from the stored item whose m_nOrder equals the row's
        /// number, looking up that item's layout in MonitorLayouts by id.
        /// </summary>
        private void OnSequenceChanged()
        {
            foreach (var item in this.SelectedItems)
            {
                item.Dispose();
            }
            this.SelectedItems.Clear();
            if (this.SelectedSequence != null)
            {
                for (int i = 1; i <= MAX_LAYOUTLIST; i++)
                {
                    MonitorLayoutSequenceItemModel item = new MonitorLayoutSequenceItemModel()
                    {
                        Index = i
                    };
                    this.SelectedItems.Add(item);
                    // Any unsaved name or description edits are replaced with the saved values.
                    this.SelectedSequence.EditName = this.SelectedSequence.Name;
                    this.SelectedSequence.EditDescription = this.SelectedSequence.Description;

                    // If several items share an order, only the first one is shown. An item whose
                    // layout is not in MonitorLayouts gets a null layout but keeps its duration,
                    // and Apply then drops it.
                    var seqItem = this.SelectedSequence.Unit.m_lstMonitorSequenceItem.Where(f => f.m_nOrder == i).FirstOrDefault();
                    if (seqItem != null)
                    {
                        item.SelectedLayout = this.MonitorLayouts.Where(f => f != null && f.UID == seqItem.m_MonitorLayoutUuid).FirstOrDefault();
                        item.Time = (int)seqItem.m_nDuration;
                    }
                }
            }
        }
    }
}
