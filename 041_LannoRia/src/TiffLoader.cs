using System;
using BitMiracle.LibTiff.Classic;

namespace LannoRia
{
    /// <summary>
    /// Reads parts of a large map TIFF (made by TiffConverter) for the map plane's tiles: GetFrame
    /// scales a region of the picture into a square 32-bit BGRA texture image. Tiles of the file
    /// are read when a region first needs them and kept.
    /// </summary>
    public class TiffLoader : IDisposable
    {
        private Tiff m_Tiff;
        private readonly int m_nWidth;
        private readonly int m_nHeight;
        private readonly int m_nTileWidth;
        private readonly int m_nTileHeight;
        private readonly System.Collections.Generic.Dictionary<long, int[]> m_dicTiles = new System.Collections.Generic.Dictionary<long, int[]>();
        private int[] m_arrImage;       // a file that is not tiled is read whole

        public TiffLoader(string strFilePath)
        {
            m_Tiff = Tiff.Open(strFilePath, "r");
            if (m_Tiff == null)
                throw new System.IO.IOException("cannot open map image " + strFilePath);
            m_nWidth = m_Tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
            m_nHeight = m_Tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
            if (m_Tiff.IsTiled())
            {
                m_nTileWidth = m_Tiff.GetField(TiffTag.TILEWIDTH)[0].ToInt();
                m_nTileHeight = m_Tiff.GetField(TiffTag.TILELENGTH)[0].ToInt();
            }
            else
            {
                m_arrImage = new int[m_nWidth * m_nHeight];
                m_Tiff.ReadRGBAImageOriented(m_nWidth, m_nHeight, m_arrImage, Orientation.TOPLEFT);
            }
        }

        public int nWidth { get { return m_nWidth; } }
        public int nHeight { get { return m_nHeight; } }

        /// <summary>One pixel as ABGR (LibTiff's RGBA raster word), or 0 outside the picture.</summary>
        private int Pixel(int x, int y)
        {
            if (x < 0 || y < 0 || x >= m_nWidth || y >= m_nHeight)
                return 0;
            if (m_arrImage != null)
                return m_arrImage[y * m_nWidth + x];
            int tx = x / m_nTileWidth, ty = y / m_nTileHeight;
            long key = ((long)ty << 32) | (uint)tx;
            int[] tile;
            if (!m_dicTiles.TryGetValue(key, out tile))
            {
                tile = new int[m_nTileWidth * m_nTileHeight];
                // ReadRGBATile gives the tile bottom row first.
                m_Tiff.ReadRGBATile(tx * m_nTileWidth, ty * m_nTileHeight, tile);
                m_dicTiles[key] = tile;
            }
            return tile[(m_nTileHeight - 1 - (y % m_nTileHeight)) * m_nTileWidth + (x % m_nTileWidth)];
        }

        /// <summary>
        /// Scales the region (nSrcX, nSrcY, nSrcWidth x nSrcHeight) of the picture into btDest,
        /// nDestWidth x nDestHeight pixels of 4 bytes (B, G, R, A).
        /// </summary>
        public void GetFrame(int nSrcX, int nSrcY, int nSrcWidth, int nSrcHeight, byte[] btDest, int nDestWidth, int nDestHeight)
        {
            lock (this)
            {
                if (m_Tiff == null || nDestWidth <= 0 || nDestHeight <= 0)
                    return;
                for (int y = 0; y < nDestHeight; y++)
                {
                    int sy = nSrcY + (int)((long)y * nSrcHeight / nDestHeight);
                    for (int x = 0; x < nDestWidth; x++)
                    {
                        int sx = nSrcX + (int)((long)x * nSrcWidth / nDestWidth);
                        int abgr = Pixel(sx, sy);
                        int d = (y * nDestWidth + x) * 4;
                        if (d + 3 >= btDest.Length)
                            return;
                        btDest[d] = (byte)Tiff.GetB(abgr);
                        btDest[d + 1] = (byte)Tiff.GetG(abgr);
                        btDest[d + 2] = (byte)Tiff.GetR(abgr);
                        btDest[d + 3] = (byte)Tiff.GetA(abgr);
                    }
                }
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                if (m_Tiff != null)
                    m_Tiff.Dispose();
                m_Tiff = null;
                m_dicTiles.Clear();
                m_arrImage = null;
            }
        }
    }
}
