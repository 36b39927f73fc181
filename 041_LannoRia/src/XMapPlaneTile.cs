/*
 * Draws one textured square tile of a map plane through the DxLibDirect3D wrapper. The constructor
 * builds a four-vertex, six-index quad and a pixel buffer sized to the tile's image. SetImageLoad
 * works out which square cut of a source image belongs to this tile from its row and column.
 * SetImage copies that cut's pixels into the buffer and flags it, and the next Render uploads it
 * through SetTexture before drawing. Until the first upload succeeds, Render uses the parent's
 * no-image texture. Restore rebuilds the device resources on a new device and re-uploads the
 * pixels it kept.
 */
namespace LannoRia
{
    using System;
    using System.Runtime.InteropServices;

    internal class XMapPlaneTile
    {
        /// <summary>
        /// Pixel edge of a background tile texture; nTileImageSize picks between this and
        /// FRONT_IMAGE_SIZE by tile type.
        /// </summary>
        private const int BACK_IMAGE_SIZE = 100;
        /// <summary>
        /// Pixel edge of a front-map tile texture, also used in SetImageLoad and SetTexture as the
        /// per-tile cut size that needs no rescaling.
        /// </summary>
        private const int FRONT_IMAGE_SIZE = 500;
        public TILE_TYPE m_nTileType;
        private DxLibDirect3D.DxDevice m_Device = null;
        private XMapPlane m_Parent = null;
        private DxLibDirect3D.DxVertexBuffer m_VertexBuffer = null;
        public DxLibDirect3D.POSITIONEDTEXTUREDNORMALED[] m_verts = null;
        private DxLibDirect3D.DxIndexBuffer m_Plane_buffer = null;
        public int[] m_Plane_index = null;
        /// <summary>
        /// Pixel buffer of nTileImageSize squared times 4 bytes (A8R8G8B8), e.g. 500 × 500 × 4 =
        /// 1,000,000 bytes for a front-map tile; it is locked both while SetImage fills it and
        /// while it is uploaded, so the two never interleave.
        /// </summary>
        public byte[] m_btArray;
        private DxLibDirect3D.DxTexture m_Maptexture = null;
        private bool m_bImageLoad;
        /// <summary>
        /// Stays true until a texture upload succeeds; while true, Render binds the parent's
        /// no-image texture instead of m_Maptexture.
        /// </summary>
        private bool m_bNoImage = true;
        /// <summary>
        /// Set by SetImage and cleared by SetTexture, so each new image is uploaded once, on the
        /// next Render.
        /// </summary>
        private bool m_bTextureLoad;
        /// <summary>
        /// World-space size of the quad; OnCreateVertexBuffer spans x from 0 to this width and z
        /// from 0 down to minus this height.
        /// </summary>
        private float m_TileWidth = 30f;
        private float m_TileHeight = 30f;
        private int m_nTileRow;
        private int m_nTileCol;
        /// <summary>
        /// Square cut computed by SetImageLoad, in source-image pixels; X and Y can be negative for
        /// edge tiles when the image is centred.
        /// </summary>
        private int m_nDestImageSize;
        private int m_nDestImageX;
        private int m_nDestImageY;
        private int m_nLoadedImageSize;
        private int m_nLoadedImageX;
        private int m_nLoadedImageY;
        /// <summary>
        /// True when the source image fits within FRONT_IMAGE_SIZE per tile on both axes;
        /// SetTexture rescales front-map tiles only when this is false.
        /// </summary>
        private bool m_bSamllImage;
        /// <summary>
        /// Total tiles in the grid; its truncated square root is used as the tiles per side.
        /// </summary>
        private int m_nTileCount;
        private float m_fPosX;
        private float m_fPosY;
        private float m_fPosZ;
        private float m_fScale = 1f;
        /// <summary>
        /// Rebuilt on every Render from the type offset, m_matPosition and m_matScale.
        /// </summary>
        private DxLibDirect3D.DxMatrix m_matWorld = new DxLibDirect3D.DxMatrix();
        private DxLibDirect3D.DxMatrix m_matPosition = new DxLibDirect3D.DxMatrix();
        private DxLibDirect3D.DxMatrix m_matScale = new DxLibDirect3D.DxMatrix();

