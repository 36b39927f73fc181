/*
 * Base for a manager that reaches other managers through connected link objects keyed by MAN_TYPE.
 * A request goes out through the IManInput whose DestManType matches the target, after this
 * manager's type is pushed onto the request's requestor stack. A response pops that stack to
 * choose the IManInputSink that answers it. Events go to the listed sinks or to all of them.
 * Subclasses can also queue RequestObj and EventObj messages with PushMessage and have a
 * background thread pass them to OnResponse and OnEvent.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;

namespace CommonLib.IManager
{
	public abstract class BaseMan : IBaseMan, IDisposable
	{
		private List<IManInput> m_lstInput = new List<IManInput>();
		private List<IManInputSink> m_lstInputSink = new List<IManInputSink>();
		private Queue<Object> m_lstMsgQueue = new Queue<Object>();

		protected MAN_TYPE m_nManType = MAN_TYPE.NONE;
		protected SERVICE_STATUS m_nStatus = SERVICE_STATUS.NONE;

		private Thread m_hMsgThread = null;
		private bool m_bInit = false;

		public BaseMan() { }
		/// <summary>
		/// The finalizer only empties the lists, and Dispose merely suppresses it.
		/// </summary>
		~BaseMan()
		{
			lock (m_lstInput) { m_lstInput.Clear(); }
			lock (m_lstInputSink) { m_lstInputSink.Clear(); }
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		public virtual int RequestEx(ref RequestObj ReqObj, MAN_TYPE nManType)
		{
			IManInput IMI = GetInput(nManType);
			if (IMI == null)
				return (int)RESULT.NOT_EXIST_MAN;

			// Recording the caller here is what lets OnResponseEx route the answer back; each hop
			// pushes one entry.
			ReqObj.PushRequestor(m_nManType);

			return IMI.Request(ref ReqObj);
		}

		public virtual int OnResponseEx(RequestObj ResObj)
		{
			MAN_TYPE nResManType = MAN_TYPE.NONE;
			// A negative pop result means no requestor is left on the stack.
			if (ResObj.PopRequestor(ref nResManType) < 0)
				return (int)RESULT.EXIST_REQUESTOR;

			IManInputSink IMSI = GetInputSink(nResManType);
			if (IMSI == null)
				return (int)RESULT.NOT_EXIST_MAN;

			return IMSI.OnResponse(ResObj);
		}

		public virtual int OnEventEx(EventObj EvtObj, List<MAN_TYPE> lstManType)
		{
			// A null list broadcasts the event. The sinks are copied under the lock and called
			// outside it, so a sink can add or remove sinks inside OnEvent without breaking this
			// loop.
			if (lstManType == null)
			{
				IManInputSink[] IMSIList = null;

				lock (m_lstInputSink)
				{
					IMSIList = new IManInputSink[m_lstInputSink.Count];
					m_lstInputSink.CopyTo(IMSIList, 0);
				}

				foreach (IManInputSink IMSI in IMSIList)
					IMSI.OnEvent(EvtObj);
			}
			else
			{
				IManInputSink IMSI = null;
				// Listed types with no matching sink are skipped, and the method returns 0 either
				// way.
				foreach (MAN_TYPE nManType in lstManType)
				{
					IMSI = GetInputSink(nManType);
					if (IMSI != null)
						IMSI.OnEvent(EvtObj);
				}
			}

			return 0;
		}

		public virtual int OnMedia(MediaObj MedObj)
		{
			return (int)RESULT.NOT_SUPPORT;
		}

		public abstract int AcceptInput(IManInput Input);
		public abstract int StartService();
		public abstract int StopService();

		public abstract int Request(ref RequestObj ReqObj);

		public abstract int OnResponse(RequestObj ResObj);

		public abstract int OnEvent(EventObj EvtObj);

		public void AddInput(IManInput Input)
		{
			lock (m_lstInput) { m_lstInput.Add(Input); }
		}

		public void AddInputSink(IManInputSink InputSink)
		{
			lock (m_lstInputSink) { m_lstInputSink.Add(InputSink); }
		}

		public void DeleteInput(MAN_TYPE nDestType)
		{
			lock (m_lstInput)
			{
				foreach (IManInput IMI in m_lstInput)
				{
					if (IMI.DestManType == nDestType)
					{
						m_lstInput.Remove(IMI);
						// Only the first match is removed. Leaving the loop at once stops
						// enumeration of a list that was just changed.
						break;
					}
				}
			}
		}

		public void DeleteInputSink(MAN_TYPE nDestType)
		{
			lock (m_lstInputSink)
			{
				foreach (IManInputSink IMSI in m_lstInputSink)
				{
					if (IMSI.DestManType == nDestType)
					{
						m_lstInputSink.Remove(IMSI);
						break;
					}
				}
			}
		}

		public void ClearInput()
		{
			lock (m_lstInput) { m_lstInput.Clear(); }
		}

		public void ClearInputSink()
		{
			lock (m_lstInputSink) { m_lstInputSink.Clear(); }
		}

		public IManInput[] GetInputList()
		{
			IManInput[] IMIList = null;

			lock (m_lstInput)
			{
				IMIList = new IManInput[m_lstInput.Count];
				m_lstInput.CopyTo(IMIList, 0);
			}

			return IMIList;
		}

		public IManInputSink[] GetInputSinkList()
		{
			IManInputSink[] IMSIList = null;

			lock (m_lstInputSink)
			{
				IMSIList = new IManInputSink[m_lstInputSink.Count];
				m_lstInputSink.CopyTo(IMSIList, 0);
			}

			return IMSIList;
		}

		/// <summary>
		/// Linear search; when several entries share a DestManType, the earliest one added wins.
		/// </summary>
		public virtual IManInput GetInput(MAN_TYPE nDestType)
		{
			lock (m_lstInput)
			{
				foreach (IManInput IMI in m_lstInput)
				{
					if (IMI.DestManType == nDestType)
						return IMI;
				}
			}

			return null;
		}

		public virtual IManInputSink GetInputSink(MAN_TYPE nDestType)
		{
			lock (m_lstInputSink)
			{
				foreach (IManInputSink IMSI in m_lstInputSink)
				{
					if (IMSI.DestManType == nDestType)
						return IMSI;
				}
			}

			return null;
		}

		public void StartMsgThread()
		{
			// Any running pump is stopped and its queue cleared first. m_bInit is set before Start
			// so the new loop does not exit at once.
			StopMsgThread();

			ThreadStart ts = new ThreadStart(Thread_PumpMessage);

			m_hMsgThread = new Thread(ts);

			m_bInit = true;

			m_hMsgThread.Start();
		}

		public void StopMsgThread()
		{
			m_bInit = false;

			if (m_hMsgThread != null)
			{
				// Waits up to 5000 ms for the loop to see m_bInit false, then aborts it.
				if (!m_hMsgThread.Join(5000))
				{
					if (m_hMsgThread.IsAlive)
					{
						m_hMsgThread.Abort();
						m_hMsgThread.Join();
					}
				}

				m_hMsgThread = null;
			}

			// Messages still queued are discarded.
			lock (m_lstMsgQueue) { m_lstMsgQueue.Clear(); }
		}

		private void Thread_PumpMessage()
		{
			Object msg = null;
			try
			{
				while (m_bInit)
				{
					// Polls every 2 ms and pauses 1 ms between messages, so a burst of 10 messages
					// takes at least about 10 ms to drain.
					Thread.Sleep(2);

					while (m_bInit && (msg = PopMessage())!= null)
					{
						// This is an exact type match, so other objects, including subclasses of
						// RequestObj or EventObj, are dequeued and dropped.
						if (msg.GetType() == typeof(RequestObj))
						{
							OnResponse((RequestObj)msg);
						}
						else if (msg.GetType() == typeof(EventObj))
						{
							OnEvent((EventObj)msg);
						}

						Thread.Sleep(1);
					}
				}
			}
			catch (ThreadAbortException ex)
			{
				Trace.WriteLine(string.Format("[EXCEPTION] {0}.Thread_PumpMessage : {1}", GetType(), ex.Message));
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("[EXCEPTION] {0}.Thread_PumpMessage : {1}", GetType(), ex.Message));

				// The message that threw is lost; if the manager is still running, a fresh thread
				// takes over the queue.
				if (m_bInit)
				{
					ThreadStart ts = new ThreadStart(Thread_PumpMessage);
					m_hMsgThread = new Thread(ts);
					m_hMsgThread.Start();
				}
			}
		}

		public void PushMessage(Object msg)
		{
			lock (m_lstMsgQueue) { m_lstMsgQueue.Enqueue(msg); }
		}

		private Object PopMessage()
		{
			lock (m_lstMsgQueue)
			{
				// An empty queue returns null, which ends the inner drain loop until the next
				// poll.
				if (m_lstMsgQueue.Count == 0)
					return null;

				return m_lstMsgQueue.Dequeue();
			}
		}

		public UInt32 GetNextSeqID()
		{
			return CommUtil.GetNextSeqID();
		}

		public MAN_TYPE ManType
		{
			get { return m_nManType; }
		}

		public SERVICE_STATUS Status
		{
			get { return m_nStatus; }
			set { m_nStatus = value; }
		}
	}
}
