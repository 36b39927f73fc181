// Stand-in for the vertex and index buffers of the maker's Direct3D 9 wrapper: they keep the
// vertices and indices set into them, for the device's software drawing. The vertex classes
// themselves (POSITIONEDTEXTURED, ...) are the project's own, in 005_DxInput.
using System;

namespace DxLibDirect3D
{
    /// <summary>One vertex as the device draws it.</summary>
    internal struct Vertex
    {
        internal float X, Y, Z, Tu, Tv;
        internal int Color;
        internal bool HasColor;
    }

    public class DxVertexBuffer : IDisposable
    {
        private IntPtr m_Ptr;
        private readonly VertexFormat m_Format;
        internal Vertex[] Vertices;

        /// <summary>A buffer of colored vertices (position and diffuse colour, FVF 0x42).</summary>
        public DxVertexBuffer(int count, IntPtr device) : this(count, device, (VertexFormat)0x042) { }

        public DxVertexBuffer(int count, IntPtr device, VertexFormat format)
        {
            m_Format = format;
            Vertices = new Vertex[count];
            m_Ptr = Handles.Add(this);
        }

        public IntPtr PtrOutVertexBuffer { get { return m_Ptr; } }

        public uint DwD3DFVF { get { return (uint)m_Format; } }

        /// <summary>Bytes per vertex of the format: position 12, normal 12, colour 4, one texture pair 8.</summary>
        public int nVetexTypeSize
        {
            get
            {
                int f = (int)m_Format;
                return 12 + ((f & 0x10) != 0 ? 12 : 0) + ((f & 0x40) != 0 ? 4 : 0) + ((f & 0x100) != 0 ? 8 : 0);
            }
        }

        public void SetVertex_PositionedTextured(POSITIONEDTEXTURED[] v)
        {
            Vertex[] r = new Vertex[Math.Max(Vertices.Length, v.Length)];
            for (int i = 0; i < v.Length; i++) r[i] = new Vertex { X = v[i].X, Y = v[i].Y, Z = v[i].Z, Tu = v[i].Tu, Tv = v[i].Tv };
            Vertices = r;
        }

        public void SetVertex_PositionedTexturedNormaled(POSITIONEDTEXTUREDNORMALED[] v)
        {
            Vertex[] r = new Vertex[Math.Max(Vertices.Length, v.Length)];
            for (int i = 0; i < v.Length; i++) r[i] = new Vertex { X = v[i].x, Y = v[i].y, Z = v[i].z, Tu = v[i].Tu, Tv = v[i].Tv };
            Vertices = r;
        }

        public void SetVertex_PositionedColored(POSITIONEDCOLORED[] v)
        {
            Vertex[] r = new Vertex[Math.Max(Vertices.Length, v.Length)];
            for (int i = 0; i < v.Length; i++) r[i] = new Vertex { X = v[i].X, Y = v[i].Y, Z = v[i].Z, Color = (int)v[i].color, HasColor = true };
            Vertices = r;
        }

        public void Dispose()
        {
            Handles.Remove(ref m_Ptr);
        }
    }

    public class DxIndexBuffer : IDisposable
    {
        private IntPtr m_Ptr;
        internal int[] Indices;

        public DxIndexBuffer(int count, IntPtr device)
        {
            Indices = new int[count];
            m_Ptr = Handles.Add(this);
        }

        public IntPtr PtrOutIndexBuffer { get { return m_Ptr; } }

        public void SetIndex(int[] indices)
        {
            Indices = (int[])indices.Clone();
        }

        public void Dispose()
        {
            Handles.Remove(ref m_Ptr);
        }
    }
}
