/*
 * Releases the tile's textures and overlay state, applies display settings, draws the tile
 * background and status image, and builds the vertex and index data those draw calls read. Each
 * texture group has its own lock object (title, color, IV, meta, figure, video), and several paths
 * also take lock(this), which is held around every vertex and index buffer upload too. The vertex
 * array is a run of four-vertex quads: OnCreateVertexBuffer fills quad i at vertices i..i+3, and
 * OnCreateIndexBuffer gives index slot k the six indices of the quad starting at vertex 4k.
 * DrawTileImage pairs index slot 1 with 4 and slot 19 with 76 as the first argument of
 * DrawIndexedPrimitive, which is the quad's first vertex. Buffer building sets CreateBuffersFailed
 * on an exception and clears it on success.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
#region System.Windows.Forms
using System.Windows.Forms;
#endregion

#region Standard Custom Lib
using CommonLib;
using CommonLib.Control;
using LogLib;
#endregion

#region Custom Lib
using DxLibDirect3D;
#endregion

namespace XTile
{
    /// <summary>
    /// 비디오 출력을 구성하는 클래스.
    /// </summary>
    internal partial class VideoRender : IDisposable
    {
        #region Method

        #region Release Resource

        /// <summary>
        /// Disposes the recording-date texture under the title lock and drops the reference, so a
        /// second call finds null and does nothing; an exception is logged and not rethrown.
        /// </summary>
        public void ReleaseDateTexture()
        {
            try
            {
                lock (m_TitleTxtLock)
                {
                    if (m_TxtRecDate != null) m_TxtRecDate.Dispose();

                    m_TxtRecDate = null;
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(LogType.LOG_SYSTEM, this, "[EXCEPTION] XTile.VideoRender.ReleaseDateTexture() : " + e.Message);
            }
        }

        /// <summary>
        /// Same pattern as ReleaseDateTexture for the recording-time texture, under the same title
        /// lock.
        /// </summary>
        public void ReleaseTimeTexture()
        {
            try
            {
                lock (m_TitleTxtLock)
                {
                    if (m_TxtRecTime != null) m_TxtRecTime.Dispose();

                    m_TxtRecTime = null;
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(LogType.LOG_SYSTEM, this, "[EXCEPTION] XTile.VideoRender.ReleaseTimeTexture() : " + e.Message);
            }
        }

        /// <summary>
        /// Same pattern for the FPS texture; sharing m_TitleTxtLock keeps it from running in the
        /// middle of ReleaseTexture's title block.
        /// </summary>
        public void ReleaseFPSTexture()
        {
            try
            {
                lock (m_TitleTxtLock)
                {
                    if (m_TxtFPS != null) m_TxtFPS.Dispose();

                    m_TxtFPS = null;
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(LogType.LOG_SYSTEM, this, "[EXCEPTION] XTile.VideoRender.ReleaseFPSTexture() : " + e.Message);
            }
        }

        /// <summary>
        /// Same pattern for the panomorph error texture, also under m_TitleTxtLock.
        /// </summary>
        public void ReleasePanomorphErrorTexture()
        {
            try
            {
                lock (m_TitleTxtLock)
                {
                    if (m_TxtPanomorphError != null) m_TxtPanomorphError.Dispose();

                    m_TxtPanomorphError = null;
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(LogType.LOG_SYSTEM, this, "[EXCEPTION] XTile.VideoRender.ReleasePanomorphErrorTexture() : " + e.Message);
            }
        }


        /// <summary>
        /// Empties the video output buffers instead of freeing them, and resets the recorded
        /// texture size to 0×0.
        /// </summary>
        public void ReleaseVideoTexture()
        {
            try
            {
                lock (VideoTxtLock)
                {
                    m_VideoTxtSize.Width = 0;
                    m_VideoTxtSize.Height = 0;

                    // Null entries in the buffer list are skipped, so a list with holes is
                    // allowed.
                    foreach (var buf in m_lstVideoOutBuf)
                    {
                        if (buf == null)
                        {
                            continue;
                        }

                        // Zero-length buffers are not cleared, and while m_bRestore is true the
                        // bytes are kept; the start index below is reset to 0 in both cases.
                        if (buf.m_btVideoBuf.Length > 0 && m_bRestore == false)
                        {
                            Array.Clear(buf.m_btVideoBuf, 0, buf.m_btVideoBuf.Length);
                        }
                        buf.m_nVideoBufStartIdx = 0;
                    }
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(LogType.LOG_SYSTEM, this, "[EXCEPTION] XTile.VideoRender.ReleaseVideoTexture() : " + e.Message);
            }
            finally
            {
                // The finally block runs even after a logged exception, so the failure flag always
                // ends false and m_TxtVideo always ends null. Only the reference is dropped here;
                // no Dispose is called on it.
                CreateBuffersFailed = false;
                m_TxtVideo = null;
            }
        }

        /// <summary>
        /// Drops the IV rule texture and empties the IV ID texture list under m_IVTxtLock. It has
        /// no try block, so an exception reaches the caller.
        /// </summary>
        public void ReleaseIVTexture()
        {
            lock (m_IVTxtLock)
            {
                // When the rule texture is already null the method returns before the ID list, so
                // that list is only cleared when a rule texture was present.
                if (m_txtIVRule == null)
                {
                    return;
                }
                else
                {
                    m_txtIVRule = null;
                }

                if (m_lstTxtIVID == null)
                {
                    return;
                }

                m_lstTxtIVID.Clear();
            }
        }

        /// <summary>
        /// Takes lock(this) and then m_MetaTxtLock, the same outer-then-inner order
        /// ReleaseFigureTexture uses with its own lock. Only the reference is cleared; nothing is
        /// disposed.
        /// </summary>
        public void ReleaseMetaTexture()
        {
            lock (this)
            {
                lock (m_MetaTxtLock)
                {
                    if (m_texMetaData == null)
                    {
                        return;
                    }

                    m_texMetaData = null;
                }
            }
        }

        /// <summary>
        /// Same shape as ReleaseMetaTexture for the figure texture: lock(this), then
        /// m_FigureTxtLock, then the reference is dropped if set.
        /// </summary>
        public void ReleaseFigureTexture()
        {
            lock (this)
            {
                lock (m_FigureTxtLock)
                {
                    if (m_texFigure == null)
                    {
                        return;
                    }

                    m_texFigure = null;
                }
            }
        }

        /// <summary>
        /// Frees every texture this file knows of, group by group, each under its own lock, then
        /// calls the IV, meta and figure release helpers.
        /// </summary>
        private void ReleaseTexture()
        {
            try
            {
                lock (this)
                {
                    // Dropping m_lstTexture under lock(this) also removes the list DrawTileImage
                    // indexes (slots 2 and 24–40). A draw after this throws inside DrawTileImage's
                    // try block and only gets logged.
                    m_lstTexture = null;
                }

                // Brightness, contrast and event textures share the color lock and are disposed
                // before their fields are nulled.
                lock (m_ColorTxtLock)
                {
                    if (m_TxtBrightness != null) m_TxtBrightness.Dispose();
                    m_TxtBrightness = null;

                    if (m_TxtContrast != null) m_TxtContrast.Dispose();
                    m_TxtContrast = null;

                    if (m_texEvent != null) m_texEvent.Dispose();
                    m_texEvent = null;
                }

                // Title, date, time, FPS and panomorph error textures are released together under
                // one title lock, the lock the single-texture release methods also use.
                lock (m_TitleTxtLock)
                {
                    if (m_TxtTitle != null) m_TxtTitle.Dispose();

                    m_TxtTitle = null;


                    if (m_TxtRecDate != null) m_TxtRecDate.Dispose();

                    m_TxtRecDate = null;

                    if (m_TxtRecTime != null) m_TxtRecTime.Dispose();

                    m_TxtRecTime = null;

                    if (m_TxtFPS != null) m_TxtFPS.Dispose();

                    m_TxtFPS = null;

                    if (m_TxtPanomorphError != null) m_TxtPanomorphError.Dispose();

                    m_TxtPanomorphError = null;
                }

                // These helpers run after the title lock has been released, and each takes its own
                // locks, so no title or color lock is held while they run.
                ReleaseIVTexture();
                ReleaseMetaTexture();
                ReleaseFigureTexture();

            }
            catch (Exception e)
            {
                // This value is overwritten right after the catch, because the assignment below
                // runs on both paths, so the method always leaves CreateBuffersFailed false.
                CreateBuffersFailed = true;

                LogManager.OutputDebugString(LogType.LOG_SYSTEM, this, "[EXCEPTION] XTile.VideoRender.ReleaseTexture() : " + e.Message);
            }

            CreateBuffersFailed = false;
        }

        #endregion

        /// <summary>
        /// 
        /// </summary>
        /// <param name="lstBrush"></param>
        public void SetCommonResource(
                                                Brush[]													lstBrush)
        {
            // Stores the caller's array reference; later changes to that array are seen here.
            m_lstBrush = lstBrush;
        }

        public void SetOSD_Size(int FontSize, int IconSize)
        {
            // The font size is turned into a ratio against 9: 9 gives 1.0 and 12 gives about
            // 1.333. Both values go only into the _temp fields; the vertex layout reads
            // m_fOSD_Icon_Size, which this method does not set.
            m_fOSD_Size_ratio_temp = FontSize / 9f;
            m_fOSD_Icon_Size_temp = IconSize;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Params"></param>
        public void SetXParams(
                                        XParams													Params)
        {
            // Copies the display settings one by one; a null Params throws NullReferenceException
            // here, because there is no try block.
            m_nScreenMode = Params.nScreenMode;
            m_nScreenType = Params.nScreenType;
            m_nDisplayOSD = Params.nDisplayOSD;
            m_nDateFormat = Params.nDateFormat;
            m_nTimeFormat = Params.nTimeFormat;
            m_bViewCamName2 = Params.bViewCamName2;
            m_nViewerType = Params.nViewerType;


            // Free-style map use follows the screen mode alone: true for FM and TMAP modes, false
            // for every other mode.
            if (m_nScreenMode == SCREEN_MODE._FM_MODE || m_nScreenMode == SCREEN_MODE._TMAP_MODE)
            {
                m_bUseFreeStyleMap = true;
            }
            else
            {
                m_bUseFreeStyleMap = false;
            }
        }

        /// <summary>
        /// Returns the tile's overlays to an empty state: IV rules and IV ID textures, metadata
        /// rectangles, figures, the temporary figure and the heatmap.
        /// </summary>
        public void TileReset()
        {
            lock (m_IVTxtLock)
            {
                // The rule's area, line and motion lists are emptied and the rule is deactivated
                // before the reference is dropped, so any other holder of the same object also
                // sees it empty and inactive.
                if (m_IVRuleInfo != null)
                {
                    m_IVRuleInfo.m_lstAreaObj.Clear();
                    m_IVRuleInfo.m_lstLineObj.Clear();
                    m_IVRuleInfo.m_lstMotionObj.Clear();
                    m_IVRuleInfo.m_bActivated = false;
                    m_IVRuleInfo = null;
                }

                if (m_lstTxtIVID != null && m_lstTxtIVID.Count > 0)
                {
                    m_lstTxtIVID.Clear();
                }
            }

            // The list instance itself is the lock object, so code adding rectangles must lock the
            // same instance for this clear to be exclusive.
            if (m_lstMetaRect != null)
            {
                lock (m_lstMetaRect)
                {
                    m_lstMetaRect.Clear();
                }
            }
            // Set outside any lock, after the rectangles have been cleared.
            m_bMetaDataRender = false;

            // Each figure is disposed before the list is cleared, and both happen under the list's
            // own lock.
            if (m_lstFigures != null)
            {
                lock (m_lstFigures)
                {
                    foreach (Figure figure in m_lstFigures)
                    {
                        figure.Dispose();
                    }
                    m_lstFigures.Clear();
                }
            }

            // The lock is taken on the temporary figure object itself; the field becomes null
            // while that lock is still held.
            if (m_FigureTemp != null)
            {
                lock (m_FigureTemp)
                {
                    m_FigureTemp.Dispose();
                    m_FigureTemp = null;
                }
            }

            ClearHeatmap();
            // Set to -1, an index outside the now-empty figure list.
            m_nSelectedFigureIndex = -1;
        }

        /// <summary>
        /// 타일 이미지 출력.
        /// </summary>
        /// <param name="nStatus">타일 상태 정보.</param>
        public void DrawTileImage(
                                            TILE_STATUS								nStatus,
                                            bool									bRender)
        {
			// A tile with zero width or height returns here without drawing and without recording
			// nStatus in m_Video2Status.
			if (TileRect.Width == 0 || TileRect.Height == 0)
			{
				return;
			} 
            
			// Video buffers are emptied only when the status changes to something other than
			// CONNECT. For example, CONNECT then VIDEO_LOSS clears them once, while later
			// VIDEO_LOSS frames do not, because m_Video2Status already holds that status.
			try
            {
                //영상 출력 버퍼 초기화.
                //영상 유무 상태가 바뀌었을 경우는 비디오 버퍼 초기화.
                if (nStatus != TILE_STATUS.CONNECT && m_Video2Status != nStatus)
                {
                    // Unlike ReleaseVideoTexture, this clear ignores m_bRestore; null entries and
                    // zero-length buffers are skipped in the same way.
                    lock (VideoTxtLock)
                    {
                        foreach (var buf in m_lstVideoOutBuf)
                        {
                            if (buf == null)
                            {
                                continue;
                            }

                            if (buf.m_btVideoBuf.Length > 0)
                            {
                                Array.Clear(buf.m_btVideoBuf, 0, buf.m_btVideoBuf.Length);
                            }
                            buf.m_nVideoBufStartIdx = 0;
                        }
                    }
                }

                #region Draw
                // With bRender false no draw calls are made, but the status is still recorded
                // below, so a later rendered frame does not clear the buffers again for the same
                // status.
                if (bRender)
                {
                    //OUT LINE

                    //타일 배경.
                    m_rDxDevice.SetTexture(0, m_lstTexture[2].PtrOutTexture);

                    // The background texture (slot 2) is drawn on index slot 1, whose indices
                    // point at vertices 4–7. That is the display-area quad built in
                    // OnCreateVertexBuffer's case 4, not the full-tile quad at vertices 0–3.
                    m_rDxDevice.SetStreamSource(
                                                    m_VertexBuf.PtrOutVertexBuffer,
                                                    m_VertexBuf.nVetexTypeSize);
                    m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);

                    m_rDxDevice.SetIndices(m_IndexBuf[1].PtrOutIndexBuffer);
                    // The first argument 4 is the quad's first vertex (slot 1 × 4), and the
                    // trailing 2 matches the two triangles each six-index slot holds.
                    m_rDxDevice.DrawIndexedPrimitive(4, 4, 2);
                    // Unbinding the texture keeps later draws from sampling it by accident.
                    m_rDxDevice.SetTexture(0, IntPtr.Zero);


                    //화면의 상태(2차원).

                    DxTexture txtStatus;

                    // Maps each tile status to a texture slot. CONNECT and any status not listed
                    // fall through to slot 24; for example, VIDEO_LOSS selects slot 28.
                    switch (nStatus)
                    {
                        case TILE_STATUS.PANORAMA_ERROR:
                            txtStatus = m_lstTexture[40];
                            break;
                        case TILE_STATUS.NO_RIGHT:
                            txtStatus = m_lstTexture[39];
                            break;
                        case TILE_STATUS.NO_FILE:
                            txtStatus = m_lstTexture[29];
                            break;
                        case TILE_STATUS.VIDEO_LOSS:
                            txtStatus = m_lstTexture[28];
                            break;
                        case TILE_STATUS.USER_FULL:
                            txtStatus = m_lstTexture[27];
                            break;
                        case TILE_STATUS.CONNECT_ERROR:
                            txtStatus = m_lstTexture[26];
                            break;
                        case TILE_STATUS.DISABLE:
                            txtStatus = m_lstTexture[25];
                            break;

                        default:
                            txtStatus = m_lstTexture[24];
                            break;
                    }

                    m_rDxDevice.SetTexture(0, txtStatus.PtrOutTexture);

                    // Stream source and FVF are set again before the second draw, so this draw
                    // does not depend on state left by the first.
                    m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer,
                                                    m_VertexBuf.nVetexTypeSize);
                    m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);

                    // Index slot 19 covers vertices 76–79, the centred quad of at most 85×55 built
                    // in case 76, which is why 76 is passed as the first vertex.
                    m_rDxDevice.SetIndices(m_IndexBuf[19].PtrOutIndexBuffer);
                    m_rDxDevice.DrawIndexedPrimitive(76, 4, 2);
                    m_rDxDevice.SetTexture(0, IntPtr.Zero);
                }
                #endregion

                // Recorded only after the draw succeeds; if an exception is thrown earlier, the
                // old status stays and the buffer clear is attempted again on the next call.
                m_Video2Status = nStatus;
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(LogType.LOG_SYSTEM, this, "[EXCEPTION] XTile.DrawTileImage() : " + e.Message);
            }
        }

        /// <summary>
        /// Lays out every widget quad in tile-centred coordinates: X grows to the right and Y grows
        /// upward, so the tile top is +Height/2. Each quad's four vertices are top-left, top-right,
        /// bottom-left and bottom-right.
        /// </summary>
        private void OnCreateVertexBuffer()
        {
            try
            {
                // These working values carry over between loop passes. Cases that do not assign
                // nPosY or nSpacing reuse the previous case's values; for example, cases 16–44 use
                // case 12's nPosY and its nSpacing of 0.
                float nPosX = 0, nPosY = 0, nWidth = 0, nHieght = 0;
				float nPadding = 0;
                float nSpacing = 0;

                // Steps one quad at a time, so m_Vertex.Length must be a multiple of 4; otherwise
                // the i+1..i+3 accesses throw and the catch marks the build failed. The ascending
                // order matters, because later cases read m_Vertex[0] and m_Vertex[48] after
                // earlier passes have written them.
                for (int i = 0; i < m_Vertex.Length; i += 4)
                {
                    // Every quad first gets the full 0..1 texture range; cases that use part of an
                    // atlas overwrite these values.
                    m_Vertex[i].Tu = 0.0f;
                    m_Vertex[i].Tv = 0.0f;
                    m_Vertex[i + 1].Tu = 1.0f;
                    m_Vertex[i + 1].Tv = 0.0f;
                    m_Vertex[i + 2].Tu = 0.0f;
                    m_Vertex[i + 2].Tv = 1.0f;
                    m_Vertex[i + 3].Tu = 1.0f;
                    m_Vertex[i + 3].Tv = 1.0f;

                    switch (i)
                    {
                        case 0:
                            #region Widget : Back Ground Of Tile
                            // Full-tile quad: a 200×100 tile gives a top-left of (-100, 50) and a
                            // size of 200×100, at depth 2.
                            nPosX = -m_TileRect.Width / 2.0f;
                            nPosY = m_TileRect.Height / 2.0f;
                            nWidth = m_TileRect.Width;
                            nHieght = m_TileRect.Height;
                            nSpacing = 0;
                            nPadding = 2;
                            #endregion
                            break;

                        case 4:
                            #region Widget : Video Rendering on Back Ground Of Tile
                            // A zero display size falls back to the tile size, and the quad is
                            // centred. For a 200×100 tile and a 160×90 display area, nPosX = -100
                            // + 20 = -80 and nPosY = 50 - 5 = 45.
                            nWidth	= (m_DispRect.Width != 0) ? m_DispRect.Width : m_TileRect.Width;
                            nHieght = (m_DispRect.Height != 0) ? m_DispRect.Height : m_TileRect.Height;

							nPosX = m_Vertex[0].X + (m_TileRect.Width - nWidth) / 2.0f;
							nPosY = m_Vertex[0].Y - (m_TileRect.Height - nHieght) / 2.0f;

                            nSpacing = 1f;
                            nPadding = 1f;

							// For the full X viewer in a regular layout with both full and display
							// rectangles set, the size is capped at the display rectangle and the
							// quad is centred again.
							if (	m_nViewerType == MAN_TYPE._MAN_X_FULL
								&&	m_XScreenFullRect.Width != 0
								&&	m_XScreenFullRect.Height != 0
								&&	m_XScreenDispRect.Width != 0
								&&	m_XScreenDispRect.Height != 0
								&&	m_nLayoutPattern == LAYOUT_PATTERN.REGULAR
							)
                            {
                                nWidth = (nWidth > m_XScreenDispRect.Width) ? m_XScreenDispRect.Width : nWidth;
                                nHieght = (nHieght > m_XScreenDispRect.Height) ? m_XScreenDispRect.Height : nHieght;
                                nPosX = m_Vertex[0].X + (m_TileRect.Width - nWidth) / 2.0f;
                                nPosY = m_Vertex[0].Y - (m_TileRect.Height - nHieght) / 2.0f;
							}

                            // With flip on, Tv is swapped between the top and bottom rows so the
                            // video shows upside down. Indices 4–7 are i..i+3 here, because this
                            // case only runs when i is 4.
                            if (m_rStatus.m_bFlip == false)
                            {
                                m_Vertex[4].Tu = 0.0f;
                                m_Vertex[4].Tv = 0.0f;
                                m_Vertex[5].Tu = 1.0f;
                                m_Vertex[5].Tv = 0.0f;
                                m_Vertex[6].Tu = 0.0f;
                                m_Vertex[6].Tv = 1.0f;
                                m_Vertex[7].Tu = 1.0f;
                                m_Vertex[7].Tv = 1.0f;
                            }
                            else
                            {
                                m_Vertex[4].Tu = 0.0f;
                                m_Vertex[4].Tv = 1.0f;
                                m_Vertex[5].Tu = 1.0f;
                                m_Vertex[5].Tv = 1.0f;
                                m_Vertex[6].Tu = 0.0f;
                                m_Vertex[6].Tv = 0.0f;
                                m_Vertex[7].Tu = 1.0f;
                                m_Vertex[7].Tv = 0.0f;
                            }
                            #endregion
                            break;

                        case 76:
                            #region PLAYBACK TIME 또는 PLAY STATE
                            // Fixed 85×55 box, shrunk to the tile when the tile is smaller, then
                            // centred in the tile.
                            nWidth = 85;
                            nHieght = 55;

                            if (m_TileRect.Width < nWidth)
                            {
                                nWidth = m_TileRect.Width;
                            }

                            if (m_TileRect.Height < nHieght)
                            {
                                nHieght = m_TileRect.Height;
                            }

                            nPosX = m_Vertex[0].X + (m_TileRect.Width - nWidth) / 2.0f;
                            nPosY = m_Vertex[0].Y - (m_TileRect.Height - nHieght) / 2.0f;
                            nSpacing = 1;
                            nPadding = -0.0001f;
                            #endregion
                            break;

                        case 8:
                            #region Widget : PIP Screen
                            // The PIP rectangle is taken to be in the same space as m_TileRect, so
                            // its offset from the tile's left and top becomes an offset from the
                            // tile's top-left vertex.
                            nPosX = m_Vertex[0].X + (m_PipRect.Left - m_TileRect.Left);
                            nPosY = m_Vertex[0].Y - (m_PipRect.Top - m_TileRect.Top);
                            nWidth = m_PipRect.Width;
                            nHieght = m_PipRect.Height;
                            nSpacing = 0;
                            nPadding = 0;
                            #endregion
                            break;

                        case 12:
                            #region Widget :Record State Icon of Top Left of Tile
                            // The icon quads use Tu 0.5–0.75, the third quarter of the texture
                            // width, at the full height.
                            m_Vertex[i].Tu = 0.5f;
                            m_Vertex[i].Tv = 0.0f;
                            m_Vertex[i + 1].Tu = 0.75f;
                            m_Vertex[i + 1].Tv = 0.0f;
                            m_Vertex[i + 2].Tu = 0.5f;
                            m_Vertex[i + 2].Tv = 1.0f;
                            m_Vertex[i + 3].Tu = 0.75f;
                            m_Vertex[i + 3].Tv = 1.0f;

                            // Sizes scale with m_fOSD_Icon_Size; at 2.0 this quad is 37×41.
                            nWidth = 18.5f * m_fOSD_Icon_Size;
                            nHieght = 20.5f * m_fOSD_Icon_Size;
                            nSpacing = 0;
                            // This depth value is replaced by the -1.0 assignment a few lines
                            // down, so only -1.0 reaches Z.
                            nPadding = -0.0002f;

                            nPosX = 0;
                            // Puts the quad's bottom edge 5 units above the tile bottom: top = H/2
                            // - H + h + 5, and bottom = top - h = -H/2 + 5. The nPosY computed
                            // here is reused by cases 16 to 44.
                            nPosY = m_Vertex[0].Y - (m_TileRect.Height - nHieght - 5);
                            nPadding = -1.0f;
                            #endregion
                            break;

                        case 16:
                            #region Widget : Record State Icon of Top Center of Tile
                            m_Vertex[i].Tu = 0.5f;
                            m_Vertex[i].Tv = 0.0f;
                            m_Vertex[i + 1].Tu = 0.75f;
                            m_Vertex[i + 1].Tv = 0.0f;
                            m_Vertex[i + 2].Tu = 0.5f;
                            m_Vertex[i + 2].Tv = 1.0f;
                            m_Vertex[i + 3].Tu = 0.75f;
                            m_Vertex[i + 3].Tv = 1.0f;

                            nWidth = 17.5f * m_fOSD_Icon_Size;
                            nHieght = 20.5f * m_fOSD_Icon_Size;

                            // X is 0, the tile's horizontal centre; Y and spacing come from case
                            // 12.
                            nPosX = 0;
                            nPadding = -1.0f;
                            #endregion
                            break;
                        case 20:
                            #region Widget : Record State Icon of Top Right of Tile
                            m_Vertex[i].Tu = 0.5f;
                            m_Vertex[i].Tv = 0.0f;
                            m_Vertex[i + 1].Tu = 0.75f;
                            m_Vertex[i + 1].Tv = 0.0f;
                            m_Vertex[i + 2].Tu = 0.5f;
                            m_Vertex[i + 2].Tv = 1.0f;
                            m_Vertex[i + 3].Tu = 0.75f;
                            m_Vertex[i + 3].Tv = 1.0f;

                            nWidth = 15.5f * m_fOSD_Icon_Size;
                            nHieght = 20.5f * m_fOSD_Icon_Size;

                            nPosX = 0;
                            nPadding = -1.0f;
                            #endregion
                            break;
                        case 24:
                            #region Widget : Record State Icon of Bottom Left of Tile
                            m_Vertex[i].Tu = 0.5f;
                            m_Vertex[i].Tv = 0.0f;
                            m_Vertex[i + 1].Tu = 0.75f;
                            m_Vertex[i + 1].Tv = 0.0f;
                            m_Vertex[i + 2].Tu = 0.5f;
                            m_Vertex[i + 2].Tv = 1.0f;
                            m_Vertex[i + 3].Tu = 0.75f;
                            m_Vertex[i + 3].Tv = 1.0f;

                            nWidth = 13.5f * m_fOSD_Icon_Size;
                            nHieght = 20.5f * m_fOSD_Icon_Size;

                            nPosX = 0;
                            nPadding = -1.0f;
                            #endregion
                            break;
                        case 28:
                            #region Widget : Record State Icon of Bottom Center of Tile
                            m_Vertex[i].Tu = 0.5f;
                            m_Vertex[i].Tv = 0.0f;
                            m_Vertex[i + 1].Tu = 0.75f;
                            m_Vertex[i + 1].Tv = 0.0f;
                            m_Vertex[i + 2].Tu = 0.5f;
                            m_Vertex[i + 2].Tv = 1.0f;
                            m_Vertex[i + 3].Tu = 0.75f;
                            m_Vertex[i + 3].Tv = 1.0f;

                            nWidth = 18.5f * m_fOSD_Icon_Size;
                            nHieght = 20.5f * m_fOSD_Icon_Size;

                            nPosX = 0;
                            nPadding = -1.0f;
                            #endregion
                            break;
                        case 32:
                            #region Widget : Record State Icon of Bottom Right of Tile
                            m_Vertex[i].Tu = 0.5f;
                            m_Vertex[i].Tv = 0.0f;
                            m_Vertex[i + 1].Tu = 0.75f;
                            m_Vertex[i + 1].Tv = 0.0f;
                            m_Vertex[i + 2].Tu = 0.5f;
                            m_Vertex[i + 2].Tv = 1.0f;
                            m_Vertex[i + 3].Tu = 0.75f;
                            m_Vertex[i + 3].Tv = 1.0f;

                            nWidth = 18.5f * m_fOSD_Icon_Size;
                            nHieght = 20.5f * m_fOSD_Icon_Size;

                            nPosX = 0;
                            nPadding = -1.0f;
                            #endregion
                            break;
                        case 36:
                            #region Widget : LOF Icon
                            m_Vertex[i].Tu = 0.5f;
                            m_Vertex[i].Tv = 0.0f;
                            m_Vertex[i + 1].Tu = 0.75f;
                            m_Vertex[i + 1].Tv = 0.0f;
                            m_Vertex[i + 2].Tu = 0.5f;
                            m_Vertex[i + 2].Tv = 1.0f;
                            m_Vertex[i + 3].Tu = 0.75f;
                            m_Vertex[i + 3].Tv = 1.0f;

                            nWidth = 13.5f * m_fOSD_Icon_Size;
                            nHieght = 20.5f * m_fOSD_Icon_Size;

                            nPosX = 0;
                            nPadding = -1.0f;
                            #endregion
                            break;
                        case 40:
                            #region Widget : FPS Icon
                            m_Vertex[i].Tu = 0.5f;
                            m_Vertex[i].Tv = 0.0f;
                            m_Vertex[i + 1].Tu = 0.75f;
                            m_Vertex[i + 1].Tv = 0.0f;
                            m_Vertex[i + 2].Tu = 0.5f;
                            m_Vertex[i + 2].Tv = 1.0f;
                            m_Vertex[i + 3].Tu = 0.75f;
                            m_Vertex[i + 3].Tv = 1.0f;

                            nWidth = 18.5f * m_fOSD_Icon_Size;
                            nHieght = 20.5f * m_fOSD_Icon_Size;

                            nPosX = 0;
                            nPadding = -1.0f;
                            #endregion
                            break;
                        case 44:
                            #region Widget : Panomorph Adjust Icon
                            m_Vertex[i].Tu = 0.5f;
                            m_Vertex[i].Tv = 0.0f;
                            m_Vertex[i + 1].Tu = 0.75f;
                            m_Vertex[i + 1].Tv = 0.0f;
                            m_Vertex[i + 2].Tu = 0.5f;
                            m_Vertex[i + 2].Tv = 1.0f;
                            m_Vertex[i + 3].Tu = 0.75f;
                            m_Vertex[i + 3].Tv = 1.0f;

                            nWidth = 15.5f * m_fOSD_Icon_Size;
                            nHieght = 20.5f * m_fOSD_Icon_Size;

                            nPosX = 0;
                            nPadding = -1.0f;
                            #endregion
                            break;
                        case 48:
                            #region Widget : Date / Time Background (Top of Tile)
                            nSpacing = 0;
                            nPadding = -0.0001f;

                            // The width is only a small placeholder scaled by the icon size; the
                            // height is 22.5 × m_fOSD_Icon_Size.
                            nWidth = 1 * m_fOSD_Icon_Size; //Dummy
                            nHieght = 22.5f * m_fOSD_Icon_Size;

                            nPosX = 0;
                            // The bottom edge sits 4 units above the tile bottom (-H/2 + 4). The
                            // -0.0001 depth set above is replaced by 0 before use.
                            nPosY = m_Vertex[0].Y - (m_TileRect.Height - nHieght - 4);

                            nPadding = 0f;
                            #endregion
                            break;
                        case 52:
                            #region Widget : Date / Time Background (Bottom of Tile)
                            nWidth = 1 * m_fOSD_Icon_Size; //Dummy
                            nHieght = 22.5f * m_fOSD_Icon_Size;

                            nPosX = 0;
                            // Reuses the Y of case 48's first vertex, which equals case 48's nPosY
                            // because nSpacing is still 0.
                            nPosY = m_Vertex[48].Y;

                            nPadding = 0f;
                            #endregion
                            break;
                        case 56:
                            #region Widget : Date / Time Background (Left of Tile)
                            nWidth = 1 * m_fOSD_Icon_Size; //Dummy
                            nHieght = 22.5f * m_fOSD_Icon_Size;

                            nPosX = 0;
                            nPosY = m_Vertex[48].Y;

                            nPadding = 0f;
                            #endregion
                            break;
                        case 60:
                            #region Widget : UP Arrow for Congest PC for Download

                            // The arrow quads use Tu 0–0.25, the first quarter of the texture
                            // width.
                            m_Vertex[i].Tu = 0.0f;
                            m_Vertex[i].Tv = 0.0f;
                            m_Vertex[i + 1].Tu = 0.25f;
                            m_Vertex[i + 1].Tv = 0.0f;
                            m_Vertex[i + 2].Tu = 0.0f;
                            m_Vertex[i + 2].Tv = 1.0f;
                            m_Vertex[i + 3].Tu = 0.25f;
                            m_Vertex[i + 3].Tv = 1.0f;

                            nSpacing = 0;
                            nPadding = -0.0002f;

                            nWidth = m_rcUpArrow.Width;
                            nHieght = m_rcUpArrow.Height;

                            // The arrow rectangle's X and Y are offsets from the tile's top-left
                            // vertex, with Y measured downward, hence the subtraction.
                            nPosX = m_Vertex[0].X + m_rcUpArrow.X;
                            nPosY = m_Vertex[0].Y - m_rcUpArrow.Y;
                            #endregion
                            break;
                        case 64:
                            #region  Widget : Down Arrow for Congest PC for Download
                            m_Vertex[i].Tu = 0.0f;
                            m_Vertex[i].Tv = 0.0f;
                            m_Vertex[i + 1].Tu = 0.25f;
                            m_Vertex[i + 1].Tv = 0.0f;
                            m_Vertex[i + 2].Tu = 0.0f;
                            m_Vertex[i + 2].Tv = 1.0f;
                            m_Vertex[i + 3].Tu = 0.25f;
                            m_Vertex[i + 3].Tv = 1.0f;

                            nWidth = m_rcDownArrow.Width;
                            nHieght = m_rcDownArrow.Height;

                            nPosX = m_Vertex[0].X + m_rcDownArrow.X;
                            nPosY = m_Vertex[0].Y - m_rcDownArrow.Y;
                            #endregion
                            break;

                        case 68:
                            #region Widget : Left Arrow for Congest PC for Download
                            m_Vertex[i].Tu = 0.0f;
                            m_Vertex[i].Tv = 0.0f;
                            m_Vertex[i + 1].Tu = 0.25f;
                            m_Vertex[i + 1].Tv = 0.0f;
                            m_Vertex[i + 2].Tu = 0.0f;
                            m_Vertex[i + 2].Tv = 1.0f;
                            m_Vertex[i + 3].Tu = 0.25f;
                            m_Vertex[i + 3].Tv = 1.0f;

                            nWidth = m_rcLeftArrow.Width;
                            nHieght = m_rcLeftArrow.Height;

                            nPosX = m_Vertex[0].X + m_rcLeftArrow.X;
                            nPosY = m_Vertex[0].Y - m_rcLeftArrow.Y;
                            #endregion
                            break;

                        case 72:
                            #region Widget : Right Arrow for Congest PC for Download
                            m_Vertex[i].Tu = 0.0f;
                            m_Vertex[i].Tv = 0.0f;
                            m_Vertex[i + 1].Tu = 0.25f;
                            m_Vertex[i + 1].Tv = 0.0f;
                            m_Vertex[i + 2].Tu = 0.0f;
                            m_Vertex[i + 2].Tv = 1.0f;
                            m_Vertex[i + 3].Tu = 0.25f;
                            m_Vertex[i + 3].Tv = 1.0f;

                            nWidth = m_rcRightArrow.Width;
                            nHieght = m_rcRightArrow.Height;

                            nPosX = m_Vertex[0].X + m_rcRightArrow.X;
                            nPosY = m_Vertex[0].Y - m_rcRightArrow.Y;
                            #endregion
                            break;

                        // Quads without a case keep the default UVs set above, and their positions
                        // are left as they were.
                        default:
                            continue;
                    }

                    // nSpacing insets every corner toward the centre, and nPadding becomes the
                    // depth. Case 0 on a 200×100 tile gives (-100,50), (100,50), (-100,-50) and
                    // (100,-50).
                    m_Vertex[i].X = nPosX + nSpacing;
                    m_Vertex[i].Y = nPosY - nSpacing;
                    m_Vertex[i].Z = nPadding;

                    m_Vertex[i + 1].X = nPosX + nWidth - nSpacing;
                    m_Vertex[i + 1].Y = nPosY - nSpacing;
                    m_Vertex[i + 1].Z = nPadding;

                    m_Vertex[i + 2].X = nPosX + nSpacing;
                    m_Vertex[i + 2].Y = nPosY - nHieght + nSpacing;
                    m_Vertex[i + 2].Z = nPadding;

                    m_Vertex[i + 3].X = nPosX + nWidth - nSpacing;
                    m_Vertex[i + 3].Y = nPosY - nHieght + nSpacing;
                    m_Vertex[i + 3].Z = nPadding;
                }

                // The upload takes lock(this), the same lock used by the index upload and several
                // release paths, so the buffer is not written during those sections.
                lock (this)
                {
                    m_VertexBuf.SetVertex_PositionedTextured(m_Vertex);
                }
            }
            catch (Exception e)
            {
                // On failure the vertex buffer is not updated and keeps whatever it held before.
                CreateBuffersFailed = true;

                LogManager.OutputDebugString(LogType.LOG_SYSTEM, this, "[EXCEPTION] XTile.OnCreateVertexBuffer() : " + e.Message);
                return;
            }

            CreateBuffersFailed = false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="inBuf"></param>
        private void OnCreateIndexBuffer(DxIndexBuffer inBuf)
        {
            //리스트에 선언된 Buffer 객체 슬롯 검색.
            DxIndexBuffer pIndexBuf = inBuf;

            // Finds the slot by reference equality and writes the six indices of quad 4i as two
            // triangles (0,1,2) and (3,2,1). For slot 19 these are 76, 77, 78, 79, 78, 77.
            try
            {
                for (int i = 0; i < m_IndexBuf.Length; i++)
                {
                    // A buffer not present in m_IndexBuf matches no slot, so nothing is written
                    // and the flag below is still cleared. Each m_Index[i] must hold at least six
                    // entries.
                    if (pIndexBuf == m_IndexBuf[i])
                    {
                        m_Index[i][0] = (i * 4 + 0);
                        m_Index[i][1] = (i * 4 + 1);
                        m_Index[i][2] = (i * 4 + 2);
                        m_Index[i][3] = (i * 4 + 3);
                        m_Index[i][4] = (i * 4 + 2);
                        m_Index[i][5] = (i * 4 + 1);

                        lock (this)
                        {
                            // Uploaded under lock(this), the same lock as the vertex upload in
                            // OnCreateVertexBuffer.
                            m_IndexBuf[i].SetIndex(m_Index[i]);
                        }
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                CreateBuffersFailed = true;

                LogManager.OutputDebugString(LogType.LOG_SYSTEM, this, "[EXCEPTION] XTile.OnCreateIndexBuffer() : " + e.Message);
                return;
            }

            CreateBuffersFailed = false;
        }
        #endregion
    }
}
