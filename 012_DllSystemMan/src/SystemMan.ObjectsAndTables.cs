/*
 * Handles get-object and update traffic for SystemMan and keeps the shared data center
 * (m_DataCenter) in step with it: objects arriving from the data manager are stored by type, and
 * follow-up requests and events are then fanned out to other managers according to the model type.
 * Res_GetObject is the entry point for get-object responses, and Req_UpdateObject routes outgoing
 * updates by sub-command. The rest of the file edits the trees in the data center. Site and
 * user-group table changes copy a channel's ancestor chain from the default site table into a
 * target table, so the target tree stays connected, and deletions prune ancestors that become
 * childless. Most table edits run under lock(m_DataCenter). The mapping functions add or remove a
 * site or layout node in every table that holds the relevant node.
 */
using System;
using LogLib;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.AccessControl;

using CommonLib;
using CommonLib.Channels;
using CommonLib.IManager;
using CommonLib.Control;

namespace DllSystemMan
{
    public partial class SystemMan : BaseFormMan
    {
        #region PreCondition&Register Function

        /// <summary>
        /// Dispatches on the sub-command, and each branch updates m_DataCenter before answering
        /// through OnResponseEx. The video-info and confirm branches instead return 0 without any
        /// response when the first data item is not exactly the expected type. Unknown sub-commands
        /// fall to the default case and are only passed on as a response.
        /// </summary>
        int Res_GetObject(RequestObj ResObj)
        {
            switch (ResObj.m_nSubCommand)
            {
                case SUB_REQ_TYPE.DATATYPE_CHANNEL_LIST:
                     {                         
                         // A channel list is processed only when the last manager on its route is
                         // DATA_MAN; any other sender gets its response passed straight on with
                         // nothing stored.
                         if (ResObj.PeekLastManType() != MAN_TYPE.DATA_MAN) return OnResponseEx(ResObj);

                         // Each object goes to the store matching its runtime type, and the first
                         // matching type test wins. Objects that match none of the five tests are
                         // skipped silently.
                         foreach (BaseObj obj in ResObj.m_lstData)
                         {
                             if (obj is BaseUnit)
                             {
                                 BaseUnit unit = obj as BaseUnit;                                
                                 m_DataCenter.AddChannel(ref unit);

                                 //==============================SaveMgmtUuid when response==============================================
                                 if (unit is CommonLib.Channels.ManagementServer)
                                     m_DataCenter.MgmtUuid = unit.Uuid;

                                 // The default site is found by comparing against MgmtUuid, which
                                 // is set only when the management server is met in this same
                                 // loop. So a site is recognised only if the management server
                                 // came earlier in the list; a site that arrives first is compared
                                 // with whatever MgmtUuid held before.
                                 if (unit is CommonLib.Channels.Site && unit.ParentUuid == m_DataCenter.MgmtUuid)
                                     m_DataCenter.DefaultSiteUuid = unit.Uuid;
                                 //======================================================================================================
                             }
                             else if (obj is BaseConfig)
                             {
                                 BaseConfig cfg = obj as BaseConfig;
                                 m_DataCenter.AddConfig(ref cfg);
                             }
                             else if (obj is SiteTable)
                             {
                                 SiteTable table = (obj as SiteTable);
                                 m_DataCenter.AddSiteTable(table.Uuid, table);
                             }
                             else if (obj is LayoutTable)
                             {
                                 LayoutTable table = (obj as LayoutTable);
                                 m_DataCenter.AddLayoutList(table.Uuid, table);
                             }
                             else if (obj is CommonLib.Channels.Entities.BaseEntity)
                             {
                                 CommonLib.Channels.Entities.BaseEntity entity = (obj as CommonLib.Channels.Entities.BaseEntity);
                                 m_DataCenter.AddEntity(ref entity);
                             }                            
                         }

                         //Update Disable State
                         List<BaseUnit> lstUnit = m_DataCenter.GetChannelList(CHANNEL_TYPE.RECORDER_CHANNEL);                         
                         // Disabling is pushed down after every object has been added, so
                         // sub-channels that arrived later in the same list are still reached. For
                         // example, a disabled recorder with cameras C1 and C2 under it leaves
                         // both cameras disabled. An enabled recorder resets nothing, so children
                         // already disabled stay that way.
                         foreach (BaseUnit unit in lstUnit)
                         {
                             if (unit.Disable == true)                             
                             {
                                 List<BaseUnit> lstOut = new List<BaseUnit>();

                                 m_DataCenter.GetSubChannels(unit.Uuid, ref lstOut);
                                 foreach (BaseUnit outunit in lstOut)
                                     outunit.Disable = true;
                             }
                         }

                         //Update Media Recorder Information
                         lstUnit = m_DataCenter.GetChannelList(CHANNEL_TYPE.MEDIA_RECORDER_CHANNEL);
                         // All media recorder channels go to NETWORK_MAN in one request. A
                         // response with DATATYPE_RECORDER_INFO is handled by the shared info case
                         // further down.
                         if (lstUnit.Count > 0)
                         {
                             RequestObj ReqObj = new RequestObj(REQ_TYPE.REQ_GET_OBJECT, SUB_REQ_TYPE.DATATYPE_RECORDER_INFO);
                             // Every outgoing request here takes a fresh sequence ID from the base
                             // class before it is sent.
                             ReqObj.m_nSeqID = base.GetNextSeqID();
                             ReqObj.m_lstData.AddRange(lstUnit);
                            
                             RequestEx(ref ReqObj, MAN_TYPE.NETWORK_MAN);
                         }
                              
                         //Update Media Client Device Information
                         lstUnit = m_DataCenter.GetChannelList(CHANNEL_TYPE.MEDIA_DEVICE_CHANNEL);
                         // Media device channels are sent to MDOG_MAN in the same way, but with
                         // their own sub-command and as a separate request.
                         if (lstUnit.Count > 0)
                         {
                             RequestObj ReqObj = new RequestObj(REQ_TYPE.REQ_GET_OBJECT, SUB_REQ_TYPE.DATATYPE_MDEVICE_INFO);
                             ReqObj.m_nSeqID = base.GetNextSeqID();
                             ReqObj.m_lstData.AddRange(lstUnit);

                             RequestEx(ref ReqObj, MAN_TYPE.MDOG_MAN);
                         }

                         //Notify Media session information to mediaagent
                         lstUnit = m_DataCenter.GetChannelList(CHANNEL_TYPE.MEDIA_SESSION_CHANNEL);
                         // Only the presence of session channels matters here: the request to
                         // MEDIA_MAN carries no data and no sub-command.
                         if (lstUnit.Count > 0)
                         {
                             RequestObj ReqObj = new RequestObj(REQ_TYPE.REQ_REQUEST);
                             ReqObj.m_nSeqID = base.GetNextSeqID();

                             RequestEx(ref ReqObj, MAN_TYPE.MEDIA_MAN);
                         }
                                                                 
                         // The AM model takes the first branch; every other model, including DR,
                         // EB and OVAVIEWER, goes through the else branch below.
                         if (CommUtil.GetModelType() == MODEL_TYPE.MODEL_AM)
                         {
                             //=====================================Set Control Spec==================================                          
                             EventObj evtCtrl = new EventObj(EVENT_TYPE.EVT_UPDATE);
                             BaseConfig cfgUser = null;

                             // AM reads the config stored under UserGroupUuid. If that config is
                             // missing, the update event is still sent to VLIST_MAN, just with an
                             // empty data list.
                             if ((cfgUser = m_DataCenter.GetConfig(m_DataCenter.UserGroupUuid)) != null)
                                 evtCtrl.m_lstData.Add(cfgUser);

                             OnEventEx(evtCtrl, new List<MAN_TYPE> { MAN_TYPE.VLIST_MAN });
                             //=========================================================================================
                             
                             //============================Set Last User's selected Module and Login after==============
                             EventObj evt = new EventObj(EVENT_TYPE.EVT_SHOW_ERROR, SUB_EVENT_TYPE.MODULE_AIA);

                             // Only the first module channel in the list is added, because the
                             // loop breaks after one item. An empty list sends the event to
                             // LOGIN_MAN with no module at all.
                             List<BaseUnit> modules = m_DataCenter.GetChannelList(CHANNEL_TYPE.MODULE_CHANNEL);
                             if (modules != null)
                             {
                                 foreach (BaseUnit unit in modules)
                                 {
                                     /* activemodule priorty is hardcoded. This is defined with ModuleType */
                                     evt.m_lstData.Add(unit);
                                     break;
                                 }
                             }

                             OnEventEx(evt, new List<MAN_TYPE> { MAN_TYPE.LOGIN_MAN });

                             //============================Set last active tap==========================================
                             EventObj tabEvt = new EventObj(EVENT_TYPE.EVT_TAB);
                             // The tab event asks VLIST_MAN to show the LOGIN_MAN view.
                             CommonLib.Control.ShowViewer view = new CommonLib.Control.ShowViewer();
                             view.m_nManType = MAN_TYPE.LOGIN_MAN;
                             view.m_bShow = true;
                             tabEvt.m_lstData.Add(view);

                             OnEventEx(tabEvt, new List<MAN_TYPE> { MAN_TYPE.VLIST_MAN });

                             //Notify Recorder Information
                             RequestObj ReqObj3 = new RequestObj(REQ_TYPE.REQ_REQUEST);
                             ReqObj3.m_nSeqID = base.GetNextSeqID();

                             // ReqObj3 carries at most one management server, the first in the
                             // list, followed by every media device channel. The whole request
                             // then goes to ARCHIVER_PLAYER.
                             List<BaseUnit> lstMgmtServer = m_DataCenter.GetChannelList(CHANNEL_TYPE.MANAGEMENT_SERVER_CHANNEL);
                             foreach (BaseUnit ulist in lstMgmtServer)
                             {
                                 ReqObj3.m_lstData.Add(ulist);
                                 break;
                             }

                             List<BaseUnit> lstRecorder = m_DataCenter.GetChannelList(CHANNEL_TYPE.MEDIA_DEVICE_CHANNEL);
                             if (lstRecorder != null)
                             {
                                 foreach (BaseUnit unit in lstRecorder)
                                     ReqObj3.m_lstData.Add(unit);
                             }

                             RequestEx(ref ReqObj3, MAN_TYPE.ARCHIVER_PLAYER);

                         }
                         else //DR LOGIN PROCESS
                         {
                             //=====================================Set Control Spec==================================                          
                             EventObj evtCtrl = new EventObj(EVENT_TYPE.EVT_UPDATE);
                             // Outside AM, the control spec is built from the current user's
                             // config and, only when that config is found, from its parent group
                             // config. m_nParam is set to 1 on this path.
                             BaseConfig cfgUser = null;
                             BaseConfig cfgGroup = null;

                             if ((cfgUser = m_DataCenter.GetConfig(m_DataCenter.UserUuid)) != null)
                             {
                                 evtCtrl.m_lstData.Add(cfgUser);

                                 if ((cfgGroup = m_DataCenter.GetConfig(cfgUser.ParentUuid)) != null)
                                     evtCtrl.m_lstData.Add(cfgGroup);
                             }
                             evtCtrl.m_nParam = 1;

                             // A confirm-type request is sent to USER_MAN before the control event
                             // is spread. A response with DATATYPE_CONFIRM fills the confirm-type
                             // dictionary in the case further down.
                             RequestObj ReqObj = new RequestObj(REQ_TYPE.REQ_UPDATE, SUB_REQ_TYPE.DATATYPE_CONFIRM);
                             ReqObj.m_nSeqID = base.GetNextSeqID();
                             RequestEx(ref ReqObj, MAN_TYPE.USER_MAN);

                             // This is the base recipient list. EB adds MAIN2_MAN, OVAVIEWER adds
                             // MAIN3_MAN, and DR and the other models use the list unchanged.
                             List<MAN_TYPE> lstManTypeEx = new List<MAN_TYPE> { MAN_TYPE.VLIST_MAN, MAN_TYPE.SCHEDULE_MAN, MAN_TYPE.MAIN_MAN };

                             if (CommUtil.GetModelType() == MODEL_TYPE.MODEL_DR)
                             {
                                 OnEventEx(evtCtrl, lstManTypeEx);

                                 //================================================================================================
                                 RequestObj Reqtile = new RequestObj(REQ_TYPE.REQ_REGISTER);
                                 CommonLib.Control.ShowViewer view = new CommonLib.Control.ShowViewer();
                                 view.m_nManType = this.m_nStartManType;
                                 view.m_bShow = true;
                                 Reqtile.m_lstData.Add(view);
                                 Req_ShowViewer(Reqtile);
                             }
                             else if (CommUtil.GetModelType() == MODEL_TYPE.MODEL_EB)
                             {
                                 lstManTypeEx.Add(MAN_TYPE.MAIN2_MAN);
                                 OnEventEx(evtCtrl, lstManTypeEx);
                             }
                             else if ((int)CommUtil.GetModelType() == (int)MODEL_TYPE.MODEL_OVAVIEWER)
                             {
                                 lstManTypeEx.Add(MAN_TYPE.MAIN3_MAN);
                                 OnEventEx(evtCtrl, lstManTypeEx);
                             }
                             else
                             {
                                 OnEventEx(evtCtrl, lstManTypeEx);
                             }
                         }
                     }
                    
                     return OnResponseEx(ResObj);

                // The four info sub-commands share one path: store the returned channels, then
                // pass them on.
                case SUB_REQ_TYPE.DATATYPE_RECORDER_INFO:                    
                case SUB_REQ_TYPE.DATATYPE_SITE_INFO:
                case SUB_REQ_TYPE.DATATYPE_DEVICE_INFO:
                case SUB_REQ_TYPE.DATATYPE_MSESSION_INFO:                                         

                     // An empty list means the fetch returned nothing, so the response is passed
                     // on without any change to the data center.
                     if (ResObj.m_lstData.Count <= 0) return OnResponseEx(ResObj); //fail to get recorder information
                     
                     List<BaseUnit> lstDownChannel = new List<BaseUnit>();
                     // The foreach casts every item to BaseUnit, so an item of any other type
                     // throws InvalidCastException here.
                     foreach(BaseUnit unit in ResObj.m_lstData)
                     {                         
                         lstDownChannel.Add(unit);
                     }

                    m_DataCenter.AddChannels(ref lstDownChannel);
                     
                     // The new request reuses the response's sub-command and m_nParam, and is
                     // handed the same list instance as the response rather than a copy.
                     RequestObj ReqObj1 = new RequestObj(REQ_TYPE.REQ_GET_OBJECT, ResObj.m_nSubCommand);
                     ReqObj1.m_nParam = ResObj.m_nParam;
                     ReqObj1.m_lstData = ResObj.m_lstData;

                     NotifyRequestWithoutOwner(ReqObj1, ResObj.PeekLastManType(), MAN_TYPE.USER_MAN);
                     return OnResponseEx(ResObj);
                // For config sub-commands, each item is stored with an as-cast. An item that is
                // not a BaseConfig reaches AddConfig as null.
                case SUB_REQ_TYPE.DATATYPE_LOCAL_SYSTEM_CONFIG:
                case SUB_REQ_TYPE.DATATYPE_USER_CONFIG:

                     if (ResObj.m_lstData.Count <= 0) return OnResponseEx(ResObj);

                     foreach (BaseObj obj in ResObj.m_lstData)
                     {
                         BaseConfig cfg = obj as BaseConfig;
                         m_DataCenter.AddConfig(ref cfg);
                     }
                     RequestObj ReqObj2 = new RequestObj(REQ_TYPE.REQ_GET_OBJECT, ResObj.m_nSubCommand);
                     ReqObj2.m_nParam = ResObj.m_nParam;
                     ReqObj2.m_lstData = ResObj.m_lstData;

                     NotifyRequestWithoutOwner(ReqObj2, ResObj.PeekLastManType(), MAN_TYPE.USER_MAN);                   
                    
                     return OnResponseEx(ResObj);
                // This branch assumes the list holds at least one item; an empty list would throw
                // when item 0 is read.
                case SUB_REQ_TYPE.DATATYPE_VIDEO_INFO:
                    {
                        // The test compares exact types, so a subclass of VideoInfo is also
                        // rejected, and 0 is returned without a response.
                        if (ResObj.m_lstData[0].GetType() != typeof(VideoInfo))
                            return 0;

                        CommonLib.Control.VideoInfo video = (CommonLib.Control.VideoInfo)ResObj.m_lstData[0];

                        EventObj evtObj = new EventObj(EVENT_TYPE.EVT_NOTIFY, SUB_EVENT_TYPE.VIDEO_NOTIFY);
                        evtObj.m_Uuid = video.Uuid;
                        evtObj.m_lstData = ResObj.m_lstData;


                        // The video data is raised again as a VIDEO_NOTIFY event, keyed by the
                        // video's Uuid, that shares the response's data list.
                        NotifyEventWithoutOwner(evtObj, ResObj.PeekLastManType(), MAN_TYPE.DATA_MAN);
                        return OnResponseEx(ResObj);
                    }
                case SUB_REQ_TYPE.DATATYPE_CONFIRM:
                    if (ResObj.m_lstData.Count <= 0) return OnResponseEx(ResObj);
                    
                    if (ResObj.m_lstData[0].GetType() != typeof(ConfirmType)) return 0;

                    // The dictionary is cleared and rebuilt from scratch. When two items share the
                    // same m_nValue, the indexer assignment lets the later name overwrite the
                    // earlier one.
                    m_DataCenter.SysInfo.m_dicConfirmTypeItem.Clear();
                    
                    ConfirmType confirmType = (ConfirmType)ResObj.m_lstData[0];
                    foreach (ConfirmType.ConfirmTypeItem item in confirmType.m_ltConfirmTypeItem)
                    {
                        m_DataCenter.SysInfo.m_dicConfirmTypeItem[item.m_nValue] = item.m_strName;
                    }                        

                    return OnResponseEx(ResObj);

                default:
                    break;
            }
            return OnResponseEx(ResObj);
        }

