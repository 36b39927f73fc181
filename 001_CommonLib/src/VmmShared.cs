using System;

namespace CommonLib
{
	/// <summary>The programs of the SVM family (registry names "SVM(VMM)\...").</summary>
	public enum SERVICE_NAME
	{
		VMM = 0,
		VMD,
		VMG,
	}

	/// <summary>Flags of a spot's camera event.</summary>
	[Flags]
	public enum SPOT_EVENT_RECORD : ulong
	{
		NONE = 0,
		SVM_CAMERA_EVENTLOG_ENABLED = 0x1,
	}

	/// <summary>A sheet's mouse or drag event handed on in an event's data list.</summary>
	public class SpreadEvent : BaseObj
	{
		public object m_Sender;
		public EventArgs m_EventArgs;

		public SpreadEvent(object sender, EventArgs e)
		{
			m_Sender = sender;
			m_EventArgs = e;
		}
	}
}

namespace CommonLib.Channels
{
	/// <summary>Camera capability bits by their VMM name.</summary>
	public static class CAMERA_CAPABILITY
	{
		public const ENTITY_CAPABILITY IS_ALARM = ENTITY_CAPABILITY.IS_ALARM;
	}
}
