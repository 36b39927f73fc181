/*
 * Turns mouse input over the video display into figure edits. Each handler first maps the
 * display-space mouse position into figure-texture coordinates using m_DispRect and
 * m_sizeFigureTexture. A polygon or polyline is built point by point in m_FigureTemp. A right
 * click, or a click once the point limit is reached, copies it into m_lstFigures as the selected
 * figure. Mouse moves without a click update the rubber-band point m_PosTemp and flag it as an
 * error when it would break the shape or enter the border safe zone. Hover and selection walk
 * m_lstFigures and rescale each stored point from the figure's m_SizeOrg to the current texture
 * size before a segment hit test. m_FigureTemp and m_lstFigures are locked on themselves while
 * being read or changed.
 */
using System;
using System.Drawing;

using System.Windows.Forms;

using DxLibDirect3D;

namespace XTile
{
    partial class VideoRender : IDisposable
    {
        #region SetFigure_Poly
        /// <summary>
        /// Drives polygon drawing from one mouse event. When bClick is true it starts, extends or
        /// commits m_FigureTemp. When bClick is false it treats the event as a move and revalidates
        /// the pending cursor point. Returns true only when a finished polygon has just been added
        /// to m_lstFigures.
        /// </summary>
        public bool SetFigurePoly(int MouseX, int MouseY, bool bClick, bool bRightClick, bool bExclusive, CommonLib.Channels.RECORDER_TYPE recorderType)
        {
            int x = MouseX;
            int y = MouseY;

            // Maps the display position into texture space. Example: m_DispRect.X = 100, Width =
            // 800, texture width 1600, MouseX = 500 gives (500 - 100) * 1600 / 800 = 800.
            x = ((int)(((float)MouseX - (float)m_DispRect.X) * (float)m_sizeFigureTexture.Width / (float)m_DispRect.Width));
            y = ((int)(((float)MouseY - (float)m_DispRect.Y) * (float)m_sizeFigureTexture.Height / (float)m_DispRect.Height));

            if (bClick == true)
            {
                // Exclusive polygons and ROI polygons are counted separately against the limit, so
                // one type being full does not block the other.
                if (bExclusive)
                {
                    if (IsMaxFigure(Figure.FIGURE_TYPE.EX_POLY, recorderType) == true) return false;
                }
                else
                {
                    if (IsMaxFigure(Figure.FIGURE_TYPE.ROI_POLY, recorderType) == true) return false;
                }

                // This rejection comes before any branch. A right click meant to finish the
                // polygon is also ignored while the cursor sits in the border band.
                if (IsInSafeZone(new Point(x, y)) == true) return false;

                Int32 maxPt = 0;
                // Smart search on a non-mobile recorder caps polygons at 4 points. Every other
                // case allows up to 11.
                if (m_nFigureScreenType == FIGURE_SCREEN_TYPE.SMART_SEARCH)
                {
                    if (recorderType == CommonLib.Channels.RECORDER_TYPE.MOBILE)
                        maxPt = 11;
                    else
                        maxPt = 4;
                }
                else
                    maxPt = 11;

                Int32 minPt = 0;
                // Together with maxPt, smart search on a non-mobile recorder needs exactly 4
                // points. Every other case accepts 3 to 11.
                if (m_nFigureScreenType == FIGURE_SCREEN_TYPE.SMART_SEARCH)
                {
                    if (recorderType == CommonLib.Channels.RECORDER_TYPE.MOBILE)
                        minPt = 3;

                    else
                        minPt = 4;
                }
                else
                    minPt = 3;

                // The first left click creates the pending figure at the clicked point, sized to
                // the current texture.
                if (m_FigureTemp == null && bRightClick == false)
                {
                    if (bExclusive)
                        m_FigureTemp = new Figure(x, y, Figure.FIGURE_TYPE.EX_POLY, m_sizeFigureTexture);
                    else
                        m_FigureTemp = new Figure(x, y, Figure.FIGURE_TYPE.ROI_POLY, m_sizeFigureTexture);
                }
                else if (m_FigureTemp != null && bRightClick == false && m_FigureTemp.m_bError == false && m_FigureTemp.m_lstPoints.Count < maxPt)
                {
                    // Reached only while the cursor point is not flagged as an error and the
                    // figure has room. A left click in the error state or at the limit falls to
                    // the next branch, which does nothing unless the limit is reached.
                    Point point = new Point(x, y);

                    m_FigureTemp.m_lstPoints.Add(point);
                }
                else
                {
                    // Commits on a right click, or on a left click once maxPt points exist. In the
                    // second case the clicked position itself is not added.
                    if (m_FigureTemp != null && (bRightClick == true || m_FigureTemp.m_lstPoints.Count >= maxPt))
                    {
                        Figure fg = null;

                        // Held while the points are copied, so a concurrent draw or rescale cannot
                        // change the list mid-copy.
                        lock (m_FigureTemp)
                        {
                            // With fewer than minPt points no figure is built. The pending figure
                            // is still thrown away below, so a short polygon is simply cancelled.
                            if (m_FigureTemp.m_lstPoints.Count >= minPt)
                            {
                                if (bExclusive)
                                    fg = new Figure(0, 0, Figure.FIGURE_TYPE.EX_POLY, m_sizeFigureTexture);
                                else
                                    fg = new Figure(0, 0, Figure.FIGURE_TYPE.ROI_POLY, m_sizeFigureTexture);
                                // Removes whatever the constructor placed in the list, so the new
                                // figure holds exactly the pending points.
                                fg.m_lstPoints.Clear();
                                for (int i = 0; i < m_FigureTemp.m_lstPoints.Count; i++)
                                {
                                    fg.m_lstPoints.Add(m_FigureTemp.m_lstPoints[i]);
                                }
                            }

                            // Runs whether or not a figure was built, so the next left click
                            // always starts a fresh figure.
                            m_FigureTemp.Dispose();
                            m_FigureTemp = null;

                        }

                        if (m_lstFigures != null)
                        {
                            lock (m_lstFigures)
                            {
                                if (fg != null)
                                {
                                    fg.m_bSeleted = true;
                                    // Count is read before Add, so it equals the index the new
                                    // figure gets.
                                    m_nSelectedFigureIndex = m_lstFigures.Count;

                                    m_lstFigures.Add(fg);

                                    return true;
                                }
                            }
                        }
                    }

                }
            }
            else
            {
                //드래그 중일 경우

                if (m_FigureTemp != null)
                {
                    //수정된 영상의 size가 기존 size와 달라방향 기존 point를 수정해준다.
                    lock (m_FigureTemp)
                    {
                        // While drawing, the texture size may change. Example: points recorded at
                        // width 640 and now shown at 1280 have X = 100 moved to 200.
                        if (m_FigureTemp.m_SizeOrg.Width != m_sizeFigureTexture.Width ||
                            m_FigureTemp.m_SizeOrg.Height != m_sizeFigureTexture.Height)
                        {
                            for (int i = 0; i < m_FigureTemp.m_lstPoints.Count; i++)
                            {
                                Point pt = m_FigureTemp.m_lstPoints[i];

                                pt.X = (int)((float)pt.X * ((float)m_sizeFigureTexture.Width / (float)m_FigureTemp.m_SizeOrg.Width));
                                pt.Y = (int)((float)pt.Y * ((float)m_sizeFigureTexture.Height / (float)m_FigureTemp.m_SizeOrg.Height));

                                m_FigureTemp.m_lstPoints[i] = pt;
                            }

                            // Recording the new size keeps the next move event from scaling the
                            // same points again.
                            m_FigureTemp.m_SizeOrg = m_sizeFigureTexture;
                        }
                    }

                    // The cursor point is kept apart from m_lstPoints. It only becomes a real
                    // point on the next left click.
                    m_FigureTemp.m_PosTemp.X = x;
                    m_FigureTemp.m_PosTemp.Y = y;

                    //체크중간이 튀어나온 point가 있는경우
                    bool wasError = false;

                    // Keeps the polygon convex. The turn direction of the first three points is
                    // the reference, and the turns at the last point, at the cursor and at the
                    // first point must all match it. With fewer than three points no error is
                    // raised.
                    if (m_FigureTemp.m_lstPoints.Count >= 3)
                    {
                        //1번째,2번째,3번째 좌표
                        bool realClock = IsClockWise(m_FigureTemp.m_lstPoints[0], m_FigureTemp.m_lstPoints[1], m_FigureTemp.m_lstPoints[2]);

                        //끝에서 2번째, 끝에서첫번째 , 임시 점
                        bool clock1 = IsClockWise(m_FigureTemp.m_lstPoints[m_FigureTemp.m_lstPoints.Count - 2], m_FigureTemp.m_lstPoints[m_FigureTemp.m_lstPoints.Count - 1], m_FigureTemp.m_PosTemp);

                        //끝에서 첫째 , 임시 점 , 1번째 점
                        bool clock2 = IsClockWise(m_FigureTemp.m_lstPoints[m_FigureTemp.m_lstPoints.Count - 1], m_FigureTemp.m_PosTemp, m_FigureTemp.m_lstPoints[0]);

                        //임시점, 1번째 점 2번째 점
                        bool clock3 = IsClockWise(m_FigureTemp.m_PosTemp, m_FigureTemp.m_lstPoints[0], m_FigureTemp.m_lstPoints[1]);

                        if (realClock != clock1 || realClock != clock2 || realClock != clock3)
                            wasError = true;
                    }

                    // This flag is what blocks the next left click from adding a point in the
                    // click branch above.
                    m_FigureTemp.m_bError = wasError;

                    // With no stored points the cursor is free to move anywhere. After that, a
                    // cursor in the safe zone marks the figure in error.
                    if (m_FigureTemp.m_lstPoints.Count > 0 && IsInSafeZone(m_FigureTemp.m_PosTemp) == true)
                        m_FigureTemp.m_bError = true;
                }
            }

            return false;
        }
        #endregion

