/*
 * Connects the client UI to other local processes over named pipes. Bytes arriving on the service
 * pipe are pushed by OnServiceMessage into a static bounded queue. A background thread, started in
 * the constructor, polls that queue, deserializes each entry with BinaryFormatter and passes its
 * content to the IPipeListener. Messages on the recovery and tray-icon pipes skip the queue and go
 * straight to listener methods. Outgoing requests are serialized and sent to the service, recovery
 * or tray-icon pipe. The queue and its lock are static, so every instance and every message thread
 * it starts share them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using HAUtility;
using HAUtility.DataDefinition;
using log4net;
using PipeLibrary;

namespace HAClientUi.Handler
{
    public class PipeHandler
    {
        /// <summary>
        /// Receives service notifications on HA_UI_PIPE; its OnReceive event feeds
        /// OnServiceMessage.
        /// </summary>
        private readonly SolralixPipe fromServicePipe = null;

        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Used only for sending; the receiving thread builds its own formatter with a binder.
        /// </summary>
        private readonly BinaryFormatter formatter = null;

        /// <summary>
        /// When this many messages are pending, the whole queue is emptied before the next one is
        /// added.
        /// </summary>
        private static readonly int MAX_QUEUE_COUNT = 256;

        private static Queue<byte[]> messageQueueFromClientService = new Queue<byte[]>();
        /// <summary>
        /// Guards every enqueue and dequeue on the shared queue.
        /// </summary>
        private static object lockMessageQueueFromClientService = new object();

        private readonly SolralixPipe pipeFromHARecFileRecovery;

        private readonly SolralixPipe pipeTrayIcon = null;

        private readonly IPipeListener pipeListener = null;
        private Thread threadMessageHandler = null;

        /// <summary>
        /// The handler made last, which the form reaches before it is handed one.
        /// </summary>
        public static PipeHandler Instance { get; private set; }

        public PipeHandler( IPipeListener pipeListener )
        {
            // Instance is assigned before any pipe is created or the thread is started.
            Instance = this;
            this.pipeListener = pipeListener;

            this.fromServicePipe = new SolralixPipe(
                PIPE_NAME.HA_UI_PIPE,
                false, 10 );
            this.fromServicePipe.OnReceive += new SolralixPipe.ByteHandler( this.OnServiceMessage );

            this.formatter = new BinaryFormatter();

            // 서버에서 message 가 오는것을 감시한다.
            threadMessageHandler = new Thread( new ParameterizedThreadStart( threadProcMessageHandler ) );
            threadMessageHandler.IsBackground = true;
            // The thread procedure is static, so the listener reaches it as the start argument
            // rather than through an instance field.
            threadMessageHandler.Start( pipeListener );
            
            this.pipeFromHARecFileRecovery = new SolralixPipe(
                PIPE_NAME.HA_REC_FILE_RECOVERY_SERVICE_TO_UI_PIPE,
                false,
                10 );
            // Without a listener, nothing here subscribes to messages on the recovery pipe.
            if (pipeListener != null)
            {
                this.pipeFromHARecFileRecovery.OnReceive += new SolralixPipe.ByteHandler(pipeListener.OnPipeMessageFromRecFileRecovery);
            }

            this.pipeTrayIcon = new SolralixPipe(
                PIPE_NAME.HA_CLIENT_TRAYICON_PIPE,
                false, 10 );
            if (null != pipeListener)
            {
                pipeTrayIcon.OnReceive += new SolralixPipe.ByteHandler(pipeListener.OnPipeMessageForTrayIcon);
            }
        }

        public void RequestRegistration()
        {
            SendToService( PIPE_CLIENT_MESSAGE_TYPE.UI_REQUEST_REGISTRATION );
        }

        public void RequestUnregistration()
        {
            SendToService( PIPE_CLIENT_MESSAGE_TYPE.UI_REQUEST_UNREGISTRATION );
        }

        public void RequestServiceStatus()
        {
            SendToService( PIPE_CLIENT_MESSAGE_TYPE.UI_REQUEST_SERVICE_STATUS );
        }

        public void RequestHADisable()
        {
            SendToService( PIPE_CLIENT_MESSAGE_TYPE.UI_REQUEST_HA_DISABLE );
        }
        public void RequestHATargetServiceList()
        {
            SendToService( PIPE_CLIENT_MESSAGE_TYPE.UI_REQUEST_HA_TARGET_SERVICE_LIST );
        }

        /// <summary>
        /// Loops forever on a background thread, so it ends only with the process. It polls every
        /// 100 ms, then under the lock removes one message, deserializes it and dispatches it by
        /// type to the listener.
        /// </summary>
        private static void threadProcMessageHandler(object obj)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // Deserialization goes through PipeMessageBinder, which the sending formatter does not
            // use.
            formatter.Binder = new PipeMessageBinder();
            IPipeListener pipeListener = ( IPipeListener ) obj;

            ILog log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

            MemoryStream memoryStreamDeserialize = null;

            while ( true )
            {
                // This count is read without the lock and serves only as a hint. The check inside
                // the lock decides whether a message is taken.
                if ( messageQueueFromClientService.Count <= 0 )
                {
                    Thread.Sleep( 100 );
                    continue;
                }

                // The lock is held through deserialization and the listener callback, so
                // OnServiceMessage waits until the listener returns.
                lock ( lockMessageQueueFromClientService )
                {
                    if ( messageQueueFromClientService.Count > 0 )
                    {
                        byte[] message = messageQueueFromClientService.Dequeue();

                        try
                        {
                            memoryStreamDeserialize = new MemoryStream( message );
                            PIPE_CLIENT_MESSAGE pipeMessage = ( PIPE_CLIENT_MESSAGE )formatter.Deserialize( memoryStreamDeserialize );

                            // File-info and progress notifications are left out of the debug log,
                            // unlike the other types.
                            if ( pipeMessage.Type != PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_FILEINFO_UPDATED &&
                                 pipeMessage.Type != PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_PROGRESS_UPDATED )
                            {
                                log.Debug( string.Format( "[PipeHandler] OnServiceMessage : Message from service - {0}",
                                                          pipeMessage.Type ) );
                            }

                            switch ( pipeMessage.Type )
                            {
                                case PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_FILEINFO_UPDATED:
                                    if ( null != pipeMessage.Data )
                                    {
                                        // Data is cast to string. Data of another type throws
                                        // InvalidCastException, which the catch below logs, and
                                        // the message is dropped.
                                        pipeListener.OnUpdateTargetFileInfo( ( string )pipeMessage.Data );
                                    }

                                    break;

                                case PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_PROGRESS_UPDATED:
                                    if ( null != pipeMessage.Data )
                                    {
                                        pipeListener.OnUpdateServiceProgress( ( string )pipeMessage.Data );
                                    }

                                    break;

                                case PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_STATUS_UPDATED:
                                    if ( pipeMessage.Data != null )
                                    {
                                        // Status notifications must carry an HAClientStatus object
                                        // in Data.
                                        pipeListener.OnUpdateServiceStatus( ( HAClientStatus )pipeMessage.Data );
                                    }

                                    break;

                                case PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_CONFIG_UPDATED:
                                    // Config updates carry no data; the listener is told only that
                                    // the file changed. Types with no case here are ignored.
                                    pipeListener.OnUpdateConfigFile();
                                    break;
                            }

                            // The stream is set to null after disposal, so the finally block
                            // disposes it only when an exception skipped this step.
                            memoryStreamDeserialize.Dispose();
                            memoryStreamDeserialize = null;
                        }
                        catch ( Exception e )
                        {
                            // A failed message is logged and the loop moves on to the next queued
                            // entry.
                            log.Error( string.Format( "OnServiceMessage {0}", e ) );
                        }
                        finally
                        {
                            if ( memoryStreamDeserialize != null )
                            {
                                memoryStreamDeserialize.Dispose();
                                memoryStreamDeserialize = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the pipe's receive callback. It only enqueues raw bytes, so parsing and listener
        /// work happen on the message thread.
        /// </summary>
        private void OnServiceMessage(byte[] message)
        {
            lock ( lockMessageQueueFromClientService )
            {
                try
                {
                    // Recreates the queue if it is null, so Enqueue below always has a target.
                    if ( messageQueueFromClientService == null )
                    {
                        messageQueueFromClientService = new Queue<byte[]>();
                    }
                    else if ( messageQueueFromClientService.Count >= MAX_QUEUE_COUNT )
                    {
                        log.Debug( string.Format( "[PipeHandler] OnServiceMessage : this.messageQueueFromServerUi.Clear()" ) );
                        messageQueueFromClientService.Clear();
                    }

                    messageQueueFromClientService.Enqueue( message );
                }
                catch ( Exception e )
                {
                    log.Error( string.Format( "[PipeHandler] OnServiceMessage : exception - e{0}\n{1}", e.Message, e.StackTrace ) );
                }
            }
        }

        /// <summary>
        /// Sends a PIPE_CLIENT_MESSAGE carrying only the type. Failures are logged, not thrown, so
        /// the public Request methods never report them to callers.
        /// </summary>
        private void SendToService(PIPE_CLIENT_MESSAGE_TYPE type)
        {
            MemoryStream memoryStreamSerialize = new MemoryStream();

            try
            {
                formatter.Serialize( memoryStreamSerialize, new PIPE_CLIENT_MESSAGE( type ) );

                log.Debug( string.Format( "SendToService [PIPE_NAME :{0}][message : {1}]", PIPE_NAME.HA_SERVICE_PIPE,
                                          type ) );

                PipeErrCode errCode = SolralixPipe.Send( PIPE_NAME.HA_SERVICE_PIPE, memoryStreamSerialize.ToArray() );
                // A non-success code from Send is logged and then ignored.
                if ( errCode != PipeErrCode.Success )
                {
                    log.Error( string.Format( "SendToService : Error - {0}", errCode.ToString() ) );
                }
            }
            catch ( Exception ex )
            {
                log.Error( string.Format( "SendToService : Exception - {0}", ex.Message ) );
            }
            finally
            {
                memoryStreamSerialize.Dispose();
                memoryStreamSerialize = null;
            }
        }

        /// <summary>
        /// Cancel maps to RECOVERY_STOP and retry to RECOVERY_START; neither request carries data.
        /// </summary>
        public void RequestRecFileRecoveryTranslationCancel()
        {
            object requestData = null;
            SendToRecFileRecovery( RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_STOP, requestData );
        }

        public void RequestRecFileRecoveryTranslationRetry()
        {
            object requestData = null;
            SendToRecFileRecovery( RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_START, requestData );
        }

        private void SendToRecFileRecovery(RECFILERECOVERY_PIPE_MESSAGE_TYPE type, object data)
        {
            // The message object is looked up by type. If the lookup returns null, nothing is
            // sent.
            RECFILERECOVERY_MESSAGE messageObject = RECFILERECOVERY_PIPE_MESSAGE_MANAGER.Get(type);

            if ( null != messageObject )
            {
                messageObject.SetData(data);
                SolralixPipe.Send(PIPE_NAME.HA_REC_FILE_RECOVERY_UI_TO_SERVICE_PIPE, messageObject.Serialize());
            }
        }

        /// <summary>
        /// Static, so it works without an instance. It sends the ASCII text POPUP to the tray-icon
        /// pipe name, the same name the constructor's pipeTrayIcon listens on.
        /// </summary>
        public static void RequestTrayIconPopup()
        {
            string strMessage = "POPUP";
            
            SolralixPipe.Send(PIPE_NAME.HA_CLIENT_TRAYICON_PIPE, System.Text.Encoding.ASCII.GetBytes(strMessage));
        }
    }
}