        public enum TILE_TYPE
        {
            NONE,
            BACKGROUND,
            FRONTMAP
        }

        /// <summary>
        /// The device must be stored before OnCreateBuffer runs, and the tile type before the pixel
        /// buffer is sized, because nTileImageSize depends on it.
        /// </summary>
        public XMapPlaneTile(DxLibDirect3D.DxDevice send_device, XMapPlane send_Parent, TILE_TYPE TileType, int TileCount)
        {
            this.m_Device = send_device;
            this.m_Parent = send_Parent;
            this.m_nTileType = TileType;
            this.m_nTileCount = TileCount;
            this.OnCreateBuffer();
            this.m_btArray = new byte[(this.nTileImageSize * this.nTileImageSize) * 4];
        }

        /// <summary>
        /// Restore calls this again after disposing the old buffers, so it must create fresh
        /// buffers on whatever m_Device currently holds; the fill methods ignore their sender and
        /// arguments, hence the nulls.
        /// </summary>
        private void OnCreateBuffer()
        {
            this.m_verts = new DxLibDirect3D.POSITIONEDTEXTUREDNORMALED[4];
            for (int i = 0; i < 4; i++)
            {
                this.m_verts[i] = new DxLibDirect3D.POSITIONEDTEXTUREDNORMALED();
            }
            this.m_VertexBuffer = new DxLibDirect3D.DxVertexBuffer(this.m_verts.Length, this.m_Device.PtrOutDevice, DxLibDirect3D.VertexFormat.PositionedTexturedNormaled);
            this.OnCreateVertexBuffer(this.m_VertexBuffer, null);
            this.m_Plane_index = new int[6];
            this.m_Plane_buffer = new DxLibDirect3D.DxIndexBuffer(this.m_Plane_index.Length, this.m_Device.PtrOutDevice);
            this.OnCreateIndexBuffer(this.m_Plane_buffer, null);
        }

        /// <summary>
        /// Lays the quad flat in the XZ plane at y = 0, extending along +x and −z from the origin,
        /// so the translation in m_matPosition places its corner; texture coordinates map the full
        /// image, (0,0) at the origin corner and (1,1) at (width, 0, −height).
        /// </summary>
        public void OnCreateVertexBuffer(object sender, EventArgs e)
        {
            lock (this)
            {
                this.m_verts[0].x = 0f;
                this.m_verts[0].y = 0f;
                this.m_verts[0].z = 0f;
                this.m_verts[1].x = this.m_TileWidth;
                this.m_verts[1].y = 0f;
                this.m_verts[1].z = 0f;
                this.m_verts[2].x = 0f;
                this.m_verts[2].y = 0f;
                this.m_verts[2].z = -this.m_TileHeight;
                this.m_verts[3].x = this.m_TileWidth;
                this.m_verts[3].y = 0f;
                this.m_verts[3].z = -this.m_TileHeight;
                this.m_verts[0].nx = 0f;
                this.m_verts[0].ny = 0f;
                this.m_verts[0].nz = 0f;
                this.m_verts[1].nx = this.m_TileWidth;
                this.m_verts[1].ny = 0f;
                this.m_verts[1].nz = 0f;
                this.m_verts[2].nx = 0f;
                this.m_verts[2].ny = 0f;
                this.m_verts[2].nz = -this.m_TileHeight;
                this.m_verts[3].nx = this.m_TileWidth;
                this.m_verts[3].ny = 0f;
                this.m_verts[3].nz = -this.m_TileHeight;
                this.m_verts[0].Tu = 0f;
                this.m_verts[0].Tv = 0f;
                this.m_verts[1].Tu = 1f;
                this.m_verts[1].Tv = 0f;
                this.m_verts[2].Tu = 0f;
                this.m_verts[2].Tv = 1f;
                this.m_verts[3].Tu = 1f;
                this.m_verts[3].Tv = 1f;
                this.m_VertexBuffer.SetVertex_PositionedTexturedNormaled(this.m_verts);
            }
        }

