/*
 * Handles object, alarm, recording, video-loss and event-table events for the system manager, and
 * turns certain requests into log records. Where an event calls for it, the handler first updates
 * the shared m_DataCenter by deleting units or configs, setting status bits or editing the event
 * table. It then forwards the event with OnEventEx, either to a named list of managers or with
 * null. Side requests to the config, remote, map, authority and log managers go out through
 * RequestEx, most with a new sequence ID. Auto-lock settings are read from the data center's
 * system info, and three events keep their subscribers in the form's delegate fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;

using CommonLib;
using CommonLib.IManager;

using CommonLib.Channels;


using Control = CommonLib.Control;

namespace DllSystemMan
{
    public partial class SystemMan : BaseFormMan
    {
        /// <summary>
        /// Removes the objects named by an event from the data center, sends side requests for some
        /// sub-commands and forwards the event. Move, copy and group events return early with their
        /// own routing; every other path ends in the final OnEventEx with a null target list.
        /// </summary>
        private int Evt_DeleteObject(EventObj EvtObj)
        {
            int nRet = 0;
            switch (EvtObj.m_nSubCommand)
            {
                case SUB_EVENT_TYPE.EVENT_UNIT_DELETE:
                case SUB_EVENT_TYPE.EVENT_UNIT_UPDATE:
                case SUB_EVENT_TYPE.EVENT_UNIT_ISSUE:
                case SUB_EVENT_TYPE.EVENT_OUTPUT_FREEZE:
                case SUB_EVENT_TYPE.EVENT_CONFIG_DELETE:
                case SUB_EVENT_TYPE.EVENT_SCHEDULE_DELETE:
                case SUB_EVENT_TYPE.EVENT_LAYOUT_DELETE:
                case SUB_EVENT_TYPE.EVENT_SEQUENCE_DELETE:
                case SUB_EVENT_TYPE.EVENT_PRESET_DELETE:
                case SUB_EVENT_TYPE.EVENT_MAP_DELETE:
                    // With an empty payload, the config stored under the event's Uuid is added, so
                    // both the delete loop and the forwarded event see it; if none is found the
                    // list stays empty and nothing is deleted.
                    if (EvtObj.m_lstData.Count == 0)
                    {
                        BaseConfig Obj = m_DataCenter.GetConfig(EvtObj.m_Uuid);
                        if (Obj != null)
                        {
                            EvtObj.m_lstData.Add(Obj);
                        }
                    }
                    // Configs go through DeleteConfig and units through DeleteChannel; items of
                    // any other type are not deleted but are still forwarded.
                    foreach (BaseObj baseObj in EvtObj.m_lstData)
                    {
                        if (baseObj is BaseConfig)
                        {
                            m_DataCenter.DeleteConfig(baseObj.Uuid);
                        }
                        else if (baseObj is BaseUnit)
                        {
                            m_DataCenter.DeleteChannel(baseObj.Uuid);
                        }
                    }               
                    break;

                case SUB_EVENT_TYPE.EVENT_CHANNEL_MOVE:
                case SUB_EVENT_TYPE.EVENT_CHANNEL_COPY:
                    // The COM manager's result is what the method returns. The map request that
                    // follows shares the event's own list instance, not a copy, and its result is
                    // ignored.
                    nRet = OnEventEx(EvtObj, new List<MAN_TYPE>() { MAN_TYPE.MAN_COM, });
                    RequestObj ReqObj = new RequestObj(REQ_TYPE.REQ_DEVICE_SERVICE, SUB_REQ_TYPE.REQ_MAP_EXIST_OBJECT);
                    ReqObj.m_nSeqID = CommUtil.GetNextSeqID();
                    ReqObj.m_lstData = EvtObj.m_lstData;
                    RequestEx(ref ReqObj, MAN_TYPE.MAN_MAP);
                    return nRet;

                // Group changes go only to the COM manager and leave the data center untouched.
                case SUB_EVENT_TYPE.EVENT_GROUP_MOVE:
                case SUB_EVENT_TYPE.EVENT_GROUP_CREATE:
                case SUB_EVENT_TYPE.EVENT_GROUP_DELETE:
                case SUB_EVENT_TYPE.EVENT_GROUP_UPDATE:
                case SUB_EVENT_TYPE.EVENT_GROUP_COPY:
                    return OnEventEx(EvtObj, new List<MAN_TYPE>() { MAN_TYPE.MAN_COM, });

				// These two sub-commands and every unlisted one take the unit path: the unit under
				// the event's Uuid must be stored, otherwise ERR_PARAM is returned and nothing is
				// forwarded.
				case SUB_EVENT_TYPE.EVENT_SET_LAYOUT:
                case SUB_EVENT_TYPE.EVENT_UNIT_STOP_SERVICE:
                default:
                    {
                        BaseUnit Obj = m_DataCenter.GetChannel(EvtObj.m_Uuid);
                        if (Obj == null)
                        {
                            return (int)ERROR_CODE.ERR_PARAM;
                        }
                        // Filled by the inner switch with the units that are deleted from the data
                        // center and then sent as the event's new payload.
                        List<BaseUnit> lstObjUnit = new List<BaseUnit>();
                        {
                            switch (EvtObj.m_nSubCommand)
                            {                               
                                // A panel delete first sends the stored unit to the config manager
                                // as REQ_MODIFY, then collects the list GetChannelWithSubChannels
                                // returns for the event's Uuid.
                                case SUB_EVENT_TYPE.EVENT_PANEL_DELETE:
                                    {
                                        RequestObj ReqLayoutObj = new RequestObj(REQ_TYPE.REQ_DEVICE_SERVICE, SUB_REQ_TYPE.REQ_MODIFY);
                                        ReqLayoutObj.m_nSeqID = GetNextSeqID();
                                        ReqLayoutObj.m_lstData.Add(Obj);
                                        RequestEx(ref ReqLayoutObj, MAN_TYPE.MAN_CONFIG);
                                        lstObjUnit = m_DataCenter.GetChannelWithSubChannels(EvtObj.m_Uuid);
                                        break;
                                    }
                                // The stored unit goes to the remote manager as
                                // REQ_DELETE_HOTSPARE before the units are collected.
                                case SUB_EVENT_TYPE.EVENT_UPDATE_HOTSPARE:
                                    {
                                        RequestObj ReqHotspareObj = new RequestObj(REQ_TYPE.REQ_DEVICE_SERVICE, SUB_REQ_TYPE.REQ_DELETE_HOTSPARE);
                                        ReqHotspareObj.m_nSeqID = GetNextSeqID();
                                        ReqHotspareObj.m_lstData.Add(Obj);
                                        RequestEx(ref ReqHotspareObj, MAN_TYPE.MAN_REMOTE);
                                        lstObjUnit = m_DataCenter.GetChannelWithSubChannels(EvtObj.m_Uuid);
                                        break;
                                    }
                                case SUB_EVENT_TYPE.EVENT_UNIT_CREATE:
                                    {
                                        // Only items whose exact runtime type is Recorder match; a
                                        // subclass of Recorder is skipped because GetType is
                                        // compared rather than tested with "is".
                                        List<BaseObj> lstObj = EvtObj.m_lstData.FindAll(delegate(BaseObj obj)
                                        {
                                            return obj.GetType() == typeof(Recorder);
                                        });
                                        // With no Recorder in the payload, the stored channel for
                                        // the event's Uuid is used instead, if there is one.
                                        if (lstObj.Count == 0)
                                        {
                                            BaseObj obj_temp = m_DataCenter.GetChannel(EvtObj.m_Uuid);
                                            if (obj_temp != null)
                                            {
                                                lstObj.Add(obj_temp);
                                            }
                                        }
                                        foreach (BaseObj obj in lstObj)
                                        {
                                            // Each item is looked up again by Uuid, and the stored
                                            // instance is what gets collected and sent; items not
                                            // found in the data center are dropped.
                                            var recordObj = obj as BaseUnit;
                                            var new_Obj = m_DataCenter.GetChannel(recordObj.Uuid);
                                            if (new_Obj != null)
                                            {
                                                AuthAgent agent = m_AuthStatus.GetAuthAgent(new_Obj.Uuid);
                                                // An authority search runs only when the unit has an
                                                // auth agent with Authority above zero, and each
                                                // search is followed by a 10 ms sleep before the
                                                // unit is processed further.
                                                if (agent != null && agent.Authority > 0)
                                                {
                                                    RequestObj ReqAuthObj = new RequestObj(REQ_TYPE.REQ_DEVICE, SUB_REQ_TYPE.REQ_AUTHORITY);
                                                    Control.SearchAuthority SearchObj = new Control.SearchAuthority();
                                                    SearchObj.Uuid = new_Obj.Uuid;
                                                    SearchObj.ParentUuid = new_Obj.ParentUuid;
                                                    ReqAuthObj.m_lstData.Add(SearchObj);
                                                    Req_SearchAuthority(ref ReqAuthObj);
                                                    Thread.Sleep(10);
                                                }

                                                // The unit is appended and then its sub-channels,
                                                // and the config manager receives
                                                // REQ_NEW_DEVICE_INFO for it. All of these are still
                                                // deleted from the data center after the switch,
                                                // like every other branch.
                                                lstObjUnit.Add(new_Obj);
                                                m_DataCenter.GetSubChannels(new_Obj.Uuid, ref lstObjUnit);
                                                RequestObj ReqObj2 = new RequestObj(REQ_TYPE.REQ_DEVICE_SERVICE, SUB_REQ_TYPE.REQ_NEW_DEVICE_INFO);
                                                ReqObj2.m_nSeqID = GetNextSeqID();
                                                ReqObj2.m_lstData.Add(new_Obj);
                                                RequestEx(ref ReqObj2, MAN_TYPE.MAN_CONFIG);
                                            }
                                        }

                                        break;
                                    }
                                // Moves collect the event's unit with its sub-channels, then add
                                // each payload unit that is still stored, except the event's own
                                // unit, which is already present. For example, event Uuid A with
                                // payload [A, B] yields A's list plus B. Payload items must be
                                // BaseUnit or the cast throws.
                                case SUB_EVENT_TYPE.EVENT_UNIT_MOVE:
                                case SUB_EVENT_TYPE.EVENT_PANNEL_MOVE:
                                    {
                                        lstObjUnit = m_DataCenter.GetChannelWithSubChannels(EvtObj.m_Uuid);
                                        for (int i = 0; i < EvtObj.m_lstData.Count; i += 1)
                                        {
                                            BaseUnit storedUnit = m_DataCenter.GetChannel(((BaseUnit)EvtObj.m_lstData[i]).Uuid);
                                            if (storedUnit != null && storedUnit.Uuid != EvtObj.m_Uuid)
                                            {
                                                lstObjUnit.Add(storedUnit);
                                            }
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        lstObjUnit = m_DataCenter.GetChannelWithSubChannels(EvtObj.m_Uuid);
                                        break;
                                    }
                            }
                        }
                        // The payload is replaced by the collected units, so receivers get the
                        // stored objects; each unit is removed from the data center before it is
                        // appended.
                        EvtObj.m_lstData.Clear();

                        foreach (var newObj in lstObjUnit)
                        {
                            m_DataCenter.DeleteChannel(newObj.Uuid);
                            EvtObj.m_lstData.Add(newObj);
                        }
                    }
                    break;
            }

            // Forwarded with a null target list; move, copy and group events have already returned
            // above.
            return OnEventEx(EvtObj, null);
        }

        //ALARMOUT
        private int Evt_AlarmOut(EventObj EvtObj)
        {
            // An alarm output changes no local state and is only forwarded to these five managers.
            return OnEventEx(EvtObj, new List<MAN_TYPE>(){
                MAN_TYPE.MAN_COM, 
                MAN_TYPE.MAN_DEV, 
                MAN_TYPE.MAN_ELOG,
                MAN_TYPE.MAN_MAIL,
                MAN_TYPE.MAN_FE });
        }

        //DEVICE_RECORD
        private int Evt_DeviceRecord(EventObj EvtObj)
        {
            // An unknown unit gives ERR_PARAM and the event is not forwarded.
            BaseUnit Obj = m_DataCenter.GetChannel(EvtObj.m_Uuid);
            if (Obj == null)
            {
                return (int)ERROR_CODE.ERR_PARAM;
            }

            // EVENT_RECORD_START sets the record bit and any other command clears it; other bits
            // are kept. For example, LOSS|RECORD with a stop event becomes LOSS.
            if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_RECORD_START)
            {
                Obj.Status = Obj.Status | ENTITY_STATUS.DEVS_RECORD;
            }
            else
            {
                Obj.Status = Obj.Status & ~ENTITY_STATUS.DEVS_RECORD;
            }

            return OnEventEx(EvtObj, new List<MAN_TYPE>(){
                MAN_TYPE.MAN_COM, 
                MAN_TYPE.MAN_DEV, 
                MAN_TYPE.MAN_WALL,
                MAN_TYPE.MAN_ELOG,
                MAN_TYPE.MAN_MAIL });
        }

        //DEVICE_VLOSS
        private int Evt_VideoLoss(EventObj EvtObj)
        {
            // An unknown unit gives ERR_PARAM and the event is not forwarded.
            BaseUnit Obj = m_DataCenter.GetChannel(EvtObj.m_Uuid);
            if (Obj == null)
            {
                return (int)ERROR_CODE.ERR_PARAM;
            }

            // Loss sets DEVS_LOSS and recovery clears it; any other command leaves the status
            // unchanged but is still forwarded.
            if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_VIDEO_LOSS)
            {
                Obj.Status = Obj.Status | ENTITY_STATUS.DEVS_LOSS;
            }
            else if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_VIDEO_RECOVERY)
            {
                Obj.Status = Obj.Status & ~ENTITY_STATUS.DEVS_LOSS;
            }

            // Channel-level reports go only to COM and MEDIA; other unit types also reach DEV,
            // ELOG and FE.
            if (EvtObj.m_nParam == FUNCTION_UNIT_TYPE.CHANNEL)
                return OnEventEx(EvtObj, new List<MAN_TYPE>(){
                    MAN_TYPE.MAN_COM, 
                    MAN_TYPE.MAN_MEDIA});

            return OnEventEx(EvtObj, new List<MAN_TYPE>(){
                MAN_TYPE.MAN_COM, 
                MAN_TYPE.MAN_DEV, 
                MAN_TYPE.MAN_ELOG,
                MAN_TYPE.MAN_MEDIA,
                MAN_TYPE.MAN_FE });
        }

        //EVENT_TABLE
        private int Evt_EventTable(EventObj EvtObj)
        {
            // The first payload item must be exactly a Control.EventTable, not a subtype;
            // otherwise ERR_EXTRA_PARAM is returned and nothing is forwarded.
            if (EvtObj.m_lstData.Count == 0 || EvtObj.m_lstData[0].GetType() != typeof(Control.EventTable))
            {
                return (int)ERROR_CODE.ERR_EXTRA_PARAM;
            }

            Control.EventTable newEvtTable  = (Control.EventTable)EvtObj.m_lstData[0];
            // This is the data center's own table object, so the edits below change shared state
            // that later reads of EvtTable see.
            Control.EventTable myEvtTable   = m_DataCenter.EvtTable;

            // ADD works as an upsert: stored log types are updated and new ones added, and every
            // entry is marked as having a custom description.
            if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_EVT_DEF_ADD)
            {
                foreach (Control.EventInfo info in newEvtTable.GetList())
                {
					// The flag is cleared on the incoming entry itself, which is the same object
					// forwarded with the event at the end.
					info.m_bDefaultDescription = false;
                    if (myEvtTable.Get(info.m_nLogType) != null)
                    {
                        myEvtTable.Update(
                            info.m_nLogType
                            , info.m_nUseType
                            , info.m_nPriority
                            , info.m_Color
                            , info.m_strName
                            , info.m_strDescription
                            ,info.m_bDefaultDescription
                            , info.m_strExtKey
                        );
                    }
                    else
                    {
                        myEvtTable.Add(
                            info.m_nLogType
                            , info.m_nUnitType
                            , info.m_nUseType
                            , info.m_nPriority
                            , info.m_Color
                            , info.m_strName
                            , info.m_strDescription
                            , false
                            , info.m_strExtKey
                            , info.m_bEventAction
                            , info.m_bExternal
                            , info.m_bExternal
                        );
                    }
                }
            }
            else if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_EVT_DEF_SET)
            {
                foreach (Control.EventInfo info in newEvtTable.GetList())
                {
                    Control.EventInfo resEvt = null;

                    // SET only changes log types already in the table; unknown types are skipped
                    // without an error.
                    if ((resEvt = myEvtTable.Get(info.m_nLogType)) != null)
                    {
                        // External entries take the incoming name and description as given.
                        if (info.m_bExternal)
                        {
							info.m_bDefaultDescription = false;
                            myEvtTable.Update(
                                info.m_nLogType
                                , info.m_nUseType
                                , info.m_nPriority
                                , info.m_Color
                                , info.m_strName
                                , info.m_strDescription
                                , false
                                , info.m_strExtKey
                            );
                        }
                        else
                        {

                            // Built-in entries keep their stored name, and an empty description
                            // means the default text. For example, "" sets the flag to true and
                            // stores the table's default description, while "Door" sets it to
                            // false and stores "Door".
                            info.m_bDefaultDescription = (info.m_strDescription.Length > 0 ? false : true);

                            myEvtTable.Update(
                                info.m_nLogType
                                , info.m_nUseType
                                , info.m_nPriority
                                , info.m_Color
                                , resEvt.m_strName
                                , info.m_bDefaultDescription ? myEvtTable.GetDefaultEventDescription(info.m_nLogType) : info.m_strDescription
                                , info.m_bDefaultDescription
                                , info.m_strExtKey
                            );
                        }
                    }
                }
            }
            else if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_EVT_DEF_DELETE)
            {

                // Delete is called for every listed log type without first checking that it
                // exists.
                foreach (Control.EventInfo info in newEvtTable.GetList())
                {
                    myEvtTable.Delete(info.m_nLogType);
                }
            }
            // Any other command changes nothing, but the event is still forwarded.
            return OnEventEx(EvtObj, null);
        }

        /// <summary>
        /// Builds a Control.Log for a few request types and sends it to the log manager as
        /// REQ_X_LOGWRITE, returning that request's result. Unsupported commands return
        /// ERR_INVALID_REQUEST and write no log.
        /// </summary>
        private int InsertLog(RequestObj ReqObj)
        {
            Control.Log logObj = new Control.Log();

            LOG_TYPE nLogType = 0;
            Guid nUnitUuid = Guid.Empty;
            Guid nUnitParentUuid = Guid.Empty;

            string strLogName = "";
            string strLogDescription = "";

            switch (ReqObj.m_nCommand)
            {
                // Logout, shutdown, reboot, build and restore are logged against the current
                // user's Uuid under the name SYSTEM, with an empty parent Uuid and no description.
                case REQ_TYPE.REQ_LOGOUT:
                    {
                        nLogType = LOG_TYPE.SYSTEM_LOGOUT;
                        nUnitUuid = m_DataCenter.UserUuid;
                        strLogName = "SYSTEM";
                    }
                    break;

                case REQ_TYPE.REQ_FE_SHUTDOWN:
                    {
                        nLogType = LOG_TYPE.SYSTEM_SHUTDOWN;
                        nUnitUuid = m_DataCenter.UserUuid;
                        strLogName = "SYSTEM";
                    }
                    break;

                case REQ_TYPE.REQ_FE_REBOOT:
                    {
                        nLogType = LOG_TYPE.SYSTEM_REBOOT;
                        nUnitUuid = m_DataCenter.UserUuid;
                        strLogName = "SYSTEM";
                    }
                    break;

                case REQ_TYPE.REQ_BUILD:
                    nLogType = LOG_TYPE.EVENT_BACKUP;
                    nUnitUuid = m_DataCenter.UserUuid;
                    strLogName = "SYSTEM";
                    break;

                case REQ_TYPE.REQ_RESTORE:
                    nLogType = LOG_TYPE.EVENT_RESTORE;
                    nUnitUuid = m_DataCenter.UserUuid;
                    strLogName = "SYSTEM";
                    break;

                case REQ_TYPE.REQ_BACKUP_START:
                    {
                        // Backup start expects a MediaReq as the first payload item and rejects
                        // non-backup streams. The parent Uuid is set only when the channel is
                        // known, and the description lists the requested time ranges.
                        Control.MediaReq mediaReq = (Control.MediaReq)ReqObj.m_lstData[0];
                        if (mediaReq.m_nStreamType != STREAM_TYPE.STREAM_BACKUP)
                        {
                            return (int)ERROR_CODE.ERR_INVALID_REQUEST;
                        }

                        nLogType = LOG_TYPE.DEVICE_BACKUP_START;
                        nUnitUuid = mediaReq.Uuid;
                        BaseUnit unitObj = m_DataCenter.GetChannel(nUnitUuid);
                        if (unitObj != null)
                        {
                            nUnitParentUuid = unitObj.ParentUuid;
                        }
                        strLogDescription += GetTimeRangeText(mediaReq);
                        strLogName = "DEVICE";
                    }
                    break;

                case REQ_TYPE.REQ_BACKUP_STOP:
                    {
                        // Backup stop follows the same checks and fields as backup start, with
                        // only the log type changed.
                        Control.MediaReq mediaReq = (Control.MediaReq)ReqObj.m_lstData[0];
                        if (mediaReq.m_nStreamType != STREAM_TYPE.STREAM_BACKUP)
                        {
                            return (int)ERROR_CODE.ERR_INVALID_REQUEST;
                        }

                        nLogType = LOG_TYPE.DEVICE_BACKUP_STOP;
                        nUnitUuid = mediaReq.Uuid;
                        BaseUnit unitObj = m_DataCenter.GetChannel(nUnitUuid);
                        if (unitObj != null)
                        {
                            nUnitParentUuid = unitObj.ParentUuid;
                        }
                        strLogDescription += GetTimeRangeText(mediaReq);
                        strLogName = "DEVICE";
                    }
                    break;

                case REQ_TYPE.REQ_X_LOGWRITE:
                    {
                        // A ready-made Log from the payload is sent unchanged, skipping the common
                        // field filling below.
                        logObj = (Control.Log)ReqObj.m_lstData[0];

                        RequestObj req = new RequestObj(REQ_TYPE.REQ_X_LOGWRITE);
                        req.m_nSeqID = GetNextSeqID();
                        req.m_lstData.Add(logObj);
                        return RequestEx(ref req, MAN_TYPE.MAN_LOG);
                    }

                // This command writes a log with type 0, empty Uuids, an empty name and an empty
                // description; only the result code and user name are filled.
                case REQ_TYPE.REQ_X_MAP_EVENT_LOG_EX:
                    break;

                default:
                    return (int)ERROR_CODE.ERR_INVALID_REQUEST;
            }

            logObj.m_nType = nLogType;
            logObj.Uuid = nUnitUuid;
            logObj.ParentUuid = nUnitParentUuid;
            // The request's result code is copied, so a failed operation is logged together with
            // its code.
            logObj.m_nResCode = ReqObj.m_nResCode;
            logObj.m_strName = strLogName;
            // The user name is taken from the channel stored under the user's Uuid, or left empty
            // when none is found.
            BaseUnit userObj = m_DataCenter.GetChannel(m_DataCenter.UserUuid);
            logObj.m_strUser = userObj != null ? userObj.Name : "";
            logObj.m_strDescription = strLogDescription;

            RequestObj cmd = new RequestObj(REQ_TYPE.REQ_X_LOGWRITE);
            cmd.m_nSeqID = GetNextSeqID();
            cmd.m_lstData.Add(logObj);
            return RequestEx(ref cmd, MAN_TYPE.MAN_LOG);
        }

        /// <summary>
        /// Formats each time range as a start date and time followed by the end time only, with the
        /// year padded to four digits and the other fields to two. Ranges are joined with no
        /// separator, and an empty list gives an empty string.
        /// </summary>
        private static string GetTimeRangeText(Control.MediaReq mediaReq)
        {
            StringBuilder sbText = new StringBuilder();
            for (int i = 0; i < mediaReq.m_lstTime.Count; i++)
            {
                var time = mediaReq.m_lstTime[i];
                sbText.AppendFormat("{0:d04}-{1:d02}-{2:d02} {3:d02}:{4:d02}:{5:d02} ~ {6:d02}:{7:d02}:{8:d02}",
                    time.m_tStart.wYear, time.m_tStart.wMonth, time.m_tStart.wDay,
                    time.m_tStart.wHour, time.m_tStart.wMinute, time.m_tStart.wSecond,
                    time.m_tEnd.wHour, time.m_tEnd.wMinute, time.m_tEnd.wSecond);
            }
            return sbText.ToString();
        }

        /// <summary>
        /// Returns 0 instead of throwing while the data center or its system info is not loaded.
        /// </summary>
        public int nAutoLock
        {
            get
            {
                if (m_DataCenter != null && m_DataCenter.SysInfo != null)
		        {
			        return m_DataCenter.SysInfo.m_nAutoLock;
		        }
        		
		        return 0;
            }
        }

        /// <summary>
        /// Falls back to 0 under the same conditions as nAutoLock.
        /// </summary>
        public int nAutoLockType
        {
            get
            {
                if (m_DataCenter != null && m_DataCenter.SysInfo != null)
                {
                    return m_DataCenter.SysInfo.m_nAutoLockType;
                }
                return 0;
            }
            
        }

        private delegate int del_Req_UIlock(RequestObj ReqObj);
        private delegate int del_Req_LogOut(RequestObj ReqObj);

        //Fire Handler
        public event Dele_Close Fire_Close
        {
            // Handlers are combined into the backing delegate field, which holds the whole
            // subscriber list; the two events below work the same way with their own fields.
            add { m_deleClose += value; }
            remove { m_deleClose -= value; }
        }

        public event Dele_CreateViewMan  Fire_CreateViewMan
        {
            add { m_deleCreateViewMan += value; }
            remove { m_deleCreateViewMan -= value; }
        }

        public event Dele_updateMousetick  Fire_UpdateMouseTick
        {
            add { m_deleUpdateMousetick += value; }
            remove { m_deleUpdateMousetick -= value; }
        }
    }
}
