using System;
using System.Collections.Generic;
using System.Drawing;

using CommonLib;
using CommonLib.IManager;
using CommonLib.Channels;

namespace DllSystemMan
{
    /// <summary>
    /// The handlers Request, OnResponse and OnEvent dispatch to that no other piece holds. Each
    /// routes its request to the manager that serves it, as the handlers beside them do: media to
    /// the MediaProvider, data to the data manager, device control and searches to the DB manager,
    /// configuration to the CAB manager; answers go back to the requester through OnResponseEx and
    /// events out to every joined manager through OnEventEx.
    /// </summary>
    public partial class SystemMan
    {
        #region Request
        private int Req_GetObject(ref RequestObj ReqObj)
        {
            return RequestEx(ref ReqObj, MAN_TYPE.MAN_DATA);
        }

        private int Req_DeviceRecord(RequestObj ReqObj)
        {
            return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);
        }

        private int Req_MediaOpen(ref RequestObj ReqObj)
        {
            return m_MedProvider.Req_MediaOpen(ref ReqObj);
        }

        private int Req_MediaClose(RequestObj ReqObj)
        {
            return m_MedProvider.Req_MediaClose(ref ReqObj);
        }

        private int Req_MediaControl(RequestObj ReqObj)
        {
            return m_MedProvider.Req_MediaControl(ReqObj);
        }

        private int Req_MediaTalk(RequestObj ReqObj)
        {
            return m_MedProvider.Req_MediaTalk(ReqObj);
        }

