using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using HAUtility.DataDefinition;
using PipeLibrary;

namespace Tests.HAClientSide
{
    /// <summary>
    /// Listens on the client UI's pipe the way 020's PipeHandler does and keeps what the service
    /// tells the UI (PIPE_CLIENT_MESSAGE).
    /// </summary>
    internal sealed class UiPipe : IDisposable
    {
        private readonly SolralixPipe pipe;
        public readonly ConcurrentQueue<PIPE_CLIENT_MESSAGE> Received = new ConcurrentQueue<PIPE_CLIENT_MESSAGE>();

        public UiPipe()
        {
            pipe = new SolralixPipe(PIPE_NAME.HA_UI_PIPE, false, 10);
            pipe.OnReceive += bytes =>
            {
                try { Received.Enqueue((PIPE_CLIENT_MESSAGE)new BinaryFormatter().Deserialize(new MemoryStream(bytes))); }
                catch (Exception) { }
            };
        }

        /// <summary>The state of the last status the service sent, NULL before any.</summary>
        public HAClientState LastState()
        {
            PIPE_CLIENT_MESSAGE last = Received.LastOrDefault(m => m.Type == PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_STATUS_UPDATED);
            return last == null ? HAClientState.NULL : ((HAClientStatus)last.Data).State;
        }

        public void Dispose()
        {
            pipe.Dispose();
        }
    }
}
