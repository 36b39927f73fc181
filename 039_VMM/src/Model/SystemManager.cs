using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.IManager;
using CommonLib.NetworkSVM;
using Unity;

namespace VMM.Model
{
	/// <summary>
	/// The VMM's layer over DataMan: each SVMC_/SVMS_ call becomes a RequestObj handed to DataMan
	/// through its input (as SystemMan hands requests on); DataMan's answers and events come back
	/// through the same input and are raised on EvtOnResponse / EvtOnEvent. A call returns whether
	/// DataMan took the request (false when no DataMan is set or it refused it). A command for a VMG
	/// goes to the VMG (SystemManager.Vmg.cs).
	/// </summary>
	internal partial class SystemManager : ISystemManager
	{
		public delegate void OnRequestEventHandler(object sender, RequestObj ResObj);
		public delegate void OnEventEventHandler(object sender, EventObj EvtObj);

		public event OnRequestEventHandler EvtOnResponse;
		public event OnEventEventHandler EvtOnEvent;
		public event DeleClose OnClose;

		/// <summary>DataMan's side of the link, as SystemMan's input to it.</summary>
		private class DataManInput : IManInput
		{
			private readonly SystemManager m_Owner;
			public DataManInput(SystemManager owner)
			{
				m_Owner = owner;
				m_nManType = MAN_TYPE.MAN_SYSTEM;
				m_nDestManType = MAN_TYPE.MAN_DATA;
			}
			public override int OnResponse(RequestObj ResObj) { return m_Owner.OnResponse(ResObj); }
			public override int OnEvent(EventObj EvtObj) { return m_Owner.OnEvent(EvtObj); }
		}

		private DllDataMan.DataMan m_DataMan;
		private IDataCenter m_DataCenter;
		private DataManInput m_Input;
		private User m_User = new User();
		private LogInInfo m_LastLogIn;
		private UserGroup m_UserGroup;
		private readonly Dictionary<Guid, KeyValuePair<WALLMODE, Guid>> m_dicWallMode = new Dictionary<Guid, KeyValuePair<WALLMODE, Guid>>();

		public User m_UserInfo { get { return m_User; } }

		public SystemManager() { }

		/// <summary>dataCenter: the cache the answers are written into (else the one App registers).</summary>
		public SystemManager(IDataCenter dataCenter) { m_DataCenter = dataCenter; }

		public void SetDataManObject(DllDataMan.DataMan dataMan)
		{
			m_DataMan = dataMan;
			if (m_DataCenter == null)
				m_DataCenter = RegisteredDataCenter();
			m_Input = new DataManInput(this);
			m_DataMan.AcceptInput(m_Input);
			m_DataMan.StartService();
		}

		/// <summary>The data center App registered in its container (none outside the program).</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static IDataCenter RegisteredDataCenter()
		{
			return App.UnityContainer.IsRegistered<IDataCenter>() ? App.UnityContainer.Resolve<IDataCenter>() : null;
		}

		public void ReleaseDataMan()
		{
			if (m_DataMan != null)
			{
				m_DataMan.StopService();
				m_DataMan.Release();
			}
			m_DataMan = null;
			m_Input = null;
		}

		/// <summary>Ends the signed-in session's state here (user, wall modes); DataMan stays linked for the next login.</summary>
		public void SVM_Release()
		{
			m_User = new User();
			m_UserGroup = null;
			m_dicWallMode.Clear();
		}