        #region SetFigureLine
        /// <summary>
        /// Same click and move protocol as SetFigurePoly, but for an open ROI_LINE polyline. It
        /// needs at least 2 points and rejects self-crossing segments instead of concave turns.
        /// Returns true only when a line was just committed.
        /// </summary>
        public bool SetFigureLine(int MouseX, int MouseY, bool bClick, bool bRightClick, CommonLib.Channels.RECORDER_TYPE recorderType)
        {
            int x = MouseX;
            int y = MouseY;

            // Same display-to-texture mapping as the polygon handler.
            x = ((int)(((float)MouseX - (float)m_DispRect.X) * (float)m_sizeFigureTexture.Width / (float)m_DispRect.Width));
            y = ((int)(((float)MouseY - (float)m_DispRect.Y) * (float)m_sizeFigureTexture.Height / (float)m_DispRect.Height));

            if (bClick == true)
            {
                if (IsMaxFigure(Figure.FIGURE_TYPE.ROI_LINE, recorderType) == true) return false;
                if (IsInSafeZone(new Point(x, y)) == true) return false;
                // Unlike the polygon handler, every click is refused while the cursor point is in
                // error, including a right-click commit.
                if (m_FigureTemp != null && m_FigureTemp.m_bError == true) return false;

                Int32 maxPt = 0;
                // Smart search on a non-mobile recorder allows a single two-point segment. Every
                // other case allows up to 11 points.
                if (m_nFigureScreenType == FIGURE_SCREEN_TYPE.SMART_SEARCH)
                {
                    if (recorderType == CommonLib.Channels.RECORDER_TYPE.MOBILE)
                        maxPt = 11;
                    else
                        maxPt = 2;
                }
                else
                    maxPt = 11;

                if (m_FigureTemp == null && bRightClick == false)
                {
                    // First left click starts the pending line at the clicked point.
                    m_FigureTemp = new Figure(x, y, Figure.FIGURE_TYPE.ROI_LINE, m_sizeFigureTexture);
                }
                else if (m_FigureTemp != null && bRightClick == false && m_FigureTemp.m_lstPoints.Count < maxPt)
                {
                    Point point = new Point(x, y);

                    // Adds a vertex. No error check is needed here because clicks in the error
                    // state were already refused above.
                    m_FigureTemp.m_lstPoints.Add(point);
                }
                else
                {
                    // Commits on a right click, or on a left click once maxPt points exist. The
                    // clicked position is not added in the second case.
                    if (m_FigureTemp != null && (bRightClick == true || m_FigureTemp.m_lstPoints.Count >= maxPt))
                    {
                        Figure fg = null;

                        lock (m_FigureTemp)
                        {
                            // A single point cannot form a line, so it is discarded without adding
                            // a figure.
                            if (m_FigureTemp.m_lstPoints.Count >= 2)
                            {
                                fg = new Figure(0, 0, Figure.FIGURE_TYPE.ROI_LINE, m_sizeFigureTexture);
                                fg.m_lstPoints.Clear();
                                for (int i = 0; i < m_FigureTemp.m_lstPoints.Count; i++)
                                {
                                    fg.m_lstPoints.Add(m_FigureTemp.m_lstPoints[i]);
                                }
                            }

                            // Cleared in every case, so the next click begins a new line.
                            m_FigureTemp.Dispose();
                            m_FigureTemp = null;

                        }

                        if (m_lstFigures != null)
                        {
                            lock (m_lstFigures)
                            {
                                if (fg != null)
                                {
                                    fg.m_bSeleted = true;
                                    // Index taken before Add, so it matches the new figure's
                                    // position in the list.
                                    m_nSelectedFigureIndex = m_lstFigures.Count;

                                    m_lstFigures.Add(fg);

                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                //드래그 중일 경우

                if (m_FigureTemp != null)
                {
                    lock (m_FigureTemp)
                    {
                        // Rescales pending points when the texture size changed since they were
                        // recorded, then stores the new size so this happens once.
                        if (m_FigureTemp.m_SizeOrg.Width != m_sizeFigureTexture.Width ||
                            m_FigureTemp.m_SizeOrg.Height != m_sizeFigureTexture.Height)
                        {
                            for (int i = 0; i < m_FigureTemp.m_lstPoints.Count; i++)
                            {
                                Point pt = m_FigureTemp.m_lstPoints[i];

                                pt.X = (int)((float)pt.X * ((float)m_sizeFigureTexture.Width / (float)m_FigureTemp.m_SizeOrg.Width));
                                pt.Y = (int)((float)pt.Y * ((float)m_sizeFigureTexture.Height / (float)m_FigureTemp.m_SizeOrg.Height));

                                m_FigureTemp.m_lstPoints[i] = pt;
                            }

                            m_FigureTemp.m_SizeOrg = m_sizeFigureTexture;
                        }
                    }


                    m_FigureTemp.m_PosTemp.X = x;
                    m_FigureTemp.m_PosTemp.Y = y;

                    // Cleared before the checks below, so a cursor that moves back to a valid spot
                    // recovers.
                    m_FigureTemp.m_bError = false;

                    //체크중간이 튀어나온 point가 있는경우
                    for (int i = 0; i < m_FigureTemp.m_lstPoints.Count - 2; i++)
                    {
                        // The new segment runs from the last point to the cursor and is tested
                        // against each earlier segment except the adjacent one, which always
                        // touches at the shared point. Example: with points p0..p3 it is tested
                        // against p0-p1 and p1-p2 but not p2-p3.
                        bool isIntersect = false;
                        isIntersect = Intersect(
                            m_FigureTemp.m_PosTemp,
                            m_FigureTemp.m_lstPoints[m_FigureTemp.m_lstPoints.Count - 1],
                            m_FigureTemp.m_lstPoints[i],
                            m_FigureTemp.m_lstPoints[i + 1]);

                        if (true == isIntersect)
                        {
                            m_FigureTemp.m_bError = true;
                        }
                    }

                    // Once at least one point exists, a cursor in the border band also marks an
                    // error.
                    if (m_FigureTemp.m_lstPoints.Count > 0 && IsInSafeZone(m_FigureTemp.m_PosTemp) == true)
                        m_FigureTemp.m_bError = true;
                }
            }

            return false;
        }
        #endregion

        #region SetFigureValid

        /// <summary>
        /// Returns true when no more figures may be added. On video summary screens the limit is 3
        /// figures of the given type. On smart search it is 32 figures of any type for mobile
        /// recorders and 3 of the given type otherwise. Any other screen type never hits a limit.
        /// </summary>
        private Boolean IsMaxFigure(Figure.FIGURE_TYPE type, CommonLib.Channels.RECORDER_TYPE recorderType)
        {
            int count = 0;
            if (m_nFigureScreenType == FIGURE_SCREEN_TYPE.VIDEO_SUMMURY)
            {
                if (m_lstFigures != null)
                {
                    lock (m_lstFigures)
                    {
                        for (int i = 0; i < m_lstFigures.Count; i++)
                        {
                            if (m_lstFigures[i].m_nFigureType == type)
                            {
                                count++;
                            }

                            // Tested inside the loop, so the method returns as soon as the third
                            // matching figure is seen.
                            if (count >= 3)
                                return true;
                        }
                    }
                }
            }

            else if (m_nFigureScreenType == FIGURE_SCREEN_TYPE.SMART_SEARCH)
            {
                if (m_lstFigures != null)
                {
                    lock (m_lstFigures)
                    {
                        if (recorderType == CommonLib.Channels.RECORDER_TYPE.MOBILE)
                        {
                            // The mobile limit counts every figure in the list regardless of type.
                            if (m_lstFigures.Count >= 32)
                                return true;
                        }
                        else
                        {
                            for (int i = 0; i < m_lstFigures.Count; i++)
                            {
                                if (m_lstFigures[i].m_nFigureType == type)
                                {
                                    count++;
                                }

                                if (count >= 3)
                                    return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Tests whether a texture-space point lies in a border band around all four edges. The
        /// band thickness is 5% of the texture width on every side. Example: width 1920 gives 96
        /// pixels.
        /// </summary>
        private Boolean IsInSafeZone(Point point)
        {
            const float FIGURE_SAFE_ZONE_RATIO = 0.05f;
            int nSafeCornerLen = (int)(m_sizeFigureTexture.Width * FIGURE_SAFE_ZONE_RATIO);

            Rectangle SafeZone1 = new Rectangle(0, 0, m_sizeFigureTexture.Width, nSafeCornerLen);
            // The left strip spans only the height between the top and bottom strips, so the
            // corners are covered by the full-width top and bottom strips.
            Rectangle SafeZone2 = new Rectangle(0, nSafeCornerLen, nSafeCornerLen, m_sizeFigureTexture.Height - (nSafeCornerLen * 2));

            // Comparisons are strict, so a point exactly on a strip edge, such as x = 0 or y = 96
            // in the example, is not counted as inside.
            if (point.X > SafeZone1.X && point.X < SafeZone1.X + SafeZone1.Width && point.Y > SafeZone1.Y && point.Y < SafeZone1.Y + SafeZone1.Height) return true;
            if (point.X > SafeZone2.X && point.X < SafeZone2.X + SafeZone2.Width && point.Y > SafeZone2.Y && point.Y < SafeZone2.Y + SafeZone2.Height) return true;

            // The same two rectangles are moved to the bottom and right edges instead of building
            // two more.
            SafeZone1.Y = m_sizeFigureTexture.Height - nSafeCornerLen;
            SafeZone2.X = m_sizeFigureTexture.Width - nSafeCornerLen;

            if (point.X > SafeZone1.X && point.X < SafeZone1.X + SafeZone1.Width && point.Y > SafeZone1.Y && point.Y < SafeZone1.Y + SafeZone1.Height) return true;
            if (point.X > SafeZone2.X && point.X < SafeZone2.X + SafeZone2.Width && point.Y > SafeZone2.Y && point.Y < SafeZone2.Y + SafeZone2.Height) return true;

            return false;
        }
        #endregion

        #region Geometric processing
        /// <summary>
        /// Orientation test for the turn A to B to C. The vectors B to A and B to C are placed in
        /// the X-Z plane so the Y component of their cross product carries the 2D turn sign. A zero
        /// result (collinear points) returns true.
        /// </summary>
        public Boolean IsClockWise(Point A, Point B, Point C)
        {
            float x10 = A.X - B.X;
            float y10 = A.Y - B.Y;
            float x12 = C.X - B.X;
            float y12 = C.Y - B.Y;
            DxVector3 vec10 = new DxVector3(x10, 0.0f, y10);
            DxVector3 vec12 = new DxVector3(x12, 0.0f, y12);
            DxVector3 cross = new DxVector3();

            cross.Cross(vec10.PtrOutVector, vec12.PtrOutVector);

            // The native vectors are disposed on both return paths.
            if (cross.Y >= 0)
            {
                vec10.Dispose();
                vec12.Dispose();
                cross.Dispose();

                return true;
            }

            vec10.Dispose();
            vec12.Dispose();
            cross.Dispose();

            return false;

        }

        /// <summary>
        /// Tests whether segments AB and CD cross. It finds where the two infinite lines meet,
        /// truncates that point to integers, then checks that it lies within both segments'
        /// bounding boxes. Example: A(0,0) B(10,10) C(0,10) D(10,0) gives an x of 1000 / 200 = 5
        /// and a y of 5. (5,5) is inside both boxes, so the result is true.
        /// </summary>
        public Boolean Intersect(Point A, Point B, Point C, Point D)
        {
            float fAB_Y = (float)B.Y - (float)A.Y;
            float fAB_X = (float)B.X - (float)A.X;
            float fCD_Y = (float)D.Y - (float)C.Y;
            float fCD_X = (float)D.X - (float)C.X;

            Point Cross = new Point(0, 0);
            // Equal direction cross terms mean parallel lines. Collinear overlapping segments are
            // reported as not intersecting too.
            if ((fAB_Y * fCD_X == fCD_Y * fAB_X))
            {
                return false;
            }

            //교차점의 x좌표
            float fCrossX = (((float)C.Y - (float)A.Y) * fAB_X * fCD_X + fAB_Y * fCD_X * (float)A.X - fCD_Y * fAB_X * (float)C.X) / (fAB_Y * fCD_X - fCD_Y * fAB_X);
            //교차점의 y좌표
            float fCrossY = (fAB_X != 0)
                ? (float)A.Y + (fAB_Y / fAB_X) * (fCrossX - (float)A.X)
                : (float)C.Y + (fCD_Y / fCD_X) * (fCrossX - (float)C.X);

            // Truncation toward zero can move the point up to one pixel, which matters only when
            // the crossing is at a segment's very end.
            Cross.X = (int)fCrossX;
            Cross.Y = (int)fCrossY;

            //교차점이 선분AB와 선분CD에 모두 포함되는지 검사
            bool bIntersect1 = IsIncludeCross(A, B, Cross);
            bool bIntersect2 = IsIncludeCross(C, D, Cross);

            if (true == bIntersect1 && true == bIntersect2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Inclusive bounding-box test for a point already known to lie on the segment's line. Each
        /// branch orders the bounds for one of the four directions the segment can run.
        /// </summary>
        private bool IsIncludeCross(Point Start, Point End, Point Cross)
        {
            // Equal X values take the right-going branch, whose bounds still hold when Start.X
            // equals End.X.
            if (Start.X > End.X)//왼쪽으로
            {
                if (Start.Y > End.Y)//위쪽으로
                {
                    if ((Cross.X <= Start.X && Cross.X >= End.X && Cross.Y <= Start.Y && Cross.Y >= End.Y))
                        return true;
                }
                else//아래쪽으로
                {
                    if (Cross.X <= Start.X && Cross.X >= End.X && Cross.Y >= Start.Y && Cross.Y <= End.Y)
                        return true;
                }
            }
            else//오른쪽으로
            {
                if (Start.Y > End.Y)//위쪽으로
                {
                    if (Cross.X >= Start.X && Cross.X <= End.X && Cross.Y <= Start.Y && Cross.Y >= End.Y)
                        return true;
                }
                else//아래쪽으로
                {
                    if (Cross.X >= Start.X && Cross.X <= End.X && Cross.Y >= Start.Y && Cross.Y <= End.Y)
                        return true;
                }
            }


            return false;
        }
        #endregion

        #region SetFigureMotion

        /// <summary>
        /// Sets m_bOvered for hover feedback. Nothing changes while a figure is being drawn. Only
        /// the first figure in list order whose outline is under the mouse can be marked, and every
        /// later figure is cleared.
        /// </summary>
        public void SetFigureOver(int x, int y)
        {
            if (m_FigureTemp != null)
                return;

            int mouseX = ((int)(((float)x - (float)m_DispRect.X) * (float)m_sizeFigureTexture.Width / (float)m_DispRect.Width));
            int mouseY = ((int)(((float)y - (float)m_DispRect.Y) * (float)m_sizeFigureTexture.Height / (float)m_DispRect.Height));

            bool isOver = false;
            if (m_lstFigures != null)
            {
                lock (m_lstFigures)
                {

                    for (int fg = 0; fg < m_lstFigures.Count; fg++)
                    {
                        if (isOver == false)
                        {
                            // These types are closed shapes, so the edge from the last point back
                            // to the first is also tested. Other types are tested only along their
                            // consecutive segments.
                            if (m_lstFigures[fg].m_nFigureType == Figure.FIGURE_TYPE.ROI_RECT ||
                                m_lstFigures[fg].m_nFigureType == Figure.FIGURE_TYPE.MASK_RECT ||
                                m_lstFigures[fg].m_nFigureType == Figure.FIGURE_TYPE.BACKUP_MASK_RECT ||
                                m_lstFigures[fg].m_nFigureType == Figure.FIGURE_TYPE.ROI_POLY ||
                                m_lstFigures[fg].m_nFigureType == Figure.FIGURE_TYPE.EX_POLY)
                            {
                                for (int i = 0; i < m_lstFigures[fg].m_lstPoints.Count - 1; i++)
                                {
                                    Point pt1 = m_lstFigures[fg].m_lstPoints[i];
                                    Point pt2 = m_lstFigures[fg].m_lstPoints[i + 1];

                                    // Point is a struct, so this rescales a copy for the hit test
                                    // and leaves the stored point in its recorded size.
                                    pt1.X = (int)((float)pt1.X * ((float)m_sizeFigureTexture.Width / (float)m_lstFigures[fg].m_SizeOrg.Width));
                                    pt1.Y = (int)((float)pt1.Y * ((float)m_sizeFigureTexture.Height / (float)m_lstFigures[fg].m_SizeOrg.Height));
                                    pt2.X = (int)((float)pt2.X * ((float)m_sizeFigureTexture.Width / (float)m_lstFigures[fg].m_SizeOrg.Width));
                                    pt2.Y = (int)((float)pt2.Y * ((float)m_sizeFigureTexture.Height / (float)m_lstFigures[fg].m_SizeOrg.Height));

                                    isOver = Picking_Line(mouseX, mouseY, pt1, pt2);
                                    if (isOver == true)
                                        break;
                                }

                                if (isOver == false)
                                {
                                    Point pt1 = m_lstFigures[fg].m_lstPoints[0];
                                    Point pt2 = m_lstFigures[fg].m_lstPoints[m_lstFigures[fg].m_lstPoints.Count - 1];

                                    pt1.X = (int)((float)pt1.X * ((float)m_sizeFigureTexture.Width / (float)m_lstFigures[fg].m_SizeOrg.Width));
                                    pt1.Y = (int)((float)pt1.Y * ((float)m_sizeFigureTexture.Height / (float)m_lstFigures[fg].m_SizeOrg.Height));
                                    pt2.X = (int)((float)pt2.X * ((float)m_sizeFigureTexture.Width / (float)m_lstFigures[fg].m_SizeOrg.Width));
                                    pt2.Y = (int)((float)pt2.Y * ((float)m_sizeFigureTexture.Height / (float)m_lstFigures[fg].m_SizeOrg.Height));

                                    isOver = Picking_Line(mouseX, mouseY, pt1, pt2);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < m_lstFigures[fg].m_lstPoints.Count - 1; i++)
                                {
                                    Point pt1 = m_lstFigures[fg].m_lstPoints[i];
                                    Point pt2 = m_lstFigures[fg].m_lstPoints[i + 1];

                                    pt1.X = (int)((float)pt1.X * ((float)m_sizeFigureTexture.Width / (float)m_lstFigures[fg].m_SizeOrg.Width));
                                    pt1.Y = (int)((float)pt1.Y * ((float)m_sizeFigureTexture.Height / (float)m_lstFigures[fg].m_SizeOrg.Height));
                                    pt2.X = (int)((float)pt2.X * ((float)m_sizeFigureTexture.Width / (float)m_lstFigures[fg].m_SizeOrg.Width));
                                    pt2.Y = (int)((float)pt2.Y * ((float)m_sizeFigureTexture.Height / (float)m_lstFigures[fg].m_SizeOrg.Height));

                                    isOver = Picking_Line(mouseX, mouseY, pt1, pt2);
                                    if (isOver == true)
                                        break;
                                }
                            }


                            // A hit on a mask rectangle outside mask-setting mode is not shown as
                            // hovered. isOver still stays true, so later figures are cleared all
                            // the same.
                            if (isOver == true)
                            {
                                if (m_lstFigures[fg].m_nFigureType == Figure.FIGURE_TYPE.MASK_RECT &&
                                    m_nFigureMode != FIGURE_MODE.SET_MASK_RECT)
                                {
                                    m_lstFigures[fg].m_bOvered = false;
                                }
                                else
                                {
                                    m_lstFigures[fg].m_bOvered = true;
                                }
                            }
                            else
                            {
                                m_lstFigures[fg].m_bOvered = false;
                            }
                        }
                        else
                        {
                            m_lstFigures[fg].m_bOvered = false;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Updates selection from a click and returns whether the figure tested last was hit. Only
        /// a right-button hit marks a figure selected and sets m_nSelectedFigureIndex. A
        /// left-button hit clears the flag and still returns true.
        /// </summary>
        public Boolean SetFigureSelect(int x, int y, MouseButtons MouseButton)
        {
            int mouseX = ((int)(((float)x - (float)m_DispRect.X) * (float)m_sizeFigureTexture.Width / (float)m_DispRect.Width));
            int mouseY = ((int)(((float)y - (float)m_DispRect.Y) * (float)m_sizeFigureTexture.Height / (float)m_DispRect.Height));

            bool isSelect = false;
            if (m_lstFigures != null)
            {
                lock (m_lstFigures)
                {
                    for (int fg = 0; fg < m_lstFigures.Count; fg++)
                    {
                        // Once a hit is found, later figures are only deselected without testing.
                        // While a figure is being drawn, every figure is tested, and the return
                        // value reflects the last one.
                        if (isSelect == false || m_FigureTemp != null)
                        {
                            if (m_lstFigures[fg].m_nFigureType == Figure.FIGURE_TYPE.ROI_RECT ||
                                m_lstFigures[fg].m_nFigureType == Figure.FIGURE_TYPE.MASK_RECT ||
                                m_lstFigures[fg].m_nFigureType == Figure.FIGURE_TYPE.BACKUP_MASK_RECT ||
                                m_lstFigures[fg].m_nFigureType == Figure.FIGURE_TYPE.ROI_POLY ||
                                m_lstFigures[fg].m_nFigureType == Figure.FIGURE_TYPE.EX_POLY)
                            {
                                for (int i = 0; i < m_lstFigures[fg].m_lstPoints.Count - 1; i++)
                                {
                                    Point pt1 = m_lstFigures[fg].m_lstPoints[i];
                                    Point pt2 = m_lstFigures[fg].m_lstPoints[i + 1];

                                    pt1.X = (int)((float)pt1.X * ((float)m_sizeFigureTexture.Width / (float)m_lstFigures[fg].m_SizeOrg.Width));
                                    pt1.Y = (int)((float)pt1.Y * ((float)m_sizeFigureTexture.Height / (float)m_lstFigures[fg].m_SizeOrg.Height));
                                    pt2.X = (int)((float)pt2.X * ((float)m_sizeFigureTexture.Width / (float)m_lstFigures[fg].m_SizeOrg.Width));
                                    pt2.Y = (int)((float)pt2.Y * ((float)m_sizeFigureTexture.Height / (float)m_lstFigures[fg].m_SizeOrg.Height));

                                    isSelect = Picking_Line(mouseX, mouseY, pt1, pt2);
                                    if (isSelect == true)
                                        break;
                                }

                                if (isSelect == false)
                                {
                                    Point pt1 = m_lstFigures[fg].m_lstPoints[0];
                                    Point pt2 = m_lstFigures[fg].m_lstPoints[m_lstFigures[fg].m_lstPoints.Count - 1];

                                    pt1.X = (int)((float)pt1.X * ((float)m_sizeFigureTexture.Width / (float)m_lstFigures[fg].m_SizeOrg.Width));
                                    pt1.Y = (int)((float)pt1.Y * ((float)m_sizeFigureTexture.Height / (float)m_lstFigures[fg].m_SizeOrg.Height));
                                    pt2.X = (int)((float)pt2.X * ((float)m_sizeFigureTexture.Width / (float)m_lstFigures[fg].m_SizeOrg.Width));
                                    pt2.Y = (int)((float)pt2.Y * ((float)m_sizeFigureTexture.Height / (float)m_lstFigures[fg].m_SizeOrg.Height));

                                    isSelect = Picking_Line(mouseX, mouseY, pt1, pt2);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < m_lstFigures[fg].m_lstPoints.Count - 1; i++)
                                {
                                    Point pt1 = m_lstFigures[fg].m_lstPoints[i];
                                    Point pt2 = m_lstFigures[fg].m_lstPoints[i + 1];

                                    pt1.X = (int)((float)pt1.X * ((float)m_sizeFigureTexture.Width / (float)m_lstFigures[fg].m_SizeOrg.Width));
                                    pt1.Y = (int)((float)pt1.Y * ((float)m_sizeFigureTexture.Height / (float)m_lstFigures[fg].m_SizeOrg.Height));
                                    pt2.X = (int)((float)pt2.X * ((float)m_sizeFigureTexture.Width / (float)m_lstFigures[fg].m_SizeOrg.Width));
                                    pt2.Y = (int)((float)pt2.Y * ((float)m_sizeFigureTexture.Height / (float)m_lstFigures[fg].m_SizeOrg.Height));

                                    isSelect = Picking_Line(mouseX, mouseY, pt1, pt2);
                                    if (isSelect == true)
                                        break;
                                }
                            }

                            if (isSelect == true && MouseButton == MouseButtons.Right)
                            {
                                if (m_lstFigures[fg].m_nFigureType == Figure.FIGURE_TYPE.MASK_RECT &&
                                   m_nFigureMode != FIGURE_MODE.SET_MASK_RECT)
                                {
                                    // Returning here leaves the selection flags of this and later
                                    // figures as they were, and reports no selection.
                                    return false;
                                }

                                m_lstFigures[fg].m_bSeleted = true;
                                // The index is left unchanged when nothing is selected, so callers
                                // see the previous value.
                                m_nSelectedFigureIndex = fg;
                            }
                            else
                            {
                                m_lstFigures[fg].m_bSeleted = false;
                            }
                        }
                        else
                        {
                            m_lstFigures[fg].m_bSeleted = false;
                        }
                    }
                }
            }

            return isSelect;
        }

        /// <summary>
        /// Treats the mouse as on the segment when the distances to both ends sum to at most the
        /// length plus 0.1. The accepted band is a thin ellipse about sqrt(0.05 * L) wide at
        /// mid-length. Example: for a 100-pixel segment, (50,2) gives 100.08 and hits, while (50,3)
        /// gives 100.18 and misses.
        /// </summary>
        public Boolean Picking_Line(int mouseX, int mouseY, Point Pos1, Point Pos2)
        {

            PointF mousePt = new PointF((float)mouseX, (float)mouseY);
            PointF endPt = new PointF((float)Pos2.X, (float)Pos2.Y);
            PointF startPt = new PointF((float)Pos1.X, (float)Pos1.Y);


            float LineSR = GetLineLength(startPt, endPt);
            float fDistToStart = GetLineLength(startPt, mousePt);
            float fDistToEnd = GetLineLength(endPt, mousePt);

            // For a zero-length segment this reduces to the mouse lying within 0.05 of the point.
            if (fDistToStart + fDistToEnd <= LineSR + 0.1f)
            {//마우스위치와 맞닿아있는 선분의 길이가 전체 선분이랑 같다 => 직선위에 위치
                return true;
            }

            return false;
        }

        /// <summary>
        /// Euclidean distance, computed in double and narrowed to float.
        /// </summary>
        private float GetLineLength(PointF a, PointF b)
        {
            double result = 0;

            result = Math.Sqrt(Math.Pow((double)(a.X - b.X), 2) + Math.Pow((double)(a.Y - b.Y), 2));

            return (float)result;
        }
        #endregion

        /// <summary>
        /// Draws the meta rules under a lock on the list. Only COUNT_CROSS rules are drawn, and
        /// other rule types are skipped.
        /// </summary>
        private void DrawMetaRuleList(Graphics g)
        {
            if (m_lstMetaRule != null)
            {
                lock (m_lstMetaRule)
                {
                    foreach (CommonLib.Control.MetaRule metaRule in m_lstMetaRule)
                    {
                        switch (metaRule.m_nRule_Type)
                        {
                            case CommonLib.Control.MetaRule.VA_TYPE.COUNT_CROSS:
                                DrawCountRule(g, metaRule);
                                break;
                        }
                    }
                }
            }
        }
    }
}
