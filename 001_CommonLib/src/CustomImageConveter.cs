/*
 * Draws onto bitmaps and builds new ones for image captures: it scales a bitmap, overlays lines of
 * text, paints a filled and outlined rectangle, and builds a 24-bit bitmap from a raw byte buffer.
 * The text and rectangle methods draw onto the caller's bitmap itself and return that same object.
 * The only exception is the double-height text case, which passes the result through ResizeBitmap
 * and returns a new stretched bitmap. CountEnterKey helps the text method place multi-line strings
 * against the bottom edge.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace CommonLib
{
    public class CustomImageConveter
    {
        /// <summary>
        /// Returns a new bitmap of exactly nWidth by nHeight with the source stretched to fill it,
        /// so the aspect ratio is not kept; the source is left untouched.
        /// </summary>
        public static Bitmap ResizeBitmap(Bitmap CapturedBitmap, int nWidth, int nHeight)
        {
            Bitmap result = new Bitmap(nWidth, nHeight);

            using (Graphics g = Graphics.FromImage(result))
                g.DrawImage(CapturedBitmap, 0, 0, nWidth, nHeight);

            return result;
        }

        /// <summary>
        /// Each list item's position decides its role: item 0 is a top line gated by Option bit
        /// 0x0001, item 1 is a top line gated by bit 0x0002, and every later item is bottom-aligned
        /// and gated by bit 0x0004. An item whose bit is clear is skipped but still advances the
        /// position.
        /// </summary>
        public static Bitmap WriteDateTimetoBitmap(Bitmap bit, List<string> attachedTextList,
            int Option, bool bDobuleHeight, Color textColor, int nFontSize = 20,
            FontStyle fontStyle = FontStyle.Regular)
        {
            Bitmap nowBitmap = bit;
            Graphics g = Graphics.FromImage(nowBitmap);

            Brush textBrush = new SolidBrush(textColor);
            FontFamily fontFamily = new FontFamily("Tahoma");
            Font textFont = new Font(fontFamily, nFontSize, fontStyle, GraphicsUnit.Pixel);

            // Pixel line height of the font, used both to stack the second line below the first
            // and to reserve space above the bottom edge.
            int nfontsize = (int)textFont.GetHeight();

            float X = 0;
            PointF point = new PointF(X, 0);

            int i_top = 0;
            int height_Top = 0;
            bool bNothing = true;
            String txtString = "";
            foreach (String String in attachedTextList)
            {
                txtString = String;
                if (i_top == 0)
                {
                    height_Top = 0;
                    i_top++;
                    // With the bit set, the first item falls through and is drawn at the top-left
                    // corner.
                    if ((Option & 0x0001) != 0)
                    {
                    }
                    else
                    {
                        // Records that the first line was not drawn, so the second line can take
                        // the top row instead of moving down one line.
                        bNothing = false;
                        continue;
                    }
                }
                else if (i_top == 1)
                {
                    if (!bNothing)
                    {
                        height_Top = 0;
                    }
                    else
                    {
                        height_Top = nfontsize;
                    }
                    i_top++;
                    if ((Option & 0x0002) == 0)
                        continue;
                }
                else
                {
                    // Items from the third on are bottom-aligned: the block's line count times the
                    // line height is subtracted from the bitmap height.
                    SizeF size = CommUtil.MeasureString(String, textFont);

                    if (size.Width > nowBitmap.Width)
                    {
                        // Characters per line is estimated from the width ratio. For example, with
                        // a 400-pixel bitmap and a 50-character string measuring 1000 pixels, dd
                        // is 20, so breaks go in at positions 20 and 41, nCount becomes 3, and the
                        // text starts three line heights above the bottom.
                        double dd = ((double)nowBitmap.Width * (double)String.Length / (double)size.Width);
                        double ratio = (double)size.Width / (double)nowBitmap.Width;
                        int i_dd = (int)Math.Truncate(dd);
                        int nCount = 1;
                        for (int i = 0; i < txtString.Length; i++)
                        {
                            i += i_dd;
                            if (i < txtString.Length)
                            {
                                txtString = txtString.Insert(i, "\r\n");
                                nCount++;
                            }
                        }

                        height_Top = nowBitmap.Size.Height - (nfontsize * nCount);
                    }
                    else
                    {
                        // A string that fits is placed by its own '\n' count, so text that already
                        // has line breaks still ends at the bottom edge.
                        int margin = CountEnterKey(String);
                        height_Top = nowBitmap.Size.Height - (nfontsize * margin);
                    }
                    i_top++;
                    if ((Option & 0x0004) == 0)
                        continue;
                }
                g.DrawString(txtString, textFont, textBrush, new PointF(X, height_Top));
            }
            g.DrawImage(nowBitmap, new System.Drawing.Point(0, 0));
           
            if (textFont != null)
                textFont.Dispose();
            if (textBrush != null)
                textBrush.Dispose();
            if (fontFamily != null)
                fontFamily.Dispose();
            if (g != null)
                g.Dispose();
            // Doubling stretches the whole bitmap vertically, text included, into a new bitmap;
            // otherwise the caller's modified bitmap is returned.
            if (bDobuleHeight)
                return ResizeBitmap(nowBitmap, nowBitmap.Width, nowBitmap.Height*2);
            return nowBitmap;
        }

        /// <summary>
        /// Points 0, 1 and 2 give the rectangle: its width comes from the X values of points 0 and
        /// 1, and its height from the Y values of points 0 and 2. Fewer than four points leaves the
        /// bitmap unchanged.
        /// </summary>
        public static Bitmap DrawMaskRect(Bitmap bit, List<System.Drawing.Point> m_lstPoints, Size m_SizeOrg, bool m_bOvered,
            bool m_bSeleted, int nFigureType)
        {
            Bitmap nowBitmap = bit;
            Graphics g = Graphics.FromImage(nowBitmap);

            if (m_lstPoints != null && m_lstPoints.Count >= 4)
            {
                System.Drawing.Rectangle drawRect = new System.Drawing.Rectangle(m_lstPoints[0].X, m_lstPoints[0].Y,
                                    Math.Abs(m_lstPoints[1].X - m_lstPoints[0].X),
                                    Math.Abs(m_lstPoints[2].Y - m_lstPoints[0].Y));

                int nWidth = m_lstPoints[1].X - m_lstPoints[0].X;
                int nHeight = m_lstPoints[2].Y - m_lstPoints[0].Y;

                // When the extent is negative on an axis, the corner moves to point 2's coordinate
                // on that axis, so the rectangle keeps a positive size.
                if (nWidth < 0 && nHeight < 0)
                {
                    drawRect.X = m_lstPoints[2].X;
                    drawRect.Y = m_lstPoints[2].Y;
                }
                else if (nWidth >= 0 && nHeight < 0)
                {
                    drawRect.Y = m_lstPoints[2].Y;
                }
                else if (nWidth < 0 && nHeight >= 0)
                {
                    drawRect.X = m_lstPoints[2].X;
                }
                // Points are given in m_SizeOrg coordinates and are scaled to the bitmap size. For
                // example, with an original of 640x480 and a bitmap of 1280x960, X = 100 becomes
                // 200.
                if (m_SizeOrg.Width != nowBitmap.Size.Width ||
                    m_SizeOrg.Height != nowBitmap.Size.Height)
                {
                    drawRect.X = (int)(drawRect.X * ((float)nowBitmap.Size.Width / (float)m_SizeOrg.Width));
                    drawRect.Y = (int)(drawRect.Y * ((float)nowBitmap.Size.Height / (float)m_SizeOrg.Height));
                    drawRect.Width = (int)(drawRect.Width * ((float)nowBitmap.Size.Width / (float)m_SizeOrg.Width));
                    drawRect.Height= (int)(drawRect.Height * ((float)nowBitmap.Size.Height / (float)m_SizeOrg.Height));
                }

                Brush brsh = null;

                // Types 0 and 1 fill the rectangle with an opaque grey, and any other type fills
                // it with a translucent white (alpha 100).
                if (nFigureType == 0)
                    brsh = new SolidBrush(Color.FromArgb(255, 100, 100, 100));
                else if(nFigureType == 1)
                    brsh = new SolidBrush(Color.FromArgb(255, 100, 100, 150));
                else
                    brsh = new SolidBrush(Color.FromArgb(100, 255, 255, 255));

                g.FillRectangle(brsh, drawRect);

                float width = 2.0f;
                Pen pen = new Pen(Color.FromArgb(255,255,0,0), width);
                Pen hoverPen = new Pen(Color.FromArgb(255,0,255,0), width);
                Pen selectedPen = new Pen(Color.FromArgb(255, 0, 0, 255), width);

                // Hover takes priority over selection; the 2-pixel outline is green when hovered,
                // blue when selected, and red otherwise.
                if (m_bOvered == true)
                    g.DrawRectangle(hoverPen, drawRect);
                else if (m_bSeleted == true)
                    g.DrawRectangle(selectedPen, drawRect);
                else
                    g.DrawRectangle(pen, drawRect);

                g.DrawImage(nowBitmap, new System.Drawing.Point(0, 0));

                brsh.Dispose();
                pen.Dispose();
            }
            if (g != null)
                g.Dispose();
            return nowBitmap;
        }

        /// <summary>
        /// Returns the number of lines, which is the newline count plus one; an empty string counts
        /// as one line.
        /// </summary>
        private static int CountEnterKey(String strKey)
        {
            string[] key = strKey.Split('\n');
            return key.Length;
        } 

        /// <summary>
        /// Capture Image (Release)를 Bitmap으로 저장
        /// </summary>
        public static Bitmap CopyDataToBitmap(int Bitmap_Width, int Bitmap_Height, byte[] data)
        {
            System.Drawing.Bitmap Cam_BMP = new System.Drawing.Bitmap(Bitmap_Width, Bitmap_Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            //Set the image bits with buffer data

            System.Drawing.Imaging.BitmapData BMP_Data = Cam_BMP.LockBits(new Rectangle(0, 0, Cam_BMP.Width, Cam_BMP.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, Cam_BMP.PixelFormat);
            // The bytes are copied straight into the locked pixel memory, so data must already
            // follow the bitmap's row stride (rows padded to a multiple of 4 bytes) and be no
            // longer than stride times height.
            System.Runtime.InteropServices.Marshal.Copy(data, 0, BMP_Data.Scan0, data.Length);
            Cam_BMP.UnlockBits(BMP_Data);

            return Cam_BMP;
        }
    }
}