		/// <summary>
		/// DataMan answers on the request it was given: units read, added or changed go into the data
		/// center's cache (deleted ones out of it), the answer goes to MainWindow under the response
		/// command it switches on, and to the view waiting for it under that view's own command.
		/// </summary>
		private int OnResponse(RequestObj ResObj)
		{
			REQ_TYPE nRequest = ResObj.m_nCommand;
			bool bSuccess = ResObj.m_nResCode == RES_CODE.SUCCESS;
			if (nRequest == REQ_TYPE.LOGIN && bSuccess)
			{
				foreach (BaseObj obj in ResObj.m_lstData)
				{
					if (obj is User) m_User = (User)obj;
					else if (obj is UserGroup) m_UserGroup = (UserGroup)obj;
				}
			}

			if (bSuccess && m_DataCenter != null && ResObj.m_lstData.Count > 0)
			{
				REQ_TYPE nCache = REQ_TYPE.NONE;
				if (nRequest == REQ_TYPE.GET_LIST || nRequest == REQ_TYPE.GET_OBJECT || nRequest == REQ_TYPE.ADD || nRequest == REQ_TYPE.UPDATE)
					nCache = REQ_TYPE.RES_GET_CHANGED_DATA_ALL;
				else if (nRequest == REQ_TYPE.DELETE)
					nCache = REQ_TYPE.RES_REMOVE_CHANGED_DATA;
				if (nCache != REQ_TYPE.NONE)
				{
					RequestObj cache = new RequestObj(nCache, ResObj.m_nSubCommand);
					cache.m_nResCode = ResObj.m_nResCode;
					cache.m_lstData.AddRange(ResObj.m_lstData);
					m_DataCenter.UpdateDataCenter(cache);
				}
			}

			RequestObj viewAnswer = ViewAnswerOf(nRequest, ResObj);
			ResObj.m_nCommand = ResponseOf(nRequest);
			EvtOnResponse?.Invoke(this, ResObj);
			if (viewAnswer != null && m_DataCenter != null)
				m_DataCenter.UpdateDataCenter(viewAnswer);
			return 0;
		}

		/// <summary>
		/// The command (on an add, an update, a delete) and the sub-command (NONE: the request's) under
		/// which the view of a unit's type waits for DataMan's answer; REQ_TYPE.NONE: no view waits.
		/// </summary>
		private static readonly Dictionary<Type, (SUB_REQ_TYPE Sub, REQ_TYPE Add, REQ_TYPE Update, REQ_TYPE Delete)> s_dicViewAnswer =
			new Dictionary<Type, (SUB_REQ_TYPE, REQ_TYPE, REQ_TYPE, REQ_TYPE)>
		{
			{ typeof(PasswordChangeInfo), (SUB_REQ_TYPE.NONE, REQ_TYPE.NONE, REQ_TYPE.SVMC_CALDAVIO_PASSWORD_CHANGE_INFO, REQ_TYPE.NONE) },	// popupWindowPasswardChage
			{ typeof(MonitorSequence), (SUB_REQ_TYPE.SVMS_SUB_REQ_CONFIGURATION_MANAGER_MONITORSEQUENCE, REQ_TYPE.SVMS_REQ_MONITOR_SEQUENCE_ADD_W,
				REQ_TYPE.SVMC_REQ_MONITOR_SEQUENCE_MODIFY, REQ_TYPE.SVMC_REQ_MONITOR_SEQUENCE_DELETE) },	// MonitorSequenceViewModel
			{ typeof(WallSequence), (SUB_REQ_TYPE.REQ_WALL_LAYOUT_SEQ, REQ_TYPE.REQ_ADD_OBJECT, REQ_TYPE.REQ_UPDATE_OBJECT, REQ_TYPE.REQ_DELETE_OBJECT) },	// SequenceManagement
			{ typeof(WallSpot), (SUB_REQ_TYPE.ADD_SVM_WALLSPOT, REQ_TYPE.ADD_OBJECT, REQ_TYPE.SET_INFO, REQ_TYPE.DELETE_OBJECT) },	// SpotManagementWall
			{ typeof(MonitorSpot), (SUB_REQ_TYPE.MONITOR_SPOT, REQ_TYPE.ADD_OBJECT, REQ_TYPE.UPDATE_OBJECT, REQ_TYPE.DELETE_OBJECT) },	// SpotManagementMonitor
			{ typeof(TileSpot), (SUB_REQ_TYPE.TILESPOT, REQ_TYPE.ADD, REQ_TYPE.UPDATE, REQ_TYPE.DELETE) },	// SpotManagementCamera
			{ typeof(Layout), (SUB_REQ_TYPE.LAYOUT, REQ_TYPE.GET_DATA, REQ_TYPE.NONE, REQ_TYPE.NONE) },	// LayoutManagement
			{ typeof(WallLayout), (SUB_REQ_TYPE.WALLLAYOUT, REQ_TYPE.GET_DATA, REQ_TYPE.NONE, REQ_TYPE.NONE) },	// LayoutManagement
			{ typeof(VideoWall), ((SUB_REQ_TYPE)WALL_SUB_TYPE.SET_WALLINFO, REQ_TYPE.ADD_WALL_INFO, REQ_TYPE.WALL, REQ_TYPE.NONE) },	// RegistrationWall, Assignment
			{ typeof(Vmg), (SUB_REQ_TYPE.NONE, REQ_TYPE.NONE, REQ_TYPE.UPDATE, REQ_TYPE.NONE) },	// registrationVMgateway
			{ typeof(DecoderServer), (SUB_REQ_TYPE.NONE, REQ_TYPE.NONE, REQ_TYPE.REQ_SET_SVM_DECODERSERVER, REQ_TYPE.NONE) },	// RegistrationDecorder
		};

