/*
 * Handles map commands and layout changes for the screen control, routing each map order to the
 * main map tile, the minimap, the tile grid, the data center or a host delegate.
 * Req_MapOrderToXScreen is the entry point: it moves most orders onto the UI thread and then
 * branches on the command. Some commands only write results into the order or return a value.
 * Others load layouts, update the minimap or forward notifications. Layout-pattern and minimap
 * changes run between m_DxGraphics.HoldDisplay and ResumeDisplay, and a pattern change ends with a
 * video-profile check based on how many tiles are shown. The code shares m_TileCenter,
 * m_DxGraphics, m_Params and bRenderMiniMap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DxLibDirect3D;

using LogLib;
using CommonLib;
using CommonLib.Control;
using CommonLib.Channels;

using XTile;
using LannoRia;


namespace XScreenCtrl
{
	public partial class XScreen : UserControl
    {
        /// <summary>
        /// Runs one map order and returns a value only for the lookup commands (GETCAMERA,
        /// GETCONFIG, GET_CHANGED_NAME); every other path returns null.
        /// </summary>
        public object Req_MapOrderToXScreen(ref MapOrder order)
        {
            // Commands in this list run directly on the calling thread even when the call comes
            // from another thread. They include every command that writes into the order
            // (GETCAMERA, GETCONFIG, MAP_SELECTED_TILE), so the caller's ref sees those changes.
            // GETCAMERA and GETCONFIG also give the caller their return value.
            if (this.InvokeRequired
                && order.MapTile_Cmd != LANNORIA_CMD.MAP_UID_BILLBOARD_MESSAGE
                && order.MapTile_Cmd != LANNORIA_CMD.GETCAMERA
                && order.MapTile_Cmd != LANNORIA_CMD.GETCONFIG
                && order.MapTile_Cmd != LANNORIA_CMD.MAP_SELECTED_TILE
                && order.MapTile_Cmd != LANNORIA_CMD.MAP_UID_CLICKED
                && order.MapTile_Cmd != LANNORIA_CMD.MAP_TILE_INFO
                && order.MapTile_Cmd != LANNORIA_CMD.MAP_LINKED_EVENT_ACTIVATED
                )
            {
                LogManager.OutputDebugString((uint)CATEGORY_TYPE.CATEGORY_TEST, this, string.Format("[INFO] Map Order Request: {0}", order.MapTile_Cmd.ToString()));

                // Re-enters this same method through Control.Invoke, which blocks until the UI
                // thread has run it. On that thread InvokeRequired is false, so the call falls
                // through to the switch below.
                DeleReq_MapOrderToXScreen del = new DeleReq_MapOrderToXScreen(Req_MapOrderToXScreen);
                object[] args = new object[1] { order };
                this.Invoke(del, args);
                // Any value produced by the marshalled call is dropped here, so marshalled
                // commands always return null to an off-thread caller.
                return null;
            }

            // Commands without a case do nothing and reach the final return null.
            switch (order.MapTile_Cmd)
            {
                case LANNORIA_CMD.MAP_UID_CLICKED:
                    {
                        FindTile(order.Uuid);
                    }
                    break;
                case LANNORIA_CMD.MAP_UID_CLICKED_CLOSE:
                    {
                        MediaClose_WithCamUID(order.Uuid);
                    }
                    break;
                case LANNORIA_CMD.CAM_PROPERTIES:
                    {
                        CameraPropertie(order.Uuid);
                    }
                    break;
                case LANNORIA_CMD.LINKED_EVENT_ACTIVATED:
                    {
                        // SCREEN_TYPE is tested as a bit flag. A screen whose type includes
                        // PLAYBACK ignores linked events and loads neither a layout nor a group.
                        if ((m_Params.nScreenType & SCREEN_TYPE.PLAYBACK) != SCREEN_TYPE.PLAYBACK)
                        {
                            SetLinkMap(order);

                            // Group loading needs the flag set and m_objData to be exactly a
                            // List<Guid>; the GetType comparison rejects subclasses and other
                            // collection types.
                            if ((true == order.m_bLoadMapGroup) && (null != order.m_objData) && (order.m_objData.GetType() == typeof(List<Guid>)))
                            {
                                SetLayoutGroup(order.m_GroupUuid, (List<Guid>)order.m_objData);
                            }
                        }
                    }
                    break;
                case LANNORIA_CMD.MAP_UID_BILLBOARD_MESSAGE:
                    {
                        SetTileBillBoard(order);
                    }
                    break;
                case LANNORIA_CMD.GETCAMERA:
                    {
                        // Stores the channel in the order as well as returning it, so a caller can
                        // read the result from either.
                        Object returnval = m_DataCenter.GetChannel(order.Uuid);
                        order.m_objData = returnval;
                        return returnval;
                    }
                case LANNORIA_CMD.GETCONFIG:
                    {
                        Object returnval = m_DataCenter.GetConfig(order.Uuid);
                        order.m_objData = returnval;
                        return returnval;
                    }
                case LANNORIA_CMD.MAP_TILE_INFO:
                    {
                        this.SetTileInfoToMapTile();
                    }
                    break;
                case LANNORIA_CMD.ISCAMERA_ON_TILE:
                    {
                        // Passes the result of the camera lookup for order.Uuid to the main map
                        // tile.
                        MapTile maptile = m_TileCenter.GetMapTile();

                        maptile.SetCameraContext(this.IsCameraOnTile(order.Uuid));

                    }
                    break;

                case LANNORIA_CMD.GOTOCAMERA_SELECT:
                    {
                        // Wraps the single MediaReq carried in m_objData in a list so the
                        // empty-tile open routine can be reused. The cast throws if m_objData
                        // holds anything else.
                        List<MediaReq> lstMediaReq = new List<MediaReq>();
                        lstMediaReq.Add((MediaReq)order.m_objData);

                        int nRet = MediaOpen_FromEmptyTile(ref lstMediaReq, false, false);
                        
                    }
                    break;

                case LANNORIA_CMD.MAP_RELAY_CLOSE:
                    {
                        // Relay close and alarm-in open share the same notification and differ
                        // only in the final flag, false here and true for MAP_AI_OPEN.
                        m_NotifyAlarmInClick(order.m_objData, order.Uuid, false);
                    }
                    break;

                case LANNORIA_CMD.MAP_AI_OPEN:
                    {
                        m_NotifyAlarmInClick(order.m_objData, order.Uuid, true);
                    }
                    break;

                case LANNORIA_CMD.MAP_GOTO_CAMERA:
                    {
                        // Asks the host for the layouts linked to this event and loads the first
                        // one that is not the layout already on the main map. For example, with
                        // the map showing layout A and the list [A, B, C], layout B is loaded and
                        // the loop stops.
                        List<Layout> lstEvtLayout = null;
                        
                        if (null != this.DelReqLinkedEventMap)
                        {
                            lstEvtLayout = this.DelReqLinkedEventMap(order.m_LinkedUuid, order.Uuid);

                            if (null != lstEvtLayout)
                            {
                                if (lstEvtLayout.Count > 0)
                                {
                                    // 맵 발생 
                                    MapTile map = m_TileCenter.GetMapTile();


                                    if (null != map)
                                    {
                                        for (int i = 0; i < lstEvtLayout.Count; i++)
                                        {
                                            if (map.LayoutUID != lstEvtLayout[i].Uuid)
                                            {
                                                SetLayout(lstEvtLayout[i], false);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;

                case LANNORIA_CMD.MAP_LINKED_EVENT_ACTIVATED:
                    {
                        // Marks event indicators instead of switching layouts. Each returned
                        // layout's Uuid lights the map link and layout button, and its ParentUuid
                        // lights the group link.
                        List<Layout> lstEvtLayout = null;
                        if (null != this.DelReqLinkedEventMap)
                        {
                            LogManager.OutputDebugString((uint)CATEGORY_TYPE.CATEGORY_TEST, this, "[XScreenCtrl / ReqMapOrderToXScreen()]");

                            lstEvtLayout = this.DelReqLinkedEventMap(order.m_LinkedUuid, order.Uuid);
                            LogManager.OutputDebugString((uint)CATEGORY_TYPE.CATEGORY_TEST, this, "order.m_nLinkedUID: " + order.m_LinkedUuid.ToString() + "order.m_nUID" + order.Uuid.ToString());

                            if (null != lstEvtLayout)
                            {
                                if (lstEvtLayout.Count > 0)
                                {
                                    // 맵 발생 

                                    MapTile map = m_TileCenter.GetMapTile();
                                    if (null != map)
                                    {
                                        // Only a map that currently shows the layout named by
                                        // order.Uuid gets the indicators; a map showing another
                                        // layout is left unchanged.
                                        if (map.LayoutUID == order.Uuid)
                                        {
                                            for (int i = 0; i < lstEvtLayout.Count; i++)
                                            {
                                                map.SetEventToMapLink(lstEvtLayout[i].Uuid);
                                                map.SetEventToLayoutBtn(lstEvtLayout[i].Uuid);
                                                map.SetEventToMapGroupLink(lstEvtLayout[i].ParentUuid);
                                                LogManager.OutputDebugString((uint)CATEGORY_TYPE.CATEGORY_TEST, this, "MAP :Index: " + i.ToString() + "lstEvtLayout[i].m_nUID: " + lstEvtLayout[i].Uuid.ToString() + "lstEvtLayout[i].m_nParentUID" + lstEvtLayout[i].ParentUuid.ToString());
                                            }
                                        }
                                    }

                                    // The minimap is checked separately from the main map, so
                                    // either one, both or neither may be marked.
                                    MapTile minimap = m_TileCenter.MiniMapTile;
                                    if (null != minimap)
                                    {
                                        if (minimap.LayoutUID == order.Uuid)
                                        {
                                            for (int i = 0; i < lstEvtLayout.Count; i++)
                                            {
                                                minimap.SetEventToMapLink(lstEvtLayout[i].Uuid);
                                                minimap.SetEventToLayoutBtn(lstEvtLayout[i].Uuid);
                                                minimap.SetEventToMapGroupLink(lstEvtLayout[i].ParentUuid);
                                                LogManager.OutputDebugString((uint)CATEGORY_TYPE.CATEGORY_TEST, this, "MiniMap:Index: " + i.ToString() + "lstEvtLayout[i].m_nUID: " + lstEvtLayout[i].Uuid.ToString() + "lstEvtLayout[i].m_nParentUID" + lstEvtLayout[i].ParentUuid.ToString());
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                    break;

                case LANNORIA_CMD.GET_CHANGED_NAME:
                    {
                        // Returns whatever DeleChangeIconName gives for order.m_strName.
                        return DeleChangeIconName(order.m_strName);
                    }

                case LANNORIA_CMD.GET_GPSDATA:
                    {
                        if (null != DeleGetGpsData)
                        {

                            MapTile map = m_TileCenter.GetMapTile();
                            // With an empty UUID, the host gets all-zero coordinates with both
                            // hemisphere flags set.
                            if (order.Uuid != Guid.Empty)
                            {
                                XMapObjects obj = (XMapObjects)order.m_objData;

                                bool bEastWest = false;
                                bool bNorthSouth = false;

                                // The hemisphere flags come from the sign. Zero counts as east and
                                // as north, and a negative value clears the flag.
                                if ((float)obj.Longitude >= 0)
                                {
                                    bEastWest = true;
                                }

                                if ((float)obj.Latitude >= 0)
                                {
                                    bNorthSouth = true;
                                }

                                // In DEGREE mode, each coordinate is split into whole degrees,
                                // minutes and seconds of its absolute value, and the sign travels
                                // only in the flags.
                                if (map.nMapCoordType == MAP_COORD_TYPE.DEGREE)
                                {
                                    float longitudeValue = obj.Longitude;
                                    float latitudeValue = obj.Latitude;


                                    if (longitudeValue < 0)
                                    {
                                        longitudeValue = longitudeValue * -1;
                                    }

                                    if (latitudeValue < 0)
                                    {
                                        latitudeValue = latitudeValue * -1;
                                    }

                                    // Worked example: longitude -127.5125 gives 127.5125, so D =
                                    // 127. Then 0.5125 * 60 = 30.75, so M = 30 and S = 0.75 * 60 =
                                    // 45.
                                    float longitudeD = (float)Math.Floor(longitudeValue);
                                    float longitudeM = (float)Math.Floor((longitudeValue - longitudeD) * 60);
                                    float longitudeS = (((longitudeValue - longitudeD) * 60) - longitudeM) * 60;

                                    float latitudeD = (float)Math.Floor(latitudeValue);
                                    float latitudeM = (float)Math.Floor((latitudeValue - latitudeD) * 60);
                                    float latitudeS = (((latitudeValue - latitudeD) * 60) - latitudeM) * 60;

                                    // All six numbers are already non-negative at this point; they
                                    // go out together with the hemisphere flags and the map's
                                    // coordinate type.
                                    DeleGetGpsData(order.Uuid, map.nMapCoordType, bEastWest, Math.Abs(longitudeD), Math.Abs(longitudeM), Math.Abs(longitudeS), bNorthSouth, Math.Abs(latitudeD), Math.Abs(latitudeM), Math.Abs(latitudeS));

                                }
                                else if (map.nMapCoordType == MAP_COORD_TYPE.DECIMAL)
                                {
                                    // DECIMAL mode sends the signed raw values in the degree
                                    // slots, with both flags true and zero minutes and seconds.
                                    DeleGetGpsData(order.Uuid, map.nMapCoordType, true, obj.Longitude, 0, 0, true, obj.Latitude, 0, 0);
                                }
                            }

                            else
                            {
                                DeleGetGpsData(order.Uuid, map.nMapCoordType, true, 0, 0, 0, true, 0, 0, 0);
                            }
                        }
                    }
                    break;

                case LANNORIA_CMD.MAP_ERR_MESSAGE:
                    {
                        // Shows order.m_strName as a warning on the monitor that holds this
                        // control.
                        ShowMessage(MessageBoxIcon.Warning, MessageBoxButtons.OK, CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), order.m_strName, true, false, "MAP_ERR", Screen.FromControl(this));
                    }
                    break;


                case LANNORIA_CMD.MAP_LAYOUTGROUP_LOAD_ACTIVATED:
                    {
                        // Skipped on playback screens and when no minimap tile exists; nothing is
                        // held or resumed in that case.
                        if ((m_Params.nScreenType & SCREEN_TYPE.PLAYBACK) != SCREEN_TYPE.PLAYBACK)
                        {
                            if (m_TileCenter.MiniMapTile != null)
                            {
                                // Holds rendering while the minimap is swapped and resumed once
                                // the group data is in place.
                                m_DxGraphics.HoldDisplay(true);

                                // If the minimap already shows the requested layout, it stays as
                                // it is and only the group data below is reapplied.
                                if (bRenderMiniMap == true)
                                {
                                    // 현재 미니맵과 들어온 미니맵이 다르면. 이전 미니맵의 Renderer가 Dispose되어빠져. GL에러 발생
                                    if (m_TileCenter.MiniMapTile.LayoutUID != order.m_LinkedUuid)
                                    {
                                        SetMiniMap(false, Guid.Empty);
                                        SetMiniMap(true, order.m_LinkedUuid);
                                    }
                                }
                                else
                                {
                                    SetMiniMap(true, order.m_LinkedUuid);
                                }

                                if ((true == order.m_bLoadMapGroup) && (null != order.m_objData) && (order.m_objData.GetType() == typeof(List<Guid>)))
                                {
                                    SetLayoutGroupToMiniMap(order.m_GroupUuid, (List<Guid>)order.m_objData);
                                }

                                m_DxGraphics.ResumeDisplay();
                            }
                        }
                    }
                    break;

                case LANNORIA_CMD.MAP_LAYOUTGROUP_MINIMAP_CLOSED:
                    {
                        // Tears down the minimap only when it is marked as rendering; the hold and
                        // resume pair runs either way.
                        m_DxGraphics.HoldDisplay(true);

                        if (bRenderMiniMap == true)
                        {
                            SetMiniMap(false, Guid.Empty);
                        }

                        m_DxGraphics.ResumeDisplay();
                    }
                    break;

                case LANNORIA_CMD.MAP_SELECTED_TILE:
                    {
                        BaseTile directTile = null;
                        
                        // Looks up the tile by camera UUID when one is given, otherwise takes the
                        // currently selected tile.
                        if (order.Uuid != Guid.Empty) // order에 Cam UID가 전달되어옴
                        {
                            directTile = m_TileCenter.GetTileWithCamUID(order.Uuid);
                        }
                        else
                        {
                            directTile = m_TileCenter.GetSelectedTile();
                        }

                        if (directTile != null)
                        {
                            // Overwrites the order with the tile's own camera UUID and screen
                            // rectangle; if no tile is found, the order comes back unchanged.
                            order.Uuid = directTile.Status.m_CamUuid;

                            // Save Selected Tile Rect to order for PTZ Area
                            order.m_objData = directTile.TileRect;
                        }
                    }
                    break;
                case LANNORIA_CMD.MAP_PTZ_AREA:
                    {
                        // Passes the PTZ area rectangle from the order to the subscriber, if any.
                        if (null != NotifyPTZArea)
                        {
                            NotifyPTZArea(order.m_rectPTZArea);
                        }
                    }

                    break;

                case LANNORIA_CMD.MAP_PTZ_AREA_SETPOSITION:
                    {
                        if (null != NotifyPTZAreaSetPos)
                        {
                            // Unboxes m_objData as a Point, which throws if it holds another type.
                            Point pt = (Point)order.m_objData;
                            NotifyPTZAreaSetPos(pt);
                        }
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Loads the layout that a linked map points to. Only a config object of exact type Layout
        /// is acted on; null or any other type is ignored. The load notification fires before
        /// SetLayout runs.
        /// </summary>
        private void SetLinkMap(MapOrder order)
        {
            Object returnval = null;
            returnval = m_DataCenter.GetConfig(order.m_LinkedUuid);

            if (returnval != null)
            {
                if (returnval.GetType() == typeof(Layout))
                {
                    if (null != this.Dele_NotifyLoadLayout)
                    {
                        this.Dele_NotifyLoadLayout(((Layout)returnval).Uuid);
                    }

                    SetLayout((Layout)returnval, false);
                }
            }
        }

        /// <summary>
        /// Keeps the figure mode on this control and passes it, with the screen type, to the tile
        /// center.
        /// </summary>
        public void SetFigureMode( FIGURE_MODE nFigureMode, FIGURE_SCREEN_TYPE nFigureScreenMode = FIGURE_SCREEN_TYPE.NONE)
        {
            m_nFigureMode = nFigureMode;

            m_TileCenter.SetFigureMode(m_nFigureMode, nFigureScreenMode);
        }

        /// <summary>
        /// Clears figures only when the selected tile's exact type is XTile.Tile, so map tiles and
        /// derived tile types are left alone.
        /// </summary>
        public void ResetFigureList_SelectedTile()
        {
            BaseTile baseTile = m_TileCenter.GetSelectedTile();

            if (baseTile != null)
            {
                if (baseTile.GetType() == typeof(XTile.Tile))
                {
                    ((Tile)baseTile).ResetFigure();
                }
            }
        }


        /// <summary>
        /// Runs only in 2x2 and 4x4 modes. It hands the main map tile the tiles whose media is
        /// open, so the map can show them.
        /// </summary>
        private void SetTileInfoToMapTile()
        {
            if ((m_Params.nScreenMode == SCREEN_MODE.MODE_2x2) || (m_Params.nScreenMode == SCREEN_MODE.MODE_4x4))
            {
                List<XTile.Tile> lstTile = new List<XTile.Tile>();
                lstTile = m_TileCenter.GetTileWithMediaOpenStatus();


                MapTile maptile = m_TileCenter.GetMapTile();

                // The map tile is used without a null check, so this path expects a map tile to
                // exist in these modes.
                maptile.SetTileInfoToEntry(lstTile);


            }
        }

        /// <summary>
        /// Same exact-type rule as ResetFigureList_SelectedTile: figures go only to a selected
        /// XTile.Tile.
        /// </summary>
        public void SetFigureList_SelectedTile(List<Figure> lstFigures)
        {
            BaseTile baseTile = m_TileCenter.GetSelectedTile();

            if ( baseTile != null )
            {
                if (baseTile.GetType() == typeof(XTile.Tile))
                {
                    ((Tile)baseTile).SetFigureList(lstFigures);
                }
            }
        }

        /// <summary>
        /// 맵 <-> 타일을 가리키는 billboard의 선을 실시간으로 그리수 있게 한다.
        /// </summary>
        /// <param name="info"></param>
        public void SetTileBillBoard(MapOrder info)
        {
            // Works only in 2x2 or 4x4 mode. It moves each visible, placed camera tile so that its
            // centre sits on its camera's point projected from the map.
            if ((nScreenMode == SCREEN_MODE.MODE_2x2) || ((m_Params.nScreenMode == SCREEN_MODE.MODE_4x4)))
            {
                List<BaseTile> lstTiles = m_TileCenter.GetTileList();

                // Locks the tile center's own list, so other code that locks the same list can't
                // change it during the walk.
                lock (lstTiles)
                {
                    foreach (var item in lstTiles)
                    {
                        // Skips map tiles and any tile that is hidden or not placed.
                        if (!(item.GetType() == typeof(MapTile) || item.bVisible == false || item.bLocated == false))
                        {
                            if (item.Status.m_bPanoramaLayoutTile)
                            {
                                // 파노라마 타일은 항상 맵 중앙에 위치하며, 카메라 정보는 맵에 표시안됨.
                                ((Tile)item).Set3DPointInMap(1000f, 0f, -1000f);
                            }

                            Rectangle rtTileRect = item.TileRect;
                            ((Tile)item).MapZoomRatioRatio = info.m_ZoomRatio;
                            Point pt = Get2DPointBy3DPointInMap((Tile)item);

                            // Resizes and moves only when the projected point differs from the
                            // rectangle's centre. For example, X = 100 and Width = 200 give centre
                            // 200; if pt.X = 250, X becomes 150.
                            if (rtTileRect.X + (rtTileRect.Width / 2) != pt.X || (rtTileRect.Y + (rtTileRect.Height / 2)) != pt.Y)
                            {
                                rtTileRect.X = pt.X - (rtTileRect.Width / 2);
                                rtTileRect.Y = pt.Y - (rtTileRect.Height / 2);

                                // The base size is scaled by fTileSizeRatio, then cast to int.
                                rtTileRect.Width = (int)(m_TileCenter.BaseSizeTileInMap.Width * ((Tile)item).fTileSizeRatio);
                                rtTileRect.Height = (int)(m_TileCenter.BaseSizeTileInMap.Height * ((Tile)item).fTileSizeRatio);

                                // Keeps the tile on screen. X below 2 snaps to 1 and Y below 1
                                // snaps to 0. Right and bottom overflow leave a one-pixel gap:
                                // with screen width 1920 and tile width 200, X = 1800 becomes 1920
                                // - 200 - 1 = 1719.
                                if (rtTileRect.X < 2) rtTileRect.X = 1;
                                if (rtTileRect.Y < 1) rtTileRect.Y = 0;
                                if (rtTileRect.X + rtTileRect.Width > m_TileCenter.ScreenSize.Width)
                                { rtTileRect.X = m_TileCenter.ScreenSize.Width - rtTileRect.Width - 1; }
                                if (rtTileRect.Y + rtTileRect.Height > m_TileCenter.ScreenSize.Height)
                                { rtTileRect.Y = m_TileCenter.ScreenSize.Height - rtTileRect.Height - 1; }

                                // Writes the adjusted rectangle back, together with the screen
                                // size.
                                item.SetTileRect(rtTileRect, m_TileCenter.ScreenSize);
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns a tile's on-screen centre into a point on the map's ground plane. It builds a pick
        /// ray from the map camera through that pixel, intersects the ray with the plane y = 0, and
        /// stores the hit point on the tile.
        /// </summary>
        private void Set3DPointByTileRectInMap(Tile tile)
        {
            float u = 0.0f;
            float v = 0.0f;

            // Maps the pixel centre to the range -1..1 (v is flipped because screen Y grows
            // downward), then divides by the projection's scale terms to get a view-space
            // direction. For example, centre X 480 in a 960-wide viewport gives u = 0.
            u = ( ( 2.0f * ( (float)( tile.TileRect.X + tile.TileRect.Width / 2 ) / m_DxGraphics.m_DxDeviceMapViewport.Width ) - 1.0f ) / m_DxGraphics.m_DxDeviceMapProjectionMatix.M11 );
            v = ( ( -2.0f * ( (float)( tile.TileRect.Y + tile.TileRect.Height / 2 ) / m_DxGraphics.m_DxDeviceMapViewport.Height ) + 1.0f ) / m_DxGraphics.m_DxDeviceMapProjectionMatix.M22 );

            DxMatrix matInv = new DxMatrix();

            float refDet = 0;

            // Inverts the map view matrix; its fourth row is then the camera position in world
            // space, used as the ray origin.
            matInv.Inverse(refDet, m_DxGraphics.m_DxDeviceMapViewMatix.PtrOutMatrix);

            Ray ray;
            ray = new Ray();
            ray.origin = new DxVector3(matInv.M41, matInv.M42, matInv.M43);
            // Direction is the view-space vector (u, v, 1) times the upper 3x3 of the inverse
            // view, in Direct3D's row-vector order.
            ray.direction = new DxVector3(u * matInv.M11 + v * matInv.M21 + 1 * matInv.M31,
                                          u * matInv.M12 + v * matInv.M22 + 1 * matInv.M32,
                                          u * matInv.M13 + v * matInv.M23 + 1 * matInv.M33);

            DxVector3 vecPlane;

            vecPlane = new DxVector3( ray.direction.X, ray.direction.Y, ray.direction.Z );

            // Makes a second point far along the ray (origin plus direction * 100000), because
            // IntersectLine takes two points rather than a direction.
            vecPlane.Multipy( vecPlane.PtrOutVector, 100000f );

            vecPlane.Plus( vecPlane.PtrOutVector, ray.origin.PtrOutVector );
            DxVector3 vecPlane2 = new DxVector3( vecPlane.X, vecPlane.Y, vecPlane.Z );

            // All three points have Y = 0, so the plane is the horizontal ground plane of the map.
            DxVector3 vec1 = new DxVector3( 1f, 0f, 1f );
            DxVector3 vec2 = new DxVector3( -1f, 0f, 1f );
            DxVector3 vec3 = new DxVector3( 0f, 0f, -1f );

            DxPlane plane = new DxPlane();

            plane.Set( vec1, vec2, vec3 );

            DxVector3 vecTarget = new DxVector3();

            plane.IntersectLine( ray.origin.PtrOutVector, vecPlane2.PtrOutVector, vecTarget.PtrOutVector );

            #region Dispose
            // These wrappers hold native objects and are released by hand. vecTarget is kept until
            // its coordinates have been read.
            matInv.Dispose();
            ray.origin.Dispose();
            ray.direction.Dispose();
            vecPlane.Dispose();
            vecPlane2.Dispose();
            vec1.Dispose();
            vec2.Dispose();
            vec3.Dispose();
            plane.Dispose ();
            #endregion
            // X and Z are divided by the tile's zoom ratio to store a zoom-independent map
            // position; Y is kept as it is.
            tile.Set3DPointInMap( ( vecTarget.X / tile.MapZoomRatioRatio ), vecTarget.Y, ( vecTarget.Z / tile.MapZoomRatioRatio ) );
            vecTarget.Dispose ();
        }

        /// <summary>
        /// Passes the order to DeleChangeList if one is set; without a subscriber nothing happens.
        /// </summary>
        public void Goto_LinkedMap(MapOrder Goto_LinkedMap)
        {
            if (null != DeleChangeList)
            {
                DeleChangeList(Goto_LinkedMap);
            }
        }

        /// <summary>
        /// Raises the menu notification for this screen with the camera UUID and the properties
        /// flag set, so the subscriber can open that camera's properties.
        /// </summary>
        public void CameraPropertie(Guid CamUID)
        {
            if (m_NotifyMenuFunction != null)
            {
                MenuEventArgs argEvt = new MenuEventArgs();
                argEvt.m_nScreenID = m_nScreenID;
                argEvt.m_nCamUID = CamUID;
                argEvt.m_bProperites = true;
                m_NotifyMenuFunction(this, argEvt);
            }
        }

        /// <summary>
        /// Forwards a map tile's request to Request after stamping this screen's ID. An alarm-out
        /// request for a door relay going to status 1 (closed to open) first asks the user to
        /// confirm, and Cancel drops the request.
        /// </summary>
        private void Maptile_OnRequest(RequestObj reqObj)
        {
            if (REQ_TYPE.AIROUT_CHANNEL_CONTROL == reqObj.m_nCommand)
            {
                // Takes the first item of m_lstData as the alarm-out control and looks up its
                // channel as a relay.
                AlarmOutCtrl airout = reqObj.m_lstData[0] as AlarmOutCtrl;

                CommonLib.Channels.Relay relayDevice = m_DataCenter.GetChannel(airout.Uuid) as CommonLib.Channels.Relay;

                // 출입문일경우에만 물어봐야 함.
                if (CommonLib.Channels.CHANNEL_SUB_TYPE.RELAY_DOOR == relayDevice.ChannelSubType)
                {
                    if (1 == airout.m_nStatus) // Door Close에서 Open으로
                    {
                        bool bConfirmed = ShowMessage(MessageBoxIcon.Question, MessageBoxButtons.OKCancel, Language.GetInstance().GetText("IDS_CMS_DOOR_OPEN"), Language.GetInstance().GetText("IDS_CMS_DOOR_OPEN_CONFIRM"), true, false, string.Empty, Screen.FromControl(this));

                        if (bConfirmed == false)
                        {
                            return;
                        }
                    }
                }
            }

            reqObj.m_nScreenID = m_nScreenID;
            Request(ref reqObj);
        }


        /// <summary>
        /// Starts a copy drag with the request object as the data.
        /// </summary>
        private void Maptile_DoDragDrop(RequestObj reqObj)
        {
            this.DoDragDrop(reqObj, DragDropEffects.Copy);
        }

        /// <summary>
        /// Hands the map layout to the main map tile and returns its result.
        /// </summary>
        public Object RequestMapSet(MapLayout mapLayout)
        {
            MapTile map = m_TileCenter.GetMapTile();
            return map.RequestMapSet(mapLayout);
        }
        /// <summary>
        /// Reports the main map tile's changed flag.
        /// </summary>
        public bool GetSelectedMapChangedStatus()
        {
            MapTile map = m_TileCenter.GetMapTile();
            return map.bChanged;
        }


        /// <summary>
        /// Keeps the current screen mode and holds the display during the change.
        /// </summary>
        public void SetLayoutPattern(LAYOUT_PATTERN nPattern)
        {
            SetLayoutPattern(m_Params.nScreenMode, nPattern, true);
        }

        public void SetLayoutPattern(SCREEN_MODE nScreenMode, LAYOUT_PATTERN nPattern)
        {
            SetLayoutPattern(nScreenMode, nPattern, true);
        }


        /// <summary>
        /// Changes the tile pattern, and the screen mode when it differs. The pattern is first
        /// adjusted by _SetLayoutPatternByMaxTileCount. Some mode changes close all media first.
        /// Then the tile center lays out the tiles, the selection is repaired and the video
        /// profiles are rechecked.
        /// </summary>
        public void SetLayoutPattern(SCREEN_MODE nScreenMode, LAYOUT_PATTERN nPattern, bool bHold)
        {
            nPattern = _SetLayoutPatternByMaxTileCount(nPattern, nScreenMode);

            m_DxGraphics.nScreenMode = nScreenMode;

            // With bHold false, the caller is responsible for holding and resuming the display.
            if (bHold == true)
            {
                m_DxGraphics.HoldDisplay(true);
            }

            // Media is closed only on these transitions: from 2x2 or 4x4 to SINGLE or 1x2, and
            // from 1x2 to 2x2 or 4x4. For example, going from SINGLE to 2x2 keeps open media.
            if (m_Params.nScreenMode != nScreenMode)
            {
                switch (nScreenMode)
                {
                    case SCREEN_MODE.SINGLE:
                    case SCREEN_MODE.MODE_1x2:
                        if ((m_Params.nScreenMode == SCREEN_MODE.MODE_2x2) || (m_Params.nScreenMode == SCREEN_MODE.MODE_4x4))
                        {
                            if (nScreenMode == SCREEN_MODE.SINGLE || nScreenMode == SCREEN_MODE.MODE_1x2)
                            {
                                MediaClose_AllTiles(false);
                            }
                        }

                        m_Params.nScreenMode = nScreenMode;
                        break;

                    case SCREEN_MODE.MODE_2x2:
                    case SCREEN_MODE.MODE_4x4:
                        if (m_Params.nScreenMode == SCREEN_MODE.MODE_1x2)
                        {
                            MediaClose_AllTiles(false);
                        }

                        m_Params.nScreenMode = nScreenMode;
                        break;
                }
            
            }

            // Uses the requested mode even if it has no case above; m_Params.nScreenMode is
            // updated only for the four listed modes.
            m_TileCenter.SetLayoutPattern(nScreenMode, nPattern);

            SetSelectTileFromSetLayoutpattern();
            
            if (bHold == true)
            {
                m_DxGraphics.ResumeDisplay();
            }

            // Passing nulls takes the whole-screen branch of AutoProfileChange.
            AutoProfileChange(null, null);
        }

        /// <summary>
        /// If the selected tile has dropped out of the new pattern, meaning it is neither placed
        /// nor visible, it is deselected. The tile whose ID equals LocatedTileCount is then
        /// selected and announced.
        /// </summary>
        private void SetSelectTileFromSetLayoutpattern()
        {
            // 1. 현재 선택된 타일이 레이아웃 패턴에 없는지 확인
            BaseTile selectTile = m_TileCenter.GetSelectedTile();

            if (selectTile != null)
            {
                if (selectTile.bLocated == false && selectTile.bVisible == false)
                {
                    // 2. 화면에 보이지 않은 경우, 이전에 선택된 타일 선택 해제
                    selectTile.bSelected = false;
   
                    BaseTile tileLocated = m_TileCenter.GetTileWithTileID((uint)m_TileCenter.LocatedTileCount);

                    if (tileLocated != null)
                    {
                        tileLocated.bSelected = true;
                        NotifySelectedTileStatus(tileLocated, true);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Runs the whole-screen profile check on request.
        /// </summary>
        public void AutoProfileChangefForVmd()
        {
            AutoProfileChange(null, null);
        }

        /// <summary>
        /// Picks high or low video profiles from how many tiles are on screen. A full-screen tile
        /// counts as 1; otherwise the count is LocatedTileCount. A count at or below
        /// m_Params.nLowProfileTileNum wants the high profile, and a larger count wants the low
        /// one. With a tile and camera it adjusts that one tile; with nulls it defers to the tile
        /// center.
        /// </summary>
        private void AutoProfileChange(Tile tile, Camera camera)
        {
            m_bNowProfileChanging = true;

            int nSize = (m_TileCenter.GetTileFullScreen() != null) ? 1 : m_TileCenter.LocatedTileCount;

            // Per-tile path: only live streams are touched, and a stream is restarted only when
            // the camera reports a high profile.
            if (tile != null && camera != null)
            {
                if (tile.nStreamType != STREAM_TYPE.LIVE)
                {
                    return;
                }

                uint nHigh = camera.GetVideoProfile(PROFILE_TYPE.HIGH);
                uint nLow = camera.GetVideoProfile(PROFILE_TYPE.LOW) ;

                LogManager.OutputDebugString((uint)CATEGORY_TYPE.CATEGORY_MEDIA_PLAY, this, string.Format("[XScreen] AutoProfileChange called: CurProfile[{0}], HighProfile[{1}], LowProfile[{2}]", tile.Status.m_nCurProfile.ToString(), nHigh.ToString(), nLow.ToString()));


                // A stream recorded by another client can't play when the high video profile is missing.
                if (nHigh > 0)
                {
                    // For example, with a threshold of 4, a count of 4 wants the high profile and
                    // a count of 9 wants the low one.
                    if (nSize <= m_Params.nLowProfileTileNum)
                    {
                        if (tile.Status.m_nCurProfile != nHigh)
                        {
                            // A tile with a saved profile keeps its current stream even when it
                            // doesn't match.
                            if (tile.Status.m_bSaveProfile == false)
                            {
                                // The tile is hidden while its media is closed and reopened, and
                                // shown again afterward.
                                tile.bHide = true;
                                TileMediaControl(tile, false);
                                TileMediaControl(tile, true);
                                tile.bHide = false;
                            }
                        }
                    }
                    else
                    {
                        if (tile.Status.m_nCurProfile != nLow)
                        {
                            if (tile.Status.m_bSaveProfile == false)
                            {
                                tile.bHide = true;
                                TileMediaControl(tile, false);
                                TileMediaControl(tile, true);
                                tile.bHide = false;
                            }
                        }
                    }
                }

                // The camera's profile values are stored on the tile even when no restart
                // happened.
                tile.Status.m_nProfileHigh = nHigh;
                tile.Status.m_nProfileLow = nLow;

            }
            else
            {
                // Edge 타일 때문에 수정
                if (m_TileCenter.m_bNeedLowHighProfileChange == true)
                {
                    // A forced change request is cleared before running, so it takes effect once.
                    m_TileCenter.m_bNeedLowHighProfileChange = false;
                    m_TileCenter.AutoProfileChange();
                }

                else if (m_TileCenter.m_bNowLowProfile == true)
                {
                    // Without a forced request, the tile center is called only when the count
                    // crosses the threshold against the current state. In low profile, a count
                    // that drops to the threshold raises quality; in high profile, a count above
                    // it lowers quality.
                    if (nSize <= m_Params.nLowProfileTileNum)
                    {
                        // 화면 사이즈 줄었으니 프로파일 상향 조정
                        m_TileCenter.AutoProfileChange();
                    }
                }
                else
                {
                    if (nSize > m_Params.nLowProfileTileNum)
                    {
                        // 화면 사이즈 증가로 프로파일 하향조정
                        m_TileCenter.AutoProfileChange();
                    }
                }

            }

            m_bNowProfileChanging = false;
        }

        /// <summary>
        /// Shows or removes the minimap. Enabling sets bRenderMiniMap before the lookup, so the
        /// flag is set even if the UUID does not resolve to a Layout or no minimap tile exists. The
        /// map is created lazily on first use. bNowLoadRender is raised only while the file loads.
        /// </summary>
        public void SetMiniMap(bool bEnable, Guid UID)
        {
            if (bEnable)
            {
                bRenderMiniMap = true;

                object returnval = null;
                returnval = m_DataCenter.GetConfig(UID);

                // Null이 아니고, MiniMapTile이 설정되어 있어야 한다.
                if ((returnval != null) && (returnval.GetType() == typeof(Layout)) && (null != m_TileCenter.MiniMapTile))
                {
                    m_TileCenter.SetMiniMapTileRect();

                    Layout layout = (Layout)returnval;

                    // For a map-group layout, the minimap shows the group's first layout and then
                    // receives the whole group's layout list.
                    if (layout.m_nScreenMode == SCREEN_MODE.MODE_MAP_GROUP)
                    {
                        Layout layoutFirst = null;

                        List<Guid> lstLayout_UID = new List<Guid>();

                        // Fills lstLayout_UID with the group's layout UUIDs through the ref
                        // argument.
                        layoutFirst = this.GetFirstLayoutOfMapGroup(layout.Uuid, ref lstLayout_UID);

                        if (null != layoutFirst)
                        {
                            m_TileCenter.MiniMapTile.bVisible = true;
                            m_TileCenter.MiniMapTile.bLocated = true;
                            m_TileCenter.MiniMapTile.bNowLoadRender = true;

                            if (!m_TileCenter.MiniMapTile.m_bMapCreated)
                            {
                                CreateMapTile(m_TileCenter.MiniMapTile);
                            }

                            m_TileCenter.MiniMapTile.LoadMapFile(layoutFirst);
                            SetMapEventStatus(m_TileCenter.MiniMapTile);
                            m_TileCenter.MiniMapTile.bNowLoadRender = false;

                            // Map Data Set 호출.
                            this.SetLayoutGroupToMiniMap(layout.Uuid, lstLayout_UID);
                        }

                        // Map-group layouts end here even when no first layout is found, so the
                        // group layout itself is never loaded as a map.
                        return;
                    }

                    m_TileCenter.MiniMapTile.bVisible = true;
                    m_TileCenter.MiniMapTile.bLocated = true;
                    m_TileCenter.MiniMapTile.bNowLoadRender = true;

                    if (!m_TileCenter.MiniMapTile.m_bMapCreated)
                    {
                        CreateMapTile(m_TileCenter.MiniMapTile);
                    }

                    m_TileCenter.MiniMapTile.LoadMapFile((Layout)returnval);
                    SetMapEventStatus(m_TileCenter.MiniMapTile);
                    m_TileCenter.MiniMapTile.bNowLoadRender = false;
                }
            }
            else
            {
                // Disabling clears the flag, but hides and disposes the minimap only if its map
                // was created.
                bRenderMiniMap = false;
                // 미니맵이 생성됬는지 확인후 Map Dispose
                if ((null != m_TileCenter.MiniMapTile) && (m_TileCenter.MiniMapTile.m_bMapCreated == true))
                {
                    m_TileCenter.MiniMapTile.bVisible = false;
                    m_TileCenter.MiniMapTile.bLocated = false;

                    DisposeMapTile(m_TileCenter.MiniMapTile);
                }
            }
        }

        /// <summary>
        /// Map Group 기능 추가. Layout Select시 호출.
        /// </summary>
        /// <param name="LayoutGroupUID">Map Group Layout의 UID</param>
        /// <param name="lstLayoutUID">Map Group내의 Layout의 UID 목록</param>
        public void SetLayoutGroup(Guid LayoutGroupUID, List<Guid> lstLayoutUID)
        {
            // Marks a group as loaded even when there is no main map tile.
            this.m_bLayoutGroupLoaded = true;

            m_DxGraphics.HoldDisplay(true);

            MapTile map = m_TileCenter.GetMapTile();

            if (map != null)
            {
                // Loads the group into the main map, then refreshes its event indicators.
                map.LoadLayoutGroup(LayoutGroupUID, lstLayoutUID);

                SetMapEventStatus(map);
            }

            m_DxGraphics.ResumeDisplay();
        }

        /// <summary>
        /// Same as SetLayoutGroup but for the minimap. It does nothing without a minimap tile and
        /// leaves m_bLayoutGroupLoaded untouched.
        /// </summary>
        public void SetLayoutGroupToMiniMap(Guid LayoutGroupUID, List<Guid> lstLayoutUID)
        {
            m_DxGraphics.HoldDisplay(true);

            if (null != m_TileCenter.MiniMapTile)
            {
                m_TileCenter.MiniMapTile.LoadLayoutGroup(LayoutGroupUID, lstLayoutUID);

                SetMapEventStatus(m_TileCenter.MiniMapTile);
            }

            m_DxGraphics.ResumeDisplay();
        }

    }
}
