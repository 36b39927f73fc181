/*
 * Links the UI to a background service over named pipes. The constructor subscribes OnMessage to
 * the service pipe and starts a worker thread. OnMessage only queues raw bytes under a lock; the
 * worker drains the queue, deserializes each entry as a PIPE_SERVER_MESSAGE and calls the matching
 * IPipeListener method. Outgoing requests send a type-only message to the service pipe. Tray-icon
 * pipe bytes skip the queue and go straight to the listener, and the queue and its lock are
 * static, so every instance shares them.
 */
namespace HAServerUi.Handler
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using System.Threading;
    using HAUtility.DataDefinition;
    using log4net;
    using PipeLibrary;

    public class PipeHandler
    {
        /// <summary>
        /// Limit on pending messages. At the limit OnMessage clears the whole queue before
        /// enqueuing, so with 256 entries pending the next arrival leaves the queue holding just
        /// that one message.
        /// </summary>
        private static readonly int MAX_QUEUE_COUNT = 256;
        private readonly SolralixPipe fromServicePipe;
        private readonly BinaryFormatter formatter;
        private readonly SolralixPipe pipeTrayIcon;
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Shared by OnMessage (producer) and every worker thread (consumer); touched under
        /// lockMessageQueueFromServerService except the worker's first unlocked Count check.
        /// </summary>
        private static Queue<byte[]> messageQueueFromServerService = new Queue<byte[]>();
        private static object lockObj = new object();
        private static object lockMessageQueueFromServerService = new object();
        private readonly IPipeListener pipeListener;
        private Thread threadMessageHandler;

        public PipeHandler(IPipeListener pipeListener)
        {
            this.pipeListener = pipeListener;
            this.fromServicePipe = new SolralixPipe(PIPE_NAME.HA_SERVER_UI_PIPE, false, 10);
            // OnMessage only enqueues, so deserializing and listener callbacks run on the worker
            // thread rather than on the pipe's receive callback.
            this.fromServicePipe.OnReceive += new SolralixPipe.ByteHandler(this.OnMessage);
            this.formatter = new BinaryFormatter();
            // The thread procedure is static, so the listener is passed as the start argument.
            // Each constructed PipeHandler starts another such thread over the same static queue.
            this.threadMessageHandler = new Thread(new ParameterizedThreadStart(PipeHandler.threadProcMessageHandler));
            // A background thread does not keep the process alive once foreground threads end.
            this.threadMessageHandler.IsBackground = true;
            this.threadMessageHandler.Start(pipeListener);
            this.pipeTrayIcon = new SolralixPipe(PIPE_NAME.HA_SERVER_TRAYICON_PIPE, false, 10);
            if (this.pipeTrayIcon != null)
            {
                // Tray-icon messages reach the listener directly on the pipe callback, with no
                // queueing or deserializing here.
                this.pipeTrayIcon.OnReceive += new SolralixPipe.ByteHandler(pipeListener.OnPipeMessageForTrayIcon);
            }
        }

        /// <summary>
        /// Endless polling loop: sleep while empty, otherwise dequeue one message and dispatch it
        /// by type. Any exception is logged and the loop goes on to the next message.
        /// </summary>
        private static void threadProcMessageHandler(object obj)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // Unlike the instance formatter used for sending, this one deserializes through
            // PipeMessageBinder.
            formatter.Binder = new PipeMessageBinder();
            IPipeListener pipeListener = (IPipeListener)obj;
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            MemoryStream stream = null;
            while (true)
            {
                // check queue count
                if (PipeHandler.messageQueueFromServerService.Count <= 0)
                {
                    // 100 ms pause keeps the loop from spinning while idle.
                    Thread.Sleep(100);
                    continue;
                }

                // take queue message
                lock (PipeHandler.lockMessageQueueFromServerService)
                {
                    // Count is read again under the lock because the check above ran without it.
                    if (PipeHandler.messageQueueFromServerService.Count <= 0)
                        continue;

                    // The lock stays held through deserializing and the listener call, so
                    // OnMessage blocks until that callback returns.
                    byte[] message = PipeHandler.messageQueueFromServerService.Dequeue();

                    try
                    {
                        stream = new MemoryStream(message);
                        // A payload that is not a PIPE_SERVER_MESSAGE throws here; the catch logs
                        // it and the message is dropped.
                        PIPE_SERVER_MESSAGE pipeMessage = (PIPE_SERVER_MESSAGE)formatter.Deserialize(stream);
                        log.Debug(string.Format("[PipeHandler] OnServiceMessage : Message from service - {0}", pipeMessage.Type));
                        // Types with no case here are logged and then ignored.
                        switch (pipeMessage.Type)
                        {
                            case PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_STATUS_UPDATED:
                                // Only status and license messages carry Data; a null payload
                                // skips the callback, and a wrong payload type throws on the cast
                                // and is logged.
                                if (pipeMessage.Data != null)
                                {
                                    pipeListener.OnUpdateServiceStatus((HAServerStatus)pipeMessage.Data);
                                }
                                break;
                            case PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_CONFIG_UPDATED:
                                pipeListener.OnUpdateConfigFile();
                                break;
                            case PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_CLIENT_UPDATED:
                                pipeListener.OnUpdateClinetStatus();
                                break;
                            case PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_LICENSE_CHANGED:
                                if (pipeMessage.Data != null)
                                {
                                    pipeListener.OnChangeLicense((bool)pipeMessage.Data);
                                }
                                break;
                        }

                        stream.Dispose();
                        stream = null;
                    }
                    catch (Exception e)
                    {
                        log.Error(string.Format("OnServiceMessage {0}", e));
                    }
                    finally
                    {
                        // Disposes the stream only when an exception skipped the dispose inside
                        // the try.
                        if (stream != null)
                        {
                            stream.Dispose();
                            stream = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the service pipe's receive callback; any error is logged and that message is
        /// lost.
        /// </summary>
        private void OnMessage(byte[] message)
        {
            lock (lockMessageQueueFromServerService)
            {
                try
                {
                    // Recreates the queue if it is ever null, so Enqueue below always has a
                    // target.
                    if (messageQueueFromServerService == null)
                    {
                        messageQueueFromServerService = new Queue<byte[]>();
                    }
                    else if (messageQueueFromServerService.Count >= MAX_QUEUE_COUNT)
                    {
                        log.Debug(string.Format("[PipeHandler] OnMessage : this.messageQueueFromServerService.Clear()"));
                        messageQueueFromServerService.Clear();
                    }

                    messageQueueFromServerService.Enqueue(message);
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[PipeHandler] OnMessage : exception - e{0}\n{1}", e.Message, e.StackTrace));
                }
            }
        }

        /// <summary>
        /// Serializes a PIPE_SERVER_MESSAGE built from the type alone and sends it to the service
        /// pipe. Send errors and exceptions are logged only, so callers cannot tell whether
        /// delivery worked.
        /// </summary>
        private void SendToService(PIPE_SERVER_MESSAGE_TYPE type)
        {
            MemoryStream stream = new MemoryStream();
            try
            {
                formatter.Serialize(stream, new PIPE_SERVER_MESSAGE(type));

                log.Debug(string.Format("[PipeHandler] SendToService : [PIPE_NAME :{0}][message : {1}]",
                                            PIPE_NAME.HA_SERVICE_PIPE,
                                            type));
                PipeErrCode err = SolralixPipe.Send(PIPE_NAME.HA_SERVER_SERVICE_PIPE, stream.ToArray());
                if (err != PipeErrCode.Success)
                {
                    log.Error(string.Format("[PipeHandler] SendToService : Error -{0}", err.ToString()));
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[PipeHandler] SendToService : Exception - {0}", e.Message));
            }
            finally
            {
                stream.Dispose();
                stream = null;
            }
        }

        /// <summary>
        /// Each public request maps to one message type with no payload.
        /// </summary>
        public void RequestServiceStatus()
        {
            SendToService(PIPE_SERVER_MESSAGE_TYPE.UI_REQUEST_SERVICE_STATUS);
        }

        public void NotifyConfigUpdated()
        {
            SendToService(PIPE_SERVER_MESSAGE_TYPE.UI_NOTIFY_CONFIG_UPDATED);
        }

        public void RequestHAServerDisable()
        {
            SendToService(PIPE_SERVER_MESSAGE_TYPE.UI_REQUEST_HA_SERVER_DISABLE);
        }

        public void RequestHAServerEnable()
        {
            SendToService(PIPE_SERVER_MESSAGE_TYPE.UI_REQUEST_HA_SERVER_ENABLE);
        }

        /// <summary>
        /// Static, so it works without an instance; it sends the ASCII bytes of "POPUP" to the
        /// tray-icon pipe and ignores the returned error code.
        /// </summary>
        public static void RequestTrayIconPopup()
        {
            string message = "POPUP";
            SolralixPipe.Send(PIPE_NAME.HA_SERVER_TRAYICON_PIPE, Encoding.ASCII.GetBytes(message));
        }
    }
}
