using System;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.NetworkSVM;

namespace VMM.Model
{
	/// <summary>
	/// The VMM's requests to the management server: each call is handed to DataMan, and its answer
	/// (and every event DataMan raises) comes back on EvtOnResponse / EvtOnEvent.
	/// </summary>
	internal interface ISystemManager
	{
		event SystemManager.OnRequestEventHandler EvtOnResponse;
		event SystemManager.OnEventEventHandler EvtOnEvent;
		event DeleClose OnClose;
		User m_UserInfo { get; }

		void SetDataManObject(DllDataMan.DataMan dataMan);
		void ReleaseDataMan();
		void SVM_Release();

		bool SVMC_ServerLogIn(LogInInfo loginInfo);
		bool SVMC_ServerLogout();
		bool SVMC_GetServerSession();
		bool SVMC_GetSystemInfo();
		bool SVMC_GetAllObject();
		Guid SVMC_GetUserGroupUID();
		bool SVMC_ChangePassword(PasswordChangeInfo info);
		bool SVMC_PreResisterSlaveConsole();

		bool SVMC_AutoScanVMG(CHANNEL_TYPE channelType);
		bool SVMC_AutoScanVMD(Guid vmgUuid);
		bool SVMC_AutoScanZalnoroDecoder(Guid vmgUuid);
		bool SVMC_AutoSearchDevice(Guid vmgUuid);
		bool SVMC_RegisterVmg(CHANNEL_TYPE channelType, string strAddress, uint nPort, string strID, string strPassword,
			string strServerAddress, uint nServerPort, string strSession, string strName, string strDescription, Guid userGroupUuid);
		bool SVMC_AddVMG(Vmg vmg);
		bool SVMC_SetVMGInfo(Vmg vmg);
		bool SVMC_DeleteVMG(Guid vmgUuid);
		bool SVMC_GetVMGList();
		bool SVMC_GetDeviceStatus(Guid uuid);
		bool SVMC_SetVMDOption(Guid vmgUuid, VmdOption option);

		bool SVMS_RegisterDecoder(Guid vmgUuid, object decoderType, string strAddress, ushort nPort, string strID, string strPassword,
			ushort nWebPort, string strName, string strDescription, Guid parentUuid);
		bool SVMS_RegisterIPWallDecoder(Guid vmgUuid, Guid wallUuid, string strDecoderPath);
		bool SVMC_SetSVMDecoder(DecoderServer decoder);
		bool SVMC_DeleteSVMDecoder(Guid decoderUuid);

		bool SVMC_AddWallInfo(Guid vmgUuid, VideoWall wall);
		bool SVMC_SetWallInfo(VideoWall wall, bool bOsdOnly);
		bool SVMC_DeleteWallInfo(Guid wallUuid);
		bool SVMC_GetWallList(Guid vmgUuid);
		bool SVMC_SetWallMode(Guid vmgUuid, Guid wallUuid, WALLMODE wallMode, Guid itemUuid);
		WALLMODE SVMC_GetWallMode(Guid wallUuid, ref Guid lastWallModeUuid);
		WALLMODE SVMC_GetWallMode(Guid wallUuid);
		bool SVMC_GetLastWallMode(Guid vmgUuid, Guid wallUuid);
		bool SVMC_SetWallPattern(Guid vmgUuid, Guid wallUuid, string strWallPattern);
		bool SVMC_SetOSD(Guid vmgUuid, Guid wallUuid, Guid itemUuid, string strWhich, uint nTextSize, uint nIconSize, uint nMapTileSize);
		bool SVMC_PowerSaving(Guid vmgUuid, Guid wallUuid, uint nWallMonitorIndex, uint nType);
		bool SVMC_SyncIPWall(Guid vmgUuid, Guid wallUuid);
		bool SVMC_WallImport(Guid vmgUuid, Guid wallUuid);
		bool SVMC_MonitorImport(Guid vmgUuid, Guid wallUuid, uint nWallMonitorIndex);
		bool SVMC_GetIPWallDirInfo(Guid vmgUuid, Guid wallUuid, string strPath);
		bool SVMC_SetIPWallWindow(Guid vmgUuid, Guid wallUuid, VmgIPWallItemInfo windowInfo, MONITOR_ITEM_TYPE nItemType, Guid[] arrCamUuid);
		bool SVMC_SetVmdFullScreen(Guid vmgUuid, Guid wallUuid, uint nWallMonitorIndex, uint nCellIndex, Guid camUuid, bool bFull, bool bPopup);

