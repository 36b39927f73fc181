/*
 * Handles the socket side of recovery on the standby node. The base SocketController only records
 * this node's address and returns empty strings. StandbySocketController starts a listener on the
 * active-to-standby port. For each message it receives, it keeps the sender's socket and address,
 * deserializes the payload and dispatches it by command byte to a handler, and most handlers
 * forward it to RecFileRecoveryController.Inst as a scheduler action. Replies go out through
 * Response on the socket of the most recent message.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Net;
using System.Net.Sockets;

using log4net;

using HAUtility;
using HAUtility.Configuration;
using HAUtility.DataDefinition;

namespace HARecFileRecoveryService
{
    public class SocketController
    {
        /// <summary>
        /// Values start at 1, so a command byte of 0 or above 8 has no handler and the message is
        /// dropped.
        /// </summary>
        public enum SOKDET_REQ_MSG : byte
        {
            REQ_RECFILES_INFO_REQ = 1,                  // 복구할 파일 요청
            REQ_RECFILE_REQ,                            // 파일 전송 요청
            REQ_RECFILE_TRANSLATION,                    // 파일 전송
            REQ_RECFILE_SUCCESS,                        // 파일 전송 완료 
            REQ_RECFILE_DISCONNECTED,                   // 파일 수신 False
            REQ_RECOVERY_COMPLETE,                      // 전체 파일 전송 완료
            REQ_RECOVERY_STOP,                          // 복구 종료
            REQ_RECOVERY_BUSY,                          // 전송 중
        }

        /// <summary>
        /// Response codes match the request codes value for value; for example, RES_RECFILE_REQ and
        /// REQ_RECFILE_REQ are both 2.
        /// </summary>
        public enum SOKDET_RES_MSG : byte
        {
            RES_RECFILES_INFO_REQ = 1,                  // 복구할 파일 요청
            RES_RECFILE_REQ,                            // 파일 전송 요청
            RES_RECFILE_TRANSLATION,                    // 파일 전송
            RES_RECFILE_SUCCESS,                        // 파일 전송 완료 
            RES_RECFILE_DISCONNECTED,                   // 파일 수신 False
            RES_RECOVERY_COMPLETE,                      // 전체 파일 전송 완료
            RES_RECOVERY_STOP,                          // 복구 종료
            RES_RECOVERY_BUSY,                          // 전송 중
        }
       
        ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// connectIP is overwritten with the remote address of each received message, while thisIP
        /// comes from the client configuration.
        /// </summary>
        public string connectIP = string.Empty;
        public string thisIP = string.Empty;

        public SocketController()
        {
            // InitConfiguration is virtual and is called here, so an override runs before the
            // derived constructor's own body.
            InitConfiguration();
        }

        public virtual void Dispose() { }

        public virtual string Request(SOKDET_REQ_MSG cmd, object data)
        {
            return string.Empty;
        }

        public virtual string Response(SOKDET_RES_MSG cmd, object data)
        {
            return string.Empty;
        }

        public virtual void InitConfiguration()
        {
            ClientConfigurations configuration = HAUtility.Configuration.ClientConfigurations.GetInstance();
            
            thisIP = configuration.ClientAddress;
         }
    }

    public class StandbySocketController : SocketController, ISocketListener
    {
        public delegate void dele_ReceiveSocketListener(object data = null);
        /// <summary>
        /// The listener, the current socket and the handler table are static and shared across
        /// instances; a second StandbySocketController starts a new listener and replaces the
        /// reference to the first.
        /// </summary>
        static SocketListener socketListener;
        public static Socket workSocket;

        static Dictionary<SOKDET_REQ_MSG, dele_ReceiveSocketListener> receiveSocketListenerFunc = null;

        /// <summary>
        /// This logger is created inside this class's constructor, so it logs under
        /// StandbySocketController, separately from the base class logger.
        /// </summary>
        ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public StandbySocketController()
            : base()
        {
            

            socketListener = new SocketListener();
            socketListener.Start(this, SocketDef.PORT_SOCKET_ACTIVETOSTANDBY);

            createReceiveSocketListenerFunctionDictionary();
        }

        public override void Dispose()
        {
            base.Dispose();
           
            if (workSocket != null)
            {
                // The socket is shut down in both directions before it is closed, and the shared
                // static fields are then set to null.
                workSocket.Shutdown(SocketShutdown.Both);
                workSocket.Close();
                workSocket.Dispose();
                workSocket = null;
            }


            if (socketListener != null)
            {
                socketListener.Dispose();
                socketListener = null;
            }


            if (receiveSocketListenerFunc != null)
            {
                receiveSocketListenerFunc.Clear();
            }

            receiveSocketListenerFunc = null;
        }


        public void OnReceiveSocketListener(StateObject stateObject)
        {
      
            // The latest socket replaces any earlier one, so Response always answers whoever sent
            // the last message.
            workSocket = stateObject.workSocket;
            connectIP = ((System.Net.IPEndPoint)(workSocket.RemoteEndPoint)).Address.ToString();

            SocketData socketData = SocketData.Deserialize(stateObject.buffer);
            // A null result means the buffer could not be deserialized; this is logged and nothing
            // is dispatched.
            if (socketData == null)
            {
                LOG.Debug( "[StandbySocketController][OnReceiveSocketListener] Fail : SocketData is NULL");
                return;
            }

            // The command byte is cast to SOKDET_REQ_MSG; a code without an entry gives null, and
            // the message is ignored silently.
            dele_ReceiveSocketListener listenerFunc = GetReceiveSocketListenerFunc((SOKDET_REQ_MSG)socketData.command);
            if (listenerFunc == null)
            {
                return;
            }
            listenerFunc(socketData.data);
        }

        public void OnReceiveSocketSender(StateObject stateObject)
        {

        }

        private void Received_REQ_RECFILES_INFO_REQ(object data)
        {
            // Received REQ_RECFILES_INFO
            // From Active
            RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECFILES_INFO_REQ, data);
        }

        private void Received_REQ_RECFILE_REQ(object data)
        {
            // Received REQ_RECFILE_REQ
            // From Active
            RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECFILE_REQ, data);
        }

        private void Received_REQ_RECFILE_TRANSLATION(object data)
        {
            // Received REQ_RECFILE_TRANSLATION
            // From Active
            RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECFILE_TRANSLATION_REQ, data);
        }

        /// <summary>
        /// A stop request from the active node is reported as RECOVERY_DONESTOP, not
        /// RECOVERY_DOSTOP.
        /// </summary>
        private void Received_REQ_RECOVERY_STOP(object data)
        {
            // Received REQ_RECOVERY_STOP
            // From Active
            RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECOVERY_DONESTOP, data);
        }

        /// <summary>
        /// BUSY, DISCONNECTED and COMPLETE are registered, but their handlers do nothing, so these
        /// messages are accepted and dropped.
        /// </summary>
        private void Received_REQ_RECOVERY_BUSY(object data)
        {
            // Received REQ_RECOVERY_BUSY
            // From Active
        }

        private void Received_REQ_RECFILE_SUCCESS(object data)
        {
            // Received REQ_RECFILE_SUCCESS
            // From Active
            RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECFILE_SUCCESS_REQ, data);
        }

        private void Received_REQ_RECFILE_DISCONNECTED(object data)
        { 
            // Received REQ_RECFILE_DISCONNECTED
            // From Active
        }

        private void Received_REQ_RECOVERY_COMPLETE(object data)
        {
            // Received REQ_RECOVERY_COMPLETE
            // From Active
        }

        public override string Response(SOKDET_RES_MSG cmd, object data)
        {
            
            // Sends on workSocket, the socket of the last received message, with the response code
            // as a byte together with data.
            return socketListener.Send(workSocket, new SocketData((byte)cmd, data));
        }




        public dele_ReceiveSocketListener GetReceiveSocketListenerFunc(SOKDET_REQ_MSG msg)
        {
            dele_ReceiveSocketListener func = null;
            // TryGetValue leaves func null when no handler is registered for the code.
            receiveSocketListenerFunc.TryGetValue(msg, out func);
            return func;
        }
        
        private void createReceiveSocketListenerFunctionDictionary()
        {
            // All eight request codes map to a handler; five of them forward to the controller as
            // scheduler actions.
            receiveSocketListenerFunc = new Dictionary<SOKDET_REQ_MSG, dele_ReceiveSocketListener>()
            {
                { SOKDET_REQ_MSG.REQ_RECFILES_INFO_REQ, Received_REQ_RECFILES_INFO_REQ },
                { SOKDET_REQ_MSG.REQ_RECFILE_REQ, Received_REQ_RECFILE_REQ },
                { SOKDET_REQ_MSG.REQ_RECFILE_TRANSLATION, Received_REQ_RECFILE_TRANSLATION },
                { SOKDET_REQ_MSG.REQ_RECFILE_SUCCESS, Received_REQ_RECFILE_SUCCESS },   
                { SOKDET_REQ_MSG.REQ_RECFILE_DISCONNECTED, Received_REQ_RECFILE_DISCONNECTED },   
                { SOKDET_REQ_MSG.REQ_RECOVERY_COMPLETE, Received_REQ_RECOVERY_COMPLETE },   
                { SOKDET_REQ_MSG.REQ_RECOVERY_STOP, Received_REQ_RECOVERY_STOP },  
                { SOKDET_REQ_MSG.REQ_RECOVERY_BUSY, Received_REQ_RECOVERY_BUSY },   
            };
        }
    }
}