        /// <summary>
        /// Two triangles, (0,1,2) and (3,2,1), share the diagonal from vertex 1 to vertex 2 and
        /// together cover the quad.
        /// </summary>
        public void OnCreateIndexBuffer(object sender, EventArgs e)
        {
            this.m_Plane_index[0] = 0;
            this.m_Plane_index[1] = 1;
            this.m_Plane_index[2] = 2;
            this.m_Plane_index[3] = 3;
            this.m_Plane_index[4] = 2;
            this.m_Plane_index[5] = 1;
            this.m_Plane_buffer.SetIndex(this.m_Plane_index);
        }

        public void Render()
        {
            // Runs first so a pending image is uploaded, and the position and scale updated,
            // before this frame's texture and world matrix are chosen.
            this.SetTexture();
            if (this.m_bNoImage)
            {
                lock (this.m_Parent.m_NoImageTexture)
                {
                    this.m_Device.SetTexture(0, this.m_Parent.m_NoImageTexture.PtrOutTexture);
                }
            }
            else
            {
                // After Dispose the texture field is null, so drawing is skipped rather than
                // binding a released texture.
                if (this.m_Maptexture == null)
                {
                    return;
                }
                lock (this.m_Maptexture)
                {
                    this.m_Device.SetTexture(0, this.m_Maptexture.PtrOutTexture);
                }
            }
            // Background tiles sit 0.1 units below y = 0, so front-map tiles on the same spot are
            // drawn over them.
            if (this.m_nTileType == TILE_TYPE.BACKGROUND)
            {
                this.m_matWorld.Translation(0f, -0.1f, 0f);
            }
            else
            {
                this.m_matWorld.Translation(0f, 0f, 0f);
            }
            // The type offset is combined with the position matrix and then the scale matrix into
            // m_matWorld, which is rebuilt from scratch each frame by the Translation calls above.
            this.m_matWorld.Multiply(this.m_matPosition.PtrOutMatrix, this.m_matWorld.PtrOutMatrix);
            this.m_matWorld.Multiply(this.m_matScale.PtrOutMatrix, this.m_matWorld.PtrOutMatrix);
            this.m_Device.SetDeviceWorldMatrix(this.m_matWorld.PtrOutMatrix);
            this.m_Device.SetRenderState(DxLibDirect3D.RenderStateType.FillMode, 3);
            this.m_Device.SetStreamSource(this.m_VertexBuffer.PtrOutVertexBuffer, this.m_VertexBuffer.nVetexTypeSize);
            this.m_Device.SetFVF(this.m_VertexBuffer.DwD3DFVF);
            this.m_Device.SetIndices(this.m_Plane_buffer.PtrOutIndexBuffer);
            // The counts match the four vertices and two triangles built in OnCreateBuffer.
            this.m_Device.DrawIndexedPrimitive(0u, 4u, 2u);
        }

        /// <summary>
        /// Keeps the unscaled position so SetScaleposition can later rebuild the translation for a
        /// new scale.
        /// </summary>
        public void SetPosition(float X, float Y, float Z)
        {
            this.m_fPosX = X;
            this.m_fPosY = Y;
            this.m_fPosZ = Z;
            this.m_matPosition.Translation(X, Y, Z);
        }

        public void SetScale(float fScale)
        {
            this.m_fScale = fScale;
            this.m_matScale.Scaling(this.m_fScale, this.m_fScale, this.m_fScale);
        }

        /// <summary>
        /// Call after SetScale, since it reads m_fScale: it scales the stored position so scaled
        /// tiles stay edge to edge, e.g. position (30, 0, −30) with scale 0.5 gives translation
        /// (15, 0, −15).
        /// </summary>
        public void SetScaleposition()
        {
            this.m_matPosition.Translation((this.m_fPosX * this.m_fScale), (this.m_fPosY * this.m_fScale), (this.m_fPosZ * this.m_fScale));
        }

