/*
 * Passes messages between this service and its UI over named pipes, using two static byte queues
 * and two worker threads. Incoming pipe data lands in OnMessage, which only queues the raw bytes.
 * threadProcMessageHandler then deserializes each entry into a PIPE_SERVER_MESSAGE and calls the
 * matching IPipeListener method. Outgoing notices go the other way: SendToUi serializes a
 * PIPE_SERVER_MESSAGE onto the send queue, and threadProcSendtoUiHandler pushes each byte array to
 * the UI pipe with retries. The constructor wires the receive event and calls Start; Stop aborts
 * both threads and drops both queues.
 */
using HAServerService.HAClientInfo;
using HAServerService.OperationComposite;
using HAUtility.DataDefinition;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using PipeLibrary;
using log4net;

namespace HAServerService.Handler
{
    /// <summary>
    /// The queues and their locks below are static, so every instance in the process shares them,
    /// while the pipe and the thread references belong to each instance.
    /// </summary>
    internal class PipeHandler : IHAOperations, IDisposable
    {
        /// <summary>
        /// Receiving end of the service pipe; its OnReceive event feeds OnMessage.
        /// </summary>
        private readonly SolralixPipe fromUiPipe;
        /// <summary>
        /// Serializes outgoing messages in SendToUi; both overloads hold lockMessageQueueToServerUi
        /// while using it, so two calls never use it at once.
        /// </summary>
        private readonly BinaryFormatter formatter;
        private readonly IPipeListener pipeMessageListener;

        /// <summary>
        /// Null means not running; Start creates each thread only when its field is null, and Stop
        /// sets it back to null so a later Start makes a fresh thread.
        /// </summary>
        private Thread threadMessageHandler;
        private Thread threadSendtoUiHandler;

