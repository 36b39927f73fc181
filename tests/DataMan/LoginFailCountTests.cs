using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Tests.DataMan
{
    /// <summary>
    /// A refused login at the SM stand-in: the 401 answer's body carries the SM's failed-login
    /// count, which the operator's login (WebServiceImplementation.LogInRequest, 017's POST_SESSION)
    /// hands back for the lock rules.
    /// </summary>
    public class LoginFailCountTests
    {
        [Fact]
        public void RefusedLoginHandsBackTheSmsFailedLoginCount()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using (global::SM.SmServer sm = new global::SM.SmServer("127.0.0.1", port))
            {
                sm.AddUser("operator", "right1234", "Administrators");
                sm.Start();

                global::DllDataMan.WebServiceImplementation web = new global::DllDataMan.DataMan().WebService;
                web.SetWebServerInfo("127.0.0.1", port);
                string user = "", group = "", site = "", session = "";
                uint lockTime = 0, period = 0, failCount = 0, license = 0, feature = 0, cap = 0;

                int nRet = web.LogInRequest("operator", "wrong1234", ref user, ref group, ref site, ref lockTime, ref period, "127.0.0.1", ref failCount, ref session, ref license, ref feature, ref cap);
                Assert.NotEqual(0, nRet);
                Assert.Equal(1u, failCount);

                web.LogInRequest("operator", "wrong1234", ref user, ref group, ref site, ref lockTime, ref period, "127.0.0.1", ref failCount, ref session, ref license, ref feature, ref cap);
                Assert.Equal(2u, failCount);
            }
        }
    }
}