        private int Req_SearchAuthority(ref RequestObj ReqObj)
        {
            return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);
        }

        private int Req_PtzControl(ref RequestObj ReqObj)
        {
            return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);
        }

        private int Req_AlarmOutCtrl(ref RequestObj ReqObj)
        {
            return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);
        }

        private int Req_ImageCameraControl(ref RequestObj ReqObj)
        {
            return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);
        }

        private int Req_ControllerDevice(ref RequestObj ReqObj)
        {
            return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);
        }

        private int Req_SwUpload(RequestObj ReqObj)
        {
            return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);
        }

        private int Req_ConfigInitialize(RequestObj ReqObj)
        {
            return RequestEx(ref ReqObj, MAN_TYPE.WIN_CAB_MANAGER);
        }

        private int Req_ConfigImport(RequestObj ReqObj)
        {
            return RequestEx(ref ReqObj, MAN_TYPE.WIN_CAB_MANAGER);
        }

        private int Req_ConfigExport(RequestObj ReqObj)
        {
            return RequestEx(ref ReqObj, MAN_TYPE.WIN_CAB_MANAGER);
        }

        private int Req_EventTable(ref RequestObj ReqObj)
        {
            return RequestEx(ref ReqObj, MAN_TYPE.WIN_CAB_MANAGER);
        }

        private int Req2_BackupSchedule(RequestObj ReqObj)
        {
            return RequestEx(ref ReqObj, MAN_TYPE.WIN_CAB_MANAGER);
        }

        private int Req2_VideoInfo(RequestObj ReqObj)
        {
            return RequestEx(ref ReqObj, MAN_TYPE.USER_MAN);
        }
        #endregion

        #region Response
        /// <summary>A confirmed update is written to the DataCenter before it goes back.</summary>
        private int Res_UpdateObject(RequestObj ResObj)
        {
            if (ResObj.m_nResCode == RES_CODE.NO_ERROR)
                StoreObjects(ResObj.m_lstData, false);
            return OnResponseEx(ResObj);
        }

        private int Res_ChangeMediaGateway(RequestObj ResObj) { return OnResponseEx(ResObj); }
        private int Res_UpdateCameraMask(RequestObj ResObj) { return OnResponseEx(ResObj); }
        private int Res_SearchAuthority(RequestObj ResObj) { return OnResponseEx(ResObj); }
        private int Res_AlarmOutCtrl(RequestObj ResObj) { return OnResponseEx(ResObj); }
        private int Res_ConfigInitialize(RequestObj ResObj) { return OnResponseEx(ResObj); }
        private int Res_ConfigImport(RequestObj ResObj) { return OnResponseEx(ResObj); }
        private int Res_ConfigExport(RequestObj ResObj) { return OnResponseEx(ResObj); }
        private int Res_MediaServerConfig(RequestObj ResObj) { return OnResponseEx(ResObj); }
        private int Res_PtzAuthority(RequestObj ResObj) { return OnResponseEx(ResObj); }
        private int Res_LogConfirm(RequestObj ResObj) { return OnResponseEx(ResObj); }
        private int Res_EventTable(RequestObj ResObj) { return OnResponseEx(ResObj); }
        #endregion

        #region Event
        /// <summary>Added and updated units and configs are stored, then every manager is told.</summary>
        private int Evt_AddObject(EventObj EvtObj)
        {
            StoreObjects(EvtObj.m_lstData, true);
            return OnEventEx(EvtObj);
        }

        private int Evt_UpdateObject(EventObj EvtObj)
        {
            StoreObjects(EvtObj.m_lstData, false);
            return OnEventEx(EvtObj);
        }

        private int Evt_UpdateCameraMask(EventObj EvtObj) { return OnEventEx(EvtObj); }
        /// <summary>Devices moved to another media gateway: the media manager reassigns both gateways, then every manager is told.</summary>
        private int Evt_ChangeMediaGateway(EventObj EvtObj)
        {
            RequestObj ChangeReq = new RequestObj(REQ_TYPE.REQ_CHANGE_MEDIA_GATEWAY);
            ChangeReq.m_lstData.AddRange(EvtObj.m_lstData.FindAll(obj => obj is CommonLib.Control.ChangeMediagatewayInfo));
            if (ChangeReq.m_lstData.Count > 0)
            {
                ChangeReq.m_nSeqID = GetNextSeqID();
                RequestEx(ref ChangeReq, MAN_TYPE.MAN_MEDIA);
            }
            return OnEventEx(EvtObj);
        }
        private int Evt_Log(EventObj EvtObj) { return OnEventEx(EvtObj); }
        /// <summary>An action of the SM's event-action rules: one with the instant-viewer bit opens an InstantViewer (REQ_POPUP_COME) on its event's log, shown on the action's camera; then every manager is told.</summary>
        private int Evt_Action(EventObj EvtObj)
        {
            foreach (EventActionInfo action in EvtObj.m_lstData.FindAll(obj => obj is EventActionInfo))
            {
                if ((action.m_nActionType & (uint)EVENT_ACTION_TYPE.POPUP_INSTANTVEWER) == 0)
                    continue;
                action.m_MetaInfo.m_Log.Uuid = action.m_MetaInfo.m_InstantViewer.m_cameraGuid;
                RequestObj PopupReq = new RequestObj(REQ_TYPE.REQ_POPUP_COME);
                PopupReq.m_lstData.Add(action.m_MetaInfo.m_Log);
                Request(ref PopupReq);
            }
            return OnEventEx(EvtObj);
        }

        /// <summary>An event for every joined manager.</summary>
        private int OnEventEx(EventObj EvtObj)
        {
            return OnEventEx(EvtObj, null);
        }
        #endregion

        private void StoreObjects(List<BaseObj> lstData, bool bAdd)
        {
            foreach (BaseObj obj in lstData)
            {
                if (obj is BaseUnit)
                {
                    BaseUnit unit = (BaseUnit)obj;
                    if (bAdd) m_DataCenter.AddChannel(ref unit); else m_DataCenter.UpdateChannel(unit);
                }
                else if (obj is BaseConfig)
                {
                    BaseConfig cfg = (BaseConfig)obj;
                    if (bAdd) m_DataCenter.AddConfig(ref cfg); else m_DataCenter.UpdateConfig(cfg);
                }
            }
        }

        /// <summary>
        /// Has the host build the view manager of the type (Fire_CreateViewMan), joins each input
        /// it offers to this hub, places it and shows it.
        /// </summary>
        private BaseFormMan CreateFormMan(MAN_TYPE nManType, Point ptLocation)
        {
            if (m_deleCreateViewMan == null)
                return null;

            BaseFormMan formMan = m_deleCreateViewMan(nManType);
            if (formMan == null)
                return null;

            foreach (IManInput input in formMan.GetInputList())
                AcceptInput(input);

            formMan.Location = ptLocation;
            formMan.Show();
            formMan.StartService();
            m_nCurMultiMonCnt++;

            return formMan;
        }
    }
}
