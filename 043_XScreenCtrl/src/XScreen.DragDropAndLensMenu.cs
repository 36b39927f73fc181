/*
 * Handles drag-and-drop onto the screen control and the handlers of its right-click tile menu.
 * XScreen_DragOver decides the drop effect from the dragged RequestObj. XScreen_DragDrop then
 * extracts the same RequestObj again and routes it to one of four places: a map tile under the
 * cursor, the video tile under the cursor, tiles placed on the map in map and panorama modes, or a
 * layout change. Both handlers unwrap the drag payload the same way, reaching through nested
 * non-public innerData fields when the data is held in a WPF data object. Each menu handler acts
 * on the tile that m_TileCenter reports as selected and does nothing unless that tile is a plain
 * Tile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using LogLib;
using XTile;
using LannoRia;

namespace XScreenCtrl
{
    /// <summary>
    /// XScreen Class입니다.
    /// </summary>
    public partial class XScreen : UserControl
    {
        #region 우클릭 메뉴

        /// <summary>
        /// Drops are routed in two stages. In the first stage, outside map and panorama
        /// camera-change modes or while in setup mode, a drop on a MapTile is handed to that map
        /// control and the method returns. PANORAMA_GETCAM requests are the exception and fall
        /// through. In the second stage the request is extracted again and acted on by the type of
        /// its first data item: MediaReq items open or place video tiles, a Layout applies that
        /// layout, and anything else is only logged.
        /// </summary>
        private void XScreen_DragDrop(Object sender, DragEventArgs e)
        {
            // DragEventArgs gives X and Y in screen coordinates, so the hit tests subtract the
            // control's screen origin. For example, a drop at (700, 400) on a control whose client
            // area starts at screen (100, 50) tests the point (600, 350).
            Rectangle screenRect = RectangleToScreen(ClientRectangle);


            // 만약 MapTile에 드랍했다면
            if ((m_Params.nScreenMode != SCREEN_MODE.MAP && m_Params.nScreenMode != SCREEN_MODE.PANORAMA_CAM_CHANGE) || bSetupMode)
            {
                BaseTile maptile = m_TileCenter.GetMapTileByMousePoint(e.X - screenRect.Left, e.Y - screenRect.Top);

                // This is an exact type check, so a subclass of MapTile is not treated as a map
                // drop.
                if (maptile != null && maptile.GetType() == typeof(MapTile))
                {
                    MapTile mtile = (MapTile)maptile;
                    RequestObj reqObj = null;
                    // User-viewer drags carry a List<object> whose index 0 may be a Camera and
                    // whose index 1 is the RequestObj. The list is reached through two nested
                    // non-public innerData fields that end in a WPF DataObject.
                    if (m_nViewerType == MAN_TYPE.USER)
                    {
                        // 사용자 아이콘을 드랍했을 경우 처리
                        if ( ! e.Data.GetDataPresent(typeof(List<object>)) )
                            return;

                        FieldInfo propertyInfo = e.Data.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);
                        object value = propertyInfo.GetValue(e.Data);
                        propertyInfo = value.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);
                        System.Windows.DataObject dobj = propertyInfo.GetValue(value) as System.Windows.DataObject;

                        List<object> lstData = dobj.GetData(typeof(List<object>)) as List<object>;
                        // In panorama camera-change mode the dropped camera is checked through
                        // Dele_GetPanoramaLayoutCamUID. When no delegate is attached, ret stays
                        // false and the drop is refused with a warning box.
                        if (m_Params.nScreenMode == SCREEN_MODE.PANORAMA_CAM_CHANGE)
                        {
                            Camera drop_cam = lstData[0] as Camera;
                            if (drop_cam != null)
                            {
                                bool ret = false;
                                if (Dele_GetPanoramaLayoutCamUID != null)
                                    ret = this.Dele_GetPanoramaLayoutCamUID(drop_cam.Uuid);

                                if (!ret)
                                {
                                    // 경고: 파노라마 레이아웃 이미지 생성에 사용된 카메라는 사용할 수 없습니다.
                                    ShowMessage(MessageBoxIcon.Warning,
                                              MessageBoxButtons.OK
                                            , Language.GetInstance().GetText("IDS_CMS_WARNING")
                                            , "파노라마 레이아웃 이미지 생성에 사용된 카메라는 사용할 수 없습니다."
                                            , false
                                            , false
                                            , String.Empty
                                            , Screen.FromControl(this));
                                    // Returning here leaves the map tile untouched and opens
                                    // nothing.
                                    return;
                                }
                            }
                        }
                        reqObj = (RequestObj)lstData[1];
                    }
                    else
                    {
                        // For other viewers, when the second innerData level is missing, the
                        // RequestObj is read straight from e.Data; otherwise it is read from the
                        // inner WPF DataObject. When the first level is missing, reqObj stays
                        // null.
                        FieldInfo propertyInfo = e.Data.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);
                        if (propertyInfo != null)
                        {
                            object value = propertyInfo.GetValue(e.Data);
                            propertyInfo = value.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);
                            if (propertyInfo == null)
                            {
                                if (!e.Data.GetDataPresent(typeof(RequestObj)))
                                    return;

                                reqObj = (RequestObj)e.Data.GetData(typeof(RequestObj));
                            }
                            else
                            {
                                System.Windows.DataObject dobj = propertyInfo.GetValue(value) as System.Windows.DataObject;
                                reqObj = dobj.GetData(typeof(RequestObj)) as RequestObj;
                            }
                        }

                     }
                    // ptClick is relative to the control and is the same point used for the
                    // map-tile hit test above.
                    Point ptClick = new Point(e.X - screenRect.Left, e.Y - screenRect.Top);
                    // 단, CamUid 조회시에는 패스
                    if (reqObj.m_nSubCommand != SUB_REQ_TYPE.PANORAMA_GETCAM)
                    {
                        // Handing the request to the map tile ends the drop, and no video tile is
                        // opened for it.
                        mtile.XMapControls_MouseDrop(reqObj, ptClick.X, ptClick.Y);
                        return;
                    }
                }
            }

            // The request is extracted a second time with the same unwrapping rules, because the
            // map branch above may have been skipped or may have fallen through.
            RequestObj dragInfo = null;
            if (m_nViewerType == MAN_TYPE.USER)
            {
                // 사용자 아이콘을 드랍했을 경우 처리
                if ( ! e.Data.GetDataPresent(typeof(List<object>)) )
                    return;

                FieldInfo propertyInfo = e.Data.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);
                object value = propertyInfo.GetValue(e.Data);
                propertyInfo = value.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);
                System.Windows.DataObject dobj = propertyInfo.GetValue(value) as System.Windows.DataObject;

                List<object> lstData = dobj.GetData(typeof(List<object>)) as List<object>;
                dragInfo = (RequestObj)lstData[1];
            }
            else
            {
                FieldInfo propertyInfo = e.Data.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);
                if (propertyInfo != null)
                {
                    object value = propertyInfo.GetValue(e.Data);
                    propertyInfo = value.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (propertyInfo == null)
                    {
                        if (!e.Data.GetDataPresent(typeof(RequestObj)))
                            return;

                        dragInfo = (RequestObj)e.Data.GetData(typeof(RequestObj));
                    }
                    else
                    {
                        System.Windows.DataObject dobj = propertyInfo.GetValue(value) as System.Windows.DataObject;
                        dragInfo = dobj.GetData(typeof(RequestObj)) as RequestObj;
                    }
                }

            }

            // This block only logs. For the first item it records the tile, device and camera
            // identifiers, or the layout's screen ID, before anything is acted on.
            if (dragInfo.m_lstData.Count > 0)
            {
                if (dragInfo.m_lstData[0].GetType() == typeof(MediaReq))
                {
                    LogManager.OutputDebugString(1, this, "[DRAG DROP] nTileID:" + ((MediaReq)(dragInfo.m_lstData[0])).m_nTileID.ToString()
                                                                               + " DeviceUID:" + ((MediaReq)(dragInfo.m_lstData[0])).ParentUuid.ToString()
                                                                               + " CamUID:" + ((MediaReq)(dragInfo.m_lstData[0])).Uuid.ToString());
                }
                else if (dragInfo.m_lstData[0].GetType() == typeof(Layout))
                {
                    LogManager.OutputDebugString(1, this, "[DRAG DROP] Layout ScreenID:" + ((Layout)(dragInfo.m_lstData[0])).m_nScreenID.ToString());
                }
                else
                {
                    LogManager.OutputDebugString(1, this, "[DRAG DROP]Not MediaReq Object in m_lstData");
                }

            }
            else
            {
                LogManager.OutputDebugString(1, this, "[DRAG DROP]m_lstData Empty");
            }

            // Only MediaReq entries are kept, in their original order, and other item types in the
            // list are skipped. If no MediaReq remains, the drop ends.
            if (dragInfo.m_lstData.Count > 0 && dragInfo.m_lstData[0].GetType() == typeof(MediaReq))
            {
                List<MediaReq> newList = new List<MediaReq>();
                for (int i = 0; i < dragInfo.m_lstData.Count; i++)
                {
                    if (dragInfo.m_lstData[i].GetType() != typeof(MediaReq))
                        continue;

                    MediaReq mr = (MediaReq)dragInfo.m_lstData[i];
                    newList.Add(mr);
                }

                if (newList.Count == 0)
                    return;

                // In grid modes the media opens in the Tile under the cursor. Map and panorama
                // camera-change modes use the placement branch below instead.
                if (m_Params.nScreenMode != SCREEN_MODE.MAP && m_Params.nScreenMode != SCREEN_MODE.PANORAMA_CAM_CHANGE)
                {
                    BaseTile selectedTile = m_TileCenter.GetSelectedTile();
                    BaseTile tile         = m_TileCenter.GetTileByMousePoint(e.X - screenRect.Left, e.Y - screenRect.Top);
                    if (tile == null || tile.GetType() != typeof(Tile))
                        return;

                    LogManager.OutputDebugString(1, this, "[DRAG DROP]MediaOpen_FromTile nTileID:" + tile.nTileID.ToString());
                    // newList is passed by ref to MediaOpen_FromTile, and the method's return
                    // value is stored as the request's result code. newList[0] is read afterwards
                    // to find which tile now shows the first camera.
                    dragInfo.m_nResCode = (RES_CODE)MediaOpen_FromTile((Tile)tile, ref newList);
                    tile = m_TileCenter.GetTileWithCamUID(newList[0].Uuid);
                    // If that tile differs from the previously selected one, PTZ authority is
                    // released on the old selection before the new tile is selected.
                    if (tile != null &&
                        selectedTile != null && selectedTile.nTileID != tile.nTileID)
                    {
                        Req_PTZAuthority(selectedTile, false, false);
                    }
                     
                    // Selection and the status notification happen only when the control or that
                    // tile is not already selected.
                    if (tile != null && (!m_bSelected || !tile.bSelected))
                    {
                        m_TileCenter.SelectTile(tile);
                        NotifySelectedTileStatus(tile, true);
                    }
                }
                else
                {
                    // A snapshot of TileList is copied under its lock, so the search for a free
                    // tile below iterates a stable array.
                    BaseTile[] pArray = null;
                    lock (m_TileCenter.TileList)
                    {
                        pArray = m_TileCenter.TileList.ToArray();
                    }

                    // nOffsetX grows by 10 for each placed item and is added to both X and Y.
                    // Several cameras dropped together therefore cascade diagonally instead of
                    // stacking exactly.
                    int nOffsetX = 0;
                    foreach (MediaReq media in newList)
                    {
                        // A camera already shown in a tile is only moved to the drop point, and no
                        // new media open is requested for it.
                        BaseTile destTile = m_TileCenter.GetTileWithCamUID(media.Uuid);

                        if (destTile != null)
                        {
                            // SetTileRect
                            Point pt = ((Control)sender).PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
                            // The drop point is the current mouse position converted into the
                            // sender's client coordinates, and the tile keeps its current width
                            // and height.
                            Rectangle rtTile = destTile.TileRect;
                            rtTile.X = pt.X;
                            rtTile.Y = pt.Y;

                            // Clamping keeps the tile inside ScreenSize with a 1-pixel margin.
                            // With a 1920x1080 screen, a 320x240 tile and a drop at (1800, 5), X
                            // becomes 1920-320-1 = 1599 and Y stays 5. The offset is added after
                            // clamping, so the third item of the same drop lands at (1619, 25).
                            if (rtTile.X < 2) rtTile.X = 1;
                            if (rtTile.Y < 2) rtTile.Y = 1;

                            if (rtTile.X + rtTile.Width > m_TileCenter.ScreenSize.Width)
                                rtTile.X = m_TileCenter.ScreenSize.Width - rtTile.Width - 1;
                            if (rtTile.Y + rtTile.Height > m_TileCenter.ScreenSize.Height)
                                rtTile.Y = m_TileCenter.ScreenSize.Height - rtTile.Height - 1;

                            rtTile.X = rtTile.X + nOffsetX;
                            rtTile.Y = rtTile.Y + nOffsetX;

                            destTile.SetTileRect(rtTile, m_TileCenter.ScreenSize);
                            // The tile's position on the map is recalculated from the rectangle
                            // just set, so this call must follow SetTileRect.
                            Set3DPointByTileRectInMap((Tile)destTile);

                            nOffsetX += 10;
                            continue;
                        }

                        // Otherwise the first plain Tile in the snapshot without open media is
                        // claimed. If no such tile is free, this camera is not placed.
                        foreach (BaseTile tile in pArray)
                        {
                            if (tile.GetType() != typeof(Tile))
                                continue;
                            if (((Tile)tile).bMediaOpen == false)
                            {
                                // SetTileRect
                                Point pt = ((Control)sender).PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
                                Rectangle rtTile = new Rectangle(pt.X, pt.Y, tile.TileRect.Width, tile.TileRect.Height);
                                // On a map screen the size keeps the tile's ratio, and the scaled
                                // size is cast to int. Elsewhere the ratio is
                                // reset to the default map size and stored on the tile.
                                if (((int)m_Params.nScreenType & (int)SCREEN_TYPE.SCREEN_TYPE_MAP) == (int)SCREEN_TYPE.SCREEN_TYPE_MAP)
                                {
                                    // Worked example: a base size of 160x120 with a ratio of 1.5
                                    // gives 240x180, and any fractional part is truncated.
                                    rtTile.Width = (int)(m_TileCenter.BaseSizeTileInMap.Width * ((Tile)tile).fTileSizeRatio);
                                    rtTile.Height = (int)(m_TileCenter.BaseSizeTileInMap.Height * ((Tile)tile).fTileSizeRatio);
                                }
                                else
                                {
                                    ((Tile)tile).fTileSizeRatio = INI_VALUE.TILE_DEFAULT_SIZE_ON_MAP;
                                    rtTile.Width = m_TileCenter.BaseSizeTileInMap.Width * INI_VALUE.TILE_DEFAULT_SIZE_ON_MAP;
                                    rtTile.Height = m_TileCenter.BaseSizeTileInMap.Height * INI_VALUE.TILE_DEFAULT_SIZE_ON_MAP;
                                }

                                // The same clamping and cascading offset are applied as for a tile
                                // that already shows the camera.
                                if (rtTile.X < 2) rtTile.X = 1;
                                if (rtTile.Y < 2) rtTile.Y = 1;

                                if (rtTile.X + rtTile.Width > m_TileCenter.ScreenSize.Width)
                                    rtTile.X = m_TileCenter.ScreenSize.Width - rtTile.Width - 1;
                                if (rtTile.Y + rtTile.Height > m_TileCenter.ScreenSize.Height)
                                    rtTile.Y = m_TileCenter.ScreenSize.Height - rtTile.Height - 1;

                                rtTile.X = rtTile.X + nOffsetX;
                                rtTile.Y = rtTile.Y + nOffsetX;

                                tile.SetTileRect(rtTile, m_TileCenter.ScreenSize);
                                Set3DPointByTileRectInMap((Tile)tile);

                                nOffsetX += 10;

                                // Reponse를 처리하기전에 MapTile에서 처리를 위한 mediaopen을 요청
                                tile.bLocated = true;
                                tile.bVisible = true;

                                MediaReq req = media;

                                // The playback start defaults to a new SYSTEM_TIME. When the
                                // request carries time ranges, the start of the first range is
                                // used instead.
                                SYSTEM_TIME time = new SYSTEM_TIME();

                                if (req.m_lstTime != null && req.m_lstTime.Count > 0)
                                    time = req.m_lstTime[0].m_tStart;

                                // The request's device and camera UUIDs, stream type, file name,
                                // track, pause flag and profile are passed through unchanged to
                                // the media open request for the claimed tile.
                                Req_MediaOpen((Tile)tile, req.ParentUuid, req.Uuid, req.m_nStreamType, time, req.m_strFileName, req.m_nTrackID, req.m_bPause, req.m_nProfile, 0);
                                // The break ends the search, so each MediaReq claims at most one
                                // free tile, and the next item starts a new search over the
                                // snapshot.
                                break;
                            }
                        }
                    }
                }
            }
            else if (dragInfo.m_lstData.Count > 0 && dragInfo.m_lstData[0].GetType() == typeof(Layout))
            {
                // When the first item is a Layout, only that item is used and it is applied with
                // SetLayout.
                Layout layout = (Layout)dragInfo.m_lstData[0];
                SetLayout(layout, false);
            }
        }

        /// <summary>
        /// Sets the drag effect each time the drag moves over the control. Payloads that are
        /// neither a RequestObj nor a List&lt;object&gt; are refused. An accepted request must
        /// target this viewer type, and a layout request must carry this control's screen ID. Over
        /// a MapTile, camera-change mode outside setup mode and PANORAMA_SETCAM requests are
        /// refused; everything else is accepted as Copy.
        /// </summary>
        private void XScreen_DragOver(Object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(RequestObj)) && !e.Data.GetDataPresent(typeof(List<object>)))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            RequestObj dragInfo = null;
            // For user viewers the RequestObj sits at index 1 of the inner list, just as in the
            // drop handler.
            if (m_nViewerType == MAN_TYPE.USER)
            {   
                // 사용자 아이콘을 드랍했을 경우 처리
                FieldInfo propertyInfo = e.Data.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);
                if (propertyInfo != null)
                {
                    object value = propertyInfo.GetValue(e.Data);
                    propertyInfo = value.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);
                    System.Windows.DataObject dobj = propertyInfo.GetValue(value) as System.Windows.DataObject;

                    List<object> lstData = dobj.GetData(typeof(List<object>)) as List<object>;
                    dragInfo = (RequestObj)lstData[1];
                }
            }
            else
            {
                FieldInfo propertyInfo = e.Data.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);
                if (propertyInfo != null)
                {
                    object value = propertyInfo.GetValue(e.Data);
                    propertyInfo = value.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (propertyInfo == null)
                    {
                        if (!e.Data.GetDataPresent(typeof(RequestObj)))
                            return;

                        dragInfo = (RequestObj)e.Data.GetData(typeof(RequestObj));
                    }
                    else
                    {
                        System.Windows.DataObject dobj = propertyInfo.GetValue(value) as System.Windows.DataObject;
                        dragInfo = dobj.GetData(typeof(RequestObj)) as RequestObj;
                    }
                }
            }

            // When no request could be extracted, the method returns without assigning e.Effect.
            if (dragInfo == null)
                return;

            // m_DestMan must equal this control's viewer type, so requests meant for another
            // viewer type are refused.
            if (dragInfo.m_DestMan != m_nViewerType)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Layout requests are accepted only by the screen whose ID they carry.
            if (dragInfo.m_nCommand == REQ_TYPE.REQ_LAYOUT 
                && dragInfo.m_nScreenID != nScreenID)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // PANORAMA_GETCAM requests are accepted anywhere on the control, and this is checked
            // before the map-tile tests.
            if (dragInfo != null && dragInfo.m_nSubCommand == SUB_REQ_TYPE.PANORAMA_GETCAM)
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }

            Rectangle screenRect = RectangleToScreen(ClientRectangle);
            // The hit test converts screen coordinates the same way as the drop handler, so both
            // handlers find the same map tile.
            BaseTile maptile = m_TileCenter.GetMapTileByMousePoint(e.X - screenRect.Left, e.Y - screenRect.Top);

            if (maptile != null && maptile.GetType() == typeof(MapTile))
            {
                // In setup mode, camera-change mode does not block drops on a map tile.
                if ( ! bSetupMode)
                {
                    // 카메라 변경모드에서는 맵타일에 드롭 않되게
                    if (m_Params.nScreenMode == SCREEN_MODE.CAMERA_CHANGE)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }

                // Panorama set-camera requests may not land on a map tile.
                if (dragInfo != null && dragInfo.m_nSubCommand == SUB_REQ_TYPE.PANORAMA_SETCAM)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
            }
            // Any request that passed the checks above is accepted as a copy.
            e.Effect = DragDropEffects.Copy;
        }
        #endregion

        #region Menu
        /// <summary>
        /// The lens view items (PTZ, Peri, Quad) send their view request for the selected Tile.
        /// Each then clears the lens filter's area-zoom flag and notifies the tile status, so
        /// listeners see the new view without the zoom state.
        /// </summary>
        private void Menu_IMV_PTZ_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_IMV_PTZ((Tile)tile, false);
            ((Tile)tile).m_FilterMgr.m_ImmerVision.m_bIsAreaZoom = false;
            NotifySelectedTileStatus(tile, false);
        }

        private void Menu_IMV_Peri_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_IMV_Peri((Tile)tile, false);
            ((Tile)tile).m_FilterMgr.m_ImmerVision.m_bIsAreaZoom = false;
            NotifySelectedTileStatus(tile, false);
        }

        private void Menu_IMV_Quad_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_IMV_Quad((Tile)tile, false);
            ((Tile)tile).m_FilterMgr.m_ImmerVision.m_bIsAreaZoom = false;
            NotifySelectedTileStatus(tile, false);
        }

        /// <summary>
        /// The AA items send only their request for the selected Tile, and no status notification
        /// follows.
        /// </summary>
        private void Menu_IMV_AA_Enable_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_IMV_AA_Enable((Tile)tile);
        }

        private void Menu_IMV_AA_EnableOnStop_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_IMV_AA_EnableOnStop((Tile)tile);
        }

        private void Menu_IMV_AA_Disable_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_IMV_AA_Disable((Tile)tile);
        }

        /// <summary>
        /// Toggles the dewarp flag on the tile's status locally, without sending any request, and
        /// then notifies the new status.
        /// </summary>
        private void Menu_Fisheye_Dewarp(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            if (tile.Status.m_bFishEyeDewarpOn)
            {
                tile.Status.m_bFishEyeDewarpOn = false;
            }
            else
            {
                tile.Status.m_bFishEyeDewarpOn = true;
            }

            NotifySelectedTileStatus(tile, false);
            
        }
        /// <summary>
        /// The view-mode items differ only in the DEWARP_VIEWMODE_TYPE passed to
        /// Req_Fisheye_SetViewMode, and each one notifies the tile status afterwards.
        /// </summary>
        private void Menu_Fisheye_ViewMode_360(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_Fisheye_SetViewMode((Tile)tile, DEWARP_VIEWMODE_TYPE.VM_360);
            NotifySelectedTileStatus(tile, false);
        }
        private void Menu_Fisheye_ViewMode_Panorama(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_Fisheye_SetViewMode((Tile)tile, DEWARP_VIEWMODE_TYPE.VM_PANORAMA);
            NotifySelectedTileStatus(tile, false);
        }
        private void Menu_Fisheye_ViewMode_DoublePanorama(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_Fisheye_SetViewMode((Tile)tile, DEWARP_VIEWMODE_TYPE.VM_DOUBLE_PANORAMA);
            NotifySelectedTileStatus(tile, false);
        }
        private void Menu_Fisheye_ViewMode_Quad(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_Fisheye_SetViewMode((Tile)tile, DEWARP_VIEWMODE_TYPE.VM_QUAD);
            NotifySelectedTileStatus(tile, false);
        }
        private void Menu_Fisheye_ViewMode_SR(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_Fisheye_SetViewMode((Tile)tile, DEWARP_VIEWMODE_TYPE.VM_SR);
            NotifySelectedTileStatus(tile, false);
        }
        private void Menu_Fisheye_ViewMode_360_3R(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_Fisheye_SetViewMode((Tile)tile, DEWARP_VIEWMODE_TYPE.VM_360_3R);
            NotifySelectedTileStatus(tile, false);
        }
        private void Menu_Fisheye_ViewMode_360_4R(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_Fisheye_SetViewMode((Tile)tile, DEWARP_VIEWMODE_TYPE.VM_360_4R);
            NotifySelectedTileStatus(tile, false);
        }
        private void Menu_Fisheye_ViewMode_360_8R(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_Fisheye_SetViewMode((Tile)tile, DEWARP_VIEWMODE_TYPE.VM_360_8R);
            NotifySelectedTileStatus(tile, false);
        }
        private void Menu_Fisheye_ViewMode_SP_2R(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_Fisheye_SetViewMode((Tile)tile, DEWARP_VIEWMODE_TYPE.VM_SP_2R);
            NotifySelectedTileStatus(tile, false);
        }


        /// <summary>
        /// The Off and Auto items resend the tile's current m_nCamDefogLevel, so the stored level
        /// is kept across mode changes. The manual items instead pass a fixed level from 1 to 10.
        /// </summary>
        private void Menu_CamDefogOff_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_CamDefog_Set((Tile)tile, DEFOG_MODE.OFF, (int)((Tile)tile).m_nCamDefogLevel);
        }

        private void Menu_CamDefogAuto_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_CamDefog_Set((Tile)tile, DEFOG_MODE.AUTO, (int)((Tile)tile).m_nCamDefogLevel);
        }

        /// <summary>
        /// This item sets manual level 1. Items 2 through 10 below repeat it, each with its own
        /// level.
        /// </summary>
        private void Menu_CamDefogManual_1_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_CamDefog_Set((Tile)tile, DEFOG_MODE.MANUAL , 1);
        }

        private void Menu_CamDefogManual_2_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_CamDefog_Set((Tile)tile, DEFOG_MODE.MANUAL, 2);
        }

        private void Menu_CamDefogManual_3_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_CamDefog_Set((Tile)tile, DEFOG_MODE.MANUAL, 3);
        }

        private void Menu_CamDefogManual_4_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_CamDefog_Set((Tile)tile, DEFOG_MODE.MANUAL, 4);
        }

        private void Menu_CamDefogManual_5_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_CamDefog_Set((Tile)tile, DEFOG_MODE.MANUAL, 5);
        }

        private void Menu_CamDefogManual_6_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_CamDefog_Set((Tile)tile, DEFOG_MODE.MANUAL, 6);
        }

        private void Menu_CamDefogManual_7_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_CamDefog_Set((Tile)tile, DEFOG_MODE.MANUAL, 7);
        }

        private void Menu_CamDefogManual_8_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_CamDefog_Set((Tile)tile, DEFOG_MODE.MANUAL, 8);
        }

        private void Menu_CamDefogManual_9_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_CamDefog_Set((Tile)tile, DEFOG_MODE.MANUAL, 9);
        }

        private void Menu_CamDefogManual_10_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_CamDefog_Set((Tile)tile, DEFOG_MODE.MANUAL, 10);
        }

        /// <summary>
        /// Closes the media in the selected tile, passing false for every flag of Req_MediaClose.
        /// </summary>
        private void Menu_MediaClose_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_MediaClose((Tile)tile, false, false, false, false);
        }

        /// <summary>
        /// Flips the tile's OSD flag, and no request or notification is sent here.
        /// </summary>
        private void Menu_OSD_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            ((Tile)tile).bOSD = !((Tile)tile).bOSD;
        }

        /// <summary>
        /// Capture is not performed here. The screen ID, tile ID and camera UUID are sent with
        /// m_bCapture set to the m_NotifyMenuFunction subscriber, and nothing happens when no
        /// subscriber is attached.
        /// </summary>
        private void Menu_Capture_Click(Object sender, EventArgs e)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            if (this.m_NotifyMenuFunction == null)
                return;

            MenuEventArgs argEvt = new MenuEventArgs();
            argEvt.m_nScreenID = m_nScreenID;
            argEvt.m_nTileID = tile.nTileID;
            argEvt.m_nCamUID = tile.Status.m_CamUuid;
            argEvt.m_bCapture = true;

            this.m_NotifyMenuFunction.Invoke(this, argEvt);
        }

        #endregion
    }
}