        private readonly log4net.ILog log = log4net.LogManager.GetLogger(
                        MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Guards _status for both Status and GetStatus.
        /// </summary>
        private object lockStatus = new object();
        /// <summary>
        /// Limit for each queue; reaching it empties the whole queue rather than dropping the
        /// oldest item, e.g. with 256 pending a new message leaves the queue holding 1.
        /// </summary>
        private static readonly int MAX_QUEUE_COUNT = 256;
        /// <summary>
        /// Created by Start, OnMessage or SendToUi, whichever runs first, and set to null by Stop,
        /// so every reader must allow for null.
        /// </summary>
        private static Queue<byte[]> messageQueueFromServerUi = null;
        private static Queue<byte[]> messageQueueToServerUi = null;

        private static object lockObj = new object();
        /// <summary>
        /// Held by OnMessage, Start and Stop, and by the message thread for the whole of each
        /// dispatch, including the listener call.
        /// </summary>
        private static object lockMessageQueueFromServerUi = new object();
        /// <summary>
        /// Held by SendToUi across serialization and enqueue, by Stop, and by the send thread only
        /// while dequeuing.
        /// </summary>
        private static object lockMessageQueueToServerUi = new object();

        private ModuleStatus _status {get; set;}

        /// <summary>
        /// Private read-write access under lockStatus; GetStatus exposes the same value read-only.
        /// </summary>
        private ModuleStatus Status {
          get { 
            lock (this.lockStatus)
            {
              return _status;
            }
          }
          set {
            lock (this.lockStatus)
            {
              _status = value;
            }
          }
        }

        public ModuleStatus GetStatus {
          get {
            lock (this.lockStatus)
            {
              return _status;
            }
          }
        }

        /// <summary>
        /// OnMessage is subscribed before Start runs; if data arrives first, OnMessage creates the
        /// receive queue itself. Callers get running threads without calling Start.
        /// </summary>
        public PipeHandler(IPipeListener pipeMessageListener)
        {
            this.pipeMessageListener = pipeMessageListener;
            fromUiPipe = new SolralixPipe(PIPE_NAME.HA_SERVER_SERVICE_PIPE, true, 10);
            fromUiPipe.OnReceive += OnMessage;

            this.formatter = new BinaryFormatter();

            Start();
        }

        /// <summary>
        /// Can be called again: each queue and thread is created only when its field is null,
        /// otherwise an "Already" line is logged. Errors are logged, not thrown, so a failure
        /// partway keeps whatever was created before it.
        /// </summary>
        public void Start()
        {
            lock (lockMessageQueueFromServerUi)
            {
                try
                {
                    log.Debug("[PipeHandler] Start : Alloc Queue, Start Thread..");

                    if (messageQueueFromServerUi == null)
                    {
                        messageQueueFromServerUi = new Queue<byte[]>();
                        log.Debug("[PipeHandler] Start : Recv Queue(From UI) Created");
                    }
                    else
                    {
                        log.Debug("[PipeHandler] Start : Recv Queue(From UI) Already Created");
                    }

                    if (messageQueueToServerUi == null)
                    {
                        messageQueueToServerUi = new Queue<byte[]>();
                        log.Debug("[PipeHandler] Start : Send Queue(to UI) Created");
                    }
                    else
                    {
                        log.Debug("[PipeHandler] Start : Send Queue(to UI) Already Created");
                    }

                    if (threadMessageHandler == null)
                    {
                        threadMessageHandler = new Thread(threadProcMessageHandler);
                        // The proc is static, so the listener reaches it as the thread argument.
                        threadMessageHandler.Start(this.pipeMessageListener);
                        log.Debug("[PipeHandler] Start : MessageHandler Thread Started");
                    }
                    else
                    {
                        log.Debug("[PipeHandler] Start : MessageHandler Thread Already Started");
                    }

                    if (threadSendtoUiHandler == null)
                    {
                        threadSendtoUiHandler = new Thread(threadProcSendtoUiHandler);
                        threadSendtoUiHandler.Start(this.formatter);
                        log.Debug("[PipeHandler] Start : SendtoUiHandler Thread Started");
                    }
                    else
                    {
                        log.Debug("[PipeHandler] Start : SendtoUiHandler Thread Already Started");
                    }
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[PipeHandler] Start : Exception - {0}", e.Message));
                }
            }
        }

        /// <summary>
        /// Stops the receive side, then the send side, each under its own queue lock. Acquiring the
        /// receive lock waits until the message thread is outside its locked dispatch. Exceptions
        /// are logged at Debug level and swallowed.
        /// </summary>
        public void Stop()
        {
            try
            {
                lock (lockMessageQueueFromServerUi)
                {
                    if (threadMessageHandler != null)
                    {
                        threadMessageHandler.Abort();
                        threadMessageHandler = null;
                        log.Debug("[PipeHandler] Stop : Message Handler Thread Stopped");
                    }

                    // After this, a later OnMessage or SendToUi recreates the queue lazily.
                    if (messageQueueFromServerUi != null)
                    {
                        messageQueueFromServerUi.Clear();
                        messageQueueFromServerUi = null;
                        log.Debug("[PipeHandler] Stop : Clear Recv Queue");
                    }
                }

                lock (lockMessageQueueToServerUi)
                {
                    if (threadSendtoUiHandler != null)
                    {
                        threadSendtoUiHandler.Abort();
                        threadSendtoUiHandler = null;
                        log.Debug("[PipeHandler] Stop : SendtoUI Handler Thread Stopped");
                    }

                    if (messageQueueToServerUi != null)
                    {
                        messageQueueToServerUi.Clear();
                        messageQueueToServerUi = null;
                        log.Debug("[PipeHandler] Stop : Clear Send Queue");
                    }
                }

                log.Debug("[PipeHandler] Stop : Queue Clear, MessageHandler Thread Stopped");
            }
            catch (Exception e)
            {
                log.Debug(string.Format("[PipeHandler] Stop : Exception - {0}", e.Message));
            }
        }

        /// <summary>
        /// Serializes on the caller's thread and only queues the bytes; delivery happens later on
        /// the send thread, so a return says nothing about whether the UI received it. A
        /// serialization error is logged and nothing is queued.
        /// </summary>
        public void SendToUi(PIPE_SERVER_MESSAGE_TYPE type)
        {            
            lock (lockMessageQueueToServerUi)
            {
                try
                {
                    MemoryStream memoryStream = new MemoryStream();
                    formatter.Serialize(memoryStream, new PIPE_SERVER_MESSAGE(type));

                    if (messageQueueToServerUi == null)
                    {
                        messageQueueToServerUi = new Queue<byte[]>();
                    }
                    else if (messageQueueToServerUi.Count >= MAX_QUEUE_COUNT)
                    {
                        log.Debug(string.Format("[PipeHandler] SendToUi : this.messageQueueToServerUi.Clear()"));
                        messageQueueToServerUi.Clear();
                    }
                    messageQueueToServerUi.Enqueue(memoryStream.ToArray());
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[PipeHandler] SendToUi : exception - e{0}\n{1}", e.Message, e.StackTrace));
                }
            }
        }

        /// <summary>
        /// Same as the type-only overload but carries data; BinaryFormatter needs data to be
        /// serializable, otherwise the call just logs the exception.
        /// </summary>
        public void SendToUi(PIPE_SERVER_MESSAGE_TYPE type, Object data)
        {
            lock (lockMessageQueueToServerUi)
            {
                try
                {
                    MemoryStream memoryStream = new MemoryStream();
                    formatter.Serialize(memoryStream, new PIPE_SERVER_MESSAGE(type, data));

                    if (messageQueueToServerUi == null)
                    {
                        messageQueueToServerUi = new Queue<byte[]>();
                    }
                    else if (messageQueueToServerUi.Count >= MAX_QUEUE_COUNT)
                    {
                        log.Debug(string.Format("[PipeHandler] SendToUi 2 : this.messageQueueToServerUi.Clear()"));
                        messageQueueToServerUi.Clear();
                    }
                    messageQueueToServerUi.Enqueue(memoryStream.ToArray());
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[PipeHandler] SendToUi : exception - e{0}\n{1}", e.Message, e.StackTrace));
                }
            }
        }

        /// <summary>
        /// Runs on whatever thread raises OnReceive and only queues the bytes, so deserialization
        /// and listener calls stay on the message thread. It blocks while that thread holds the
        /// lock during a dispatch.
        /// </summary>
        private void OnMessage(byte[] message)
        {            
            lock (lockMessageQueueFromServerUi)
            {
                try
                {
                    if (messageQueueFromServerUi == null)
                    {
                        messageQueueFromServerUi = new Queue<byte[]>();
                    }
                    else if (messageQueueFromServerUi.Count >= MAX_QUEUE_COUNT)
                    {
                        log.Debug(string.Format("[PipeHandler] OnMessage : this.messageQueueFromServerUi.Clear()"));
                        messageQueueFromServerUi.Clear();
                    }
                    messageQueueFromServerUi.Enqueue(message);
                }
                catch(Exception e)
                {
                    log.Error(string.Format("[PipeHandler] OnMessage : exception - e{0}\n{1}", e.Message, e.StackTrace));
                }
            }
        }

        /// <summary>
        /// Handles messages one at a time in arrival order until Stop aborts the thread. Because
        /// the lock is held across each listener call, a slow listener delays OnMessage and Stop.
        /// </summary>
        private static void threadProcMessageHandler(object obj)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // Type resolution during Deserialize goes through PipeMessageBinder instead of the
            // formatter's default.
            formatter.Binder = new PipeMessageBinder();
            MemoryStream memoryStream = null;
            IPipeListener pipeMessageListener = (IPipeListener)obj;

            log4net.ILog log = log4net.LogManager.GetLogger(
                        MethodBase.GetCurrentMethod().DeclaringType);

            while (true)
            {
                // Idle waits outside the lock: sleeping inside it starved OnMessage, the pipe's reader (Mono).
                if (messageQueueFromServerUi == null || messageQueueFromServerUi.Count <= 0)
                {
                    Thread.Sleep(100);
                    continue;
                }
                lock (lockMessageQueueFromServerUi)
                {
                    // Checked again here because the test above ran without the lock.
                    if(messageQueueFromServerUi.Count <= 0)
                    {
                        Thread.Sleep(100);
                        continue;
                    }

                    if (messageQueueFromServerUi.Count > 0)
                    {
                        // Dequeued before the try, so a message that fails to deserialize, or
                        // whose listener call throws, is logged and dropped, not retried.
                        byte[] message = messageQueueFromServerUi.Dequeue();
                        try
                        {
                            memoryStream = new MemoryStream(message);
                            // A payload of any other type makes the cast throw, and the catch
                            // below logs it.
                            PIPE_SERVER_MESSAGE content = (PIPE_SERVER_MESSAGE)formatter.Deserialize(memoryStream);
                            log.Debug(string.Format("[PipeHandler] threadProcMessageHandler : Message type - {0}", Convert.ToString(content.Type)));
                            // Only the four UI_ request types are acted on; any other type,
                            // including the SERVICE_ types this class sends, is only logged.
                            switch (content.Type)
                            {
                                case PIPE_SERVER_MESSAGE_TYPE.UI_NOTIFY_CONFIG_UPDATED:
                                    pipeMessageListener.OnConfigurationChange();
                                    break;
                                case PIPE_SERVER_MESSAGE_TYPE.UI_REQUEST_HA_SERVER_DISABLE:
                                    pipeMessageListener.OnHAServerDisableRequest();
                                    break;
                                case PIPE_SERVER_MESSAGE_TYPE.UI_REQUEST_HA_SERVER_ENABLE:
                                    pipeMessageListener.OnHAServerEnableRequest();
                                    break;
                                case PIPE_SERVER_MESSAGE_TYPE.UI_REQUEST_SERVICE_STATUS:
                                    pipeMessageListener.OnStatusReportRequest();
                                    break;
                                default:
                                    log.Debug("[PipeHandler] threadProcMessageHandler : Received Unknown Message Type");
                                    break;
                            }

                            // Disposed here on success; the finally block covers the exception
                            // path.
                            memoryStream.Dispose();
                            memoryStream = null;
                       }
                        catch (Exception e)
                        {
                            log.Error(string.Format("[PipeHandler] threadProcMessageHandler : Exception - {0}", e.Message));
                            log.Error(string.Format("[PipeHandler] threadProcMessageHandler : Exception - {0}", e.StackTrace));
                        }
                        finally
                        {
                            if (memoryStream != null)
                            {
                                memoryStream.Dispose();
                                memoryStream = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivers queued messages one at a time in queue order. The lock is held only to dequeue,
        /// so SendToUi callers are not blocked during the slow retry loop below.
        /// </summary>
        private static void threadProcSendtoUiHandler(object obj)
        {
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            BinaryFormatter formatter = (BinaryFormatter)obj;

            while (true)
            {
                try
                {
                    // Read without the lock so idle polling never holds it; the count is checked
                    // again under the lock before dequeuing.
                    if (messageQueueToServerUi.Count <= 0)
                    {
                        Thread.Sleep(100);
                        continue;
                    }

                    byte[] message = null;
                    lock (lockMessageQueueToServerUi)
                    {
                        if (messageQueueToServerUi.Count > 0)
                            message = messageQueueToServerUi.Dequeue();
                    }
                    if (message != null)
                    {
                        {
                            // Each attempt waits 100 ms first. loopCnt counts failures, whether
                            // Send returns an error or throws. Failures seen at counts 0 to 49
                            // retry, and the one at 50 breaks, so a message gets at most 51 tries,
                            // about 5.1 s, before it is dropped without requeueing.
                            PipeErrCode sendErr = PipeErrCode.Success;
                            int loopCnt = 0;
                            do
                            {
                                Thread.Sleep(100);
                                try {
                                    sendErr = SolralixPipe.Send(PIPE_NAME.HA_SERVER_UI_PIPE, message);
                                }
                                catch(Exception e){
                                    log.Error(string.Format("[PipeHandler] SendToUi (*Late Guys) : Exception - {0}", e.Message));
                                    if (loopCnt++ >= 50)
                                        break;
                                    continue;
                                }

                                // Exits on success or at the limit; only the failure exit is
                                // logged, with the number of messages still waiting.
                                if (sendErr == PipeErrCode.Success || loopCnt >= 50)
                                {
                                    if (sendErr != PipeErrCode.Success)
                                        log.Error(string.Format("[PipeHandler] SendToUi (*Late Guys) : Error - {0} (Left:{1})", sendErr.ToString(), messageQueueToServerUi.Count));
                                    break;
                                }
                                loopCnt++;
                            } while (true);
                        }
                    }
                }
                catch(Exception e)
                {
                    // Any other error is logged and the outer loop goes on to the next message.
                    log.Error(string.Format("[PipeHandler] threadProcSendtoUiHandler : Exception - {0}", e.Message));
                }
            }
        }



        #region Check
        /// <summary>
        /// Every IHAOperations callback here ignores its arguments and queues the same
        /// SERVICE_NOTIFY_CLIENT_UPDATED with no data, so the UI learns only that something
        /// changed, not which client or event.
        /// </summary>
        public void SendErrorMessage(HAClient haclient, REDIS_MESSAGE requestMessage)
        {
            this.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_CLIENT_UPDATED);
        }

        public void Enable(HAClient haclient, REDIS_MESSAGE requestMessage)
        {
            this.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_CLIENT_UPDATED);
        }

        public void Disable(HAClient haclient, REDIS_MESSAGE requestMessage, bool failure)
        {
            this.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_CLIENT_UPDATED);
        }

        public void FailoverRequest(HAClient activeClient, HAClient standbyClient)
        {
            this.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_CLIENT_UPDATED);
        }

        public void FailoverSuccess(HAClient activeClient, HAClient standbyClient)
        {
            this.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_CLIENT_UPDATED);
        }

        public void FailoverFailed(HAClient activeClient, HAClient standbyClient)
        {
            this.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_CLIENT_UPDATED);
        }

        public void FailbackRequest(HAClient standbyClient, HAClient activeClient)
        {
            this.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_CLIENT_UPDATED);
        }

        public void FailbackSuccess(HAClient standbyClient, HAClient activeClient)
        {
            this.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_CLIENT_UPDATED);
        }

        public void FailbackFailed(HAClient standbyClient, HAClient activeClient)
        {
            this.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_CLIENT_UPDATED);
        }
        #endregion
        
        /// <summary>
        /// Releases nothing; the threads and queues remain until Stop is called.
        /// </summary>
        public void Dispose()
        {
            
        }
    }
}