        /// <summary>
        /// Example: 4 tiles gives 2 per side; a 1200 × 800 image at map scale 1 gives cuts of 600 ×
        /// 400, so nCutSize = 600. The offsets become 0 and (1200 − 800) / 2 = 200, and for column
        /// 1, row 0 the cut starts at (600, −200). The image is not small, because 1200 &gt; 1000,
        /// and the method returns true because 600 is at least FRONT_IMAGE_SIZE.
        /// </summary>
        public bool SetImageLoad(int nTileCnt, float nMapScale, int nImgWidth, int nImgHeight)
        {
            // A truncating square root, so a count of 5 gives 2 per side.
            int nTilesPerSide = (int)Math.Sqrt((double)nTileCnt);
            if ((nImgWidth <= (FRONT_IMAGE_SIZE * nTilesPerSide)) && (nImgHeight <= (FRONT_IMAGE_SIZE * nTilesPerSide)))
            {
                this.m_bSamllImage = true;
            }
            else
            {
                this.m_bSamllImage = false;
            }
            int nCutWidth = (int)(((float)nImgWidth / (float)nTilesPerSide) / nMapScale);
            int nCutHeight = (int)(((float)nImgHeight / (float)nTilesPerSide) / nMapScale);
            // Taking the larger side makes the square grid of cuts cover the whole image; the
            // offsets then centre the image in that grid.
            int nCutSize = (nCutWidth > nCutHeight) ? nCutWidth : nCutHeight;
            int nOffsetX = ((nCutSize * nTilesPerSide) - nImgWidth) / 2;
            int nOffsetY = ((nCutSize * nTilesPerSide) - nImgHeight) / 2;
            int nCutX = (nCutSize * this.nTileCol) - nOffsetX;
            int nCutY = (nCutSize * this.nTileRow) - nOffsetY;
            this.m_nDestImageSize = nCutSize;
            this.m_nDestImageX = nCutX;
            this.m_nDestImageY = nCutY;
            // Together the two tests reject any cut smaller than FRONT_IMAGE_SIZE, whatever the
            // tile type.
            if ((this.m_nDestImageSize < BACK_IMAGE_SIZE) || (this.m_nDestImageSize < FRONT_IMAGE_SIZE))
            {
                this.m_bImageLoad = false;
                return this.m_bImageLoad;
            }
            this.m_bImageLoad = true;
            return this.m_bImageLoad;
        }

        /// <summary>
        /// Copies exactly m_btArray.Length bytes, so btSource must be at least that long or
        /// Array.Copy throws. The loaded X and Y are taken from the last SetImageLoad result, and
        /// the pending-load flag read through bImageLoad is cleared.
        /// </summary>
        public void SetImage(byte[] btSource, int nDestImageSize, int nDestImgaeX, int nDestImageY)
        {
            this.m_bImageLoad = false;
            lock (this.m_btArray)
            {
                Array.Copy(btSource, this.m_btArray, this.m_btArray.Length);
            }
            this.m_nLoadedImageSize = nDestImageSize;
            this.m_nLoadedImageX = this.m_nDestImageX;
            this.m_nLoadedImageY = this.m_nDestImageY;
            this.m_bTextureLoad = true;
        }

