using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using CommonLib;
using DxLibDirect3D;
using XTile;
using Xunit;

namespace Tests.XTile
{
    // The tile engine's job: a frame a camera sends reaches a Tile (OnMedia), is decoded on the
    // decode pass (DecoderLib stand-in on FFmpeg), handed to the VideoRender and drawn on the
    // tile's place of the screen (read back under Xvfb).
    // Drawing through WinForms/GDI+ under Mono: run alone, not beside other form tests.
    [CollectionDefinition("XTileScreen", DisableParallelization = true)]
    public class XTileScreenCollection { }

    [Collection("XTileScreen")]
    public class TileTests
    {
        /// <summary>A JPEG picture in four solid quarters, as a camera would send it.</summary>
        private static byte[] MakeJpeg(int w, int h, Color tl, Color tr, Color bl, Color br)
        {
            using (Bitmap bmp = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.FillRectangle(new SolidBrush(tl), 0, 0, w / 2, h / 2);
                    g.FillRectangle(new SolidBrush(tr), w / 2, 0, w / 2, h / 2);
                    g.FillRectangle(new SolidBrush(bl), 0, h / 2, w / 2, h / 2);
                    g.FillRectangle(new SolidBrush(br), w / 2, h / 2, w / 2, h / 2);
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    bmp.Save(ms, ImageFormat.Jpeg);
                    return ms.ToArray();
                }
            }
        }

        private static void AssertNear(Color expected, Color actual)
        {
            Assert.True(Math.Abs(expected.R - actual.R) < 24 && Math.Abs(expected.G - actual.G) < 24 && Math.Abs(expected.B - actual.B) < 24,
                        "expected " + expected + " got " + actual);
        }

        [Fact]
        public void Tile_DecodesAReceivedFrameAndPresentsItThroughItsVideoRender()
        {
            Channels_SystemInfo();
            using (Form form = new Form())
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(20, 20);
                form.ClientSize = new Size(80, 60);
                form.Show();
                Application.DoEvents();

                DxDevice device = new DxDevice(form.Handle);
                Assert.Equal(ResultCode.S_OK, device.Reset(form.Handle, 80, 60));
                DxSprite sprite = new DxSprite(device.PtrOutDevice);
                DxLine line = new DxLine(device.PtrOutDevice);
                DxFont font = new DxFont(device.PtrOutDevice, 12, 0, FontWeight.SemiBold, 1, false, CharacterSet.Default,
                                         Precision.Default, FontQuality.Default, PitchAndFamily.Default, "Arial");

                // The screen's common textures, one per COMMON_TEXTURE_INDEX (black background first).
                DxTexture[] common = new DxTexture[Enum.GetValues(typeof(COMMON_TEXTURE_INDEX)).Length];
                for (int i = 0; i < common.Length; i++)
                    common[i] = new DxTexture(device.PtrOutDevice, 1, 1, 1, Usage.None, Format.A8R8G8B8, Pool.Managed);
                DxTexture[] video = new DxTexture[4], iv = new DxTexture[4], meta = new DxTexture[4], figure = new DxTexture[4], ivid = new DxTexture[4];

                Tile tile = new Tile(1, device, sprite, line, font, Format.X8R8G8B8, new DxSound.Device(),
                                     common, ref video, ref iv, ref meta, ref figure, ref ivid);
                XParams param = new XParams();
                param.nScreenMode = SCREEN_MODE.SCREEN_MODE_2D;
                tile.SetXParams(param);
                tile.SetTileRect(new Rectangle(0, 0, 80, 60), new Size(80, 60));
                tile.bVisible = true;
                tile.bOSD = false;
                Guid cam = Guid.NewGuid();
                Assert.True(tile.MediaOpen(STREAM_TYPE.LIVE, Guid.NewGuid(), cam, 0, 7, new SYSTEM_TIME(), false, 0, default(global::CommonLib.Channels.CHANNEL_SUB_TYPE)));

                Color red = Color.FromArgb(200, 0, 0), green = Color.FromArgb(0, 200, 0), blue = Color.FromArgb(0, 0, 200), white = Color.White;
                VideoFrame frame = new VideoFrame();
                frame.m_nCodecType = CODEC_TYPE.JPEG;
                frame.m_nFrameType = FRAME_TYPE.I_FRAME;
                frame.m_nWidth = 64;
                frame.m_nHeight = 48;
                frame.m_tRecTime = new SYSTEM_TIME(2026, 1, 2, 3, 4, 5, 0);
                frame.m_btFrame = MakeJpeg(64, 48, red, green, blue, white);
                MediaObj media = new MediaObj();
                media.m_Uuid = cam;
                media.m_lstFrame.Add(frame);

                Assert.Equal(0, tile.OnMedia(media));
                Assert.True(tile.bConnect);
                tile.DecodeNextVideoFrame_advRen();
                tile.RenderNextVideoFrame_advRen();
                Assert.Equal(frame.m_tRecTime, tile.tRecTime);

                // As the screen sets the scene up: an orthographic projection the size of the back buffer.
                DxMatrix proj = new DxMatrix();
                proj.OrthoLH(device.nWidth, device.nHeight, -100f, 100f);
                DxMatrix identity = new DxMatrix();
                device.SetDeviceProjMatrix(proj.PtrOutMatrix);
                device.SetDeviceViewMatrix(identity.PtrOutMatrix);
                device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, 0xff, 0, 0, 0);
                device.BeginScene();
                tile.Render(true);
                device.EndScene();
                Assert.Equal(ResultCode.OK, device.Present(Rectangle.Empty, Rectangle.Empty));
                Application.DoEvents();

                using (Bitmap screen = new Bitmap(80, 60))
                {
                    using (Graphics g = Graphics.FromImage(screen))
                        g.CopyFromScreen(form.PointToScreen(Point.Empty), Point.Empty, screen.Size);
                    AssertNear(red, screen.GetPixel(20, 15));
                    AssertNear(green, screen.GetPixel(60, 15));
                    AssertNear(blue, screen.GetPixel(20, 45));
                    AssertNear(white, screen.GetPixel(60, 45));
                }

                tile.Dispose();
                device.Dispose();
            }
        }

        [Fact]
        public void AudioRender_DisposedWhilePlaying_StopsItsPlayThreadWithoutWaiting()
        {
            // A tile's speaker: sound is playing when the tile goes away.
            global::CommonLib.Control.TileStatus status = new global::CommonLib.Control.TileStatus();
            status.m_bMediaOpen = true;
            AudioRender render = new AudioRender(status, new DxSound.Device());
            render.bPlaying = true;
            Assert.Equal(0, render.OnAudio(8000, 16, 1, new byte[640]));

            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            render.Dispose();
            Assert.True(watch.ElapsedMilliseconds < 2000, "Dispose took " + watch.ElapsedMilliseconds + " ms");
        }

        internal static void Channels_SystemInfo()
        {
            // The client's settings, as the program loads them before any tile decodes.
            if (global::CommonLib.Channels.DataCenter.GetInstance().SysInfo == null)
                global::CommonLib.Channels.DataCenter.GetInstance().SysInfo = new global::CommonLib.Channels.SystemInfo();
        }
    }
}
