/*
 * Tiles a source rectangle over a destination area, drawing each tile unscaled at source size, row
 * by row.
 */
using System.Drawing;

namespace LannoRia
{
    public class CommonFunc
    {
        public static void DrawImage(Graphics g, Image source, int destX, int destY, int destWidth, int destHeight, int srcX, int srcY, int srcWidth, int srcHeight)
        {
            for (int y = destY; y < destY + destHeight; )
            {
                for (int x = destX; x < destX + destWidth; )
                {
                    g.DrawImage(source, new Rectangle(x, y, srcWidth, srcHeight), srcX, srcY, srcWidth, srcHeight, GraphicsUnit.Pixel);

                    // Advances a tile only while two more would fit, else ends the row. Example:
                    // destX 0, width 10, tile 4 draws at x 0 and 4, then x becomes 10.
                    if (x + srcWidth * 2 <= destX + destWidth)
                        x += srcWidth;
                    else if (x + srcWidth * 2 > destX + destWidth)
                        x = destX + destWidth;
                }

                if (y + srcHeight * 2 <= destY + destHeight)
                    y += srcHeight;
                else if (y + srcHeight * 2 > destY + destHeight)
                    y = destY + destHeight;
            }
        }
    }
}
