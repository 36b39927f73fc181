/*
 * Handles the server side of device disconnect, disable, third-party record and object add or
 * delete traffic for SystemMan. Each Req_ method checks an incoming RequestObj against
 * m_DataCenter. It then either answers at once through OnResponseEx with an error code or forwards
 * the request with RequestEx to another manager type, and the matching Res_ method applies the
 * returned result. The state shared by all these methods lives in m_DataCenter (channels, configs,
 * site tables, layouts), m_MedProvider (media agents and media status) and m_AuthStatus (authority
 * agents). Most paths change that local state first and only then notify other managers with a new
 * RequestObj or EventObj. Add and delete requests for recorders and cameras are handed on to the
 * connect and disconnect methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using CommonLib.IManager;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonMessageForms;

using CommonCustomControlLib.Tree;

namespace DllSystemMan
{
    public partial class SystemMan : BaseFormMan
    {
        #region SERVER <-> CLIENT REQUEST , RESPONSE
        #region REQUEST , RESPONSE
        /// <summary>
        /// Cleans local state before a disconnect, delete, disable or use request is forwarded, and
        /// picks the target manager by command and sub-command. An empty data list returns
        /// NOT_NEED_PROCESSING without sending any response. A command other than
        /// DEVICE_STATE_CTRL, DISABLE_DEVICE or DEVICE_USE returns FAILURE.
        /// </summary>
        private int Req_DeviceDisConnect(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0)
                return (int)RES_CODE.NOT_NEED_PROCESSING;

            if (ReqObj.m_nCommand == REQ_TYPE.DEVICE_STATE_CTRL)
            {
                if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.DISCONNECT_RECORDER ||
                    ReqObj.m_nSubCommand == SUB_REQ_TYPE.DELETE_RECORDER)
                {
                    // For every Recorder in the list, this removes its channels from the site
                    // tables, its media agents, its channel subtree and its authority agent. The
                    // check compares the exact runtime type, so subclasses of Recorder are
                    // skipped.
                    foreach (BaseObj bo in ReqObj.m_lstData)
                    {
                        if (bo.GetType() != typeof(Recorder))
                            continue;

                        Recorder oRecorder = (Recorder)bo;

                        //buf>blue>우리쪽 buf에서 연결 끊는 경우
                        //channel
                        DeleteChannelInSiteTableByRecorder(oRecorder.Uuid);
                        //media agent
                        //mediaprovider
                        m_MedProvider.DeleteMediaAgentWithDeviceUID(oRecorder.Uuid, false);
                        //datacenter
                        m_DataCenter.DeleteChannelWithSubChannels(oRecorder.Uuid);
                        //authority
                        //다  delete해주자.
                        m_AuthStatus.DeleteAuthAgent(oRecorder.Uuid);
                    }

                    // A plain disconnect is forwarded to UI_COM, while DELETE_RECORDER is
                    // forwarded to USER.
                    if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.DISCONNECT_RECORDER)
                        return RequestEx(ref ReqObj, MAN_TYPE.UI_COM);
                    else
                        return RequestEx(ref ReqObj, MAN_TYPE.USER);
                }
                else // 해당 카메라만 Disconnect			
                {
                    // This branch tests with is, so subclasses of Camera also match. Media agents
                    // are removed for every camera, but the data-center subtree is removed only
                    // for extension cameras.
                    foreach (BaseObj bo in ReqObj.m_lstData)
                    {
                        if (bo is Camera)
                        {
                            Camera oCam = (Camera)bo;
                            m_MedProvider.DeleteMediaAgentWithCameraUID(oCam.Uuid, false);
                            if (oCam.Extension == true)
                            {
                                //BUG 가문서 DataCenter의 Node상태가 변경되지 않는 현상
                                //datacenter - extended camera 까지 포함된 모든 카메라 비활성화
                                m_DataCenter.DeleteChannelWithSubChannels(oCam.Uuid);
                            }
                        }
                    }

                    // Only DISCONNECT_CAMERA goes to UI_COM; any other sub-command that reaches
                    // this branch goes to USER.
                    if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.DISCONNECT_CAMERA)
                        return RequestEx(ref ReqObj, MAN_TYPE.UI_COM);
                    else
                        return RequestEx(ref ReqObj, MAN_TYPE.USER);
                }
            }
            else if (ReqObj.m_nCommand == REQ_TYPE.DISABLE_DEVICE)
            {
                // Only the first item is used. If the data center has no subtree for its Uuid, the
                // request is answered with NO_UUID_DATA and nothing is changed.
                BaseUnit oChannel = (BaseUnit)ReqObj.m_lstData[0];

                List<BaseUnit> lstChannels = null;

                if ((lstChannels = m_DataCenter.GetChannelWithSubChannels(oChannel.Uuid)) == null)
                {
                    ReqObj.m_nResCode = RES_CODE.NO_UUID_DATA;
                    return OnResponseEx(ReqObj);
                }

                // Disable is set on the request's own object and, in the loop below, on every
                // data-center unit of the subtree. Each of those units is written back with
                // UpdateChannel, so the stored state already carries Disable when the request
                // travels on to UI_COM.
                oChannel.Disable = true;

                m_AuthStatus.DeleteAuthAgent(oChannel.Uuid);

                foreach (BaseUnit bu in lstChannels)
                {
                    bu.Disable = true;
                    m_DataCenter.UpdateChannel(bu);
                }

                return RequestEx(ref ReqObj, MAN_TYPE.UI_COM);
            }
            else if (ReqObj.m_nCommand == REQ_TYPE.DEVICE_USE)
            {
                // DEVICE_USE needs no local work before forwarding; its state change is applied in
                // Res_DeviceDisConnect when the response returns.
                return RequestEx(ref ReqObj, MAN_TYPE.UI_COM);
            }
            else
                return (int)RES_CODE.FAILURE;
        }

        /// <summary>
        /// Applies a returned disconnect-family response. The return value is the OnResponseEx
        /// result, or 0 when no branch sent a response, as with a command that matches none of
        /// them. The media-status updates at the end run in every case.
        /// </summary>
        private int Res_DeviceDisConnect(RequestObj ResObj)
        {
            int nRet = 0;

            if (ResObj.m_nCommand == REQ_TYPE.DEVICE_STATE_CTRL)
            {
                // When the request came through a known manager, the response is sent first. A
                // copy with the same command, sub-command, parameter and items is then passed to
                // NotifyRequestWithoutOwner. The copy has its own list, so later edits to
                // ResObj.m_lstData do not change it.
                if (ResObj.PeekLastManType() != MAN_TYPE.MAN_TYPE_UNKNOWN)
                {
                    nRet = OnResponseEx(ResObj);

                    RequestObj ro = new RequestObj(ResObj.m_nCommand, ResObj.m_nSubCommand);
                    ro.m_nParam = ResObj.m_nParam;
                    ro.m_lstData.AddRange(ResObj.m_lstData);

                    NotifyRequestWithoutOwner(ro, ResObj.PeekLastManType(), MAN_TYPE.USER);
                }
                else
                    nRet = OnResponseEx(ResObj);
            }
            else
            {
                if (ResObj.m_nCommand == REQ_TYPE.DISABLE_DEVICE)
                {
                    // The first item is cast to Recorder, so a DISABLE_DEVICE response must carry
                    // a recorder first.
                    Recorder oSelectRec = (Recorder)ResObj.m_lstData[0];
                    Guid oTmpGuid = Guid.Empty;

                    //Naming규칙에 파일 연동을 체크
                    if (m_DataCenter.CheckFederatedUnit(oSelectRec, ref oTmpGuid))
                    {
                        //자신의 객체까지 포함해서 꺼낸다. 파일 연동의 모든 채널을 Disable하기 위해
                        List<BaseUnit> lstChannels = m_DataCenter.GetChannelWithSubChannels(oSelectRec.Uuid);

                        // The client's items are replaced by the stored data-center units of the
                        // whole federated subtree. Each is marked disconnected and given the
                        // recorder's Disable value, so both the response and the event below carry
                        // the stored objects.
                        ResObj.m_lstData.Clear();

                        foreach (BaseUnit oChField in lstChannels)
                        {
                            oChField.Status = ENTITY_STATUS.STATUS_DISCONNECT;
                            oChField.Disable = oSelectRec.Disable;

                            ResObj.m_lstData.Add(oChField);
                        }

                        // Only the federated path removes the recorder's authority agent here.
                        m_AuthStatus.DeleteAuthAgent(oSelectRec.Uuid);

                    }
                    else
                    {
                        //파일 연동 채널이 아니면
                        BaseUnit oCh = m_DataCenter.GetChannel(oSelectRec.Uuid);

                        // Without federation, only the recorder's own stored channel replaces the
                        // list.
                        ResObj.m_lstData.Clear();
                        oCh.Status = ENTITY_STATUS.STATUS_DISCONNECT;
                        oCh.Disable = oSelectRec.Disable;

                        ResObj.m_lstData.Add(oCh);
                    }

                    // The response is sent before the event, so the requester gets its answer
                    // before other managers hear of the change.
                    nRet = OnResponseEx(ResObj);

                    EventObj eo = new EventObj();
                    eo.m_Uuid = oSelectRec.Uuid;
                    // Inside this branch the command is always DISABLE_DEVICE, so the event type
                    // resolves to DISCONNECT_RECORDER.
                    eo.m_nCommand = ResObj.m_nCommand == REQ_TYPE.DEVICE_STATE_CTRL ? EVENT_TYPE.NOTIFY_SAME_MODIFY_ITEM :
                                    ResObj.m_nCommand == REQ_TYPE.DISABLE_DEVICE ? EVENT_TYPE.DISCONNECT_RECORDER :
                                    EVENT_TYPE.UN_KNOWN;

                    eo.m_lstData.AddRange(ResObj.m_lstData);

                    //녹화서버의 연결유무는 MAN_TYPE.UI_COM가 처리
                    NotifyEventWithoutOwner(eo, ResObj.PeekLastManType(), MAN_TYPE.UI_COM);
                }
                else if (ResObj.m_nCommand == REQ_TYPE.DEVICE_USE)
                {
                    Camera oSelectCam = (Camera)ResObj.m_lstData[0];

                    //datacenter에서 가져온 객체들과 client에서 넘어온 객체들은 reference족보가 틀림. datacenter의 객체를 보기 위해 보냄
                    BaseUnit oCh = m_DataCenter.GetChannel(oSelectCam.Uuid);

                    ResObj.m_lstData.Clear();
                    oCh.Status = ENTITY_STATUS.STATUS_DISCONNECT;
                    oCh.Disable = oSelectCam.Disable;

                    ResObj.m_lstData.Add(oCh);

                    // As in the branch above, the response goes out before the SET_DEV_STATUS
                    // event is raised.
                    nRet = OnResponseEx(ResObj);

                    EventObj eo = new EventObj(EVENT_TYPE.SET_DEV_STATUS);
                    eo.m_Uuid = ((Camera)ResObj.m_lstData[0]).Uuid;
                    eo.m_lstData.AddRange(ResObj.m_lstData);

                    //카매라의 연결유무는 MAN_TYPE.UI_COM가 처리
                    NotifyEventWithoutOwner(eo, ResObj.PeekLastManType(), MAN_TYPE.UI_COM);
                }
            }

            //2009/8/1 encoder내에서 카메라에 의한 모든 MediaCtrl 상태변경
            List<BaseObj> cams = ResObj.m_lstData.FindAll(delegate(BaseObj data)
            {
                // Keeps only Camera items whose Status, masked with STATUS_CONNECT, equals that
                // flag, so the connect bit must be set. For example, a status combining
                // STATUS_CONNECT with STATUS_REC still passes.
                return (data is Camera && (((Camera)data).Status & ENTITY_STATUS.STATUS_CONNECT) == ENTITY_STATUS.STATUS_CONNECT);
            });
                 
            // Both filtered lists are passed with DISCONNECT_CAMERA, so the Epos items below share
            // the camera disconnect event type.
            m_MedProvider.ChangeMediaStatus(cams, EVENT_TYPE.DISCONNECT_CAMERA);

            //2009/5/7 encoder내에서 Epos에 의한 모든 MediaCtrl 상태변경
            List<BaseObj> posobjects = ResObj.m_lstData.FindAll(delegate(BaseObj data)
            {
                return (data is Epos && (((Epos)data).Status & ENTITY_STATUS.STATUS_CONNECT) == ENTITY_STATUS.STATUS_CONNECT);
            });
     
            m_MedProvider.ChangeMediaStatus(posobjects, EVENT_TYPE.DISCONNECT_CAMERA);
		 
            
            return nRet;
        }
        #endregion	

        #region EVENT
        /// <summary>
        /// Handles a device-disconnect event. An empty list gives EVT_CODE.ERROR. A Log as the
        /// first item is passed on only to REMOTELOG. Any other first item is treated as a
        /// BaseUnit, and the event is rebuilt from that unit's stored subtree before it is sent on.
        /// </summary>
        private int Evt_DeviceDisConnect(EventObj EvtObj)
        {
            if (EvtObj.m_lstData.Count == 0)
                return (int)EVT_CODE.ERROR;

            if (EvtObj.m_lstData[0].GetType() == typeof(Log))
            {
                List<MAN_TYPE> ltmt = new List<MAN_TYPE>() { MAN_TYPE.REMOTELOG };
                return OnEventEx(EvtObj, ltmt);
            }
            else
            {
                // Only the first item selects the subtree; any other items in the event are
                // dropped when the list is cleared below.
                BaseUnit oChField = (BaseUnit)EvtObj.m_lstData[0];

                //ChField로 들어오면 ChField + SubChFields를 가져옴
                List<BaseUnit> lstChFields = m_DataCenter.GetChannelWithSubChannels(oChField.Uuid);

                // A Uuid unknown to the data center ends the event with ERROR, and nothing is
                // changed.
                if (lstChFields == null)
                    return (int)EVT_CODE.ERROR;

                EvtObj.m_lstData.Clear();

                foreach (BaseUnit bu in lstChFields)
                {
                    // Status is overwritten rather than masked, so any REC or other bit on the
                    // stored unit is replaced.
                    bu.Status = ENTITY_STATUS.STATUS_DISCONNECT;

                    //녹화서버 확장일때만 발동
                    if (oChField is Recorder)
                    {
                        // Disable is copied only when the triggering unit is a Recorder; for any
                        // other trigger, each unit keeps its stored flag.
                        bu.Disable = oChField.Disable;
                    }

                    if(bu is Recorder)
                    {
                        // The agent is read before it is deleted, so its Authority value survives
                        // in oAuthAgent. If that value was above zero, an authority search for
                        // this recorder and its parent is issued through Req_SearchAuthority to
                        // fill the rights in again.
                        AuthAgent oAuthAgent = m_AuthStatus.GetAuthAgent(bu.Uuid);
                        //disconnect인 경우 update하는경우는 해당 recorder관련 auth를 삭제해줘야 함
                        m_AuthStatus.DeleteAuthAgent(bu.Uuid);

                        if (oAuthAgent != null && oAuthAgent.Authority > 0)
                        {			
                            //삭제되엇던 녹화서버가 다시 UPDATE되면 해당계정에 대한 녹화서버에 대한 권한정보 채워줌.
                            RequestObj oRO = new RequestObj(REQ_TYPE.QUERY_COMMON, SUB_REQ_TYPE.SEARCH_AUTHORITY);
                            SearchAuthority oAuth = new SearchAuthority();
                            oAuth.Uuid = bu.Uuid;
                            oAuth.ParentUuid = bu.ParentUuid;

                            oRO.m_lstData.Add(oAuth);
                            Req_SearchAuthority(ref oRO);
                        }
                    }

                    EvtObj.m_lstData.Add(bu);
                }

                //2009/7/14 encoder내에서 카메라에 의한 모든 MediaCtrl 상태변경
                List<BaseObj> cams = EvtObj.m_lstData.FindAll(delegate(BaseObj data)
                {
                    // Every camera in the rebuilt list is passed, with no status filter, unlike
                    // the connect-bit filter in Res_DeviceDisConnect.
                    return (data is Camera);
                });

                m_MedProvider.ChangeMediaStatus(cams, EVENT_TYPE.DISCONNECT_CAMERA);

                //2009/5/7 encoder내에서 Epos에 의한 모든 MediaCtrl 상태변경
                List<BaseObj> posobjects = EvtObj.m_lstData.FindAll(delegate(BaseObj data)
                {
                    return (data is Epos);
                });

                m_MedProvider.ChangeMediaStatus(posobjects, EVENT_TYPE.DISCONNECT_CAMERA);

                // The rebuilt event goes out with a null manager list, unlike the Log branch,
                // which names REMOTELOG explicitly.
                return OnEventEx(EvtObj, null);
            }

        }
        #endregion	
        #endregion

        #region CLIENT -> DEVICE REQUEST , RESPONSE
        #region REQUEST , RESPONSE
        /// <summary>
        /// Applies a third-party record start or stop response. The first item must be a MediaCtrl;
        /// if its Uuid does not map to a stored Camera, the response becomes NO_UUID_DATA. Only on
        /// NO_ERROR is the stored status changed and an event sent with DEVICE, while the response
        /// itself is sent on both paths.
        /// </summary>
        private int Res_DeviceRecord(RequestObj ResObj)
        {
            MediaCtrl mediactrl = (MediaCtrl)ResObj.m_lstData[0];

            BaseUnit oChannel = m_DataCenter.GetChannel(mediactrl.Uuid);

            if (oChannel == null || !(oChannel is Camera))
            {
                ResObj.m_nResCode = RES_CODE.NO_UUID_DATA;
                return OnResponseEx(ResObj);
            }

            if (ResObj.m_nResCode == RES_CODE.NO_ERROR)
            {
                if (ResObj.m_nCommand == REQ_TYPE.START_THIRDPARTY_RECORD)
                {
                    // Bit operations keep the other flags. With Status = STATUS_CONNECT, a start
                    // gives STATUS_CONNECT | STATUS_REC, and a later stop clears only STATUS_REC,
                    // leaving STATUS_CONNECT.
                    oChannel.Status = oChannel.Status | ENTITY_STATUS.STATUS_REC;
                }
                else // REQ_TYPE.STOP_THIRDPARTY_RECORD
                {
                    // Any command other than START_THIRDPARTY_RECORD clears the record bit.
                    oChannel.Status = oChannel.Status & ~ENTITY_STATUS.STATUS_REC;
                }

                EventObj eo = new EventObj(ResObj.m_nCommand == REQ_TYPE.START_THIRDPARTY_RECORD ? EVENT_TYPE.START_THIRDPARTY_RECORD : EVENT_TYPE.STOP_THIRDPARTY_RECORD);
                eo.m_lstData.Add(oChannel);

                NotifyEventWithoutOwner(eo, ResObj.PeekLastManType(), MAN_TYPE.DEVICE);
            }

            return OnResponseEx(ResObj);
        }
        #endregion	
        #endregion

        #region CLIENT -> SERVER REQUEST , RESPONSE
        #region REQUEST , RESPONSE
        /// <summary>
        /// Checks an add request for duplicates before routing it by sub-command. Empty data
        /// returns NOT_NEED_PROCESSING, and a duplicate is answered at once with DUPLICATE_REQ.
        /// Gateways go to UI_COM, transaction servers to EVENT, recorders and cameras to
        /// Req_DeviceConnect, and channels and all other sub-commands to USER. Each check reads
        /// only the first item and casts it to the type its sub-command implies.
        /// </summary>
        private int Req_AddObject(ref RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0)
                return (int)RES_CODE.NOT_NEED_PROCESSING;

            if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.ADD_MEDIA_GATEWAY)
            {
                if (m_DataCenter.IsDuplicatedComponent((MediaGateway)ReqObj.m_lstData[0]))
                {
                    ReqObj.m_nResCode = RES_CODE.DUPLICATE_REQ;
                    return OnResponseEx(ReqObj);
                }

                return RequestEx(ref ReqObj, MAN_TYPE.UI_COM);
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.ADD_TRANS_SERVER)
            {
                if (m_DataCenter.IsDuplicatedComponent((TransactionServer)ReqObj.m_lstData[0]))
                {
                    ReqObj.m_nResCode = RES_CODE.DUPLICATE_REQ;
                    return OnResponseEx(ReqObj);
                }

                return RequestEx(ref ReqObj, MAN_TYPE.EVENT);
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.ADD_RECORDER)
            {
                if (m_DataCenter.IsDuplicatedRecorder((Recorder)ReqObj.m_lstData[0]))
                {
                    ReqObj.m_nResCode = RES_CODE.DUPLICATE_REQ;
                    return OnResponseEx(ReqObj);
                }
                
                return Req_DeviceConnect(ReqObj);
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.ADD_CAMERA)
            {
                // The list is already known to be non-empty here, so this check in practice
                // rejects a first item that is not a Camera, answering with NO_EVENT_DATA.
                if (ReqObj.m_lstData.Count == 0 || !(ReqObj.m_lstData[0] is Camera))
                {
                    ReqObj.m_nResCode = RES_CODE.NO_EVENT_DATA;
                    return OnResponseEx(ReqObj);
                }

                Camera oCam = (Camera)ReqObj.m_lstData[0];
                // is duplicate
                if (oCam.NetInfo.m_strModelType == "ONVIF")
                {
                    // out of current channel
                    if (m_DataCenter.IsDuplicatedCameraEx((Camera)ReqObj.m_lstData[0]))
                    {
                        ReqObj.m_nResCode = RES_CODE.DUPLICATE_REQ;
                        return OnResponseEx(ReqObj);
                    }
                }
                else
                {
                    if (m_DataCenter.IsDuplicatedCamera((Camera)ReqObj.m_lstData[0]))
                    {
                        ReqObj.m_nResCode = RES_CODE.DUPLICATE_REQ;
                        return OnResponseEx(ReqObj);
                    }
                }
                
                return Req_DeviceConnect(ReqObj);
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.ADD_CHANNEL)
            {                
                // ADD_CHANNEL expects a Recorder first and checks it with IsDuplicatedRecorderEx;
                // if the check passes, the request goes to USER like unknown sub-commands.
                if (m_DataCenter.IsDuplicatedRecorderEx((Recorder)ReqObj.m_lstData[0]))
                {
                    ReqObj.m_nResCode = RES_CODE.DUPLICATE_REQ;
                    return OnResponseEx(ReqObj);
                }
                
                return RequestEx(ref ReqObj, MAN_TYPE.USER);
            }
            else
                return RequestEx(ref ReqObj, MAN_TYPE.USER);
        }

        /// <summary>
        /// Applies an add response to the data center. Site-tree and layout mappings are handled
        /// first by a separate if, so those sub-commands still continue into the generic branch
        /// below. Recorder and camera responses are handed to Res_DeviceConnect, and its result is
        /// returned. Every other path ends with OnResponseEx.
        /// </summary>
        private int Res_AddObject(RequestObj ResObj)
        {
            if (ResObj.m_nSubCommand == SUB_REQ_TYPE.ADD_SITETREENODE)
            {
                AddMappingSiteTable(ResObj);
            }
            else if(ResObj.m_nSubCommand == SUB_REQ_TYPE.ADD_LAYOUT)
            {
                AddMappingLayout(ResObj);
            }

            if (ResObj.m_nSubCommand == SUB_REQ_TYPE.ADD_MEDIA_GATEWAY)
            {
                if (ResObj.m_nResCode == RES_CODE.NO_ERROR)
                {
                    BaseUnit oTargetUnit = (BaseUnit)ResObj.m_lstData[0];

                    // 장비 추가의 경우 SOURCE가 USER가 될수도 DEVICE가 될수도 있으므로 무조건 NT_SYS_GUID를 넣어줌
                    ((BaseComponent)oTargetUnit).SystemUuid = DEF_VALUE.LOCAL_SYSTEM_GUID;

                    // AddChannel takes the unit by ref, so the Uuid and object sent in the event
                    // below are whatever oTargetUnit holds after the call.
                    m_DataCenter.AddChannel(ref oTargetUnit);
                    
                    // The new gateway is announced to all managers only when the request came
                    // through a known manager.
                    if (ResObj.PeekLastManType() != MAN_TYPE.MAN_TYPE_UNKNOWN)
                    {
                        EventObj eo = new EventObj(EVENT_TYPE.NOTIFY_ALL_MODIFY_ITEM, SUB_EVENT_TYPE.ADD_MEDIA_GATEWAY);
                        eo.m_Uuid = oTargetUnit.Uuid;
                        eo.m_lstData.Add(oTargetUnit);
                        OnEventEx(eo, null);
                    }
                }
            }
            else if (ResObj.m_nSubCommand == SUB_REQ_TYPE.ADD_RECORDER)
            {
                return Res_DeviceConnect(ResObj);
           }
            else if (ResObj.m_nSubCommand == SUB_REQ_TYPE.ADD_CAMERA)
            {
                return Res_DeviceConnect(ResObj);
            }
            else
            {
                // 장비 이외의 객체 다수 처리
                if (ResObj.m_nResCode == RES_CODE.NO_ERROR)
                {
                    // Successful generic results are split by kind: BaseUnit items go to
                    // AddChannels and BaseConfig items to AddConfigs. Items of neither kind are
                    // not stored but still travel in the forwarded list.
                    List<BaseUnit> lstRetUnit = new List<BaseUnit>();
                    List<BaseConfig> lstRetConfig = new List<BaseConfig>();

                    foreach (BaseObj bo in ResObj.m_lstData)
                    {
                        if (bo is BaseUnit)
                        {
                            lstRetUnit.Add((BaseUnit)bo);
                        }
                        else if (bo is BaseConfig)
                        {
                            lstRetConfig.Add((BaseConfig)bo);

                            if (bo is UserGroup)
                            {
                                //로컬 CorpGroup(사이트맵)을 생성
                                //uuid는 corp group uuid, login uuid는 부모의 corp group의 login uuid
                                m_DataCenter.AddSiteTable(bo.Uuid, new SiteTable(bo.Uuid, m_DataCenter.MgmtUuid));
                                // A new UserGroup gets both a site table and a layout list keyed
                                // by its own Uuid. Res_DeleteObject removes both again on
                                // DEL_USER_GROUP.
                                m_DataCenter.AddLayoutList(bo.Uuid, new LayoutTable(bo.Uuid, m_DataCenter.MgmtUuid));
                            }
                        }
                    }

                    m_DataCenter.AddChannels(ref lstRetUnit);
                    m_DataCenter.AddConfigs(ref lstRetConfig);

                    if (ResObj.PeekLastManType() != MAN_TYPE.MAN_TYPE_UNKNOWN)
                    {
                        RequestObj ro = new RequestObj(ResObj.m_nCommand, ResObj.m_nSubCommand);
                        // The forwarded request gets a new sequence number but shares ResObj's
                        // list object rather than a copy, so a change to one list shows in the
                        // other.
                        ro.m_nSeqID = GetNextSeqID();
                        ro.m_nParam = ResObj.m_nParam;
                        ro.m_lstData = ResObj.m_lstData;
                        // Transaction servers are announced to EVENT, matching where Req_AddObject
                        // sent them; everything else is announced to USER.
                        if (ResObj.m_nSubCommand == SUB_REQ_TYPE.ADD_TRANS_SERVER)
                        {
                            NotifyRequestWithoutOwner(ro, ResObj.PeekLastManType(), MAN_TYPE.EVENT);
                        }
                        else
                        {
                            NotifyRequestWithoutOwner(ro, ResObj.PeekLastManType(), MAN_TYPE.USER);
                        }

                        
                    }
                }
            }

            return OnResponseEx(ResObj);
        }

        /// <summary>
        /// Checks that a delete target exists before routing it. The two SEC_SIT_CONG sub-commands
        /// go straight to USER with no existence check. Otherwise only the first item is checked,
        /// as a channel for a BaseUnit or as a config for a BaseConfig, and a missing Uuid gives
        /// NO_UUID_DATA. An item of neither kind passes unchecked.
        /// </summary>
        private int Req_DeleteObject(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0)
                return (int)RES_CODE.NOT_NEED_PROCESSING;

            // The sub-command is a bitwise OR of section and operation values cast to
            // SUB_REQ_TYPE, so it matches only the exact combined value.
            if (ReqObj.m_nSubCommand == (SUB_REQ_TYPE)(SUB_SEC_TYPE.SEC_SIT_CONG | SUB_SEC_TYPE.REQ_DELETE_USR_LEVEL))
            {
                return RequestEx(ref ReqObj, MAN_TYPE.USER);
            }
            else if (ReqObj.m_nSubCommand == (SUB_REQ_TYPE)(SUB_SEC_TYPE.SEC_SIT_CONG | SUB_SEC_TYPE.DELETE_LAYOUT))
            {
                return RequestEx(ref ReqObj, MAN_TYPE.USER);                
            }
            else if (ReqObj.m_lstData[0] is BaseUnit)
            {
                if (m_DataCenter.GetChannel(((BaseUnit)ReqObj.m_lstData[0]).Uuid) == null)
                {
                    ReqObj.m_nResCode = RES_CODE.NO_UUID_DATA;
                    return OnResponseEx(ReqObj);
                }
            }
            else if (ReqObj.m_lstData[0] is BaseConfig)
            {
                if (m_DataCenter.GetConfig(((BaseConfig)ReqObj.m_lstData[0]).Uuid) == null)
                {
                    ReqObj.m_nResCode = RES_CODE.NO_UUID_DATA;
                    return OnResponseEx(ReqObj);
                }
            }

            // Device deletions go through Req_DeviceDisConnect, so media agents, channels and
            // authority agents are cleaned up before forwarding, and its result is returned
            // unchanged.
            if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.DELETE_MEDIA_GATEWAY ||
                ReqObj.m_nSubCommand == SUB_REQ_TYPE.DELETE_RECORDER ||
                ReqObj.m_nSubCommand == SUB_REQ_TYPE.DELETE_CAMERA ||
                ReqObj.m_nSubCommand == SUB_REQ_TYPE.DELETE_CHANNEL)
            {
                return Req_DeviceDisConnect(ReqObj);
            }
            else
            {
                return RequestEx(ref ReqObj, MAN_TYPE.USER);
            }
        }

        /// <summary>
        /// Applies a delete response and then, for most sub-commands, broadcasts a
        /// DEVICE_STATE_CTRL request with the same sub-command and items to USER. Gateway and
        /// recorder deletions instead return the result of Res_DeviceDisConnect. The user-level
        /// branch returns early after its own client event, so neither of these reaches the
        /// trailing broadcast.
        /// </summary>
        private int Res_DeleteObject(RequestObj ResObj)
        {
            if (ResObj.m_nSubCommand == SUB_REQ_TYPE.DELETE_MEDIA_GATEWAY ||
                ResObj.m_nSubCommand == SUB_REQ_TYPE.DELETE_RECORDER)
            {
                return Res_DeviceDisConnect(ResObj);
            }
            else if (ResObj.m_nSubCommand == SUB_REQ_TYPE.DELETE_CAMERA ||
                        ResObj.m_nSubCommand == SUB_REQ_TYPE.DELETE_CHANNEL)
            {
                // One REMOVE description lists the node Guid of every deleted item and is then
                // applied to each site table in turn, so the deleted nodes leave every site map.
                SiteTableInfo oSiTaInfo = new SiteTableInfo();

                oSiTaInfo.Operation = SiteTableInfo.OPERATION.REMOVE;

                // The loop casts every item to BaseUnit, so this branch needs a list of units
                // only.
                foreach (BaseUnit bu in ResObj.m_lstData)
                {
                    SiteTableInfo.ChannelAssignInfo oChAssignInfo = new SiteTableInfo.ChannelAssignInfo();

                    oChAssignInfo.ChannelNodeGuid = bu.Uuid;
                    oSiTaInfo.ChannelNodeList.Add(oChAssignInfo);

                    // 2008.02.29 Disconnect 상태로 변이된 장비를 삭제할 수 있도록 함
                    if (bu is Camera)
                    {
                        // In this branch, only extension cameras are removed from the data center;
                        // other cameras stay stored.
                        if (((Camera)bu).Extension)
                        {
                            //disconnect때와 마찬가지로 extension camera 부터 모두 삭제
                            m_DataCenter.DeleteChannel(bu.Uuid);
                        }
                    }
                }

                IList<SiteTable> oSiTas = m_DataCenter.GetAllSiteTable();

                foreach (SiteTable oSiTa in oSiTas)
                {
                    // The same SiteTableInfo object is reused, and only its Uuid is changed before
                    // each UpdateSiteTable call.
                    oSiTaInfo.Uuid = oSiTa.Uuid;
                    m_DataCenter.UpdateSiteTable(oSiTaInfo);
                }
            }
            else if (ResObj.m_nSubCommand == SUB_REQ_TYPE.DELETE_SITETREENODE)
            {
                DeleteMappingSiteTable(ResObj);
                // After the mapping is removed, the node's whole channel subtree is removed from
                // the data center.
                m_DataCenter.DeleteChannelWithSubChannels(((BaseUnit)ResObj.m_lstData[0]).Uuid);
            }
            else if (ResObj.m_nSubCommand == (SUB_REQ_TYPE)(SUB_SEC_TYPE.SEC_SIT_UUM | SUB_SEC_TYPE.DEL_USER_GROUP))
            {
                // Everything keyed by the group's Uuid is removed: the channel subtree, the site
                // table, the layout list and finally the config itself. This mirrors what
                // Res_AddObject created for a UserGroup.
                m_DataCenter.DeleteChannelWithSubChannels(((BaseConfig)ResObj.m_lstData[0]).Uuid);
                m_DataCenter.DeleteSiteTable(((BaseConfig)ResObj.m_lstData[0]).Uuid);
                m_DataCenter.DeleteLayoutList(((BaseConfig)ResObj.m_lstData[0]).Uuid);
                m_DataCenter.DeleteConfig(((BaseConfig)ResObj.m_lstData[0]).Uuid);
            }
            else if (ResObj.m_nSubCommand == (SUB_REQ_TYPE)(SUB_SEC_TYPE.SEC_SIT_USM | SUB_SEC_TYPE.DELETE_USER_ACCOUNT) &&
                     ResObj.m_nResCode == RES_CODE.NO_ERROR)
            {
                //Client상의 삭제 객체 Server에서 삭제 
                m_DataCenter.DeleteConfig(((BaseConfig)ResObj.m_lstData[0]).Uuid);
            }
            else if (ResObj.m_nSubCommand == (SUB_REQ_TYPE)(SUB_SEC_TYPE.SEC_SIT_CONG | SUB_SEC_TYPE.DEL_USER_LEVEL))
            {
                // Deletes the layout mapping and every config in the list, then sends the
                // response. It then raises a DELETE_LAYOUT event about the first item for CLIENT
                // alone and returns the event result instead of the response result.
                DeleteMappingLayout(ResObj);

                foreach (BaseConfig bc in ResObj.m_lstData)
                {
                    m_DataCenter.DeleteConfig(bc.Uuid);
                }

                OnResponseEx(ResObj);
                EventObj eo = new EventObj(EVENT_TYPE.NOTIFY_SAME_MODIFY_ITEM, SUB_EVENT_TYPE.DELETE_LAYOUT);

                BaseConfig oUserGroup = (BaseConfig)ResObj.m_lstData[0];
                //Layout은 client에서만 존재하지않기때문에 client에서만 이벤트 넘겨줌
                List<MAN_TYPE> oMtList = new List<MAN_TYPE>() { MAN_TYPE.CLIENT };
                eo.m_Uuid = oUserGroup.Uuid;
                eo.m_lstData.Add(oUserGroup);
                return OnEventEx(eo, oMtList);
            }
            else
            {
                // The remaining cases delete each item by kind without checking the result code.
                foreach (BaseObj bo in ResObj.m_lstData)
                {
                    if (bo is BaseUnit)
                    {
                        m_DataCenter.DeleteChannel(bo.Uuid);
                    }
                    else if (bo is BaseConfig)
                    {
                        m_DataCenter.DeleteConfig(bo.Uuid);
                    }
                }
            }
           
            // The broadcast uses DEVICE_STATE_CTRL whatever the original command was. It keeps the
            // sub-command, takes a new sequence number and shares ResObj's list object.
            RequestObj ro = new RequestObj(REQ_TYPE.DEVICE_STATE_CTRL, ResObj.m_nSubCommand);
            ro.m_nSeqID = GetNextSeqID();
            ro.m_nParam = ResObj.m_nParam;
            ro.m_lstData = ResObj.m_lstData;

            NotifyRequestWithoutOwner(ro, ResObj.PeekLastManType(), MAN_TYPE.USER);

            // On this path the response is sent after the broadcast, not before it.
            return OnResponseEx(ResObj);
        }
        #endregion
        #endregion
    }
}
