// Stand-in for the maker's Direct3D 9 wrapper: materials, lights, meshes and the Direct3D object.
// Lighting is not computed by the stand-in device, so materials and lights only keep their
// values. Meshes (.X files, 3D text) are not loaded: a mesh has no subsets, draws nothing and is
// never hit.
using System;

namespace DxLibDirect3D
{
    public class DxMaterial : IDisposable
    {
        private IntPtr m_Ptr;
        internal float[] Diffuse = new float[4], Ambient = new float[4], Specular = new float[4];

        public DxMaterial()
        {
            m_Ptr = Handles.Add(this);
        }

        public IntPtr PtrOutMaterial { get { return m_Ptr; } }

        public void SetDiffuseColor(float a, float r, float g, float b) { Diffuse = new[] { a, r, g, b }; }
        public void SetAmbientColor(float a, float r, float g, float b) { Ambient = new[] { a, r, g, b }; }
        public void SetSpecularColor(float a, float r, float g, float b) { Specular = new[] { a, r, g, b }; }

        public void Dispose()
        {
            Handles.Remove(ref m_Ptr);
        }
    }

    public class DxLight : IDisposable
    {
        private IntPtr m_Ptr;
        internal LightType Type;
        internal float[] Diffuse = new float[4], Ambient = new float[4], Specular = new float[4], Direction = new float[3];

        public DxLight()
        {
            m_Ptr = Handles.Add(this);
        }

        public IntPtr PtrOutLight { get { return m_Ptr; } }
        public float Range { get; set; }

        public void SetType(LightType type) { Type = type; }
        public void SetDiffuse(float r, float g, float b, float a) { Diffuse = new[] { r, g, b, a }; }
        public void SetAmbient(float r, float g, float b, float a) { Ambient = new[] { r, g, b, a }; }
        public void SetSpecular(float r, float g, float b, float a) { Specular = new[] { r, g, b, a }; }
        public void SetDirection(IntPtr vector) { Direction = DxVector3.Of(vector); }

        public void Dispose()
        {
            Handles.Remove(ref m_Ptr);
        }
    }

    /// <summary>D3DX's intersection result: the distance along the ray to the hit.</summary>
    public struct DXINTERSECTINFORMATION
    {
        public float Dist;
    }

    public class DxMesh : IDisposable
    {
        /// <summary>A mesh from an .X file.</summary>
        public DxMesh(IntPtr device, string file, MeshFlags flags)
        {
        }

        /// <summary>A 3D text mesh.</summary>
        public DxMesh(IntPtr device, string fontName, int size, string text, float deviation, float extrusion)
        {
        }

        public int nMaterialNum { get { return 0; } }
        public int nTextureNum { get { return 0; } }

        public string GetTextureNameString(int index)
        {
            throw new ArgumentOutOfRangeException("index");
        }

        public void DrawSubset(int subset)
        {
        }

        public bool Intersect(IntPtr rayPos, IntPtr rayDir, ref DXINTERSECTINFORMATION info)
        {
            return false;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>The Direct3D object; its capability check reports the software device as able.</summary>
    public class DxDirect3D9 : IDisposable
    {
        public int CheckDeviceCap()
        {
            return 1;
        }

        public void Dispose()
        {
        }
    }
}
