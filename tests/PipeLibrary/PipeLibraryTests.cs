using System.IO;
using System.Threading;
using PipeLibrary;
using PipeLibrary.PipeUtility;
using Xunit;

namespace Tests.PipeLibraryTests
{
    public class PipeLibraryTests
    {
        [Fact]
        public void WriteFramesWithLengthAndReadTakesTheBodyBack()
        {
            var buffer = new MemoryStream();
            int written = PipeStream.Write(new KeepOpenStream(buffer), "HEARTBEAT".StringToByte());
            Assert.Equal(4 + 18, written);
            buffer.Position = 0;
            Assert.Equal("HEARTBEAT", PipeStream.Read(buffer).ByteToString());
        }

        [Fact]
        public void MessageSentToANamedPipeReachesTheReceiver()
        {
            string name = "tests_pipe_" + System.Guid.NewGuid().ToString("N");
            var pipe = new SolralixPipe(name);
            byte[] got = null;
            var arrived = new ManualResetEvent(false);
            pipe.OnReceive += bytes => { got = bytes; arrived.Set(); };
            PipeErrCode sent = PipeErrCode.NotConnect;
            for (int i = 0; i < 50 && sent != PipeErrCode.Success; i++) { Thread.Sleep(100); sent = SolralixPipe.Send(name, ObjectManager.ObjectToBytes("enable")); }
            Assert.Equal(PipeErrCode.Success, sent);
            Assert.True(arrived.WaitOne(5000));
            Assert.Equal("enable", ObjectManager.BytesToObject(got));
        }

        // PipeStream.Write closes its stream; this keeps the buffer readable afterwards.
        private class KeepOpenStream : MemoryStream
        {
            private readonly MemoryStream target;
            public KeepOpenStream(MemoryStream target) { this.target = target; }
            public override void Write(byte[] buffer, int offset, int count) { target.Write(buffer, offset, count); }
        }
    }
}
