/*
 * Uploads decoded video frames into a Direct3D texture, draws that texture together with overlay
 * line geometry, and keeps the list of user-drawn figures. RenderVideoTexture moves the read index
 * m_nVideoBufEndIdx around the m_lstVideoOutBuf ring toward m_nVideoBufFrontIdx and copies one
 * frame into the locked texture. RenderDigitalZoom then binds that texture, plus the figure
 * texture on stage 1 when figures render, and draws the video quad and zoom outlines.
 * RenderSelectLine, RenderEventLine and RenderAreaZoom draw further shapes from m_VertexBuf2 with
 * solid-colour textures, and the event-line blink timing is shared with SetEventTexture. The
 * figure methods share m_lstFigures, m_FigureTemp and m_nSelectedFigureIndex, and take a lock on
 * the list object (or on the temp figure) before touching them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Drawing;

using LogLib;
using LOG_TYPE = LogLib.LOG_TYPE;
using DxLibDirect3D;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;

namespace XTile
{
    partial class VideoRender : IDisposable
    {
        /// <summary>
        ///  mapping video. Display
        /// </summary>
        /// <returns></returns>
        private bool RenderVideoTexture()
        {
            // Receives the texture row stride in bytes from LockRectangle; zero or a null pointer
            // means the lock failed.
            int nPitch = 0;
            try
            {
                // VideoTxtLock guards m_TxtVideo and the ring read index against the thread that
                // releases or recreates the texture.
                lock (VideoTxtLock)
                {
                    // With no texture the reader still moves one slot forward, so it does not fall
                    // behind the writer, and reports that nothing was drawn.
                    if ((m_TxtVideo == null) || (m_TxtVideo.PtrOutTexture == IntPtr.Zero))
                    {
                        if (m_nVideoBufEndIdx != m_nVideoBufFrontIdx)
                        {
                            // Wraps around the ring; for example with Length 4 and index 3 the
                            // next slot is 0.
                            m_nVideoBufEndIdx = (m_nVideoBufEndIdx + 1) % m_lstVideoOutBuf.Length;
                        }
                        return false;
                    }

                    // An empty slot has no frame to copy yet, so the texture is left untouched and
                    // not locked.
                    if (m_lstVideoOutBuf[m_nVideoBufEndIdx].m_btVideoBuf.Length == 0)
                    {
                        return false;
                    }
                    IntPtr ptrDesPointer = IntPtr.Zero;
                    // Discard means the old texture contents are not kept, so each path below must
                    // write the pixels it wants shown.
                    ptrDesPointer = m_TxtVideo.LockRectangle(0, LockFlags.Discard, out nPitch);

                    if ((nPitch != 0) && (ptrDesPointer != IntPtr.Zero))
                    {
                        // The read index moves one slot only while the writer is ahead; when both
                        // indexes are equal, the last frame is copied again.
                        if (m_nVideoBufEndIdx != m_nVideoBufFrontIdx)
                        {
                            m_nVideoBufEndIdx = (m_nVideoBufEndIdx + 1) % m_lstVideoOutBuf.Length;
                        }
                        VideoOutBuffer rVideoOut = m_lstVideoOutBuf[m_nVideoBufEndIdx];

                        // The frame buffer holds pitch × height pixel bytes followed by two
                        // doubles (16 bytes) of trailing data; for example pitch 5120 and height
                        // 720 need a buffer of 3,686,416 bytes. Any other length is logged and
                        // dropped.
                        if (nPitch * m_VideoTxtSize.Height == (rVideoOut.m_btVideoBuf.Length - sizeof(double) * 2))
                        {
                            // In remote-control viewer mode only the part of the frame inside the
                            // mapped screen rectangle is copied; the non-zero checks keep the
                            // divisions below from dividing by zero.
                            if (m_nViewerType == MAN_TYPE.VIEWER_REMOTEX_CTRL &&
                                    m_XScreenFullRect.Width != 0 && m_XScreenFullRect.Height != 0 &&
                                    m_XScreenDispRect.Width != 0 && m_XScreenDispRect.Height != 0)
                            {
                                System.Drawing.Rectangle XScreenRectCalced = new System.Drawing.Rectangle();
                                // Each value is scaled by DispWidth / FullWidth (or the height
                                // ratio); for example X 100, width 960, full width 1920 gives X 50
                                // and width 480.
                                XScreenRectCalced.X = m_XScreenDispRect.X * m_XScreenDispRect.Width / m_XScreenFullRect.Width;
                                XScreenRectCalced.Y = m_XScreenDispRect.Y * m_XScreenDispRect.Height / m_XScreenFullRect.Height;
                                XScreenRectCalced.Width = m_XScreenDispRect.Width * m_XScreenDispRect.Width / m_XScreenFullRect.Width;
                                XScreenRectCalced.Height = m_XScreenDispRect.Height * m_XScreenDispRect.Height / m_XScreenFullRect.Height;

                                // These bounds are in pixels relative to DispRect: nMin is the
                                // offset of the clipped rectangle's top-left, nMax its far edge,
                                // both clamped to DispRect's size.
                                int nMinX = 0, nMinY = 0, nMaxX = 0, nMaxY = 0;
                                if (XScreenRectCalced.Left <= DispRect.Left)
                                {
                                    nMinX = 0;
                                }
                                else
                                {
                                    nMinX = XScreenRectCalced.Left - DispRect.Left;
                                }

                                if (XScreenRectCalced.Top <= DispRect.Top)
                                {
                                    nMinY = 0;
                                }
                                else
                                {
                                    nMinY = XScreenRectCalced.Top - DispRect.Top;
                                }

                                if (XScreenRectCalced.Right <= DispRect.Right)
                                {
                                    // For example DispRect spanning 0..800 and a computed right
                                    // edge of 600 gives nMaxX = 800 - 200 = 600.
                                    nMaxX = DispRect.Width - (DispRect.Right - XScreenRectCalced.Right);
                                }
                                else
                                {
                                    nMaxX = DispRect.Width;
                                }

                                if (XScreenRectCalced.Bottom <= DispRect.Bottom)
                                {
                                    nMaxY = DispRect.Height - (DispRect.Bottom - XScreenRectCalced.Bottom);
                                }
                                else
                                {
                                    nMaxY = DispRect.Height;
                                }

                                // Converts the display-pixel bounds into texture pixels; for
                                // example nMinX 200 with texture width 1280 and DispRect width 800
                                // becomes 320.
                                nMinX = nMinX * m_VideoTxtSize.Width / DispRect.Width;
                                nMinY = nMinY * m_VideoTxtSize.Height / DispRect.Height;
                                nMaxX = nMaxX * m_VideoTxtSize.Width / DispRect.Width;
                                nMaxY = nMaxY * m_VideoTxtSize.Height / DispRect.Height;
                                // No overlap with the display: the texture is unlocked and the
                                // frame counts as not drawn.
                                if (nMinX > nMaxX || nMinY > nMaxY)
                                {
                                    m_TxtVideo.UnlockRectangle(0);
                                    return false;
                                }

                                // Source rows are packed at texture width × 4 bytes per 32-bit
                                // pixel, while destination rows advance by nPitch.
                                int DstTxtVideoWidth = m_VideoTxtSize.Width * sizeof(int);
                                // Only rows nMinY..nMaxY-1 and columns nMinX..nMaxX-1 are written;
                                // other texels get no new data from this frame.
                                for (int i = nMinY; i < nMaxY; i++)
                                {
                                    // The source offset starts from m_nVideoBufStartIdx, so the
                                    // slot may carry a header before its pixels.
                                    Marshal.Copy(rVideoOut.m_btVideoBuf, rVideoOut.m_nVideoBufStartIdx + nMinX * sizeof(int) + i * DstTxtVideoWidth,
                                        ptrDesPointer + nMinX * sizeof(int) + i * nPitch, (nMaxX - nMinX) * sizeof(int));
                                }
                            }
                            else
                            {
                                // Full-frame path: one copy of everything except the trailing 16
                                // bytes, which the size check above confirmed equals pitch ×
                                // height.
                                Marshal.Copy(rVideoOut.m_btVideoBuf, rVideoOut.m_nVideoBufStartIdx, ptrDesPointer, rVideoOut.m_btVideoBuf.Length - sizeof(double) * 2); //last 4 pixel : indent and tatal count last 8 bytes for MIMD
                            }
                        }
                        else
                        {
                            // Size mismatch between frame and texture: logged, texture unlocked,
                            // nothing drawn.
                            LogManager.OutputDebugString(LOG_TYPE.LOG, this,
                                string.Format("[Exception]  m_TxtVideo. Marshal.Copy Fail!!: "));
                            m_TxtVideo.UnlockRectangle(0);
                            return false;
                        }

                        // Every path after a successful lock unlocks before returning.
                        m_TxtVideo.UnlockRectangle(0);
                        return true;
                    }
                    // Reached only when the lock gave a zero pitch or null pointer.
                    m_TxtVideo.UnlockRectangle(0);
                    LogManager.OutputDebugString(LOG_TYPE.LOG, this, string.Format(
                        "[Exception]  m_TxtVideo.LockRectangle Fail!!: "));
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and the video texture is released, then the method falls
                // through to return false.
                LogManager.OutputDebugString(LOG_TYPE.LOG, this, string.Format(
                    "[Exception] RenderVideoTexture() : {0} \n Err Loacate: {1}", ex.Message, ex.StackTrace));
                ReleaseVideoTexture();
            }

            return false;
        }

        //Background send video to directX
        private void RenderDigitalZoom()
        {
            // In real-size mode this method draws nothing, including the zoom outlines below.
            if (m_rStatus.m_bRealSize == true)
            {
                return;
            }

            lock (m_FigureTxtLock)
            {
                // Stage 1 takes the figure overlay and reuses texture coordinate set 0, so the
                // overlay lines up with the video quad.
                if (m_bFigureRender)
                {
                    m_rDxDevice.SetTexture(1, m_texFigure.PtrOutTexture);
                    m_rDxDevice.SetTextureStageState(1, TextureStageStateType.TexCoordIndex, 0);
                    m_rDxDevice.SetTextureStageState(1, TextureStageStateType.ColorOperation, 0x00000014);
                }
            }

            // The video quad is drawn from m_VertexBuf with index buffer 2; both texture stages
            // are cleared afterwards so later draws do not pick up the video or figure texture.
            lock (VideoTxtLock)
            {
                if (m_TxtVideo != null)
                {
                    m_rDxDevice.SetTexture(0, m_TxtVideo.PtrOutTexture);
                    m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                    m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                    m_rDxDevice.SetIndices(m_IndexBuf[2].PtrOutIndexBuffer);
                    m_rDxDevice.DrawIndexedPrimitive(8, 4, 2);

                    m_rDxDevice.SetTexture(0, IntPtr.Zero);
                    if (m_bFigureRender)
                    {
                        m_rDxDevice.SetTexture(1, IntPtr.Zero);
                    }
                }
            }

            // Three outline passes follow, all with the 1-pixel white texture and m_VertexBuf2,
            // using index buffers 2, 3 and 4 at different offsets; they run after the video so
            // they sit on top of it.
            m_rDxDevice.SetTexture(0, m_lstTexture[(int)COMMON_TEXTURE_INDEX.WHITE1PX].PtrOutTexture);
            m_rDxDevice.SetStreamSource(m_VertexBuf2.PtrOutVertexBuffer, m_VertexBuf2.nVetexTypeSize);
            m_rDxDevice.SetFVF(m_VertexBuf2.DwD3DFVF);
            m_rDxDevice.SetIndices(m_IndexBuf2[2].PtrOutIndexBuffer);
            m_rDxDevice.DrawIndexedPrimitive(16, 8, 8);
            m_rDxDevice.SetTexture(0, IntPtr.Zero);

            m_rDxDevice.SetTexture(0, m_lstTexture[(int)COMMON_TEXTURE_INDEX.WHITE1PX].PtrOutTexture);
            m_rDxDevice.SetStreamSource(m_VertexBuf2.PtrOutVertexBuffer, m_VertexBuf2.nVetexTypeSize);
            m_rDxDevice.SetFVF(m_VertexBuf2.DwD3DFVF);
            m_rDxDevice.SetIndices(m_IndexBuf2[3].PtrOutIndexBuffer);
            m_rDxDevice.DrawIndexedPrimitive(24, 8, 8);
            m_rDxDevice.SetTexture(0, IntPtr.Zero);

            m_rDxDevice.SetTexture(0, m_lstTexture[(int)COMMON_TEXTURE_INDEX.WHITE1PX].PtrOutTexture);
            m_rDxDevice.SetStreamSource(m_VertexBuf2.PtrOutVertexBuffer, m_VertexBuf2.nVetexTypeSize);
            m_rDxDevice.SetFVF(m_VertexBuf2.DwD3DFVF);
            m_rDxDevice.SetIndices(m_IndexBuf2[4].PtrOutIndexBuffer);
            m_rDxDevice.DrawIndexedPrimitive(32, 8, 8);
            m_rDxDevice.SetTexture(0, IntPtr.Zero);
        }

        private void RenderAreaZoom()
        {
            // The area-zoom outline is drawn only when its rectangle has positive width and
            // height, using index buffer 5.
            if ((m_AzRect.Width > 0) && (m_AzRect.Height > 0))
            {
                m_rDxDevice.SetTexture(0, m_lstTexture[(int)COMMON_TEXTURE_INDEX.WHITE1PX].PtrOutTexture);
                m_rDxDevice.SetStreamSource(m_VertexBuf2.PtrOutVertexBuffer, m_VertexBuf2.nVetexTypeSize);
                m_rDxDevice.SetFVF(m_VertexBuf2.DwD3DFVF);
                m_rDxDevice.SetIndices(m_IndexBuf2[5].PtrOutIndexBuffer);
                m_rDxDevice.DrawIndexedPrimitive(40, 8, 8);

                m_rDxDevice.SetTexture(0, IntPtr.Zero);
            }
        }

        private void RenderSelectLine(bool bSelectedScreen)
        {
            // While the event line blinks, RenderEventLine draws this same border geometry, so
            // this method steps aside.
            if (m_rStatus.m_bEventLineBlink)
            {
                return;
            }

            // In remote-control mode the selection border shows only for 500 ms after
            // m_tSelectedTick.
            if (m_nViewerType == MAN_TYPE.VIEWER_REMOTEX_CTRL)
            {
                long nTick = Win32API.GetTickCount();
                if (nTick > (m_tSelectedTick + 500))
                {
                    return;
                }
            }

            // Nothing is drawn when the FULL1 bit is set in the screen type flags.
            if (((int)m_nScreenType & (int)SCREEN_TYPE.FULL1) == (int)SCREEN_TYPE.FULL1)
            {
                return;
            }

            // MINT texture marks the selected screen, WHITE the others.
            if (bSelectedScreen)
            {
                m_rDxDevice.SetTexture(0, m_lstTexture[(int)COMMON_TEXTURE_INDEX.MINT].PtrOutTexture);
            }
            else
            {
                m_rDxDevice.SetTexture(0, m_lstTexture[(int)COMMON_TEXTURE_INDEX.WHITE].PtrOutTexture);
            }

            m_rDxDevice.SetStreamSource(m_VertexBuf2.PtrOutVertexBuffer, m_VertexBuf2.nVetexTypeSize);
            m_rDxDevice.SetFVF(m_VertexBuf2.DwD3DFVF);
            // Index buffer 0 at offset 0 is the border geometry that RenderEventLine also draws
            // while blinking.
            m_rDxDevice.SetIndices(m_IndexBuf2[0].PtrOutIndexBuffer);
            m_rDxDevice.DrawIndexedPrimitive(0, 8, 8);
        }


        private void RenderEventLine()
        {
            // The event line needs the EVENT bit in the OSD flags, open media and an active event.
            if (((int)m_nDisplayOSD & (int)DISPLAY_OSD_TYPE.EVENT) != (int)DISPLAY_OSD_TYPE.EVENT)
            {
                return;
            }

            if (!m_rStatus.m_bMediaOpen || (m_rStatus.m_nEventStatus == EVENT_TYPE.NONE))
            {
                return;
            }

            // Maps the event type to its texture; NONE was already returned on, and any type not
            // listed here, for example one added later, falls to EVENT_EXTERNAL.
            COMMON_TEXTURE_INDEX nTxtIdx = (m_rStatus.m_nEventStatus == EVENT_TYPE.NONE) ? COMMON_TEXTURE_INDEX.EVENT_EXTERNAL :
                (m_rStatus.m_nEventStatus == EVENT_TYPE.DEVICE_ALARM_IN) ? COMMON_TEXTURE_INDEX.EVENT_DI :
                (m_rStatus.m_nEventStatus == EVENT_TYPE.CAMERA_MOTION_DETECT) ? COMMON_TEXTURE_INDEX.EVENT_MD :
                (m_rStatus.m_nEventStatus == EVENT_TYPE.CAMERA_VIDEO_LOSS) ? COMMON_TEXTURE_INDEX.EVENT_VL :
                (m_rStatus.m_nEventStatus == EVENT_TYPE.CAMERA_VIDEO_ANALYSIS) ? COMMON_TEXTURE_INDEX.EVENT_VA :
                (m_rStatus.m_nEventStatus == EVENT_TYPE.CAMERA_FOG_DETECT) ? COMMON_TEXTURE_INDEX.EVENT_EX_FOG :
                (m_rStatus.m_nEventStatus == EVENT_TYPE.CAMERA_AUDIO_DETECT) ? COMMON_TEXTURE_INDEX.EVENT_AA :
                (m_rStatus.m_nEventStatus == EVENT_TYPE.DIRECTION_MATCHING) ? COMMON_TEXTURE_INDEX.EVENT_VA_DFC :
                (m_rStatus.m_nEventStatus == EVENT_TYPE.VIDEO_ANALYSIS_INTRUSIVE_PROTECTION) ? COMMON_TEXTURE_INDEX.EVENT_VA_INTRUSIVE :
                (m_rStatus.m_nEventStatus == EVENT_TYPE.VA_DWELL_TIME) ? COMMON_TEXTURE_INDEX.EVENT_VA_DWELL :
                (m_rStatus.m_nEventStatus == EVENT_TYPE.VA_OCCUPY) ? COMMON_TEXTURE_INDEX.EVENT_VA_OCCUPY :
                COMMON_TEXTURE_INDEX.EVENT_EXTERNAL;

            // The external-event texture is refilled each call with m_color_EventColor: the locked
            // memory is wrapped in a Bitmap using the texture pitch so GDI+ writes into it
            // directly, and the Bitmap is disposed before the unlock.
            if (nTxtIdx == COMMON_TEXTURE_INDEX.EVENT_EXTERNAL)
            {
                int nPitch = 0;
                IntPtr pDstPointer = IntPtr.Zero;
                pDstPointer = m_lstTexture[(int)nTxtIdx].LockRectangle(0, LockFlags.Discard, out nPitch);

                if ((nPitch != 0) && (pDstPointer != IntPtr.Zero))
                {
                    using (Bitmap imgTemp = new Bitmap(m_lstTexture[(int)nTxtIdx].nWidth, m_lstTexture[(int)nTxtIdx].nHeight, 
                        nPitch, PixelFormat.Format32bppPArgb, pDstPointer))
                    {
                        using (Graphics g = Graphics.FromImage(imgTemp))
                        {
                            g.Clear(m_rStatus.m_color_EventColor);
                        }
                    }

                    m_lstTexture[(int)nTxtIdx].UnlockRectangle(0);
                }
            }

            if (m_rStatus.m_bEventLineBlink)
            {
                long nTick = Win32API.GetTickCount();

                long nNumBlinkPerSec = 3;
                // Three blinks per second gives a 166 ms half period (1000 / 3 = 333, / 2 = 166);
                // at tick remainder 400, 400 / 166 = 2, and 2 % 2 = 0 selects black.
                long nTickToggle = (1000 / nNumBlinkPerSec) / 2;
                long nTimeIn1Sec = nTick % 1000;
                long nToggling = (nTimeIn1Sec / nTickToggle) % 2;

                if (nToggling == 0)
                {
                    // The dark half of the blink shows the BLACK texture in place of the event
                    // colour.
                    nTxtIdx = COMMON_TEXTURE_INDEX.BLACK;
                }
            }

            m_rDxDevice.SetTexture(0, m_lstTexture[(int)nTxtIdx].PtrOutTexture);

            m_rDxDevice.SetStreamSource(m_VertexBuf2.PtrOutVertexBuffer, m_VertexBuf2.nVetexTypeSize);
            m_rDxDevice.SetFVF(m_VertexBuf2.DwD3DFVF);
            m_rDxDevice.SetIndices(m_IndexBuf2[1].PtrOutIndexBuffer);
            // Index buffer 1 holds the event line geometry.
            m_rDxDevice.DrawIndexedPrimitive(8, 8, 8);

            // While blinking, the border from index buffer 0 is drawn with the same texture,
            // standing in for RenderSelectLine.
            if (m_rStatus.m_bEventLineBlink)
            {
                m_rDxDevice.SetIndices(m_IndexBuf2[0].PtrOutIndexBuffer);
                m_rDxDevice.DrawIndexedPrimitive(0, 8, 8);
            }
        }

        private bool SetEventTexture()
        {
            // Returns true only when it has attempted to fill m_texEvent, which needs the
            // screen-colour option, the texture, blinking, the OSD EVENT bit, open media and an
            // active event.
            if (!(m_bEventScreenColor))
            {
                return false;
            }

            if ((m_texEvent == null) || !m_rStatus.m_bEventLineBlink)
            {
                return false;
            }

            if (((int)m_nDisplayOSD & (int)DISPLAY_OSD_TYPE.EVENT) != (int)DISPLAY_OSD_TYPE.EVENT)
            {
                return false;
            }

            if (!m_rStatus.m_bMediaOpen || (m_rStatus.m_nEventStatus == EVENT_TYPE.NONE))
            {
                return false;
            }

            // Uses the same 166 ms phase as RenderEventLine, so the screen tint and the line blink
            // in step; the even phase returns false.
            long nTick = Win32API.GetTickCount();
            long nNumBlinkPerSec = 3;
            long nTickToggle = (1000 / nNumBlinkPerSec) / 2;
            long nTimeIn1Sec = nTick % 1000;
            long nToggling = (nTimeIn1Sec / nTickToggle) % 2;

            if (nToggling == 0)
            {
                return false;
            }

            Color clrEvent = System.Drawing.Color.Black;
            // Picks the colour for the event type; any type not listed, including
            // DIRECTION_MATCHING, uses m_color_External.
            clrEvent = (m_rStatus.m_nEventStatus == EVENT_TYPE.NONE) ? System.Drawing.Color.Black :
                        (m_rStatus.m_nEventStatus == EVENT_TYPE.DEVICE_ALARM_IN) ? m_color_DeviceSensor :
                        (m_rStatus.m_nEventStatus == EVENT_TYPE.CAMERA_MOTION_DETECT) ? m_color_CameraMotionDetect :
                        (m_rStatus.m_nEventStatus == EVENT_TYPE.CAMERA_VIDEO_LOSS) ? m_color_CameraVideoLoss :
                        (m_rStatus.m_nEventStatus == EVENT_TYPE.CAMERA_VIDEO_ANALYSIS) ? m_color_CameraVideoAnalysis :
                        (m_rStatus.m_nEventStatus == EVENT_TYPE.CAMERA_FOG_DETECT) ? m_color_FogDetect :
                        (m_rStatus.m_nEventStatus == EVENT_TYPE.CAMERA_AUDIO_DETECT) ? m_color_CameraAudioDetect :
                        (m_rStatus.m_nEventStatus == EVENT_TYPE.VIDEO_ANALYSIS_INTRUSIVE_PROTECTION) ? m_color_Intrusion_Detect :
                        (m_rStatus.m_nEventStatus == EVENT_TYPE.VA_DWELL_TIME) ? m_color_VA_Dwell :
                        (m_rStatus.m_nEventStatus == EVENT_TYPE.VA_OCCUPY) ? m_color_VA_Occupy : m_color_External;

            int nPitch = 0;
            IntPtr pDstPointer = IntPtr.Zero;
            pDstPointer = m_texEvent.LockRectangle(0, LockFlags.Discard, out nPitch);
            
            if ((nPitch != 0) && (pDstPointer != IntPtr.Zero))
            {
                // As in RenderEventLine, the locked texture memory backs a Bitmap so clearing it
                // fills the texture.
                using (Bitmap imgTemp = new Bitmap(m_texEvent.nWidth, m_texEvent.nHeight,
                    nPitch, PixelFormat.Format32bppPArgb, pDstPointer))
                {
                    using (Graphics g = Graphics.FromImage(imgTemp))
                    {
                        // Alpha 150 of 255 gives a semi-transparent tint in the event colour.
                        g.Clear(System.Drawing.Color.FromArgb(150, clrEvent.R, clrEvent.G, clrEvent.B));
                    }
                }

                m_texEvent.UnlockRectangle(0);
            }

            return true;
        }

        /// <summary>
        /// bList clears the figure list, bTemp drops the figure being drawn, and bExMask (default
        /// true) keeps MASK_RECT figures while disposing the rest.
        /// </summary>
        public void ResetFigure(bool bList, bool bTemp, bool bExMask = true)
        {
            if (bList && (m_lstFigures != null))
            {
                lock (m_lstFigures)
                {
                    if (bExMask) //except Mask
                    {
                        // Masks are gathered, the others disposed, then the list is rebuilt with
                        // only the masks in their original order.
                        List<Figure> lstFigureMask = new List<Figure>();

                        foreach (Figure rFigure in m_lstFigures)
                        {
                            if (rFigure.m_nFigureType == Figure.FIGURE_TYPE.MASK_RECT)
                            {
                                lstFigureMask.Add(rFigure);
                            }
                            else
                            {
                                rFigure.Dispose();
                            }
                        }

                        m_lstFigures.Clear();

                        foreach (Figure tempFigure in lstFigureMask)
                        {
                            m_lstFigures.Add(tempFigure);
                        }

                        lstFigureMask.Clear();
                        lstFigureMask = null;
                    }
                    else //all
                    {
                        // Without the mask exception every figure is disposed before the list is
                        // emptied.
                        foreach (Figure rFigure in m_lstFigures)
                        {
                            rFigure.Dispose();
                        }

                        m_lstFigures.Clear();
                    }
                }
            }

            if (bTemp)
            {
                // The in-progress figure is disposed under its own lock and cleared, so the next
                // click in SetFigureRect starts a new one.
                if (m_FigureTemp != null)
                {
                    lock (m_FigureTemp)
                    {
                        m_FigureTemp.Dispose();
                        m_FigureTemp = null;
                    }
                }
            }

            // The flag tells the render side the figures changed; index -1 means no figure is
            // selected.
            m_bResetFigure = true;
            m_nSelectedFigureIndex = -1;
        }

        /// <summary>
        /// Returns new Figure objects copying points, figure type, event type, original size and
        /// start/end times; selection and hover state are not copied. Gives an empty list when
        /// m_lstFigures is null.
        /// </summary>
        public List<Figure> GetFigures()
        {
            List<Figure> lstFigures = new List<Figure>();
            Figure rNewFigure;
            int i;

            if (m_lstFigures != null)
            {
                lock (m_lstFigures)
                {
                    foreach (Figure rFigure in m_lstFigures)
                    {
                        
                        rNewFigure = new Figure();

                        for (i = 0; i < rFigure.m_lstPoints.Count; i++)
                        {
                            // Point is a struct, so each point is copied by value and the returned
                            // figures do not share points with the list.
                            rNewFigure.m_lstPoints.Add(rFigure.m_lstPoints[i]);
                        }

                        rNewFigure.m_nFigureType = rFigure.m_nFigureType;
                        rNewFigure.m_nEventType = rFigure.m_nEventType;
                        rNewFigure.m_SizeOrg = rFigure.m_SizeOrg;

                        // The times are rebuilt from their year-through-second and DST fields
                        // rather than shared.
                        rNewFigure.m_tStart = new SYSTEM_TIME((int)rFigure.m_tStart.wYear,
                                                (int)rFigure.m_tStart.wMonth,
                                                (int)rFigure.m_tStart.wDay,
                                                (int)rFigure.m_tStart.wHour,
                                                (int)rFigure.m_tStart.wMinute,
                                                (int)rFigure.m_tStart.wSecond,
                                                (int)rFigure.m_tStart.bDST
                                                );

                        rNewFigure.m_tEnd = new SYSTEM_TIME((int)rFigure.m_tEnd.wYear,
                                                (int)rFigure.m_tEnd.wMonth,
                                                (int)rFigure.m_tEnd.wDay,
                                                (int)rFigure.m_tEnd.wHour,
                                                (int)rFigure.m_tEnd.wMinute,
                                                (int)rFigure.m_tEnd.wSecond,
                                                (int)rFigure.m_tEnd.bDST
                                                );

                        lstFigures.Add(rNewFigure);
                    }
                }
            }

            return lstFigures;
        }

        public void DelSelecteFigure()
        {
            if (m_lstFigures != null)
            {
                lock (m_lstFigures)
                {
                    // The selection index must be within the list; -1 or a stale index does
                    // nothing.
                    if ((m_lstFigures.Count > m_nSelectedFigureIndex) && (m_nSelectedFigureIndex >= 0))
                    {
                        m_lstFigures[m_nSelectedFigureIndex].Dispose();
                        m_lstFigures.RemoveAt(m_nSelectedFigureIndex);
                    }
                }
            }
        }

        public bool DelOveredFigure()
        {
            if (m_lstFigures != null)
            {
                lock (m_lstFigures)
                {
                    // Only the first hovered figure is removed; returning right after RemoveAt
                    // avoids stepping over the shifted entries.
                    for (int i = 0; i < m_lstFigures.Count; i++)
                    {
                        if (m_lstFigures[i].m_bOvered)
                        {
                            m_lstFigures[i].Dispose();
                            m_lstFigures.RemoveAt(i);
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public void SetFigureTime(SYSTEM_TIME tStart, SYSTEM_TIME tEnd)
        {
            if (m_lstFigures != null)
            {
                lock (m_lstFigures)
                {
                    // Applies only to the selected figure, and only when the index is in range.
                    if ((m_lstFigures.Count > m_nSelectedFigureIndex) && (m_nSelectedFigureIndex >= 0))
                    {
                        m_lstFigures[m_nSelectedFigureIndex].m_tStart = tStart;
                        m_lstFigures[m_nSelectedFigureIndex].m_tEnd = tEnd;
                    }
                }
            }
        }

        public void SetFigureEvent(Figure.EVENT_TYPE nEventType)
        {
            if (m_lstFigures != null)
            {
                lock (m_lstFigures)
                {
                    // Same in-range check as SetFigureTime; other figures keep their event type.
                    if ((m_lstFigures.Count > m_nSelectedFigureIndex) && (m_nSelectedFigureIndex >= 0))
                    {
                        m_lstFigures[m_nSelectedFigureIndex].m_nEventType = nEventType;
                    }
                }
            }
        }

        public void SetFigureList(List<Figure> lstFigures)
        {
            // Disposes the non-mask figures and the temp figure first, then stores the caller's
            // list itself rather than a copy.
            ResetFigure(true, true);

            // When m_lstFigures is null the given list is not stored.
            if (m_lstFigures != null)
            {
                lock (m_lstFigures)
                {
                    m_lstFigures = null;
                    m_lstFigures = lstFigures;
                }
            }
        }


        public bool SetFigureRect(int MouseX, int MouseY, bool bClick, Figure.FIGURE_TYPE nFigureType, RECORDER_TYPE recorderType)
        {
            int x = MouseX;
            int y = MouseY;

            // Maps the mouse position from display to figure-texture pixels; for example DispRect
            // X 100, width 800, texture width 1600 and mouse X 500 give (500 - 100) × 1600 / 800 =
            // 800.
            x = (int)(((float)MouseX - m_DispRect.X) * m_sizeFigureTexture.Width / m_DispRect.Width);
            y = (int)(((float)MouseY - m_DispRect.Y) * m_sizeFigureTexture.Height / m_DispRect.Height);


            if (bClick)
            {
                // A click is refused when the figure limit is reached or, except for masks, when
                // the point lies in the safe zone.
                if (IsMaxFigure(nFigureType, recorderType))
                {
                    return false;
                }

                if ((nFigureType != Figure.FIGURE_TYPE.MASK_RECT) && IsInSafeZone(new Point(x, y)))
                {
                    return false;
                }

                // The first click only creates the temp figure anchored at the mapped point; the
                // method still returns false.
                if (m_FigureTemp == null)
                {
                    m_FigureTemp = new Figure(x, y, nFigureType, m_sizeFigureTexture);
                }
                else
                {
                    Figure figureTemp = null;

                    lock (m_FigureTemp)
                    {
                        if ((m_FigureTemp.m_lstPoints != null) && (m_FigureTemp.m_lstPoints.Count > 0))
                        {
                            // If the figure texture was resized since the anchor was set, the
                            // anchor is rescaled; for example X 400 at width 800 becomes 800 at
                            // width 1600.
                            if ((m_FigureTemp.m_SizeOrg.Width != m_sizeFigureTexture.Width) ||
                                (m_FigureTemp.m_SizeOrg.Height != m_sizeFigureTexture.Height))
                            {
                                Point ptBase = m_FigureTemp.m_lstPoints[0];
                                ptBase.X = (int)(ptBase.X * (float)((float)m_sizeFigureTexture.Width / (float)m_FigureTemp.m_SizeOrg.Width));
                                ptBase.Y = (int)(ptBase.Y * (float)((float)m_sizeFigureTexture.Height / (float)m_FigureTemp.m_SizeOrg.Height));
                                m_FigureTemp.m_lstPoints[0] = ptBase;

                                m_FigureTemp.m_SizeOrg = m_sizeFigureTexture;
                            }

                            // The second click closes the rectangle: corners go anchor, (x, y0),
                            // (x, y), (x0, y); width and height are negative when dragging up or
                            // left.
                            int nWidth = x - m_FigureTemp.m_lstPoints[0].X;
                            int nHeight = y - m_FigureTemp.m_lstPoints[0].Y;

                            Point pt1 = new Point(m_FigureTemp.m_lstPoints[0].X + nWidth, m_FigureTemp.m_lstPoints[0].Y);
                            Point pt2 = new Point(m_FigureTemp.m_lstPoints[0].X + nWidth, m_FigureTemp.m_lstPoints[0].Y + nHeight);
                            Point pt3 = new Point(m_FigureTemp.m_lstPoints[0].X, m_FigureTemp.m_lstPoints[0].Y + nHeight);
                            
                            figureTemp = new Figure(m_FigureTemp.m_lstPoints[0].X, m_FigureTemp.m_lstPoints[0].Y, nFigureType, m_sizeFigureTexture);
                            figureTemp.m_lstPoints.Add(pt1);
                            figureTemp.m_lstPoints.Add(pt2);
                            figureTemp.m_lstPoints.Add(pt3);

                            // The temp figure is disposed and cleared whether or not the new
                            // figure ends up in the list.
                            m_FigureTemp.Dispose();
                            m_FigureTemp = null;
                        }
                    }

                    if (m_lstFigures != null)
                    {
                        lock (m_lstFigures)
                        {
                            if (figureTemp != null)
                            {
                                figureTemp.m_bSeleted = true;
                                // The new figure becomes selected; its index is the count before
                                // the add.
                                m_nSelectedFigureIndex = m_lstFigures.Count;

                                m_lstFigures.Add(figureTemp);

                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                // Mouse moves only update the preview: the anchor is rescaled if needed, the
                // current point stored, and the error flag set when a non-mask figure points into
                // the safe zone.
                if (m_FigureTemp != null)
                {
                    lock (m_FigureTemp)
                    {
                        if ((m_FigureTemp.m_SizeOrg.Width != m_sizeFigureTexture.Width) ||
                            (m_FigureTemp.m_SizeOrg.Height != m_sizeFigureTexture.Height))
                        {
                            Point ptBase = m_FigureTemp.m_lstPoints[0];
                            ptBase.X = (int)(ptBase.X * (float)((float)m_sizeFigureTexture.Width / (float)m_FigureTemp.m_SizeOrg.Width));
                            ptBase.Y = (int)(ptBase.Y * (float)((float)m_sizeFigureTexture.Height / (float)m_FigureTemp.m_SizeOrg.Height));
                            m_FigureTemp.m_lstPoints[0] = ptBase;

                            m_FigureTemp.m_SizeOrg = m_sizeFigureTexture;
                        }

                        m_FigureTemp.m_PosTemp.X = x;
                        m_FigureTemp.m_PosTemp.Y = y;
                        if (nFigureType != Figure.FIGURE_TYPE.MASK_RECT)
                        {
                            if (IsInSafeZone(m_FigureTemp.m_PosTemp))
                            {
                                m_FigureTemp.m_bError = true;
                            }
                            else
                            {
                                m_FigureTemp.m_bError = false;
                            }
                        }
                    }
                }
            }

            // Returns true only when a finished rectangle was added to the list.
            return false;
        }
    }
}
