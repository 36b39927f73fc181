using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using Tests.DataMan;
using Xunit;

namespace Tests.VMM
{
    /// <summary>
    /// DataMan's answers as the VMM's views hear them: a view registers on the data center
    /// (SetEventHandler) and waits under a command of its own; SystemManager over DataMan, logged
    /// in to the SM stand-in as VmmJobTests does.
    /// </summary>
    [Collection("Broker")]
    public class ViewAnswerTests : IDisposable
    {
        private readonly VmmJobTests m_jobs;

        public ViewAnswerTests(BrokerFixture broker)
        {
            m_jobs = new VmmJobTests(broker);
        }

        public void Dispose()
        {
            m_jobs.Dispose();
        }

        /// <summary>What a view registered on the data center hears, less the data center's own cache updates.</summary>
        private static BlockingCollection<RequestObj> View(global::VMM.DataCenter dataCenter)
        {
            BlockingCollection<RequestObj> heard = new BlockingCollection<RequestObj>();
            dataCenter.SetEventHandler(evt => 0, res =>
            {
                if (res.m_nCommand != REQ_TYPE.RES_GET_CHANGED_DATA_ALL && res.m_nCommand != REQ_TYPE.RES_REMOVE_CHANGED_DATA)
                    heard.Add(res);
                return 0;
            });
            return heard;
        }

        private static RequestObj Heard(BlockingCollection<RequestObj> view, REQ_TYPE nCommand, SUB_REQ_TYPE nSub, RES_CODE nResCode = RES_CODE.SUCCESS)
        {
            RequestObj res = VmmJobTests.Reply(view, nCommand);
            Assert.Equal(nSub, res.m_nSubCommand);
            Assert.Equal(nResCode, res.m_nResCode);
            return res;
        }

        [Fact]
        public void ThePasswordDialogHearsAWrongOldPasswordThenTheChangeAndTheNewPasswordLogsIn()
        {
            global::VMM.DataCenter dataCenter = new global::VMM.DataCenter();
            global::VMM.Model.SystemManager vmm = m_jobs.LogIn(dataCenter, new BlockingCollection<RequestObj>());
            BlockingCollection<RequestObj> dialog = View(dataCenter);

            Assert.False(vmm.SVMC_ChangePassword(new PasswordChangeInfo { m_strUserID = "op", m_strOldPassword = "wrong", m_strNewPassword = "pw2" }));
            Heard(dialog, REQ_TYPE.SVMC_CALDAVIO_PASSWORD_CHANGE_INFO, SUB_REQ_TYPE.NONE, (RES_CODE)1091);
            Assert.True(vmm.SVMC_ChangePassword(new PasswordChangeInfo { m_strUserID = "op", m_strOldPassword = "pw", m_strNewPassword = "pw2" }));
            Heard(dialog, REQ_TYPE.SVMC_CALDAVIO_PASSWORD_CHANGE_INFO, SUB_REQ_TYPE.NONE);

            m_jobs.LogIn(new global::VMM.DataCenter(), new BlockingCollection<RequestObj>(), "pw2");
        }

        [Fact]
        public void TheMonitorSequenceViewHearsItsAddChangeAndDeleteAndARefusedAdd()
        {
            global::VMM.DataCenter dataCenter = new global::VMM.DataCenter();
            global::VMM.Model.SystemManager vmm = m_jobs.LogIn(dataCenter, new BlockingCollection<RequestObj>());
            BlockingCollection<RequestObj> view = View(dataCenter);
            Guid wall = Guid.NewGuid();

            Assert.True(vmm.SVMC_AddMonitorSeq(wall, "New Monitor Sequence", ""));
            RequestObj added = Heard(view, REQ_TYPE.SVMS_REQ_MONITOR_SEQUENCE_ADD_S, SUB_REQ_TYPE.SVMS_SUB_REQ_CONFIGURATION_MANAGER_MONITORSEQUENCE_ADD);
            MonitorSequence seq = Assert.IsType<MonitorSequence>(Assert.Single(added.m_lstData));
            Assert.NotEqual(Guid.Empty, seq.Uuid);
            Assert.Equal(wall, seq.m_WallUuid);

            seq.Name = "Lobby rotation";
            Assert.True(vmm.SVMC_SetMonitorSeq(seq));
            Assert.Equal("Lobby rotation", Heard(view, REQ_TYPE.SVMC_REQ_MONITOR_SEQUENCE_MODIFY, SUB_REQ_TYPE.SVMS_SUB_REQ_CONFIGURATION_MANAGER_MONITORSEQUENCE).m_lstData[0].Name);
            Assert.True(vmm.SVMC_DeleteMonitorSeqence(seq));
            Assert.Equal(seq.Uuid, Heard(view, REQ_TYPE.SVMC_REQ_MONITOR_SEQUENCE_DELETE, SUB_REQ_TYPE.SVMS_SUB_REQ_CONFIGURATION_MANAGER_MONITORSEQUENCE).m_lstData[0].Uuid);

            Assert.False(vmm.SVMC_AddMonitorSeq(wall, "", ""));
            Assert.NotEqual(RES_CODE.SUCCESS, VmmJobTests.Reply(view, REQ_TYPE.SVMS_REQ_MONITOR_SEQUENCE_ADD_S).m_nResCode);
        }

