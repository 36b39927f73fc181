/*
 * Drives the top control bar: the signed-in user name, a video wall selector, a wall mode selector
 * with a run/stop toggle and an activity animation, and buttons that open settings dialogs or
 * report actions to the host. Showing the bar through SetWallComboVisible loads walls into
 * RefreshComboBox. Selecting a wall in ComboBox_SelectionChanged gathers that wall's layouts,
 * sequences and spots through SetWallModeItem and RefreshComboBoxWallMode, then sets the indicator
 * from the wall's last mode. Server replies reach OnResponse from any thread and are replayed on
 * the UI thread. The m_bWallModeButtonDoNothing flag lets code move the toggle without the toggle
 * handlers raising MouseButtonClicked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Threading;
using VMM.Model;
using Unity;
using CommonLib;
using CommonLib.Channels;

namespace VMM
{
    /// <summary>
    /// ucMainControlBar.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucMainControlBar : UserControl
    {
        /// <summary>
        /// Static, so every instance of the control shares one wall list. RefreshComboBox clears
        /// and refills it and OnResponse appends to it. RefreshComboBox sets
        /// WallComboBox.SelectedIndex using positions in this collection, so the two are expected
        /// to hold items in the same order.
        /// </summary>
        public static ObservableCollection<WallComboItem> WallComboItemCollection = new ObservableCollection<WallComboItem>();
        /// <summary>
        /// Static list of mode entries for the selected wall. RefreshComboBoxWallMode rebuilds it,
        /// and ComboBox_SelectionChanged empties it when the wall selection has no added item.
        /// </summary>
        public static ObservableCollection<WallModeComboItem> WallModeComboItemCollection = new ObservableCollection<WallModeComboItem>();

        /// <summary>
        /// Static copy of the last mode item picked in ComboBoxWallMode_SelectionChanged, readable
        /// through GetSelectedWallModeItemCommon without an instance of the control.
        /// </summary>
        public static WallModeComboItem selectedWallModeComboItemCommon = null;

        /// <summary>
        /// Set in ComboBox_SelectionChanged. RefreshComboBox matches its wall Uuid to keep the same
        /// wall selected after a refill, and btnMonitorControl_Click reads its wall type.
        /// </summary>
        private WallComboItem selectedWallComboItem = null;
        /// <summary>
        /// Set only by ComboBoxWallMode_SelectionChanged. While it is null, both toggle handlers
        /// push the toggle back and raise no event.
        /// </summary>
        private WallModeComboItem selectedWallModeComboItem = null;
        public WallComboItem SelectedWallComboItem{get{return selectedWallComboItem;}}
        public WallModeComboItem SelectedWallModeComboItem{get{return selectedWallModeComboItem;}}
        
        /// <summary>
        /// One-shot flag. Code sets it just before it changes buttonWallModeStop.IsChecked, and the
        /// Checked or Unchecked handler that the change fires resets it and returns early. It must
        /// only be set when the assignment really changes the state; otherwise no handler runs to
        /// clear it, and the next user click is swallowed.
        /// </summary>
        public bool m_bWallModeButtonDoNothing = false;
        /// <summary>
        /// Resolved from the Unity container only outside the designer, so it stays null in design
        /// mode. Every method that uses it relies on running inside the application.
        /// </summary>
        private readonly IDataCenter dataCenter;

        public ucMainControlBar()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this) == false)
            {
                dataCenter = App.UnityContainer.Resolve<IDataCenter>();
            }

            if (DesignerProperties.GetIsInDesignMode(this) == false)
            {
                RunWallMode.Text = "";
                RunWallModeName.Text = "";

               // Every wall-related control starts hidden. SetWallComboVisible(true) is the only
               // path here that shows them again.
               txtVideoWall.Visibility =         Visibility.Hidden;              
               WallComboBox.Visibility =               Visibility.Hidden;        
               txtWallMode.Visibility =          Visibility.Hidden;              
               ComboBoxWallMode.Visibility =           Visibility.Hidden;        
               RunWallMode.Visibility =          Visibility.Hidden;              
               RunWallModeName.Visibility =            Visibility.Hidden;        
               buttonOSDSettings.Visibility =            Visibility.Hidden;        
               buttonWallModeStop.Visibility =           Visibility.Hidden;        
               stackPanelWallMode.Visibility =             Visibility.Hidden;        
               btnMonitorControl.Visibility = Visibility.Hidden;                
            }
        }


        #region Delegate
        public delegate void WallComboItemEventHandler(WallComboItem item);
        /// <summary>
        /// Raised with the newly selected wall after the mode list and indicator have been updated.
        /// It only fires when the wall is also found in dataCenter.
        /// </summary>
        public event WallComboItemEventHandler SelectedItemChanged;

        public delegate void WallModeComboItemEventHandler(WallModeComboItem item);
        /// <summary>
        /// Raised with the picked mode item each time the mode combo gains a selection.
        /// </summary>
        public event WallModeComboItemEventHandler WallMode_SelectedItemChanged;

        public delegate void ControlBarButtonEventHandler(Object sender, RoutedEventArgs item);
        /// <summary>
        /// One event shared by several buttons. The sender's Tag carries the action as a string
        /// ("WallSpotReset", "WallModeStop", "WallModeRun", "Setting Form", "SettingOSD Form"). The
        /// logout button raises it without setting Tag, so a subscriber must tell that case apart
        /// by the sender.
        /// </summary>
        public event ControlBarButtonEventHandler MouseButtonClicked;
        #endregion
        public void SetLoginInformation(CommonLib.Channels.User user)
        {
            LoginUserID.Text = user.Name;
        }

        /// <summary>
        /// Shows the given mode and config as the current wall state. The mode picks the localized
        /// label. STOP clears the name, stops both storyboards and unlocks the mode combo. A
        /// running mode with a config shows the config name, starts the storyboards, and selects
        /// and locks that config's combo entry. The stop toggle is then moved to match, with
        /// checked meaning stopped.
        /// </summary>
        public void SetWallMode( CommonLib.Channels.BaseConfig config, WALLMODE mode )
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            switch( mode )
            {
                case WALLMODE.WALLMODE_WALL_SPOT: RunWallMode.Text = lang.GetText("IDS_SVM_WALL_SPOT");break;
                case WALLMODE.WALLMODE_MONITOR_SPOT: RunWallMode.Text = lang.GetText("IDS_SVM_MONITOR_SPOT"); break;
                case WALLMODE.WALLMODE_TILE_SPOT: RunWallMode.Text = lang.GetText("IDS_SVM_TILE_SPOT"); break;
                case WALLMODE.WALLMODE_SEQUENCE: RunWallMode.Text = lang.GetText("IDS_SVM_SEQUENCE"); break;
                case WALLMODE.WALLMODE_MONITOR_SEQUENCE: RunWallMode.Text = lang.GetText("IDS_SVM_MONITOR_SEQUENCE"); break;
                case WALLMODE.WALLMODE_WALL_LAYOUT: RunWallMode.Text = lang.GetText("IDS_SVM_WALL_LAYOUT"); break;
                case WALLMODE.WALLMODE_STOP:RunWallMode.Text = ""; break;
                // Modes outside the listed cases show an empty label, the same as STOP.
                default: 
                    RunWallMode.Text = ""; break;
            }

            // With no config, a running mode only updates the mode label. The name is cleared, and
            // the storyboards and the combo's enabled state stay as they were.
            if (config == null)
            {
                RunWallModeName.Text = "";

                if (mode == WALLMODE.WALLMODE_STOP)
                {
                    Storyboard sbBlinking = this.Resources["sbBlinking"] as Storyboard;
                    if (sbBlinking != null)
                    {
                        sbBlinking.Stop();
                    }
                    Storyboard sbLight = this.Resources["sbLight"] as Storyboard;
                    if (sbLight != null)
                    {
                        sbLight.Stop();
                    }
                    ComboBoxWallMode.IsEnabled = true;
                }
            }
            else
            {
                if (mode == WALLMODE.WALLMODE_STOP)
                {
                    RunWallModeName.Text = "";

                    Storyboard sbBlinking = this.Resources["sbBlinking"] as Storyboard;
                    if (sbBlinking != null)
                    {
                        sbBlinking.Stop();
                    }
                    Storyboard sbLight = this.Resources["sbLight"] as Storyboard;
                    if (sbLight != null)
                    {
                        sbLight.Stop();
                    }
                    ComboBoxWallMode.IsEnabled = true;
                }
                else
                {
                    RunWallModeName.Text = config.Name;

                    Storyboard sbBlinking = this.Resources["sbBlinking"] as Storyboard;
                    if (sbBlinking != null)
                    {
                        sbBlinking.Begin();
                    }
                    Storyboard sbLight = this.Resources["sbLight"] as Storyboard;
                    if (sbLight != null)
                    {
                        sbLight.Begin();
                    }

                    // Finds the config's position by Uuid. For example, a match on the third item
                    // leaves i at 2. With no match, the selection and IsEnabled are left
                    // unchanged, so the combo stays usable.
                    int i = -1;
                    bool bFind = false;
                    foreach (WallModeComboItem item in ComboBoxWallMode.Items)
                    {
                        i++;
                        if (item.WallModeUuid == config.Uuid)
                        {
                            bFind = true;
                            break;
                        }
                    }
                    if (bFind == true)
                    {
                        ComboBoxWallMode.SelectedIndex = i;
                        // Locks the mode combo while a mode runs. The STOP branches above unlock
                        // it again.
                        ComboBoxWallMode.IsEnabled = false;
                    }
                }
            }

            // Checked means stopped. The flag is set only when IsChecked really changes here, so
            // the handler that fires resets it without raising MouseButtonClicked.
            if (( buttonWallModeStop.IsChecked == true ) && ( mode != WALLMODE.WALLMODE_STOP ))
            {
                m_bWallModeButtonDoNothing = true;
                buttonWallModeStop.IsChecked = false;
            }
            else if (( buttonWallModeStop.IsChecked == false ) && ( mode == WALLMODE.WALLMODE_STOP ))
            {
                m_bWallModeButtonDoNothing = true;
                buttonWallModeStop.IsChecked = true;
            }
        }

        /// <summary>
        /// Rebuilds the wall list sorted by Name and keeps the previously selected wall at its new
        /// position. The sort reorders the caller's list in place. For example, walls "C","A","B"
        /// with "B" selected become A,B,C with i = 1. If the old wall is gone or nothing was
        /// selected, i stays 0 and the first wall is chosen.
        /// </summary>
        public void RefreshComboBox(List<VideoWall> lstWallDevice)
        {
            WallComboItemCollection.Clear();
            int i = 0;

            if (lstWallDevice != null)
            {
                lstWallDevice.Sort(delegate(VideoWall a, VideoWall b)
                {
                    return a.Name.CompareTo(b.Name);
                });

                foreach (VideoWall walldevice in lstWallDevice)
                {
                    if (selectedWallComboItem != null && walldevice.Uuid == selectedWallComboItem.wallDevice.Uuid)
                    {
                        // Count before Add is the index the new item will get.
                        i = WallComboItemCollection.Count;
                    }

                    WallComboItemCollection.Add(new WallComboItem(walldevice));
                }
            }

            // A null or empty list leaves the collection empty and sets no index. Setting the
            // index normally fires ComboBox_SelectionChanged, which loads that wall's modes.
            if (WallComboItemCollection.Count > 0)
            {
                WallComboBox.SelectedIndex = i;
            }
        }

        /// <summary>
        /// Rebuilds the mode list for the selected wall. It looks up the wall's last mode Uuid in
        /// dataCenter. If one of the new entries matches it, SetWallMode shows that entry as
        /// running. Otherwise the first entry is selected.
        /// </summary>
        public void RefreshComboBoxWallMode(List<CommonLib.Channels.BaseConfig> lstWallMode)
        {
            // Keeps its initial value when no wall is selected or dataCenter does not return a
            // VideoWall for it.
            Guid lastWallModeUuid = Guid.Empty;
            WallComboItem wallComboItem = WallComboBox.SelectedItem as WallComboItem;

            if (wallComboItem != null && wallComboItem.wallDevice != null)
            {
                // Reads the wall again from dataCenter instead of using the combo item's own
                // object, so the last-mode Uuid comes from the data center's copy.
                VideoWall walldevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL, wallComboItem.wallDevice.Uuid) as VideoWall;

                if (walldevice != null)
                {
                    lastWallModeUuid = walldevice.m_LastWallModeUuid;
                }
            }

            WallModeComboItemCollection.Clear();
            BaseConfig targetconfig = null;

            if (lstWallMode != null)
            {
                foreach (BaseConfig wallconfig in lstWallMode)
                {
                    // If several entries share that Uuid, the last one wins.
                    if (wallconfig.Uuid == lastWallModeUuid)
                    {
                        targetconfig = wallconfig;
                    }

                    WallModeComboItemCollection.Add(new WallModeComboItem(wallconfig));
                }
            }

            if (WallModeComboItemCollection.Count > 0)
            {
                // SetWallMode selects and locks the matching entry only when GetWallModeType maps
                // its type to a running mode. A type it maps to STOP takes the STOP branch, and no
                // index is set here.
                if (targetconfig != null)
                {
                    SetWallMode(targetconfig, GetWallModeType(targetconfig));                     
                }
                else
                {
                    ComboBoxWallMode.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Maps a config's type to a wall mode: WALL_LAYOUT to WALLMODE_WALL_LAYOUT, WALL_SEQUENCE
        /// to WALLMODE_SEQUENCE, WALL_SPOT to WALLMODE_WALL_SPOT. Any other type, or a null config,
        /// gives WALLMODE_STOP.
        /// </summary>
        WALLMODE GetWallModeType(BaseConfig wallModeConfig)
        {
            if (wallModeConfig != null)
            {
                if (wallModeConfig.ConfigType == CONFIGURATION_TYPE.WALL_LAYOUT)
                {
                    return WALLMODE.WALLMODE_WALL_LAYOUT;
                }
                else if (wallModeConfig.ConfigType == CONFIGURATION_TYPE.WALL_SEQUENCE)
                {
                    return WALLMODE.WALLMODE_SEQUENCE;
                }
                else if (wallModeConfig.ConfigType == CONFIGURATION_TYPE.WALL_SPOT)
                {
                    return WALLMODE.WALLMODE_WALL_SPOT;
                }
            }

            return WALLMODE.WALLMODE_STOP;
        }

        /// <summary>
        /// Collects every layout, sequence and spot whose m_WallUuid equals the given wall and
        /// passes them to RefreshComboBoxWallMode. Layouts come first, then sequences, then spots.
        /// That order becomes the combo order, and the first entry is the default selection.
        /// </summary>
        private void SetWallModeItem(Guid WallUuid)
        {
            List<BaseConfig> laylist = dataCenter.SelectItemList(CONFIGURATION_TYPE.WALL_LAYOUT, "list") as List<BaseConfig>;
            List<BaseConfig> seqlist = dataCenter.SelectItemList(CONFIGURATION_TYPE.WALL_SEQUENCE, "list") as List<BaseConfig>;
            List<BaseConfig> spotlist = dataCenter.SelectItemList(CONFIGURATION_TYPE.WALL_SPOT, "list") as List<BaseConfig>;

            List<BaseConfig> WallModeList = new List<BaseConfig>();

            if (laylist != null)
            {
                // The typed foreach casts each element, so each list is expected to hold only that
                // config type.
                foreach (WallLayout wl in laylist)
                {
                    if (wl.m_WallUuid == WallUuid) WallModeList.Add(wl);
                }
            }
            if (seqlist != null)
            {
                foreach (WallSequence ws in seqlist)
                {
                    if (ws.m_WallUuid == WallUuid) WallModeList.Add(ws);
                }
            }
            if (spotlist != null)
            {
                foreach (WallSpot wsp in spotlist)
                {
                    if (wsp.m_WallUuid == WallUuid) WallModeList.Add(wsp);
                }
            }

            RefreshComboBoxWallMode(WallModeList);
        }

        /// <summary>
        /// Handles a change of wall. With no added item, the mode list is emptied and no event
        /// fires. Otherwise it stores the wall and reloads its modes. Then, only when
        /// SelectedItemChanged has subscribers, it sets the indicator, combo lock and toggle from
        /// the wall's last mode type in dataCenter, and raises the event.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count <= 0)
            {
                WallModeComboItemCollection.Clear();

                return;
            }

            selectedWallComboItem = e.AddedItems[0] as WallComboItem;

            if (selectedWallComboItem != null && selectedWallComboItem.wallDevice != null)
            {
                // Loading the modes runs whether or not anyone subscribes, so the mode list
                // follows the wall even when the indicator is not updated.
                SetWallModeItem(selectedWallComboItem.wallDevice.Uuid);
            }

            if (SelectedItemChanged != null)
            {
                VideoWall walldevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL, selectedWallComboItem.wallDevice.Uuid) as VideoWall;

                if (walldevice != null)
                {
                    // A last mode other than STOP means the wall is running: the animations start,
                    // the mode combo locks and the toggle moves to unchecked.
                    if (walldevice.m_LastWallModeType != WALLMODE.WALLMODE_STOP)
                    {
                        Storyboard sbLight = this.Resources["sbLight"] as Storyboard;
                        if (sbLight != null)
                        {
                            sbLight.Begin();
                        }
                        Storyboard sbBlinking = this.Resources["sbBlinking"] as Storyboard;
                        if (sbBlinking != null)
                        {
                            sbBlinking.Begin();
                        }
                        ComboBoxWallMode.IsEnabled = false;
                        // A null (indeterminate) IsChecked is also moved, so the toggle ends in a
                        // definite state.
                        if (buttonWallModeStop.IsChecked == true || buttonWallModeStop.IsChecked == null)
                        {
                            m_bWallModeButtonDoNothing = true;
                            buttonWallModeStop.IsChecked = false;
                        }
                    }
                    else
                    {
                        Storyboard sbBlinking = this.Resources["sbBlinking"] as Storyboard;
                        if (sbBlinking != null)
                        {
                            sbBlinking.Stop();
                        }
                        Storyboard sbLight = this.Resources["sbLight"] as Storyboard;
                        if (sbLight != null)
                        {
                            sbLight.Stop();
                        }

                        // A stopped wall also clears both mode labels. The running branch leaves
                        // them to SetWallMode or OnResponse.
                        RunWallMode.Text = "";
                        RunWallModeName.Text = "";

                        ComboBoxWallMode.IsEnabled = true;
                        if (buttonWallModeStop.IsChecked == false || buttonWallModeStop.IsChecked == null)
                        {
                            m_bWallModeButtonDoNothing = true;
                            buttonWallModeStop.IsChecked = true;
                        }
                    }

                    SelectedItemChanged(selectedWallComboItem);
                }
            }
        }

        /// <summary>
        /// Static accessor for the shared mode item, so it can be read without a reference to the
        /// control.
        /// </summary>
        public static object GetSelectedWallModeItemCommon()
        {
            return selectedWallModeComboItemCommon;
        }

        public object GetSelectedWallModeItem()
        {
            return ComboBoxWallMode.SelectedItem;            
        }

        public object GetSelectedWallItem()
        {
            return WallComboBox.SelectedItem;
        }

        /// <summary>
        /// Selects a wall by position. This fires ComboBox_SelectionChanged when the selection
        /// changes, and the method returns whatever item ends up selected.
        /// </summary>
        public object SetSelectedWallItem(int index)
        {
            WallComboBox.SelectedIndex = index;

            return WallComboBox.SelectedItem;
        }

        /// <summary>
        /// Selects a mode by position, firing ComboBoxWallMode_SelectionChanged when the selection
        /// changes, and returns the resulting item.
        /// </summary>
        public object SetSelectedWallModeItem(int index)
        {
            ComboBoxWallMode.SelectedIndex = index;

            return ComboBoxWallMode.SelectedItem;
        }

        /// <summary>
        /// Reapplies all localized texts whenever the bar is shown or hidden.
        /// </summary>
        private void ControlBar_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateLanguage();
        }

        /// <summary>
        /// Applies a server reply to the bar. Calls from another thread are posted to the UI thread
        /// and return 0 at once, so the return value never reflects processing. Wall config replies
        /// add walls not yet listed. WALL_OP replies update the mode and name labels and the
        /// animations. Unlike SetWallMode, this path does not touch the combo lock or the toggle.
        /// </summary>
        public int OnResponse(RequestObj ResObj)
        {
            // Same test as Dispatcher.CheckAccess. Only the UI thread may touch the controls
            // below.
            if (this.Dispatcher.Thread == Thread.CurrentThread)
            {
                switch (ResObj.m_nCommand)
                {
                    case REQ_TYPE.CFG_GRP_OLD:
                        switch (ResObj.m_nSubCommand)
                        {
                            case SUB_REQ_TYPE.CFG_VIDEOWALL:
                                foreach (BaseObj obj in ResObj.m_lstData)
                                {
                                    // Exact type comparison, so objects of types derived from
                                    // VideoWall are skipped.
                                    if (obj.GetType() == typeof(VideoWall))
                                    {
                                        VideoWall walldevice = (VideoWall)obj;
                                        bool bFind = false;

                                        // Duplicates are detected by wall Uuid. An already listed
                                        // wall is not updated with the new object.
                                        foreach (WallComboItem item in WallComboItemCollection)
                                        {
                                            if (item.wallDevice.Uuid == walldevice.Uuid)
                                            {
                                                bFind = true;
                                                break;
                                            }
                                        }

                                        if (bFind == false)
                                        {
                                            // Appended at the end, so the name order from
                                            // RefreshComboBox is not kept and no selection
                                            // changes.
                                            WallComboItemCollection.Add(new WallComboItem(walldevice));
                                        }
                                    }
                                }
                                break;
                            case SUB_REQ_TYPE.CFG_WALLLAYOUT:
                                foreach (BaseObj obj in ResObj.m_lstData)
                                {
                                    if (obj.GetType() == typeof(WallLayout))
                                    {
                                        WallLayout wallmode = (WallLayout)obj;
                                        bool bFind = false;

                                        foreach (WallModeComboItem item in WallModeComboItemCollection)
                                        {
                                            if (item.wallMode.Uuid == wallmode.Uuid)
                                            {
                                                bFind = true;
                                                break;
                                            }
                                        }

                                        if (bFind == false)
                                        {
                                        }
                                    }
                                }
                                break;
                        }
                        break;
                    case REQ_TYPE.WALL_OP:
                        // An empty reply changes nothing. Only the first element is read.
                        if (ResObj.m_lstData.Count > 0)
                        {
                            WallInfo wallinfo = ResObj.m_lstData[0] as WallInfo;

                            if(wallinfo != null)
                            {
                                CommonLib.Language lang = CommonLib.Language.GetInstance();

                                // Each running mode looks up its config under a matching
                                // configuration type to get the name. If the lookup fails, the
                                // mode label changes but the name label keeps its old text and the
                                // animations are not started.
                                switch (wallinfo.m_nWallMode)
                                {
                                    case WALLMODE.WALLMODE_STOP:
                                        RunWallMode.Text = "";
                                        RunWallModeName.Text = "";

                                        // Switch sections share one scope, so the later cases
                                        // reuse these two variables by assignment. Moving the
                                        // declarations out of this case requires declaring them
                                        // again.
                                        Storyboard sbBlinking = this.Resources["sbBlinking"] as Storyboard;
                                        if (sbBlinking != null)
                                        {
                                            sbBlinking.Stop();
                                        }
                                        Storyboard sbLight = this.Resources["sbLight"] as Storyboard;
                                        if (sbLight != null)
                                        {
                                            sbLight.Stop();
                                        }
                                        break;
                                    case WALLMODE.WALLMODE_WALL_LAYOUT:
                                        RunWallMode.Text = lang.GetText("IDS_SVM_WALL_LAYOUT");
                                        BaseConfig layconfig = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_LAYOUT, wallinfo.m_WallItemUuid) as BaseConfig;
                                        if (layconfig != null)
                                        {
                                            RunWallModeName.Text = layconfig.Name;
                                            sbBlinking = this.Resources["sbBlinking"] as Storyboard;
                                            if (sbBlinking != null)
                                            {
                                                sbBlinking.Begin();
                                            }
                                            sbLight = this.Resources["sbLight"] as Storyboard;
                                            if (sbLight != null)
                                            {
                                                sbLight.Begin();
                                            }
                                        }
                                        break;
                                    case WALLMODE.WALLMODE_SEQUENCE:
                                        RunWallMode.Text = lang.GetText("IDS_SVM_SEQUENCE");
                                        BaseConfig seqconfig = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_SEQUENCE, wallinfo.m_WallItemUuid) as BaseConfig;
                                        if (seqconfig != null)
                                        {
                                            RunWallModeName.Text = seqconfig.Name;
                                            sbBlinking = this.Resources["sbBlinking"] as Storyboard;
                                            if (sbBlinking != null)
                                            {
                                                sbBlinking.Begin();
                                            }
                                            sbLight = this.Resources["sbLight"] as Storyboard;
                                            if (sbLight != null)
                                            {
                                                sbLight.Begin();
                                            }
                                        }
                                        break;
                                    case WALLMODE.WALLMODE_MONITOR_SEQUENCE:
                                        RunWallMode.Text = lang.GetText("IDS_SVM_MONITOR_SEQUENCE");
                                        // Monitor sequences are looked up under WALL_SEQUENCE_V2,
                                        // not WALL_SEQUENCE.
                                        BaseConfig seqconfigv2 = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_SEQUENCE_V2, wallinfo.m_WallItemUuid) as BaseConfig;
                                        if (seqconfigv2 != null)
                                        {
                                            RunWallModeName.Text = seqconfigv2.Name;
                                            sbBlinking = this.Resources["sbBlinking"] as Storyboard;
                                            if (sbBlinking != null)
                                            {
                                                sbBlinking.Begin();
                                            }
                                            sbLight = this.Resources["sbLight"] as Storyboard;
                                            if (sbLight != null)
                                            {
                                                sbLight.Begin();
                                            }
                                        }
                                        break;
                                    case WALLMODE.WALLMODE_WALL_SPOT:
                                        RunWallMode.Text = lang.GetText("IDS_SVM_WALL_SPOT");
                                        BaseConfig spotconfig = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_SPOT, wallinfo.m_WallItemUuid) as BaseConfig;
                                        if (spotconfig != null)
                                        {
                                            RunWallModeName.Text = spotconfig.Name;
                                            sbBlinking = this.Resources["sbBlinking"] as Storyboard;
                                            if (sbBlinking != null)
                                            {
                                                sbBlinking.Begin();
                                            }
                                            sbLight = this.Resources["sbLight"] as Storyboard;
                                            if (sbLight != null)
                                            {
                                                sbLight.Begin();
                                            }
                                        }
                                        break;
                                    case WALLMODE.WALLMODE_MONITOR_SPOT:
                                        RunWallMode.Text = lang.GetText("IDS_SVM_MONITOR_SPOT");
                                        BaseConfig mspotconfig = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_SPOT, wallinfo.m_WallItemUuid) as BaseConfig;
                                        if (mspotconfig != null)
                                        {
                                            RunWallModeName.Text = mspotconfig.Name;
                                            sbBlinking = this.Resources["sbBlinking"] as Storyboard;
                                            if (sbBlinking != null)
                                            {
                                                sbBlinking.Begin();
                                            }
                                            sbLight = this.Resources["sbLight"] as Storyboard;
                                            if (sbLight != null)
                                            {
                                                sbLight.Begin();
                                            }
                                        }
                                        break;
                                    case WALLMODE.WALLMODE_TILE_SPOT:
                                        RunWallMode.Text = lang.GetText("IDS_SVM_TILE_SPOT");
                                        BaseConfig tspotconfig = dataCenter.SelectItem(CONFIGURATION_TYPE.TILE_SPOT, wallinfo.m_WallItemUuid) as BaseConfig;
                                        if (tspotconfig != null)
                                        {
                                            RunWallModeName.Text = tspotconfig.Name;
                                            sbBlinking = this.Resources["sbBlinking"] as Storyboard;
                                            if (sbBlinking != null)
                                            {
                                                sbBlinking.Begin();
                                            }
                                            sbLight = this.Resources["sbLight"] as Storyboard;
                                            if (sbLight != null)
                                            {
                                                sbLight.Begin();
                                            }
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                // A first element that is not a WallInfo clears both labels but
                                // leaves the animations running.
                                RunWallMode.Text = "";
                                RunWallModeName.Text = "";

                            }
                        }

                        break;
                }
            }
            else
            {
                // Re-enters this method on the UI thread with the same request. The calling thread
                // does not wait for it.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DeleOnResponse(OnResponse), ResObj);
            }

            return 0;
        }

        public int OnEvent(EventObj EvtObj)
        {
            return 0;
        }

        private void buttonWallModeStop_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Reports a wall spot reset to the host through MouseButtonClicked. The sender's Tag is
        /// overwritten on each click.
        /// </summary>
        private void buttonWallSpotReset_Click(object sender, RoutedEventArgs e)
        {
            ((FrameworkElement)sender).Tag = "WallSpotReset";

            if (MouseButtonClicked != null) MouseButtonClicked(sender, e);
        }

        /// <summary>
        /// Checked is the stop request. The tooltip switches to the run text, naming what the next
        /// click does. A pending flag is consumed without any event. With no mode selected, the
        /// toggle is pushed back to unchecked, with the flag set so the resulting Unchecked call is
        /// ignored.
        /// </summary>
        private void buttonWallModeStop_Checked(object sender, RoutedEventArgs e)
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            buttonWallModeStop.ToolTip = lang.GetText("IDS_SVM_RUN");

            if (m_bWallModeButtonDoNothing == true)
            {
                m_bWallModeButtonDoNothing = false;
            }
            else
            {
                if (selectedWallModeComboItem == null)
                {
                    m_bWallModeButtonDoNothing = true;
                    buttonWallModeStop.IsChecked = false;
                }
                else
                {
                    ((FrameworkElement)sender).Tag = "WallModeStop";

                    if (MouseButtonClicked != null) MouseButtonClicked(sender, e);
                }
            }
        }

        /// <summary>
        /// Unchecked is the run request, mirroring the Checked handler. It reverts to checked when
        /// no mode is selected, otherwise reports "WallModeRun" to the host.
        /// </summary>
        private void buttonWallModeStop_Unchecked(object sender, RoutedEventArgs e)
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            buttonWallModeStop.ToolTip = lang.GetText("IDS_SVM_STOP");            

            if (m_bWallModeButtonDoNothing == true)
            {
                m_bWallModeButtonDoNothing = false;
            }
            else
            {
                if (selectedWallModeComboItem == null)
                {
                    m_bWallModeButtonDoNothing = true;
                    buttonWallModeStop.IsChecked = true;
                }
                else
                {
                    ((FrameworkElement)sender).Tag = "WallModeRun";

                    if (MouseButtonClicked != null) MouseButtonClicked(sender, e);

                    // Thread.Sleep holds the calling UI thread for 1000 ms between setting and
                    // clearing the wait cursor.
                    this.Cursor = Cursors.Wait;
                    System.Threading.Thread.Sleep(1000);
                    this.Cursor = null;
                }
            }
        }

        /// <summary>
        /// Passes the click through without a Tag.
        /// </summary>
        private void buttonLogout_Click(object sender, RoutedEventArgs e)
        {
            if (MouseButtonClicked != null) MouseButtonClicked(sender, e);
        }

        /// <summary>
        /// Shows or hides the whole wall group, and acts only when the state changes.
        /// WallComboBox's visibility stands for the group, so a second call with true does not
        /// reload. Showing reloads every wall from dataCenter into RefreshComboBox. Hiding keeps
        /// the lists and selections.
        /// </summary>
        public void SetWallComboVisible(bool bIsVisible)
        {
            if ( bIsVisible == true && WallComboBox.Visibility != System.Windows.Visibility.Visible)
            {
                WallComboBox.Visibility = System.Windows.Visibility.Visible;                
                txtVideoWall.Visibility = System.Windows.Visibility.Visible;                
                txtWallMode.Visibility = System.Windows.Visibility.Visible;                
                ComboBoxWallMode.Visibility = System.Windows.Visibility.Visible;                
                RunWallMode.Visibility = System.Windows.Visibility.Visible;                
                RunWallModeName.Visibility = System.Windows.Visibility.Visible;                
                buttonOSDSettings.Visibility = System.Windows.Visibility.Visible;                
                buttonWallModeStop.Visibility = System.Windows.Visibility.Visible;
                stackPanelWallMode.Visibility = System.Windows.Visibility.Visible;                
                btnMonitorControl.Visibility = System.Windows.Visibility.Visible;                
                // The list comes back typed as BaseUnit. The foreach below casts each element to
                // VideoWall before RefreshComboBox sorts them.
                List<BaseUnit> lstWallDevice = dataCenter.SelectItemList(CHANNEL_TYPE.WALL, "list") as List<BaseUnit>;

                if (lstWallDevice != null)
                {
                    List<VideoWall> lstWall = new List<VideoWall>();

                    foreach (VideoWall wall in lstWallDevice)
                    {
                        lstWall.Add(wall);
                    }

                    RefreshComboBox(lstWall);
                }
            }
            else if ( bIsVisible == false && WallComboBox.Visibility == System.Windows.Visibility.Visible)
            {
                WallComboBox.Visibility = System.Windows.Visibility.Hidden;                
                txtVideoWall.Visibility = System.Windows.Visibility.Hidden;                
                txtWallMode.Visibility = System.Windows.Visibility.Hidden;                
                ComboBoxWallMode.Visibility = System.Windows.Visibility.Hidden;                
                RunWallMode.Visibility = System.Windows.Visibility.Hidden;                
                RunWallModeName.Visibility = System.Windows.Visibility.Hidden;                
                buttonOSDSettings.Visibility = System.Windows.Visibility.Hidden;                
                buttonWallModeStop.Visibility = System.Windows.Visibility.Hidden;
                stackPanelWallMode.Visibility = System.Windows.Visibility.Hidden;                
                btnMonitorControl.Visibility = System.Windows.Visibility.Hidden;                
            }
        }

        /// <summary>
        /// Opens the settings dialog modally. On OK it reports "Setting Form" with null event args,
        /// then UpdateLanguage reads every text again from the language instance. Cancel does
        /// nothing.
        /// </summary>
        private void btnSetting_Click(object sender, RoutedEventArgs e)
        {
            Setting dlg = new Setting();

            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                ((FrameworkElement)sender).Tag = "Setting Form";
                MouseButtonClicked.Invoke(sender, null);

                UpdateLanguage();
            }
            else
            {
            }
        }

        /// <summary>
        /// Opened non-modally, without any report to the host.
        /// </summary>
        private void btnScreenSetting_Click(object sender, RoutedEventArgs e)
        {
            ScreenSetting dlg = new ScreenSetting();
            dlg.Show();           
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            popupWindowHelp dlg = new popupWindowHelp();
            dlg.Show();
        }

        /// <summary>
        /// OSD sizes from the last OSD dialog confirmed with OK. They are set before
        /// MouseButtonClicked fires, so a subscriber can read them in its handler.
        /// </summary>
        public uint OSDTextSize
        {
            get;
            set;
        }
        public uint OSDIconSize
        {
            get;
            set;
        }
        public uint MapTileSize
        {
            get;
            set;
        }
        /// <summary>
        /// Opens the OSD dialog prefilled from the wall that dataCenter reports as selected. On OK
        /// it stores the three sizes in the properties above, puts the dialog's OSD info string in
        /// the sender's Uid and tags it "SettingOSD Form" for the host.
        /// </summary>
        private void buttonOSDSettings_Click(object sender, RoutedEventArgs e)
        {
            SettingOSD dlg = new SettingOSD();

            //get the value in OSD
            if (dataCenter.GetSelectedWall() != null)
            {
                VideoWall currentVideoWall = dataCenter.GetSelectedWall() as VideoWall;
                if (currentVideoWall != null)
                {
                    dlg.SetOsdInfo(currentVideoWall.m_strWallOsdflag, currentVideoWall.m_nOsdTextSize, currentVideoWall.m_nOsdIconSize, currentVideoWall.m_nMapTileSize);
                }
            }


            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                OSDTextSize = (uint)dlg.updownTextSize.Value;
                OSDIconSize = (uint)dlg.updownIconSize.Value;
                uint mapTileSize = 0;
                // TryParse leaves 0 when the text is not an unsigned number. For example, "256"
                // gives 256 and an empty field gives 0.
                uint.TryParse(dlg.combobolannoRiaSize.Text,out mapTileSize);
                MapTileSize = mapTileSize;

                ((FrameworkElement)sender).Tag = "SettingOSD Form";

                ((FrameworkElement)sender).Uid = dlg.GetOsdInfo();
                MouseButtonClicked.Invoke(sender, null);
            }
            else
            {
            }
        }

        /// <summary>
        /// Reapplies localized tooltips and labels. The toggle tooltip follows its state: checked
        /// shows the run text. The mode label is read again from dataCenter's copy of the selected
        /// wall's last mode. The name label is not touched here.
        /// </summary>
        void UpdateLanguage()
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();
            buttonLogout.ToolTip = lang.GetText("IDS_SVM_LOGOUT");
            buttonOSDSettings.ToolTip = lang.GetText("IDS_SVM_OSD");
            btnSetting.ToolTip = lang.GetText("IDS_CMS_SETUP");
            btnHelp.ToolTip = lang.GetText("IDS_SVM_MSG_INFORMATION");
            txtVideoWall.Text = lang.GetText("IDS_SVM_VIDEO_WALL");
            txtWallMode.Text = lang.GetText("IDS_SVM_WALL_MODE");
            buttonWallSpotReset.ToolTip = lang.GetText("IDS_SVM_WALL_SPOT_RETURN");
            btnMonitorControl.ToolTip = lang.GetText("IDS_SVM_POWER_SAVING");

            if (buttonWallModeStop.IsChecked == true)
                buttonWallModeStop.ToolTip = lang.GetText("IDS_SVM_RUN");
            else
                buttonWallModeStop.ToolTip = lang.GetText("IDS_SVM_STOP");

            // With no selected wall in dataCenter, the mode label keeps its current text.
            VideoWall currentWall = dataCenter.GetSelectedWall() as VideoWall;

            if (currentWall != null)
            {
                VideoWall walldevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL, currentWall.Uuid) as VideoWall;

                if (walldevice != null)
                {
                    CommonLib.Language lang2 = CommonLib.Language.GetInstance();

                    switch (walldevice.m_LastWallModeType)
                    {
                        case WALLMODE.WALLMODE_WALL_LAYOUT: RunWallMode.Text = lang.GetText("IDS_SVM_WALL_LAYOUT"); break;
                        case WALLMODE.WALLMODE_WALL_SPOT: RunWallMode.Text = lang2.GetText("IDS_SVM_WALL_SPOT"); break;
                        case WALLMODE.WALLMODE_MONITOR_SPOT: RunWallMode.Text = lang2.GetText("IDS_SVM_MONITOR_SPOT"); break;
                        case WALLMODE.WALLMODE_TILE_SPOT: RunWallMode.Text = lang2.GetText("IDS_SVM_TILE_SPOT"); break;
                        case WALLMODE.WALLMODE_SEQUENCE: RunWallMode.Text = lang2.GetText("IDS_SVM_SEQUENCE"); break;
                        case WALLMODE.WALLMODE_MONITOR_SEQUENCE: RunWallMode.Text = lang2.GetText("IDS_SVM_MONITOR_SEQUENCE"); break;
                        case WALLMODE.WALLMODE_STOP: RunWallMode.Text = ""; break;
                        default:
                            RunWallMode.Text = ""; break;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the picked mode in both the instance field and the static copy, then raises
        /// WallMode_SelectedItemChanged. An empty AddedItems returns early, so the previous mode
        /// stays stored even after the list is cleared.
        /// </summary>
        private void ComboBoxWallMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count <= 0)
            {
                return;
            }

            selectedWallModeComboItem = e.AddedItems[0] as WallModeComboItem;
            selectedWallModeComboItemCommon = selectedWallModeComboItem;
            if (WallMode_SelectedItemChanged != null)
            {
                WallMode_SelectedItemChanged(selectedWallModeComboItem);
            }
        }

        /// <summary>
        /// Opens the monitor screen dialog modally, and only for a selected wall whose type is
        /// WALL_TYPE_TV. Other walls make the button do nothing, and the dialog result is not used.
        /// </summary>
        private void btnMonitorControl_Click(object sender, RoutedEventArgs e)
        {
            if (selectedWallComboItem != null && selectedWallComboItem.wallDevice != null && selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.WALL_TYPE_TV)
            {
                popupWindowScreenSetting dlg = new popupWindowScreenSetting(selectedWallComboItem.wallDevice.DeepCopy());
                dlg.ShowDialog();
            }
        }
    }

    
}
