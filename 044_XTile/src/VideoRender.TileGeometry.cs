/*
 * Computes and uploads the Direct3D geometry that draws one video tile. It keeps a textured vertex
 * array (m_Vertex) for the picture, PIP and arrow quads, and a colored vertex array (m_Vertex2)
 * for border frames; per-group index buffers turn each group of eight colored vertices into a
 * frame ring. SetTileRect, SetDigitalZoomRatio, SetDigitalZoomCenter and the other setters only
 * store rectangles, sizes and flags. UpdateVertex later reads them, rebuilds both vertex buffers
 * when m_bNeedSetVertex is set, and rewrites texture coordinates for crop, digital zoom, flip,
 * area zoom and arrow highlighting. SetupMatrix places the tile in world space with Y growing
 * upward, and UpdateAspectRatio and UpdateDisplay apply one-shot changes requested through flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using DxLibDirect3D;
using CommonLib;
using CommonLib.Control;

namespace XTile
{
    internal partial class VideoRender : IDisposable
    {
        /// <summary>
        /// Fills m_Vertex2 with flat-colored quads for the tile border, the PIP border and the PIP
        /// zoom window, then uploads it to m_VertexBuf2. Each matched index fills four vertices,
        /// and CreateBuffersFailed reports whether the last attempt threw.
        /// </summary>
        private void OnCreateVertexBuffer2()
        {
            try
            {
                // Declared outside the loop so their values survive between iterations. The cases
                // that set only border (the ...1 indices) reuse the position, size, depth and
                // color left by the case matched before them, so they rely on the loop reaching
                // that case first.
                float left = 0;
                float top = 0;
                float width = 0;
                float height = 0;
                float depth = 0;
                float border = 0;
                int nColor = 0;
                // Steps one quad (four vertices) at a time; only indices equal to a VERTEX_INDEX
                // case below are written.
                for (int i = 0; i < m_Vertex2.Length; i += 4)
                {
                    switch (i)
                    {
                        // Outer tile border quad, anchored at the position of m_Vertex[0] and
                        // sized to the whole tile.
                        case (int)VERTEX_INDEX.YELLOW_BORDER:
                            left = m_Vertex[0].X;
                            top = m_Vertex[0].Y;
                            width = m_TileRect.Width;
                            height = m_TileRect.Height;
                            depth = 0;
                            border = -0;
                            
                            nColor = Color.FromArgb(255, 255, 255).ToArgb();
                            break;


                        // Reuses the previous quad's rectangle, inset by 2 pixels on every side,
                        // so together with the outer quad it bounds a 2-pixel frame.
                        case (int)VERTEX_INDEX.WHITE_BORDER1:
                            border = 2;
                            break;

                        case (int)VERTEX_INDEX.WHITE_BORDER:
                            left = m_Vertex[0].X;
                            top = m_Vertex[0].Y;
                            width = m_TileRect.Width;
                            height = m_TileRect.Height;
                            border = 2;
                            depth = 0;
                            
                            nColor = Color.FromArgb(255, 255, 255).ToArgb();
                            break;

                        case (int)VERTEX_INDEX.BLACK_BORDER1:
                            border = 4;
                            break;

                        // The PIP rectangle is made tile-relative: its X offset is added and its Y
                        // offset subtracted, because Y grows upward here. For example, a tile at
                        // (100, 50) and a PIP at (543, 337) put the quad 443 to the right of and
                        // 287 below m_Vertex[0].
                        case (int)VERTEX_INDEX.PIP_WHITE_BORDER:      // PIP 
                            left = m_Vertex[0].X + (m_PipRect.Left - m_TileRect.Left);
                            top = m_Vertex[0].Y - (m_PipRect.Top - m_TileRect.Top);
                            width = m_PipRect.Width;
                            height = m_PipRect.Height;
                            border = 0;
                            depth = -2;

                            nColor = Color.FromArgb(0, 0, 0).ToArgb();
                            break;

                        case (int)VERTEX_INDEX.PIP_WHITE_BORDER1:
                            border = 2;
                            break;

                        // The zoomed part of the PIP is the PIP size divided by the zoom ratio,
                        // centered on m_DzTCenterPos scaled to PIP pixels. For example, a 192x108
                        // PIP at ratio 2 with center (0.5, 0.5) gives a 96x54 window starting 48
                        // to the right of and 27 below the PIP_BLACK_BORDER vertex.
                        case (int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER:     // PIP Area Zoom 
                            width = (float)m_PipRect.Width / m_rStatus.m_fDzRatio;
                            height = (float)m_PipRect.Height / m_rStatus.m_fDzRatio;
                            left = m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER].X + (m_PipRect.Width * m_DzTCenterPos.X - width / 2);
                            top = m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER].Y - (m_PipRect.Height * m_DzTCenterPos.Y - height / 2);
                            border = 0;
                            depth = -1;

                            nColor = Color.FromArgb(255, 255, 255).ToArgb();
                            break;
                        case (int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER1:
                            border = 1;
                            break;
                        // The same window as the previous case, at another depth and color and
                        // inset by 1 pixel; its "1" partner insets it by 2.
                        case (int)VERTEX_INDEX.PIP_AZ_BLACK_BORDER:     // PIP Area Zoom 
                            width = (float)m_PipRect.Width / m_rStatus.m_fDzRatio;
                            height = (float)m_PipRect.Height / m_rStatus.m_fDzRatio;
                            left = m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER].X + (m_PipRect.Width * m_DzTCenterPos.X - width / 2);
                            top = m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER].Y - (m_PipRect.Height * m_DzTCenterPos.Y - height / 2);
                            border = 1;
                            depth = -2;

                            nColor = Color.FromArgb(0, 0, 0).ToArgb();
                            break;
                        case (int)VERTEX_INDEX.PIP_AZ_BLACK_BORDER1:
                            border = 2;
                            break;
                        // A zero-size quad at the origin with a tiny negative depth, so these
                        // vertices cover no area here.
                        case (int)VERTEX_INDEX.AZ_BLACK_BORDER:
                            left = 0;
                            top = 0;
                            width = 0;
                            height = 0;
                            border = 0;
                            depth = -2 * 0.0001f;

                            nColor = Color.FromArgb(0, 0, 0).ToArgb();
                            break;

                        case (int)VERTEX_INDEX.AZ_BLACK_BORDER1:
                            border = 2;
                            break;



                        // Any index not listed keeps its previous vertex data, because continue
                        // also skips the writes below.
                        default:
                            continue;
                    }

                    // Vertices go in the order top-left, top-right, bottom-left, bottom-right,
                    // each moved inward by border. For example, left 10, top 100, width 50, height
                    // 40 and border 2 give (12,98), (58,98), (12,62) and (58,62).
                    m_Vertex2[i    ].X = left + border;
                    m_Vertex2[i    ].Y = top - border;
                    m_Vertex2[i    ].Z = depth;
                    m_Vertex2[i    ].color = (uint)nColor;

                    m_Vertex2[i + 1].X = left + width - border;
                    m_Vertex2[i + 1].Y = top - border;
                    m_Vertex2[i + 1].Z = depth;
                    m_Vertex2[i + 1].color = (uint)nColor;

                    m_Vertex2[i + 2].X = left + border;
                    m_Vertex2[i + 2].Y = top - height + border;
                    m_Vertex2[i + 2].Z = depth;
                    m_Vertex2[i + 2].color = (uint)nColor;

                    m_Vertex2[i + 3].X = left + width - border;
                    m_Vertex2[i + 3].Y = top - height + border;
                    m_Vertex2[i + 3].Z = depth;
                    m_Vertex2[i + 3].color = (uint)nColor;
                }

                // The whole array is uploaded at once under lock(this), the same lock the other
                // buffer uploads in this class take.
                lock (this) m_VertexBuf2.SetVertex_PositionedColored(m_Vertex2);
            }
            catch (Exception ex)
            {
                // Any exception leaves the flag true and skips the reset below; a call that
                // finishes clears the flag.
                CreateBuffersFailed = true;
                LogLib.LogManager.OutputDebugString(LogLib.EnumErrLevel.ERR, this, "[EXCEPTION] XTile.OnCreateVertexBuffer2() : " + ex.Message);
                return;
            }
            CreateBuffersFailed = false;
        }
        /// <summary>
        /// Writes 24 indices for the single m_IndexBuf2 entry that is the same object as inBuf.
        /// Entry j uses vertices j*8 to j*8+7 of m_Vertex2: an outer quad (0-3) and an inner quad
        /// (4-7), drawn as eight triangles that fill the ring between them.
        /// </summary>
        private void OnCreateIndexBuffer2(DxLibDirect3D.DxIndexBuffer inBuf)
        {
            DxIndexBuffer rInBuf = inBuf;

            try
            {
                        // Matching is by reference. If inBuf is none of the entries, nothing is
                        // written and the flag still ends false.
                        for (int j = 0; j < m_IndexBuf2.Length; j++)
                        {
                            if (rInBuf == m_IndexBuf2[j])
                            {
                                // Top strip, triangles (0,1,4) and (5,4,1), offset by j*8. For j =
                                // 1 the first triangle uses vertices 8, 9 and 12.
                                m_Index2[j][0] = (ushort)((j * 8) + 0);
                                m_Index2[j][1] = (ushort)((j * 8) + 1);
                                m_Index2[j][2] = (ushort)((j * 8) + 4);
                                m_Index2[j][3] = (ushort)((j * 8) + 5);
                                m_Index2[j][4] = (ushort)((j * 8) + 4);
                                m_Index2[j][5] = (ushort)((j * 8) + 1);
                                // Right strip, triangles (5,1,7) and (3,7,1).
                                m_Index2[j][6] = (ushort)((j * 8) + 5);
                                m_Index2[j][7] = (ushort)((j * 8) + 1);

                                m_Index2[j][8] = (ushort)((j * 8) + 7);
                                m_Index2[j][9] = (ushort)((j * 8) + 3);
                                m_Index2[j][10] = (ushort)((j * 8) + 7);
                                m_Index2[j][11] = (ushort)((j * 8) + 1);
                                // Bottom strip, triangles (6,7,2) and (3,2,7).
                                m_Index2[j][12] = (ushort)((j * 8) + 6);
                                m_Index2[j][13] = (ushort)((j * 8) + 7);
                                m_Index2[j][14] = (ushort)((j * 8) + 2);
                                m_Index2[j][15] = (ushort)((j * 8) + 3);
                                m_Index2[j][16] = (ushort)((j * 8) + 2);
                                m_Index2[j][17] = (ushort)((j * 8) + 7);

                                // Left strip, triangles (0,4,2) and (6,2,4).
                                m_Index2[j][18] = (ushort)((j * 8) + 0);
                                m_Index2[j][19] = (ushort)((j * 8) + 4);
                                m_Index2[j][20] = (ushort)((j * 8) + 2);
                                m_Index2[j][21] = (ushort)((j * 8) + 6);
                                m_Index2[j][22] = (ushort)((j * 8) + 2);
                                m_Index2[j][23] = (ushort)((j * 8) + 4);

                                // Uploads under lock(this); break stops the search after the first
                                // match.
                                lock (this) m_IndexBuf2[j].SetIndex(m_Index2[j]);
                                break;
                            }
                        }
            }
            catch (Exception ex)
            {
                CreateBuffersFailed = true;
                LogLib.LogManager.OutputDebugString(LogLib.EnumErrLevel.ERR, this, "[EXCEPTION] XTile.OnCreateIndexBuffer2() : " + ex.Message);
                return;
            }
            CreateBuffersFailed = false;
        }
        /// <summary>
        /// Replaces the overlay data from metaInfo in four steps. It parses the data, derives the
        /// original meta screen size, copies the rectangle and rule dictionaries into m_lstMetaRect
        /// and m_lstMetaRule, and stamps m_nMetaDrawTick.
        /// </summary>
        public void SetMetaInfo(MetaInfo metaInfo)
        {
            // Parsing comes first because m_Translate, m_Scale and both dictionaries are read
            // right after it.
            metaInfo.ParseMetaDataList();

                // Inverts the metadata transform at normalized x = 1 and y = -1, then rounds up.
                // For example, translate (-1, 1) with scale (2/1920, -2/1080) gives (1+1)/(2/1920)
                // = 1920 and (-1-1)/(-2/1080) = 1080.
                m_sizeMetaScreenOrg.Width = (float)Math.Ceiling((1 - metaInfo.m_Translate.Width) / metaInfo.m_Scale.Width);
                m_sizeMetaScreenOrg.Height = (float)Math.Ceiling((-1 - metaInfo.m_Translate.Height) / metaInfo.m_Scale.Height);

            #region lstMetaRect 데이터 셋
            // An existing list is cleared and refilled in place under its own lock, so code
            // holding the same list object sees the new contents. Items follow the dictionary's
            // enumeration order.
            if (m_lstMetaRect != null)
            {
                lock (m_lstMetaRect)
                {
                    m_lstMetaRect.Clear();

                    foreach (KeyValuePair<int, MetaRect> item in metaInfo.m_dicMetaRect)
                    {
                        m_lstMetaRect.Add(item.Value);
                    }
                }
            }
            else
            {
                // On the first call the list is created and then filled the same way.
                m_lstMetaRect = new List<MetaRect>();

                lock (m_lstMetaRect)
                {
                    foreach (KeyValuePair<int, MetaRect> item in metaInfo.m_dicMetaRect)
                    {
                        m_lstMetaRect.Add(item.Value);
                    }
                }
            }
            #endregion

            #region lstMetaRule 데이터 셋
            // The rules use the same pattern as the rectangles: refill in place, or create on the
            // first call.
            if (m_lstMetaRule != null)
            {
                lock (m_lstMetaRule)
                {
                    m_lstMetaRule.Clear();

                    foreach (KeyValuePair<int, MetaRule> item in metaInfo.m_dicMetaRule)
                    {
                        m_lstMetaRule.Add(item.Value);
                    }
                }
            }
            else
            {
                m_lstMetaRule = new List<MetaRule>();

                lock (m_lstMetaRule)
                {
                    foreach (KeyValuePair<int, MetaRule> item in metaInfo.m_dicMetaRule)
                    {
                        m_lstMetaRule.Add(item.Value);
                    }
                }
            }
            #endregion

            // Millisecond tick of the last metadata update, taken from the Win32 GetTickCount
            // call.
            m_nMetaDrawTick = Win32API.GetTickCount();
        }
        /// <summary>
        /// Stores RuleInfo.Copy() under m_IVTxtLock. The status flag and m_bNeedIVRuleUpdate both
        /// follow m_bActivated, so an inactive rule also clears a pending update.
        /// </summary>
        public void SetIVRuleInfo(CommonLib.Control.IVRuleInfo RuleInfo)
        {
            lock (m_IVTxtLock)
            {
                m_IVRuleInfo = RuleInfo.Copy();
                m_rStatus.m_bIVRuleInfo = RuleInfo.m_bActivated;
                m_bNeedIVRuleUpdate = RuleInfo.m_bActivated;
            }
        }
        /// <summary>
        /// Only stores the crop rectangle, lens size and truncation flag; nothing here recomputes
        /// geometry.
        /// </summary>
        public void SetProfileInfo(int cropX, int cropY, int cropWidth, int cropHeight, int lensWidth, int lensHeight, bool truncated)
        {
            m_rectCrop.X = cropX;
            m_rectCrop.Y = cropY;
            m_rectCrop.Width = cropWidth;
            m_rectCrop.Height = cropHeight;
            m_sizeLens.Width = lensWidth;
            m_sizeLens.Height = lensHeight;
            m_bTruncated = truncated;
        }

        /// <summary>
        /// Sets the tile rectangle and recomputes the arrow hit rectangles, the display rectangle,
        /// the PIP rectangle and, in real-size mode, the zoom ratio. It only sets m_bNeedSetVertex
        /// and leaves building the vertices to UpdateVertex.
        /// </summary>
        public void SetTileRect(System.Drawing.Rectangle rcTile, System.Drawing.Size DxDeviceSize,Rectangle OrgrcRect)
        {
            // An empty device size keeps the previous window size.
            if (DxDeviceSize != System.Drawing.Size.Empty)
            {
                m_WndSize = DxDeviceSize;
            }

            // Before a display rectangle exists (zero width or height), the old tile rectangle is
            // used for the size comparison at the end.
            System.Drawing.Rectangle oldDispRect = (m_DispRect.Width == 0 || m_DispRect.Height == 0) ? m_TileRect : m_DispRect;
            System.Drawing.Rectangle oldTileRect = m_TileRect;

            m_TileRect = rcTile;
            m_OrgTileRect = OrgrcRect;

            try 
            {
                // Arrow rectangles are relative to the tile, not the window: 16x16, placed 20
                // pixels from the edge and centered on the other axis. For a 640x480 tile: up
                // (312,20), down (312,444), left (20,232), right (604,232).
                System.Drawing.Size arrowSize = new Size(16, 16);
                int space = 20;
                m_rcUpArrow = new Rectangle(m_TileRect.Width / 2 - arrowSize.Width / 2, space, arrowSize.Width, arrowSize.Height);
                m_rcDownArrow = new Rectangle(m_TileRect.Width / 2 - arrowSize.Width / 2, m_TileRect.Height - arrowSize.Height - space, arrowSize.Width, arrowSize.Height);
                m_rcLeftArrow = new Rectangle(space, m_TileRect.Height / 2 - arrowSize.Height / 2, arrowSize.Width, arrowSize.Height);
                m_rcRightArrow = new Rectangle(m_TileRect.Width - arrowSize.Width - space, m_TileRect.Height / 2 - arrowSize.Height / 2, arrowSize.Width, arrowSize.Height);
            }
            catch (Exception ex)
            {
                LogLib.LogManager.OutputDebugString(LogLib.EnumErrLevel.ERR, this, "[EXCEPTION] VideoRender.SetTileRect : " + ex.Message);
            }
            
            // Without aspect keeping, or before the image size is known, the picture fills the
            // whole tile.
            if (!m_rStatus.m_bKeepAspectRatio || m_rStatus.m_nImgWidth == 0 || m_rStatus.m_nImgHeight == 0)
            {
                m_DispRect = m_TileRect;
            }
            else
            {
                // Letterbox or pillarbox: the wider of the two ratios decides which side fills the
                // tile. For example, a 1920x1080 image (ratio 1.78) in a 640x640 tile (ratio 1.0)
                // gives 640x360, moved down by (640-360)/2 = 140.
                float fRatio = (float)m_rStatus.m_nImgWidth / m_rStatus.m_nImgHeight;
                float fTileRatio = (float)m_TileRect.Width / m_TileRect.Height;
                if (fRatio > fTileRatio)
                {
                    m_DispRect.Width = m_TileRect.Width;
                    m_DispRect.Height = (int)(m_TileRect.Width / fRatio);
                    m_DispRect.X = m_TileRect.X;
                    m_DispRect.Y = m_TileRect.Y + (m_TileRect.Height - m_DispRect.Height) / 2;
                }
                else
                {
                    // A narrower image takes the full height, with the width derived from the
                    // ratio and centered. For example, 1080x1920 in a 640x480 tile gives width 270
                    // and an X offset of 185.
                    m_DispRect.Width = (int)(m_TileRect.Height * fRatio);
                    m_DispRect.Height = m_TileRect.Height;
                    m_DispRect.X = m_TileRect.X + (m_TileRect.Width - m_DispRect.Width) / 2;
                    m_DispRect.Y = m_TileRect.Y;
                }
            }

                    // The PIP is 30% of the display size, made even by the integer /2*2 steps, and
                    // sits 5 pixels inside the tile's bottom-right corner. For example, a 640x360
                    // display in a 640x360 tile gives 192x108 at (Left+443, Top+247); a width of
                    // 650 gives 194.
                    m_PipRect.Width  = m_DispRect.Width * 3 / 10 / 2 * 2;
                    m_PipRect.Height = m_DispRect.Height * 3 / 10 / 2 * 2;
                    m_PipRect.X = m_TileRect.Left + m_TileRect.Width - m_PipRect.Width - 5;
                    m_PipRect.Y = m_TileRect.Top + m_TileRect.Height - m_PipRect.Height - 5;


            try
            {
                // Only a size change of the tile or display rectangle marks the vertices stale. A
                // pure move does not, because SetupMatrix reads the tile position each time it
                // runs.
                if (oldTileRect.Width != m_TileRect.Width || oldTileRect.Height != m_TileRect.Height ||
                    oldDispRect.Width != m_DispRect.Width || oldDispRect.Height != m_DispRect.Height)
                {
                    m_bNeedSetVertex = true;
                }

                // Real-size mode sets the ratio so image pixels match display pixels horizontally:
                // a 1920-wide image in a 640-wide display gives 3.
                if (m_rStatus.m_bRealSize == true)
                {
                    m_rStatus.m_fDzRatio = (float)m_rStatus.m_nImgWidth / m_DispRect.Width;
                }
            }
            catch (Exception ex)
            {
                LogLib.LogManager.OutputDebugString(LogLib.EnumErrLevel.ERR, this, "[EXCEPTION] VideoRender.SetTileRect : " + ex.Message);
            }
        }
        /// <summary>
        /// Stores a 3D position and switches on m_bUseFreeStyleMap, which SetupMatrix checks;
        /// nothing here turns it off again.
        /// </summary>
        public void Set3DPointInMap(float X, float Y, float Z)
        {
            m_vecTile3DPos.X = X;
            m_vecTile3DPos.Y = Y;
            m_vecTile3DPos.Z = Z;
            m_bUseFreeStyleMap = true;
        }

        /// <summary>
        /// Per-frame geometry refresh. It rebuilds the vertices when flagged, then rewrites texture
        /// coordinates and overlay frames for crop, digital zoom, flip, area zoom and arrows,
        /// uploading each array it changes. Order matters: when digital zoom runs, its mapping of
        /// the screen quad replaces the crop mapping.
        /// </summary>
        private void UpdateVertex()
        {
            // Both builders run before the flag is cleared, and the dome-type viewer also
            // re-evaluates its aspect ratio after a rebuild.
            if ( m_bNeedSetVertex )
            {
                OnCreateVertexBuffer();
                OnCreateVertexBuffer2();
                m_bNeedSetVertex = false;

                if (m_nViewerType == MAN_TYPE.DOMETV)
                    m_bNeedChangeAspectRatio = true;
            }

            // Ratios below 1 are treated as 1, so the texture window never exceeds the full image.
            float fDzRatio = (m_rStatus.m_fDzRatio < 1.0f) ? 1.0f : m_rStatus.m_fDzRatio;

            // Single-pane dome-type layout whose display is at least as large as the shown part of
            // the merged screen: the screen quad samples only m_XScreenDispRect within
            // m_XScreenFullRect.
            if (m_nViewerType == MAN_TYPE.DOMETV && m_VideoTxtSize.Width != 0 && m_VideoTxtSize.Height != 0 && m_XScreenFullRect.Width != 0 && m_XScreenFullRect.Height != 0 && m_XScreenDispRect.Width != 0 && m_XScreenDispRect.Height != 0
                      && m_nLayoutPattern == LAYOUT_PATTERN.L1P1 && m_DispRect.Width >= m_XScreenDispRect.Width && m_DispRect.Height >= m_XScreenDispRect.Height )
            {
                // For example, a 3840x2160 full rectangle with a shown part of (1920, 0, 1920,
                // 1080) gives ratios of 2, so u runs from 0.5 to 1 and v from 0 to 0.5.
                float Zoom_Ratio_Width = (float)m_XScreenFullRect.Width / m_XScreenDispRect.Width;
                float Zoom_Ratio_Height = (float)m_XScreenFullRect.Height / m_XScreenDispRect.Height;

                float width = (float)1 / Zoom_Ratio_Width;
                float height = (float)1 / Zoom_Ratio_Height;
            
                float left = 0f;
                float top = 0f;

                left = (float)m_XScreenDispRect.X / m_XScreenFullRect.Width;
                top = (float)m_XScreenDispRect.Y / m_XScreenFullRect.Height;

                m_Vertex[(int)VERTEX_INDEX.SCREEN].Tu = left;
				m_Vertex[(int)VERTEX_INDEX.SCREEN].Tv = top;
				
				m_Vertex[(int)VERTEX_INDEX.SCREEN + 1].Tu = left + width;
				m_Vertex[(int)VERTEX_INDEX.SCREEN + 1].Tv = top;
				
				m_Vertex[(int)VERTEX_INDEX.SCREEN + 2].Tu = left;
				m_Vertex[(int)VERTEX_INDEX.SCREEN + 2].Tv = top + height;
				
				m_Vertex[(int)VERTEX_INDEX.SCREEN + 3].Tu = left + width;
				m_Vertex[(int)VERTEX_INDEX.SCREEN + 3].Tv = top + height;

                m_VertexBuf.SetVertex_PositionedTextured(m_Vertex);
            }

            // Digital zoom samples a 1/ratio window of the texture around m_DzTCenterPos. For
            // example, ratio 2 with center (0.5, 0.5) gives u and v from 0.25 to 0.75.
            if (m_rStatus.m_bDigitalZoom == true)
            {
                m_bDigitalZoomed = true;

                float width = 1.0f / fDzRatio;
                float height = 1.0f / fDzRatio;

                float left = 0;
                float top = 0;

                // With flip, the center is mirrored vertically (y becomes 1 - y), so the window
                // stays over the same part of the picture after the v values are swapped below.
                if (m_rStatus.m_bFlip == false)
                {
                    left = m_DzTCenterPos.X - width / 2;
                    top = m_DzTCenterPos.Y - height / 2;
                }
                else
                {
                    left = m_DzTCenterPos.X - width / 2;
                    top = (1.0f - m_DzTCenterPos.Y) - height / 2;
                }

                // At ratio 1 the window is the whole texture, whatever the center.
                if (fDzRatio == 1.0f)
                {
                    left = 0;
                    top = 0;
                }

                // Unflipped, the top vertices take the smaller v. The PIP quad always shows the
                // whole texture.
                if (m_rStatus.m_bFlip == false)
                {
                    m_Vertex[(int)VERTEX_INDEX.SCREEN    ].Tu = left;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN    ].Tv = top;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 1].Tu = left + width;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 1].Tv = top;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 2].Tu = left;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 2].Tv = top + height;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 3].Tu = left + width;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 3].Tv = top + height;

                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER    ].Tu = 0;
                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER    ].Tv = 0;
                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER + 1].Tu = 1;
                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER + 1].Tv = 0;
                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER + 2].Tu = 0;
                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER + 2].Tv = 1;
                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER + 3].Tu = 1;
                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER + 3].Tv = 1;
                }
                else
                {
                    // Flipped, the top and bottom v values are swapped, turning both the screen
                    // picture and the PIP upside down.
                    m_Vertex[(int)VERTEX_INDEX.SCREEN    ].Tu = left;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN    ].Tv = top + height;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 1].Tu = left + width;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 1].Tv = top + height;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 2].Tu = left;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 2].Tv = top;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 3].Tu = left + width;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 3].Tv = top;

                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER    ].Tu = 0;
                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER    ].Tv = 1;
                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER + 1].Tu = 1;
                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER + 1].Tv = 1;
                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER + 2].Tu = 0;
                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER + 2].Tv = 0;
                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER + 3].Tu = 1;
                    m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER + 3].Tv = 0;
                }
								
				// The zoom window drawn on the PIP, in pixels. It is computed like the PIP zoom
				// cases in OnCreateVertexBuffer2, but with the clamped ratio.
				width = m_PipRect.Width / fDzRatio;
				height = m_PipRect.Height / fDzRatio;

				float X1 = m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER].X + (m_PipRect.Width * m_DzTCenterPos.X - width / 2);
				float Y1 = m_Vertex[(int)VERTEX_INDEX.PIP_BLACK_BORDER].Y - (m_PipRect.Height * m_DzTCenterPos.Y - height / 2);

			    // All 16 vertices take the same depth. Colors are not touched, so they keep the
			    // values OnCreateVertexBuffer2 set.
			    float border = 0;
                float pipDepth = -0.0005f;
				border = 0;
				// Four quads from PIP_AZ_WHITE_BORDER onward, inset by 0, 1, 1 and 2 pixels. These
				// match the insets the four PIP zoom cases in OnCreateVertexBuffer2 produce.
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER].X = X1 + border;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER].Y = Y1 - border;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER].Z = pipDepth;

				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 1].X = X1 + width - border;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 1].Y = Y1 - border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 1].Z = pipDepth;

				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 2].X = X1 + border;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 2].Y = Y1 - height + border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 2].Z = pipDepth;

				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 3].X = X1 + width - border;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 3].Y = Y1 - height + border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 3].Z = pipDepth;

				border = 1;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 4].X = X1 + border;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 4].Y = Y1 - border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 4].Z = pipDepth;

				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 5].X = X1 + width - border;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 5].Y = Y1 - border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 5].Z = pipDepth;

				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 6].X = X1 + border;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 6].Y = Y1 - height + border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 6].Z = pipDepth;

				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 7].X = X1 + width - border;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 7].Y = Y1 - height + border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 7].Z = pipDepth;

				border = 1;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 8].X = X1 + border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 8].Y = Y1 - border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 8].Z = pipDepth;

                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 9].X = X1 + width - border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 9].Y = Y1 - border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 9].Z = pipDepth;

                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 10].X = X1 + border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 10].Y = Y1 - height + border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 10].Z = pipDepth;

                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 11].X = X1 + width - border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 11].Y = Y1 - height + border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 11].Z = pipDepth;
				
				border = 2;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 12].X = X1 + border;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 12].Y = Y1 - border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 12].Z = pipDepth;

				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 13].X = X1 + width - border;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 13].Y = Y1 - border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 13].Z = pipDepth;

				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 14].X = X1 + border;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 14].Y = Y1 - height + border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 14].Z = pipDepth;

				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 15].X = X1 + width - border;
				m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 15].Y = Y1 - height + border;
                m_Vertex2[(int)VERTEX_INDEX.PIP_AZ_WHITE_BORDER + 15].Z = pipDepth;

                // Both arrays changed, so both buffers are uploaded.
                m_VertexBuf.SetVertex_PositionedTextured(m_Vertex);
                m_VertexBuf2.SetVertex_PositionedColored(m_Vertex2);
            }
            else if (m_bDigitalZoomed || m_bFliped != m_rStatus.m_bFlip)
            {
                // Runs once when zoom is switched off, or when flip changes without zoom, and
                // restores the full texture in the matching orientation. m_bFliped remembers the
                // orientation last applied.
                m_bDigitalZoomed = false;
                if (m_bFliped != m_rStatus.m_bFlip)
                {
                    m_bFliped = m_rStatus.m_bFlip; 
                }

                if (m_rStatus.m_bFlip == false)
                {
                    m_Vertex[(int)VERTEX_INDEX.SCREEN].Tu = 0f;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN].Tv = 0f;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 1].Tu = 1f;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 1].Tv = 0f;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 2].Tu = 0f;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 2].Tv = 1f;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 3].Tu = 1f;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 3].Tv = 1f;
                }
                else
                {
                    m_Vertex[(int)VERTEX_INDEX.SCREEN].Tu = 0f;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN].Tv = 1f;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 1].Tu = 1f;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 1].Tv = 1f;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 2].Tu = 0f;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 2].Tv = 0f;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 3].Tu = 1f;
                    m_Vertex[(int)VERTEX_INDEX.SCREEN + 3].Tv = 0f;
                }

                m_VertexBuf.SetVertex_PositionedTextured(m_Vertex);
            }

            // The area-zoom frame is drawn in either zoom mode, but only for a rectangle with
            // positive size.
            if (m_rStatus.m_bAreaZoom == true || m_rStatus.m_bDigitalZoom == true)
            {
                if (m_AzRect.Width > 0 && m_AzRect.Height > 0)
                {
                    // m_AzRect uses the same coordinates as m_TileRect and is made tile-relative
                    // like the PIP. With insets 0 and 2, the eight vertices outline a 2-pixel
                    // frame at depth -0.0002.
                    float left = m_Vertex[0].X + (m_AzRect.Left - m_TileRect.Left);
                    float top = m_Vertex[0].Y - (m_AzRect.Top - m_TileRect.Top);
                    float width = m_AzRect.Width;
                    float height = m_AzRect.Height;
                    float border = 0;
                    float depth = -2 * 0.0001f;

                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER].X = left + border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER].Y = top - border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER].Z = depth;

                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 1].X = left + width - border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 1].Y = top - border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 1].Z = depth;

                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 2].X = left + border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 2].Y = top - height + border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 2].Z = depth;

                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 3].X = left + width - border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 3].Y = top - height + border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 3].Z = depth;

                    border = 2;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 4].X = left + border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 4].Y = top - border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 4].Z = depth;

                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 5].X = left + width - border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 5].Y = top - border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 5].Z = depth;

                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 6].X = left + border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 6].Y = top - height + border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 6].Z = depth;

                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 7].X = left + width - border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 7].Y = top - height + border;
                    m_Vertex2[(int)VERTEX_INDEX.AZ_WHITE_BORDER + 7].Z = depth;

                    m_VertexBuf2.SetVertex_PositionedColored(m_Vertex2);
                }
            }

            // Arrow texture coordinates change only when the highlighted arrow changes.
            if ( m_ArrowStatus != m_PreArrowStatus )
            {
                m_PreArrowStatus = m_ArrowStatus;
                // Any non-arrow status maps to the enum's zero value, which highlights no group
                // unless one of the arrow groups has that value.
                VERTEX_INDEX _index = (m_ArrowStatus == REGION_TYPE.ARROW_UP) ? VERTEX_INDEX.ARROW_UP :
                                     (m_ArrowStatus == REGION_TYPE.ARROW_DOWN) ? VERTEX_INDEX.ARROW_DOWN :
                                     (m_ArrowStatus == REGION_TYPE.ARROW_LEFT) ? VERTEX_INDEX.ARROW_LEFT :
                                     (m_ArrowStatus == REGION_TYPE.ARROW_RIGHT) ? VERTEX_INDEX.ARROW_RIGHT :
                                                           default(VERTEX_INDEX);
				
                // Walks each four-vertex group from ARROW_UP up to COUNT.
                for (int i = (int)VERTEX_INDEX.ARROW_UP; i < (int)VERTEX_INDEX.COUNT; i += 4)
                {
                    if (_index == (VERTEX_INDEX)i)
                    {
                        // The highlighted arrow samples the third quarter of the texture width (u
                        // 0.5 to 0.75); every other arrow samples the first quarter (u 0 to 0.25).
                        m_Vertex[i].Tu = 0.5f;
                        m_Vertex[i].Tv = 0f;

                        m_Vertex[i + 1].Tu = 0.75f;
                        m_Vertex[i + 1].Tv = 0f;

                        m_Vertex[i + 2].Tu = 0.5f;
                        m_Vertex[i + 2].Tv = 1f;

                        m_Vertex[i + 3].Tu = 0.75f;
                        m_Vertex[i + 3].Tv = 1f;
                    }
                    else
                    {
                        m_Vertex[i    ].Tu = 0f;
                        m_Vertex[i    ].Tv = 0f;

                        m_Vertex[i + 1].Tu = 0.25f;
                        m_Vertex[i + 1].Tv = 0f;

                        m_Vertex[i + 2].Tu = 0f;
                        m_Vertex[i + 2].Tv = 1f;

                        m_Vertex[i + 3].Tu = 0.25f;
                        m_Vertex[i + 3].Tv = 1f;
                    }
                }
				
				lock(this) m_VertexBuf.SetVertex_PositionedTextured(m_Vertex);
            }
        }

        /// <summary>
        /// Runs once per request. For the dome-type viewer it decides whether to keep the aspect
        /// ratio from the video orientation and from how many shown rectangles fit in the merged
        /// screen. It then applies the result through ChangeAspectRatio; other viewer types reapply
        /// their current setting.
        /// </summary>
        private void UpdateAspectRatio()
        {
            if (m_bNeedChangeAspectRatio)
            {
                // Whole counts of shown rectangles per merged screen. For example, a 1080x3840
                // full rectangle with a 1080x1920 shown part gives 2 rows and 1 column.
                int verCount = (int)((float)m_XScreenFullRect.Height / m_XScreenDispRect.Height);
                int horCount = (int)((float)m_XScreenFullRect.Width / m_XScreenDispRect.Width);
                
                if (m_nViewerType == MAN_TYPE.DOMETV)
                {
                    // Only portrait video (narrower than tall) can keep its aspect ratio;
                    // landscape or square video is always stretched.
                    if (m_VideoTxtSize.Width < m_VideoTxtSize.Height)
                    {
                        // During a merge, more rows than columns stretches and more columns than
                        // rows keeps the ratio. Equal counts keep it only when the merged screen
                        // is wider than tall, and the 2-row, 1-column example above stretches.
                        if (verCount > 0 && horCount > 0 && verCount > horCount && m_bMergeEvent == true)
                        {
                            m_rStatus.m_bKeepAspectRatio = false;
                        }
                        else if (verCount > 0 && horCount > 0 && verCount < horCount && m_bMergeEvent == true)
                        {
                            m_rStatus.m_bKeepAspectRatio = true;
                        }
                        else if (verCount > 0 && horCount > 0 && verCount == horCount && m_bMergeEvent == true)
                        {
                            if (m_XScreenFullRect.Width > m_XScreenFullRect.Height)
                            {
                                m_rStatus.m_bKeepAspectRatio = true;
                            }
                            else
                            {
                                m_rStatus.m_bKeepAspectRatio = false;
                            }
                        }
                        else
                        {
                            // With no merge, or with a zero count, the ratio is kept.
                            m_rStatus.m_bKeepAspectRatio = true;
                        }
                    }
                    else
                    {
                        m_rStatus.m_bKeepAspectRatio = false;
                    }

                    
                }

                // The flag is cleared before the call, so a request set again inside
                // ChangeAspectRatio stays pending.
                m_bNeedChangeAspectRatio = false;
                ChangeAspectRatio(m_rStatus.m_bKeepAspectRatio);
            }
        }

        /// <summary>
        /// Applies a pending full-screen change once, clearing the flag first.
        /// </summary>
        private void UpdateDisplay()
        {
            if ( m_bNeedChangeFullScreen )
            {
                m_bNeedChangeFullScreen = false;
                ChangeFullScreen(m_bFullScreen);
            }
        }

        /// <summary>
        /// Sets the device world matrix that moves the tile's quads to their place in the window.
        /// The origin is the window center and Y grows upward.
        /// </summary>
        private void SetupMatrix()
        {
            // For example, a 1920x1080 window with a tile at (0, 0, 640, 360) gives _x = 320 - 960
            // = -640 and _y = (1080 - 180) - 540 = 360.
            float _x = (m_TileRect.Left + m_TileRect.Width / 2f) - m_WndSize.Width / 2f; // Create 으로 넘어온 width/2 
            float _y = (m_WndSize.Height - ( m_TileRect.Top + m_TileRect.Height / 2f)) - m_WndSize.Height / 2f;// Create 으로 넘어온 height/2 

            DxMatrix WorldMatrix = new DxMatrix();
            // Full-screen tiles are moved 1 unit toward negative Z.
            WorldMatrix.Translation(_x, _y, (m_rStatus.m_bFullScreen) ? -1.0f : 0.0f);
            m_rDxDevice.SetDeviceWorldMatrix(WorldMatrix.PtrOutMatrix);
            
            // Free-style map mode adds a Z offset on top of the matrix just set: -1.5 when the
            // tile is selected, otherwise 3 per tile ID, so tiles with different IDs sit at
            // different depths.
            if (m_bUseFreeStyleMap)
            {
                if (m_rStatus.m_bSelect)
                {
                    DxMatrix TranslationMatrix = new DxMatrix();
                    TranslationMatrix.Translation(0, 0, -1.5F);

                    DxMatrix UnitMatrix = new DxMatrix();
                    m_rDxDevice.GetDeviceWorldMatrix(UnitMatrix.PtrOutMatrix);

                    // The product of the Z translation and the current world matrix becomes the
                    // new world matrix, and both temporary matrices are disposed afterward.
                    TranslationMatrix.Multiply(TranslationMatrix.PtrOutMatrix, UnitMatrix.PtrOutMatrix);

                    m_rDxDevice.SetDeviceWorldMatrix(TranslationMatrix.PtrOutMatrix);
                    TranslationMatrix.Dispose();
                    UnitMatrix.Dispose();
                }
                else
                {
                    DxMatrix TranslationMatrix = new DxMatrix();
                    TranslationMatrix.Translation(0, 0, (m_rStatus.m_nTileID * 3));

                    DxMatrix UnitMatrix = new DxMatrix();
                    m_rDxDevice.GetDeviceWorldMatrix(UnitMatrix.PtrOutMatrix);

                    TranslationMatrix.Multiply(TranslationMatrix.PtrOutMatrix, UnitMatrix.PtrOutMatrix);

                    m_rDxDevice.SetDeviceWorldMatrix(TranslationMatrix.PtrOutMatrix);
                    TranslationMatrix.Dispose();
                    UnitMatrix.Dispose();
                }
            }

            WorldMatrix.Dispose();
        }

        #region DZ Control

        /// <summary>
        /// Clamps the zoom center so the 1/ratio window stays inside [0,1], using the same width
        /// for X and Y. For example, ratio 4 gives width 0.25, so fX 0.05 becomes 0.125 and fX 0.95
        /// becomes 0.875.
        /// </summary>
        public void SetDigitalZoomCenter(float fX, float fY)
        {
            float width = 1f / m_rStatus.m_fDzRatio;

            m_DzTCenterPos.X = ((fX - width / 2) < 0) ? width / 2 :
                               ((fX + width / 2) > 1) ? 1 - width / 2 :
                                                        fX;
 
            m_DzTCenterPos.Y = ((fY - width / 2) < 0) ? width / 2 :
                               ((fY + width / 2) > 1) ? 1 - width / 2 :
                                                        fY;
        }

        /// <summary>
        /// Stores the ratio and re-clamps the current center for the new window size. For example,
        /// at ratio 1 the width is 1, so any center other than 0.5 is moved to 0.5.
        /// </summary>
        public void SetDigitalZoomRatio(float fRatio)
        {
            m_rStatus.m_fDzRatio = fRatio;

            float width = 1f / m_rStatus.m_fDzRatio;
            float x = m_DzTCenterPos.X;
            float y = m_DzTCenterPos.Y;

            m_DzTCenterPos.X = (x - width / 2) < 0 ? width / 2 : (x + width / 2) > 1 ? 1 - width / 2 : x;
            m_DzTCenterPos.Y = (y - width / 2) < 0 ? width / 2 : (y + width / 2) > 1 ? 1 - width / 2 : y;
        }

        #endregion
    }
}
