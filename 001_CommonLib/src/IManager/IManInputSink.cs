/*
 * The other end of a manager link: it serves Request calls from a connected IManInput and passes
 * responses, events and media back through three delegate fields.
 */
using System;

namespace CommonLib.IManager
{
	public abstract class IManInputSink : MarshalByRefObject
	{
		public DeleOnResponse OnResponse = null;
		public DeleOnEvent OnEvent = null;
		public DeleOnMedia OnMedia = null;

		protected MAN_TYPE m_nManType = MAN_TYPE.NONE;
		protected MAN_TYPE m_nDestManType = MAN_TYPE.NONE;

		protected IBaseMan m_BaseMan = null;
		protected IBaseMan m_DestBaseMan = null;

		public IManInputSink() { }

		public IManInputSink(IBaseMan IMan)
		{
			m_BaseMan = IMan;
		}

		/// <summary>
		/// Wires both directions at once and swaps the types, so ManType must be set on both
		/// objects beforehand. Until this runs, the OnResponse, OnEvent and OnMedia fields are
		/// null.
		/// </summary>
		public int AcceptInput(IManInput Input)
		{
			Input.Request = new DeleRequest(this.Request);
			this.OnResponse = new DeleOnResponse(Input.OnResponse);
			this.OnEvent = new DeleOnEvent(Input.OnEvent);
			this.OnMedia = new DeleOnMedia(Input.OnMedia);

			this.DestManType = Input.ManType;
			Input.DestManType = this.ManType;

			m_DestBaseMan = Input.Man;

			return (int)RESULT.SUCCESS;
		}

		public abstract int Request(ref RequestObj ReqObj);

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

		public IBaseMan DestMan
		{
			get { return m_DestBaseMan; }
		}
	}
}
