/*
 * Sends request commands to the peer at connectIP on the fixed active-to-standby port, and turns
 * the replies into scheduler actions. Request wraps the command and payload in a SocketData and
 * hands it to a new SocketSender, with this object as the listener. The reply arrives in
 * OnReceiveSocketSender, which deserializes it, looks up a handler by response code and invokes
 * it. The handlers pass the payload to RecFileRecoveryController.Inst.ACTION with a matching
 * RecoveryScheduler action. The handler table is static and shared by every instance: each
 * constructor rebuilds it, and Dispose clears and nulls it for all of them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using HAUtility.DataDefinition;
using System.Net.Sockets;

namespace HARecFileRecoveryService
{
    public class ActiveSocketController : SocketController, ISocketListener
    {
        private readonly ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static Dictionary<SOKDET_RES_MSG, dele_ReceiveSocketSender> receiveSocketSenderFunc;
        public ActiveSocketController()
        {
            createReceiveSocketSenderFunctionDictionary();
        }

        public override void Dispose()
        {
            // Runs the base cleanup before emptying the shared handler table.
            base.Dispose();

            if (null != receiveSocketSenderFunc)
            {
                receiveSocketSenderFunc.Clear();
            }

            receiveSocketSenderFunc = null;
        }

        public void OnReceiveSocketListener(StateObject stateObject)
        {

        }

        public void OnReceiveSocketSender(StateObject stateObject)
        {
            // The whole receive buffer goes to the deserializer. A null result means the bytes
            // could not be read as a permitted SocketData graph, so the message is logged and
            // dropped.
            SocketData socketData = SocketData.Deserialize(stateObject.buffer);
            if(null == socketData)
            {
                LOG.Debug(String.Format("[ActiveSocketController][OnReceiveSocketSender] Fail : SocketData is NULL"));
                return;
            }

            // The command byte is cast to a response code. A code with no entry in the table
            // yields null, and the message is ignored without logging.
            dele_ReceiveSocketSender f = GetReceiveSocketSenderFunc((SOKDET_RES_MSG)socketData.command);
            if (null == f)
            {
                return;
            }

            f.Invoke(socketData.data);
        }

        /// <summary>
        /// Each handler forwards the payload object unchanged and leaves its interpretation to the
        /// scheduler action. For example, a RES_RECFILE_REQ reply becomes a RECFILE_RES action
        /// carrying the same object.
        /// </summary>
        private void Received_RES_RECFILES_INFO_REQ(object data)
        {
            RecFileRecoveryController.Inst.ACTION.Invoke(RecoveryScheduler.SchedulerAction.RECFILES_INFO_RES, data);
        }
        
        private void Received_RES_RECFILE_REQ(object data)
        {
            RecFileRecoveryController.Inst.ACTION.Invoke(RecoveryScheduler.SchedulerAction.RECFILE_RES, data);
        }

        private void Received_RES_RECFILE_TRANSLATION(object data)
        {
            RecFileRecoveryController.Inst.ACTION.Invoke(RecoveryScheduler.SchedulerAction.RECFILE_TRANSLATION_RES, data);
        }

        private void Received_RES_RECFILE_SUCCESS(object data)
        {
            RecFileRecoveryController.Inst.ACTION.Invoke(RecoveryScheduler.SchedulerAction.RECFILE_SUCCESS_RES, data);
        }

        private void Received_RES_RECFILE_DISCONNECTED(object data)
        {
        }

        private void Received_RES_RECOVERY_COMPLETE(object data)
        {
        }

        private void Received_RES_RECOVERY_STOP(object data)
        {
        }

        /// <summary>
        /// A busy reply passes no payload on; the scheduler is only told to resume.
        /// </summary>
        private void Received_RES_RECOVERY_BUSY(object data)
        {
            RecFileRecoveryController.Inst.ACTION.Invoke(RecoveryScheduler.SchedulerAction.RECOVERY_RESUME);
        }

        public override String Request(SOKDET_REQ_MSG cmd, object data)
        {
            // connectIP is inherited from SocketController. When it is null or empty, nothing is
            // sent and this message string is returned in place of a send result.
            if ( String.IsNullOrEmpty(connectIP))
            {
                return "Stadnby Ip is Null";
            }

            // Every command except REQ_RECFILE_TRANSLATION is written to the debug log along with
            // the target IP.
            if(SOKDET_REQ_MSG.REQ_RECFILE_TRANSLATION != cmd)
            {
                String sndBuffer = String.Format("IP:{0}, CMD:{1}", connectIP, cmd.ToString());
                LOG.Debug("[ActiveSocketController][Request] - " + sndBuffer);
            }

            // A fresh SocketSender is made for each request, with this controller as its listener
            // so the reply reaches OnReceiveSocketSender. The command enum is narrowed to a byte
            // for the envelope.
            SocketSender socketSender = new SocketSender(this);
            return socketSender.Send(connectIP,
                                        SocketDef.PORT_SOCKET_ACTIVETOSTANDBY,
                                        new SocketData((byte)cmd, data)
                                        );
        }

        public delegate void dele_ReceiveSocketSender(object data = null);
        public dele_ReceiveSocketSender GetReceiveSocketSenderFunc(SOKDET_RES_MSG msg)
        {
            dele_ReceiveSocketSender receiveSocket = null;
            // TryGetValue leaves receiveSocket null for an unregistered code, so callers get null
            // instead of an exception.
            receiveSocketSenderFunc.TryGetValue(msg, out receiveSocket);
            return receiveSocket;
        }

        private void createReceiveSocketSenderFunctionDictionary()
        {
            // Eight response codes are registered. The disconnected, complete and stop entries
            // point to handlers with empty bodies, so those replies are matched but cause no
            // action.
            receiveSocketSenderFunc = new Dictionary<SOKDET_RES_MSG, dele_ReceiveSocketSender>()
            {
                {SOKDET_RES_MSG.RES_RECFILES_INFO_REQ       , new dele_ReceiveSocketSender(Received_RES_RECFILES_INFO_REQ)},
                {SOKDET_RES_MSG.RES_RECFILE_REQ             , new dele_ReceiveSocketSender(Received_RES_RECFILE_REQ)},
                {SOKDET_RES_MSG.RES_RECFILE_TRANSLATION     , new dele_ReceiveSocketSender(Received_RES_RECFILE_TRANSLATION)},
                {SOKDET_RES_MSG.RES_RECFILE_SUCCESS         , new dele_ReceiveSocketSender(Received_RES_RECFILE_SUCCESS)},
                {SOKDET_RES_MSG.RES_RECFILE_DISCONNECTED    , new dele_ReceiveSocketSender(Received_RES_RECFILE_DISCONNECTED)},
                {SOKDET_RES_MSG.RES_RECOVERY_COMPLETE       , new dele_ReceiveSocketSender(Received_RES_RECOVERY_COMPLETE)},
                {SOKDET_RES_MSG.RES_RECOVERY_STOP           , new dele_ReceiveSocketSender(Received_RES_RECOVERY_STOP)},
                {SOKDET_RES_MSG.RES_RECOVERY_BUSY           , new dele_ReceiveSocketSender(Received_RES_RECOVERY_BUSY)},
            };
        }
    }

}
