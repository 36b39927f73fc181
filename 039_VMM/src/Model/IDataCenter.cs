/*
 * Internal contract for the program's item store. It looks items up by channel or configuration
 * type plus UUID, or by parent, VMG or wall. It takes incoming EventObj and RequestObj data
 * through UpdateDataCenter, and it holds a session string and the selected wall.
 */
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using LogLib;
using Unity;
using System;
using System.Collections.Generic;

namespace VMM.Model
{
	internal interface IDataCenter
	{
		BaseObj SelectItem(CommonLib.CHANNEL_TYPE channelType, Guid Uuid);
		BaseObj SelectItem(CommonLib.Channels.CONFIGURATION_TYPE configType, Guid Uuid);
		object SelectItemsListByParentUID(UNIT_TYPE UnitType, uint ParentUID);
		/// <summary>
		/// List lookups return object, so callers cast the result; the type argument defaults to
		/// "list" when omitted.
		/// </summary>
		object SelectItemList(CommonLib.Channels.CONFIGURATION_TYPE configlType, string type="list");
		object SelectItemList(CommonLib.CHANNEL_TYPE channelType, string type = "list");
		List<BaseObj> SelectAllItems();
		List<BaseObj> SelectAllItemsOfVMG(Guid VmgUID);
		List<BaseObj> SelectAllItemsOfWall(Guid WallUuid);
		BaseUnit SelectWallDeviceFromVMGUID(Guid VmgUuid);
		void UpdateDataCenter(EventObj EvtObj);
		void UpdateDataCenter(RequestObj ResObj);
		/// <summary>
		/// Takes the DeleOnEvent and DeleOnResponse delegates declared in Definitions.cs, one per
		/// argument.
		/// </summary>
		void SetEventHandler(DeleOnEvent OnEvent, DeleOnResponse _OnResponse);
        string GetSession();
        void SetSession(string strSession);
        object GetSelectedWall();
        bool IsChangedOnlyWallMode(CommonLib.Channels.VideoWall newWallDevice);
        /// <summary>
        /// Answers with a RES_CODE rather than a bool, so callers inspect the returned code.
        /// </summary>
        CommonLib.RES_CODE CheckItemInWallMode(CommonLib.WALLMODE currentWallMode, Guid WallModeItemUuid, CommonLib.Channels.CONFIGURATION_TYPE type, Guid UuidtoCheck);
        void RemoveAll();
        EventTable GetEventTable();
        List<BaseUnit> SelectExternalDeviceUnitList();
        List<BaseUnit> SelectAllDeviceUnitList();
        SiteTable GetSiteTable(Guid guid);
        LayoutTable GetLayoutTable(Guid guid);
        ManagementServer GetMGMTServer();
  	}
}
