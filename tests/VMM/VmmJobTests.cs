using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using Tests.DataMan;
using Xunit;

namespace Tests.VMM
{
    /// <summary>
    /// The VMM's jobs as MainWindow joins them: SystemManager over DataMan, logged in to the SM
    /// stand-in (stubs/SM) as an operator; each answer comes back to the views and the data center.
    /// </summary>
    [Collection("Broker")]
    public class VmmJobTests : IDisposable
    {
        private readonly BrokerFixture m_broker;
        private readonly SM.SmServer m_sm;
        private readonly List<global::VMM.Model.SystemManager> m_managers = new List<global::VMM.Model.SystemManager>();

        public VmmJobTests(BrokerFixture broker)
        {
            m_broker = broker;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int nPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_sm = new SM.SmServer("127.0.0.1", nPort);
            m_sm.AddUser("op", "pw", "Operators");
            m_sm.Start();
        }

        public void Dispose()
        {
            foreach (global::VMM.Model.SystemManager manager in m_managers)
                manager.ReleaseDataMan();
            m_sm.Dispose();
        }

        /// <summary>The SM stand-in the VMMs log in to.</summary>
        internal SM.SmServer Sm { get { return m_sm; } }

        /// <summary>A VMM (its SystemManager, DataMan and data center) logged in to the SM as op (password pw unless given).</summary>
        internal global::VMM.Model.SystemManager LogIn(global::VMM.DataCenter dataCenter, BlockingCollection<RequestObj> replies, string strPassword = "pw")
        {
            Assert.True(m_broker.StartError == null, "broker not started: " + m_broker.StartError);
            global::VMM.Model.SystemManager systemManager = new global::VMM.Model.SystemManager(dataCenter);
            systemManager.EvtOnResponse += (sender, res) => replies.Add(res);
            systemManager.SetDataManObject(new DllDataMan.DataMan(MAN_TYPE.MAN_SVM_CONTROLLER));
            m_managers.Add(systemManager);

            LogInInfo login = new LogInInfo();
            login.m_strAddress = "127.0.0.1";
            login.m_nPort = (uint)m_sm.Port;
            login.m_strID = "op";
            login.m_strPassword = strPassword;
            Assert.True(systemManager.SVMC_ServerLogIn(login));
            Assert.Equal(RES_CODE.SUCCESS, Reply(replies, REQ_TYPE.REQ_LOGIN_RESPONSE).m_nResCode);
            return systemManager;
        }

        internal static RequestObj Reply(BlockingCollection<RequestObj> replies, REQ_TYPE nExpected)
        {
            RequestObj res;
            Assert.True(replies.TryTake(out res, 5000), "no answer for " + nExpected);
            Assert.Equal(nExpected, res.m_nCommand);
            return res;
        }

        internal static void Succeeds(bool bSent, BlockingCollection<RequestObj> replies, REQ_TYPE nExpected)
        {
            RequestObj res = Reply(replies, nExpected);
            Assert.Equal(RES_CODE.SUCCESS, res.m_nResCode);
            Assert.True(bSent);
        }

        private string NameAtSm(string strCollection, Guid uuid, string strName = "Name")
        {
            Newtonsoft.Json.Linq.JObject unit = m_sm.Find(strCollection, uuid.ToString());
            return unit == null ? null : (string)(unit[strName] ?? unit["LAYOUT"][strName]);
        }