		/// <summary>
		/// DataMan's answer as the view that sent the request waits for it (null when none waits): the
		/// views hear answers through the data center they registered on, and MainWindow hands it only
		/// the response commands it switches on. A monitor sequence added by name (SVMC_AddMonitorSeq)
		/// is answered as ADD_S under its own sub-command, as MonitorSequenceViewModel pairs them.
		/// </summary>
		private static RequestObj ViewAnswerOf(REQ_TYPE nRequest, RequestObj ResObj)
		{
			(SUB_REQ_TYPE Sub, REQ_TYPE Add, REQ_TYPE Update, REQ_TYPE Delete) view;
			if (ResObj.m_lstData.Count == 0 || !s_dicViewAnswer.TryGetValue(ResObj.m_lstData[0].GetType(), out view))
				return null;
			REQ_TYPE nCommand = nRequest == REQ_TYPE.ADD ? view.Add : nRequest == REQ_TYPE.UPDATE ? view.Update : nRequest == REQ_TYPE.DELETE ? view.Delete : REQ_TYPE.NONE;
			if (nCommand == REQ_TYPE.NONE)
				return null;
			SUB_REQ_TYPE nSub = view.Sub == SUB_REQ_TYPE.NONE ? ResObj.m_nSubCommand : view.Sub;
			if (nCommand == REQ_TYPE.SVMS_REQ_MONITOR_SEQUENCE_ADD_W && ResObj.m_nSubCommand == SUB_REQ_TYPE.SVMS_SUB_REQ_CONFIGURATION_MANAGER_MONITORSEQUENCE_ADD)
			{
				nCommand = REQ_TYPE.SVMS_REQ_MONITOR_SEQUENCE_ADD_S;
				nSub = ResObj.m_nSubCommand;
			}
			RequestObj answer = new RequestObj(nCommand, nSub);
			answer.m_nResCode = ResObj.m_nResCode;
			answer.m_lstData.AddRange(ResObj.m_lstData);
			return answer;
		}

		/// <summary>The response command MainWindow switches on for a request DataMan answered.</summary>
		internal static REQ_TYPE ResponseOf(REQ_TYPE nRequest)
		{
			switch (nRequest)
			{
				case REQ_TYPE.LOGIN: return REQ_TYPE.REQ_LOGIN_RESPONSE;
				case REQ_TYPE.LOGOUT: return REQ_TYPE.REQ_LOGOUT_RESPONSE;
				case REQ_TYPE.ADD: return REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE;
				case REQ_TYPE.UPDATE: return REQ_TYPE.REQ_SAVE_CONFIG_RESPONSE;
				case REQ_TYPE.DELETE: return REQ_TYPE.REQ_DELETE_OBJECT_RESPONSE;
				default: return nRequest;
			}
		}

		private int OnEvent(EventObj EvtObj)
		{
			EvtOnEvent?.Invoke(this, EvtObj);
			return 0;
		}

		/// <summary>Hands the request to DataMan as SystemMan.RequestEx does: requestor pushed, through the input.</summary>
		private bool Send(REQ_TYPE nCommand, SUB_REQ_TYPE nSubCommand, params BaseObj[] data)
		{
			if (m_Input == null || m_Input.Request == null)
				return false;
			RequestObj req = new RequestObj(nCommand, nSubCommand);
			req.m_lstData.AddRange(data);
			req.PushRequestor(m_Input.ManType);
			return m_Input.Request(ref req) == 0;
		}

