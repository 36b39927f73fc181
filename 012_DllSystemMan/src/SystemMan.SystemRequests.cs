/*
 * Handles the system manager's own requests and responses, mostly by turning each request into an
 * event for chosen managers (OnEventEx) or passing it on to another manager (RequestEx), then
 * answering the caller with OnResponse or OnResponseEx. Service start and stop, login, logout, UI
 * lock and unlock, and the multi-monitor switch all read and change shared state: m_DataCenter,
 * the service status m_nStatus, the monitor count m_nCurMultiMonCnt and the list of input sinks.
 * Login runs in two steps: Req_LogIn hands the request to STORE, or to MAN_DATA on the VMD model,
 * and Res_LogIn reacts to the answer. On success Res_LogIn fills the data center and starts the
 * follow-up loads. Logout tears the UI down, reloads the local DB and, on DESKTOP_CMS, starts a
 * new login right away.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using System.Windows.Forms;

using CommonLib;
using CommonLib.IManager;
using CommonLib.Channels;
using CommonLib.Control;

using CommonMessageForms;
using CommonCustomControlLib;
using CommonCustomControlLib.CustomControls.Event;

#endregion

namespace DllSystemMan
{
	public partial class SystemMan : BaseFormMan
	{
		#region REQUEST


		/// <summary>
		/// Forwards the request to the EVENT manager as a UI_START_INSTANT_PLAYER event. The first
		/// data item is cast to EventLogTagObj, so the request must carry one of that type as its
		/// first entry.
		/// </summary>
		private int Req_InstantPlayer(ref RequestObj ReqObj)
		{
			EventObj EvtObj = new EventObj(EVENT_TYPE.UI_START_INSTANT_PLAYER, SUB_EVENT_TYPE.NONE);
			EvtObj.m_nParam = ReqObj.m_nParam;
			EventLogTagObj tagObj = (EventLogTagObj)ReqObj.m_lstData[0];
			EvtObj.m_lstData.Add(tagObj);

			OnEventEx(EvtObj, new List<MAN_TYPE>() { MAN_TYPE.EVENT });

			return 0;
		}

		//Instant Viewer, 멀티모니터, 멀티 카메라
		private int Req_InstantViewer(ref RequestObj ReqObj)
		{
			EventObj EvtObj = null;

			// The MULTIPLEX_SERIAL_NUMBER sub-command keeps its sub-type on the event. Every other
			// sub-command becomes NONE.
			if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.MULTIPLEX_SERIAL_NUMBER)
			{
				EvtObj = new EventObj(EVENT_TYPE.UI_START_INSTANT_VIEWER, SUB_EVENT_TYPE.MULTIPLEX_SERIAL_NUMBER);
			} else {
				EvtObj = new EventObj(EVENT_TYPE.UI_START_INSTANT_VIEWER, SUB_EVENT_TYPE.NONE);
			}
		
			EvtObj.m_nParam = ReqObj.m_nParam;
			// The data item is optional here. Only the first entry is passed on.
			if(ReqObj.m_lstData.Count != 0)
				EvtObj.m_lstData.Add(ReqObj.m_lstData[0]);

			OnEventEx(EvtObj, new List<MAN_TYPE>(){ MAN_TYPE.EVENT });

			return 0;
		}

		// 시스템 점검 결과창 UI를 띄우기 위한 함수 
		private int Req_ShowHealthCheck(ref RequestObj ReqObj)
		{
			EventObj EvtObj = new EventObj(EVENT_TYPE.OTHER_SHOW_DLG_HEALTHCHECK, SUB_EVENT_TYPE.NONE);
			EvtObj.m_nParam = ReqObj.m_nParam;
			EvtObj.m_lstData = ReqObj.m_lstData;
			// Goes to the SETTING manager, which shows the health-check dialog.
			OnEventEx(EvtObj, new List<MAN_TYPE>() { MAN_TYPE.SETTING });
			return 0;
		}

		//사운드 중지
		private int Req_SoundActionOff(ref RequestObj ReqObj)
		{
			EventObj evtObj = new EventObj(EVENT_TYPE.UI_SOUND_OFF, SUB_EVENT_TYPE.NONE);
			OnEventEx(evtObj, new List<MAN_TYPE>() { MAN_TYPE.EVENT });
			return 0;
		}

		private int Req_AddOneTimeScheduleBackup(ref RequestObj ReqObj)
		{
			// 해당 Agent 가 Backup 미진행 상태이면 Backup 시키도록
			EventObj evtObj = new EventObj(EVENT_TYPE.OTHER_ADD_SCHEDULE_BACKUP, SUB_EVENT_TYPE.NONE);
			evtObj.m_nParam = ReqObj.m_nParam;
			evtObj.m_lstData = ReqObj.m_lstData;
			// Routed to the TTRANSACTION manager, which runs the one-time backup.
			OnEventEx(evtObj, new List<MAN_TYPE>() { MAN_TYPE.TTRANSACTION });
			return 0;
		}

		//타이머 발생 시
		private int Req_Timer(ref RequestObj ReqObj)
		{
			EventObj EvtObj = new EventObj(EVENT_TYPE.SYSTEM_TIMER, SUB_EVENT_TYPE.NONE);
			EvtObj.m_nParam = ReqObj.m_nParam;
			OnEventEx(EvtObj, new List<MAN_TYPE>() { MAN_TYPE.EVENT });
			return 0;
		}

		//초기시작
		private int Req_ServiceStart(RequestObj ReqObj)
		{
			// ReqObj may be null when start-up is run internally. In that case the notice goes to
			// every manager except LOGIN, and no response is sent.
			int nResult = 0;

			m_DataCenter.Clear();

			LoadLocalDB();

			// Only a positive registry value counts as an override. Zero or a negative value keeps
			// the language loaded from the local DB.
			nResult = CommUtil.GetRegIntValueEx("COMMON", "Language");
			if (nResult > 0 && (int)m_DataCenter.SysInfo.m_nLanguage != nResult)
			{
				m_DataCenter.SysInfo.m_nLanguage = (LANGUAGE_TYPE)nResult;
				RequestObj ChangeLang = new RequestObj(REQ_TYPE.SET, SUB_REQ_TYPE.SYSTEM_LANGUAGE);
				ChangeLang.m_nSeqID = GetNextSeqID();
				ChangeLang.m_lstData.Add(m_DataCenter.SysInfo);
				// Saves the changed language through STORE so the DB matches the registry.
				RequestEx(ref ChangeLang, MAN_TYPE.STORE);
			}

			RequestObj fmReq = new RequestObj(REQ_TYPE.INITIALIZED_NOTIFY);
			fmReq.m_lstData.Add(m_DataCenter.SysInfo);
			// Announces that initialisation is done and sends SysInfo along. The requesting
			// manager and LOGIN are left out of this notice.
			NotifyRequestWithoutOwner(fmReq, ReqObj != null ? ReqObj.PeekLastManType() : MAN_TYPE.NONE, MAN_TYPE.LOGIN);

			if (ReqObj != null)
				OnResponse(ReqObj);
			return 0;
		}

		//종료시
		private int Req_ServiceStop(RequestObj ReqObj)
		{
			m_DataCenter.Clear();
			// All media agents are dropped before the FINALIZED notice goes out.
			m_MedProvider.DeleteMediaAgentAll();

			RequestObj StopReq = new RequestObj(REQ_TYPE.FINALIZED_NOTIFY);
			NotifyRequestWithoutOwner(StopReq, ReqObj != null ? ReqObj.PeekLastManType() : MAN_TYPE.NONE, MAN_TYPE.NONE);

			if (ReqObj == null)
				return 0;
			return OnResponse(ReqObj);
		}

		// 프로그램 종료 시 last state 정보를 저장하기 위함
		private int Req_SetLastEnvironment(RequestObj ReqObj)
		{
			// 마지막 환경 정보를 로컬에 저장
			return RequestEx(ref ReqObj, MAN_TYPE.STORE);
		}

		// 프로그램 시작 시 last state 정보를 가져오기 위함
		private int Req_GetLastEnvironment(ref RequestObj ReqObj)
		{
			//마지막 환경 정보 요청
			return RequestEx(ref ReqObj, MAN_TYPE.STORE);
		}

		// last state 정보 응답
		private int Res_GetLastEnvironment(RequestObj ResObj)
		{
			// The stored layout is only applied when the user has chosen to keep the last
			// environment. In every case the response is still passed on.
			if (m_DataCenter.SysInfo != null && m_DataCenter.SysInfo.m_bKeepLastEnvironment == true)
			{		
				if (ResObj.m_lstData != null)
				{
					// The last list entry carries the viewer device type, not a monitor, so it is
					// excluded from the count; an empty list gives a count of 0.
					int nMultiMonCnt = Math.Max(ResObj.m_lstData.Count - 1, 0); // 멀티모니터 수량, 마지막 정보는 뷰어 장치 타입을 위해 예외처리함

					// m_nParam is overwritten with the free viewer slots, MAX_SHOW_VIEWER_CNT
					// minus the viewer-type managers already open.
					ResObj.m_nParam = (int)DEF_VALUE.MAX_SHOW_VIEWER_CNT - GetViewManCount();

					// Takes the smaller of the two values. For example, 4 stored entries give 3
					// monitors; if only 2 slots are free, m_nCurMultiMonCnt becomes 2.
					m_nCurMultiMonCnt = (uint)(nMultiMonCnt < ResObj.m_nParam ? nMultiMonCnt : ResObj.m_nParam);
				}
			}
			return OnResponseEx(ResObj);
		}

		//로그인
		private int Req_LogIn(RequestObj ReqObj)
		{
			// A second login while already logged in is answered at once with ALREADY_LOGIN and
			// goes no further.
			if(m_nStatus == SERVICE_STATUS.LOGINED)
			{
				ReqObj.m_nResCode = RES_CODE.ALREADY_LOGIN;
				return OnResponse(ReqObj);
			}

			// With no viewer-type manager open, no media agent can still be in use, so all of them
			// are removed before logging in.
			if (GetViewManCount() == 0)
			{
				m_MedProvider.DeleteMediaAgentAll();
			}

			// the VMD logs in at the SM through its data manager
			if (CommUtil.GetModelType() == MODEL_TYPE.MODEL_VMD)
				return RequestEx(ref ReqObj, MAN_TYPE.MAN_DATA);
			return RequestEx(ref ReqObj, MAN_TYPE.STORE);
		}

		int Res_LogIn(RequestObj ResObj)
		{
			// On failure the listed models return the failure to the view manager. Any other model
			// closes the program through m_deleClose. Either way the failure code is returned.
			if (ResObj.m_nResCode != RES_CODE.SUCCESS)
			{
				switch (CommUtil.GetModelType())
				{
					case MODEL_TYPE.DESKTOP_CMS_V3:
					case MODEL_TYPE.POLICE_CMS:
					case MODEL_TYPE.APPLIANCE_EVENTOVER_V1:
					case MODEL_TYPE.APPLIANCE_EVENTOVER_NHP:
					case MODEL_TYPE.MODEL_VMD:      // the view manager retries the login
						OnResponseEx(ResObj);
						break;
					default:
						m_deleClose.Invoke();
						break;
				}
				return (int)ResObj.m_nResCode;
			}

			// The status becomes LOGINED only on success. Req_LogIn checks this status to reject a
			// repeated login.
			m_nStatus = SERVICE_STATUS.LOGINED;

			// The response's m_nParam carries the manager type to start with.
			m_nStartManType = (MAN_TYPE)ResObj.m_nParam;

			// LogInInfo entries carry the license state. Every other BaseConfig entry is stored in
			// the data center. If several User or UserGroup entries arrive, the last one sets the
			// stored Uuid.
			foreach(BaseObj bobj in ResObj.m_lstData)
			{
				if (bobj.GetType() == typeof(LogInInfo))
				{
					if (CommUtil.GetModelType() == MODEL_TYPE.DESKTOP_CMS
						|| CommUtil.GetModelType() == MODEL_TYPE.DESKTOP_CMS_V3)
					{
						// Log In에 대한 Response에 현재 License Feature 상태에 대한 Data가 존재함.
						LogInInfo licenseObj = bobj as LogInInfo;
						if (licenseObj != null)
						{
							// A license feature ID of 0 makes the license warning appear on the
							// desktop models.
							if (licenseObj.m_nLicenseFeatureID == 0)
							{
								LicenseMessageBoxEx(Language.GetInstance().GetText("IDS_CMS_WARNING"), Language.GetInstance().GetText("IDS_CMS_LICENSE_STATUS_FAIL"));
							}
						}
					}
				}
				else
				{
					BaseConfig bc = bobj as BaseConfig;
					if (bc != null)
					{
						if (bc.GetType() == typeof(User))
						{
							m_DataCenter.UserUuid = bc.Uuid;
						}
						else if (bc.GetType() == typeof(UserGroup))
						{
							m_DataCenter.UserGroupUuid = bc.Uuid;
						}
						m_DataCenter.AddConfig(ref bc); //저장해둠...일종의 덤프
					}
				}
			}

			// The VMD: the units read from the SM join the data center, the media manager takes its
			// gateways, the TS manager its transaction servers, and the agent starts with the SM's and the VMG's records (their SSL settings).
			if (CommUtil.GetModelType() == MODEL_TYPE.MODEL_VMD)
			{
				// The VMD model branches off here and returns before the desktop follow-up loads
				// below.
				AddVmdSiteTable(ResObj);
				// One ADD_OBJECT request collects every MediaGateway among the units, so the media
				// manager gets all gateways together.
				RequestObj GatewayReq = new RequestObj(REQ_TYPE.ADD_OBJECT, SUB_REQ_TYPE.MG_ALL);
				foreach (BaseObj bobj in ResObj.m_lstData)
				{
					BaseUnit unit = bobj as BaseUnit;
					if (unit == null)
						continue;
					m_DataCenter.AddChannel(ref unit);
					if (unit is MediaGateway)
						GatewayReq.m_lstData.Add(unit);
				}
				GatewayReq.m_nSeqID = GetNextSeqID();
				RequestEx(ref GatewayReq, MAN_TYPE.MAN_MEDIA);

				// the transaction servers register to the SM the VMD logged in at (the TS manager's ADD/MGMT)
				foreach (BaseObj ts in ResObj.m_lstData.FindAll(obj => obj is TransactionServer))
				{
					RequestObj TsReq = new RequestObj(REQ_TYPE.ADD, SUB_REQ_TYPE.MGMT);
					TsReq.m_lstData.Add(ts);
					TsReq.m_lstData.Add(ResObj.m_lstData.Find(obj => obj is SmAssignInfo));
					TsReq.m_nSeqID = GetNextSeqID();
					RequestEx(ref TsReq, MAN_TYPE.MAN_TS);
				}

				RequestObj StartReq = new RequestObj(REQ_TYPE.REQ_START_SERVER);
				StartReq.m_nResCode = ResObj.m_nResCode;
				// Only the ManagementServer and Vmg entries go to the agent. The login result code
				// is copied onto the start request.
				StartReq.m_lstData.AddRange(ResObj.m_lstData.FindAll(obj => obj is ManagementServer || obj is Vmg));
				StartReq.m_nSeqID = GetNextSeqID();
				RequestEx(ref StartReq, MAN_TYPE.MAN_VMD_AGENT);
				// the view manager learns of the login last: by then the agent answers a controller's VMD_LOGIN
				OnResponseEx(ResObj);
				return 0;
			}

			// DESKTOP_CMS_V3 does not get the login response here. Every other model shows its
			// main window at this point.
			if (CommUtil.GetModelType() != MODEL_TYPE.DESKTOP_CMS_V3)
			{
				//메인화면 띄우기
				OnResponseEx(ResObj);
			}

			// 해당 로그인 유저 그룹에 대하여 각 Manager 의 환경 설정 및 이벤트 설정 정보를 Storesman 으로부터 로드 함
			{
				// Only UserGroup entries are attached. SYSCONFIG loads each manager's settings for
				// those groups.
				RequestObj UserGroupLoadReq = new RequestObj(REQ_TYPE.LOG_IN, SUB_REQ_TYPE.EVENT_ENV_CONFIG);
				foreach (BaseObj obj in ResObj.m_lstData)
				{
					if (obj.GetType() == typeof(UserGroup))
					{
						UserGroupLoadReq.m_lstData.Add(obj);
					}
				}

				UserGroupLoadReq.m_nSeqID = CommUtil.GetNextSeqID();
				RequestEx(ref UserGroupLoadReq, MAN_TYPE.SYSCONFIG);
				// POLICE_CMS skips the merge of the local event table.
				if(CommUtil.GetModelType() != MODEL_TYPE.POLICE_CMS)
					Req_GetEventTable();
			}

			// 전체 Event Table 가져오기
			{
				// The full event table is also requested from STORE. Its answer comes back as a
				// separate response.
				RequestObj EvtTableReq = new RequestObj(REQ_TYPE.GET_EVENT_TABLE, SUB_REQ_TYPE.ALL);
				EvtTableReq.m_nSeqID = GetNextSeqID();
				RequestEx(ref EvtTableReq, MAN_TYPE.STORE);
			}
			return 0;
		}

		private int Req_LogOut(RequestObj ReqObj)
		{
			// Calls from other threads are marshalled to the UI thread with a blocking Invoke,
			// since this method closes forms and shows dialogs.
			if (InvokeRequired)
			{
				del_Req_LogOut del = new del_Req_LogOut(Req_LogOut);
				Invoke(del, new object[] { ReqObj });
				return 0;
			}

			RequestObj LogoutReq = new RequestObj(REQ_TYPE.LOG_OUT);
			// SYSCONFIG is told about the logout before any UI is closed.
			RequestEx(ref LogoutReq, MAN_TYPE.SYSCONFIG);

			// A parameter of 40 or 38 shows a restore-complete notice with different titles. The
			// result codes 4127 and 4138 each add their own warning.
			if (ReqObj.m_nParam == 40)
			{
				MessageBoxEx(Language.GetInstance().GetText("IDS_CMS_RESTORE"), Language.GetInstance().GetText("IDS_CMS_MSG_SUCCEED_RESTART2"));
			}
			else if (ReqObj.m_nParam == 38)
			{
				MessageBoxEx(Language.GetInstance().GetText("IDS_CMS_RESTORE_THE_DEFAULT"), Language.GetInstance().GetText("IDS_CMS_MSG_SUCCEED_RESTART2"));
			}

			if ((int)ReqObj.m_nResCode == 4127) //Reset warning
			{
				MessageBoxEx(Language.GetInstance().GetText("IDS_CMS_WARNING"), Language.GetInstance().GetText("IDS_CMS_LOGIN_AGAIN"));
			}
			if ((int)ReqObj.m_nResCode == 4138)
			{
				MessageBoxEx(Language.GetInstance().GetText("IDS_CMS_WARNING"), Language.GetInstance().GetText("IDS_CMS_LICENSE_CHANGE"));
			}
			
			// The status is set to LOGOUTED before STORE handles the logout request.
			m_nStatus = SERVICE_STATUS.LOGOUTED;
			RequestEx(ref ReqObj, MAN_TYPE.STORE);

			// Module 들의 Sink 연결을 전부 해제하기 전 Close 신호를 보냄 -> DB Map 목록을 지우기 위함
			if (CommUtil.GetModelType() == MODEL_TYPE.DESKTOP_CMS)
			{
				EventObj SysEvt = new EventObj(EVENT_TYPE.SYSTEM_CLEAR_NOTIFY);
				OnEventEx(SysEvt, new List<MAN_TYPE>() { MAN_TYPE.EVENT, MAN_TYPE.VIEWER, MAN_TYPE.PLAYER, MAN_TYPE.MULTIMONITOR, MAN_TYPE.SETTING, MAN_TYPE.TTRANSACTION });
			}

			// The caller gets its answer before the manager forms are closed below.
			OnResponse(ReqObj);

			//UI Close
			foreach (IManInputSink fmInputSink in GetInputSinkList())
			{
				BaseFormMan mng = fmInputSink.DestMan as BaseFormMan;
				if (mng == null)
					continue;
				switch (mng.ManType)
				{
					case MAN_TYPE.PLAYER:
					case MAN_TYPE.VIEWER:
					case MAN_TYPE.MULTIPLEX:
					case MAN_TYPE.TIMESEARCH:
					case MAN_TYPE.SETTING:
					case MAN_TYPE.RECEPTIONIST:
					case MAN_TYPE.AGENT_STATUS_MONITOR:
					case MAN_TYPE.SURVEILLANCE:
					case MAN_TYPE.POPUP_VMS:
						((Form)mng).Close();
						DeleteInputSink(mng.ManType);
						break;
					case MAN_TYPE.DOCKEXTERNAL:
						((Form)mng).Close();
						// 메인화면창도 닫음
						((System.ComponentModel.Component)m_DockingMainWindowPanel).Dispose();
						m_DockingMainWindowPanel = null;
						DeleteInputSink(mng.ManType);
						break;
				}
			}

			//환경설정초기화
			m_DataCenter.Clear();
			// The local DB is reloaded after clearing, so the data center again holds the settings
			// that applied before login.
			LoadLocalDB();

			// The multi-monitor count is reset to 0 for the next session.
			m_nCurMultiMonCnt = 0;

			RequestObj EvtObj = new RequestObj(REQ_TYPE.LOG_OUT);
			// The requesting manager and STORE are left out of this logout notice.
			NotifyRequestWithoutOwner(EvtObj, ReqObj.PeekLastManType(), MAN_TYPE.STORE);

			if (CommUtil.GetModelType() == MODEL_TYPE.DESKTOP_CMS)
			{
				// DESKTOP_CMS goes straight back to the login flow with a fresh LOG_IN request.
				RequestObj req = new RequestObj(REQ_TYPE.LOG_IN);
				Req_LogIn(req);
			}

			return 0;
		}

		/// <summary>
		/// STORE fills EvtTableReq in place during the call. A nonzero result is returned
		/// unchanged. An empty answer, or one whose first item is not an EventTable, gives
		/// NOT_FOUND_EVENT_TABLE.
		/// </summary>
		private int Req_GetEventTable()
		{
			RequestObj EvtTableReq = new RequestObj(REQ_TYPE.GET_ALL_EVENT_CONFIG);
			int nResult = 0;
			nResult = RequestEx(ref EvtTableReq, MAN_TYPE.STORE);
			if (nResult != 0)
				return nResult;

			if (EvtTableReq.m_lstData.Count <= 0 || EvtTableReq.m_lstData[0].GetType() != typeof(EventTable))
				return (int)RES_CODE.NOT_FOUND_EVENT_TABLE;

			foreach (EventInfo eventInfo in ((EventTable)EvtTableReq.m_lstData[0]).GetList())
			{
				// Log types not yet known are added. Known ones are updated with the stored use
				// type, priority, color, name and description.
				if (m_DataCenter.EvtTable.Get(eventInfo.m_nLogType) == null)
				{
					m_DataCenter.EvtTable.Add(
						eventInfo.m_nLogType,
						eventInfo.m_nUnitType,
						eventInfo.m_nUseType,
						eventInfo.m_nPriority,
						eventInfo.m_Color,
						eventInfo.m_strName,
						eventInfo.m_strDescription,
						false,
						eventInfo.m_strExtKey,
						eventInfo.m_bEventAction,
						eventInfo.m_bExternal,
						eventInfo.m_bExternal);
				}
				else
				{
					// An empty stored description marks the entry as default. The table's built-in
					// default description is then used instead.
					eventInfo.m_bDefaultDescription = (eventInfo.m_strDescription.Length > 0 ? false : true);
					m_DataCenter.EvtTable.Update(eventInfo.m_nLogType, eventInfo.m_nUseType, eventInfo.m_nPriority, eventInfo.m_Color, eventInfo.m_strName, (eventInfo.m_bDefaultDescription ? m_DataCenter.EvtTable.GetDefaultEventDescription(eventInfo.m_nLogType) : eventInfo.m_strDescription), eventInfo.m_bDefaultDescription, eventInfo.m_strExtKey);
				}
			}

			// Refreshes the language of the merged entries so names and descriptions follow the
			// current UI language.
			m_DataCenter.EvtTable.RefreshLanguage();

			return nResult;
		}

		private int Req_UILock(RequestObj ReqObj)
		{
			EventObj evt = new EventObj(EVENT_TYPE.UI_LOCK);
			// Every manager except the requesting one gets the UI_LOCK event.
			NotifyEventWithoutOwner(evt, ReqObj.PeekLastManType(), MAN_TYPE.NONE);

			OnResponse(ReqObj);

			// A parameter of 0 sets the status to IDLE and immediately sends an unlock request
			// with the same sub-command. Any other value puts the service in DEMON status.
			if (ReqObj.m_nParam == 0) //manually
			{
				m_nStatus = SERVICE_STATUS.IDLE;

				RequestObj UnlockReq = new RequestObj(REQ_TYPE.UI_UNLOCK);
				UnlockReq.m_nSubCommand = ReqObj.m_nSubCommand;
				Req_UIUnlock(UnlockReq);
			}
			else
			{
				m_nStatus = SERVICE_STATUS.DEMON;
			}
			return 0;
		}

		private int Req_UIUnlock(RequestObj ReqObj)
		{
			// When called off the UI thread, the request goes to STORE with screen ID 0 instead of
			// looking up the active monitor.
			if (InvokeRequired)
			{
				uint nScreenID = 0;
				ReqObj.m_nScreenID = nScreenID;
				int nResult = 0;
				nResult = RequestEx(ref ReqObj, MAN_TYPE.STORE);
				ReqObj.m_nScreenID = 0;
				return nResult;
			}

			uint nMonitorID = 0;
			IManInputSink fmInputSink = null;
			BaseFormMan manActiveMan = null;

			// The first open manager wins, checked in the order VIEWER, TIMESEARCH, PLAYER,
			// MULTIPLEX, SURVEILLANCE. Its form decides which monitor the unlock dialog appears
			// on.
			if ((fmInputSink = GetInputSink(MAN_TYPE.VIEWER)) != null 
				|| (fmInputSink = GetInputSink(MAN_TYPE.TIMESEARCH)) != null
				|| (fmInputSink = GetInputSink(MAN_TYPE.PLAYER)) != null
				|| (fmInputSink = GetInputSink(MAN_TYPE.MULTIPLEX)) != null
				|| (fmInputSink = GetInputSink(MAN_TYPE.SURVEILLANCE)) != null)
			{
				manActiveMan = fmInputSink.DestMan as BaseFormMan;
			}

			// When no such manager is open, the system manager's own form is used.
			Screen fmCurScreen = Screen.FromControl((Control)(manActiveMan != null ? manActiveMan : this));
			// Monitors are numbered from 1 in Screen.AllScreens order. A form on the second screen
			// gives ID 2. If no X position matches, the ID equals the number of screens.
			foreach (Screen fmScreen in Screen.AllScreens)
			{
				nMonitorID++;

				if (fmScreen.Bounds.X == fmCurScreen.Bounds.X)
					break;		//Active Monitor
			}
			
			ReqObj.m_nScreenID = nMonitorID;
			int nRes = 0;
			nRes = RequestEx(ref ReqObj, MAN_TYPE.STORE);
			// The screen ID is cleared after the call, so it does not stick to the reused request.
			ReqObj.m_nScreenID = 0;
			return nRes;
		}

		//UI Lock
		int Res_UIlock(RequestObj ResObj)
		{
			// The response is passed on before the status changes to IDLE and UI_LOCK is broadcast
			// to the other managers.
			OnResponseEx(ResObj);
				
			m_nStatus = SERVICE_STATUS.IDLE;

			EventObj evt = new EventObj(EVENT_TYPE.UI_LOCK);

			NotifyEventWithoutOwner(evt, ResObj.PeekLastManType(), MAN_TYPE.NONE);

			return 0;
		}

		//UI Unlock
		private int Res_UIUnlock(RequestObj ResObj)
		{
			// Result code 4101 starts a full logout instead of answering the unlock.
			if ((int)ResObj.m_nResCode == 4101) //unlock wrong password
			{
				RequestObj LogoutReq = new RequestObj();
				LogoutReq.m_nCommand = REQ_TYPE.LOG_OUT;
				Req_LogOut(LogoutReq);
			}
			else
			{
				OnResponseEx(ResObj);
				// A successful unlock restores LOGINED and sends UI_UNLOCK to every manager except
				// the requester.
				m_nStatus = SERVICE_STATUS.LOGINED;
				EventObj evt = new EventObj(EVENT_TYPE.UI_UNLOCK);
				NotifyEventWithoutOwner(evt, ResObj.PeekLastManType(), MAN_TYPE.NONE);
			}
			return 0;
		}

		private int Req_MultiMonitor(RequestObj ReqObj)
		{
			// 멀티 모니터 상태 전환
			if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.VIEWER_MULTI_MONITOR
				|| ReqObj.m_nSubCommand == SUB_REQ_TYPE.MAIN_VIEWER_MULTI_MONITOR )
			{
				// The previous count is kept so it can be restored if the new count would exceed
				// the viewer limit.
				uint nLastMonitorCnt = m_nCurMultiMonCnt;
				EventObj evt = new EventObj(EVENT_TYPE.SYSTEM_EVENT_MULTI_MONITOR, SUB_EVENT_TYPE.NONE);
				evt.m_nParam = ReqObj.m_nParam;
 				evt.m_nParam2 = (int)ReqObj.m_nScreenID;

 				if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.VIEWER_MULTI_MONITOR)
    					evt.m_nSubCommand = (SUB_EVENT_TYPE)gc_event_sub_type.EVENT_MAIN_VIEWER_MULTI_MONITOR_CLICK;
    				else
    					evt.m_nSubCommand = (SUB_EVENT_TYPE)gc_event_sub_type.EVENT_MAIN_VIEWER_MULTI_MONITOR_BTN;

				//Overflow handle
				if (ReqObj.m_nParam < 0)
				{
					m_nCurMultiMonCnt--;
					ReqObj.m_nResCode = RES_CODE.SUCCESS;
				}
				else if (ReqObj.m_nParam == 0)
				{
					m_nCurMultiMonCnt = 0;
					evt.m_nResCode = RES_CODE.SUCCESS;
				}
				else
				{
					m_nCurMultiMonCnt = (uint)ReqObj.m_nParam;
				}

				// On a failed check the previous count is restored and the event carries it back
				// to MULTIMONITOR. LOG_SENDER_MAX is set when no viewer slot is left.
				if (!CheckViewerCnt(m_nCurMultiMonCnt))
				{
					evt.m_nParam = (int)DEF_VALUE.MAX_SHOW_VIEWER_CNT - GetViewManCount();

					if (evt.m_nParam == 0)
					{
						evt.m_nResCode = RES_CODE.LOG_SENDER_MAX;
					}

					m_nCurMultiMonCnt = nLastMonitorCnt;
					evt.m_nParam = (int)nLastMonitorCnt;

					OnEventEx(evt, new List<MAN_TYPE>() { MAN_TYPE.MULTIMONITOR });
					return 0;
				}

				ReqObj.m_nResCode = RES_CODE.SUCCESS;

				OnEventEx(evt, new List<MAN_TYPE>() { MAN_TYPE.MULTIMONITOR });
			}
			// 멀티 모니터 정상 진입에 대한 신호 수신
			else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.VIEWER_MULTI_MONITOR_ENTER)
			{
				EventObj evt = new EventObj(EVENT_TYPE.SYSTEM_EVENT_MULTI_MONITOR, (SUB_EVENT_TYPE)(gc_event_sub_type.EVENT_MAIN_VIEWER_MULTI_MONITOR_ENTER));
				// The ENTER and CLOSE sub-commands pass only the first data item on, so they need
				// at least one.
				evt.m_lstData.Add(ReqObj.m_lstData[0]);

				OnEventEx(evt, new List<MAN_TYPE>() { MAN_TYPE.VIEWER, MAN_TYPE.MULTIPLEX });
			}
			// 멀티 모니터 정상 진입에 대한 신호 수신
			else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.MAIN_VIEWER_MULTI_MONITOR_ENTER)
			{
				EventObj evt = new EventObj(EVENT_TYPE.SYSTEM_EVENT_MULTI_MONITOR, (SUB_EVENT_TYPE)(gc_event_sub_type.EVENT_MAIN_VIEWER_MULTI_MONITOR_BTN_ENTER));
				evt.m_lstData.Add(ReqObj.m_lstData[0]);

				OnEventEx(evt, new List<MAN_TYPE>() { MAN_TYPE.VIEWER });
			}
			// 멀티 모니터 전체 닫기에 대한 신호 수신
			else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.VIEWER_MULTI_MONITOR_CLOSE)
			{
				EventObj evt = new EventObj(EVENT_TYPE.SYSTEM_EVENT_MULTI_MONITOR, (SUB_EVENT_TYPE)(gc_event_sub_type.EVENT_MAIN_VIEWER_MULTI_MONITOR_EXIT));
				evt.m_lstData.Add(ReqObj.m_lstData[0]);

				OnEventEx(evt, new List<MAN_TYPE>() { MAN_TYPE.VIEWER, MAN_TYPE.MULTIPLEX });
			}

			return 0;
		}

		private int Req_VmgPlaybackCamera( ref RequestObj ReqObj )
		{
			// The first data item must be a VmgCameraItem.
			CommonLib.SVM.VmgCameraItem tItem = (CommonLib.SVM.VmgCameraItem)ReqObj.m_lstData[0];

			uint nPlaybackMID = tItem.m_CameraItem.m_nPlaybackMediaID;

			// VMG 모듈 서비스는 vmgIndex가 가변적이므로, 
			// Sync를 위해 MainPlayer의 조회 카메라 vmgIndex를 Player vmgIndex로 변경 보냄.
			MediaAgent med = null;
			// If no media agent matches the playback media ID, the request is dropped and 0 is
			// returned.
			if ( ( med = m_MedProvider.GetMediaAgentWithMediaID( nPlaybackMID ) ) == null )
				return 0;

			// The camera's playback media ID is replaced by the agent's MID before RECORDERAGENT
			// gets the request.
			tItem.m_CameraItem.m_nPlaybackMediaID = med.m_nAgentMID;
			
			return RequestEx(ref ReqObj, MAN_TYPE.RECORDERAGENT);
		}

		#endregion

		#region private Method
		private bool CheckMemory(RequestObj ReqObj)
		{
			if(CommUtil.CheckMemory(false) == false)
			{
				// The warning appears on the screen of the manager that sent the request, through
				// SingletoneDialog, keyed as ERR_SYSTEM_MEMORY_FULL.
				IManInputSink fmInputSink = GetInputSink(ReqObj.PeekLastManType());
				BaseFormMan fmManager = null;
				if ((fmManager = fmInputSink.DestMan as BaseFormMan) != null)
				{
					Screen fmCurScreen = Screen.FromControl((Control)fmManager);
					OneBtnForm SysMemFullMsgForm = new OneBtnForm(Language.GetInstance().GetText("IDS_CMS_WARNING"), MSG_IMAGE_TYPE.IMAGE_INFO, fmCurScreen);
					// The resource text holds a literal backslash-n, which is turned into a real
					// line break here.
					SysMemFullMsgForm.MessageText = Language.GetInstance().GetText("IDS_CMS_SYSTEM_MEMORY_FULL_WARNING").Replace("\\n", "\n");
					SingletoneDialog.Instance.Show(ref SysMemFullMsgForm, "ERR_SYSTEM_MEMORY_FULL");
				}
				return false;
			}
			return true;
		}

		private delegate void del_MessageBoxEx(string strTitle, string strMessage);
		/// <summary>
		/// Marshals to the UI thread when needed, then shows a modal one-button dialog on this
		/// form's screen.
		/// </summary>
		private void MessageBoxEx(string strTitle, string strMessage)
		{
			if (InvokeRequired)
			{
				del_MessageBoxEx del = new del_MessageBoxEx(MessageBoxEx);
				Invoke(del, new object[] { strTitle, strMessage});
				return;
			}
			OneBtnForm frm = new OneBtnForm(strTitle, MSG_IMAGE_TYPE.IMAGE_INFO, Screen.FromControl(this));	
			frm.MessageText = strMessage;
			frm.ShowDialog();
		}
		
		// Pass Validation Result Code 0
		private delegate void del_LicenseMessageBoxEx(string strTitle, string strMessage);
		/// <summary>
		/// Shows LicenseWarningForm modally on this form's screen. Calls from other threads are
		/// marshalled the same way as in MessageBoxEx.
		/// </summary>
		private void LicenseMessageBoxEx(string strTitle, string strMessage)
		{
			if (InvokeRequired)
			{
				del_LicenseMessageBoxEx del = new del_LicenseMessageBoxEx(LicenseMessageBoxEx);
				Invoke(del, new object[] { strTitle, strMessage });
				return;
			}
			LicenseWarningForm frm = new LicenseWarningForm(strTitle, MSG_IMAGE_TYPE.IMAGE_INFO, Screen.FromControl(this), 0);
			frm.ShowDialog();
		}

		/// <summary>
		/// Counts which of six manager types currently have an input sink, so the result ranges
		/// from 0 to 6.
		/// </summary>
		private int GetViewManCount()
		{
			int nViewerCount = 0;

			if (GetInputSink(MAN_TYPE.PLAYER) != null)
				nViewerCount++;
			
			if (GetInputSink(MAN_TYPE.VIEWER) != null)
				nViewerCount++;

			if (GetInputSink(MAN_TYPE.TIMESEARCH) != null)
				nViewerCount++;

			if (GetInputSink(MAN_TYPE.MULTIPLEX) != null)
				nViewerCount++;

			if (GetInputSink(MAN_TYPE.SURVEILLANCE) != null)
				nViewerCount++;

			if (GetInputSink(MAN_TYPE.POPUP_VMS) != null)
				nViewerCount++;

			return nViewerCount;
		}

		private bool CheckViewerCnt(uint nNewViewerCnt)
		{
			// For example, 3 open viewers plus 2 new monitors are compared with
			// MAX_SHOW_VIEWER_CNT. If the sum is over the limit, a warning is shown and false is
			// returned.
			if (GetViewManCount() + nNewViewerCnt > DEF_VALUE.MAX_SHOW_VIEWER_CNT)
			{
				MessageBoxEx(Language.GetInstance().GetText("IDS_CMS_WARNING"), Language.GetInstance().GetText("IDS_CMS_VIEWER_LIMIT_MSG").Replace("\\n", "\n"));
				return false;
			}
			return true;
		}
		#endregion
	}
}