        /// <summary>
        /// The texture is created lazily on the first upload, and level 0 is locked with Discard.
        /// The copy goes row by row because the pitch returned by the lock can be wider than the
        /// width times 4 bytes.
        /// </summary>
        private void SetTexture()
        {
            if (this.m_bTextureLoad)
            {
                if (this.m_Maptexture == null)
                {
                    this.m_Maptexture = new DxLibDirect3D.DxTexture(this.m_Device.PtrOutDevice, this.nTileImageSize, this.nTileImageSize, 1, DxLibDirect3D.Usage.None, DxLibDirect3D.Format.A8R8G8B8, DxLibDirect3D.Pool.Managed);
                }
                int nPitch;
                IntPtr destination = IntPtr.Zero;
                destination = this.m_Maptexture.LockRectangle(0, DxLibDirect3D.LockFlags.Discard, out nPitch);
                // If the lock yields no pitch or no pointer, nothing is uploaded and m_bNoImage
                // keeps its value, yet m_bTextureLoad is still cleared below, so the upload is not
                // retried until SetImage is called again.
                if ((nPitch != 0) && (destination != IntPtr.Zero))
                {
                    lock (this.m_btArray)
                    {
                        // Copies row by row, stepping the destination by the returned pitch.
                        for (int nRow = 0; nRow < this.nTileImageSize; nRow++)
                            Marshal.Copy(this.m_btArray, nRow * this.nTileImageSize * 4, new IntPtr(destination.ToInt64() + (long)nRow * nPitch), this.nTileImageSize * 4);
                        this.m_bNoImage = false;
                    }
                    this.m_Maptexture.UnlockRectangle(0);
                }
                // The tile grid is centred on the origin: with 4 tiles (2 per side), column 0 and
                // row 0 give x = 30 × (0 − 1) = −30 and z = 30 × (1 − 0) = 30.
                int nTilesPerSide = (int)Math.Sqrt((double)this.m_nTileCount);
                // Front-map tiles whose cut is larger than FRONT_IMAGE_SIZE are placed at scale 1.
                // Background tiles and small-image front tiles keep their current position and
                // scale.
                if ((this.m_nTileType == TILE_TYPE.FRONTMAP) && (this.nDestImageSize > FRONT_IMAGE_SIZE))
                {
                    this.SetPosition(this.TileWidth * (this.nTileCol - (nTilesPerSide / 2)), 0f, this.TileHeight * ((nTilesPerSide / 2) - this.nTileRow));
                    this.SetScale(1f);
                    this.SetScaleposition();
                }
                else if (!this.bSamllImage && (this.m_nTileType == TILE_TYPE.FRONTMAP))
                {
                    this.SetPosition(this.TileWidth * (this.nTileCol - (nTilesPerSide / 2)), 0f, this.TileHeight * ((nTilesPerSide / 2) - this.nTileRow));
                    // A cut of 400 pixels gives scale 1.25, and a cut of exactly 500 falls here
                    // with scale 1, since the branch above needs more than 500.
                    float fCutScale = 500f / ((float)this.m_nDestImageSize);
                    this.SetScale(fCutScale);
                    this.SetScaleposition();
                }
            }
            this.m_bTextureLoad = false;
        }

        /// <summary>
        /// Each resource is released and its field set to null, so a second Dispose skips it. The
        /// pixel buffer is shrunk to one byte instead of nulled, so later code that locks on it
        /// does not get a null reference.
        /// </summary>
        public void Dispose()
        {
            if (this.m_Maptexture != null)
            {
                lock (this.m_Maptexture)
                {
                    this.m_Maptexture.Dispose();
                    this.m_Maptexture = null;
                }
            }
            if (this.m_VertexBuffer != null)
            {
                lock (this.m_VertexBuffer)
                {
                    this.m_VertexBuffer.Dispose();
                    this.m_VertexBuffer = null;
                }
            }
            if (this.m_Plane_buffer != null)
            {
                lock (this.m_Plane_buffer)
                {
                    this.m_Plane_buffer.Dispose();
                    this.m_Plane_buffer = null;
                }
            }
            if (this.m_matWorld != null)
            {
                lock (this.m_matWorld)
                {
                    this.m_matWorld.Dispose();
                    this.m_matWorld = null;
                }
            }
            if (this.m_matPosition != null)
            {
                lock (this.m_matPosition)
                {
                    this.m_matPosition.Dispose();
                    this.m_matPosition = null;
                }
            }
            if (this.m_matScale != null)
            {
                lock (this.m_matScale)
                {
                    this.m_matScale.Dispose();
                    this.m_matScale = null;
                }
            }
            if (this.m_btArray != null)
            {
                lock (this.m_btArray)
                {
                    Array.Resize<byte>(ref this.m_btArray, 1);
                }
            }
        }

