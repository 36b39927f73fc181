/*
 * Draws Direct3D overlays for one video tile: PTZ direction arrows, a row of status icons on a
 * stretched translucent background, a motion-detection grid and a colour heatmap grid, all
 * positioned from m_TileRect. Every icon and background piece is a quad from the shared
 * m_VertexBuf, drawn with index buffer N and first argument N * 4. Each piece is placed by
 * multiplying its own translation with the saved device world matrix, and the saved matrix is put
 * back after the draw. The heatmap size fields and colour array are written by SetHeatmap and
 * ClearHeatmap and read by RenderHeatmap, all under m_HeatmapLock, so a frame never sees a new
 * size with an old array. CheckTexture either releases the video, meta, IV and figure textures or
 * rebuilds the video and OSD text textures; InitOSDTexture creates the text textures at sizes
 * scaled by m_fOSD_Size_ratio.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using DxLibDirect3D;

using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;

namespace XTile
{
    partial class VideoRender : IDisposable
    {
        /// <summary>
        /// Draws the arrows first, then two passes for the icon row: the first pass works out each
        /// visible icon's x offset, and the second draws the background and the icons with those
        /// offsets. Alpha blending and lighting are switched on at the start and off at the end, so
        /// other rendering is left without them.
        /// </summary>
        private void RenderIcon()
        {
            int nYoffset;

            // The icon row and its background sit at y = 21 (16 + 5) during live playback and at y
            // = 0 otherwise.
            nYoffset = (m_rStatus.m_bLivePlayback)? (16 + 5) : 0;

		    // Blending uses source alpha over inverse source alpha. The diffuse material source is
		    // set to 0, so the colour comes from the current material and not from the vertices.
		    m_rDxDevice.SetRenderState(RenderStateType.AlphaBlendEnable, true);
			m_rDxDevice.SetRenderState(RenderStateType.DiffuseMaterialSource, 0);

			m_rDxDevice.SetTextureStageState(0, TextureStageStateType.AlphaOperation, (int) TextureOperation.BlendCurrentAlpha);

			m_rDxDevice.SetRenderState(RenderStateType.SourceBlend, (int) Blend.SourceAlpha);
			m_rDxDevice.SetRenderState(RenderStateType.DestinationBlend, (int) Blend.InverseSourceAlpha);
			// With lighting on and a white ambient, the material set later (m_MatTranslucent or
			// m_MatTransparent) decides how the textured quads look.
			m_rDxDevice.SetRenderState(RenderStateType.Ambient, Color.White.ToArgb());
			m_rDxDevice.SetRenderState(RenderStateType.Lighting, true);			

			// Arrow

            // for digital zoom check
            if ((m_ArrowStatus & REGION_TYPE.ARROW_UP) == REGION_TYPE.ARROW_UP
                    || (m_ArrowStatus & REGION_TYPE.ARROW_DOWN) == REGION_TYPE.ARROW_DOWN
                    || (m_ArrowStatus & REGION_TYPE.ARROW_LEFT) == REGION_TYPE.ARROW_LEFT
                    || (m_ArrowStatus & REGION_TYPE.ARROW_RIGHT) == REGION_TYPE.ARROW_RIGHT
                    || (m_rStatus.m_bPTZautho && m_rStatus.m_bSelect && !m_rStatus.m_bAreaZoom && !m_rStatus.m_bDigitalZoom && Win32API.GetTickCount() - m_tSelectedTick < 5000 && m_rStatus.IsPtz))
            {
				// UP
				m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.ARROW_UP].PtrOutTexture);
				// Gets here when any arrow bit is set in m_ArrowStatus, or when a PTZ channel is
				// selected with m_bPTZautho set, neither area nor digital zoom is active, and
				// fewer than 5000 ms of tick count have passed since m_tSelectedTick. All four
				// arrows are then drawn together, using slots 15 to 18.
				m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
				m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
				m_rDxDevice.SetIndices(m_IndexBuf[15].PtrOutIndexBuffer);
				m_rDxDevice.DrawIndexedPrimitive(15 * 4, 4, 2);

				// DOWN
				m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.ARROW_DOWN].PtrOutTexture);
				m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
				m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
				m_rDxDevice.SetIndices(m_IndexBuf[16].PtrOutIndexBuffer);
				m_rDxDevice.DrawIndexedPrimitive(16 * 4, 4, 2);

				// LEFT
				m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.ARROW_LEFT].PtrOutTexture);
				m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
				m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
				m_rDxDevice.SetIndices(m_IndexBuf[17].PtrOutIndexBuffer);
				m_rDxDevice.DrawIndexedPrimitive(17 * 4, 4, 2);

				// RIGHT
				m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.ARROW_RIGHT].PtrOutTexture);
				m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
				m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
				m_rDxDevice.SetIndices(m_IndexBuf[18].PtrOutIndexBuffer);
				m_rDxDevice.DrawIndexedPrimitive(18 * 4, 4, 2);

				// The material is set after the arrow quads; the icon row sets it again once its
				// translucent background is done.
				m_rDxDevice.SetMaterial(m_MatTransparent.PtrOutMaterial);
			}

            // The icon row is drawn only when the tile is not covert and the ICON bit is set in
            // m_nDisplayOSD.
            if (!m_rStatus.m_bCovert && ((m_nDisplayOSD & DISPLAY_OSD_TYPE.ICON) == DISPLAY_OSD_TYPE.ICON))
            {                
                // fIndex is a running x offset in units of m_fOSD_Icon_Size. Each icon that is
                // placed adds a fixed step to it: PTZ 18, speaker 17, mic 15, alarm 13, motion 18,
                // analytics 18, record 13, device record 18, audio detect 15.
                float fIndex = 0;
                // Icons stop being placed once the offset reaches two thirds of the tile width.
                // For example, a width of 300 gives 200.
                int nRightSpace = (int)(m_TileRect.Width / 1.5f);
                // X is measured from the tile centre, so the row starts 4 units in from the left
                // edge. For example, a width of 300 gives -146.
                float fStart_x = (-m_TileRect.Width / 2.0f) + 4;                

                // There is one matrix per icon, and each starts as a zero translation. The draw
                // pass uses a matrix only under the same conditions that set it here.
                DxMatrix ptz_matrix = new DxMatrix();
                DxMatrix speaker_matrix = new DxMatrix();
                DxMatrix mic_matrix = new DxMatrix();
                DxMatrix alarm_matrix = new DxMatrix();
                DxMatrix motion_matrix = new DxMatrix();
                DxMatrix fog_matrix = new DxMatrix();
                DxMatrix record_matrix = new DxMatrix();
                DxMatrix deviceRecord_matrix = new DxMatrix();
                DxMatrix audioDetect_matrix = new DxMatrix();

                // translation setting
                ptz_matrix.Translation(0, 0, 0);
                speaker_matrix.Translation(0, 0, 0);
                mic_matrix.Translation(0, 0, 0);
                alarm_matrix.Translation(0, 0, 0);
                motion_matrix.Translation(0, 0, 0);
                fog_matrix.Translation(0, 0, 0);
                record_matrix.Translation(0, 0, 0);
                deviceRecord_matrix.Translation(0, 0, 0);
                audioDetect_matrix.Translation(0, 0, 0);

                // The PTZ icon, when present, is always first and is placed without checking
                // nRightSpace.
                if (m_rStatus.IsPtz)
                {
                    ptz_matrix.Translation(fStart_x + fIndex * m_fOSD_Icon_Size, nYoffset, 0);
                    fIndex += 18;
                }

                // The space check happens before the step is added, so the last icon placed can
                // reach past nRightSpace. Example with m_fOSD_Icon_Size 1 and width 60, which
                // gives nRightSpace 40: PTZ is at 0 and fIndex becomes 18; the speaker is at 18
                // and fIndex becomes 35; the mic is at 35, since 35 < 40, and fIndex becomes 50;
                // everything after that is skipped.
                if (m_rStatus.m_bSpeaker && (int)(fIndex * m_fOSD_Icon_Size) < nRightSpace)
                {
                    speaker_matrix.Translation(fStart_x + fIndex * m_fOSD_Icon_Size, nYoffset, 0);
                    fIndex += 17;
                }

                if (m_rStatus.m_bMic && (int)(fIndex * m_fOSD_Icon_Size) < nRightSpace)
                {
                    mic_matrix.Translation(fStart_x + fIndex * m_fOSD_Icon_Size, nYoffset, 0);
                    fIndex += 15;
                }

                // Alarm, motion and analytics icons are considered only for the SUB stream type.
                if (m_rStatus.m_nStreamType == STREAM_TYPE.SUB)
                {
                    if (m_rStatus.m_bAlarm && (int)(fIndex * m_fOSD_Icon_Size) < nRightSpace)
                    {
                        alarm_matrix.Translation(fStart_x + fIndex * m_fOSD_Icon_Size, nYoffset, 0);
                        fIndex += 13;
                    }

                    if (m_rStatus.m_bMotion && (int)(fIndex * m_fOSD_Icon_Size) < nRightSpace)
                    {
                        motion_matrix.Translation(fStart_x + fIndex * m_fOSD_Icon_Size, nYoffset, 0);
                        fIndex += 18;
                    }

                    // separation Video Analytic icon (IV/VA/FD)
                    if ((m_rStatus.m_bIV || m_rStatus.m_bVA || m_rStatus.m_bFog) && (int)(fIndex * m_fOSD_Icon_Size) < nRightSpace)
                    {
                        fog_matrix.Translation(fStart_x + fIndex * m_fOSD_Icon_Size, nYoffset, 0);
                        fIndex += 18;
                    }
                }

                if (m_rStatus.m_bRecord && (int)(fIndex * m_fOSD_Icon_Size) < nRightSpace)
                {
                    record_matrix.Translation(fStart_x + fIndex * m_fOSD_Icon_Size, nYoffset, 0);
                    fIndex += 13;
                }

                // The device-record icon is also limited to the SUB stream type.
                if (m_rStatus.m_nStreamType == STREAM_TYPE.SUB)
                {
                    if (m_rStatus.m_bDeviceRecord && (int)(fIndex * m_fOSD_Icon_Size) < nRightSpace)
                    {
                        deviceRecord_matrix.Translation(fStart_x + fIndex * m_fOSD_Icon_Size, nYoffset, 0);
                        fIndex += 18;
                    }
                }

                // Audio detect is the last slot, so it is the first to drop out when the tile is
                // narrow.
                if (m_rStatus.m_bAudioDetect && (int)(fIndex * m_fOSD_Icon_Size) < nRightSpace)
                {
                    audioDetect_matrix.Translation(fStart_x + fIndex * m_fOSD_Icon_Size, nYoffset, 0);
                    fIndex += 15;
                }                

                // A positive fIndex means at least one icon was placed; its final value is the
                // total width the background has to cover.
                if (fIndex > 0)
                {
                    // fIndex2 replays the placement pass step for step. Its conditions and
                    // increments must match the ones above exactly; otherwise an icon could be
                    // drawn at a matrix left at the origin, or be skipped even though it was
                    // placed.
                    int fIndex2 = 0;                    

                    #region Background
                    
                    // The background has three parts: a left cap at fStart_x, a middle piece
                    // scaled by fIndex + 1 in x that starts one icon size to the right, and a
                    // right cap at fStart_x + (fIndex + 1) * m_fOSD_Icon_Size. With fIndex 35 and
                    // size 1, the middle piece is scaled 36 times and the right cap sits at
                    // fStart_x + 36.
                    DxMatrix background_matrix = new DxMatrix();
                    background_matrix.Translation(fStart_x, nYoffset, 0);

                    DxMatrix scale_matrix1 = new DxMatrix();
                    DxMatrix translate_matrix1 = new DxMatrix();
                    DxMatrix scale_trsl_matrix1 = new DxMatrix();

                    scale_matrix1.Scaling(fIndex + 1, 1, 1);
                    translate_matrix1.Translation(fStart_x + 1 * m_fOSD_Icon_Size, nYoffset, 0);
                    // Scale times translation, so the middle piece is stretched first and then
                    // moved into place.
                    scale_trsl_matrix1.Multiply(scale_matrix1.PtrOutMatrix, translate_matrix1.PtrOutMatrix);

                    DxMatrix translate_matrix2 = new DxMatrix();
                    translate_matrix2.Translation(fStart_x + (fIndex + 1) * m_fOSD_Icon_Size, nYoffset, 0);
                   
                    DxMatrix world_matrix = new DxMatrix();
                    DxMatrix result_matrix = new DxMatrix();

                    // Only the background uses the translucent material; it is switched back to
                    // transparent before the icons are drawn.
                    m_rDxDevice.SetMaterial(m_MatTranslucent.PtrOutMaterial);
                    
                    // Saves the device's current world matrix. Every piece is drawn with its
                    // offset times this matrix, so the row stays relative to the tile's existing
                    // transform.
                    m_rDxDevice.GetDeviceWorldMatrix(world_matrix.PtrOutMatrix);

                    result_matrix.Multiply(background_matrix.PtrOutMatrix, world_matrix.PtrOutMatrix);
                    m_rDxDevice.SetDeviceWorldMatrix(result_matrix.PtrOutMatrix);
                    m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.BACKGROUND_LEFT].PtrOutTexture);
                    m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                    m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                    m_rDxDevice.SetIndices(m_IndexBuf[12].PtrOutIndexBuffer);
                    m_rDxDevice.DrawIndexedPrimitive(12 * 4, 4, 2);

                    // The world matrix is put back between pieces, so the device holds the saved
                    // transform whenever no piece is being drawn.
                    m_rDxDevice.SetDeviceWorldMatrix(world_matrix.PtrOutMatrix);
                    result_matrix.Multiply(scale_trsl_matrix1.PtrOutMatrix, world_matrix.PtrOutMatrix);
                    m_rDxDevice.SetDeviceWorldMatrix(result_matrix.PtrOutMatrix);
                    m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.BACKGROUND_MID].PtrOutTexture);
                    m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                    m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                    m_rDxDevice.SetIndices(m_IndexBuf[13].PtrOutIndexBuffer);
                    m_rDxDevice.DrawIndexedPrimitive(13 * 4, 4, 2);

                    m_rDxDevice.SetDeviceWorldMatrix(world_matrix.PtrOutMatrix);
                    result_matrix.Multiply(translate_matrix2.PtrOutMatrix, world_matrix.PtrOutMatrix);
                    m_rDxDevice.SetDeviceWorldMatrix(result_matrix.PtrOutMatrix);
                    m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.BACKGROUND_RIGHT].PtrOutTexture);
                    m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                    m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                    m_rDxDevice.SetIndices(m_IndexBuf[14].PtrOutIndexBuffer);
                    m_rDxDevice.DrawIndexedPrimitive(14 * 4, 4, 2);

                    // Leaves the device with its saved world matrix and the transparent material
                    // for the icon quads.
                    m_rDxDevice.SetDeviceWorldMatrix(world_matrix.PtrOutMatrix);
                    m_rDxDevice.SetMaterial(m_MatTransparent.PtrOutMaterial);

                    #endregion

                    // The PTZ icon texture depends on the channel subtype; any subtype not listed
                    // gets the normal PTZ texture. All the variants are drawn in slot 3.
                    if (m_rStatus.IsPtz)
                    {
                        switch (m_rStatus.m_nChannelSubType)
                        {
                            case CHANNEL_SUB_TYPE.D51XX:
                                m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.PTZ_D51XX_Q60XX].PtrOutTexture);
                                break;
                            case CHANNEL_SUB_TYPE.Q6000_E:
                                m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.PTZ_Q6000_E].PtrOutTexture);
                                break;
                            case CHANNEL_SUB_TYPE.P55XX:
                            case CHANNEL_SUB_TYPE.P56XX:
                                m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.PTZ_P55XX_P56XX].PtrOutTexture);
                                break;
                            default:
                                m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.PTZ_NORMAL].PtrOutTexture);
                                break;
                        }

                        result_matrix.Multiply(ptz_matrix.PtrOutMatrix, world_matrix.PtrOutMatrix);
                        m_rDxDevice.SetDeviceWorldMatrix(result_matrix.PtrOutMatrix);
                        m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                        m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                        m_rDxDevice.SetIndices(m_IndexBuf[3].PtrOutIndexBuffer);
                        m_rDxDevice.DrawIndexedPrimitive(3 * 4, 4, 2);

                        m_rDxDevice.SetDeviceWorldMatrix(world_matrix.PtrOutMatrix);

                        fIndex2 += 18;
                    }

                    // Uses the same space check as the placement pass, now against fIndex2.
                    if (m_rStatus.m_bSpeaker && (int)(fIndex2 * m_fOSD_Icon_Size) < nRightSpace)
                    {
                        result_matrix.Multiply(speaker_matrix.PtrOutMatrix, world_matrix.PtrOutMatrix);
                        m_rDxDevice.SetDeviceWorldMatrix(result_matrix.PtrOutMatrix);
                        m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.SPEAKER].PtrOutTexture);
                        m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                        m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                        m_rDxDevice.SetIndices(m_IndexBuf[4].PtrOutIndexBuffer);
                        m_rDxDevice.DrawIndexedPrimitive(4 * 4, 4, 2);

                        m_rDxDevice.SetDeviceWorldMatrix(world_matrix.PtrOutMatrix);

                        fIndex2 += 17;
                    }

                    // Slot 5, with a step of 15, as in the placement pass.
                    if (m_rStatus.m_bMic && (int)(fIndex2 * m_fOSD_Icon_Size) < nRightSpace)
                    {
                        result_matrix.Multiply(mic_matrix.PtrOutMatrix, world_matrix.PtrOutMatrix);
                        m_rDxDevice.SetDeviceWorldMatrix(result_matrix.PtrOutMatrix);
                        m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.MIC].PtrOutTexture);
                        m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                        m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                        m_rDxDevice.SetIndices(m_IndexBuf[5].PtrOutIndexBuffer);
                        m_rDxDevice.DrawIndexedPrimitive(5 * 4, 4, 2);

                        m_rDxDevice.SetDeviceWorldMatrix(world_matrix.PtrOutMatrix);

                        fIndex2 += 15;
                    }

                    // The SUB-only group mirrors the one in the placement pass: alarm is slot 6,
                    // motion is slot 7 and analytics is slot 8.
                    if (m_rStatus.m_nStreamType == STREAM_TYPE.SUB)
                    {
                        if (m_rStatus.m_bAlarm && (int)(fIndex2 * m_fOSD_Icon_Size) < nRightSpace)
                        {
                            result_matrix.Multiply(alarm_matrix.PtrOutMatrix, world_matrix.PtrOutMatrix);
                            m_rDxDevice.SetDeviceWorldMatrix(result_matrix.PtrOutMatrix);
                            m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.ALARM].PtrOutTexture);
                            m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                            m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                            m_rDxDevice.SetIndices(m_IndexBuf[6].PtrOutIndexBuffer);
                            m_rDxDevice.DrawIndexedPrimitive(6 * 4, 4, 2);

                            m_rDxDevice.SetDeviceWorldMatrix(world_matrix.PtrOutMatrix);

                            fIndex2 += 13;
                        }

                        if (m_rStatus.m_bMotion && (int)(fIndex2 * m_fOSD_Icon_Size) < nRightSpace)
                        {
                            result_matrix.Multiply(motion_matrix.PtrOutMatrix, world_matrix.PtrOutMatrix);
                            m_rDxDevice.SetDeviceWorldMatrix(result_matrix.PtrOutMatrix);
                            m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.MOTION].PtrOutTexture);
                            m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                            m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                            m_rDxDevice.SetIndices(m_IndexBuf[7].PtrOutIndexBuffer);
                            m_rDxDevice.DrawIndexedPrimitive(7 * 4, 4, 2);

                            m_rDxDevice.SetDeviceWorldMatrix(world_matrix.PtrOutMatrix);

                            fIndex2 += 18;
                        }

                        // func: separation Video Analytic icon (IV/VA/FD)
                        if (m_rStatus.m_bIV || m_rStatus.m_bVA || m_rStatus.m_bFog)
                        {
                            if ((int)(fIndex2 * m_fOSD_Icon_Size) < nRightSpace)
                            {
                                result_matrix.Multiply(fog_matrix.PtrOutMatrix, world_matrix.PtrOutMatrix);
                                m_rDxDevice.SetDeviceWorldMatrix(result_matrix.PtrOutMatrix);
                                m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.FOG].PtrOutTexture);
                                m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                                m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                                m_rDxDevice.SetIndices(m_IndexBuf[8].PtrOutIndexBuffer);
                                m_rDxDevice.DrawIndexedPrimitive(8 * 4, 4, 2);

                                m_rDxDevice.SetDeviceWorldMatrix(world_matrix.PtrOutMatrix);

                                fIndex2 += 18;
                            }
                        }
                    }

                    // Record is slot 9 and applies to every stream type.
                    if (m_rStatus.m_bRecord && (int)(fIndex2 * m_fOSD_Icon_Size) < nRightSpace)
                    {
                        result_matrix.Multiply(record_matrix.PtrOutMatrix, world_matrix.PtrOutMatrix);
                        m_rDxDevice.SetDeviceWorldMatrix(result_matrix.PtrOutMatrix);
                        m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.RECORD].PtrOutTexture);
                        m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                        m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                        m_rDxDevice.SetIndices(m_IndexBuf[9].PtrOutIndexBuffer);
                        m_rDxDevice.DrawIndexedPrimitive(9 * 4, 4, 2);

                        m_rDxDevice.SetDeviceWorldMatrix(world_matrix.PtrOutMatrix);

                        fIndex2 += 13;
                    }

                    // Device record is slot 10 and applies only to SUB streams.
                    if (m_rStatus.m_nStreamType == STREAM_TYPE.SUB)
                    {
                        if (m_rStatus.m_bDeviceRecord && (int)(fIndex2 * m_fOSD_Icon_Size) < nRightSpace)
                        {
                            result_matrix.Multiply(deviceRecord_matrix.PtrOutMatrix, world_matrix.PtrOutMatrix);
                            m_rDxDevice.SetDeviceWorldMatrix(result_matrix.PtrOutMatrix);
                            m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.DEVICE].PtrOutTexture);
                            m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                            m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                            m_rDxDevice.SetIndices(m_IndexBuf[10].PtrOutIndexBuffer);
                            m_rDxDevice.DrawIndexedPrimitive(10 * 4, 4, 2);

                            m_rDxDevice.SetDeviceWorldMatrix(world_matrix.PtrOutMatrix);

                            fIndex2 += 18;
                        }
                    }
                    
                    // Audio detect is slot 11, the last icon in the row.
                    if (m_rStatus.m_bAudioDetect && (int)(fIndex2 * m_fOSD_Icon_Size) < nRightSpace)
                    {
                        result_matrix.Multiply(audioDetect_matrix.PtrOutMatrix, world_matrix.PtrOutMatrix);
                        m_rDxDevice.SetDeviceWorldMatrix(result_matrix.PtrOutMatrix);
                        m_rDxDevice.SetTexture(0, m_lstTexture[(int)OSD_ICON.AUDIO_DETECT].PtrOutTexture);
                        m_rDxDevice.SetStreamSource(m_VertexBuf.PtrOutVertexBuffer, m_VertexBuf.nVetexTypeSize);
                        m_rDxDevice.SetFVF(m_VertexBuf.DwD3DFVF);
                        m_rDxDevice.SetIndices(m_IndexBuf[11].PtrOutIndexBuffer);
                        m_rDxDevice.DrawIndexedPrimitive(11 * 4, 4, 2);

                        m_rDxDevice.SetDeviceWorldMatrix(world_matrix.PtrOutMatrix);

                        fIndex2 += 15;
                    }

                    // These matrices exist only when the background was drawn, so they are
                    // disposed of inside this branch.
                    background_matrix.Dispose();
                    scale_matrix1.Dispose();
                    translate_matrix1.Dispose();
                    scale_trsl_matrix1.Dispose();
                    translate_matrix2.Dispose();
                    result_matrix.Dispose();
                    world_matrix.Dispose();
                }

                // The nine per-icon matrices are created whenever the icon row is shown, so they
                // are disposed of here whether or not anything was drawn.
                ptz_matrix.Dispose();
                speaker_matrix.Dispose();
                mic_matrix.Dispose();
                alarm_matrix.Dispose();
                motion_matrix.Dispose();
                fog_matrix.Dispose();
                record_matrix.Dispose();
                deviceRecord_matrix.Dispose();
                audioDetect_matrix.Dispose();
            }

            // Turns off the lighting and blending that were switched on at the start, for the
            // rendering that follows.
            m_rDxDevice.SetRenderState(RenderStateType.Lighting, false);
            m_rDxDevice.SetRenderState(RenderStateType.AlphaBlendEnable, false);        
        }

        /// <summary>
        /// Fills each cell of the motion grid whose m_ucMotionGrid[row, col] value is non-zero,
        /// then draws yellow lines around all the cells. A zero row or column count returns before
        /// anything is drawn, which also keeps the divisions below from hitting zero.
        /// </summary>
        private void RenderMotionGrid()
        {
            if (m_nMotGridCol == 0 || m_nMotGridRow == 0)
                return;

            int x, y;
            int oldx, oldy;
            // The grid is drawn in tile pixel coordinates starting at the tile's top-left corner.
            int oldxo = m_TileRect.Left, oldyo = m_TileRect.Top;

            Rectangle tile_rect = m_TileRect;

            // Filled cells are batched in one sprite pass; the pass is ended before the lines are
            // drawn.
            m_rDxSprite.Begin(SpriteFlags.AlphaBlend);
            m_rDxDevice.SetRenderState(RenderStateType.AlphaBlendEnable, true);
            
            // filled squares
            for (y = 0; y < m_nMotGridRow; y++)
            {
                for (x = 0; x < m_nMotGridCol; x++)
                {
                    if (m_ucMotionGrid[y, x] != 0)
                    {
                        // Multiplication comes before the integer division, so rounding is spread
                        // across the grid. With width 100 and 3 columns, the cells start at 0, 33
                        // and 66.
                        oldx = oldxo + x * tile_rect.Width / m_nMotGridCol;
                        oldy = oldyo + y * tile_rect.Height / m_nMotGridRow;

                        // Stretches one texel of the DRAW_RECT texture to the size of a cell,
                        // tinted yellow at alpha 100. The +1 starts the fill just inside the grid
                        // line.
                        m_rDxSprite.Draw2DF(m_lstTexture[(int)OSD_ICON.DRAW_RECT].PtrOutTexture,
                            new Rectangle(0, 0, 1, 1),
                            new SizeF(tile_rect.Width / m_nMotGridCol, tile_rect.Height / m_nMotGridRow ),
                            new PointF(oldx + 1, oldy + 1),                            
                            Color.FromArgb(100, 255, 255, 0).ToArgb());
                    }
                }
            }

            m_rDxSprite.End();

            // Lines are drawn 1 pixel wide.
            m_rDxLine.Width = 1;
            DxVector2[] linepoint;

            // draw horizontal lines
            for (y = 0; y < m_nMotGridRow + 1; y++)
            {
                linepoint = new DxVector2[2];
                for (int i = 0; i < 2; i++)
                    linepoint[i] = new DxVector2();

                // There are rows + 1 horizontal lines, and the last one is pulled up by 1 so it
                // lies inside the tile. With height 90 and 3 rows, the lines fall at 0, 30, 60 and
                // 89 below the top.
                oldy = oldyo + y * tile_rect.Height / m_nMotGridRow - (y == m_nMotGridRow ? 1 : 0);
                
                linepoint[0].X = oldxo;
                linepoint[0].Y = oldy;
                linepoint[1].X = oldxo + tile_rect.Width - 1;
                linepoint[1].Y = oldy;

                m_rDxLine.Draw(linepoint, Color.Yellow.ToArgb());                
            }

            // draw vertical lines
            for (x = 0; x < m_nMotGridCol + 1; x++)
            {
                linepoint = new DxVector2[2];
                for (int i = 0; i < 2; i++)
                    linepoint[i] = new DxVector2();

                // Vertical lines follow the same rule: there are cols + 1 of them, and the last
                // one sits at Width - 1.
                oldx = oldxo + x * tile_rect.Width / m_nMotGridCol - (x == m_nMotGridCol ? 1 : 0);

                linepoint[0].X = oldx;
                linepoint[0].Y = oldyo;
                linepoint[1].X = oldx;
                linepoint[1].Y = oldyo + tile_rect.Height - 1;

                m_rDxLine.Draw(linepoint, Color.Yellow.ToArgb());
            }
            

        }

        /// <summary>
        /// Guards m_nHeatmapCol, m_nHeatmapRow and m_arrHeatmapColor among RenderHeatmap,
        /// SetHeatmap and ClearHeatmap. A C# lock can be entered again by the thread that holds it,
        /// so the inner locks on the same object don't block.
        /// </summary>
        private readonly object m_HeatmapLock = new object();

        /// <summary>
        /// Holds m_HeatmapLock for the whole draw, so the grid size and the colour array can't
        /// change partway through a frame. It returns early while either dimension is 0 or no array
        /// is set.
        /// </summary>
        private void RenderHeatmap()
        {
          lock (m_HeatmapLock)
          {
            // ClearHeatmap sets the dimensions to 0 and the array to null, so a cleared heatmap is
            // skipped here.
            if (m_nHeatmapCol == 0 || m_nHeatmapRow == 0 || m_arrHeatmapColor == null)
                return;

            int x, y;
            int oldx, oldy;
            int oldxo = m_TileRect.Left, oldyo = m_TileRect.Top;

            Rectangle tile_rect = m_TileRect;

            m_rDxSprite.Begin(SpriteFlags.AlphaBlend);
            m_rDxDevice.SetRenderState(RenderStateType.AlphaBlendEnable, true);

            // Holds the heatmap lock while reading. SetHeatmap and ClearHeatmap replace the array
            // inside a lock on the same object.
            lock (m_HeatmapLock)
            {
                // filled squares
                for (y = 0; y < m_nHeatmapRow; y++)
                {
                    for (x = 0; x < m_nHeatmapCol; x++)
                    {
                        // don't draw black(empty) ones intentionally
                        if (m_arrHeatmapColor[y, x].ToArgb() != 0)
                        {
                            oldx = oldxo + x * tile_rect.Width / m_nHeatmapCol;
                            oldy = oldyo + y * tile_rect.Height / m_nHeatmapRow;

                            // Each cell's own colour, alpha included, is the sprite tint, so the
                            // cell alpha sets how much of the video shows through.
                            m_rDxSprite.Draw2DF(m_lstTexture[(int)OSD_ICON.DRAW_RECT].PtrOutTexture,
                                new Rectangle(0, 0, 1, 1),
                                new SizeF(tile_rect.Width / m_nHeatmapCol, tile_rect.Height / m_nHeatmapRow),
                                new PointF(oldx + 1, oldy + 1),
                                m_arrHeatmapColor[y, x].ToArgb());
                        }
                    }
                }
            }

            m_rDxSprite.End();

            m_rDxLine.Width = 1;
            DxVector2[] linepoint;

            // draw horizontal lines
            for (y = 0; y < m_nHeatmapRow + 1; y++)
            {
                linepoint = new DxVector2[2];
                for (int i = 0; i < 2; i++)
                    linepoint[i] = new DxVector2();

                // The heatmap grid lines follow the same layout as the motion grid, with the last
                // line pulled in by 1.
                oldy = oldyo + y * tile_rect.Height / m_nHeatmapRow - (y == m_nHeatmapRow ? 1 : 0);

                linepoint[0].X = oldxo;
                linepoint[0].Y = oldy;
                linepoint[1].X = oldxo + tile_rect.Width - 1;
                linepoint[1].Y = oldy;

                m_rDxLine.Draw(linepoint, Color.Yellow.ToArgb());

            }

            // draw vertical lines
            for (x = 0; x < m_nHeatmapCol + 1; x++)
            {
                linepoint = new DxVector2[2];
                for (int i = 0; i < 2; i++)
                    linepoint[i] = new DxVector2();

                oldx = oldxo + x * tile_rect.Width / m_nHeatmapCol - (x == m_nHeatmapCol ? 1 : 0);

                linepoint[0].X = oldx;
                linepoint[0].Y = oldyo;
                linepoint[1].X = oldx;
                linepoint[1].Y = oldyo + tile_rect.Height - 1;

                m_rDxLine.Draw(linepoint, Color.Yellow.ToArgb());
            }

          }
        }

        /// <summary>
        /// Stores the heatmap size and colours under the lock, so RenderHeatmap sees either the old
        /// set or the new one as a whole. The raw argument is the row count, and ColorArray is read
        /// as [raw, col]. Only the array reference is kept, so later writes by the caller to the
        /// same array show up in following frames.
        /// </summary>
        public void SetHeatmap(int col, int raw, Color[,] ColorArray)
        {            
          lock (m_HeatmapLock)
          {
            m_nHeatmapCol = col;
            m_nHeatmapRow = raw;

            // The size fields and the array are replaced together under the heatmap lock.
            if (m_arrHeatmapColor != null)
            {
                lock (m_HeatmapLock)
                {
                    m_arrHeatmapColor = ColorArray;
                }
            }
            else
            {                
                m_arrHeatmapColor = ColorArray;
            }
          }
        }

        /// <summary>
        /// Sets both dimensions to 0 under the lock, so the next RenderHeatmap returns before
        /// drawing, and drops the array reference.
        /// </summary>
        public void ClearHeatmap()
        {
          lock (m_HeatmapLock)
          {
            m_nHeatmapCol = 0;
            m_nHeatmapRow = 0;

            if (m_arrHeatmapColor != null)
            {
                lock (m_HeatmapLock)
                {
                    m_arrHeatmapColor = null;
                }
            }
          }
        }
        
        /// <summary>
        /// If a release has been requested, it releases the four texture groups, clears the flag
        /// and returns; recreating textures waits for a later call. Otherwise, while media is open,
        /// the video texture is checked against the current output size under VideoTxtLock, and
        /// missing OSD textures are created under m_TitleTxtLock.
        /// </summary>
        public void CheckTexture()
        {
            if (m_bReadyToReleaseTexture)
            {
                ReleaseVideoTexture();
                ReleaseMetaTexture();
                ReleaseIVTexture();
                ReleaseFigureTexture();
                m_bReadyToReleaseTexture = false;
                return;
            }

            if (m_rStatus.m_bMediaOpen)
            {
                lock (VideoTxtLock)
                {
                    CheckVideoTexture(m_rStatus.m_nOutWidth, m_rStatus.m_nOutHeight);                    
                }

                lock (m_TitleTxtLock)
                {
                    InitOSDTexture(false);
                }
            }
        }


        /// <summary>
        /// With nDispose true, it disposes of and nulls all five text textures, so each is rebuilt
        /// at the current m_fOSD_Size_ratio; with false, it only creates the ones that are null.
        /// Each texture is A8R8G8B8 in the managed pool with one level. Sizes are truncated to int,
        /// so a ratio of 1.5 gives the date and time textures 105 x 24. The title width is
        /// m_TitleTexWidth and is not scaled.
        /// </summary>
        public void InitOSDTexture(bool nDispose)
        {
            if (nDispose)
            {
                if (m_TxtTitle != null) 
                { 
                    m_TxtTitle.Dispose(); 
                    m_TxtTitle = null; 
                }
                
                if (m_TxtRecDate != null) 
                { 
                    m_TxtRecDate.Dispose(); 
                    m_TxtRecDate = null; 
                }

                if (m_TxtRecTime != null) 
                { 
                    m_TxtRecTime.Dispose(); 
                    m_TxtRecTime = null; 
                }

                if (m_TxtFPS != null) 
                { 
                    m_TxtFPS.Dispose(); 
                    m_TxtFPS = null; 
                }

                if (m_TxtPanomorphError != null) 
                { 
                    m_TxtPanomorphError.Dispose(); 
                    m_TxtPanomorphError = null; 
                }
                
            }

            if (m_TxtTitle == null)
            {
                m_TxtTitle = new DxTexture(dxDevice.PtrOutDevice, m_TitleTexWidth, (int)(16 * m_fOSD_Size_ratio), 1, 0, Format.A8R8G8B8, Pool.Managed);
            }

            if (m_TxtRecDate == null)
            {
                m_TxtRecDate = new DxTexture(dxDevice.PtrOutDevice, (int)(70 * m_fOSD_Size_ratio), (int)(16 * m_fOSD_Size_ratio), 1, 0, Format.A8R8G8B8, Pool.Managed);
            }

            if (m_TxtRecTime == null)
            {
                m_TxtRecTime = new DxTexture(dxDevice.PtrOutDevice, (int)(70 * m_fOSD_Size_ratio), (int)(16 * m_fOSD_Size_ratio), 1, 0, Format.A8R8G8B8, Pool.Managed);
            }

            if (m_TxtFPS == null)
            {
                m_TxtFPS = new DxTexture(dxDevice.PtrOutDevice, (int)(140 * m_fOSD_Size_ratio), (int)(64 * m_fOSD_Size_ratio), 1, 0, Format.A8R8G8B8, Pool.Managed);
            }

            if (m_TxtPanomorphError == null)
            {
                m_TxtPanomorphError = new DxTexture(dxDevice.PtrOutDevice, (int)(210 * m_fOSD_Size_ratio), (int)(32 * m_fOSD_Size_ratio), 1, 0, Format.A8R8G8B8, Pool.Managed);
            }            
        }
    }
}
