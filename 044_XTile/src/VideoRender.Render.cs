/*
 * Reads back and draws one video tile through a Direct3D wrapper. GetCaptureImage copies the video
 * texture under VideoTxtLock and converts it into a packed three-byte-per-pixel buffer.
 * SetAspectRatio and SetFullScreen only record requests. ChangeAspectRatio and ChangeFullScreen
 * recompute the display rectangle and the video quad, vertices 4 to 7. Render holds lock(this) for
 * a whole frame, the same lock ChangeAspectRatio takes to upload vertices, and calls
 * RenderVideoPlain, which binds the video texture plus optional overlay and brightness/contrast
 * stages. m_Video2Status, set by RenderVideoPlain, then decides whether Render draws the zoom and
 * icon layers.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using System.Windows.Forms;
using System.Diagnostics;

using System.Resources;
using CommonLib;
using CommonLib.Control;
using DxLibDirect3D;
using LogLib;

namespace XTile
{
    internal partial class VideoRender : IDisposable
    {
        /// <summary>
        /// Fills btFrame with the current video texture as three bytes per pixel, row after row
        /// with no padding. The pixel size is the image size divided by m_nDevideVideo. The
        /// caller's buffer is reused when its length already fits and replaced otherwise, which is
        /// why it is passed by ref.
        /// </summary>
        public void GetCaptureImage(ref int nWidth, ref int nHeight, ref byte[] btFrame)
        {
            int nPitch = 0;
            byte[] btVideoTxt = null;

            // The size is written back before any check, so the caller gets it even when no frame
            // is copied. Example: 1920x1080 with a divisor of 2 gives 960x540. A divisor of zero
            // throws DivideByZeroException here.
            nWidth = m_rStatus.m_nImgWidth / m_rStatus.m_nDevideVideo;
            nHeight = m_rStatus.m_nImgHeight / m_rStatus.m_nDevideVideo;

            // With a zero size or no texture, btFrame is left untouched and the method returns.
            if (nWidth == 0 || nHeight == 0 || m_TxtVideo == null)
                return;

            // 960x540 needs 960*540*3 = 1,555,200 bytes. A buffer of any other length, or null, is
            // replaced by a new zero-filled array.
            if(btFrame == null || nWidth * nHeight * 3 != btFrame.Length)
                btFrame = new byte[nWidth * nHeight * 3];

            // Change pixel format - Start
            if (m_PixFormat == Format.X8R8G8B8 || m_PixFormat == Format.A8R8G8B8)
            {
                // The texture is locked and copied only while VideoTxtLock is held, so other
                // holders of that lock cannot touch it mid-copy. The pixel conversion then runs on
                // the private copy, outside the lock.
                lock (VideoTxtLock)
                {
                    IntPtr ptrVideoTxt = IntPtr.Zero;
                    ptrVideoTxt = m_TxtVideo.LockRectangle(0, (LockFlags)0, out nPitch);
                    // The copy takes whole locked rows, pitch bytes each, because the pitch can be
                    // wider than the visible pixels.
                    btVideoTxt = new byte[nPitch * nHeight];
                    Marshal.Copy(ptrVideoTxt, btVideoTxt, 0, btVideoTxt.Length);
                    m_TxtVideo.UnlockRectangle(0);
                }

                // Each four-byte texel is stored as blue, green, red, then the unused or alpha
                // byte in memory. Keeping bytes 0 to 2 gives blue, green, red output and drops the
                // fourth byte.
                for (int row = 0; row < nHeight; ++row)
                {
                    for (int col = 0; col < nWidth; ++col)
                    {
                        btFrame[row * nWidth * 3 + col * 3] = btVideoTxt[row * nPitch + col * 4];
                        btFrame[row * nWidth * 3 + col * 3 + 1] = btVideoTxt[row * nPitch + col * 4 + 1];
                        btFrame[row * nWidth * 3 + col * 3 + 2] = btVideoTxt[row * nPitch + col * 4 + 2];
                    }
                }
                return;
            }
            else if (m_PixFormat == Format.R8G8B8)
            {
                // Same locked readback as above. Here texels are already three bytes, so no
                // per-pixel work is needed.
                lock (VideoTxtLock)
                {
                    IntPtr ptrVideoTxt = IntPtr.Zero;
                    ptrVideoTxt = m_TxtVideo.LockRectangle(0, (LockFlags)0, out nPitch);
                    btVideoTxt = new byte[nPitch * nHeight];
                    Marshal.Copy(ptrVideoTxt, btVideoTxt, 0, btVideoTxt.Length);
                    m_TxtVideo.UnlockRectangle(0);
                }

                for (int row = 0; row < nHeight; ++row)
                {
                    // One block copy per row moves nWidth*3 bytes and skips whatever padding lies
                    // between nWidth*3 and the pitch.
                    Buffer.BlockCopy(btVideoTxt, (row * nPitch), btFrame, (row * nWidth * 3), nWidth * 3);
                }
                return;
            }
            else if (m_PixFormat == Format.R5G6B5)
            {
                lock (VideoTxtLock)
                {
                    IntPtr ptrVideoTxt = IntPtr.Zero;
                    ptrVideoTxt = m_TxtVideo.LockRectangle(0, (LockFlags)0, out nPitch);
                    btVideoTxt = new byte[nPitch * nHeight];
                    Marshal.Copy(ptrVideoTxt, btVideoTxt, 0, btVideoTxt.Length);
                    m_TxtVideo.UnlockRectangle(0);
                }

                // Each pixel is two bytes. Byte 0 is the low byte of the 16-bit value and byte 1
                // the high byte.
                for (int row = 0; row < nHeight; row++)
                {
                    for (int col = 0; col < nWidth; col++)
                    {
                        int nB = btVideoTxt[row * nPitch + col * 2];
                        int nG = btVideoTxt[row * nPitch + col * 2 + 1];

                        int color = (nG << 8) + nB;

                        // The texture's low byte lands in byte 0 and the high byte in byte 1, so
                        // color is the little-endian 16-bit pixel. Output byte 2 takes the top
                        // five bits (red, bits 11-15), scaled by 8, so 0x1F becomes 248 and full
                        // white never reaches 255.
                        btFrame[row * nWidth * 3 + col * 3 + 2] = (byte)(((color >> 11) * 8));
                        // Green is the six bits 5 to 10, scaled by 4, so a green field of 63
                        // becomes 252.
                        btFrame[row * nWidth * 3 + col * 3 + 1] = (byte)((((color >> 5) & 63) * 4));
                        // The low five bits (blue) go to output byte 0, the same blue, green, red
                        // order as the 32-bit and 24-bit branches.
                        btFrame[row * nWidth * 3 + col * 3] = (byte)(((color & 31) * 8));
                    }
                }
            }
            else if (m_PixFormat == Format.X1R5G5B5)
            {
                lock (VideoTxtLock)
                {
                    IntPtr ptrVideoTxt = IntPtr.Zero;
                    ptrVideoTxt = m_TxtVideo.LockRectangle(0, (LockFlags)0, out nPitch);
                    btVideoTxt = new byte[nPitch * nHeight];
                    Marshal.Copy(ptrVideoTxt, btVideoTxt, 0, btVideoTxt.Length);
                    m_TxtVideo.UnlockRectangle(0);
                }

                for (int row = 0; row < nHeight; row++)
                {
                    for (int col = 0; col < nWidth; col++)
                    {
                        // The 16-bit value is assembled the same way as in the R5G6B5 branch
                        // above.
                        int nB = btVideoTxt[row * nPitch + col * 2];
                        int nG = btVideoTxt[row * nPitch + col * 2 + 1];

                        int color = (nG << 8) + nB;

                        // X1R5G5B5 has three five-bit fields (red, green, blue) at bits 10, 5
                        // and 0, written blue first like the other branches. Bit 15 is dropped by
                        // the 0x1f mask, and each field is scaled by 8 to 0-248. Example: 0x7FFF
                        // gives 248, 248, 248.
                        btFrame[row * nWidth * 3 + col * 3 + 2] = (byte)((((color >> 10) & 0x1f) * 8));
                        btFrame[row * nWidth * 3 + col * 3 + 1] = (byte)((((color >> 5) & 0x1f) * 8));
                        btFrame[row * nWidth * 3 + col * 3] = (byte)(((color & 0x1f) * 8));
                    }
                }
                return;
            }
            // Change pixel format - End
        }

        /// <summary>
        /// Only stores the setting and raises m_bNeedChangeAspectRatio. No vertices change here;
        /// ChangeAspectRatio does that work.
        /// </summary>
        public void SetAspectRatio(bool bKeepAspectRatio)
        {
            m_rStatus.m_bKeepAspectRatio = bKeepAspectRatio;
            m_bNeedChangeAspectRatio = true;
        }

        /// <summary>
        /// Fits the video into m_TileRect, either letterboxed to keep the image ratio or stretched
        /// to fill it. It then rebuilds vertices 4 to 7 with their texture coordinates and uploads
        /// all vertices.
        /// </summary>
        private void ChangeAspectRatio(bool bKeepAspectRatio)
        {
            float x = 0.0f;
            float y = 0.0f;
            float width = 0f;
            float height = 0f;
            float size = 1.0f;
            float z = 0.0f;

            // Without a known image size the ratio cannot be computed, so the stretched path is
            // taken even when keeping the ratio was requested.
            if (bKeepAspectRatio && (m_rStatus.m_nImgWidth != 0 && m_rStatus.m_nImgHeight != 0))
            {
                float nImgRatio = (float)m_rStatus.m_nImgWidth / (float)m_rStatus.m_nImgHeight;
                float nWndTileRatio = (float)m_TileRect.Width / (float)m_TileRect.Height;

                // Example: a 1920x1080 image (ratio 1.78) in an 800x600 tile (ratio 1.33) is
                // wider, so the width stays 800 and the height becomes 800/1.78 = 450. Y moves
                // down by (600-450)/2 = 75. A narrower image keeps the tile height and centres
                // horizontally instead.
                if (nImgRatio > nWndTileRatio)
                {
                    m_DispRect.Width = m_TileRect.Width;
                    m_DispRect.Height = (int)(m_TileRect.Width / nImgRatio);
                    m_DispRect.X = m_TileRect.X;
                    m_DispRect.Y = m_TileRect.Y + (m_TileRect.Height - m_DispRect.Height) / 2;
                }
                else
                {
                    m_DispRect.Width = (int)(m_TileRect.Height * nImgRatio);
                    m_DispRect.Height = m_TileRect.Height;
                    m_DispRect.X = m_TileRect.X + (m_TileRect.Width - m_DispRect.Width) / 2;
                    m_DispRect.Y = m_TileRect.Y;
                }
            }
            else
            {
                //X-scree aspect ratio를 변경할 경우 문제 발생
                m_DispRect = m_TileRect;
            }
            
            // The size is taken from m_DispRect, but the origin below is centred from m_Vertex[0]
            // rather than from m_DispRect's X and Y.
            width = m_DispRect.Width;
            height = m_DispRect.Height;

            // Half the spare width is added to X and half the spare height subtracted from Y,
            // because Y in this vertex space decreases downward from vertex 0's corner.
            x = m_Vertex[0].X + (m_TileRect.Width - width) / 2;
            y = m_Vertex[0].Y - (m_TileRect.Height - height) / 2;

            //x-screen pixel 계산으로 인해서, 화면에 디스플레이 되는 Rect width sizing
            //x-screen의 display rect size 보다 월등히 작은 video일 경우, 한 화면에서만 pixel size가 겅실할 수 있기 때문에,
            //다른 화면 aspect ratio와 동기화 하여, pixel 크기를 변경하여 준다.
            //16:9에서 아래처럼 작아 지는 현상은, 현재 TileRect의 패턴이 4:3 이기 때문
            //Width=31, Height=26, NativeWidth=1, NativeHeight=1
            //X=0,Y=1, Width=1080, Height=949
            if (m_nViewerType == MAN_TYPE.FULL_SCREEN && 
                m_XScreenFullRect.Width != 0 && m_XScreenFullRect.Height != 0 && 
                m_XScreenDispRect.Width != 0 && m_XScreenDispRect.Height != 0
                && m_nLayoutPattern == LAYOUT_PATTERN.LAYOUT_1x1)
            {
                // The clamp runs after x and y are fixed, so a clamped quad keeps its top-left
                // corner and shrinks toward it.
                width = (width > m_XScreenDispRect.Width) ? m_XScreenDispRect.Width : width;
                height = (height > m_XScreenDispRect.Height) ? m_XScreenDispRect.Height : height;
            }

            // size (1.0) insets every edge by one unit. Vertex 4 is top-left, 5 top-right, 6
            // bottom-left and 7 bottom-right.
            m_Vertex[4].X = x + size;
            m_Vertex[4].Y = y - size;
            m_Vertex[4].Z = z;

            m_Vertex[5].X = x + width - size;
            m_Vertex[5].Y = y - size;
            m_Vertex[5].Z = z;

            m_Vertex[6].X = x + size;
            m_Vertex[6].Y = y - height + size;
            m_Vertex[6].Z = z;

            m_Vertex[7].X = x + width - size;
            m_Vertex[7].Y = y - height + size;
            m_Vertex[7].Z = z;

            // Under digital zoom the texture coordinates are left as they are, so any zoom window
            // already in them survives an aspect change.
            if (!m_rStatus.m_bDigitalZoom)
            {
                if (!m_rStatus.m_bFlip)
                {
                    m_Vertex[4].Tu = 0; m_Vertex[4].Tv = 0;
                    m_Vertex[5].Tu = 1; m_Vertex[5].Tv = 0;
                    m_Vertex[6].Tu = 0; m_Vertex[6].Tv = 1;
                    m_Vertex[7].Tu = 1; m_Vertex[7].Tv = 1;
                }
                else
                {
                    // Flip swaps Tv between top and bottom, which mirrors the picture vertically.
                    // Tu is unchanged.
                    m_Vertex[4].Tu = 0; m_Vertex[4].Tv = 1;
                    m_Vertex[5].Tu = 1; m_Vertex[5].Tv = 1;
                    m_Vertex[6].Tu = 0; m_Vertex[6].Tv = 0;
                    m_Vertex[7].Tu = 1; m_Vertex[7].Tv = 0;
                }
            }

            // Render draws under the same lock(this), so the vertex upload cannot interleave with
            // a frame being drawn.
            lock (this)
            {
                m_VertexBuf.SetVertex_PositionedTextured(m_Vertex);
            }
        }
        
        /// <summary>
        /// Records the request and raises m_bNeedChangeFullScreen. The rectangle change itself
        /// happens in ChangeFullScreen.
        /// </summary>
        public void SetFullScreen(bool bFull)
        {
            m_bFullScreen = bFull;
            m_bNeedChangeFullScreen = true;
        }

        /// <summary>
        /// Switches the tile between the whole window and its own rectangle, then recomputes the
        /// real-size zoom ratio and the zoom centre for the new display rectangle.
        /// </summary>
        private void ChangeFullScreen(bool bFull)
        {
            if (bFull) {
                // Full screen covers the whole window. m_OrgTileRect is still passed as the third
                // argument, so the original tile rectangle stays known to SetTileRect.
                m_TileRect = new Rectangle(0, 0, m_WndSize.Width, m_WndSize.Height);
                SetTileRect(m_TileRect, m_WndSize, m_OrgTileRect);
            }
            else {
                // Leaving full screen restores the saved rectangle and passes it in both rectangle
                // positions.
                m_TileRect = m_OrgTileRect;
                SetTileRect(m_TileRect, m_WndSize, m_TileRect);
            }

            // In real-size mode the zoom ratio is image width over display width, floored at 1.
            // Example: 1920 over 960 gives 2.0, while 640 over 960 gives 0.67, which becomes 1, so
            // the image is never shrunk.
            if (m_rStatus.m_bRealSize)
            {
                m_rStatus.m_fDzRatio = (float)m_rStatus.m_nImgWidth / (float)m_DispRect.Width;
                if (m_rStatus.m_fDzRatio < 1) m_rStatus.m_fDzRatio = 1;
            }

            // Re-applies the stored zoom centre so the zoom window is recomputed against the new
            // display rectangle.
            SetDigitalZoomCenter(m_DzTCenterPos.X, m_DzTCenterPos.Y);
        }

        /// <summary>
        /// Stores the grid size and copies an nRow by nCol block. Both ucGrid and m_ucMotionGrid
        /// must be at least that large, or the copy throws IndexOutOfRangeException.
        /// </summary>
        public void SetMotionGrid(int nCol, int nRow, byte[,] ucGrid)
        {
            m_nMotGridCol = nCol;
            m_nMotGridRow = nRow;
            for (int row = 0; row < nRow; row++)
            {
                for (int col = 0; col < nCol; col++)
                {
                    m_ucMotionGrid[row, col] = ucGrid[row, col];
                }
            }
        }

        /// <summary>
        /// Reports the stored size and copies into the caller's array, which must already be
        /// allocated at least that large. ucGrid is never reassigned despite being passed by ref.
        /// </summary>
        public void GetMotionGrid(ref int nCol, ref int nRow, ref byte[,] ucGrid)
        {
            nCol = m_nMotGridCol;
            nRow = m_nMotGridRow;
            for (int row = 0; row < nRow; row++)
            {
                for (int col = 0; col < nCol; col++)
                {
                    ucGrid[row, col] = m_ucMotionGrid[row, col];
                }
            }
        }

        /// <summary>
        /// Draws one whole frame while holding lock(this). The order is fixed: pending updates,
        /// matrices, overlay preparation, base plane, video plane, lines, then the media-dependent
        /// zoom, icon and text layers, heatmap and motion grid.
        /// </summary>
        public void Render(bool bSelectedScreen)
        {
            lock (this)
            {
                if (CreateBuffersFailed)
                    return;

                // In full screen, with media open, the OSD on, a merge event pending and
                // CheckOSDArea true, only the text layer is drawn. m_bMergeEvent is not cleared on
                // this path, so it repeats on later frames while the conditions hold.
                if (m_nViewerType == MAN_TYPE.FULL_SCREEN && m_rStatus.m_bMediaOpen && m_rStatus.m_bOSD && m_bMergeEvent && CheckOSDArea())
                {
                    m_Video2Status = TILE_STATUS.NONE;
                    Render2DText(false);
                    return;
                }
                
                // These pending-state checks run before SetupMatrix and before any drawing, so the
                // frame uses the updated vertices and rectangles.
                CheckOSDTexture();
                UpdateVertex();
                UpdateAspectRatio();
                UpdateDisplay();

                SetupMatrix();

                // The IV rule, metadata and figure layers are prepared before RenderVideoPlain,
                // which binds their textures as extra stages of the video quad.
                RenderIVRuleInfo();
                RenderMetaData();
                RenderFigure();

                // The base plane is drawn under the video only in these two screen modes.
                if (m_nScreenMode == SCREEN_MODE.SCREEN_MODE_2D || m_nScreenMode == SCREEN_MODE.SCREEN_MODE_3D_U)
                    RenderBasePlain();

                RenderVideoPlain();

                if (m_rStatus.m_bSelect)
                    RenderSelectLine(bSelectedScreen);

                RenderEventLine();

                if (m_rStatus.m_bMediaOpen)
                {
                    // m_Video2Status is NONE only when RenderVideoPlain actually drew video.
                    // Otherwise zoom and icons are skipped and the status image stands alone.
                    if (m_Video2Status == TILE_STATUS.NONE && !m_bSetupMode)
                    {
                        if(m_rStatus.m_bDigitalZoom)
                        {
                            RenderAreaZoom();
                            RenderDigitalZoom();
                        }

                        if (m_rStatus.m_bOSD && !m_rStatus.m_bCovert && !m_rStatus.m_bCameraOff)
                            RenderIcon();
                    }

                    // Area zoom is drawn whenever its flag is set, even when no video was drawn.
                    // With digital zoom on as well, RenderAreaZoom runs twice in one frame.
                    if (m_rStatus.m_bAreaZoom)
                        RenderAreaZoom();

                    if (m_rStatus.m_bOSD)
                        Render2DText(false);
                }

                 //Heatmap
                RenderHeatmap();

                if (m_rStatus.m_bMotionGrid)
                    RenderMotionGrid();

                // The merge event is consumed once a full frame has been drawn.
                if (m_bMergeEvent)
                    m_bMergeEvent = false;
            }
        }

        /// <summary>
        /// Draws the base quad from index buffer 0 with the first texture in m_lstTexture. It
        /// differs from the video quad only in the first draw argument (0 here, 4 there) and the
        /// index buffer.
        /// </summary>
        private void RenderBasePlain()
        {
            m_rDxDevice.SetTexture(0, m_lstTexture[0].PtrOutTexture);

            m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
            m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
            m_rDxDevice.SetIndices(m_IndexBuf[0].PtrOutIndexBuffer);
            m_rDxDevice.DrawIndexedPrimitive(0, 4, 2);

            // Unbinds stage 0 so the next draw does not inherit the base texture.
            m_rDxDevice.SetTexture(0, System.IntPtr.Zero);
        }

        /// <summary>
        /// Draws the video quad, vertices 4 to 7, or returns early with a status image.
        /// m_Video2Status is set to NONE only on a completed draw.
        /// </summary>
        private void RenderVideoPlain()
        {
            if (m_rStatus.m_bMediaOpen)
            {
                // The checks run in priority order: disabled, not connected, camera off or covert,
                // user full, panorama error, then the stream-specific checks. Only the first match
                // applies.
                if (m_rStatus.m_nStreamType != STREAM_TYPE.STREAM_TYPE_FACE_THUMBNAIL)
                {
                    if (m_rStatus.m_bDisable)
                    {
                        DrawTileImage(TILE_STATUS.DISABLE, true);
                        return;
                    }
                    else if (!m_rStatus.m_bConnect)
                    {
                        DrawTileImage(TILE_STATUS.CONNECT_ERROR, true);
                        return;
                    }
                    else if (m_rStatus.m_bCameraOff || m_rStatus.m_bCovert)
                    {
                        // Camera off or covert draws nothing here, so the area under the quad
                        // keeps what earlier steps drew.
                        return;
                    }
                    else if (m_rStatus.m_bUserFull)
                    {
                        DrawTileImage(TILE_STATUS.USER_FULL, true);
                        return;
                    }
                    else if (m_rStatus.m_bPanoramaErr)
                    {
                        DrawTileImage(TILE_STATUS.PANORAMA_ERROR, true);
                        return;
                    }
                    else if (m_rStatus.m_nStreamType == STREAM_TYPE.STREAM_TYPE_REALTIME)
                    {
                        // GetTickCount counts milliseconds. A stream opened more than 5000 ms ago
                        // that has received no media counts as video loss, even without a loss
                        // report.
                        if (m_rStatus.m_bVideoLoss || (!m_rStatus.m_bMediaRecved && m_rStatus.m_tMediaOpenTick != 0 && Win32API.GetTickCount() - m_rStatus.m_tMediaOpenTick > 5000))
                        {
                            // The flag is latched, so later frames take this branch through
                            // m_bVideoLoss directly.
                            m_rStatus.m_bVideoLoss = true;
                            DrawTileImage(TILE_STATUS.VIDEO_LOSS, true);
                            return;
                        }
                    }
                    else if ((m_rStatus.m_nStreamType == STREAM_TYPE.STREAM_TYPE_PLAYBACK || m_rStatus.m_nStreamType == STREAM_TYPE.STREAM_TYPE_EXPORT) && m_rStatus.m_bNoData)
                    {
                        DrawTileImage(TILE_STATUS.NO_FILE, true);
                        return;
                    }
                }
                else
                {
                    // Face-thumbnail streams skip every connection and loss check. Only a missing
                    // file is shown.
                    if(m_rStatus.m_nStreamType == STREAM_TYPE.STREAM_TYPE_FACE_THUMBNAIL && m_rStatus.m_bNoData)
                    {
                        DrawTileImage(TILE_STATUS.NO_FILE, true);
                        return;
                    }
                }
            }
            else
            {
                // Without open media, a missing permission wins over the default tile image.
                if (m_rStatus.m_bNoRight)
                {
                    DrawTileImage(TILE_STATUS.NO_RIGHT, true);
                    return;
                }

                DrawTileImage(TILE_STATUS.QUAVILOR_LOGO, true);
                return;
            }

            // The status is set pessimistically first, so any return or exception below leaves it
            // marking the frame as not drawn with video.
            m_Video2Status = TILE_STATUS.QUAVILOR_LOGO;
            try
            {
                // Linear filtering is turned on for stage 0 only around this draw and reset to
                // NONE after it.
                if (RenderVideoTexture())
                {
                    m_rDxDevice.SetTexture(0, m_TxtVideo.PtrOutTexture);
                    m_rDxDevice.SetSamplerState(0, SamplerStateType.MAGFILTER, (int)DxSDK.TEXF.LINEAR);
                    m_rDxDevice.SetSamplerState(0, SamplerStateType.MINFILTER, (int)DxSDK.TEXF.LINEAR);
                }
                else
                {
                    // Without a usable video texture, the first list texture is bound to stage 0
                    // but nothing is drawn, and the status stays as set above.
                    m_rDxDevice.SetTexture(0, m_lstTexture[0].PtrOutTexture);
                    return;
                }

                // The activation flag is read once under m_IVTxtLock and reused by both branches
                // below.
                bool bIvRuleInfoActivated = false;
                lock (m_IVTxtLock)
                {
                    if (m_IVRuleInfo != null)
                        bIvRuleInfoActivated = m_IVRuleInfo.m_bActivated;
                }

                // n is the next free texture stage. Stage 0 holds the video, and every added stage
                // increments n, so the cleanup loops unbind exactly the stages used.
                int n = 1;

                bool bEventTexture = SetEventTexture();

                // At 50/50 no colour stages are needed. Otherwise brightness and contrast stages
                // are inserted before the overlays.
                if (m_rStatus.m_nBrightness == 50 && m_rStatus.m_nContrast == 50)
                {
                    lock (m_IVTxtLock)
                    {
                        // Overlays are stacked in a fixed order (IV rule, metadata, figure,
                        // event), each blended onto the result of the stages before it.
                        if (bIvRuleInfoActivated && m_bDisplayIvRule && m_txtIVRule != null)
                        {
                            m_rDxDevice.SetTexture(n, m_txtIVRule.PtrOutTexture);
                            m_rDxDevice.SetTextureStageState(n, TextureStageStateType.TEXCOORDINDEX, 0);
                            m_rDxDevice.SetTextureStageState(n, TextureStageStateType.COLOROP, (int)DxSDK.TEXOP.MODULATEINVALPHA_ADDCOLOR);
                            n++;
                        }
                    }

                    lock (m_MetaTxtLock)
                    {
                        if (m_bMetaDataRender)
                        {
                            m_rDxDevice.SetTexture(n, m_texMetaData.PtrOutTexture);
                            m_rDxDevice.SetTextureStageState(n, TextureStageStateType.TEXCOORDINDEX, 0);
                            m_rDxDevice.SetTextureStageState(n, TextureStageStateType.COLOROP, (int)DxSDK.TEXOP.MODULATEINVALPHA_ADDCOLOR);
                            n++;
                        }
                    }

                    lock (m_FigureTxtLock)
                    {
                        if (m_bFigureRender)
                        {
                            m_rDxDevice.SetTexture(n, m_texFigure.PtrOutTexture);
                            m_rDxDevice.SetTextureStageState(n, TextureStageStateType.TEXCOORDINDEX, 0);
                            m_rDxDevice.SetTextureStageState(n, TextureStageStateType.COLOROP, (int)DxSDK.TEXOP.MODULATEINVALPHA_ADDCOLOR);
                            n++;
                        }
                    }

                    if (bEventTexture)
                    {
                        m_rDxDevice.SetTexture(n, m_texEvent.PtrOutTexture);
                        m_rDxDevice.SetTextureStageState(n, TextureStageStateType.TEXCOORDINDEX, 0);
                        m_rDxDevice.SetTextureStageState(n, TextureStageStateType.COLOROP, (int)DxSDK.TEXOP.MODULATEINVALPHA_ADDCOLOR);
                        n++;
                    }

                    m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                    m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                    m_rDxDevice.SetIndices(m_IndexBuf[1].PtrOutIndexBuffer);
                    // Draws the video quad with index buffer 1. The first argument, 4, selects the
                    // vertices ChangeAspectRatio sets.
                    m_rDxDevice.DrawIndexedPrimitive(4, 4, 2);

                    // Every bound stage and the filters are reset, so later draws such as
                    // RenderEventLine start from stage 0 only.
                    m_rDxDevice.SetTexture(0, System.IntPtr.Zero);
                    for (int i = 1; i < n; i++)
                    {
                        m_rDxDevice.SetTexture(i, System.IntPtr.Zero);
                    }

                    m_rDxDevice.SetSamplerState(0, SamplerStateType.MAGFILTER, (int)DxSDK.TEXF.NONE);
                    m_rDxDevice.SetSamplerState(0, SamplerStateType.MINFILTER, (int)DxSDK.TEXF.NONE);
                }
                else
                {
                    // Example: brightness 50 gives 2.55*50 = 127.5, cast to alpha 127, and 100
                    // gives 255. Zero leaves alpha at 0.
                    float alpha1 = 0.0f, alpha2 = 0.0f;
                    if (m_rStatus.m_nBrightness != 0) alpha1 = 2.55f * (float)m_rStatus.m_nBrightness;
                    if (m_rStatus.m_nContrast != 0) alpha2 = 2.55f * (float)m_rStatus.m_nContrast;

                    lock (m_ColorTxtLock)
                    {
                        if (m_TxtBrightness != null && m_TxtContrast != null)
                        {
                            int nPitch = 0;
                            IntPtr ptrTextureOut = IntPtr.Zero;

                            // DISCARD lets the whole texture be rewritten. If the lock fails,
                            // drawing is skipped but the texture is still bound below with its old
                            // contents.
                            ptrTextureOut = m_TxtBrightness.LockRectangle(0, LockFlags.DISCARD, out nPitch);
                            if (nPitch != 0 && ptrTextureOut != IntPtr.Zero)
                            {
                                // The stride passed is the locked pitch, so GDI+ steps over any
                                // row padding.
                                using (Bitmap bmpTexture = new Bitmap(m_TxtBrightness.nWidth, m_TxtBrightness.nHeight, nPitch, PixelFormat.Format32bppPArgb, ptrTextureOut))
                                {
                                    using (Graphics gfxTexture = Graphics.FromImage(bmpTexture))
                                    {
                                        // Cleared through a premultiplied bitmap, each texel's
                                        // colour channels equal the alpha. So 50 gives about 0.5,
                                        // which ADDSIGNED (texture plus current minus 0.5) turns
                                        // into almost no change.
                                        gfxTexture.Clear(Color.FromArgb((int)alpha1, 255, 255, 255));
                                    }
                                }
                                m_TxtBrightness.UnlockRectangle(0);
                            }
                            m_rDxDevice.SetTexture(n, m_TxtBrightness.PtrOutTexture);
                            m_rDxDevice.SetTextureStageState(n, TextureStageStateType.TEXCOORDINDEX, 0);
                            // Brightness goes in stage 1 and contrast in stage 2, so the overlays
                            // that follow are blended after the colour adjustment.
                            m_rDxDevice.SetTextureStageState(n, TextureStageStateType.COLOROP, (int)DxSDK.TEXOP.ADDSIGNED);
                            n++;

                            ptrTextureOut = m_TxtContrast.LockRectangle(0, LockFlags.DISCARD, out nPitch);
                            if (nPitch != 0 && ptrTextureOut != IntPtr.Zero)
                            {
                                using (Bitmap bmpTexture2 = new Bitmap(m_TxtContrast.nWidth, m_TxtContrast.nHeight, nPitch, PixelFormat.Format32bppPArgb, ptrTextureOut))
                                {
                                    using (Graphics gfxTexture = Graphics.FromImage(bmpTexture2))
                                    {
                                        gfxTexture.Clear(Color.FromArgb((int)alpha2, 255, 255, 255));
                                    }
                                }
                                m_TxtContrast.UnlockRectangle(0);
                            }
                            m_rDxDevice.SetTexture(n, m_TxtContrast.PtrOutTexture);
                            m_rDxDevice.SetTextureStageState(n, TextureStageStateType.TEXCOORDINDEX, 0);
                            // MODULATE2X doubles the product, so a texel near 0.5 (value 50)
                            // leaves contrast nearly unchanged, and 100 roughly doubles it.
                            m_rDxDevice.SetTextureStageState(n, TextureStageStateType.COLOROP, (int)DxSDK.TEXOP.MODULATE2X);
                            n++;
                            // If either colour texture is null, this whole block is skipped,
                            // overlays included, and only the video is drawn.
                            lock (m_IVTxtLock)
                            {
                                if (bIvRuleInfoActivated && m_bDisplayIvRule && m_txtIVRule != null)
                                {
                                    m_rDxDevice.SetTexture(n, m_txtIVRule.PtrOutTexture);
                                    m_rDxDevice.SetTextureStageState(n, TextureStageStateType.TEXCOORDINDEX, 0);
                                    m_rDxDevice.SetTextureStageState(n, TextureStageStateType.COLOROP, (int)DxSDK.TEXOP.MODULATEINVALPHA_ADDCOLOR);
                                    n++;
                                }
                            }

                            lock (m_MetaTxtLock)
                            {
                                if (m_bMetaDataRender)
                                {
                                    m_rDxDevice.SetTexture(n, m_texMetaData.PtrOutTexture);
                                    m_rDxDevice.SetTextureStageState(n, TextureStageStateType.TEXCOORDINDEX, 0);
                                    m_rDxDevice.SetTextureStageState(n, TextureStageStateType.COLOROP, (int)DxSDK.TEXOP.MODULATEINVALPHA_ADDCOLOR);
                                    n++;
                                }
                            }

                            lock (m_FigureTxtLock)
                            {
                                if (m_bFigureRender)
                                {
                                    m_rDxDevice.SetTexture(n, m_texFigure.PtrOutTexture);
                                    m_rDxDevice.SetTextureStageState(n, TextureStageStateType.TEXCOORDINDEX, 0);
                                    m_rDxDevice.SetTextureStageState(n, TextureStageStateType.COLOROP, (int)DxSDK.TEXOP.MODULATEINVALPHA_ADDCOLOR);
                                    n++;
                                }
                            }

                            if (bEventTexture)
                            {
                                m_rDxDevice.SetTexture(n, m_texEvent.PtrOutTexture);
                                m_rDxDevice.SetTextureStageState(n, TextureStageStateType.TEXCOORDINDEX, 0);
                                m_rDxDevice.SetTextureStageState(n, TextureStageStateType.COLOROP, (int)DxSDK.TEXOP.MODULATEINVALPHA_ADDCOLOR);
                                n++;
                            }
                        }
                    }

                    m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                    m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                    m_rDxDevice.SetIndices(m_IndexBuf[1].PtrOutIndexBuffer);
                    m_rDxDevice.DrawIndexedPrimitive(4, 4, 2);

                    m_rDxDevice.SetTexture(0, System.IntPtr.Zero);
                    for (int i = 1; i < n; i++)
                    {
                        m_rDxDevice.SetTexture(i, System.IntPtr.Zero);
                    }

                    m_rDxDevice.SetSamplerState(0, SamplerStateType.MAGFILTER, (int)DxSDK.TEXF.NONE);
                    m_rDxDevice.SetSamplerState(0, SamplerStateType.MINFILTER, (int)DxSDK.TEXF.NONE);
                }
            }
            catch (AccessViolationException e)
            {
                // Exceptions are logged and the method returns, leaving m_Video2Status at the
                // not-drawn value for the rest of Render.
                LogManager.OutputDebugString(1, this, "[Exception] RenderVideoPlain() AccessViolationException: " + e.Message + " \n Err Loacate: " + e.StackTrace);

                return;
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(1, this, "[Exception] RenderVideoPlain() : " + e.Message + " \n Err Loacate: " + e.StackTrace);

                return;
            }

            // Reached only after a completed draw, which lets Render add the zoom and icon layers.
            m_Video2Status = TILE_STATUS.NONE;
        }
    }
}