        /// <summary>
        /// An empty data list returns -1 before any routing. All other branches either return a
        /// handler's result or end in the USER_MAN forward at the bottom.
        /// </summary>
        int Req_UpdateObject(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0) return -1;

            //send message to DLLUSER for DATATYPE_USER_CONFIG
            if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.DATATYPE_USER || ReqObj.m_nSubCommand == SUB_REQ_TYPE.DATATYPE_MEDIA_RECORDER)            
                return Req_DeviceConnect(ReqObj);            
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.DATATYPE_CAMERA || ReqObj.m_nSubCommand == SUB_REQ_TYPE.DATATYPE_MEDIA_DEVICE)
            {
                // The duplicate check applies only when the first item is a Camera. MAC is checked
                // before IP, and the || short-circuits, so the IP check is skipped once a MAC
                // duplicate is found.
                if (ReqObj.m_lstData[0] is CommonLib.Channels.Camera)
                {
                    if (m_DataCenter.IsDuplicatedCameraMAC((CommonLib.Channels.Camera)ReqObj.m_lstData[0]) ||
                        m_DataCenter.IsDuplicatedCameraIP((CommonLib.Channels.Camera)ReqObj.m_lstData[0]))
                    {
                        // A duplicate answers the request with the failure code and returns that
                        // same code as an int, and Req_DeviceConnect is never called.
                        ReqObj.m_nResCode = RES_CODE.UPDATE_FAIL_ENTER_DUPLICATED_MAC_IP;
                        OnResponseEx(ReqObj);
                        return (int)RES_CODE.UPDATE_FAIL_ENTER_DUPLICATED_MAC_IP;
                    }
                }

                return Req_DeviceConnect(ReqObj);
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.DATATYPE_SCHEDULE_BACKUPSYNC)            
                return Req2_BackupSchedule(ReqObj);            
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.DATATYPE_VIDEO_INFO)
                return Req2_VideoInfo(ReqObj);
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.DATATYPE_SYSTEM_CONFIG)
            {
                // A system config is applied locally before it is forwarded. The language is set
                // for the process, stored in the registry as the enum's integer text (for example
                // a value of 2 is written as "2"), saved into the data center, and the event
                // table's texts are refreshed. Control then falls through to the USER_MAN forward
                // below.
                CommonLib.Channels.SystemInfo sysInfo = (CommonLib.Channels.SystemInfo)ReqObj.m_lstData[0];

                CommonLib.Language.GetInstance().SetLanguage(sysInfo.m_nLanguage);
                CommUtil.SetRegValueEx("COMMON", "Language", ((int)sysInfo.m_nLanguage).ToString());
                m_DataCenter.UpdateConfig(sysInfo);
                m_DataCenter.EvtTable.RefreshLanguage();
            }            

            // SYSTEM_CONFIG and every sub-command not handled above end up forwarded to USER_MAN.
            return RequestEx(ref ReqObj, MAN_TYPE.USER_MAN);
        }
        #endregion

        #region Internal Function

        /// <summary>
        /// Applies a site table change under the data center lock. Assign adds each channel under
        /// ParentNodeGuid, passing 0 as the third argument. Delete removes the channels from this
        /// table, then removes them from every other table too, so a channel does not stay in two
        /// tables.
        /// </summary>
        int Res_UpdateSiteTable(RequestObj ResObj)
        {
            CommonLib.Control.SiteTableInfo siteTableInfo = (CommonLib.Control.SiteTableInfo)ResObj.m_lstData[0];

            lock (m_DataCenter)
            {           
                // No null check is made here, so the site table for the given Uuid must exist
                // before this runs.
                SiteTable siteTable = m_DataCenter.GetSiteTable(siteTableInfo.Uuid);
                if (siteTableInfo.Operation == SiteTableInfo.OPERATION.Assign)
                {
                    foreach (CommonLib.Control.SiteTableInfo.ChannelAssignInfo ch in siteTableInfo.ChannelNodeList)
                    {
                        siteTable.AddNode(ch.ChannelNodeGuid, siteTableInfo.ParentNodeGuid, 0, ch.ChannelType);
                    }
                }
                else if (siteTableInfo.Operation == SiteTableInfo.OPERATION.Delete)
                {
                    foreach (CommonLib.Control.SiteTableInfo.ChannelAssignInfo ch in siteTableInfo.ChannelNodeList)
                    {
                        siteTable.DeleteNode(ch.ChannelNodeGuid);
                    }

                    /* Check and delete duplicated channel between between sitetable */
                    IList<SiteTable> all = m_DataCenter.GetAllSiteTable();
                    foreach (SiteTable stable in all)
                    {
                        // In the other tables the parent node is removed as well, but only when it
                        // is left with no children. The parent in the target table itself is kept
                        // even when it ends up empty.
                        if (stable.Uuid != siteTableInfo.Uuid)
                        {
                            foreach (CommonLib.Control.SiteTableInfo.ChannelAssignInfo ch in siteTableInfo.ChannelNodeList)
                            {
                                stable.DeleteNode(ch.ChannelNodeGuid);
                            }

                            //delete parent node if it is empty
                            CommonLib.Channels.SiteTable.ChannelNode node = stable.GetNode(siteTableInfo.ParentNodeGuid);
                            if (node != null)
                            {
                                if (node.m_lstChild.Count == 0)
                                    stable.DeleteNode(siteTableInfo.ParentNodeGuid);
                            }
                        }
                    }
                }
            }

            return OnResponseEx(ResObj);
        }

        /// <summary>
        /// A failed result code passes the response on without touching any table. Success applies
        /// the change through the same helpers that Evt_UpdateUsergroupTable uses.
        /// </summary>
        int Res_UpdateUsergroupTable(RequestObj ResObj)
        {   
            CommonLib.Control.SiteTableInfo siteTableInfo = (CommonLib.Control.SiteTableInfo)ResObj.m_lstData[0];

            if (ResObj.m_nResCode != RES_CODE.SUCCESS)
                return OnResponseEx(ResObj);

            if (siteTableInfo.Operation == SiteTableInfo.OPERATION.Assign)
                AssignSiteToUserGroupTableByChannel(siteTableInfo);
            else if (siteTableInfo.Operation == SiteTableInfo.OPERATION.Delete)
                DeleteSiteInUserGroupTableByChannel(siteTableInfo);

            return OnResponseEx(ResObj);
        }

        /// <summary>
        /// Applies a site change carried by an event to the default site table, and returns 0 in
        /// every case without sending a response. Only the AddSiteAndAssignChannel branch takes the
        /// lock.
        /// </summary>
        int Evt_UpdateSiteTable(EventObj EvtObj)
        {
            CommonLib.Control.SiteTableInfo siteTableInfo = (CommonLib.Control.SiteTableInfo)EvtObj.m_lstData[0];
            if (siteTableInfo.Operation == SiteTableInfo.OPERATION.AddSiteAndAssignChannel)
            {
                lock (m_DataCenter)
                {                    
                    SiteTable defualtTable = m_DataCenter.GetSiteTable(DEF_VALUE.DEFAULT_SITE_UID);
                    // When the default site table does not exist, the method returns 0 and changes
                    // nothing.
                    if (defualtTable == null) return 0;

                    SiteTable.ChannelNode parentNode = defualtTable.GetNode(siteTableInfo.ParentNodeGuid);
                    // The parent's child list is emptied first, so the incoming channel list
                    // replaces the earlier assignment instead of being added to it.
                    parentNode.m_lstChild.Clear();

                    foreach (CommonLib.Control.SiteTableInfo.ChannelAssignInfo ch in siteTableInfo.ChannelNodeList)
                    {
                        defualtTable.AddNode(ch.ChannelNodeGuid, siteTableInfo.ParentNodeGuid, 0, ch.ChannelType);
                    }
                }
            }
            else if (siteTableInfo.Operation == SiteTableInfo.OPERATION.Assign)
            {
                SiteTable defualtTable = m_DataCenter.GetSiteTable(DEF_VALUE.DEFAULT_SITE_UID);
                foreach (CommonLib.Control.SiteTableInfo.ChannelAssignInfo ch in siteTableInfo.ChannelNodeList)
                {
                    defualtTable.AddNode(ch.ChannelNodeGuid, siteTableInfo.ParentNodeGuid, 0, ch.ChannelType);
                }
            }
            else if (siteTableInfo.Operation == SiteTableInfo.OPERATION.Delete)
            {
                // Delete removes the listed channels from every site table, the default table
                // included.
                IList<SiteTable> allList = m_DataCenter.GetAllSiteTable();
                foreach (SiteTable table in allList)
                {
                    foreach (CommonLib.Control.SiteTableInfo.ChannelAssignInfo ch in siteTableInfo.ChannelNodeList)
                    {
                        table.DeleteNode(ch.ChannelNodeGuid);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Applies a user-group table change from an event. When the changed table belongs to the
        /// current user group, media permissions are rechecked. The event is then passed on through
        /// OnEventEx with a null recipient list.
        /// </summary>
        int Evt_UpdateUsergroupTable(EventObj EvtObj)
        {
            CommonLib.Control.SiteTableInfo siteTableInfo = (CommonLib.Control.SiteTableInfo)EvtObj.m_lstData[0];
                                            
            if (siteTableInfo.Operation == SiteTableInfo.OPERATION.Assign)
            {
                AssignSiteToUserGroupTableByChannel(siteTableInfo);
            }
            else if (siteTableInfo.Operation == SiteTableInfo.OPERATION.Delete)
            {
                DeleteSiteInUserGroupTableByChannel(siteTableInfo);
            }

            if (siteTableInfo.Uuid == m_DataCenter.UserGroupUuid)
            {
                m_MedProvider.UpdateMediaPermission(Guid.Empty); //check all channels        
            }

            OnEventEx(EvtObj, null);

            return 0;
        }

        /// <summary>
        /// When current userGroupTable is selected, it only adds channel information.
        /// This means updated userGroupTable(rebuild tree info) is unapplyed on both client and server.
        /// To applicate all informationt at client streaming process, calling Evt_UpdateUsergroupTable comes with responsing function "Res_UpdateUsergroupTable" 
        /// </summary>
        public void AssignSiteToUserGroupTableByChannel(CommonLib.Control.SiteTableInfo siteTableInfo)
        {
            // The method walks every channel under the lock. It looks the channel up in the
            // default site table, and a channel that is missing there is logged and skipped. Its
            // ancestors are added to the target table from the root down, and only those the
            // target does not already hold, before the channel itself is attached.
            lock (m_DataCenter)
            {
                SiteTable defaultSiteTable = m_DataCenter.GetSiteTable(DEF_VALUE.DEFAULT_SITE_UID);
                SiteTable targetSiteTable = m_DataCenter.GetSiteTable(siteTableInfo.Uuid);

                List<SiteTable.ChannelNode> lstNodes = new List<SiteTable.ChannelNode>();

                foreach (CommonLib.Control.SiteTableInfo.ChannelAssignInfo ch in siteTableInfo.ChannelNodeList)
                {
                    SiteTable.ChannelNode node = defaultSiteTable.GetNode(ch.ChannelNodeGuid);
                    if (node == null)
                    {
                        LogLib.LogManager.OutputDebugString(LOG_LEVEL.ERR, this, string.Format("AssignSiteToUserGroupTableByChannel fail to find on sitetable Guid({0})", ch.ChannelNodeGuid.ToString()));
                        continue;
                    }

                    // lstNodes is never cleared between channels, so later channels re-walk the
                    // ancestors of earlier ones. The GetNode check below keeps these from being
                    // added twice.
                    FindParentNodes(defaultSiteTable, node.m_LParentUuid, ref lstNodes);
                    if (lstNodes.Count > 0)
                    {
                        // Ancestors are collected nearest first, so walking backwards adds each
                        // parent before its child. Example: for Root > SiteA > SiteB > Cam1, the
                        // list is [SiteB, SiteA, Root], and Root, SiteA and SiteB are added in
                        // that order if they are absent.
                        for (int i = lstNodes.Count - 1; i >= 0; i--)
                        {
                            if (targetSiteTable.GetNode(lstNodes[i].m_Uuid) == null)
                            {
                                targetSiteTable.AddNode(lstNodes[i].m_Uuid, lstNodes[i].m_LParentUuid, 0, lstNodes[i].m_nChannelType);
                            }
                        }
                    }

                    // The channel is attached under its parent as found in the default table, not
                    // under siteTableInfo.ParentNodeGuid.
                    targetSiteTable.AddNode(ch.ChannelNodeGuid, node.m_LParentUuid, 0, ch.ChannelType);
                }
            }
        }

        /// <summary>
        /// Removes each listed channel from the target table, then walks up the target table from
        /// the channel's parent as recorded in the default table, deleting ancestors that have
        /// become childless. A channel missing from the default table is still removed from the
        /// target, but no ancestors are pruned.
        /// </summary>
        public void DeleteSiteInUserGroupTableByChannel(CommonLib.Control.SiteTableInfo siteTableInfo)
        {            
            lock (m_DataCenter)
            {
                SiteTable defaultSiteTable = m_DataCenter.GetSiteTable(DEF_VALUE.DEFAULT_SITE_UID);
                SiteTable targetSiteTable = m_DataCenter.GetSiteTable(siteTableInfo.Uuid);

                foreach (CommonLib.Control.SiteTableInfo.ChannelAssignInfo ch in siteTableInfo.ChannelNodeList)
                {
                    CommonLib.Channels.SiteTable.ChannelNode node = defaultSiteTable.GetNode(ch.ChannelNodeGuid);                    
                    targetSiteTable.DeleteNode(ch.ChannelNodeGuid);                    
                    if (node != null)
                    {
                        DeleteParentNodes(targetSiteTable, node.m_LParentUuid); //parent node delete by recoder
                    }
                }
            }
        }

        /// <summary>
        /// Removes the sub-channels of the given recorder from every site table. Unlike the other
        /// table edits in this file, it takes no lock on m_DataCenter.
        /// </summary>
        public void DeleteChannelInSiteTableByRecorder(Guid recorderGuid)
        {
            List<BaseUnit> lstDownChannel = new List<BaseUnit>();            
            m_DataCenter.GetSubChannels(recorderGuid, ref lstDownChannel); //Need include recorder Guid
            
            IList<SiteTable> tables = m_DataCenter.GetAllSiteTable();

            foreach (SiteTable table in tables)
            {
                foreach (BaseUnit unit in lstDownChannel)
                {
                    table.DeleteNode(unit.Uuid);
                }
            }
        }

        /// <summary>
        /// Follows parent links upward, appending the nearest ancestor first, and stops at the
        /// first Uuid the table does not contain. The recursion depth therefore equals the number
        /// of ancestors found.
        /// </summary>
        public void FindParentNodes(SiteTable siteTable, Guid channelParentGuid, ref List<SiteTable.ChannelNode> nodes)
        {
            SiteTable.ChannelNode node = siteTable.GetNode(channelParentGuid);
            if (node == null)            
                return;
                        
            nodes.Add(node);
            FindParentNodes(siteTable, node.m_LParentUuid, ref nodes);
        }

        /// <summary>
        /// Deletes the node when it has no children. The walk then continues to the parent even
        /// when this node was kept, so every ancestor is examined until a Uuid is not found. The
        /// parent Uuid is read from the local node reference, which is why it can still be used
        /// after the node is deleted from the table.
        /// </summary>
        public void DeleteParentNodes(SiteTable userGroupTable, Guid channelParentGuid)
        {
            SiteTable.ChannelNode node = userGroupTable.GetNode(channelParentGuid);
            if (node == null)
                return;

            if (node.m_lstChild.Count == 0)
                userGroupTable.DeleteNode(node.m_Uuid);

            DeleteParentNodes(userGroupTable, node.m_LParentUuid);
        }

        #endregion

        #region MappingTable
        /// <summary>
        /// On success, the new site is added as a SITE_CHANNEL node to every table that already
        /// holds its parent, and tables without that parent are left alone. A failed result changes
        /// nothing. This method returns 0 and does not call OnResponseEx.
        /// </summary>
        int AddMappingSiteTable(RequestObj ResObj)
        {
            if (ResObj.m_nResCode == RES_CODE.SUCCESS)
            {
                CommonLib.Channels.Site site = (CommonLib.Channels.Site)ResObj.m_lstData[0];
                
                lock (m_DataCenter)
                {
                    IList<SiteTable> table = m_DataCenter.GetAllSiteTable();
                    foreach (SiteTable t in table)
                    {
                        if (t.GetNode(site.ParentUuid) != null)
                            t.AddNode(site.Uuid, site.ParentUuid, 0, CHANNEL_TYPE.SITE_CHANNEL);                                                                    
                    }
                }

              
            }

            return 0;
        }

        /// <summary>
        /// On success, the site's node is removed from every site table under the lock. A failed
        /// result changes nothing.
        /// </summary>
        int DeleteMappingSiteTable(RequestObj ResObj)
        {
            if (ResObj.m_nResCode == RES_CODE.SUCCESS)
            {
                CommonLib.Channels.Site site = (CommonLib.Channels.Site)ResObj.m_lstData[0];
                
                lock (m_DataCenter)
                {
                    IList<SiteTable> table = m_DataCenter.GetAllSiteTable();
                    foreach (SiteTable t in table)
                    {
                        t.DeleteNode(site.Uuid);                      
                    }
                }

              
            }

            return 0;
        }

        /// <summary>
        /// Uses the same pattern for layouts: a table gains the new layout node, with the layout's
        /// screen mode, only when it already holds the layout's parent.
        /// </summary>
        int AddMappingLayout(RequestObj ResObj)
        {
            if (ResObj.m_nResCode == RES_CODE.SUCCESS)
            {
                Layout layout = (Layout)ResObj.m_lstData[0];
                
                lock (m_DataCenter)
                {
                    IList<LayoutTable> tableList = m_DataCenter.GetAllLayoutList();
                    foreach (LayoutTable t in tableList)
                    {
                        if (t.GetNode(layout.ParentUuid) != null)
                            t.AddNode(layout.Uuid, layout.ParentUuid, layout.m_nScreenMode);                        
                    }
                }                
            }

            return 0;
        }

        /// <summary>
        /// A layout node is deleted only from the tables that report holding it.
        /// </summary>
        int DeleteMappingLayout(RequestObj ResObj)
        {
            if (ResObj.m_nResCode == RES_CODE.SUCCESS)
            {
                Layout layout = (Layout)ResObj.m_lstData[0];
                
                lock (m_DataCenter)
                {
                    IList<LayoutTable> tableList = m_DataCenter.GetAllLayoutList();
                    foreach (LayoutTable t in tableList)
                    {
                        if (t.GetNode(layout.Uuid) != null)
                            t.DeleteNode(layout.Uuid);            
                    }
                }                
            }

            return 0;
        }
        #endregion

        #region LayoutAssign
        /// <summary>
        /// Edits one layout table without taking the lock. Assign adds each node with the screen
        /// mode read from its stored config, and skips nodes whose config is not found. Delete
        /// removes each listed node. The result of OnResponseEx is returned in either case.
        /// </summary>
        int Res_LayoutAssignTable(RequestObj ResObj)
        {
            CommonLib.Control.LayoutTableInfo layoutTableInfo = (CommonLib.Control.LayoutTableInfo)ResObj.m_lstData[0];
            LayoutTable layoutTable = m_DataCenter.GetLayoutList(layoutTableInfo.Uuid);

            if (layoutTableInfo.Operation == CommonLib.Control.LayoutTableInfo.OPERATION.Assign)
            {
                Layout layout;
                foreach (CommonLib.Control.LayoutTableInfo.LayoutAssignInfo lyInfo in layoutTableInfo.LayoutAssignList)
                {
                    // The cast to Layout throws if the config stored under NodeGuid exists but is
                    // some other BaseConfig type.
                    layout = (Layout)m_DataCenter.GetConfig(lyInfo.NodeGuid);
                    if (layout != null)
                        layoutTable.AddNode(lyInfo.NodeGuid, lyInfo.ParentNodeGuid, layout.m_nScreenMode);
                }
                
            }
            else if (layoutTableInfo.Operation == CommonLib.Control.LayoutTableInfo.OPERATION.Delete)
            {
                foreach (CommonLib.Control.LayoutTableInfo.LayoutAssignInfo ch in layoutTableInfo.LayoutAssignList)
                {
                    layoutTable.DeleteNode(ch.NodeGuid);
                }
            }

            return OnResponseEx(ResObj);
        }
        #endregion
    }
}