        /// <summary>
        /// Only the device-bound objects are disposed and recreated: vertex and index buffers and
        /// the texture. The matrices, position, scale and pixel buffer are kept, and the kept
        /// pixels are uploaded again so the tile shows its last image without a new SetImage.
        /// Unlike SetTexture, this leaves m_bNoImage unchanged.
        /// </summary>
        public void Restore(ref DxLibDirect3D.DxDevice ReDevice)
        {
            if (this.m_Maptexture != null)
            {
                lock (this.m_Maptexture)
                {
                    this.m_Maptexture.Dispose();
                    this.m_Maptexture = null;
                }
            }
            if (this.m_VertexBuffer != null)
            {
                lock (this.m_VertexBuffer)
                {
                    this.m_VertexBuffer.Dispose();
                    this.m_VertexBuffer = null;
                }
            }
            if (this.m_Plane_buffer != null)
            {
                lock (this.m_Plane_buffer)
                {
                    this.m_Plane_buffer.Dispose();
                    this.m_Plane_buffer = null;
                }
            }
            this.m_Device = ReDevice;
            this.OnCreateBuffer();
            if (this.m_Maptexture == null)
            {
                this.m_Maptexture = new DxLibDirect3D.DxTexture(this.m_Device.PtrOutDevice, this.nTileImageSize, this.nTileImageSize, 1, DxLibDirect3D.Usage.None, DxLibDirect3D.Format.A8R8G8B8, DxLibDirect3D.Pool.Managed);
            }
            int nPitch;
            IntPtr destination = IntPtr.Zero;
            destination = this.m_Maptexture.LockRectangle(0, DxLibDirect3D.LockFlags.Discard, out nPitch);
            if ((nPitch != 0) && (destination != IntPtr.Zero))
            {
                lock (this.m_btArray)
                {
                    for (int nRow = 0; nRow < this.nTileImageSize; nRow++)
                        Marshal.Copy(this.m_btArray, nRow * this.nTileImageSize * 4, new IntPtr(destination.ToInt64() + (long)nRow * nPitch), this.nTileImageSize * 4);
                }
                this.m_Maptexture.UnlockRectangle(0);
            }
        }

        public float PosX
        {
            get
            {
                return this.m_fPosX;
            }
        }
        public float PosY
        {
            get
            {
                return this.m_fPosY;
            }
        }
        public float PosZ
        {
            get
            {
                return this.m_fPosZ;
            }
        }
        public float fScale
        {
            get
            {
                return this.m_fScale;
            }
        }
        public float TileWidth
        {
            get
            {
                return this.m_TileWidth;
            }
        }
        public float TileHeight
        {
            get
            {
                return this.m_TileHeight;
            }
        }
        public bool bImageLoad
        {
            get
            {
                return this.m_bImageLoad;
            }
        }
        public int nTileRow
        {
            get
            {
                return this.m_nTileRow;
            }
            set
            {
                this.m_nTileRow = value;
            }
        }
        public int nTileCol
        {
            get
            {
                return this.m_nTileCol;
            }
            set
            {
                this.m_nTileCol = value;
            }
        }
        public int nDestImageSize
        {
            get
            {
                return this.m_nDestImageSize;
            }
        }
        public int nDestImageX
        {
            get
            {
                return this.m_nDestImageX;
            }
        }
        public int nDestImageY
        {
            get
            {
                return this.m_nDestImageY;
            }
        }
        public int nLoadedImageSize
        {
            get
            {
                return this.m_nLoadedImageSize;
            }
            set
            {
                this.m_nLoadedImageSize = value;
            }
        }
        public int nLoadedImageX
        {
            get
            {
                return this.m_nLoadedImageX;
            }
        }
        public int nLoadedImageY
        {
            get
            {
                return this.m_nLoadedImageY;
            }
        }
        public bool bSamllImage
        {
            get
            {
                return this.m_bSamllImage;
            }
        }
        /// <summary>
        /// A tile of type NONE falls back to the background size.
        /// </summary>
        public int nTileImageSize
        {
            get
            {
                if (this.m_nTileType == TILE_TYPE.BACKGROUND)
                {
                    return BACK_IMAGE_SIZE;
                }
                if (this.m_nTileType == TILE_TYPE.FRONTMAP)
                {
                    return FRONT_IMAGE_SIZE;
                }
                return BACK_IMAGE_SIZE;
            }
        }
    }
}
