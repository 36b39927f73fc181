using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.IManager;
using DllDataMan;
using Newtonsoft.Json;
using WebServiceStubDll;
using Xunit;

namespace Tests.DataMan
{
    /// <summary>SystemMan's side of the link: the input DataMan accepts, collecting what comes back.</summary>
    internal class SystemInput : IManInput
    {
        public readonly BlockingCollection<RequestObj> Responses = new BlockingCollection<RequestObj>();
        public readonly BlockingCollection<EventObj> Events = new BlockingCollection<EventObj>();

        public SystemInput()
        {
            m_nManType = MAN_TYPE.MAN_SYSTEM;
            m_nDestManType = MAN_TYPE.MAN_DATA;
        }

        public override int OnResponse(RequestObj ResObj)
        {
            Responses.Add(ResObj);
            return 0;
        }

        public override int OnEvent(EventObj EvtObj)
        {
            Events.Add(EvtObj);
            return 0;
        }

        /// <summary>Hands a request to DataMan as SystemMan.RequestEx does: requestor pushed, through the input.</summary>
        public int Send(RequestObj req)
        {
            req.PushRequestor(m_nManType);
            return Request(ref req);
        }
    }

    /// <summary>The SM's JSON bodies to channel objects and back (ObjConverter).</summary>
    public class ObjConverterTests
    {
        [Fact]
        public void WallMonitorRoundTrip()
        {
            Guid uid = Guid.NewGuid(), parent = Guid.NewGuid(), decoder = Guid.NewGuid(), decoderMonitor = Guid.NewGuid();
            string json = "{\"guid\":\"" + uid + "\",\"parentGuid\":\"" + parent + "\",\"type\":" + (int)CHANNEL_TYPE.WALL_MONITOR +
                ",\"name\":\"Monitor 3\",\"ordering\":3,\"subType\":0," +
                "\"svmChannel\":{\"decoderGuid\":\"" + decoder + "\",\"decoderMonitorGuid\":\"" + decoderMonitor + "\",\"decoderMonitorIndex\":2,\"wallMonitorIndex\":7,\"sourceIndex\":1,\"sourceName\":\"DVI-1\",\"monitorSourceType\":1}}";

            WallMonitor monitor = ObjConverter.ConvertStubModelToWallMonitor(JsonConvert.DeserializeObject<ChannelStubModel>(json));
            Assert.Equal(uid, monitor.Uuid);
            Assert.Equal(parent, monitor.ParentUuid);
            Assert.Equal("Monitor 3", monitor.Name);
            Assert.Equal(3ul, monitor.Order);
            Assert.Equal(decoder, monitor.m_DecoderUuid);
            Assert.Equal(decoderMonitor, monitor.m_DecoderMonitorUuid);
            Assert.Equal(7u, monitor.m_nWallMonitorIndex);
            Assert.Equal("DVI-1", monitor.m_strSourceName);

            ChannelStubModel back = JsonConvert.DeserializeObject<ChannelStubModel>(JsonConvert.SerializeObject(ObjConverter.convert(monitor)));
            Assert.Equal(uid.ToString(), back.guid);
            Assert.Equal(parent.ToString(), back.parentGuid);
            Assert.Equal("Monitor 3", back.name);
            Assert.Equal(decoder.ToString(), back.svmChannel.decoderGuid);
            Assert.Equal(decoderMonitor.ToString(), back.svmChannel.decoderMonitorGuid);
            Assert.Equal(2u, (uint)back.svmChannel.decoderMonitorIndex);
            Assert.Equal(7u, (uint)back.svmChannel.wallMonitorIndex);
        }

        [Fact]
        public void WallMonitorWithoutSvmPartKeepsDefaultsAndSkipsEmptyEntities()
        {
            string json = "{\"guid\":\"" + Guid.NewGuid() + "\",\"EntityList\":[{\"guid\":\"\",\"type\":1},{\"guid\":\"" + Guid.NewGuid() + "\",\"type\":1}]}";
            WallMonitor monitor = ObjConverter.ConvertStubModelToWallMonitor(JsonConvert.DeserializeObject<ChannelStubModel>(json));
            Assert.Equal(Guid.Empty, monitor.ParentUuid);
            Assert.Equal("", monitor.Name);
            Assert.Equal(Guid.Empty, monitor.m_DecoderUuid);
            Assert.Single(monitor.m_lstEntity);
        }

