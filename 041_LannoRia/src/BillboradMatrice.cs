/*
 * Groups three DxMatrix values with one float, and owns the matrices: Dispose releases each of the
 * three, while the float needs no release.
 */
namespace LannoRia
{
    using System;

    public class BillboradMatrice : IDisposable
    {
        public DxLibDirect3D.DxMatrix Bill_Scale = new DxLibDirect3D.DxMatrix();
        public DxLibDirect3D.DxMatrix Bill_Angle = new DxLibDirect3D.DxMatrix();
        public DxLibDirect3D.DxMatrix Bill_Camera_Dist = new DxLibDirect3D.DxMatrix();
        public float Bill_Bill_Dist;

        public void Dispose()
        {
            this.Bill_Scale.Dispose();
            this.Bill_Angle.Dispose();
            this.Bill_Camera_Dist.Dispose();
        }
    }
}
