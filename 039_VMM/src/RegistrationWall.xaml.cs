/*
 * Implements the wall registration screen: a tree of VMG units with their video walls, an
 * information panel for the selected node, a spread grid for shaping a wall's rows, columns and
 * merged zones, and auto-scan and manual panels for adding a wall under a VMG. Reads come from
 * IDataCenter and every change goes out as an ISystemManager SVMC_ request. Results arrive later
 * through OnEvent and OnResponse, which LayoutRoot_IsVisibleChanged registers each time the
 * control becomes visible; they rebuild the tree or adjust icons and the panel. The tree root and
 * the auto-scan list are static, so all instances share them. Selecting a node drives
 * UpdateWallInfo, and Draw, Apply and the size radio buttons rewrite the grid and the wall pattern
 * string.
 */
using System;
using System.Net;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

using CommonLib.Channels;
using Unity;
using VMM.Model;

using FarPoint.Win.Spread.CellType;
using VMM.Infrastructure;
using System.Collections.Generic;
using FarPoint.Win.Spread.Model;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using System.Timers;
using CommonLib.Control;
using CommonLib;
using CommonLib.Channels.Entities;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Threading;

namespace VMM
{
    public partial class RegistrationWall : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Resolved from the Unity container only at run time, so it stays null inside the XAML
        /// designer; every read of VMGs, walls and configuration lists in this control goes through
        /// it.
        /// </summary>
        private readonly IDataCenter dataCenter;
        /// <summary>
        /// Sends every change request (add, set, delete, wall mode, layout, auto-search) and also
        /// supplies the logged-in user's ParentUuid and the per-device online status used for tree
        /// icons.
        /// </summary>
        private readonly ISystemManager systemManager;

        /// <summary>
        /// Upper bound on row × column, checked by Apply, Draw Table and manual MAGIC registration.
        /// For example, 6 × 8 = 48 is accepted and 7 × 7 = 49 is rejected with the max-monitor
        /// alert.
        /// </summary>
        private readonly int NUM_MAX_MONITOR_IN_A_WALL = 48;

        /// <summary>
        /// Static, so every instance of this control shares one root. WallObjects exposes its
        /// Children as the tree's items, and a rebuild in any instance replaces the tree for all of
        /// them.
        /// </summary>
        protected static EnhancedTreeViewItem rootItem = new EnhancedTreeViewItem();

        /// <summary>
        /// Top-level items are VMG UnitModels and their Children are wall UnitModels. The
        /// visibility handler, OnEvent's VMG cases and UpdateWallsStatusIcon all walk exactly these
        /// two levels.
        /// </summary>
        public static ObservableCollection<EnhancedTreeViewItem> WallObjects
        {
            get
            {
                return rootItem.Children;
            }

            set
            {
                rootItem.Children = value;
            }
        }

        /// <summary>
        /// Rows of the auto-registration grid. OnEvent appends one per newly seen wall device,
        /// skipping MAC addresses already listed. The list is cleared before each scan, on refresh
        /// and after a wall is added, and because rows are numbered Count + 1, clearing restarts
        /// numbering at 1.
        /// </summary>
        public static ObservableCollection<WallAutoScanData> WallAutoScanCollection = new ObservableCollection<WallAutoScanData>();

        /// <summary>
        /// Flat SortedList filled from the tree by CMCommUtil. RefreshTreeView assigns a new
        /// instance each time, so entries from an earlier tree never survive a rebuild.
        /// </summary>
        public SortedList<Guid, List<UnitModel>> linearDevices;
        /// <summary>
        /// 하나의 에미터업체로 인한 월만 지원인지
        /// 다수의 에미터 업체를 지원하는 지 구분하는 라이센스
        /// </summary>
        private uint LicenseFeatureID_SI = 100;
        private uint LicenseFeatureID_PROMOTION = 101;
        /// <summary>
        /// Last feature ID given to RefreshWallType, and 0 until then. Only when it equals
        /// LicenseFeatureID_SI (100) are auto-search requests sent: from the auto toggle, the
        /// refresh button and after a wall is added.
        /// </summary>
        private uint m_nLicenseFeatureID = 0;

        public RegistrationWall()
        {
            InitializeComponent();

            // The designer check lets the designer create the control without resolving services.
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                dataCenter = App.UnityContainer.Resolve<IDataCenter>();
                systemManager = App.UnityContainer.Resolve<ISystemManager>();
            }

