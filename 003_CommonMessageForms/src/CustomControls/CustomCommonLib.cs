/*
 * Tiles a source rectangle across a destination rectangle, drawing each tile at the full source
 * size.
 */
using System.Drawing;

namespace CustomControls
{
    public class CustomCommonLib
    {
        public static void DrawImage(Graphics g, Image source, int destX, int destY, int destWidth, int destHeight, int srcX, int srcY, int srcWidth, int srcHeight)
        {
            for (int i = destY; i < destY + destHeight; )
            {
                for (int j = destX; j < destX + destWidth; )
                {
                    g.DrawImage(source, new Rectangle(j, i, srcWidth, srcHeight), srcX, srcY, srcWidth, srcHeight, GraphicsUnit.Pixel);

                    // Steps one tile only while another full tile still fits after it, otherwise
                    // ends the row; e.g. destX 0, destWidth 25, srcWidth 10 draws at 0 and 10
                    // only. Sizes must be positive for the loops to advance.
                    if (j + srcWidth * 2 <= destX + destWidth)
                    {
                        j += srcWidth;
                    }
                    else if (j + srcWidth * 2 > destX + destWidth)
                    {
                        j = destX + destWidth;
                    }
                }

                if (i + srcHeight * 2 <= destY + destHeight)
                {
                    i += srcHeight;
                }
                else if (i + srcHeight * 2 > destY + destHeight)
                {
                    i = destY + destHeight;
                }
            }
        }
    }
}
