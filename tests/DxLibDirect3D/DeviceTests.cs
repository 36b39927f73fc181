using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DxLibDirect3D;
using Xunit;

namespace Tests.DxLibDirect3D
{
    // The renderer stand-in the tile engine draws through: a texture keeps what is written into it,
    // and the device draws it and presents it onto its window (read back from the X screen).
    public class DeviceTests
    {
        private static readonly int Red = Color.FromArgb(255, 200, 0, 0).ToArgb();
        private static readonly int Green = Color.FromArgb(255, 0, 200, 0).ToArgb();
        private static readonly int Blue = Color.FromArgb(255, 0, 0, 200).ToArgb();
        private static readonly int White = Color.FromArgb(255, 255, 255, 255).ToArgb();

        private static void Write(DxTexture texture, params int[] pixels)
        {
            int pitch;
            IntPtr bits = texture.LockRectangle(0, LockFlags.Discard, out pitch);
            for (int i = 0; i < pixels.Length; i++)
            {
                Marshal.WriteInt32(bits, (i / texture.nWidth) * pitch + (i % texture.nWidth) * 4, pixels[i]);
            }
            texture.UnlockRectangle(0);
        }

        [Fact]
        public void LockedTexture_KeepsWhatWasWritten()
        {
            using (Form form = new Form())
            {
                DxDevice device = new DxDevice(form.Handle);
                DxTexture texture = new DxTexture(device.PtrOutDevice, 2, 2, 1, Usage.D3DUSAGE_DYNAMIC, Format.D3DFMT_A8R8G8B8, Pool.D3DPOOL_DEFAULT);
                Write(texture, Red, Green, Blue, White);

                int pitch;
                IntPtr bits = texture.LockRectangle(0, LockFlags.DISCARD, out pitch);
                Assert.Equal(Red, Marshal.ReadInt32(bits, 0));
                Assert.Equal(Green, Marshal.ReadInt32(bits, 4));
                Assert.Equal(Blue, Marshal.ReadInt32(bits, pitch));
                Assert.Equal(White, Marshal.ReadInt32(bits, pitch + 4));
                texture.UnlockRectangle(0);

                texture.Dispose();
                device.Dispose();
            }
        }

        [Fact]
        public void Device_PresentsATexturedQuadOntoItsWindow()
        {
            using (Form form = new Form())
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(20, 20);
                form.ClientSize = new Size(80, 60);
                form.Show();
                Application.DoEvents();

                DxDevice device = new DxDevice(form.Handle);
                Assert.Equal(ResultCode.S_OK, device.Reset(form.Handle, 80, 60));
                DxTexture texture = new DxTexture(device.PtrOutDevice, 2, 2, 1, Usage.None, Format.X8R8G8B8, Pool.Managed);
                Write(texture, Red, Green, Blue, White);

                // As the tile pass sets it up: an orthographic projection the size of the back
                // buffer, the quad centred on the origin with y upwards, indices 0 1 2 3 2 1.
                DxMatrix proj = new DxMatrix();
                proj.OrthoLH(device.nWidth, device.nHeight, -100f, 100f);
                DxMatrix identity = new DxMatrix();
                device.SetDeviceProjMatrix(proj.PtrOutMatrix);
                device.SetDeviceViewMatrix(identity.PtrOutMatrix);
                device.SetDeviceWorldMatrix(identity.PtrOutMatrix);

                POSITIONEDTEXTURED[] quad = new POSITIONEDTEXTURED[4];
                float[,] corners = { { -40, 30, 0, 0 }, { 40, 30, 1, 0 }, { -40, -30, 0, 1 }, { 40, -30, 1, 1 } };
                for (int i = 0; i < 4; i++)
                {
                    quad[i] = new POSITIONEDTEXTURED { X = corners[i, 0], Y = corners[i, 1], Z = 2, Tu = corners[i, 2], Tv = corners[i, 3] };
                }
                DxVertexBuffer vb = new DxVertexBuffer(4, device.PtrOutDevice, VertexFormat.D3DFVF_XYZ_TEX1);
                vb.SetVertex_PositionedTextured(quad);
                DxIndexBuffer ib = new DxIndexBuffer(6, device.PtrOutDevice);
                ib.SetIndex(new[] { 0, 1, 2, 3, 2, 1 });

                device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, 0xff, 0, 0, 0);
                device.BeginScene();
                device.SetTexture(0, texture.PtrOutTexture);
                device.SetStreamSource(vb.PtrOutVertexBuffer, vb.nVetexTypeSize);
                device.SetFVF(vb.DwD3DFVF);
                device.SetIndices(ib.PtrOutIndexBuffer);
                device.DrawIndexedPrimitive(0, 4, 2);
                device.EndScene();
                Assert.Equal(ResultCode.OK, device.Present(Rectangle.Empty, Rectangle.Empty));
                Application.DoEvents();

                using (Bitmap screen = new Bitmap(80, 60))
                {
                    using (Graphics g = Graphics.FromImage(screen))
                    {
                        g.CopyFromScreen(form.PointToScreen(Point.Empty), Point.Empty, screen.Size);
                    }
                    Assert.Equal(Red, screen.GetPixel(20, 15).ToArgb());
                    Assert.Equal(Green, screen.GetPixel(60, 15).ToArgb());
                    Assert.Equal(Blue, screen.GetPixel(20, 45).ToArgb());
                    Assert.Equal(White, screen.GetPixel(60, 45).ToArgb());
                }

                ib.Dispose();
                vb.Dispose();
                proj.Dispose();
                identity.Dispose();
                texture.Dispose();
                device.Dispose();
            }
        }
    }
}
