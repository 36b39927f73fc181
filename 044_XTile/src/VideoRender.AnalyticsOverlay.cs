using System;
using System.Drawing;
using System.Drawing.Imaging;
using CommonLib;
using CommonLib.Control;
using DxLibDirect3D;
using LogLib;

namespace XTile
{
    /// <summary>
    /// The overlay passes Render calls before the video plain (IV rules, metadata, figures), the
    /// arrow of a directional rule, and the OSD date and time strings.
    /// </summary>
    internal partial class VideoRender : IDisposable
    {
        /// <summary>
        /// Redraws an overlay texture (A8R8G8B8) with GDI+: cleared to transparent, then draw.
        /// </summary>
        private void DrawOverlayTexture(DxTexture tex, Action<Graphics> draw)
        {
            int nPitch;
            IntPtr ptr = tex.LockRectangle(0, LockFlags.Discard, out nPitch);
            if (ptr == IntPtr.Zero || nPitch == 0)
            {
                tex.UnlockRectangle(0);
                return;
            }
            try
            {
                using (Bitmap bmp = new Bitmap(tex.nWidth, tex.nHeight, nPitch, PixelFormat.Format32bppArgb, ptr))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Transparent);
                    draw(g);
                }
            }
            finally
            {
                tex.UnlockRectangle(0);
            }
        }

        /// <summary>Stretches an overlay texture over the tile, alpha-blended.</summary>
        private void DrawOverlayOnTile(DxTexture tex)
        {
            m_rDxSprite.Begin(SpriteFlags.AlphaBlend);
            m_rDxSprite.Draw2DF(tex.PtrOutTexture, new Rectangle(0, 0, tex.nWidth, tex.nHeight),
                new SizeF(m_TileRect.Width, m_TileRect.Height), new PointF(m_TileRect.Left, m_TileRect.Top), Color.White.ToArgb());
            m_rDxSprite.End();
        }

        /// <summary>
        /// Draws the active IV rules (lines and areas, in video coordinates) over the tile; the
        /// texture is redrawn only when SetIVRuleInfo handed a new rule set.
        /// </summary>
        private void RenderIVRuleInfo()
        {
            if (!m_rStatus.m_bIVRuleInfo || m_TileRect.Width == 0 || m_TileRect.Height == 0)
                return;
            lock (m_IVTxtLock)
            {
                if (m_IVRuleInfo == null || !m_IVRuleInfo.m_bActivated)
                    return;
                if (!CheckIVTexture(m_TileRect.Width, m_TileRect.Height))
                    return;
                if (m_bNeedIVRuleUpdate || m_bNeedChangeAspectRatio)
                {
                    float sx = m_VideoTxtSize.Width > 0 ? (float)m_sizeIVTexture.Width / m_VideoTxtSize.Width : 1f;
                    float sy = m_VideoTxtSize.Height > 0 ? (float)m_sizeIVTexture.Height / m_VideoTxtSize.Height : 1f;
                    DrawOverlayTexture(m_txtIVRule, g =>
                    {
                        using (Pen penLine = new Pen(Color.Yellow, 2))
                        using (Pen penArea = new Pen(Color.Lime, 2))
                        {
                            DrawRules(g, m_IVRuleInfo.m_lstLineObj, penLine, sx, sy, false);
                            DrawRules(g, m_IVRuleInfo.m_lstAreaObj, penArea, sx, sy, true);
                            DrawRules(g, m_IVRuleInfo.m_lstMotionObj, penArea, sx, sy, true);
                        }
                    });
                    m_bNeedIVRuleUpdate = false;
                }
                DrawOverlayOnTile(m_txtIVRule);
            }
        }

        private static void DrawRules(Graphics g, System.Collections.Generic.List<IVRuleInfo.RuleObject> lstRule, Pen pen, float sx, float sy, bool bClosed)
        {
            foreach (IVRuleInfo.RuleObject rule in lstRule)
            {
                if (!rule.m_bEnable || rule.m_lstPoint.Count < 2)
                    continue;
                PointF[] pts = rule.m_lstPoint.ConvertAll(p => new PointF(p.m_nX * sx, p.m_nY * sy)).ToArray();
                if (bClosed && pts.Length > 2)
                    g.DrawPolygon(pen, pts);
                else
                    g.DrawLines(pen, pts);
            }
        }

        /// <summary>
        /// Draws the metadata the camera sent (object boxes, counting rules) over the tile.
        /// </summary>
        private void RenderMetaData()
        {
            if (m_TileRect.Width == 0 || m_TileRect.Height == 0)
                return;
            bool bRects = m_lstMetaRect != null && m_lstMetaRect.Count > 0;
            bool bRules = m_lstMetaRule != null && m_lstMetaRule.Count > 0;
            if (!bRects && !bRules)
                return;
            lock (m_MetaTxtLock)
            {
                if (!CheckMetaTexture(m_TileRect.Width, m_TileRect.Height))
                    return;
                DrawOverlayTexture(m_texMetaData, g =>
                {
                    DrawMetaRect(g);
                    DrawMetaRuleList(g);
                });
                DrawOverlayOnTile(m_texMetaData);
            }
        }

        /// <summary>
        /// Draws the figures being set up (zones, lines, masks) and the one being drawn, with the
        /// safe zone while a figure mode is on.
        /// </summary>
        private void RenderFigure()
        {
            if (m_TileRect.Width == 0 || m_TileRect.Height == 0)
                return;
            bool bFigures = (m_lstFigures != null && m_lstFigures.Count > 0) || m_FigureTemp != null;
            if (!bFigures && m_nFigureMode == FIGURE_MODE.NONE)
                return;
            lock (m_FigureTxtLock)
            {
                if (!CheckFigureTexture(m_TileRect.Width, m_TileRect.Height))
                    return;
                DrawOverlayTexture(m_texFigure, g =>
                {
                    if (m_nFigureMode != FIGURE_MODE.NONE)
                        DrawSafeZone(g);
                    DrawFigurList(g);
                    DrawFigureTemp(g);
                });
                DrawOverlayOnTile(m_texFigure);
            }
        }

        /// <summary>
        /// The arrow across a directional rule line, at its middle: to the left or right of the
        /// direction p1 to p2 (screen y grows downward); its length is the line's divided by
        /// 2 * Devide. Null for a rule with no direction.
        /// </summary>
        private DxVector2[] GetArrowPoints(DxVector2 p1, DxVector2 p2, IV_RULE_DETECT_TYPE nType, float Devide)
        {
            if (nType != IV_RULE_DETECT_TYPE.LEFT_RULE && nType != IV_RULE_DETECT_TYPE.RIGHT_RULE)
                return null;
            float dx = p2.X - p1.X, dy = p2.Y - p1.Y;
            float len = (float)Math.Sqrt(dx * dx + dy * dy);
            if (len == 0 || Devide <= 0)
                return null;
            float ux = dx / len, uy = dy / len;
            // left of the direction on screen is (uy, -ux)
            float nx = nType == IV_RULE_DETECT_TYPE.LEFT_RULE ? uy : -uy;
            float ny = nType == IV_RULE_DETECT_TYPE.LEFT_RULE ? -ux : ux;
            float arrow = len / (2 * Devide);
            float head = arrow / 3;
            float mx = (p1.X + p2.X) / 2, my = (p1.Y + p2.Y) / 2;
            float tx = mx + nx * arrow, ty = my + ny * arrow;
            return new DxVector2[]
            {
                new DxVector2(mx, my),
                new DxVector2(tx, ty),
                new DxVector2(tx - nx * head + ux * head, ty - ny * head + uy * head),
                new DxVector2(tx, ty),
                new DxVector2(tx - nx * head - ux * head, ty - ny * head - uy * head),
            };
        }

        /// <summary>The OSD date in the date format the client is set to.</summary>
        private string GetDateToString(SYSTEM_TIME tTime)
        {
            DateTime dt = tTime.ToDateTime();
            switch (m_nDateFormat)
            {
                case DATE_FORMAT_TYPE.MMDDYYYY: return dt.ToString("MM/dd/yyyy");
                case DATE_FORMAT_TYPE.DDMMYY: return dt.ToString("dd/MM/yyyy");
                case DATE_FORMAT_TYPE.eDF_YMMDD: return dt.ToString("yy/MM/dd");
                default: return dt.ToString("yyyy/MM/dd");
            }
        }

        /// <summary>The OSD time in the time format the client is set to.</summary>
        private string GetTimeToString(SYSTEM_TIME tTime)
        {
            DateTime dt = tTime.ToDateTime();
            return m_nTimeFormat == TIME_FORMAT_TYPE.HHMM ? dt.ToString("HH:mm") : dt.ToString("HH:mm:ss");
        }
    }

    /// <summary>
    /// Stream capability bits a recorder reports per user (TileStatus.m_nUserCap): the mosaic
    /// (privacy mask) may be lifted only by a user who holds all the bits of a mask.
    /// </summary>
    public enum STREAM_USER_CAP
    {
        META_CTRL_VEND_VIS_ANA_MOSAIC_MASK = 0x00F00000,
        IPROOF_CTRL_VEND_ANA_MOSAIC_MASK   = 0x0F000000,
    }
}
