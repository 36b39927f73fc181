using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;

namespace LannoRia
{
    /// <summary>
    /// Turns a map picture (JPEG, PNG, BMP, GIF or TIFF) into a tiled, compressed 32-bit TIFF that
    /// TiffLoader reads region by region; m_nOrgWidth / m_nOrgHeight give the picture's size.
    /// </summary>
    public class TiffConverter : IDisposable
    {
        private const int TILE_SIZE = 256;

        private string m_strInputFilePath;
        private string m_strOutputFilePath;
        public int m_nOrgWidth;
        public int m_nOrgHeight;

        public void SetInputFilePath(string strPath)
        {
            m_strInputFilePath = strPath;
        }

        public void SetOutputFilePath(string strPath)
        {
            m_strOutputFilePath = strPath;
        }

        public bool MakeTilingAndCompressTiff()
        {
            using (Bitmap src = new Bitmap(m_strInputFilePath))
            using (Bitmap bmp = src.Clone(new Rectangle(0, 0, src.Width, src.Height), PixelFormat.Format32bppArgb))
            {
                m_nOrgWidth = bmp.Width;
                m_nOrgHeight = bmp.Height;
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                byte[] bgra = new byte[data.Stride * bmp.Height];
                Marshal.Copy(data.Scan0, bgra, 0, bgra.Length);
                bmp.UnlockBits(data);

                using (Tiff tif = Tiff.Open(m_strOutputFilePath, "w"))
                {
                    if (tif == null)
                        return false;
                    tif.SetField(TiffTag.IMAGEWIDTH, m_nOrgWidth);
                    tif.SetField(TiffTag.IMAGELENGTH, m_nOrgHeight);
                    tif.SetField(TiffTag.SAMPLESPERPIXEL, 4);
                    tif.SetField(TiffTag.BITSPERSAMPLE, 8);
                    tif.SetField(TiffTag.EXTRASAMPLES, 1, new short[] { (short)ExtraSample.UNASSALPHA });
                    tif.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
                    tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                    tif.SetField(TiffTag.COMPRESSION, Compression.DEFLATE);
                    tif.SetField(TiffTag.TILEWIDTH, TILE_SIZE);
                    tif.SetField(TiffTag.TILELENGTH, TILE_SIZE);

                    byte[] tile = new byte[TILE_SIZE * TILE_SIZE * 4];
                    for (int ty = 0; ty < m_nOrgHeight; ty += TILE_SIZE)
                    {
                        for (int tx = 0; tx < m_nOrgWidth; tx += TILE_SIZE)
                        {
                            Array.Clear(tile, 0, tile.Length);
                            for (int y = 0; y < TILE_SIZE && ty + y < m_nOrgHeight; y++)
                            {
                                for (int x = 0; x < TILE_SIZE && tx + x < m_nOrgWidth; x++)
                                {
                                    int s = (ty + y) * data.Stride + (tx + x) * 4, d = (y * TILE_SIZE + x) * 4;
                                    tile[d] = bgra[s + 2];          // R
                                    tile[d + 1] = bgra[s + 1];      // G
                                    tile[d + 2] = bgra[s];          // B
                                    tile[d + 3] = bgra[s + 3];      // A
                                }
                            }
                            tif.WriteTile(tile, tx, ty, 0, 0);
                        }
                    }
                }
            }
            return true;
        }

        public void Dispose()
        {
        }
    }
}
