using System.Threading;
using HAUtility.DataDefinition;
using PipeLibrary;

namespace HARecFileRecoveryService
{
    /// <summary>
    /// The recovery service's two pipes to the client UI: messages from the UI go to the listener,
    /// messages to the UI go out through Send.
    /// </summary>
    public class PipeHandler
    {
        private static readonly int RETRY_COUNT = 3;
        private static readonly int RETRY_WAIT = 200;
        private readonly SolralixPipe fromUiPipe;

        public PipeHandler(IPipeListener listener)
        {
            fromUiPipe = new SolralixPipe(PIPE_NAME.HA_REC_FILE_RECOVERY_UI_TO_SERVICE_PIPE, true, 10);
            fromUiPipe.OnReceive += listener.OnPipeMessage;
        }

        /// <summary>
        /// With reTry, a failed send is tried again a few times before its error is returned.
        /// </summary>
        public PipeErrCode Send(RECFILERECOVERY_MESSAGE msg, bool reTry)
        {
            byte[] data = msg.Serialize();
            PipeErrCode errCode = SolralixPipe.Send(PIPE_NAME.HA_REC_FILE_RECOVERY_SERVICE_TO_UI_PIPE, data);
            for (int i = 1; reTry && errCode != PipeErrCode.Success && i < RETRY_COUNT; i++)
            {
                Thread.Sleep(RETRY_WAIT);
                errCode = SolralixPipe.Send(PIPE_NAME.HA_REC_FILE_RECOVERY_SERVICE_TO_UI_PIPE, data);
            }
            return errCode;
        }

        public void Dispose()
        {
            fromUiPipe.Dispose();
        }
    }
}
