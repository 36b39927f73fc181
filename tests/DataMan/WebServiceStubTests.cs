using System;
using System.Security.Cryptography;
using System.Text;
using WebServiceStubDll;
using Xunit;

namespace Tests.DataMan
{
    /// <summary>017's REST client of the SM (WebServiceStub) against a loopback listener playing the SM.</summary>
    public class WebServiceStubTests
    {
        /// <summary>The expected Authorization value: "TSM " + Base64(session:hex(HMAC-SHA256_password(path:time))).</summary>
        internal static string Sign(string session, string password, string path, string time)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(password)))
            {
                byte[] hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(path + ":" + time));
                StringBuilder hex = new StringBuilder();
                foreach (byte b in hash)
                    hex.AppendFormat("{0:x2}", b);
                return "TSM " + Convert.ToBase64String(Encoding.UTF8.GetBytes(session + ":" + hex));
            }
        }

        [Fact]
        public void LoginThenSignedGetOfAComponent()
        {
            Guid uid = Guid.NewGuid();
            using (SmRestServer sm = new SmRestServer(req =>
            {
                if (req.Method == "POST" && req.PathAndQuery == "/V1/Session")
                    return Tuple.Create(200, "{\"Result\":0,\"SessionId\":\"S-77\",\"UserUID\":\"" + uid + "\",\"UserGroupUID\":\"" + Guid.Empty + "\",\"SiteUID\":\"\",\"LicenseCap\":5}");
                if (req.Method == "GET" && req.PathAndQuery == "/v2/components/" + uid)
                    return Tuple.Create(200, "{\"guid\":\"" + uid + "\",\"name\":\"VMD-1\",\"type\":17,\"networkInfo\":{\"macAddress\":\"00:11\",\"portList\":{\"tcpPort\":5000}}}");
                return Tuple.Create(404, "");
            }))
            {
                WebServiceStub stub = new WebServiceStub("127.0.0.1", sm.Port.ToString(), true);

                string response = null;
                uint failCnt = 0, lockTime = 0;
                Assert.Equal(HTTP_STATUS_CODE.HTTP_OK, stub.POST_SESSION(false, "admin", "pw!", "127.0.0.1", 3, "1.0", ref failCnt, ref lockTime, ref response));
                SmRestServer.Request login;
                Assert.True(sm.Requests.TryTake(out login, 1000));
                Assert.Contains("\"id\":\"admin\"", login.Body);
                Assert.DoesNotContain("pw!", login.Body);   // the password goes encrypted

                string user = "", group = "", site = "", session = "";
                uint period = 0, licStatus = 0, licFeature = 0, licCap = 0;
                Assert.Equal(0u, stub.GET_LOGIN_RESULT(response, ref user, ref group, ref site, ref period, ref session, ref licStatus, ref licFeature, ref licCap));
                Assert.Equal(uid.ToString(), user);
                Assert.Equal("S-77", session);
                Assert.Equal(5u, licCap);

                ComponentStubModel component = null;
                Assert.Equal(HTTP_STATUS_CODE.HTTP_OK, stub.GET_COMPONENT(uid, ref component));
                Assert.Equal("VMD-1", component.name);
                Assert.Equal(17, component.type);
                Assert.Equal("00:11", component.networkInfo.macAddress);
                Assert.Equal(5000, component.networkInfo.portList.tcpPort);

                SmRestServer.Request get;
                Assert.True(sm.Requests.TryTake(out get, 1000));
                Assert.Equal("S-77", get.SessionCookie);
                string time = get.Headers["x-caldavio-date"];
                long secs = long.Parse(time);
                Assert.InRange(secs, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 60);
                Assert.Equal(Sign("S-77", "pw!", "/v2/components/" + uid, time), get.Headers["Authorization"]);
            }
        }

        [Fact]
        public void CallsWithoutSessionDoNotReachTheServer()
        {
            using (SmRestServer sm = new SmRestServer(req => Tuple.Create(200, "{}")))
            {
                WebServiceStub stub = new WebServiceStub("127.0.0.1", sm.Port.ToString(), true);
                UserGroupListStubModel groups = null;
                Assert.Equal(HTTP_STATUS_CODE.NO_SESSION, stub.GET_USERGROUP_LIST(ref groups));
                SmRestServer.Request req;
                Assert.False(sm.Requests.TryTake(out req, 300));
            }
        }

        [Fact]
        public void DeletingOneSpotsMappingOfAUserGroupTargetsThatSpot()
        {
            using (SmRestServer sm = new SmRestServer(req => Tuple.Create(200, "")))
            {
                WebServiceStub stub = new WebServiceStub("127.0.0.1", sm.Port.ToString(), "admin", "pw", "S-1", true);
                Assert.Equal(HTTP_STATUS_CODE.HTTP_OK, stub.DELETE_USERGROUP_MAPPING(7, 42));
                SmRestServer.Request req;
                Assert.True(sm.Requests.TryTake(out req, 1000));
                Assert.Equal("DELETE", req.Method);
                Assert.Equal("/v2/domains/usergroups/7/mapping/42", req.PathAndQuery);
            }
        }
    }
}