        [Fact]
        public void CameraRoundTripKeepsEntities()
        {
            Guid uid = Guid.NewGuid(), live = Guid.NewGuid();
            string json = "{\"guid\":\"" + uid + "\",\"parentGuid\":\"" + Guid.Empty + "\",\"type\":" + (int)CHANNEL_TYPE.CAMERA +
                ",\"name\":\"Gate\",\"EntityList\":[{\"guid\":\"" + live + "\",\"type\":" + (int)global::CommonLib.Channels.Entities.ENTITY_TYPE.MEDIA_VIDEO_LIVE + "}]}";
            Camera camera = ObjConverter.convertCamera(JsonConvert.DeserializeObject<ChannelStubModel>(json));
            Assert.Equal(uid, camera.Uuid);
            Assert.Equal("Gate", camera.Name);
            Assert.Equal(global::CommonLib.Channels.Entities.ENTITY_TYPE.MEDIA_VIDEO_LIVE, camera.m_lstEntity[live]);

            ChannelStubModel back = ObjConverter.convert(camera);
            Assert.Equal(uid.ToString(), back.guid);
            Assert.Equal((long)CHANNEL_TYPE.CAMERA, back.type);
            Assert.Equal(live.ToString(), back.EntityList[0].guid);
        }
    }

    /// <summary>DataMan joined to SystemMan's input, answering through the SM's REST API and broker.</summary>
    [Collection("Broker")]
    public class DataManTests
    {
        private readonly BrokerFixture m_broker;

        public DataManTests(BrokerFixture broker)
        {
            m_broker = broker;
        }

        [Fact]
        public void AuthorizationHeaderSignsPathAndTimeWithTheSession()
        {
            WebServiceImplementation web = new WebServiceImplementation(Guid.Empty);
            web.SetSessionInfo("", "SESSION-1");
            web.SetAuthorizationKeyInfo("admin", "secret");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:8080/V1/Domain/User/abc?x=1");

            web.AddAuthorizationHeader(request, "http://127.0.0.1:8080/V1/Domain/User/abc?x=1");

            string time = request.Headers["x-caldavio-date"];
            Assert.InRange(long.Parse(time), DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 60);
            Assert.Equal(WebServiceStubTests.Sign("SESSION-1", "secret", "/V1/Domain/User/abc?x=1", time), request.Headers["Authorization"]);
        }

        [Fact]
        public void GetObjectIsAnsweredFromTheSm()
        {
            Guid group = Guid.NewGuid();
            using (SmRestServer sm = new SmRestServer(req =>
                req.PathAndQuery == "/V1/Domain/UserGroup/" + group
                    ? Tuple.Create(200, "{\"UID\":\"" + group + "\",\"Name\":\"Operators\",\"Permission\":3}")
                    : Tuple.Create(404, "")))
            {
                DllDataMan.DataMan dataMan = new DllDataMan.DataMan();
                SystemInput input = new SystemInput();
                dataMan.AcceptInput(input);
                dataMan.WebService.SetWebServerInfo("127.0.0.1", sm.Port);
                dataMan.WebService.SetLogInInfo(Guid.Empty, Guid.Empty, "admin", "pw");
                dataMan.WebService.SetSessionInfo("", "S-1");

                RequestObj req = new RequestObj(REQ_TYPE.GET_OBJECT);
                req.m_lstData.Add(new UserGroup(group, Guid.Empty));
                Assert.Equal(0, input.Send(req));

                RequestObj res;
                Assert.True(input.Responses.TryTake(out res, 2000));
                Assert.Equal(RES_CODE.SUCCESS, res.m_nResCode);
                UserGroup read = Assert.IsType<UserGroup>(Assert.Single(res.m_lstData));
                Assert.Equal("Operators", read.Name);
                Assert.Equal((USER_CAP)3, read.m_nPermission);

                SmRestServer.Request sent;
                Assert.True(sm.Requests.TryTake(out sent, 1000));
                Assert.Equal("S-1", sent.SessionCookie);
                Assert.StartsWith("TSM ", sent.Headers["Authorization"]);
                dataMan.Release();
            }
        }

        [Fact]
        public void RecorderRegisteredAtTheSmIsReportedAsSuccess()
        {
            Guid added = Guid.NewGuid();
            using (SmRestServer sm = new SmRestServer(req =>
                req.Method == "POST" && req.PathAndQuery == "/v2/components"
                    ? Tuple.Create(200, "{\"guid\":\"" + added + "\",\"externalId\":\"EXT-1\"}")
                    : Tuple.Create(404, "")))
            {
                WebServiceImplementation web = new WebServiceImplementation(Guid.Empty);
                web.SetWebServerInfo("127.0.0.1", sm.Port);
                web.SetLogInInfo(Guid.Empty, Guid.Empty, "admin", "pw");
                web.SetSessionInfo("", "S-1");
                Recorder recorder = new Recorder(Guid.Empty, Guid.Empty, RECORDER_TYPE.DVR);
                recorder.NetInfo.m_strMacAddress = "00:16:6C:12:34:56";
                Guid uid = Guid.Empty;

                Assert.Equal((int)ExceptionCode.EX_SUCCESS, web.InsertExternalDevice(recorder, ref uid));
                Assert.Equal(added, uid);
                Assert.Equal("EXT-1", recorder.ExtUuid);
            }
        }

