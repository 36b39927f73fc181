using System;
using System.Collections.Generic;
using System.Drawing;

using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.SVM;
using XTile;

namespace DllVmdViewMan
{
    /// <summary>
    /// The wall controller's commands as the agent (015 ControlSession) hands them on: each is
    /// applied to the addressed monitor's VmdViewForm through its XScreen, and the commands the
    /// agent queued (cameras, layouts, multi-screen steps) are answered with the result
    /// (REQ_SVM_VMD_CHG_CAM_RESULT, matched by the agent to its request).
    /// </summary>
    public partial class VmdViewMan
    {
        /// <summary>The events of the controller's commands (015 ControlSession).</summary>
        private static readonly EVENT_TYPE[] s_arrViewerEvent =
        {
            EVENT_TYPE.CONTROL_CAMERAS, EVENT_TYPE.CONTROL_TRIPWIRE, EVENT_TYPE.VIEWER_MONITOR, EVENT_TYPE.VIEWER_LAYOUT,
            EVENT_TYPE.VIEWER_VMD_MONITOR, EVENT_TYPE.VIEWER_VMD_OPTION, EVENT_TYPE.VIEWER_VMD_SUB_TILE, EVENT_TYPE.VIEWER_VMD_MERGE,
            EVENT_TYPE.VIEWER_PLAYBACK, EVENT_TYPE.VIEWER_VMD_PALYBACK_DISPLAY, EVENT_TYPE.VIEWER_VMD_PLAYBACK_CONTROL
        };

        /// <summary>Applies a viewer event on the form's thread; other events are left alone.</summary>
        private int ApplyViewerEvent(EventObj EvtObj)
        {
            if (Array.IndexOf(s_arrViewerEvent, EvtObj.m_nCommand) < 0)
                return 0;
            if (InvokeRequired)
                return (int)Invoke(new Func<EventObj, int>(ApplyViewerEvent), EvtObj);

            switch (EvtObj.m_nCommand)
            {
                case EVENT_TYPE.CONTROL_CAMERAS:
                case EVENT_TYPE.CONTROL_TRIPWIRE:
                    foreach (CameraItem item in EvtObj.m_lstData.FindAll(obj => obj is CameraItem))
                        AnswerController(item, EvtObj.m_nParam, ShowCamera(item, STREAM_TYPE.LIVE));
                    return 0;

                case EVENT_TYPE.VIEWER_MONITOR:
                    return Evt_ViewerMonitor(EvtObj);

                case EVENT_TYPE.VIEWER_LAYOUT:
                    foreach (MonitorLayoutInfo info in EvtObj.m_lstData.FindAll(obj => obj is MonitorLayoutInfo))
                        ApplyLayout(info);
                    return 0;

                case EVENT_TYPE.VIEWER_VMD_MONITOR:
                    foreach (VmdViewerOsdInfo osd in EvtObj.m_lstData.FindAll(obj => obj is VmdViewerOsdInfo))
                        ApplyOsd(osd);
                    return 0;

                case EVENT_TYPE.VIEWER_VMD_OPTION:
                    foreach (VmdOption option in EvtObj.m_lstData.FindAll(obj => obj is VmdOption))
                        foreach (VmdViewForm form in m_lstViewForm)
                            ApplyOption(form, option);
                    return 0;

                case EVENT_TYPE.VIEWER_VMD_SUB_TILE:
                    foreach (VmdViewerFullScreenInfo info in EvtObj.m_lstData.FindAll(obj => obj is VmdViewerFullScreenInfo))
                        SetTileFullScreen(info);
                    return 0;

                case EVENT_TYPE.VIEWER_VMD_MERGE:
                    foreach (VmdMergeInfo info in EvtObj.m_lstData.FindAll(obj => obj is VmdMergeInfo))
                        Merge(info);
                    return 0;

                case EVENT_TYPE.VIEWER_PLAYBACK:
                    foreach (CameraItem item in EvtObj.m_lstData.FindAll(obj => obj is CameraItem))
                        ShowCamera(item, STREAM_TYPE.PLAYBACK);
                    return 0;

                case EVENT_TYPE.VIEWER_VMD_PALYBACK_DISPLAY:
                case EVENT_TYPE.VIEWER_VMD_PLAYBACK_CONTROL:
                    foreach (VmdPlaybackDisplayInfo info in EvtObj.m_lstData.FindAll(obj => obj is VmdPlaybackDisplayInfo))
                        ControlPlayback(info);
                    return 0;
            }
            return 0;
        }

        /// <summary>The controller counts the monitors from 1 (0 is no monitor); the forms from 0.</summary>
        private VmdViewForm GetViewForm(uint nMonitorIndex)
        {
            return m_lstViewForm.Find(form => form.MonitorIndex + 1 == nMonitorIndex);
        }