        [Fact]
        public void MonitorLayoutsAreAddedRenamedAndDeletedAndANamelessOneIsRefused()
        {
            global::VMM.DataCenter dataCenter = new global::VMM.DataCenter();
            BlockingCollection<RequestObj> replies = new BlockingCollection<RequestObj>();
            global::VMM.Model.SystemManager vmm = LogIn(dataCenter, replies);

            Layout gate = new Layout { Name = "Gate 2x2", m_nPattern = LAYOUT_PATTERN.SQURE_2X2 };
            Layout lobby = new Layout { Name = "Lobby" };
            Succeeds(vmm.SVMC_AddMonitorLayout(gate), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            Succeeds(vmm.SVMC_AddMonitorLayout(lobby), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            Assert.NotEqual(Guid.Empty, gate.Uuid);
            Assert.NotEqual(gate.Uuid, lobby.Uuid);
            Assert.NotNull(dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIGURATION_TYPE_MONITOR_LAYOUT, lobby.Uuid));

            gate.Name = "Gate 3x3";
            Succeeds(vmm.SVMC_SetMonitorLayout(gate), replies, REQ_TYPE.REQ_SAVE_CONFIG_RESPONSE);
            Assert.Equal("Gate 3x3", NameAtSm("/V1/Management/Preference/Layout", gate.Uuid));

            Succeeds(vmm.SVMC_DeleteMonitorLayout(lobby.Uuid), replies, REQ_TYPE.REQ_DELETE_OBJECT_RESPONSE);
            Assert.Null(m_sm.Find("/V1/Management/Preference/Layout", lobby.Uuid.ToString()));
            Assert.Null(dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIGURATION_TYPE_MONITOR_LAYOUT, lobby.Uuid));

            Layout nameless = new Layout { Name = "" };
            Assert.False(vmm.SVMC_AddMonitorLayout(nameless));
            Assert.NotEqual(RES_CODE.SUCCESS, Reply(replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE).m_nResCode);
            Assert.Equal(Guid.Empty, nameless.Uuid);
            Assert.Single(m_sm.List("/V1/Management/Preference/Layout"));
        }

        [Fact]
        public void GatewaysDecodersAndWallsReachTheSmAndAnAddresslessGatewayIsRefused()
        {
            global::VMM.DataCenter dataCenter = new global::VMM.DataCenter();
            BlockingCollection<RequestObj> replies = new BlockingCollection<RequestObj>();
            global::VMM.Model.SystemManager vmm = LogIn(dataCenter, replies);

            Vmg vmg = new Vmg { Name = "VMG 1" };
            vmg.NetInfo.SetAddress(ADDRESS_TYPE.TCP, "127.0.0.1");
            Succeeds(vmm.SVMC_AddVMG(vmg), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            Assert.NotEqual(Guid.Empty, vmg.Uuid);
            vmg.Name = "VMG east";
            Succeeds(vmm.SVMC_SetVMGInfo(vmg), replies, REQ_TYPE.REQ_SAVE_CONFIG_RESPONSE);
            Assert.Equal("VMG east", NameAtSm("/v2/components", vmg.Uuid, "name"));

            VideoWall wall = new VideoWall { Name = "Wall A", m_nRow = 2, m_nColumn = 3 };
            Succeeds(vmm.SVMC_AddWallInfo(vmg.Uuid, wall), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            wall.Name = "Wall A2";
            Succeeds(vmm.SVMC_SetWallInfo(wall, false), replies, REQ_TYPE.REQ_SAVE_CONFIG_RESPONSE);

            DecoderServer decoder = new DecoderServer(Guid.NewGuid(), Guid.Empty) { Name = "VMD 1" };
            decoder.NetInfo.SetAddress(ADDRESS_TYPE.TCP, "127.0.0.2");
            Succeeds(vmm.SVMC_SetSVMDecoder(decoder), replies, REQ_TYPE.REQ_SAVE_CONFIG_RESPONSE);
            Assert.Equal("VMD 1", NameAtSm("/v2/components", decoder.Uuid, "name"));

            Succeeds(vmm.SVMC_GetVMGList(), replies, REQ_TYPE.GET_LIST);
            Succeeds(vmm.SVMC_GetWallList(vmg.Uuid), replies, REQ_TYPE.GET_LIST);
            Assert.Equal("VMG east", ((Vmg)dataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_VMS, vmg.Uuid)).Name);
            VideoWall listed = (VideoWall)dataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_VIDEO_WALL, wall.Uuid);
            Assert.Equal("Wall A2", listed.Name);
            Assert.Equal(vmg.Uuid, listed.ParentUuid);
            Assert.Equal(3u, listed.m_nColumn);

            Succeeds(vmm.SVMC_DeleteSVMDecoder(decoder.Uuid), replies, REQ_TYPE.REQ_DELETE_OBJECT_RESPONSE);
            Succeeds(vmm.SVMC_DeleteWallInfo(wall.Uuid), replies, REQ_TYPE.REQ_DELETE_OBJECT_RESPONSE);
            Succeeds(vmm.SVMC_DeleteVMG(vmg.Uuid), replies, REQ_TYPE.REQ_DELETE_OBJECT_RESPONSE);
            Assert.Empty(m_sm.List("/v2/components"));
            Assert.Null(dataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_VMS, vmg.Uuid));

