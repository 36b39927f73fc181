/*
 * Runs the VMM main window. After a login it hosts one management page at a time in ContentGrid,
 * turns server events and request responses into lines in the log view, keeps the wall and
 * wall-mode combos in the top bar in step with the server, and forwards most data to the shared
 * data center. Events and responses arrive through the system manager and may come from other
 * threads; the event handlers re-post themselves to the UI thread. The log pass always runs before
 * the data center is updated, so names of deleted objects can still be looked up. Sessions follow
 * a loop: LogIn shows a modal login dialog and sends the login request, and each forced logout,
 * server restart or failed login tears the session down and calls LogIn again. isSMDisconnected,
 * isLoggingNow and dicLastWallInfo carry state across these paths, and the DEBUG symbol defined
 * here keeps the Debug.WriteLine calls compiled in every build.
 */
#define DEBUG
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using FarPoint.Win.Spread;
using DllDataMan;
using CommonLib;
using CommonLib.Control;
using CommonLib.Channels;
using LogLib;
using VMM.View;
using VMM.Model;
using Unity;
using System.Threading;
using System.Windows.Input;
using System.ComponentModel;
using Microsoft.Win32;


namespace VMM
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Both services are resolved from App.UnityContainer in the constructor. The data center
        /// is the shared cache that every name lookup below reads and that events and responses are
        /// forwarded into. The system manager sends the requests and raises EvtOnEvent and
        /// EvtOnResponse.
        /// </summary>
        private readonly IDataCenter dataCenter;
        private readonly ISystemManager systemManager;
        private bool InvokeRequired;

        /// <summary>
        /// Static lock held by Event_AddObject and Event_UpdateObject for the whole of their loops,
        /// so two add or update log passes never interleave their lines. Because it is static,
        /// every MainWindow instance shares it.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Set to true when a session is ended from an event: a logout from another server, a
        /// password change, or a server disconnect. LogIn clears it once the login dialog returns.
        /// While it is true, further server-disconnect events are ignored, so a burst of them tears
        /// the session down only once.
        /// </summary>
        private static bool isSMDisconnected = false;

        /// <summary>
        /// Registry value paths, all relative to the SVM(VMM) key, exposed as public constants.
        /// This file itself reads only the Language, SMAddress, SMPort, SMSelectedType and
        /// MaxLogCnt values, each through a literal path.
        /// </summary>
        public static readonly string REG_MAXWALLCNT = @"SVM(VMM)\MaxWallCnt";
        public static readonly string REG_MAXMONTCNT = @"SVM(VMM)\MaxMontCnt";
        public static readonly string REG_MAXWLCNT = @"SVM(VMM)\MaxWLCnt";
        public static readonly string REG_MAXWLSEQCNT = @"SVM(VMM)\MaxWLSeqCnt";
        public static readonly string REG_MAXWALLSPOTCNT = @"SVM(VMM)\MaxWallSpotCnt";
        public static readonly string REG_MAXVMGCNT = @"SVM(VMM)\MaxVMGCnt";
        public static readonly string REG_HIDEMONTSPOT = @"SVM(VMM)\HideMontSpot";
        public static readonly string REG_USEMATRIXWALL = @"SVM(VMM)\UseMatrixWall";
		public static readonly string REG_USEVMD = @"SVM(VMM)\UseVMD";

        //Datamanager
        protected DllDataMan.DataMan m_DataMan = null; //DataMan

		public static readonly int DEFAULT_MAXWALL_COUNT = 1;
		public static readonly int DEFAULT_MAXMONT_COUNT = 40;
		public static readonly int DEFAULT_MAXWL_COUNT = 15;
		public static readonly int DEFAULT_MAXWLSEQ_COUNT = 5;
		public static readonly int DEFAULT_MAXWALLSPOT_COUNT = 5;
		public static readonly int DEFAULT_MAXVMG_COUNT = 10;
		public static readonly int DEFAULT_HIDEMONTSPOT_VAL = 1;
		public static readonly int DEFAULT_USEMATRIXWALL = 0;
		public static readonly int DEFAULT_USEVMD = 0;

		/// <summary>
		/// Last known WallInfo for each wall, keyed by wall Uuid. Save-setting responses seed
		/// entries only for walls not yet present, and Evt_WallModeChanged replaces the entry on
		/// every mode change. The previous entry decides whether a stop line is written and what
		/// that line names.
		/// </summary>
		private Dictionary<Guid, WallInfo> dicLastWallInfo = new Dictionary<Guid, WallInfo>();

        #region OnResponse
        /// <summary>
        /// Routes a response by command. Only REQ_SAVE_SETTING_INFO is passed to the data center;
        /// option responses and every other command are accepted without any action. The result is
        /// 0 in every case.
        /// </summary>
        private int OnResponse(RequestObj ResObj)
        {
            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.REQ_OPTION_RESPONSE:
                    {
                        // GetSetting 응답 처리
                        break;
                    }
                case REQ_TYPE.REQ_SAVE_SETTING_INFO:
                    {
						dataCenter.UpdateDataCenter(ResObj);
                        break;
                    }
				default:
					break;
            }

            return 0;
        }
        #endregion

        #region OnEvent
		/// <summary>
		/// Finds the wall combo entry whose wall Uuid equals Uuid and applies evtType to it. If no
		/// entry matches, nothing changes. Only the delete case changes the list: it first moves
		/// the selection off the wall being removed and then removes the entry.
		/// </summary>
		private void UpdateWallComboItem(EVENT_TYPE evtType, Guid Uuid)
		{
			WallComboItem delItem = null;
			foreach (WallComboItem wlItem in this.mainTopMenu.WallComboBox.Items)
			{
				if (Uuid == wlItem.wallDevice.Uuid)
				{
					delItem = wlItem;
					break;
				}
			}

			// An add for a wall that is already listed is left alone, so a repeated add cannot
			// create a second entry for the same wall.
			if (delItem != null)
			{
				if(evtType == CommonLib.EVENT_TYPE.EVT_NOTIFY_ADD)
				{
					// 삭제된 wall device 정보가 append 되네? 아마도 이벤트가 경쟁했겠지..
				}
				else if (evtType == CommonLib.EVENT_TYPE.EVT_NOTIFY_UPDATE)
				{
					// Stores the found entry back at its own index, so its position in the list
					// does not change.
					ucMainControlBar.WallComboItemCollection[ucMainControlBar.WallComboItemCollection.IndexOf(delItem)] = delItem;
				}
                else if (evtType == CommonLib.EVENT_TYPE.EVT_NOTIFY_DELETE)
				{
					// 현재 선택한 wall device
					if (mainTopMenu.WallComboBox.SelectedIndex < 0)
						return; // 강제 호출한 경우

					// Past the SelectedIndex check, a selection exists. Note that the early return
					// there also skips the removal at the end of this branch. The combo holds
					// WallComboItem entries, which this cast relies on.
					WallComboItem tempwallitem = (WallComboItem)mainTopMenu.WallComboBox.SelectedItem;

					// 현재 선택되어 있는 wall device 가 삭제된 경우
					if (tempwallitem.wallDevice.Uuid == delItem.wallDevice.Uuid)
					{
						//wallcomboitem에 다른 아이템이 남아 있으면
						if (ucMainControlBar.WallComboItemCollection.Count > 1)
						{
							// Selection moves to the first other wall before the deleted one is removed.
							// The change handler is called directly so the data center and the
							// last-wall-mode request follow the new selection.
							mainTopMenu.WallComboBox.SelectedItem = ucMainControlBar.WallComboItemCollection[ucMainControlBar.WallComboItemCollection[0] == delItem ? 1 : 0];
							// Example: with entries [A, B, C] and A both selected and deleted,
							// index 0 holds A, so B becomes selected. If B is the one deleted, A
							// at index 0 is chosen. The selection is set before Remove, so the
							// combo is not left pointing at the removed entry.
							mainTopMenu_SelectedItemChanged((WallComboItem)mainTopMenu.WallComboBox.SelectedItem);
						}
						else
						{
							// With the last wall gone, the selection is dropped and the left menu
							// jumps to the wall page of the new-registration group. Every
							// management page refuses to open without at least one wall.
							mainTopMenu.WallComboBox.SelectedItem = -1;
							mainMenu.RegistrationNew.IsSelected = true;
							mainMenu.Registration_WallNew.IsSelected = true;
						}
					}

					// combo box - remove item
					ucMainControlBar.WallComboItemCollection.Remove(delItem);
				}
			}
		}
        // 이벤트 왔을 때 Response, DataCenter 업데이트 부분 고치거나 캐시해둘 필요가 생길 수도 있음.
        // delete 한 것 다시 왔을 경우 이 부분 고려해야할 듯.
        private int OnEvent(EventObj EvtObj)
        {
            // Handles one server event on the UI thread in three stages. First, session-ending
            // cases tear the session down and return. Next, add, update and delete events adjust
            // the wall and wall-mode combos. Last, the listed event kinds are forwarded to the
            // data center. A call from another thread is re-posted to the dispatcher and returns 0
            // at once.
            if(this.Dispatcher.Thread == Thread.CurrentThread)
            {
                CommonLib.Language lang = CommonLib.Language.GetInstance();
				// A logout from another server ends this session only when it is for the account
				// signed in here, that is, when the event Uuid equals the stored login Uuid. The
				// same event for another account falls through to the generic handling below.
				if (EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_DELETE && EvtObj.m_nSubCommand == SUB_EVENT_TYPE.FIELD_LOGOUT_AT_OTHER_SERVER)
				{
                    if (m_LoginInformation.Uuid == EvtObj.Uuid)
                    {
                        isSMDisconnected = true;
						// The alert is modal, so the teardown waits until the user dismisses it.
						// The teardown always runs in this order: server logout, release, clear
						// the log view, hide the window, show the login dialog. LogIn does not
						// return until that dialog closes, and the dialog's loop keeps dispatching
						// queued events in the meantime.
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText(LANG_SVM.IDS_SVM_MSG_NOMORE_USE_ID), this);
						systemManager.SVMC_ServerLogout();
						systemManager.SVM_Release();
						ucLogView.ClearLog();
						Hide();
						LogIn();
						// Returning here keeps the event away from the data center forwarding at
						// the end of the method.
						return 0;
					}
				}
				else if (EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_UPDATE && EvtObj.m_nSubCommand == SUB_EVENT_TYPE.FIELD_CHANGED_USERPW_AT_OTHER_SERVER)
				{
					// Same account match as above: a password change for a different user does not
					// end this session.
					if (m_LoginInformation.Uuid == EvtObj.Uuid)
					{
                        isSMDisconnected = true;
                        LogManager.OutputDebugString("MainWindow.OnEvent()-USER ID변경 이벤트로 인한 종료");
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText(LANG_SVM.IDS_SVM_MSG_ERROR_CHANGED_USERPW), this);
						systemManager.SVMC_ServerLogout();
						systemManager.SVM_Release();
						ucLogView.ClearLog();
						Hide();
						LogIn();
						return 0;
					}
				}
                // 서버가 내려가는 경우와 재시작하는 경우의 이벤트 처리분리
				else if ((EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_COMM_STATE && EvtObj.m_nSubCommand == SUB_EVENT_TYPE.E_SUB_EVT_CONNECT_RESTART) ||
                        (EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_COMM_STATE && EvtObj.m_nSubCommand == SUB_EVENT_TYPE.E_SUB_EVT_CONNECTED_PM))
                {                        
                    // A server restart or reconnect ends the session without any account match and
                    // sends the operator back to the login dialog. This branch neither checks nor
                    // sets isSMDisconnected.
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText(LANG_SVM.IDS_SVM_MSG_SUCCEED_RESTART), this);
                    systemManager.SVMC_ServerLogout();
                    systemManager.SVM_Release();
                    ucLogView.ClearLog();
                    Hide();
                    LogIn();
                    return 0;
                }                                  
                else if (EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_SERVER_STATE && EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_SERVER_INFO_DISCONNECTED)
                {
					// Only the first disconnect event of a session runs the teardown, because
					// isSMDisconnected stays true until LogIn's dialog returns. The event returns
					// 0 whether or not the teardown ran, so it never reaches the data center.
					if (!isSMDisconnected)
					{
                        LogManager.OutputDebugString("MainWindow.OnEvent()-SM Disconnect 이벤트로 인한 종료");
						// isLoggingNow is true while a login dialog is open, for example one
						// opened by a restart teardown, which leaves isSMDisconnected false. In
						// that case the alert is skipped but the teardown still runs.
						if (!isLoggingNow)
						{
							popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText(LANG_SVM.IDS_CMS_MSG_SERVER_CHECK_ERROR), this);
						}
						// The flag is raised before the logout so that a disconnect event
						// dispatched during the nested login dialog is dropped by the check above.
						isSMDisconnected = true;
						Thread.Sleep(1);
						systemManager.SVMC_ServerLogout();
						systemManager.SVM_Release();
						ucLogView.ClearLog();
						Hide();
						LogIn();
					}
					return 0;
					
                }
				else if (EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_UPDATE && EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_LOGIN_NDF)
				{
					// Requires a UserGroup as the first data item. The session ends only when bit
					// 0x08000000 is clear in that group's permissions and the group is the one
					// this user belongs to. A change to another group, or one that keeps the bit
					// set, continues to the generic handling.
					if (EvtObj.m_lstData.Count > 0 && EvtObj.m_lstData[0] as UserGroup != null)
					{
						UserGroup usergroup = EvtObj.m_lstData[0] as UserGroup;
						if (((int)usergroup.m_nPermission & 0x08000000) == 0 &&
							usergroup.Uuid == systemManager.SVMC_GetUserGroupUID())
						{
							popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText(LANG_SVM.IDS_SVM_MSG_ERROR_NOAUTHORITY_VIDEOWALL), this);
							systemManager.SVMC_ServerLogout();
							systemManager.SVM_Release();
							ucLogView.ClearLog();
							Hide();
							LogIn();
							return 0;
						}
					}
				}
				else if (EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_COMM_STATE && EvtObj.m_nResCode == RES_CODE.RESULT_DISCONNECT_BY_SVMGATEWAY)
				{
                    // A communication-state event carrying the gateway disconnect result code is
                    // handled like a restart: alert, full teardown, then the login dialog.
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText(LANG_SVM.IDS_SVM_MSG_SUCCEED_RESTART), this);
					systemManager.SVMC_ServerLogout();
					systemManager.SVM_Release();
					ucLogView.ClearLog();
					Hide();
					LogIn();
					return 0;
				}
				
				// From here on the session is still alive. New layouts, sequences and spots are
				// added to the wall-mode combo only when they belong to the wall currently
				// selected in the top bar. Items for other walls reach only the data center,
				// through the forwarding below.
				if (EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_ADD)
				{
					if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_ADD_SESSION_LAYOUT)
					{
						// The exact-type test means a subclass of WallLayout would not be added.
						// An empty data list skips the event.
						if (EvtObj.m_lstData.Count > 0 && EvtObj.m_lstData[0].GetType() == typeof(WallLayout))
						{
							WallLayout addItem = EvtObj.m_lstData[0] as WallLayout;

							if (addItem != null)
							{
								WallComboItem wlItem = this.mainTopMenu.GetSelectedWallItem() as WallComboItem;

								// The item's m_WallUuid must equal the selected wall's Uuid. With
								// no wall selected, nothing is added.
								if (addItem != null && wlItem != null && wlItem.wallDevice != null && wlItem.wallDevice.Uuid == addItem.m_WallUuid)
									ucMainControlBar.WallModeComboItemCollection.Add(new WallModeComboItem(addItem));
							}
						}
					}
					else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_ADD_SESSION_SEQUENCE)
					{
						if (EvtObj.m_lstData.Count > 0 && EvtObj.m_lstData[0].GetType() == typeof(WallSequence))
						{
							WallSequence addItem = EvtObj.m_lstData[0] as WallSequence;
							WallComboItem wlItem = this.mainTopMenu.GetSelectedWallItem() as WallComboItem;

							if (wlItem != null && wlItem.wallDevice != null && addItem != null && wlItem.wallDevice.Uuid == addItem.m_WallUuid)
								ucMainControlBar.WallModeComboItemCollection.Add(new WallModeComboItem(addItem));
						}
					}
					else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_ADD_SESSION_SPOT)
					{
						if (EvtObj.m_lstData.Count > 0 && EvtObj.m_lstData[0].GetType() == typeof(WallSpot))
						{
							WallSpot addItem = EvtObj.m_lstData[0] as WallSpot;
							WallComboItem wlItem = this.mainTopMenu.GetSelectedWallItem() as WallComboItem;

							if (wlItem != null && wlItem.wallDevice != null && addItem != null && wlItem.wallDevice.Uuid == addItem.m_WallUuid)
								ucMainControlBar.WallModeComboItemCollection.Add(new WallModeComboItem(addItem));
						}
					}
					else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_ADD_WALLDEVICE)
					{
						// This branch expects at least one data item. It appends the new wall to
						// the wall combo whatever is currently selected.
						VideoWall wall = EvtObj.m_lstData[0] as VideoWall;
						ucMainControlBar.WallComboItemCollection.Add(new WallComboItem(wall));
					}
				}
				else if (EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_UPDATE)
				{
					// Updates rewrite the matching combo entry in place. A temporary item is built
					// from the new config and its four fields are copied over, so the entry object
					// and its position are kept. The match uses the event Uuid, not a Uuid inside
					// the data.
					if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_UPDATE_SESSION_LAYOUT ||
						EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_UPDATE_SESSION_SEQUENCE ||
						EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_UPDATE_SESSION_SPOT)
					{
						if (EvtObj.m_lstData.Count > 0)
						{
							foreach (WallModeComboItem itm in ucMainControlBar.WallModeComboItemCollection)
							{
								WallModeComboItem item = itm;
								if (item.WallModeUuid == EvtObj.Uuid)
								{
									// The constructor of WallModeComboItem derives the mode type,
									// Uuid and text from the config, so the temporary item is a
									// convenient way to get all four values at once.
									WallModeComboItem tempitem = new WallModeComboItem(EvtObj.m_lstData[0] as BaseConfig);
									item.wallMode = tempitem.wallMode;
									item.WallModeUuid = tempitem.WallModeUuid;
									item.Text = tempitem.Text;
									item.wallModeType = tempitem.wallModeType;
									break;
								}
							}
						}
					}
				}
				else if (EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_DELETE)
				{

					if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_DELETE_SESSION_LAYOUT ||
						EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_DELETE_SESSION_SEQUENCE ||
						EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_DELETE_SESSION_SPOT)
					{
						// Removes the first combo entry whose Uuid matches. The loop breaks right
						// after Remove, because changing a collection while a foreach is walking
						// it makes the enumerator throw on its next step.
						foreach (WallModeComboItem itm in ucMainControlBar.WallModeComboItemCollection)
						{
							WallModeComboItem item = itm;
							if (item.WallModeUuid == EvtObj.Uuid)
							{
								ucMainControlBar.WallModeComboItemCollection.Remove(item);
								break;
							}
						}
					}
					else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_DELETE_WALLDEVICE)
					{
						// Wall device deletions go through UpdateWallComboItem, which moves the
						// selection before removing the entry.
						UpdateWallComboItem(CommonLib.EVENT_TYPE.EVT_NOTIFY_DELETE, EvtObj.Uuid);
					}
				}

				// Only these command kinds reach the data center. m_SysMan_EvtOnEvent calls
				// LogStatusBarManager before this method, and both re-post at the same dispatcher
				// priority in that order. The log handlers therefore see the data center as it was
				// before the event, so a delete line can still name the removed item.
				if (EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_ADD ||
					EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_DELETE ||
					EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_UPDATE ||
					EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_CONNECT ||
					EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_DISCONNECT ||
					EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_STATUS ||
					EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_VMS_ADD ||
					EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_VMS_UPDATE ||
					EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_VMS_DELETE ||
					EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_CONNECT_SERVERLIST ||
					EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_DEVICE_STATUS)
				{
					dataCenter.UpdateDataCenter(EvtObj);
				}

                GC.Collect();
            }
            else
            {
                // Queues the same event for the UI thread and returns without waiting for it. The
                // return value of the queued call is discarded.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DeleOnEvent(OnEvent), EvtObj);
            }

            return 0;
        }
        #endregion

        #region LogStatusBarManager
        /// <summary>
        /// Turns server events into log view lines. Like OnEvent, it runs on the UI thread and
        /// re-posts itself when called from another thread. Any exception is written to the debug
        /// log instead of reaching the caller, so OnEvent still runs after a failed log pass.
        /// </summary>
        private int LogStatusBarManager(EventObj EvtObj)
        {
            try
            {
                if(this.Dispatcher.Thread == Thread.CurrentThread)
                {
                    // Add, update and delete events go to the per-object writers. Wall-mode
                    // changes update the top bar and the last-mode map, and spot events build an
                    // event line. Connect and disconnect produce lines only for VMGs.
                    switch (EvtObj.m_nCommand)
                    {
                        case EVENT_TYPE.EVT_NOTIFY_ADD:
                            Event_AddObject(EvtObj);
                            break;
                        case EVENT_TYPE.EVT_NOTIFY_UPDATE:
                            Event_UpdateObject(EvtObj);
                            break;
                        case EVENT_TYPE.EVT_NOTIFY_DELETE:
                            Event_DeleteObject(EvtObj);
                            break;
                        case EVENT_TYPE.EVT_NOTIFY_VMS_WALLMODE:
                            Evt_WallModeChanged(EvtObj);
                            break;
                        case EVENT_TYPE.EVT_NOTIFY_SPOT_EVENT:
                            SetSpotEventLog(EvtObj);
                            break;
                        case EVENT_TYPE.EVT_NOTIFY_DISCONNECT:
                            {
                                CommonLib.Language lang = CommonLib.Language.GetInstance();
                                if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_CONNECT_VMG)
                                {
                                    // A disconnect carrying the temporary VMG session Uuid means a
                                    // registration attempt did not complete. It is logged as a
                                    // registration failure with placeholder columns and no lookup.
                                    if (EvtObj.Uuid == DEF_VALUE.TEMPORARY_SESSION_VMG_GUID)
                                    {
                                        WriteLog(lang.GetText(LANG_SVM.IDS_SVM_VMG), lang.GetText(LANG_SVM.IDS_SVM_DONTCARE), lang.GetText(LANG_SVM.IDS_SVM_ERROR_REGISTRATION_FAIL), lang.GetText(LANG_SVM.IDS_SVM_DONTCARE));
                                        return 0;
                                    }
                                    // Any other VMG disconnect is logged only if the VMG is still
                                    // in the data center, because its name fills the item column.
                                    Vmg vmg = dataCenter.SelectItem(CHANNEL_TYPE.USER_VMG, EvtObj.Uuid) as Vmg;
                                    if (vmg != null)
                                    {
                                        WriteLog(lang.GetText(LANG_SVM.IDS_SVM_VMG), vmg.Name, lang.GetText(LANG_SVM.IDS_SVM_MSG_DISCONNECTED), lang.GetText(LANG_SVM.IDS_SVM_DONTCARE));                                    
                                    }
                                }
                                break;
                            }
                        case EVENT_TYPE.EVT_NOTIFY_CONNECT:
                            {
                                CommonLib.Language lang = CommonLib.Language.GetInstance();
                                if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_NOTIFY_CONNECT_VMG)
                                {
                                    Vmg vmg = dataCenter.SelectItem(CHANNEL_TYPE.USER_VMG, EvtObj.Uuid) as Vmg;
                                    if (vmg != null)
                                        WriteLog(lang.GetText(LANG_SVM.IDS_SVM_VMG), vmg.Name, lang.GetText(LANG_SVM.IDS_SVM_MSG_CONNECTED), lang.GetText(LANG_SVM.IDS_SVM_DONTCARE));
                                }
                                break;
                            }
                        case EVENT_TYPE.EVT_NOTIFY_CONNECT_SERVERLIST:
                            {
                                CommonLib.Language language = CommonLib.Language.GetInstance();
                                // Each DeviceStatus is looked up by its own device type and Uuid.
                                // A wall or decoder that is found gets a connected or disconnected
                                // line, and a found object of any other type is skipped by
                                // continue. An object that is not found still reaches the
                                // temporary-session check below. Every element must be a
                                // DeviceStatus, or the cast throws and the catch ends the loop.
                                foreach (DeviceStatus status in EvtObj.m_lstData)
                                {
                                    BaseObj inDataCenterObj = dataCenter.SelectItem(status.m_nDeviceType, status.Uuid);
                                    if (inDataCenterObj != null)
                                    {
                                        string sConnectedState = language.GetText(LANG_SVM.IDS_SVM_MSG_CONNECTED);
                                        if (status.m_nConnected == CommonLib.ENTITY_STATUS.DISCONNECTED)
                                        {
                                            sConnectedState = language.GetText(LANG_SVM.IDS_SVM_MSG_DISCONNECTED);
                                        }

                                        if (status.m_nDeviceType == CHANNEL_TYPE.WALL_DEVICE)
                                        {
                                            VideoWall disconDecoder = inDataCenterObj as VideoWall;
                                            WriteLog(language.GetText(LANG_SVM.IDS_SVM_WALL), disconDecoder.Name, sConnectedState, language.GetText(LANG_SVM.IDS_SVM_DONTCARE));
                                        }
                                        else if (status.m_nDeviceType == CHANNEL_TYPE.USER_DEVICE)
                                        {
                                            DecoderServer disconDecoder = inDataCenterObj as DecoderServer;
                                            WriteLog(language.GetText(LANG_SVM.IDS_SVM_DECODER), disconDecoder.Name, sConnectedState, language.GetText(LANG_SVM.IDS_SVM_DONTCARE));
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }

                                    // This test uses the event's Uuid, not the status's. For a
                                    // temporary VMD session it therefore adds one failure line per
                                    // status that gets this far; for example, two statuses not in
                                    // the data center give two identical lines.
                                    if (EvtObj.Uuid == DEF_VALUE.TEMPORARY_SESSION_VMD_GUID ||
                                        EvtObj.Uuid == DEF_VALUE.TEMPORARY_SESSION_ZALNORO_GUID)
                                    {
                                        WriteLog(language.GetText(LANG_SVM.IDS_SVM_DECODER), language.GetText(LANG_SVM.IDS_SVM_DECODER), language.GetText(LANG_SVM.IDS_SVM_ERROR_REGISTRATION_FAIL), language.GetText(LANG_SVM.IDS_SVM_DONTCARE));
                                    }
                                }
                                break;
                            }
                        default:
                            break;
                    }
                }
                else
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DeleOnEvent(LogStatusBarManager), EvtObj);
                }
            }
            catch (Exception e)
            {
                LogLib.LogManager.OutputDebugString("MainWindow.LogStatusBarManager()-" + e.Message, LogLib.SUB_LOG_TYPE.LOG_ERROR);
            }
            
            return 0;
        }

        /// <summary>
        /// Turns responses into log lines and re-posts itself to the UI thread when needed.
        /// m_SysMan_EvtOnResponse calls it before forwarding the response to the data center, so
        /// delete responses can still resolve names. Unlike the event overload, this one has no
        /// exception handler.
        /// </summary>
        private int LogStatusBarManager(RequestObj ResObj)
        {
            if(this.Dispatcher.Thread == Thread.CurrentThread)
            {
                CommonLib.Language lang = CommonLib.Language.GetInstance();
                switch (ResObj.m_nCommand)
                {
                    case REQ_TYPE.REQ_SIGN_VMG_RESPONSE:
                        {
                            // A successful VMG sign-in writes nothing. Only an already-connected
                            // failure is logged, naming the address that was tried, with the
                            // reason in square brackets after the failure text.
                            if (ResObj.m_nResCode == RES_CODE.SUCCESS)
                            {
                                RegisterDevice regtype = ResObj.m_lstData[0] as RegisterDevice;
                                if (regtype != null)
                                {
                                }
                            }
                            else if (ResObj.m_nResCode == RES_CODE.REQUEST_FAIL_ALREADY_CONNECTED)
                            {
								RegisterDevice regtype = ResObj.m_lstData[0] as RegisterDevice;
								if (regtype != null)
									WriteLog(lang.GetText(LANG_SVM.IDS_SVM_VMG), regtype.m_strAddress, lang.GetText(LANG_SVM.IDS_SVM_MSG_CANNOT_SAVE_VMGINFO) + "[" + lang.GetText(LANG_SVM.IDS_SVM_MSG_ERR_CONNECTED_ANOTHER_SM) +"]", lang.GetText(LANG_SVM.IDS_SVM_DONTCARE));
                            }

                            break;
                        }
                    case REQ_TYPE.REQ_DELETE_OBJECT_RESPONSE:
                        {
                            Response_DeleteObject(ResObj);
                            break;
                        }
                    case REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE:
                        {
                            if (ResObj.m_nSubCommand == SUB_REQ_TYPE.REGISTER_SUB_DECODER_VMD)
                            {
                                // For VMD decoder registration, the IP is read from the decoder's
                                // network info and shown in the item column. Success writes
                                // nothing. The three known failure codes get a localized reason in
                                // brackets, and any other code is shown as its enum text inside
                                // the brackets.
                                DecoderServer decoder = ResObj.m_lstData[0] as DecoderServer;
                                string strIP = "";
                                UInt16 nPort = 0;
                                decoder.NetInfo.GetAddress(ADDRESS_TYPE.IP, out strIP, out nPort);

                                if (decoder != null)
                                {
                                    if (ResObj.m_nResCode == RES_CODE.SUCCESS)
                                    {

                                    }
                                    else if (ResObj.m_nResCode == RES_CODE.REQUEST_FAIL_ALREADY_CONNECTED)
                                    {
                                        WriteLog(lang.GetText(LANG_SVM.IDS_SVM_DECODER), strIP, lang.GetText(LANG_SVM.IDS_SVM_ERROR_REGISTRATION_FAIL) + "[" + lang.GetText(LANG_SVM.IDS_SVM_MSG_ERR_CONNECTED_ANOTHER_SM) + "]", lang.GetText(LANG_SVM.IDS_SVM_DONTCARE));
                                    }
                                    else if (ResObj.m_nResCode == RES_CODE.CS_CHECK_FAIL_RESULT_FALSE_PASSWORD)
                                    {
                                        WriteLog(lang.GetText(LANG_SVM.IDS_SVM_DECODER), strIP, lang.GetText(LANG_SVM.IDS_SVM_ERROR_REGISTRATION_FAIL) + "[" + lang.GetText(LANG_SVM.IDS_CMS_POP_NOTMATCH_PW) + "]", lang.GetText(LANG_SVM.IDS_SVM_DONTCARE));
                                    }
                                    else if (ResObj.m_nResCode == RES_CODE.CS_CHECK_FAIL_RESULT_NOT_EXIST_ACCOUNT)
                                    {
                                        WriteLog(lang.GetText(LANG_SVM.IDS_SVM_DECODER), strIP, lang.GetText(LANG_SVM.IDS_SVM_ERROR_REGISTRATION_FAIL) + "[" + lang.GetText(LANG_SVM.IDS_CMS_POP_WRONG_ID) + "]", lang.GetText(LANG_SVM.IDS_SVM_DONTCARE));
                                    }
                                    else
                                    {
                                        WriteLog(lang.GetText(LANG_SVM.IDS_SVM_DECODER), strIP, lang.GetText(LANG_SVM.IDS_SVM_ERROR_REGISTRATION_FAIL) + "[" + ResObj.m_nResCode + "]", lang.GetText(LANG_SVM.IDS_SVM_DONTCARE));
                                    }
                                }
                            }
                            else if (ResObj.m_nSubCommand == SUB_REQ_TYPE.REGISTER_SUB_WALL)
                            {								
                                // Wall registration logs failures only. The message that CommUtil
                                // derives from the result code goes in parentheses, and the matrix
                                // name goes in the wall column.
                                if (ResObj.m_lstData.Count > 0)
                                {
                                    MatrixRegist matrix = ResObj.m_lstData[0] as MatrixRegist;
                                    if (matrix != null)
                                    {
                                        if (ResObj.m_nResCode != RES_CODE.SUCCESS)
                                        {
                                            WriteLog(lang.GetText(LANG_SVM.IDS_SVM_VIDEO_WALL), matrix.m_strAddress, lang.GetText(LANG_SVM.IDS_SVM_ERROR_REGISTRATION_FAIL) + " (" + CommUtil.GetFailMessagefromResCode(ResObj.m_nResCode) + ")", matrix.m_strName);
                                        }
                                    }
                                }
                            }
                            else if (ResObj.m_nSubCommand == SUB_REQ_TYPE.REGISTER_SUB_WALL_TYPE_VW)
                            {                                
                            }
                            break;
                        }
                    case REQ_TYPE.REQ_SAVE_CONFIG_RESPONSE:
                        {
                            switch (ResObj.m_nSubCommand)
                            {
                                // A saved wall is logged whatever the result code is, while VMG
                                // and decoder saves below are logged only on SUCCESS. The wall
                                // name fills both the item and wall columns.
                                case SUB_REQ_TYPE.CONFIG_SUB_WALL:
                                        {
                                            VideoWall selectedDecoder = null;
                                            if (ResObj.m_lstData.Count > 0)
                                                selectedDecoder = ResObj.m_lstData[0] as VideoWall;

                                            if (selectedDecoder != null)
                                                WriteLog(lang.GetText(LANG_SVM.IDS_SVM_WALL), selectedDecoder.Name, lang.GetText(LANG_SVM.IDS_SVM_SAVE), selectedDecoder.Name);
                                            break;
                                        }
                                    // A VMG save line needs SUCCESS, at least one data item, and
                                    // that item to be a Vmg.
                                    case SUB_REQ_TYPE.CONFIG_SUB_VMG:
                                        {
                                            if (ResObj.m_nResCode == RES_CODE.SUCCESS)
                                            {
                                                if (ResObj.m_lstData.Count > 0)
                                                {
                                                    Vmg vmg = ResObj.m_lstData[0] as Vmg;
                                                    if (vmg != null)
                                                    {
                                                        WriteLog(lang.GetText(LANG_SVM.IDS_SVM_VMG), vmg.Name, lang.GetText(LANG_SVM.IDS_SVM_SAVE), lang.GetText(LANG_SVM.IDS_SVM_DONTCARE));
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                    case SUB_REQ_TYPE.CONFIG_SUB_DECODER:
                                        {
                                            if (ResObj.m_nResCode == RES_CODE.SUCCESS)
                                            {
                                                if (ResObj.m_lstData.Count > 0)
                                                {
                                                    DecoderServer decoder = ResObj.m_lstData[0] as DecoderServer;
                                                    if (decoder != null)
                                                    {
														WriteLog(lang.GetText(LANG_SVM.IDS_SVM_DECODER), decoder.Name, lang.GetText(LANG_SVM.IDS_SVM_SAVE), lang.GetText(LANG_SVM.IDS_SVM_DONTCARE));
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                default:
                                        break;
                            }
                            break;
                        }
                    default:
                        {
                            break;
                        }

                }
            }
            else
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DeleOnResponse(LogStatusBarManager), ResObj);
            }

            return 0;
        }

        /// <summary>
        /// Writes one delete line for a delete response. The first data item supplies the Uuid, and
        /// the object is looked up in the data center by sub-command. This works because the
        /// response reaches the data center only after logging. If the object cannot be found, the
        /// method returns without writing, and exceptions go to the debug output.
        /// </summary>
        private void Response_DeleteObject(RequestObj ResObj)
        {
            try
            {
                CommonLib.Language lang = CommonLib.Language.GetInstance();
                string type = "";
                string item = "";
                string mode = lang.GetText(LANG_SVM.IDS_SVM_DELETE);
                string wallname = "";
                // An empty data list or a null first item writes nothing.
                if (ResObj.m_lstData.Count > 0)
                {
                    BaseObj resData = ResObj.m_lstData[0];

                    if (resData == null)
                        return;

                    switch (ResObj.m_nSubCommand)
                    {
                        case SUB_REQ_TYPE.DELETE_SUB_SOR:
                            {

                                // A decoder's wall is found through its parent VMG Uuid. An
                                // unresolved wall leaves the wall column empty rather than
                                // skipping the line.
                                DecoderServer decoder = dataCenter.SelectItem(CHANNEL_TYPE.USER_DEVICE, resData.Uuid) as DecoderServer;
                                if (decoder != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_DECODER);
                                    item = decoder.Name;
									VideoWall wall = dataCenter.SelectWallDeviceFromVMGUID(decoder.ParentUuid) as VideoWall;
									if (wall != null)
										wallname = wall.Name;
                                    WriteLog(type, item, mode, wallname);
                                }
                                else
                                {
                                    return;
                                }
                                break;
                            }
                        case SUB_REQ_TYPE.DELETE_SUB_VMG:
                            {
                                Vmg vmg = dataCenter.SelectItem(CHANNEL_TYPE.USER_VMG, resData.Uuid) as Vmg;
                                if (vmg != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_VMG);
                                    item = vmg.Name;
                                    // A VMG's wall is looked up by the VMG's own Uuid.
                                    VideoWall wall = dataCenter.SelectWallDeviceFromVMGUID(vmg.Uuid) as VideoWall;
                                    if (wall != null)
                                        wallname = wall.Name;
                                    WriteLog(type, item, mode, wallname);
                                }
                                else
                                {
                                    return;
                                }
                                break;
                            }
                        case SUB_REQ_TYPE.DELETE_SUB_WALL:
                            {
                                type = lang.GetText(LANG_SVM.IDS_SVM_WALL);
                                // For a wall, the wall's own name fills both the item and the wall
                                // columns.
                                VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, resData.Uuid) as VideoWall;
                                if (wall != null)
                                {
                                    item = wall.Name;
                                    wallname = wall.Name;
                                }
                                else
                                {
                                    return;
                                }
                                WriteLog(type, item, mode, wallname);
                                break;
                            }
                        case SUB_REQ_TYPE.DELETE_SUB_WALL_LAYOUT:
                            {
                                // Layouts, sequences and spots name their wall through m_WallUuid.
                                // A missing wall only blanks that column.
                                WallLayout layout = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_LAYOUT, resData.Uuid) as WallLayout;
                                if (layout != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_WALL_LAYOUT);
                                    item = layout.Name;
                                    VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, layout.m_WallUuid) as VideoWall;
                                    if (wall != null)
                                        wallname = wall.Name;
                                }
                                else
                                {
                                    return;
                                }
                                WriteLog(type, item, mode, wallname);
                                break;
                            }
                        case SUB_REQ_TYPE.DELETE_SUB_WALL_SEQUENCE:
                            {
                                WallSequence sequence = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_SEQUENCE, resData.Uuid) as WallSequence;
                                if (sequence != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_WALL_SEQUENCE);
                                    item = sequence.Name;
                                    VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, sequence.m_WallUuid) as VideoWall;
                                    if (wall != null)
                                        wallname = wall.Name;
                                }
                                else
                                {
                                    return;
                                }
  
                                WriteLog(type, item, mode, wallname);

                                break;
                            }
                        case SUB_REQ_TYPE.DELETE_SUB_WALL_SPOT:
                            {
                                WallSpot spot = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_SPOT, resData.Uuid) as WallSpot;
                                if (spot != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_WALL_SPOT);
                                    item = spot.Name;
                                    VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.m_WallUuid) as VideoWall;
                                    if (wall != null)
                                        wallname = wall.Name;
                                }
                                else
                                {
                                    return;
                                }
                                WriteLog(type, item, mode, wallname);

                                break;
                            }
                        case SUB_REQ_TYPE.DELETE_SUB_MONITOR_SPOT:
                            {
                                MonitorSpot spot = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_SPOT, resData.Uuid) as MonitorSpot;
                                if (spot != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_MONITOR_SPOT);
                                    item = spot.Name;
                                    VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.m_WallUuid) as VideoWall;
                                    if (wall != null)
                                        wallname = wall.Name;
                                }
                                else
                                {
                                    return;
                                }
                                WriteLog(type, item, mode, wallname);

                                break;
                            }
                        case SUB_REQ_TYPE.DELETE_SUB_TILE_SPOT:
                            {
                                TileSpot spot = dataCenter.SelectItem(CONFIGURATION_TYPE.TILE_SPOT, resData.Uuid) as TileSpot;
                                if (spot != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_TILE_SPOT);
                                    item = spot.Name;
                                    VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.m_WallUuid) as VideoWall;
                                    if (wall != null)
                                        wallname = wall.Name;
                                }
                                else
                                {
                                    return;
                                }

                                WriteLog(type, item, mode, wallname);

                                break;
                            }
						case SUB_REQ_TYPE.DELETE_SUB_MONITOR_SEQUENCE:
							{
                                // Monitor sequence deletes are never logged.
                                return;
							}
                        case SUB_REQ_TYPE.DELETE_SUB_MONITOR_LAYOUT:
                            {
                                // Objects not tied to a wall (monitor layouts, cameras and
                                // recorders) put the localized don't-care text in the wall column.
                                Layout layout = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_LAYOUT, resData.Uuid) as Layout;
                                if (layout != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_MONITOR_LAYOUT);
                                    item = layout.Name;
                                    wallname = lang.GetText(LANG_SVM.IDS_SVM_DONTCARE);
                                }
                                else
                                {
                                    return;
                                }

                                WriteLog(type, item, mode, wallname);

                                break;
                            }
                        case SUB_REQ_TYPE.DELETE_SUB_CAMERA:
                            {
                                BaseObj baseObj = dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, resData.Uuid);
                                Camera camera = baseObj as Camera;
                                if (camera != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_CAMERA);
                                    item = camera.Name;
                                    wallname = lang.GetText(LANG_SVM.IDS_SVM_DONTCARE);
                                }
                                else
                                {
                                    return;
                                }

                                WriteLog(type, item, mode, wallname);
                                break;
                            }
                            case SUB_REQ_TYPE.DELETE_SUB_RECORD:
                            {
                                BaseObj baseObj = dataCenter.SelectItem(CHANNEL_TYPE.RECORD, resData.Uuid);
                                Recorder recorder = baseObj as Recorder;
                                if (recorder != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_DEVICE);
                                    item = recorder.Name;
                                    wallname = lang.GetText(LANG_SVM.IDS_SVM_DONTCARE);
                                }
                                else
                                {
                                    return;
                                }

                                WriteLog(type, item, mode, wallname);
                                break;
                            }
                        default:
                            break;
                    }
                }

            }
            catch (System.Exception e)
            {
                Debug.WriteLine(e.StackTrace);
                Debug.WriteLine("[EXCEPTION] (Manager.cs) Event_DeleteObject : " + e.Message);
            }
        }

        /// <summary>
        /// Writes one add line for each data item of an add event, holding _locker for the whole
        /// list. Null items and unhandled types are skipped. Config items that belong to a wall are
        /// logged only when that wall is in the data center, because its name fills the wall
        /// column.
        /// </summary>
        private void Event_AddObject(EventObj EvtObj)
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();
            string mode = lang.GetText(LANG_SVM.IDS_SVM_ADD);

            lock (_locker)
            {
                for (int nCnt = 0; nCnt < EvtObj.m_lstData.Count; nCnt++)
                {
                    BaseObj data = EvtObj.m_lstData[nCnt];
                    if (data == null)
                        continue;

                    switch (data.DataType)
                    {
                        case DATA_TYPE.DATA_TYPE_COMPONENT:
                            {
                                BaseComponent item = data as BaseComponent;
                                switch (item.ChannelType)
                                {
                                    case CHANNEL_TYPE.USER_VMG:
                                        {
                                            Vmg vmdg = data as Vmg;
                                            if (vmdg != null)
                                            {
                                                WriteLog(
                                                        lang.GetText(LANG_SVM.IDS_SVM_VMG),
                                                        vmdg.Name,
                                                        mode,
                                                        lang.GetText(LANG_SVM.IDS_SVM_DONTCARE)
                                                        );
                                            }
                                            break;
                                        }
                                    case CHANNEL_TYPE.WALL_DEVICE:
                                        {
                                            VideoWall wall = data as VideoWall;
                                            if (wall != null)
											{
												// Runs while the data center still holds its state
												// from before this event, because OnEvent forwards
												// the event only after this log pass. A wall for
												// which this returns true gets no add line.
												if (dataCenter.IsChangedOnlyWallMode(wall))
												{
													// wall mode에 따른 wall info 저장 정보가 변경된 wall device
												}
												else
												{
													WriteLog(lang.GetText(LANG_SVM.IDS_SVM_WALL), wall.Name, mode, wall.Name);
												}
											}
										    break;
                                        }
                                    case CHANNEL_TYPE.USER_DEVICE:
                                        {
                                            DecoderServer decoder = data as DecoderServer;
                                            if (decoder != null)
                                            {
                                                // A decoder is logged only when its parent VMG is
                                                // already in the data center.
                                                if (dataCenter.SelectItem(CHANNEL_TYPE.USER_VMG, decoder.ParentUuid) != null)
                                                    WriteLog(lang.GetText(LANG_SVM.IDS_SVM_DECODER), decoder.Name, mode, lang.GetText(LANG_SVM.IDS_SVM_DONTCARE));
                                            }
                                            break;
                                        }
                                    default: break;
                                }
                                break;
                            }
                        case DATA_TYPE.DATA_TYPE_CONFIG:
                            // Items marked DATA_TYPE_CONFIG are expected to be BaseConfig.
                            // ConfigType then picks the concrete type each case casts to.
                            BaseConfig config = data as BaseConfig;
                            switch (config.ConfigType)
                            {
                                case CONFIGURATION_TYPE.WALL_LAYOUT:
                                    {
                                        WallLayout wlayout = data as WallLayout;
                                        if (wlayout != null)
                                        {
                                            VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, wlayout.m_WallUuid) as VideoWall;
                                            if (wall != null)
                                            {
                                                WriteLog(
                                                        lang.GetText(LANG_SVM.IDS_SVM_WALL_LAYOUT),
                                                        wlayout.Name,
                                                        mode,
                                                        wall.Name
                                                        );
                                            }
                                        }
                                        break;
                                    }
                                case CONFIGURATION_TYPE.MONITOR_LAYOUT:
                                    {
                                        // Monitor layouts are not tied to a wall and are logged
                                        // with the don't-care text.
                                        Layout layout = data as Layout;
                                        if (layout != null)
                                            WriteLog(
                                                    lang.GetText(LANG_SVM.IDS_SVM_MONITOR_LAYOUT),
                                                    layout.Name,
                                                    mode,
                                                    lang.GetText(LANG_SVM.IDS_SVM_DONTCARE)
                                                    );
                                        break;
                                    }
                                case CONFIGURATION_TYPE.WALL_SEQUENCE:
                                    {
                                        WallSequence wsequence = data as WallSequence;
                                        if (wsequence != null)
                                        {
                                            VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, wsequence.m_WallUuid) as VideoWall;
                                            if (wall != null)
                                            {
                                                WriteLog(
                                                        lang.GetText(LANG_SVM.IDS_SVM_WALL_SEQUENCE),
                                                        wsequence.Name,
                                                        mode,
                                                        wall.Name
                                                        );
                                            }
                                        }
                                        break;
                                    }
                                case CONFIGURATION_TYPE.WALL_SPOT:
                                    {
                                        WallSpot spot = data as WallSpot;
                                        if (spot != null)
                                        {
                                            VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.m_WallUuid) as VideoWall;
                                            if (wall != null)
                                            {
                                                WriteLog(
                                                        lang.GetText(LANG_SVM.IDS_SVM_WALL_SPOT),
                                                        spot.Name,
                                                        mode,
                                                        wall.Name
                                                        );
                                            }
                                        }
                                        break;
                                    }
                                case CONFIGURATION_TYPE.MONITOR_SPOT:
                                    {
                                        MonitorSpot spot = data as MonitorSpot;
                                        if (spot != null)
                                        {
                                            VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.m_WallUuid) as VideoWall;
                                            if (wall != null)
                                            {
                                                WriteLog(
                                                        lang.GetText(LANG_SVM.IDS_SVM_MONITOR_SPOT),
                                                        spot.Name,
                                                        mode,
                                                        wall.Name
                                                        );
                                            }
                                        }
                                        break;
                                    }
                                case CONFIGURATION_TYPE.TILE_SPOT:
                                    {
                                        TileSpot spot = data as TileSpot;
                                        if (spot != null)
                                        {
                                            VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.m_WallUuid) as VideoWall;
                                            if (wall != null)
                                            {
                                                WriteLog(
                                                        lang.GetText(LANG_SVM.IDS_SVM_TILE_SPOT),
                                                        spot.Name,
                                                        mode,
                                                        wall.Name
                                                        );
                                            }
                                        }
                                        break;
                                    }
								case CONFIGURATION_TYPE.MONITOR_SEQUENCE:
									{
										MonitorSequence sequence = data as MonitorSequence;
										if (sequence != null)
										{
											VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, sequence.m_WallUuid) as VideoWall;
											if (wall != null)
											{
												WriteLog(
														lang.GetText(LANG_SVM.IDS_SVM_MONITOR_SEQUENCE),
														sequence.Name,
														mode,
														wall.Name
														);
											}
										}
										break;
									}
							}
							break;
                        default: 
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes a save line for each updated config item, under _locker. Updated components
        /// (VMGs, walls, decoders) produce no line. Config items tied to a wall are logged only
        /// when the wall is found.
        /// </summary>
        private void Event_UpdateObject(EventObj EvtObj)
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();
            string mode = lang.GetText(LANG_SVM.IDS_SVM_SAVE);
            VideoWall wall = null;

            lock (_locker)
            {
                for (int nCnt = 0; nCnt < EvtObj.m_lstData.Count; nCnt++)
                {
                    BaseObj data = EvtObj.m_lstData[nCnt];
                    if (data == null)
                        continue;

                    switch (data.DataType)
                    {
                        case DATA_TYPE.DATA_TYPE_COMPONENT:
                            {
                                BaseComponent item = data as BaseComponent;
                                switch (item.ChannelType)
                                {
                                    case CHANNEL_TYPE.USER_VMG:
                                        {

                                            break;
                                        }
                                    case CHANNEL_TYPE.WALL_DEVICE:
                                        {
                                            wall = data as VideoWall;
                                            if (wall != null)
                                            {
												if (dataCenter.IsChangedOnlyWallMode(wall))
												{
													// wall mode에 따른 wall info 저장 정보가 변경된 wall device
												}
												else
												{

												}
											}
											break;
                                        }
                                    case CHANNEL_TYPE.USER_DEVICE:
                                        {

                                            break;
                                        }
                                    default: break;
                                }
                                break;
                            }
                        case DATA_TYPE.DATA_TYPE_CONFIG:
                            BaseConfig config = data as BaseConfig;
                            switch (config.ConfigType)
                            {
                                case CONFIGURATION_TYPE.WALL_LAYOUT:
                                    {
                                        WallLayout layout = data as WallLayout;
                                        if (layout != null)
                                        {
                                            VideoWall wallDevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, layout.m_WallUuid) as VideoWall;
                                            if (wallDevice != null)
                                            {
                                                WriteLog(
                                                        lang.GetText(LANG_SVM.IDS_SVM_WALL_LAYOUT),
                                                        layout.Name,
                                                        mode,
                                                        wallDevice.Name
                                                        );
                                            }
                                        }


                                        break;
                                    }
                                case CONFIGURATION_TYPE.MONITOR_LAYOUT:
                                    {
                                        Layout layout = data as Layout;
                                        if (layout != null)
                                        {
                                            // A monitor layout update is logged only if the layout
                                            // is a node in the layout table of the first user
                                            // group returned for MONITOR_LAYOUT_TABLE. A layout
                                            // outside that table is saved without a line, and a
                                            // null list skips the check.
                                            List<BaseConfig> userGroups = dataCenter.SelectItemList(CONFIGURATION_TYPE.MONITOR_LAYOUT_TABLE, DEF_VALUE.SELECT) as List<BaseConfig>;
                                            if (userGroups != null)
                                            {
                                                UserGroup user = userGroups[0] as UserGroup;
                                                
                                                LayoutTable layouttable = dataCenter.GetLayoutTable(user.Uuid);
                                                if (layouttable.GetNode(layout.Uuid) != null)
                                                {//인 경우는 등록되있는 layout일 경우
                                                    WriteLog(
                                                            lang.GetText(LANG_SVM.IDS_SVM_MONITOR_LAYOUT),
                                                            layout.Name,
                                                            mode,
                                                            lang.GetText(LANG_SVM.IDS_SVM_DONTCARE)
                                                            );
                                                }
                                            }  
                                        }
                                        break;
                                    }
                                case CONFIGURATION_TYPE.WALL_SEQUENCE:
                                    {
                                        WallSequence sequence = data as WallSequence;
                                        if (sequence != null)
                                        {
                                            VideoWall wallDevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, sequence.m_WallUuid) as VideoWall;
                                            if (wallDevice != null)
                                            {
                                                WriteLog(
                                                        lang.GetText(LANG_SVM.IDS_SVM_WALL_SEQUENCE),
                                                        sequence.Name,
                                                        mode,
                                                        wallDevice.Name
                                                        );
                                            }
                                        }
                                        break;
                                    }
                                case CONFIGURATION_TYPE.WALL_SPOT:
                                    {
                                        WallSpot spot = data as WallSpot;
                                        if (spot != null)
                                        {
                                            VideoWall wallDevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.m_WallUuid) as VideoWall;
                                            if (wallDevice != null)
                                            {
                                                WriteLog(
                                                        lang.GetText(LANG_SVM.IDS_SVM_WALL_SPOT),
                                                        spot.Name,
                                                        mode,
                                                        wallDevice.Name
                                                        );
                                            }
                                        }
                                        break;
                                    }
                                case CONFIGURATION_TYPE.MONITOR_SPOT:
                                    {
                                        MonitorSpot spot = data as MonitorSpot;
                                        if (spot != null)
                                        {
                                            VideoWall wallDevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.m_WallUuid) as VideoWall;
                                            if (wallDevice != null)
                                            {
                                                WriteLog(
                                                        lang.GetText(LANG_SVM.IDS_SVM_MONITOR_SPOT),
                                                        spot.Name,
                                                        mode,
                                                        wallDevice.Name
                                                        );
                                            }
                                        }
                                        break;
                                    }
                                case CONFIGURATION_TYPE.TILE_SPOT:
                                    {
                                        TileSpot spot = data as TileSpot;
                                        if (spot != null)
                                        {
                                            VideoWall wallDevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.m_WallUuid) as VideoWall;
                                            if (wallDevice != null)
                                            {
                                                WriteLog(
                                                        lang.GetText(LANG_SVM.IDS_SVM_TILE_SPOT),
                                                        spot.Name,
                                                        mode,
                                                        wallDevice.Name
                                                        );
                                            }
                                        }
                                        break;
                                    }
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the deleted object's type label, name and wall from the data center by the
        /// event Uuid, with the sub-command choosing the lookup. These lookups work because OnEvent
        /// forwards the delete to the data center only after this pass. The method returns early
        /// when an object is missing, and exceptions go to the debug output.
        /// </summary>
        private void Event_DeleteObject(EventObj EvtObj)
        {
            try
            {
                CommonLib.Language lang = CommonLib.Language.GetInstance();
                string type = "";
                string item = "";
                string mode = lang.GetText(LANG_SVM.IDS_SVM_DELETE);
                string wallname = "";

                switch (EvtObj.m_nSubCommand)
                {
                    case SUB_EVENT_TYPE.SUB_EVT_CONFIG_LAYOUT:
                        {
                            Layout layout = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_LAYOUT, EvtObj.Uuid) as Layout;
                            if (layout != null)
                            {
                                type = lang.GetText(LANG_SVM.IDS_SVM_MONITOR_LAYOUT);
                                item = layout.Name;
                                wallname = lang.GetText(LANG_SVM.IDS_SVM_DONTCARE);
                            }
                            else
                            {
                                return;
                            }

                            break;
                        }
                    case SUB_EVENT_TYPE.SUB_EVT_CONFIG_CAMERA:
                        {
                            BaseObj baseObj = dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, EvtObj.Uuid);
                            Camera camera = baseObj as Camera;
                            if (camera != null)
                            {
                                type = lang.GetText(LANG_SVM.IDS_SVM_CAMERA);
                                item = camera.Name;
                                wallname = lang.GetText(LANG_SVM.IDS_SVM_DONTCARE);
                            }
                            else
                            {
                                return;
                            }

                            break;
                        }
                    case SUB_EVENT_TYPE.SUB_EVT_CONFIG_RECORD:
                            {
                                BaseObj baseObj = dataCenter.SelectItem(CHANNEL_TYPE.RECORD, EvtObj.Uuid);
                                Recorder recorder = baseObj as Recorder;
                                if (recorder != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_DEVICE);
                                    item = recorder.Name;
                                    wallname = lang.GetText(LANG_SVM.IDS_SVM_DONTCARE);
                                }
                                else
                                {
                                    return;
                                }

                                break;
                            }
                        case SUB_EVENT_TYPE.SUB_EVT_DATACENTER:
                            {
                                DecoderServer decoder = dataCenter.SelectItem(CHANNEL_TYPE.USER_DEVICE, EvtObj.Uuid) as DecoderServer;

                                if (decoder != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_DECODER);
                                    item = decoder.Name;
                                    VideoWall wall = dataCenter.SelectWallDeviceFromVMGUID(decoder.ParentUuid) as VideoWall;
                                    if (wall != null)
                                        wallname = wall.Name;
                                }
                                else
                                {
                                    return;
                                }

                                break;
                            }
                        case SUB_EVENT_TYPE.SUB_EVT_CONFIG_WALL:
                            {
                                type = lang.GetText(LANG_SVM.IDS_SVM_WALL);

                                VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, EvtObj.Uuid) as VideoWall;
                                if (wall != null)
                                {
                                    item = wall.Name;
                                    wallname = wall.Name;
                                }
                                else
                                {
                                    return;
                                }

                                break;
                            }
                        // VMG deletions resolve nothing here.
                        case SUB_EVENT_TYPE.SUB_EVT_CONFIG_VMG:
                            {
                                break;
                            }
                        case SUB_EVENT_TYPE.SUB_EVT_CONFIG_LAYOUT_WALL:
                            {
                                WallLayout layout = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_LAYOUT, EvtObj.Uuid) as WallLayout;
                                if (layout != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_WALL_LAYOUT);
                                    item = layout.Name;
                                    VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, layout.m_WallUuid) as VideoWall;
                                    if (wall != null)
                                        wallname = wall.Name;
                                }
                                else
                                {
                                    return;
                                }
                                break;
                            }
                        case SUB_EVENT_TYPE.SUB_EVT_CONFIG_SEQUENCE_WALL:
                            {
                                WallSequence sequence = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_SEQUENCE, EvtObj.Uuid) as WallSequence;
                                if (sequence != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_WALL_SEQUENCE);
                                    item = sequence.Name;
                                    VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, sequence.m_WallUuid) as VideoWall;
                                    if (wall != null)
                                        wallname = wall.Name;
                                }
                                else
                                {
                                    return;
                                }

                                break;
                            }
                        case SUB_EVENT_TYPE.SUB_EVT_CONFIG_SPOT_WALL:
                            {
                                WallSpot spot = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_SPOT, EvtObj.Uuid) as WallSpot;
                                if (spot != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_WALL_SPOT);
                                    item = spot.Name;
                                    VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.m_WallUuid) as VideoWall;
                                    if (wall != null)
                                        wallname = wall.Name;
                                }
                                else
                                {
                                    return;
                                }

                                break;
                            }
                        case SUB_EVENT_TYPE.SUB_EVT_CONFIG_SPOT_MONITOR:
                            {
                                MonitorSpot spot = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_SPOT, EvtObj.Uuid) as MonitorSpot;
                                if (spot != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_MONITOR_SPOT);
                                    item = spot.Name;
                                    VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.m_WallUuid) as VideoWall;
                                    if (wall != null)
                                        wallname = wall.Name;
                                }
                                else
                                {
                                    return;
                                }

                                break;
                            }
                        case SUB_EVENT_TYPE.SUB_EVT_CONFIG_SPOT_TILE:
                            {
                                TileSpot spot = dataCenter.SelectItem(CONFIGURATION_TYPE.TILE_SPOT, EvtObj.Uuid) as TileSpot;
                                if (spot != null)
                                {
                                    type = lang.GetText(LANG_SVM.IDS_SVM_TILE_SPOT);
                                    item = spot.Name;
                                    VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.m_WallUuid) as VideoWall;
                                    if (wall != null)
                                        wallname = wall.Name;
                                }
                                else
                                {
                                    return;
                                }

                                break;
                            }
                        // Monitor sequence and TV wall deletes return without any lookup.
                        case SUB_EVENT_TYPE.SUB_EVT_CONFIG_SEQUENCE_MONITOR:
                            {
                                return;
                            }
						case SUB_EVENT_TYPE.SUB_EVT_CONFIG_TV_WALL:
							{
								return;
							}
                        default:
                        break;
                    }

                
            }

            catch (System.Exception e)
            {
                Debug.WriteLine(e.StackTrace);
                Debug.WriteLine("[EXCEPTION] (Manager.cs) Event_DeleteObject : " + e.Message);
            }
        }

        /// <summary>
        /// 발생한 이벤트가 Spot event인지 체크해 log에 선별적으로 보여줌
        /// </summary>
        /// <param name="EvtObj"></param>
        private void SetSpotEventLog(EventObj EvtObj)
        {

            // These four strings become the WriteLog columns: type label, object name, contents,
            // and wall name.
            string type = "";
            string item = "";
            string subitem = "";
            String wallname = "";

            Language language = CommonLib.Language.GetInstance();
            if (EvtObj.m_nCommand == EVENT_TYPE.EVT_NOTIFY_SPOT_EVENT)
            {
                if (EvtObj.m_lstData[0].GetType() == typeof(CommonLib.Control.Log))
                {

                }
            }

            // The sub-command names the category, and the exact runtime type of the first data
            // item picks the case inside it. If the first item fits none of the expected types,
            // WriteLog still runs with four empty strings.
            switch (EvtObj.m_nSubCommand)
            {
                case SUB_EVENT_TYPE.SUB_EVT_CONFIG_WALLLAYOUT:
					{
						// A started wall layout: the name comes from the data center's copy and
						// the contents are the localized run text. A wall missing from the data
						// center is shown as "Unknown Wall Device.".
						if (EvtObj.m_lstData[0].GetType() == typeof(WallLayout))
						{
							WallLayout layout = EvtObj.m_lstData[0] as WallLayout;
							if (layout == null)
								return;

							WallLayout inDataCenter = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_LAYOUT, layout.Uuid) as WallLayout;
							if (inDataCenter == null)
								return;

							item = inDataCenter.Name;
							type = language.GetText(LANG_SVM.IDS_SVM_WALL_LAYOUT);
							subitem = language.GetText(LANG_SVM.IDS_SVM_RUN);

							VideoWall wallData = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, inDataCenter.m_WallUuid) as VideoWall;
							if (wallData != null)
							{
								wallname = wallData.Name;
							}
							else
							{
								wallname = "Unknown Wall Device.";
							}
						}
						else if (EvtObj.m_lstData[0].GetType() == typeof(WallSequence))
						{
							WallSequence sequence = EvtObj.m_lstData[0] as WallSequence;


							item = sequence.Name;
							type = language.GetText(LANG_SVM.IDS_SVM_WALL_SEQUENCE);

							// For a sequence, the contents column is the name of the layout found
							// by the event Uuid. The wall comes from the sequence's ParentUuid
							// rather than m_WallUuid.
							WallLayout inDataCenterLayout = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_LAYOUT, EvtObj.Uuid) as WallLayout;
							if (inDataCenterLayout != null)
							{
								subitem = inDataCenterLayout.Name;
							}

							VideoWall wallData = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, sequence.ParentUuid) as VideoWall;
							if (wallData != null)
							{
								wallname = wallData.Name;
							}
							else
							{
								wallname = "Unknown Wall Device.";
							}
						}
						else if (EvtObj.m_lstData[0].GetType() == typeof(WallSpot))
						{
							WallSpot spot = EvtObj.m_lstData[0] as WallSpot;

							type = language.GetText(LANG_SVM.IDS_SVM_WALL_SPOT);
							item = spot.Name;

							WallLayout inDataCenterLayout = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_LAYOUT, EvtObj.Uuid) as WallLayout;
							if (inDataCenterLayout != null)
							{
								subitem = inDataCenterLayout.Name;
							}

							// The second data item must be a Log entry. Its Uuid names the source,
							// tried as a camera, then a sensor, then a relay. Example: layout
							// "Lobby", camera "Cam3" and a motion event give the contents "Lobby -
							// Cam3(" + motion text + ")". If no source is found, the contents end
							// with " - ".
							CommonLib.Control.Log Info = (CommonLib.Control.Log)EvtObj.m_lstData[1];
							subitem += " - ";

							Camera camera = dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, Info.Uuid) as Camera;
							Sensor sensor = dataCenter.SelectItem(CHANNEL_TYPE.SENSOR, Info.Uuid) as Sensor;
							Relay relay = dataCenter.SelectItem(CHANNEL_TYPE.RELAY, Info.Uuid) as Relay;

							if (camera != null)
							{
								subitem += camera.Name + ConvertSpotEventToString((SVM_SPOT_EVENT_TYPE)Info.m_nSubLogType);
							}
							else if (sensor != null)
							{
								subitem += sensor.Name + ConvertSpotEventToString((SVM_SPOT_EVENT_TYPE)Info.m_nSubLogType);
							}
							else if (relay != null)
							{
								subitem += relay.Name + ConvertSpotEventToString((SVM_SPOT_EVENT_TYPE)Info.m_nSubLogType);
							}
							else
							{
								Debug.WriteLine("발생한 이벤트 로그의 Camera, Sensor, Relay UID가 유효하지 않습니다. 현재 Dictionary에 존재하지 않습니다.");
							}
							
							// For a wall spot the wall is resolved only through the layout.
							// Without a layout, wallname stays empty rather than showing the
							// unknown-wall text.
							if (inDataCenterLayout != null)
							{
								VideoWall wallData = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, inDataCenterLayout.m_WallUuid) as VideoWall;
								if (wallData != null)
								{
									wallname = wallData.Name;
								}
								else
								{
									wallname = "Unknown Wall Device.";
								}
							}
						}
						WriteLog(type, item, subitem, wallname);
						break;
					}
                case SUB_EVENT_TYPE.SUB_EVT_CONFIG_MONITORLAYOUT:
					{
                        // SubLayout
						if (EvtObj.m_lstData[0].GetType() == typeof(MonitorSpot))
						{
							MonitorSpot spot = EvtObj.m_lstData[0] as MonitorSpot;

							item = spot.Name;
							type = language.GetText(LANG_SVM.IDS_SVM_MONITOR_SPOT);

							Layout inDataCenterLayout = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_LAYOUT, EvtObj.Uuid) as Layout;
							if (inDataCenterLayout != null)
							{
								subitem = inDataCenterLayout.Name;
							}

                            // Here the Log entry is optional. With fewer than two items, or a
                            // second item of another type, the contents are just the layout name.
                            if (EvtObj.m_lstData.Count >= 2 && (EvtObj.m_lstData[1].GetType() == typeof(CommonLib.Control.Log)))
                            {
                                CommonLib.Control.Log spotInfo = EvtObj.m_lstData[1] as CommonLib.Control.Log;
                                if (spotInfo != null)
                                {
                                    Camera camera = dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, spotInfo.Uuid) as Camera;
                                    Sensor sensor = dataCenter.SelectItem(CHANNEL_TYPE.SENSOR, spotInfo.Uuid) as Sensor;
                                    Relay relay = dataCenter.SelectItem(CHANNEL_TYPE.RELAY, spotInfo.Uuid) as Relay;

                                    if (camera != null)
                                    {
                                        subitem = subitem + " - " + camera.Name + ConvertSpotEventToString((SVM_SPOT_EVENT_TYPE)spotInfo.m_nSubLogType);
                                    }
                                    else if (sensor != null)
                                    {
                                        subitem = subitem + " - " + sensor.Name + ConvertSpotEventToString((SVM_SPOT_EVENT_TYPE)spotInfo.m_nSubLogType);
                                    }
                                    else if (relay != null)
                                    {
                                        subitem = subitem + " - " + relay.Name + ConvertSpotEventToString((SVM_SPOT_EVENT_TYPE)spotInfo.m_nSubLogType);
                                    }
                                    else
                                    {
                                        Debug.WriteLine("발생한 이벤트 로그의 Camera, Sensor, Relay UID가 유효하지 않습니다. 현재 Dictionary에 존재하지 않습니다.");
                                    }
                                }
                            }
							
							// A monitor spot's wall comes from its ParentUuid.
							VideoWall wallData = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.ParentUuid) as VideoWall;
							if (wallData != null)
							{
								wallname = wallData.Name;
							}
							else
							{
								wallname = "Unknown Wall Device.";
							}
						}
						else if (EvtObj.m_lstData[0].GetType() == typeof(MonitorSequence))
						{
							MonitorSequence monitorSeq = EvtObj.m_lstData[0] as MonitorSequence;

							string name = monitorSeq.Name;
							Guid parentUUID = monitorSeq.ParentUuid;
							Guid uuid = monitorSeq.Uuid;

							type = language.GetText(LANG_SVM.IDS_SVM_MONITOR_SEQUENCE);
							item = name;
							// A monitor sequence's layout is looked up with the sequence's own
							// Uuid, whereas the monitor spot case above uses the event Uuid.
							Layout inDataCenterLayout = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_LAYOUT, uuid) as Layout;

							if (inDataCenterLayout != null)
							{
								subitem = inDataCenterLayout.Name;
							}

							VideoWall wallData = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, parentUUID) as VideoWall;

							if (wallData != null)
							{
								wallname = wallData.Name;
							}
							else
							{
								wallname = "Unknown Wall Device.";
							}
						}
						WriteLog(type, item, subitem, wallname);
						break;
					}
                case SUB_EVENT_TYPE.SUB_EVT_CONFIG_MONITORSPOT:
					{
						if (EvtObj.m_lstData[0].GetType() == typeof(TileSpot))
						{
							TileSpot spot = EvtObj.m_lstData[0] as TileSpot;
							item = spot.Name;
							type = language.GetText(LANG_SVM.IDS_SVM_TILE_SPOT);

							// For a tile spot, the contents column is the camera named by the
							// event Uuid, followed by the bracketed event text when a Log entry is
							// present.
							Camera camera = dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, EvtObj.Uuid) as Camera;
							if (camera != null)
							{
								subitem = camera.Name;
							}

                            if (EvtObj.m_lstData.Count >= 2 && (EvtObj.m_lstData[1].GetType() == typeof(CommonLib.Control.Log)))
                            {
                                CommonLib.Control.Log spotInfo = EvtObj.m_lstData[1] as CommonLib.Control.Log;
                                if (spotInfo != null)
                                {
                                    subitem = subitem + ConvertSpotEventToString((SVM_SPOT_EVENT_TYPE)spotInfo.m_nSubLogType);
                                }
                            }
							

							VideoWall wallData = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.ParentUuid) as VideoWall;
							if (wallData != null)
							{
								wallname = wallData.Name;
							}
							else
							{
								wallname = "Unknown Wall Device.";
							}
						}
						WriteLog(type, item, subitem, wallname);
						break;
					}
                default:
                break;
            }
        }

        /// <summary>
        /// Maps a spot event type to bracketed localized text; for example, a motion event becomes
        /// "(" + motion text + ")". Values outside the fixed list are looked up in the data
        /// center's event table, giving "(Unknown)" when nothing is found. The final bit test can
        /// override whichever text was chosen.
        /// </summary>
        private string ConvertSpotEventToString(SVM_SPOT_EVENT_TYPE nSpotEventType)
        {
            LogManager.OutputDebugString("ConvertSpotEventToString()-nSpotEventType == " + nSpotEventType);
            CommonLib.Language lang = CommonLib.Language.GetInstance();
            //SubLogType
            string strRet = "";

            switch (nSpotEventType)
            {
                case SVM_SPOT_EVENT_TYPE.SPOT_EVENT_TYPE_AUDIO_DETECTION:
                    strRet = "(" + lang.GetText(LANG_SVM.IDS_SVM_ALARM_AUDIODETECTION) + ")";                   
                    break;
                case SVM_SPOT_EVENT_TYPE.SPOT_EVENT_TYPE_MOTION_DETECTION:
                    strRet = "(" + lang.GetText(LANG_SVM.IDS_SVM_ALARM_MOTION) + ")";                    
                    break;
                case SVM_SPOT_EVENT_TYPE.SPOT_EVENT_TYPE_VIDEOLOSS_DETECTION:
                    strRet = "(" + lang.GetText(LANG_SVM.IDS_SVM_ALARM_VIDEOLOSS) + ")";                   
                    break;
                case SVM_SPOT_EVENT_TYPE.SPOT_EVENT_TYPE_LINED_DETECTION:
                    strRet = "(" + lang.GetText(LANG_SVM.IDS_SVM_ALARM_PASSING) + ")";                  
                    break;
                case SVM_SPOT_EVENT_TYPE.SPOT_EVENT_TYPE_INTRUSION_DETECTION:
                    strRet = "(" + lang.GetText(LANG_SVM.IDS_SVM_ALARM_ENTERING) + ")";                   
                    break;
                case SVM_SPOT_EVENT_TYPE.SPOT_EVENT_TYPE_LEAVING_DETECTION:
                    strRet = "(" + lang.GetText(LANG_SVM.IDS_SVM_ALARM_EXITING) + ")";                    
                    break;
                case SVM_SPOT_EVENT_TYPE.SPOT_EVENT_TYPE_DIRECTION_DETECTION:
                    strRet = "(" + lang.GetText(LANG_SVM.IDS_SVM_ALARM_VIDEOANALYSIS) + ")";
                    break;                    
                case SVM_SPOT_EVENT_TYPE.SPOT_EVENT_TYPE_APP_DEAPP_DETECTION:
                    strRet = "(" + lang.GetText(LANG_SVM.IDS_SVM_ALARM_APP_DISAPP) + ")";
                    break;
                case SVM_SPOT_EVENT_TYPE.SPOT_EVENT_TYPE_TAMPERING_DETECTION:
                    strRet = "(" + lang.GetText(LANG_SVM.IDS_SVM_ALARM_TAMPERING) + ")";
                    break;
                case SVM_SPOT_EVENT_TYPE.SPOT_EVENT_TYPE_TRACKING_DETECTION:
                    strRet = "(" + lang.GetText(LANG_SVM.IDS_SVM_ALARM_TRACKING) + ")";
                    break;
                case SVM_SPOT_EVENT_TYPE.SPOT_EVENT_TYPE_FACEDETECTION:
                    strRet = "(" + lang.GetText(LANG_SVM.IDS_SVM_ALARM_FACEDETECTING) + ")";
                    break;
				case SVM_SPOT_EVENT_TYPE.SPOT_EVENT_TYPE_DEFOCUS:
					strRet = "(" + lang.GetText(LANG_SVM.IDS_SVM_DEFOCUS) + ")";
					break;
				default:
                // The logging call and the braced block below both belong to the default section,
                // and the block runs every time the default is reached.
                LogLib.LogManager.OutputDebugString("ConvertSpotEventToString()-switch -> default");
                {       
                    CommonLib.Control.EventTable tbl = this.dataCenter.GetEventTable();
                    // The spot value is cast numerically to LOG_TYPE, so the table lookup matches
                    // by the same number.
                    CommonLib.Control.EventInfo info = tbl.Get((CommonLib.LOG_TYPE)nSpotEventType);
                    if (info != null)
                    {
                        EventTypeTreeItemModel eventType = new EventTypeTreeItemModel(info.m_nLogType, 0);
                        strRet = "(" + eventType.Text + ")";                       
                    }
                    else{
                        LogLib.LogManager.OutputDebugString("ConvertSpotEventToString()-evtInfo == null");
                        strRet = "(Unknown)";
                    }
                }
                break;
            }
            // Replaces any earlier text with the alarm text when the value is
            // SPOT_EVENT_TYPE_ANALYSIS, or when every set bit of the value lies inside the mask
            // (the value ANDed with the mask equals the value). A value with even one bit outside
            // the mask keeps its earlier text, and a value of zero passes the test.
            if (nSpotEventType == SVM_SPOT_EVENT_TYPE.SPOT_EVENT_TYPE_ANALYSIS || ((long)nSpotEventType & 0x7FFF800000000000L) == (long)nSpotEventType)
            {
                strRet = "(" + lang.GetText(LANG_SVM.IDS_SVM_ALARM_ALARM) + ")";
            }
                
            return strRet;
        }

        #endregion OnEvent, OnResponse

        /// <summary>
        /// Builds the shell and then blocks in LogIn until the operator signs in or cancels. The
        /// window stays hidden until a successful login response makes it visible. In the designer
        /// the constructor stops right after the model type is set, so no services are resolved
        /// there.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            this.Visibility = Visibility.Hidden;
            
            CommonLib.CommUtil.SetModelType(MODEL_TYPE.MODEL_VMM);

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
			
			int langType = 0;

            CommonLib.Language.GetInstance().InitLanguage();
            CommonLib.EX_LANGUAGE_TYPE.InitLanguageTypes();
            // A stored language code greater than zero selects that language. A missing value or
            // zero falls back to LANGUAGE_TYPE.KOR.
            if (CommonLib.CommUtil.GetRegValue(@"SVM(VMM)\Language", ref langType) && langType > 0)
                CommonLib.Language.GetInstance().SetLanguage((CommonLib.LANGUAGE_TYPE)langType);
            else
                CommonLib.Language.GetInstance().SetLanguage(CommonLib.LANGUAGE_TYPE.KOR);

            // Every page control is created here and reused. Menu and wizard handlers swap them in
            // and out of ContentGrid, so each page keeps its state between visits.
            ucRegVMgateway = new RegistrationVMgateWay();
            ucRegDecoder = new RegistrationDecorder();
            ucRegWall = new RegistrationWall();
            ucAssignment = new Assignment();
            ucLayoutManagement = new LayoutManagement();
			ucLayoutManagementPopupUserControlMonitorLayoutView = new LayoutManagementPopupUserControlMonitorLayoutView();
            ucSequenceManagement = new SequenceManagement();
            ucSpotManagementWall = new SpotManagementWall();
            ucSpotManagementMonitor = new SpotManagementMonitor();
            ucSpotManagementCamera = new SpotManagementCamera();
            ucMonitorSequence = new MonitorSequenceControl();
            ucHotCommand = new HotCommandView();
            ucZipCode = new VMM.View.ZipCode();

            // Services come from App.UnityContainer, so they must be registered there before this
            // window is created.
            dataCenter = App.UnityContainer.Resolve<IDataCenter>();
            systemManager = App.UnityContainer.Resolve<ISystemManager>();

			// DAO Management system에 default model 로 Wall set!
			CommonLib.CommUtil.SetModelType(MODEL_TYPE.MODEL_VMM);

            // Set Event handler
            systemManager.EvtOnResponse += new SystemManager.OnRequestEventHandler(m_SysMan_EvtOnResponse);
            // Both handlers are attached before LogIn, because the login request sent there is
            // answered through EvtOnResponse and all later server events arrive through
            // EvtOnEvent.
            systemManager.EvtOnEvent += new SystemManager.OnEventEventHandler(m_SysMan_EvtOnEvent);

            //Create Dataman
            m_DataMan = new DllDataMan.DataMan(CommonLib.MAN_TYPE.MAN_SVM_CONTROLLER);

            //Set Dataman information to SystemManager
            systemManager.SetDataManObject(m_DataMan);

			// The system manager can close this window through OnClose.
			systemManager.OnClose += new DeleClose(Close);

			mainMenu.PreviewMouseDown += new MouseButtonEventHandler(mainMenu_PreviewMouseDown);
			mainTopMenu.SelectedItemChanged += new ucMainControlBar.WallComboItemEventHandler(mainTopMenu_SelectedItemChanged);
			mainTopMenu.MouseButtonClicked += new ucMainControlBar.ControlBarButtonEventHandler(mainTopMenu_MouseButtonClicked);
			mainMenu.SelectedItemChanged += new ucMainWindowMENU.TreeViewItemEventHandler(mainMenu_SelectedItemChanged);

            // The Next and Back buttons chain the registration pages in the order VM gateway,
            // wall, decoder, assignment. Each handler also selects the matching menu item by
            // index.
            ucRegVMgateway.buttonNext.Click += new RoutedEventHandler(buttonNext_Click);
            ucRegWall.buttonBack.Click += new RoutedEventHandler(buttonWallBack_Click);
            ucRegWall.buttonNext.Click += new RoutedEventHandler(buttonWallNext_Click);
            ucRegDecoder.buttonBack.Click += new RoutedEventHandler(buttonDecoderBack_Click);
            ucRegDecoder.buttonNext.Click += new RoutedEventHandler(buttonDecoderNext_Click);
            ucAssignment.buttonBack.Click += new RoutedEventHandler(buttonAssignmentBack_Click);
            
            // LogIn shows the login dialog modally. If the dialog is cancelled it sets IsClosed,
            // and the process ends here before the constructor returns.
            LogIn();

            if(IsClosed)
            {
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Set by LogIn when the login dialog is cancelled. The constructor and the logout button
        /// end the process when they see it.
        /// </summary>
        private bool isClosed = false;
        public bool IsClosed
        {
            get
            {
                return isClosed;
            }
            set
            {
                isClosed = value;
            }
        }

        /// <summary>
        /// True from the moment LogIn shows its dialog until a login is accepted, and still true
        /// after a cancel. LogIn ignores calls while it is set, and the disconnect branch of
        /// OnEvent uses it to skip its alert.
        /// </summary>
        private bool isLoggingNow = false;

        /// <summary>
        /// Page controls created in the constructor and reused for the window's lifetime.
        /// </summary>
        private RegistrationVMgateWay ucRegVMgateway = null;
        private RegistrationDecorder ucRegDecoder = null;
        private RegistrationWall ucRegWall = null;
        private Assignment ucAssignment = null;
        private LayoutManagement ucLayoutManagement = null;
		private LayoutManagementPopupUserControlMonitorLayoutView ucLayoutManagementPopupUserControlMonitorLayoutView = null;
        private SequenceManagement ucSequenceManagement = null;
        private SpotManagementWall ucSpotManagementWall = null;
        private SpotManagementMonitor ucSpotManagementMonitor = null;
        private SpotManagementCamera ucSpotManagementCamera = null;
        private MonitorSequenceControl ucMonitorSequence = null;
        private HotCommandView ucHotCommand = null;
        private VMM.View.ZipCode ucZipCode = null;
        /// <summary>
        /// Filled from the GETSETTING option response and used to prefill the login dialog. On a
        /// successful login its Uuid is replaced with the signed-in user's Uuid, which OnEvent
        /// compares with event Uuids to detect actions on this account.
        /// </summary>
        private CommonLib.Control.LogInInfo m_LoginInformation = null;
        
        private void button_DisplaySavedWallLayout_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void buttonWallBack_Click(object sender, RoutedEventArgs e)
        {
            // Registration tree items are addressed by position. These handlers pair index 0 with
            // the VM gateway page, 1 with the wall page, 2 with the decoder page and 3 with the
            // assignment page, so reordering the tree means changing every handler together. The
            // path text is rebuilt only when the container exists.
            TreeViewItem item = mainMenu.RegistrationNew.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
            if (item != null)
            {
                item.IsSelected = true;
                mainMenu.textblockMenuPath.Text = mainMenu.Registration.Header + " > " + item.Header;
            }
            // ContentGrid holds one page at a time: it is cleared before the new page is added.
            ContentGrid.Children.Clear();
            ContentGrid.Children.Add(ucRegVMgateway);
        }

        private void buttonDecoderBack_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = mainMenu.RegistrationNew.ItemContainerGenerator.ContainerFromIndex(1) as TreeViewItem;
            if (item != null)
            {
                item.IsSelected = true;
                mainMenu.textblockMenuPath.Text = mainMenu.Registration.Header + " > " + item.Header;
            }
            ContentGrid.Children.Clear();
            ContentGrid.Children.Add(ucRegWall);
        }

        private void buttonAssignmentBack_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = mainMenu.RegistrationNew.ItemContainerGenerator.ContainerFromIndex(2) as TreeViewItem;
            if (item != null)
            {
                item.IsSelected = true;
                mainMenu.textblockMenuPath.Text = mainMenu.Registration.Header + " > " + item.Header;
            }
            ContentGrid.Children.Clear();
            ContentGrid.Children.Add(ucRegDecoder);
        }

        private void buttonNext_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = mainMenu.RegistrationNew.ItemContainerGenerator.ContainerFromIndex(1) as TreeViewItem;
            if (item != null)
            {
                item.IsSelected = true;
                mainMenu.textblockMenuPath.Text = mainMenu.Registration.Header + " > " + item.Header;
            }
            ContentGrid.Children.Clear();
            ContentGrid.Children.Add(ucRegWall);
        }

        private void buttonWallNext_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = mainMenu.RegistrationNew.ItemContainerGenerator.ContainerFromIndex(2) as TreeViewItem;
            if (item != null)
            {
                item.IsSelected = true;
                mainMenu.textblockMenuPath.Text = mainMenu.Registration.Header + " > " + item.Header;
            }
            ContentGrid.Children.Clear();
            ContentGrid.Children.Add(ucRegDecoder);
        }

        private void buttonDecoderNext_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = mainMenu.RegistrationNew.ItemContainerGenerator.ContainerFromIndex(3) as TreeViewItem;
            if (item != null)
            {
                item.IsSelected = true;
                mainMenu.textblockMenuPath.Text = mainMenu.Registration.Header + " > " + item.Header;
            }
            ContentGrid.Children.Clear();
            ContentGrid.Children.Add(ucAssignment);
        }

        // left menu에서 selected item changed 되었을 때
        private void mainMenu_SelectedItemChanged(TreeViewItem selectedItem)
        {
            // Shows the page for a left-menu item, chosen by the item's Tag string. Registration
            // pages hide the wall combo in the top bar. Every other page keeps the combo visible
            // and first requires at least one wall. An unknown Tag returns without changing the
            // page.
            UserControl ctrl = null;
            bool bwallmenu = true;

            if (selectedItem.Tag.ToString() == "[MENU]VM Gateway")
            {
                ctrl = ucRegVMgateway;
                mainMenu.textblockMenuPath.Text = mainMenu.RegistrationNew.Header + " > " + selectedItem.Header;
                bwallmenu = false;
            }
            else if (selectedItem.Tag.ToString() == "[MENU]Decorder")
            {
                ctrl = ucRegDecoder;
                mainMenu.textblockMenuPath.Text = mainMenu.RegistrationNew.Header + " > " + selectedItem.Header;
                bwallmenu = false;
            }
            else if (selectedItem.Tag.ToString() == "[MENU]Wall")
            {
                ctrl = ucRegWall;
                mainMenu.textblockMenuPath.Text = mainMenu.RegistrationNew.Header + " > " + selectedItem.Header;
                bwallmenu = false;
            }
            else if (selectedItem.Tag.ToString() == "[MENU]Assignment")
            {
				// If the wall list exists and is empty, a warning is shown and the current page
				// stays. A null list is not treated as empty, so the page opens.
				List<BaseUnit> items = dataCenter.SelectItemList(CHANNEL_TYPE.WALL_DEVICE, DEF_VALUE.SELECT) as List<BaseUnit>;
                if (items != null)
                {
                    if (items.Count == 0)
                    {
						CommonLib.Language lang = CommonLib.Language.GetInstance();
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, lang.GetText(LANG_SVM.IDS_SVM_MSG_WARNING_NOTADDWALL), this);
						return;
                    }
                }

				ctrl = ucAssignment;
                mainMenu.textblockMenuPath.Text = mainMenu.RegistrationNew.Header + " > " + selectedItem.Header;
                bwallmenu = false;

            }
            else if (selectedItem.Tag.ToString() == "[MENU]Layout Management")
            {
				List<BaseUnit> items = dataCenter.SelectItemList(CHANNEL_TYPE.WALL_DEVICE, DEF_VALUE.SELECT) as List<BaseUnit>;
                if (items != null)
                {
                    if (items.Count == 0)
                    {
						CommonLib.Language lang = CommonLib.Language.GetInstance();
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, lang.GetText(LANG_SVM.IDS_SVM_MSG_WARNING_NOTADDWALL), this);
						return;
                    }
                }

                ctrl = ucLayoutManagement;
				// Layout management shows its path under the spot-management group header, as do
				// the monitor spot, tile spot and monitor sequence pages. The sequence, wall spot
				// and hot command pages show only their own header.
				mainMenu.textblockMenuPath.Text = mainMenu.SpotManagementNew.Header + " > " + selectedItem.Header;
            }
            else if (selectedItem.Tag.ToString() == "[MENU]Sequence Management")
            {
				List<BaseUnit> items = dataCenter.SelectItemList(CHANNEL_TYPE.WALL_DEVICE, DEF_VALUE.SELECT) as List<BaseUnit>;
                if (items != null)
                {
                    if (items.Count == 0)
                    {
						CommonLib.Language lang = CommonLib.Language.GetInstance();
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, lang.GetText(LANG_SVM.IDS_SVM_MSG_WARNING_NOTADDWALL), this);
						return;
                    }
                }

				ctrl = ucSequenceManagement;
				mainMenu.textblockMenuPath.Text = mainMenu.Wall_Sequence.Header.ToString();
            }
            else if (selectedItem.Tag.ToString() == "[MENU]Wall Spot")
            {
				List<BaseUnit> items = dataCenter.SelectItemList(CHANNEL_TYPE.WALL_DEVICE, DEF_VALUE.SELECT) as List<BaseUnit>;
                if (items != null)
                {
                    if (items.Count == 0)
                    {
						CommonLib.Language lang = CommonLib.Language.GetInstance();
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, lang.GetText(LANG_SVM.IDS_SVM_MSG_WARNING_NOTADDWALL), this);
						return;
                    }
                }

				ctrl = ucSpotManagementWall;
				mainMenu.textblockMenuPath.Text = mainMenu.Wall_Spot.Header.ToString();
            }
            else if (selectedItem.Tag.ToString() == "[MENU]Monitor Spot")
            {
				List<BaseUnit> items = dataCenter.SelectItemList(CHANNEL_TYPE.WALL_DEVICE, DEF_VALUE.SELECT) as List<BaseUnit>;
                if (items != null)
                {
                    if (items.Count == 0)
                    {
						CommonLib.Language lang = CommonLib.Language.GetInstance();
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, lang.GetText(LANG_SVM.IDS_SVM_MSG_WARNING_NOTADDWALL), this);
						return;
                    }
                }

				ctrl = ucSpotManagementMonitor;
				mainMenu.textblockMenuPath.Text = mainMenu.SpotManagementNew.Header + " > " + selectedItem.Header;
            }
            else if (selectedItem.Tag.ToString() == "[MENU]Tile Spot")
            {
				List<BaseUnit> items = dataCenter.SelectItemList(CHANNEL_TYPE.WALL_DEVICE, DEF_VALUE.SELECT) as List<BaseUnit>;
                if (items != null)
                {
                    if (items.Count == 0)
                    {
						CommonLib.Language lang = CommonLib.Language.GetInstance();
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, lang.GetText(LANG_SVM.IDS_SVM_MSG_WARNING_NOTADDWALL), this);
						return;
                    }
                }

				ctrl = ucSpotManagementCamera;
				mainMenu.textblockMenuPath.Text = mainMenu.SpotManagementNew.Header + " > " + selectedItem.Header;
            }
            else if (selectedItem.Tag.ToString() == "[MENU]Monitor Sequence")
            {
				List<BaseUnit> items = dataCenter.SelectItemList(CHANNEL_TYPE.WALL_DEVICE, DEF_VALUE.SELECT) as List<BaseUnit>;
                if (items != null)
                {
                    if (items.Count == 0)
                    {
						CommonLib.Language lang = CommonLib.Language.GetInstance();
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, lang.GetText(LANG_SVM.IDS_SVM_MSG_WARNING_NOTADDWALL), this);
						return;
                    }
                }

				ctrl = ucMonitorSequence;
				mainMenu.textblockMenuPath.Text = mainMenu.SpotManagementNew.Header + " > " + selectedItem.Header;
            }
			else if (selectedItem.Tag.ToString() == "[MENU]Hot Command")
			{
				List<BaseUnit> items = dataCenter.SelectItemList(CHANNEL_TYPE.WALL_DEVICE, DEF_VALUE.SELECT) as List<BaseUnit>;
				if (items != null)
				{
					if (items.Count == 0)
					{
						CommonLib.Language lang = CommonLib.Language.GetInstance();
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, lang.GetText(LANG_SVM.IDS_SVM_MSG_WARNING_NOTADDWALL), this);
						return;
					}
				}

				ctrl = ucHotCommand;
				mainMenu.textblockMenuPath.Text = mainMenu.Hot_Command.Header.ToString();
			}
            else
            {
                return;
            }
            // The old page is removed before the new one is added, and then the wall combo is
            // shown or hidden to suit the new page.
            ContentGrid.Children.Clear();
            ContentGrid.Children.Add(ctrl);

            mainTopMenu.SetWallComboVisible(bwallmenu);
        }
        
        // top menu control bar 의 버튼 컨트롤 clicked 되었을 때
		private void mainTopMenu_MouseButtonClicked(object sender, RoutedEventArgs e)
		{
			// Handles every top-bar button, chosen by the sender's Tag string, and ignores senders
			// without a Tag. The two wall-mode toggles send a request, and when no request is
			// accepted they put the toggle back and raise m_bWallModeButtonDoNothing just before
			// doing so.
			CommonLib.Language lang = CommonLib.Language.GetInstance();

			if (sender == null || ((FrameworkElement)sender).Tag == null)
				return;

			// Stop acts only when the toggle has just become checked. A request is sent only if
			// the data center's copy of the selected wall is not already stopped. When
			// SVMC_SetWallMode returns true the toggle stays checked; otherwise it is unchecked
			// again. Example: the wall is already stopped, so no request goes out and the toggle
			// is reset.
			if (((FrameworkElement)sender).Tag.ToString() == "WallModeStop")
			{
				Boolean nRet = true;
				// Stop 버튼을 check시키는 경우
				if (((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked == true)
				{
					nRet = true;

					/* WallDevice stop 처리 수정*/
					WallComboItem comboItem = this.mainTopMenu.GetSelectedWallItem() as WallComboItem;
					if (comboItem != null && comboItem.wallDevice != null)
					{
						VideoWall walldevice = comboItem.wallDevice;
						// The data center's copy supplies the last mode, while the combo's copy
						// supplies the Uuids for the request.
						VideoWall inDataCenterWall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, walldevice.Uuid) as VideoWall;

						if (inDataCenterWall != null && inDataCenterWall.m_LastWallModeType != WALLMODE.WALL_STOP)
						{
							if (systemManager.SVMC_SetWallMode(walldevice.ParentUuid, walldevice.Uuid, WALLMODE.WALL_STOP, Guid.Empty))
							{
								nRet = false;
							}
						}
					}

					if (nRet && ((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked != false)
					{
						this.mainTopMenu.m_bWallModeButtonDoNothing = true;
						((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked = false;
					}
				}
			}
			else if (((FrameworkElement)sender).Tag.ToString() == "WallModeRun")
			{
				// Run 버튼을 check시키는 경우
				if (((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked == false)
				{
					// Run acts when the toggle reads unchecked after the click, and only for a
					// stopped wall with a mode item selected. If the request is not accepted, the
					// toggle is checked again.
					Boolean nRet = true;

					/* WallDevice run 처리 수정*/
					WallComboItem comboItem = this.mainTopMenu.GetSelectedWallItem() as WallComboItem;
					if (comboItem != null && comboItem.wallDevice != null)
					{
						VideoWall walldevice = comboItem.wallDevice;
						VideoWall inDataCenterWall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, walldevice.Uuid) as VideoWall;

						if (inDataCenterWall != null && inDataCenterWall.m_LastWallModeType == WALLMODE.WALL_STOP)
						{
							// A selected item whose mode is stop is changed in place to
							// WALL_LAYOUT before the request, so the same combo item keeps that
							// mode afterwards.
							WallModeComboItem tempItem = this.mainTopMenu.GetSelectedWallModeItem() as WallModeComboItem;
							if (tempItem != null)
							{
								if (tempItem.wallModeType == WALLMODE.WALL_STOP)
								{
									/* RUN을 WALL_LAYOUT으로 대체함*/
									tempItem.wallModeType = WALLMODE.WALL_LAYOUT;
								}
								if (systemManager.SVMC_SetWallMode(walldevice.ParentUuid, walldevice.Uuid, tempItem.wallModeType, tempItem.WallModeUuid))
								{
									nRet = false;
								}
							}
						}
					}

					if (nRet && ((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked != true)
					{
						this.mainTopMenu.m_bWallModeButtonDoNothing = true;
						((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked = true;
					}
				
				}
			}
			else if (((FrameworkElement)sender).Tag.ToString() == "Logout")
			{
				// Logout ends the session the same way as the server-driven cases in OnEvent, then
				// shows the login dialog. Cancelling that dialog ends the process.
				if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.WARNING, lang.GetText(LANG_SVM.IDS_CMS_CHECK_LOGOUT), this) == MessageBoxResult.Yes)
				{
					systemManager.SVMC_ServerLogout();
					systemManager.SVM_Release();
					ucLogView.ClearLog();
					Hide();
					LogIn();

					if (IsClosed)
					{
						Environment.Exit(0);
					}
				}
			}
			else if (((FrameworkElement)sender).Tag.ToString() == "Setting Form")
			{
				// Settings are opened through a data center event. UpdateLanguage runs afterwards,
				// so a language changed there shows at once in the menu and the log view.
				EventObj evt = new EventObj(EVENT_TYPE.EVT_NOTIFY_DATACENTER, CommonLib.SUB_EVENT_TYPE.SUB_EVT_DATACENTER_SETFORM);
				dataCenter.UpdateDataCenter(evt);
				UpdateLanguage();
			}
			else if (((FrameworkElement)sender).Tag.ToString() == "SettingOSD Form")
			{
				// The sender's Uid carries the OSD flag string. The OSD sizes from the top bar are
				// written into the wall, and SVMC_SetOSD is sent only when SVMC_SetWallInfo
				// reports success.
				VideoWall wall = dataCenter.GetSelectedWall() as VideoWall;
				if (wall != null)
				{
					VideoWall tempwall = wall;
					tempwall.m_strWallOsdflag = ((FrameworkElement)sender).Uid;
					tempwall.m_nOsdTextSize = mainTopMenu.OSDTextSize;
					tempwall.m_nOsdIconSize = mainTopMenu.OSDIconSize;
					tempwall.m_nMapTileSize = mainTopMenu.MapTileSize;
					if (systemManager.SVMC_SetWallInfo(tempwall, true))
					{
						systemManager.SVMC_SetOSD(wall.ParentUuid, wall.Uuid, Guid.Empty, ((FrameworkElement)sender).Uid,
							tempwall.m_nOsdTextSize, tempwall.m_nOsdIconSize, tempwall.m_nMapTileSize);
					}
				}
			}
			else if (((FrameworkElement)sender).Tag.ToString() == "WallSpotReset")
			{

				WallComboItem comboItem = this.mainTopMenu.GetSelectedWallItem() as WallComboItem;
				if (comboItem != null && comboItem.wallDevice != null)
				{
					VideoWall walldevice = comboItem.wallDevice;
					VideoWall inDataCenterWall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, walldevice.Uuid) as VideoWall;

					// A spot reset is sent only while the wall's last mode is WALL_SPOT, using
					// that spot's Uuid. Otherwise an error goes to the debug log.
					if (inDataCenterWall != null && inDataCenterWall.m_LastWallModeType == WALLMODE.WALL_SPOT)
					{
						systemManager.SVMC_WallSpotReset(inDataCenterWall.ParentUuid, inDataCenterWall.Uuid, inDataCenterWall.m_LastWallModeUuid);
					}
					else
					{
						LogManager.OutputDebugString("MainWindow.mainTopMenu_MouseButtonClicked() - inDataCenterWall == null || inDataCenterWall.m_LastWallModeType != CommonLib.WALLMODE.WALL_SPOT", LogLib.SUB_LOG_TYPE.LOG_ERROR);
					}
				}
				else
				{
					LogManager.OutputDebugString("MainWindow.mainTopMenu_MouseButtonClicked() - comboItem == null || comboItem.wallDevice == null", LogLib.SUB_LOG_TYPE.LOG_ERROR);
				}
			}
		}

		/// <summary>
		/// Runs when a wall is picked in the top bar, and also when UpdateWallComboItem moves the
		/// selection off a deleted wall. The data center is told about the new wall first, using
		/// the copy from DeepCopy. The wall's last mode is then requested, and
		/// m_SysMan_EvtOnResponse routes that answer to mainTopMenu.OnResponse.
		/// </summary>
		private void mainTopMenu_SelectedItemChanged(WallComboItem item)
		{
			// change Wall mode create item
			EventObj evt = new EventObj(EVENT_TYPE.EVT_NOTIFY_DATACENTER, CommonLib.SUB_EVENT_TYPE.SUB_EVT_DATACENTER_CHANGED_WALL);
			VideoWall wlItem = item.wallDevice.DeepCopy();
			evt.m_lstData.Add(wlItem);
			dataCenter.UpdateDataCenter(evt);
			systemManager.SVMC_GetLastWallMode(item.wallDevice.ParentUuid, item.wallDevice.Uuid);
		}

		private void mainMenu_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
		}
        
        /// <summary>
        /// Mainwindow의 title bar를 마우스로 잡으면 window가 이동되게 하는 함수
        /// title bar : VMGateway Management System (title text bar)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutRoot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        // left main menu에서 parent 클릭 시 expand & collapse 되는 method
        private void ucMainWindowMENU_MouseDown(object sender, MouseButtonEventArgs e)
        {
            object item = e.OriginalSource;
            

        }
		
        /// <summary>
        /// mainwindow에서 mouse down 이벤트 처리
        /// text : userid0
        /// grid : 어디선가 탭한 영역(비어있는 각 컨트롤의 넓이 영역)
        /// 비어있는 구분이 되지 않는 영역에 Focus 조작 시 모니터 오검출
        /// </summary>
        void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a click on a TextBlock whose text is longer than four characters and starts
            // with "user" gets past this filter. "user01" passes, while "user" (too short) and
            // "Users" (case differs) do not.
            TextBlock focused_ctrl = e.OriginalSource as TextBlock;
            if (focused_ctrl == null)
                return;

            UserControl ctrl = null;
            bool bwallmenu = true;
            if (focused_ctrl.Text.Length > 4 && focused_ctrl.Text.Substring(0, 4) == "user")
            {
                
            }
            else
            {
                return;
            }

            ContentGrid.Children.Clear();
            ContentGrid.Children.Add(ctrl);
        }
        /// <summary>
        /// mainwindow 종료 버튼 클릭했을 때 발생하는 이벤트
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();
            
            // After confirmation, the server session is logged out and the process ends at
            // Environment.Exit.
            if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.WARNING, lang.GetText(LANG_SVM.IDS_SVM_CHECK_LOGOUT), this) == MessageBoxResult.Yes)
            {
                systemManager.SVMC_ServerLogout();
				Environment.Exit(0);
				systemManager.ReleaseDataMan();
                systemManager.SVM_Release();
                Close();
            }
        }

        /// <summary>
        /// 윈도우 화면 최소화
        /// </summary>
        private void buttonMinimized_Click(object sender, RoutedEventArgs e)
        {
            if (WindowState != System.Windows.WindowState.Minimized)
            {
                WindowState = System.Windows.WindowState.Minimized;
            }

        }

        /// <summary>
        /// Mainwindow 화면 크기조정
        /// </summary>
        private void buttonMaximized_Click(object sender, RoutedEventArgs e)
        {
            if (WindowState == System.Windows.WindowState.Maximized)
                WindowState = System.Windows.WindowState.Normal;
            else
                WindowState = System.Windows.WindowState.Maximized;

        }

        /// <summary>
        /// 언어 설정 변경시 text값 변경
        /// </summary>
        private void UpdateLanguage()
        {
            // Refreshes localized text only in the left menu and the log view.
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            mainMenu.UpdateLanguage();
            ucLogView.UpdateLanguage();
        }

        /// <summary>
        /// Main window's LogIn
        /// </summary>
        private void LogIn()
        {
            // Shows the login dialog and sends the login request. isLoggingNow stops nested calls,
            // such as a teardown triggered while the dialog is open, from opening a second dialog.
            // The outcome arrives later as REQ_LOGIN_RESPONSE, whose failure path calls LogIn
            // again, so the dialog reappears until a login succeeds or is cancelled.
            if (!isLoggingNow)
            {
                // Setup login window Information
                LoginWindow loginWindow = new LoginWindow();
                Nullable<bool> result = false;

                // The system info request is sent before the dialog opens. The stored login
                // information, if it has already been received, prefills the dialog.
                systemManager.SVMC_GetSystemInfo();
                if (m_LoginInformation != null)
                {
                    loginWindow.SetLoginInfo(m_LoginInformation);
                }

                isLoggingNow = true;
                result = loginWindow.ShowDialog();
                // Cleared only after the dialog returns, so disconnect events that arrive while it
                // is open stay ignored.
                isSMDisconnected = false;

                // Cancelling releases the data manager and the system manager and closes the
                // window. isLoggingNow stays true, so later LogIn calls do nothing.
                if (result == false)
                {
                    systemManager.ReleaseDataMan();
                    systemManager.SVM_Release();
                    Close();
                    IsClosed = true;
                }
                else
                {
                    isLoggingNow = false;

                    string address = string.Empty;
                    string Port = string.Empty;
                    string type = string.Empty;
                    // Address, port and type are read back from the registry. An empty or
                    // non-numeric SMPort (none saved yet) gives port 0, and the login then fails.
                    CommUtil.GetRegValue("SVM(VMM)\\SMAddress", ref address);
                    CommUtil.GetRegValue("SVM(VMM)\\SMPort", ref Port);
                    CommUtil.GetRegValue("SVM(VMM)\\SMSelectedType", ref type);

                    CommonLib.Control.LogInInfo loginInfo = new CommonLib.Control.LogInInfo();
                    loginInfo.m_strAddress = address;
                    UInt32.TryParse(Port, out loginInfo.m_nPort);
                    loginInfo.m_strID = loginWindow.loginBox.Text;
                    loginInfo.m_strPassword = loginWindow.passwordBox.Password;
                    // The saved-ID checkbox is sent as 1 or 0.
                    if (loginWindow.GetCheckSavedID == true)
                    {
                        loginInfo.m_IsSaveID = 1;
                    }
                    else
                    {
                        loginInfo.m_IsSaveID = 0;
                    }

                    // SVM CONTROLLER을 실행하여 요청순서 (데이터를 수신)
                    if (systemManager.SVMC_ServerLogIn(loginInfo) == false)
                    {
						// A login request that cannot be sent gets an error, a full teardown and a
						// fresh LogIn. isLoggingNow is false by now, so the recursive call shows
						// the dialog again, one stack level deeper for each failure.
						popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, CommonLib.Language.GetInstance().GetText(LANG_SVM.IDS_SVM_ERROR_UNKNOWN), this);
                        systemManager.SVMC_ServerLogout();
                        systemManager.SVM_Release();
                        ucLogView.ClearLog();
                        Hide();
                        LogIn();
                    }
                }
            }
        }

        /// <summary>
        /// OnEvent event callback function
        /// </summary>
        private void m_SysMan_EvtOnEvent(object sender, EventObj EvtObj)
        {
            // The log pass runs before OnEvent so that log lines are built from the data center
            // state before the event is applied. Both methods re-post themselves separately when
            // called off the UI thread.
            LogStatusBarManager(EvtObj);
            OnEvent(EvtObj);
        }

        /// <summary>
        /// Applies a wall-mode change in four steps. It finds the item now running, updates the top
        /// bar if that wall is selected, and writes either a run line or, for a known wall going to
        /// stop, a stop line naming what ran before. Finally it records the new mode in
        /// dicLastWallInfo.
        /// </summary>
        private void Evt_WallModeChanged(EventObj EvtObj)
        {
            WallInfo wallinfo = null;
            if (EvtObj.m_lstData.Count > 0 && (wallinfo = EvtObj.m_lstData[0] as WallInfo) != null)
            {
                BaseObj item = null;

                switch (wallinfo.m_nWallMode)
                {
                    // A stop carries a wall layout Uuid, so it is resolved as a layout too. If
                    // that Uuid matches a layout, GetWallMode writes a run line for the layout
                    // instead of a stop line.
                    case WALLMODE.WALL_STOP:
                    case WALLMODE.WALL_LAYOUT:
                        item = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_LAYOUT, wallinfo.m_WallItemUuid);
                        break;
                    case WALLMODE.WALL_SEQUENCE:
                        item = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_SEQUENCE, wallinfo.m_WallItemUuid);
                        break;
                    case WALLMODE.WALL_SPOT:
                        item = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_SPOT, wallinfo.m_WallItemUuid);
                        break;
					case WALLMODE.MONITOR_SPOT:
						item = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_SPOT, wallinfo.m_WallItemUuid);
						break;
                    case WALLMODE.TILE_SPOT:
                        item = dataCenter.SelectItem(CONFIGURATION_TYPE.TILE_SPOT, wallinfo.m_WallItemUuid);
                        break;
                    default:
                        break;
                }

				WallComboItem comboItem = this.mainTopMenu.GetSelectedWallItem() as WallComboItem;
				// The top bar is updated only for the wall it currently shows, and the item passed
				// may be null.
				if (comboItem != null && comboItem.wallDevice != null && comboItem.wallDevice.Uuid == wallinfo.m_WallUuid)
					mainTopMenu.SetWallMode(item as BaseConfig, wallinfo.m_nWallMode);

                // Finding the running item logs a run line through GetWallMode. Otherwise, for a
                // wall seen before, the previous entry names what was running, and a stop line is
                // written when the mode has just become stop. Example: last mode WALL_SEQUENCE
                // with sequence "S1", new mode WALL_STOP with no matching layout; the line shows
                // the sequence label, "S1", the stop text and the wall name.
                if (item != null)
                {
                    GetWallMode(item as BaseConfig);
                }
                else if (dicLastWallInfo.ContainsKey(wallinfo.m_WallUuid))
                {
                    string type = "";
                    string name = "";
                    CommonLib.Language lang = CommonLib.Language.GetInstance();

                    if (!dicLastWallInfo.ContainsKey(wallinfo.m_WallUuid))
                        dicLastWallInfo.Add(wallinfo.m_WallUuid, wallinfo);

                    switch (dicLastWallInfo[wallinfo.m_WallUuid].m_nWallMode)
                    {
                        case WALLMODE.WALL_SEQUENCE:
                            type = lang.GetText(LANG_SVM.IDS_SVM_WALL_SEQUENCE);
                            WallSequence seq = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_SEQUENCE, dicLastWallInfo[wallinfo.m_WallUuid].m_WallItemUuid) as WallSequence;
                            if (seq != null)
                            {
                                name = seq.Name;
                            }
                            break;
                        case WALLMODE.WALL_SPOT:
                            type = lang.GetText(LANG_SVM.IDS_SVM_WALL_SPOT);
                            WallSpot spot = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_SPOT, dicLastWallInfo[wallinfo.m_WallUuid].m_WallItemUuid) as WallSpot;
                            if (spot != null)
                            {
                                name = spot.Name;
                            }
                            break;
						case WALLMODE.MONITOR_SPOT:
							type = lang.GetText(LANG_SVM.IDS_SVM_MONITOR_SPOT);
							MonitorSpot monitorSpot = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_SPOT, dicLastWallInfo[wallinfo.m_WallUuid].m_WallItemUuid) as MonitorSpot;
							if (monitorSpot != null)
							{
								name = monitorSpot.Name;
							}
							break;
						case WALLMODE.TILE_SPOT:
                            type = lang.GetText(LANG_SVM.IDS_SVM_TILE_SPOT);
                            TileSpot tilespot = dataCenter.SelectItem(CONFIGURATION_TYPE.TILE_SPOT, dicLastWallInfo[wallinfo.m_WallUuid].m_WallItemUuid) as TileSpot;
                            if (tilespot != null)
                            {
                                name = tilespot.Name;
                            }
                            break;
                        case WALLMODE.WALL_LAYOUT:
                            type = lang.GetText(LANG_SVM.IDS_SVM_WALL_LAYOUT);
                            WallLayout layout = dataCenter.SelectItem(CONFIGURATION_TYPE.WALL_LAYOUT, dicLastWallInfo[wallinfo.m_WallUuid].m_WallItemUuid) as WallLayout;
                            if (layout != null)
                            {
                                name = layout.Name;
                            }
                            break;
                        default:
                            break;
                    }

                    if (dicLastWallInfo[wallinfo.m_WallUuid].m_nWallMode != wallinfo.m_nWallMode && wallinfo.m_nWallMode == WALLMODE.WALL_STOP)
                    {
                        VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, wallinfo.m_WallUuid) as VideoWall;
                        WriteLog(type, name, lang.GetText(LANG_SVM.IDS_SVM_STOP), wall != null ? wall.Name : "(wallDevice is null)");
                    }
                }
                // The new WallInfo replaces any earlier one, so the next change is compared
                // against this one.
                if (dicLastWallInfo.ContainsKey(wallinfo.m_WallUuid))
                    dicLastWallInfo[wallinfo.m_WallUuid] = wallinfo;
                else
                    dicLastWallInfo.Add(wallinfo.m_WallUuid, wallinfo);
			}
        }

        /// <summary>
        /// OnResponse event callback function
        /// </summary>
        public void m_SysMan_EvtOnResponse(object sender, RequestObj ResObj)
        {
            // 로그 set
            CommonLib.Language lang = CommonLib.Language.GetInstance();

			// Handles every response from the system manager: first the log pass, then per-command
			// work. Logging before the data center update lets delete responses still name the
			// removed object. Login results control the window's visibility and the login loop,
			// and most other results go to the data center. This method does not re-post itself to
			// the UI thread.
			LogStatusBarManager(ResObj);

            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.REQ_LOGIN_RESPONSE:
                    {
                        if (ResObj.m_nResCode == RES_CODE.SUCCESS)
                        {
                            User tempuser = new User(Guid.Empty, Guid.Empty);
                            // A placeholder User with empty Uuids is appended so the loop below
                            // always finds a User. A User already in the response comes earlier
                            // and wins, because the loop stops at the first match.
                            ResObj.m_lstData.Add(tempuser);
                            foreach (BaseObj obj in ResObj.m_lstData)
                            {
                                if (obj.GetType() == typeof(User))
                                {
                                    mainTopMenu.SetLoginInformation(obj as User);
									// Relies on m_LoginInformation having been filled by an
									// earlier GETSETTING response. Its Uuid becomes the signed-in
									// user's Uuid.
									m_LoginInformation.Uuid = ((User)obj).Uuid;

                                    List<BaseUnit> wallUnits = dataCenter.SelectItemList(CHANNEL_TYPE.WALL_DEVICE, DEF_VALUE.SELECT) as List<BaseUnit>;
                                    List<VideoWall> walllist = new List<VideoWall>();
                                    // Every item of the wall list is cast to VideoWall for the
                                    // top-bar combo.
                                    foreach (VideoWall wall in wallUnits)
                                    {
                                        walllist.Add(wall);
                                    }

                                    mainTopMenu.RefreshComboBox(walllist);

                                    // With walls present, the first page is layout management.
                                    // With none, registration starts at the VM gateway page.
                                    if (wallUnits.Count > 0)
                                    {
                                        mainMenu.SpotManagementNew.IsSelected = true;
                                        mainMenu.Layout_Management.IsSelected = true;
                                    }
                                    else
                                    {
                                        mainMenu.RegistrationNew.IsSelected = true;
                                        mainMenu.Registration_VMGNew.IsSelected = true;
                                    }

                                    for (int i = 0; i < ResObj.m_lstData.Count; i++)
                                    {
                                        if (ResObj.m_lstData[i].GetType() == typeof(CommonLib.Control.LogInInfo))
                                        {
                                            CommonLib.Control.LogInInfo logininfo = null;
                                            logininfo = ((CommonLib.Control.LogInInfo)ResObj.m_lstData[i]).Copy();
                                            // The license feature ID from a LogInInfo in the
                                            // response refreshes the wall types that the wall
                                            // registration page offers.
                                            ucRegWall.RefreshWallType(logininfo.m_nLicenseFeatureID);
                                        }
                                    }

                                    break;
                                }
                            }
                            // The window first becomes visible here, which also collapses the left
                            // menu through Window_IsVisibleChanged.
                            this.Visibility = Visibility.Visible;
                            UpdateLanguage();
                        }
                        else
                        {
                            // Only the lock and password-change branches read logininfo.
                            CommonLib.Control.LogInInfo logininfo = ResObj.m_lstData[0] as CommonLib.Control.LogInInfo;

                            if (ResObj.m_nResCode == RES_CODE.CS_CHECK_FAIL_RESULT_NOT_EXIST_ACCOUNT || ResObj.m_nResCode == RES_CODE.LOGIN_FAIL_ID_FAIL_FROM_NDS)
                            {
                                lang = CommonLib.Language.GetInstance();
                                var result = popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText(LANG_SVM.IDS_CMS_POP_WRONG_ID));
                            }
                            else if (ResObj.m_nResCode == RES_CODE.CS_CHECK_FAIL_RESULT_FALSE_PASSWORD || ResObj.m_nResCode == RES_CODE.LOGIN_FAIL_PW_FAIL_FROM_NDS)
                            {
                                lang = CommonLib.Language.GetInstance();
                                var result = popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText(LANG_SVM.IDS_CMS_POP_NOTMATCH_PW));
                            }
                            else if (ResObj.m_nResCode == RES_CODE.CS_CHECK_FAIL_RESULT_ALREADY_CONNECTED)
                            {
                                lang = CommonLib.Language.GetInstance();
                                var result = popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText(LANG_SVM.IDS_CMS_LOGIN_USER_FULL));
                            }
                            else if (ResObj.m_nResCode == RES_CODE.CS_CHECK_FAIL_RESULT_ALREADY_LOGINED_ID || ResObj.m_nResCode == RES_CODE.LOGIN_FAIL_ALREADY_ACCESSED_FROM_NDS_OR_UAC)
                            {
                                lang = CommonLib.Language.GetInstance();
                                var result = popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText(LANG_SVM.IDS_CMS_POP_USER_CONFLICT));
                            }
                            else if (ResObj.m_nResCode == RES_CODE.CS_CHECK_FAIL_RESULT_LOCK_IP || ResObj.m_nResCode == RES_CODE.LOGIN_FAIL_LOCK_IP_FROM_NDS || ResObj.m_nResCode == RES_CODE.LOGIN_FAIL_LOCK_ACCOUNT_FROM_NDS)
                            {
                                lang = CommonLib.Language.GetInstance();
                                // The failed-attempt count and the lock time fill two localized
                                // templates, for example with 5 and 10. The second text is placed
                                // in parentheses after the first.
                                var result = popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, String.Format(lang.GetText(LANG_SVM.IDS_CMS_LOGIN_FAIL_NUM), logininfo.m_nLogInFailCnt) + " (" + String.Format(lang.GetText(LANG_SVM.IDS_CMS_LOGIN_TRY_AGAIN), logininfo.m_nLockTime) + ")");
                            }
							else if (ResObj.m_nResCode == RES_CODE.RESULT_WALL_PERMISSION)
							{
								lang = CommonLib.Language.GetInstance();
								var result = popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText(LANG_SVM.IDS_SVM_MSG_ERROR_NOAUTHORITY_VIDEOWALL));
							}
                            // forced changed password on first login
                            else if (ResObj.m_nResCode == RES_CODE.CS_CHECK_FAIL_PASSWORD_CHANGE_IS_REQUIRED || ResObj.m_nResCode == RES_CODE.LOGIN_FAIL_CHANGE_PASSWORD_FROM_NDS)
                            {
                                // A required password change opens the change dialog for the ID
                                // that tried to sign in. After it closes, the login dialog is
                                // shown again.
                                popupWindowPasswardChage popup = new popupWindowPasswardChage();
                                popup.m_strUserID = logininfo.m_strID;
                                popup.ShowDialog();
                            }
                            // sm, uac timeout
                            else if (ResObj.m_nResCode == RES_CODE.RESULT_LOGIN_NDSERVER_NO_RESPONSE)
                            {
                                lang = CommonLib.Language.GetInstance();
                                var result = popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText(LANG_SVM.IDS_CMS_MSG_FAIL_CONNECTION) + "\n(No response from the server)");
                            }
                            else
                            {
                                lang = CommonLib.Language.GetInstance();
                                var result = popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText(LANG_SVM.IDS_CMS_MSG_FAIL_CONNECTION) + "\nError Code (" + ResObj.m_nResCode + ")");
                            }
                            // Every failure reopens the login dialog, so the operator can retry or
                            // cancel.
                            LogIn();
                        }
                        break;
                    }
                case REQ_TYPE.REQ_LOGOUT_RESPONSE:
                    if (ResObj.m_nResCode == RES_CODE.SUCCESS)
                    {
                        // A successful logout empties the data center.
                        dataCenter.RemoveAll();
                    }
                    break;
                case REQ_TYPE.REQ_OPTION_RESPONSE:
                    // GETSETTING carries the stored login information, which is copied for later
                    // logins. Every other option response goes to the data center.
                    if (ResObj.m_nSubCommand == SUB_REQ_TYPE.SUB_REQ_OPTION_GETSETTING)
                    {
                        for (int i = 0; i < ResObj.m_lstData.Count; i++)
                        {
                            if (ResObj.m_lstData[i].GetType() == typeof(CommonLib.Control.LogInInfo))
                                m_LoginInformation = ((CommonLib.Control.LogInInfo)ResObj.m_lstData[i]).Copy();
                        }
                    }
                    else
                    {
                        dataCenter.UpdateDataCenter(ResObj);
                    }
					// VMM 실행 중 권한 변경 시 VMM에도 바로 반영
					if (ResObj.m_nSubCommand == SUB_REQ_TYPE.SUB_REQ_SAVE_SETTING)
					{
						// After a saved setting, walls not yet tracked get an entry built from
						// their last mode type and Uuid. Entries already present are kept, not
						// refreshed. The data center has already applied the response by this
						// point.
						List<BaseUnit> walllist = dataCenter.SelectItemList(CHANNEL_TYPE.WALL_DEVICE, DEF_VALUE.SELECT) as List<BaseUnit>;
						if (walllist != null)
						{
							foreach (VideoWall wall in walllist)
							{
								VideoWall tempwall = wall;
								if (tempwall != null && !dicLastWallInfo.ContainsKey(tempwall.Uuid))
								{
									dicLastWallInfo.Add(tempwall.Uuid, new WallInfo(tempwall.Uuid, tempwall.m_LastWallModeType, tempwall.m_LastWallModeUuid));
								}
							}
						}
					}
                    break;
                case REQ_TYPE.REQ_SIGN_VMG_RESPONSE:
					{
						dataCenter.UpdateDataCenter(ResObj);
						break;
					}
                case REQ_TYPE.REQ_SAVE_CONFIG_RESPONSE:
					dataCenter.UpdateDataCenter(ResObj);
					break;
				case REQ_TYPE.REQ_DELETE_OBJECT_RESPONSE:
					dataCenter.UpdateDataCenter(ResObj);
					break;
                case REQ_TYPE.REQ_GET_LAST_WALLMODE:
                    // Last-wall-mode answers go to the top bar, not to the data center.
                    mainTopMenu.OnResponse(ResObj);
                    break;
                case REQ_TYPE.REQ_GET_RECORD_AUTH:
                case REQ_TYPE.REQ_RECORD_RPC:
                case REQ_TYPE.REQ_SAVE_WALL_LAYOUT:
                case REQ_TYPE.REQ_SAVE_WALL_TO_DEVICE:
                case REQ_TYPE.REQ_SAVE_WALL_INFO:
                case REQ_TYPE.REQ_SAVE_SETTING_INFO:
                    dataCenter.UpdateDataCenter(ResObj);
                    break;
                case REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE:
                case REQ_TYPE.REQ_RESPONSE_GET_EVENT_SOURCE:
                    dataCenter.UpdateDataCenter(ResObj);
                    break;
                default:
                    break;
            }
        }

		/// <summary>
		/// Writes a run line for a config item that a wall has started: the type label, the item's
		/// name, the run text, and its wall's name. Nothing is written when the wall is not found
		/// or when the config type is not one of the five handled here.
		/// </summary>
		private void GetWallMode(BaseConfig config)
		{
			CommonLib.Language lang = CommonLib.Language.GetInstance();

			BaseConfig update = config;
			VideoWall parentSvrMatix = null;
			switch (update.ConfigType)
			{
				case CONFIGURATION_TYPE.WALL_LAYOUT:
					WallLayout layout = update as WallLayout;
					if (layout != null)
						parentSvrMatix = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, layout.m_WallUuid) as VideoWall;

					if (parentSvrMatix != null)
					{
						WriteLog(
								lang.GetText(LANG_SVM.IDS_SVM_WALL_LAYOUT),
								layout.Name,
								lang.GetText(LANG_SVM.IDS_SVM_RUN),
								parentSvrMatix.Name
								);
					}
					break;
				case CONFIGURATION_TYPE.WALL_SEQUENCE:
					WallSequence sequence = update as WallSequence;
					if (sequence != null)
					{
						parentSvrMatix = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, sequence.m_WallUuid) as VideoWall;
					}

					if (parentSvrMatix != null)
					{
						WriteLog(
								lang.GetText(LANG_SVM.IDS_SVM_WALL_SEQUENCE),
								sequence.Name,
								lang.GetText(LANG_SVM.IDS_SVM_RUN),
								parentSvrMatix.Name
								);
					}
					break;
				case CONFIGURATION_TYPE.WALL_SPOT:
					WallSpot spot = update as WallSpot;
					if (spot != null)
					{
						parentSvrMatix = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, spot.m_WallUuid) as VideoWall;
					}

					if (parentSvrMatix != null)
					{
						WriteLog(
								lang.GetText(LANG_SVM.IDS_SVM_WALL_SPOT),
								spot.Name,
								lang.GetText(LANG_SVM.IDS_SVM_RUN),
								parentSvrMatix.Name
								);
					}
					break;
				case CONFIGURATION_TYPE.MONITOR_SPOT:
					MonitorSpot monitorSpot = update as MonitorSpot;
					if (monitorSpot != null)
					{
						parentSvrMatix = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, monitorSpot.m_WallUuid) as VideoWall;
					}

					if (parentSvrMatix != null)
					{
						WriteLog(
							lang.GetText(LANG_SVM.IDS_SVM_MONITOR_SPOT),
							monitorSpot.Name,
							lang.GetText(LANG_SVM.IDS_SVM_RUN),
							parentSvrMatix.Name
						);
					}
					break;
				case CONFIGURATION_TYPE.TILE_SPOT:
					TileSpot tilespot = update as TileSpot;
					if (tilespot != null)
					{
						parentSvrMatix = dataCenter.SelectItem(CHANNEL_TYPE.WALL_DEVICE, tilespot.m_WallUuid) as VideoWall;
					}

					if (parentSvrMatix != null)
					{
						WriteLog(
								lang.GetText(LANG_SVM.IDS_SVM_TILE_SPOT),
								tilespot.Name,
								lang.GetText(LANG_SVM.IDS_SVM_RUN),
								parentSvrMatix.Name
								);
					}
					break;
				default:
					break;
			}
		}

        /// <summary>
        /// Adds one line to the top of the log view with the wall name, a timestamp, the type, the
        /// item and the contents. The time uses the current language's culture and a 12-hour clock
        /// with its AM/PM designator; for example, 14:05:09 is shown as 02:05:09 after the
        /// culture's PM text. Errors, such as an unknown culture name, go to the debug log.
        /// </summary>
        public void WriteLog(string strType, string strItem, string strContents, string strWallDeviceName)
        {
            try
            {
                DateTime selectedtime = DateTime.Now;

                CommonLib.Language lang = CommonLib.Language.GetInstance();

                String SetCulture = lang.GetCulture();
                var culture = new System.Globalization.CultureInfo(SetCulture);
                String strformat = DateTime.Now.ToString("yyyy-MM-dd tt hh:mm:ss", culture);
                int maxLogCnt = 1000;

                // The limit comes from SVM(VMM)\MaxLogCnt, with 1000 as the default.
                CommUtil.GetRegValue(@"SVM(VMM)\MaxLogCnt", ref maxLogCnt, 1000);

                // The list is changed only while holding the log view's own lock object.
                lock (ucLog.LogListDataCollectionLock)
                {
                    // At the limit, the oldest line (the last index) is removed before the new one
                    // is inserted at index 0. With a limit of 1000 and 1000 lines, the count stays
                    // 1000. Only one line is removed per call, so a list already above a lowered
                    // limit keeps its size.
                    if (ucLog.LogListDataCollection.Count >= maxLogCnt)
                    {
                        ucLog.LogListDataCollection.RemoveAt(ucLog.LogListDataCollection.Count - 1);
                    }

                    ucLog.LogListDataCollection.Insert(0, new LogListData(strWallDeviceName, strformat, strType, strItem, strContents));
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString("MainWindow.WriteLog()-" + e.Message, LogLib.SUB_LOG_TYPE.LOG_ERROR);
            }
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Each time the window becomes visible, after a login or a reconnect, every top-level
            // menu item is collapsed.
            if ((bool)e.NewValue)
            {
                // 로그인 혹은 서버 재시작 시 모든 메인 매뉴 item을 접은 상태로
                foreach (TreeViewItem item in mainMenu.treeviewMainMenu.Items)
                {
                    item.IsExpanded = false;
                }
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing the window ends the whole process, including any threads still running.
            Environment.Exit(0);
        }
    }
}
