/*
 * One end of a link between two managers: its owner calls Request to reach the other side, and
 * OnResponse and OnEvent receive what comes back. Request stays null, and DestManType unset, until
 * an IManInputSink's AcceptInput wires them.
 */
using System;

namespace CommonLib.IManager
{
	public abstract class IManInput : MarshalByRefObject
	{
		public DeleRequest Request = null;

		protected MAN_TYPE m_nManType = MAN_TYPE.NONE;
		protected MAN_TYPE m_nDestManType = MAN_TYPE.NONE;

		protected IBaseMan m_BaseMan = null;

		public IManInput() { }
		
		public IManInput(IBaseMan IMan)
		{ 
			m_BaseMan = IMan; 
		}

		public virtual int OnMedia(MediaObj MedObj)
		{
			return (int)RESULT.SUCCESS;
		}

		public abstract int OnResponse(RequestObj ResObj);

		public abstract int OnEvent(EventObj EvtObj);		

		public MAN_TYPE DestManType
		{
			get { return m_nDestManType; }
			set { m_nDestManType = value; }
		}

		public MAN_TYPE ManType
		{
			get { return m_nManType; }
			set { m_nManType = value; }
		}

		public IBaseMan Man
		{
			get { return m_BaseMan; }
		}
	}
}