            Vmg addressless = new Vmg { Name = "VMG 2" };
            Assert.False(vmm.SVMC_AddVMG(addressless));
            Assert.NotEqual(RES_CODE.SUCCESS, Reply(replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE).m_nResCode);
            Assert.Empty(m_sm.List("/v2/components"));
        }

        [Fact]
        public void WallLayoutsSequencesAndSpotsAreAddedChangedListedAndDeleted()
        {
            global::VMM.DataCenter dataCenter = new global::VMM.DataCenter();
            BlockingCollection<RequestObj> replies = new BlockingCollection<RequestObj>();
            global::VMM.Model.SystemManager vmm = LogIn(dataCenter, replies);
            Guid wall = Guid.NewGuid(), monitorLayout = Guid.NewGuid();

            WallLayout wallLayout = new WallLayout(Guid.Empty, wall) { Name = "Day", m_nRow = 2, m_nCol = 2 };
            wallLayout.m_lstWallLayoutItem.Add(new WallLayout.WallLayoutItem { m_nWallMonitorIndex = 1, m_nMonitorItemType = MONITOR_ITEM_TYPE.LIVE, m_MonitorItemUuid = monitorLayout });
            Succeeds(vmm.SVMC_AddWallLayout(wallLayout), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            WallSequence wallSeq = new WallSequence(Guid.Empty, wall) { Name = "Rotation" };
            Succeeds(vmm.SVMC_AddWallLayoutSeq(wallSeq), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            Succeeds(vmm.SVMC_AddMonitorSeq(wall, "Monitor rotation", ""), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            WallSpot wallSpot = new WallSpot(Guid.Empty, wall) { Name = "Alarm" };
            Succeeds(vmm.SVMC_AddWallSpot(wallSpot), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            Succeeds(vmm.SVMC_AddMonitorSpot(wall, "Door", ""), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            Succeeds(vmm.SVMC_AddTileSpot(wall, "Tile", ""), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            Assert.Equal(3, m_sm.List("/v2/devices/" + wall + "/spots").Count);
            Assert.Equal(2, m_sm.List("/v2/devices/" + wall + "/sequences").Count);

            wallLayout.Name = "Night";
            Succeeds(vmm.SVMC_SetWallLayout(wallLayout), replies, REQ_TYPE.REQ_SAVE_CONFIG_RESPONSE);
            wallSpot.Name = "Alarm 2";
            Succeeds(vmm.SVMC_SetWallSpot(wallSpot), replies, REQ_TYPE.REQ_SAVE_CONFIG_RESPONSE);

            Succeeds(vmm.SVMC_GetWallLayoutList(wall), replies, REQ_TYPE.GET_LIST);
            WallLayout listed = (WallLayout)dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_WALLLAYOUT, wallLayout.Uuid);
            Assert.Equal("Night", listed.Name);
            Assert.Equal(wall, listed.ParentUuid);
            Assert.Equal(monitorLayout, Assert.Single(listed.m_lstWallLayoutItem).m_MonitorItemUuid);
            Succeeds(vmm.SVMC_GetWallSpot(wall, wallSpot.Uuid), replies, REQ_TYPE.GET_OBJECT);
            Assert.Equal("Alarm 2", dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_WALLSPOT, wallSpot.Uuid).Name);
            Succeeds(vmm.SVMC_GetMonitorSeqList(Guid.Empty), replies, REQ_TYPE.GET_LIST);
            MonitorSequence monitorSeq = (MonitorSequence)((List<BaseConfig>)dataCenter.SelectItemList(CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_MONITOR_SEQUENCE)).Single();
            Assert.Equal("Monitor rotation", monitorSeq.Name);

            Succeeds(vmm.SVMC_DeleteWallLayout(wall, wallLayout.Uuid), replies, REQ_TYPE.REQ_DELETE_OBJECT_RESPONSE);
            Succeeds(vmm.SVMC_DeleteWallLayoutSeq(wall, wallSeq.Uuid), replies, REQ_TYPE.REQ_DELETE_OBJECT_RESPONSE);
            Succeeds(vmm.SVMC_DeleteMonitorSeq(monitorSeq.Uuid), replies, REQ_TYPE.REQ_DELETE_OBJECT_RESPONSE);
            Succeeds(vmm.SVMC_DeleteWallSpot(wall, wallSpot.Uuid), replies, REQ_TYPE.REQ_DELETE_OBJECT_RESPONSE);
            Assert.Empty(m_sm.List("/v2/devices/" + wall + "/layouts"));
            Assert.Empty(m_sm.List("/v2/devices/" + wall + "/sequences"));
            Assert.Equal(2, m_sm.List("/v2/devices/" + wall + "/spots").Count);
            Assert.Null(dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_WALLLAYOUT, wallLayout.Uuid));
        }

        [Fact]
        public void PasswordChangeReachesTheSmAndAWrongOldPasswordIsRefused()
        {
            BlockingCollection<RequestObj> replies = new BlockingCollection<RequestObj>();
            global::VMM.Model.SystemManager vmm = LogIn(new global::VMM.DataCenter(), replies);

            PasswordChangeInfo change = new PasswordChangeInfo { m_strUserID = "op", m_strOldPassword = "pw", m_strNewPassword = "pw2" };
            Succeeds(vmm.SVMC_ChangePassword(change), replies, REQ_TYPE.REQ_SAVE_CONFIG_RESPONSE);

            PasswordChangeInfo stale = new PasswordChangeInfo { m_strUserID = "op", m_strOldPassword = "pw", m_strNewPassword = "pw3" };
            Assert.False(vmm.SVMC_ChangePassword(stale));
            Assert.NotEqual(RES_CODE.SUCCESS, Reply(replies, REQ_TYPE.REQ_SAVE_CONFIG_RESPONSE).m_nResCode);
        }

        [Fact]
        public void GetAllObjectLoadsTheSmsUnitsIntoTheDataCenter()
        {
            BlockingCollection<RequestObj> replies = new BlockingCollection<RequestObj>();
            global::VMM.Model.SystemManager first = LogIn(new global::VMM.DataCenter(), replies);
            Vmg vmg = new Vmg { Name = "VMG 1" };
            vmg.NetInfo.SetAddress(ADDRESS_TYPE.TCP, "127.0.0.1");
            Succeeds(first.SVMC_AddVMG(vmg), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            VideoWall wall = new VideoWall { Name = "Wall A" };
            Succeeds(first.SVMC_AddWallInfo(vmg.Uuid, wall), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            WallLayout wallLayout = new WallLayout(Guid.Empty, wall.Uuid) { Name = "Day" };
            Succeeds(first.SVMC_AddWallLayout(wallLayout), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            Layout layout = new Layout { Name = "Gate" };
            Succeeds(first.SVMC_AddMonitorLayout(layout), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);

            global::VMM.DataCenter dataCenter = new global::VMM.DataCenter();
            BlockingCollection<RequestObj> replies2 = new BlockingCollection<RequestObj>();
            global::VMM.Model.SystemManager second = LogIn(dataCenter, replies2);
            Assert.True(second.SVMC_GetAllObject());
            for (int i = 0; i < 5; i++)
                Assert.Equal(RES_CODE.SUCCESS, Reply(replies2, REQ_TYPE.GET_LIST).m_nResCode);

            Assert.Equal("VMG 1", dataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_VMS, vmg.Uuid).Name);
            Assert.Equal("Wall A", dataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_VIDEO_WALL, wall.Uuid).Name);
            Assert.Equal("Day", dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_CHANNELTYPE_WALLLAYOUT, wallLayout.Uuid).Name);
            Assert.Equal("Gate", dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIGURATION_TYPE_MONITOR_LAYOUT, layout.Uuid).Name);
        }
    }
}
