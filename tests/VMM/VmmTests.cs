using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using DxLibDirect3D;
using Tests.DataMan;
using Xunit;

namespace Tests.VMM
{
    /// <summary>The VMM's cache of the SM's configuration (DataCenter).</summary>
    public class DataCenterTests
    {
        [Fact]
        public void LoadedConfigIsServedAsACopyAndRemovedOnDelete()
        {
            global::VMM.DataCenter dataCenter = new global::VMM.DataCenter();
            WallLayout layout = new WallLayout(Guid.NewGuid(), Guid.Empty);
            layout.Name = "Night";
            layout.m_WallUuid = Guid.NewGuid();

            RequestObj load = new RequestObj(REQ_TYPE.RES_GET_INITIAL_DATA_ALL);
            load.m_lstData.Add(layout);
            dataCenter.UpdateDataCenter(load);

            WallLayout read = Assert.IsType<WallLayout>(dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_WALLLAYOUT, layout.Uuid));
            Assert.NotSame(layout, read);
            Assert.Equal("Night", read.Name);
            read.Name = "changed by a view";
            Assert.Equal("Night", ((WallLayout)dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_WALLLAYOUT, layout.Uuid)).Name);

            RequestObj remove = new RequestObj(REQ_TYPE.RES_REMOVE_CHANGED_DATA);
            remove.m_nResCode = RES_CODE.SUCCESS;
            remove.m_lstData.Add(new WallLayout(layout.Uuid, Guid.Empty));
            dataCenter.UpdateDataCenter(remove);
            Assert.Null(dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_WALLLAYOUT, layout.Uuid));
        }

        /// <summary>The decoder and wall registration screens list every unit before any user group is stored.</summary>
        [Fact]
        public void AllItemsAreListedWhileNoUserGroupIsStored()
        {
            global::VMM.DataCenter dataCenter = new global::VMM.DataCenter();
            Vmg vmg = new Vmg(Guid.NewGuid(), Guid.Empty) { Name = "VMG 1" };
            RequestObj load = new RequestObj(REQ_TYPE.RES_GET_INITIAL_DATA_ALL);
            load.m_lstData.Add(vmg);
            dataCenter.UpdateDataCenter(load);

            Assert.Equal(vmg.Uuid, Assert.Single(dataCenter.SelectAllItems()).Uuid);
        }

        /// <summary>A deleted recorder's cameras leave the spots; the other recorders' cameras stay.</summary>
        [Fact]
        public void ARecorderDeletionStripsOnlyItsOwnCamerasFromTheSpots()
        {
            global::VMM.DataCenter dataCenter = new global::VMM.DataCenter();
            Guid deleted = Guid.NewGuid(), kept = Guid.NewGuid();
            Camera gone = new Camera(Guid.NewGuid(), deleted), stays = new Camera(Guid.NewGuid(), kept);
            WallSpot spot = new WallSpot(Guid.NewGuid(), Guid.Empty) { Name = "Alarm" };
            spot.m_lstWallSpotEvent.Add(new WallSpot.WallSpotEvent { m_EventSenderUuid = gone.Uuid });
            spot.m_lstWallSpotEvent.Add(new WallSpot.WallSpotEvent { m_EventSenderUuid = stays.Uuid });
            RequestObj load = new RequestObj(REQ_TYPE.RES_GET_INITIAL_DATA_ALL);
            load.m_lstData.Add(gone);
            load.m_lstData.Add(stays);
            load.m_lstData.Add(spot);
            dataCenter.UpdateDataCenter(load);

            EventObj removed = new EventObj(EVENT_TYPE.EVENT_DEL);
            removed.m_nResCode = RES_CODE.RES_CODE_OK;
            removed.m_nSubCommand = SUB_EVENT_TYPE.SUB_EVT_RESPONSE;
            removed.m_lstData.Add(new Recorder(deleted, Guid.Empty, default(RECORDER_TYPE)));
            dataCenter.UpdateDataCenter(removed);

            WallSpot read = (WallSpot)dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_WALLSPOT, spot.Uuid);
            Assert.Equal(stays.Uuid, Assert.Single(read.m_lstWallSpotEvent).m_CameraId);
            Assert.Null(dataCenter.SelectItem(CHANNEL_TYPE.CHANNELTYPE_CAMERA, gone.Uuid));
            Assert.NotNull(dataCenter.SelectItem(CHANNEL_TYPE.CHANNELTYPE_CAMERA, stays.Uuid));
        }
    }

    /// <summary>SystemManager: the VMM's calls handed to DataMan, the answers handed back to the views.</summary>
    [Collection("Broker")]
    public class SystemManagerTests
    {
        private readonly BrokerFixture m_broker;

        public SystemManagerTests(BrokerFixture broker)
        {
            m_broker = broker;
        }

        private static global::VMM.Model.SystemManager Connect(global::VMM.DataCenter dataCenter, DllDataMan.DataMan dataMan, BlockingCollection<RequestObj> replies)
        {
            global::VMM.Model.SystemManager systemManager = new global::VMM.Model.SystemManager(dataCenter);
            systemManager.EvtOnResponse += (sender, res) => replies.Add(res);
            systemManager.SetDataManObject(dataMan);
            return systemManager;
        }

        [Fact]
        public void LoginGoesThroughDataManAndComesBackAsTheLoginResponse()
        {
            Assert.True(m_broker.StartError == null, "broker not started: " + m_broker.StartError);
            Guid user = Guid.NewGuid(), group = Guid.NewGuid(), sm = Guid.NewGuid();
            using (SmRestServer rest = new SmRestServer(req =>
            {
                if (req.PathAndQuery == "/V1/report/status") return Tuple.Create(200, "true");
                if (req.PathAndQuery == "/V1/Session" && req.Method == "POST")
                    return Tuple.Create(200, "{\"Result\":0,\"SessionId\":\"S-7\",\"UserUID\":\"" + user + "\",\"UserGroupUID\":\"" + group + "\",\"SiteUID\":\"\"}");
                if (req.PathAndQuery == "/V1/Domain/User/" + user)
                    return Tuple.Create(200, "{\"UID\":\"" + user + "\",\"ParentUID\":\"" + group + "\",\"Name\":\"op\"}");
                if (req.PathAndQuery == "/V1/Domain/UserGroup/" + group)
                    return Tuple.Create(200, "{\"UID\":\"" + group + "\",\"Name\":\"Operators\"}");
                if (req.PathAndQuery == "/V1/Management/Server")
                    return Tuple.Create(200, "{\"UID\":\"" + sm + "\",\"Name\":\"SM\"}");
                return Tuple.Create(404, "");
            }))
            {
                DllDataMan.DataMan dataMan = new DllDataMan.DataMan(MAN_TYPE.MAN_SVM_CONTROLLER);
                BlockingCollection<RequestObj> replies = new BlockingCollection<RequestObj>();
                global::VMM.Model.SystemManager systemManager = Connect(new global::VMM.DataCenter(), dataMan, replies);
                try
                {
                    LogInInfo login = new LogInInfo();
                    login.m_strAddress = "127.0.0.1";
                    login.m_nPort = (uint)rest.Port;
                    login.m_strID = "op";
                    login.m_strPassword = "pw";

                    Assert.True(systemManager.SVMC_ServerLogIn(login));

                    RequestObj res;
                    Assert.True(replies.TryTake(out res, 5000));
                    Assert.Equal(REQ_TYPE.REQ_LOGIN_RESPONSE, res.m_nCommand);
                    Assert.Equal(RES_CODE.SUCCESS, res.m_nResCode);
                    Assert.Equal(user, systemManager.m_UserInfo.Uuid);
                    Assert.Equal(group, systemManager.SVMC_GetUserGroupUID());
                    Assert.Contains(rest.Requests, r => r.PathAndQuery == "/V1/Session" && r.Method == "POST");
                }
                finally
                {
                    systemManager.ReleaseDataMan();
                }
            }
        }

        /// <summary>
        /// A monitor layout saved from the layout editor is posted to the SM and, once the SM takes
        /// it, lands in the data center under the Uuid the SM gave it. A wall layout is handed to
        /// DataMan the same way; this SM refuses it (404), so the refusal comes back to the views
        /// and nothing is cached.
        /// </summary>
        [Fact]
        public void LayoutSavesGoThroughDataManAndTheAnswerReachesViewsAndCache()
        {
            Guid given = Guid.NewGuid();
            using (SmRestServer rest = new SmRestServer(req =>
                req.Method == "POST" && req.PathAndQuery == "/V1/Management/Preference/Layout"
                    ? Tuple.Create(200, "{\"UID\":[\"" + given + "\"]}")
                    : Tuple.Create(404, "")))
            {
                DllDataMan.DataMan dataMan = new DllDataMan.DataMan(MAN_TYPE.MAN_SVM_CONTROLLER);
                dataMan.WebService.SetWebServerInfo("127.0.0.1", rest.Port);
                dataMan.WebService.SetLogInInfo(Guid.Empty, Guid.Empty, "op", "pw");
                dataMan.WebService.SetSessionInfo("", "S-1");
                global::VMM.DataCenter dataCenter = new global::VMM.DataCenter();
                BlockingCollection<RequestObj> replies = new BlockingCollection<RequestObj>();
                global::VMM.Model.SystemManager systemManager = Connect(dataCenter, dataMan, replies);
                try
                {
                    Layout monitorLayout = new Layout();
                    monitorLayout.Name = "Gate 2x2";
                    monitorLayout.m_nPattern = LAYOUT_PATTERN.SQURE_2X2;
                    Assert.True(systemManager.SVMC_AddMonitorLayout(monitorLayout));

                    RequestObj res;
                    Assert.True(replies.TryTake(out res, 2000));
                    Assert.Equal(REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE, res.m_nCommand);
                    Assert.Equal(RES_CODE.SUCCESS, res.m_nResCode);
                    Assert.Equal(given, monitorLayout.Uuid);
                    Layout cached = Assert.IsType<Layout>(dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIGURATION_TYPE_MONITOR_LAYOUT, given));
                    Assert.Equal("Gate 2x2", cached.Name);

                    WallLayout wallLayout = new WallLayout(Guid.NewGuid(), Guid.Empty);
                    Assert.False(systemManager.SVMC_AddWallLayout(wallLayout));
                    Assert.True(replies.TryTake(out res, 2000));
                    Assert.Equal(REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE, res.m_nCommand);
                    Assert.Equal(SUB_REQ_TYPE.WALLLAYOUT, res.m_nSubCommand);
                    Assert.Same(wallLayout, Assert.Single(res.m_lstData));
                    Assert.NotEqual(RES_CODE.SUCCESS, res.m_nResCode);
                    Assert.Null(dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_WALLLAYOUT, wallLayout.Uuid));
                }
                finally
                {
                    systemManager.ReleaseDataMan();
                }
            }
        }
    }

    /// <summary>The map tile (041) the layout editor places walls and texts on.</summary>
    public class MapTileTests
    {
        [Fact]
        public void ALayoutWithAWallIsSavedWithTheWallsStartAndEnd()
        {
            using (Form form = new Form())
            {
                DxDevice device = new DxDevice(form.Handle);
                global::LannoRia.MapTile tile = new global::LannoRia.MapTile(1, device);
                tile.m_plMapPlane = new global::LannoRia.XMapPlane(device, tile);
                string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
                try
                {
                    // The layout's folder, which loading a layout sets.
                    typeof(global::LannoRia.XMapPlane).GetField("m_strSaveFilePath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tile.m_plMapPlane, folder);
                    tile.m_plMapPlane.Set3DWallList(1f, 2f, 3f, 4f);
                    object dbMan = typeof(global::LannoRia.MapTile).GetField("DBManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tile);
                    Layout saved = (Layout)dbMan.GetType().GetMethod("SaveLayoutInfo").Invoke(dbMan, null);

                    Layout.Map.MapEntry wall = Assert.Single(saved.m_lstMap[0].m_lstEntry, entry => entry.m_nEntryType == MAP_OBJECT_TYPE.WALL);
                    Assert.Equal(new[] { 1f, 2f, 3f, 4f }, new[] { wall.m_fX, wall.m_fY, wall.m_fLatitude, wall.m_fLongitude });
                }
                finally
                {
                    tile.m_plMapPlane.Dispose();
                    if (Directory.Exists(folder)) Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void A3DTextIsDrawnBeforeItsTextIsSet()
        {
            using (Form form = new Form())
            {
                Type type = typeof(global::LannoRia.MapTile).Assembly.GetType("LannoRia.XMap3DText");
                IDisposable text = (IDisposable)Activator.CreateInstance(type, new DxDevice(form.Handle));
                type.GetMethod("Render").Invoke(text, new object[] { new DxMatrix(), new global::LannoRia.BillboradMatrice() });
                text.Dispose();
            }
        }
    }
}
