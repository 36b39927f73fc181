using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace XScreenCtrl
{
	public partial class XScreen : UserControl
	{
		/// <summary>
		/// 타일 생성가능여부확인.
		/// PTZ_FOLDER_TYPE.AG_TYPE_001을 선택했는지?.
		/// 비디오 그리드 6x6인지?.
		/// </summary>
		/// <returns></returns>
		public bool Is_EmptyTileExist()
		{
			// Forced 6x6 and 8x8 grids always report room for a new tile, even when no empty tile
			// exists.
			if ((m_Params.nScreenMode == CommonLib.SCREEN_MODE.ONLY_GRID_6X6)
			  || (m_Params.nScreenMode == CommonLib.SCREEN_MODE.ONLY_GRID_8X8)
			)
			{
				return true;
			}

			// The list is copied under the lock and scanned afterwards, so the lock is not held
			// during the scan.
			XTile.BaseTile[] arrTiles = null;

			lock (m_TileCenter.TileList)
			{
				arrTiles = m_TileCenter.TileList.ToArray();
			}

			// Only a plain XTile.Tile that is closed, visible and located counts as empty.
			// Subclasses are skipped because the check is on the exact type.
			foreach (XTile.BaseTile tile in arrTiles)
			{
				//대용량 재생 관련 코드 추가
				//운영환경 개선을 위하여 카메라 재생 갯수가 소스에 정의 되어 있는 수치보다 초과되지 않는 한에서 계속하여 타일을 생성하는 방식으로 변경
				if (((tile).GetType() == typeof(XTile.Tile)) && (((XTile.Tile)tile).bMediaOpen == false) && ((((XTile.Tile)tile).bVisible == true)) && (tile.bLocated == true))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Opens each request in turn, starting at the given tile and moving on with GetNextTile.
		/// Each request is written back with the screen, tile, media ID and camera UUID it ended up
		/// on. Returns 1046 for a missing tile or empty list, or when the tile chain runs out of
		/// located tiles. Otherwise returns the last Req_MediaOpen result.
		/// </summary>
		private int MediaOpen_FromTile(XTile.Tile tile, ref List<CommonLib.Control.MediaReq> lstMedReq)
		{
			int nRnt = 0;

			if ((null == tile) || (null == lstMedReq) || (lstMedReq.Count == 0))
			{
				return 1046;	//ERR_INVALID_REQUEST
			}

			XTile.BaseTile tl = tile;

			XTile.Tile oldtile = null;

			foreach (CommonLib.Control.MediaReq medReq in lstMedReq)
			{
				if (tl == null || tl.bLocated == false)
				{
					return 1046;	//ERR_INVALID_REQUEST
				}

				//재생 전 패스워드 확인
				if (medReq.m_nStreamType == CommonLib.STREAM_TYPE.ONLY_PLAY && medReq.m_bEncrypted)
				{
					// A password given with the request is used as is. Otherwise the popup is
					// asked. Cancelling the popup stops the whole batch with 1046, while a missing
					// popup delegate lets the open go ahead without a password.
					if (medReq.m_strPassword != "")
					{
						tl.Status.m_strPassword = medReq.m_strPassword;
					}
					else
					{
						if (null != DeleOnPasswordPopup)
						{
							string strInput = "";

							if (DeleOnPasswordPopup(ref strInput))
							{
								tl.Status.m_strPassword = strInput;
							}
							else
							{
								//2011.11.03. Invhalid Response.
								nRnt = 1046;
								break;
							}
						}
					}
				}

				//CommonLib.Control.MediaReq 에서 카메라ID를 가지고 TileCenter 에서 List<XTile.Tile> TileList 에서 각각의 Tile에 있는 카메라ID를 검색을 한다....
				//MediaReq의 카메라ID는 stream성격의 정보이므로 tile에 원본 stream Uid와 다를경우 리스트에 넣지를 않음. 따라서 tile Uid와 stream Uid가 같은 것을 찾아서 검색.
				if (m_nViewerType != CommonLib.MAN_TYPE.VMD_CLIENT) //VMD Client는 Media Open명령마다 Tile Max Count(3x3, 4x4...16x16만큼만 생성해야함...
				{
					// If the camera is already open in some tile, that tile is reused or moved
					// instead of opening a second stream. The VMD client skips this check and
					// always opens a new one.
					if ((oldtile = m_TileCenter.GetTileWithCamUIDFromAll(medReq.Uuid)) != null)
					{
						// A hidden or invisible tile kept from another date is closed, and the
						// stream is reopened in the current tile from the first time range.
						if (oldtile.bHide == true || oldtile.Status.m_bVisible == false) //다른 날짜에서 MEDIA_OPEN 정보가 유지되는 경우
						{
							oldtile.bHide = false;
							Req_MediaClose(oldtile, false, false, false, false);
							if (tl.GetType() == typeof(XTile.Tile))
							{								
								//비어있는 타일 없을 경우 메모리 풀 경고 메시지 출력                               
								CommonLib.SYSTEM_TIME tStart = new CommonLib.SYSTEM_TIME();
								if (medReq.m_lstTime != null && medReq.m_lstTime.Count > 0)
									tStart = medReq.m_lstTime[0].m_tStart;
								// This reopen passes profile 0 and agent 0, not the request's
								// values.
								nRnt = Req_MediaOpen((XTile.Tile)tl, medReq.ParentUuid, medReq.Uuid, medReq.m_nStreamType, tStart, medReq.m_strFileName, medReq.m_nTrackID, medReq.m_bPause, 0, 0);
								if (1094 == nRnt)
								{
									MessageBoxSingleton(
										CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"),
										CommonLib.Language.GetInstance().GetText("IDS_CMS_SYSTEM_MEMORY_FULL_WARNING").Replace("\\n", "\n"),
										"ERR_SYSTEM_MEMORY_FULL"
									);
									break;
								}

								medReq.m_nScreenID = this.m_nScreenID;
								medReq.Uuid = tl.Status.m_CamUuid;
								medReq.m_nTileID = tl.nTileID;
								medReq.m_nMediaID = ((XTile.Tile)tl).nMediaID;

								tl = m_TileCenter.GetNextTile(tl);

								continue;
							}
							else
							{
								continue;
							}
						}

						// The current tile and the tile already playing swap places, so the stream
						// appears where it was asked for. A full-screen tile is taken out of full
						// screen before the swap and restored after it.
						if (tl.nTileID != oldtile.nTileID)
						{
							//이미 최대화된 타일이 있는 경우 : 제일 처음에 발견된 타일이 저장되어 최대화된 타일.
							if (tl.bFullScreen)
							{
								//최대화 되어있는 타일을 원복.
								m_TileCenter.SetFullScreen(!tl.bFullScreen, tl.nTileID, 0);

								//받아온 타일을 최대화된 타일의 위치로 이동.
								m_TileCenter.SwitchTilePosition(tl.nTileID, oldtile.nTileID);

								//원복된 타일 최대화.
								m_TileCenter.SetFullScreen(!oldtile.bFullScreen, oldtile.nTileID, 0);
							}
							//선택된 타일이 있는 경우
							//메달 오픈 이후 타일만 옮겨지도록 수정.
							else
							{
								m_TileCenter.SwitchTilePosition(tl.nTileID, oldtile.nTileID);
							}
							if (medReq.m_nStreamType == CommonLib.STREAM_TYPE.PROFILE_PLAY || medReq.m_nStreamType == CommonLib.STREAM_TYPE.ONLY_PLAY)
								medReq.m_nTileID = oldtile.nTileID;

							// The walk goes on from the old tile's position, which now holds the
							// current tile's place after the swap.
							tl = m_TileCenter.GetNextTile(oldtile);

							continue;
						}
						else
						{
							if (medReq.m_nStreamType == CommonLib.STREAM_TYPE.PROFILE_PLAY || medReq.m_nStreamType == CommonLib.STREAM_TYPE.ONLY_PLAY)
								medReq.m_nTileID = tl.nTileID;

							tl = m_TileCenter.GetNextTile(tl);

							continue;
						}
					}
				}

				if (tl.GetType() == typeof(XTile.Tile))
				{
					CommonLib.SYSTEM_TIME tStart = new CommonLib.SYSTEM_TIME();
					if (medReq.m_lstTime != null && medReq.m_lstTime.Count > 0)
						tStart = medReq.m_lstTime[0].m_tStart;
					 
					//비어있는 타일 없을 경우 메모리 풀 경고 메시지 출력                               
					nRnt = Req_MediaOpen((XTile.Tile)tl, medReq.ParentUuid, medReq.Uuid, medReq.m_nStreamType, tStart, medReq.m_strFileName, medReq.m_nTrackID, medReq.m_bPause, medReq.m_nProfile, medReq.m_nAgentMID);
					// On 1094, the VMD client reports the result per camera, while other viewers
					// show a single warning box. The rest of the batch is not opened either way.
					if (1094 == nRnt)
					{
						if (m_nViewerType == CommonLib.MAN_TYPE.VMD_CLIENT)
						{
							Req_VMD_CameraResult((XTile.Tile)tl);
						}
						else
						{
							MessageBoxSingleton(
								CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"),
								CommonLib.Language.GetInstance().GetText("IDS_CMS_SYSTEM_MEMORY_FULL_WARNING").Replace("\\n", "\n"),
								"ERR_SYSTEM_MEMORY_FULL"
							);
						}
						break;
					}
					else if (1046 == nRnt)	//ERR_INVALID_REQUEST
					{
						break;
					}

					medReq.m_nScreenID = this.m_nScreenID;
					medReq.Uuid = tl.Status.m_CamUuid;
					medReq.m_nTileID = tl.nTileID;
					medReq.m_nMediaID = ((XTile.Tile)tl).nMediaID;

					tl = m_TileCenter.GetNextTile(tl);
				}
			}
			return nRnt;
		}

		public int MediaOpen_FromTileID(uint tileID, ref List<CommonLib.Control.MediaReq> lstMedReq, bool IsVmd = false)
		{
			int nRnt = 0;

			XTile.BaseTile tile;

			// The VMD client passes a tile index, not a tile ID.
			if (IsVmd)
			{
				tile = m_TileCenter.GetTileByTileIndex((int)tileID);
			}
			else
			{
				tile = m_TileCenter.GetTile(tileID);
			}

			if (tile != null)
			{
				if ((tile).GetType() == typeof(XTile.Tile))
				{
					nRnt = MediaOpen_FromTile((XTile.Tile)tile, ref lstMedReq);
				}
			}
			else
			{
				// Returns 256 when no tile is found. A tile that is not a plain Tile returns 0
				// without opening anything.
				nRnt = 256;	//ERR_NOT_FOUND_TILE
			}

			return nRnt;
		}

		public int MediaOpen_FromSelectedTile(ref List<CommonLib.Control.MediaReq> lstMedReq)
		{
			XTile.BaseTile tile = m_TileCenter.GetSelectedTile();

			if ((tile == null) || ((tile).GetType() != typeof(XTile.Tile)))
			{
				return 1046;	//ERR_INVALID_REQUEST
			}

			int nRnt = 0;

			nRnt = MediaOpen_FromTile((XTile.Tile)tile, ref lstMedReq);

			if ((null == lstMedReq) || (lstMedReq.Count == 0))
			{
				return nRnt;
			}

			// The tile is looked up again by camera, because MediaOpen_FromTile may have moved the
			// stream to a different tile.
			tile = m_TileCenter.GetTileWithCamUID(lstMedReq[0].Uuid);
			//보이는 타일만 선택될 수 있도록 적용
			//빈 타일이 선택되더라도 재생이 불가능하도록 하기 위해서
			if (tile != null && !tile.bSelected)
			{
				m_TileCenter.SelectTile(tile);
				NotifySelectedTileStatus(tile, false);
			}
			
			return nRnt;
		}

		/// <summary>
		/// - 비어있으면서 보이는 Tile (첨부터 배열된 순서대로)
		/// - 비어있는 Tile (첨부터 배열된 순서대로)
		/// - 선택되면서 보이는 Tile
		/// - 선택되었던 Tile
		/// - 보이는 Tile	
		/// </summary>
		/// <param name="lstMedReq"></param>
		/// <returns></returns>
		public int MediaOpen_FromEmptyTile(ref List<CommonLib.Control.MediaReq> lstMedReq, bool bChangeDate = false, bool bPanoramaLayout = false)
		{

			int nRnt = 0;

			//lstMedReq.Count == 0 -> 에러임

			if (lstMedReq.Count <= 0)
			{
				return 1046;	//ERR_INVALID_REQUEST
			}

			//lock
			XTile.BaseTile[] arrTiles = null;

			lock (m_TileCenter.TileList)
			{
				arrTiles = m_TileCenter.TileList.ToArray();
			}

			List<CommonLib.Control.MediaReq> lstReqTmp = null;

			//serach Tile
			XTile.BaseTile targetTile = null;

			//이미 카메라가 열려있는 타일은 Continue
			//1. 할당된 카메라수가 1개 일때
			if (lstMedReq.Count == 1)
			{
				lstReqTmp = lstMedReq;

				#region -orign-
				// With a single camera, the first choice is a visible tile that already plays the
				// same camera.
				foreach (XTile.BaseTile tile in arrTiles)
				{
					//BaseTile이 아닌 Tile만 검색
					//Currnet issue : empty Tile에서만 재생.
					if ((tile).GetType() == typeof(XTile.Tile))
					{
						if (tile.bVisible || bChangeDate)
						{
							if ((((XTile.Tile)tile).bMediaOpen) && (((XTile.Tile)tile).nCamUID == (lstReqTmp[0]).Uuid))
							{
								targetTile = tile;
								break;
							}
						}
					}
				}

				//locatedTile - case 1. 비어있으면서 보이는 Tile
				if (targetTile == null)
				{
					//Empty Tile
					foreach (XTile.BaseTile tile in arrTiles)
					{
						//BaseTile이 아닌 Tile만 검색
						//Currnet issue : empty Tile에서만 재생.
						if ((tile).GetType() == typeof(XTile.Tile))
						{
							//6x6, 8x8 강제로 그리드 설정시 예외처리
							if ((m_Params.nScreenMode == CommonLib.SCREEN_MODE.ONLY_GRID_6X6)
								|| (m_Params.nScreenMode == CommonLib.SCREEN_MODE.ONLY_GRID_8X8)
								)
							{
								// On forced grids every plain Tile is made located and visible as
								// it is passed. The scan stops at the first closed tile, or
								// otherwise ends on the last one.
								targetTile = tile;
								targetTile.bLocated = true;
								targetTile.bVisible = true;
								if (!((XTile.Tile)tile).bMediaOpen)
								{
									break;
								}
							}
							else if (tile.bVisible || bChangeDate)
							{
								if (!((XTile.Tile)tile).bMediaOpen)
								{
									targetTile = tile;
									break;
								}
							}
						}
					}
				}
				#endregion

				//empty Tile.2. 비어있는 타일(보이지 않는 것)
				if (targetTile == null)
				{
					XTile.BaseTile selectedTile = null, visibleTile = null;
					foreach (XTile.BaseTile tile in arrTiles)
					{
						//BaseTile이 아닌 Tile만 검색
						//Currnet issue : empty Tile에서만 재생.
						if ((tile).GetType() == typeof(XTile.Tile))
						{
							if (tile.bSelected && selectedTile == null)
							{
								selectedTile = tile;
							}
							if (tile.bVisible && visibleTile == null)
							{
								visibleTile = tile;
							}
							if (selectedTile != null && visibleTile != null)
							{
								break;
							}
						}
					}
					// Fallback: the selected tile, or the first visible tile when the selected one
					// is hidden. Nothing is chosen when no tile is selected.
					if (selectedTile != null)
					{
						if (selectedTile.bVisible)
						{
							targetTile = selectedTile;
						}
						else
						{
							if (visibleTile != null)
							{
								targetTile = visibleTile;
							}
						}
					}
				}
			}
			//2. 할당된 카메라수가 2개 이상일 때
			else
			{
				lstReqTmp = new List<CommonLib.Control.MediaReq>();

				//1. MultiPlay시에 중복으로 카메라 재생하는 것을 피하기 위한 리스트 생성
				foreach (CommonLib.Control.MediaReq medReq in lstMedReq)
				{
					//이미 RS에서 카메라 재생중인 타일의 medReq를 
					//재생하려는 타일에 add하지 않는다.
					if (m_TileCenter.GetTileWithCamUID(medReq.Uuid) == null)
						lstReqTmp.Add(medReq);
				}

				foreach (XTile.BaseTile tile in arrTiles)
				{
					//BaseTile이 아닌 Tile만 검색
					//Currnet issue : empty Tile에서만 재생.
					if ((tile).GetType() == typeof(XTile.Tile))
					{
						if (tile.bVisible || bChangeDate)
						{
							if (!((XTile.Tile)tile).bMediaOpen)
							{
								targetTile = tile;
								break;
							}
						}
					}
				}

				//locatedTile - case 2.1 비어있지는 않으나 보이는 tile (2x2XGrid)에서 타일Size 줄이기쪽 참조.
				if (targetTile == null)
				{
					XTile.BaseTile selectedTile = null, visibleTile = null;

					foreach (XTile.BaseTile tile in arrTiles)
					{
						//BaseTile이 아닌 Tile만 검색
						//Currnet issue : empty Tile에서만 재생.
						if ((tile).GetType() == typeof(XTile.Tile))
						{
							if (tile.bSelected && selectedTile == null)
							{
								selectedTile = tile;
							}
							if (tile.bVisible && visibleTile == null)
							{
								visibleTile = tile;
							}
							if (selectedTile != null && visibleTile != null)
							{
								break;
							}
						}
					}
					if (selectedTile != null)
					{
						if (selectedTile.bVisible || bChangeDate)
						{
							targetTile = selectedTile;
						}
						else
						{
							if (visibleTile != null)
							{
								targetTile = visibleTile;
							}
						}
					}
				}
			}

			if (targetTile != null && lstReqTmp.Count > 0)
			{
				if ((m_Params.nScreenMode == CommonLib.SCREEN_MODE.ONLY_GRID_6X6) || (m_Params.nScreenMode == CommonLib.SCREEN_MODE.ONLY_GRID_8X8))
				{
					//타일 배치
					if (!((XTile.Tile)targetTile).bMediaOpen && !bPanoramaLayout)
					{
						//보이는 타일중 빈 타일의 갯수 얻기 
						int locatedTileCount = m_TileCenter.GetLocatedTileNum();

						// Tiles are placed column by column, 8 rows to a column, on a grid of one
						// ninth of the control's size. With locatedTileCount = 9: 9 % 8 = 1, so
						// column 9 / 8 = 1 and row 0. With locatedTileCount = 8: column 8 / 8 - 1
						// = 0 and row 7, the last row of the first column.
						int axisX = this.Size.Width / 9 * ((locatedTileCount % 8 == 0) ? locatedTileCount / 8 - 1 : locatedTileCount / 8);
						int axisY = this.Size.Height / 9 * (((locatedTileCount % 8 == 0) ? 7 : locatedTileCount % 8 - 1));

						Point pt = new Point(axisX, axisY);

						LannoRia.MapTile map = m_TileCenter.GetMapTile();

						Size newTileSize = new Size();
						if (((int)m_Params.nScreenType & 8) == 8)
						{
							// The scaled size is cast to int, so a ratio of 1.5 gives 1.5 times the
							// base size.
							newTileSize.Width = (int)(m_TileCenter.BaseSizeTileInMap.Width * ((XTile.Tile)targetTile).fTileSizeRatio);
							newTileSize.Height = (int)(m_TileCenter.BaseSizeTileInMap.Height * ((XTile.Tile)targetTile).fTileSizeRatio);
						}
						else if (m_nMapTileSize>0 && m_nViewerType == CommonLib.MAN_TYPE.VMD_CLIENT)
						{
							((XTile.Tile)targetTile).fTileSizeRatio = m_nMapTileSize; 
							newTileSize.Width = m_TileCenter.BaseSizeTileInMap.Width * m_nMapTileSize;
							newTileSize.Height = m_TileCenter.BaseSizeTileInMap.Height * m_nMapTileSize;
						}
						else
						{
							((XTile.Tile)targetTile).fTileSizeRatio = CommonLib.INI_VALUE.TILE_DEFAULT_SIZE_ON_MAP;

							newTileSize.Width = m_TileCenter.BaseSizeTileInMap.Width * CommonLib.INI_VALUE.TILE_DEFAULT_SIZE_ON_MAP;
							newTileSize.Height = m_TileCenter.BaseSizeTileInMap.Height * CommonLib.INI_VALUE.TILE_DEFAULT_SIZE_ON_MAP;
						}

						// pt holds the fallback grid position. The map may replace it with the
						// camera's own 2D position for this tile size.
						map.GetCamera2DPosition((lstReqTmp[0]).Uuid, ref pt, newTileSize);

						// The rectangle is centred on pt, then clamped back inside the screen. For
						// example, a 200-wide tile centred at X = 50 starts at -50 and is moved to
						// X = 1.
						Rectangle tileRect = new Rectangle(pt.X - newTileSize.Width / 2, pt.Y - newTileSize.Height / 2, targetTile.TileRect.Width, targetTile.TileRect.Height);
						tileRect.Width = newTileSize.Width;
						tileRect.Height = newTileSize.Height;

						if (tileRect.X < 2)
						{
							tileRect.X = 1;
						}
						if (tileRect.Y < 1)
						{
							tileRect.Y = 0;
						}
						// The right and bottom clamps run after the left and top ones. A tile
						// larger than the screen therefore ends at a negative coordinate, not at 1
						// or 0.
						if (tileRect.X + tileRect.Width > m_TileCenter.ScreenSize.Width)
						{
							tileRect.X = m_TileCenter.ScreenSize.Width - tileRect.Width - 1;
						}
						if (tileRect.Y + tileRect.Height > m_TileCenter.ScreenSize.Height)
						{
							tileRect.Y = (m_TileCenter.ScreenSize.Height - tileRect.Height - 1);
						}

						((XTile.Tile)targetTile).SetTileRect(tileRect, m_TileCenter.ScreenSize);
						// The 3D point is taken from the tile rectangle, so it has to be set after
						// SetTileRect.
						Set3DPointByTileRectInMap((XTile.Tile)targetTile);
						((XTile.Tile)targetTile).bLocated = true;
						((XTile.Tile)targetTile).bVisible = true;


					}
				}

				// The panorama flag is only ever set here, never cleared.
				if (((XTile.Tile)targetTile).Status.m_bPanoramaLayoutTile == false)
				{
					((XTile.Tile)targetTile).Status.m_bPanoramaLayoutTile = bPanoramaLayout;
				}

				nRnt = MediaOpen_FromTile((XTile.Tile)targetTile, ref lstReqTmp);
			}
			
			//ChnageDate는 그렇게 함으로서 Selected로 요청한 Camera ID의 시간 Ruler를 Update를 시키지만
			//ChangeDate가 아닌 경우(다 MediaOpen인 경우) MediaOpen_FromEmptyTile로 이동 이후 open에는
			//현재 TileCenter의 SelectedTile의 카메라를 update시키고 있지 않다.
			if (!bChangeDate)
			{
				//MediaOpen_FromTile에 의해서 Tile이 바뀔 수 있으므로
				//다시 찾아서 선택한다.
				targetTile = m_TileCenter.GetTileWithCamUID(lstMedReq[0].Uuid);
				//선택한 Cam ID에 해당되는 Tile이 존재 하지 않는 경우(보이지 않는 Tile에 Cam ID를 적용하는 경우)
				//마지막 선택 타일로 System Server의 Cam ID를 선택한다. 
				if (targetTile != null && !targetTile.bSelected)
				{
					m_TileCenter.SelectTile(targetTile);
					NotifySelectedTileStatus(targetTile, false);
				}
			}
			else
			{
				targetTile = m_TileCenter.GetSelectedTile();
				if (targetTile != null)
				{
					NotifySelectedTileStatus(targetTile, false);
				}
			}
			
			return nRnt;
		}

		public void MediaClose_SelectedTile()
		{
			XTile.BaseTile tile = m_TileCenter.GetSelectedTile();

			if ((tile == null) || ((tile).GetType() != typeof(XTile.Tile)))
			{
				return;
			}

			Req_MediaClose((XTile.Tile)tile, false, false, false, false);
		}

		public void MediaClose_WithCamUID(Guid nCamUID)
		{
			XTile.BaseTile[] arrTiles = null;
			//다른 카메라에서도 동일한 카메라인지 검사함
			//LPR카메라가 실시간에서 재생중인 상태에서 재생목록 팝업(CamTreeUpdate)으로 카메라 제거 시
			//다른 카메라에서도 lpr 카메라 UUID가 존재하므로 제거 하지 못하는 오류 수정함
			lock (m_TileCenter.TileList)
			{
				//MiniMap Tile을 제외한 타일을 대상으로 한다.
				arrTiles = m_TileCenter.TileList.ToArray();
			}
			foreach (XTile.BaseTile bTile in arrTiles)
			{
				if ((bTile).GetType() != typeof(XTile.Tile))
				{
					continue;
				}
				XTile.Tile xTile = (XTile.Tile)bTile;

				if ((xTile.bMediaOpen) && (xTile.nCamUID == nCamUID))
				{
					Req_MediaClose(xTile, false, false, false, false);
				}

			}
		}

		public void MediaClose_AllTiles(bool bChangeDate = false)
		{
			if (m_TileCenter != null)
			{
				XTile.BaseTile[] arrTiles = null;

				lock (m_TileCenter.TileList)
				{
					//MiniMap Tile을 제외한 타일을 대상으로 한다.
					arrTiles = m_TileCenter.TileList.ToArray();
				}

				foreach (XTile.BaseTile bTile in arrTiles)
				{
					if ((bTile).GetType() != typeof(XTile.Tile))
					{
						continue;
					}

					XTile.Tile xTile = (XTile.Tile)bTile;

					if (xTile.bMediaOpen)
					{
						// When the date changes, hidden tiles stay open. A plain close un-hides
						// them first.
						if (bChangeDate)
						{
							if (!xTile.bHide)
							{
								Req_MediaClose(xTile, false, false, false, false);
							}
						}
						else
						{
							if (xTile.bHide)
							{
								xTile.bHide = false;
							}
							Req_MediaClose(xTile, false, false, false, false);
						}
					}
				}
			}
		}

		#region - only called in MultiPlay -
		public void MediaControl_SelectedTile(CommonLib.MEDIA_CONTROL nControl, int nSpeed, CommonLib.SYSTEM_TIME tStart, int TrackID)
		{
			XTile.BaseTile tl = m_TileCenter.GetSelectedTile();

			if (tl == null)
			{
				return;
			}

			if ((tl).GetType() != typeof(XTile.Tile))
			{
				return;
			}

			Req_MediaControl((XTile.Tile)tl, nControl, nSpeed, tStart, TrackID);
		}

		public void MediaControl_SelectedTile(CommonLib.MEDIA_CONTROL nControl, int nSpeed, CommonLib.SYSTEM_TIME tStart)
		{
			XTile.BaseTile tl = m_TileCenter.GetSelectedTile();

			if (tl == null)
			{
				return;
			}

			if ((tl).GetType() != typeof(XTile.Tile))
			{
				return;
			}

			Req_MediaControl((XTile.Tile)tl, nControl, nSpeed, tStart, ((XTile.Tile)tl).Status.m_nTrackID);
		}

		public void MediaControl(uint nMediaID, CommonLib.MEDIA_CONTROL nControl, int nSpeed, CommonLib.SYSTEM_TIME tStart, int TrackID, CommonLib.RequestObj ReqObj = null, bool bForSyncMode = false, bool bUpdateStatus = true)
		{
			XTile.BaseTile tl = m_TileCenter.GetTileWithMediaID(nMediaID);

			if (tl != null)
			{
				if ((tl).GetType() != typeof(XTile.Tile))
				{
					return;
				}

				Req_MediaControl((XTile.Tile)tl, nControl, nSpeed, tStart, TrackID, ReqObj, bForSyncMode, bUpdateStatus);
			}
		}

		public void MediaControl(uint nMediaID, CommonLib.MEDIA_CONTROL nControl, int nSpeed, CommonLib.SYSTEM_TIME tStart)
		{
			XTile.BaseTile tl = m_TileCenter.GetTileWithMediaID(nMediaID);

			if (tl != null)
			{
				if ((tl).GetType() != typeof(XTile.Tile))
				{
					return;
				}

				Req_MediaControl((XTile.Tile)tl, nControl, nSpeed, tStart, ((XTile.Tile)tl).Status.m_nTrackID);
			}
		}

		public void MediaControlWithCamUID(Guid nCamUid, CommonLib.MEDIA_CONTROL nControl, int nSpeed, CommonLib.SYSTEM_TIME tStart, int TrackID, CommonLib.RequestObj ReqObj = null, bool bForSyncMode = false, bool bUpdateStatus = true)
		{
			XTile.BaseTile tl = m_TileCenter.GetTileWithCamUID(nCamUid);

			if (tl != null)
			{
				if ((tl).GetType() != typeof(XTile.Tile))
				{
					return;
				}

				Req_MediaControl((XTile.Tile)tl, nControl, nSpeed, tStart, ((XTile.Tile)tl).Status.m_nTrackID, ReqObj, bForSyncMode, bUpdateStatus);
			}
		}

		#endregion

		#region - only called in Map -
		public void SetOSD_Size(int FontSize, int IconSize)
		{
			m_TileCenter.SetOSD_Size(FontSize, IconSize);
		}
		#endregion

		#region - for control -
		public void SetTileFullScreen(uint TileID, bool bFullScreen, bool bMediaClose)
		{
			// The flag is set before SetFullScreen, which may read it.
			m_TileCenter.bFullScreenMediaClose = bMediaClose;
			m_TileCenter.SetFullScreen(bFullScreen, TileID, 0);
		}

		public void SetOSD_AllTiles(bool bOSD)
		{
			lock (m_TileCenter.TileList)
			{
				foreach (XTile.BaseTile tile in m_TileCenter.TileList)
				{
					//MinimapTile 정보 리스트에서 삭제되어있으나 혹시몰라 보안해둠 
					if ((tile).GetType() != typeof(XTile.Tile))
					{
						continue;
					}

					((XTile.Tile)tile).bOSD = bOSD;
				}
			}
		}

		public void SetFlip_AllTiles(bool bFlip)
		{
			lock (m_TileCenter.TileList)
			{
				foreach (XTile.BaseTile tile in m_TileCenter.TileList)
				{
					//MinimapTile 정보 리스트에서 삭제되어있으나 혹시몰라 보안해둠 
					if ((tile).GetType() != typeof(XTile.Tile))
					{
						continue;
					}

					((XTile.Tile)tile).bFlip = bFlip;
				}
			}
		}

		public void SetAspectRatio_AllTiles(bool bOriginal)
		{
			lock (m_TileCenter.TileList)
			{
				foreach (XTile.BaseTile tile in m_TileCenter.TileList)
				{
					//MinimapTile 정보 리스트에서 삭제되어있으나 혹시몰라 보안해둠 
					if ((tile).GetType() != typeof(XTile.Tile))
					{
						continue;
					}

					((XTile.Tile)tile).bKeepAspectRatio = bOriginal;
				}
			}
		}

		public void SetDeinteracing_AllTiles(bool bDeinterlacing)
		{
			lock (m_TileCenter.TileList)
			{
				foreach (XTile.BaseTile tile in m_TileCenter.TileList)
				{
					//MinimapTile 정보 리스트에서 삭제되어있으나 혹시몰라 보안해둠 
					if ((tile).GetType() != typeof(XTile.Tile))
					{
						continue;
					}

					((XTile.Tile)tile).bDeinterlacing = bDeinterlacing;
				}
			}
		}

		#region - in case of SequenceMode -
		public void ResetEventStatus()
		{
			if (m_TileCenter != null)
			{
				lock (m_TileCenter.TileList)
				{
					if ((m_TileCenter.TileList != null) && (m_TileCenter.TileList.Count > 0))
					{
						foreach (XTile.BaseTile p in m_TileCenter.TileList)
						{
							if (p != null)
							{
								p.ResetEventStatus();
							}
						}
					}
				}

				if (this.bRenderMiniMap && (m_TileCenter.MiniMapTile != null))
				{
					m_TileCenter.MiniMapTile.ResetMapEventStatus();
				}
			}
		}
		#endregion
		
		public void SetSequence(bool bSequence)
		{
			m_bSequence = bSequence;

			if (m_TileCenter != null)
			{
				m_TileCenter.m_bSequenceMode = bSequence;
			}
		}
		#endregion

		/// <summary>
		/// Thread-safe Function
		/// </summary>
		public void GetScreenCapture()
		{
			if (m_DxGraphics != null)
			{
				m_DxGraphics.GetScreenCapture();
			}
		}

		public void ResScreenCapture(ref byte[] arrBitmap)
		{
			if (this.InvokeRequired)
			{
				Delegate del = new DeleResScreenCapture(ResScreenCapture);
				// Marshals onto the UI thread. Because the array goes through Invoke as an object
				// array, replacing it in the handler does not reach the caller's array.
				this.Invoke(del, new object[] { arrBitmap });
			}
			else
			{
				if (null != deleResScreenCapture) deleResScreenCapture(ref arrBitmap);
			}
		}

		/// <summary>
		/// 선택된 타일 캡쳐용. (Print용)
		/// </summary>
		/// <param name="nWidth"></param>
		/// <param name="nHeight"></param>
		/// <param name="btFrame"></param>
		/// <param name="tRecTime"></param>
		public void GetSelectedTileCaptureImage(ref int nWidth, ref int nHeight, ref byte[] btFrame, ref CommonLib.SYSTEM_TIME tRecTime)
		{
			XTile.BaseTile tile = m_TileCenter.GetSelectedTile();

			if (tile == null)
			{
				return;
			}
			else
			{
				if ((tile).GetType() != typeof(XTile.Tile))
				{
					return;
				}
			}

			// The record time is read before the capture, so it may not match the captured frame
			// exactly.
			tRecTime = ((XTile.Tile)tile).tRecTime;

			((XTile.Tile)tile).GetCaptureImage(ref nWidth, ref nHeight, ref btFrame);
		}

		public bool ToggleFlipTile(uint nTileID)
		{
			return m_TileCenter.ToggleFlipTile(nTileID);
		}

		public bool ToggleFlipSelectedTile()
		{
			return m_TileCenter.ToggleFlipSelectedTile();
		}

		/// <param name="nX"></param>
		/// <param name="nY"></param>
		/// <param name="nType">viewerType 에 따라서 메뉴 보여지는 부분 다르다.</param>
		public void ShowFigureMenu(int nX, int nY, XTile.Figure.FIGURE_TYPE nType)
		{
			// 본부 분석시스템 요청으로 인한 변경 사항
			if(m_nViewerType == CommonLib.MAN_TYPE.VIDEO_REPORT)
			{
				m_Menu_FigureEvent.Visible = false;
				m_Menu_FigureTime.Visible = false;
			}
			else
			{
				if (nType == XTile.Figure.FIGURE_TYPE.DATETIME)
				{
					m_Menu_FigureEvent.Visible = false;
					m_Menu_FigureTime.Visible = true;
				}
				else if (nType == XTile.Figure.FIGURE_TYPE.FIGURE_CHAR)
				{
					m_Menu_FigureEvent.Visible = false;
					m_Menu_FigureTime.Visible = false;
				}
				else
				{
					m_Menu_FigureTime.Visible = false;
					m_Menu_FigureEvent.Visible = true;
				}
			}

			// The menu position is given relative to the control and is turned into screen
			// coordinates here.
			Rectangle clientRect = this.RectangleToScreen(this.ClientRectangle);
			m_FigureMenu.Show(nX + clientRect.Left , nY + clientRect.Top);
		}
	}
}