		private static T Unit<T>(Guid uuid, Guid parentUuid) where T : BaseObj
		{
			return (T)Activator.CreateInstance(typeof(T), uuid, parentUuid);
		}

		#region Session
		public bool SVMC_ServerLogIn(LogInInfo loginInfo)
		{
			m_LastLogIn = loginInfo.Copy();
			return Send(REQ_TYPE.LOGIN, SUB_REQ_TYPE.NONE, loginInfo);
		}
		public bool SVMC_ServerLogout() { return Send(REQ_TYPE.LOGOUT, SUB_REQ_TYPE.NONE); }
		/// <summary>The SM session of the login (DataMan's), handed to the data center, where the views read it (GetSession).</summary>
		public bool SVMC_GetServerSession()
		{
			if (m_DataMan == null || m_DataCenter == null)
				return false;
			m_DataCenter.SetSession(m_DataMan.LogInFunc.GetSeesionID());
			return true;
		}
		/// <summary>The client's settings: answered here (REQ_OPTION_RESPONSE) with the last login's LogInInfo, which prefills the next login.</summary>
		public bool SVMC_GetSystemInfo()
		{
			RequestObj res = new RequestObj(REQ_TYPE.REQ_OPTION_RESPONSE, SUB_REQ_TYPE.SUB_REQ_OPTION_GETSETTING);
			res.m_nResCode = RES_CODE.SUCCESS;
			if (m_LastLogIn != null)
				res.m_lstData.Add(m_LastLogIn.Copy());
			EvtOnResponse?.Invoke(this, res);
			return true;
		}
		public bool SVMC_GetAllObject()
		{
			bool bRet = SVMC_GetVMGList();
			bRet &= Send(REQ_TYPE.GET_LIST, SUB_REQ_TYPE.NONE, Unit<VideoWall>(Guid.Empty, Guid.Empty));
			bRet &= Send(REQ_TYPE.GET_LIST, SUB_REQ_TYPE.NONE, Unit<DecoderServer>(Guid.Empty, Guid.Empty));
			bRet &= Send(REQ_TYPE.GET_LIST, SUB_REQ_TYPE.NONE, Unit<WallLayout>(Guid.Empty, Guid.Empty));
			bRet &= Send(REQ_TYPE.GET_LIST, SUB_REQ_TYPE.NONE, Unit<Layout>(Guid.Empty, Guid.Empty));
			return bRet;
		}
		public Guid SVMC_GetUserGroupUID() { return m_UserGroup != null ? m_UserGroup.Uuid : m_User.ParentUuid; }
		public bool SVMC_ChangePassword(PasswordChangeInfo info) { return Send(REQ_TYPE.UPDATE, SUB_REQ_TYPE.NONE, info); }
		public bool SVMC_PreResisterSlaveConsole() { return Command("PreRegisterSlaveConsole", Guid.Empty, Guid.Empty); }
		#endregion

