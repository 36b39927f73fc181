/*
 * Sends media and camera-control requests for the tiles of one screen, and applies the answers
 * back onto the tiles and the context menu. Req_MediaOpen first settles conflicts with what the
 * tile already shows. It then picks a video profile from the tile layout, registers the stream
 * with the tile, and sends the request either through RequestEx or through the panorama mediator.
 * Res_MediaOpen later matches each answer to its tile by tile ID and camera UUID, then copies
 * camera status, capabilities, user rights and profile data into that tile. The dewarp and defog
 * helpers act on the tile's filter manager or send control requests, and message boxes are moved
 * onto the UI thread before they are shown. Live opens without an explicit profile also update the
 * low-profile flags shared through m_TileCenter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using PanoramaView;

using XTile;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.IManager;
using CommonLib.Channels.Entities;
using LogLib;

using LannoRia;
using LOG_TYPE = LogLib.LOG_TYPE;

namespace XScreenCtrl
{
	public partial class XScreen : UserControl
	{
		#region 요청 응답 함수
		/// <summary>
		/// Returns nRet, which is 0 or the RequestEx result, or else a RES_CODE or CommError value
		/// cast to int on the early exits. bFakeToggle starts true and is cleared whenever the tile
		/// had to be closed or is hidden. Only the second tile.MediaOpen call receives it.
		/// </summary>
		private int Req_MediaOpen(Tile tile, Guid nDeviceUID, Guid nCamUID, STREAM_TYPE nStreamType, SYSTEM_TIME tStart, string strFileName, int nTrackID, bool bPause, uint nProfile = 0, uint nAgentMID = 0)
		{
			// Writes the whole call stack at log level 4, so the log shows which path asked for
			// the open.
			LogManager.OutputDebugString(4, this, string.Format("[XScreenCtrl / Req_MediaOpen()] {0}",
					(new System.Diagnostics.StackTrace()).ToString()
				));
			int nRet = 0;
			bool bFakeToggle = true;
			bool bPanoramaPtzCamera = false;
			object channel = null;
			// If the channel is null or is not a Camera, the audio-capability check and the
			// panorama path are both skipped.
			channel = m_DataCenter.GetChannel(nCamUID);
			if (channel != null)
			{
				if (channel is Camera)
				{
					// The audio flag must be set in Capability, so an audio request for a camera
					// without it fails before any tile state changes.
					if (nStreamType == STREAM_TYPE.STREAM_TYPE_AUDIO && (((Camera)channel).Capability & ENTITY_CAPABILITY.ECAP_AUDIO_STREAM) != ENTITY_CAPABILITY.ECAP_AUDIO_STREAM)
					{
						nRet = (int)RES_CODE.ERR_MEDIA_NOT_FOUND;
						return nRet;
					}

					if (((Camera)channel).ChannelSubType == CHANNEL_SUB_TYPE.PANORAMA_PTZ)
					{
						bPanoramaPtzCamera = true;
					}
				}
			}

			RequestObj req = new RequestObj(REQ_TYPE.REQ_MEDIA_OPEN);
			req.m_nScreenID = m_nScreenID;

			// The password is read before any close below and written back after them. The tile
			// therefore keeps the password it had on entry, even if a close resets its status.
			string strPassword = "";
			if (nStreamType == STREAM_TYPE.STREAM_TYPE_AUDIO)
			{
				strPassword = tile.Status.m_strPassword;
			}

			//requested tile already has camera that does same stream type.
			if (tile.bMediaOpen && !tile.bHide)
			{
				// With the same stream type: the same camera with audio continues and is sent, the
				// same camera with video returns without sending anything, and a different camera
				// closes the tile first. A different stream type always closes with true.
				if (tile.Status.m_nStreamType == nStreamType)
				{
					if (nCamUID == tile.nCamUID)
					{
						if (nStreamType == STREAM_TYPE.STREAM_TYPE_AUDIO)//오디오는 한번에 한개만 재생
						{
							// Only the result code is set here; the open still runs and the
							// request is still sent.
							req.m_nResCode = RES_CODE.OK_MEDIA_DO_NOT_RETRY;
						}
						else
						{
							LogManager.OutputDebugString(LOG_TYPE.MAIN, this, "[MEDIA OPEN FAILED : RES_VIDEO_ALREADY_OPENED] nDeviceUID:"
								+ nDeviceUID.ToString() + " nCamUID:" + nCamUID.ToString() + " nStreamType: " + nStreamType.ToString() + " TileID: " + tile.nTileID.ToString());
							// 이미 열려 있다면 그 일을 없었던 것으로 처리
							return (int)RES_CODE.OK_MEDIA_DO_NOT_RETRY;
						}
					}
					else
					{
						if (nStreamType == STREAM_TYPE.STREAM_TYPE_PLAYBACK)
						{//50605: 녹화영상 재생중 재생 해제후 다른 영상 재개시 오류발생
							Req_MediaClose(tile, true);
						}
						else
						{
							Req_MediaClose(tile);
						}
						bFakeToggle = false;
					}
				}
				else
				{
					Req_MediaClose(tile, true);
					bFakeToggle = false;
				}
			}
			else if (tile.bHide)
			{
				// A hidden tile is not closed, but the toggle is cleared as if it had been.
				bFakeToggle = false;
			}

			if (nStreamType == STREAM_TYPE.STREAM_TYPE_AUDIO)
			{
				tile.Status.m_strPassword = strPassword;
			}

			if (!tile.bMediaOpen && !tile.bHide)
			{
				// Memory is checked only when a real new open is needed, meaning the tile is not
				// open and not hidden. A failure returns after any close above has already run.
				if (!CommUtil.CheckMemory(true))
				{
					LogManager.OutputDebugString(LOG_TYPE.MAIN, this, "[MEDIA OPEN FAILED : ERR_SYSTEM_MEMORY_FULL] nDeviceUID:"
							+ nDeviceUID.ToString() + " nCamUID:" + nCamUID.ToString() + " nStreamType: "+ nStreamType.ToString() + " TileID: " + tile.nTileID.ToString());
					return (int)RES_CODE.ERR_SYSTEM_MEMORY_FULL;
				}
			}

			CommonLib.Control.MediaReq.TimeInfo timeInfo = new CommonLib.Control.MediaReq.TimeInfo();
			timeInfo.m_tStart = tStart;

			CommonLib.Control.MediaReq mediaReq = new CommonLib.Control.MediaReq();
			mediaReq.m_nScreenID = m_nScreenID;
			mediaReq.m_nTileID = tile.nTileID;
			mediaReq.m_nStreamType = nStreamType;
			mediaReq.Uuid = nCamUID;
			mediaReq.ParentUuid = nDeviceUID;
			mediaReq.m_lstTime.Add(timeInfo);
			mediaReq.m_strFileName = strFileName;
			mediaReq.m_nTrackID = nTrackID;
			mediaReq.m_bPause = bPause;
			mediaReq.m_nAgentMID = nAgentMID;
			// Pausing forces speed 0. Resuming resets the speed to 1 only when it was 0, so an
			// earlier nonzero speed such as 2 is kept.
			if (bPause)
			{
				tile.Status.m_nPbSpeed = 0;
				tile.Status.m_nPbCtrl = MEDIA_CONTROL.RECORDER_CONTROL_PLAYBACK_PAUSE;
			}
			else
			{
				if (tile.Status.m_nPbSpeed == 0)
				{
					tile.Status.m_nPbSpeed = 1;
					tile.Status.m_nPbCtrl = MEDIA_CONTROL.RECORDER_CONTROL_NORMAL_SPEED;
				}
			}

			// The transcoder profile is copied for plain playback only, not for thumbnails.
			if (nStreamType == STREAM_TYPE.STREAM_TYPE_PLAYBACK)
				mediaReq.m_nTranscoderProfile = tile.Status.m_nTranscoderProfile;

			bool bStreamTypeCam = false;

			// Live with nProfile 0 picks the profile itself. If nLowProfileTileNum is 4, nine
			// located tiles give the second profile and four give the first. The change flag is
			// raised only when m_bNowLowProfile flips, and it is not cleared here.
			if (nStreamType == STREAM_TYPE.STREAM_TYPE_CAMERA && nProfile == 0)
			{
				if (m_TileCenter.LocatedTileCount > m_Params.nLowProfileTileNum)
				{
					// 3x3 -> 2x2 이런 식으로 변할 때 (너무 많이 변해서 1x1 이런 식으로 최저 프로파일로 내렸다면 안그러도 되지 않을까)
					if (!m_TileCenter.m_bNowLowProfile)
					{
						m_TileCenter.m_bNeedLowHighProfileChange = true;
					}

					m_TileCenter.m_bNowLowProfile = true;

					mediaReq.m_nProfileType = PROFILE_TYPE.VIDEO_PROFILE_TYPE_SECOND;
				}
				else
				{
					// 2x2 -> 3x3 이런 식으로 변할 때 (그럼 최저 프로파일에서 고해상도 프로파일로 전환이 필요하다면)
					if (m_TileCenter.m_bNowLowProfile)
					{
						m_TileCenter.m_bNeedLowHighProfileChange = true;
					}

					m_TileCenter.m_bNowLowProfile = false;

					mediaReq.m_nProfileType = PROFILE_TYPE.VIDEO_PROFILE_TYPE_FIRST;
				}

				// A full-screen tile always gets the first profile, whatever the tile count.
				if (tile.bFullScreen)
				{
					mediaReq.m_nProfileType = PROFILE_TYPE.VIDEO_PROFILE_TYPE_FIRST;
				}
			}
			else if (nStreamType == STREAM_TYPE.STREAM_TYPE_PLAYBACK || nStreamType == STREAM_TYPE.STREAM_TYPE_PLAYBACK_THUMBNAIL)
			{
				mediaReq.m_nProfileType = PROFILE_TYPE.VIDEO_PROFILE_TYPE_PLAYBACK;
				// A playback thumbnail with nProfile above 100 makes the tile receive nProfile
				// instead of mediaReq.m_nProfile.
				if (nStreamType == STREAM_TYPE.STREAM_TYPE_PLAYBACK_THUMBNAIL && nProfile > 100)
					bStreamTypeCam = true;
			}
			else
				mediaReq.m_nProfile = nProfile;

			// The tile's OnMedia becomes the request's media callback, so media for this request
			// is delivered to the tile.
			mediaReq.D_OnMedia = tile.OnMedia;

			req.m_lstData.Add(mediaReq);

			// Registers the stream on the tile before sending, with the toggle forced to false.
			// The matching call after the answer repeats the registration with the real toggle.
			tile.MediaOpen(mediaReq.m_nStreamType, mediaReq.ParentUuid, nCamUID, bStreamTypeCam ? nProfile : mediaReq.m_nProfile, mediaReq.m_nMediaID, tStart, false, mediaReq.m_nTrackID, tile.Status.m_nChannelSubType);

			// Panorama PTZ cameras skip RequestEx. Their own profile type replaces the one chosen
			// above, and nRet stays 0 on this path.
			if (bPanoramaPtzCamera)
			{
				mediaReq.m_nProfileType = ((PanoramaCamera)channel).m_nProfileType;
				m_PanoramaViewMediator.MediaOpen(req, ((PanoramaCamera)channel).m_nFrameRate, tile.GetImageDevideValue);
			}
			else
			{
				nRet = RequestEx(ref req);
			}

			LogManager.OutputDebugString(5, this, string.Format("[XScreen] Media Open Requested: UUID[{0}], Profile[{1}]",
					mediaReq.Uuid.ToString(), mediaReq.m_nProfile.ToString()
				));

			// ERR_NOT_FOUND in either place undoes the registration. The value returned is
			// req.m_nResCode, which can differ from nRet when only nRet carried the error.
			if (req.m_nResCode == RES_CODE.ERR_NOT_FOUND || nRet == (int)RES_CODE.ERR_NOT_FOUND)
			{
				LogManager.OutputDebugString(LOG_TYPE.MAIN, this, "[MEDIA OPEN FAILED : ERR_NO_OBJECT] nDeviceUID:"
							+ nDeviceUID.ToString() + " nCamUID:" + nCamUID.ToString() + " nStreamType: "+ nStreamType.ToString() + " TileID: " + tile.nTileID.ToString());
				tile.MediaClose();
				return (int)req.m_nResCode;
			}

			if (mediaReq.m_nStreamType != STREAM_TYPE.STREAM_TYPE_AUDIO)
			{
				tile.MediaOpen(mediaReq.m_nStreamType, mediaReq.ParentUuid, nCamUID, bStreamTypeCam ? nProfile : mediaReq.m_nProfile, mediaReq.m_nMediaID, tStart, bFakeToggle, mediaReq.m_nTrackID, tile.Status.m_nChannelSubType);
			}
			else
			{
				bool bPlay = false;
				// Audio uses the file-name and password overload, which reports whether playback
				// started. If it did not, the tile is closed and an audio-device error is
				// returned.
				bPlay = tile.MediaOpen(mediaReq.m_nStreamType, mediaReq.m_strFileName, nCamUID, mediaReq.m_nMediaID, tStart, bFakeToggle, tile.Status.m_nChannelSubType, tile.Status.m_strPassword);

				if (!bPlay)
				{
					tile.MediaClose();
					return (int)CommError.err_audio_out_device_open;
				}
			}

			// Turns the answer code into tile flags; codes not listed leave the flags as they are.
			// The method still returns nRet, not this code.
			switch (req.m_nResCode)
			{
				case RES_CODE.OK:
				case RES_CODE.OK_MEDIA_OPEN_SUCCESS:
				case RES_CODE.OK_MEDIA_PLAY_NO_EXIST:
					tile.bConnect = true;
					break;
				case RES_CODE.OK_MEDIA_OPEN_FAILED:
					tile.bConnect = false;
					break;
				case RES_CODE.OK_MEDIA_VIDEO_LOSS:
					tile.bConnect = true;
					tile.bVideoLoss = true;
					break;
				case RES_CODE.ERR_MEDIA_USER_IS_FULL:
					tile.bUserFull = true;
					break;
			}

			return nRet;
		}

		delegate void del_MessageBoxEx(string strTitle, string strMessage);
		/// <summary>
		/// In configuration manager mode nothing is shown. Off the UI thread, the method calls
		/// itself again through a blocking Invoke. Literal backslash-n sequences in the text become
		/// real line breaks, and no key is passed.
		/// </summary>
		private void MessageBoxEx(string strTitle, string strMessage)
		{
			if (bConfigurationManagerMode)
				return;

			if (this.InvokeRequired)
			{
				del_MessageBoxEx del = new del_MessageBoxEx(MessageBoxEx);
				this.Invoke(del, new object[] { strTitle, strMessage });
				return;
			}

			string test_Value = "";
			test_Value = strMessage.Replace("\\n", "\n");
			ShowMessage(MessageBoxIcon.Warning, MessageBoxButtons.OK, strTitle, test_Value, false, true, "", Screen.FromControl(this));
		}

		delegate void del_MessageBoxSingletone(string strTitle, string strMessage, string strKey);
		/// <summary>
		/// Same flow as MessageBoxEx, but it also shows in configuration manager mode and passes
		/// strKey on to ShowMessage.
		/// </summary>
		private void MessageBoxSingleton(string strTitle, string strMessage, string strKey)
		{
			if (this.InvokeRequired)
			{
				del_MessageBoxSingletone del = new del_MessageBoxSingletone(MessageBoxSingleton);
				this.Invoke(del, new object[] { strTitle, strMessage, strKey });
				return;
			}

			string test_Value = "";
			test_Value = strMessage.Replace("\\n", "\n");
			ShowMessage(MessageBoxIcon.Warning, MessageBoxButtons.OK, strTitle, test_Value, false, true, strKey, Screen.FromControl(this));
		}

		/// <summary>
		/// A negative result from the filter picks a warning by aspect ratio. 640x480 gives 1920 ==
		/// 1920, a 4:3 match, and 1280x1024 gives 5120 == 5120, a 5:4 match; both ask for a lens
		/// check, and any other ratio asks for a ratio check. The view mode is set to none either
		/// way, and 0 is returned.
		/// </summary>
		private int Req_IMV_PTZ( Tile tile, bool bFake )
		{
			int nRet = tile.m_FilterMgr.m_ImmerVision.IMV_buttonPTZ_Click();
			if( nRet < 0 )
			{
				if( tile.Status.m_nImgWidth*3 == tile.Status.m_nImgHeight*4  )
				{
					MessageBoxEx( "Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS") );
				}
				else if( tile.Status.m_nImgWidth*4 == tile.Status.m_nImgHeight*5  )
				{
					MessageBoxEx( "Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS") );
				}
				else
				{
					MessageBoxEx( "Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_RATIO") );
				}
			}
			tile.Status.m_nDewarpViewMode = (uint)CommonLib.DEWARP_VIEWMODE_TYPE.DWMODE_VIEW_NONE;
			return 0;
		}

		/// <summary>
		/// Same flow as Req_IMV_PTZ, but it records the peri view mode.
		/// </summary>
		private int Req_IMV_Peri( Tile tile, bool bFake )
		{
			int nRet = tile.m_FilterMgr.m_ImmerVision.IMV_buttonPeri_Click();
			if( nRet < 0 )
			{
				if( tile.Status.m_nImgWidth*3 == tile.Status.m_nImgHeight*4  )
				{
					MessageBoxEx( "Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS") );
				}
				else if( tile.Status.m_nImgWidth*4 == tile.Status.m_nImgHeight*5  )
				{
					MessageBoxEx( "Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS") );
				}
				else
				{
					MessageBoxEx( "Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_RATIO") );
				}
			}
			tile.Status.m_nDewarpViewMode = (uint)CommonLib.DEWARP_VIEWMODE_TYPE.DWMODE_VIEW_PERI;
			return 0;
		}

		/// <summary>
		/// Same flow as Req_IMV_PTZ, but it records the quad view mode.
		/// </summary>
		private int Req_IMV_Quad( Tile tile, bool bFake )
		{
			int nRet = tile.m_FilterMgr.m_ImmerVision.IMV_buttonQuad_Click();
			if( nRet < 0 )
			{
				if( tile.Status.m_nImgWidth*3 == tile.Status.m_nImgHeight*4  )
				{
					MessageBoxEx( "Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS") );
				}
				else if( tile.Status.m_nImgWidth*4 == tile.Status.m_nImgHeight*5  )
				{
					MessageBoxEx( "Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS") );
				}
				else
				{
					MessageBoxEx( "Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_RATIO") );
				}
			}
			tile.Status.m_nDewarpViewMode = (uint)CommonLib.DEWARP_VIEWMODE_TYPE.DWMODE_VIEW_QUAD;
			return 0;
		}

		/// <summary>
		/// Returns the filter's own result, unlike the view-mode helpers above, which always return
		/// 0.
		/// </summary>
		private int Req_IMV_AA_Enable( Tile tile)
		{
			return tile.m_FilterMgr.m_ImmerVision.IMV_button_AA_Enable_Click() ;
		}

		private int Req_IMV_AA_EnableOnStop( Tile tile)
		{
			return tile.m_FilterMgr.m_ImmerVision.IMV_button_AA_EnableOnStop_Click() ;
		}

		private int Req_IMV_AA_Disable( Tile tile)
		{
			return tile.m_FilterMgr.m_ImmerVision.IMV_button_AA_Disable_Click() ;
		}

		private int Req_Fisheye_SetViewMode(Tile tile, DEWARP_VIEWMODE_TYPE viewMode)
		{
			// Holding m_FilterInBufLock makes the filter parameter change and the stored view mode
			// update together, as seen by any other holder of that lock.
			lock(tile.m_FilterMgr.m_FilterInBufLock)
			{
				tile.m_FilterMgr.m_Fisheye.FisheyeSetParameter(tile.Status.m_nLensType, tile.Status.m_nPtzInstType, viewMode);
				tile.Status.m_nDewarpViewMode = (uint)viewMode;
			}
	
			return 0;
		}

		/// <summary>
		/// Sends a set request with m_bGet false. Mode and level are cast to uint, so a level of -1
		/// becomes 4294967295 in an unchecked context. The RequestEx result is not used, and 0 is
		/// always returned.
		/// </summary>
		private int Req_CamDefog_Set(Tile tile, DEFOG_MODE defogMode, int nLevel)
		{
			RequestObj req	= new RequestObj(REQ_TYPE.REQ_CONTROL_CAM_DEFOG);
			DefogCtrl	defogCtrl	= new DefogCtrl();
			defogCtrl.Uuid			= tile.nCamUID;
			defogCtrl.ParentUuid		= tile.nDeviceUID;
			defogCtrl.m_bGet			= false;
			defogCtrl.m_nMode			= (uint)defogMode;
			defogCtrl.m_nLevel		= (uint)nLevel;
			req.m_lstData.Add(defogCtrl);
			RequestEx(ref req);
			return 0;
		}

		/// <summary>
		/// Sends a get request with mode and level zeroed and the screen ID set. The values come
		/// back through Res_CamDefog.
		/// </summary>
		private int Req_CamDefog_Get(Tile tile)
		{
			RequestObj req	= new RequestObj(REQ_TYPE.REQ_CONTROL_CAM_DEFOG);
			DefogCtrl	defogCtrl	= new DefogCtrl();
			defogCtrl.Uuid			= tile.nCamUID;
			defogCtrl.ParentUuid		= tile.nDeviceUID;
			defogCtrl.m_bGet			= true;
			defogCtrl.m_nMode			= 0;
			defogCtrl.m_nLevel		= 0;
			req.m_lstData.Add(defogCtrl);
			req.m_nScreenID = m_nScreenID;
			RequestEx(ref req);
			return 0;
		}

		delegate int DelRes_CamDefog(RequestObj ResObj);
		/// <summary>
		/// Runs on the UI thread. It reads the first data item of the answer as a DefogCtrl and
		/// finds the tile by camera UUID; if no tile matches, nothing changes.
		/// </summary>
		private int Res_CamDefog(RequestObj ResObj)
		{
			if (this.InvokeRequired)
			{
				DelRes_CamDefog del = new DelRes_CamDefog(Res_CamDefog);
				this.Invoke(del, new object[] { ResObj });
				return 0;
			}

			DefogCtrl msg = (DefogCtrl)ResObj.m_lstData[0];
			BaseTile tile = m_TileCenter.GetTileWithCamUID(msg.Uuid);

			if (tile != null)
			{
				((Tile)tile).m_CamDefogMode = (DEFOG_MODE)msg.m_nMode;
				((Tile)tile).m_nCamDefogLevel = msg.m_nLevel;

				// All twelve defog menu items are cleared before one is checked, so at most one
				// stays checked.
				m_Menu_CamDefogOff.Checked = false;
				m_Menu_CamDefogAuto.Checked = false;
				m_Menu_CamDefogManual_1.Checked = false;
				m_Menu_CamDefogManual_2.Checked = false;
				m_Menu_CamDefogManual_3.Checked = false;
				m_Menu_CamDefogManual_4.Checked = false;
				m_Menu_CamDefogManual_5.Checked = false;
				m_Menu_CamDefogManual_6.Checked = false;
				m_Menu_CamDefogManual_7.Checked = false;
				m_Menu_CamDefogManual_8.Checked = false;
				m_Menu_CamDefogManual_9.Checked = false;
				m_Menu_CamDefogManual_10.Checked = false;

				if ( ((Tile)tile).m_CamDefogMode == DEFOG_MODE.DEFOG_MODE_OFF )
				{
					m_Menu_CamDefogOff.Checked = true;
				}
				else if ( ((Tile)tile).m_CamDefogMode == DEFOG_MODE.DEFOG_MODE_AUTO )
				{
					m_Menu_CamDefogAuto.Checked = true;
				}
				else if (((Tile)tile).m_CamDefogMode == DEFOG_MODE.DEFOG_MODE_MANUAL)
				{
					// Only manual levels 1 to 10 have a menu item. Any other level, such as 0 or
					// 11, leaves every item unchecked.
					switch (((Tile)tile).m_nCamDefogLevel)
					{
						case 1:
							m_Menu_CamDefogManual_1.Checked = true;
							break;
						case 2:
							m_Menu_CamDefogManual_2.Checked = true;
							break;
						case 3:
							m_Menu_CamDefogManual_3.Checked = true;
							break;
						case 4:
							m_Menu_CamDefogManual_4.Checked = true;
							break;
						case 5:
							m_Menu_CamDefogManual_5.Checked = true;
							break;
						case 6:
							m_Menu_CamDefogManual_6.Checked = true;
							break;
						case 7:
							m_Menu_CamDefogManual_7.Checked = true;
							break;
						case 8:
							m_Menu_CamDefogManual_8.Checked = true;
							break;
						case 9:
							m_Menu_CamDefogManual_9.Checked = true;
							break;
						case 10:
							m_Menu_CamDefogManual_10.Checked = true;
							break;
					}
					
				}
			}

			return 0;
		}
		#endregion

		#region 응답 처리 함수
		/// <summary>
		/// Stale answers are dropped with OK: the tile is gone, the tile is closing, or the tile
		/// now shows a different camera.
		/// </summary>
		private int Res_MediaOpen(RequestObj resObj)
		{
			LogManager.OutputDebugString(LOG_TYPE.VIEW, this, "[XScreenCtrl / Res_MediaOpen()]");
			
			CommonLib.Control.MediaReq mediaReq = (CommonLib.Control.MediaReq)resObj.m_lstData[0];
			BaseTile tile = m_TileCenter.GetTile(mediaReq.m_nTileID);
			if (tile == null)
			{
				return (int)RES_CODE.OK;
			}
			if (tile.GetType() == typeof(Tile))
			{
				if (((Tile)tile).bReqMediaClose)
				{
					return (int)RES_CODE.OK;
				}
			}
			if (tile.Status.m_CamUuid != mediaReq.Uuid)
			{
				return (int)RES_CODE.OK;
			}
			
			LogManager.OutputDebugString(LOG_TYPE.VIEW, this, "ResObj.m_nResCode: " + resObj.m_nResCode.ToString());

			if (mediaReq.m_nStreamType == STREAM_TYPE.STREAM_TYPE_AUDIO)
			{
				// For audio, only the user rights from the user group are refreshed and the
				// selection is notified; the camera details below are skipped.
				BaseConfig userGroupConfig = m_DataCenter.GetConfig(m_DataCenter.UserGroupUuid);
				if (userGroupConfig != null)
				{
					if (userGroupConfig.GetType() == typeof(UserGroup))
					{
						((Tile)tile).SetUserCap(((UserGroup)userGroupConfig).m_nPermission);
					}
				}
				if (tile.bSelected)
				{
					NotifySelectedTileStatus(tile, false);
				}
				return (int)RES_CODE.OK;
			}

			// Error codes close the tile. User-full, bandwidth and permission errors show a
			// warning first.
			switch (resObj.m_nResCode)
			{
				case RES_CODE.ERR_NOT_FOUND:
					((Tile)tile).MediaClose();
					return (int)RES_CODE.OK;
				case RES_CODE.ERR_MEDIA_USER_IS_FULL:
				case RES_CODE.ERR_MEDIA_OVER_USER_BW:
					MessageBoxEx("Warning", Language.GetInstance().GetText("IDS_CMS_MEDIA_USER_FULL"));
					((Tile)tile).MediaClose();
					return (int)RES_CODE.OK;
				case RES_CODE.ERR_NO_PERMISSION:
					MessageBoxEx("Warning", Language.GetInstance().GetText("IDS_CMS_MEDIA_AUTHORITY_ERROR"));
					((Tile)tile).MediaClose();
					return (int)RES_CODE.OK;
				default:
					// A tile that is not exactly a Tile returns ERR. An unknown camera returns OK
					// and leaves the tile untouched.
					Camera camera = m_DataCenter.GetChannel(mediaReq.Uuid) as Camera;
					if (tile.GetType() != typeof(Tile))
						return (int)RES_CODE.ERR;
					if (camera == null)
						return (int)RES_CODE.OK;

					ENTITY_STATUS nStatus = camera.Status;
					ENTITY_CAPABILITY nCap = camera.Capability;

					((Tile)tile).SetUserCap(GetUserCap(camera.Uuid));
					// A camera with video off gets the camera-off bit, as on a reconnect in
					// TileCenter, so the tile shows the camera off.
					if (camera.m_bVideoOn == false)
					{
						nCap |= ENTITY_CAPABILITY.NOVIDEO;
					}
					if (camera.m_bAudioOn == false)
					{
						// Only the local copy nCap loses the audio bit; camera.Capability is left
						// as it is.
						nCap &= ~ENTITY_CAPABILITY.ECAP_AUDIO_STREAM;
					}

					if (mediaReq.m_nStreamType == STREAM_TYPE.STREAM_TYPE_CAMERA)
					{
						LiveVideoEntity entity = resObj.m_lstData.Find((BaseObj data) =>
										{
											return data.GetType() == typeof(LiveVideoEntity);
										}) as LiveVideoEntity;

						if (entity != null)
							((Tile)tile).SetLiveEntityInfo(entity.m_nVideoCodecCap, entity.m_nAudioCodecCap);
					}
					else if (mediaReq.m_nStreamType == STREAM_TYPE.STREAM_TYPE_PLAYBACK)
					{
						PlaybackVideoEntity entity = resObj.m_lstData.Find((BaseObj data) =>
										{
											return data.GetType() == typeof(PlaybackVideoEntity);
										}) as PlaybackVideoEntity;
						
						if (entity != null)
							((Tile)tile).SetPlaybackEntityInfo(entity.m_nPlayCap, entity.m_nSpeedCap, entity.m_nSlowSpeedCap);

						object parentChannel;
						parentChannel = null;
						// For playback, the status comes from the parent recorder when the parent
						// is exactly a Recorder, so the tile shows the recorder's state.
						parentChannel = m_DataCenter.GetChannel(camera.ParentUuid);
						if (parentChannel != null)
						{
							if (parentChannel.GetType() == typeof(Recorder))
							{
								nStatus = ((Recorder)parentChannel).Status;
							}
						}
					}

					// The covert bits are added only when the user lacks the matching live or
					// playback right, which makes the tile treat the stream as covert.
					if (camera.m_bCovert)
					{
						if (mediaReq.m_nStreamType == STREAM_TYPE.STREAM_TYPE_CAMERA)
						{
							if ((((Tile)tile).nUserCap & USER_CAP.OPEN_COVERT_LIVE) != USER_CAP.OPEN_COVERT_LIVE)
							{
								nCap |= ENTITY_CAPABILITY.ECAP_COVERT;
							}
						}
						else if (mediaReq.m_nStreamType == STREAM_TYPE.STREAM_TYPE_PLAYBACK)
						{
							if ((((Tile) tile).nUserCap & USER_CAP.OPEN_COVERT_PLAY) != USER_CAP.OPEN_COVERT_PLAY)
							{
								nCap |= ENTITY_CAPABILITY.ECAP_COVERT_PLAYBACK;
							}
						}
					}
					((Tile)tile).SetCameraInfo((uint)camera.GetVideoProfile(PROFILE_TYPE.VIDEO_PROFILE_TYPE_FIRST), (uint)camera.GetVideoProfile(PROFILE_TYPE.VIDEO_PROFILE_TYPE_SECOND), camera.Name,
						camera.Name2, camera.PeerAddress, camera.Uuid, camera.ParentUuid, nStatus, nCap, camera.ChannelSubType, camera.m_nInstType, camera.m_nLensType, camera.Disable);
					((Tile)tile).SetCameraCapability(nCap, camera.m_nPtzCap);

					// With multi-profile support, profile info carried in the answer is used
					// directly; without it, a separate video-info request is sent.
					if (((long)tile.Status.m_nUnitCapV2 & (long)ENTITY_CAPABILITY.VIDEO_MULTI_PROFILE) == (long)ENTITY_CAPABILITY.VIDEO_MULTI_PROFILE)
					{
						if (resObj.m_lstData.Exists((BaseObj data) =>
										{
											return data.GetType() == typeof(VideoProfileInfo);
										}))
						{
							SetProfileInfo((Tile)tile, (CommonLib.Control.VideoProfileInfo)resObj.m_lstData.Find((BaseObj data) =>
											{
												return data.GetType() == typeof(VideoProfileInfo);
											}));
						}
						else
							Req_GetVideoInfo((Tile)tile);
					}

					((Tile)tile).bMediaOpen = true;

					// The POS name comes from the first EPOS under the same parent that is not
					// deleted and lists this camera. If there is none, the name is empty.
					List<BaseUnit> epos = m_DataCenter.GetChannelsByParentUuid(camera.ParentUuid, CHANNEL_TYPE.EPOS);
					if (epos != null && epos.Count > 0)
					{
						Epos channel = epos.Find(pos =>
						{
							return (((Epos)pos).Capability & ENTITY_CAPABILITY.ECAP_DELETED) != ENTITY_CAPABILITY.ECAP_DELETED &&
									((Epos)pos).m_lstCameraGuid.Contains(camera.Uuid);
						}) as Epos;

						if (channel != null)
						{
							((Tile)tile).PosName = channel.Name;
						}
						else
						{
							((Tile)tile).PosName = string.Empty;
						}
					}
					else
					{
						((Tile)tile).PosName = string.Empty;
					}

					/* 2017.11.10 : Motorized or IMV PTZ */
					if(camera.ChannelSubType == CHANNEL_SUB_TYPE.PTZ || 
						(camera.ChannelSubType == CHANNEL_SUB_TYPE.IMV_PTZ && tile.Status.m_bFishEyeDewarpOn))
					{
						// Asks for presets for motorized PTZ cameras, and for fisheye PTZ cameras
						// only while dewarping is on.
						Req_PTZ_PresetList((Tile)tile);
					}
					break;
			}

			/* 2018.11.14 : Playback Control */
			if((mediaReq.m_nStreamType == STREAM_TYPE.STREAM_TYPE_PLAYBACK) &&
				(m_nViewerType == MAN_TYPE.VIEW_MAN))
			{
				((Tile)tile).SetTilePlayBackActive(true);
				// Every case in the switch except the default returns early, so only the default
				// path reaches this playback activation.
				Req_TilePlayBackControl((Tile)tile, PLAYBACK_CONTROL.PLAY);

				if (((Tile)tile).bWaitPlayback)
					((Tile)tile).bWaitPlayback = false;
			}

			// 권한이 없을때 클라이언트에서 체크하여 막는다.
			if (INI_VALUE.PTZ_AUTHOLIZE == false)
			{
				// When PTZ authorization is switched off in the settings, every opened tile is
				// allowed PTZ.
				tile.Status.m_bPTZautho = true;
			}

			//20131028 for connect request in map view with playback connection
			if ( (m_Params.nScreenMode == SCREEN_MODE.FOUR_VIEWER) || (m_Params.nScreenMode == SCREEN_MODE.MULTI_PLAYBACK_MODE) )
			{
				((Tile)tile).bVisible = true;
				((Tile)tile).bLocated = true;
			}

			// A selected tile reports its new status, so the rest of the screen sees the open
			// result.
			if (tile.bSelected)
			{
				NotifySelectedTileStatus(tile, false);
			}

			return (int)RES_CODE.OK;
		}
		#endregion
	}
}
