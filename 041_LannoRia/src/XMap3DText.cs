/*
 * Draws a string as a 3D text mesh with darker shifted copies around it, inside a Direct3D scene.
 * The constructor builds an Arial mesh and two materials, and the Text setter rebuilds the mesh
 * whenever the string changes. Each Render call first derives five world matrices from the
 * caller's object transform and billboard rotation. It draws the mesh once with the light material
 * at the unshifted matrix, then EdgeRender draws it four more times with the darker material at
 * small offsets. Dispose releases the mesh, the matrices and the materials.
 */
namespace LannoRia
{
    using DxLibDirect3D;
    using System;
    using System.Drawing;

    internal class XMap3DText : IDisposable
    {
        private const int FontSize = 5;
        /// <summary>
        /// The device is borrowed from the caller, and Dispose does not release it.
        /// </summary>
        private DxDevice device;
        private DxMesh mesh3DText;
        private Font currentFont;
        private string m_Text;
        private string fontName = "Arial";
        private DxMaterial textMaterial = null;
        private DxMaterial EdgetextMaterial = null;
        /// <summary>
        /// World places the face of the text, while World1 to World4 hold the four shifted edge
        /// copies. All five are rewritten by SetMatrice on every Render.
        /// </summary>
        private DxMatrix World = new DxMatrix();
        private DxMatrix World1 = new DxMatrix();
        private DxMatrix World2 = new DxMatrix();
        private DxMatrix World3 = new DxMatrix();
        private DxMatrix World4 = new DxMatrix();

        public XMap3DText(DxDevice RE_device)
        {
            this.device = RE_device;
            // The mesh of the initial "Test" is built here, so Render draws it until Text is set
            // to another value.
            this.m_Text = "Test";
            this.currentFont = new Font(this.fontName, 5f);
            this.mesh3DText = new DxMesh(this.device.PtrOutDevice, this.fontName, 5, this.m_Text, 1f, 0.1f);
            this.textMaterial = new DxMaterial();
            // The face material uses 255 in every channel. The edge material below uses 81 in its
            // color channels, so the four edge copies draw darker than the face.
            this.textMaterial.SetAmbientColor(255f, 255f, 255f, 255f);
            this.textMaterial.SetDiffuseColor(255f, 255f, 255f, 255f);
            this.EdgetextMaterial = new DxMaterial();
            this.EdgetextMaterial.SetAmbientColor(81f, 81f, 81f, 255f);
            this.EdgetextMaterial.SetDiffuseColor(81f, 81f, 81f, 255f);
        }

        public void Dispose()
        {
            if (this.mesh3DText != null)
            {
                this.mesh3DText.Dispose();
            }
            this.World.Dispose();
            this.World1.Dispose();
            this.World2.Dispose();
            this.World3.Dispose();
            this.World4.Dispose();
            if (this.textMaterial != null)
            {
                this.textMaterial.Dispose();
            }
            if (this.EdgetextMaterial != null)
            {
                this.EdgetextMaterial.Dispose();
            }
        }

        /// <summary>
        /// Relies on World1 to World4 from the latest SetMatrice call, so calling it alone redraws
        /// the edge at the previous placement. It changes the device's material and world matrix
        /// and leaves World4 set when it returns.
        /// </summary>
        public void EdgeRender()
        {
            this.device.SetMaterial(this.EdgetextMaterial.PtrOutMaterial);
            this.device.SetDeviceWorldMatrix(this.World1.PtrOutMatrix);
            this.mesh3DText.DrawSubset(0);
            this.device.SetDeviceWorldMatrix(this.World2.PtrOutMatrix);
            this.mesh3DText.DrawSubset(0);
            this.device.SetDeviceWorldMatrix(this.World3.PtrOutMatrix);
            this.mesh3DText.DrawSubset(0);
            this.device.SetDeviceWorldMatrix(this.World4.PtrOutMatrix);
            this.mesh3DText.DrawSubset(0);
        }

        /// <summary>
        /// Draws the mesh of the current text, "Test" until Text is set to another value.
        /// </summary>
        public void Render(DxMatrix ObjectWorld, BillboradMatrice BillMat)
        {
            this.SetMatrice(ObjectWorld, BillMat);
            // SetMatrice has already left World on the device, so this draw of the face uses the
            // unshifted matrix. The edge copies follow it.
            this.device.SetMaterial(this.textMaterial.PtrOutMaterial);
            this.mesh3DText.DrawSubset(0);
            this.EdgeRender();
        }

