using System.Net;
using System.Net.Sockets;
using System.Threading;
using HARecFileRecoveryService;
using Xunit;

namespace Tests.HAClientSide
{
    public class RecoverySocketTests
    {
        /// <summary>
        /// Both ends of one request: the listening side answers with the request's length, the
        /// sending side keeps the answer.
        /// </summary>
        private sealed class Ends : ISocketListener
        {
            public SocketListener Listener;
            public SocketData Answer;
            public readonly ManualResetEvent Answered = new ManualResetEvent(false);

            public void OnReceiveSocketListener(StateObject stateObject)
            {
                SocketData request = SocketData.Deserialize(stateObject.buffer);
                Listener.Send(stateObject.workSocket, new SocketData((byte)(request.command + 1), ((byte[])request.data).Length));
            }

            public void OnReceiveSocketSender(StateObject stateObject)
            {
                Answer = SocketData.Deserialize(stateObject.buffer);
                Answered.Set();
            }
        }

        [Fact]
        public void ARequestLargerThanOneReadIsAnsweredOnItsOwnConnection()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Ends ends = new Ends();
            ends.Listener = new SocketListener();
            ends.Listener.Start(ends, port);
            try
            {
                // one and a half socket buffers: the listener has to gather several reads
                byte[] payload = new byte[SocketDef.SOCKETBUFFER_SIZE * 3 / 2];
                Assert.Null(new SocketSender(ends).Send("127.0.0.1", port, new SocketData(7, payload)));
                Assert.True(ends.Answered.WaitOne(5000), "no answer");
                Assert.Equal(8, ends.Answer.command);
                Assert.Equal(payload.Length, (int)ends.Answer.data);
            }
            finally
            {
                ends.Listener.Dispose();
            }
        }
    }
}