		bool SVMC_AddWallLayout(WallLayout wallLayout);
		bool SVMC_SetWallLayout(WallLayout wallLayout);
		bool SVMC_DeleteWallLayout(Guid wallUuid, Guid wallLayoutUuid);
		bool SVMC_GetWallLayoutList(Guid parentUuid);
		bool SVMC_ShowWallLayout(Guid vmgUuid, Guid wallUuid, Guid wallLayoutUuid);
		bool SVMC_ShowWallLayout(Guid vmgUuid, Guid wallUuid, WallInfoEx2 wallInfo);
		bool SVMC_ShowWallLayout(Guid vmgUuid, Guid wallUuid, WallLayout wallLayout);
		bool SVMC_WallLayoutEventClear(Guid vmgUuid, Guid wallUuid, Guid wallLayoutUuid);
		bool SVMC_AddMonitorLayout(Layout layout);
		bool SVMC_SetMonitorLayout(Layout layout);
		bool SVMC_DeleteMonitorLayout(Guid layoutUuid);
		bool SVMC_ShowMonitorLayout(Guid vmgUuid, Guid wallUuid, Guid wallLayoutUuid, object monitorLayout);
		bool SVMC_ShowMonitorLayout(Guid vmgUuid, Guid wallUuid, uint nWallMonitorIndex, MONITOR_ITEM_TYPE nItemType, Guid itemUuid);
		bool SVMC_MonitorLayoutEventClear(Guid vmgUuid, Guid wallUuid, Guid wallLayoutUuid, uint nWallMonitorIndex, Guid layoutItemUuid);
		bool SVMC_TileEventClear(Guid vmgUuid, Guid wallUuid, Guid wallLayoutUuid, uint nWallMonitorIndex, Guid layoutItemUuid, uint nCellIndex, Guid videoWallUuid, Guid camUuid);

		bool SVMC_AddWallLayoutSeq(WallSequence seq);
		bool SVMC_SetWallLayoutSeq(WallSequence seq);
		bool SVMC_DeleteWallLayoutSeq(Guid wallUuid, Guid seqUuid);
		bool SVMC_AddMonitorSeq(Guid wallUuid, string strName, string strDescription);
		bool SVMC_SetMonitorSeq(BaseObj seq);
		bool SVMC_DeleteMonitorSeq(Guid seqUuid);
		bool SVMC_DeleteMonitorSeqence(BaseObj seq);
		bool SVMC_GetMonitorSeq(Guid wallUuid, Guid seqUuid);
		bool SVMC_GetMonitorSeqList(Guid userGroupUuid);

		bool SVMC_AddWallSpot(WallSpot spot);
		bool SVMC_AddWallSpot(Guid wallUuid, string strName, string strDescription);
		bool SVMC_SetWallSpot(WallSpot spot);
		bool SVMC_DeleteWallSpot(Guid wallUuid, Guid spotUuid);
		bool SVMC_GetWallSpot(Guid wallUuid, Guid spotUuid);
		bool SVMC_WallSpotReset(Guid vmgUuid, Guid wallUuid, Guid lastWallModeUuid);
		bool SVMC_AddMonitorSpot(Guid wallUuid, string strName, string strDescription);
		bool SVMC_SetMonitorSpot(MonitorSpot spot);
		bool SVMC_DeleteMonitorSpot(Guid wallUuid, Guid spotUuid);
		bool SVMC_AddTileSpot(Guid wallUuid, string strName, string strDescription);
		bool SVMC_SetTileSpot(TileSpot spot);
		bool SVMC_DeleteTileSpot(Guid spotUuid);
	}
}