        /// <summary>The controller's layout commands (VIEWER_MONITOR), each answered once.</summary>
        private int Evt_ViewerMonitor(EventObj EvtObj)
        {
            RES_CODE nResult = RES_CODE.SUCCESS;
            BaseObj answered = null;

            foreach (BaseObj obj in EvtObj.m_lstData)
            {
                // the agent hands on every entry of the packet's fixed array: one of monitor 0 is no entry
                if (MonitorIndexOf(obj) == 0)
                    continue;

                RES_CODE nRes = RES_CODE.ERR_WRONG_PARAM;
                if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.CONTROL_LAYOUT && obj is MonitorLayoutInfo)
                    nRes = ApplyLayout((MonitorLayoutInfo)obj);
                else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.VMD_CHANGE_CUSTOM_LAYOUT && obj is MonitorLayoutInfoEx)
                    nRes = ApplyCustomLayout((MonitorLayoutInfoEx)obj);
                else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.VMD_CHANGE_MULTISCREEN_STEP && obj is CSvmPattern)
                    nRes = ApplyPattern((CSvmPattern)obj);
                else
                    continue;

                if (answered == null)
                    answered = obj;
                if (nRes != RES_CODE.SUCCESS)
                    nResult = nRes;
            }

            // a command of no entry at all is a wrong one
            if (answered == null && EvtObj.m_lstData.Count > 0)
            {
                answered = EvtObj.m_lstData[0];
                nResult = RES_CODE.ERR_WRONG_PARAM;
            }
            if (answered != null)
                AnswerController(answered, EvtObj.m_nParam, nResult);
            return (int)nResult;
        }

        /// <summary>The monitor an entry of a layout command names (counted from 1; 0 is no monitor).</summary>
        private static uint MonitorIndexOf(BaseObj obj)
        {
            if (obj is MonitorLayoutInfo)
                return ((MonitorLayoutInfo)obj).m_nMonitorIndex;
            if (obj is MonitorLayoutInfoEx)
                return ((MonitorLayoutInfoEx)obj).m_nMonitorIndex;
            CSvmPattern pattern = obj as CSvmPattern;
            return pattern != null ? pattern.nSMIdx : 0;
        }

        /// <summary>Hands the result of a queued command back to the agent, which answers the controller.</summary>
        private void AnswerController(BaseObj item, int nReqSeqID, RES_CODE nResult)
        {
            RequestObj ReqObj = new RequestObj(REQ_TYPE.REQ_SVM_VMD_CHG_CAM_RESULT);
            ReqObj.m_nParam = nReqSeqID;
            ReqObj.m_nResCode = nResult;
            ReqObj.m_lstData.Add(item);
            RequestToSystem(ref ReqObj);
        }

        /// <summary>Opens the camera on the tile of the given index, through the media request the tiles make.</summary>
        private RES_CODE ShowCamera(CameraItem item, STREAM_TYPE nStreamType)
        {
            VmdViewForm form = GetViewForm(item.m_nMonitorIndex);
            if (form == null)
                return RES_CODE.ERR_WRONG_PARAM;

            MediaReq medReq = new MediaReq();
            medReq.Uuid = item.m_CameraUuid;
            medReq.ParentUuid = item.m_DeviceUuid;
            medReq.m_nStreamType = nStreamType;
            medReq.m_nMediaID = item.m_nPlaybackMediaID;
            List<MediaReq> lstMedReq = new List<MediaReq> { medReq };

            int nRet = form.m_xScreen.MediaOpen_FromTileID(item.m_nTileIndex, ref lstMedReq, true);
            return (nRet == 0 || nRet == (int)RES_CODE.OK_MEDIA_DO_NOT_RETRY) ? RES_CODE.SUCCESS : (RES_CODE)nRet;
        }

        /// <summary>A layout kept in the data center (the SM's, loaded at login) on the monitor.</summary>
        private RES_CODE ApplyLayout(MonitorLayoutInfo info)
        {
            VmdViewForm form = GetViewForm(info.m_nMonitorIndex);
            Layout layout = DataCenter.GetInstance().GetConfig(info.m_nMonitorItemUUID) as Layout;
            if (form == null || layout == null)
                return RES_CODE.ERR_WRONG_PARAM;

            form.m_xScreen.SetLayout(layout);
            return RES_CODE.SUCCESS;
        }

        /// <summary>The controller's own layout: the pattern, then each camera on the tile of its place.</summary>
        private RES_CODE ApplyCustomLayout(MonitorLayoutInfoEx info)
        {
            VmdViewForm form = GetViewForm(info.m_nMonitorIndex);
            if (form == null)
                return RES_CODE.ERR_WRONG_PARAM;

            form.m_xScreen.MediaClose_AllTiles();
            form.m_xScreen.SetLayoutPattern(info.m_nPattern);

            RES_CODE nResult = RES_CODE.SUCCESS;
            for (int i = 0; info.m_arrCamUuid != null && i < info.m_arrCamUuid.Length; i++)
            {
                if (info.m_arrCamUuid[i] == Guid.Empty)
                    continue;

                CameraItem item = new CameraItem();
                item.m_nMonitorIndex = info.m_nMonitorIndex;
                item.m_nTileIndex = (uint)i;
                item.m_CameraUuid = info.m_arrCamUuid[i];
                BaseUnit camera = DataCenter.GetInstance().GetChannel(item.m_CameraUuid);
                if (camera != null)
                    item.m_DeviceUuid = camera.ParentUuid;

                RES_CODE nRes = ShowCamera(item, STREAM_TYPE.LIVE);
                if (nRes != RES_CODE.SUCCESS)
                    nResult = nRes;
            }
            return nResult;
        }

        /// <summary>A multi-screen step: the monitor's tiles laid out in the pattern.</summary>
        private RES_CODE ApplyPattern(CSvmPattern pattern)
        {
            VmdViewForm form = GetViewForm(pattern.nSMIdx);
            if (form == null)
                return RES_CODE.ERR_WRONG_PARAM;

            form.m_xScreen.SetLayoutPattern(pattern.nPattern);
            return RES_CODE.SUCCESS;
        }

        /// <summary>The monitor's OSD: what the tiles show, the date and time formats, their sizes.</summary>
        private void ApplyOsd(VmdViewerOsdInfo osd)
        {
            VmdViewForm form = GetViewForm(osd.m_nVmdMonitorIndex);
            if (form == null)
                return;

            XParams param = form.m_xScreen.Params;
            form.m_xScreen.SetParam(osd.m_nDisplayOSD, osd.m_nDateFormat, osd.m_nTimeFormat, osd.m_bViewCamName2,
                param.bKeepAspectRatio, param.nEventSingleMode, param.nLowProfileTileNum, param.nFullDecTileNum,
                param.nDeblockingTileNum, param.nBufferingSec, param.bUserDigitalSigniture);
            form.m_xScreen.SetOSD_AllTiles(osd.m_bOsdEnable);
            form.m_xScreen.SetIVEnable(osd.m_bIVRuleEnable);
            if (osd.m_nOSD_TextSize > 0 && osd.m_nOSD_IconSize > 0)
                form.m_xScreen.SetOSD_Size((int)osd.m_nOSD_TextSize, (int)osd.m_nOSD_IconSize);
            form.m_xScreen.SetMapTileSize((int)osd.m_nMapTileSize);
        }

        /// <summary>
        /// The VMD's decoding options on a screen: tiles past the low-resolution count take the low
        /// profile, tiles past the I-frame count decode I-frames only (the rest fully), and the
        /// buffering time.
        /// </summary>
        private void ApplyOption(VmdViewForm form, VmdOption option)
        {
            XParams param = form.m_xScreen.Params;
            form.m_xScreen.SetParam(param.nDisplayOSD, param.nDateFormat, param.nTimeFormat, param.bViewCamName2,
                param.bKeepAspectRatio, param.nEventSingleMode, (int)option.m_nLowResolutionCount, (int)option.m_nIFrameCount,
                param.nDeblockingTileNum, (int)option.m_nBufferingDuration, param.bUserDigitalSigniture);
        }

        /// <summary>A tile of the monitor shown over all of it, or back in its place.</summary>
        private void SetTileFullScreen(VmdViewerFullScreenInfo info)
        {
            VmdViewForm form = GetViewForm(info.m_nVmdMonitorIndex);
            if (form == null)
                return;

            form.m_xScreen.SelectTileWithTileIndex((int)info.m_nTileIndex);
            BaseTile tile = form.m_xScreen.GetSelectedTile();
            if (tile != null)
                form.m_xScreen.SetTileFullScreen(tile.nTileID, info.m_bFullScreen, info.m_bFullScreenMediaClose);
        }

        /// <summary>
        /// Monitors merged into one picture: the screen is laid out over ratio-times the monitor's
        /// size and the monitor shows its cell (row, column) of it.
        /// </summary>
        private void Merge(VmdMergeInfo info)
        {
            VmdViewForm form = GetViewForm(info.nMonitorIndex);
            if (form == null)
                return;

            int nWidth = form.ClientSize.Width, nHeight = form.ClientSize.Height;
            int nWidthRatio = (int)Math.Max(1, info.nWidthResizeRatio), nHeightRatio = (int)Math.Max(1, info.nHeightResizeRatio);
            form.m_xScreen.SetFullRect(new Rectangle(0, 0, nWidth * nWidthRatio, nHeight * nHeightRatio));
            form.m_xScreen.SetDispRect(new Rectangle((int)info.nColumn * nWidth, (int)info.nRow * nHeight, nWidth, nHeight));
        }

        /// <summary>The playback on a tile moved to the time given, or played, paused, stepped as the controller says.</summary>
        private void ControlPlayback(VmdPlaybackDisplayInfo info)
        {
            VmdViewForm form = GetViewForm((uint)info.nMonitorIndex);
            if (form == null)
                return;

            structTimeStart t = info.timeList.timeStart;
            SYSTEM_TIME tStart = new SYSTEM_TIME(t.year, t.month, t.day, t.hour, t.minute, t.second, t.dst);

            form.m_xScreen.SelectTileWithTileIndex(info.nTileIndex);
            VmdPlaybackControlInfo control = info as VmdPlaybackControlInfo;
            if (control != null)
                form.m_xScreen.MediaControl_SelectedTile(control.nControl, control.nSpeed, tStart);
            else
                form.m_xScreen.MediaControl_SelectedTile(MEDIA_CONTROL.SEEK, 0, tStart);
        }
    }
}