		#region VMG / VMD / decoders
		public bool SVMC_AutoScanVMG(CHANNEL_TYPE channelType) { return Command("AutoScanVMG", Guid.Empty, Guid.Empty, channelType); }
		public bool SVMC_AutoScanVMD(Guid vmgUuid) { return Command("AutoScanVMD", vmgUuid, Guid.Empty); }
		public bool SVMC_AutoScanZalnoroDecoder(Guid vmgUuid) { return Command("AutoScanDecoder", vmgUuid, Guid.Empty); }
		public bool SVMC_AutoSearchDevice(Guid vmgUuid) { return Command("AutoSearchDevice", vmgUuid, Guid.Empty); }
		public bool SVMC_RegisterVmg(CHANNEL_TYPE channelType, string strAddress, uint nPort, string strID, string strPassword,
			string strServerAddress, uint nServerPort, string strSession, string strName, string strDescription, Guid userGroupUuid)
		{
			return Command("RegisterVmg", Guid.Empty, Guid.Empty, channelType, strAddress, nPort, strID, strPassword,
				strServerAddress, nServerPort, strSession, strName, strDescription, userGroupUuid);
		}
		public bool SVMC_AddVMG(Vmg vmg) { return Send(REQ_TYPE.ADD, SUB_REQ_TYPE.NONE, vmg); }
		public bool SVMC_SetVMGInfo(Vmg vmg) { return Send(REQ_TYPE.UPDATE, SUB_REQ_TYPE.NONE, vmg); }
		public bool SVMC_DeleteVMG(Guid vmgUuid) { return Send(REQ_TYPE.DELETE, SUB_REQ_TYPE.DELETE_SUB_VMG, Unit<Vmg>(vmgUuid, Guid.Empty)); }
		public bool SVMC_GetVMGList() { return Send(REQ_TYPE.GET_LIST, SUB_REQ_TYPE.NONE, Unit<Vmg>(Guid.Empty, Guid.Empty)); }
		public bool SVMC_GetDeviceStatus(Guid uuid) { return Command("GetDeviceStatus", Guid.Empty, uuid); }
		public bool SVMC_SetVMDOption(Guid vmgUuid, VmdOption option) { return Command("SetVMDOption", vmgUuid, Guid.Empty, option); }
		public bool SVMS_RegisterDecoder(Guid vmgUuid, object decoderType, string strAddress, ushort nPort, string strID, string strPassword,
			ushort nWebPort, string strName, string strDescription, Guid parentUuid)
		{
			return Command("RegisterDecoder", vmgUuid, Guid.Empty, decoderType, strAddress, nPort, strID, strPassword, nWebPort, strName, strDescription, parentUuid);
		}
		public bool SVMS_RegisterIPWallDecoder(Guid vmgUuid, Guid wallUuid, string strDecoderPath) { return Command("RegisterIPWallDecoder", vmgUuid, wallUuid, strDecoderPath); }
		public bool SVMC_SetSVMDecoder(DecoderServer decoder) { return Send(REQ_TYPE.UPDATE, SUB_REQ_TYPE.CONFIG_SUB_DECODER, decoder); }
		public bool SVMC_DeleteSVMDecoder(Guid decoderUuid) { return Send(REQ_TYPE.DELETE, SUB_REQ_TYPE.NONE, Unit<DecoderServer>(decoderUuid, Guid.Empty)); }
		#endregion