        [Fact]
        public void RequestWithoutUnitsIsRefusedAndAnswered()
        {
            DllDataMan.DataMan dataMan = new DllDataMan.DataMan();
            SystemInput input = new SystemInput();
            dataMan.AcceptInput(input);

            Assert.NotEqual(0, input.Send(new RequestObj(REQ_TYPE.GET_OBJECT)));
            RequestObj res;
            Assert.True(input.Responses.TryTake(out res, 2000));
            Assert.NotEqual(RES_CODE.SUCCESS, res.m_nResCode);
            dataMan.Release();
        }

        /// <summary>
        /// Login through DataMan's input: the SM's REST login and the broker session; a notice the
        /// SM then publishes on its topic comes back to SystemMan's input as an event.
        /// </summary>
        [Fact]
        public void LoginThenBrokerNoticeReachesSystemMan()
        {
            Assert.True(m_broker.StartError == null, "broker not started: " + m_broker.StartError);
            Guid user = Guid.NewGuid(), group = Guid.NewGuid(), sm = Guid.NewGuid();
            using (SmRestServer rest = new SmRestServer(req =>
            {
                if (req.PathAndQuery == "/V1/report/status") return Tuple.Create(200, "true");
                if (req.PathAndQuery == "/V1/Session" && req.Method == "POST")
                    return Tuple.Create(200, "{\"Result\":0,\"SessionId\":\"S-9\",\"UserUID\":\"" + user + "\",\"UserGroupUID\":\"" + group + "\",\"SiteUID\":\"\"}");
                if (req.PathAndQuery == "/V1/Domain/User/" + user)
                    return Tuple.Create(200, "{\"UID\":\"" + user + "\",\"ParentUID\":\"" + group + "\",\"Name\":\"op\"}");
                if (req.PathAndQuery == "/V1/Domain/UserGroup/" + group)
                    return Tuple.Create(200, "{\"UID\":\"" + group + "\",\"Name\":\"Operators\"}");
                if (req.PathAndQuery == "/V1/Management/Server")
                    return Tuple.Create(200, "{\"UID\":\"" + sm + "\",\"Name\":\"SM\"}");
                return Tuple.Create(404, "");
            }))
            {
                DllDataMan.DataMan dataMan = new DllDataMan.DataMan();
                SystemInput input = new SystemInput();
                dataMan.AcceptInput(input);
                try
                {
                    LogInInfo login = new LogInInfo();
                    login.m_strAddress = "127.0.0.1";
                    login.m_nPort = (uint)rest.Port;
                    login.m_strID = "op";
                    login.m_strPassword = "pw";
                    RequestObj req = new RequestObj(REQ_TYPE.LOGIN);
                    req.m_lstData.Add(login);
                    Assert.Equal(0, input.Send(req));

                    RequestObj res;
                    Assert.True(input.Responses.TryTake(out res, 5000));
                    Assert.Equal(RES_CODE.SUCCESS, res.m_nResCode);
                    Assert.Equal(user, Assert.IsType<User>(res.m_lstData[0]).Uuid);
                    Assert.Equal(sm, dataMan.LogInFunc.m_LogInUser.m_nLogInSMKey);

                    m_broker.Publish(MQClient.ActiveMQMessageClient.DEFAULT_TOPIC,
                        "{\"mesgType\":\"MsgAnnouncement\",\"message\":{\"AnnouncementID\":\"A-1\",\"AnnouncementDate\":\"2026-12-13\"}}");

                    EventObj evt;
                    Assert.True(input.Events.TryTake(out evt, 5000), "no event from the broker notice");
                    Assert.Equal(EVENT_TYPE.ANNOUNCEMENT, evt.m_nCommand);
                    string[] notice = (string[])Assert.IsType<DllDataMan.DataMan.NotifyData>(evt.m_lstData[0]).m_objData;
                    Assert.Equal(new[] { "A-1", "2026-12-13" }, notice);
                }
                finally
                {
                    dataMan.Release();
                }
            }
        }
    }
}
