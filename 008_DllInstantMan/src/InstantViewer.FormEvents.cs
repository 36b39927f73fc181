/*
 * Runs the instant viewer form's UI events. It fills the event-type label from a log, paints the
 * header and the two framed panels, and swaps the header background when the window gains or loses
 * activation. It switches the shown camera from the combo box, sends the operator's confirmation
 * of the event, lays out the panels after a resize, reports the final size when the form closes,
 * and then releases its controls in Dispose. The resize path needs an order: SetInitSize or the
 * previous resize stores m_nInitHeight, ChangeUISize shifts panels by the difference from it, and
 * FormBody_SizeChanged then stores the new size for the next resize.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using XScreenCtrl;
using CommonLib;
using LogLib;
using CommonCustomControlLib;
using CommonLib.IManager;
using System.Security.Cryptography;
using CommonLib.Control;
using CommonLib.Channels;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using CustomDatePicker;
using CommonMenuControlLib;
using System.Runtime.InteropServices;
using CommonMessageForms;
using ReportLib;
using System.Windows.Forms.Integration;
using LOG_TYPE = CommonLib.LOG_TYPE;
using EventInfo = CommonLib.Control.EventInfo;

namespace DllInstantMan
{
    public partial class InstantViewer : CustomForm
    {
        /// <summary>
        /// Builds the label text as the localized prefix, a colon and an event name. The fixed
        /// event types in the chain below use language strings or literals. Any other type is
        /// looked up in the event table. SetAdditionalEvtTypeText always runs afterwards, whichever
        /// branch was taken.
        /// </summary>
        public void SetEventTypeText(Log log)
        {
            if (log.m_nType == LOG_TYPE.B_EVT_MOTION_DETECTION)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strMotion);
            else if (log.m_nType == LOG_TYPE.B_EVT_PASSING)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strPassing);
            else if (log.m_nType == LOG_TYPE.B_EVT_ENTERING)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strEntering);
            else if (log.m_nType == LOG_TYPE.B_EVT_EXITING)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strExiting);
            else if (log.m_nType == LOG_TYPE.B_EVT_APPEARING_DISAPPEARING)
                m_lbEvtType.Text = string.Format("{0} : {1}/{2}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strAppearing, m_InstantLanguage.strDisAppearing);
            else if (log.m_nType == LOG_TYPE.B_EVT_SCENE_CHANGE_DETECTION)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strSceneChange);
            else if (log.m_nType == LOG_TYPE.B_EVT_TRACKING)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strTracking);
            else if (log.m_nType == LOG_TYPE.B_EVT_FACE_DETECTION)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strFaceDectect);
            else if (log.m_nType == LOG_TYPE.B_EVT_ILLEGAL_PARKING)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strIllegalParking);
            else if (log.m_nType == LOG_TYPE.B_EVT_CROWDING)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strCrowding);
            else if (log.m_nType == LOG_TYPE.B_EVT_WRONGWAY_DETECTION)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strWrongWay);
            else if (log.m_nType == LOG_TYPE.B_EVT_VIDEO_LOSS)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strVideoLoss);
            else if (log.m_nType == LOG_TYPE.B_EVT_DIGITALINPUT)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strIvDtect);
            else if (log.m_nType == LOG_TYPE.B_EVT_AUDIO_DETECTION)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strAudioDetection);
            else if (log.m_nType == LOG_TYPE.U_EVT_SENSOR) // sensor log
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strSensor);
            else if (log.m_nType == LOG_TYPE.M_CON_DEVICE_DISCONNECT)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, m_InstantLanguage.strDeviceDisConnect);
            else if (log.m_nType == LOG_TYPE.S_WATCHDOG_RAID_ERROR)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, "RAID ERROR");
            else if (log.m_nType == LOG_TYPE.S_WATCHDOG_RAID_REBUILD)
                m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, "RAID REBUILD");
            else if (log.m_nType == LOG_TYPE.P_EVT_PoS)
                m_lbEvtType.Text = string.Format("{0} : ", m_InstantLanguage.strlbEvtType);
            else
            {
                // Types not in the chain above are resolved through the event table by log type;
                // the entry's name becomes the label text.
                EventInfo info = m_DataCenter.EvtTable.Get(log.m_nType);

                // When the table has no entry for the type, the label keeps whatever text it had
                // before this call.
                if (info != null)
                {
                    // Extended licence-plate units are not shown under their own entry name; the
                    // label borrows the name of the P_EVT_LICENSE_PLATE_RECOGNITION entry, looked
                    // up through DataCenter.GetInstance().
                    if (info.m_nUnitType == UNIT_TYPE.EVENT_LICENSE_PLATE_RECOGNITION_EX)
                    {
                        m_lbEvtType.Text = string.Format("{0} : {1}",
                        m_InstantLanguage.strlbEvtType, DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.P_EVT_LICENSE_PLATE_RECOGNITION).m_strName);
                    }
                    else
                    {
                        m_lbEvtType.Text = string.Format("{0} : {1}", m_InstantLanguage.strlbEvtType, info.m_strName);
                    }
                }
            }

            SetAdditionalEvtTypeText(log);

        }

        private void FormHeader_Paint(object sender, PaintEventArgs e)
        {
            // A new bold 12-pixel font is built on every paint from the common default family and
            // released at the end of the handler.
            Font font = new Font(CommUtil.GetDefaultFont(), 12, FontStyle.Bold, GraphicsUnit.Pixel);
            // The title colour depends on two flags: with bGOPProject set, red when m_bOFS is true
            // and green otherwise; without it, white.
            if (bGOPProject)
            {
                if (m_bOFS)
                    e.Graphics.DrawString(strTile, font, Brushes.Red, new PointF(16, 10));
                else e.Graphics.DrawString(strTile, font, Brushes.Green, new PointF(16, 10));
            }
            else e.Graphics.DrawString(strTile, font, Brushes.White, new PointF(16, 10));
            // Font wraps a GDI handle, so it is disposed here rather than left for the finalizer
            // on every repaint.
            font.Dispose();
        }

        /// <summary>
        /// Watches activation messages before default handling so the header background shows
        /// whether this window is active.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == CommonClass.WM_ACTIVATE)
            {
                Control control;

                // A WM_ACTIVATE WParam of zero means this window is being deactivated; LParam then
                // holds the handle of the window that is taking activation.
                if (m.WParam.ToInt32() == 0)
                {
                    // 선택되어지지 않았을 시 메시지 핸들러.
                    control = Control.FromChildHandle(m.LParam);
                    // Deactivation only dims the header when that window maps to a control and its
                    // name is not "frmList"; when it maps to no control, the background is left as
                    // it was.
                    if (control != null && control.Name != "frmList")
                    {
                        FormHeader.BackgroundImage = (Image)Resource.popup_window_bg_disactive;
                    }

                }
                else
                {
                    // 선택되어진 시 메시지 핸들러
                    FormHeader.BackgroundImage = (Image)Resource.popup_window_bg_active;
                }

                // The header is repainted after either branch, so the new background and the title
                // drawn by FormHeader_Paint show at once.
                FormHeader.Invalidate();
            }
            else if (m.Msg == Win32API.WM_ACTIVATEAPP)
            {
                // WM_ACTIVATEAPP with a zero WParam means the whole application lost focus, so the
                // header is dimmed without checking which window gained it. Reactivation of the
                // app changes nothing here; WM_ACTIVATE restores the active image.
                if (m.WParam == IntPtr.Zero)
                {
                    // 선택되어지지 않았을 시 메시지 핸들러.
                    FormHeader.BackgroundImage = (Image)Resource.popup_window_bg_disactive;
                }

                FormHeader.Invalidate();
            }

            // Default processing still runs for every message, including the two handled above.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Switches the selected tile to the camera chosen in the combo box, with m_ListAlaramCam
        /// holding the camera IDs in the same order as the combo items.
        /// </summary>
        private void m_cbCamera_SelectionChanged(object sender, EventArgs e)
        {
            if (m_ListAlaramCam.Count != 0)
            {
                // SelectedIndex can be -1 or past the list when the combo box and the camera list
                // fall out of step, so the index is checked against both ends of the list before
                // indexing.
                if (m_cbCamera.SelectedIndex >= 0 && m_ListAlaramCam.Count > m_cbCamera.SelectedIndex)
                {
                    // The selected tile tells which camera is shown now; with no tile selected the
                    // handler stops and nothing is closed or requested.
                    TileStatus scr = m_InsXScreen.GetSelectedTileStatus();

                    if (scr == null)
                        return;

                    Guid reqScrCamID = scr.m_CamUuid;

                    // While bExportClose is set, every tile's media is closed and export mode is
                    // cleared before switching. The short sleep gives the close time to take
                    // effect before a new stream is requested.
                    if (bExportClose)
                    {
                        m_InsXScreen.SetSelecteTilePlaybackActivate(false);
                        m_InsXScreen.MediaClose_AllTiles(false);
                        Thread.Sleep(100);
                        m_CurInsPopUpInfo.bVideoExport = false;
                    }

                    // Nothing is requested when the chosen camera is already in the tile, or when
                    // the tile has no camera (Guid.Empty).
                    if (m_ListAlaramCam[m_cbCamera.SelectedIndex] != reqScrCamID && reqScrCamID != Guid.Empty)
                    {
                        // In playback mode the switch goes through authority requests. The new
                        // camera is requested with true and, when that returns -1, its recording
                        // calendar is searched; the old camera is then requested with false.
                        if (m_CurInsPopUpInfo.bPlayBack)
                        {
                            Guid camId = m_ListAlaramCam[m_cbCamera.SelectedIndex];

                            m_CurInsPopUpInfo.m_nPlayBackUID = camId;

                            int nRequest = Request_Authority(Del_Request, GetParentUID(camId), camId, true);

                            if (nRequest == -1)
                                Request_SearchCalendar(camId);

                            nRequest = Request_Authority(Del_Request, GetParentUID(reqScrCamID), reqScrCamID, false);
                            // 해당하는 권한을 종료..(카메라의 원권한)
                        }
                        else
                        {
                            // In live mode the new camera becomes the playback UID and is started
                            // directly as a one-element list.
                            Guid camId = m_ListAlaramCam[m_cbCamera.SelectedIndex];

                            m_CurInsPopUpInfo.m_nPlayBackUID = camId;

                            Start(new List<Guid>(new Guid[] { m_ListAlaramCam[m_cbCamera.SelectedIndex] }));
                        }
                    }
                    // The flag is set back to true at the end of every valid selection, so
                    // skipping the media teardown above lasts for one change at most.
                    bExportClose = true;
                }
            }
        }


        /// <summary>
        /// Draws a three-slice frame: a one-pixel left edge from image 0, image 1 stretched across
        /// the middle, and a one-pixel right edge from image 2.
        /// </summary>
        private void m_EvtInfoBox_Paint(object sender, PaintEventArgs e)
        {

            e.Graphics.DrawImage(InstantPlayerPlayBoxImageset[0], 0, 0, 1, m_EvtInfoBox.Height);
            e.Graphics.DrawImage(InstantPlayerPlayBoxImageset[1], 1, 0, m_EvtInfoBox.Width - 2, m_EvtInfoBox.Height);

            // The info-box image is stretched over the same middle strip, from its full source
            // rectangle into a box of width minus 2 starting at x = 1, so it covers the plain
            // middle slice.
            InsCommonLib.DrawImage(e.Graphics, InstantPlayerInfoBoxImageset[1],
                1, 0, m_EvtInfoBox.Width - 2, m_EvtInfoBox.Height,
                0, 0, InstantPlayerInfoBoxImageset[1].Width, InstantPlayerInfoBoxImageset[1].Height);

            e.Graphics.DrawImage(InstantPlayerPlayBoxImageset[2], m_EvtInfoBox.Width - 1, 0, 1, m_EvtInfoBox.Height);

        }

        /// <summary>
        /// Same three-slice frame as the event info box. The middle overlay here is the play-box
        /// middle image again, drawn through InsCommonLib.DrawImage.
        /// </summary>
        private void m_MessagePanel_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(InstantPlayerPlayBoxImageset[0], 0, 0, 1, m_MessagePanel.Height);
            e.Graphics.DrawImage(InstantPlayerPlayBoxImageset[1], 1, 0, m_MessagePanel.Width - 2, m_MessagePanel.Height);

            InsCommonLib.DrawImage(e.Graphics, InstantPlayerPlayBoxImageset[1],
                1, 0, m_MessagePanel.Width - 2, m_MessagePanel.Height,
                0, 0, InstantPlayerPlayBoxImageset[1].Width, InstantPlayerPlayBoxImageset[1].Height);

            e.Graphics.DrawImage(InstantPlayerPlayBoxImageset[2], m_MessagePanel.Width - 1, 0, 1, m_MessagePanel.Height);


        }

        private void FormHeader_MouseUp(object sender, MouseEventArgs e)
        {
            // m_bSelected is true only while a mouse button is held down on the header; releasing
            // it clears the flag.
            m_bSelected = false;
        }

        private void FormHeader_MouseDown(object sender, MouseEventArgs e)
        {
            m_bSelected = true;
        }

        /// <summary>
        /// Reports the closing window's screen, position slot, camera, mode and size to the
        /// subscriber of m_CloseEvent. The work is done under m_CloseLocker, so it never overlaps
        /// with other code that takes the same lock.
        /// </summary>
        private void InstantViewer_FormClosed(object sender, FormClosedEventArgs e)
        {
            lock (m_CloseLocker)
            {
                if (m_CloseEvent != null)
                {
                    CloseInfo info = new CloseInfo();

                    info.xsreenid = m_InsXScreen.nScreenID;
                    info.order = Order;
                    info.LocationIndex = LocationIndex;
                    info.nUID = m_CurInsPopUpInfo.m_nPlayBackUID;
                    info.xsreenid = m_InsXScreen.nScreenID;
                    info.bPlayBack = m_CurInsPopUpInfo.bPlayBack;
                    // The width reported depends on the current log's event type. With no log or
                    // no table entry, the form's full size is used.
                    if (m_CurrentLog != null)
                    {
                        EventInfo data = m_DataCenter.EvtTable.Get(m_CurrentLog.m_nType);

                        if (data != null)
                        {
                            // For licence-plate and EPOS event units the reported width is 200
                            // less than the form's; for example, a 1000-pixel-wide form reports
                            // 800.
                            if (data.m_nUnitType == UNIT_TYPE.EVENT_LICENSE_PLATE_RECOGNITION || data.m_nUnitType == UNIT_TYPE.EVENT_EPOS)
                                info.Width = this.Width - 200;
                            else
                                info.Width = this.Width;

                            info.Height = this.Height;
                        }
                        else
                        {
                            info.Width = this.Width;
                            info.Height = this.Height;
                        }
                    }
                    else
                    {
                        info.Width = this.Width;
                        info.Height = this.Height;
                    }

                    // The subscriber is called while the lock is still held, with the original
                    // close arguments passed through.
                    m_CloseEvent.Invoke(info, e);
                }
            }
        }

        /// <summary>
        /// Confirms the current event. It marks the log confirmed, attaches the chosen keyword and
        /// the typed message, sends a confirm request, and then closes the form.
        /// </summary>
        private void m_btConfirm_BtnClick(object sender, EventArgs e)
        {
            // 발생한 이벤트에 대한 확인처리 Request.!!
            bMediaClose = true;

            // confimrid keeps the ID of the log being confirmed, taken before the log's fields are
            // changed below.
            confimrid = CurrentLog.Uuid;

            CurrentLog.Copy();

            CurrentLog.m_nStatus = CommonLib.CONFIRM_STATUS.M_CONF;
            // The keyword text is taken from the combo label as displayed; the numeric keyword is
            // chosen below.
            CurrentLog.m_strKeyword = m_cbConfirmMsgKind.lblText.Text;

            // When the system defines confirm types, the numeric keyword is found by matching the
            // selected item's text to a dictionary value. If several values match, the last one
            // wins. With no match or no selection, m_nKeyword keeps its prior value.
            if (m_DataCenter.SysInfo.m_dicConfirmTypeItem != null && m_DataCenter.SysInfo.m_dicConfirmTypeItem.Count > 0)
            {
                if (m_cbConfirmMsgKind.SelectedIndex >= 0)
                {
                    string tempStr = m_cbConfirmMsgKind.GetItemText(m_cbConfirmMsgKind.SelectedIndex);
                    foreach (KeyValuePair<uint, string> item in m_DataCenter.SysInfo.m_dicConfirmTypeItem)
                    {
                        if (item.Value == tempStr)
                        {
                            CurrentLog.m_nKeyword = item.Key;
                        }
                    }
                }

                    
            }

            
            else if (m_cbConfirmMsgKind.SelectedIndex == 0)
                CurrentLog.m_nKeyword = (uint)IP_KEYWORD.FALSE_ALARM;
            else if (m_cbConfirmMsgKind.SelectedIndex == 1)
                CurrentLog.m_nKeyword = (uint)IP_KEYWORD.NEGECTING;
            else if (m_cbConfirmMsgKind.SelectedIndex == 2)
                CurrentLog.m_nKeyword = (uint)IP_KEYWORD.OTHER;

            CurrentLog.m_strDescription = m_txtComfirmMsg.Text;

            // The request carries the changed log as its only data item.
            RequestObj req = new RequestObj(REQ_TYPE.COM_REP_CONFIRM_EVENT_STATUS);

            req.m_lstData.Add(CurrentLog);

            // Both trace lines write the request time and the log's ID, UID and type to the debug
            // output so confirm requests can be followed.
            System.Diagnostics.Trace.WriteLine(string.Format("[REQUEST CONFIRM TIME] : {0}", System.DateTime.Now));
            System.Diagnostics.Trace.WriteLine(string.Format("Confrim [로그 ID] : {0} , UID : {1} , TYPE : {2}", CurrentLog.m_nLogID, CurrentLog.Uuid, CurrentLog.m_nType));


            // The request is passed by reference to the delegate that sends it; the form closes
            // right after, and FormClosed then reports it to the close subscriber.
            Del_Request(ref req);

            this.Close();


        }

        /// <summary>
        /// Returns the parent UUID of a channel, such as the device that holds a camera; Guid.Empty
        /// when the data center knows no channel for the UID. The camera switch passes this as the
        /// owner in its authority requests.
        /// </summary>
        public Guid GetParentUID(Guid nUID)
        {
            BaseUnit data = m_DataCenter.GetChannel(nUID);

            if (data != null)
                return data.ParentUuid;

            return Guid.Empty;
        }

        /// <summary>
        /// Lays out the screen, timeline, content panel and any side panel to fit the form body.
        /// The display is held first, so the video control is not redrawn while sizes change.
        /// </summary>
        public void ChangeUISize()
        {
            m_InsXScreen.HoldXScreenDisplay();

            // With the side event control, the minimum width grows by nTSControlWidth, and
            // m_MenuPanel sits right of the screen, spanning the screen plus timeline height.
            if (m_bCreateTSEventControl)
            {
                this.MinimumSize = new System.Drawing.Size(nMinimumWidth + nTSControlWidth, nMinimumHeight);

                // A non-zero m_nInitHeight makes the layout relative: the height change since the
                // last stored size is added to the screen, and the panels below it move down by
                // the same amount. For example, stored 600 and now 650 gives diff 50, so the
                // screen grows 50 pixels and the timeline and content panel shift 50 down.
                if (m_nInitHeight != 0)
                {
                    int diff = this.Height - m_nInitHeight;

                    // Update the screen and the height.
                    m_ScreenPanel.Size = new System.Drawing.Size(FormBody.Width - m_MenuPanel.Width - 13,
                        m_ScreenPanel.Size.Height + diff);

                    m_MenuPanel.SetBounds(m_ScreenPanel.Location.X + m_ScreenPanel.Width,
                        m_MenuPanel.Location.Y, m_MenuPanel.Width, m_ScreenPanel.Height + PlayerTimeLine.Height);

                    PlayerTimeLine.SetBounds(PlayerTimeLine.Location.X, PlayerTimeLine.Location.Y + diff,
                        m_InsXScreen.Size.Width, PlayerTimeLine.Size.Height);

                    m_ContentPanel.SetBounds(m_ContentPanel.Location.X, m_ContentPanel.Location.Y + diff,
                        FormBody.Width - 13, m_ContentPanel.Height);
                }
                else
                {
                    // With no stored height the layout is absolute: the screen takes the body
                    // height minus 283, the timeline sits directly below it, and the content panel
                    // sits below the timeline.
                    m_ScreenPanel.Size = new System.Drawing.Size(FormBody.Width - m_MenuPanel.Width - 13, FormBody.Height - 283);

                    PlayerTimeLine.SetBounds(PlayerTimeLine.Location.X, m_ScreenPanel.Location.Y + m_ScreenPanel.Height,
                        m_InsXScreen.Size.Width, PlayerTimeLine.Size.Height);

                    m_ContentPanel.SetBounds(m_ContentPanel.Location.X, PlayerTimeLine.Location.Y + PlayerTimeLine.Height,
                        FormBody.Width - 13, m_ContentPanel.Height);

                    m_MenuPanel.SetBounds(m_ScreenPanel.Location.X + m_ScreenPanel.Width,
                        m_MenuPanel.Location.Y, m_MenuPanel.Width, m_ScreenPanel.Height + PlayerTimeLine.Height);
                }
            }
            else if (m_bCreateEPosPanel)
            {
                this.MinimumSize = new System.Drawing.Size(nMinimumWidth + nEposControlWidth, nMinimumHeight);

                if (m_nInitHeight != 0)
                {
                    int diff = this.Height - m_nInitHeight;

                    // Update the screen and the height.
                    m_ScreenPanel.Size = new System.Drawing.Size(
                        FormBody.Width - m_ElementHostReceiptList.Width - 13,
                        m_ScreenPanel.Size.Height + diff);

                    m_ElementHostReceiptList.SetBounds(m_ScreenPanel.Location.X + m_ScreenPanel.Width,
                        m_ElementHostReceiptList.Location.Y,
                        m_ElementHostReceiptList.Width,
                        m_ScreenPanel.Height + PlayerTimeLine.Height);

                    PlayerTimeLine.SetBounds(PlayerTimeLine.Location.X,
                        PlayerTimeLine.Location.Y + diff,
                        m_InsXScreen.Size.Width, PlayerTimeLine.Size.Height);

                    m_ContentPanel.SetBounds(m_ContentPanel.Location.X,
                        m_ContentPanel.Location.Y + diff,
                        FormBody.Width - 13, m_ContentPanel.Height);
                }
                else
                {
                    // In this absolute branch the screen width is the body width minus the receipt
                    // list width only, with no further 13 subtracted.
                    m_ScreenPanel.Size = new System.Drawing.Size(FormBody.Width - m_ElementHostReceiptList.Width,
                        FormBody.Height - 283);

                    m_ElementHostReceiptList.SetBounds(m_ScreenPanel.Location.X + m_ScreenPanel.Width,
                        m_ElementHostReceiptList.Location.Y,
                        m_ElementHostReceiptList.Width,
                        m_ScreenPanel.Height + PlayerTimeLine.Height);

                    PlayerTimeLine.SetBounds(PlayerTimeLine.Location.X,
                        m_ScreenPanel.Location.Y + m_ScreenPanel.Height,
                        m_InsXScreen.Size.Width, PlayerTimeLine.Size.Height);

                    m_ContentPanel.SetBounds(m_ContentPanel.Location.X,
                        PlayerTimeLine.Location.Y + PlayerTimeLine.Height,
                        FormBody.Width - 13, m_ContentPanel.Height);
                }
            }
            else
            {
                this.MinimumSize = new System.Drawing.Size(nMinimumWidth, nMinimumHeight);

                if (m_nInitHeight != 0)
                {
                    int diff = this.Height - m_nInitHeight;

                    // Update the screen and the height.
                    m_ScreenPanel.SetBounds(m_ScreenPanel.Location.X, m_ScreenPanel.Location.Y, FormBody.Width - 13,
                        m_ScreenPanel.Size.Height + diff);

                    m_ContentPanel.SetBounds(m_ContentPanel.Location.X, m_ContentPanel.Location.Y + diff,
                        FormBody.Width - 13, m_ContentPanel.Height);

                    PlayerTimeLine.SetBounds(PlayerTimeLine.Location.X, PlayerTimeLine.Location.Y + diff,
                        m_InsXScreen.Size.Width, PlayerTimeLine.Size.Height);
                }
                else
                {
                    m_ScreenPanel.SetBounds(m_ScreenPanel.Location.X, m_ScreenPanel.Location.Y, FormBody.Width - 13,
                        FormBody.Height - 283);

                    PlayerTimeLine.SetBounds(PlayerTimeLine.Location.X, m_ScreenPanel.Location.Y + m_ScreenPanel.Height,
                        m_InsXScreen.Size.Width, PlayerTimeLine.Size.Height);

                    m_ContentPanel.SetBounds(m_ContentPanel.Location.X, PlayerTimeLine.Location.Y + PlayerTimeLine.Height,
                        FormBody.Width - 13, m_ContentPanel.Height);
                }
            }
        }

        /// <summary>
        /// Splits the info box into a left column and a right column. The time labels take half the
        /// width plus 35 and are right-aligned 5 pixels from the edge; the type, user and status
        /// labels get the rest minus 15. For example, a 400-pixel box gives 235-pixel time labels
        /// at x = 160 and 150-pixel labels on the left.
        /// </summary>
        public void LocateEventInfoText()
        {
            int nOffset = 35, nRightOffset = 15;
            int nwidthRate = m_EvtInfoBox.Width / 2 + nOffset;

            m_lbTime.Width = nwidthRate;
            m_lbConfirmTime.Width = nwidthRate;
            m_lbDeviceTime.Width = nwidthRate;
            m_lbEvtType.Width = m_EvtInfoBox.Width - m_lbTime.Width - nRightOffset;
            m_lbUserName.Width = m_EvtInfoBox.Width - m_lbDeviceTime.Width - nRightOffset;
            m_lbStatus.Width = m_EvtInfoBox.Width - m_lbConfirmTime.Width - nRightOffset;

            int nLocationX = m_EvtInfoBox.Width - m_lbTime.Width - 5;
            m_lbTime.Location = new Point(nLocationX, m_lbTime.Location.Y);
            m_lbConfirmTime.Location = new Point(nLocationX, m_lbConfirmTime.Location.Y);
            m_lbDeviceTime.Location = new Point(nLocationX, m_lbDeviceTime.Location.Y);
        }

        /// <summary>
        /// Stores the starting size only where it exceeds the current minimum size; a dimension at
        /// or below the minimum leaves its stored value as it was. ChangeUISize uses the stored
        /// height as the base for its first relative layout.
        /// </summary>
        public void SetInitSize(Size InitSize)
        {
            #region '@@@ 디폴트 Size 셋팅
            if (InitSize.Width > this.MinimumSize.Width)
                m_nInitWidth = InitSize.Width;

            if (InitSize.Height > this.MinimumSize.Height)
                m_nInitHeight = InitSize.Height;
            #endregion
        }

        /// <summary>
        /// Relayout runs only after creation is done and the screen control exists, so resize
        /// events fired while controls are still being built are ignored.
        /// </summary>
        private void FormBody_SizeChanged(object sender, EventArgs e)
        {
            if (m_InsXScreen != null)
            {
                if (bOnCreate)
                {
                    // A minimized window is skipped so its small size is neither laid out, stored
                    // as the next base height, nor saved to the config.
                    if (this.WindowState != FormWindowState.Minimized)
                    {
                        ChangeUISize();
                        LocateEventInfoText();

                        // The new size becomes the base for the next resize, so each later diff
                        // measures only that one change.
                        m_nInitWidth = this.Size.Width;
                        m_nInitHeight = this.Size.Height;

                        string strUISize = string.Format("{0}, {1}", this.Width, this.Height);
                        // The size is saved as "width, height" text, for example "800, 600", under
                        // section InstantViewer and key InstantViewerSize.
                        UI_INI_CONFIG.SetIniValue("InstantViewer", "InstantViewerSize", strUISize);

                        this.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer components and the base form, then disposes and nulls each control
        /// field that is still set. Fields that only hold images, lists or shared objects are
        /// cleared or set to null without being disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {

                components.Dispose();
            }
            base.Dispose(disposing);

            if (PrintInformationForm != null)
            {
                PrintInformationForm.Dispose();
                PrintInformationForm = null;
            }

            if (ZoomInBt != null)
            {
                ZoomInBt.Dispose();
                ZoomInBt = null;
            }

            if (ZoomOutBt != null)
            {
                ZoomOutBt.Dispose();
                ZoomOutBt = null;
            }

            if (ZoomBackToBasicBt != null)
            {
                ZoomBackToBasicBt.Dispose();
                ZoomBackToBasicBt = null;
            }

            if (m_btConfirm != null)
            {
                m_btConfirm.Dispose();
                m_btConfirm = null;
            }

            if (m_cbCamera != null)
            {
                m_cbCamera.Dispose();
                m_cbCamera = null;
            }

            if (m_cbConfirmMsgKind != null)
            {
                m_cbConfirmMsgKind.Dispose();
                m_cbConfirmMsgKind = null;
            }

            if (CommonLanguage != null)
            {
                CommonLanguage = null;
            }

            if (InstantPlayerInfoBoxImageset != null)
            {
                InstantPlayerInfoBoxImageset = null;
            }

            if (InstantPlayerPlayBoxImageset != null)
            {
                InstantPlayerPlayBoxImageset = null;
            }

            if (PropertyManager != null)
            {
                PropertyManager = null;
            }

            if (m_CurrentLog != null)
            {
                m_CurrentLog = null;
            }

            if (BackgroundImageSet != null)
            {
                BackgroundImageSet = null;
            }

            if (m_txtComfirmMsg != null)
            {
                m_txtComfirmMsg.Dispose();
                m_txtComfirmMsg = null;
            }



            if (m_ActionCamList != null)
            {
                m_ActionCamList.Clear();
                m_ActionCamList = null;
            }

            if (m_EvtInfoBox != null)
            {
                m_EvtInfoBox.Dispose();
                m_EvtInfoBox = null;
            }

            if (m_lbDeviceName != null)
            {
                m_lbDeviceName.Dispose();
                m_lbDeviceName = null;
            }

            if (m_lbConfirmTime != null)
            {
                m_lbConfirmTime.Dispose();
                m_lbConfirmTime = null;
            }

            if (m_MenuPanel != null)
            {
                m_MenuPanel.Dispose();
                m_MenuPanel = null;
            }

            if (m_lbConfirm != null)
            {
                m_lbConfirm.Dispose();
                m_lbConfirm = null;
            }

            if (m_lbStatus != null)
            {
                m_lbStatus.Dispose();
                m_lbStatus = null;
            }

            if (m_lbTime != null)
            {
                m_lbTime.Dispose();
                m_lbTime = null;
            }

            if (m_lbEvtType != null)
            {
                m_lbEvtType.Dispose();
                m_lbEvtType = null;
            }

            if (m_lbUserName != null)
            {
                m_lbUserName.Dispose();
                m_lbUserName = null;
            }

            if (m_lbType != null)
            {
                m_lbType.Dispose();
                m_lbType = null;
            }

            if (m_lbLinkedCam != null)
            {
                m_lbLinkedCam.Dispose();
                m_lbLinkedCam = null;
            }

            if (m_MessagePanel != null)
            {
                m_MessagePanel.Dispose();
                m_MessagePanel = null;
            }

            if (m_MsgConfrimBox != null)
            {
                m_MsgConfrimBox.Dispose();
                m_MsgConfrimBox = null;
            }

            if (m_LinkedCamList != null)
            {
                m_LinkedCamList.Clear();
                m_LinkedCamList = null;
            }

            if (m_ListAlaramCam != null)
            {
                m_ListAlaramCam.Clear();
                m_ListAlaramCam = null;
            }

            if (SmallImageSet != null)
                SmallImageSet = null;

            if (this.CloseButton != null)
            {
                this.CloseButton.Dispose();
                this.CloseButton = null;
            }

            if (this.RestoreButton != null)
            {
                this.RestoreButton.Dispose();
                this.RestoreButton = null;
            }

            if (this.MaximizeButton != null)
            {
                this.MaximizeButton.Dispose();
                this.MaximizeButton = null;
            }

            if (this.MinimizeButton != null)
            {
                this.MinimizeButton.Dispose();
                this.MinimizeButton = null;
            }

            if (this.dalbeRexTitle != null)
            {
                this.dalbeRexTitle.Dispose();
                this.dalbeRexTitle = null;
            }

            // Removing PlaybackCtrl from the screen's event keeps that screen control from holding
            // a delegate to this form after it is disposed.
            if (m_InsXScreen != null)
                m_InsXScreen.DeleTilePlayBackCtrl -= this.PlaybackCtrl;
        }
    }
}
