using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using DllVmdViewMan;

namespace Tests.Vmd
{
    /// <summary>
    /// The README's order: the SM stand-in (stubs/SM) on a loopback port, then VMD.exe started in
    /// this process (VmdRun) against it. Each kind of start is a fixture of its own.
    /// </summary>
    public abstract class VmdAtSmRun : IDisposable
    {
        public readonly global::SM.SmServer Sm;
        public readonly VmdRun Run;
        /// <summary>Every request the SM answered: "METHOD path?query status".</summary>
        public readonly ConcurrentQueue<string> Served = new ConcurrentQueue<string>();
        readonly int m_PrevRetry = VmdViewMan.LoginRetryMilliseconds;

        protected VmdAtSmRun(bool standalone, bool registered)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Sm = new global::SM.SmServer("127.0.0.1", port);
            Sm.Served += line => Served.Enqueue(line);
            Sm.Start();
            Seed();

            VmdViewMan.LoginRetryMilliseconds = 500;
            try
            {
                Run = new VmdRun(standalone ? 0 : port, registered);
            }
            catch
            {
                Sm.Dispose();
                throw;
            }
        }

        /// <summary>What the SM holds before the VMD starts (added as its REST API keeps it).</summary>
        protected virtual void Seed()
        {
        }

        public int SmPort { get { return Sm.Port; } }

        public VmdViewMan ViewMan { get { return Run.Field<VmdViewMan>("m_VmdViewMan"); } }

        public int Count(string start)
        {
            return Served.Count(line => line.StartsWith(start, StringComparison.OrdinalIgnoreCase));
        }

        public void Dispose()
        {
            try { Run.Dispose(); }
            finally
            {
                Sm.Dispose();
                VmdViewMan.LoginRetryMilliseconds = m_PrevRetry;
            }
        }
    }

    /// <summary>VMD.exe /serverip 127.0.0.1 /serverport SM /port N, as the IP wall's watchdog starts it.</summary>
    public sealed class IpWallAtSm : VmdAtSmRun
    {
        public IpWallAtSm() : base(false, false) { }
    }

    /// <summary>The same start, its port recorded as registered already at an SM that does not know it.</summary>
    public sealed class UnknownVmdAtSm : VmdAtSmRun
    {
        public UnknownVmdAtSm() : base(false, true) { }
    }

    /// <summary>VMD.exe with no arguments: it learns its SM from the controller.</summary>
    public sealed class StandaloneAtSm : VmdAtSmRun
    {
        public StandaloneAtSm() : base(true, false) { }
    }
}
