/*
 * Acts as a form-based manager that links to other managers by MAN_TYPE. Requests go out through a
 * registered IManInput, responses and events come back to a registered IManInputSink, and queued
 * messages are handled on either a worker thread or a form timer. RequestEx records this manager's
 * type on the request so that OnResponseEx can later pop a type from it and pick the sink to
 * answer. PushMessage queues only while a pump is running. PumpMessage drains the queue, sending
 * RequestObj to OnResponse and EventObj to OnEvent. The input list, the sink list and the queue
 * each lock on themselves.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;

namespace CommonLib.IManager
{
    /// <summary>
    /// The provider and sink methods return -1 until a subclass overrides them; the Ex routing
    /// methods and the list helpers work as written.
    /// </summary>
    public class BaseFormMan : System.Windows.Forms.Form, IBaseMan
    {
        protected MAN_TYPE m_nManType = MAN_TYPE.NONE;
        protected SERVICE_STATUS m_nStatus = SERVICE_STATUS.UNINIT;

        // List of Input instances connected to this module
        protected List<IManInput> m_lstInput = new List<IManInput>();

        // List of InputSink instances connected to this module
        protected List<IManInputSink> m_lstInputSink = new List<IManInputSink>();

        // message pump thread
        protected Thread m_hMsgThread = null;
        /// <summary>
        /// Shared run flag: StopMsgThread and StopMsgTimer both clear it, so stopping either pump
        /// also ends the other's drain loop and stops the timer from re-arming.
        /// </summary>
        protected bool m_bInit = false;

        protected System.Windows.Forms.Timer m_hMsgTimer = null;

        // Event/MediaObj Queue
        protected Queue<Object> m_lstMsgQueue = new Queue<Object>();

        public BaseFormMan()
        {
            this.Paint += new PaintEventHandler(BaseForm_Paint);
        }

        /// <summary>
        /// Draws the bottom, left and right edges with a 1-pixel black pen, with the bottom line at
        /// both Height and Height - 1; no top edge is drawn.
        /// </summary>
        void BaseForm_Paint(object sender, PaintEventArgs e)
        {
            Pen p = new Pen(Color.Black, 1);

            // Draw bottom line
            e.Graphics.DrawLine(p, new Point(0, this.Height), new Point(this.Width, this.Height));
            e.Graphics.DrawLine(p, new Point(0, this.Height - 1), new Point(this.Width, this.Height - 1));

            // draw left edge line
            e.Graphics.DrawLine(p, new Point(0, 0), new Point(0, this.Height));

            // draw right edge line
            e.Graphics.DrawLine(p, new Point(this.Width - 1, 0), new Point(this.Width - 1, this.Height));
            p.Dispose();
        }

        /// <summary>
        /// The finalizer empties the input and sink lists under their locks; it does not stop the
        /// pump thread or the timer.
        /// </summary>
        ~BaseFormMan()
        {
            lock (m_lstInput)
            {
                m_lstInput.Clear();
            }

            lock (m_lstInputSink)
            {
                m_lstInputSink.Clear();
            }
        }

        #region IBaseMan Implementation

        public MAN_TYPE ManType
        {
            get { return m_nManType; }
        }

        public SERVICE_STATUS Status
        {
            get { return m_nStatus; }
            set { m_nStatus = value; }
        }

        #region Provider Service
        public virtual int AcceptInput(IManInput Input)
        {
            return -1;
        }

        public virtual int StartService()
        {
            return -1;
        }

        public virtual int StopService()
        {
            return -1;
        }
        #endregion

        #region DataSink Service

        public virtual int Request(ref RequestObj ReqObj)
        {
            return -1;
        }

        public virtual int OnResponse(RequestObj ResObj)
        {
            return -1;
        }

        public virtual int OnEvent(EventObj EvtObj)
        {
            return -1;
        }

        public virtual int OnMedia(MediaObj MedObj)
        {
            return -1;
        }
        #endregion

        /// <summary>
        /// Returns 260 when no input is registered for nManType. The requestor push must happen
        /// before lInput.Request, because the response path pops it to route the answer back here.
        /// </summary>
        public virtual int RequestEx(ref RequestObj ReqObj, MAN_TYPE nManType)
        {
            // Acquire Input Instance
            IManInput lInput = null;
            if ((lInput = GetInput(nManType)) == null)
                return 260;

            // Push Request
            ReqObj.PushRequestor(this.m_nManType);
            
            return lInput.Request(ref ReqObj);
        }

        /// <summary>
        /// Pops the requestor type that RequestEx pushed and hands the response to the sink
        /// registered for that type; returns 259 when nothing can be popped and 260 when no sink
        /// matches.
        /// </summary>
        public virtual int OnResponseEx(RequestObj ResObj)
        {
            MAN_TYPE nManType = MAN_TYPE.NONE;
            IManInputSink lInputSink = null;

            // Poll Response Request
            if (ResObj.PopRequestor(ref nManType) < 0)
                return 259;

            // Acquire InputSink Instance
            if ((lInputSink = GetInputSink(nManType)) == null)
                return 260;
                
            return lInputSink.OnResponse(ResObj);
        }

        /// <summary>
        /// A null list broadcasts to every sink. A non-null list sends only to the listed types and
        /// skips types with no sink; a type listed twice gets the event twice, and an empty list
        /// reaches nobody. The method always returns 0.
        /// </summary>
        public virtual int OnEventEx(EventObj EvtObj, List<MAN_TYPE> lstManType)
        {
            if (lstManType == null)
            {
                IManInputSink[] arrOutput;
                // Sinks are copied under the lock and called outside it, so a sink may add or
                // remove sinks during OnEvent without breaking the loop, and the lock is not held
                // during the calls.
                lock (m_lstInputSink)
                {
                    arrOutput = new IManInputSink[m_lstInputSink.Count];
                    m_lstInputSink.CopyTo(arrOutput, 0);
                }

                foreach (IManInputSink lInS in arrOutput)
                    lInS.OnEvent(EvtObj);
            }
            else
            {
                IManInputSink lInS = null;
                foreach (MAN_TYPE nManType in lstManType)
                {
                    lInS = GetInputSink(nManType);
                    if (lInS != null)
                        lInS.OnEvent(EvtObj);
                }
            }

            return 0;
        }
        #endregion Implementation

        #region List/GetSet
        public void AddInput(IManInput Input)
        {
            lock (m_lstInput)
            {
                m_lstInput.Add(Input);
            }
        }

        public void AddInputSink(IManInputSink InputSink)
        {
            lock (m_lstInputSink)
            {
                m_lstInputSink.Add(InputSink);
            }
        }

        /// <summary>
        /// Removes only the first input whose DestManType matches; the break is required because
        /// changing a List inside its own foreach throws on the next step.
        /// </summary>
        public void DeleteInput(MAN_TYPE nDestType)
        {
            lock (m_lstInput)
            {
                foreach (IManInput lInput in m_lstInput)
                {
                    if (lInput.DestManType == nDestType)
                    {
                        m_lstInput.Remove(lInput);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same rule as DeleteInput: only the first matching sink is removed, and the loop stops
        /// right after the change.
        /// </summary>
        public void DeleteInputSink(MAN_TYPE nDestType)
        {
            lock (m_lstInputSink)
            {
                foreach (IManInputSink lInputSink in m_lstInputSink)
                {
                    if (lInputSink.DestManType == nDestType)
                    {
                        m_lstInputSink.Remove(lInputSink);
                        break;
                    }
                }
            }
        }

        public void ClearInput()
        {
            lock (m_lstInput)
            {
                m_lstInput.Clear();
            }
        }

        public void ClearInputSink()
        {
            lock (m_lstInputSink)
            {
                m_lstInputSink.Clear();
            }
        }

        /// <summary>
        /// Returns a snapshot array, so later changes to the list do not appear in it.
        /// </summary>
        public IManInput[] GetInputList()
        {
            IManInput[] arrInput = null;

            lock (m_lstInput)
            {
                arrInput = new IManInput[m_lstInput.Count];
                m_lstInput.CopyTo(arrInput, 0);
            }

            return arrInput;
        }

        public IManInputSink[] GetInputSinkList()
        {
            IManInputSink[] arrInputSink = null;

            lock (m_lstInputSink)
            {
                arrInputSink = new IManInputSink[m_lstInputSink.Count];
                m_lstInputSink.CopyTo(arrInputSink, 0);
            }

            return arrInputSink;
        }

        /// <summary>
        /// The first match wins, so of two inputs with the same DestManType the second is never
        /// returned.
        /// </summary>
        public virtual IManInput GetInput(MAN_TYPE nDestType)
        {
            lock (m_lstInput)
            {
                foreach (IManInput lInput in m_lstInput)
                {
                    if (lInput.DestManType == nDestType)
                        return lInput;
                }
            }
            return null;
        }

        public virtual IManInputSink GetInputSink(MAN_TYPE nDestType)
        {
            lock (m_lstInputSink)
            {
                foreach (IManInputSink lInputSink in m_lstInputSink)
                {
                    if (lInputSink.DestManType == nDestType)
                        return lInputSink;
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Both parameters are ignored; this only shows the form.
        /// </summary>
        public virtual void Show(int nMonitorIndex, int nMaxTileCount)
        {
            this.Show();
        }

        #region Form Smart Release
        private delegate void CloseFormDelegate();
        #endregion

        #region Thread Implementation

        /// <summary>
        /// Stopping first also empties the queue. m_bInit is set before Start so the new thread's
        /// loop does not exit at once.
        /// </summary>
        public void StartMsgThread()
        {
            StopMsgThread();

            ThreadStart ts = new ThreadStart(Thread_PumpMessage);
            m_hMsgThread = new Thread(ts);
            m_bInit = true;
            m_hMsgThread.Start();
        }

        /// <summary>
        /// Waits up to 2000 ms for the loop to notice that m_bInit is false, then aborts the thread
        /// and waits without a limit. Messages still queued are discarded afterwards.
        /// </summary>
        public void StopMsgThread()
        {
            m_bInit = false;

            if (m_hMsgThread != null)
            {
                if (m_hMsgThread.Join(2000) == false)
                {
                    if (m_hMsgThread.IsAlive)
                    {
                        m_hMsgThread.Abort();
                        m_hMsgThread.Join();
                    }
                }
            }

            m_hMsgThread = null;

            lock (m_lstMsgQueue)
            {
                m_lstMsgQueue.Clear();
            }
        }

        // Handling Thread
        protected virtual void PumpMessage()
        {
            Object msg = null;
            // Drains until the queue is empty or m_bInit goes false. Dispatch compares exact
            // types, so subclasses of RequestObj or EventObj and any other object are dequeued and
            // dropped. A queued null ends the pass early, and the rest waits for the next pass.
            while (m_bInit)
            {
                msg = PopMessage();
                if (msg == null)
                    break;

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

        /// <summary>
        /// Outer worker loop, polling every 2 ms. A ThreadAbortException from StopMsgThread is
        /// traced and the thread ends. Any other exception from a handler ends this thread too, but
        /// while m_bInit is still true a replacement thread is started and stored in m_hMsgThread,
        /// so the queue keeps being served.
        /// </summary>
        private void Thread_PumpMessage()
        {
            try
            {
                while (m_bInit)
                {
                    Thread.Sleep(2);
                    PumpMessage();
                }
            }
            catch (ThreadAbortException e)
            {
                Trace.WriteLine(String.Format("[EXCEPTION] {0}.Thread_PumpMessage : {1}", this.GetType(), e.Message));
            }
            catch (Exception e)
            {
                Trace.WriteLine(String.Format("[EXCEPTION] {0}.Thread_PumpMessage : {1}", this.GetType(), e.Message));

                if (m_bInit)
                {
                    ThreadStart ts = new ThreadStart(Thread_PumpMessage);
                    m_hMsgThread = new Thread(ts);
                    m_hMsgThread.Start();
                }
            }
        }

        #endregion

        #region Timer Implementation

        public void StartMsgTimer()
        {
            StopMsgTimer();

            // The Windows Forms timer ticks on the UI thread, so in timer mode OnResponse and
            // OnEvent run there, with ticks 10 ms apart.
            m_hMsgTimer = new System.Windows.Forms.Timer();
            m_hMsgTimer.Interval = 10;
            m_hMsgTimer.Tick += new EventHandler(Timer_PumpMessage);

            m_bInit = true;
            m_hMsgTimer.Start();            
        }

        public void StopMsgTimer()
        {
            m_bInit = false;

            if (m_hMsgTimer == null)
                return;

            m_hMsgTimer.Stop();
            m_hMsgTimer.Dispose();
            m_hMsgTimer = null;            
        }

        private void Timer_PumpMessage(object sender, EventArgs e)
        {
            try
            {
                // The timer is disabled while draining so that no tick starts another pass during
                // a long one; finally re-arms it only if the pump should still run and the timer
                // still exists.
                m_hMsgTimer.Enabled = false;

                PumpMessage();
            }
            catch (Exception Exp)
            {
                Trace.WriteLine("[EXCEPTION] BaseFormMan.Timer_PumpMessage : " + this.ToString() + Exp.Message);
            }
            finally
            {
                if (m_bInit && m_hMsgTimer != null)
                    m_hMsgTimer.Enabled = true;
            }
        }
        #endregion

        #region Message Handling
        /// <summary>
        /// Messages pushed while neither pump is running, or after a stop, are dropped without
        /// notice.
        /// </summary>
        public void PushMessage(Object msg)
        {
            if (!m_bInit || (m_hMsgThread == null && m_hMsgTimer == null))
                return;

            lock (m_lstMsgQueue)
            {
                m_lstMsgQueue.Enqueue(msg);
            }
        }

        /// <summary>
        /// Returns null for an empty queue, which PumpMessage treats as the end of a pass.
        /// </summary>
        protected Object PopMessage()
        {
            Object msg = null;
            lock (m_lstMsgQueue)
            {
                if (m_lstMsgQueue.Count == 0)
                    return null;

                msg = m_lstMsgQueue.Dequeue();
            }
            return msg;
        }
        #endregion

        #region GetSet
        public uint GetNextSeqID()
        {
            return CommUtil.GetNextSeqID();
        }
        #endregion
    }
}
