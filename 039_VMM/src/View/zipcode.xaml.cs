/*
 * A test panel of buttons. Each button either builds a sample configuration object or picks the
 * first matching item from the data center, then sends one request through the system manager.
 * Both services come from the application's Unity container when the control is constructed.
 * Handlers read current items from the data center and send changes only through the system
 * manager. A single counter, Index, is shared by the creating handlers to give each new object a
 * distinct numbered name, and many lookups take the first element that SelectItemList returns, so
 * results depend on that list's order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using CommonLib.Channels;
using Unity;
using System.Windows.Controls;
using CommonLib;
using VMM.Model;

namespace VMM.View
{
    public partial class ZipCode : UserControl
    {
        /// <summary>
        /// Source of current items, queried by a channel or configuration type with the key "list"
        /// to get every item of that kind.
        /// </summary>
        readonly IDataCenter dataCenter;
        readonly ISystemManager systemManager;

        public ZipCode()
        {
            this.InitializeComponent();

            // Services are resolved only at run time; in the designer both fields stay null, so no
            // handler may use them there.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                dataCenter = App.UnityContainer.Resolve<IDataCenter>();
                systemManager = App.UnityContainer.Resolve<ISystemManager>();
            }
        }

        private void btnInsertWall_Click(object sender, RoutedEventArgs e)
        {
            // Stays Guid.Empty when no List<BaseUnit> comes back or the list is empty, and the
            // wall is then added under that empty parent id.
            Guid VMDID = Guid.Empty;
            List<BaseUnit> listVmg = dataCenter.SelectItemList(CHANNEL_TYPE.VMG, "list") as List<BaseUnit>;
            if (listVmg != null)
            {
                // Only the first element is used, and the foreach cast requires it to be a Vmg,
                // otherwise an InvalidCastException is thrown.
                foreach (Vmg vmg in listVmg)
                {
                    VMDID = vmg.Uuid;
                    break;
                }
            }

            VideoWall NewVideoWall = new VideoWall();
            // Pre-increment of the shared counter: if two objects were already created in this
            // control, Index becomes 3 and the name is WALL_DEVICE3.
            NewVideoWall.Name = "WALL_DEVICE" + ++Index;
            NewVideoWall.ParentUuid = VMDID;
            // The wall starts in layout mode pointing at the temporary layout id from DEF_VALUE,
            // with two rows and two columns set below.
            NewVideoWall.m_LastWallModeType = WALLMODE.LAYOUT;
            NewVideoWall.m_LastWallModeUuid = DEF_VALUE.TEMPORARY_CAMERAGROUP_LAYOUT_GUID;
            NewVideoWall.m_nColumn = 2;
            NewVideoWall.m_nLicenseChannel = 36;
            NewVideoWall.m_nMapTileSize = 3;
            NewVideoWall.m_nMaxPortCnt = 36;
            NewVideoWall.m_nOsdIconSize = 3;
            NewVideoWall.m_nOsdTextSize = 10;
            NewVideoWall.m_nRow = 2;
            NewVideoWall.m_nWallType = WALL_TYPE.LCD;
            NewVideoWall.m_strWallOsdflag = "111111111";
            NewVideoWall.m_strWallPattern = "4,2,2,1,1@1,2,3,4@R,1,1,2,4,7";
            NewVideoWall.m_UserGroupUuid = new Guid("4028b88155e39f8a0155e3a061810000");

            // Exactly one monitor, with index 1, is attached before the wall is sent.
            WallMonitor newWallMonitor = new WallMonitor();
            newWallMonitor.m_nWallMonitorIndex = 1;
            NewVideoWall.m_lstWallMonitor.Add(newWallMonitor);

            // The parent VMG id is passed as its own argument as well as being set on the wall.
            systemManager.SVMC_AddWallInfo(VMDID, NewVideoWall);
        }

        private void btnInsertWallLayout_Click(object sender, RoutedEventArgs e)
        {
            var nc = new WallLayout();
            nc.Name = "WALL_LAYOUT_" + ++Index;
            // Only the name is set; every other field keeps whatever the WallLayout constructor
            // gives it.
            systemManager.SVMC_AddWallLayout(nc);
        }

        private void btnInsertMonitorLayout_Click(object sender, RoutedEventArgs e)
        {
            var nc = new Layout();
            nc.Name = "Layout_" + ++Index;
            nc.m_nScreenMode = SCREEN_MODE.SingleScreen;
            nc.m_nPattern = LAYOUT_PATTERN.FULLSCREEN;
            // The layout is parented to the management server that the data center reports, so
            // that call must return a server or reading Uuid throws.
            nc.ParentUuid = dataCenter.GetMGMTServer().Uuid;
            systemManager.SVMC_AddMonitorLayout(nc);
        }

        private void btnInsertVmg_Click(object sender, RoutedEventArgs e)
        {
            object list = dataCenter.SelectItemList(CHANNEL_TYPE.VMG, "list");

            List<BaseUnit> List = list as List<BaseUnit>;
            // SelectItemList may return a List<BaseUnit>, the Guid-keyed form or null. A new VMG is
            // added only when none exists; otherwise the message is shown and nothing is sent.
            if (List != null ? List.Count == 0 : !(list is IEnumerable<KeyValuePair<Guid, Vmg>> && ((IEnumerable<KeyValuePair<Guid, Vmg>>)list).Any()))
            {
                var NewVmg = new Vmg();
                NewVmg.Name = "VMG" + ++Index;
                systemManager.SVMC_AddVMG(NewVmg);
            }
            else
            {
                MessageBox.Show("이미 존재함.VMG");
            }
        }

        private void btnSelectItemTestVmg_Click(object sender, RoutedEventArgs e)
        {
            // Looks up a video wall with the empty Guid as key and shows its name only when the
            // result is a VideoWall.
            VideoWall wall = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALL, Guid.Empty) as VideoWall;
            if (wall != null)
                MessageBox.Show(wall.Name);

            List<BaseConfig> wlist = dataCenter.SelectItemList(CONFIGURATION_TYPE.ABS_WallLayout, "list") as List<BaseConfig>;
            if (wlist != null)
            {
                foreach (WallLayout vmg in wlist)
                {
                }

            }
        }

        private void btnInsertDecoder_Click(object sender, RoutedEventArgs e)
        {
	        systemManager.SVMC_PreResisterSlaveConsole();
        }

        private void btnInsertWallSequence_Click(object sender, RoutedEventArgs e)
        {
            WallSequence newWallSequence = new WallSequence();
            newWallSequence.Name = "WallSequence" + ++Index;

            // Two items with order 1 and 2, each with duration 30, are added to the sequence in
            // that order.
            WallSequence.WallSequenceItem  firstItem = new WallSequence.WallSequenceItem();
            firstItem.m_nOrder  = 1;
            firstItem.m_nDuration = 30;

            WallSequence.WallSequenceItem secondItem  = new WallSequence.WallSequenceItem ();
            secondItem.m_nOrder  = 2;
            secondItem.m_nDuration = 30;

            newWallSequence.m_lstWallSequenceItem.Add(firstItem);
            newWallSequence.m_lstWallSequenceItem.Add(secondItem);
            systemManager.SVMC_AddWallLayoutSeq(newWallSequence);
        }

        private void btnInsertWallSpot_Click(object sender, RoutedEventArgs e)
        {
            WallSpot NewWallSpot = new WallSpot();
            NewWallSpot.Name = "WallSpot_" + ++Index;
            // The spot is sent with one default-constructed event.
            WallSpot.WallSpotEvent newEvent = new WallSpot.WallSpotEvent(); 
            NewWallSpot.m_lstWallSpotEvent.Add(newEvent);
            systemManager.SVMC_AddWallSpot(NewWallSpot);
        }

        /// <summary>
        /// Shared name counter for every creating handler. It starts at 0, is pre-incremented so
        /// the first name ends in 1, and lives only as long as this control instance.
        /// </summary>
        uint Index = 0;

        private void LayoutRoot_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
           
        }

        private void btnShowWallLayout_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnGetWallList_Click(object sender, RoutedEventArgs e)
        {
            // SelectItemList can return a List<BaseUnit> or a Guid-keyed enumerable of Vmg. Each
            // branch handles one shape and asks for the wall list of the first VMG only.
            List<BaseUnit> listVmg = dataCenter.SelectItemList(CHANNEL_TYPE.VMG, "list") as List<BaseUnit>;
            if (listVmg != null && listVmg.Count > 0)
            {
                // 'as' yields null when the first element is not a Vmg, so the next line requires
                // it to be one.
                Vmg vmg = listVmg[0] as Vmg;
                systemManager.SVMC_GetWallList(vmg.Uuid);
            }

            // The second query runs only when the first result was not a List<BaseUnit>; a
            // non-null but empty list sends no request at all.
            if (listVmg == null)
            {
                object list = dataCenter.SelectItemList(CHANNEL_TYPE.VMG, "list");
                if (list != null && list as System.Collections.Generic.IEnumerable<KeyValuePair<Guid, Vmg>> != null)
                {
                    foreach (KeyValuePair<Guid, Vmg> item in list as System.Collections.Generic.IEnumerable<KeyValuePair<Guid, Vmg>>)
                    {
                        // The dictionary key serves as the VMG id, and the loop stops after the
                        // first pair.
                        systemManager.SVMC_GetWallList(item.Key);
                        break;
                    }
                }
            }
        }

        private void btnGetVmg_Click(object sender, RoutedEventArgs e)
        {
            systemManager.SVMC_GetVMGList();
        }

        private void btnGetDecoder_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnGetVideoWall_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void btnGetWallLayout_Click(object sender, RoutedEventArgs e)
        {
            uint Count = 10;
        }

        private void btnGetWallSequence_Click(object sender, RoutedEventArgs e)
        {
            uint Count = 10;
        }

        private void btnGetWallSpot_Click(object sender, RoutedEventArgs e)
        {
            uint Count = 10;
        }

        private void btnGetMonitorSpot_Click(object sender, RoutedEventArgs e)
        {
           
        }

        private void btnGetTileSpot_Click(object sender, RoutedEventArgs e)
        {
           
        }

        private void btnTestFunction_Click(object sender, RoutedEventArgs e)
        {
            USERGROUPASSIGN val = new USERGROUPASSIGN();
            val.Type = 0;
            val.UID = 612;
            val.UserGroupUID = 3;
        }

        private void button_AddMseq_Click(object sender, RoutedEventArgs e)
        {
            // Adds a monitor sequence under the wall currently selected in the data center;
            // nothing is sent when no wall is selected or the selection is not a VideoWall.
            VideoWall wall = dataCenter.GetSelectedWall() as VideoWall;
            if (wall != null)
            {
                systemManager.SVMC_AddMonitorSeq(wall.Uuid, "New Monitor Sequence", "");
            }
        }

        private void btnUpdateMSeq_Click(object sender, RoutedEventArgs e)
        {
            var monitorSequences = dataCenter.SelectItemList(CONFIGURATION_TYPE.MonitorSeq, "list") as List<BaseConfig>;

            if (monitorSequences != null && monitorSequences.Count > 0)
            {
                // Only the first configured monitor sequence is updated, and the handler returns
                // without sending if that entry is not a MonitorSequence.
                var nc = monitorSequences[0] as MonitorSequence;
                if (nc == null)
                    return;
                // The current local time replaces the description, so each update carries a
                // changed value.
                nc.Description = DateTime.Now.ToString();

                MonitorSequence.MonitorSequenceItem firstItem = new MonitorSequence.MonitorSequenceItem();
                MonitorSequence.MonitorSequenceItem secondItem = new MonitorSequence.MonitorSequenceItem();
                var listLayout = dataCenter.SelectItemList(CONFIGURATION_TYPE.MonitorLayout, "list") as List<BaseConfig>;
                // Without a monitor layout list nothing is sent, even though the sequence was
                // already found.
                if (listLayout == null)
                    return;
                // Layout ids are filled in only when at least two monitor layouts exist; with
                // exactly one, both items keep their default layout id and are still sent.
                if (listLayout.Count > 1)
                {
                    firstItem.m_MonitorLayoutUuid = listLayout[0].Uuid;
                    secondItem.m_MonitorLayoutUuid = listLayout[1].Uuid;
                }

                firstItem.m_nDuration = 10;
                firstItem.m_nOrder = 1;

                secondItem.m_nDuration = 20;
                secondItem.m_nOrder = 2;

                // Clearing first leaves the sequence with exactly these two items, order 1 lasting
                // 10 and order 2 lasting 20, whatever it held before.
                nc.m_lstMonitorSequenceItem.Clear();
                nc.m_lstMonitorSequenceItem.Add(firstItem);
                nc.m_lstMonitorSequenceItem.Add(secondItem);

                systemManager.SVMC_SetMonitorSeq(nc);
            }
        }

        private void btnDeleteMSeq_Click(object sender, RoutedEventArgs e)
        {
            var monitorSequences = dataCenter.SelectItemList(CONFIGURATION_TYPE.MonitorSeq, "list") as List<BaseConfig>;

            if (monitorSequences != null && monitorSequences.Count > 0)
            {
                // Only the first monitor sequence is deleted, by its Uuid; a non-MonitorSequence
                // first entry sends nothing.
                var nc = monitorSequences[0] as MonitorSequence;
                if (nc != null)
                {
                    systemManager.SVMC_DeleteMonitorSeq(nc.Uuid);
                }
            }
        }

        private void btnGetMSeq_Click(object sender, RoutedEventArgs e)
        {
            // The request goes out with Guid.Empty as the wall id, together with the first
            // sequence's id.
            Guid wallUuid = Guid.Empty;
            var monitorSequences = dataCenter.SelectItemList(CONFIGURATION_TYPE.MonitorSeq, "list") as List<BaseConfig>;

            if (monitorSequences != null && monitorSequences.Count > 0)
            {
                var nc = monitorSequences[0] as MonitorSequence;
                if (nc != null)
                {
                    systemManager.SVMC_GetMonitorSeq(wallUuid, nc.Uuid);
                }
            }
        }

        private void btnGetShortcut_Click(object sender, RoutedEventArgs e)
        {
            ShortCutItem nc = new ShortCutItem();
            nc.m_nDeviceId = 157;
            nc.m_nCommandType = 577777;
            nc.m_nShortcutId = "4";
            nc.m_nItemUID = 5577777;
            nc.m_nMonitorIdx = 5577777;
            nc.m_nTileIdx = 5577777;
        }

        private void btnAddShortcut_Click(object sender, RoutedEventArgs e)
        {
            ShortCutItem nc = new ShortCutItem();
            nc.m_nDeviceId = 157;
            nc.m_nCommandType = 3;
            nc.m_nShortcutId = "4";
            nc.m_nItemUID = 7766666;
            nc.m_nMonitorIdx = 3;
            nc.m_nTileIdx = 5;
        }

        private void btnGetUser_Click_1(object sender, RoutedEventArgs e)
        {
            // Sends the same request as btnGetAllObj_Click.
            systemManager.SVMC_GetAllObject();
        }

        private void btnAddWallLayout_Click(object sender, RoutedEventArgs e)
        {
            // 생성조건 : VMD 1, WALL 1
            // 따라서 이렇게 넣었을 때 Wall Layout 생성이 되느냐
            List<BaseUnit> listVmg = dataCenter.SelectItemList(CHANNEL_TYPE.VMG, "list") as List<BaseUnit>;
            // Runs only when at least one VMG exists, and works on the first one.
            if (listVmg != null && listVmg.Count > 0)
            {
                // VMD Delete
                systemManager.SVMC_DeleteVMG(listVmg[0].Uuid);

                // Wall Layout 생성
                var nc = new WallLayout(DEF_VALUE.TEMPORARY_CAMERAGROUP_LAYOUT_GUID, DEF_VALUE.TEMPORARY_SESSION_HWDECODER_GUID);
                nc.Name = "WallLayout" + ++Index;
                nc.Description = "desc";
                // The parent is the id of the same VMG whose delete request was sent just above,
                // so the delete goes out before this add.
                nc.ParentUuid = listVmg[0].Uuid;
                nc.m_nRow = 2;
                nc.m_nCol = 2;
                nc.m_nWallLayoutType = WALL_LAYOUT_TYPE.DynamicLayout;
                nc.m_strWallPattern = "4,2,2,1,1@1,2,3,4@R,1,1,2,4,7";
                nc.m_UserGroupUuid = new Guid("4028b88155e39f8a0155e3a061810000");

                // The single item links wall monitor 1 to the temporary VMD id from DEF_VALUE,
                // typed as a monitor layout.
                WallLayout.WallLayoutItem item = new WallLayout.WallLayoutItem();
                item.m_MonitorItemUuid = DEF_VALUE.TEMPORARY_SESSION_VMD_GUID;
                item.m_nMonitorItemType = MONITOR_ITEM_TYPE.Monitor_Layout;
                item.m_nWallMonitorIndex = 1;

                nc.m_lstWallLayoutItem.Add(item);
                systemManager.SVMC_AddWallLayout(nc);
            }
        }

        private void btnGetWallLayoutV2_Click(object sender, RoutedEventArgs e)
        {
            // Requests the wall layouts under the temporary layout id defined in DEF_VALUE.
            systemManager.SVMC_GetWallLayoutList(DEF_VALUE.TEMPORARY_CAMERAGROUP_LAYOUT_GUID);
        }

        private void btnUpdateWallLayout_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnAddWallSequence_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnAddWallSpot_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnAddMonitorSpot_Click(object sender, RoutedEventArgs e)
        {
           
        }

        private void btnAddTileSpot_Click(object sender, RoutedEventArgs e)
        {
          
        }

        private void btnDeleteWallLayout_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnGetAllObj_Click(object sender, RoutedEventArgs e)
        {
            systemManager.SVMC_GetAllObject();
        }

        private void Button_DeleteVMG_Click(object sender, RoutedEventArgs e)
        {
            // Deletes only the first VMG in the list; nothing is sent when the list is missing or
            // empty.
            List<BaseUnit> listVmg = dataCenter.SelectItemList(CHANNEL_TYPE.VMG, "list") as List<BaseUnit>;
            if (listVmg != null && listVmg.Count > 0)
            {
                systemManager.SVMC_DeleteVMG(listVmg[0].Uuid);
            }
        }
    }
}
