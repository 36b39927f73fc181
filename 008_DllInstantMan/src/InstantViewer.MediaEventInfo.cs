/*
 * Drives an event popup viewer: it opens and closes camera media in a screen control, reacts to
 * the screen's media open and close responses, runs digital zoom and recording export, and fills
 * the event labels from a Log. SetEventInformation is the main entry point. It lays out the form
 * by the event's unit type, notifies the screen of the event, fills the labels through
 * SetEeventInfoText and builds the linked camera combo. When a media open response for this screen
 * arrives, Res_Mediaopen notifies the event again, applies the stored ImmerVision or fisheye
 * preset and opens Epos metadata; Res_MediaClose closes that metadata. m_CurInsPopUpInfo holds the
 * current popup settings. The bOne flag is set by the preset methods and read and cleared by
 * SetEventInformation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CommonCustomControlLib;
using CommonCustomControlLib.CustomControls.Event;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonMenuControlLib;
using XScreenCtrl;

namespace DllInstantMan
{
	public partial class InstantViewer : CustomForm
	{
		/// <summary>
		/// Builds one basic-stream request for tile 1 of this viewer's screen and opens it there.
		/// An id that FindCameraObj does not resolve to a camera does nothing.
		/// </summary>
		public void PlayLive(Guid uid)
		{
			Camera camera = FindCameraObj(uid);
			if (camera != null)
			{
				MediaReq mediaReq = new MediaReq();
				mediaReq.m_nScreenID = m_InsXScreen.nScreenID;
				mediaReq.m_nTileID = 1u;
				mediaReq.ParentUuid = camera.ParentUuid;
				mediaReq.m_nStreamType = STREAM_TYPE.BasicMediaStream;
				mediaReq.Uuid = camera.Uuid;
				List<MediaReq> list = new List<MediaReq> { mediaReq };
				m_InsXScreen.MediaOpen_FromEmptyTile(ref list, false, false);
			}
		}

		public void MediaClose()
		{
			lock (new object())
			{
				TileStatus selectedTileStatus = m_InsXScreen.GetSelectedTileStatus();
				if (selectedTileStatus != null && selectedTileStatus.m_bMediaOpen)
				{
					// An active recording is stopped first when export is enabled.
					// DoVideoExport(false) acts only because the tile's record flag is true here,
					// which differs from the requested false.
					if (selectedTileStatus.m_bRecord && m_CurInsPopUpInfo.bVideoExport)
					{
						DoVideoExport(false);
					}
					// Playback activation is switched off before every tile is closed.
					m_InsXScreen.SetSelecteTilePlaybackActivate(false);
					m_InsXScreen.MediaClose_AllTiles(false);
				}
			}
		}

		/// <summary>
		/// For a camera, m_nViewCameraNameOfDevice 0 picks Name and any other value picks Name2.
		/// Every other channel type uses Name, and an unknown id gives an empty string.
		/// </summary>
		public string GetCameraName(Guid uid)
		{
			string result = "";
			BaseUnit channel = m_DataCenter.GetChannel(uid);
			if (channel != null)
			{
				if (channel is Camera)
				{
					if (m_nViewCameraNameOfDevice == 0)
					{
						return channel.Name;
					}
					return channel.Name2;
				}
				return channel.Name;
			}
			return result;
		}

		public string GetDeviceName(Guid uid, bool bUseNameExt)
		{
			// The exact-type check excludes subclasses of Recorder, so those and every
			// non-recorder give "". For example, Name "NVR1", PeerAddress "P" and bUseNameExt true
			// give "NVR1(P)".
			if (m_DataCenter.GetChannel(uid) is Recorder recorder && recorder.GetType() == typeof(Recorder))
			{
				if (m_nViewCameraNameOfDevice == 0)
				{
					if (bUseNameExt)
					{
						return $"{recorder.Name}({recorder.PeerAddress})";
					}
					return recorder.Name;
				}
				return recorder.Name2;
			}
			return "";
		}

		private int Res_Mediaopen(RequestObj ResObj)
		{
			// Only responses for this viewer's screen whose first data item is a MediaReq are
			// handled, so m_lstData must hold at least one item.
			if (ResObj.m_nScreenID == m_xScreenID && ResObj.m_lstData[0].GetType() == typeof(MediaReq))
			{
				// The repeat-play button is enabled only while the timeline holds recorded data.
				if (PlayerTimeLine.TimeLineCtrl.IsExistRecData())
				{
					m_btnRepeatPlay.Enabled = true;
				}
				else
				{
					m_btnRepeatPlay.Enabled = false;
				}
				// The screen control processes the response first; the event notification, presets
				// and metadata requests below all follow it.
				m_InsXScreen.OnResponse(ResObj);
				MediaReq mediaReq = (MediaReq)ResObj.m_lstData[0];
				NotifyEventToXscreen(mediaReq.Uuid, CurrentLog);
				// Both presets need a non-empty camera id. If the ImmerVision and fisheye flags
				// are both set, only the ImmerVision preset is applied.
				if (m_CurInsPopUpInfo.imvPrest.nCamUID != Guid.Empty && m_CurInsPopUpInfo.imvPrest.bImmerVison)
				{
					m_InsXScreen.SetIMVPresetWithCamUID(m_CurInsPopUpInfo.imvPrest.nCamUID, m_CurInsPopUpInfo.imvPrest.fPan, m_CurInsPopUpInfo.imvPrest.fTilt, m_CurInsPopUpInfo.imvPrest.fZoom);
				}
				else if (m_CurInsPopUpInfo.imvPrest.nCamUID != Guid.Empty && m_CurInsPopUpInfo.imvPrest.bFishEye)
				{
					m_InsXScreen.SetFisheyePresetWithCamUID(m_CurInsPopUpInfo.imvPrest.nCamUID, m_CurInsPopUpInfo.imvPrest.fPan, m_CurInsPopUpInfo.imvPrest.fTilt, m_CurInsPopUpInfo.imvPrest.fZoom);
				}
				if (m_CurInsPopUpInfo.bPlayBack)
				{
					m_InsXScreen.SetSelecteTilePlaybackActivate(true);
				}
				// The metadata source is the popup's POS id if it resolves to an Epos, otherwise
				// the current log's unit. Stream type and track id are copied from the opened
				// request.
				if (m_DataCenter.GetChannel(m_CurInsPopUpInfo.nPosID) is Epos posEpos)
				{
					Req_MetaDataOpen(posEpos, mediaReq.m_nStreamType, mediaReq.m_nTrackID);
				}
				else if (m_CurrentLog != null && m_DataCenter.GetChannel(m_CurrentLog.Uuid) is Epos logEpos)
				{
					Req_MetaDataOpen(logEpos, mediaReq.m_nStreamType, mediaReq.m_nTrackID);
				}
			}
			return 0;
		}

		private int Res_MediaClose(RequestObj ResObj)
		{
			// Only the popup's POS id is checked here, not the current log's unit. The stream type
			// follows bPlayBack, and -1 is passed as the track id.
			if (m_DataCenter.GetChannel(m_CurInsPopUpInfo.nPosID) is Epos epos)
			{
				STREAM_TYPE streamType = STREAM_TYPE.BasicMediaStream;
				if (m_CurInsPopUpInfo.bPlayBack)
				{
					streamType = STREAM_TYPE.PlaybackStream;
				}
				Req_MetaDataClose(epos, streamType, -1);
			}
			return 0;
		}

		/// <summary>
		/// bRecord true starts recording on the selected tile and false stops it. For example,
		/// device "NVR1", camera "Gate:1" and the AVI type give the file name "NVR1_Gate.1.avi".
		/// </summary>
		public void DoVideoExport(bool bRecord)
		{
			string strCamName = "";
			string strPassword = "";
			// The user password goes to the recorder only when the backup password option is on.
			if (m_DataCenter.SysInfo.m_bSecBackupPassword)
			{
				strPassword = m_InsXScreen.strUserPassword;
			}
			Win32API.GetDiskFreeSpaceEx(m_DataCenter.SysInfo.m_strRecordPath, out var _, out var _, out var _);
			TileStatus selectedTileStatus = m_InsXScreen.GetSelectedTileStatus();
			// Returns when no tile is selected or the tile is already in the requested state, so
			// repeated calls do not toggle recording.
			if (selectedTileStatus == null || selectedTileStatus.m_bRecord == bRecord)
			{
				return;
			}
			// GetDeviceName gives "" for non-recorders, so the file name can then begin with "_".
			string deviceName = GetDeviceName(selectedTileStatus.m_DeviceUuid, bUseNameExt: false);
			string strFileName;
			// The camera name is chosen by SysInfo.m_bViewCamName2, not by
			// m_nViewCameraNameOfDevice as in GetCameraName.
			if (!m_DataCenter.SysInfo.m_bViewCamName2)
			{
				strCamName = selectedTileStatus.m_strCamName;
				strFileName = $"{deviceName}_{selectedTileStatus.m_strCamName}";
			}
			else
			{
				strCamName = selectedTileStatus.m_strCamName2;
				strFileName = $"{deviceName}_{selectedTileStatus.m_strCamName2}";
			}
			// Each of the nine characters that Windows file names reject becomes a dot.
			strFileName = strFileName.Replace("\\", ".").Replace("/", ".").Replace(":", ".")
				.Replace("*", ".")
				.Replace("?", ".")
				.Replace("\"", ".")
				.Replace("<", ".")
				.Replace(">", ".")
				.Replace("|", ".");
			// File types other than AVI and SEC get no extension.
			if (m_DataCenter.SysInfo.m_nRecFileType == RECORD_FILE_TYPE.AVI_FILE)
			{
				strFileName = $"{strFileName}.avi";
			}
			else if (m_DataCenter.SysInfo.m_nRecFileType == RECORD_FILE_TYPE.SEC_FILE)
			{
				strFileName = $"{strFileName}.sec";
			}
			if (bRecord)
			{
				// The record path becomes the initial path only when recording starts.
				CommonFunction.SetInitPath(m_DataCenter.SysInfo.m_strRecordPath);
			}
			m_InsXScreen.SetRecord_SelectedTile(bRecord, m_DataCenter.SysInfo.m_strRecordPath, strFileName, deviceName, strCamName, strPassword, m_DataCenter.SysInfo.m_nRecFileType, m_DataCenter.SysInfo.m_nRecordDuration, false, false);
		}

		private void ZoomInBt_Click(object sender, EventArgs e)
		{
			SetZoomValue(bIsZoomIn: true);
		}

		private void ZoomOutBt_Click(object sender, EventArgs e)
		{
			SetZoomValue(bIsZoomIn: false);
		}

		private void ZoomBackToBasicBt_Click(object sender, EventArgs e)
		{
			float fDzRatioResult = 0f;
			// Passing false resets the selected tile's digital zoom, so both tooltips show 1.0.
			m_InsXScreen.SetDigitalZoom_SelectedTile(false, false, ref fDzRatioResult);
			ZoomInBt.ToolTipText = $"[{CommonLanguage.GetText("IDS_CMS_SCREEN_ZOOMIN")}] {CommonLanguage.GetText("IDS_CMS_SCRREN_NOWPECENT")} {1f:0.0}";
			ZoomOutBt.ToolTipText = $"[{CommonLanguage.GetText("IDS_CMS_SCREEN_ZOOMOUT")}] {CommonLanguage.GetText("IDS_CMS_SCRREN_NOWPECENT")} {1f:0.0}";
		}

		public void SetZoomValue(bool bIsZoomIn)
		{
			TileStatus tileStatus = null;
			tileStatus = m_InsXScreen.GetSelectedTileStatus();
			if (tileStatus != null)
			{
				// The next ratio comes from the tile's current ratio. It is passed by reference,
				// and the tooltips show fRatio as it stands after the call, for example "2.0".
				float fRatio = CommonFunction.GetZoomValue(tileStatus.m_fDzRatio, bIsZoomIn);
				m_InsXScreen.SetDigitalZoom_SelectedTile(true, false, ref fRatio);
				ZoomInBt.ToolTipText = $"[{CommonLanguage.GetText("IDS_CMS_SCREEN_ZOOMIN")}] {CommonLanguage.GetText("IDS_CMS_SCRREN_NOWPECENT")} {fRatio:0.0}";
				ZoomOutBt.ToolTipText = $"[{CommonLanguage.GetText("IDS_CMS_SCREEN_ZOOMOUT")}] {CommonLanguage.GetText("IDS_CMS_SCRREN_NOWPECENT")} {fRatio:0.0}";
			}
		}

		public void ClearEventInformation()
		{
			m_lbTime.Text = $"{CommonLanguage.GetText("IDS_CMS_EVENT_OCCURTIME")} : ";
			m_lbDeviceTime.Text = $"{m_InstantLanguage.strlbDeviceTime} : ";
			m_lbStatus.Text = $"{CommonLanguage.GetText("IDS_CMS_STATUS")} : ";
			m_lbUserName.Text = $"{CommonLanguage.GetText("IDS_CMS_USER")} : ";
			m_lbEvtType.Text = $"{CommonLanguage.GetText("IDS_CMS_EVENT_TYPE")} : ";
			// The confirm time label shows a dash rather than an empty value.
			m_lbConfirmTime.Text = $"{CommonLanguage.GetText("IDS_CMS_EVENT_CONFIRMTIME")} :              -";
			m_lbType.Text = $"{CommonLanguage.GetText("IDS_CMS_ALARMSTATUS_MESSAGE")} : ";
			m_lbConfirm.Text = $"{CommonLanguage.GetText("IDS_CMS_STATUSACTION_MESSAGE")} : ";
			m_lbDeviceTime.Text = $"{m_InstantLanguage.strlbDeviceTime} : ";
		}

		public void NotifyEventToXscreen(Guid nUID, Log log)
		{
			EventInfo eventInfo = m_DataCenter.EvtTable.Get(log.m_nType);
			// Resource and HA server events with a type below 10000 are not sent to the screen.
			// Types missing from the event table pass through.
			if (eventInfo != null && (uint)log.m_nType < 10000u && (eventInfo.m_nUnitType == UNIT_TYPE.UNIT_TYPE_RESOURCE || eventInfo.m_nUnitType == UNIT_TYPE.HA_SERVER))
			{
				return;
			}
			EventObj eventObj = new EventObj();
			eventObj.m_Uuid = nUID;
			BaseUnit channel = m_DataCenter.GetChannel(nUID);
			// The parent id is set only for a Camera or an exact Relay; otherwise it keeps its
			// default.
			if (channel != null && channel is Camera camera)
			{
				eventObj.m_ParentUuid = camera.ParentUuid;
			}
			else if (channel != null && channel.GetType() == typeof(Relay))
			{
				eventObj.m_ParentUuid = ((Relay)channel).ParentUuid;
			}
			eventObj.m_nCommand = CommUtil.GetEventType(log);
			// Types of 10000 and above carry CurrentLog as data, not the log parameter.
			if ((uint)log.m_nType >= 10000u)
			{
				eventObj.m_lstData.Add(CurrentLog);
			}
			m_InsXScreen.OnEvent(eventObj);
		}

		public void SetEventInformation(InstantViewerPopupInfo InsPopupInfo)
		{
			// There are three layouts. ACS and DOOR events show the TS event control and the menu
			// panel, EPOS events show the receipt list, and all other or unknown types hide both.
			SetTileText(InsPopupInfo.bPlayBack);
			if (m_DataCenter.EvtTable.Get(InsPopupInfo.log.m_nType) != null)
			{
				if (m_DataCenter.EvtTable.Get(InsPopupInfo.log.m_nType).m_nUnitType == UNIT_TYPE.ACS || m_DataCenter.EvtTable.Get(InsPopupInfo.log.m_nType).m_nUnitType == UNIT_TYPE.DOOR)
				{
					if (!m_bCreateTSEventControl)
					{
						CreateTSEventControl();
					}
					// The remembered initial size is used when both dimensions are set; otherwise
					// 640x520.
					if (m_nInitHeight != 0 && m_nInitWidth != 0)
					{
						base.ClientSize = new Size(m_nInitWidth, m_nInitHeight);
					}
					else
					{
						base.ClientSize = new Size(640, 520);
					}
					m_MenuPanel.Visible = true;
					if (TsEventControl != null)
					{
						TsEventControl.Visible = true;
					}
					if (m_ElementHostReceiptList.Visible)
					{
						m_ElementHostReceiptList.Visible = false;
					}
					if (TsEventControl != null)
					{
						TsEventControl.SetData(InsPopupInfo.log);
					}
					m_lbEvtType.Size = new Size(m_EvtInfoBox.Size.Width - m_lbConfirmTime.Width, m_lbEvtType.Size.Height);
					// The EPOS flag is cleared here, so the receipt panel is built again on the
					// next EPOS event.
					m_bCreateEPosPanel = false;
				}
				else if (m_DataCenter.EvtTable.Get(InsPopupInfo.log.m_nType).m_nUnitType == UNIT_TYPE.EPOS)
				{
					if (!m_bCreateEPosPanel)
					{
						CreatEPOSPanel(bEPos: true);
					}
					// The TS event control flag is cleared, so CreateTSEventControl runs again on
					// the next ACS or DOOR event.
					m_bCreateTSEventControl = false;
					if (m_nInitHeight != 0 && m_nInitWidth != 0)
					{
						base.ClientSize = new Size(m_nInitWidth, m_nInitHeight);
					}
					else
					{
						base.ClientSize = new Size(640, 520);
					}
					if (TsEventControl != null && TsEventControl.Visible)
					{
						TsEventControl.Visible = false;
					}
					if (!m_ElementHostReceiptList.Visible)
					{
						m_ElementHostReceiptList.Visible = true;
					}
				}
				else
				{
					m_lbEvtType.Size = new Size(167, 14);
					if (m_bCreateEPosPanel)
					{
						CreatEPOSPanel(bEPos: false);
					}
					m_bCreateTSEventControl = false;
					// The saved size is "width,height", for example "500,600" gives 500x600. An
					// empty value gives 440x584, and a malformed value lands in the catch with the
					// same default.
					string initValue = UI_INI_CONFIG.GetInitValue("InstantViewer", "InstantViewerSize");
					try
					{
						if (initValue != "")
						{
							string[] sizeValues = initValue.Split(',');
							base.Width = Convert.ToInt32(sizeValues[0]);
							base.Height = Convert.ToInt32(sizeValues[1]);
						}
						else
						{
							base.Width = 440;
							base.Height = 584;
						}
					}
					catch
					{
						base.Width = 440;
						base.Height = 584;
					}
					if (TsEventControl != null)
					{
						TsEventControl.Visible = false;
					}
					m_MenuPanel.Visible = false;
				}
				ChangeUISize();
			}
			else
			{
				m_lbEvtType.Size = new Size(167, 14);
				if (m_bCreateEPosPanel)
				{
					CreatEPOSPanel(bEPos: false);
				}
				m_bCreateTSEventControl = false;
				string initValue = UI_INI_CONFIG.GetInitValue("InstantViewer", "InstantViewerSize");
				try
				{
					if (initValue != "")
					{
						string[] sizeValues = initValue.Split(',');
						base.Width = Convert.ToInt32(sizeValues[0]);
						base.Height = Convert.ToInt32(sizeValues[1]);
					}
					else
					{
						base.Width = 440;
						base.Height = 584;
					}
				}
				catch
				{
					base.Width = 440;
					base.Height = 584;
				}
				if (TsEventControl != null)
				{
					TsEventControl.Visible = false;
				}
				m_MenuPanel.Visible = false;
				ChangeUISize();
			}
			// ActionCamList must be non-empty; its first entry becomes the current play camera
			// before any reversal below.
			Guid nUID = InsPopupInfo.ActionCamList[0];
			// The event is notified for the log's own unit, not for the camera picked above.
			NotifyEventToXscreen(InsPopupInfo.log.Uuid, InsPopupInfo.log);
			ZoomBackToBasicBt.Enabled = true;
			ZoomInBt.Enabled = true;
			ZoomOutBt.Enabled = true;
			m_EvtInfoBox.Enabled = true;
			m_nCurrentPlayCamId = nUID;
			SetEeventInfoText(InsPopupInfo.log);
			SetEventTypeText(InsPopupInfo.log);
			// Alarm-in and manual popups keep the list order. Auto popups reverse the caller's
			// list in place and select the last combo entry. For example, [A,B,C] becomes combo
			// C,B,A with A selected, when every id is a camera.
			if (InsPopupInfo.log.m_nType == LOG_TYPE.ALARM_IN || !InsPopupInfo.bAuto)
			{
				GetLinkedCameraName(InsPopupInfo.ActionCamList);
				SetCamreaCombo(m_LinkedCamList);
				SetSensroCamUidList(InsPopupInfo.ActionCamList);
			}
			else
			{
				InsPopupInfo.ActionCamList.Reverse();
				GetLinkedCameraName(InsPopupInfo.ActionCamList);
				SetCamreaCombo(m_LinkedCamList);
				SetSensroCamUidList(InsPopupInfo.ActionCamList);
				bExportClose = false;
				if (m_cbCamera.Count > 0)
				{
					m_cbCamera.SelectedIndex = m_cbCamera.Count - 1;
				}
			}
			// HA_LOG_NONE disables both boxes. Otherwise they are re-enabled only if the confirm
			// box was disabled.
			if (InsPopupInfo.log.m_nType == LOG_TYPE.HA_LOG_NONE)
			{
				m_EvtInfoBox.Enabled = false;
				m_MsgConfrimBox.Enabled = false;
			}
			else if (!m_MsgConfrimBox.Enabled)
			{
				m_EvtInfoBox.Enabled = true;
				m_MsgConfrimBox.Enabled = true;
			}
			// The ImmerVision preset is skipped when bOne was already set, and bOne is always
			// cleared at the end.
			if (!bOne)
			{
				SetIMVPreset();
			}
			LocateEventInfoText();
			bOne = false;
		}

		public void SetIMVPreset()
		{
			// Runs only for an ImmerVision preset with a camera id and a selected tile whose media
			// is open. It sets bOne, which stops SetEventInformation from applying it again.
			if (m_CurInsPopUpInfo.imvPrest.nCamUID != Guid.Empty && m_CurInsPopUpInfo.imvPrest.bImmerVison)
			{
				TileStatus selectedTileStatus = m_InsXScreen.GetSelectedTileStatus();
				if (selectedTileStatus != null && selectedTileStatus.m_bMediaOpen)
				{
					bOne = true;
					m_InsXScreen.SetIMVPresetWithCamUID(m_CurInsPopUpInfo.imvPrest.nCamUID, m_CurInsPopUpInfo.imvPrest.fPan, m_CurInsPopUpInfo.imvPrest.fTilt, m_CurInsPopUpInfo.imvPrest.fZoom);
				}
			}
		}

		public void SetFishEyePreset()
		{
			// The fisheye counterpart of SetIMVPreset: same conditions, and it also sets bOne.
			if (m_CurInsPopUpInfo.imvPrest.nCamUID != Guid.Empty && m_CurInsPopUpInfo.imvPrest.bFishEye)
			{
				TileStatus selectedTileStatus = m_InsXScreen.GetSelectedTileStatus();
				if (selectedTileStatus != null && selectedTileStatus.m_bMediaOpen)
				{
					bOne = true;
					m_InsXScreen.SetFisheyePresetWithCamUID(m_CurInsPopUpInfo.imvPrest.nCamUID, m_CurInsPopUpInfo.imvPrest.fPan, m_CurInsPopUpInfo.imvPrest.fTilt, m_CurInsPopUpInfo.imvPrest.fZoom);
				}
			}
		}

		public void GetLinkedCameraName(List<Guid> CamList)
		{
			// Rebuilds m_LinkedCamList as "device_camera" entries. Ids that are not cameras are
			// skipped, so the list can be shorter than CamList and indexes can drift from it.
			if (m_LinkedCamList.Count != 0)
			{
				m_LinkedCamList.Clear();
			}
			for (int i = 0; i < CamList.Count; i++)
			{
				if (!(m_DataCenter.GetChannel(CamList[i]) is Camera { } camera))
				{
					continue;
				}
				if (m_nViewCameraNameOfDevice == 0)
				{
					m_LinkedCamList.Add(string.Format("{0}_{1}", GetDeviceName(camera.ParentUuid, bUseNameExt: false), camera.Name));
				}
				else
				{
					m_LinkedCamList.Add(string.Format("{0}_{1}", GetDeviceName(camera.ParentUuid, bUseNameExt: false), camera.Name2));
				}
			}
		}

		public BaseUnit GetUnit(Guid nUID)
		{
			return m_DataCenter.GetChannel(nUID);
		}

		public TimeZoneInfo2 GetDeviceTzi(Guid nUID)
		{
			TimeZoneInfo2 timeZoneInfo = null;
			BaseUnit unit = GetUnit(nUID);
			if (unit != null)
			{
				BaseUnit baseUnit = null;
				// A recorder channel is used directly, any other unit goes to its parent. Only an
				// exact Recorder yields a time zone; otherwise the result is null.
				baseUnit = ((unit.ChannelType != CHANNEL_TYPE.CHANNEL_TYPE_RECORDER) ? GetUnit(unit.ParentUuid) : unit);
				if (baseUnit != null && baseUnit is Recorder recorder && recorder.GetType() == typeof(Recorder))
				{
					timeZoneInfo = recorder.m_TimeZone;
				}
			}
			return timeZoneInfo;
		}

		public void SetEeventInfoText(Log log)
		{
			EventInfo eventInfo = m_DataCenter.EvtTable.Get(log.m_nType);
			string strDescription = "";
			if (eventInfo != null)
			{
				// The EPOS_OCCUR description is the log message followed by the linked camera
				// names joined by commas, for example "msg(Cam1,Cam2)". It stays empty when the
				// Epos has no cameras.
				if (log.m_nType == LOG_TYPE.EPOS_OCCUR)
				{
					if (GetUnit(log.Uuid) is Epos epos && epos.m_lstCameraGuid.Count > 0)
					{
						StringBuilder stringBuilder = new StringBuilder();
						foreach (Guid item in epos.m_lstCameraGuid)
						{
							if (GetUnit(item) is Camera camera)
							{
								if (stringBuilder.Length == 0)
								{
									stringBuilder.Append(camera.Name);
									continue;
								}
								stringBuilder.Append(",");
								stringBuilder.Append(camera.Name);
							}
						}
						strDescription = $"{log.m_strLogMsg}({stringBuilder.ToString()})";
					}
				}
				else
				{
					strDescription = eventInfo.m_strDescription;
					// For other types, the table description can be adjusted by the MQ event extra
					// info.
					ParseMqEvent.GetDescription(log.m_evtExtraInfo as MQ_Event, ref strDescription);
				}
			}
			m_lbDescription.Text = $"{m_InstantLanguage.strlbDescription} : {strDescription}";
			m_lbTime.Text = $"{m_InstantLanguage.strOccurTime} : {log.m_tTime:yyyy-MM-dd HH:mm:ss}";
			m_lbStatus.Text = $"{m_InstantLanguage.strlbStatus} : {GetStatusText(log.m_nStatus)}";
			// A device time of 0 shows a dash. Otherwise the value goes to UTC and then to the
			// device's time zone, or is converted as local time when the device has no zone.
			if (log.m_nDeviceTime == 0)
			{
				m_lbDeviceTime.Text = $"{m_InstantLanguage.strlbDeviceTime} : -";
			}
			else
			{
				TimeZoneInfo2 deviceTzi = GetDeviceTzi(log.Uuid);
				DateTime dateTime = default(DateTime);
				if (deviceTzi != null)
				{
					DateTime utcTime = CommUtil.ConvertTimeTToDateTime((uint)log.m_nDeviceTime, DateTimeKind.Utc);
					TimeZoneInfo timeZoneInfo = deviceTzi.GetTimeZoneInfo();
					dateTime = TimeZoneInfo.ConvertTime(utcTime, timeZoneInfo);
				}
				else
				{
					dateTime = CommUtil.ConvertTimeTToDateTime((uint)log.m_nDeviceTime, DateTimeKind.Local);
				}
				m_lbDeviceTime.Text = $"{m_InstantLanguage.strlbDeviceTime} : {dateTime:yyyy-MM-dd HH:mm:ss}";
			}
			try
			{
				// The keyword combo is refilled and its first entry selected. Any failure, such as
				// an empty keyword list, is only traced.
				if (m_cbConfirmMsgKind.Count != 0)
				{
					m_cbConfirmMsgKind.Clear();
				}
				int i;
				for (i = 0; i < m_InstantLanguage.KeyWordList.Count; i++)
				{
					m_cbConfirmMsgKind.Add(m_InstantLanguage.KeyWordList[i]);
				}
				m_cbConfirmMsgKind.SelectedIndex = 0;
			}
			catch
			{
				Trace.WriteLine("m_cbConfirmMsgKind Insert Err ...");
			}
			int j;
			if (log.m_nStatus == CONFIRM_STATUS.CONFIRM)
			{
				m_lbConfirmTime.Text = $"{m_InstantLanguage.strConfirmTime} : {log.m_tConfirmTime:yyyy-MM-dd HH:mm:ss}";
				// A description of "-" leaves the text box as it was.
				if (log.m_strDescription != "-")
				{
					m_txtComfirmMsg.Text = log.m_strDescription;
				}
				// The loop does not break, so the last keyword that matches is the one selected.
				for (j = 0; j < m_cbConfirmMsgKind.Count; j++)
				{
					if (m_cbConfirmMsgKind.GetItemText(j) == log.m_strKeyword)
					{
						m_cbConfirmMsgKind.SelectedIndex = j;
					}
				}
				m_lbUserName.Text = $"{m_InstantLanguage.strlbUserName} : {log.m_strUser}";
			}
			else
			{
				m_lbUserName.Text = $"{m_InstantLanguage.strlbUserName} : -";
				m_lbConfirmTime.Text = $"{m_InstantLanguage.strConfirmTime} :              -";
				// Unconfirmed RAID errors still show their description; other unconfirmed logs
				// clear the text box.
				if (log.m_nType == LOG_TYPE.RAID_ERROR)
				{
					m_txtComfirmMsg.Text = log.m_strDescription;
				}
				else
				{
					m_txtComfirmMsg.Text = "";
				}
			}
			// RAID errors name the device from the log's own id, with the address suffix, and skip
			// the unit-type cases below.
			if (log.m_nType == LOG_TYPE.RAID_ERROR)
			{
				m_lbDeviceName.Text = $"{m_InstantLanguage.strDevice} : {GetDeviceName(log.Uuid, bUseNameExt: true)}";
				return;
			}
			EventInfo unitEventInfo = m_DataCenter.EvtTable.Get(log.m_nType);
			if (unitEventInfo != null)
			{
				if (unitEventInfo.m_nUnitType == UNIT_TYPE.UNIT_TYPE_RESOURCE)
				{
					m_lbDeviceName.Text = $"{m_InstantLanguage.strDevice} : {GetDeviceName(log.m_DeviceUuid, bUseNameExt: true)}";
				}
				else if (unitEventInfo.m_nUnitType == UNIT_TYPE.HA_SERVER)
				{
					m_lbDeviceName.Text = $"{m_InstantLanguage.strDevice} : HA Server";
				}
				else
				{
					// Other units are shown as parent device name, then "_", then camera name.
					m_lbDeviceName.Text = $"{m_InstantLanguage.strDevice} : {GetDeviceName(GetParentUID(log.Uuid), bUseNameExt: false)}_{GetCameraName(log.Uuid)}";
				}
			}
			else
			{
				BaseUnit channel = m_DataCenter.GetChannel(log.Uuid);
				Guid parentUuid = Guid.Empty;
				// Without a table entry, the parent is taken only from a Camera; otherwise
				// Guid.Empty gives an empty device name.
				if (channel != null && channel is Camera { } camera)
				{
					parentUuid = camera.ParentUuid;
				}
				m_lbDeviceName.Text = $"{m_InstantLanguage.strDevice} : {GetDeviceName(parentUuid, bUseNameExt: false)}_{GetCameraName(log.Uuid)}";
			}
		}

		private string GetStatusText(CONFIRM_STATUS status)
		{
			if (status == CONFIRM_STATUS.NEW)
			{
				return m_InstantLanguage.strNew;
			}
			if (status == CONFIRM_STATUS.CONFIRM)
			{
				return m_InstantLanguage.strConfirmed;
			}
			if (status == CONFIRM_STATUS.FORWARDING)
			{
				// FORWARDING returns a fixed untranslated text, and an unlisted status gives an
				// empty string.
				return "Transfer";
			}
			if (status == CONFIRM_STATUS.LOG)
			{
				return m_InstantLanguage.strLog;
			}
			return "";
		}
	}
}
