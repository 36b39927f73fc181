/*
 * Delivers high-availability client events (enable, disable, error messages and the request,
 * success and failure stages of failover and failback) to a list of registered IHAOperations
 * handlers, on one background thread. The public IHAOperations methods never call handlers
 * directly. Each one wraps its arguments in an OperationInfo and enqueues it under QueueLock. The
 * worker polls the queue every 300 ms, takes one item, copies the handler list under
 * ComponentsLock and calls the matching method on every handler in the copy. After a Disable with
 * no failure, it also removes the client from the shared HAClientData store. The instance is a
 * process-wide singleton whose constructor starts the worker, and Dispose stops the worker and
 * clears the singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using HAServerService.HAClientInfo;
using HAUtility.DataDefinition;

namespace HAServerService.OperationComposite
{
    public class HAClientOperationComposite : IHAOperations, IDisposable
    {
        #region [ 1. Member parts ]
        private ErrorCallback OnErrorStatus;
        /// <summary>
        /// Registered handlers. Add and Remove change this list only under ComponentsLock, and the
        /// worker iterates a copy of it.
        /// </summary>
        private List<IHAOperations> Components;
        /// <summary>
        /// Set by GetInstance and reset to null by Dispose, so a later GetInstance builds a new
        /// instance with a new worker thread.
        /// </summary>
        private static HAClientOperationComposite clientManager = null;

        Thread WorkThread = null;
        /// <summary>
        /// Loop flag read by Worker on each pass. Dispose sets it to false to end the loop.
        /// </summary>
        bool ThreadRunning = false;

        private bool Disposed;
        /// <summary>
        /// One value per handler method that the worker can dispatch.
        /// </summary>
        private enum OPERATION
        {
            SEND_ERROR_MESSAGE,
            ENABLE,
            DISABLE,
            FAILOVER_REQUEST,
            FAILOVER_SUCCESS,
            FAILOVER_FAILED,
            FAILBACK_REQUEST,
            FAILBACK_SUCCESS,
            FAILBACK_FAILED,
        }
        /// <summary>
        /// Queued record of one call. For ENABLE, DISABLE and SEND_ERROR_MESSAGE, at most one
        /// client slot is filled, chosen by ClientMode. Failover and failback fill both slots and
        /// leave RequestMessage null. Failure is read only for DISABLE.
        /// </summary>
        private struct OperationInfo
        {
            public OPERATION Operation;
            public HAClient ActiveClient;
            public HAClient StandbyClient;
            public REDIS_MESSAGE RequestMessage;
            public bool Failure;
            /// <summary>
            /// Used by the six failover and failback methods, which carry no request message.
            /// </summary>
            public OperationInfo(OPERATION operation, HAClient activeClient, HAClient standbyClient)
            {
                this.Operation = operation;
                this.ActiveClient = activeClient;
                this.StandbyClient = standbyClient;
                this.RequestMessage = null;
                Failure = false;

            }
            public OperationInfo(OPERATION operation, HAClient activeClient, HAClient standbyClient, REDIS_MESSAGE requestMessage)
            {
                this.Operation = operation;
                this.ActiveClient = activeClient;
                this.StandbyClient = standbyClient;
                this.RequestMessage = requestMessage;
                Failure = false;
            }
            /// <summary>
            /// Used only by Disable, the one operation that carries a failure flag.
            /// </summary>
            public OperationInfo(OPERATION operation, HAClient activeClient, HAClient standbyClient, REDIS_MESSAGE requestMessage, bool failure)
            {
                this.Operation = operation;
                this.ActiveClient = activeClient;
                this.StandbyClient = standbyClient;
                this.RequestMessage = requestMessage;
                Failure = failure;
            }
        }
        /// <summary>
        /// FIFO queue, so handlers receive events in the order the public methods were called.
        /// </summary>
        private Queue<OperationInfo> WorkQueue;
        private readonly object QueueLock = new object();
        private readonly object ComponentsLock = new object();
        /// <summary>
        /// Shared client store. The worker removes a client from it after a successful DISABLE.
        /// </summary>
        private HAClientData ClientData = null;
        #endregion

        #region [ 2. Singleton process. ]

        static HAClientOperationComposite() { }
        /// <summary>
        /// The errorCallback argument matters only on the call that creates the instance. Later
        /// calls return the existing instance and ignore it.
        /// </summary>
        public static HAClientOperationComposite GetInstance(ErrorCallback errorCallback)
        {
            if (clientManager == null)
            {
                clientManager = new HAClientOperationComposite(errorCallback);
            }
            return clientManager;
        }
        private HAClientOperationComposite(ErrorCallback errorCallback)
        {
            this.Components = new List<IHAOperations>();
            this.Disposed = false;

            this.OnErrorStatus = errorCallback;

            // The queue is created before the thread starts because the worker reads WorkQueue as
            // soon as it runs.
            WorkQueue = new Queue<OperationInfo>();
            ThreadRunning = true;
            WorkThread = new Thread(new ThreadStart(Worker));
            WorkThread.Start();

            this.ClientData = HAClientData.GetInstance();
        }
        /// <summary>
        /// Handles at most one queued item per pass and sleeps 300 ms after every pass. For
        /// example, five events queued together take about 1.5 s to drain.
        /// </summary>
        private void Worker()
        {
            while (ThreadRunning)
            {
                // Count is read outside the lock. That is sound here because only this thread
                // dequeues, so a nonzero count cannot drop to zero before Dequeue.
                if ((Components != null) && (WorkQueue != null) && (WorkQueue.Count > 0))
                {
                    try
                    {
                    OperationInfo info;
                    lock (QueueLock)
                    {
                        info = WorkQueue.Dequeue();
                    }
                    List<IHAOperations> handlers;
                    lock (ComponentsLock)
                    {
                        // The copy lets Add or Remove run during dispatch without breaking the
                        // foreach enumeration below.
                        handlers = new List<IHAOperations>(Components);
                    }
                    switch (info.Operation)
                    {
                        // Each handler receives the active client if one is set, else the standby
                        // client, else null.
                        case OPERATION.DISABLE:
                            foreach (IHAOperations component in handlers)
                            {
                                if (info.ActiveClient != null)
                                {
                                    component.Disable(info.ActiveClient, info.RequestMessage, info.Failure);
                                }
                                else if (info.StandbyClient != null)
                                {
                                    component.Disable(info.StandbyClient, info.RequestMessage, info.Failure);
                                }
                                else
                                {
                                    component.Disable(null, info.RequestMessage, info.Failure);
                                }
                            }
                            // The client is removed from the store, keyed by ControlAddress, only
                            // when Failure is false. If neither client is set, nothing is removed.
                            if (info.Failure == false)
                            {
                                if (info.ActiveClient != null)
                                {
                                    ClientData.RemoveActive(info.ActiveClient.ControlAddress);
                                }
                                else if (info.StandbyClient != null)
                                {
                                    ClientData.RemoveStandby(info.StandbyClient.ControlAddress);
                                }
                            }
                            break;
                        // Has no null branch because Enable always fills exactly one slot. Enable
                        // dereferences its client, so it cannot queue an item with both slots
                        // null.
                        case OPERATION.ENABLE:
                            foreach (IHAOperations component in handlers)
                            {
                                if (info.ActiveClient != null)
                                {
                                    component.Enable(info.ActiveClient, info.RequestMessage);
                                }
                                else
                                {
                                    component.Enable(info.StandbyClient, info.RequestMessage);
                                }
                            }
                            break;
                        // The failback cases pass the standby client first, matching the parameter
                        // order of the public Failback methods.
                        case OPERATION.FAILBACK_FAILED:
                            foreach (IHAOperations component in handlers)
                            {
                                component.FailbackFailed(info.StandbyClient, info.ActiveClient);
                            }
                            break;
                        case OPERATION.FAILBACK_REQUEST:
                            foreach (IHAOperations component in handlers)
                            {
                                component.FailbackRequest(info.StandbyClient, info.ActiveClient);
                            }
                            break;
                        case OPERATION.FAILBACK_SUCCESS:
                            foreach (IHAOperations component in handlers)
                            {
                                component.FailbackSuccess(info.StandbyClient, info.ActiveClient);
                            }
                            break;
                        // The failover cases pass the active client first.
                        case OPERATION.FAILOVER_FAILED:
                            foreach (IHAOperations component in handlers)
                            {
                                component.FailoverFailed(info.ActiveClient, info.StandbyClient);
                            }
                            break;
                        case OPERATION.FAILOVER_REQUEST:
                            foreach (IHAOperations component in handlers)
                            {
                                component.FailoverRequest(info.ActiveClient, info.StandbyClient);
                            }
                            break;
                        case OPERATION.FAILOVER_SUCCESS:
                            foreach (IHAOperations component in handlers)
                            {
                                component.FailoverSuccess(info.ActiveClient, info.StandbyClient);
                            }
                            break;
                        // Uses the same client selection as DISABLE, with no store update
                        // afterwards.
                        case OPERATION.SEND_ERROR_MESSAGE:
                            foreach (IHAOperations component in handlers)
                            {
                                if (info.ActiveClient != null)
                                {
                                    component.SendErrorMessage(info.ActiveClient, info.RequestMessage);
                                }
                                else if (info.StandbyClient != null)
                                {
                                    component.SendErrorMessage(info.StandbyClient, info.RequestMessage);
                                }
                                else
                                {
                                    component.SendErrorMessage(null, info.RequestMessage);
                                }
                            }
                            break;
                    }
                    }
                    catch (Exception)
                    {
                        // A handler that throws drops only the current event; the worker keeps running.
                    }
                }
                // Runs whether or not an item was processed, which sets the 300 ms polling
                // interval.
                Thread.Sleep(300);
            }
        }
        #endregion
        /// <summary>
        /// Rejects null and returns false. Duplicates are accepted, and a handler added twice is
        /// called twice for each event.
        /// </summary>
        public bool Add(IHAOperations component)
        {
            bool reVal = false;
            if (component != null)
            {
                lock (ComponentsLock) { Components.Add(component); }
                reVal = true;
            }
            return reVal;
        }
        /// <summary>
        /// Returns true for any non-null argument, even one that was never registered, because the
        /// result of List.Remove is not checked. Only the first occurrence is removed.
        /// </summary>
        public bool Remove(IHAOperations component)
        {
            bool reVal = false;
            if (component != null)
            {
                lock (ComponentsLock) { Components.Remove(component); }
                reVal = true;
            }
            return reVal;
        }

        #region [ 3. Methods ]
        private void EnqueueOperation(OperationInfo info)
        {
            // Enqueue and Dequeue share QueueLock because Queue is not safe for concurrent use.
            lock (QueueLock)
            {
                WorkQueue.Enqueue(info);
            }
        }
        /// <summary>
        /// A client in ACTIVE mode goes into the active slot, and a client in any other mode goes
        /// into the standby slot. A null client queues an event with both slots empty.
        /// </summary>
        public void SendErrorMessage(HAClient haclient, REDIS_MESSAGE requestMessage)
        {
            if (haclient != null)
            {
                if (haclient.ClientMode == HAClientMode.ACTIVE)
                {
                    EnqueueOperation(new OperationInfo(OPERATION.SEND_ERROR_MESSAGE, haclient, null, requestMessage));
                }
                else
                {
                    EnqueueOperation(new OperationInfo(OPERATION.SEND_ERROR_MESSAGE, null, haclient, requestMessage));
                }
            }
            else
            {
                EnqueueOperation(new OperationInfo(OPERATION.SEND_ERROR_MESSAGE, null, null, requestMessage));
            }
        }
        /// <summary>
        /// A null haclient throws NullReferenceException on the caller's thread, before anything is
        /// queued.
        /// </summary>
        public void Enable(HAClient haclient, REDIS_MESSAGE requestMessage)
        {
            if (haclient.ClientMode == HAClientMode.ACTIVE)
            {
                EnqueueOperation(new OperationInfo(OPERATION.ENABLE, haclient, null, requestMessage));
            }
            else
            {
                EnqueueOperation(new OperationInfo(OPERATION.ENABLE, null, haclient, requestMessage));
            }
        }

        /// <summary>
        /// Routes the client the same way as SendErrorMessage. The failure flag decides whether the
        /// worker later removes the client from HAClientData.
        /// </summary>
        public void Disable(HAClient haclient, REDIS_MESSAGE requestMessage, bool failure)
        {
            if (haclient != null)
            {
                if (haclient.ClientMode == HAClientMode.ACTIVE)
                {
                    EnqueueOperation(new OperationInfo(OPERATION.DISABLE, haclient, null, requestMessage, failure));
                }
                else
                {
                    EnqueueOperation(new OperationInfo(OPERATION.DISABLE, null, haclient, requestMessage, failure));
                }
            }
            else
            {
                EnqueueOperation(new OperationInfo(OPERATION.DISABLE, null, null, requestMessage, failure));
            }
        }

        public void FailoverRequest(HAClient activeClient, HAClient standbyClient)
        {
            EnqueueOperation(new OperationInfo(OPERATION.FAILOVER_REQUEST, activeClient, standbyClient));
        }
        public void FailoverSuccess(HAClient activeClient, HAClient standbyClient)
        {
            EnqueueOperation(new OperationInfo(OPERATION.FAILOVER_SUCCESS, activeClient, standbyClient));
        }
        public void FailoverFailed(HAClient activeClient, HAClient standbyClient)
        {
            EnqueueOperation(new OperationInfo(OPERATION.FAILOVER_FAILED, activeClient, standbyClient));
        }

        /// <summary>
        /// Takes the standby client first, but the OperationInfo constructor takes the active
        /// client first. The arguments are swapped here so each client lands in its proper slot.
        /// </summary>
        public void FailbackRequest(HAClient standbyClient, HAClient activeClient)
        {
            EnqueueOperation(new OperationInfo(OPERATION.FAILBACK_REQUEST, activeClient, standbyClient));
        }
        public void FailbackSuccess(HAClient standbyClient, HAClient activeClient)
        {
            EnqueueOperation(new OperationInfo(OPERATION.FAILBACK_SUCCESS, activeClient, standbyClient));
        }
        public void FailbackFailed(HAClient standbyClient, HAClient activeClient)
        {
            EnqueueOperation(new OperationInfo(OPERATION.FAILBACK_FAILED, activeClient, standbyClient));
        }
        #endregion

        #region [ 4. Dispose interface part. ]
        /// <summary>
        /// Suppressing finalization is safe because Dispose(true) has already released everything.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // The Disposed flag turns repeat calls into no-ops.
            if (!this.Disposed)
            {
                if (disposing)
                {
                    if (Components != null)
                    {
                        // Disposes every non-null handler before clearing the list, so handlers
                        // are released exactly once through the composite.
                        foreach (IHAOperations component in Components)
                        {
                            if (component != null)
                            {
                                component.Dispose();
                            }
                        }
                        Components.Clear();
                    }
                    // The worker sleeps at most 300 ms per pass, so a one-second join normally
                    // succeeds. Abort runs only if a handler call is still busy at that point.
                    ThreadRunning = false;
                    if ((WorkThread != null) && (WorkThread.Join(1000) == false))
                    {
                        WorkThread.Abort();
                    }
                    // Pending events are dropped without reaching any handler.
                    if (WorkQueue != null)
                    {
                        WorkQueue.Clear();
                    }
                }
                // Runs for both values of disposing. When disposing is false, handlers are not
                // disposed, but the thread is still stopped here. After a disposing call, the
                // thread has already ended, so this second join returns at once.
                Components = null;
                OnErrorStatus = null;
                clientManager = null;
                ThreadRunning = false;
                if ((WorkThread != null) && (WorkThread.Join(1000) == false))
                {
                    WorkThread.Abort();
                }
                WorkThread = null;
                WorkQueue = null;

                this.Disposed = true;
            }
        }
        #endregion
    }
}
