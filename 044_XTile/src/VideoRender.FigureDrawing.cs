/*
 * Draws overlay graphics onto GDI+ surfaces for the video renderer: committed and in-progress
 * figures (rectangles, polygons, lines), a darkened safe-zone border, detection boxes taken from
 * metadata, and counting-rule lines with IN/OUT counts. Figures are scaled from the size they were
 * recorded at (m_SizeOrg) to m_sizeFigureTexture, while metadata boxes and count rules are mapped
 * into m_sizeMetaTexture. DrawFigurList and DrawFigureTemp lock the shared figure list or the temp
 * figure and dispatch by figure type to DrawFigureRect, DrawFigurePoly or DrawFigureLine. Those
 * methods pick colors from the figure's hover, selection and error flags, and set the stroke width
 * from the ratio of texture area to display area. GetArrow turns a line segment into arrow points
 * through GetArrowPoints; rule lines and count rules both use it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonLib.Control;
using DxLibDirect3D;
using LogLib;
using CommonLib;

namespace XTile
{
    internal partial class VideoRender :IDisposable
    {
        /// <summary>
        /// Draws a counting rule on the meta texture: the rule line, a red arrow for the LEFT side,
        /// a blue arrow for the RIGHT side, and two labels showing rule.m_InCount and
        /// rule.m_nOutCount next to the line.
        /// </summary>
        private void DrawCountRule(Graphics g, MetaRule rule)
        {
            // Rule points are in source-image pixels, so each axis is scaled into meta-texture
            // pixels; for example, a 1920-wide image on a 960-wide texture gives 0.5, and x=800
            // maps to 400.
            float fTextureScaleX = (float)(m_sizeMetaTexture.Width) / ((float)m_rStatus.m_nImgWidth);
            float fTextureScaleY = (float)(m_sizeMetaTexture.Height) / ((float)m_rStatus.m_nImgHeight);

            float fThickness = 3;
            Point[] PointRule = new Point[2];
            // With no points or a single point, nothing is drawn, not even the line.
            if (rule.m_arrPoints == null || rule.m_arrPoints.Length < 2)
            {
                return;
            }

            // Points are truncated to int after scaling, so PointRule holds whole texture pixels.
            for (int i = 0; i < rule.m_arrPoints.Length; i++)
            {
                PointRule[i].X = (int)(rule.m_arrPoints[i].X * fTextureScaleX);
                PointRule[i].Y = (int)(rule.m_arrPoints[i].Y * fTextureScaleY);
            }

            Color color = Color.FromArgb(255, 255, 158, 25);
            Pen pen = new Pen(color, fThickness);
            g.DrawLines(pen, PointRule);
            pen.Dispose();

            // bUseFlip is false, so the endpoint order is kept even when the image is flipped; the
            // two arrows get different Devide values (1.5 and 3.0), which are passed straight
            // through to GetArrowPoints.
            PointF[] pLeft = GetArrow(PointRule[0], PointRule[1], Figure.EVENT_TYPE.LEFT, 1.5f, false);
            PointF[] pRight = GetArrow(PointRule[0], PointRule[1], Figure.EVENT_TYPE.RIGHT, 3.0f, false);

            // GetArrow returns a one-element array when no arrow points exist, so the Length >= 2
            // check skips drawing that arrow.
            if (pLeft.Length >= 2)
            {
                Color leftcolor = Color.FromArgb(255, 255, 0, 0);
                Pen leftpen = new Pen(leftcolor, fThickness);
                g.DrawLines(leftpen, pLeft);
                leftpen.Dispose();
            }
            if (pRight.Length >= 2)
            {
                Color rightcolor = Color.FromArgb(255, 0, 0, 255);
                Pen rightpen = new Pen(rightcolor, fThickness);
                g.DrawLines(rightpen, pRight);
                rightpen.Dispose();
            }

            //회전 각도 구하기 
            float fWidthGap = PointRule[0].X - PointRule[1].X;
            float fHeightGap = PointRule[0].Y - PointRule[1].Y;
            // atan(dx/dy) in degrees plus 90 gives a value from 0 to 180: a horizontal line (dy =
            // 0) gives 0 or 180, and a vertical line (dx = 0) gives 90. For example, (0,0) to
            // (100,10) gives atan(10) ≈ 84.3, so fangle ≈ 174.3.
            float fangle = (float)(Math.Atan(fWidthGap / fHeightGap));
            fangle = (fangle) * 180 / (float)Math.PI + 90;

            string strFontName = CommUtil.GetDefaultFont();
            Font font = new Font(strFontName, 14.0f, FontStyle.Regular);

            // Lines within 45 degrees of horizontal get their labels above or below the line,
            // placed by Y; steeper lines go to the else branch, where labels sit left or right of
            // the line, placed by X.
            if ((Math.Abs(fangle) >= 0 && Math.Abs(fangle) <= 45) || (Math.Abs(fangle) >= 135 && Math.Abs(fangle) <= 180))
            {
                float fAreaMiddle = 0;

                // When both endpoints are in the upper half of the texture, the labels go under
                // the lower endpoint (larger Y); otherwise they go above the upper endpoint, so
                // the labels stay inside the texture.
                if (PointRule[0].Y < m_sizeMetaTexture.Height / 2 && PointRule[1].Y < m_sizeMetaTexture.Height / 2)
                {
                    if (PointRule[0].Y > PointRule[1].Y)
                    {
                        fAreaMiddle = (float)PointRule[0].Y;
                    }
                    else {
                        fAreaMiddle = (float)(PointRule[1].Y);
                    }

                    // The offsets differ under flip because the mirrored transform applied below
                    // makes the label box grow upward on screen from fAreaMiddle instead of
                    // downward.
                    if (m_rStatus.m_bFlip)
                    {
                        fAreaMiddle += 60;
                    }
                    else {
                        fAreaMiddle += 10;
                    }
                }
                else {
                    if (PointRule[0].Y > PointRule[1].Y)
                    {
                        fAreaMiddle = (float)PointRule[1].Y;
                    }
                    else
                    {
                        fAreaMiddle = (float)(PointRule[0].Y);
                    }

                    if (m_rStatus.m_bFlip)
                    {
                        fAreaMiddle -= 10;
                    }
                    else
                    {
                        fAreaMiddle -= 60;
                    }
                }

                //in out의 위치가 겹쳤는지 확인 
                float left_x = pLeft[1].X;
                float right_x = pRight[1].X;

                // Label width is estimated as 0.6 font heights per character, with at least 2
                // characters for IN and 3 for OUT, matching the "IN" and "OUT" header lines.
                string strIn = rule.m_InCount.ToString();
                string strInText = "IN\n" + strIn;
                float fInCount = 2;
                if (fInCount < strIn.Length)
                {
                    fInCount = strIn.Length;
                }
                // For example, with font.Height 20 and an in-count of 12345 (5 characters),
                // fInWidth = 20 * 5 * 0.6 = 60.
                float fInWidth = font.Height * fInCount * 0.6f;

                string strOut = rule.m_nOutCount.ToString();
                string strOutText = "OUT\n" + strOut;
                float fOutCount = 3;
                if (fOutCount < strOut.Length)
                {
                    fOutCount = strOut.Length;
                }
                float fOutWidth = font.Height * fOutCount * 0.6f;

                // Both labels start at the X of their arrow's second point; if the label on the
                // left would run into the other one, the right-hand label is pushed to start where
                // the left one ends.
                if (pLeft[1].X >= pRight[1].X)
                {
                    if (pRight[1].X + fOutWidth > left_x)
                    {
                        left_x = right_x + fOutWidth;
                    }
                }
                else {
                    //pLeft[1].X < pRight[1].X
                    if (pLeft[1].X + fInWidth > right_x)
                    {
                        right_x = left_x + fInWidth;
                    }
                }
                
                //flip
                if (m_rStatus.m_bFlip)
                {
                    // Mirrors the Graphics vertically so the text follows the flipped image;
                    // fAreaMiddle is mirrored as well, so the label still lands on the screen row
                    // chosen above.
                    g.TranslateTransform(0, m_sizeMetaTexture.Height);
                    g.ScaleTransform(1, -1);
                    fAreaMiddle = m_sizeMetaTexture.Height - fAreaMiddle;
                }

                SolidBrush brushleft = new SolidBrush(Color.FromArgb(255, 255, 0, 0));
                SolidBrush brushright = new SolidBrush(Color.FromArgb(255, 0, 0, 255));
                SolidBrush bgbrush = new SolidBrush(Color.FromArgb(170, 255, 255, 255));

                // Each label gets a translucent white backing box two font heights tall, one for
                // each line of the "IN\n…" or "OUT\n…" text.
                g.FillRectangle(bgbrush, new RectangleF(left_x, fAreaMiddle, fInWidth, font.Height * 2));
                g.DrawString(strInText, font, brushleft, left_x, fAreaMiddle);
                
                g.FillRectangle(bgbrush, new RectangleF(right_x, fAreaMiddle, fOutWidth, font.Height * 2));
                g.DrawString(strOutText, font, brushright, right_x, fAreaMiddle);

                brushleft.Dispose();
                bgbrush.Dispose();
                brushright.Dispose();
            }
            else {
                // For a steep line, fAreaMiddle becomes an X position: right of the rightmost
                // endpoint (+30) when both endpoints are in the left half, otherwise left of the
                // leftmost endpoint (-80).
                float fAreaMiddle = 0;

                if (PointRule[0].X < m_sizeMetaTexture.Width / 2 && PointRule[1].X < m_sizeMetaTexture.Width / 2)
                {
                    if (PointRule[0].X > PointRule[1].X)
                    {
                        fAreaMiddle = (float)(PointRule[0].X);
                    }
                    else {
                        fAreaMiddle = (float)(PointRule[1].X);
                    }

                    fAreaMiddle += 30;
                }
                else {
                    if (PointRule[0].X > PointRule[1].X)
                    {
                        fAreaMiddle = (float)(PointRule[1].X);
                    }
                    else
                    {
                        fAreaMiddle = (float)(PointRule[0].X);
                    }

                    fAreaMiddle -= 80;
                }

                // Here the labels take their Y from the first point of each arrow.
                float left_y = pLeft[0].Y;
                float right_y = pRight[0].Y;

                // When the two label tops are less than two font heights apart, the lower label is
                // moved to exactly two font heights below the other; for example, with Y 100 and
                // 120 and font.Height 20, the label at 120 moves to 140.
                if(Math.Abs(pLeft[0].Y - pRight[0].Y) < font.Height * 2)
                {
                    if(pLeft[0].Y >= pRight[0].Y)
                    {
                        left_y = pRight[0].Y + font.Height * 2;
                    }else
                    {
                        right_y = pLeft[0].Y + font.Height * 2;
                    }
                }

                //flip
                if (m_rStatus.m_bFlip)
                {
                    // Under flip, both label Y values are mirrored to match the transform, as in
                    // the horizontal branch.
                    g.TranslateTransform(0, m_sizeMetaTexture.Height);
                    g.ScaleTransform(1, -1);
                    left_y = m_sizeMetaTexture.Height - left_y;
                    right_y = m_sizeMetaTexture.Height - right_y;
                }
                                
                //IN
                string strIn = rule.m_InCount.ToString();
                string strInText = "IN\n" + strIn;

                // fChar is reused for the minimum character counts: 2 for the IN label here, then
                // 3 for the OUT label below.
                float fChar = 2;
                if (fChar < strIn.Length)
                {
                    fChar = strIn.Length;
                }

                SolidBrush brushleft = new SolidBrush(Color.FromArgb(255, 255, 0, 0));
                SolidBrush bgbrush = new SolidBrush(Color.FromArgb(170, 255, 255, 255));

                g.FillRectangle(bgbrush, new RectangleF(fAreaMiddle, left_y, font.Height * fChar * 0.6f, font.Height * 2));
                g.DrawString(strInText, font, brushleft, fAreaMiddle, left_y);

                //OUT
                string strOut = rule.m_nOutCount.ToString();
                string strOutText = "OUT\n" + strOut;

                fChar = 3;
                if (fChar < strOut.Length)
                {
                    fChar = strOut.Length;
                }
                SolidBrush brushright = new SolidBrush(Color.FromArgb(255, 0, 0, 255));

                g.FillRectangle(bgbrush, new RectangleF(fAreaMiddle, right_y, font.Height * fChar * 0.6f, font.Height * 2));
                g.DrawString(strOutText, font, brushright, fAreaMiddle, right_y);

                brushleft.Dispose();
                bgbrush.Dispose();
                brushright.Dispose();
            }
            font.Dispose();
        }
                
        /// <summary>
        /// Draws the metadata bounding boxes into the meta texture; boxes are green, or red when
        /// m_bState is set. Every call clears the whole surface first.
        /// </summary>
        private void DrawMetaRect(Graphics g)
        {
            if (m_lstMetaRect != null && m_lstMetaRect.Count > 0)
            {
                // GetTickCount is in milliseconds, so boxes older than 10 seconds after
                // m_nMetaDrawTick are discarded and nothing is drawn this call.
                if ((long)Win32API.GetTickCount() - m_nMetaDrawTick > 10000)
                {
                    m_lstMetaRect.Clear();
                    return;
                }
                // The list is shared with whoever fills it, so reading and drawing happen under
                // its lock.
                lock (m_lstMetaRect)
                {
                    int nCropX = 0;
                    int nCropY = 0;
                    float xscale = 1;
                    float yscale = 1;
                    // In crop mode, boxes are offset by the crop origin and the crop rectangle is
                    // stretched over the texture; an empty crop rectangle leaves the offset at 0
                    // and the scale at 1.
                    if (m_rStatus.m_bCrop)
                    {
                        if (m_rectCrop.Width > 0 && m_rectCrop.Height > 0)
                        {
                            nCropX = m_rectCrop.X;
                            nCropY = m_rectCrop.Y;
                            xscale = (float)(m_sizeMetaTexture.Width) / (float)m_rectCrop.Width;
                            yscale = (float)(m_sizeMetaTexture.Height) / (float)m_rectCrop.Height;
                        }
                    }
                    else if (m_bTruncated)
                    {
                        // Truncated mode keeps the aspect ratio: if the texture is relatively
                        // wider than the screen, both axes use the width scale and the vertical
                        // letterbox band is removed through nCropY; otherwise the height scale is
                        // used and nCropX removes the side band.
                        if ((m_sizeMetaScreenOrg.Width / m_sizeMetaScreenOrg.Height) <= ((float)m_sizeMetaTexture.Width / (float)m_sizeMetaTexture.Height))
                        {
                            xscale = ((float)m_sizeMetaTexture.Width / m_sizeMetaScreenOrg.Width);
                            yscale = xscale;
                            // For example, on a 1000x1000 screen with a 1600x900 video, the video
                            // height on screen is 900*1000/1600 = 562, so nCropY = (1000 - 562) /
                            // 2 = 219.
                            nCropY = ((int)m_sizeMetaScreenOrg.Height - (int)((float)m_VideoTxtSize.Height * m_sizeMetaScreenOrg.Width / m_VideoTxtSize.Width)) / 2;
                        }
                        else
                        {
                            yscale = ((float)m_sizeMetaTexture.Height / m_sizeMetaScreenOrg.Height);
                            xscale = yscale;
                            nCropX = ((int)m_sizeMetaScreenOrg.Width - (int)((float)m_VideoTxtSize.Width * m_sizeMetaScreenOrg.Height / m_VideoTxtSize.Height)) / 2;
                        }
                    }
                    else
                    {
                        // Without crop or truncation, each axis is stretched on its own from
                        // screen size to texture size.
                        xscale = ((float)m_sizeMetaTexture.Width / m_sizeMetaScreenOrg.Width);
                        yscale = ((float)m_sizeMetaTexture.Height / m_sizeMetaScreenOrg.Height);
                    }

                    // Fully transparent clear, so only the boxes drawn below show over the video.
                    g.Clear(System.Drawing.Color.FromArgb(0, 0, 0, 0));
                    Pen pen = new Pen(Color.FromArgb(255, 0, 255, 0), 3.0f);
                    Pen segpen = new Pen(Color.FromArgb(255, 255, 0, 0), 3.0f);

                    for (int i = 0; i < m_lstMetaRect.Count; i++)
                    {
                        Rectangle Box = new Rectangle(0, 0, 0, 0);
                        // Crop offsets are subtracted before scaling, while width and height are
                        // only scaled.
                        Box.X = (int)((m_lstMetaRect[i].m_rectBoundingBox.X - nCropX) * xscale);
                        Box.Y = (int)((m_lstMetaRect[i].m_rectBoundingBox.Y - nCropY) * yscale);
                        Box.Width = (int)(m_lstMetaRect[i].m_rectBoundingBox.Width * xscale);
                        Box.Height = (int)(m_lstMetaRect[i].m_rectBoundingBox.Height * yscale);
                        if (m_lstMetaRect[i].m_bState)
                        {
                            g.DrawRectangle(segpen, Box);
                        }
                        else
                        {
                            g.DrawRectangle(pen, Box);
                        }
                    }
                    pen.Dispose();
                    segpen.Dispose();
                }
            }
            else
            {
                // When there are no boxes, the metadata-render flag is reset.
                if (m_bMetaDataRender)
                {
                    m_bMetaDataRender = false;
                }
            }
        }
        
        /// <summary>
        /// Shades a band on all four edges of the figure texture with translucent black; the band
        /// thickness is 5% of the texture width.
        /// </summary>
        private void DrawSafeZone(Graphics g)
        {
            // For example, a 1920-wide texture gives a margin of 96 pixels, and the same value is
            // used for the top and bottom bands.
            int nSafeAreaMargin = (int)(m_sizeFigureTexture.Width * 0.05f);

            Rectangle HSafeZoneR = new Rectangle(0, 0, m_sizeFigureTexture.Width, nSafeAreaMargin);
            // The side bands start below the top band and end above the bottom band, so the
            // corners are not filled twice, which would make them darker because alpha is 100.
            Rectangle VSafeZoneR = new Rectangle(0, nSafeAreaMargin, nSafeAreaMargin, m_sizeFigureTexture.Height - nSafeAreaMargin * 2);

            Brush SafeZoneBrush = new SolidBrush(Color.FromArgb(100, 0, 0, 0));

            g.FillRectangle(SafeZoneBrush, HSafeZoneR);
            g.FillRectangle(SafeZoneBrush, VSafeZoneR);
            // The same rectangles are moved to the bottom and right edges and reused.
            HSafeZoneR.Y = m_sizeFigureTexture.Height - nSafeAreaMargin;
            VSafeZoneR.X = m_sizeFigureTexture.Width - nSafeAreaMargin;
            g.FillRectangle(SafeZoneBrush, HSafeZoneR);
            g.FillRectangle(SafeZoneBrush, VSafeZoneR);

            SafeZoneBrush.Dispose();
        }

        /// <summary>
        /// Draws every committed figure (bModify false) under the list lock; types not listed in
        /// the switch are skipped.
        /// </summary>
        private void DrawFigurList(Graphics g)
        {
            if (m_lstFigures != null)
            {
                lock (m_lstFigures)
                {
                    foreach (Figure subFigure in m_lstFigures)
                    {
                        // ROI_POLY and EX_POLY share the polygon drawer, and all three rectangle
                        // types share the rectangle drawer; the drawers then vary the fill by
                        // type.
                        switch (subFigure.m_nFigureType)
                        {
                            case Figure.FIGURE_TYPE.ROI_RECT:
                                DrawFigureRect(g, subFigure, false);
                                break;
                            case Figure.FIGURE_TYPE.ROI_POLY:
                                DrawFigurePoly(g, subFigure, false);
                                break;
                            case Figure.FIGURE_TYPE.ROI_LINE:
                                DrawFigureLine(g, subFigure, false);
                                break;
                            case Figure.FIGURE_TYPE.EX_POLY:
                                DrawFigurePoly(g, subFigure, false);
                                break;
                            case Figure.FIGURE_TYPE.MASK_RECT:
                                DrawFigureRect(g, subFigure, false);
                                break;
                            case Figure.FIGURE_TYPE.BACKUP_MASK_RECT:
                                DrawFigureRect(g, subFigure, false);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the figure currently being edited (bModify true), whose m_PosTemp holds the live
        /// cursor point, under a lock on that figure.
        /// </summary>
        private void DrawFigureTemp(Graphics g)
        {
            if (m_FigureTemp != null)
            {
                lock (m_FigureTemp)
                {
                    switch (m_FigureTemp.m_nFigureType)
                    {
                        case Figure.FIGURE_TYPE.ROI_RECT:
                            DrawFigureRect(g, m_FigureTemp, true);
                            break;
                        case Figure.FIGURE_TYPE.ROI_POLY:
                            DrawFigurePoly(g, m_FigureTemp, true);
                            break;
                        case Figure.FIGURE_TYPE.ROI_LINE:
                            DrawFigureLine(g, m_FigureTemp, true);
                            break;
                        case Figure.FIGURE_TYPE.EX_POLY:
                            DrawFigurePoly(g, m_FigureTemp, true);
                            break;
                        case Figure.FIGURE_TYPE.MASK_RECT:
                            DrawFigureRect(g, m_FigureTemp, true);
                            break;
                        case Figure.FIGURE_TYPE.BACKUP_MASK_RECT:
                            DrawFigureRect(g, m_FigureTemp, true);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Draws a rectangle figure with a type-dependent fill and a state-colored outline; bModify
        /// selects between the rubber-band rectangle being drawn and a stored four-point rectangle.
        /// </summary>
        private void DrawFigureRect(Graphics g, Figure FigureRect, bool bModify)
        {

            // MASK_RECT figures are hidden when the viewer is TV_DETECTMAN outside SET_MASK_RECT
            // mode, or when the stream type's mosaic-mask capability bits are all set in
            // m_nUserCap.
            if (FigureRect.m_nFigureType == Figure.FIGURE_TYPE.MASK_RECT)
            {
                if (m_nViewerType == MAN_TYPE.TV_DETECTMAN)
                {
                    if (m_nFigureMode != FIGURE_MODE.SET_MASK_RECT)
                    {
                        return;
                    }
                }
                else if (m_rStatus.m_nStreamType == STREAM_TYPE.AV_MULTI)
                {
                    if (((int)m_rStatus.m_nUserCap & (int)STREAM_USER_CAP.META_CTRL_VEND_VIS_ANA_MOSAIC_MASK) == (int)STREAM_USER_CAP.META_CTRL_VEND_VIS_ANA_MOSAIC_MASK)
                    {
                        return;
                    }
                }
                else if (m_rStatus.m_nStreamType == STREAM_TYPE.AV_SINGLE||m_rStatus.m_nStreamType ==STREAM_TYPE.CCTV_PLAYER)
                {
                    if (((int)m_rStatus.m_nUserCap & (int)STREAM_USER_CAP.IPROOF_CTRL_VEND_ANA_MOSAIC_MASK) == (int)STREAM_USER_CAP.IPROOF_CTRL_VEND_ANA_MOSAIC_MASK)
                    {
                        return;
                    }
                }
            }

            // While editing, the rectangle runs from the first placed point to the current cursor
            // m_PosTemp, and at least one point is needed.
            if (bModify)
            {
                if (FigureRect.m_lstPoints != null && FigureRect.m_lstPoints.Count >= 1)
                {
                    // Width and height are absolute values, and the origin moves to the cursor on
                    // each axis that went negative; for example, a start at (100,100) and a cursor
                    // at (40,160) give X=40, Y=100, W=60, H=60.
                    Rectangle rect = new Rectangle(FigureRect.m_lstPoints[0].X, FigureRect.m_lstPoints[0].Y, Math.Abs(FigureRect.m_PosTemp.X - FigureRect.m_lstPoints[0].X), Math.Abs(FigureRect.m_PosTemp.Y - FigureRect.m_lstPoints[0].Y));
                    int nX = FigureRect.m_PosTemp.X - FigureRect.m_lstPoints[0].X;
                    int nY = FigureRect.m_PosTemp.Y - FigureRect.m_lstPoints[0].Y;
                    if (nX < 0 && nY < 0)
                    {
                        rect.X = FigureRect.m_PosTemp.X;
                        rect.Y = FigureRect.m_PosTemp.Y;
                    }
                    else if (nX >= 0 && nY < 0)
                    {
                        rect.Y = FigureRect.m_PosTemp.Y;
                    }
                    else if (nX < 0 && nY >= 0)
                    {
                        rect.X = FigureRect.m_PosTemp.X;
                    }

                    // Mask rectangles are filled opaque gray, backup masks opaque gray-blue, and
                    // other rectangles translucent white.
                    Brush brush = null;
                    if (FigureRect.m_nFigureType == Figure.FIGURE_TYPE.MASK_RECT)
                    {
                        brush = new SolidBrush(Color.FromArgb(255, 100, 100, 100));

                    }
                    else if (FigureRect.m_nFigureType == Figure.FIGURE_TYPE.BACKUP_MASK_RECT)
                    {
                        brush = new SolidBrush(Color.FromArgb(255, 100, 100, 150));

                    }
                    else
                    {
                        brush = new SolidBrush(Color.FromArgb(100, 255, 255, 255));
                    }
                    g.FillRectangle(brush, rect);

                    // Stroke width is the texture area divided by the display area, clamped to
                    // 3..20, so the outline stays visible after the texture is shrunk to the
                    // display; for example, a 1920x1080 texture shown at 640x360 gives
                    // 2073600/230400 = 9.
                    float fScale = (float)(m_sizeFigureTexture.Width * m_sizeFigureTexture.Height) / (float)(m_DispRect.Width * m_DispRect.Height);

                    if (fScale > 20)
                    {
                        fScale = 20;
                    }
                    else if (fScale < 3)
                    {
                        fScale = 3;
                    }

                    // During editing the outline is yellow, or red when m_bError is set.
                    Color color = Color.FromArgb(255, 255, 255, 0);
                    if (FigureRect.m_bError)
                    {
                        color = Color.FromArgb(255, 255, 0, 0);
                    }

                    Pen pen = new Pen(color, fScale);
                    g.DrawRectangle(pen, rect);
                    brush.Dispose();
                    pen.Dispose();
                }
            }
            else
            {
                // A committed rectangle needs four points: width comes from points 1 and 0, height
                // from points 2 and 0, and point 2 supplies the origin on any axis that runs
                // negative.
                if (FigureRect.m_lstPoints != null && FigureRect.m_lstPoints.Count >= 4)
                {
                    Rectangle rect = new Rectangle(FigureRect.m_lstPoints[0].X, FigureRect.m_lstPoints[0].Y, Math.Abs(FigureRect.m_lstPoints[1].X - FigureRect.m_lstPoints[0].X), Math.Abs(FigureRect.m_lstPoints[2].Y - FigureRect.m_lstPoints[0].Y));
                    int nX = FigureRect.m_lstPoints[1].X - FigureRect.m_lstPoints[0].X;
                    int nY = FigureRect.m_lstPoints[2].Y - FigureRect.m_lstPoints[0].Y;
                    if (nX < 0 && nY < 0)
                    {
                        rect.X = FigureRect.m_lstPoints[2].X;
                        rect.Y = FigureRect.m_lstPoints[2].Y;
                    }
                    else if (nX >= 0 && nY < 0)
                    {
                        rect.Y = FigureRect.m_lstPoints[2].Y;
                    }
                    else if (nX < 0 && nY >= 0)
                    {
                        rect.X = FigureRect.m_lstPoints[2].X;
                    }

                    // Rectangles stored at a different texture size are rescaled per axis; for
                    // example, X=200 recorded at width 960 becomes 400 on a 1920-wide texture.
                    if (FigureRect.m_SizeOrg.Width != m_sizeFigureTexture.Width || FigureRect.m_SizeOrg.Height != m_sizeFigureTexture.Height)
                    {
                        rect.X = (int)(rect.X * ((float)m_sizeFigureTexture.Width / (float)FigureRect.m_SizeOrg.Width));
                        rect.Y = (int)(rect.Y * ((float)m_sizeFigureTexture.Height / (float)FigureRect.m_SizeOrg.Height));
                        rect.Width = (int)(rect.Width * ((float)m_sizeFigureTexture.Width / (float)FigureRect.m_SizeOrg.Width));
                        rect.Height = (int)(rect.Height * ((float)m_sizeFigureTexture.Height / (float)FigureRect.m_SizeOrg.Height));
                    }

                    Brush brush = null;
                    if (FigureRect.m_nFigureType == Figure.FIGURE_TYPE.MASK_RECT)
                    {
                        brush = new SolidBrush(Color.FromArgb(255, 100, 100, 100));

                    }
                    else if (FigureRect.m_nFigureType == Figure.FIGURE_TYPE.BACKUP_MASK_RECT)
                    {
                        brush = new SolidBrush(Color.FromArgb(255, 100, 100, 150));
                    }
                    else
                    {
                        brush = new SolidBrush(Color.FromArgb(100, 255, 255, 255));
                    }
                    g.FillRectangle(brush, rect);

                    float fScale = (float)(m_sizeFigureTexture.Width * m_sizeFigureTexture.Height) / (float)(m_DispRect.Width * m_DispRect.Height);


                    if (fScale > 20)
                    {
                        fScale = 20;
                    }
                    else if (fScale < 3)
                    {
                        fScale = 3;
                    }

                    // Hover takes priority over selection: yellow when hovered, orange when
                    // selected, green otherwise.
                    Color color = Color.White;
                    if (FigureRect.m_bOvered)
                    {
                        color = Color.FromArgb(255, 255, 255, 0);
                    }
                    else if (FigureRect.m_bSeleted)
                    {
                        color = Color.FromArgb(255, 255, 158, 25);
                    }
                    else
                    {
                        color = Color.FromArgb(255, 0, 178, 76);

                    }

                    Pen pen = new Pen(color, fScale);
                    g.DrawRectangle(pen, rect);
                    brush.Dispose();
                    pen.Dispose();

                }
            }
        }

        /// <summary>
        /// Draws a polygon figure: while editing, an open yellow or red polyline plus a segment to
        /// the cursor; once committed, a closed, filled outline colored by state.
        /// </summary>
        private void DrawFigurePoly(Graphics g, Figure FigurePoly, bool bModify)
        {
            Brush brush;
            if (bModify)
            {
                brush = new SolidBrush(Color.FromArgb(100, 255, 255, 255));
                Pen pen = null;
                float fScale = (float)(m_sizeFigureTexture.Width * m_sizeFigureTexture.Height) / (float)(m_DispRect.Width * m_DispRect.Height);

                if (fScale > 20)
                {
                    fScale = 20;
                }
                else if (fScale < 3)
                {
                    fScale = 3;
                }


                if (FigurePoly.m_bError)
                {
                    pen = new Pen(Color.FromArgb(255, 255, 0, 0), fScale);
                }
                else
                {
                    pen = new Pen(Color.FromArgb(255, 255, 255, 0), fScale);
                }

                // The points are copied into an array before drawing, so figure.m_lstPoints itself
                // is not changed.
                Point[] points = new Point[FigurePoly.m_lstPoints.Count];
                FigurePoly.m_lstPoints.CopyTo(points);
                if (points.Length >= 2)
                {
                    g.DrawLines(pen, points);
                }

                // Rubber-band segment from the last placed point to the cursor; it expects at
                // least one placed point.
                g.DrawLine(pen, FigurePoly.m_lstPoints[FigurePoly.m_lstPoints.Count - 1], FigurePoly.m_PosTemp);
                brush.Dispose();
                pen.Dispose();
            }
            else
            {
                // The copied points are rescaled from m_SizeOrg when the texture size has changed,
                // as in DrawFigureRect.
                Point[] points = new Point[FigurePoly.m_lstPoints.Count];
                FigurePoly.m_lstPoints.CopyTo(points);

                if (FigurePoly.m_SizeOrg.Width != m_sizeFigureTexture.Width || FigurePoly.m_SizeOrg.Height != m_sizeFigureTexture.Height)
                {
                    for (int i = 0; i < points.Length; i++)
                    {
                        points[i].X = (int)(points[i].X * ((float)m_sizeFigureTexture.Width / (float)FigurePoly.m_SizeOrg.Width));
                        points[i].Y = (int)(points[i].Y * ((float)m_sizeFigureTexture.Height / (float)FigurePoly.m_SizeOrg.Height));
                    }
                }

                float fScale = (float)(m_sizeFigureTexture.Width * m_sizeFigureTexture.Height) / (float)(m_DispRect.Width * m_DispRect.Height);

                if (fScale > 20)
                {
                    fScale = 20;
                }
                else if (fScale < 3)
                {
                    fScale = 3;
                }

                Brush tBrush = new SolidBrush(Color.FromArgb(100, 255, 255, 255));
                Brush rBrush = new SolidBrush(Color.FromArgb(100, 100, 100, 100));
                Color color = Color.White;
                if (FigurePoly.m_bOvered)
                {
                    color = Color.FromArgb(255, 255, 255, 0);
                }
                else if (FigurePoly.m_bSeleted)
                {
                    color = Color.FromArgb(255, 255, 158, 25);
                }
                else
                {
                    color = Color.FromArgb(255, 0, 178, 76);
                }
                Pen pen = new Pen(color, fScale);
                // Fewer than three points cannot form a polygon, so nothing is drawn; EX_POLY is
                // filled translucent gray and other polygons translucent white. The fill is drawn
                // after the outline, so it lies over the inner part of the stroke.
                if (points.Length >= 3)
                {
                    g.DrawPolygon(pen, points);
                    if (FigurePoly.m_nFigureType == Figure.FIGURE_TYPE.EX_POLY)
                    {
                        g.FillPolygon(rBrush, points);
                    }
                    else
                    {
                        g.FillPolygon(tBrush, points);
                    }
                }
                tBrush.Dispose();
                pen.Dispose();
            }
        }

        /// <summary>
        /// Draws a line figure the same way as a polygon while editing; once committed, it draws an
        /// open polyline with a direction arrow and uses blue as the idle color.
        /// </summary>
        private void DrawFigureLine(Graphics g, Figure FigureLine, bool bModify)
        {
            Brush brush;
            if (bModify)
            {
                brush = new SolidBrush(Color.FromArgb(100, 255, 255, 255));
                Pen pen = null;
                float fScale = (float)(m_sizeFigureTexture.Width * m_sizeFigureTexture.Height) / (float)(m_DispRect.Width * m_DispRect.Height);

                if (fScale > 20)
                {
                    fScale = 20;
                }
                else if (fScale < 3)
                {
                    fScale = 3;
                }


                if (FigureLine.m_bError)
                {
                    pen = new Pen(Color.FromArgb(255, 255, 0, 0), fScale);
                }
                else
                {
                    pen = new Pen(Color.FromArgb(255, 255, 255, 0), fScale);
                }

                Point[] points = new Point[FigureLine.m_lstPoints.Count];
                FigureLine.m_lstPoints.CopyTo(points);
                if (points.Length >= 2)
                {
                    g.DrawLines(pen, points);
                }

                // As with polygons, the last placed point is joined to the cursor, so the list
                // must not be empty.
                g.DrawLine(pen, FigureLine.m_lstPoints[FigureLine.m_lstPoints.Count - 1], FigureLine.m_PosTemp);
                brush.Dispose();
                pen.Dispose();
            }
            else
            {
                Point[] points = new Point[FigureLine.m_lstPoints.Count];
                FigureLine.m_lstPoints.CopyTo(points);

                if (FigureLine.m_SizeOrg.Width != m_sizeFigureTexture.Width || FigureLine.m_SizeOrg.Height != m_sizeFigureTexture.Height)
                {
                    for (int i = 0; i < points.Length; i++)
                    {
                        points[i].X = (int)(points[i].X * ((float)m_sizeFigureTexture.Width / (float)FigureLine.m_SizeOrg.Width));
                        points[i].Y = (int)(points[i].Y * ((float)m_sizeFigureTexture.Height / (float)FigureLine.m_SizeOrg.Height));
                    }
                }

                float fScale = (float)(m_sizeFigureTexture.Width * m_sizeFigureTexture.Height) / (float)(m_DispRect.Width * m_DispRect.Height);

                if (fScale > 20)
                {
                    fScale = 20;
                }
                else if (fScale < 3)
                {
                    fScale = 3;
                }

                Color color = Color.White;
                if (FigureLine.m_bOvered)
                {
                    color = Color.FromArgb(255, 255, 255, 0);
                }
                else if (FigureLine.m_bSeleted)
                {
                    color = Color.FromArgb(255, 255, 158, 25);
                }
                else
                {
                    color = Color.FromArgb(255, 79, 143, 255);
                }
                Pen pen = new Pen(color, fScale);


                // The arrow is built from the first segment only, using the figure's event type,
                // Devide 2.0 and flip handling enabled, and it is stroked with the same pen as the
                // line.
                if (points.Length >= 2)
                {
                    g.DrawLines(pen, points);
                    PointF[] pLine = GetArrow(points[0], points[1], FigureLine.m_nEventType, 2.0f, true);
                    if (pLine.Length >= 2)
                    {
                        PenArrow = new Pen(SolidArrow, fScale);
                        g.DrawLines(pen, pLine);
                        PenArrow.Dispose();
                    }
                }
                pen.Dispose();
            }
        }

        /// <summary>
        /// Converts a line segment into arrow points for the given side, using GetArrowPoints; the
        /// endpoints are truncated to whole pixels first.
        /// </summary>
        private PointF[] GetArrow(PointF LinePos1, PointF LinePos2, Figure.EVENT_TYPE EventType, float Devide = 2f, bool bUseFlip = true)
        {
            DxVector2[] arr = null;
            DxVector2 p1 = new DxVector2((int)LinePos1.X, (int)LinePos1.Y);
            DxVector2 p2 = new DxVector2((int)LinePos2.X, (int)LinePos2.Y);
            // Only LEFT and RIGHT have a detect type; any other event type is passed on as
            // NONE_RULE.
            IV_RULE_DETECT_TYPE EvenType = IV_RULE_DETECT_TYPE.NONE_RULE;
            
            if (EventType == Figure.EVENT_TYPE.LEFT)
            {
                EvenType = IV_RULE_DETECT_TYPE.LEFT_RULE;
            }
            else if (EventType == Figure.EVENT_TYPE.RIGHT)
            {
                EvenType = IV_RULE_DETECT_TYPE.RIGHT_RULE;
            }

            // When flip handling is requested and the image is flipped, the endpoints are swapped,
            // so the arrow points to the mirrored side.
            if (bUseFlip&&m_rStatus.m_bFlip)
            {
                arr = GetArrowPoints(p2, p1, EvenType, Devide);
            }
            else
            {
                arr = GetArrowPoints(p1, p2, EvenType, Devide);
            }

            PointF[] pLine = null;
            // With no arrow points, a one-element array is returned; callers test Length >= 2, so
            // nothing is drawn in that case.
            if (arr == null)
            {
                pLine = new PointF[1];
                p1.Dispose();
                p2.Dispose();
                return pLine;
            }
            // Points are copied element by element into a PointF array that Graphics.DrawLines can
            // use.
            pLine = new PointF[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                pLine[i].X = arr[i].X;
                pLine[i].Y = arr[i].Y;
            }
            p1.Dispose();
            p2.Dispose();
            return pLine;
        }

    }
}
