/*
 * Keeps the layout management screen in step with server-side deletes, changes and request
 * responses. Event_DeleteObject turns a delete event's sub-command into an object type and runs
 * any cleanup for that sub-type. It then hands the event to UIChangeEvent, which clears wall tiles
 * that point at a changed or deleted monitor layout, prunes the layout tree, resets the monitor
 * layout editor and handles wall layout deletes. DeleteSiteAtTree removes site, recorder and
 * camera units from the camera tree and from the lookup dictionaries, working from the deepest
 * level up. OnResponse handles server replies on the UI dispatcher thread, posting itself there
 * when called from another thread, and routes each reply by command and sub-command.
 * UpdateLanguage and UpdateComboBoxLanguage relabel the controls from the shared Language
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Threading;
using System.Diagnostics;
using System.Windows.Threading;

#region Custom library.
using CommonLib;
using CommonLib.Channels;
using VMM.Infrastructure;
using System.Runtime.InteropServices;
#endregion
using System.Windows.Controls.Primitives;
using VMM.Model;
using VMM;
using System.Security.Cryptography;
using System.Windows.Interop;

namespace VMM
{
    /// <summary>
    /// LayoutManagement.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LayoutManagement : UserControl
    {
        #region UIChangeEvent
        /// <summary>
        /// Acts on MODIFY and DELETE for Layout, and on DELETE for WallLayout; any other type or
        /// event pairing falls through and does nothing. When Event_DeleteObject calls this,
        /// eventType is DELETE and objectinfo is null. The MODIFY branch casts objectinfo to Layout
        /// for the name, so a MODIFY caller must pass the layout object itself. Any exception is
        /// caught and written to debug output, so tiles already handled before the throw keep their
        /// new state.
        /// </summary>
        private void UIChangeEvent(Type objType, EVENT_TYPE eventType, Guid ObjUuid, BaseObj objectinfo)
        {
            try
            {
                if (objType == typeof(Layout))
                {
                    switch (eventType)
                    {
                        // MODIFY and DELETE share one body, and the body branches on eventType for
                        // each matching tile. The layout-tree pruning and editor reset below run
                        // only for DELETE.
                        case EVENT_TYPE.MODIFY:
                        case EVENT_TYPE.DELETE:

                            // With no wall layout selected, nothing runs for a Layout event, not
                            // even RefreshSelectedMonitorInfo.
                            if (selectedWallLayoutNodeItem != null)
                            {
                                // On a 1x1 single-stream wall, the tile scan and layout-tree
                                // pruning are skipped. The editor reset and
                                // RefreshSelectedMonitorInfo below still run.
                                if (ucSelectedWallDevice.m_nWallType != WALL_TYPE.HWALL_1x1_SINGLE_STREAM)
                                {
                                    // Checks every cell of the selected wall layout's m_nRow by
                                    // m_nCol grid; for example, a 2x3 layout checks six tiles. One
                                    // monitor layout can sit on several tiles, so the loop keeps
                                    // going after the first match.
                                    for (int row = 0; row < selectedWallLayoutNodeItem.wallLayout.m_nRow; row++)
                                    {
                                        for (int col = 0; col < selectedWallLayoutNodeItem.wallLayout.m_nCol; col++)
                                        {
                                            // The tile's tag is changed in place and then written
                                            // back through SetMonitorTileTag further down, so the
                                            // spread shows the new values.
                                            VMM.MonitorTile tagData = this.ucspread.GetMonitorTileTag(row, col);
                                            if (tagData.LayoutItemUuid == ObjUuid)
                                            {
                                                if (eventType == EVENT_TYPE.MODIFY)
                                                {
                                                    // Reads the layout again from dataCenter to get its
                                                    // current pattern. If the lookup returns null, the
                                                    // tag is left as it was but is still written back
                                                    // below.
                                                    Layout changedML = (Layout)dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_LAYOUT, tagData.LayoutItemUuid);
                                                    if (changedML != null)
                                                    {
                                                        // An ODD-decoder tile can only keep a layout whose
                                                        // pattern is NONE or 1x1. For example, a layout
                                                        // changed to a multi-tile pattern is removed from an
                                                        // ODD tile, but on any other decoder type it stays
                                                        // and only its name and pattern are refreshed.
                                                        if (tagData.nDecoderType == DECODER_TYPE.ODD && (changedML.m_nPattern != LAYOUT_PATTERN.NONE && changedML.m_nPattern != LAYOUT_PATTERN.PATTERN_1X1))
                                                        {
                                                            tagData.LayoutItemUuid = Guid.Empty;
                                                            tagData.strItemInfo = "";
                                                            tagData.strMLName = "";
                                                            tagData.nItemType = MONITOR_ITEM_TYPE.NONE;
                                                        }
                                                        else
                                                        {
                                                            // The cell text is the "[LIVE]" prefix plus the
                                                            // layout name, and the name comes from objectinfo
                                                            // rather than from changedML.
                                                            tagData.strItemInfo = "[LIVE]" + ((Layout)objectinfo).Name;
                                                            tagData.strMLName = ((Layout)objectinfo).Name;
                                                            tagData.nLayoutPattern = changedML.m_nPattern;
                                                        }
                                                    }
                                                }
                                                else if (eventType == EVENT_TYPE.DELETE)
                                                {
                                                    // Turns the tile back into an empty decoder slot
                                                    // with no item, source, name or pattern, so later
                                                    // scans no longer match it.
                                                    tagData.LayoutItemUuid = Guid.Empty;
                                                    tagData.nDeviceType = SVM_DEVICE_TYPE.DECODER;
                                                    tagData.nItemType = MONITOR_ITEM_TYPE.NONE;
                                                    tagData.nSourceType = SOURCE_TYPE.NONE;
                                                    tagData.strItemInfo = "";
                                                    tagData.strMLName = "";
                                                    tagData.nLayoutPattern = LAYOUT_PATTERN.NONE;

                                                    // Builds a FULL-pattern layout for this tile's wall
                                                    // monitor index with a new camera array of
                                                    // DEF_VALUE.MAX_SCREEN_TILE_NUM entries. A new Guid
                                                    // array holds only Guid.Empty values, so the monitor
                                                    // is sent a layout with no cameras.
                                                    MonitorLayoutInfoEx sendML = new MonitorLayoutInfoEx();
                                                    sendML.m_nPattern = LAYOUT_PATTERN.FULL;
                                                    sendML.m_nMonitorIndex = tagData.nWallMonitorIndex;
                                                    sendML.m_nMonitorItemType = MONITOR_ITEM_TYPE.MONITOR_LAYOUT;
                                                    sendML.m_arrCamUuid = new Guid[DEF_VALUE.MAX_SCREEN_TILE_NUM];
                                                    // The deep copy supplies the wall and parent UUIDs
                                                    // for the call, and the fresh lookup in dataCenter
                                                    // supplies the wall's current mode.
                                                    VideoWall Wall = this.ucSelectedWallDevice.DeepCopy();
                                                    VideoWall vWall = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALL, Wall.Uuid) as VideoWall;
                                                    // The empty layout goes to the device only while the
                                                    // wall's last mode is WALL; otherwise only the local
                                                    // tile is cleared.
                                                    if (vWall != null && vWall.m_LastWallModeType == WALLMODE.WALL)
                                                    {
                                                        systemManager.SVMC_ShowMonitorLayout(Wall.ParentUuid, Wall.Uuid, this.selectedWallLayoutNodeItem.wallLayout.Uuid, sendML);
                                                    }
                                                }

                                                // Text, tag and cell type are written back for every
                                                // matched tile in both branches. This lets the
                                                // spread show the cleared or renamed tile straight
                                                // away.
                                                ucspread.SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, row, col, tagData.nWallMonitorIndex.ToString(), tagData.strMLName);
                                                ucspread.SetMonitorTileTag(row, col, tagData);
                                                ucspread.SetMultiOptionCellType(row, col, tagData, tagData.nWallMonitorIndex);
                                            }
                                        }
                                    }

                                    // The deleted layout's node is also removed from the layout
                                    // tree. It is found among its parent's Children by UUID, taken
                                    // out with RemoveAt, and then its own layoutDictionary entry
                                    // is dropped. If the layout or its parent is not in the
                                    // dictionary, the node and the entry are both left in place.
                                    if (eventType == EVENT_TYPE.DELETE)
                                    {
                                        if (layoutDictionary.ContainsKey(ObjUuid))
                                        {
                                            if (layoutDictionary.ContainsKey(layoutDictionary[ObjUuid].ParentUuid))     //layoutdictionary에 정보가 있는지
                                            {
                                                Guid parentUuid = layoutDictionary[ObjUuid].ParentUuid;
                                                int index = 0;
                                                // index follows the position in the foreach so
                                                // RemoveAt hits the matching child. The break right
                                                // after the removal ends the enumeration before it
                                                // moves on over the changed collection.
                                                foreach (EnhancedTreeViewItem item in layoutDictionary[parentUuid].Children)     //nevtreevieditem에서 삭제
                                                {
                                                    if (((VMM.Model.UnitModel)item).Uuid == ObjUuid) { layoutDictionary[parentUuid].Children.RemoveAt(index); break; }
                                                    index++;
                                                }
                                                layoutDictionary.Remove(ObjUuid);   //layoutdictionary 에서 삭제
                                            }
                                        }
                                    }
                                }

                                // Resets the monitor layout editor only while it is visible. Its
                                // spread table is emptied only when the deleted layout is the one
                                // on the editor's selected tile, or the one last recorded in
                                // AddedLayoutUuid by OnResponse. The name and description boxes
                                // are cleared on any layout delete while the editor is visible.
                                if (eventType == EVENT_TYPE.DELETE)
                                {
                                    if (this.MonitorLayoutView.Visibility == Visibility.Visible)
                                    {
                                        MonitorTile mt = this.MonitorLayoutView.ucspread_WallLayout.GetSelectedMonitorTileTag();

                                        if ((mt != null && mt.LayoutItemUuid == ObjUuid) || AddedLayoutUuid == ObjUuid)
                                        {
                                            Language lang = CommonLib.Language.GetInstance();
                                            this.MonitorLayoutView.ucspread_MonitorLayout.MakeMonitorLayoutSpreadTable(null);
                                        }

                                        this.MonitorLayoutView.textboxMonitorLayoutName.Text = "";
                                        this.MonitorLayoutView.textboxMonitorLayoutDescription.Text = "";
                                    }
                                }

                                // Runs for both MODIFY and DELETE whenever a wall layout is
                                // selected, including on 1x1 single-stream walls.
                                RefreshSelectedMonitorInfo();
                            }
                            break;
                    }
                }
                else if (objType == typeof(CommonLib.Channels.WallLayout))
                {
                    switch (eventType)
                    {
                        case EVENT_TYPE.DELETE:
                            // A set bmyClick marks the next wall layout delete event as this
                            // screen's own. That event only resets the flag, so each set flag uses
                            // up exactly one event.
                            if (!bmyClick)
                            {
                                if (selectedWallLayoutNodeItem != null)
                                {
                                    // When the selected wall layout itself was deleted,
                                    // SetWallLayoutComboIndex is called with it and a success
                                    // message is shown over this control.
                                    if (selectedWallLayoutNodeItem.wallLayout.Uuid == ObjUuid || selectedWallLayoutNodeItem.wallLayout.Uuid == ObjUuid)
                                    {
                                        SetWallLayoutComboIndex(selectedWallLayoutNodeItem.wallLayout);
                                        Language lang = CommonLib.Language.GetInstance();
                                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFORMATION, lang.GetText("IDS_SVM_MSG_SUCCESS_TO_DELETE_WALLLAYOUT"), this);//요청이 성공적으로 완료되었습니다.
                                    }
                                    else
                                    {
                                        // 리스트로 가지고 있는 다른 월레이아웃이 삭제되었을 경우 selectedWallLayoutNodeItem의 리스트에 이벤트수신 데이터로 찾는 월 레이아웃을 삭제시켜줌
                                        foreach (WallLayoutNodeItem widget in WallLayoutNodeCollection)
                                        {
                                            if (widget.wallLayout.Uuid == ObjUuid)
                                            {
                                                // Only the first node with that UUID is removed. The
                                                // break right after Remove stops the foreach from
                                                // moving on over the changed collection.
                                                WallLayoutNodeCollection.Remove(widget);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                bmyClick = false;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
        }
        #endregion


        /// <summary>
        /// Depth-first removal: every child is removed before the unit itself. The loop runs
        /// backwards because removing a camera or recorder takes it out of this unit's Children,
        /// and going down from the end keeps the lower indexes valid. Example: a site with one
        /// recorder holding two cameras removes camera 1, then camera 0, then the recorder from the
        /// site, then the site from its parent. A null unit, or a child that is not a UnitModel,
        /// returns at once.
        /// </summary>
        public void DeleteSiteAtTree(VMM.Model.UnitModel removeUnit)
        {
            if (removeUnit == null)
                return;

            for (int i = removeUnit.Children.Count - 1; i >= 0; i--)
            {
                DeleteSiteAtTree(removeUnit.Children[i] as VMM.Model.UnitModel);
            }

            // A camera is detached from the recorder unit recorded for it in _cameraToDevice and
            // dropped from both camera maps. A camera missing from _cameraToDevice is left where
            // it is.
            if (removeUnit.UnitType == typeof(Camera))
            {
                if (_cameraToDevice.ContainsKey(removeUnit))
                {
                    VMM.Model.UnitModel recorderUnit = _cameraToDevice[removeUnit];
                    recorderUnit.Children.Remove(removeUnit);
                    _cameraToDevice.Remove(removeUnit);
                    _allCameraDictionary.Remove(removeUnit.Uuid);
                }
            }
            else if (removeUnit.UnitType == typeof(Recorder))
            {
                // A recorder is detached from its parent site node and, if that site has an entry,
                // from the site's device list in _siteToDevices.
                if (removeUnit.Parent != null)
                {
                    VMM.Model.UnitModel siteUnit = removeUnit.Parent as VMM.Model.UnitModel;
                    if (siteUnit != null)
                    {
                        siteUnit.Children.Remove(removeUnit);
                        if (_siteToDevices.ContainsKey(siteUnit))
                        {
                            _siteToDevices[siteUnit].Remove(removeUnit);
                        }
                    }
                }
            }
            else if (removeUnit.UnitType == typeof(Site))
            {
                // A site is only removed when both its parent and the site itself are in
                // _siteDictionary. It is then taken out of the parent's Children and its own entry
                // is dropped; otherwise it stays in the tree.
                if (_siteDictionary.ContainsKey(removeUnit.ParentUuid) && _siteDictionary.ContainsKey(removeUnit.Uuid))
                {
                    _siteDictionary[removeUnit.ParentUuid].Children.Remove(removeUnit);
                    _siteDictionary.Remove(removeUnit.Uuid);
                }
            }
        }
        /// <summary>
        /// Acts only on DELETE commands. objectType starts as BaseObj, which UIChangeEvent ignores.
        /// Only WALLLAYOUT, MONITOR_LAYOUT, MONITOR_SPOT, TILE_SPOT_SET and MONITOR_SEQUENCE switch
        /// it to a type that UIChangeEvent acts on. UIChangeEvent is still called for every
        /// sub-command.
        /// </summary>
        private void Event_DeleteObject(EventObj EvtObj)
        {
            try
            {
                if (EvtObj.m_nCommand == EVENT_TYPE.DELETE)
                {
                    Type objectType = typeof(BaseObj);
                    switch (EvtObj.m_nSubCommand)
                    {
                        case SUB_EVENT_TYPE.SITE:   // 사이트
                            // A site is removed in place only when both it and its parent are
                            // known. Otherwise the whole camera tree is rebuilt and any non-blank
                            // search text is applied again, so a filtered view stays filtered.
                            if (_siteDictionary.ContainsKey(EvtObj.ParentUuid) && _siteDictionary.ContainsKey(EvtObj.Uuid))
                            {
                                DeleteSiteAtTree(_siteDictionary[EvtObj.Uuid]);
                            }
                            else
                            {
                                Debug.WriteLine("Realtime site remove error. RefreshCameraTreeView()");
                                RefreshCameraTreeView();
                                if (!string.IsNullOrWhiteSpace(cameraSearchTextbox.Text))
                                {
                                    SearchCameraTreeFiltering(cameraSearchTextbox.Text);
                                }
                            }
                            break;

                        case SUB_EVENT_TYPE.APP:   // APP
                            break;
                        case SUB_EVENT_TYPE.NET_PC:   // NET_PC
                            break;
                        case SUB_EVENT_TYPE.TILE_SPOT:   // TILE_SPOT
                            break;
                        case SUB_EVENT_TYPE.WALLLAYOUT:   // WALLLAYOUT
                            objectType = typeof(CommonLib.Channels.WallLayout);
                            break;
                        case SUB_EVENT_TYPE.WALL:   // WALL
                            break;
                        case SUB_EVENT_TYPE.MONITOR_LAYOUT:   // MONITOR_LAYOUT
                            objectType = typeof(Layout);
                            break;
                        case SUB_EVENT_TYPE.CAMERA:   // CAMERA
                            Evt_DeleteObjectAndTreeRefresh();   // refreshCameraTreeView와 spreadInfo 갱신
                            break;
                        case SUB_EVENT_TYPE.CAMERA_GROUP:   // CAMERA_GROUP
                            break;
                        case SUB_EVENT_TYPE.RECORDER:   // RECORDER
                            Evt_DeleteObjectAndTreeRefresh();   // refreshCameraTreeView와 spreadInfo 갱신
                            break;
                        case SUB_EVENT_TYPE.MONITOR_SPOT:   // MONITOR_SPOT
                            // Monitor spot, tile spot set and monitor sequence deletes run their
                            // own cleanup first and then take the Layout path in UIChangeEvent.
                            // That path clears any tile whose LayoutItemUuid equals the deleted
                            // object's UUID.
                            objectType = typeof(Layout);
                            Evt_DeleteMonitorSpot(EvtObj.Uuid);
                            break;
                        case SUB_EVENT_TYPE.TILE_SPOT_SET:   // TILE_SPOT_SET
                            objectType = typeof(Layout);
                            Evt_DeleteTileSpot(EvtObj.Uuid);
                            break;
                        case SUB_EVENT_TYPE.MONITOR_SEQUENCE:   // MONITOR_SEQUENCE
                            objectType = typeof(Layout);
                            Evt_DeleteMSeq(EvtObj.Uuid);
                            break;
                        case SUB_EVENT_TYPE.MONITOR_SEQUENCE_SET:   // MONITOR_SEQUENCE_SET
                            break;
                        case SUB_EVENT_TYPE.DECODER:   // DECODER
                            break;
                        case SUB_EVENT_TYPE.DECODER_GROUP:   // DECODER_GROUP
                            break;
                        case SUB_EVENT_TYPE.LAYOUT_EXTERNAL_SRC_INFO:
                            break;
                        default:
                            break;
                    }
                    // Passes the event's own UUID and a null objectinfo; for DELETE, UIChangeEvent
                    // does not read objectinfo.
                    UIChangeEvent(objectType, EvtObj.m_nCommand, EvtObj.Uuid, null);
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine("[EXCEPTION] (Manager.cs) Event_DeleteObject : " + e.Message);
                Debug.WriteLine(e.StackTrace);
            }
        }


        /// <summary>
        /// Every caption is read again from the Language singleton, so calling this again after a
        /// language change relabels the screen. It also relabels the embedded MonitorLayoutView.
        /// </summary>
        private void UpdateLanguage()
        {
            Language lang = CommonLib.Language.GetInstance();

            this.chMonitorLayout.Content = lang.GetText("IDS_SVM_MONITOR_LAYOUT");

            this.textblockWallLayoutList.Text = lang.GetText("IDS_SVM_WALL_LAYOUT_LIST");
            this.ch01.Content = lang.GetText("IDS_SVM_MONITOR_LAYOUT_LIST");
            this.ch02.Content = lang.GetText("IDS_SVM_DEVICE_LIST");
            this.ch03.Content = lang.GetText("IDS_SVM_MONITOR_SEQUENCE_LIST");
            this.ch04.Content = lang.GetText("IDS_SVM_MONITOR_SPOT_LIST");
            this.ch05.Content = lang.GetText("IDS_SVM_TILE_SPOT_LIST");

            this.cameraSearchAllRadioButton.Content = lang.GetText("IDS_SVM_OSD_ALL");
            this.cameraSearchUnassignedRadioButton.Content = lang.GetText("IDS_SVM_UNASSIGNED");

            // All eight ordering combo boxes share the same two captions, set by position in
            // UpdateComboBoxLanguage.
            UpdateComboBoxLanguage(WallLayoutSearchOrderingCombobox);
            UpdateComboBoxLanguage(this.layoutSearchOrderingCombobox);
            UpdateComboBoxLanguage(this.cameraSearchOrderingCombobox);
            UpdateComboBoxLanguage(this.mseqSearchOrderingComboBox); 
            UpdateComboBoxLanguage(this.monitorSpotSearchOrderingComboBox); 
            UpdateComboBoxLanguage(this.tileSpotSearchOrderingComboBox);
            UpdateComboBoxLanguage(this.comboboxNetPCSearchOrdering);
            UpdateComboBoxLanguage(this.comboboxAPPSearchOrdering); 

            this.textblockWallLayoutViewer.Text = lang.GetText("IDS_SVM_WALLLAYOUT_VIEWER");
            this.textblockWallLayoutName.Text = lang.GetText("IDS_SVM_NAME");
            this.textblockWallLayoutDesc.Text = lang.GetText("IDS_SVM_DESCRIPTION");

            this.textblockMonitorNumber_.Text = lang.GetText("IDS_SVM_MONITOR_NUMBER_");   // 모니터번호
            this.textblockSource.Text = lang.GetText("IDS_SVM_SOURCE_NUMBER_");           // 소스번호
            this.textblockMonitorName_.Text = lang.GetText("IDS_SVM_MONITOR_NAME_");       // 모니터명
            this.textblockMonitorLayoutName_.Text = lang.GetText("IDS_SVM_MONITOR_LAYOUT_");   // 모니터레이아웃
            this.textblockTilePattern.Text = lang.GetText("IDS_SVM_MONITORPATTERN_"); // 타일패턴

            this.textblockTotalCameras.Text = lang.GetText("IDS_SVM_CAMERA_COUNT");    // 카메라 갯수
            this.textblockSearch.Text = lang.GetText("IDS_SVM_SEARCH");                // 검색

            this.buttonSave.Content = lang.GetText("IDS_SVM_SAVE");                    // 저장
            this.buttonResetWalllayout.Content = lang.GetText("IDS_SVM_REFRESH");                        // 초기화

            this.buttonSave.ToolTip = lang.GetText("IDS_SVM_SAVE");                    // 저장
            this.buttonResetWalllayout.ToolTip = lang.GetText("IDS_SVM_REFRESH");                        // 초기화
            this.buttonNewMonitorLayout.ToolTip = lang.GetText("IDS_SVM_MONITOR_LAYOUT_ADD");             // 모니터레이아웃 추가
            this.buttonDeleteMonitorLayout.ToolTip = lang.GetText("IDS_SVM_MONITOR_LAYOUT_DELETE");        // 모니터레이아웃 삭제
            this.buttonAssign.ToolTip = lang.GetText("IDS_SVM_ASSIGNMENT");      // 할당

            this.buttonUnassign.ToolTip = lang.GetText("IDS_SVM_UNASSIGNMENT");      // 할당해제
            this.buttonDisplayWallLayout.ToolTip = lang.GetText("IDS_SVM_DISPLAY");      // 표출

            this.buttonEventClearOne.ToolTip = lang.GetText("IDS_SVM_EVENT_CLEAR_ONE");
            this.buttonEventClearAll.ToolTip = lang.GetText("IDS_SVM_EVENT_CLEAR_ALL");
            this.buttonImportWallLayout.ToolTip = lang.GetText("IDS_SVM_IMPORT_WALLLAYOUT");  // 가져오기 
            this.buttonNewWallLayout.ToolTip = lang.GetText("IDS_SVM_WALLLAYOUT_ADD");   // 월레이아웃 추가
            this.buttonUnmerge.ToolTip = lang.GetText("IDS_SVM_UNMERGE");   // 합체해제
            this.buttonUnmergeAll.ToolTip = lang.GetText("IDS_SVM_UNMERGEALL");   // 합체해제모두
            this.buttonMonitorLock.ToolTip = lang.GetText("IDS_SVM_MONITOR_LOCK");     // 모니터잠금
            this.buttonDeleteWallLayout.ToolTip = lang.GetText("IDS_SVM_WALLLAYOUT_DELETE"); // 월레이아웃 삭제
            this.buttonRefresh.ToolTip = lang.GetText("IDS_SVM_REFRESH");
            this.buttonPause.ToolTip = lang.GetText("IDS_SVM_PAUSE");
            button_DisplaySavedWallLayout.ToolTip = lang.GetText("IDS_SVM_RUN");           // 표출
            Button_AddWallLayout.ToolTip = lang.GetText("IDS_SVM_ADD");                 // 추가
            Button_DeleteWallSpot.ToolTip = lang.GetText("IDS_SVM_DELETE");              // 삭제

            this.buttonWindowArrangeTile.ToolTip = lang.GetText("IDS_SVM_DELETE");              // 삭제

            this.buttonWindowArrangeGuideline.ToolTip = lang.GetText("IDS_SVM_DELETE");              // 삭제

            this.buttonWindowAllClose.ToolTip = lang.GetText("IDS_SVM_DELETE");              // 삭제

            this.buttonWindowArrange_Setup.ToolTip = lang.GetText("IDS_SVM_DELETE");              // 삭제

            this.MonitorLayoutView.textblockMonitorLayoutViewer.Text = lang.GetText("IDS_SVM_MONITORLAYOUT_VIEWER");  // Monitor Layout
            this.MonitorLayoutView.textblockWallMonitorNavigator.Text = lang.GetText("IDS_SVM_WALLMONITOR_NAVIGATOR"); // Wall Monitor Navigator
            this.MonitorLayoutView.textblockName.Text = lang.GetText("IDS_SVM_NAME"); // 이름
            this.MonitorLayoutView.textblockDesc.Text = lang.GetText("IDS_SVM_DESCRIPTION"); // 설명
            this.MonitorLayoutView.textblockCameraInfo.Text = lang.GetText("IDS_SVM_CAMERAINFO"); // 카메라정보

            this.MonitorLayoutView.buttonSave.Content = lang.GetText("IDS_SVM_SAVE");                    // 저장
            this.MonitorLayoutView.buttonCancel.Content = lang.GetText("IDS_SVM_CLOSE");                    // 닫기

            this.MonitorLayoutView.buttonSave.ToolTip = lang.GetText("IDS_SVM_SAVE");                    // 저장
            this.MonitorLayoutView.buttonCancel.ToolTip = lang.GetText("IDS_SVM_CLOSE");                    // 닫기
            
            this.MonitorLayoutView.buttonMonitorLayoutDisplay.ToolTip = lang.GetText("IDS_SVM_DISPLAY");            // 표출

            this.MonitorLayoutView.buttonCellEventClearOne.ToolTip = lang.GetText("IDS_SVM_EVENT_CLEAR_ONE");
            this.MonitorLayoutView.buttonCellEventClearAll.ToolTip = lang.GetText("IDS_SVM_EVENT_CLEAR_ALL");
            this.MonitorLayoutView.buttonImport.ToolTip = lang.GetText("IDS_SVM_IMPORT_WALLLAYOUT"); // 가져오기

            this.MonitorLayoutView.buttonPattern.ToolTip = lang.GetText("IDS_SVM_MONITORPATTERN");
            this.MonitorLayoutView.buttonResetMonitorLayout.ToolTip = lang.GetText("IDS_SVM_REFRESH");
        }

        /// <summary>
        /// Relabels items by position only: item 0 gets the name-order caption and item 1 the
        /// registration-order caption, and any later items keep their text. The foreach casts each
        /// item to ComboBoxItem, so the combo box must hold ComboBoxItem objects directly.
        /// </summary>
        private void UpdateComboBoxLanguage(System.Windows.Controls.ComboBox combobox)
        {
            Language lang = CommonLib.Language.GetInstance();

            int i = 0;
            foreach (ComboBoxItem item in combobox.Items)
            {

                if (i == 0)
                {
                    item.Content = lang.GetText("IDS_SVM_ORDER_BY_NAME");   // 이름순
                }
                else if (i == 1)
                {
                    item.Content = lang.GetText("IDS_SVM_ORDER_BY_REGIST"); // 등록순
                }
                i++;
            }
        }
        /// <summary>
        /// Rebuilds the camera tree and then calls Bolding with null.
        /// </summary>
        private void Evt_RefreshDeviceTreeView()
        {
            RefreshCameraTreeView();
            Bolding(null);
        }

        /// <summary>
        /// Rebuilds the layout tree with the current search text, so an active filter stays
        /// applied.
        /// </summary>
        private void Evt_RefreshLayoutTreeView()
        {
            RefreshLayoutTreeView(monitorlayoutSearchTextbox.Text);
        }

        /// <summary>
        /// Like the other refresh handlers below, this rebuilds its tree first and then runs its
        /// search again, so the filter applies to the new nodes.
        /// </summary>
        private void Evt_RefreshMonitorSequenceTreeView()
        {
            RefreshMSeqTreeView();
            SearchMSeq();
        }

        private void Evt_RefreshMonitorSpotTreeView()
        {
            RefreshMonitorSpotTreeView();
            SearchMonitorSpot();
        }

        private void Evt_RefreshTileSpotTreeView()
        {
            RefreshTileSpotTreeView();
            SearchTileSpot();
        }

        private void Evt_RefreshNetPCTreeView()
        {
            RefreshNetPCTreeView();
            SearchNetPC();
        }

        private void Evt_RefreshAPPTreeView()
        {
            RefreshAppTreeView();
            SearchAPP();
        }

        /// <summary>
        /// Handles a response only on the dispatcher's own thread. From any other thread it posts
        /// itself to the dispatcher and returns at once, so the work happens later. Every path
        /// returns 0, so the return value never reports how the handling went.
        /// </summary>
        public int OnResponse(RequestObj ResObj)
        {
            if (this.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                switch (ResObj.m_nCommand)
                {
                    case REQ_TYPE.GET_DATA: // 8
                        {
                            switch (ResObj.m_nSubCommand)
                            {
                                // Records the UUID of the last Layout in the response as
                                // AddedLayoutUuid; if several arrive, the last one wins.
                                // UIChangeEvent compares against this value to decide whether to
                                // empty the editor table on a delete.
                                case SUB_REQ_TYPE.LAYOUT:
                                    {
                                        foreach (var item in ResObj.m_lstData)
                                        {
                                            BaseObj baseObj = item;
                                            if (baseObj.GetType() == typeof(Layout))
                                            {
                                                Layout MonitorLayout = (Layout)baseObj;
                                                AddedLayoutUuid = MonitorLayout.Uuid;
                                            }
                                        }
                                    }
                                    break;
                                // Adds a new wall layout node only if no node already has that
                                // UUID and it belongs to the currently selected wall. It then
                                // selects the node through SelectedWLUuid. A layout for another
                                // wall, or one that arrives with no wall selected, is ignored.
                                case SUB_REQ_TYPE.WALLLAYOUT: //월레이아웃추가
                                    {
                                        foreach (var item in ResObj.m_lstData)
                                        {
                                            BaseObj baseObj = item;
                                            if (baseObj.GetType() == typeof(CommonLib.Channels.WallLayout))
                                            {
                                                bool bAlreadyHave = false;
                                                CommonLib.Channels.WallLayout newAddWallLayout = (CommonLib.Channels.WallLayout)baseObj;
                                                foreach (WallLayoutNodeItem wallLayoutNode in WallLayoutNodeCollection)
                                                {
                                                    if (wallLayoutNode.wallLayout.Uuid == newAddWallLayout.Uuid)
                                                    {
                                                        bAlreadyHave = true;
                                                        break;
                                                    }
                                                }

                                                if (!bAlreadyHave)
                                                {
                                                    if (ucSelectedWallDevice != null)
                                                    {
                                                        if (ucSelectedWallDevice.Uuid == newAddWallLayout.m_WallUuid)
                                                        {
                                                            WallLayoutNodeCollection.Add(new WallLayoutNodeItem(newAddWallLayout, false));
                                                            SelectedWLUuid = newAddWallLayout.Uuid;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                    // After a wall layout is added in wall mode, reloads the combo box and then
                    // the wall layout tree.
                    case REQ_TYPE.WALLMODE_ADD:
                        {
                            switch (ResObj.m_nSubCommand)
                            {                               
                                case SUB_REQ_TYPE.WALLLAYOUT: //월레이아웃추가
                                    {
                                        RefreshComboBox();
                                        RefreshTreeWallLayout();
                                    }
                                    break;
                            }
                        }
                        break;
                    case REQ_TYPE.SCREEN_GET:
                        {
                            switch (ResObj.m_nSubCommand)
                            {
                                // Calls SetWallLayoutComboIndex for each WallLayout in the
                                // response; with several, the last call decides the final
                                // selection.
                                case SUB_REQ_TYPE.WALLLAYOUT: //월레이아웃전환
                                    {
                                        foreach (var item in ResObj.m_lstData)
                                        {
                                            BaseObj baseObj = item;
                                            if (baseObj.GetType() == typeof(CommonLib.Channels.WallLayout))
                                            {
                                                CommonLib.Channels.WallLayout SelectedWallLayout = (CommonLib.Channels.WallLayout)baseObj;
                                                if (SelectedWallLayout != null)
                                                {
                                                    SetWallLayoutComboIndex(SelectedWallLayout);
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                        break;

                    case REQ_TYPE.GET_IMPORT_MONITOR_LAYOUT_INFO:
                        {
                            switch (ResObj.m_nSubCommand)
                            {

                                /*박스타일일때 현재 월에 설정되어있는 패턴 타입 GET*/
                                case SUB_REQ_TYPE.WALL:
                                    {
                                        // Only the first data item is used, and it must be a
                                        // VmgMonitorLayoutInfoEx. After the import, the
                                        // changed-mode flag and pattern-selected flag are set, and
                                        // the imported pattern is stored in the editor's spread.
                                        if (ResObj.m_lstData.Count > 0)
                                        {
                                            VmgMonitorLayoutInfoEx iInfoEx = ResObj.m_lstData[0] as VmgMonitorLayoutInfoEx;
                                            if (iInfoEx != null)
                                            {
                                                ImportML(iInfoEx);
                                                ucspread.bMonitorchangedMode = true;
                                                MonitorLayoutView.IsSelectPattern = true;
                                                this.MonitorLayoutView.ucspread_MonitorLayout.gLayoutPattern = iInfoEx.m_MonitorLayoutInfoEx.m_nPattern;
                                            }
                                        }
                                    }
                                    break;

                                /*월 상세보기일때 표출정보 값 GET*/
                                case SUB_REQ_TYPE.WALL_LAYOUT:
                                    {
                                        // An empty list ends this case. The first item is cast
                                        // with as, so a non-WallInfoEx2 item reaches
                                        // SetImportedWallLayoutPattern as null.
                                        if (ResObj.m_lstData.Count == 0)
                                            break;
                                        WallInfoEx2 wInfo = ResObj.m_lstData[0] as WallInfoEx2;
                                        SetImportedWallLayoutPattern(wInfo);
                                        ucspread.bMonitorchangedMode = true;
                                        MonitorTile monitor = this.ucspread.GetSelectedMonitorTileTag();
                                    }
                                    break;

                                case SUB_REQ_TYPE.IPWALL_GET:
                                    {

                                        // g_dicTargetSourceInfo is cleared before the null check.
                                        // A response without an IPWallInfoEx2 therefore leaves it
                                        // empty and returns before SetImportedIPWallLayout.
                                        // Entries whose source type is NONE are skipped, and the
                                        // rest are added in order.
                                        IPWallInfoEx2 IPWall = ResObj.m_lstData.Count > 0 ? ResObj.m_lstData[0] as IPWallInfoEx2 : null;
                                        g_dicTargetSourceInfo.Clear();
                                        if (IPWall == null)
                                            return 0;
                                        foreach (TARGETSOURCEINFO item in IPWall.m_lstTargetSourceInfo)
                                        {
                                            if (item.nSourceType == WIN_UNIT_TYPE.NONE)
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                g_dicTargetSourceInfo.Add(item);
                                            }
                                        }
                                        SetImportedIPWallLayout(g_dicTargetSourceInfo);
                                    }
                                    break;
                                case SUB_REQ_TYPE.IPWALL:
                                    {
                                        break;
                                    }
                            }
                        }

                        break;

                    case REQ_TYPE.CHANGED_WINDOW_DATA:  // 10003
                        {
                            // A fresh TARGETSOURCEINFO is filled from each VmgIPWallItemInfo in
                            // the list, each one replacing the last, so only the last item is
                            // added. If the list holds none, the default values are still
                            // converted and added.
                            TARGETSOURCEINFO targetsourceinfo = new TARGETSOURCEINFO();
                            WINUNIT winUnit = new WINUNIT();
                            switch (ResObj.m_nSubCommand)
                            {
                                case SUB_REQ_TYPE.CHANGED_TARGET_POSITION:
                                case SUB_REQ_TYPE.CHANGED_TARGET_SIZE:
                                    {
                                        foreach (var item in ResObj.m_lstData)
                                        {
                                            BaseObj baseObj = item;
                                            if (baseObj.GetType() == typeof(VmgIPWallItemInfo))
                                            {
                                                VmgIPWallItemInfo info = (VmgIPWallItemInfo)baseObj;
                                                if (info != null)
                                                {
                                                    winUnit = info.m_TargetWinUnit;
                                                    targetsourceinfo.WinUnit = winUnit;
                                                    targetsourceinfo.nSourceType = winUnit.nWinUnitType;
                                                    SetWindowControl(info.m_nTargetActionType);
                                                }
                                            }
                                        }

                                        // Geometry arrives in the wall's own coordinates and is
                                        // scaled to the UI sheet before use. Width and x go
                                        // through the X conversion, and height and y through the Y
                                        // conversion. Width and height are passed through int for
                                        // the conversion and then stored back as uint.
                                        targetsourceinfo.WinUnit.nWidth = (uint)ConvertSizeX_OriginaltoUI((int)targetsourceinfo.WinUnit.nWidth);
                                        targetsourceinfo.WinUnit.nHeight = (uint)ConvertSizeY_OriginaltoUI((int)targetsourceinfo.WinUnit.nHeight);
                                        targetsourceinfo.WinUnit.nX = (int)ConvertSizeX_OriginaltoUI(targetsourceinfo.WinUnit.nX);
                                        targetsourceinfo.WinUnit.nY = (int)ConvertSizeY_OriginaltoUI(targetsourceinfo.WinUnit.nY);

                                        // The window is added to the sheet first, and then updated
                                        // by its handle with the same data.
                                        ucipwallsheet.AddWindow(targetsourceinfo);
                                        UpdateItemWindow(targetsourceinfo);
                                    }
                                    break;
                            }
                        }
                        break;

                }
            }
            else
            {
                // BeginInvoke queues OnResponse with the same ResObj at Normal priority and does
                // not wait for it to finish.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DeleOnResponse(OnResponse), ResObj);
            }
            return 0;
        }
        private string GetVMDIndex(WINUNIT winUnit)
        {
            return "";
        }

        private void SetImportedIPWallLayout(List<TARGETSOURCEINFO> dicTargetSourceInfo)
        {
  
        }

        /// <summary>
        /// Looks the item up in dataCenter under the configuration type that matches its monitor
        /// item type. It returns the item's name, or an empty string for any other item type, a
        /// missing item, or an item of a different class.
        /// </summary>
        private string GetWindowItemName(MONITOR_ITEM_TYPE monitorItemType, Guid ItemUuid)
        {
            string itemName = "";
            switch (monitorItemType)
            {
                case MONITOR_ITEM_TYPE.MONITOR_LAYOUT:
                    {
                        Layout ml = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_LAYOUT, ItemUuid) as Layout;
                        if (ml != null)
                        {
                            itemName = ml.Name;
                        }
                    }
                    break;
                case MONITOR_ITEM_TYPE.MONITOR_SEQUENCE:
                    {
                        MonitorSequence mseq = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_SEQUENCE, ItemUuid) as MonitorSequence;

                        if (mseq != null)
                        {
                            itemName = mseq.Name;
                        }
                    }
                    break;
                case MONITOR_ITEM_TYPE.MONITOR_SPOT:
                    {
                        MonitorSpot mseq = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_SPOT, ItemUuid) as MonitorSpot;

                        if (mseq != null)
                        {
                            itemName = mseq.Name;
                        }
                    }
                    break;
                case MONITOR_ITEM_TYPE.TILE_SPOT:
                    {
                        TileSpot mseq = dataCenter.SelectItem(CONFIGURATION_TYPE.TILE_SPOT, ItemUuid) as TileSpot;

                        if (mseq != null)
                        {
                            itemName = mseq.Name;
                        }
                    }
                    break;
            }
            return itemName;
        }

        /// <summary>
        /// The sheet finds the window to update by its nhandle value.
        /// </summary>
        private void UpdateItemWindow(TARGETSOURCEINFO targetSourceinfo)
        {
            ucipwallsheet.UpdateWindow(targetSourceinfo.WinUnit.nhandle, targetSourceinfo);
        }

        private void SetWindowControl(TARGET_ACTION_TYPE nTargetActionType)
        {
            switch (nTargetActionType)
            {
                case TARGET_ACTION_TYPE.MOVE:
                    break;
                case TARGET_ACTION_TYPE.RESIZE:
                    break;
                case TARGET_ACTION_TYPE.MOVE_RESIZE:
                    break;
            }
        }

        private void UpdateWallLayoutComboList(RequestObj ResObj)
        {
        }
    }
}
