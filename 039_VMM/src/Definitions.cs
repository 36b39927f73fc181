/*
 * Shared enums and callback delegate types for the VMM namespace; most enums reserve zero as NONE,
 * so a default value of those types is NONE.
 */
using CommonLib;

namespace VMM
{
	public enum CELL_TYPE
	{
		NONE = 0,
		CELL_CHECK_BOX = 1,
		CELL_COMBO_BOX = 2,
		CELL_BUTTON = 3,
	}

	public enum COMMAND_TYPE
	{
		NONE = 0,
		WALLLAYOUT = 1,
		MONITORLAYOUT = 2,
		CAMERA_DUPLICATE = 3,
		CAMERA_STANDARD = 4,
	}

	public enum DRAG_TYPE
	{
		NONE = 0,
		MONITOR_LAYOUT = 1,
		CAMERA = 2,
		DECODER = 3,
		MONITOR_SEQUENCE = 4,
		MONITOR_SPOT = 5,
		TILE_SPOT = 6,
		NETPC = 7,
		APP = 8,
	}

	public delegate void DeleClose();

	/// <summary>
	/// DeleOnEvent and DeleOnResponse are the handler shapes IDataCenter.SetEventHandler accepts,
	/// and each returns an int to its caller.
	/// </summary>
	public delegate int DeleOnEvent(EventObj EvtObj);

	public delegate int DeleOnResponse(RequestObj ResObj);

	public enum MAKEMONITORTYPE
	{
		/// <summary>
		/// MAKEMONITORTYPE has no NONE member, so its default value is NEWBUTTON; SAVE_TYPE
		/// likewise defaults to NEW.
		/// </summary>
		NEWBUTTON = 0,
		CELLDOUBLECLICK = 1,
	}

	public enum SAVE_TYPE
	{
		NEW = 0,
		SAVE = 1,
		SAVEAS = 2,
		CANCEL = 3,
	}

	public enum SPREAD_MODE
	{
		NONE = 0,
		WALLLAYOUT = 1,
		MONITORLAYOUT = 2,
	}

	public enum SPREAD_TYPE
	{
		NONE = 0,
		WALL_NONE_SPREAD = 1,
		WALL_ASSIGNMENT_SPREAD = 2,
		WALLLAYOUT_UNASSIGNED_SPREAD = 3,
		WALLLAYOUT_SPREAD = 4,
		WALLLAYOUT_COVER_SPREAD = 5,
		WALLLAYOUT_NAVIGATOR = 6,
		MOITORLAYOUT_SPREAD = 7,
		WALLLAYOUT_SEQUENCE = 8,
		WALL_IMPORT = 9,
		MONITOR_IMPORT = 10,
	}
}