        private void SetMatrice(DxMatrix ObjectWorld, BillboradMatrice BillMat)
        {
            // The five fields each receive their own copy of the caller's ObjectWorld, so the
            // Multiply calls below leave the caller's matrix untouched.
            DxMatrix identity = new DxMatrix();
            identity.Scaling(1f, 1f, 1f);
            this.World.Multiply(ObjectWorld.PtrOutMatrix, identity.PtrOutMatrix);
            this.World1.Multiply(ObjectWorld.PtrOutMatrix, identity.PtrOutMatrix);
            this.World2.Multiply(ObjectWorld.PtrOutMatrix, identity.PtrOutMatrix);
            this.World3.Multiply(ObjectWorld.PtrOutMatrix, identity.PtrOutMatrix);
            this.World4.Multiply(ObjectWorld.PtrOutMatrix, identity.PtrOutMatrix);
            identity.Dispose();
            // Each stage passes the new factor as the first operand and the accumulated matrix as
            // the second. This composes Bill_Angle, then the fivefold scale, then the per-copy
            // offset in front of ObjectWorld, in that order.
            this.World.Multiply(BillMat.Bill_Angle.PtrOutMatrix, this.World.PtrOutMatrix);
            this.World1.Multiply(BillMat.Bill_Angle.PtrOutMatrix, this.World1.PtrOutMatrix);
            this.World2.Multiply(BillMat.Bill_Angle.PtrOutMatrix, this.World2.PtrOutMatrix);
            this.World3.Multiply(BillMat.Bill_Angle.PtrOutMatrix, this.World3.PtrOutMatrix);
            this.World4.Multiply(BillMat.Bill_Angle.PtrOutMatrix, this.World4.PtrOutMatrix);
            DxMatrix matScale = new DxMatrix();
            matScale.Scaling(5f, 5f, 5f);
            this.World.Multiply(matScale.PtrOutMatrix, this.World.PtrOutMatrix);
            this.World1.Multiply(matScale.PtrOutMatrix, this.World1.PtrOutMatrix);
            this.World2.Multiply(matScale.PtrOutMatrix, this.World2.PtrOutMatrix);
            this.World3.Multiply(matScale.PtrOutMatrix, this.World3.PtrOutMatrix);
            this.World4.Multiply(matScale.PtrOutMatrix, this.World4.PtrOutMatrix);
            DxMatrix matOffset = new DxMatrix();
            // The four edge copies are shifted by 0.05 along -y, +y, +x and -x, each with the same
            // 0.05 along z. World gets no offset.
            matOffset.Translation(0f, -0.05f, 0.05f);
            this.World1.Multiply(matOffset.PtrOutMatrix, this.World1.PtrOutMatrix);
            matOffset.Translation(0f, 0.05f, 0.05f);
            this.World2.Multiply(matOffset.PtrOutMatrix, this.World2.PtrOutMatrix);
            matOffset.Translation(0.05f, 0f, 0.05f);
            this.World3.Multiply(matOffset.PtrOutMatrix, this.World3.PtrOutMatrix);
            matOffset.Translation(-0.05f, 0f, 0.05f);
            this.World4.Multiply(matOffset.PtrOutMatrix, this.World4.PtrOutMatrix);
            // Leaves World active on the device for Render's face draw. The three temporary
            // matrices are disposed here on every call.
            this.device.SetDeviceWorldMatrix(this.World.PtrOutMatrix);
            matScale.Dispose();
            matOffset.Dispose();
        }

        public string Text
        {
            set
            {
                // Only a changed string rebuilds the mesh, and the old mesh is disposed before the
                // new one replaces it. Setting the same text again does nothing.
                if (this.m_Text != value)
                {
                    this.m_Text = value;
                    if (this.mesh3DText != null)
                    {
                        this.mesh3DText.Dispose();
                    }
                    this.mesh3DText = new DxMesh(this.device.PtrOutDevice, this.fontName, 5, this.m_Text, 1f, 0.1f);
                }
            }
        }
    }
}