		#region Walls
		public bool SVMC_AddWallInfo(Guid vmgUuid, VideoWall wall) { wall.ParentUuid = vmgUuid; return Send(REQ_TYPE.ADD, SUB_REQ_TYPE.REGISTER_SUB_WALL, wall); }
		public bool SVMC_SetWallInfo(VideoWall wall, bool bOsdOnly) { return Send(REQ_TYPE.UPDATE, SUB_REQ_TYPE.CONFIG_SUB_WALL, wall); }
		public bool SVMC_DeleteWallInfo(Guid wallUuid) { return Send(REQ_TYPE.DELETE, SUB_REQ_TYPE.DELETE_SUB_WALL, Unit<VideoWall>(wallUuid, Guid.Empty)); }
		public bool SVMC_GetWallList(Guid vmgUuid) { return Send(REQ_TYPE.GET_LIST, SUB_REQ_TYPE.NONE, Unit<VideoWall>(Guid.Empty, vmgUuid)); }
		/// <summary>The mode is remembered per wall once DataMan took it, for SVMC_GetWallMode.</summary>
		public bool SVMC_SetWallMode(Guid vmgUuid, Guid wallUuid, WALLMODE wallMode, Guid itemUuid)
		{
			if (!Command("SetWallMode", vmgUuid, wallUuid, wallMode, itemUuid))
				return false;
			m_dicWallMode[wallUuid] = new KeyValuePair<WALLMODE, Guid>(wallMode, itemUuid);
			return true;
		}
		public WALLMODE SVMC_GetWallMode(Guid wallUuid, ref Guid lastWallModeUuid)
		{
			KeyValuePair<WALLMODE, Guid> mode;
			if (!m_dicWallMode.TryGetValue(wallUuid, out mode))
				return WALLMODE.NONE;
			lastWallModeUuid = mode.Value;
			return mode.Key;
		}
		public WALLMODE SVMC_GetWallMode(Guid wallUuid) { Guid last = Guid.Empty; return SVMC_GetWallMode(wallUuid, ref last); }
		public bool SVMC_GetLastWallMode(Guid vmgUuid, Guid wallUuid) { return Command("GetLastWallMode", vmgUuid, wallUuid); }
		public bool SVMC_SetWallPattern(Guid vmgUuid, Guid wallUuid, string strWallPattern) { return Command("SetWallPattern", vmgUuid, wallUuid, strWallPattern); }
		public bool SVMC_SetOSD(Guid vmgUuid, Guid wallUuid, Guid itemUuid, string strWhich, uint nTextSize, uint nIconSize, uint nMapTileSize)
		{
			return Command("SetOSD", vmgUuid, wallUuid, itemUuid, strWhich, nTextSize, nIconSize, nMapTileSize);
		}
		public bool SVMC_PowerSaving(Guid vmgUuid, Guid wallUuid, uint nWallMonitorIndex, uint nType) { return Command("PowerSaving", vmgUuid, wallUuid, nWallMonitorIndex, nType); }
		public bool SVMC_SyncIPWall(Guid vmgUuid, Guid wallUuid) { return Command("SyncIPWall", vmgUuid, wallUuid); }
		public bool SVMC_WallImport(Guid vmgUuid, Guid wallUuid) { return Command("WallImport", vmgUuid, wallUuid); }
		public bool SVMC_MonitorImport(Guid vmgUuid, Guid wallUuid, uint nWallMonitorIndex) { return Command("MonitorImport", vmgUuid, wallUuid, nWallMonitorIndex); }
		public bool SVMC_GetIPWallDirInfo(Guid vmgUuid, Guid wallUuid, string strPath) { return Command("GetIPWallDirInfo", vmgUuid, wallUuid, strPath); }
		/// <summary>A window of an IP wall was moved, resized, minimised, closed or brought up.</summary>
		public bool SVMC_SetIPWallWindow(Guid vmgUuid, Guid wallUuid, VmgIPWallItemInfo windowInfo, MONITOR_ITEM_TYPE nItemType, Guid[] arrCamUuid)
		{
			return Command("SetIPWallWindow", vmgUuid, wallUuid, windowInfo, nItemType, arrCamUuid);
		}
		public bool SVMC_SetVmdFullScreen(Guid vmgUuid, Guid wallUuid, uint nWallMonitorIndex, uint nCellIndex, Guid camUuid, bool bFull, bool bPopup)
		{
			return Command("SetVmdFullScreen", vmgUuid, wallUuid, nWallMonitorIndex, nCellIndex, camUuid, bFull, bPopup);
		}
		#endregion

