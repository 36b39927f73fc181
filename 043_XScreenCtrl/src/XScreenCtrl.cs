/*
 * Applies a saved layout to the video wall: SetLayout checks the renderer, then branches on the
 * layout's screen mode to close and reopen camera streams on video tiles and to load, create or
 * dispose the single map tile. A map-group layout is not drawn itself; GetFirstLayoutOfMapGroup
 * picks one child layout, preferring a child whose first map holds an entry with an active event,
 * and SetLayout then recurses into that child before the group is registered. Rendering is held
 * while tiles change and resumed at the end, including after an exception. The remaining helpers
 * place panorama and free-style camera tiles on the map, fit the requested pattern to the tile
 * capacity, and report render state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CommonCustomControlLib;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using LogLib;
using LannoRia;
using XTile;

namespace XScreenCtrl
{
    public partial class XScreen : UserControl
    {
        /// <summary>
        /// Loads a layout onto the screen. With bFakeClose true, a tile already showing the camera
        /// its slot asks for stays open, and a tile showing a different camera is closed with the
        /// fake flag. A slot with no camera, or bFakeClose false, closes the tile's stream
        /// normally. bFakeClose only affects TILE mode.
        /// </summary>
        public void SetLayout(Layout layout, bool bFakeClose = false)
        {
            // Same condition that GetRenderState reports as false: with no graphics object, a
            // pending hold or no rendering, the call does nothing, not even logging.
            if (this.m_DxGraphics == null || this.m_DxGraphics.m_DxState == DxGraphics_State.RENDER_HOLD_REQ || this.m_DxGraphics.m_DxState == DxGraphics_State.RENDER_LESS)
                return;
            LogManager.OutputDebugString(LogManager.LOG_TYPE.MESSAGE, this, "[XScreenCtrl / SetLayout()]", SUB_LOG_TYPE.NORMAL);
            LogManager.OutputDebugString(LogManager.LOG_TYPE.MESSAGE, this, "Layout UID: " + layout.Uuid.ToString(), SUB_LOG_TYPE.NORMAL);
            LogManager.OutputDebugString(LogManager.LOG_TYPE.MESSAGE, this, "Layout ScreenMode: " + layout.m_nScreenMode.ToString(), SUB_LOG_TYPE.NORMAL);
            // Logs every camera slot, including empty ones, which show Guid.Empty.
            for (int index = 0; index < layout.m_lstCamGUID.Length; ++index)
                LogManager.OutputDebugString(LogManager.LOG_TYPE.MESSAGE, this, "Layout CamIndex: " + index.ToString() + " / Layout CamUID: " + layout.m_lstCamGUID[index].ToString(), SUB_LOG_TYPE.NORMAL);
            // Any exception is logged and the display resumed, so a failure part way through does
            // not leave rendering on hold.
            try
            {
                // A map group has no tiles of its own. If the map tile is missing, the layout
                // configuration count is not exactly one, or no child is a Layout, nothing on
                // screen changes.
                if (layout.m_nScreenMode == SCREEN_MODE.MAP_GROUP)
                {
                    List<Guid> lstLayoutUIDs = new List<Guid>();
                    // lstLayoutUIDs comes back holding every child node UID of the group, in list
                    // order.
                    Layout firstLayoutOfMapGroup = this.GetFirstLayoutOfMapGroup(layout.Uuid, ref lstLayoutUIDs);
                    if (firstLayoutOfMapGroup != null)
                    {
                        // The recursive call uses the default bFakeClose of false, so the child
                        // always fully closes and reopens streams.
                        this.SetLayout(firstLayoutOfMapGroup);
                        // Registers the group after the child is applied. The child call sets
                        // m_bLayoutGroupLoaded to false on its way in.
                        this.SetLayoutGroup(layout.Uuid, lstLayoutUIDs);
                    }
                }
                else
                {
                    // A directly loaded layout is not part of a group, so the group flag is
                    // cleared.
                    this.m_bLayoutGroupLoaded = false;
                    // Pauses rendering while tiles are rebuilt. Every path out of this branch
                    // reaches ResumeDisplay, either at the end or in the catch.
                    this.m_DxGraphics.HoldDisplay(true, false);
                    this.bRenderMiniMap = false;
                    this.m_nLayoutUID = layout.Uuid;
                    BaseTile[] baseTileArray = null;
                    // Copies the tile list under its lock so the passes below iterate a fixed
                    // snapshot. The tile objects themselves are still shared with the live list.
                    lock (this.m_TileCenter.TileList)
                    {
                        baseTileArray = new BaseTile[this.m_TileCenter.TileList.Count];
                        this.m_TileCenter.TileList.CopyTo(baseTileArray);
                    }
                    this.SetMiniMap(false, Guid.Empty);
                    // Fits the stored pattern to the tile capacity. For example, with a capacity
                    // of 4 and a stored TILE_3_3, TILE_2_2 is used.
                    LAYOUT_PATTERN layoutPattern = this._SetLayoutPatternByMaxTileCount(layout.m_nPattern, layout.m_nScreenMode);
                    // TILE mode applies the pattern first, then runs a close pass and an open pass
                    // over the same snapshot.
                    if (layout.m_nScreenMode == SCREEN_MODE.TILE)
                    {
                        this.SetLayoutPattern(layout.m_nScreenMode, layoutPattern);
                        this.m_Params.nScreenMode = layout.m_nScreenMode;
                        int nSlotIndex = 0;
                        for (int i = 0; i < baseTileArray.Length; ++i)
                        {
                            BaseTile pTile = baseTileArray[i];
                            // The check matches MapTile exactly. Every other tile is cast to Tile.
                            if (pTile.GetType() == typeof(MapTile))
                            {
                                // A tile-only layout has no map, so a map tile that was created is
                                // disposed.
                                if (((MapTile)pTile).m_bMapCreated)
                                    this.DisposeMapTile((MapTile)pTile);
                            }
                            else
                            {
                                pTile.bHide = false;
                                // For example, with bFakeClose true and slot 2 set to camera A: a
                                // tile showing A stays open, a tile showing B is fake-closed, and
                                // if slot 2 is empty the tile is closed normally.
                                if (((Tile)pTile).bMediaOpen)
                                {
                                    if (bFakeClose && layout.m_lstCamGUID[nSlotIndex] != Guid.Empty)
                                    {
                                        if (layout.m_lstCamGUID[nSlotIndex] != ((Tile)pTile).nCamUID)
                                            this.Req_MediaClose((Tile)pTile, true);
                                    }
                                    else
                                        this.Req_MediaClose((Tile)pTile, false);
                                }
                                // nSlotIndex counts only video tiles, not the map tile, so it stays
                                // aligned with the layout's camera and profile lists. Both loops
                                // must skip the same tiles, or slot N gets camera N+1.
                                ++nSlotIndex;
                            }
                        }
                        // The open pass uses its own slot counter, which advances on the same
                        // tiles as the close pass.
                        int nOpenSlotIndex = 0;
                        // Blocks the calling thread for 100 ms between the close and open passes.
                        Thread.Sleep(100);
                        bool bSelectedFound = false;
                        for (int i = 0; i < baseTileArray.Length; ++i)
                        {
                            BaseTile baseTile = baseTileArray[i];
                            if (!(baseTile.GetType() == typeof(MapTile)))
                            {
                                int nRet = 0;
                                // Opens only where the slot has a camera and the tile is either
                                // closed or marked fake-closed. A tile kept open by bFakeClose is
                                // skipped unless its status says it was fake-closed.
                                if (layout.m_lstCamGUID[nOpenSlotIndex] != Guid.Empty && (!((Tile)baseTile).bMediaOpen || baseTile.Status.m_bFakeMediaClosed))
                                {
                                    // Requests the sub stream of the slot's camera from the
                                    // current time, with the slot's profile. bSaveProfile is set
                                    // when that profile ID is non-zero.
                                    nRet = this.Req_MediaOpen((Tile)baseTile, Guid.Empty, layout.m_lstCamGUID[nOpenSlotIndex], STREAM_TYPE.SUB, SYSTEM_TIME.Now, null, -1, false, layout.m_lstProfileID[nOpenSlotIndex], 0U);
                                    ((Tile)baseTile).bSaveProfile = layout.m_lstProfileID[nOpenSlotIndex] > 0U;
                                }
                                // nRet stays 0 when no open was attempted, so only an actual open
                                // that returns 1094 gets here. The loop then stops, so later tiles
                                // are neither opened nor checked for selection.
                                if (1094 == nRet)
                                {
                                    // A LOCAL_VMD viewer reports the camera result with the tile
                                    // ID and camera instead of showing the warning box.
                                    if (this.m_nViewerType == MAN_TYPE.LOCAL_VMD)
                                    {
                                        this.Req_VMD_CameraResult(baseTile.nTileID, Guid.Empty, layout.m_lstCamGUID[nOpenSlotIndex]);
                                        break;
                                    }
                                    this.MessageBoxSingleton(Language.GetInstance().GetText("IDS_CMS_WARNING"), Language.GetInstance().GetText("IDS_CMS_SYSTEM_MEMORY_FULL_WARNING").Replace("\\n", "\n"), "ERR_SYSTEM_MEMORY_FULL");
                                    break;
                                }
                                // Advances only for video tiles, and only after the 1094 check.
                                ++nOpenSlotIndex;
                                // Re-sends the status of the tile that is already selected, so
                                // listeners see it under the new layout.
                                if (baseTile.bSelected)
                                {
                                    this.NotifySelectedTileStatus(baseTile, false);
                                    bSelectedFound = true;
                                }
                            }
                        }
                        // If no video tile was found selected, the tile at index 1 of the snapshot
                        // is selected. This needs more than two tiles in the snapshot. For
                        // example, with five tiles and none selected, baseTileArray[1] becomes
                        // selected. This also runs after the loop stops early on 1094.
                        if (!bSelectedFound && baseTileArray.Length > 2)
                        {
                            baseTileArray[1].bSelected = true;
                            this.NotifySelectedTileStatus(baseTileArray[1], false);
                        }
                    }
                    else if (layout.m_nScreenMode == SCREEN_MODE.TILE_PLUS_MAP)
                    {
                        // Map-plus-tile mode marks the map tile as loading and closes every open
                        // video stream, whatever bFakeClose is.
                        foreach (BaseTile baseTile in baseTileArray)
                        {
                            if (baseTile.GetType() == typeof(MapTile))
                                ((MapTile)baseTile).bNowLoadRender = true;
                            else
                            {
                                baseTile.bHide = false;
                                if (((Tile)baseTile).bMediaOpen)
                                    this.Req_MediaClose((Tile)baseTile, false);
                            }
                        }
                        // Unlike TILE mode, the pattern is applied only after the close pass.
                        this.SetLayoutPattern(layout.m_nScreenMode, layoutPattern);
                        this.m_Params.nScreenMode = layout.m_nScreenMode;
                        int nSlotIndex = 0;
                        bool bSelectedFound = false;
                        for (int i = 0; i < baseTileArray.Length; ++i)
                        {
                            BaseTile pTile = baseTileArray[i];
                            if (pTile.GetType() == typeof(MapTile))
                            {
                                // The map is created on first use, then the layout's map file is
                                // loaded and event markers set before the loading flag is cleared.
                                if (!((MapTile)pTile).m_bMapCreated)
                                    this.CreateMapTile((MapTile)pTile);
                                ((MapTile)pTile).LoadMapFile(layout);
                                this.SetMapEventStatus((MapTile)pTile);
                                ((MapTile)pTile).bNowLoadRender = false;
                            }
                            else
                            {
                                // Only tiles placed on the current pattern get a camera, but
                                // nSlotIndex still advances for unplaced tiles so slot numbering
                                // matches the layout lists.
                                if (pTile.bLocated)
                                {
                                    int nRet = 0;
                                    if (layout.m_lstCamGUID[nSlotIndex] != Guid.Empty)
                                    {
                                        nRet = this.Req_MediaOpen((Tile)pTile, Guid.Empty, layout.m_lstCamGUID[nSlotIndex], STREAM_TYPE.SUB, SYSTEM_TIME.Now, null, -1, false, layout.m_lstProfileID[nSlotIndex], 0U);
                                        ((Tile)pTile).bSaveProfile = layout.m_lstProfileID[nSlotIndex] > 0U;
                                    }
                                    // In this mode a 1094 result does not stop the loop. Later
                                    // tiles still try to open.
                                    if (1094 == nRet)
                                    {
                                        if (this.m_nViewerType == MAN_TYPE.LOCAL_VMD)
#pragma warning disable CS0618 // 형식 또는 멤버는 사용되지 않습니다.
                                            this.Req_VMD_CameraResult((Tile)pTile);
#pragma warning restore CS0618 // 형식 또는 멤버는 사용되지 않습니다.
                                        else
                                            this.MessageBoxSingleton(Language.GetInstance().GetText("IDS_CMS_WARNING"), Language.GetInstance().GetText("IDS_CMS_SYSTEM_MEMORY_FULL_WARNING").Replace("\\n", "\n"), "ERR_SYSTEM_MEMORY_FULL");
                                    }
                                }
                                // Selection is tracked for every video tile, placed or not.
                                if (pTile.bSelected)
                                {
                                    this.NotifySelectedTileStatus(pTile, false);
                                    bSelectedFound = true;
                                }
                                ++nSlotIndex;
                            }
                        }
                        // Same fallback selection as TILE mode.
                        if (!bSelectedFound && baseTileArray.Length > 2)
                        {
                            baseTileArray[1].bSelected = true;
                            this.NotifySelectedTileStatus(baseTileArray[1], false);
                        }
                    }
                    else if (layout.m_nScreenMode == SCREEN_MODE.MAP_ONLY || layout.m_nScreenMode == SCREEN_MODE.PANORAMA)
                    {
                        // Map-only and panorama modes start with the same close pass. Video tiles
                        // reappear only through the panorama camera or the map's free-style
                        // entries.
                        for (int i = 0; i < baseTileArray.Length; ++i)
                        {
                            BaseTile baseTile = baseTileArray[i];
                            if (baseTile.GetType() == typeof(MapTile))
                                ((MapTile)baseTile).bNowLoadRender = true;
                            else
                            {
                                baseTile.bHide = false;
                                if (((Tile)baseTile).bMediaOpen)
                                    this.Req_MediaClose((Tile)baseTile, false);
                            }
                        }
                        this.SetLayoutPattern(layout.m_nScreenMode, layoutPattern);
                        this.m_Params.nScreenMode = layout.m_nScreenMode;
                        // If there is no map tile, the pattern is still applied but nothing is
                        // loaded.
                        MapTile mapTile = this.m_TileCenter.GetMapTile();
                        if (mapTile != null)
                        {
                            if (!mapTile.m_bMapCreated)
                                this.CreateMapTile(mapTile);
                            // A panorama layout forces the map type to XMAP_MAP and opens the
                            // panorama camera before the map file is loaded.
                            if (layout.m_PanoramaInfo != null && layout.m_nScreenMode == SCREEN_MODE.PANORAMA)
                            {
                                mapTile.nMapType = MAP_TYPE.XMAP_MAP;
                                this.SetPanoramaLayoutVideoTile(layout.m_PanoramaInfo.m_nPanoramaCamGUID);
                            }
                            mapTile.LoadMapFile(layout);
                            this.SetMapEventStatus(mapTile);
                            // Runs after the map file is loaded, placing the layout's cameras at
                            // the positions of the map's tile entries.
                            this.SetMapFreeStyleLayout(mapTile, layout);
                            mapTile.bNowLoadRender = false;
                        }
                    }
                    // Releases the hold taken at the start of this branch.
                    this.m_DxGraphics.ResumeDisplay();
                }
            }
            catch (Exception ex)
            {
                // m_DxGraphics was checked for null on entry, so resuming here is reachable on
                // every exception path.
                LogManager.OutputDebugString(LogManager.LOG_TYPE.ERROR, this, "[EXCEPTION] XScreen.SetLayout() : " + ex.Message + "\n" + ex.StackTrace);
                this.m_DxGraphics.ResumeDisplay();
            }
        }

        /// <summary>
        /// Returns null when there is no map tile, when the layout configuration count is not
        /// exactly one, or when no child is a Layout. Otherwise it returns the first child with an
        /// event match, or else the first child.
        /// </summary>
        private Layout GetFirstLayoutOfMapGroup(Guid LayoutUID, ref List<Guid> lstLayoutUIDs)
        {
            Layout firstLayout = null;
            Layout eventLayout = null;
            MapTile mapTile = this.m_TileCenter.GetMapTile();
            if (mapTile != null)
            {
                List<BaseConfig> configList = this.m_DataCenter.GetConfigList(CONFIGURATION_TYPE.CONF_TYPE_LAYOUT);
                // Children are looked up only when exactly one layout configuration exists.
                if (configList != null && configList.Count == 1)
                {
                    LayoutTable layoutList = this.m_DataCenter.GetLayoutList(configList[0].Uuid);
                    foreach (LayoutTable.LayoutNode layoutNode in layoutList.List)
                    {
                        // Children are matched by parent UUID. Only direct children are
                        // considered.
                        if (layoutNode.m_parentUuid == LayoutUID)
                        {
                            object config = this.m_DataCenter.GetConfig(layoutNode.m_Uuid);
                            if (config != null && config.GetType() == typeof(Layout))
                            {
                                // firstLayout is the first Layout child in list order and is the
                                // fallback result.
                                if (firstLayout == null)
                                    firstLayout = (Layout)config;
                                // The event search stops at the first matching child. It checks
                                // only that child's first map, and only when the map tile has
                                // active events.
                                if (eventLayout == null && mapTile.m_dicEventID.Count > 0 && ((Layout)config).m_lstMap.Count > 0)
                                {
                                    for (int index = 0; index < ((Layout)config).m_lstMap[0].m_lstEntry.Count; ++index)
                                    {
                                        if (mapTile.m_dicEventID.ContainsKey(((Layout)config).m_lstMap[0].m_lstEntry[index].m_nEntryGUID))
                                        {
                                            eventLayout = (Layout)config;
                                            break;
                                        }
                                    }
                                }
                            }
                            // Every child UID is added, even when its config is missing or is not
                            // a Layout.
                            lstLayoutUIDs.Add(layoutNode.m_Uuid);
                        }
                    }
                }
            }
            // For example, with children A and B, where only B's first map has an entry whose GUID
            // is in m_dicEventID, B is returned and the list holds A and B.
            Layout chosenLayout;
            if (eventLayout != null)
                chosenLayout = eventLayout;
            else
                chosenLayout = firstLayout;
            return chosenLayout;
        }

        /// <summary>맵타일의 레이아웃 정보를 받아 설정 합니다.</summary>
        public void UpdateMapLayout(Layout LayoutInfo)
        {
            // Forwards the layout to the map tile. The map tile is not checked for null first.
            this.m_TileCenter.GetMapTile().UpdateMapLyout(LayoutInfo);
        }

        /// <summary>
        /// Marks map objects for active events. For each event ID, the DelReqLinkedEventMap
        /// delegate returns the layouts linked to it, and each one is flagged as a map link and a
        /// layout button, and its parent UUID as a map group link. Nothing happens without a map
        /// tile or a delegate.
        /// </summary>
        private void SetMapEventStatus(MapTile mapTile)
        {
            if (mapTile == null || this.DelReqLinkedEventMap == null)
                return;
            // Object markers are set before any links are flagged.
            mapTile.SetEventToObjects();
            foreach (var logEvent in mapTile.m_dicEventID)
            {
                List<Layout> layout = DelReqLinkedEventMap.Invoke(logEvent.Key, mapTile.LayoutUID);
                for (int i = 0; i < layout.Count; i++)
                {
                    Layout _layout = layout[i];
                    mapTile.SetEventToMapLink(_layout.Uuid);
                    mapTile.SetEventToLayoutBtn(_layout.Uuid);
                    mapTile.SetEventToMapGroupLink(_layout.ParentUuid);
                }
            }
        }

        /// <summary>
        /// Closes streams on hidden tiles. Only exact Tile instances with bVisible false are
        /// unhidden and closed normally. Map tiles and visible tiles are left alone.
        /// </summary>
        public void SetApplyLayout()
        {
            List<BaseTile> tileList = this.m_TileCenter.GetTileList();
            if (tileList == null)
                return;
            for (int index = 0; index < tileList.Count; ++index)
            {
                if (tileList[index].GetType() == typeof(Tile) && !tileList[index].bVisible)
                {
                    tileList[index].bHide = false;
                    this.Req_MediaClose((Tile)tileList[index], false);
                }
            }
        }

        /// <summary>
        /// For each tile entry on the map, finds the layout slot holding the same camera GUID,
        /// opens that camera in an empty tile, and positions and sizes the tile from the entry's
        /// coordinates, angle and size ratio.
        /// </summary>
        private void SetMapFreeStyleLayout(MapTile mapTile, Layout layout)
        {
            for (int i = 0; i < mapTile.m_lstTileEntrys.Count; ++i)
            {
                int nCamIndex = -1;
                // Linear search where the first matching slot wins. If a camera appears in several
                // slots, only the profile of its first slot is used.
                for (int j = 0; j < layout.m_lstCamGUID.Length; ++j)
                {
                    if (layout.m_lstCamGUID[j] == mapTile.m_lstTileEntrys[i].m_nEntryGUID)
                    {
                        nCamIndex = j;
                        break;
                    }
                }
                if (nCamIndex >= 0)
                {
                    MediaReq mediaReq = new MediaReq();
                    mediaReq.Uuid = mapTile.m_lstTileEntrys[i].m_nEntryGUID;
                    mediaReq.m_nProfile = layout.m_lstProfileID[nCamIndex];
                    mediaReq.m_nStreamType = STREAM_TYPE.SUB;
                    List<MediaReq> mediaReqList = new List<MediaReq>();
                    mediaReqList.Add(mediaReq);
                    // The tile chosen for the request is read back through m_nTileID on the first
                    // list element.
                    this.MediaOpen_FromEmptyTile(ref mediaReqList);
                    Tile tile = (Tile)this.m_TileCenter.GetTile(mediaReqList[0].m_nTileID);
                    // If no tile could be obtained, the loop stops, and the remaining entries are
                    // not placed.
                    if (tile != null)
                    {
                        Rectangle tileRect = tile.TileRect;
                        tile.X3D = mapTile.m_lstTileEntrys[i].m_fX;
                        tile.Y3D = mapTile.m_lstTileEntrys[i].m_fY;
                        tile.Z3D = mapTile.m_lstTileEntrys[i].m_fAngle;
                        tile.fTileSizeRatio = mapTile.m_lstTileEntrys[i].m_fSize;
                        // The entry's map coordinates are converted to a screen point, which
                        // becomes the tile's top-left corner.
                        Point point = this.Get2DPointBy3DPointInMap(tile);
                        tileRect.X = point.X;
                        tileRect.Y = point.Y;
                        // The scaled size is cast to int, so a ratio of 2.7 with a base width of
                        // 100 gives 270.
                        tileRect.Width = (int)(this.m_TileCenter.BaseSizeTileInMap.Width * tile.fTileSizeRatio);
                        tileRect.Height = (int)(this.m_TileCenter.BaseSizeTileInMap.Height * tile.fTileSizeRatio);
                        // Keeps the tile on screen at the top and left edges. An X below 2 becomes
                        // 1, and a Y below 1 becomes 0. For example, X = -5 becomes 1.
                        if (tileRect.X < 2)
                            tileRect.X = 1;
                        if (tileRect.Y < 1)
                            tileRect.Y = 0;
                        // Pulls tiles back from the right and bottom edges. For example, with a
                        // screen width of 1920, a tile width of 270 and X = 1800, X becomes 1920 -
                        // 270 - 1 = 1649. A tile wider than the screen gets a negative X.
                        if (tileRect.X + tileRect.Width > this.m_TileCenter.ScreenSize.Width)
                            tileRect.X = this.m_TileCenter.ScreenSize.Width - tileRect.Width - 1;
                        if (tileRect.Y + tileRect.Height > this.m_TileCenter.ScreenSize.Height)
                            tileRect.Y = this.m_TileCenter.ScreenSize.Height - tileRect.Height - 1;
                        tile.SetTileRect(tileRect, this.m_TileCenter.ScreenSize);
                        // Same rule as in SetLayout: the profile is saved only when it is
                        // non-zero.
                        tile.bSaveProfile = layout.m_lstProfileID[nCamIndex] > 0U;
                    }
                    else
                        break;
                }
            }
        }

        /// <summary>
        /// 파노라마 레이아웃의 경우 파노라마에 대한 카메라를 오픈하고 맵상에서 제외시킵니다.
        /// </summary>
        public void SetPanoramaLayoutVideoTile(Guid CamUID)
        {
            // Empty GUID means the layout has no panorama camera, so no tile is opened.
            if (CamUID == Guid.Empty)
                return;
            List<MediaReq> mediaReqList = new List<MediaReq>();
            MediaReq mediaReq = new MediaReq();
            mediaReq.Uuid = CamUID;
            mediaReq.m_nStreamType = STREAM_TYPE.SUB;
            mediaReqList.Add(mediaReq);
            this.MediaOpen_FromEmptyTile(ref mediaReqList, false, true);
            Tile tile = (Tile)this.m_TileCenter.GetTile(mediaReqList[0].m_nTileID);
            // If no empty tile could take the camera, nothing is placed.
            if (tile == null)
                return;
            // The rectangle's origin is set to the control's own width and height, that is, its
            // lower-right corner.
            Point point = new Point(this.Width, this.Height);
            Rectangle rect = new Rectangle(point.X, point.Y, tile.TileRect.Width, tile.TileRect.Height);
            // On a panorama screen the tile keeps its current size ratio. Otherwise the ratio is
            // reset to the configured default. For example, with a base width of 100 and a default
            // of 2, the width becomes 200.
            if ((m_Params.nScreenType & SCREEN_TYPE.SCREEN_PANORAMA) == SCREEN_TYPE.SCREEN_PANORAMA)
            {
                rect.Width = (int)(this.m_TileCenter.BaseSizeTileInMap.Width * tile.fTileSizeRatio);
                rect.Height = (int)(this.m_TileCenter.BaseSizeTileInMap.Height * tile.fTileSizeRatio);
            }
            else
            {
                tile.fTileSizeRatio = (float)INI_VALUE.TILE_DEFAULT_SIZE_ON_MAP;
                rect.Width = this.m_TileCenter.BaseSizeTileInMap.Width * INI_VALUE.TILE_DEFAULT_SIZE_ON_MAP;
                rect.Height = this.m_TileCenter.BaseSizeTileInMap.Height * INI_VALUE.TILE_DEFAULT_SIZE_ON_MAP;
            }
            tile.SetTileRect(rect, this.m_TileCenter.ScreenSize);
            // The tile gets fixed map coordinates instead of ones taken from a map entry.
            tile.Set3DPointInMap(1000f, 0.0f, -1000f);
            // Marking the tile located and visible keeps SetApplyLayout from closing it.
            tile.bLocated = true;
            tile.bVisible = true;
        }

        /// <summary>
        /// Does nothing when there is no map tile.
        /// </summary>
        public void SetPanoramaMapImage(string PicFilePath)
        {
            MapTile mapTile = this.m_TileCenter.GetMapTile();
            if (mapTile == null)
                return;
            mapTile.SetPanoramaMapImage(PicFilePath);
        }

        /// <summary>
        /// Forwards the PTZ area and its visibility to the map tile, and does nothing when there is
        /// none.
        /// </summary>
        public void SetPanoramaLayoutPTZArea(Rectangle rect, bool bPtzAreaVisiable)
        {
            MapTile mapTile = this.m_TileCenter.GetMapTile();
            if (mapTile == null)
                return;
            mapTile.SetPanoramaLayoutPTZArea(rect, bPtzAreaVisiable);
        }

        /// <summary>
        /// Returns the stored pattern if it fits m_nMaxTileCount, otherwise a fallback. A capacity
        /// not in the switch yields TILE_1_1. Modes other than TILE, map-plus-tile, map-only and
        /// panorama pass the pattern through unchanged.
        /// </summary>
        private LAYOUT_PATTERN _SetLayoutPatternByMaxTileCount(LAYOUT_PATTERN SelectedPattern, SCREEN_MODE nScreenMode)
        {
            LAYOUT_PATTERN layoutPattern = LAYOUT_PATTERN.TILE_1_1;
            if (nScreenMode == SCREEN_MODE.TILE)
            {
                switch (this.m_nMaxTileCount)
                {
                    case 1:
                        layoutPattern = LAYOUT_PATTERN.TILE_1_1;
                        break;
                    case 4:
                        // Capacity 4 allows only the 1x1 and 2x2 grids.
                        layoutPattern = SelectedPattern == LAYOUT_PATTERN.TILE_1_1 || SelectedPattern == LAYOUT_PATTERN.TILE_2_2 ? SelectedPattern : LAYOUT_PATTERN.TILE_2_2;
                        break;
                    case 9:
                        layoutPattern = SelectedPattern == LAYOUT_PATTERN.TILE_1_1 || SelectedPattern == LAYOUT_PATTERN.TILE_2_2 || SelectedPattern == LAYOUT_PATTERN.TILE_2_3 || SelectedPattern == LAYOUT_PATTERN.TILE_3_3 || SelectedPattern == LAYOUT_PATTERN.CUSTOM || SelectedPattern == LAYOUT_PATTERN.PIP_1BIG || SelectedPattern == LAYOUT_PATTERN.PIP_2BIG ? SelectedPattern : LAYOUT_PATTERN.TILE_3_3;
                        break;
                    // For example, with a capacity of 16 and a stored TILE_5_5, TILE mode falls
                    // back to TILE_4_4. The map modes below fall back to FOUR_1_4 instead.
                    case 16:
                        layoutPattern = SelectedPattern == LAYOUT_PATTERN.TILE_1_1 || SelectedPattern == LAYOUT_PATTERN.TILE_2_2 || SelectedPattern == LAYOUT_PATTERN.TILE_2_3 || SelectedPattern == LAYOUT_PATTERN.TILE_3_3 || SelectedPattern == LAYOUT_PATTERN.TILE_3_4 || SelectedPattern == LAYOUT_PATTERN.TILE_4_4 || SelectedPattern == LAYOUT_PATTERN.CUSTOM || SelectedPattern == LAYOUT_PATTERN.PIP_1BIG || SelectedPattern == LAYOUT_PATTERN.PIP_2BIG || SelectedPattern == LAYOUT_PATTERN.TWO_3_1 || SelectedPattern == LAYOUT_PATTERN.TWO_1_3 || SelectedPattern == LAYOUT_PATTERN.THREE_4_1 || SelectedPattern == LAYOUT_PATTERN.THREE_1_4 || SelectedPattern == LAYOUT_PATTERN.FOUR_1_4 ? SelectedPattern : LAYOUT_PATTERN.TILE_4_4;
                        break;
                    case 25:
                        layoutPattern = SelectedPattern == LAYOUT_PATTERN.TILE_1_1 || SelectedPattern == LAYOUT_PATTERN.TILE_2_2 || SelectedPattern == LAYOUT_PATTERN.TILE_2_3 || SelectedPattern == LAYOUT_PATTERN.TILE_3_3 || SelectedPattern == LAYOUT_PATTERN.TILE_3_4 || SelectedPattern == LAYOUT_PATTERN.TILE_4_4 || SelectedPattern == LAYOUT_PATTERN.TILE_4_5 || SelectedPattern == LAYOUT_PATTERN.TILE_5_5 || SelectedPattern == LAYOUT_PATTERN.CUSTOM || SelectedPattern == LAYOUT_PATTERN.PIP_1BIG || SelectedPattern == LAYOUT_PATTERN.PIP_2BIG || SelectedPattern == LAYOUT_PATTERN.TWO_3_1 || SelectedPattern == LAYOUT_PATTERN.TWO_1_3 || SelectedPattern == LAYOUT_PATTERN.THREE_4_1 || SelectedPattern == LAYOUT_PATTERN.THREE_1_4 || SelectedPattern == LAYOUT_PATTERN.FOUR_1_4 || SelectedPattern == LAYOUT_PATTERN.FIVE_5_1 || SelectedPattern == LAYOUT_PATTERN.FIVE_1_5 ? SelectedPattern : LAYOUT_PATTERN.TILE_5_5;
                        break;
                    case 36:
                        layoutPattern = SelectedPattern == LAYOUT_PATTERN.TILE_1_1 || SelectedPattern == LAYOUT_PATTERN.TILE_2_2 || SelectedPattern == LAYOUT_PATTERN.TILE_2_3 || SelectedPattern == LAYOUT_PATTERN.TILE_3_3 || SelectedPattern == LAYOUT_PATTERN.TILE_3_4 || SelectedPattern == LAYOUT_PATTERN.TILE_4_4 || SelectedPattern == LAYOUT_PATTERN.TILE_4_5 || SelectedPattern == LAYOUT_PATTERN.TILE_5_5 || SelectedPattern == LAYOUT_PATTERN.TILE_5_6 || SelectedPattern == LAYOUT_PATTERN.TILE_6_6 || SelectedPattern == LAYOUT_PATTERN.CUSTOM || SelectedPattern == LAYOUT_PATTERN.FIVE_1_5 || SelectedPattern == LAYOUT_PATTERN.PIP_1BIG || SelectedPattern == LAYOUT_PATTERN.PIP_2BIG || SelectedPattern == LAYOUT_PATTERN.TWO_3_1 || SelectedPattern == LAYOUT_PATTERN.TWO_1_3 || SelectedPattern == LAYOUT_PATTERN.THREE_4_1 || SelectedPattern == LAYOUT_PATTERN.THREE_1_4 || SelectedPattern == LAYOUT_PATTERN.FOUR_1_4 || SelectedPattern == LAYOUT_PATTERN.FIVE_5_1 ? SelectedPattern : LAYOUT_PATTERN.TILE_6_6;
                        break;
                    case 49:
                        // At capacity 49, TILE_8_8 is the only pattern that is replaced.
                        layoutPattern = SelectedPattern != LAYOUT_PATTERN.TILE_8_8 ? SelectedPattern : LAYOUT_PATTERN.TILE_7_7;
                        break;
                    case 64:
                        layoutPattern = SelectedPattern;
                        break;
                }
            }
            else if (nScreenMode == SCREEN_MODE.TILE_PLUS_MAP || nScreenMode == SCREEN_MODE.MAP_ONLY || nScreenMode == SCREEN_MODE.PANORAMA)
            {
                switch (this.m_nMaxTileCount)
                {
                    case 1:
                        layoutPattern = LAYOUT_PATTERN.TILE_1_1;
                        break;
                    case 4:
                        layoutPattern = SelectedPattern == LAYOUT_PATTERN.TILE_1_1 || SelectedPattern == LAYOUT_PATTERN.TILE_2_2 ? SelectedPattern : LAYOUT_PATTERN.TILE_2_2;
                        break;
                    case 9:
                        // Map modes use a different fallback at capacity 9 than TILE mode:
                        // PIP_2BIG instead of TILE_3_3.
                        layoutPattern = SelectedPattern == LAYOUT_PATTERN.TILE_1_1 || SelectedPattern == LAYOUT_PATTERN.TILE_2_2 || SelectedPattern == LAYOUT_PATTERN.TILE_2_3 || SelectedPattern == LAYOUT_PATTERN.TILE_3_3 || SelectedPattern == LAYOUT_PATTERN.CUSTOM || SelectedPattern == LAYOUT_PATTERN.PIP_1BIG || SelectedPattern == LAYOUT_PATTERN.PIP_2BIG ? SelectedPattern : LAYOUT_PATTERN.PIP_2BIG;
                        break;
                    case 16:
                        layoutPattern = SelectedPattern == LAYOUT_PATTERN.TILE_1_1 || SelectedPattern == LAYOUT_PATTERN.TILE_2_2 || SelectedPattern == LAYOUT_PATTERN.TILE_2_3 || SelectedPattern == LAYOUT_PATTERN.TILE_3_3 || SelectedPattern == LAYOUT_PATTERN.TILE_3_4 || SelectedPattern == LAYOUT_PATTERN.TILE_4_4 || SelectedPattern == LAYOUT_PATTERN.CUSTOM || SelectedPattern == LAYOUT_PATTERN.PIP_1BIG || SelectedPattern == LAYOUT_PATTERN.PIP_2BIG || SelectedPattern == LAYOUT_PATTERN.TWO_3_1 || SelectedPattern == LAYOUT_PATTERN.TWO_1_3 || SelectedPattern == LAYOUT_PATTERN.THREE_4_1 || SelectedPattern == LAYOUT_PATTERN.THREE_1_4 || SelectedPattern == LAYOUT_PATTERN.FOUR_1_4 ? SelectedPattern : LAYOUT_PATTERN.FOUR_1_4;
                        break;
                    case 25:
                        layoutPattern = SelectedPattern == LAYOUT_PATTERN.TILE_1_1 || SelectedPattern == LAYOUT_PATTERN.TILE_2_2 || SelectedPattern == LAYOUT_PATTERN.TILE_2_3 || SelectedPattern == LAYOUT_PATTERN.TILE_3_3 || SelectedPattern == LAYOUT_PATTERN.TILE_3_4 || SelectedPattern == LAYOUT_PATTERN.TILE_4_4 || SelectedPattern == LAYOUT_PATTERN.TILE_4_5 || SelectedPattern == LAYOUT_PATTERN.TILE_5_5 || SelectedPattern == LAYOUT_PATTERN.CUSTOM || SelectedPattern == LAYOUT_PATTERN.PIP_1BIG || SelectedPattern == LAYOUT_PATTERN.PIP_2BIG || SelectedPattern == LAYOUT_PATTERN.TWO_3_1 || SelectedPattern == LAYOUT_PATTERN.TWO_1_3 || SelectedPattern == LAYOUT_PATTERN.THREE_4_1 || SelectedPattern == LAYOUT_PATTERN.THREE_1_4 || SelectedPattern == LAYOUT_PATTERN.FOUR_1_4 || SelectedPattern == LAYOUT_PATTERN.FIVE_5_1 || SelectedPattern == LAYOUT_PATTERN.FIVE_1_5 ? SelectedPattern : LAYOUT_PATTERN.TILE_5_5;
                        break;
                    // Map modes accept any pattern from capacity 36 upward.
                    case 36:
                    case 49:
                    case 64:
                        layoutPattern = SelectedPattern;
                        break;
                }
            }
            else
                layoutPattern = SelectedPattern;
            return layoutPattern;
        }

        private USER_CAP GetUserCap(Guid UID)
        {
            // Without a capability delegate, every user is treated as having no capabilities.
            return DeleGetUserCap != null ? this.DeleGetUserCap(UID) : USER_CAP.NONE;
        }

        public bool GetRenderState()
        {
            // True only when the graphics object exists and its state is neither RENDER_LESS nor
            // RENDER_HOLD_REQ, the same condition SetLayout needs before it does anything.
            return this.m_DxGraphics != null && this.m_DxGraphics.m_DxState != DxGraphics_State.RENDER_LESS && this.m_DxGraphics.m_DxState != DxGraphics_State.RENDER_HOLD_REQ;
        }
    }
}
