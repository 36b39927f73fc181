/*
 * Draws a video tile's on-screen text: the camera title, the recording date and time, a block of
 * stream statistics, IV rule labels, and panorama or fisheye error messages. Render2DText picks a
 * brush from the current event status and builds the strings. It raises dirty flags when the
 * event, tile width, title or record time changes, and re-rasterizes only the affected textures
 * through the Render*Texture helpers. It then draws all textures in one sprite Begin/End batch
 * under m_TitleTxtLock. Each helper draws text with GDI+ into 32bpp premultiplied ARGB memory: the
 * title, date and error helpers draw straight into the locked texture, while the time and FPS
 * helpers draw into a managed buffer and copy it row by row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

using LogLib;
using CommonLib;
using DxLibDirect3D;
using CommonLib.Channels;
using CommonLib.Control;

namespace XTile
{
    internal partial class VideoRender : IDisposable
    {
        /// <summary>
        /// bRefreshAll forces the title, date and time textures to be re-rasterized even when their
        /// dirty flags are clear; the FPS and error textures still follow their own change checks.
        /// </summary>
        private void Render2DText(bool bRefreshAll = false)
        {
            try
            {
                // The event status selects the text colour: ANR uses index 2, motion 3, sensor 4,
                // fog 5, system 6, encoder 8, the admin/FTP/alarm/bypass/tamper/restart group 9,
                // and anything else 0. Index 1 is not chosen here because it is the outline brush
                // used by the helpers. For example, EVT_MOTION yields m_lstBrush[3].
                Brush fntBrush = m_rStatus.m_nEventStatus == EVENT_TYPE.EVT_ANR ? m_lstBrush[2] :	//Analog Video Loss
                                (m_rStatus.m_nEventStatus == EVENT_TYPE.EVT_MOTION ? m_lstBrush[3] :	//Motion Detect
                                (m_rStatus.m_nEventStatus == EVENT_TYPE.EVT_SENSOR ? m_lstBrush[4] :	//Sensor Detect
                                (m_rStatus.m_nEventStatus == EVENT_TYPE.EVT_FOG ? m_lstBrush[5] :	//Fog Detect
                                (m_rStatus.m_nEventStatus == EVENT_TYPE.EVT_SYSTEM ? m_lstBrush[6] :	//System Event
                                (m_rStatus.m_nEventStatus == EVENT_TYPE.EVT_ENCODER ? m_lstBrush[8] :	//Temperature Event
                                (m_rStatus.m_nEventStatus == EVENT_TYPE.EVT_ADMIN
                                || m_rStatus.m_nEventStatus == EVENT_TYPE.EVT_FTP
                                || m_rStatus.m_nEventStatus == EVENT_TYPE.EVT_ALARM
                                || m_rStatus.m_nEventStatus == EVENT_TYPE.EVT_BYPASS //BYPASS
                                || m_rStatus.m_nEventStatus == EVENT_TYPE.EVT_TAMPER //Tamper Event
                                || m_rStatus.m_nEventStatus == EVENT_TYPE.EVT_RESTART //Restart Event
                                ? m_lstBrush[9] :
                                m_lstBrush[0]))))));   //None Event

                // By default sprites are drawn in screen space with alpha blending, and the text
                // starts 2 pixels inside the tile's top-left corner. For example, a tile at
                // (100,50) puts the text at (102,52).
                SpriteFlags nTxtFlags = SpriteFlags.AlphaBlend;
                Point pntTxtPosition = new Point(m_TileRect.X + 2, m_TileRect.Y + 2);
                // This source rectangle is reused for every later draw; its width and height are
                // reset before each Draw2D call.
                Rectangle recTxtRectangle = new Rectangle(0, 0, 200, 16);

                // In STAR and DANA modes the text is drawn in object space. The current world
                // matrix is combined with a 180-degree rotation about X, then with a translation
                // from the tile centre to its top-left corner plus 2 pixels, and then with a unit
                // scale that changes nothing.
                if (m_nScreenMode == SCREEN_MODE.STAR || m_nScreenMode == SCREEN_MODE.DANA)
                {
                    DxMatrix mFlipped = new DxMatrix();
                    DxMatrix mMyMatrix = new DxMatrix();
                    m_rDxDevice.GetDeviceWorldMatrix(mMyMatrix.PtrOutMatrix);
                    DxMatrix mRotationX = new DxMatrix();
                    mRotationX.RotationX((float)Math.PI);
                    mFlipped.Multiply(mRotationX.PtrOutMatrix, mMyMatrix.PtrOutMatrix);

                    DxMatrix mTranslation = new DxMatrix();
                    // For example, a 400x300 tile gives a translation of (-198, -148, 1).
                    mTranslation.Translation(-(float)m_TileRect.Width / 2 + 2, -(float)m_TileRect.Height / 2 + 2, 1);

                    mMyMatrix.Multiply(mTranslation.PtrOutMatrix, mFlipped.PtrOutMatrix);

                    DxMatrix mScaling = new DxMatrix();
                    mScaling.Scaling(1, 1, 1);

                    mMyMatrix.Multiply(mScaling.PtrOutMatrix, mMyMatrix.PtrOutMatrix);

                    m_rDxDevice.SetDeviceWorldMatrix(mMyMatrix.PtrOutMatrix);

                    // Because the world matrix now carries the offset, the sprite switches to
                    // ObjectSpace and the text position is reset to the origin.
                    nTxtFlags = SpriteFlags.ObjectSpace | SpriteFlags.AlphaBlend;

                    pntTxtPosition.X = 0;
                    pntTxtPosition.Y = 0;

                    // Each temporary matrix is disposed once its result has been handed to the
                    // device.
                    mFlipped.Dispose();
                    mMyMatrix.Dispose();
                    mRotationX.Dispose();
                    mTranslation.Dispose();
                    mScaling.Dispose();
                }

                string strTitle = "";
                string strFPS = "";
                bool bUpdateTitle = false, bUpdateDate = false, bUpdateTime = false, bUpdateFPS = false;
                // Playback always shows the primary camera name and ignores the OSD name flags.
                if (m_rStatus.m_nStreamType == STREAM_TYPE.VTP_PLAYBACK)
                {
                    strTitle = m_rStatus.m_strCamName;
                }
                else if (m_bViewCamName2 && m_rStatus.m_strCamName2.Length > 0)
                {
                    if ((m_nDisplayOSD & DISPLAY_OSD_TYPE.CAMERA_NAME) == DISPLAY_OSD_TYPE.CAMERA_NAME)
                        strTitle = m_rStatus.m_strCamName2;
                    // CAMERA_NAME_EXT appends the extension in parentheses, so "Lobby" with
                    // extension "A" becomes "Lobby(A)". If only the EXT flag is set, the title is
                    // just "(A)".
                    if ((m_nDisplayOSD & DISPLAY_OSD_TYPE.CAMERA_NAME_EXT) == DISPLAY_OSD_TYPE.CAMERA_NAME_EXT)
                        strTitle = string.Format("{0}({1})", strTitle, m_rStatus.m_strCamNameExt);

                }
                else
                {
                    if ((m_nDisplayOSD & DISPLAY_OSD_TYPE.CAMERA_NAME) == DISPLAY_OSD_TYPE.CAMERA_NAME)
                        strTitle = m_rStatus.m_strCamName;
                    if ((m_nDisplayOSD & DISPLAY_OSD_TYPE.CAMERA_NAME_EXT) == DISPLAY_OSD_TYPE.CAMERA_NAME_EXT)
                        strTitle = string.Format("{0}({1})", strTitle, m_rStatus.m_strCamNameExt);
                }

                // A POS name is appended after " - ", giving for example "Lobby(A) - Register1".
                if (!string.IsNullOrEmpty(m_rStatus.PosName))
                    strTitle = string.Format("{0} - {1}", strTitle, m_rStatus.PosName);

                // The event-colour flag is consumed here. It marks all four textures dirty because
                // their brush colour has changed.
                if (m_rStatus.m_bEventColorChanged)
                {
                    m_rStatus.m_bEventColorChanged = false;

                    bUpdateTitle = true;
                    bUpdateDate = true;
                    bUpdateTime = true;
                    bUpdateFPS = true;
                }

                // A new event status also changes the brush, so every text texture must be redrawn
                // in the new colour.
                if (m_rStatus.m_nEventStatus != m_nLastEventStatus)
                {
                    m_nLastEventStatus = m_rStatus.m_nEventStatus;

                    bUpdateTitle = true;
                    bUpdateDate = true;
                    bUpdateTime = true;
                    bUpdateFPS = true;
                }

                // A width change alters how much of each string fits, so every texture is re-laid
                // out and redrawn.
                if (m_fTileWidthBefore != m_TileRect.Width)
                {
                    m_fTileWidthBefore = m_TileRect.Width;
                    
                    bUpdateTitle = true;
                    bUpdateDate = true;
                    bUpdateTime = true;
                    bUpdateFPS = true;
                }

                // m_strTitle is compared and replaced under the same lock that guards the texture
                // writes and the draw batch below.
                lock (m_TitleTxtLock)
                {
                    if (m_strTitle != strTitle)
                    {
                        m_strTitle = strTitle;
                        bUpdateTitle = true;
                    }
                }

                // The date and time texts are checked only when the tick count changes. A
                // date-format change therefore takes effect only on the next new timestamp.
                if (m_tRecTime.Ticks != m_tOldRecTime.Ticks)	//시간이 변했으면
                {
                    // The date is dirty when the format or the year, month or day differs. The
                    // time is dirty when the hour, minute or second differs.
                    if (m_nCurDateFormat != m_nDateFormat
                        || m_tRecTime.wYear != m_tOldRecTime.wYear
                        || m_tRecTime.wMonth != m_tOldRecTime.wMonth
                        || m_tRecTime.wDay != m_tOldRecTime.wDay)
                    {
                        m_nCurDateFormat = m_nDateFormat;
                        bUpdateDate = true;
                    }
                    if (m_tRecTime.wHour != m_tOldRecTime.wHour
                        || m_tRecTime.wMinute != m_tOldRecTime.wMinute
                        || m_tRecTime.wSecond != m_tOldRecTime.wSecond)
                    {
                        bUpdateTime = true;
                    }

                    // The stored timestamp advances only here, so each change is detected exactly
                    // once.
                    m_tOldRecTime = m_tRecTime;
                }

                // This holds a short codec label; any codec not listed below stays "None".
                strFPS = "None";
                if (m_rStatus.m_nVideoCodec == CODEC_TYPE.Codec_Intel_JPEG ||
                    m_rStatus.m_nVideoCodec == CODEC_TYPE.Codec_Jpeg)
                    strFPS = "JPEG";
                else if (m_rStatus.m_nVideoCodec == CODEC_TYPE.Codec_Jpeg2000)
                    strFPS = "JP2K";
                else if (m_rStatus.m_nVideoCodec == CODEC_TYPE.Codec_Mpeg4 ||
                    m_rStatus.m_nVideoCodec == CODEC_TYPE.Codec_Mpeg4_ASP ||
                    m_rStatus.m_nVideoCodec == CODEC_TYPE.Codec_Mpeg4_HD ||
                    m_rStatus.m_nVideoCodec == CODEC_TYPE.Codec_Mpeg4_NVR)
                    strFPS = "MPEG";
                else if (m_rStatus.m_nVideoCodec == CODEC_TYPE.Codec_H264)
                    strFPS = "H264";
                else if (m_rStatus.m_nVideoCodec == CODEC_TYPE.Codec_H265)
                    strFPS = "H265";
                else if (m_rStatus.m_nVideoCodec == CODEC_TYPE.Codec_Vp8)
                    strFPS = "VP8";

                // The statistics text has four lines: receive, loss and bandwidth counts;
                // resolution, codec and decode/render rates (for example "1920x1080 H264 30/30");
                // buffer, receive average and delete counts; and receive gap average, maximum and
                // shortage.
                strFPS = string.Format("Rcv:{0} L:{1} BW:{2}\n{3}x{4} {5} {6}/{7}\nBf:{8} avgR:{9} Del:{10}\navgG:{11} maxG:{12} S:{13}", m_nReceivedFPS.ToString(), m_nLossFPS.ToString(),
                                            m_nBandwidth.ToString(), m_rStatus.m_nImgWidth.ToString(), m_rStatus.m_nImgHeight.ToString(), strFPS, m_nDecIPS.ToString(), m_nRenIPS.ToString(),
                                            m_nBufferCnt.ToString(), m_nAvgRcvCnt.ToString(), m_nDelCnt.ToString(), m_nAvgRcvGap.ToString(), m_nMaxRcvGap.ToString(), m_nShortage.ToString());

                // m_strFPS is updated only after RenderFPSTexture successfully uploads the
                // texture. If the texture lock fails, the comparison still differs on the next
                // frame and the upload is retried.
                if (strFPS != m_strFPS)
                    bUpdateFPS = true;
                if (bUpdateFPS == true)
                {
                    RenderFPSTexture(strFPS, fntBrush);
                }

                // The panomorph error takes precedence over the panorama error. The error helpers
                // skip any redraw when the text equals m_strError, so calling them every frame is
                // cheap.
                if (m_bRenderPanomorphError == true)
                {
                    if (m_rStatus.m_nChannelSubType == CHANNEL_SUB_TYPE.SUB_CHANNEL_360_LR ||
                        m_rStatus.m_nChannelSubType == CHANNEL_SUB_TYPE.SUB_CHANNEL_360_UD ||
                        m_rStatus.m_nChannelSubType == CHANNEL_SUB_TYPE.SUB_CHANNEL_180 ||
                        m_rStatus.m_nChannelSubType == CHANNEL_SUB_TYPE.SUB_CHANNEL_360)
                    {
                        // Tiles narrower than 198 times the OSD ratio get the two-line message.
                        // For example, a ratio of 1.5 gives a threshold of 297 pixels. Literal
                        // "\n" sequences in the localized text become real newlines.
                        if (m_TileRect.Width < 198 * m_fOSD_Size_ratio)
                        {
                            RenderPanomorphErrorTexture(Language.GetInstance().GetText("IDS_CMS_NOT_PANO").Replace("\\n", "\n"), fntBrush);
                        }
                        else
                        {
                            RenderPanomorphErrorTexture(Language.GetInstance().GetText("IDS_CMS_NOT_PANO_1LINE"), fntBrush);
                        }
                    }
                    else if (m_rStatus.m_nChannelSubType == CHANNEL_SUB_TYPE.SUB_CHANNEL_FISHEYE)
                    {
                        // Fisheye messages use a wider threshold of 218 times the OSD ratio. Sub
                        // types that are neither panorama nor fisheye leave the error texture
                        // unchanged.
                        if (m_TileRect.Width < 218 * m_fOSD_Size_ratio)
                        {
                            RenderPanomorphErrorTexture(Language.GetInstance().GetText("IDS_CMS_NOT_FISHEYE").Replace("\\n", "\n"), fntBrush);
                        }
                        else
                        {
                            RenderPanomorphErrorTexture(Language.GetInstance().GetText("IDS_CMS_NOT_FISHEYE_1LINE").Replace("\\n", "\n"), fntBrush);
                        }
                    }
                }
                else if (m_bRenderPanoramaError == true)
                {
                    if (m_TileRect.Width < 198 * m_fOSD_Size_ratio)
                    {
                        // The localized panorama message has its literal "\n" sequences turned
                        // into line breaks before it is rasterized.
                        RenderPanoramaErrorTexture(Language.GetInstance().GetText("IDS_CMS_PANORAMA_ERR").Replace("\\n", "\n"), fntBrush);
                    }
                    else
                    {
                        RenderPanoramaErrorTexture(Language.GetInstance().GetText("IDS_CMS_PANORAMA_ERR").Replace("\\n", "\n"), fntBrush);
                    }
                }


                int nTileWidth = m_TileRect.Width;
                int nTileHeight = m_TileRect.Height;
                // The title texture is rebuilt from m_strTitle, which was updated under the lock
                // above, rather than from the local string.
                if (bUpdateTitle == true || bRefreshAll)
                {
                    //OSD Title 출력
                    string strResult = m_strTitle;
                    Size szVariLen = CommUtil.MeasureString(strResult, m_fntOSD);

                    // Trailing characters are removed one at a time until the measured width plus
                    // an 11-pixel margin fits the tile, and then "..." is appended. For example, a
                    // 100-pixel tile keeps characters until the text measures at most 88 pixels.
                    if (szVariLen.Width + 11 >= nTileWidth)
                    {
                        while (szVariLen.Width + 11 >= nTileWidth)
                        {
                            strResult = strResult.Remove((strResult.Length - 1), 1);	//String Last Delete
                            szVariLen = CommUtil.MeasureString(strResult, m_fntOSD);
                        }
                        strResult = strResult.Insert(strResult.Length, "...");
                    }
                    if (szVariLen.Width <= 0)
                    {
                        szVariLen.Width = 16;
                    }

                    lock (m_TitleTxtLock)
                    {
                        // The source rectangle and size span the full title texture width, so the
                        // whole texture is sampled when drawing.
                        TitleRect.Width = m_TitleTexWidth;
                        TitleSize.Width = m_TitleTexWidth;

                        // This pause happens while m_TitleTxtLock is held, so any other thread
                        // waiting on that lock is delayed by at least 5 ms.
                        System.Threading.Thread.Sleep(5);

                        // Without a title texture the method returns before the draw batch, so
                        // nothing is drawn for this tile this frame.
                        if (m_TxtTitle == null)
                            return;

                        RenderTitleTexture(strResult, fntBrush);
                    }
                }

                if (bUpdateDate == true || bRefreshAll)
                {

                    //OSD Date 출력
                    string strDate = GetDateToString(m_tRecTime);

                    // Every character is approximated as 7 pixels times the OSD ratio wide.
                    int fntWidth = (int)(7 * m_fOSD_Size_ratio);
                    if (nTileWidth <= fntWidth * strDate.Length)
                    {
                        // The overflow in characters plus 2 is removed, leaving at least 2
                        // characters before "..". For example, with fntWidth 7 a 10-character date
                        // needs 70 pixels. In a 60-pixel tile the overflow is 10/7, which
                        // truncates to 1, plus 2 gives 3, so 7 characters remain followed by "..".
                        int remove = ((int)((fntWidth * strDate.Length - nTileWidth) / (float)fntWidth)) + 2;
                        if (strDate.Length <= remove)
                            remove = strDate.Length - 2;
                        strDate = strDate.Substring(0, strDate.Length - remove) + "..";
                    }

                    lock (m_TitleTxtLock)
                    {
                        // A missing date texture ends the method here, just as a missing title
                        // texture does above.
                        if (m_TxtRecDate == null)
                            return;
                        RenderDateTexture(strDate, fntBrush);
                    }
                }
                if (bUpdateTime == true || bRefreshAll)
                {

                    //OSD Time 출력
                    string strTime = GetTimeToString(m_tRecTime);
                    // The date is formatted again here because the time is placed to the right of
                    // the date, so its space depends on the date's length.
                    string strDate = GetDateToString(m_tRecTime);

                    int fntWidth = (int)(7 * m_fOSD_Size_ratio);

                    // The time is blanked when the date alone overflows the tile, or when fewer
                    // than 4 character widths remain after the date. For example, with fntWidth 7
                    // and a 10-character date, a 95-pixel tile blanks the time because 95 <= 70 +
                    // 28.
                    if (fntWidth * strDate.Length > nTileWidth)
                    {
                        strTime = "";
                    }
                    else if (nTileWidth <= fntWidth * strDate.Length + fntWidth * 4)
                    {
                        strTime = "";
                    }
                    else if (nTileWidth <= fntWidth * strDate.Length + fntWidth * strTime.Length)
                    {
                        // For example, an 8-character time next to that date needs 126 pixels in
                        // total. In a 120-pixel tile the overflow of 6 truncates to 0, plus 2
                        // gives 2, so 6 characters remain followed by "..".
                        int remove = ((int)((fntWidth * strDate.Length + fntWidth * strTime.Length - nTileWidth) / (float)fntWidth)) + 2;
                        if (strTime.Length <= remove)
                            remove = strTime.Length - 2;
                        strTime = strTime.Substring(0, strTime.Length - remove) + "..";
                    }

                    lock (m_TitleTxtLock)
                    {
                        if (m_TxtRecTime == null)
                            return;

                        RenderTimeTexture(strTime, fntBrush);
                    }
                }

                //OSD 출력 시작
                lock (m_TitleTxtLock)
                {
                    // The whole overlay is drawn in one sprite batch under m_TitleTxtLock, so
                    // texture rewrites done under the same lock cannot interleave with drawing.
                    m_rDxSprite.Begin(nTxtFlags);

                    // IV rule labels appear only when the media is open, OSD is enabled, the
                    // camera is on and not covert, the tile is not in camera control or setup
                    // mode, and both rule info and rule display are enabled.
                    if (m_rStatus.m_bMediaOpen
                        && TILE_STATUS.CAM_CONTROL != m_Video2Status
                        && !m_bSetupMode	//환경설정에서 카메라 이미지 출력중일수도 있으니 추가
                        && m_rStatus.m_bOSD
                        && !m_rStatus.m_bCovert
                        && !m_rStatus.m_bCameraOff
                        && m_rStatus.m_bIVRuleInfo && m_bDisplayIvRule)
                    {
                        // m_IVTxtLock is taken inside the title lock, so code that takes both
                        // locks has to follow the same order.
                        lock (m_IVTxtLock)
                        {
                            if (m_lstTxtIVID != null)
                            {
                                if (m_lstTxtIVID.Count > 0)
                                {
                                    foreach (KeyValuePair<DxTexture, Rectangle> kvItem in m_lstTxtIVID)
                                    {

                                        // Each stored rectangle's X/Y is an offset from the text
                                        // origin. The offset is moved into the draw position, and
                                        // the source origin is reset to 0,0 so that the whole
                                        // label texture is sampled.
                                        Rectangle iVRect = kvItem.Value;
                                        Point iVPoint = new Point(iVRect.X + pntTxtPosition.X, iVRect.Y + pntTxtPosition.Y);
                                        iVRect.X = 0; iVRect.Y = 0;
                                        m_rDxSprite.Draw2D(kvItem.Key.PtrOutTexture, iVRect,
                                                     iVRect.Size, iVPoint, Color.White.ToArgb());
                                    }
                                }
                            }
                        }
                    }

                    if ((m_nDisplayOSD & DISPLAY_OSD_TYPE.CAMERA_NAME) == DISPLAY_OSD_TYPE.CAMERA_NAME ||
                        (m_nDisplayOSD & DISPLAY_OSD_TYPE.CAMERA_NAME_EXT) == DISPLAY_OSD_TYPE.CAMERA_NAME_EXT)
                    {
                        // The title is drawn at a height of 16 times the OSD ratio, matching the
                        // height the title texture was rasterized at.
                        TitleRect.Height = (int)(16 * m_fOSD_Size_ratio);
                        TitleSize.Height = (int)(16 * m_fOSD_Size_ratio);

                        //Camera Title 출력
                        m_rDxSprite.Draw2D(m_TxtTitle.PtrOutTexture, TitleRect,
                                             TitleSize, pntTxtPosition, Color.White.ToArgb());
                    }

                    // The date/time row requires the record OSD flag, a visible and non-covert
                    // camera, and no camera-control or setup mode. It is also suppressed when the
                    // record time's year is 1970.
                    if (!m_rStatus.m_bCameraOff
                        && !m_rStatus.m_bCovert
                        && (DISPLAY_OSD_TYPE.RECORD == (m_nDisplayOSD & DISPLAY_OSD_TYPE.RECORD))
                        && TILE_STATUS.CAM_CONTROL != m_Video2Status
                        && false == m_bSetupMode    //환경설정에서 카메라 이미지 출력중일수도 있으니 추가
                        && m_tRecTime.wYear != 1970)
                    {
                        recTxtRectangle.Width = (int)(70 * m_fOSD_Size_ratio);
                        recTxtRectangle.Height = (int)(16 * m_fOSD_Size_ratio);

                        // The row sits 12 times the OSD ratio below the title. This Y shift is
                        // kept, so the statistics block below starts a further 12 times the ratio
                        // lower.
                        pntTxtPosition.Y += (int)(12 * m_fOSD_Size_ratio);

                        //Date Display
                        m_rDxSprite.Draw2D(m_TxtRecDate.PtrOutTexture, recTxtRectangle, recTxtRectangle.Size,
                                         pntTxtPosition, Color.White.ToArgb());

                        recTxtRectangle.Width = (int)(70 * m_fOSD_Size_ratio);

                        // The time is drawn 68 times the ratio to the right of the date, but only
                        // while that position is still left of the display rectangle's right edge.
                        pntTxtPosition.X += (int)(68 * m_fOSD_Size_ratio);

                        if (m_DispRect.X + m_DispRect.Width > pntTxtPosition.X)
                        {
                            //Time Display
                            m_rDxSprite.Draw2D(m_TxtRecTime.PtrOutTexture, recTxtRectangle, recTxtRectangle.Size,
                                                 pntTxtPosition, Color.White.ToArgb());
                        }

                        // X is restored so that later items start again at the tile's left margin.
                        pntTxtPosition.X -= (int)(68 * m_fOSD_Size_ratio);
                    }

                    if (m_bRenderIPS == true)
                    {
                        // The statistics texture is 140x64 times the OSD ratio, matching the
                        // buffer size RenderFPSTexture draws into.
                        recTxtRectangle.Width = (int)(140 * m_fOSD_Size_ratio);
                        recTxtRectangle.Height = (int)(64 * m_fOSD_Size_ratio);

                        pntTxtPosition.Y += (int)(12 * m_fOSD_Size_ratio);

                        //FPS String Render
                        if (m_nLossFPS == 0)
                        {
                            m_rDxSprite.Draw2D(m_TxtFPS.PtrOutTexture, recTxtRectangle, recTxtRectangle.Size,
                                               pntTxtPosition, Color.Yellow.ToArgb());
                        }
                        else
                        {
                            m_rDxSprite.Draw2D(m_TxtFPS.PtrOutTexture, recTxtRectangle, recTxtRectangle.Size,
                                               pntTxtPosition, Color.Red.ToArgb());
                        }
                    }

                    // Both error kinds are drawn from the single m_TxtPanomorphError texture. Its
                    // width is capped at the tile width minus 8, and it is centred with a 4-pixel
                    // shift.
                    if (m_bRenderPanomorphError == true || m_bRenderPanoramaError == true)
                    {
                        recTxtRectangle.Width = (int)(210 * m_fOSD_Size_ratio);
                        recTxtRectangle.Height = (int)(32 * m_fOSD_Size_ratio);

                        // In free-style map mode the centre is computed from the origin rather
                        // than from the tile's screen position.
                        if (m_bUseFreeStyleMap == true)
                        {
                            if (recTxtRectangle.Width > nTileWidth - 8)
                                recTxtRectangle.Width = nTileWidth - 8;
                            pntTxtPosition.X = (nTileWidth / 2 - recTxtRectangle.Width / 2) + 4;
                            pntTxtPosition.Y = (nTileHeight / 2 - recTxtRectangle.Height / 2) + 4;
                        }
                        else
                        {
                            if (recTxtRectangle.Width > m_TileRect.Width - 8)
                                recTxtRectangle.Width = m_TileRect.Width - 8;
                            // For example, a 400x300 tile at (100,50) with ratio 1 gives X =
                            // 100+200-105+4 = 199 and Y = 50+150-16+4 = 188.
                            pntTxtPosition.X = (m_TileRect.X + m_TileRect.Width / 2) - (recTxtRectangle.Width / 2) + 4;
                            pntTxtPosition.Y = (m_TileRect.Y + m_TileRect.Height / 2) - (recTxtRectangle.Height / 2) + 4;
                        }

                        m_rDxSprite.Draw2D(m_TxtPanomorphError.PtrOutTexture, recTxtRectangle, recTxtRectangle.Size,
                                            pntTxtPosition, Color.White.ToArgb());

                    }


                    m_rDxSprite.End();

                }


            }
            catch (Exception e)
            {
                LogManager.OutputDebugString((int)LogLevel.EXCEPTION, this, "[EXCEPTION] VideoRender : Render2DText()" + e.Message + e.StackTrace);
                // End is also called here so that an exception thrown after Begin does not leave
                // the sprite batch open.
                m_rDxSprite.End();
            }
        }

        /// <summary>
        /// The title is rasterized straight into the locked surface of m_TxtTitle: m_TitleTexWidth
        /// wide, 16 times the ratio high, using the driver's pitch as the bitmap stride. Level 0 is
        /// locked with Discard, so the previous contents are not preserved and the surface is
        /// cleared first.
        /// </summary>
        private void RenderTitleTexture(string strTitle, Brush fntBrush)
        {
            try
            {

                int nPitch = 0;
                IntPtr ptrTxtTitle = IntPtr.Zero;
                ptrTxtTitle = m_TxtTitle.LockRectangle(0, LockFlags.Discard, out nPitch);

                if (nPitch != 0 && ptrTxtTitle != IntPtr.Zero)
                {
                    int nWidth = m_TitleTexWidth;
                    int nHeight = (int)(16 * m_fOSD_Size_ratio);
                    using (Bitmap bmpErrorMsg = new Bitmap(nWidth, nHeight, nPitch, PixelFormat.Format32bppPArgb, ptrTxtTitle))
                    {
                        using (Graphics gMem = Graphics.FromImage(bmpErrorMsg))
                        {
                            // Clearing with alpha 0 makes every pixel fully transparent in the
                            // premultiplied format, regardless of the RGB values.
                            gMem.Clear(Color.FromArgb(0, 255, 255, 255));

                            //상하좌우 외곽선 효과준다.
                            gMem.DrawString(strTitle, m_fntOSD, m_lstBrush[1], 1, 1);
                            gMem.DrawString(strTitle, m_fntOSD, m_lstBrush[1], 1, -1);
                            gMem.DrawString(strTitle, m_fntOSD, m_lstBrush[1], -1, 1);
                            gMem.DrawString(strTitle, m_fntOSD, m_lstBrush[1], -1, -1);

                            gMem.DrawString(strTitle, m_fntOSD, fntBrush, 0, 0);
                        }
                    }
                    // The Bitmap and Graphics are disposed before the unlock, because they point
                    // into the texture memory.
                    m_TxtTitle.UnlockRectangle(0);
                }
                else
                {
                    LogManager.OutputDebugString((int)LogLevel.EXCEPTION, this, "[EXCEPTION] VideoRender : Render2DText() m_TxtTitle.Lock Fail!!!");
                    return;
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString((int)LogLevel.EXCEPTION, this, "[EXCEPTION] VideoRender :RenderTitleTexture" + e.Message + e.StackTrace);
                // Any exception during rasterizing hands the title texture to ReleaseTitleTexture.
                ReleaseTitleTexture();
            }
        }

        /// <summary>
        /// The date texture is produced the same way as the title, but with a fixed size of 70x16
        /// times the OSD ratio.
        /// </summary>
        private void RenderDateTexture(string strDate, Brush fntBrush)
        {
            try
            {
                int nPitch = 0;
                IntPtr ptrTxtRecDate = IntPtr.Zero;
                ptrTxtRecDate = m_TxtRecDate.LockRectangle(0, LockFlags.Discard, out nPitch);

                int TxtRecDateWidth = (int)(70 * m_fOSD_Size_ratio);
                int TxtRecDateHeight = (int)(16 * m_fOSD_Size_ratio);
                if (nPitch != 0 && ptrTxtRecDate != IntPtr.Zero)
                {
                    using (Bitmap bmpErrorMsg = new Bitmap(TxtRecDateWidth, TxtRecDateHeight, nPitch,
                                                   PixelFormat.Format32bppPArgb, ptrTxtRecDate))
                    {
                        using (Graphics gMem = Graphics.FromImage(bmpErrorMsg))
                        {
                            gMem.Clear(Color.FromArgb(0, 255, 255, 255));

                            //상하좌우 외곽선 효과준다.
                            gMem.DrawString(strDate, m_fntOSD, m_lstBrush[1], 1, 1);
                            gMem.DrawString(strDate, m_fntOSD, m_lstBrush[1], 1, -1);
                            gMem.DrawString(strDate, m_fntOSD, m_lstBrush[1], -1, 1);
                            gMem.DrawString(strDate, m_fntOSD, m_lstBrush[1], -1, -1);

                            gMem.DrawString(strDate, m_fntOSD, fntBrush, 0, 0);
                        }
                    }
                    m_TxtRecDate.UnlockRectangle(0);
                }
                else
                {
                    LogManager.OutputDebugString((int)LogLevel.EXCEPTION, this, "[EXCEPTION] VideoRender : Render2DText() m_TxtRecDate.Lock Fail!!!");
                    return;
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString((int)LogLevel.EXCEPTION, this, "[EXCEPTION] VideoRender :RenderDateTexture" + e.Message + e.StackTrace);
                // An exception releases only the date texture and leaves the other OSD textures
                // alone.
                ReleaseDateTexture();
            }
        }

        /// <summary>
        /// The time is rasterized into a managed buffer first and uploaded afterwards. At ratio 1
        /// the buffer is 70x16x4 = 4480 bytes, with 280-byte rows.
        /// </summary>
        private void RenderTimeTexture(string strTime, Brush fntBrush)
        {
            try
            {
                int nWidth = (int)(70 * m_fOSD_Size_ratio);
                int nHeight = (int)(16 * m_fOSD_Size_ratio);

                unsafe
                {
                    byte[] ImageData = new byte[nWidth * nHeight * 4];

                    // The array stays pinned while GDI+ draws through the raw pointer. The Bitmap
                    // is disposed inside the fixed block, before the pin is released.
                    fixed (byte* rgb = ImageData)
                    {
                        IntPtr pImageData = (IntPtr)rgb;

                        using (Bitmap bmpErrorMsg = new Bitmap(nWidth, nHeight, (nWidth) * 4, PixelFormat.Format32bppPArgb, pImageData))
                        {
                            using (Graphics gMem = Graphics.FromImage(bmpErrorMsg))
                            {
                                gMem.Clear(Color.FromArgb(0, 255, 255, 255));

                                //상하좌우 외곽선 효과준다.
                                gMem.DrawString(strTime, m_fntOSD, m_lstBrush[1], 1, 1);
                                gMem.DrawString(strTime, m_fntOSD, m_lstBrush[1], 1, -1);
                                gMem.DrawString(strTime, m_fntOSD, m_lstBrush[1], -1, 1);
                                gMem.DrawString(strTime, m_fntOSD, m_lstBrush[1], -1, -1);

                                gMem.DrawString(strTime, m_fntOSD, fntBrush, 0, 0);
                            }
                        }
                    }

                    int nPitch = 0;
                    IntPtr ptrTxtRecTime = IntPtr.Zero;
                    {
                        ptrTxtRecTime = m_TxtRecTime.LockRectangle(0, LockFlags.Discard, out nPitch);

                        if (nPitch != 0 && ptrTxtRecTime != IntPtr.Zero)
                        {
                            // Rows are copied one at a time because the texture pitch can be wider
                            // than the 4*nWidth bytes of each buffer row. Row n lands at the
                            // surface pointer plus n times the pitch.
                            for (int nRow = 0; nRow < nHeight; nRow++)
                                System.Runtime.InteropServices.Marshal.Copy(ImageData, nRow * nWidth * 4, new IntPtr(ptrTxtRecTime.ToInt64() + (long)nRow * nPitch), nWidth * 4);
                            m_TxtRecTime.UnlockRectangle(0);
                        }
                        else
                        {
                            LogManager.OutputDebugString((int)LogLevel.EXCEPTION, this, "[EXCEPTION] VideoRender : Render2DText() m_TxtRecTime.Lock Fail!!!");
                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString((int)LogLevel.EXCEPTION, this, "[EXCEPTION] VideoRender :RenderTimeTexture" + e.Message + e.StackTrace);
                // An exception releases the time texture, just as the other helpers release
                // theirs.
                ReleaseTimeTexture();
            }
        }

        /// <summary>
        /// The statistics block uses the same buffered upload as the time, at 140x64 times the OSD
        /// ratio. Its multi-line text is drawn once in the event brush, without the outline passes.
        /// </summary>
        private void RenderFPSTexture(string strFPS, Brush fntBrush)
        {
            try
            {
                int nWidth = (int)(140 * m_fOSD_Size_ratio);
                int nHeight = (int)(64 * m_fOSD_Size_ratio);

                unsafe
                {
                    byte[] ImageData = new byte[nWidth * nHeight * 4];

                    fixed (byte* rgb = ImageData)
                    {
                        IntPtr pImageData = (IntPtr)rgb;

                        using (Bitmap bmpErrorMsg = new Bitmap(nWidth, nHeight, (nWidth) * 4, PixelFormat.Format32bppPArgb, pImageData))
                        {
                            using (Graphics gMem = Graphics.FromImage(bmpErrorMsg))
                            {
                                gMem.Clear(Color.FromArgb(0, 255, 255, 255));

                                gMem.DrawString(strFPS, m_fntOSD, fntBrush, 0, 0);
                            }
                        }
                    }

                    int nPitch;
                    IntPtr ptrTxtFPS;
                    ptrTxtFPS = m_TxtFPS.LockRectangle(0, LockFlags.Discard, out nPitch);

                    if (nPitch != 0 && ptrTxtFPS != IntPtr.Zero)
                    {
                        for (int nRow = 0; nRow < nHeight; nRow++)
                            System.Runtime.InteropServices.Marshal.Copy(ImageData, nRow * nWidth * 4, new IntPtr(ptrTxtFPS.ToInt64() + (long)nRow * nPitch), nWidth * 4);


                        m_TxtFPS.UnlockRectangle(0);

                        // The cached string is stored only after a successful upload, which lets
                        // Render2DText retry after a failed lock.
                        m_strFPS = strFPS;
                    }
                    else
                    {
                        LogManager.OutputDebugString((int)LogLevel.EXCEPTION, this, "[EXCEPTION] VideoRender : Render2DText() m_TxtFPS.Lock Fail!!!");
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString((int)LogLevel.EXCEPTION, this, "[EXCEPTION] VideoRender :RenderFPSTexture" + e.Message + e.StackTrace);
                ReleaseFPSTexture();
            }
        }

        /// <summary>
        /// string.Compare treats two nulls as equal and a null as different from any string, so the
        /// first message is always drawn. An unchanged message skips the lock and redraw entirely.
        /// </summary>
        private void RenderPanomorphErrorTexture(string strError, Brush fntBrush)
        {
            if (string.Compare(m_strError, strError) == 0)
                return; //에러메세지 바뀌지 않았다.

            try
            {
                int nPitch = 0;
                IntPtr ptrTxtError = IntPtr.Zero;
                ptrTxtError = m_TxtPanomorphError.LockRectangle(0, LockFlags.Discard, out nPitch);

                if (nPitch != 0 && ptrTxtError != IntPtr.Zero)
                {

                    // The bitmap takes its size from the texture's own nWidth/nHeight, and the
                    // text uses the separate error font.
                    using (Bitmap bmpErrorMsg = new Bitmap(m_TxtPanomorphError.nWidth, m_TxtPanomorphError.nHeight,
                                                        nPitch, PixelFormat.Format32bppPArgb, ptrTxtError))
                    {
                        using (Graphics gMem = Graphics.FromImage(bmpErrorMsg))
                        {
                            gMem.Clear(Color.FromArgb(0, 255, 255, 255));

                            //상하좌우 외곽선 효과준다.
                            gMem.DrawString(strError, m_errorfntOSD, m_lstBrush[1], 1, 1);
                            gMem.DrawString(strError, m_errorfntOSD, m_lstBrush[1], 1, -1);
                            gMem.DrawString(strError, m_errorfntOSD, m_lstBrush[1], -1, 1);
                            gMem.DrawString(strError, m_errorfntOSD, m_lstBrush[1], -1, -1);

                            gMem.DrawString(strError, m_errorfntOSD, fntBrush, 0, 0);
                        }
                    }
                    m_TxtPanomorphError.UnlockRectangle(0);

                    // m_strError is recorded only after a successful write, so a failed lock
                    // leaves the message to be retried on the next frame.
                    m_strError = strError;
                }
                else
                {
                    LogManager.OutputDebugString((int)LogLevel.EXCEPTION, this, "[EXCEPTION] VideoRender : RenderPanomorphErrorTexture() m_TxtPanomorphError.Lock Fail!!!");
                    return;
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString((int)LogLevel.EXCEPTION, this, "[EXCEPTION] VideoRender :RenderPanomorphErrorTexture" + e.Message + e.StackTrace);
                ReleasePanomorphErrorTexture();
            }
        }

        /// <summary>
        /// The panorama message uses the same procedure, texture and m_strError cache as the
        /// panomorph message. Switching between the two redraws only when the text actually
        /// differs.
        /// </summary>
        private void RenderPanoramaErrorTexture(string strError, Brush fntBrush)
        {
            if (string.Compare(m_strError, strError) == 0)
                return; //에러메세지 바뀌지 않았다.

            try
            {
                int nPitch = 0;
                IntPtr ptrTxtError = IntPtr.Zero;
                ptrTxtError = m_TxtPanomorphError.LockRectangle(0, LockFlags.Discard, out nPitch);

                if (nPitch != 0 && ptrTxtError != IntPtr.Zero)
                {

                    using (Bitmap bmpErrorMsg = new Bitmap(m_TxtPanomorphError.nWidth, m_TxtPanomorphError.nHeight,
                                                    nPitch, PixelFormat.Format32bppPArgb, ptrTxtError))
                    {
                        using (Graphics gMem = Graphics.FromImage(bmpErrorMsg))
                        {
                            gMem.Clear(Color.FromArgb(0, 255, 255, 255));

                            //상하좌우 외곽선 효과준다.
                            gMem.DrawString(strError, m_errorfntOSD, m_lstBrush[1], 1, 1);
                            gMem.DrawString(strError, m_errorfntOSD, m_lstBrush[1], 1, -1);
                            gMem.DrawString(strError, m_errorfntOSD, m_lstBrush[1], -1, 1);
                            gMem.DrawString(strError, m_errorfntOSD, m_lstBrush[1], -1, -1);

                            gMem.DrawString(strError, m_errorfntOSD, fntBrush, 0, 0);
                        }
                    }
                    m_TxtPanomorphError.UnlockRectangle(0);

                    m_strError = strError;
                }
                else
                {
                    LogManager.OutputDebugString((int)LogLevel.EXCEPTION, this, "[EXCEPTION] VideoRender : RenderPanoramaErrorTexture() m_TxtPanomorphError.Lock Fail!!!");
                    return;
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString((int)LogLevel.EXCEPTION, this, "[EXCEPTION] VideoRender :RenderPanoramaErrorTexture" + e.Message + e.StackTrace);
                // An exception releases the shared error texture, so the panomorph message is
                // affected as well.
                ReleasePanomorphErrorTexture();
            }
        }
    }
}