		#region Layouts
		public bool SVMC_AddWallLayout(WallLayout wallLayout) { return Send(REQ_TYPE.ADD, SUB_REQ_TYPE.WALLLAYOUT, wallLayout); }
		public bool SVMC_SetWallLayout(WallLayout wallLayout) { return Send(REQ_TYPE.UPDATE, SUB_REQ_TYPE.WALLLAYOUT, wallLayout); }
		public bool SVMC_DeleteWallLayout(Guid wallUuid, Guid wallLayoutUuid) { return Send(REQ_TYPE.DELETE, SUB_REQ_TYPE.DELETE_SUB_WALL_LAYOUT, Unit<WallLayout>(wallLayoutUuid, wallUuid)); }
		public bool SVMC_GetWallLayoutList(Guid parentUuid) { return Send(REQ_TYPE.GET_LIST, SUB_REQ_TYPE.WALLLAYOUT, Unit<WallLayout>(Guid.Empty, parentUuid)); }
		public bool SVMC_ShowWallLayout(Guid vmgUuid, Guid wallUuid, Guid wallLayoutUuid) { return Command("ShowWallLayout", vmgUuid, wallUuid, wallLayoutUuid); }
		/// <summary>Shows a wall layout as the VMD should lay it out (pattern and the item of each monitor).</summary>
		public bool SVMC_ShowWallLayout(Guid vmgUuid, Guid wallUuid, WallInfoEx2 wallInfo) { return Command("ShowWallLayout", vmgUuid, wallUuid, wallInfo); }
		public bool SVMC_ShowWallLayout(Guid vmgUuid, Guid wallUuid, WallLayout wallLayout) { return Command("ShowWallLayout", vmgUuid, wallUuid, wallLayout); }
		public bool SVMC_WallLayoutEventClear(Guid vmgUuid, Guid wallUuid, Guid wallLayoutUuid) { return Command("WallLayoutEventClear", vmgUuid, wallUuid, wallLayoutUuid); }
		public bool SVMC_AddMonitorLayout(Layout layout) { return Send(REQ_TYPE.ADD, SUB_REQ_TYPE.LAYOUT, layout); }
		public bool SVMC_SetMonitorLayout(Layout layout) { return Send(REQ_TYPE.UPDATE, SUB_REQ_TYPE.LAYOUT, layout); }
		public bool SVMC_DeleteMonitorLayout(Guid layoutUuid) { return Send(REQ_TYPE.DELETE, SUB_REQ_TYPE.DELETE_SUB_MONITOR_LAYOUT, Unit<Layout>(layoutUuid, Guid.Empty)); }
		public bool SVMC_ShowMonitorLayout(Guid vmgUuid, Guid wallUuid, Guid wallLayoutUuid, object monitorLayout) { return Command("ShowMonitorLayout", vmgUuid, wallUuid, wallLayoutUuid, monitorLayout); }
		/// <summary>Shows one item (monitor layout, sequence, spot) on one monitor of the wall.</summary>
		public bool SVMC_ShowMonitorLayout(Guid vmgUuid, Guid wallUuid, uint nWallMonitorIndex, MONITOR_ITEM_TYPE nItemType, Guid itemUuid)
		{
			return Command("ShowMonitorLayout", vmgUuid, wallUuid, nWallMonitorIndex, nItemType, itemUuid);
		}
		public bool SVMC_MonitorLayoutEventClear(Guid vmgUuid, Guid wallUuid, Guid wallLayoutUuid, uint nWallMonitorIndex, Guid layoutItemUuid)
		{
			return Command("MonitorLayoutEventClear", vmgUuid, wallUuid, wallLayoutUuid, nWallMonitorIndex, layoutItemUuid);
		}
		public bool SVMC_TileEventClear(Guid vmgUuid, Guid wallUuid, Guid wallLayoutUuid, uint nWallMonitorIndex, Guid layoutItemUuid, uint nCellIndex, Guid videoWallUuid, Guid camUuid)
		{
			return Command("TileEventClear", vmgUuid, wallUuid, wallLayoutUuid, nWallMonitorIndex, layoutItemUuid, nCellIndex, videoWallUuid, camUuid);
		}
		#endregion

		#region Sequences
		public bool SVMC_AddWallLayoutSeq(WallSequence seq) { return Send(REQ_TYPE.ADD, SUB_REQ_TYPE.REQ_WALL_LAYOUT_SEQ, seq); }
		public bool SVMC_SetWallLayoutSeq(WallSequence seq) { return Send(REQ_TYPE.UPDATE, SUB_REQ_TYPE.REQ_WALL_LAYOUT_SEQ, seq); }
		public bool SVMC_DeleteWallLayoutSeq(Guid wallUuid, Guid seqUuid) { return Send(REQ_TYPE.DELETE, SUB_REQ_TYPE.DELETE_SUB_WALL_SEQUENCE, Unit<WallSequence>(seqUuid, wallUuid)); }
		public bool SVMC_AddMonitorSeq(Guid wallUuid, string strName, string strDescription)
		{
			MonitorSequence seq = Unit<MonitorSequence>(Guid.Empty, wallUuid);
			seq.m_WallUuid = wallUuid;
			seq.Name = strName;
			return Send(REQ_TYPE.ADD, SUB_REQ_TYPE.SVMS_SUB_REQ_CONFIGURATION_MANAGER_MONITORSEQUENCE_ADD, seq);
		}
		public bool SVMC_SetMonitorSeq(BaseObj seq) { return Send(REQ_TYPE.UPDATE, SUB_REQ_TYPE.SVMS_SUB_REQ_CONFIGURATION_MANAGER_MONITORSEQUENCE, seq); }
		public bool SVMC_DeleteMonitorSeq(Guid seqUuid) { return Send(REQ_TYPE.DELETE, SUB_REQ_TYPE.DELETE_SUB_MONITOR_SEQUENCE, Unit<MonitorSequence>(seqUuid, Guid.Empty)); }
		public bool SVMC_DeleteMonitorSeqence(BaseObj seq) { return Send(REQ_TYPE.DELETE, SUB_REQ_TYPE.DELETE_SUB_MONITOR_SEQUENCE, seq); }
		public bool SVMC_GetMonitorSeq(Guid wallUuid, Guid seqUuid) { return Send(REQ_TYPE.GET_OBJECT, SUB_REQ_TYPE.NONE, Unit<MonitorSequence>(seqUuid, wallUuid)); }
		public bool SVMC_GetMonitorSeqList(Guid userGroupUuid) { return Send(REQ_TYPE.GET_LIST, SUB_REQ_TYPE.NONE, Unit<MonitorSequence>(Guid.Empty, userGroupUuid)); }
		#endregion