        /// <summary>What MonitorSequenceViewModel reads from the data center: the sequences (OnRefreshCommand), their wall (OnResponse), the layout choices.</summary>
        [Fact]
        public void TheMonitorSequenceViewReadsTheSequenceLeftItsWallAndTheWallLayouts()
        {
            global::VMM.DataCenter dataCenter = new global::VMM.DataCenter();
            BlockingCollection<RequestObj> replies = new BlockingCollection<RequestObj>();
            global::VMM.Model.SystemManager vmm = m_jobs.LogIn(dataCenter, replies);
            Vmg vmg = new Vmg { Name = "VMG 1" };
            vmg.NetInfo.SetAddress(ADDRESS_TYPE.TCP, "127.0.0.1");
            VmmJobTests.Succeeds(vmm.SVMC_AddVMG(vmg), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            VideoWall wall = new VideoWall { Name = "Wall A" };
            VmmJobTests.Succeeds(vmm.SVMC_AddWallInfo(vmg.Uuid, wall), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            WallLayout day = new WallLayout(Guid.Empty, wall.Uuid) { Name = "Day" };
            VmmJobTests.Succeeds(vmm.SVMC_AddWallLayout(day), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            MonitorSequence[] added = new MonitorSequence[2];
            for (int i = 0; i < added.Length; i++)
            {
                Assert.True(vmm.SVMC_AddMonitorSeq(wall.Uuid, "Rotation " + i, ""));
                added[i] = Assert.IsType<MonitorSequence>(Assert.Single(VmmJobTests.Reply(replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE).m_lstData));
            }
            VmmJobTests.Succeeds(vmm.SVMC_DeleteMonitorSeqence(added[0]), replies, REQ_TYPE.REQ_DELETE_OBJECT_RESPONSE);

            MonitorSequence left = Assert.IsType<MonitorSequence>(Assert.Single(dataCenter.SelectItemList(CONFIGURATION_TYPE.MONITOR_SEQUENCE, "list") as IEnumerable<BaseConfig>));
            Assert.Equal(added[1].Uuid, left.Uuid);
            Assert.Equal("Wall A", dataCenter.SelectItem(CHANNEL_TYPE.VIDEO_WALL, left.m_WallUuid).Name);
            Assert.Equal(day.Uuid, Assert.Single(dataCenter.SelectItemList(CONFIGURATION_TYPE.WALL_LAYOUT, "list") as List<BaseConfig>).Uuid);
        }

        [Fact]
        public void EachWallsLayoutListHoldsOnlyItsOwnLayouts()
        {
            BlockingCollection<RequestObj> replies = new BlockingCollection<RequestObj>();
            global::VMM.Model.SystemManager vmm = m_jobs.LogIn(new global::VMM.DataCenter(), replies);
            Guid[] walls = { Guid.NewGuid(), Guid.NewGuid() };
            WallLayout[] layouts = { new WallLayout(Guid.Empty, walls[0]) { Name = "East day" }, new WallLayout(Guid.Empty, walls[1]) { Name = "West day" } };
            foreach (WallLayout layout in layouts)
                VmmJobTests.Succeeds(vmm.SVMC_AddWallLayout(layout), replies, REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);

            for (int i = 0; i < walls.Length; i++)
            {
                Assert.True(vmm.SVMC_GetWallLayoutList(walls[i]));
                WallLayout listed = Assert.IsType<WallLayout>(Assert.Single(VmmJobTests.Reply(replies, REQ_TYPE.GET_LIST).m_lstData));
                Assert.Equal(layouts[i].Uuid, listed.Uuid);
                Assert.Equal(walls[i], listed.ParentUuid);
            }
        }
    }
}