            // Runs before RefreshWallType has filled the combo. When an item exists, this raises
            // comboboxWallType_SelectionChanged, which decides which manual-entry fields are
            // shown.
            comboboxWallType.SelectedIndex = 0;
        }

        /// <summary>
        /// License에 따른 Wall 표시
        /// </summary>
        /// <param name="LicenseFeatureID"></param>
        public void RefreshWallType(uint LicenseFeatureID)
        {
            // Stores the feature ID for the later auto-search checks and rebuilds the manual
            // wall-type combo. With ID 100 both MAGIC and IP are offered; with any other value
            // only MAGIC is offered. Clearing the items drops the selection until
            // buttonCheckManual_Click sets index 0 again.
            m_nLicenseFeatureID = LicenseFeatureID;
            comboboxWallType.Items.Clear();

            if (LicenseFeatureID == LicenseFeatureID_SI)
            {
                comboboxWallType.Items.Add(new WallTypeComboItem(CommonLib.WALL_TYPE.MAGIC));
                comboboxWallType.Items.Add(new WallTypeComboItem(CommonLib.WALL_TYPE.IP));
            }
            else
            {
                comboboxWallType.Items.Add(new WallTypeComboItem(CommonLib.WALL_TYPE.MAGIC));
            }
        }
        

        /// <summary>
        /// Loads every object, lets CMCommUtil arrange them into the VMG → wall tree under the
        /// static root, passing the user's ParentUuid, and installs the result as WallObjects. It
        /// then rebuilds linearDevices from that tree. It runs on each showing and after VMG or
        /// wall add and delete events, so the tree's UnitModels are new objects after every call.
        /// </summary>
        public void RefreshTreeView()
        {
            //Select all objects
            IEnumerable<BaseObj> items = dataCenter.SelectAllItems();

            linearDevices = new SortedList<Guid, List<UnitModel>>();

            WallObjects = CMCommUtil.SortUnitListAsUnitModelsForWallTree(items, rootItem, systemManager.m_UserInfo.ParentUuid);

            // Register unit models to Linear Lists
            CMCommUtil.GetLinearUnitModelsFromRootUnitModels(WallObjects, ref linearDevices);
            // Forces layout now, so item containers can exist by the time
            // LayoutRoot_IsVisibleChanged asks for ContainerFromIndex(0) to select the first VMG.
            m_treeWall.UpdateLayout();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
        
        /// <summary>
        /// Help Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHelp_Click(object sender, RoutedEventArgs e)
        {
            // Shows the system diagram popup modally; the handler returns only after the popup
            // closes.
            popupSystemDiagram onoff = new popupSystemDiagram();
            onoff.ShowDialog();
        }
        
        /// <summary>
        /// Tree node selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_treeWall_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Only wall and VMG nodes refresh the panel. Any other node, or an item that is not a
            // UnitModel, leaves the panel showing the previous selection. Both branches call
            // UpdateWallInfo, which tells the two kinds apart itself.
            UnitModel treeSelectedItem = e.NewValue as UnitModel;
            if (treeSelectedItem == null) return;

            VideoWall wallDevice = treeSelectedItem.Unit as VideoWall;
            if (wallDevice != null)
            {
                UpdateWallInfo(treeSelectedItem);
            }
            else
            {
                Vmg vmgDevice = treeSelectedItem.Unit as Vmg;
                if (vmgDevice != null)
                {
                    UpdateWallInfo(treeSelectedItem);
                }
            }
        }

        /// <summary>
        /// Fills the information panel and sets visibility and enabled state by node kind. A
        /// VideoWall shows its fields, redraws the grid and then narrows the controls by wall type.
        /// A Vmg disables editing and hides every layout control. A null node blanks all fields and
        /// draws an empty 1×1 grid. The block at the end runs on every path and keeps license,
        /// model, properties and type read-only.
        /// </summary>
        private void UpdateWallInfo(UnitModel TreeSelectedItem)
        {
            //Wall Information
            if (TreeSelectedItem != null)
            {
                VideoWall wallDevice = TreeSelectedItem.Unit as VideoWall;

                //Wall인 경우
                if (wallDevice != null)
                {
                    // Re-enables and shows the shared wall controls first, undoing what the VMG
                    // branch may have hidden on an earlier selection, before the per-type branches
                    // below narrow them again.
                    textboxName.IsEnabled = true;
                    textboxDescription.IsEnabled = true;
                    textboxPort.IsEnabled = true;
                    IPInputBoxHost.IsEnabled = true;

                    textblockInfoRow.Visibility = System.Windows.Visibility.Visible;
                    textboxRow.Visibility = System.Windows.Visibility.Visible;
                    textblockInfoColumn.Visibility = System.Windows.Visibility.Visible;
                    textboxColumn.Visibility = System.Windows.Visibility.Visible;
                    buttonDrawWallTable.Visibility = System.Windows.Visibility.Visible;
                    textblockMaxMonitor.Visibility = System.Windows.Visibility.Visible;
                    textboxMaxMonitor.Visibility = System.Windows.Visibility.Visible;
                    buttonUnmergeOne.Visibility = System.Windows.Visibility.Visible;
                    buttonUnmergeAll.Visibility = System.Windows.Visibility.Visible;
                    ucspread.Visibility = System.Windows.Visibility.Visible;
                    buttonApply.IsEnabled = true;

                    textboxName.Text = wallDevice.Name;
                    textboxDescription.Text = wallDevice.Description;
                    textboxWallType.Text = wallDevice.m_nWallType.ToString();
                    textboxModel.Text = wallDevice.NetInfo.m_strModelName;
                    maskedtextboxIP.Text = wallDevice.NetInfo.GetAddress(CommonLib.ADDRESS_TYPE.LIVE);
                    textboxPort.Text = wallDevice.NetInfo.GetPort(CommonLib.ADDRESS_TYPE.LIVE).ToString();
                    // Row and column text are set here before the grid and radio buttons are
                    // touched. The radio Checked handlers further down parse these same textboxes,
                    // so this order matters.
                    textboxRow.Text = wallDevice.m_nRow.ToString();
                    textboxColumn.Text = wallDevice.m_nColumn.ToString();
                    textboxMaxMonitor.Text = wallDevice.m_nMaxPortCnt.ToString();

                    // For a 4 × 4 wall with 16 sources the box reads "Row: 4", "Column: 4" and
                    // "Max Source: 16" on three lines.
                    textboxProperties.Text = "Row: " + wallDevice.m_nRow + "\r\n"
                                           + "Column: " + wallDevice.m_nColumn + "\r\n"
                                           + "Max Source: " + wallDevice.m_nMaxPortCnt;

                    // A license channel of 0 is shown as the promotion license. Any other count is
                    // shown as the number, so 16 gives "16 Channel Licensed".
                    if (wallDevice.m_nLicenseChannel == 0)
                    {
                        textboxLicense.Text = "Promotion";
                    }
                    else
                    {
                        textboxLicense.Text = wallDevice.m_nLicenseChannel + " Channel Licensed";
                    }

                    if (wallDevice == null) return;
                    // Redraws the grid at the wall's stored row × column, cast from uint to int,
                    // and passes the wall object to the grid. The layout size is then reset with
                    // (0, 0), the same call made on resize and on becoming visible.
                    ucspread.MakeSpreadTable(SPREAD_TYPE.WALL_NONE_SPREAD, wallDevice, (int)wallDevice.m_nRow, (int)wallDevice.m_nColumn);
                    ucspread.MakeWallLayoutSize(0, 0);

                    // MAGIC and MATRIX walls have an editable layout: row, column and Draw Table
                    // are enabled, the size radio buttons are shown, and address and port are
                    // hidden.
                    if (wallDevice.m_nWallType == WALL_TYPE.MAGIC || wallDevice.m_nWallType == WALL_TYPE.MATRIX)
                    {
                        radiobuttonSameSize.Visibility = System.Windows.Visibility.Visible;
                        radiobuttonDifferentSize.Visibility = System.Windows.Visibility.Visible;

                        //Matrix면 Same Monitor Size은 항상 Check
                        if (wallDevice.m_nWallType == WALL_TYPE.MATRIX)
                        {
                            // Setting IsChecked raises radiobuttonSameSize_Checked when the state
                            // changes. That handler redraws the grid from a copy marked MATRIX,
                            // using the row and column text already set above. The explicit
                            // disables here cover the case where the radio was already checked and
                            // no event fires.
                            radiobuttonSameSize.IsChecked = true;
                            buttonUnmergeOne.IsEnabled = false;
                            buttonUnmergeAll.IsEnabled = false;
                        }
                        else if (wallDevice.m_nWallType == WALL_TYPE.MAGIC)
                        {
                            // Checking the different-size radio raises its handler, which enables
                            // unmerge and redraws as MAGIC. These lines repeat the enables for
                            // when the radio was already checked.
                            radiobuttonDifferentSize.IsChecked = true;
                            buttonUnmergeOne.IsEnabled = true;
                            buttonUnmergeAll.IsEnabled = true;
                        }

                        textblockInfoIpAddress.Visibility = System.Windows.Visibility.Hidden;
                        textblockInfoPort.Visibility = System.Windows.Visibility.Hidden;
                        IPInputBoxHost.Visibility = System.Windows.Visibility.Hidden;
                        textboxPort.Visibility = System.Windows.Visibility.Hidden;
                        textboxRow.Visibility = System.Windows.Visibility.Visible;
                        textboxColumn.Visibility = System.Windows.Visibility.Visible;
                        textboxMaxMonitor.Visibility = System.Windows.Visibility.Visible;
                        buttonDrawWallTable.Visibility = System.Windows.Visibility.Visible;
                        buttonUnmergeOne.Visibility = System.Windows.Visibility.Visible;
                        buttonUnmergeAll.Visibility = System.Windows.Visibility.Visible;

                        textboxRow.IsEnabled = true;
                        textboxColumn.IsEnabled = true;
                        textboxMaxMonitor.IsEnabled = true;
                        buttonDrawWallTable.IsEnabled = true;

                        // Max-monitor is hidden again for these two types, even though it was made
                        // visible just above. For them, max sources comes from row × column when
                        // Apply saves.
                        textblockMaxMonitor.Visibility = System.Windows.Visibility.Hidden;
                        textboxMaxMonitor.Visibility = System.Windows.Visibility.Hidden;

                        textblockInfoDefault.Visibility = System.Windows.Visibility.Hidden;
                        buttonDefault.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else if (wallDevice.m_nWallType == CommonLib.WALL_TYPE.IP)
                    {
                        // IP walls show address and port but lock row, column, max monitor, Draw
                        // Table and both unmerge buttons. They also reveal the Default button,
                        // which pushes a one-source-per-cell layout through buttonDefault_Click.
                        radiobuttonSameSize.Visibility = System.Windows.Visibility.Hidden;
                        radiobuttonDifferentSize.Visibility = System.Windows.Visibility.Hidden;

                        textblockInfoIpAddress.Visibility = System.Windows.Visibility.Visible;
                        textblockInfoPort.Visibility = System.Windows.Visibility.Visible;
                        IPInputBoxHost.Visibility = System.Windows.Visibility.Visible;
                        textboxPort.Visibility = System.Windows.Visibility.Visible;
                        textboxRow.Visibility = System.Windows.Visibility.Visible;
                        textboxColumn.Visibility = System.Windows.Visibility.Visible;
                        textboxMaxMonitor.Visibility = System.Windows.Visibility.Visible;
                        buttonDrawWallTable.Visibility = System.Windows.Visibility.Visible;
                        buttonUnmergeOne.Visibility = System.Windows.Visibility.Visible;
                        buttonUnmergeAll.Visibility = System.Windows.Visibility.Visible;

                        textboxRow.IsEnabled = false;
                        textboxColumn.IsEnabled = false;
                        textboxMaxMonitor.IsEnabled = false;
                        buttonDrawWallTable.IsEnabled = false;
                        buttonUnmergeOne.IsEnabled = false;
                        buttonUnmergeAll.IsEnabled = false;

                        textblockMaxMonitor.Visibility = System.Windows.Visibility.Visible;
                        textboxMaxMonitor.Visibility = System.Windows.Visibility.Visible;

                        textblockInfoDefault.Visibility = System.Windows.Visibility.Visible;
                        buttonDefault.Visibility = System.Windows.Visibility.Visible;
                    }
                    else if (wallDevice.m_nWallType == CommonLib.WALL_TYPE.AV)
                    {
                        // AV walls hide the grid with its row, column and max-monitor controls and
                        // both unmerge buttons. Only the common fields stay visible.
                        radiobuttonSameSize.Visibility = System.Windows.Visibility.Hidden;
                        radiobuttonDifferentSize.Visibility = System.Windows.Visibility.Hidden;

                        textblockInfoRow.Visibility = System.Windows.Visibility.Hidden;
                        textblockInfoColumn.Visibility = System.Windows.Visibility.Hidden;
                        textblockMaxMonitor.Visibility = System.Windows.Visibility.Hidden;
                        ucspread.Visibility = System.Windows.Visibility.Hidden;

                        textboxRow.Visibility = System.Windows.Visibility.Hidden;
                        textboxColumn.Visibility = System.Windows.Visibility.Hidden;
                        textboxMaxMonitor.Visibility = System.Windows.Visibility.Hidden;
                        buttonDrawWallTable.Visibility = System.Windows.Visibility.Hidden;
                        buttonUnmergeOne.Visibility = System.Windows.Visibility.Hidden;
                        buttonUnmergeAll.Visibility = System.Windows.Visibility.Hidden;
                    }
                }

                //VMG인 경우 - VMG 선택시 하는 일은 Name을 Disable 시키는 것,
                Vmg vmgDevice = TreeSelectedItem.Unit as Vmg;
                // A VMG node shows its name, address, version and license read-only. Apply is
                // disabled because buttonApply_Click only acts on walls, and every grid and
                // wall-only control is hidden.
                if (vmgDevice != null)
                {
                    textboxName.IsEnabled = false;
                    textboxDescription.IsEnabled = false;
                    textboxPort.IsEnabled = false;
                    IPInputBoxHost.IsEnabled = false;

                    textblockInfoRow.Visibility = System.Windows.Visibility.Hidden;
                    textboxRow.Visibility = System.Windows.Visibility.Hidden;
                    textblockInfoColumn.Visibility = System.Windows.Visibility.Hidden;
                    textboxColumn.Visibility = System.Windows.Visibility.Hidden;
                    buttonDrawWallTable.Visibility = System.Windows.Visibility.Hidden;
                    textblockMaxMonitor.Visibility = System.Windows.Visibility.Hidden;
                    textboxMaxMonitor.Visibility = System.Windows.Visibility.Hidden;
                    buttonUnmergeOne.Visibility = System.Windows.Visibility.Hidden;
                    buttonUnmergeAll.Visibility = System.Windows.Visibility.Hidden;
                    ucspread.Visibility = System.Windows.Visibility.Hidden;
                    buttonApply.IsEnabled = false;

                    textblockInfoDefault.Visibility = System.Windows.Visibility.Hidden;
                    buttonDefault.Visibility = System.Windows.Visibility.Hidden;

                    radiobuttonSameSize.Visibility = System.Windows.Visibility.Hidden;
                    radiobuttonDifferentSize.Visibility = System.Windows.Visibility.Hidden;

                    textboxName.Text = vmgDevice.Name;
                    textboxDescription.Text = vmgDevice.Description;
                    textboxWallType.Text = "VMG";
                    textboxModel.Text = vmgDevice.NetInfo.m_strModelName;
                    maskedtextboxIP.Text = vmgDevice.NetInfo.GetAddress(CommonLib.ADDRESS_TYPE.LIVE);
                    textboxPort.Text = vmgDevice.NetInfo.GetPort(CommonLib.ADDRESS_TYPE.LIVE).ToString();
                    // For a VMG the properties box holds the version string from NetInfo instead
                    // of the row and column summary used for walls.
                    textboxProperties.Text = vmgDevice.NetInfo.m_strVersion;
                    if (vmgDevice.m_nLicenseChannel == 0)
                        textboxLicense.Text = "Promotion";
                    else
                    {
                        textboxLicense.Text = vmgDevice.m_nLicenseChannel + " Channel Licensed";
                    }
                }
            }
            else
            {
                // With no node, every field is blanked and the properties box keeps its three
                // labels without values.
                textboxName.Text = "";
                textboxDescription.Text = "";
                textboxWallType.Text = "";
                textboxModel.Text = "";
                maskedtextboxIP.Text = "";
                textboxPort.Text = "";
                textboxRow.Text = "";
                textboxColumn.Text = "";
                textboxMaxMonitor.Text = "";
                textboxLicense.Text = "";
                textboxProperties.Text = "Row: " + "\r\n"
                                       + "Column: " + "\r\n"
                                       + "Max Source: ";

                // A 1×1 table with no wall object leaves the grid as an empty placeholder.
                ucspread.MakeSpreadTable(SPREAD_TYPE.WALL_NONE_SPREAD, null, 1, 1);
                ucspread.MakeWallLayoutSize(0, 0);
            }

            // Runs on every path, including the null one, so these four fields can never be
            // edited.
            textboxLicense.IsEnabled = false;
            textboxModel.IsEnabled = false;
            textboxProperties.IsEnabled = false;
            textboxWallType.IsEnabled = false;

            textblockInfoLicense.Visibility = System.Windows.Visibility.Visible;
            textboxLicense.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Saves panel edits to the selected wall. The steps run in a fixed order: reject an empty
        /// trimmed name, ask for confirmation, enforce the 64-character limits, require a wall
        /// node, write the text fields into the wall object, then validate the port. For MAGIC and
        /// MATRIX walls it also validates row and column, rebuilds the pattern from the grid and,
        /// when the layout or type changed, removes the wall's dependent configuration. CheckUpdate
        /// then sends the save.
        /// </summary>
        private void buttonApply_Click(object sender, RoutedEventArgs e)
        {
            Language language = CommonLib.Language.GetInstance();

            // Checks the trimmed text, so a name of only spaces is rejected. The 64-character
            // check below measures the untrimmed text.
            if (textboxName.Text.Trim().Length == 0)
            {
                popupAlert alert = popupAlert.Instance();
                alert.ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_ERR_NAME_FORMAT"), this);  
            }
            else
            {
                popupMessageBoxYesNo confirm = new popupMessageBoxYesNo();
                confirm.ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_CONFIRM_MODIFY_WALL"), this);
                // Declining the confirmation returns before anything on the wall object is
                // changed.
                if (confirm.DialogResult == false)
                {
                    return;
                }

                // Name and description are each limited to 64 characters. The limit is checked
                // after confirmation, so an over-long entry is reported only after the user has
                // confirmed.
                if (textboxName.Text.Length > 64 || textboxDescription.Text.Length > 64)
                {
                    popupAlert alert = popupAlert.Instance();
                    alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_MAXWORD_64"), this);
                    return;
                }

                UnitModel treeSelectedItem = m_treeWall.SelectedItem as UnitModel;
                if (treeSelectedItem == null) return;
                VideoWall wallDevice = treeSelectedItem.Unit as VideoWall;
                if (wallDevice == null) return;

                // The trimmed name is written back to the textbox so the panel shows exactly what
                // is stored.
                textboxName.Text = textboxName.Text.Trim();
                wallDevice.Name = textboxName.Text.Trim();

                wallDevice.Description = textboxDescription.Text;
                wallDevice.NetInfo.m_strModelName = textboxModel.Text;
                wallDevice.NetInfo.SetAddress(CommonLib.ADDRESS_TYPE.LIVE, maskedtextboxIP.Text);
                // The port must parse as UInt16 (0–65535), so "70000" or an empty box raises the
                // alert. Name, description, model and address were already written into the wall
                // object by this point.
                UInt16 nPort = 0;
                if (!UInt16.TryParse(textboxPort.Text, out nPort))
                {
                    popupAlert alert = popupAlert.Instance();
                    alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);
                    return;
                }
                wallDevice.NetInfo.SetPort(CommonLib.ADDRESS_TYPE.LIVE, nPort);

                // Both strings stay empty for IP and AV walls, so only MAGIC and MATRIX walls get
                // a recomputed pattern below.
                String strWallPattern = "";
                String strWallLayout = "";
                if (wallDevice.m_nWallType == CommonLib.WALL_TYPE.MAGIC || wallDevice.m_nWallType == CommonLib.WALL_TYPE.MATRIX)
                {
                    UInt32 nRow = 0;
                    UInt32 nColumn = 0;
                    bool bSuccess = false;

                    // The type comes from the radio buttons, so Apply can turn a MAGIC wall into
                    // MATRIX or back. The comparison further down also treats a type change as a
                    // layout change.
                    wallDevice.m_nWallType = getWallType();
                    // Row and column must each parse as UInt32 and be non-zero. The same rules are
                    // used in buttonDrawWallTable_Click.
                    if (!UInt32.TryParse(textboxRow.Text, out nRow) || nRow == 0)
                    {
                        popupAlert alert = popupAlert.Instance();
                        alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_ROW"), this);
                        return;
                    }

                    if (!UInt32.TryParse(textboxColumn.Text, out nColumn) || nColumn == 0)
                    {
                        popupAlert alert = popupAlert.Instance();
                        alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_COLUMN"), this);
                        return;
                    }

                    if (nRow * nColumn > NUM_MAX_MONITOR_IN_A_WALL)
                    {
                        popupAlert alert = popupAlert.Instance();
                        alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_MAX_MONITOR_48"), this);
                        return;
                    }

                    wallDevice.m_nRow = nRow;
                    wallDevice.m_nColumn = nColumn;
                    // Max sources equals the cell count, so a 4 × 3 wall gets 12.
                    wallDevice.m_nMaxPortCnt = nRow * nColumn;

                    List<string> wallZoomList = new List<string>();
                    //spread 에 들어있는 정보 읽어 넣기
                    int nMaxRow = ucspread.RowCount;
                    // The grid's own dimensions drive the pattern, so it reflects what Draw Table
                    // last drew. The header is "cells,rows,columns": a 3 × 4 grid gives "12,3,4".
                    int nMaxColumn = ucspread.ColumnCount;
                    int nLayoutCount = nMaxRow * nMaxColumn;
                    int nCount = nMaxRow * nMaxColumn;
                    string strWallHeader = nCount + "," + nMaxRow + "," + nMaxColumn;
                    strWallPattern = "";
                    // k numbers the cells 1..n in row-major order and becomes the middle part of
                    // the pattern, "1,2,...,n".
                    int k = 0;
                    for (int i = 0; i < nMaxRow; ++i)
                    {
                        for (int j = 0; j < nMaxColumn; ++j)
                        {
                            ++k;
                            // A range spanning more than one cell has RowCount + ColumnCount above
                            // 2, because a single cell gives 1 + 1. A 2 × 2 merge whose top-left
                            // cell is grid (0, 1) produces "Z,1,2,2,2,7" with 1-based row and
                            // column.
                            FarPoint.Win.Spread.Model.CellRange cell = ucspread.cellRange(i, j);
                            if (cell != null)
                            {
                                if ((cell.RowCount + cell.ColumnCount) > 2)
                                {
                                    int nRow0 = cell.Row + 1;
                                    int nColumn0 = cell.Column + 1;
                                    string strZoomArea = "Z," + nRow0 + "," + nColumn0 + "," + cell.RowCount + "," + cell.ColumnCount + ",";

                                    //zoom type
                                    strZoomArea = strZoomArea + 7;

                                    //입력값과 비교
                                    string same = wallZoomList.Find(item => item == strZoomArea);
                                    // Every cell inside a merge yields the same zone string, so a
                                    // 2 × 2 merge is visited four times. This lookup keeps only
                                    // the first copy.
                                    if (same == null)
                                        wallZoomList.Add(strZoomArea);

                                    // Writes each zone to the debug output only; it does not
                                    // affect the pattern.
                                    System.Diagnostics.Debug.WriteLine(strZoomArea);
                                }
                            }
                            // Only the last cell makes (i + 1) × (j + 1) equal the cell count,
                            // since both factors are then at their maximum. That cell is written
                            // without a trailing comma. In a 3 × 4 grid this happens only at i =
                            // 2, j = 3.
                            if (((i + 1) * (j + 1)) == (nLayoutCount))
                                strWallPattern = strWallPattern + k;
                            else
                                strWallPattern = strWallPattern + k + ",";
                        }
                    }

                    // The layout part begins with one base region covering the whole wall, then
                    // each zone after '#'. A 4 × 4 wall with one 2 × 2 merge at the top-left
                    // becomes "R,1,1,4,4,7#Z,1,1,2,2,7". The base region uses the validated row
                    // and column, while the header used the grid size.
                    strWallLayout = "R,1,1," + wallDevice.m_nRow + "," + wallDevice.m_nColumn + "," + 7;
                    for (int i = 0; i < wallZoomList.Count; i++)
                    {
                        strWallLayout = strWallLayout + "#" + wallZoomList[i];
                    }

                    // Counts the base region plus the zones, so one merge gives 2 and no merges
                    // gives 1.
                    int zoomArea = strWallLayout.Split('#').Length;
                    // Full format is "header,regions@cells@layout". A 2 × 2 wall with no merges
                    // gives "4,2,2,1@1,2,3,4@R,1,1,2,2,7".
                    strWallPattern = strWallHeader + "," + zoomArea + "@" + strWallPattern + "@" + strWallLayout;
                }

                // Re-reads the stored wall and compares its third '@' part and its type with the
                // new values. The stored pattern must hold at least two '@' separators for index 2
                // to exist.
                VideoWall ChangeWallInfo = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.WALL, wallDevice.Uuid) as VideoWall;
                if (ChangeWallInfo != null)
                {
                    string[] strPatternParts = ChangeWallInfo.m_strWallPattern.Split('@');
                    if ((ChangeWallInfo.m_nWallType == WALL_TYPE.MAGIC || ChangeWallInfo.m_nWallType == WALL_TYPE.MATRIX) &&
                        (strPatternParts[2] != null && strPatternParts[2] != strWallLayout) || ChangeWallInfo.m_nWallType != wallDevice.m_nWallType)
                    {
                        // On a change, layouts, sequences, spots and tiles bound to this wall are
                        // deleted, its monitor list is cleared and the new pattern installed.
                        // Otherwise the stored pattern is kept as it was.
                        DeleteWallAssignedItems(wallDevice.Uuid);

                        wallDevice.m_lstWallMonitor.Clear();
                        wallDevice.m_strWallPattern = strWallPattern;
                    }

                    // With bSetDelete true, CheckUpdate saves through SVMC_SetWallInfo. If a wall
                    // mode is active, it first asks the user to clear it.
                    CheckUpdate(wallDevice, CommonLib.CHANNEL_TYPE.WALL, wallDevice, true);
                }
            }
        }

        private WALL_TYPE getWallType()
        {
            // A checked same-size radio gives MATRIX; anything else gives MAGIC.
            WALL_TYPE wallType = WALL_TYPE.MATRIX;
            if ((bool)radiobuttonSameSize.IsChecked)
            {
                wallType = WALL_TYPE.MATRIX;
            }
            else
            {
                wallType = WALL_TYPE.MAGIC;
            }
            return wallType;
        }

        /// <summary>
        /// 월 속성 변경시 관련 모니터 레이아웃 및 시퀀스 초기화
        /// </summary>
        /// <param name="nWallUID"></param>
        /// <returns></returns>
        private bool DeleteWallAssignedItems(Guid nWallUID)
        {
            // Returns false only when the data center has no such wall. Otherwise it walks six
            // configuration lists (layouts, layout sequences, wall spots, monitor spots, tiles,
            // monitor sequences) and sends a delete request for each entry whose m_WallUuid
            // matches, then returns true. A list that is null or not a List<BaseConfig> is
            // skipped. Each foreach casts every element to the expected subtype.
            VideoWall ChangeWallInfo = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.WALL, nWallUID) as VideoWall;
            if (ChangeWallInfo == null)
            {
                return false;
            }

            List<BaseConfig> configList = dataCenter.SelectItemList(CommonLib.Channels.CONFIGURATION_TYPE.LAYOUT, "list") as List<BaseConfig>;
            if (configList != null)
            {
                foreach (WallLayout config in configList)
                {
                    if (config.m_WallUuid == nWallUID)
                    {
                        // Layout, layout-sequence, wall-spot and monitor-spot deletes also carry
                        // the wall id. Tile and monitor-sequence deletes below pass only the
                        // entry's own id.
                        systemManager.SVMC_DeleteWallLayout(nWallUID, config.Uuid);

                    }
                }
            }

            List<BaseConfig> seqList = dataCenter.SelectItemList(CommonLib.Channels.CONFIGURATION_TYPE.LAYOUT_SEQ, "list") as List<BaseConfig>;

            if (seqList != null)
            {
                foreach (WallSequence config in seqList)
                {
                    if (config.m_WallUuid == nWallUID)
                    {
                        systemManager.SVMC_DeleteWallLayoutSeq(nWallUID, config.Uuid);

                    }
                }
            }

            List<BaseConfig> spotList = dataCenter.SelectItemList(CommonLib.Channels.CONFIGURATION_TYPE.WALLSPOT, "list") as List<BaseConfig>;

            if (spotList != null)
            {
                foreach (WallSpot config in spotList)
                {
                    if (config.m_WallUuid == nWallUID)
                    {
                        systemManager.SVMC_DeleteWallSpot(nWallUID, config.Uuid);
                    }
                }
            }

            List<BaseConfig> monitorSpotList = dataCenter.SelectItemList(CommonLib.Channels.CONFIGURATION_TYPE.MONITORSPOT, "list") as List<BaseConfig>;

            if (monitorSpotList != null)
            {
                foreach (MonitorSpot config in monitorSpotList)
                {
                    if (config.m_WallUuid == nWallUID)
                    {
                        systemManager.SVMC_DeleteMonitorSpot(nWallUID, config.Uuid);
                    }
                }
            }

            List<BaseConfig> TileList = dataCenter.SelectItemList(CommonLib.Channels.CONFIGURATION_TYPE.TILE, "list") as List<BaseConfig>;

            if (TileList != null)
            {
                foreach (TileSpot config in TileList)
                {
                    if (config.m_WallUuid == nWallUID)
                    {
                        systemManager.SVMC_DeleteTileSpot(config.Uuid);
                    }
                }
            }

            List<BaseConfig> monitorSequenceList = dataCenter.SelectItemList(CommonLib.Channels.CONFIGURATION_TYPE.MONITOR_SEQ, "list") as List<BaseConfig>;

            if (monitorSequenceList != null)
            {
                foreach (MonitorSequence config in monitorSequenceList)
                {
                    if (config.m_WallUuid == nWallUID)
                    {
                        systemManager.SVMC_DeleteMonitorSeq(config.Uuid);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Loaded, View Visible
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutRoot_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Acts only when the control becomes visible. It clears the inputs, hooks container
            // generation, rebuilds the tree, registers OnEvent and OnResponse, localizes the
            // labels, resizes the grid and sets VMG icons from device status. It then selects the
            // first VMG if its container exists and strips the textbox context menus.
            if ((bool)e.NewValue)
            {
                InitializeUIComponent();

                // The handler removes itself once containers are generated and then selects the
                // first item. This covers showings where the containers do not exist yet when the
                // check near the end runs.
                m_treeWall.ItemContainerGenerator.StatusChanged += new EventHandler(ItemContainerGenerator_StatusChanged);
                RefreshTreeView();

                //Observe Any Event
                dataCenter.SetEventHandler(OnEvent, OnResponse);
                // Labels are localized on every showing and again when OnEvent reports an admin
                // language change.
                UpdateLanguage();

                ucspread.MakeWallLayoutSize(0, 0);

                // A VMG reported offline by SVMC_GetDeviceStatus gets disabled icons, and so do
                // its walls. MAGIC walls get the wall icon, AV walls the IP video wall icon, and
                // every other type the matrix icon. Online VMGs get their normal icons, and their
                // walls keep the icons they already had.
                foreach (UnitModel unitModel in WallObjects)
                {
                    if (systemManager.SVMC_GetDeviceStatus(unitModel.Uuid) == false)
                    {
                        unitModel.NormalImageString = @"/VMM;component\Icon\setup_tree_vmg_disable.png";
                        unitModel.MouseOverImageString = @"/VMM;component\Icon\setup_tree_vmg_disable.png";
                        unitModel.MouseDownImageString = @"/VMM;component\Icon\setup_tree_vmg_disable.png";
                        foreach (UnitModel childUnitModel in unitModel.Children)
                        {
                            VideoWall wall = childUnitModel.Unit as VideoWall;
                            if (wall != null)
                            {
                                switch (wall.m_nWallType)
                                {
                                    case WALL_TYPE.MAGIC:
                                        childUnitModel.NormalImageString = @"/VMM;component\Icon\setup_tree_wall_disable.png";
                                        childUnitModel.MouseOverImageString = @"/VMM;component\Icon\setup_tree_wall_disable.png";
                                        childUnitModel.MouseDownImageString = @"/VMM;component\Icon\setup_tree_wall_disable.png";
                                        break;
                                    case WALL_TYPE.AV:
                                        childUnitModel.NormalImageString = @"/VMM;component\Icon\setup_tree_IPVideoWall_disable.png";
                                        childUnitModel.MouseOverImageString = @"/VMM;component\Icon\setup_tree_IPVideoWall_disable.png";
                                        childUnitModel.MouseDownImageString = @"/VMM;component\Icon\setup_tree_IPVideoWall_disable.png";
                                        break;
                                    default:
                                        childUnitModel.NormalImageString = @"/VMM;component\Icon\setup_tree_wallmatrix_disable.png";
                                        childUnitModel.MouseOverImageString = @"/VMM;component\Icon\setup_tree_wallmatrix_disable.png";
                                        childUnitModel.MouseDownImageString = @"/VMM;component\Icon\setup_tree_wallmatrix_disable.png";
                                        break;
                                }

                            }
                        }
                    }
                    else
                    {
                        unitModel.NormalImageString = @"/VMM;component\Icon\setup_tree_vmg_normal.png";
                        unitModel.MouseOverImageString = @"/VMM;component\Icon\setup_tree_vmg_over.png";
                        unitModel.MouseDownImageString = @"/VMM;component\Icon\setup_tree_vmg_press.png";
                    }
                }

                // Selecting the first VMG container raises SelectedItemChanged, which fills the
                // panel. If the container is not generated yet,
                // ItemContainerGenerator_StatusChanged does this instead.
                if (WallObjects.Count > 0 && m_treeWall.Items.Count > 0)
                {
                    TreeViewItem treeVmG2ndItem = m_treeWall.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
                    if (treeVmG2ndItem != null)
                    {
                        treeVmG2ndItem.IsSelected = true;
                    }
                }

                //Voice Command에 의한 Text 오동작 방지(Edit, Context menu disabled)
                textboxColumn.ContextMenu = null;
                textboxDescription.ContextMenu = null;
                textboxLicense.ContextMenu = null;
                textboxManualColumn.ContextMenu = null;
                textboxManualDescription.ContextMenu = null;
                textboxManualName.ContextMenu = null;
                textboxManualPort.ContextMenu = null;
                textboxManualRow.ContextMenu = null;
                textboxMaxMonitor.ContextMenu = null;
                textboxModel.ContextMenu = null;
                textboxName.ContextMenu = null;
                textboxPort.ContextMenu = null;
                textboxProperties.ContextMenu = null;
                textboxRow.ContextMenu = null;
                textboxWallType.ContextMenu = null;
            }
        }

        /// <summary>
        /// Init UI Components
        /// </summary>
        private void InitializeUIComponent()
        {
            // Blanks the info fields, the manual-entry fields and the login credentials. The info
            // panel's address box (maskedtextboxIP), the tree and the grid are left untouched.
            textboxColumn.Text = "";
            textboxDescription.Text = "";
            textboxLicense.Text = "";
            maskedtextboxIP01.Text = "";
            textboxManualColumn.Text = "";
            textboxManualDescription.Text = "";
            textboxManualName.Text = "";
            textboxManualPort.Text = "";
            textboxManualRow.Text = "";
            textboxMaxMonitor.Text = "";
            textboxModel.Text = "";
            textboxName.Text = "";
            textboxPort.Text = "";
            textboxProperties.Text = "";
            textboxRow.Text = "";
            textboxWallType.Text = "";

            textboxLoginID.Text = "";
            textboxPW.Password = "";
        }

        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            // StatusChanged fires at several stages. Only the ContainersGenerated stage acts: it
            // unsubscribes, then selects and focuses the first top-level item so the panel fills.
            if (m_treeWall.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                m_treeWall.ItemContainerGenerator.StatusChanged -= new EventHandler(ItemContainerGenerator_StatusChanged);

                TreeViewItem treeVmGItem = m_treeWall.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
                if (treeVmGItem != null)
                {
                    treeVmGItem.IsSelected = true;
                    treeVmGItem.Focus();
                }
            }
        }

        /// <summary>
        /// 월 가로, 세로 Count 값 입력 후 Wall Table 생성
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDrawWallTable_Click(object sender, RoutedEventArgs e)
        {
            // Validates row and column as Apply does (non-zero, product ≤ 48) and writes them,
            // plus the radio-chosen type, into the selected wall object. It then redraws the grid
            // at that size. Nothing is sent to the server; Apply later reads the grid to build the
            // pattern.
            Language language = CommonLib.Language.GetInstance();
            UnitModel treeSelectedItem = m_treeWall.SelectedItem as UnitModel;
            if (treeSelectedItem == null) return;

            VideoWall wallDevice = treeSelectedItem.Unit as VideoWall;
            if (wallDevice == null) return;

            UInt32 nRow = 0;

            if (!UInt32.TryParse(textboxRow.Text, out nRow) || nRow == 0)
            {
                popupAlert alert = popupAlert.Instance();
                alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_ROW"), this);
                return;
            }

            UInt32 nColumn = 0;

            if (!UInt32.TryParse(textboxColumn.Text, out nColumn) || nColumn == 0)
            {
                popupAlert alert = popupAlert.Instance();
                alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_COLUMN"), this);
                return;
            }

            if (nRow * nColumn > NUM_MAX_MONITOR_IN_A_WALL)
            {
                popupAlert alert = popupAlert.Instance();
                alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_MAX_MONITOR_48"), this);
                return;
            }

            wallDevice.m_nRow = nRow;
            wallDevice.m_nColumn = nColumn;
            wallDevice.m_nWallType = getWallType();
            // int.Parse on the same text cannot fail here: UInt32 parsing passed, and a product of
            // at most 48 with both values ≥ 1 keeps each at 48 or less.
            ucspread.MakeSpreadTable(SPREAD_TYPE.WALL_NONE_SPREAD, wallDevice, int.Parse(textboxRow.Text), int.Parse(textboxColumn.Text));
        }

        private void buttonUnmerge_Click(object sender, RoutedEventArgs e)
        {
            
        }
        /// <summary>
        /// 월 자동 등록
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRegister_Click(object sender, RoutedEventArgs e)
        {
            // Registers the scanned device selected in the grid as an IP wall. It builds a 4 × 4
            // wall named "[Wall]" plus the address and port, with an all-zero placeholder pattern.
            // If the selected VMG has no wall yet, it attaches the wall there, copying the VMG's
            // license channel and user group, and sends SVMC_AddWallInfo. Success is reported
            // through OnResponse, and the tree refresh comes from the object-add event.
            WallAutoScanData selectedItem = _dataGrid.SelectedItem as WallAutoScanData;

            if (selectedItem == null)
            {
                return;
            }

            Language language = CommonLib.Language.GetInstance();

            // These limits check the info panel's name and description; the generated name does
            // not come from them.
            if (textboxName.Text.Length > 64 || textboxDescription.Text.Length > 64)
            {
                popupAlert alert = popupAlert.Instance();
                alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_MAXWORD_64"), this);
                return;
            }

            VideoWall newWall = new VideoWall();
            // A scan row with address A and port 5000 gives the name "[Wall]A:5000".
            newWall.Name = "[Wall]" + selectedItem.IPAddress + ":" + selectedItem.Port;
            newWall.m_nRow = 4;
            newWall.m_nColumn = 4;
            //Addr
            newWall.NetInfo.SetAddress(CommonLib.ADDRESS_TYPE.LIVE, selectedItem.IPAddress);
            //Port
            newWall.NetInfo.SetPort(CommonLib.ADDRESS_TYPE.LIVE, (UInt16)selectedItem.Port);
            newWall.m_nWallType = WALL_TYPE.IP;

            string strArea = "";

            // For the fixed 4 × 4 size this builds sixteen "0" entries joined by commas, with no
            // trailing comma after the last one.
            for (int i = 0; i < newWall.m_nRow * newWall.m_nColumn; i++)
            {
                if (i == (newWall.m_nRow * newWall.m_nColumn - 1))
                {
                    strArea += "0";
                }
                else
                {
                    strArea += "0" + ",";
                }
            }
            string strWallLayout = "0,0,0,0"; //row,column,custom row count,custom column count
            string strWallPattern = "R,0,0,0,0";

            // The result is "0,0,0,0@0,...,0@R,0,0,0,0", zero placeholders in all three parts. The
            // manual path instead numbers cells 1..n and covers the whole wall with the base
            // region.
            newWall.m_strWallPattern = strWallLayout + "@" + strArea + "@" + strWallPattern;

            // The "dictionary" query holds VMG units by Guid. When the selected node is a wall,
            // its Uuid is not a key, and the handler ends without an alert.
            Dictionary<Guid, BaseUnit> vmgDictionary = dataCenter.SelectItemList(CHANNEL_TYPE.DATACENTER, "dictionary") as Dictionary<Guid, BaseUnit>;
            UnitModel treeSelectedItem = m_treeWall.SelectedItem as UnitModel;

            //dictionary의 키값 검사를 하지 않으면, VMG(TreeSelectedItem)이 없는 경우 차기 wall을 등록 할 때, (key not found)에러 발생함
            if ((treeSelectedItem != null) && (vmgDictionary != null))
            {
                if (vmgDictionary.ContainsKey(treeSelectedItem.Uuid))
                {
                    // Only one wall is allowed per VMG. Any stored wall whose ParentUuid is the
                    // selected VMG stops registration with the already-added alert.
                    Boolean isExisted = false;
                    List<BaseUnit> tempWallList = dataCenter.SelectItemList(CHANNEL_TYPE.WALL, "list") as List<BaseUnit>;
                    if (tempWallList != null)
                    {
                        foreach (BaseUnit wallItem in tempWallList)
                        {
                            if (wallItem.ParentUuid == treeSelectedItem.Uuid)
                            {
                                isExisted = true;
                                break;
                            }
                        }
                    }

                    if (isExisted == false)
                    {
                        newWall.ParentUuid = vmgDictionary[treeSelectedItem.Uuid].Uuid;
                        newWall.m_nLicenseChannel = (vmgDictionary[treeSelectedItem.Uuid] as Vmg).m_nLicenseChannel;
                        newWall.m_UserGroupUuid = (vmgDictionary[treeSelectedItem.Uuid] as Vmg).m_UserGroupUuid;

                        //ParentGuid 검증을 하지 않으면, 예기치 않았던 Exception이 나옴
                        systemManager.SVMC_AddWallInfo(newWall.ParentUuid, newWall);
                    }
                    else
                    {
                        popupAlert alert = popupAlert.Instance();
                        alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_ALREADY_ADDED_WALL"), this);
                        return;
                    }
                }
            }
            else
            {
                // A missing dictionary shows a fixed-text alert, and a missing selection asks the
                // user to pick a VMG. Nothing is sent in either case.
                if (vmgDictionary == null)
                {
                    popupAlert alert = popupAlert.Instance();
                    alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, "VMG 없음.", this);
                }
                else if (treeSelectedItem == null)
                {
                    popupAlert alert = popupAlert.Instance();
                    alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_SELECT_VMG"), this);
                }
            }
        }

        /// <summary>
        /// 월 수동 등록
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonMannuallyRegister_Click(object sender, RoutedEventArgs e)
        {
            // Registers a wall from the manual form, using the combo type. MAGIC needs row and
            // column with a product of 48 or less. IP needs a dotted four-part address and a port.
            // AV also needs login and password and is fixed at 6 × 6. The pattern numbers cells
            // 1..n, and the wall is attached under the selected VMG with the same one-wall-per-VMG
            // rule as auto registration.
            Language language = CommonLib.Language.GetInstance();

            VideoWall newWall = new VideoWall();
            bool bRegisterdWall = true;
            newWall.Name = textboxManualName.Text.Trim();

            // The trimmed name is written back so the emptiness and length checks below see the
            // trimmed text.
            textboxManualName.Text = textboxManualName.Text.Trim();
            newWall.Description = textboxManualDescription.Text;
            WallTypeComboItem WallTypeCombo = comboboxWallType.SelectedItem as WallTypeComboItem;

            if (WallTypeCombo == null)
            {
                // With no type selected, only a plain message box is shown and nothing else
                // happens.
                System.Windows.MessageBox.Show("Wall Type 선택 실패");
            }
            else
            {
                if (textboxManualName.Text.Length == 0)
                {
                    popupAlert alert = popupAlert.Instance();
                    alert.ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_ERR_NAME_FORMAT"), this);
                }
                else
                {
                    if (textboxManualName.Text.Length > 64 || textboxManualDescription.Text.Length > 64)
                    {
                        popupAlert alert = popupAlert.Instance();
                        alert.ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_MAXWORD_64"), this);
                        return;
                    }

                    //wall type: magic, matrix
                    if (WallTypeCombo.GetComboType() == CommonLib.WALL_TYPE.MAGIC)
                    {
                        newWall.m_nWallType = CommonLib.WALL_TYPE.MAGIC;

                        //row
                        bRegisterdWall = UInt32.TryParse(textboxManualRow.Text, out newWall.m_nRow);
                        // TryParse writes straight into the wall's field, giving 0 on failure.
                        // Both a parse failure and an explicit 0 are rejected.
                        if (!bRegisterdWall || newWall.m_nRow == 0)
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_ROW"), this);
                            return;
                        }
                        //column
                        bRegisterdWall = UInt32.TryParse(textboxManualColumn.Text, out newWall.m_nColumn);
                        if (!bRegisterdWall || newWall.m_nColumn == 0)
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_COLUMN"), this);
                            return;
                        }

                        if (newWall.m_nRow * newWall.m_nColumn > NUM_MAX_MONITOR_IN_A_WALL)
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_MAX_MONITOR_48"), this);
                            return;
                        }

                        // Max sources is the cell count, so 6 × 8 gives 48.
                        newWall.m_nMaxPortCnt = newWall.m_nRow * newWall.m_nColumn;
                    }
                    else if (WallTypeCombo.GetComboType() == CommonLib.WALL_TYPE.IP)
                    {
                        // IP walls need name, address and port. The 64-character check is repeated
                        // here although the common check above has already passed.
                        if (textboxManualName.Text == "" || maskedtextboxIP01.Text == "" || textboxManualPort.Text == "")
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_CHECK_INPUT_ITEM"), this);
                            return;
                        }

                        if (textboxManualName.Text.Length > 64 || textboxManualDescription.Text.Length > 64)
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_MAXWORD_64"), this);
                            return;
                        }

                        //아이피 입력 검사 코드가 있었으나 그걸로 다 검증하지 못해서 추가로 검증합니다
                        String[] addrvalue = maskedtextboxIP01.Text.Split('.');
                        int ipcheck;

                        if (addrvalue.Length != 4)
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
                            return;
                        }
                        for (int i = 0; i < addrvalue.Length; i++)
                        {
                            if (addrvalue[i].Length <= 0)
                            {
                                popupAlert alert = popupAlert.Instance();
                                alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
                                return;
                            }
                            if (!IsNUM(addrvalue[i]))
                            {
                                popupAlert alert = popupAlert.Instance();
                                alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
                                return;
                            }
                            ipcheck = -1;
                            int.TryParse(addrvalue[i], out ipcheck);
                            if ((ipcheck < 0) || (ipcheck > 255))
                            {
                                popupAlert alert = popupAlert.Instance();
                                alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
                                return;
                            }
                        }

                        // The port must be non-empty, pass IsNUM and parse as UInt16, so "65536"
                        // is rejected at the UInt16 parse.
                        if (textboxManualPort.Text.Length <= 0)
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_PORT"), this);
                            return;
                        }

                        if (!IsNUM(textboxManualPort.Text))
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);
                            return;
                        }

                        UInt16 manualPort = 0;
                        if (!UInt16.TryParse(textboxManualPort.Text, out manualPort))
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);
                            return;
                        }


                        newWall.m_nWallType = WALL_TYPE.IP;
                        newWall.NetInfo.SetAddress(CommonLib.ADDRESS_TYPE.LIVE, maskedtextboxIP01.Text);
                        // Parses the port text again straight into the live port. The checks above
                        // have already shown this parse succeeds.
                        UInt16 port = newWall.NetInfo.GetPort(CommonLib.ADDRESS_TYPE.LIVE);
                        bRegisterdWall = UInt16.TryParse(textboxManualPort.Text, out port);
                        newWall.NetInfo.SetPort(CommonLib.ADDRESS_TYPE.LIVE, port);

                        if (!bRegisterdWall)
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);
                            return;
                        }
                    }
                    else if (WallTypeCombo.GetComboType() == CommonLib.WALL_TYPE.AV)
                    {
                        // AV walls need the same fields as IP walls plus a login ID and password.
                        // Both are checked for emptiness here and again before they are stored.
                        if (textboxManualName.Text == "" || maskedtextboxIP01.Text == "" || textboxManualPort.Text == "" || textboxLoginID.Text == "" || textboxPW.Password == "")
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_CHECK_INPUT_ITEM"), this);
                            return;
                        }

                        if (textboxManualName.Text.Length > 64 || textboxManualDescription.Text.Length > 64)
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_MAXWORD_64"), this);
                            return;
                        }

                        //아이피 입력 검사 코드가 있었으나 그걸로 다 검증하지 못해서 추가로 검증합니다
                        String[] addrvalue = maskedtextboxIP01.Text.Split('.');
                        int ipcheck;

                        if (addrvalue.Length != 4)
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
                            return;
                        }
                        for (int i = 0; i < addrvalue.Length; i++)
                        {
                            if (addrvalue[i].Length <= 0)
                            {
                                popupAlert alert = popupAlert.Instance();
                                alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
                                return;
                            }
                            if (!IsNUM(addrvalue[i]))
                            {
                                popupAlert alert = popupAlert.Instance();
                                alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
                                return;
                            }
                            ipcheck = -1;
                            int.TryParse(addrvalue[i], out ipcheck);
                            if ((ipcheck < 0) || (ipcheck > 255))
                            {
                                popupAlert alert = popupAlert.Instance();
                                alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
                                return;
                            }
                        }

                        if (textboxManualPort.Text.Length <= 0)
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_PORT"), this);
                            return;
                        }

                        if (!IsNUM(textboxManualPort.Text))
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);
                            return;
                        }

                        UInt16 manualPort = 0;
                        if (!UInt16.TryParse(textboxManualPort.Text, out manualPort))
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);
                            return;
                        }

                        if (textboxLoginID.Text.Length <= 0)
                            return;

                        if (textboxPW.Password.Length <= 0)
                            return;

                        // AV walls always get a fixed 6 × 6 grid of 36 cells. The login and
                        // password are stored in NetInfo with the address.
                        newWall.m_nRow = 6;
                        newWall.m_nColumn = 6;
                        newWall.NetInfo.m_strID = textboxLoginID.Text;
                        newWall.NetInfo.m_strPassword = textboxPW.Password;
                        newWall.m_nWallType = WALL_TYPE.AV;
                        newWall.NetInfo.SetAddress(CommonLib.ADDRESS_TYPE.LIVE, maskedtextboxIP01.Text);
                        UInt16 port = newWall.NetInfo.GetPort(CommonLib.ADDRESS_TYPE.LIVE);
                        bRegisterdWall = UInt16.TryParse(textboxManualPort.Text, out port);
                        newWall.NetInfo.SetPort(CommonLib.ADDRESS_TYPE.LIVE, port);

                        if (!bRegisterdWall)
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);
                            return;
                        }
                    }
                    else
                    {
                        popupAlert alert = popupAlert.Instance();
                        alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, "Type 선택 실패. 월.", this);
                        return;
                    }

                    string strArea = "";

                    // Cells are numbered from 1 with no trailing comma, so a 2 × 3 wall gives
                    // "1,2,3,4,5,6".
                    for (int i = 0; i < newWall.m_nRow * newWall.m_nColumn; i++)
                    {
                        if (i == (newWall.m_nRow * newWall.m_nColumn - 1))
                        {
                            strArea += (i + 1);
                        }
                        else
                        {
                            strArea += (i + 1) + ",";
                        }
                    }
                    // The header is "cells,rows,columns,1" and the layout is one base region
                    // covering the wall. A 2 × 3 wall ends up as
                    // "6,2,3,1@1,2,3,4,5,6@R,1,1,2,3,7", the format Apply also produces.
                    string strWallLayout = (newWall.m_nRow * newWall.m_nColumn) + "," + newWall.m_nRow + "," + newWall.m_nColumn + ",1";
                    string strWallPattern = "R,1,1," + newWall.m_nRow + "," + newWall.m_nColumn + ",7";

                    newWall.m_strWallPattern = strWallLayout + "@" + strArea + "@" + strWallPattern;

                    //IPAddress, Port가 유일한 Key값임
                    Dictionary<Guid, BaseUnit> vmgDictionary = dataCenter.SelectItemList(CHANNEL_TYPE.DATACENTER, "dictionary") as Dictionary<Guid, BaseUnit>;
                    UnitModel treeSelectedItem = m_treeWall.SelectedItem as UnitModel;

                    //dictionary의 키값 검사를 하지 않으면, VMG(TreeSelectedItem)이 없는 경우 차기 wall을 등록 할 때, (key not found)에러 발생함
                    if ((treeSelectedItem != null) && (vmgDictionary != null))
                    {
                        // Same rules as auto registration: the selection must be a VMG key and
                        // must not already own a wall. The new wall takes the VMG's license
                        // channel and user group.
                        if (vmgDictionary.ContainsKey(treeSelectedItem.Uuid))
                        {
                            Boolean isExisted = false;
                            List<BaseUnit> tempWallList = dataCenter.SelectItemList(CHANNEL_TYPE.WALL, "list") as List<BaseUnit>;
                            if (tempWallList != null)
                            {
                                foreach (BaseUnit wallItem in tempWallList)
                                {
                                    if (wallItem.ParentUuid == treeSelectedItem.Uuid)
                                    {
                                        isExisted = true;
                                        break;
                                    }
                                }
                            }

                            if (isExisted == false)
                            {
                                newWall.ParentUuid = vmgDictionary[treeSelectedItem.Uuid].Uuid;
                                newWall.m_nLicenseChannel = (vmgDictionary[treeSelectedItem.Uuid] as Vmg).m_nLicenseChannel;
                                newWall.m_UserGroupUuid = (vmgDictionary[treeSelectedItem.Uuid] as Vmg).m_UserGroupUuid;

                                //ParentGuid 검증을 하지 않으면, 예기치 않았던 Exception이 나옴
                                systemManager.SVMC_AddWallInfo(newWall.ParentUuid, newWall);
                            }
                            else
                            {
                                popupAlert alert = popupAlert.Instance();
                                alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_ALREADY_ADDED_WALL"), this);
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (vmgDictionary == null)
                        {
                            // Here a missing VMG dictionary shows a plain message box, unlike the
                            // popup used by auto registration.
                            System.Windows.MessageBox.Show("VMG 없음.");
                        }
                        else if (treeSelectedItem == null)
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_SELECT_VMG"), this);
                        }
                    }
                }
            }
        }

        private void buttonUnmergeOne_Click(object sender, RoutedEventArgs e)
        {
            // Splits the merge holding the grid's selected cell when it spans more than one cell.
            // It then renumbers the grid's monitor indexes for the row and column currently in the
            // textboxes.
            if (m_treeWall.Items.Count == 0) return;
            FarPoint.Win.Spread.Model.CellRange cell = ucspread.cellRange(ucspread.iSelectedRow, ucspread.iSelectedColumn);

            if (cell != null)
            {
                if ((cell.RowCount + cell.ColumnCount) > 2)
                {
                    ucspread.UnmergeCells(cell);
                }
            }

            //index 재설정
            ucspread.InitWMonitorindex(SPREAD_TYPE.WALL_NONE_SPREAD, uint.Parse(textboxRow.Text), uint.Parse(textboxColumn.Text));
        }

        private static bool IsNUM(String text)
        {
            // The pattern matches any character other than a digit, '.' or '-'. The method returns
            // true when none is found, so "12" and "" pass and "1a" fails. Callers follow it with
            // numeric parsing and range checks.
            Regex myRegex = new Regex("[^0-9.-]+");
            return !myRegex.IsMatch(text);
        }

        private void buttonUnmergeAll_Click(object sender, RoutedEventArgs e)
        {
            // Keeps only what precedes the first '#' in the stored pattern, which drops every zone
            // and leaves the base region. "4,2,2,2@1,2,3,4@R,1,1,2,2,7#Z,1,1,2,2,7" becomes
            // "4,2,2,2@1,2,3,4@R,1,1,2,2,7". The wall object is changed in place, and the grid is
            // redrawn from it.
            if (m_treeWall.Items.Count == 0) return;
            UnitModel treeSelectedItem = m_treeWall.SelectedItem as UnitModel;

            if (treeSelectedItem == null) return;

            VideoWall wallDevice = treeSelectedItem.Unit as VideoWall;
            if (wallDevice == null) return;

            if (wallDevice == null) return;
            string[] strTemp = wallDevice.m_strWallPattern.Split('#');
            wallDevice.m_strWallPattern = strTemp[0];
            ucspread.MakeSpreadTable(SPREAD_TYPE.WALL_NONE_SPREAD, wallDevice, (int)wallDevice.m_nRow, (int)wallDevice.m_nColumn);
        }

        /// <summary>
        /// 디바이스 삭제
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDelete_Click(object sender, RoutedEventArgs e)
        {
            Language language = CommonLib.Language.GetInstance();
            // Resets the manual panel's title to its localized text.
            textblockManualTitle.Text = language.GetText("IDS_SVM_MANREG_TITLE");

            // baseUnit is null when nothing is selected. The SelectedItem null checks in both
            // conditions keep it from being used then.
            BaseUnit baseUnit = m_treeWall.SelectedItem != null ? (BaseUnit)((UnitModel)m_treeWall.SelectedItem).Unit : null;
            if (m_treeWall.SelectedItem != null && baseUnit.ChannelType == CHANNEL_TYPE.WALL)
            {
                popupMessageBoxYesNo Yesno = new popupMessageBoxYesNo();
                if (Yesno.ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_CONFIRM_DELETE_WALL"), this) == System.Windows.MessageBoxResult.Yes)
                {
                    UnitModel treeSelectedItem = m_treeWall.SelectedItem as UnitModel;
                    if (treeSelectedItem == null) 
                        return;

                    VideoWall wallDevice = treeSelectedItem.Unit as VideoWall;
                    if (wallDevice == null)
                        return;

                    // A wall in a wall mode needs a second confirmation. Declining it stops the
                    // deletion, while a wall with no mode is deleted after the first confirmation
                    // alone.
                    if (wallDevice.m_LastWallModeType != WALLMODE.NONE)
                    {
                        popupMessageBoxYesNo confirm = new popupMessageBoxYesNo();
                        if (confirm.ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), this) == System.Windows.MessageBoxResult.Yes)
                        {
                            // Clearing the wall mode comes first. On success the local fields are
                            // reset and saved, and the delete request is sent whether or not
                            // clearing succeeded.
                            if (systemManager.SVMC_SetWallMode(wallDevice.ParentUuid, wallDevice.Uuid, CommonLib.WALLMODE.NONE, Guid.Empty))
                            {
                                //UUID 를 EMPTY로 셋팅
                                //복구 되었을 때 Local 상태와 동일하게 하기 위함
                                //서버에서 No wallMode 시 Wallmode uuid 클리어 하는 동작
                                wallDevice.m_LastWallModeUuid = Guid.Empty;
                                wallDevice.m_LastWallModeType = WALLMODE.NONE;

                                systemManager.SVMC_SetWallInfo(wallDevice, true);
                            }

                            systemManager.SVMC_DeleteWallInfo(wallDevice.Uuid);
                        }
                    }
                    else
                    {
                        systemManager.SVMC_DeleteWallInfo(wallDevice.Uuid);
                    }
                }
            }
            else if (m_treeWall.SelectedItem != null && baseUnit.ChannelType == CHANNEL_TYPE.DATACENTER)
            {
                popupMessageBoxYesNo Yesno = new popupMessageBoxYesNo();
                if (Yesno.ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_CONFIRM_DELETE_VMG2"), this) == System.Windows.MessageBoxResult.Yes)
                {
                    // Fallback when the VMG has no wall. CheckUpdate only sends a wall save when
                    // the wall's Uuid is not Guid.Empty.
                    VideoWall wallDevice = new VideoWall();

                    List<BaseObj> dataList = dataCenter.SelectAllItemsOfVMG(((UnitModel)m_treeWall.SelectedItem).Unit.Uuid);

                    foreach (BaseObj baseObj in dataList)
                    {
                        // Exact type match: the first object that is precisely a VideoWall becomes
                        // the wall handed to CheckUpdate.
                        if (baseObj.GetType() == typeof(VideoWall))
                        {
                            wallDevice = (VideoWall)baseObj;
                            break;
                        }
                    }
                    CheckUpdate(wallDevice, CHANNEL_TYPE.DATACENTER, ((UnitModel)m_treeWall.SelectedItem).Unit, false);
                }
            }
        }

        /// <summary>
        /// Shared save-or-delete path. If the wall has an active mode, the user is asked; No
        /// returns with nothing sent. Yes continues only if clearing the mode succeeds, after a 500
        /// ms pause. With no mode it continues directly. For WALL, bSetDelete true saves the wall
        /// and false deletes it. For DATACENTER, the wall's mode is reset and saved first, then
        /// true saves the VMG and false deletes it.
        /// </summary>
        private void CheckUpdate(VideoWall wallDevice, CHANNEL_TYPE UnitType, BaseObj unit, bool bSetDelete)
        {
            if (wallDevice.m_LastWallModeType != WALLMODE.NONE)
            {
                //WallMode 가 해지 되는 것을 알리기 위해서 추가함
                Language language = CommonLib.Language.GetInstance();

                popupMessageBoxYesNo confirm = new popupMessageBoxYesNo();
                if (confirm.ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), this) == System.Windows.MessageBoxResult.Yes)
                {
                    if (systemManager.SVMC_SetWallMode(wallDevice.ParentUuid, wallDevice.Uuid, CommonLib.WALLMODE.NONE, Guid.Empty))
                    {
                        // Sleeps on the calling thread for 500 ms between the mode-clearing
                        // request and the save or delete that follows.
                        Thread.Sleep(500);
                        switch (UnitType)
                        {
                            case CHANNEL_TYPE.WALL:
                                if (bSetDelete)
                                {
                                    ((VideoWall)unit).m_LastWallModeUuid = System.Guid.Empty;
                                    ((VideoWall)unit).m_LastWallModeType = CommonLib.WALLMODE.NONE;
                                    // Non-IP walls get max sources equal to the cell count, so 4 ×
                                    // 3 gives 12. IP walls keep their stored count, and the save
                                    // uses false as its second argument.
                                    if (((VideoWall)unit).m_nWallType != WALL_TYPE.IP)
                                    {
                                        ((VideoWall)unit).m_nMaxPortCnt = ((VideoWall)unit).m_nColumn * ((VideoWall)unit).m_nRow;
                                    }
                                    systemManager.SVMC_SetWallInfo((VideoWall)unit, false);
                                }
                                else
                                {
                                    systemManager.SVMC_DeleteWallInfo(unit.Uuid);
                                }
                                break;
                            case CHANNEL_TYPE.DATACENTER:
                                wallDevice.m_LastWallModeUuid = System.Guid.Empty;
                                wallDevice.m_LastWallModeType = CommonLib.WALLMODE.NONE;
                                // A wall without a real Uuid, such as the fallback made in
                                // buttonDelete_Click, is not sent to the server.
                                if (wallDevice.Uuid != Guid.Empty)
                                {
                                    systemManager.SVMC_SetWallInfo(wallDevice, true);
                                }
                                if (bSetDelete)
                                {
                                    systemManager.SVMC_SetVMGInfo((Vmg)unit);
                                }
                                else
                                {
                                    systemManager.SVMC_DeleteVMG(unit.Uuid);
                                }
                                break;
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                // Same actions as the branch above, taken at once with no prompt and no pause.
                switch (UnitType)
                {
                    case CHANNEL_TYPE.WALL:
                        if (bSetDelete)
                        {
                            ((VideoWall)unit).m_LastWallModeUuid = System.Guid.Empty;
                            ((VideoWall)unit).m_LastWallModeType = CommonLib.WALLMODE.NONE;
                            if (((VideoWall)unit).m_nWallType != WALL_TYPE.IP)
                            {
                                ((VideoWall)unit).m_nMaxPortCnt = ((VideoWall)unit).m_nColumn * ((VideoWall)unit).m_nRow;
                            }
                            systemManager.SVMC_SetWallInfo((VideoWall)unit, false);
                        }
                        else
                        {
                            systemManager.SVMC_DeleteWallInfo(unit.Uuid);
                        }
                        break;
                    case CHANNEL_TYPE.DATACENTER:
                        wallDevice.m_LastWallModeUuid = System.Guid.Empty;
                        wallDevice.m_LastWallModeType = CommonLib.WALLMODE.NONE;
                        if (wallDevice.Uuid != Guid.Empty)
                        {
                            systemManager.SVMC_SetWallInfo(wallDevice, true);
                        }
                        if (bSetDelete)
                        {
                            systemManager.SVMC_SetVMGInfo((Vmg)unit);
                        }
                        else
                        {
                            systemManager.SVMC_DeleteVMG(unit.Uuid);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Observer
        /// </summary>
        /// <param name="EvtObj"></param>
        /// <returns></returns>
        public Int32 OnEvent(EventObj EvtObj)
        {
            // Data center event callback, returning 0 for every event. It handles new scanned
            // devices, admin language changes, VMG icon changes, wall status, and object add,
            // update and delete. Other commands are ignored.
            switch (EvtObj.m_nCommand)
            {
                case EVENT_TYPE.NEW_DEVICE_CONNECTED:
                    {
                        // Assumes the event carries at least one data item and treats the first as
                        // the scanned device.
                        DeviceIpScan newDevice = EvtObj.m_lstData[0] as DeviceIpScan;
                        if (newDevice != null)
                        {
                            Boolean bExisted = false;

                            foreach (WallAutoScanData wallscandata in WallAutoScanCollection)
                            {
                                if (wallscandata.MacAddress.Equals(newDevice.m_strMACAddress))
                                {
                                    bExisted = true;
                                    break;
                                }
                            }

                            // Lists only devices whose model type contains "Wall"
                            // (case-sensitive). The status is "Registration" when some stored wall
                            // has the same live address and port, and DataGrid_SelectionChanged
                            // then disables Register for that row.
                            if (!bExisted && newDevice.m_strModelType.Contains("Wall"))
                            {
                                String strStatus = "Unregistration";
                                List<BaseUnit> wallUnits = dataCenter.SelectItemList(CHANNEL_TYPE.WALL, "list") as List<BaseUnit>;
                                if (wallUnits != null)
                                {
                                    List<BaseUnit> sameAddressWalls = wallUnits.FindAll(
                                        delegate(BaseUnit x)
                                    {
                                        return (((VideoWall)x).NetInfo.GetAddress(CommonLib.ADDRESS_TYPE.LIVE) == newDevice.m_strIPAddress
                                        && ((VideoWall)x).NetInfo.GetPort(CommonLib.ADDRESS_TYPE.LIVE) == newDevice.m_nPort);
                                    });
                                    if (sameAddressWalls != null && sameAddressWalls.Count > 0)
                                    {
                                        strStatus = "Registration";
                                    }
                                    else
                                        strStatus = "Unregistration";
                                }

                                // The row number is the list position plus one, so the third
                                // device listed shows 3.
                                WallAutoScanCollection.Add(new WallAutoScanData(WallAutoScanCollection.Count + 1, newDevice, strStatus));
                            }
                        }
                        break;
                    }
                case EVENT_TYPE.SET_CONFIG:
                    {
                        if (EvtObj.m_nSubCommand == CommonLib.SUB_EVENT_TYPE.ADMIN_MODEL_LICENSE)
                        {
                        } else if (EvtObj.m_nSubCommand == CommonLib.SUB_EVENT_TYPE.ADMIN_LANGUAGE)
                        {
                            UpdateLanguage();
                        }
                        break;
                    }
            case EVENT_TYPE.ADD_VMG:
                    {
                        // For the VMG matching the event Uuid, switches the VMG and each of its
                        // walls to disabled icons by wall type. MAGIC uses the wall icon, AV the
                        // IP video wall icon, and other types the matrix icon.
                        if (EvtObj.m_nSubCommand == CommonLib.SUB_EVENT_TYPE.DATACENTER)
                        {
                            foreach (EnhancedTreeViewItem vmgRoot in WallObjects)
                            {
                                UnitModel vmgModelRoot = (UnitModel)vmgRoot;
                                if (EvtObj.Uuid == vmgModelRoot.Uuid)
                                {
                                    vmgModelRoot.NormalImageString = @"/VMM;component\Icon\setup_tree_vmg_disable.png";
                                    vmgModelRoot.MouseOverImageString = @"/VMM;component\Icon\setup_tree_vmg_disable.png";
                                    vmgModelRoot.MouseDownImageString = @"/VMM;component\Icon\setup_tree_vmg_disable.png";
                                    foreach (EnhancedTreeViewItem walRoot in vmgModelRoot.Children)
                                    {
                                        UnitModel walModelRoot = (UnitModel)walRoot;
                                        VideoWall vw = walModelRoot.Unit as VideoWall;
                                        //월의 타입에 따른 아이콘 처리
                                        if (vw != null)
                                        {
                                            if (vw.m_nWallType == WALL_TYPE.MAGIC)
                                            {
                                                walModelRoot.NormalImageString = @"/VMM;component\Icon\setup_tree_wall_disable.png";
                                                walModelRoot.MouseOverImageString = @"/VMM;component\Icon\setup_tree_wall_disable.png";
                                                walModelRoot.MouseDownImageString = @"/VMM;component\Icon\setup_tree_wall_disable.png";
                                            }
                                            else if (vw.m_nWallType == WALL_TYPE.AV)
                                            {
                                                walModelRoot.NormalImageString = @"/VMM;component\Icon\setup_tree_IPVideoWall_disable.png";
                                                walModelRoot.MouseOverImageString = @"/VMM;component\Icon\setup_tree_IPVideoWall_disable.png";
                                                walModelRoot.MouseDownImageString = @"/VMM;component\Icon\setup_tree_IPVideoWall_disable.png";
                                            }
                                            else
                                            {
                                                walModelRoot.NormalImageString = @"/VMM;component\Icon\setup_tree_wallmatrix_disable.png";
                                                walModelRoot.MouseOverImageString = @"/VMM;component\Icon\setup_tree_wallmatrix_disable.png";
                                                walModelRoot.MouseDownImageString = @"/VMM;component\Icon\setup_tree_wallmatrix_disable.png";
                                            }
                                        }
                                    }

                                }

                            }
                        }
                    }
                    break;
            case EVENT_TYPE.DEL_VMG:
                    {
                        // Restores the VMG's normal icons and the normal wall icons of its MAGIC
                        // walls. Walls of other types keep the icons they already had.
                        if (EvtObj.m_nSubCommand == CommonLib.SUB_EVENT_TYPE.DATACENTER)
                        {
                            foreach (EnhancedTreeViewItem vmgRoot in WallObjects)
                            {
                                UnitModel vmgModelRoot = (UnitModel)vmgRoot;
                                if (EvtObj.Uuid == vmgModelRoot.Uuid)
                                {
                                    vmgModelRoot.NormalImageString = @"/VMM;component\Icon\setup_tree_vmg_normal.png";
                                    vmgModelRoot.MouseOverImageString = @"/VMM;component\Icon\setup_tree_vmg_over.png";
                                    vmgModelRoot.MouseDownImageString = @"/VMM;component\Icon\setup_tree_vmg_press.png";
                                    foreach (EnhancedTreeViewItem walRoot in vmgModelRoot.Children)
                                    {
                                        UnitModel walModelRoot = (UnitModel)walRoot;
                                        VideoWall vw = walModelRoot.Unit as VideoWall;
                                        if (vw != null)
                                        {
                                            if (vw.m_nWallType == WALL_TYPE.MAGIC)
                                            {
                                                walModelRoot.NormalImageString = @"/VMM;component\Icon\setup_tree_wall_normal.png";
                                                walModelRoot.MouseOverImageString = @"/VMM;component\Icon\setup_tree_wall_over.png";
                                                walModelRoot.MouseDownImageString = @"/VMM;component\Icon\setup_tree_wall_press.png";
                                            }
                             
                                        }
                                    }

                                }

                            }
                        }
                    }
                    break;
                case EVENT_TYPE.UPDATE_DEVICE_STATUS:
                    {
                        DeviceStatus deviceStatus = EvtObj.m_lstData[0] as DeviceStatus;
                        // Only wall status changes are handled here; VMG status events do nothing
                        // in this control.
                        if (deviceStatus != null && deviceStatus.m_nDeviceType == CHANNEL_TYPE.WALL)
                        {
                            UpdateWallsStatusIcon(deviceStatus);
                        }
                        break;
                    }
                case EVENT_TYPE.OBJECT_ADD:
                    Evt_AddObject(EvtObj);
                    break;
                case EVENT_TYPE.OBJECT_UPDATE:
                    Evt_UpdateObject(EvtObj);
                    break;
                case EVENT_TYPE.OBJECT_DELETE:
                    Evt_DeleteObject(EvtObj);
                    break;
            }


            return 0;
        }

        /// <summary>
        /// Object Add
        /// </summary>
        /// <param name="EvtObj"></param>
        private void Evt_AddObject(EventObj EvtObj)
        {
            // Both VMG and wall additions rebuild the tree. A new wall also clears the scan list
            // and, under feature ID 100, starts a new scan on the wall's parent VMG, so scanned
            // rows get fresh registration status.
            switch (EvtObj.m_nSubCommand)
            {
                case CommonLib.SUB_EVENT_TYPE.VMG:
                    {
                        Vmg Item = EvtObj.m_lstData[0] as Vmg;
                        if (Item != null)
                        {
                            RefreshTreeView();
                        }
                    }
                    break;
                case CommonLib.SUB_EVENT_TYPE.WALL:
                    {
                        VideoWall Item = EvtObj.m_lstData[0] as VideoWall;
                        if (Item != null)
                        {
                            RefreshTreeView();
                            //자동등록 List Clear
                            WallAutoScanCollection.Clear();

                            if (m_nLicenseFeatureID == LicenseFeatureID_SI)
                            {
                                systemManager.SVMC_AutoSearchDevice(Item.ParentUuid);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Object Update
        /// </summary>
        /// <param name="EvtObj"></param>
        private void Evt_UpdateObject(EventObj EvtObj)
        {
            // Updates the existing UnitModels in place instead of rebuilding the tree, so the
            // selection survives. VMGs are matched at the top level and walls among the children;
            // if the updated wall is the selected node, the panel is redrawn.
            switch (EvtObj.m_nSubCommand)
            {
                // Update VMG
                case CommonLib.SUB_EVENT_TYPE.VMG:
                    {
                        Vmg updatedVmg = EvtObj.m_lstData[0] as Vmg;
                        if (updatedVmg != null)
                        {
                            // The loop variable named rootItem hides the static field of the same
                            // name inside these loops only.
                            foreach (EnhancedTreeViewItem rootItem in WallObjects)
                            {
                                UnitModel tempUnitModel = (UnitModel)rootItem;
                                if (updatedVmg.Uuid == tempUnitModel.Uuid)
                                {
                                    tempUnitModel.Unit = updatedVmg;
                                    tempUnitModel.Name = updatedVmg.Name;
                                    tempUnitModel.ParentUuid = updatedVmg.ParentUuid;
                                }
                            }
                        }
                    }
                    break;

                // Update WALL
                case CommonLib.SUB_EVENT_TYPE.WALL:
                    {
                        VideoWall updatedWall = EvtObj.m_lstData[0] as VideoWall;
                        if (updatedWall != null)
                        {
                            foreach (EnhancedTreeViewItem rootItem in WallObjects)
                            {
                                UnitModel tempUnitModel = (UnitModel)rootItem;
                                foreach (UnitModel childItem in tempUnitModel.Children)
                                {
                                    if (updatedWall.Uuid == childItem.Uuid)
                                    {
                                        childItem.Unit = updatedWall;
                                        childItem.Name = updatedWall.Name;
                                        childItem.ParentUuid = updatedWall.ParentUuid;

                                        UnitModel selectedItem = m_treeWall.SelectedItem as UnitModel;
                                        if (selectedItem == childItem)
                                        {
                                            UpdateWallInfo(childItem);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Object delete
        /// </summary>
        /// <param name="EvtObj"></param>
        private void Evt_DeleteObject(EventObj EvtObj)
        {
            // Any VMG or wall deletion rebuilds the whole tree, and other sub-commands are
            // ignored.
            switch (EvtObj.m_nSubCommand)
            {
                case CommonLib.SUB_EVENT_TYPE.VMG:
                    {
                        RefreshTreeView();
                    }
                    break;
                case CommonLib.SUB_EVENT_TYPE.WALL:
                    {
                        RefreshTreeView();
                    }
                    break;
            }
        }

        /// <summary>
        /// Finds the wall node whose Uuid matches the status and re-reads that wall from the data
        /// center. IP walls use the matrix icon set and AV walls the IP video wall set, disabled
        /// when DISCONNECTED and normal otherwise. MAGIC and MATRIX icons are not changed here. If
        /// the data center no longer has the wall, the method returns at once and skips any
        /// remaining nodes.
        /// </summary>
        private void UpdateWallsStatusIcon(DeviceStatus deviceStatus)
        {
            foreach (UnitModel vmgRoot in WallObjects)
            {
                foreach (UnitModel walRoot in vmgRoot.Children)
                {
                    if (deviceStatus.Uuid == walRoot.Uuid)
                    {
                      VideoWall chVideoWall = dataCenter.SelectItem(CHANNEL_TYPE.WALL, walRoot.Uuid) as VideoWall;

                        if (chVideoWall == null)
                        {
                            return;
                        }

                        if (chVideoWall.m_nWallType == WALL_TYPE.IP)
                        {

                            if (chVideoWall != null && deviceStatus.m_nConnected == ENTITY_STATUS.DISCONNECTED)
                            {
                                walRoot.NormalImageString = @"/VMM;component\Icon\setup_tree_wallmatrix_disable.png";
                                walRoot.MouseOverImageString = @"/VMM;component\Icon\setup_tree_wallmatrix_disable.png";
                                walRoot.MouseDownImageString = @"/VMM;component\Icon\setup_tree_wallmatrix_disable.png";
                            }
                            else
                            {
                                walRoot.NormalImageString = @"/VMM;component\Icon\setup_tree_wallmatrix_normal.png";
                                walRoot.MouseOverImageString = @"/VMM;component\Icon\setup_tree_wallmatrix_over.png";
                                walRoot.MouseDownImageString = @"/VMM;component\Icon\setup_tree_wallmatrix_press.png";
                            }
                            
                        }
                        else if (chVideoWall.m_nWallType == WALL_TYPE.AV)
                        {

                            if (chVideoWall != null && deviceStatus.m_nConnected == ENTITY_STATUS.DISCONNECTED)
                            {
                                walRoot.NormalImageString = @"/VMM;component\Icon\setup_tree_IPVideoWall_disable.png";
                                walRoot.MouseOverImageString = @"/VMM;component\Icon\setup_tree_IPVideoWall_disable.png";
                                walRoot.MouseDownImageString = @"/VMM;component\Icon\setup_tree_IPVideoWall_disable.png";
                            }
                            else
                            {
                                walRoot.NormalImageString = @"/VMM;component\Icon\setup_tree_IPVideoWall_normal.png";
                                walRoot.MouseOverImageString = @"/VMM;component\Icon\setup_tree_IPVideoWall_over.png";
                                walRoot.MouseDownImageString = @"/VMM;component\Icon\setup_tree_IPVideoWall_press.png";
                            }
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Response
        /// </summary>
        /// <param name="ResObj"></param>
        /// <returns></returns>
        public Int32 OnResponse(RequestObj ResObj)
        {
            // Response callback, with the UI-thread check just below. A call from another thread
            // is re-posted through Dispatcher.BeginInvoke and returns 0 at once, so the switch
            // below always runs on the UI thread.
            Language language = CommonLib.Language.GetInstance();

            if (Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                switch (ResObj.m_nCommand)
                {
                    // Note: Add Wall Info by Manual Wall Registration
                    case REQ_TYPE.ADD_WALL_INFO:
                        if (ResObj.m_nResCode == RES_CODE.OK)
                        {
                            VideoWall wall = ResObj.m_lstData[0] as VideoWall;
                            foreach (UnitModel aWallItem in WallObjects)
                            {
                                if (aWallItem.Uuid == wall.ParentUuid)
                                {
                                }
                            }
                            // After a successful add, both registration toggles are unchecked and
                            // the success alert is shown.
                            buttonCheckManual.IsChecked = false;
                            buttonCheckAuto.IsChecked = false;
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.INFO, language.GetText("IDS_SVM_MSG_SUC_TO_RUN"), this);
                        }
                        else
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.INFO, language.GetText("IDS_SVM_MSG_FAIL_TO_RUN"), this);
                        }
                        break;
                    case REQ_TYPE.ADD_VMG_INFO:
                        if (ResObj.m_nResCode == RES_CODE.OK)
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.INFO, language.GetText("IDS_SVM_MSG_SUC_TO_RUN"), this);
                        }
                        else
                        {
                            popupAlert alert = popupAlert.Instance();
                            alert.ShowDialog(MESSAGEBOX_TITLE.INFO, language.GetText("IDS_SVM_MSG_FAIL_TO_RUN"), this);
                        }
                        break;
                    case REQ_TYPE.SET_WALL_INFO:
                        {
                            if (ResObj.m_nResCode == RES_CODE.OK)
                            {
                                // A successful SET_WALL_INFO shows the success alert only for the
                                // GET_WALL_MODE and SET_WALL_LAYOUT sub-commands, and other
                                // successes are silent. Any failure shows the failure alert.
                                if (ResObj.m_nSubCommand == CommonLib.SUB_REQ_TYPE.GET_WALL_MODE)
                                {
                                    popupAlert alert = popupAlert.Instance();
                                    alert.ShowDialog(MESSAGEBOX_TITLE.INFO, language.GetText("IDS_SVM_MSG_SUC_TO_RUN"), this);
                                    
                                    VideoWall wall = ResObj.m_lstData[0] as VideoWall;
                                    if (wall != null)
                                    {

                                    }
                                }
                                else if (ResObj.m_nSubCommand == SUB_REQ_TYPE.SET_WALL_LAYOUT)
                                {
                                    popupAlert alert = popupAlert.Instance();
                                    alert.ShowDialog(MESSAGEBOX_TITLE.INFO, language.GetText("IDS_SVM_MSG_SUC_TO_RUN"), this);                                   
                                }
                            }
                            else
                            {
                                popupAlert alert = popupAlert.Instance();
                                alert.ShowDialog(MESSAGEBOX_TITLE.INFO, language.GetText("IDS_SVM_MSG_FAIL_TO_RUN"), this);
                            }
                        }
                        break;
                    case CommonLib.REQ_TYPE.MATRIX_REGIST:
                        switch (ResObj.m_nSubCommand)
                        {
                            case SUB_REQ_TYPE.REAL_TIME:
                                {
                                    // For real-time registration replies, scan rows matching the
                                    // reply's address and port get the failure text when the code
                                    // is not OK. The manual-mode alert below also shows that
                                    // reason.
                                    if (ResObj.m_lstData[0] != null)
                                    {
                                        MatrixRegist registerData = ResObj.m_lstData[0] as MatrixRegist;
                                        foreach (WallAutoScanData wallscan in WallAutoScanCollection)
                                        {
                                            if (registerData != null && wallscan.IPAddress == registerData.m_strAddress && wallscan.Port == registerData.m_nPort)
                                            {
                                                //DataBase에 연결에러 또한 체크한다
                                                if (ResObj.m_nResCode != RES_CODE.OK)
                                                {
                                                    wallscan.Status = CommonLib.CommUtil.GetFailMessagefromResCode(ResObj.m_nResCode);
                                                }
                                            }
                                        }

                                        // The popup appears only while the manual toggle is
                                        // checked. During auto registration the failure shows only
                                        // in the row's status column.
                                        if (buttonCheckManual.IsChecked == true)
                                        {
                                            //OK가 아니면 내부서버 등록 에러라는 에러이다
                                            if (ResObj.m_nResCode != RES_CODE.OK)
                                            {
                                                popupAlert alert = popupAlert.Instance();
                                                alert.ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_ERROR_REGISTRATION_FAIL")
                                                    + " (" + CommonLib.CommUtil.GetFailMessagefromResCode(ResObj.m_nResCode) + ")", this);
                                            }

                                        }
                                    }
                                }
                                break;
                            case SUB_REQ_TYPE.REAL_WALL_TIME:
                                {
                                    // Wall registration replies update no rows. They only show the
                                    // failure alert while the manual toggle is checked.
                                    if (ResObj.m_lstData[0] != null)
                                    {
                                        if (buttonCheckManual.IsChecked == true)
                                        {
                                            if (ResObj.m_nResCode != RES_CODE.OK)
                                            {
                                                popupAlert alert = popupAlert.Instance();
                                                alert.ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_ERROR_REGISTRATION_FAIL")
                                                    + " (" + CommonLib.CommUtil.GetFailMessagefromResCode(ResObj.m_nResCode) + ")", this);
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                        break;
                    case CommonLib.REQ_TYPE.RTSP_GET_STATUS:
                        // RTSP status replies go to Res_GetConnectStat, which updates wall icons.
                        Res_GetConnectStat(ResObj);
                        break;
                }
            }
            else
            {
                // DeleOnResponse wraps this same method, so the posted call takes the UI-thread
                // branch.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DeleOnResponse(OnResponse), ResObj);
            }

            return 0;
        }

        private void Res_GetConnectStat(RequestObj ResObj)
        {
            // Each DeviceStatus in the reply is examined. Walls update their tree icons, VMG
            // entries do nothing, and any item that is not a DeviceStatus is skipped.
            foreach (BaseObj unitObj in ResObj.m_lstData)
            {
                DeviceStatus stat = unitObj as DeviceStatus;


                if (stat != null)
                {
                    switch (stat.m_nDeviceType)
                    {
                        case CHANNEL_TYPE.VMG:
                            break;
                        case CHANNEL_TYPE.WALL:
                            UpdateWallsStatusIcon(stat);
                            break;
                    }
                }
            }
        }

        private void comboboxWallType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Acts only when an item is added, so clearing the combo in RefreshWallType leaves the
            // fields as they were. IP shows address and port, MAGIC shows row and column, and AV
            // shows address, port, login and password.
            if (e.AddedItems.Count > 0 && e.AddedItems[0].GetType() == typeof(WallTypeComboItem))
            {
                WallTypeComboItem wallTypeCombo = e.AddedItems[0] as WallTypeComboItem;
                if (wallTypeCombo == null)
                {
                    return;
                }

                //Address Port Combo 에 달린거 아니면 다 숨김
                if (wallTypeCombo.GetComboType() == CommonLib.WALL_TYPE.IP)
                {
                    textblockManualAddress.Visibility = System.Windows.Visibility.Visible;
                    textblockManualPort.Visibility = System.Windows.Visibility.Visible;
                    IPInputBoxHost01.Visibility = System.Windows.Visibility.Visible;
                    textboxManualPort.Visibility = System.Windows.Visibility.Visible;
                    textboxManualRow.Visibility = System.Windows.Visibility.Hidden;
                    textboxManualColumn.Visibility = System.Windows.Visibility.Hidden;
                    textblockManualRow.Visibility = System.Windows.Visibility.Hidden;
                    textblockManualColumn.Visibility = System.Windows.Visibility.Hidden;
                    textblockLoginID.Visibility = System.Windows.Visibility.Hidden;
                    textboxLoginID.Visibility = System.Windows.Visibility.Hidden;
                    textblockPW.Visibility = System.Windows.Visibility.Hidden;
                    textboxPW.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (wallTypeCombo.GetComboType() == CommonLib.WALL_TYPE.MAGIC)
                {
                    textblockManualAddress.Visibility = System.Windows.Visibility.Hidden;
                    textblockManualPort.Visibility = System.Windows.Visibility.Hidden;
                    IPInputBoxHost01.Visibility = System.Windows.Visibility.Hidden;
                    textboxManualPort.Visibility = System.Windows.Visibility.Hidden;
                    textboxManualRow.Visibility = System.Windows.Visibility.Visible;
                    textboxManualColumn.Visibility = System.Windows.Visibility.Visible;
                    textblockManualRow.Visibility = System.Windows.Visibility.Visible;
                    textblockManualColumn.Visibility = System.Windows.Visibility.Visible;
                    textblockLoginID.Visibility = System.Windows.Visibility.Hidden;
                    textboxLoginID.Visibility = System.Windows.Visibility.Hidden;
                    textblockPW.Visibility = System.Windows.Visibility.Hidden;
                    textboxPW.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (wallTypeCombo.GetComboType() == CommonLib.WALL_TYPE.AV)
                {
                    textblockManualAddress.Visibility = System.Windows.Visibility.Visible;
                    textblockManualPort.Visibility = System.Windows.Visibility.Visible;
                    IPInputBoxHost01.Visibility = System.Windows.Visibility.Visible;
                    textboxManualPort.Visibility = System.Windows.Visibility.Visible;
                    textboxManualRow.Visibility = System.Windows.Visibility.Hidden;
                    textboxManualColumn.Visibility = System.Windows.Visibility.Hidden;
                    textblockManualRow.Visibility = System.Windows.Visibility.Hidden;
                    textblockManualColumn.Visibility = System.Windows.Visibility.Hidden;
                    textblockLoginID.Visibility = System.Windows.Visibility.Visible;
                    textboxLoginID.Visibility = System.Windows.Visibility.Visible;
                    textblockPW.Visibility = System.Windows.Visibility.Visible;
                    textboxPW.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        private void buttonCheckManual_Checked(object sender, RoutedEventArgs e)
        {
            // Each time the manual toggle becomes checked, the manual inputs and credentials are
            // cleared so entries from an earlier use do not carry over.
            if ((bool)((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked)
            {
                textboxManualName.Text = "";
                textboxManualDescription.Text = "";
                textboxManualRow.Text = "";
                textboxManualColumn.Text = "";
                maskedtextboxIP01.Text = "";
                textboxManualPort.Text = "";

                textboxLoginID.Text = "";
                textboxPW.Password = "";
            }
        }

        private void m_treeWall_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void m_treeWall_MouseLeave(object sender, MouseEventArgs e)
        {

        }

        private void m_treeWall_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void textblockTreeNode_MouseEnter(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// auto wall
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCheckAuto_Click(object sender, RoutedEventArgs e)
        {
            // CanIAddSomeWallDevice also returns true when the toggle is being unchecked. In both
            // accepted cases, Register is enabled, the scan list cleared, a scan requested under
            // feature ID 100, and the info address box hidden. A refused check shows the
            // select-VMG alert and unchecks the toggle.
            Language language = CommonLib.Language.GetInstance();

            if (CanIAddSomeWallDevice(e))
            {
                buttonAutoRegister.IsEnabled = true;

                //IPMonitor Scan List를 초기화 시킴
                WallAutoScanCollection.Clear();

                if (m_nLicenseFeatureID == LicenseFeatureID_SI)
                {
                    systemManager.SVMC_AutoSearchDevice(((UnitModel)m_treeWall.SelectedItem).Uuid);                    
                }

                IPInputBoxHost.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                popupAlert alert = popupAlert.Instance();
                alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_SELECT_VMG"), this);
                buttonCheckAuto.IsChecked = false;
            }

            // The manual address box is hidden on both paths.
            IPInputBoxHost01.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// manual wall 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCheckManual_Click(object sender, RoutedEventArgs e)
        {
            Language language = CommonLib.Language.GetInstance();

            // Uses the same check as the auto toggle. Afterwards the type combo is reset to its
            // first entry, which re-runs the field layout for that type.
            if (CanIAddSomeWallDevice(e))
            {
                IPInputBoxHost.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                popupAlert alert = popupAlert.Instance();
                alert.ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_SELECT_VMG"), this);
                buttonCheckManual.IsChecked = false;
            }

            comboboxWallType.SelectedIndex = 0;
            IPInputBoxHost01.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// 트리에서 선택된 VMG노드에 월을 추가할 수 있는지
        /// </summary>
        /// <returns></returns>
        private bool CanIAddSomeWallDevice(RoutedEventArgs e)
        {
            // No selection unchecks the toggle and returns false. A checked toggle with a
            // selection whose type is exactly UnitModel returns true only when the unit is a Vmg;
            // for other units it returns false and the caller unchecks. An unchecked toggle
            // returns true. Any other case unchecks and returns false.
            if (m_treeWall.SelectedItem == null)
            {
                ((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked = false;
                return false;
            }

            if (((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked == true && m_treeWall.SelectedItem.GetType() == typeof(UnitModel))
            {
                UnitModel selectedUnit = m_treeWall.SelectedItem as UnitModel;

                if (selectedUnit.Unit is Vmg)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked == false)
            {
                return true;
            }
            else
            {
                ((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked = false;
                return false;
            }
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Register is enabled by default and disabled only when the newly selected row's
            // status is "Registration". A row whose status became a failure message keeps Register
            // enabled.
            buttonAutoRegister.IsEnabled = true;
            if (e.AddedItems.Count > 0 && e.AddedItems[0].GetType() == typeof(WallAutoScanData))
            {
                WallAutoScanData wallScanData = e.AddedItems[0] as WallAutoScanData;
                if (wallScanData != null)
                {
                    if (wallScanData.Status == "Registration")
                    {
                        buttonAutoRegister.IsEnabled = false;
                    }
                }
            }
        }

        private void UpdateLanguage()
        {
            // Assigns every localized label, header, button and tooltip text. textblockWallList is
            // assigned twice, and the later registration-description text is the one that stays.
            Language language = CommonLib.Language.GetInstance();

            textblockManualTitle.Text = language.GetText("IDS_SVM_MANREG_TITLE");
            textblockAutoTitle.Text = language.GetText("IDS_SVM_AUTOREG_TITLE");
            textblockWallList.Text = language.GetText("IDS_SVM_WALL_LIST");
            textblockWallInformation.Text = language.GetText("IDS_SVM_DEVICE_INFO");
            textblockInfoName.Text = language.GetText("IDS_SVM_NAME");
            textblockInfoDeviceType.Text = language.GetText("IDS_SVM_DEVICE_TYPE");
            textblockInfoModelName.Text = language.GetText("IDS_SVM_MODEL");
            textblockInfoIpAddress.Text = language.GetText("IDS_CMS_IP_ADDRESS");
            textblockInfoPort.Text = language.GetText("IDS_CMS_PORT_NUMBER");
            textblockInfoDesc.Text = language.GetText("IDS_SVM_DESCRIPTION");
            textblockInfoProperty.Text = language.GetText("IDS_SVM_PROPERTY");
            textblockInfoLicense.Text = language.GetText("IDS_SVM_LICENSE");
            textblockInfoDefault.Text = language.GetText("IDS_SVM_DEFAULT");

            textblockInfoColumn.Text = language.GetText("IDS_SVM_COLUMN");
            textblockInfoRow.Text = language.GetText("IDS_SVM_ROW");
            textblockMaxMonitor.Text = language.GetText("IDS_SVM_MAX_SOURCES");

            datagridAutoNumber.Header = language.GetText("IDS_SVM_NUMBER");
            datagridAutoModel.Header = language.GetText("IDS_SVM_MODEL");
            datagridAutoDeviceName.Header = language.GetText("IDS_SVM_NAME");
            datagridAutoIPAddress.Header = language.GetText("IDS_CMS_IP_ADDRESS");
            datagridAutoMacAddress.Header = language.GetText("IDS_SVM_MAC_ADDRESS");
            datagridAutoPort.Header = language.GetText("IDS_CMS_PORT_NUMBER");
            datagridAutoStatus.Header = language.GetText("IDS_SVM_STATUS");

            textblockAutoID.Text = language.GetText("IDS_SVM_ID");
            textblockAutoPW.Text = language.GetText("IDS_SVM_LOGIN_PW");

            textblockManualName.Text = language.GetText("IDS_SVM_NAME");
            textblockManualDesc.Text = language.GetText("IDS_SVM_DESCRIPTION");
            textblockManualAddress.Text = language.GetText("IDS_CMS_IP_ADDRESS");
            textblockManualPort.Text = language.GetText("IDS_CMS_PORT_NUMBER");
            textblockManualDeviceType.Text = language.GetText("IDS_SVM_DEVICE_TYPE");
            textblockManualRow.Text = language.GetText("IDS_SVM_ROW");
            textblockManualColumn.Text = language.GetText("IDS_SVM_COLUMN");

            buttonDrawWallTable.Content = language.GetText("IDS_SVM_CONFIRM");
            buttonApply.Content = language.GetText("IDS_SVM_SAVE");
            buttonMannuallyRegister.Content = language.GetText("IDS_SVM_REGISTRATION");
            buttonMannuallyCancel.Content = language.GetText("IDS_SVM_CLOSE");

            buttonAutoRegister.Content = language.GetText("IDS_SVM_REGISTRATION");
            buttonAutoCancel.Content = language.GetText("IDS_SVM_CLOSE");

            buttonCheckAuto.ToolTip = language.GetText("IDS_SVM_AUTOREG_TITLE");
            buttonCheckManual.ToolTip = language.GetText("IDS_SVM_MANREG_TITLE");
            buttonDelete.ToolTip = language.GetText("IDS_SVM_DELETE");
            buttonApply.ToolTip = language.GetText("IDS_SVM_SAVE");
            buttonDrawWallTable.ToolTip = language.GetText("IDS_SVM_CONFIRM");
            buttonUnmergeOne.ToolTip = language.GetText("IDS_SVM_UNMERGE");
            buttonUnmergeAll.ToolTip = language.GetText("IDS_SVM_UNMERGEALL");

            textblockWallList.Text = language.GetText("IDS_REGISTRATION_DESCRIPTION_WALL"); ;
            textblockVMG.Text = language.GetText("IDS_SVM_VMG");
            textblockWall.Text = language.GetText("IDS_SVM_WALL");
            textblockDecoder.Text = language.GetText("IDS_SVM_DECODER");
            textblockAssign.Text = language.GetText("IDS_SVM_WALLMONITOR_ASSIGNMENT");

            buttonBack.Content = language.GetText("IDS_SVM_PREV");
            buttonNext.Content = language.GetText("IDS_SVM_NEXT");

            radiobuttonSameSize.Content = language.GetText("IDS_SVM_SAME_MONITOR_SIZE");
            radiobuttonDifferentSize.Content = language.GetText("IDS_SVM_DIFFERENT_MONITOR_SIZE");
        }

        private void buttonDefault_Click(object sender, RoutedEventArgs e)
        {
            // Builds a default layout for the selected wall with its row, column and pattern and
            // one SOURCE item per cell, numbered 1..row × column and with an empty monitor id. It
            // asks systemManager to show that layout, so a 2 × 3 wall sends items 1 to 6.
            UnitModel selectedItem = m_treeWall.SelectedItem as UnitModel;

            if (selectedItem != null)
            {
                VideoWall wallDevice = selectedItem.Unit as VideoWall;
                if (wallDevice != null)
                {
                    WallLayout newLayout = new WallLayout();
                    newLayout.m_nRow = wallDevice.m_nRow;
                    newLayout.m_nCol = wallDevice.m_nColumn;
                    newLayout.m_strWallPattern = wallDevice.m_strWallPattern;
                    newLayout.ParentUuid = wallDevice.ParentUuid;
                    newLayout.m_WallUuid = wallDevice.Uuid;

                    uint nIndex = 0;
                    for (int i = 0; i < newLayout.m_nRow; i++)
                    {
                        for (int j = 0; j < newLayout.m_nCol; j++)
                        {                       
                            WallLayout.WallLayoutItem item = new WallLayout.WallLayoutItem();
                            item.m_MonitorItemUuid = System.Guid.Empty;
                            item.m_nWallMonitorIndex = ++nIndex;
                            item.m_nMonitorItemType = MONITOR_ITEM_TYPE.SOURCE;

                            newLayout.m_lstWallLayoutItem.Add(item);
                        }
                    }
                    systemManager.SVMC_ShowWallLayout(wallDevice.ParentUuid, wallDevice.Uuid, newLayout);
                }
            }
        }

        //auto wall
        private void buttonAutoCancel_Click(object sender, RoutedEventArgs e)
        {
            // Restores the info panel's address box and hides the manual one.
            IPInputBoxHost.Visibility = System.Windows.Visibility.Visible;
            IPInputBoxHost01.Visibility = System.Windows.Visibility.Hidden;
        }

        //manually wall
        private void buttonMannuallyCancel_Click(object sender, RoutedEventArgs e)
        {
            // Same visibility reset as the auto-panel cancel.
            IPInputBoxHost.Visibility = System.Windows.Visibility.Visible;
            IPInputBoxHost01.Visibility = System.Windows.Visibility.Hidden;
        }

        private void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Each size change calls the grid's layout sizing with (0, 0).
            ucspread.MakeWallLayoutSize(0, 0);
        }

        private void buttonRefreshAutoSearch_Click(object sender, RoutedEventArgs e)
        {
            // The scan list is always cleared. A new scan is requested only when the selected unit
            // is exactly a Vmg and the feature ID is 100.
            UnitModel selectedItem = m_treeWall.SelectedItem as UnitModel;

            //자동등록 List Clear
            WallAutoScanCollection.Clear();

            if (selectedItem != null)
            {
                if (selectedItem.Unit.GetType() == typeof(CommonLib.Channels.Vmg))
                {
                    if (m_nLicenseFeatureID == LicenseFeatureID_SI)
                    {
                        systemManager.SVMC_AutoSearchDevice(selectedItem.Uuid);
                    }            
                }
            }
        }

        /// <summary>
        /// Disables unmerge, then redraws the grid as MATRIX. MATRIX is set on a copy, so the
        /// selected unit's own type stays unchanged until Apply or Draw Table applies getWallType.
        /// The grid size comes from the row and column textboxes, which UpdateWallInfo fills before
        /// it checks this radio.
        /// </summary>
        private void radiobuttonSameSize_Checked(object sender, RoutedEventArgs e)
        {
            buttonUnmergeOne.IsEnabled = false;
            buttonUnmergeAll.IsEnabled = false;

            UnitModel selectedItem = m_treeWall.SelectedItem as UnitModel;
            if (selectedItem == null) return;

            if (selectedItem.Unit != null)
            {
                VideoWall wallDevice = null;
                VideoWall VideoWall = selectedItem.Unit as VideoWall;
                if (VideoWall != null) {
                    //DataCenter에서 조회하는 VideoWall은 복사본이 아닌 메모리 주소이기 때문에 Deep Copy로 바꿈
                    wallDevice = VideoWall.DeepCopy();
                }
                if (wallDevice == null)
                {
                    return;
                }
                wallDevice.m_nWallType = CommonLib.WALL_TYPE.MATRIX;

                ucspread.MakeSpreadTable(SPREAD_TYPE.WALL_NONE_SPREAD, wallDevice, int.Parse(textboxRow.Text), int.Parse(textboxColumn.Text));
            }
        }

        /// <summary>
        /// Mirror of the same-size handler: it enables unmerge and redraws the grid from a copy of
        /// the selected wall marked MAGIC, using the textbox row and column.
        /// </summary>
        private void radiobuttonDifferentSize_Checked(object sender, RoutedEventArgs e)
        {
            buttonUnmergeOne.IsEnabled = true;
            buttonUnmergeAll.IsEnabled = true;

            UnitModel selectedItem = m_treeWall.SelectedItem as UnitModel;

            if (selectedItem == null) return;

            if (selectedItem.Unit != null)
            {
                VideoWall wallDevice = (selectedItem.Unit as VideoWall).DeepCopy();

                if (wallDevice == null) return;
                wallDevice.m_nWallType = CommonLib.WALL_TYPE.MAGIC;

                ucspread.MakeSpreadTable(SPREAD_TYPE.WALL_NONE_SPREAD, wallDevice, int.Parse(textboxRow.Text), int.Parse(textboxColumn.Text));
            }
        }
    }
}