		#region Spots
		public bool SVMC_AddWallSpot(WallSpot spot) { return Send(REQ_TYPE.ADD, SUB_REQ_TYPE.ADD_SVM_WALLSPOT, spot); }
		public bool SVMC_AddWallSpot(Guid wallUuid, string strName, string strDescription)
		{
			WallSpot spot = Unit<WallSpot>(Guid.Empty, wallUuid);
			spot.m_WallUuid = wallUuid;
			spot.Name = strName;
			spot.Description = strDescription;
			return SVMC_AddWallSpot(spot);
		}
		public bool SVMC_SetWallSpot(WallSpot spot) { return Send(REQ_TYPE.UPDATE, SUB_REQ_TYPE.NONE, spot); }
		public bool SVMC_DeleteWallSpot(Guid wallUuid, Guid spotUuid) { return Send(REQ_TYPE.DELETE, SUB_REQ_TYPE.DELETE_SUB_WALL_SPOT, Unit<WallSpot>(spotUuid, wallUuid)); }
		public bool SVMC_GetWallSpot(Guid wallUuid, Guid spotUuid) { return Send(REQ_TYPE.GET_OBJECT, SUB_REQ_TYPE.NONE, Unit<WallSpot>(spotUuid, wallUuid)); }
		public bool SVMC_WallSpotReset(Guid vmgUuid, Guid wallUuid, Guid lastWallModeUuid) { return Command("WallSpotReset", vmgUuid, wallUuid, lastWallModeUuid); }
		public bool SVMC_AddMonitorSpot(Guid wallUuid, string strName, string strDescription)
		{
			MonitorSpot spot = Unit<MonitorSpot>(Guid.Empty, wallUuid);
			spot.m_WallUuid = wallUuid;
			spot.Name = strName;
			return Send(REQ_TYPE.ADD, SUB_REQ_TYPE.MONITOR_SPOT, spot);
		}
		public bool SVMC_SetMonitorSpot(MonitorSpot spot) { return Send(REQ_TYPE.UPDATE, SUB_REQ_TYPE.MONITOR_SPOT, spot); }
		public bool SVMC_DeleteMonitorSpot(Guid wallUuid, Guid spotUuid) { return Send(REQ_TYPE.DELETE, SUB_REQ_TYPE.DELETE_SUB_MONITOR_SPOT, Unit<MonitorSpot>(spotUuid, wallUuid)); }
		public bool SVMC_AddTileSpot(Guid wallUuid, string strName, string strDescription)
		{
			TileSpot spot = Unit<TileSpot>(Guid.Empty, wallUuid);
			spot.m_WallUuid = wallUuid;
			spot.Name = strName;
			return Send(REQ_TYPE.ADD, SUB_REQ_TYPE.TILESPOT, spot);
		}
		public bool SVMC_SetTileSpot(TileSpot spot) { return Send(REQ_TYPE.UPDATE, SUB_REQ_TYPE.TILESPOT, spot); }
		public bool SVMC_DeleteTileSpot(Guid spotUuid) { return Send(REQ_TYPE.DELETE, SUB_REQ_TYPE.DELETE_SUB_TILE_SPOT, Unit<TileSpot>(spotUuid, Guid.Empty)); }
		#endregion
	}
}
