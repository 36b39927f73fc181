/*
 * Renders one map layout in Direct3D, either as a tiled raster image or as a textured mesh, and
 * draws camera, sensor, relay, link, text and GPS icons, wall segments and 2D overlays on top of
 * it. A separate thread (Thread_ImageLoader) repeatedly chooses one background or front tile that
 * needs pixels, reads that region of the tiled TIFF through TiffLoader and passes the pixels to
 * the tile. Meanwhile Render draws the tiles and calls SetMapPlaneTilePosition to recycle front
 * tiles around the view centre. The tile collections serve as lock objects shared by these paths,
 * and m_lockTifFileObj keeps loader reads apart from any replacement of the TIFF file. The Load_*
 * methods set m_strSaveFilePath, which the Save_* and Delete_* methods rely on, and
 * RestoreMapPlane rebuilds every device-bound resource after a device change.
 */
using DxLibDirect3D;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace LannoRia
{
    /// <summary>
    /// Dispose stops the loader thread before it releases the TIFF loader and the Direct3D
    /// resources. RestoreMapPlane is the separate path for a device change: it keeps the map data
    /// and recreates only the device objects.
    /// </summary>
    public class XMapPlane : System.IDisposable
    {
        /// <summary>
        /// Number of tiles in each tile set. The code takes its square root, so the grid is 6 by 6,
        /// and the value must remain a perfect square for rows times columns to equal it.
        /// </summary>
        private const int TILE_COUNT = 36;
        private const int FRONT_IMAGE_SIZE = 500;

        /// <summary>
        /// Owning view. It supplies meshes, textures, configuration lookups and the conversion
        /// between screen and ground points, plus the flags this class checks every frame (setup
        /// mode, map type, disposing).
        /// </summary>
        public MapTile m_Parent;
        /// <summary>
        /// Replaced by RestoreMapPlane; every resource below is created on this device.
        /// </summary>
        DxDevice device;
        public DxTexture m_NoImageTexture;
        private bool m_bGpsSetupMode;
        public float object_move_posX = 0.0f, object_move_posY = 0.0f;
        public DxSprite m_ObjectInfoSprite;
        public DxSprite m_RotIndicatorSprite;
        public DxTexture m_RotIndicatorTex;
        public DxTexture m_CameraRatiotexture;
        /// <summary>
        /// Four fonts of 13, 15, 17 and 19 points, indexed by nFontNum.
        /// </summary>
        public DxFont[] m_lstD3dFont;
        public int Brightness = 255;
        /// <summary>
        /// Ground X and Z under the mouse. Set3DPosVector stores them and Calc_GPSPos reads them.
        /// </summary>
        private float m_Mouse3DX, m_Mouse3DZ;
        private DxSprite m_spGPSInfo;
        /// <summary>
        /// Index of the selected object, copied from Pick_Obj_Index by Set_PickedObjectUID; -1
        /// means nothing is selected.
        /// </summary>
        public int Selecte_Obj_Index = -1;
        /// <summary>
        /// Index of the last object hit by ObjectPicking. It points into the GPS list in GPS setup
        /// mode and into the object list otherwise, and is -1 when nothing was hit.
        /// </summary>
        public int Pick_Obj_Index = -1;
        /// <summary>
        /// Index of the object currently flagged bPickinged as nearest. It is kept between
        /// ObjectPicking calls and set back to -1 whenever an object misses.
        /// </summary>
        private int ClosestObject = -1;

        #region === Map Object Vars ===
        public uint MapID;
        public string MapName;
        public string MapDescription;
        /// <summary>
        /// Map icons other than the GPS points. The list also serves as the lock for rendering,
        /// deleting and routing events to these icons.
        /// </summary>
        public List<XMapObjects> m_ObjectsList = new List<XMapObjects>();
        /// <summary>
        /// The three GPS control points created by Init_GPSObj. Calc_GPSPos reads entries 0, 1 and
        /// 2.
        /// </summary>
        public List<XMapObjects> m_lstGPSObjList = new List<XMapObjects>();
        private float m_fMapPosX = 0.0f;
        private float m_fMapPosY = 0.0f;
        private float m_fMapPosZ = 0.0f;
        private float m_fMapAngleY = 0.0f;
        private float m_fMapAngleX = 0.0f;
        #endregion
        #region === Map Image Vars ===
        public bool m_bIs3DMode;
        /// <summary>
        /// Decides how RenderGPSInfo prints the converted position: plain X and Y for local
        /// coordinates, degree/minute/second text for global coordinates.
        /// </summary>
        public CommonLib.MAP_COORD_TYPE m_nMapCoordType = CommonLib.MAP_COORD_TYPE.LOCAL_COORD;

        /// <summary>
        /// Pending pan/tilt reports. SetPtzCtrlQueue appends them and SetObjectPTZAngle consumes
        /// them during Render; both take a lock on the list.
        /// </summary>
        private List<CommonLib.Control.PtzCtrl> m_PtzQueue;
        public string MapImgPath = "";
        public DxMatrix m_matWorld = new DxMatrix();
        /// <summary>
        /// Shared with the parent and read from it again in RestoreMapPlane.
        /// </summary>
        public List<DxTexture> m_lstTexObj;
        /// <summary>
        /// Overlay texture the size of the parent's TileRect, reused by every 2D overlay. Each
        /// overlay locks it with Discard, clears it, draws with GDI+ and blits it through
        /// m_ObjectInfoSprite, so the texture only ever holds the latest overlay.
        /// </summary>
        public DxTexture m_TexMapInfo;
        /// <summary>
        /// Front tiles keyed by grid row and column; the keys change as SetMapPlaneTilePosition
        /// recycles tiles. The dictionary object itself is the lock shared by the loader thread,
        /// Render and the zoom methods.
        /// </summary>
        private Dictionary<TileKey, XMapPlaneTile> m_dicFrontPlaneTiles =
                                                        new Dictionary<TileKey, XMapPlaneTile>();
        /// <summary>
        /// The fixed 6 by 6 background tiles. The list is also the lock shared with the loader
        /// thread.
        /// </summary>
        private List<XMapPlaneTile> m_lstBackPlaneTiles = new List<XMapPlaneTile>();
        /// <summary>
        /// Held around every use or replacement of m_TiffLoader and around some file work in the
        /// layout folder, so the loader thread never reads from a loader that is being swapped.
        /// </summary>
        private object m_lockTifFileObj = new object();
        /// <summary>
        /// Reader over the current tiled TIFF; null until a map image has been loaded.
        /// </summary>
        private TiffLoader m_TiffLoader;
        /// <summary>
        /// Map zoom. ZoomMap keeps it at 1.0 or above, and wall and icon positions are multiplied
        /// by it to get world coordinates.
        /// </summary>
        public float m_fMapScale = 1.54f;
        /// <summary>
        /// World size of one front tile, used to turn the view centre into a tile offset.
        /// </summary>
        private float m_fTileSize = 30.0f;
        /// <summary>
        /// Overwritten by the loader thread with the fScale of the tile it filled last. It
        /// multiplies m_fTileSize to give the tile step in SetMapPlaneTilePosition.
        /// </summary>
        private float m_fTileScale = 1.0f;
        private float m_fIconScale = 1.0f;
        private int m_nTextSize = 13;
        private System.Threading.Thread m_thImageLoader;

        /// <summary>
        /// Layout folder, built by the Load_* methods as DB path + model folder +
        /// \Layout\Layout_&lt;uid&gt;\. It stays empty until one of them runs.
        /// </summary>
        private string m_strSaveFilePath = "";
        private string m_strSaveTifFileName = "";
        private int m_nMapImageWidth;
        private int m_nMapImageHeight;
        /// <summary>
        /// View centre in world X and Z, truncated to int by Set_CenterViewPos.
        /// </summary>
        private int m_nCenterViewX;
        private int m_nCenterViewY;
        /// <summary>
        /// Map revision. Image, mesh and cab files are named with it, and Save_MapImage raises it
        /// by one for each new file.
        /// </summary>
        private int m_nImageRevNum = 0;
        /// <summary>
        /// Gates the loader thread. It stays false while the TIFF is missing or being replaced, and
        /// becomes true only after m_TiffLoader has been assigned.
        /// </summary>
        private bool m_bTifFileExist;
        private CommonLib.Control.MapLayout.TEXT_LOCATION m_nTextLocation;
        #endregion
        #region === WALL Vars ===
        public DxMesh m_msIRLine;
        public DxTexture m_texIRLine_nor;
        public DxTexture m_texIRLine_event;
        /// <summary>
        /// Created by Set_LayoutGroup and null until then; it is drawn only when the parent shows
        /// layout groups.
        /// </summary>
        public XMapLayoutBtnScroll m_LayoutBtnScroll;

        private DxMesh m_MapMesh;
        /// <summary>
        /// One texture per texture slot of the mesh map; null when the mesh has none.
        /// </summary>
        private DxTexture[] m_lstMapMeshTex;
        /// <summary>
        /// Path of the mesh file in use. RestoreMapPlane reloads from it, and Save_MapImage
        /// compares it with the saved revision's file name.
        /// </summary>
        private string m_strMapMesh = "";
        /// <summary>
        /// When true, Render draws m_MapMesh instead of the tiles.
        /// </summary>
        private bool m_bRenderMapMesh = false;

        /// <summary>
        /// Wall segments in map coordinates divided by m_fMapScale. StartPos.Y and EndPos.Y hold
        /// world Z.
        /// </summary>
        public List<Wall> m_lstWall = new List<Wall>();
        /// <summary>
        /// One vertex buffer per wall, appended by Set3DWallPlane; null when the viewer type is
        /// MAX_CNT.
        /// </summary>
        private List<DxVertexBuffer> m_lstWallVertexBuf;
        private DxIndexBuffer m_WallIndexBuf;
        private DxTexture m_texWall;
        /// <summary>
        /// Height of the wall quads before m_fMapScale is applied.
        /// </summary>
        private float m_fWallHeight = 5.0f;
        private bool m_bWallSetupMode;
        public bool bGpsSetupMode
        {
            get { return m_bGpsSetupMode; }
            set { m_bGpsSetupMode = value; }
        }
        public bool bWallSetupMode
        {
            get { return m_bWallSetupMode; }
            set { m_bWallSetupMode = value; }
        }
        /// <summary>
        /// True from the click that starts a wall until the click that fixes its end.
        /// </summary>
        private bool m_bWallDrawMode;
        private bool m_bMultiSelect;
        /// <summary>
        /// Screen corners of the drag box; -1 means no drag has started.
        /// </summary>
        private Point m_posMultiSelectStrat = new Point(-1, -1);
        private Point m_posMultiSelectNow = new Point(-1, -1);
        public float fIconScale
        {
            get { return m_fIconScale; }
            set { m_fIconScale = value; }
        }
        public int nTextSize
        {
            get { return m_nTextSize; }
            set { m_nTextSize = value; }
        }

        /// <summary>
        /// Maps m_nTextSize to an index into m_lstD3dFont, whose sizes are 13 + 2 * index, clamped
        /// to 0..3. Integer division truncates toward zero, so 12 gives 0, 16 gives 1 (the 15-point
        /// font), 17 gives 2 and 30 gives 8, clamped to 3.
        /// </summary>
        public int nFontNum
        {
            get
            {
                if ((m_nTextSize - 13) / 2 < 0)
                {
                    return 0;
                }
                else if ((m_nTextSize - 13) / 2 > 3)
                {
                    return 3;
                }
                else
                {
                    return (m_nTextSize - 13) / 2;
                }
            }
        }
        public CommonLib.Control.MapLayout.TEXT_LOCATION nTextLocation
        {
            get { return m_nTextLocation; }
            set { m_nTextLocation = value; }
        }
        #endregion
        #region === Map Scale Property ===
        public float fMapScale
        {
            get { return m_fMapScale; }
            set { m_fMapScale = value; }
        }
        public int nMapImageWidth
        {
            get { return m_nMapImageWidth; }
            set { m_nMapImageWidth = value; }
        }
        public int nMapImageHeight
        {
            get { return m_nMapImageHeight; }
            set { m_nMapImageHeight = value; }
        }
        public int nImageRevNum
        {
            get { return m_nImageRevNum; }
            set { m_nImageRevNum = value; }
        }
        #endregion
        #region === Map Position & Angle ===
        public float fMapPosX
        {
            get { return m_fMapPosX; }
            set { m_fMapPosX = value; }
        }
        public float fMapPosY
        {
            get { return m_fMapPosY; }
            set { m_fMapPosY = value; }
        }
        public float fMapPosZ
        {
            get { return m_fMapPosZ; }
            set { m_fMapPosZ = value; }
        }
        public float fMapAngleY
        {
            get { return m_fMapAngleY; }
            set { m_fMapAngleY = value; }
        }
        public float fMapAngleX
        {
            get { return m_fMapAngleX; }
            set { m_fMapAngleX = value; }
        }
        #endregion
        #region === PTZ Rect Ctrl ===
        /// <summary>
        /// Passes through the parent's screen rectangle, which also sizes m_TexMapInfo.
        /// </summary>
        public Rectangle TileRect
        {
            get { return m_Parent.TileRect; }
        }
        /// <summary>
        /// Panorama PTZ box state. Size_Enable is set while a corner handle is hovered, and
        /// Edge1..Edge4 record which corner: top-left, top-right, bottom-right and bottom-left in
        /// the order they are drawn. Pos_Enable is set while the body of the box is hovered.
        /// </summary>
        private bool m_bPTZRectSize_Enable = false;
        private bool m_bPTZRectEdge1_Enable = false;
        private bool m_bPTZRectEdge2_Enable = false;
        private bool m_bPTZRectEdge3_Enable = false;
        private bool m_bPTZRectEdge4_Enable = false;
        private bool m_bPTZRectPos_Enable = false;
        private bool m_bPTZRectVisiable = false;
        /// <summary>
        /// Scratch rectangle in world X/Z, shared by Calc_ImageArea2DRect and
        /// Calc_PTZAreaRectFromPTZMapRect; only the value from the last call remains.
        /// </summary>
        private RectangleF m_rectPTZArea3D = new RectangleF(0.0f, 0.0f, 0.0f, 0.0f);
        /// <summary>
        /// PTZ box in screen pixels. Calc_PTZAreaRectFromPTZMapRect recomputes it every frame, and
        /// it is used for drawing and hit testing.
        /// </summary>
        private Rectangle m_rectPTZArea2D = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// PTZ box in map image pixels. Dragging edits this value, and rectPTZArea returns it.
        /// </summary>
        private Rectangle m_rectPTZAreaImage = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// Screen rectangle covering the whole map image. Its size gives the
        /// image-pixels-per-screen-pixel ratios used to convert the mouse, so it must be computed
        /// before those conversions and must not have zero width or height.
        /// </summary>
        private Rectangle m_rectImageArea2D = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// Offset, in image pixels, between the grab point and the PTZ box origin, set by
        /// SetPTZAreaClickPosition.
        /// </summary>
        private Size m_sizePTZAreaMouseClick = new Size(0, 0);
        /// <summary>
        /// Width divided by height of the PTZ box. Only the rectPTZArea setter sets it, and
        /// SetPTZAreaSize keeps it while resizing.
        /// </summary>
        private float m_ratioPTZArea1Zoom = 1.0f;

        public bool bMultiSelect { get { return m_bMultiSelect; } }
        public bool bPTZRectSize_Enable { get { return m_bPTZRectSize_Enable; } }
        public bool bPTZRectPos_Enable { get { return m_bPTZRectPos_Enable; } }
        /// <summary>
        /// Setting the box also captures its aspect ratio; for example, 400 by 300 gives 1.333. A
        /// zero height makes the float division yield infinity or NaN.
        /// </summary>
        public Rectangle rectPTZArea
        {
            get { return m_rectPTZAreaImage; }
            set
            {
                m_rectPTZAreaImage = value;
                m_ratioPTZArea1Zoom = (float)m_rectPTZAreaImage.Width / (float)m_rectPTZAreaImage.Height;
            }
        }
        public bool bPTZRectVisiable
        {
            get { return m_bPTZRectVisiable; }
            set { m_bPTZRectVisiable = value; }
        }
        #endregion
        #region === Wall Structure ===
        /// <summary>
        /// Value type. Code that edits a wall copies it out of m_lstWall, changes the copy and
        /// writes it back by index, as Set3DWallPos and Picking_WallLine do.
        /// </summary>
        public struct Wall
        {
            public PointF StartPos;
            public PointF EndPos;
            public bool bPicked;
            public bool bSelected;
            public bool bSetEndPos;
        }
        #endregion
        #region === TileKey Structure ===
        /// <summary>
        /// Dictionary key for front tiles. As a struct without its own Equals it uses the default
        /// field-wise value equality, so two keys with the same row and column match.
        /// </summary>
        private struct TileKey
        {
            public int nRow;
            public int nCol;
        }
        #endregion
        private struct GPSPos
        {
            public float Latitude;
            public float Longitude;
            public float MapX;
            public float MapY;
        }

        /// <summary>
        /// X part of the light direction, swept between -100 and 100 by SetupLight; m_bRight holds
        /// the sweep direction.
        /// </summary>
        private float m_lightX = -100.0f;
        private bool m_bRight = true;

        /// <summary>
        /// Creates the sprites, fonts and fixed textures on the device, builds the GPS points and
        /// both tile sets, and then starts the loader thread. InitMapPlaneTiles runs before Start,
        /// so both tile collections are complete before the thread can lock them.
        /// </summary>
        public XMapPlane(DxDevice RE_device, MapTile send_Parent)
        {
            device = RE_device;
            m_Parent = send_Parent;
            #region == DxTexture List ==
            m_lstTexObj = m_Parent.m_lstTexObj;
            #endregion

            m_matWorld.Translation(0.0f, 0.0f, 0.0f);
            m_spGPSInfo = new DxSprite(device.PtrOutDevice);                     
            m_PtzQueue = new List<CommonLib.Control.PtzCtrl>();
            #region === GPS ===
            Init_GPSObj();
            #endregion
            m_ObjectInfoSprite = new DxSprite(device.PtrOutDevice);
            m_RotIndicatorSprite = new DxSprite(device.PtrOutDevice);
            m_RotIndicatorTex = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\RotIndicator.png");
            m_CameraRatiotexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\shot.png");
            // Four fonts at 13 + 2*i points for i = 0..3; these are the sizes nFontNum chooses
            // from.
            m_lstD3dFont = new DxFont[4];
            for (int i = 0; i < m_lstD3dFont.Length; i++)
            {
                m_lstD3dFont[i] = new DxFont(device.PtrOutDevice, 13 + i * 2, 0, FontWeight.SemiBold,
                            1, false, CharacterSet.Default, Precision.Default, FontQuality.Default,
                            PitchAndFamily.DefaultPitch, CommonLib.CommUtil.GetDefaultFont());
            }

            InitMapPlaneTiles();
            m_NoImageTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\Default_Map.jpg");

            // The thread runs until m_Parent.bDisposing becomes true or Dispose aborts it.
            m_thImageLoader = new Thread(new ThreadStart(() => Thread_ImageLoader()));
            m_thImageLoader.Start();

            m_msIRLine = new DxMesh(device.PtrOutDevice, (Application.StartupPath + "\\MapRes\\MapCommIRLine.X"),
                      MeshFlags.Managed);
            m_texIRLine_nor = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\IR_Line_nor.png");
            m_texIRLine_event = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\IR_Line_event.png");

            // Overlay texture sized from TileRect. ResetMiniMapOutLineTexture rebuilds it when
            // that size changes.
            m_TexMapInfo = new DxTexture(device.PtrOutDevice, m_Parent.TileRect.Width, m_Parent.TileRect.Height,
                      0, Usage.None, Format.A8R8G8B8, Pool.Managed);
            // Wall resources exist only when the viewer type is not MAX_CNT. Set3DWallPlane and
            // RenderWallPlane return early for MAX_CNT, so they never reach the null buffers.
            if (m_Parent.m_rParams.nViewerType != CommonLib.MAN_TYPE.MAX_CNT)
            {
                m_texWall = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\WallTex.png");
                m_lstWallVertexBuf = new List<DxVertexBuffer>();
                m_WallIndexBuf = new DxIndexBuffer(6, device.PtrOutDevice);
                // Two triangles over the four wall vertices, 0-1-2 and 3-2-1. Vertices 0 and 1 are
                // the tops of the start and end points and 2 and 3 their feet, so together they
                // form one quad.
                int[] nIndex = new int[6];
                nIndex[0] = 0; nIndex[1] = 1; nIndex[2] = 2;
                nIndex[3] = 3; nIndex[4] = 2; nIndex[5] = 1;
                m_WallIndexBuf.SetIndex(nIndex);
            }
        }

        #region === Get GPSPos From Matrix ===
        /// <summary>
        /// Fits an affine map from ground coordinates to longitude and latitude through GPS points
        /// 0, 1 and 2: longitude = A*x + B*z + C, and the same form for latitude. Each 3-by-3
        /// system is solved by Cramer's rule, and the map is evaluated at the mouse position last
        /// stored by Set3DPosVector. The outputs are left unchanged when the list is empty.
        /// </summary>
        public void Calc_GPSPos(ref float Longitude, ref float Latitude)
        {
            if (m_lstGPSObjList != null && m_lstGPSObjList.Count > 0)
            {
                // detT is the determinant of the three control points' coordinates. It is zero
                // when the points lie on one line, and the float divisions then give infinity or
                // NaN.
                float detT = (m_lstGPSObjList[0].MapPosX - m_lstGPSObjList[2].MapPosX) * (m_lstGPSObjList[1].MapPosY - m_lstGPSObjList[2].MapPosY) -
                            (m_lstGPSObjList[1].MapPosX - m_lstGPSObjList[2].MapPosX) * (m_lstGPSObjList[0].MapPosY - m_lstGPSObjList[2].MapPosY);
                // Example: the points (1,0)→11, (0,1)→10 and (0,0)→10 give detT = 1, A = 1, B = 0
                // and C = 10. So longitude = x + 10, and the point (1,0) maps back to 11.
                float longtidue_A = ((m_lstGPSObjList[0].Longitude - m_lstGPSObjList[2].Longitude) *
                                        (m_lstGPSObjList[1].MapPosY - m_lstGPSObjList[2].MapPosY) -
                                    (m_lstGPSObjList[1].Longitude - m_lstGPSObjList[2].Longitude) *
                                        (m_lstGPSObjList[0].MapPosY - m_lstGPSObjList[2].MapPosY)) / detT;
                float longtidue_B = ((m_lstGPSObjList[0].MapPosX - m_lstGPSObjList[2].MapPosX) *
                                        (m_lstGPSObjList[1].Longitude - m_lstGPSObjList[2].Longitude) -
                                    (m_lstGPSObjList[0].Longitude - m_lstGPSObjList[2].Longitude) *
                                        (m_lstGPSObjList[1].MapPosX - m_lstGPSObjList[2].MapPosX)) / detT;
                float longtidue_C = (((m_lstGPSObjList[2].MapPosX * m_lstGPSObjList[1].Longitude) -
                                    (m_lstGPSObjList[1].MapPosX * m_lstGPSObjList[2].Longitude)) * m_lstGPSObjList[0].MapPosY +
                                    ((m_lstGPSObjList[0].MapPosX * m_lstGPSObjList[2].Longitude) -
                                    (m_lstGPSObjList[2].MapPosX * m_lstGPSObjList[0].Longitude)) * m_lstGPSObjList[1].MapPosY +
                                    ((m_lstGPSObjList[1].MapPosX * m_lstGPSObjList[0].Longitude) -
                                    (m_lstGPSObjList[0].MapPosX * m_lstGPSObjList[1].Longitude)) * m_lstGPSObjList[2].MapPosY) / detT;
                // The same three formulas again, with latitude in place of longitude.
                float latitude_A = ((m_lstGPSObjList[0].Latitude - m_lstGPSObjList[2].Latitude) *
                                        (m_lstGPSObjList[1].MapPosY - m_lstGPSObjList[2].MapPosY) -
                                    (m_lstGPSObjList[1].Latitude - m_lstGPSObjList[2].Latitude) *
                                        (m_lstGPSObjList[0].MapPosY - m_lstGPSObjList[2].MapPosY)) / detT;
                float latitude_B = ((m_lstGPSObjList[0].MapPosX - m_lstGPSObjList[2].MapPosX) *
                                        (m_lstGPSObjList[1].Latitude - m_lstGPSObjList[2].Latitude) -
                                    (m_lstGPSObjList[0].Latitude - m_lstGPSObjList[2].Latitude) *
                                        (m_lstGPSObjList[1].MapPosX - m_lstGPSObjList[2].MapPosX)) / detT;
                float latitude_C = (((m_lstGPSObjList[2].MapPosX * m_lstGPSObjList[1].Latitude) -
                                    (m_lstGPSObjList[1].MapPosX * m_lstGPSObjList[2].Latitude)) * m_lstGPSObjList[0].MapPosY +
                                    ((m_lstGPSObjList[0].MapPosX * m_lstGPSObjList[2].Latitude) -
                                    (m_lstGPSObjList[2].MapPosX * m_lstGPSObjList[0].Latitude)) * m_lstGPSObjList[1].MapPosY +
                                    ((m_lstGPSObjList[1].MapPosX * m_lstGPSObjList[0].Latitude) -
                                    (m_lstGPSObjList[0].MapPosX * m_lstGPSObjList[1].Latitude)) * m_lstGPSObjList[2].MapPosY) / detT;

                float mouse_x = m_Mouse3DX;
                float mouse_z = m_Mouse3DZ;
                Longitude = ((longtidue_A * mouse_x) + (longtidue_B * mouse_z) + longtidue_C);
                Latitude = ((latitude_A * mouse_x) + (latitude_B * mouse_z) + latitude_C);
            }
        }
        #endregion
        #region === Set Object Mesh ===
        /// <summary>
        /// Assigns a mesh for a kind and subtype by fixed index into m_Parent.MeshList: cameras
        /// 0-5, sensors 6, 7 and 17-19, relays 8-10 and 16, links 11-12, text 13, GPS 14. A subtype
        /// not listed under its kind leaves the current mesh unchanged. Set_Objects repeats the
        /// same table inline, so an index change belongs in both places.
        /// </summary>
        private void SetObjectMeshChange(XMapObjects MapObj, CommonLib.MAP_OBJECT_TYPE ObjectKind,
                                    CommonLib.MAP_OBJECT_SUBTYPE ObjectSubKind)
        {
            switch (ObjectKind)
            {
                case CommonLib.MAP_OBJECT_TYPE.CAM_MAP_ICON:                // Camera Object
                case CommonLib.MAP_OBJECT_TYPE.CAM_STATIC_ICON:             // Camera Only Icon
                    if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_NORMAL)
                    { MapObj.SetMesh(m_Parent.MeshList[0], ObjectKind, ObjectSubKind); }
                    else if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_PTZ)
                    { MapObj.SetMesh(m_Parent.MeshList[1], ObjectKind, ObjectSubKind); }
                    else if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_NORMAL_BALL)
                    { MapObj.SetMesh(m_Parent.MeshList[2], ObjectKind, ObjectSubKind); }
                    else if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_PAN)
                    { MapObj.SetMesh(m_Parent.MeshList[3], ObjectKind, ObjectSubKind); }
                    else if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_PTZ_BALL)
                    { MapObj.SetMesh(m_Parent.MeshList[4], ObjectKind, ObjectSubKind); }
                    else if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_DEG360)
                    { MapObj.SetMesh(m_Parent.MeshList[5], ObjectKind, ObjectSubKind); }
                    break;
                case CommonLib.MAP_OBJECT_TYPE.SENSOR_MAP_ICON:             // Sensor Object
                    if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_GENERAL)
                    { MapObj.SetMesh(m_Parent.MeshList[6], ObjectKind, ObjectSubKind); }
                    else if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_FIRE)
                    { MapObj.SetMesh(m_Parent.MeshList[7], ObjectKind, ObjectSubKind); }
                    else if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_VIBRATION)
                    { MapObj.SetMesh(m_Parent.MeshList[17], ObjectKind, ObjectSubKind); }
                    else if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_ULTRASONIC)
                    { MapObj.SetMesh(m_Parent.MeshList[18], ObjectKind, ObjectSubKind); }
                    else if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_VIDEOANALYTICS)
                    { MapObj.SetMesh(m_Parent.MeshList[19], ObjectKind, ObjectSubKind); }
                    break;
                case CommonLib.MAP_OBJECT_TYPE.RELAY_MAP_ICON:              // Relay Object
                    if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.RELAY_GENERAL)
                    { MapObj.SetMesh(m_Parent.MeshList[8], ObjectKind, ObjectSubKind); }
                    else if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.RELAY_DO)
                    { MapObj.SetMesh(m_Parent.MeshList[9], ObjectKind, ObjectSubKind); }
                    else if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.RELAY_SIREN)
                    { MapObj.SetMesh(m_Parent.MeshList[10], ObjectKind, ObjectSubKind); }
                    else if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.RELAY_AUDIOOUT)
                    { MapObj.SetMesh(m_Parent.MeshList[16], ObjectKind, ObjectSubKind); }
                    break;
                case CommonLib.MAP_OBJECT_TYPE.LINK_MAP_ICON:               // Link Object
                    if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.LINK_GENERAL)
                    { MapObj.SetMesh(m_Parent.MeshList[11], ObjectKind, ObjectSubKind); }
                    else if (ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.LINK_PANO)
                    { MapObj.SetMesh(m_Parent.MeshList[12], ObjectKind, ObjectSubKind); }
                    break;
                case CommonLib.MAP_OBJECT_TYPE.TEXT_ICON:                   // Text Object
                    MapObj.SetMesh(m_Parent.MeshList[13], ObjectKind, ObjectSubKind);
                    break;
                case CommonLib.MAP_OBJECT_TYPE.GPS_ICON:                    // Gps object
                    MapObj.SetMesh(m_Parent.MeshList[14], ObjectKind, ObjectSubKind);
                    break;
                default: break;
            }
        }
        #endregion
        #region === Map Tile Update ===
        /// <summary>
        /// Keeps the 6 by 6 front tiles centred on the view. It works out which row/column window
        /// the centre falls in, then collects the window keys that have no tile and the tiles whose
        /// key lies outside the window, and moves the i-th outside tile to the i-th empty key.
        /// Render calls it every frame in tile mode, and it runs under the front-tile lock.
        /// </summary>
        private void SetMapPlaneTilePosition()
        {
            lock (m_dicFrontPlaneTiles)
            {
                // Example with a tile step of 30 (m_fTileSize 30, m_fTileScale 1): centre X 65
                // gives round(2.17) = 2 columns. Centre Z -95 gives round(3.17) = 3, which is
                // negated to -3 and then back to 3 because Z is negative, so rows count against
                // world Z. Math.Round uses banker's rounding, so 2.5 steps round to 2.
                int nRightTileCols = (int)Math.Round(Math.Abs(m_nCenterViewX) / (m_fTileSize * m_fTileScale));
                int nTopTileRows = (int)Math.Round(Math.Abs(m_nCenterViewY) / (m_fTileSize * m_fTileScale)) * -1;
                if (m_nCenterViewX < 0) nRightTileCols *= -1;
                if (m_nCenterViewY < 0) nTopTileRows *= -1;
                // Tiles per side; the square root of 36 is 6.
                int nTileCount = (int)Math.Sqrt(TILE_COUNT);

                List<TileKey> lstEmptyTileKey = new List<TileKey>();
                List<TileKey> lstUsedTileKey = new List<TileKey>();

                #region Collect Empty Tile Key
                // The window covers rows nTopTileRows to nTopTileRows+5 and columns nRightTileCols
                // to nRightTileCols+5; with the example above, that is rows 3-8 and columns 2-7.
                for (int r = 0; r < nTileCount; r++)
                {
                    for (int c = 0; c < nTileCount; c++)
                    {
                        TileKey tk = new TileKey();
                        tk.nRow = r + nTopTileRows;
                        tk.nCol = c + nRightTileCols;
                        if (!m_dicFrontPlaneTiles.ContainsKey(tk))
                        {
                            lstEmptyTileKey.Add(tk);
                        }
                    }
                }
                #endregion
                #region Collect Used Tile key
                // A tile can be reused when its key lies outside the window.
                foreach (KeyValuePair<TileKey, XMapPlaneTile> entry in m_dicFrontPlaneTiles)
                {
                    if (entry.Key.nCol < (nRightTileCols) || entry.Key.nRow < (nTopTileRows) ||
                        entry.Key.nCol >= (nRightTileCols + nTileCount) ||
                        entry.Key.nRow >= (nTopTileRows + nTileCount))
                    {
                        lstUsedTileKey.Add(entry.Key);
                    }
                }
                #endregion
                #region Reset None Map Image Tile Position and Use EmptyTile 
                // Pairs empty keys with reusable tiles by list position. Empty keys beyond the
                // number of reusable tiles stay unfilled on this pass, and tiles with bSamllImage
                // set are skipped and keep their old key.
                for (int i = 0; i < lstEmptyTileKey.Count; i++)
                {
                    if (lstUsedTileKey.Count > i)
                    {
                        TileKey dic_key = lstUsedTileKey[i];
                        XMapPlaneTile reuse_tile = null;

                        m_dicFrontPlaneTiles.TryGetValue(dic_key, out reuse_tile);
                        // Re-keying: the tile gets its new row and column, SetImageLoad recomputes
                        // its image request for the current scale, and the dictionary entry is
                        // removed and added again under the new key. Changing the dictionary here
                        // works because the loop walks lstEmptyTileKey, not the dictionary.
                        if (reuse_tile != null && reuse_tile.bSamllImage == false)
                        {
                            reuse_tile.nTileRow = lstEmptyTileKey[i].nRow;
                            reuse_tile.nTileCol = lstEmptyTileKey[i].nCol;
                            reuse_tile.SetImageLoad(TILE_COUNT, m_fMapScale, m_nMapImageWidth, m_nMapImageHeight);

                            m_dicFrontPlaneTiles.Remove(dic_key);
                            TileKey new_key = new TileKey();
                            new_key.nRow = reuse_tile.nTileRow;
                            new_key.nCol = reuse_tile.nTileCol;
                            m_dicFrontPlaneTiles.Add(new_key, reuse_tile);
                        }
                    }
                }
                #endregion
            }
        }
        #endregion
        /// <summary>
        /// Rebuilds the layout button strip from the given uids, in list order. A button is added
        /// only when the uid's config object is exactly a Layout; other uids are skipped without
        /// notice.
        /// </summary>
        public void Set_LayoutGroup(List<Guid> lstLayoutUID)
        {
            m_LayoutBtnScroll = new XMapLayoutBtnScroll(device, this);
            for (int i = 0; i < lstLayoutUID.Count; i++)
            {
                CommonLib.Channels.BaseConfig oBaseConfig = m_Parent.GetConfigObject(lstLayoutUID[i]);
                if (oBaseConfig != null && oBaseConfig.GetType() == typeof(CommonLib.Channels.Layout))
                {
                    m_LayoutBtnScroll.Req_Add_LayoutBtn(
                        lstLayoutUID[i], ((CommonLib.Channels.Layout)oBaseConfig).Name);
                }
            }
        }
        /// <summary>
        /// Gives every loaded icon its mesh using the same index table as SetObjectMeshChange, then
        /// calls SetPosition. GPS points always get mesh 14.
        /// </summary>
        public void Set_Objects()
        {
            for (int i = 0; i < m_ObjectsList.Count; i++)
            {
                switch (m_ObjectsList[i].m_ObjectKind)
                {
                    case CommonLib.MAP_OBJECT_TYPE.CAM_MAP_ICON:    // Camera Object
                    case CommonLib.MAP_OBJECT_TYPE.CAM_STATIC_ICON: // Camera Only Map Image
                        // For Old File Version!
                        if (m_ObjectsList[i].m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.CAM_STATIC_ICON)
                        {
                            // A CAM_STATIC_ICON is rewritten in place to CAM_MAP_ICON with subtype
                            // CAMERA_PTZ. The stored object therefore changes kind before its mesh
                            // is chosen, and later code only ever sees CAM_MAP_ICON.
                            m_ObjectsList[i].m_ObjectKind = CommonLib.MAP_OBJECT_TYPE.CAM_MAP_ICON;
                            m_ObjectsList[i].m_ObjectSubKind = CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_PTZ;
                        }

                        if (m_ObjectsList[i].m_ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_NORMAL)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[0],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        else if (m_ObjectsList[i].m_ObjectSubKind ==
                                 CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_PTZ)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[1],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        else if (m_ObjectsList[i].m_ObjectSubKind ==
                                 CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_NORMAL_BALL)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[2],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        else if (m_ObjectsList[i].m_ObjectSubKind ==
                                 CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_PAN)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[3],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        else if (m_ObjectsList[i].m_ObjectSubKind ==
                                 CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_PTZ_BALL)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[4],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        else if (m_ObjectsList[i].m_ObjectSubKind ==
                                 CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_DEG360)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[5],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        break;
                    case CommonLib.MAP_OBJECT_TYPE.SENSOR_MAP_ICON:    // Sensor Object
                        if (m_ObjectsList[i].m_ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_GENERAL)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[6],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        else if (m_ObjectsList[i].m_ObjectSubKind ==
                                 CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_FIRE)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[7],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        else if (m_ObjectsList[i].m_ObjectSubKind ==
                                CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_VIBRATION)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[17],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        else if (m_ObjectsList[i].m_ObjectSubKind ==
                                CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_ULTRASONIC)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[18],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        else if (m_ObjectsList[i].m_ObjectSubKind ==
                                CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_VIDEOANALYTICS)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[19],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        break;
                    case CommonLib.MAP_OBJECT_TYPE.RELAY_MAP_ICON:    // Relay Object
                        if (m_ObjectsList[i].m_ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.RELAY_GENERAL)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[8],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        else if (m_ObjectsList[i].m_ObjectSubKind ==
                                 CommonLib.MAP_OBJECT_SUBTYPE.RELAY_DO)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[9],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        else if (m_ObjectsList[i].m_ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.RELAY_SIREN)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[10],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        else if (m_ObjectsList[i].m_ObjectSubKind ==
                                 CommonLib.MAP_OBJECT_SUBTYPE.RELAY_AUDIOOUT)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[16],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        break;
                    case CommonLib.MAP_OBJECT_TYPE.LINK_MAP_ICON:    // Link Object
                        if (m_ObjectsList[i].m_ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.LINK_GENERAL)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[11],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        else if (m_ObjectsList[i].m_ObjectSubKind == CommonLib.MAP_OBJECT_SUBTYPE.LINK_PANO)
                        {
                            m_ObjectsList[i].SetMesh(m_Parent.MeshList[12],
                                m_ObjectsList[i].m_ObjectKind, m_ObjectsList[i].m_ObjectSubKind);
                        }
                        break;
                    case CommonLib.MAP_OBJECT_TYPE.TEXT_ICON:    // Text Object
                        m_ObjectsList[i].SetMesh(m_Parent.MeshList[13], m_ObjectsList[i].m_ObjectKind,
                                                    m_ObjectsList[i].m_ObjectSubKind);
                        break;
                    default: break;
                }
                // SetPosition runs for every object, including kinds the switch ignores.
                m_ObjectsList[i].SetPosition();
            }

            for (int i = 0; i < m_lstGPSObjList.Count; i++)
            {
                m_lstGPSObjList[i].SetMesh(m_Parent.MeshList[14],
                    CommonLib.MAP_OBJECT_TYPE.GPS_ICON, CommonLib.MAP_OBJECT_SUBTYPE.GPS_GENERAL);
            }
        }

        #region === Map Wall ===
        /// <summary>
        /// Two-click wall drawing. A click while not drawing starts a new wall at the ground point
        /// under the cursor. Later calls while drawing move the wall's end, and a call with
        /// bMouseMove false fixes the end and leaves drawing mode. Mouse moves while not drawing do
        /// nothing.
        /// </summary>
        public void Set3DWallPos(int X, int Y, bool bMouseMove, bool bStraight)
        {
            if (m_bWallDrawMode == false && bMouseMove == false)
            {
                Wall wall = new Wall();
                PointF pos = Get_3DPointFrom2DPoint(X, Y);
                // Divided by the map scale so walls are stored independently of zoom; rendering
                // multiplies the scale back in.
                pos.X = pos.X / m_fMapScale;
                pos.Y = pos.Y / m_fMapScale;
                wall.StartPos = pos;
                m_lstWall.Add(wall);
                m_bWallDrawMode = true;
            }
            else
            {
                if (m_bWallDrawMode == true && m_lstWall.Count > 0)
                {
                    PointF pos = Get_3DPointFrom2DPoint(X, Y);
                    Wall wall = m_lstWall[m_lstWall.Count - 1];
                    pos.X = pos.X / m_fMapScale;
                    pos.Y = pos.Y / m_fMapScale;

                    // Straight mode snaps to the dominant axis. For example, start (10,10) and
                    // cursor (18,13) differ by 8 in X and 3 in Y, so the end becomes (18,10).
                    if (bStraight == true)
                    {
                        if (Math.Abs(wall.StartPos.X - pos.X) > Math.Abs(wall.StartPos.Y - pos.Y))
                        {
                            pos.Y = wall.StartPos.Y;
                        }
                        else
                        {
                            pos.X = wall.StartPos.X;
                        }
                    }

                    wall.EndPos = pos;
                    // bSetEndPos lets RenderWallLine draw the wall; a wall that has only been
                    // started has no end yet.
                    wall.bSetEndPos = true;
                    // The edited copy must be written back, because Wall is a struct.
                    m_lstWall[m_lstWall.Count - 1] = wall;
                    if (bMouseMove == false) m_bWallDrawMode = false;
                }
            }
        }

        /// <summary>
        /// Adds a complete wall from stored coordinates, which are taken as already being in
        /// unscaled map units. It does not change drawing mode and does not build a vertex buffer.
        /// </summary>
        public void Set3DWallList(float StartX, float StartZ, float EndX, float EndZ)
        {
            Wall wall = new Wall();
            PointF start_pos = new PointF(StartX, StartZ);
            PointF end_pos = new PointF(EndX, EndZ);
            wall.StartPos = start_pos;
            wall.EndPos = end_pos;
            wall.bSetEndPos = true;
            m_lstWall.Add(wall);
        }

        /// <summary>
        /// Builds one four-vertex quad per wall and appends its buffer to m_lstWallVertexBuf;
        /// buffers are appended, not replaced. RestoreMapPlane calls this right after creating an
        /// empty list.
        /// </summary>
        public void Set3DWallPlane()
        {
            if (m_Parent.m_rParams.nViewerType == CommonLib.MAN_TYPE.MAX_CNT) return;

            for (int i = 0; i < m_lstWall.Count; i++)
            {
                PointF start_pos = m_lstWall[i].StartPos;
                PointF end_pos = m_lstWall[i].EndPos;

                POSITIONEDTEXTUREDNORMALED[] Vertex = new POSITIONEDTEXTUREDNORMALED[4];
                Vertex[0] = new POSITIONEDTEXTUREDNORMALED();
                // Vertices 0 and 1 are the tops of the start and end points at m_fWallHeight, and
                // 2 and 3 are their feet at height 0. Texture U runs from 0 to 1 along the wall,
                // and V from 0 at the top to 1 at the bottom.
                Vertex[0].x = start_pos.X; Vertex[0].y = m_fWallHeight; Vertex[0].z = start_pos.Y;
                Vertex[0].nx = start_pos.X; Vertex[0].ny = 0.0f;
                Vertex[0].Tu = 0.0f; Vertex[0].Tv = 0.0f;
                Vertex[1] = new POSITIONEDTEXTUREDNORMALED();
                Vertex[1].x = end_pos.X; Vertex[1].y = m_fWallHeight; Vertex[1].z = end_pos.Y;
                Vertex[1].nx = end_pos.X; Vertex[1].ny = 0.0f; Vertex[1].nz = end_pos.Y;
                Vertex[1].Tu = 1.0f; Vertex[1].Tv = 0.0f;
                Vertex[2] = new POSITIONEDTEXTUREDNORMALED();
                Vertex[2].x = start_pos.X; Vertex[2].y = 0.0f; Vertex[2].z = start_pos.Y;
                Vertex[2].nx = start_pos.X; Vertex[2].ny = 0.0f; Vertex[2].nz = start_pos.Y;
                Vertex[2].Tu = 0.0f; Vertex[2].Tv = 1.0f;
                Vertex[3] = new POSITIONEDTEXTUREDNORMALED();
                Vertex[3].x = end_pos.X; Vertex[3].y = 0.0f; Vertex[3].z = end_pos.Y;
                Vertex[3].nx = end_pos.X; Vertex[3].ny = 0.0f; Vertex[3].nz = end_pos.Y;
                Vertex[3].Tu = 1.0f; Vertex[3].Tv = 1.0f;

                DxVertexBuffer vertexBuffer = new DxVertexBuffer(4, device.PtrOutDevice,
                                                   VertexFormat.Position);
                vertexBuffer.SetVertex_PositionedTexturedNormaled(Vertex);
                m_lstWallVertexBuf.Add(vertexBuffer);
            }
        }
        #endregion
        #region === Image Loader Thread ===
        /// <summary>
        /// Loader loop. On each pass while a TIFF is present it chooses at most one tile that needs
        /// pixels, checking background tiles first and front tiles second, and copies that tile's
        /// request under its collection's lock. It then reads the pixels under m_lockTifFileObj and
        /// applies them under the collection's lock again. Because the collection is unlocked
        /// between choosing and applying, the tile's request is checked again before the pixels are
        /// applied. Any exception ends the loop after it is logged.
        /// </summary>
        private void Thread_ImageLoader()
        {
            try
            {
                // Ends once the parent starts disposing.
                while (!m_Parent.bDisposing)
                {
                    // Nothing is loaded while m_bTifFileExist is false; the Load_* methods hold it
                    // false while the TIFF changes.
                    if (m_bTifFileExist == true)
                    {
                        bool bNeedImageLoad = false;
                        XMapPlaneTile.TILE_TYPE img_kind = XMapPlaneTile.TILE_TYPE.NONE;
                        int nImageSize = 0;
                        int nDestImageSize = 0;
                        int nDestX = 0;
                        int nDestY = 0;
                        int nFinedIndex = -1;
                        TileKey dicKey = new TileKey();
                        #region Check Background Tile For Forced Image Load( Not Exist In Front Screen)
                        // Background tiles flagged bImageLoad take priority. Their index is kept
                        // so the same tile can be found again when applying.
                        lock (m_lstBackPlaneTiles)
                        {
                            for (int i = 0; i < m_lstBackPlaneTiles.Count; i++)
                            {
                                if (m_lstBackPlaneTiles[i].bImageLoad == true)
                                {
                                    bNeedImageLoad = true;
                                    img_kind = m_lstBackPlaneTiles[i].m_nTileType;
                                    nDestImageSize = m_lstBackPlaneTiles[i].nDestImageSize;
                                    nDestX = m_lstBackPlaneTiles[i].nDestImageX;
                                    nDestY = m_lstBackPlaneTiles[i].nDestImageY;
                                    nImageSize = m_lstBackPlaneTiles[i].nTileImageSize;
                                    nFinedIndex = i;
                                    break;
                                }
                            }
                        }
                        #endregion
                        #region Check Front Tile By State ( Tile Pos Version )
                        // Front tiles are scanned only when no background tile was chosen. The
                        // front tile is found again later by dicKey; i only marks that a tile was
                        // found.
                        lock (m_dicFrontPlaneTiles)
                        {
                            int i = 0;
                            foreach (KeyValuePair<TileKey, XMapPlaneTile> entry in m_dicFrontPlaneTiles)
                            {
                                if (bNeedImageLoad == true)
                                {
                                    break;
                                }
                                XMapPlaneTile tile = entry.Value;
                                // A tile that already asks for a load is taken as it is.
                                if (tile.bImageLoad == true)
                                {
                                    bNeedImageLoad = true;
                                    img_kind = tile.m_nTileType;
                                    nDestImageSize = tile.nDestImageSize;
                                    nDestX = tile.nDestImageX;
                                    nDestY = tile.nDestImageY;
                                    nImageSize = tile.nTileImageSize;
                                    dicKey = entry.Key;
                                    nFinedIndex = i;
                                    break;
                                }
                                else
                                {
                                    // A tile whose requested size differs from what it holds, or
                                    // that requests pixels but holds none, is asked again through
                                    // SetImageLoad at the current map scale. A true result means
                                    // it now wants a load.
                                    if (tile.nDestImageSize != tile.nLoadedImageSize ||
                                            (tile.nDestImageSize != 0 && tile.nLoadedImageSize == 0))
                                    {
                                        if (tile.SetImageLoad(TILE_COUNT, m_fMapScale, m_nMapImageWidth, m_nMapImageHeight) == true)
                                        {
                                            bNeedImageLoad = true;
                                            img_kind = tile.m_nTileType;
                                            nDestImageSize = tile.nDestImageSize;
                                            nDestX = tile.nDestImageX;
                                            nDestY = tile.nDestImageY;
                                            nImageSize = tile.nTileImageSize;
                                            dicKey = entry.Key;
                                            nFinedIndex = i;
                                            break;
                                        }
                                        else if (tile.nTileImageSize < tile.nLoadedImageSize ||
                                                    (tile.nDestImageSize != 0 && tile.nLoadedImageSize == 0))
                                        {
                                            // Otherwise, a reduced request is made at scale r, the
                                            // larger of (image width / 6 / nTileImageSize) and
                                            // (image height / 6 / nTileImageSize). For a 6000 by
                                            // 3000 image with 500-pixel tile images, rw = 2, rh =
                                            // 1 and r = 2. The request is captured with its size
                                            // set to nTileImageSize, and the tile is then set back
                                            // to the current map scale.
                                            int nTileCount = (int)Math.Sqrt(TILE_COUNT);
                                            float rw = (float)nMapImageWidth / (float)nTileCount / tile.nTileImageSize;
                                            float rh = (float)nMapImageHeight / (float)nTileCount / tile.nTileImageSize;
                                            float r = rw > rh ? rw : rh;
                                            tile.SetImageLoad(TILE_COUNT, r, m_nMapImageWidth, m_nMapImageHeight);
                                            bNeedImageLoad = true;
                                            img_kind = tile.m_nTileType;
                                            nDestImageSize = tile.nTileImageSize;
                                            nDestX = tile.nDestImageX;
                                            nDestY = tile.nDestImageY;
                                            nImageSize = tile.nTileImageSize;
                                            dicKey = entry.Key;
                                            nFinedIndex = i;
                                            tile.SetImageLoad(TILE_COUNT, m_fMapScale,
                                                        m_nMapImageWidth, m_nMapImageHeight);
                                            break;
                                        }
                                        else if (tile.nDestImageX != tile.nLoadedImageX ||
                                                    tile.nDestImageY != tile.nLoadedImageY)
                                        {
                                            // The same reduced request is made when only the
                                            // tile's position differs from the region it holds.
                                            int nTileCount = (int)Math.Sqrt(TILE_COUNT);
                                            float rw = (float)nMapImageWidth / (float)nTileCount / tile.nTileImageSize;
                                            float rh = (float)nMapImageHeight / (float)nTileCount / tile.nTileImageSize;
                                            float r = rw > rh ? rw : rh;
                                            tile.SetImageLoad(TILE_COUNT, r, m_nMapImageWidth, m_nMapImageHeight);
                                            bNeedImageLoad = true;
                                            img_kind = tile.m_nTileType;
                                            nDestImageSize = tile.nTileImageSize;
                                            nDestX = tile.nDestImageX;
                                            nDestY = tile.nDestImageY;
                                            nImageSize = tile.nTileImageSize;
                                            dicKey = entry.Key;
                                            nFinedIndex = i;
                                            tile.SetImageLoad(TILE_COUNT, m_fMapScale,
                                                        m_nMapImageWidth, m_nMapImageHeight);
                                            break;
                                        }
                                    }
                                }
                                i++;
                            }
                        }
                        #endregion
                        #region Get Tiff Image And Set to Images
                        lock (m_lockTifFileObj)
                        {
                            if (bNeedImageLoad == true && nFinedIndex >= 0)
                            {
                                uint dwStart = CommonLib.Win32API.GetTickCount();
                                // Buffer of nImageSize squared pixels at four bytes each; for
                                // example, 500 by 500 gives 1,000,000 bytes. GetFrame receives the
                                // source square at (nDestX, nDestY) with side nDestImageSize,
                                // together with the buffer's width and height.
                                byte[] img_data = new byte[nImageSize * nImageSize * 4];
                                m_TiffLoader.GetFrame(nDestX, nDestY, nDestImageSize,
                                                      nDestImageSize, img_data, nImageSize, nImageSize);
                                uint dwEnd = CommonLib.Win32API.GetTickCount();
                                if (img_kind == XMapPlaneTile.TILE_TYPE.BACKGROUND)
                                {
                                    bool isBackTileLock = false;
                                    try
                                    {
                                        Monitor.Enter(m_lstBackPlaneTiles, ref isBackTileLock);
                                        // Applied only if the tile still requests the same size it
                                        // asked for when chosen. m_fTileScale then follows the
                                        // tile just filled.
                                        if (m_lstBackPlaneTiles[nFinedIndex].nDestImageSize == nDestImageSize)
                                        {
                                            m_lstBackPlaneTiles[nFinedIndex].SetImage(img_data, nDestImageSize, nDestX, nDestY);
                                            m_fTileScale = m_lstBackPlaneTiles[nFinedIndex].fScale;
                                        }
                                    }
                                    finally
                                    {
                                        if (isBackTileLock == true) Monitor.Exit(m_lstBackPlaneTiles);
                                    }
                                }
                                else if (img_kind == XMapPlaneTile.TILE_TYPE.FRONTMAP)
                                {
                                    bool isFrontTileLock = false;
                                    try
                                    {
                                        Monitor.Enter(m_dicFrontPlaneTiles, ref isFrontTileLock);
                                        XMapPlaneTile plane = null;
                                        // The front tile is looked up again by its key. If the
                                        // tile was re-keyed in the meantime, the lookup finds no
                                        // tile, or a different tile now stored under that key.
                                        m_dicFrontPlaneTiles.TryGetValue(dicKey, out plane);
                                        if (plane != null)
                                        {
                                            // Accepted when the tile's request is no larger than
                                            // its tile image size, or when it still equals the
                                            // size that was read.
                                            if (plane.nDestImageSize <= plane.nTileImageSize ||
                                                    (plane.nDestImageSize == nDestImageSize))
                                            {
                                                plane.SetImage(img_data, nDestImageSize, nDestX, nDestY);
                                                m_fTileScale = plane.fScale;
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        if (isFrontTileLock == true) Monitor.Exit(m_dicFrontPlaneTiles);
                                    }
                                }
                                Array.Resize(ref img_data, 1);
                            }
                        }
                        // Short pause between passes so the loop yields the processor.
                        System.Threading.Thread.Sleep(2);
                        #endregion
                    }
                }
            }
            catch (Exception e)
            {
                LogLib.LogManager.OutputDebugString(LogLib.LOG_LEVEL.LEVEL_4, this, "[EXCEPTION] Thread_ImageLoader : " + e.Message); 
            }
        }
        #endregion
        #region === Init Map Plane Tile ===
        /// <summary>
        /// Creates 36 background tiles and 36 front tiles on a 6 by 6 grid centred on the origin.
        /// Tile (r, c) sits at X = width * (c - 3) and Z = height * (3 - r), so column 0 lies 3
        /// widths left and row 0 lies 3 heights forward. Front tiles are keyed by their initial row
        /// and column, which SetMapPlaneTilePosition changes later.
        /// </summary>
        private void InitMapPlaneTiles()
        {
            int nRowCount = (int)Math.Sqrt(TILE_COUNT);
            // The front-tile lock is held while both sets are built; the constructor calls this
            // before the loader thread starts.
            lock (m_dicFrontPlaneTiles)
            {
                for (int r = 0; r < nRowCount; r++)
                {
                    for (int c = 0; c < nRowCount; c++)
                    {
                        XMapPlaneTile tile = new XMapPlaneTile(device, this, 
                                                XMapPlaneTile.TILE_TYPE.BACKGROUND, TILE_COUNT);
                        tile.nTileRow = r;
                        tile.nTileCol = c;
                        tile.SetPosition(tile.TileWidth * (c - nRowCount / 2), 0.0f,
                                        tile.TileHeight * (nRowCount / 2 - r));
                        m_lstBackPlaneTiles.Add(tile);
                    }
                }
                for (int r = 0; r < nRowCount; r++)
                {
                    for (int c = 0; c < nRowCount; c++)
                    {
                        XMapPlaneTile tile = new XMapPlaneTile(device, this, 
                                               XMapPlaneTile.TILE_TYPE.FRONTMAP, TILE_COUNT);
                        tile.nTileRow = r;
                        tile.nTileCol = c;
                        TileKey key = new TileKey();
                        key.nRow = tile.nTileRow;
                        key.nCol = tile.nTileCol;
                        tile.SetPosition(tile.TileWidth * (c - nRowCount / 2), 0.0f,
                                        tile.TileHeight * (nRowCount / 2 - r));
                        m_dicFrontPlaneTiles.Add(key, tile);
                    }
                }
            }
        }
        #endregion
        #region === Setup Light ===
        /// <summary>
        /// With true, moves the sweeping directional light one 2.5 step and installs a white
        /// material and light 0 with lighting on. With false, turns light 0 and lighting off.
        /// Render brackets the mesh draw with true and false, so tiles, walls and overlays are
        /// drawn unlit.
        /// </summary>
        private void SetupLight(bool bEnable)//light test code
        {
            if (bEnable == true)
            {
                if (m_bRight == true)
                    m_lightX += 2.5f;
                else
                    m_lightX -= 2.5f;

                // The direction reverses at the ends: a step from 97.5 reaches 100, which flips
                // m_bRight, and the following calls walk back down to -100.
                if (m_lightX >= 100)
                    m_bRight = false;
                else if (m_lightX <= -100)
                    m_bRight = true;
                DxMaterial mtrl = new DxMaterial();
                mtrl.SetAmbientColor(0.5f, 0.5f, 0.5f, 0.5f);
                mtrl.SetDiffuseColor(1.0f, 1.0f, 1.0f, 1.0f);
                mtrl.SetSpecularColor(1.0f, 1.0f, 1.0f, 1.0f);
                device.SetMaterial(mtrl.PtrOutMaterial);

                #region = Light Setup =
                DxLight light = new DxLight();
                // Direction (x, x - 150, -x) before normalising; at x = 0 it points straight down.
                DxVector3 dir = new DxVector3(m_lightX, -150.0f + m_lightX, -m_lightX);
                dir.Normalize(dir.PtrOutVector);
                light.SetType(LightType.Directional);
                light.Range = 1000.0f;
                light.SetDiffuse(1.0f, 1.0f, 1.0f, 1.0f);
                light.SetAmbient(0.5f, 0.5f, 0.5f, 0.5f);
                light.SetSpecular(1.0f, 1.0f, 1.0f, 1.0f);
                light.SetDirection(dir.PtrOutVector);
                device.SetLight(0, light.PtrOutLight);
                device.LightEnable(0, true);
                device.SetRenderState(RenderStateType.Lighting, true);
                // The wrappers are released right after use; the device has already been given the
                // values.
                mtrl.Dispose();
                light.Dispose();
                dir.Dispose();
                #endregion
            }
            else
            {
                device.LightEnable(0, false);
                device.SetRenderState(RenderStateType.Lighting, false);
            }
        }
        #endregion
        #region === Rendering Map Plane ===
        /// <summary>
        /// Draws one frame in this order: the map (mesh or tiles), walls, icons, then 2D overlays,
        /// layout buttons, the GPS readout and the mini-map outline. In tile mode, front tiles are
        /// recycled after they are drawn, so tile moves show on the next frame. In GPS setup mode
        /// only the GPS points are drawn as icons, and the multi-select box, wall lines and PTZ box
        /// are skipped.
        /// </summary>
        public void Render()
        {
            DxMatrix matPlane = new DxMatrix();
            matPlane.Translation(0.0f, 0.0f, 0.0f);

            if (m_bRenderMapMesh == true)
            {
                if (m_MapMesh != null)
                {
                    SetupLight(true);
                    DxMatrix matBefore = new DxMatrix();
                    // The mesh world scale is 0.2 times the map scale on every axis; with the
                    // default of 1.54 that is 0.308. Both matrices are uniform scalings, so their
                    // order does not change the result.
                    matBefore.Scaling(0.2f, 0.2f, 0.2f);
                    matPlane.Scaling(m_fMapScale, m_fMapScale, m_fMapScale);
                    matPlane.Multiply(matBefore.PtrOutMatrix, matPlane.PtrOutMatrix);
                    device.SetDeviceWorldMatrix(matPlane.PtrOutMatrix);
                    // Subsets beyond the texture array, or with a null texture, are drawn with
                    // whatever texture stage 0 still holds.
                    for (int i = 0; i < m_MapMesh.nMaterialNum; i++)
                    {
                        if (i < m_lstMapMeshTex.Length)
                        {
                            if (m_lstMapMeshTex[i] != null)
                            {
                                device.SetTexture(0, m_lstMapMeshTex[i].PtrOutTexture);
                            }
                        }
                        m_MapMesh.DrawSubset(i);
                    }
                    SetupLight(false);
                    matBefore.Dispose();
                }
            }
            else
            {
                // Tiles are drawn under an identity world matrix.
                device.SetDeviceWorldMatrix(matPlane.PtrOutMatrix);
                #region Background Tiles
                // Background tiles are drawn first and front tiles after them, so front tiles
                // cover the background.
                lock (m_lstBackPlaneTiles)
                {
                    for (int i = 0; i < m_lstBackPlaneTiles.Count; i++)
                    {
                        m_lstBackPlaneTiles[i].Render();
                    }
                }
                #endregion
                #region Front Tiles
                lock (m_dicFrontPlaneTiles)
                {
                    foreach (KeyValuePair<TileKey, XMapPlaneTile> entry in m_dicFrontPlaneTiles)
                    {
                        XMapPlaneTile tile = entry.Value;
                        tile.Render();
                    }
                }
                // Recycling happens after drawing and takes the same front-tile lock as the loader
                // thread.
                SetMapPlaneTilePosition();
                #endregion
            }

            RenderWallPlane();

            #region === Render Object & IconText & Multi Select BOX====
            // In GPS setup mode only the control points are shown.
            if (m_bGpsSetupMode)
            {
                lock (m_lstGPSObjList)
                {
                    #region === Render Objects ===
                    for (int i = 0; i < m_lstGPSObjList.Count; i++)
                    {
                        if (m_lstGPSObjList[i] != null)
                        {
                            // Render Object for View Type
                            m_lstGPSObjList[i].Render2DIcon(m_Parent.bSetupMode);
                        }
                    }
                    // Labels are drawn in a second pass so every label lands on top of all icons
                    // rather than under icons drawn later.
                    for (int i = 0; i < m_lstGPSObjList.Count; i++)
                    {
                        if (m_lstGPSObjList[i] != null)
                        {
                            // Render Object Info Space Text For 2D Icon Mode            
                            m_lstGPSObjList[i].RenderObjectInfoSpaceTextFor2DIcon();
                        }
                    }
                    #endregion
                }
            }
            else    // not GPS
            {
                lock (m_ObjectsList)
                {
                    #region === Render Objects ===
                    for (int i = 0; i < m_ObjectsList.Count; i++)
                    {
                        if (m_ObjectsList[i] != null)
                        {
                            // Arrow Angle Setup for Camera / PTZ only
                            if (m_ObjectsList[i].m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.CAM_MAP_ICON ||
                                m_ObjectsList[i].m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.CAM_STATIC_ICON)
                            {
                                // An object of a camera kind must hold a Camera in ObjectUnit
                                // here, because the cast is direct. PTZ-capable cameras apply any
                                // pending pan report before they are drawn.
                                if (((long)((CommonLib.Channels.Camera)m_ObjectsList[i].ObjectUnit).Capability &
                                    (long)CommonLib.Channels.Entities.CAMERA_CAP_TYPE.CAP_PTZ) ==
                                    (long)CommonLib.Channels.Entities.CAMERA_CAP_TYPE.CAP_PTZ)
                                {
                                    SetObjectPTZAngle(m_ObjectsList[i]);
                                }
                            }
                            // Render Object for View Type
                            m_ObjectsList[i].Render2DIcon(m_Parent.bSetupMode);
                        }
                    }
                    // Labels are drawn in a second pass so they sit over every icon.
                    for (int i = 0; i < m_ObjectsList.Count; i++)
                    {
                        if (m_ObjectsList[i] != null)
                        {
                            // Render Object Info Space Text For 2D Icon Mode
                            m_ObjectsList[i].RenderObjectInfoSpaceTextFor2DIcon();
                        }
                    }
                    // Tooltips appear only outside setup mode and never on the mini map.
                    if (m_Parent.bSetupMode == false && m_Parent.nMapType != MAP_TYPE.MINI_MAP)
                    {
                        for (int i = 0; i < m_ObjectsList.Count; i++)
                        {
                            if (m_ObjectsList[i] != null)
                            {
                                if (m_ObjectsList[i].bPickinged == true)
                                    m_ObjectsList[i].Render_Tooltip();
                            }
                        }
                    }
                    #endregion
                }

                // Each overlay below redraws m_TexMapInfo from scratch and blits it immediately,
                // so their order decides which is drawn over which on screen.
                RenderMultiSelectArea();
                if (m_bWallSetupMode) RenderWallLine();
                if (m_Parent.bSetupMode == false) RenderPanoramaPTZArea();
            }
            #endregion

            // Layout buttons are drawn only when the parent shows layout groups and
            // Set_LayoutGroup has created the strip.
            if (m_Parent.bLayoutGroup && m_LayoutBtnScroll != null)
            {
                m_LayoutBtnScroll.Render();
            }
            matPlane.Dispose();

            // The GPS readout and the mini-map outline run in every mode.
            RenderGPSInfo();
            RenderMiniMapOutLine();
        }

        /// <summary>
        /// Draws the converted mouse position in the top-left corner, at y = 0 and y = 15, using
        /// the font chosen by nFontNum. It draws only when fewer than two GPS points have a
        /// longitude or latitude of exactly 0.
        /// </summary>
        public void RenderGPSInfo()
        {
            lock (m_lstGPSObjList)
            {
                // === 3D Location for GPS ===
                int _gpscnt = 0;
                for (int i = 0; i < m_lstGPSObjList.Count; i++)
                {
                    if (m_lstGPSObjList[i].Longitude == 0 || m_lstGPSObjList[i].Latitude == 0) _gpscnt++;
                }
                if (_gpscnt < 2)
                {
                    float longitude = 0.0f, latitude = 0.0f;
                    Calc_GPSPos(ref longitude, ref latitude);
                    m_spGPSInfo.Begin(SpriteFlags.AlphaBlend);

                    #region Draw Text
                    // Local coordinates are printed as raw X/Y values; global coordinates go
                    // through GetGpsString first.
                    if (m_nMapCoordType == CommonLib.MAP_COORD_TYPE.LOCAL_COORD)
                    {
                        string txt_X = "X: " + longitude.ToString();
                        m_lstD3dFont[nFontNum].DrawString(m_spGPSInfo.PtrOutSprite, txt_X, 0, 0,
                                                    Color.FromArgb(255, 255, 255).ToArgb());
                        string txt_Y = "Y: " + latitude.ToString();
                        m_lstD3dFont[nFontNum].DrawString(m_spGPSInfo.PtrOutSprite, txt_Y, 0, 15,
                                                    Color.FromArgb(255, 255, 255).ToArgb());
                    }
                    else if (m_nMapCoordType == CommonLib.MAP_COORD_TYPE.GLOBAL_COORD)
                    {
                        string strLongitude = "";
                        string strLatitude = "";
                        GetGpsString(longitude, latitude, ref strLongitude, ref strLatitude);
                        m_lstD3dFont[nFontNum].DrawString(m_spGPSInfo.PtrOutSprite, strLongitude, 0, 0,
                                                    Color.FromArgb(255, 255, 255).ToArgb());
                        m_lstD3dFont[nFontNum].DrawString(m_spGPSInfo.PtrOutSprite, strLatitude, 0, 15,
                                                    Color.FromArgb(255, 255, 255).ToArgb());
                    }
                    #endregion
                    m_spGPSInfo.End();
                }
            }
        }

        /// <summary>
        /// Draws one 3-pixel green line from IconCenter to TileCenter onto the shared overlay
        /// texture, then blits the whole texture at the screen origin. The unlock is in finally, so
        /// the texture is unlocked even when drawing throws.
        /// </summary>
        public void RenderIconTileLine(PointF IconCenter, PointF TileCenter)
        {
            int lock_ret = 0;
            //--------- Draw The Sprite for Icon Info -------------------------------
            try
            {
                IntPtr ptr = m_TexMapInfo.LockRectangle(0, LockFlags.Discard, out lock_ret);
                // lock_ret holds the row pitch. Zero or a null pointer means the lock failed, and
                // the GDI+ drawing is then skipped.
                if (lock_ret != 0 && ptr != System.IntPtr.Zero)
                {
                    // Wraps the locked texture memory directly, with the returned pitch as
                    // stride. The bitmap must be released before UnlockRectangle runs.
                    using (Bitmap rectBitmap = new Bitmap(m_TexMapInfo.nWidth, m_TexMapInfo.nHeight,
                        lock_ret, PixelFormat.Format32bppPArgb, ptr))
                    {
                        using (Graphics grp = Graphics.FromImage(rectBitmap))
                        {
                            grp.Clear(Color.FromArgb(0, 0, 0, 0));
                            grp.DrawLine(new Pen(Color.FromArgb(255, 100, 230, 100), 3), IconCenter, TileCenter);
                        }
                    }

                }
            }
            catch (OverflowException)
            {
                // GDI+ line drawing can throw OverflowException for extreme coordinates; only that
                // exception is caught here, and it is logged together with both points.
                LogLib.LogManager.OutputDebugString(LogLib.LOG_LEVEL.LEVEL_4, this,
                    string.Format("[EXCEPTION] Failed to draw Icon Tile Line. {0}, {1}",
                                  IconCenter.ToString(), TileCenter.ToString())); 
            }
            finally
            {
                m_TexMapInfo.UnlockRectangle(0);
            }
            //-------------------------------------------------------------------------

            //-------------Render The Sprite-------------------------------------------
            DxVector2 center = new DxVector2(0.0f, 0.0f);
            m_ObjectInfoSprite.Begin(SpriteFlags.AlphaBlend);
            m_ObjectInfoSprite.Draw2DF(m_TexMapInfo.PtrOutTexture,
                                        new Rectangle(0, 0, m_TexMapInfo.nWidth, m_TexMapInfo.nHeight),
                                        new SizeF(m_TexMapInfo.nWidth, m_TexMapInfo.nHeight),
                                        new PointF(0, 0), center.PtrOutVector, 0.0f,
                                        Color.FromArgb(255, 255, 255, 255).ToArgb());
            m_ObjectInfoSprite.End();
            center.Dispose();
            //-------------------------------------------------------------------------
        }

        /// <summary>
        /// Draws every wall quad with alpha blending (source alpha and inverse source alpha) under
        /// a uniform map-scale world matrix, which turns the unscaled wall coordinates into world
        /// positions. All walls share the wall texture and the six-index buffer, and each draw uses
        /// four vertices and two triangles.
        /// </summary>
        private void RenderWallPlane()
        {
            if (m_Parent.m_rParams.nViewerType == CommonLib.MAN_TYPE.MAX_CNT) return;

            DxMatrix matPlane = new DxMatrix();
            matPlane.Translation(0.0f, 0.0f, 0.0f);
            matPlane.Scaling(m_fMapScale, m_fMapScale, m_fMapScale);
            device.SetRenderState(RenderStateType.AlphaBlendEnable, true);
            device.SetRenderState(RenderStateType.DiffuseMaterialSource, 0);
            device.SetTextureStageState(0, TextureStageStateType.AlphaOperation, 16);
            device.SetRenderState(RenderStateType.SourceBlend, (int)D3DBlend.SourceAlpha);
            device.SetRenderState(RenderStateType.DestinationBlend, (int)D3DBlend.InvSourceAlpha);
            device.SetDeviceWorldMatrix(matPlane.PtrOutMatrix);
            for (int i = 0; i < m_lstWallVertexBuf.Count; i++)
            {
                device.SetTexture(0, m_texWall.PtrOutTexture);
                device.SetStreamSource(m_lstWallVertexBuf[i].PtrOutVertexBuffer, m_lstWallVertexBuf[i].nVetexTypeSize);
                device.SetFVF(m_lstWallVertexBuf[i].DwD3DFVF);
                device.SetIndices(m_WallIndexBuf.PtrOutIndexBuffer);
                device.DrawIndexedPrimitive(0, 4, 2);
            }
            matPlane.Dispose();
        }

        /// <summary>
        /// In wall setup mode, draws every finished wall as a 2-pixel screen line: red when picked,
        /// otherwise blue when selected, otherwise green. Wall ends are scaled by m_fMapScale and
        /// projected by the parent before drawing.
        /// </summary>
        private void RenderWallLine()
        {
            //--------- draw The Sprite for Icon Info -------------------------------
            if (m_bWallSetupMode)
            {
                int lock_ret = 0;
                IntPtr ptr = System.IntPtr.Zero;
                ptr = m_TexMapInfo.LockRectangle(0, LockFlags.Discard, out lock_ret);
                if (lock_ret != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap rectBitmap = new Bitmap(m_TexMapInfo.nWidth, m_TexMapInfo.nHeight,
                        lock_ret, PixelFormat.Format32bppPArgb, ptr))
                    {
                        using (Graphics grp = Graphics.FromImage(rectBitmap))
                        {
                            grp.Clear(Color.FromArgb(0, 0, 0, 0));
                            for (int i = 0; i < m_lstWall.Count; i++)
                            {
                                if (m_lstWall[i].bSetEndPos)
                                {
                                    Point start_pos = Get_2DPointFrom3DPoint(m_lstWall[i].StartPos.X * m_fMapScale,
                                                                              m_lstWall[i].StartPos.Y * m_fMapScale);
                                    Point end_pos = Get_2DPointFrom3DPoint(m_lstWall[i].EndPos.X * m_fMapScale,
                                                                              m_lstWall[i].EndPos.Y * m_fMapScale);

                                    if (m_lstWall[i].bPicked == true)
                                    {
                                        grp.DrawLine(new Pen(Color.Red, 2), start_pos, end_pos);
                                    }
                                    else if (m_lstWall[i].bSelected == true)
                                    {
                                        grp.DrawLine(new Pen(Color.Blue, 2), start_pos, end_pos);
                                    }
                                    else
                                    {
                                        grp.DrawLine(new Pen(Color.Green, 2), start_pos, end_pos);
                                    }
                                }
                            }
                        }
                    }
                    m_TexMapInfo.UnlockRectangle(0);
                }
                //-------------Render The Sprite-------------------------------------------
                DxVector2 center = new DxVector2(0.0f, 0.0f);
                m_ObjectInfoSprite.Begin(SpriteFlags.AlphaBlend);
                m_ObjectInfoSprite.Draw2DF(m_TexMapInfo.PtrOutTexture,
                                            new Rectangle(0, 0, m_TexMapInfo.nWidth, m_TexMapInfo.nHeight),
                                            new SizeF(m_TexMapInfo.nWidth, m_TexMapInfo.nHeight),
                                            new PointF(0, 0), center.PtrOutVector, 0.0f,
                                            Color.FromArgb(255, 255, 255, 255).ToArgb());
                m_ObjectInfoSprite.End();
                center.Dispose();
                //-------------------------------------------------------------------------
            }
        }
        /// <summary>
        /// Recreates the shared overlay texture at the parent's current TileRect size. Every
        /// overlay that uses m_TexMapInfo depends on this texture matching the view.
        /// </summary>
        public void ResetMiniMapOutLineTexture()
        {
            if (m_TexMapInfo != null) { m_TexMapInfo.Dispose(); m_TexMapInfo = null; }
            m_TexMapInfo = new DxTexture(device.PtrOutDevice, m_Parent.TileRect.Width, m_Parent.TileRect.Height,
                      0, Usage.None, Format.A8R8G8B8, Pool.Managed);
        }
        /// <summary>
        /// Mini map only: draws a 2-pixel white border around the whole overlay texture.
        /// </summary>
        private void RenderMiniMapOutLine()
        {
            if (m_Parent.nMapType != MAP_TYPE.MINI_MAP) return;
            int lock_ret = 0;
            IntPtr ptr = System.IntPtr.Zero;
            ptr = m_TexMapInfo.LockRectangle(0, LockFlags.Discard, out lock_ret);
            if (lock_ret != 0 && ptr != System.IntPtr.Zero)
            {
                using (Bitmap rectBitmap = new Bitmap(m_TexMapInfo.nWidth, m_TexMapInfo.nHeight,
                    lock_ret, PixelFormat.Format32bppPArgb, ptr))
                {
                    using (Graphics grp = Graphics.FromImage(rectBitmap))
                    {
                        grp.Clear(Color.FromArgb(0, 0, 0, 0));
                        grp.DrawRectangle(new Pen(Color.White, 2), new Rectangle(0, 0, m_TexMapInfo.nWidth,
                                                                                       m_TexMapInfo.nHeight));
                    }
                }
                m_TexMapInfo.UnlockRectangle(0);
            }
            //-------------Render The Sprite-------------------------------------------
            DxVector2 center = new DxVector2(0.0f, 0.0f);
            m_ObjectInfoSprite.Begin(SpriteFlags.AlphaBlend);
            m_ObjectInfoSprite.Draw2DF(m_TexMapInfo.PtrOutTexture,
                                        new Rectangle(0, 0, m_TexMapInfo.nWidth, m_TexMapInfo.nHeight),
                                        new SizeF(m_TexMapInfo.nWidth, m_TexMapInfo.nHeight),
                                        new PointF(0, 0), center.PtrOutVector, 0.0f,
                                        Color.FromArgb(255, 255, 255, 255).ToArgb());
            m_ObjectInfoSprite.End();
            center.Dispose();
        }
        #region === PTZ Rect Ctrl ===
        /// <summary>
        /// Panorama view only, and only while the PTZ box is visible. It recomputes the screen
        /// rectangles of the image and the PTZ box, then draws four 10-pixel corner handles, the
        /// box fill and its border. Handles, fill and border are drawn more opaque while the
        /// matching handle or the body is active.
        /// </summary>
        private void RenderPanoramaPTZArea()
        {
            if (m_Parent.nMapType != MAP_TYPE.PANORAMA_MAP) return;
            if (m_bPTZRectVisiable == false) return;

            Calc_ImageArea2DRect();
            Calc_PTZAreaRectFromPTZMapRect();

            int lock_ret = 0;
            IntPtr ptr = System.IntPtr.Zero;
            ptr = m_TexMapInfo.LockRectangle(0, LockFlags.Discard, out lock_ret);
            if (lock_ret != 0 && ptr != System.IntPtr.Zero)
            {
                using (Bitmap rectBitmap = new Bitmap(m_TexMapInfo.nWidth, m_TexMapInfo.nHeight,
                    lock_ret, PixelFormat.Format32bppPArgb, ptr))
                {
                    using (Graphics grp = Graphics.FromImage(rectBitmap))
                    {
                        grp.Clear(Color.FromArgb(0, 0, 0, 0));
                        // For a box narrower or lower than 25 pixels, the handles are drawn
                        // outside its corners so they do not cover it. CheckPTZAreaModifyArea
                        // tests the same positions, so the two must change together.
                        if (m_rectPTZArea2D.Width < 25 || m_rectPTZArea2D.Height < 25)
                        {
                            if (m_bPTZRectEdge1_Enable)
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(200, 255, 0, 20)),
                                    new Rectangle(m_rectPTZArea2D.X - 10, m_rectPTZArea2D.Y - 10, 10, 10));
                            }
                            else
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 20, 50)),
                                    new Rectangle(m_rectPTZArea2D.X - 10, m_rectPTZArea2D.Y - 10, 10, 10));
                            }
                            if (m_bPTZRectEdge2_Enable)
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(200, 255, 0, 50)),
                                    new Rectangle(m_rectPTZArea2D.X + m_rectPTZArea2D.Width, m_rectPTZArea2D.Y - 10,
                                                  10, 10));
                            }
                            else
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 20, 50)),
                                    new Rectangle(m_rectPTZArea2D.X + m_rectPTZArea2D.Width, m_rectPTZArea2D.Y - 10,
                                                  10, 10));
                            }
                            if (m_bPTZRectEdge3_Enable)
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(200, 255, 0, 50)),
                                    new Rectangle(m_rectPTZArea2D.X + m_rectPTZArea2D.Width,
                                        m_rectPTZArea2D.Y + m_rectPTZArea2D.Height, 10, 10));
                            }
                            else
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 20, 50)),
                                    new Rectangle(m_rectPTZArea2D.X + m_rectPTZArea2D.Width,
                                        m_rectPTZArea2D.Y + m_rectPTZArea2D.Height, 10, 10));
                            }
                            if (m_bPTZRectEdge4_Enable)
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(200, 255, 0, 50)),
                                    new Rectangle(m_rectPTZArea2D.X - 10, m_rectPTZArea2D.Y + m_rectPTZArea2D.Height,
                                                  10, 10));
                            }
                            else
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 20, 50)),
                                    new Rectangle(m_rectPTZArea2D.X - 10, m_rectPTZArea2D.Y + m_rectPTZArea2D.Height,
                                                  10, 10));
                            }

                        }
                        else
                        {
                            if (m_bPTZRectEdge1_Enable)
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(200, 255, 0, 20)),
                                    new Rectangle(m_rectPTZArea2D.X, m_rectPTZArea2D.Y, 10, 10));
                            }
                            else
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 20, 50)),
                                    new Rectangle(m_rectPTZArea2D.X, m_rectPTZArea2D.Y, 10, 10));
                            }

                            if (m_bPTZRectEdge2_Enable)
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(200, 255, 0, 50)),
                                    new Rectangle(m_rectPTZArea2D.X + m_rectPTZArea2D.Width - 10, m_rectPTZArea2D.Y,
                                                  10, 10));
                            }
                            else
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 20, 50)),
                                    new Rectangle(m_rectPTZArea2D.X + m_rectPTZArea2D.Width - 10, m_rectPTZArea2D.Y,
                                                  10, 10));
                            }

                            if (m_bPTZRectEdge3_Enable)
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(200, 255, 0, 50)),
                                    new Rectangle(m_rectPTZArea2D.X + m_rectPTZArea2D.Width - 10,
                                        m_rectPTZArea2D.Y + m_rectPTZArea2D.Height - 10, 10, 10));
                            }
                            else
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 20, 50)),
                                    new Rectangle(m_rectPTZArea2D.X + m_rectPTZArea2D.Width - 10,
                                        m_rectPTZArea2D.Y + m_rectPTZArea2D.Height - 10, 10, 10));
                            }

                            if (m_bPTZRectEdge4_Enable)
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(200, 255, 0, 50)),
                                    new Rectangle(m_rectPTZArea2D.X, m_rectPTZArea2D.Y + m_rectPTZArea2D.Height - 10,
                                                  10, 10));
                            }
                            else
                            {
                                grp.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 20, 50)),
                                    new Rectangle(m_rectPTZArea2D.X, m_rectPTZArea2D.Y + m_rectPTZArea2D.Height - 10,
                                                  10, 10));
                            }
                        }

                        // The fill is more opaque while the box is being moved.
                        if (m_bPTZRectPos_Enable)
                        {
                            grp.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 50, 50)), m_rectPTZArea2D);
                        }
                        else
                        {
                            grp.FillRectangle(new SolidBrush( Color.FromArgb(100, 255, 150, 100)), m_rectPTZArea2D);
                        }

                        // The border is more opaque while the box is being resized.
                        if (m_bPTZRectSize_Enable)
                        {
                            grp.DrawRectangle(new Pen(Color.FromArgb(220, 255, 50, 50), 2), m_rectPTZArea2D);
                        }
                        else
                        {
                            grp.DrawRectangle(new Pen(Color.FromArgb(180, 255, 150, 100), 2), m_rectPTZArea2D);
                        }
                    }
                }
                m_TexMapInfo.UnlockRectangle(0);
            }
            //-------------Render The Sprite-------------------------------------------
            DxVector2 center = new DxVector2(0.0f, 0.0f);
            m_ObjectInfoSprite.Begin(SpriteFlags.AlphaBlend);
            m_ObjectInfoSprite.Draw2DF(m_TexMapInfo.PtrOutTexture,
                                        new Rectangle(0, 0, m_TexMapInfo.nWidth, m_TexMapInfo.nHeight),
                                        new SizeF(m_TexMapInfo.nWidth, m_TexMapInfo.nHeight),
                                        new PointF(0, 0), center.PtrOutVector, 0.0f,
                                        Color.FromArgb(255, 255, 255, 255).ToArgb());
            m_ObjectInfoSprite.End();
            center.Dispose();
        }
        #endregion
        /// <summary>
        /// While a drag is in progress, fills and outlines the quad spanned by the drag start and
        /// the current point. Building it from those two corners works for any drag direction.
        /// </summary>
        private void RenderMultiSelectArea()
        {
            if (m_bMultiSelect == false) return;
            int lock_ret = 0;
            IntPtr ptr = System.IntPtr.Zero;
            ptr = m_TexMapInfo.LockRectangle(0, LockFlags.Discard, out lock_ret);
            if (lock_ret != 0 && ptr != System.IntPtr.Zero)
            {
                using (Bitmap rectBitmap = new Bitmap(m_TexMapInfo.nWidth, m_TexMapInfo.nHeight,
                    lock_ret, PixelFormat.Format32bppPArgb, ptr))
                {
                    using (Graphics grp = Graphics.FromImage(rectBitmap))
                    {
                        Point[] pdw = new Point[4];
                        pdw[0].X = m_posMultiSelectStrat.X; pdw[0].Y = m_posMultiSelectStrat.Y;
                        pdw[1].X = m_posMultiSelectNow.X; pdw[1].Y = m_posMultiSelectStrat.Y;
                        pdw[2].X = m_posMultiSelectNow.X; pdw[2].Y = m_posMultiSelectNow.Y;
                        pdw[3].X = m_posMultiSelectStrat.X; pdw[3].Y = m_posMultiSelectNow.Y;

                        grp.Clear(Color.FromArgb(0, 0, 0, 0));
                        grp.FillPolygon(new SolidBrush(Color.FromArgb(100, 100, 150, 255)), pdw);
                        grp.DrawPolygon(new Pen(Color.FromArgb(220, 100, 150, 255), 2), pdw);

                        Array.Clear(pdw, 0, 4);
                        Array.Resize(ref pdw, 0);
                    }
                }
                m_TexMapInfo.UnlockRectangle(0);
            }
            //-------------Render The Sprite-------------------------------------------
            DxVector2 center = new DxVector2(0.0f, 0.0f);
            m_ObjectInfoSprite.Begin(SpriteFlags.AlphaBlend);
            m_ObjectInfoSprite.Draw2DF(m_TexMapInfo.PtrOutTexture,
                                        new Rectangle(0, 0, m_TexMapInfo.nWidth, m_TexMapInfo.nHeight),
                                        new SizeF(m_TexMapInfo.nWidth, m_TexMapInfo.nHeight),
                                        new PointF(0, 0), center.PtrOutVector, 0.0f,
                                        Color.FromArgb(255, 255, 255, 255).ToArgb());
            m_ObjectInfoSprite.End();
            center.Dispose();
        }

        /// <summary>
        /// Formats decimal degrees as degree, minute and second text, with seconds rounded to two
        /// places. Example: 127.5 gives 127 degrees, then 0.5 * 60 = 30 minutes, then 0 seconds.
        /// The E/W or N/S letter comes from the signs, and the W and S branches print absolute
        /// values.
        /// </summary>
        private void GetGpsString(float fLongitude, float fLatitude, ref string strLongitude, ref string strLatitude)
        {
            float deg_longitude = (float)Math.Floor(fLongitude);
            float min_longitude = (float)Math.Floor((fLongitude - deg_longitude) * 60);
            float sec_longitude = (((fLongitude - deg_longitude) * 60) - min_longitude) * 60;
            sec_longitude = (float)Math.Round(sec_longitude, 2);

            float deg_latitude = (float)Math.Floor(fLatitude);
            float min_latitude = (float)Math.Floor((fLatitude - deg_latitude) * 60);
            float sec_latitude = (((fLatitude - deg_latitude) * 60) - min_latitude) * 60;
            sec_latitude = (float)Math.Round(sec_latitude, 2);

            // Math.Floor makes the degree part negative for any negative input, so negative values
            // always take the W or S branch.
            if (deg_longitude >= 0 && min_longitude >= 0 && sec_longitude >= 0)
            {
                strLongitude = "E: " + deg_longitude.ToString() + "º " +
                                       min_longitude.ToString() + "\" " +
                                       sec_longitude.ToString() + "''";
            }
            else
            {
                strLongitude = "W: " + Math.Abs(deg_longitude).ToString() + "º " +
                                       Math.Abs(min_longitude).ToString() + "\" " +
                                       Math.Abs(sec_longitude).ToString() + "''";
            }
            if (deg_latitude >= 0 && min_latitude >= 0 && sec_latitude >= 0)
            {
                strLatitude = "N: " + deg_latitude.ToString() + "º " +
                                      min_latitude.ToString() + "\" " +
                                      sec_latitude.ToString() + "''";
            }
            else
            {
                strLatitude = "S: " + Math.Abs(deg_latitude).ToString() + "º " +
                                      Math.Abs(min_latitude).ToString() + "\" " +
                                      Math.Abs(sec_latitude).ToString() + "''";
            }
        }

        #endregion
        #region === Calc Pos from Tile ===
        /// <summary>
        /// Converts the whole map image to a world rectangle at 0.06 world units per pixel (180 /
        /// 3000), centred on the origin with the image top at positive Z. It then scales the
        /// rectangle by m_fMapScale and projects two corners to get m_rectImageArea2D. An image
        /// with either side at 3000 pixels or more is first shrunk so that its longer side counts
        /// as 3000.
        /// </summary>
        public void Calc_ImageArea2DRect()
        {
            float map_size = 3000.0f;
            float map_factor = 180.0f / map_size;
            if (m_nMapImageWidth < map_size && m_nMapImageHeight < map_size)
            {
                // Example: a 2000 by 1000 image gives X -60, Y 30, W 120 and H 60, which become X
                // -92.4, Y 46.2, W 184.8 and H 92.4 at scale 1.54. The halving uses integer
                // division, so an odd width loses half a pixel.
                m_rectPTZArea3D.X = -(m_nMapImageWidth / 2) * map_factor;
                m_rectPTZArea3D.Y = (m_nMapImageHeight / 2) * map_factor;
                m_rectPTZArea3D.Width = m_nMapImageWidth * map_factor;
                m_rectPTZArea3D.Height = m_nMapImageHeight * map_factor;
            }
            else
            {
                // Example: a 6000 by 3000 image gives zoomout 0.5 and then X -90, Y 45, W 180 and
                // H 90 before scaling.
                float zoomout = 0.0f;
                if (m_nMapImageWidth > m_nMapImageHeight)
                {
                    zoomout = map_size / m_nMapImageWidth;
                }
                else
                {
                    zoomout = map_size / m_nMapImageHeight;
                }
                m_rectPTZArea3D.X = -((m_nMapImageWidth / 2) * zoomout) * map_factor;
                m_rectPTZArea3D.Y = ((m_nMapImageHeight / 2) * zoomout) * map_factor;
                m_rectPTZArea3D.Width = (m_nMapImageWidth * zoomout) * map_factor;
                m_rectPTZArea3D.Height = (m_nMapImageHeight * zoomout) * map_factor;
            }

            m_rectPTZArea3D.X *= m_fMapScale;
            m_rectPTZArea3D.Y *= m_fMapScale;
            m_rectPTZArea3D.Width *= m_fMapScale;
            m_rectPTZArea3D.Height *= m_fMapScale;
            // Projects (X, Y) and (Right, Bottom) = (X + W, Y + H). The screen width is the
            // difference in X, and the height is the first Y minus the second.
            Point pos_xLeftTop = m_Parent.Get_2DPointFrom3DPoint(m_rectPTZArea3D.X, m_rectPTZArea3D.Y);
            Point pos_xRightBottom = m_Parent.Get_2DPointFrom3DPoint(m_rectPTZArea3D.Right, m_rectPTZArea3D.Bottom);
            m_rectImageArea2D.X = pos_xLeftTop.X;
            m_rectImageArea2D.Y = pos_xLeftTop.Y;
            m_rectImageArea2D.Width = pos_xRightBottom.X - pos_xLeftTop.X;
            m_rectImageArea2D.Height = pos_xLeftTop.Y - pos_xRightBottom.Y;
        }

        /// <summary>
        /// Applies the same mapping as Calc_ImageArea2DRect to the PTZ box in image pixels: image X
        /// grows rightward from -width/2, and image Y grows downward from +height/2. Example with a
        /// 2000 by 1000 image and the box at (500, 200): X = -(1000 - 500) * 0.06 = -30 and Y =
        /// (500 - 200) * 0.06 = 18 before scaling. The projected result goes into m_rectPTZArea2D.
        /// </summary>
        public void Calc_PTZAreaRectFromPTZMapRect()
        {
            float map_size = 3000.0f;
            float map_factor = 180.0f / map_size;
            if (m_nMapImageWidth < map_size && m_nMapImageHeight < map_size)
            {
                m_rectPTZArea3D.X = -((m_nMapImageWidth / 2) - m_rectPTZAreaImage.X) * map_factor;
                m_rectPTZArea3D.Y = ((m_nMapImageHeight / 2) - m_rectPTZAreaImage.Y) * map_factor;
                m_rectPTZArea3D.Width = m_rectPTZAreaImage.Width * map_factor;
                m_rectPTZArea3D.Height = m_rectPTZAreaImage.Height * map_factor;
            }
            else
            {
                float zoomout = 0.0f;
                if (m_nMapImageWidth > m_nMapImageHeight)
                {
                    zoomout = map_size / m_nMapImageWidth;
                }
                else
                {
                    zoomout = map_size / m_nMapImageHeight;
                }
                m_rectPTZArea3D.X = -((m_nMapImageWidth / 2) - m_rectPTZAreaImage.X) * zoomout * map_factor;
                m_rectPTZArea3D.Y = ((m_nMapImageHeight / 2) - m_rectPTZAreaImage.Y) * zoomout * map_factor;
                m_rectPTZArea3D.Width = m_rectPTZAreaImage.Width * zoomout * map_factor;
                m_rectPTZArea3D.Height = m_rectPTZAreaImage.Height * zoomout * map_factor;
            }

            m_rectPTZArea3D.X *= m_fMapScale;
            m_rectPTZArea3D.Y *= m_fMapScale;
            m_rectPTZArea3D.Width *= m_fMapScale;
            m_rectPTZArea3D.Height *= m_fMapScale;
            Point pos_xLeftTop = m_Parent.Get_2DPointFrom3DPoint(m_rectPTZArea3D.X, m_rectPTZArea3D.Y);
            Point pos_xRightBottom = m_Parent.Get_2DPointFrom3DPoint(m_rectPTZArea3D.Right, m_rectPTZArea3D.Bottom);
            m_rectPTZArea2D.X = pos_xLeftTop.X;
            m_rectPTZArea2D.Y = pos_xLeftTop.Y;
            m_rectPTZArea2D.Width = pos_xRightBottom.X - pos_xLeftTop.X;
            m_rectPTZArea2D.Height = pos_xLeftTop.Y - pos_xRightBottom.Y;
        }
        #endregion

        #region === Miscellaneous ===
        /// <summary>
        /// Converts a screen offset to image pixels using the image-to-screen ratio. Unlike the
        /// other PTZ helpers it does not subtract the image rectangle's origin. Example: a
        /// 2000-pixel-wide image shown 500 pixels wide gives ratio 4, so mouse X 100 becomes 400.
        /// </summary>
        public Point GetPTZAreaPosByDLBClick(int mouseX, int mouseY)
        {
            float ratio_x = (float)m_nMapImageWidth / (float)m_rectImageArea2D.Width;
            float ratio_y = (float)m_nMapImageHeight / (float)m_rectImageArea2D.Height;
            mouseX = (int)((mouseX) * ratio_x);
            mouseY = (int)((mouseY) * ratio_y);
            return new Point(mouseX, mouseY);
        }
        /// <summary>
        /// Records where inside the PTZ box the drag grabbed it, in image pixels, so
        /// SetPTZAreaPosition keeps that point under the cursor. bReset clears the offset.
        /// </summary>
        public void SetPTZAreaClickPosition(int mouseX, int mouseY, bool bReset)
        {
            if (bReset)
            {
                m_sizePTZAreaMouseClick.Width = 0;
                m_sizePTZAreaMouseClick.Height = 0;
            }
            else
            {
                float ratio_x = (float)m_nMapImageWidth / (float)m_rectImageArea2D.Width;
                float ratio_y = (float)m_nMapImageHeight / (float)m_rectImageArea2D.Height;
                mouseX = (int)((mouseX - m_rectImageArea2D.X) * ratio_x);
                mouseY = (int)((mouseY - m_rectImageArea2D.Y) * ratio_y);
                m_sizePTZAreaMouseClick.Width = mouseX - m_rectPTZAreaImage.X;
                m_sizePTZAreaMouseClick.Height = mouseY - m_rectPTZAreaImage.Y;
            }
        }
        /// <summary>
        /// Moves the box while body dragging is active, then clamps it inside the image. Example:
        /// ratio 4, image rectangle at screen X 100, mouse at 250 and grab offset 50 give X = 150 *
        /// 4 - 50 = 550; a 400-wide box in a 2000-wide image is capped at X = 1600.
        /// </summary>
        public void SetPTZAreaPosition(int mouseX, int mouseY)
        {
            if (m_bPTZRectPos_Enable == true)
            {
                float ratio_x = (float)m_nMapImageWidth / (float)m_rectImageArea2D.Width;
                float ratio_y = (float)m_nMapImageHeight / (float)m_rectImageArea2D.Height;
                m_rectPTZAreaImage.X = (int)((mouseX - m_rectImageArea2D.X) * ratio_x) - m_sizePTZAreaMouseClick.Width;
                m_rectPTZAreaImage.Y = (int)((mouseY - m_rectImageArea2D.Y) * ratio_y) - m_sizePTZAreaMouseClick.Height;
                if (m_rectPTZAreaImage.X < 0)
                {
                    m_rectPTZAreaImage.X = 0;
                }
                if (m_rectPTZAreaImage.Y < 0)
                {
                    m_rectPTZAreaImage.Y = 0;
                }
                if ((m_rectPTZAreaImage.X + m_rectPTZAreaImage.Width) > m_nMapImageWidth)
                {
                    m_rectPTZAreaImage.X = (m_nMapImageWidth - m_rectPTZAreaImage.Width);
                }
                if ((m_rectPTZAreaImage.Y + m_rectPTZAreaImage.Height) > m_nMapImageHeight)
                {
                    m_rectPTZAreaImage.Y = (m_nMapImageHeight - m_rectPTZAreaImage.Height);
                }
            }
        }
        /// <summary>
        /// Resizes the box from the active corner (1 top-left, 2 top-right, 3 bottom-right, 4
        /// bottom-left) while keeping m_ratioPTZArea1Zoom. new_w is the height implied by the
        /// width, and new_h is the width implied by the height; whichever dimension dominates
        /// drives the other, and the opposite corner stays fixed. Edges pushed past the image are
        /// clamped and the other side recomputed.
        /// </summary>
        public void SetPTZAreaSize(int mouseX, int mouseY)
        {
            if (m_bPTZRectSize_Enable == true)
            {
                float ratio_x = (float)m_nMapImageWidth / (float)m_rectImageArea2D.Width;
                float ratio_y = (float)m_nMapImageHeight / (float)m_rectImageArea2D.Height;
                int new_X = 0, new_Y = 0, new_W = 0, new_H = 0;
                mouseX = (int)((mouseX - m_rectImageArea2D.X) * ratio_x);
                mouseY = (int)((mouseY - m_rectImageArea2D.Y) * ratio_y);
                // Top-left corner: the cursor, clamped at 0, becomes the new origin. When the
                // width is derived, X moves so the right edge stays in place; when the height is
                // derived, Y moves so the bottom stays in place.
                if (m_bPTZRectEdge1_Enable)
                {
                    if (mouseX < 0) mouseX = 0;
                    if (mouseY < 0) mouseY = 0;
                    new_X = mouseX;
                    new_Y = mouseY;
                    new_W = m_rectPTZAreaImage.Width - (mouseX - m_rectPTZAreaImage.X);
                    new_H = m_rectPTZAreaImage.Height - (mouseY - m_rectPTZAreaImage.Y);
                    int new_w = (int)(new_W / m_ratioPTZArea1Zoom) + 1;
                    int new_h = (int)(new_H * m_ratioPTZArea1Zoom) + 1;
                    if (new_H > new_w)
                    {
                        new_W = new_h;
                        new_X = m_rectPTZAreaImage.Right - new_W;
                    }
                    else if (new_W > new_h)
                    {
                        new_H = new_w;
                        new_Y = m_rectPTZAreaImage.Bottom - new_H;
                    }
                    if (new_X < 0)
                    {
                        new_W += new_X;
                        new_H = (int)(new_W / m_ratioPTZArea1Zoom) + 1;
                        new_X = 0;
                        new_Y = m_rectPTZAreaImage.Bottom - new_H;
                    }
                    if (new_Y < 0)
                    {
                        new_H += new_Y;
                        new_W = (int)(new_H * m_ratioPTZArea1Zoom) + 1;
                        new_X = m_rectPTZAreaImage.Right - new_W;
                        new_Y = 0;
                    }
                }
                else if (m_bPTZRectEdge2_Enable)
                {
                    if (mouseY < 0) mouseY = 0;
                    new_X = m_rectPTZAreaImage.X;
                    new_Y = mouseY;
                    new_W = mouseX - m_rectPTZAreaImage.X;
                    new_H = m_rectPTZAreaImage.Height - (mouseY - m_rectPTZAreaImage.Y);
                    int new_w = (int)(new_W / m_ratioPTZArea1Zoom) + 1;
                    int new_h = (int)(new_H * m_ratioPTZArea1Zoom) + 1;
                    if (new_H > new_w)
                    {
                        new_W = new_h;
                    }
                    else if (new_W > new_h)
                    {
                        new_H = new_w;
                        new_Y = m_rectPTZAreaImage.Bottom - new_H;
                    }
                    if ((new_X + new_W) > m_nMapImageWidth)
                    {
                        new_W = (m_nMapImageWidth - new_X);
                        new_H = (int)(new_W / m_ratioPTZArea1Zoom) + 1;
                        new_Y = m_rectPTZAreaImage.Bottom - new_H;
                    }
                    if (new_Y < 0)
                    {
                        new_H += new_Y;
                        new_W = (int)(new_H * m_ratioPTZArea1Zoom) + 1;
                        new_X = m_rectPTZAreaImage.Right - new_W;
                        new_Y = 0;
                    }
                }
                else if (m_bPTZRectEdge3_Enable)
                {
                    // Example with the box at (100,100), 200 pixels high, ratio 2, and the cursor
                    // at image (600,400): new_W is 500 and new_H 300, so new_w = 251 and new_h =
                    // 601. Since 300 > 251, the width becomes 601 and the box is 601 by 300.
                    new_X = m_rectPTZAreaImage.X;
                    new_Y = m_rectPTZAreaImage.Y;
                    new_W = mouseX - m_rectPTZAreaImage.X;
                    new_H = mouseY - m_rectPTZAreaImage.Y;
                    int new_w = (int)(new_W / m_ratioPTZArea1Zoom) + 1;
                    int new_h = (int)(new_H * m_ratioPTZArea1Zoom) + 1;
                    if (new_H > new_w)
                    {
                        new_W = new_h;
                    }
                    else if (new_W > new_h)
                    {
                        new_H = new_w;
                    }
                    if ((new_X + new_W) > m_nMapImageWidth)
                    {
                        new_W = (m_nMapImageWidth - new_X);
                        new_H = (int)(new_W / m_ratioPTZArea1Zoom) + 1;
                    }
                    if ((new_Y + new_H) > m_nMapImageHeight)
                    {
                        new_H = (m_nMapImageHeight - new_Y);
                        new_W = (int)(new_H * m_ratioPTZArea1Zoom) + 1;
                    }
                }
                else if (m_bPTZRectEdge4_Enable)
                {
                    if (mouseX < 0) mouseX = 0;
                    new_X = mouseX;
                    new_Y = m_rectPTZAreaImage.Y;
                    new_W = m_rectPTZAreaImage.Width - (mouseX - m_rectPTZAreaImage.X);
                    new_H = mouseY - m_rectPTZAreaImage.Y;
                    int new_w = (int)(new_W / m_ratioPTZArea1Zoom) + 1;
                    int new_h = (int)(new_H * m_ratioPTZArea1Zoom) + 1;
                    if (new_H > new_w)
                    {
                        new_W = new_h;
                        new_X = m_rectPTZAreaImage.Right - new_W;
                    }
                    else if (new_W > new_h)
                    {
                        new_H = new_w;
                    }
                    if (new_X < 0)
                    {
                        new_W += new_X;
                        new_H = (int)(new_W / m_ratioPTZArea1Zoom) + 1;
                        new_X = 0;
                        new_Y = m_rectPTZAreaImage.Bottom - new_H;
                    }
                    if ((new_Y + new_H) > m_nMapImageHeight)
                    {
                        new_H = (m_nMapImageHeight - new_Y);
                        new_W = (int)(new_H * m_ratioPTZArea1Zoom) + 1;
                        new_X = m_rectPTZAreaImage.Right - new_W;
                    }
                }

                // A box with a side of 5 pixels or less is rejected and the old box stays.
                if (new_W > 5 && new_H > 5)
                {
                    m_rectPTZAreaImage.X = new_X;
                    m_rectPTZAreaImage.Y = new_Y;
                    m_rectPTZAreaImage.Width = new_W;
                    m_rectPTZAreaImage.Height = new_H;
                }
            }
        }
        /// <summary>
        /// Hover test for the PTZ box. Corner handles are tested in order 1 to 4, at the positions
        /// RenderPanoramaPTZArea draws them; testing stops at the first hit, and each tested result
        /// is stored in its Edge flag. The box interior is then tested with strict bounds. A handle
        /// hit enters size mode and returns true only if size mode was off. The interior branch
        /// sets move mode and always returns true, since isRectOnPos is true and ret is false
        /// there. A miss clears both modes and returns false.
        /// </summary>
        public bool CheckPTZAreaModifyArea(int mouseX, int mouseY)
        {
            if (m_bPTZRectVisiable == false) return false;
            bool ret = false;
            Point posMouse = new Point(mouseX, mouseY);
            Point pos = new Point(m_rectPTZArea2D.X, m_rectPTZArea2D.Y);
            //-------------------------------------------------------------------
            if (ret == false)
            {
                if (m_rectPTZArea2D.Width < 25 || m_rectPTZArea2D.Height < 25)
                {
                    ret = Picking_PointArea(posMouse, new Rectangle(m_rectPTZArea2D.X - 10, m_rectPTZArea2D.Y - 10, 10, 10));
                }
                else
                {
                    ret = Picking_PointArea(posMouse, new Rectangle(m_rectPTZArea2D.X, m_rectPTZArea2D.Y, 10, 10));
                }
                m_bPTZRectEdge1_Enable = ret;
            }
            //-------------------------------------------------------------------
            if (ret == false)
            {
                pos.X = m_rectPTZArea2D.X + m_rectPTZArea2D.Width;
                pos.Y = m_rectPTZArea2D.Y;
                if (m_rectPTZArea2D.Width < 25 || m_rectPTZArea2D.Height < 25)
                {
                    ret = Picking_PointArea(posMouse, new Rectangle(m_rectPTZArea2D.X + m_rectPTZArea2D.Width,
                                            m_rectPTZArea2D.Y - 10, 10, 10));
                }
                else
                {
                    ret = Picking_PointArea(posMouse, new Rectangle(m_rectPTZArea2D.X + m_rectPTZArea2D.Width - 10, 
                                            m_rectPTZArea2D.Y, 10, 10));
                }
                m_bPTZRectEdge2_Enable = ret;
            }
            //-------------------------------------------------------------------
            if (ret == false)
            {
                pos.X = m_rectPTZArea2D.X + m_rectPTZArea2D.Width;
                pos.Y = m_rectPTZArea2D.Y + m_rectPTZArea2D.Height;
                if (m_rectPTZArea2D.Width < 25 || m_rectPTZArea2D.Height < 25)
                {
                    ret = Picking_PointArea(posMouse, new Rectangle(m_rectPTZArea2D.X + m_rectPTZArea2D.Width, 
                                            m_rectPTZArea2D.Y + m_rectPTZArea2D.Height, 10, 10));
                }
                else
                {
                    ret = Picking_PointArea(posMouse, new Rectangle(m_rectPTZArea2D.X + m_rectPTZArea2D.Width - 10,
                                            m_rectPTZArea2D.Y + m_rectPTZArea2D.Height - 10, 10, 10));
                }
                m_bPTZRectEdge3_Enable = ret;
            }
            //-------------------------------------------------------------------
            if (ret == false)
            {
                pos.X = m_rectPTZArea2D.X;
                pos.Y = m_rectPTZArea2D.Y + m_rectPTZArea2D.Height;
                if (m_rectPTZArea2D.Width < 25 || m_rectPTZArea2D.Height < 25)
                {
                    ret = Picking_PointArea(posMouse, new Rectangle(m_rectPTZArea2D.X - 10, m_rectPTZArea2D.Y + m_rectPTZArea2D.Height,
                                            10, 10));
                }
                else
                {
                    ret = Picking_PointArea(posMouse, new Rectangle(m_rectPTZArea2D.X, m_rectPTZArea2D.Y + m_rectPTZArea2D.Height - 10,
                                            10, 10));
                }
                m_bPTZRectEdge4_Enable = ret;
            }
            //-------------------------------------------------------------------
            bool isRectOnPos = false;
            if (mouseX > m_rectPTZArea2D.X && mouseX < m_rectPTZArea2D.X + m_rectPTZArea2D.Width &&
                mouseY > m_rectPTZArea2D.Y && mouseY < m_rectPTZArea2D.Y + m_rectPTZArea2D.Height)
            {
                isRectOnPos = true;
            }
            if (ret == true)
            {
                m_bPTZRectPos_Enable = false;
                if (ret != m_bPTZRectSize_Enable)
                {
                    m_bPTZRectSize_Enable = ret;
                    return true;
                }
            }
            else if (isRectOnPos == true)
            {
                if (isRectOnPos != m_bPTZRectPos_Enable || ret != m_bPTZRectPos_Enable)
                {
                    m_bPTZRectPos_Enable = isRectOnPos;
                    m_bPTZRectSize_Enable = ret;
                    return true;
                }
            }
            else
            {
                m_bPTZRectPos_Enable = isRectOnPos;
                m_bPTZRectSize_Enable = ret;
            }
            return false;
        }
        /// <summary>
        /// Strict bounds, so a point on the rectangle's edge misses; a 10-pixel handle responds on
        /// the 9 by 9 pixels inside it.
        /// </summary>
        private bool Picking_PointArea(Point Pos1, Rectangle rect)
        {
            if (Pos1.X > rect.X && Pos1.X < (rect.X + rect.Width) &&
                Pos1.Y > rect.Y && Pos1.Y < (rect.Y + rect.Height)) return true;
            return false;
        }
        /// <summary>
        /// For each wall, sets the requested picked and/or selected flag when the ground point
        /// under the cursor lies on the segment, and clears it otherwise. A point counts as on the
        /// segment when its distances to both ends add up to at most the length plus 0.1 world
        /// units. Example: wall (0,0)-(10,0) and cursor (5,0.3) give 5.009 + 5.009 = 10.018 ≤ 10.1,
        /// a hit; at (5,1) the sum is 10.198, a miss.
        /// </summary>
        public void Picking_WallLine(int mouseX, int mouseY, bool bPick, bool bSelect)
        {
            PointF posMouse = Get_3DPointFrom2DPoint(mouseX, mouseY);
            for (int i = 0; i < m_lstWall.Count; i++)
            {
                Wall wall = m_lstWall[i];
                PointF StartPos = wall.StartPos;
                PointF EndPos = wall.EndPos;
                // Stored walls are unscaled, so their ends are scaled before being compared with
                // the world point.
                StartPos.X = StartPos.X * m_fMapScale;
                StartPos.Y = StartPos.Y * m_fMapScale;
                EndPos.X = EndPos.X * m_fMapScale;
                EndPos.Y = EndPos.Y * m_fMapScale;
                float wall_length = GetLineLength(StartPos, EndPos);
                float length1 = GetLineLength(StartPos, posMouse);
                float length2 = GetLineLength(EndPos, posMouse);
                if ((length1 + length2) <= wall_length + 0.1f)
                {
                    if (bPick) wall.bPicked = true;
                    if (bSelect) wall.bSelected = true;
                }
                else
                {
                    if (bPick) wall.bPicked = false;
                    if (bSelect) wall.bSelected = false;
                }
                m_lstWall[i] = wall;
            }
        }

        private float GetLineLength(PointF a, PointF b)
        {
            double distance = (Math.Sqrt(Math.Pow((a.X - b.X), 2) + Math.Pow((a.Y - b.Y), 2)));
            return (float)distance;
        }
        #endregion

        #region === Picking & Select ===
        /// <summary>
        /// Hit-tests the GPS points in GPS setup mode and the map icons otherwise, in list order.
        /// Pick_Obj_Index ends as the last hit in the list. Among hits, bPickinged moves to the
        /// object with the smaller intersection distance. ClosestObject is a field kept across
        /// calls and any miss resets it to -1, so the distance comparison only spans hits with no
        /// miss between them. The result is true when some object became the closest.
        /// </summary>
        public bool ObjectPicking(int mouseX, int mouseY)
        {
            bool result = false;
            Pick_Obj_Index = -1;
            if (m_bGpsSetupMode && m_lstGPSObjList.Count > 0)
            {
                for (int i = 0; i < m_lstGPSObjList.Count; i++)
                {
                    if (m_lstGPSObjList[i].Picking(mouseX, mouseY))
                    {
                        Pick_Obj_Index = i;
                        if (ClosestObject == -1)
                        {
                            ClosestObject = i;
                            m_lstGPSObjList[i].bPickinged = true;
                            result = true;
                        }
                        else if (m_lstGPSObjList[i].closestIntersection.Dist < m_lstGPSObjList[ClosestObject].closestIntersection.Dist)
                        {
                            m_lstGPSObjList[ClosestObject].bPickinged = false;
                            ClosestObject = i;
                            m_lstGPSObjList[i].bPickinged = true;
                            Pick_Obj_Index = i;
                            result = true;
                        }
                    }
                    else
                    {
                        m_lstGPSObjList[i].bPickinged = false;
                        ClosestObject = -1;
                    }
                }
            }
            else if (m_ObjectsList.Count > 0)
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    if (m_ObjectsList[i].Picking(mouseX, mouseY))
                    {
                        Pick_Obj_Index = i;
                        if (ClosestObject == -1)
                        {
                            ClosestObject = i;
                            m_ObjectsList[i].bPickinged = true;
                            result = true;
                        }
                        else if (m_ObjectsList[i].closestIntersection.Dist < m_ObjectsList[ClosestObject].closestIntersection.Dist)
                        {
                            m_ObjectsList[ClosestObject].bPickinged = false;
                            ClosestObject = i;
                            m_ObjectsList[i].bPickinged = true;
                            Pick_Obj_Index = i;
                            result = true;
                        }
                    }
                    else
                    {
                        m_ObjectsList[i].bPickinged = false;
                        ClosestObject = -1;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the indicator hit test of the first object whose indicator is visible, without
        /// testing later objects; returns false when no indicator is visible.
        /// </summary>
        public bool IndicatorPicking(int mouseX, int mouseY)
        {
            if (m_ObjectsList.Count > 0)
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    if (m_ObjectsList[i].IndicatorVisible)
                        return m_ObjectsList[i].IndicatorPicking(mouseX, mouseY);
                }
            }
            return false;
        }
        /// <summary>
        /// Marks the first object with a picked indicator as selected and stops there.
        /// </summary>
        public void IndicatorSelecting()
        {
            if (m_ObjectsList.Count > 0)
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    if (m_ObjectsList[i].IndicatorPicked)
                    {
                        m_ObjectsList[i].IndicatorSelected = true;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Clears the indicator selection on every object.
        /// </summary>
        public void IndicatorUnSelecting()
        {
            if (m_ObjectsList.Count > 0)
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    m_ObjectsList[i].IndicatorSelected = false;
                }
            }
        }
        /// <summary>
        /// Returns the ground point under the screen position as (X, Z) in a PointF. The vector
        /// from the parent is disposed once it has been read.
        /// </summary>
        private PointF Get_3DPointFrom2DPoint(int X, int Y)
        {
            DxVector3 crd3DPos = m_Parent.GetClickedPosition(X, Y);
            PointF result = new PointF(crd3DPos.X, crd3DPos.Z);
            crd3DPos.Dispose();
            return result;
        }
        public Point Get_2DPointFrom3DPoint(float X, float Y)
        {
            return m_Parent.Get_2DPointFrom3DPoint(X, Y);
        }
        /// <summary>
        /// Stores the ground point under the mouse for Calc_GPSPos, which RenderGPSInfo runs every
        /// frame.
        /// </summary>
        public void Set3DPosVector(int X, int Y)
        {
            DxVector3 crd3DPos = m_Parent.GetClickedPosition(X, Y);
            m_Mouse3DX = crd3DPos.X;
            m_Mouse3DZ = crd3DPos.Z;
            crd3DPos.Dispose();
        }

        /// <summary>
        /// Runs ObjectPicking and returns the hit icon's uid and kind, or Guid.Empty and UNDEF when
        /// nothing was hit.
        /// </summary>
        public Guid Get_PickedObjectUID(out CommonLib.MAP_OBJECT_TYPE ObjectType, int X, int Y)
        {
            ObjectPicking(X, Y);
            if (Pick_Obj_Index >= 0)
            {
                ObjectType = m_ObjectsList[Pick_Obj_Index].m_ObjectKind;
                return (m_ObjectsList[Pick_Obj_Index].uid);
            }
            ObjectType = CommonLib.MAP_OBJECT_TYPE.UNDEF;
            return Guid.Empty;
        }

        /// <summary>
        /// Returns the first icon flagged bSelected, without picking; null when there is none.
        /// </summary>
        public XMapObjects Get_PickedObject()
        {
            for (int i = 0; i < m_ObjectsList.Count; i++)
            {
                if (m_ObjectsList[i].bSelected == true)
                {
                    return m_ObjectsList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Like the overload above, but reports only connected icons. It fills ObjectInfo with
        /// kind, subtype, linked map name and floor, and for link icons also with the linked layout
        /// uid and map id. When no connected icon was hit, only the object type is reset to UNDEF.
        /// </summary>
        public Guid Get_PickedObjectUID(ref CommonLib.Control.MapLayout ObjectInfo, int X, int Y)
        {
            ObjectPicking(X, Y);
            if (Pick_Obj_Index >= 0)
            {
                if (m_ObjectsList[Pick_Obj_Index].bConnected)
                {
                    ObjectInfo.m_MapObjectType = m_ObjectsList[Pick_Obj_Index].m_ObjectKind;
                    ObjectInfo.m_MapObjectSubType = m_ObjectsList[Pick_Obj_Index].m_ObjectSubKind;
                    ObjectInfo.m_strMapName = m_ObjectsList[Pick_Obj_Index].LinkedMapName;
                    ObjectInfo.SelectedMID = m_ObjectsList[Pick_Obj_Index].LinkedFloorNum;
                    if (m_ObjectsList[Pick_Obj_Index].m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.LINK_MAP_ICON)
                    {
                        ObjectInfo.m_LinkedUuid = m_ObjectsList[Pick_Obj_Index].LinkedUID;
                        ObjectInfo.m_nLinkedMID = m_ObjectsList[Pick_Obj_Index].LinkedMID;
                    }
                    return (m_ObjectsList[Pick_Obj_Index].uid);
                }
            }
            ObjectInfo.m_MapObjectType = CommonLib.MAP_OBJECT_TYPE.UNDEF;
            return Guid.Empty;
        }

        /// <summary>
        /// Linear search by uid; the first match wins, and null means the uid is not on this map.
        /// </summary>
        public XMapObjects Get_ObjectFromUID(Guid UID)
        {
            for (int i = 0; i < m_ObjectsList.Count; i++)
            {
                if (m_ObjectsList[i].uid == UID)
                {
                    return m_ObjectsList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false both when the uid is absent and when its icon is disconnected.
        /// </summary>
        public bool Is_ObjectConnected(Guid UID)
        {
            for (int i = 0; i < m_ObjectsList.Count; i++)
            {
                if (m_ObjectsList[i].uid == UID)
                {
                    return m_ObjectsList[i].bConnected;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false both when the uid is absent and when its icon is not multi-selected.
        /// </summary>
        public bool Is_MultiSelected(Guid UID)
        {
            for (int i = 0; i < m_ObjectsList.Count; i++)
            {
                if (m_ObjectsList[i].uid == UID)
                {
                    return m_ObjectsList[i].bMulti_Selected;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects the uids of all icons currently flagged bMulti_Selected.
        /// </summary>
        public List<Guid> Get_MutiSelectedUID()
        {
            List<Guid> ret = new List<Guid>();
            for (int i = 0; i < m_ObjectsList.Count; i++)
            {
                if (m_ObjectsList[i].bMulti_Selected == true)
                {
                    ret.Add(m_ObjectsList[i].uid);
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns UNDEF when no icon has the uid.
        /// </summary>
        public CommonLib.MAP_OBJECT_TYPE Get_ObjectTypeFromUID(Guid objUID)
        {
            for (int i = 0; i < m_ObjectsList.Count; i++)
            {
                if (m_ObjectsList[i].uid == objUID)
                {
                    return m_ObjectsList[i].m_ObjectKind;
                }
            }
            return CommonLib.MAP_OBJECT_TYPE.UNDEF;
        }

        /// <summary>
        /// Starts a drag. Set_MultiSelectNowPosition does nothing until this has set non-negative
        /// coordinates.
        /// </summary>
        public void Set_MultiSelectStartPosition(int X, int Y)
        {
            m_posMultiSelectStrat.X = X;
            m_posMultiSelectStrat.Y = Y;
        }
        /// <summary>
        /// Updates the drag box and marks connected camera icons whose screen centre lies strictly
        /// inside it as multi-picked. The four clauses cover the four drag directions; for example,
        /// start (100,100) and current (50,200) match centres with X between 50 and 100 and Y
        /// between 100 and 200. Every icon loses its hover flag while the drag runs.
        /// </summary>
        public void Set_MultiSelectNowPosition(int X, int Y)
        {
            if (m_posMultiSelectStrat.X < 0 || m_posMultiSelectStrat.Y < 0) return;

            m_bMultiSelect = true;
            m_posMultiSelectNow.X = X;
            m_posMultiSelectNow.Y = Y;

            for (int i = 0; i < m_ObjectsList.Count; i++)
            {
                PointF Pos = m_ObjectsList[i].GetPos2DCenter();
                m_ObjectsList[i].bPickinged = false;
                if (m_ObjectsList[i].m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.CAM_MAP_ICON &&
                    m_ObjectsList[i].bConnected == true &&
                    ((m_posMultiSelectStrat.X < Pos.X && m_posMultiSelectStrat.Y < Pos.Y &&
                      m_posMultiSelectNow.X > Pos.X && m_posMultiSelectNow.Y > Pos.Y) ||
                     (m_posMultiSelectStrat.X > Pos.X && m_posMultiSelectStrat.Y < Pos.Y &&
                      m_posMultiSelectNow.X < Pos.X && m_posMultiSelectNow.Y > Pos.Y) ||
                     (m_posMultiSelectStrat.X < Pos.X && m_posMultiSelectStrat.Y > Pos.Y &&
                      m_posMultiSelectNow.X > Pos.X && m_posMultiSelectNow.Y < Pos.Y) ||
                     (m_posMultiSelectStrat.X > Pos.X && m_posMultiSelectStrat.Y > Pos.Y &&
                      m_posMultiSelectNow.X < Pos.X && m_posMultiSelectNow.Y < Pos.Y)))
                {
                    m_ObjectsList[i].bMulti_Picked = true;
                }
            }
        }

        /// <summary>
        /// Ends a drag. After a real drag, cameras flagged m_bMultiPickinged become multi-selected
        /// and lose the picked flag. After a plain click with no drag, every icon's multi-select
        /// flags are cleared. The positions return to -1, so moves are ignored until the next
        /// start.
        /// </summary>
        public void Reset_MultiSelectPosition()
        {
            for (int i = 0; i < m_ObjectsList.Count; i++)
            {
                if (m_bMultiSelect)
                {

                    if (m_ObjectsList[i].m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.CAM_MAP_ICON &&
                        m_ObjectsList[i].m_bMultiPickinged == true)
                    {
                        m_ObjectsList[i].bMulti_Selected = true;
                        m_ObjectsList[i].bMulti_Picked = false;
                    }

                }
                else
                {
                    m_ObjectsList[i].bMulti_Selected = false;
                    m_ObjectsList[i].bMulti_Picked = false;
                }
            }
            m_bMultiSelect = false;
            m_posMultiSelectStrat.X = -1;
            m_posMultiSelectStrat.Y = -1;
            m_posMultiSelectNow.X = -1;
            m_posMultiSelectNow.Y = -1;
        }
        /// <summary>
        /// Click selection: picks, copies the hit index to Selecte_Obj_Index, clears the selection
        /// on the active list and selects the hit object. For a link icon the returned id is the
        /// linked layout's uid; for other icons it is the icon's own uid. Guid.Empty means nothing
        /// was hit.
        /// </summary>
        public Guid Set_PickedObjectUID(int X, int Y)
        {
            ObjectPicking(X, Y);
            Selecte_Obj_Index = Pick_Obj_Index;
            Guid ret = Guid.Empty;
            if (m_bGpsSetupMode)
            {
                if (Pick_Obj_Index >= 0) { ret = m_lstGPSObjList[Pick_Obj_Index].uid; }
                for (int i = 0; i < m_lstGPSObjList.Count; i++)
                {
                    m_lstGPSObjList[i].bSelected = false;
                }
                if (Pick_Obj_Index < m_lstGPSObjList.Count && Pick_Obj_Index >= 0)
                {
                    m_lstGPSObjList[Pick_Obj_Index].bSelected = true;
                }
            }
            else
            {
                if (Pick_Obj_Index >= 0)
                {
                    if (m_ObjectsList[Pick_Obj_Index].m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.LINK_MAP_ICON) { ret = m_ObjectsList[Pick_Obj_Index].LinkedUID; }
                    else { ret = m_ObjectsList[Pick_Obj_Index].uid; }
                }
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    m_ObjectsList[i].bSelected = false;
                }
                if (Pick_Obj_Index < m_ObjectsList.Count && Pick_Obj_Index >= 0)
                {
                    m_ObjectsList[Pick_Obj_Index].bSelected = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// Keeps X and Z of the view centre, truncated toward zero (65.9 becomes 65), for
        /// SetMapPlaneTilePosition.
        /// </summary>
        public void Set_CenterViewPos(DxVector3 vecCenter)
        {
            m_nCenterViewX = (int)vecCenter.X;
            m_nCenterViewY = (int)vecCenter.Z;
        }
        /// <summary>
        /// Clears the selection on all icons, and on the GPS points only in GPS setup mode.
        /// </summary>
        public void Set_PickedObjectCancel()
        {
            for (int i = 0; i < m_ObjectsList.Count; i++)
            {
                m_ObjectsList[i].bSelected = false;
            }
            if (m_bGpsSetupMode)
            {
                for (int i = 0; i < m_lstGPSObjList.Count; i++)
                {
                    m_lstGPSObjList[i].bSelected = false;
                }
            }
        }

        /// <summary>
        /// Reports the alarm state and log of the first icon with the uid. The log comes back null
        /// when that icon has no alarm or the uid is absent.
        /// </summary>
        public bool IsObjectEventOccured(Guid CamUID, ref CommonLib.Control.Log Event_Log)
        {
            for (int i = 0; i < m_ObjectsList.Count; i++)
            {
                if (m_ObjectsList[i].uid == CamUID)
                {

                    if (m_ObjectsList[i].m_bAlarmEvent == true)
                    {
                        Event_Log = m_ObjectsList[i].m_bEventLog;
                        return true;
                    }
                    else
                    {
                        Event_Log = null;
                        return false;
                    }
                }
            }
            Event_Log = null;
            return false;
        }
        #endregion

        #region === Map Grid Operations ===
        /// <summary>
        /// Applies the current m_fMapScale to every tile and icon without changing the scale, for
        /// use after the scale was set directly. Background and front tiles both take the map scale
        /// here, whereas ZoomMap gives full-size front tiles the ratio of loaded size to requested
        /// size.
        /// </summary>
        public void SetZoom()
        {
            lock (m_lstBackPlaneTiles)
            {
                for (int i = 0; i < m_lstBackPlaneTiles.Count; i++)
                {
                    m_lstBackPlaneTiles[i].SetScale(m_fMapScale);
                    m_lstBackPlaneTiles[i].SetScaleposition();
                }
            }
            lock (m_dicFrontPlaneTiles)
            {
                foreach (KeyValuePair<TileKey, XMapPlaneTile> entry in m_dicFrontPlaneTiles)
                {
                    XMapPlaneTile tile = entry.Value;
                    tile.SetImageLoad(TILE_COUNT, m_fMapScale, m_nMapImageWidth, m_nMapImageHeight);
                    float fScale = (float)tile.nLoadedImageSize / (float)tile.nDestImageSize;
                    tile.SetScale(m_fMapScale);
                    tile.SetScaleposition();
                }
            }

            #region == Object Re-positions ==
            for (int i = 0; i < m_ObjectsList.Count; i++)
            {
                m_ObjectsList[i].SetZoomPosition(m_fMapScale, m_fMapScale);
            }
            for (int i = 0; i < m_lstGPSObjList.Count; i++)
            {
                m_lstGPSObjList[i].SetZoomPosition(m_fMapScale, m_fMapScale);
            }
            #endregion
        }

        /// <summary>
        /// Changes the scale by value / 1000 and keeps it at 1.0 or above: a value of 120 adds
        /// 0.12, and -3000 from 1.54 would give -1.46, which is clamped to 1.0. A zero value
        /// changes nothing. Front tiles get a new image request; small-image tiles scale with the
        /// map, and the others by loaded size over requested size, for example 500 / 1000 = 0.5.
        /// </summary>
        public void ZoomMap(int value)
        {
            if (value != 0)
            {
                m_fMapScale += value / 1000f;
                if (m_fMapScale < 1.0f) m_fMapScale = 1.0f;
                #region === Background & Front Tiles ===
                lock (m_lstBackPlaneTiles)
                {
                    for (int i = 0; i < m_lstBackPlaneTiles.Count; i++)
                    {
                        m_lstBackPlaneTiles[i].SetScale(m_fMapScale);
                        m_lstBackPlaneTiles[i].SetScaleposition();
                    }
                }
                lock (m_dicFrontPlaneTiles)
                {
                    foreach (KeyValuePair<TileKey, XMapPlaneTile> entry in m_dicFrontPlaneTiles)
                    {
                        XMapPlaneTile tile = entry.Value;
                        tile.SetImageLoad(TILE_COUNT, m_fMapScale, m_nMapImageWidth, m_nMapImageHeight);
                        if (tile.bSamllImage == true)
                        {
                            tile.SetScale(m_fMapScale);
                        }
                        else
                        {
                            float fScale = (float)tile.nLoadedImageSize / (float)tile.nDestImageSize;
                            tile.SetScale(fScale);
                        }
                        tile.SetScaleposition();
                    }
                }
                #endregion
                #region == Object Re-positions ==
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    m_ObjectsList[i].SetZoomPosition(m_fMapScale, m_fMapScale);
                }
                for (int i = 0; i < m_lstGPSObjList.Count; i++)
                {
                    m_lstGPSObjList[i].SetZoomPosition(m_fMapScale, m_fMapScale);
                }
                #endregion
            }
        }
        #endregion

        #region === Send 2 Remote Ctrl ===
        /// <summary>
        /// Queues a pan/tilt report under the list lock; Render later applies it to the matching
        /// camera icon.
        /// </summary>
        public void SetPtzCtrlQueue(CommonLib.Control.PtzCtrl ptzCtrl)
        {
            lock (m_PtzQueue)
            {
                m_PtzQueue.Add(ptzCtrl);
            }
        }

        /// <summary>
        /// Applies the first queued report for this icon and removes it, so several queued reports
        /// take effect one per frame. Wall-default cameras use the pan as given and upside-down
        /// wall cameras use its negation, and a tilt past 90 degrees adds or subtracts 180. So pan
        /// 30 with tilt 120 gives 210 for wall-default and -210 for upside-down. Reports for other
        /// install types are not applied.
        /// </summary>
        private void SetObjectPTZAngle(XMapObjects xObject)
        {
            lock (m_PtzQueue)
            {
                CommonLib.Control.PtzCtrl ptzCtrl = m_PtzQueue.Find(x => x.Uuid == xObject.uid);
                if (ptzCtrl != null && xObject.ObjectUnit is CommonLib.Channels.Camera)
                {
                    if ((xObject.ObjectUnit as CommonLib.Channels.Camera).m_nInstType ==
                            CommonLib.Channels.Entities.PTZ_INSTALL_TYPE.PTZ_WALL_UPSIDEDOWN)
                    {
                        float fPan = -ptzCtrl.m_fPan;
                        if (ptzCtrl.m_fTilt > 90.0f) fPan -= 180.0f;
                        xObject.SetPanAngle(fPan);
                        m_PtzQueue.Remove(ptzCtrl);
                    }
                    else if ((xObject.ObjectUnit as CommonLib.Channels.Camera).m_nInstType ==
                            CommonLib.Channels.Entities.PTZ_INSTALL_TYPE.PTZ_WALL_DEFAULT)
                    {
                        float fPan = ptzCtrl.m_fPan;
                        if (ptzCtrl.m_fTilt > 90.0f) fPan += 180.0f;
                        xObject.SetPanAngle(fPan);
                        m_PtzQueue.Remove(ptzCtrl);
                    }
                }
            }
        }
        #endregion
        #region === Add Objects & Delete Objects & Update Layout Objects ===
        /// <summary>
        /// Updates the first icon with the info's uid: name, kind, position and mesh. It returns
        /// false when no icon has that uid, and the subtype is not changed.
        /// </summary>
        public bool Update_Object(CommonLib.Control.MapLayout ObjectInfo, float X, float Y)
        {
            for (int i = 0; i < m_ObjectsList.Count; i++)
            {
                if (ObjectInfo.Uuid == m_ObjectsList[i].uid)
                {
                    m_ObjectsList[i].ObjectName = ObjectInfo.m_strName;
                    m_ObjectsList[i].m_ObjectKind = ObjectInfo.m_MapObjectType;
                    m_ObjectsList[i].Position_X = X;
                    m_ObjectsList[i].Position_Y = Y;
                    m_ObjectsList[i].SetMesh(m_Parent.MeshList, false);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates the three GPS control points at position 0. Each has a fixed uid that differs
        /// only in its last byte (1, 2 and 3), so the points can be told apart without
        /// configuration.
        /// </summary>
        private void Init_GPSObj()
        {
            lock (m_lstGPSObjList)
            {
                for (int i = 0; i < 3; i++)
                {
                    XMapObjects gpsobj = new XMapObjects(device, this);
                    gpsobj.m_ObjectKind = CommonLib.MAP_OBJECT_TYPE.GPS_ICON;
                    gpsobj.ObjectName = "GPS Point";
                    byte[] btUid = new byte[16];
                    for (int j = 0; j < btUid.Length; j++)
                    {
                        if (j < 15) btUid[j] = 0x00;
                        else btUid[j] = (byte)(i + 1);
                    }
                    gpsobj.uid = new Guid(btUid);
                    gpsobj.pid = Guid.Empty;
                    gpsobj.Position_X = 0.0f;
                    gpsobj.Position_Y = 0.0f;
                    gpsobj.SetZoomPosition(m_fMapScale, m_fMapScale);
                    m_lstGPSObjList.Add(gpsobj);
                }
            }
        }

        /// <summary>
        /// Adds a link or text icon, or any icon kind that needs no unit object. A link to a layout
        /// that this map already links to is refused: the new object is disposed and nothing is
        /// added. Link icons take their name from the linked Layout, which ObjectInfo.Obj must be.
        /// </summary>
        public void Add_Object(CommonLib.Control.MapLayout ObjectInfo, float X, float Y)
        {
            XMapObjects MapObj = new XMapObjects(device, this);
            MapObj.m_ObjectKind = ObjectInfo.m_MapObjectType;
            MapObj.ObjectName = ObjectInfo.m_strName;
            MapObj.uid = ObjectInfo.Uuid;
            MapObj.pid = ObjectInfo.ParentUuid;
            if (m_Parent.bSetupMode == true)
            {
                MapObj.m_nIntercomStatus = XMapObjects.INTERCOM_STATUS.NORMAL;
            }


            if (MapObj.m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.LINK_MAP_ICON) // Layout Link UI
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    if (m_ObjectsList[i].m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.LINK_MAP_ICON &&
                        m_ObjectsList[i].LinkedUID == ObjectInfo.m_LinkedUuid)
                    {
                        MapObj.Dispose();
                        return;
                    }
                }
                MapObj.m_ObjectSubKind = GetMapObjectSubType((CommonLib.BaseObj)ObjectInfo.Obj);
                MapObj.LinkedUID = ObjectInfo.m_LinkedUuid;
                MapObj.LinkedMapName = ((CommonLib.Channels.Layout)ObjectInfo.Obj).Name;
                MapObj.ObjectName = MapObj.LinkedMapName;

                // Link icons get a placeholder BaseConfig as their unit, named after the linked
                // map.
                MapObj.ObjectUnit = new CommonLib.Channels.BaseConfig();
                if (MapObj.ObjectUnit is CommonLib.BaseUnit)
                {
                    (MapObj.ObjectUnit as CommonLib.BaseUnit).Name = MapObj.ObjectName;
                }
                else if (MapObj.ObjectUnit is CommonLib.Channels.BaseConfig)
                {
                    (MapObj.ObjectUnit as CommonLib.Channels.BaseConfig).Name = MapObj.ObjectName;
                }
            }
            else if (MapObj.m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.TEXT_ICON)     // User Defined Text UI
            {
                MapObj.ObjectName = ObjectInfo.m_strName;
                MapObj.SetIconImage(ObjectInfo.m_strPicFilePath);
            }
            // Mesh, zoom and position are set in that order before the icon joins the list.
            MapObj.SetMesh(m_Parent.MeshList, false);
            MapObj.SetZoomPosition(m_fMapScale, m_fMapScale);
            MapObj.SetPosition(X, Y);
            m_ObjectsList.Add(MapObj);
        }

        /// <summary>
        /// Adds an icon bound to a live unit: the subtype comes from GetMapObjectSubType, the
        /// connection state from the unit's CONNECT status bits, and the angle starts at 0. For
        /// PTZ-capable cameras of PTZ or PTZ-360 subtype that support absolute position queries,
        /// Req_ABS_PTZ_Pos is called with true; Del_Object makes the same call with false.
        /// </summary>
        public void Add_Object(CommonLib.Control.MapLayout ObjectInfo, CommonLib.BaseObj objectUnit, float X, float Y)
        {
            XMapObjects MapObj = new XMapObjects(device, this);
            MapObj.ObjectUnit = objectUnit;
            MapObj.m_ObjectKind = ObjectInfo.m_MapObjectType;
            MapObj.m_ObjectSubKind = GetMapObjectSubType(objectUnit);
            MapObj.ObjectName = ObjectInfo.m_strName;
            MapObj.uid = ObjectInfo.Uuid;
            MapObj.pid = ObjectInfo.ParentUuid;

            if (m_Parent.bSetupMode == true)
            {
                MapObj.m_nIntercomStatus = XMapObjects.INTERCOM_STATUS.NORMAL;
            }

            // A status with the CONNECT bits set marks the icon connected, and one with none of
            // them set marks it disconnected. A unit that is not a BaseUnit keeps the default.
            if (objectUnit is CommonLib.BaseUnit)
            {
                if ((((long)(objectUnit as CommonLib.BaseUnit).Status &
                    (long)CommonLib.ENTITY_STATUS.CONNECT) == (long)CommonLib.ENTITY_STATUS.CONNECT))
                {
                    MapObj.bConnected = true;
                }
                else if ((((long)(objectUnit as CommonLib.BaseUnit).Status &
                    (long)CommonLib.ENTITY_STATUS.CONNECT)) == 0)
                {
                    MapObj.bConnected = false;
                }

            }

            MapObj.SetMesh(m_Parent.MeshList, false);
            MapObj.SetZoomPosition(m_fMapScale, m_fMapScale);
            MapObj.SetPosition(X, Y);
            MapObj.SetAngle(0.0f);
            m_ObjectsList.Add(MapObj);

            if (objectUnit is CommonLib.Channels.Camera)
            {
                if (((long)MapObj.m_UnitCap &
                            (long)CommonLib.Channels.Entities.CAMERA_CAP_TYPE.CAP_PTZ) ==
                            (long)CommonLib.Channels.Entities.CAMERA_CAP_TYPE.CAP_PTZ)
                {
                    if (((CommonLib.Channels.Camera)objectUnit).ChannelSubType ==
                            CommonLib.Channels.CHANNEL_SUB_TYPE.PTZ_CAMERA ||
                        ((CommonLib.Channels.Camera)objectUnit).ChannelSubType ==
                            CommonLib.Channels.CHANNEL_SUB_TYPE.PTZ_360_CAMERA)
                    {
                        if (((int)((CommonLib.Channels.Camera)objectUnit).m_nPtzCap &
                                (int)CommonLib.Channels.Entities.PTZ_CAP_TYPE.PTZ_CAP_ABS_QUERY) ==
                                (int)CommonLib.Channels.Entities.PTZ_CAP_TYPE.PTZ_CAP_ABS_QUERY)
                        {
                            m_Parent.Req_ABS_PTZ_Pos(ObjectInfo.Uuid, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a unit to the icon subtype that chooses its mesh. Cameras are tested with is, so
        /// subclasses match, while sensors, relays and layouts are tested by exact type. A normal
        /// camera with the PTZ capability bit shows as CAMERA_PTZ, and VIDEO_CODEC and IP_DEVICE
        /// both map to CAMERA_DEG360. Sensor and relay subtypes are compared with the numeric
        /// values in the code, and any unmatched case falls through to CAMERA_NORMAL.
        /// </summary>
        public CommonLib.MAP_OBJECT_SUBTYPE GetMapObjectSubType(CommonLib.BaseObj mapObj)
        {
            if (mapObj is CommonLib.Channels.Camera)
            {
                if (((CommonLib.Channels.Camera)mapObj).ChannelSubType ==
                        CommonLib.Channels.CHANNEL_SUB_TYPE.NORMAL_CAMERA)
                {
                    if ((((long)((CommonLib.Channels.Camera)mapObj).Capability &
                            (long)CommonLib.Channels.Entities.CAMERA_CAP_TYPE.CAP_PTZ) ==
                            (long)CommonLib.Channels.Entities.CAMERA_CAP_TYPE.CAP_PTZ))
                    {
                        return CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_PTZ;
                    }
                    return CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_NORMAL;
                }
                else if (((CommonLib.Channels.Camera)mapObj).ChannelSubType ==
                                CommonLib.Channels.CHANNEL_SUB_TYPE.PTZ_CAMERA)
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_PTZ;
                }
                else if (((CommonLib.Channels.Camera)mapObj).ChannelSubType ==
                                CommonLib.Channels.CHANNEL_SUB_TYPE.NORMAL_BALL_CAMERA)
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_NORMAL_BALL;
                }
                else if (((CommonLib.Channels.Camera)mapObj).ChannelSubType ==
                                CommonLib.Channels.CHANNEL_SUB_TYPE.PAN_CAMERA)
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_PAN;
                }
                else if (((CommonLib.Channels.Camera)mapObj).ChannelSubType ==
                                CommonLib.Channels.CHANNEL_SUB_TYPE.PTZ_360_CAMERA)
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_PTZ_BALL;
                }
                else if (((CommonLib.Channels.Camera)mapObj).ChannelSubType ==
                                CommonLib.Channels.CHANNEL_SUB_TYPE.VIDEO_CODEC)
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_DEG360;
                }
                else if (((CommonLib.Channels.Camera)mapObj).ChannelSubType ==
                                CommonLib.Channels.CHANNEL_SUB_TYPE.IP_DEVICE)
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_DEG360;
                }
            }
            else if (mapObj.GetType() == typeof(CommonLib.Channels.Sensor))
            {
                if (((CommonLib.Channels.Sensor)mapObj).ChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.GENERAL)
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_GENERAL;
                }
                else if ((long)((CommonLib.Channels.Sensor)mapObj).ChannelSubType == (long)0x10000)
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_FIRE;
                }
                else if ((long)((CommonLib.Channels.Sensor)mapObj).ChannelSubType == (long)0x20000)     // 진동
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_VIBRATION;
                }
                else if ((long)((CommonLib.Channels.Sensor)mapObj).ChannelSubType == (long)0x40000)
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_ULTRASONIC;
                }
                else if ((long)((CommonLib.Channels.Sensor)mapObj).ChannelSubType == (long)0x80000)     // 영상분석
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.SENSOR_VIDEOANALYTICS;
                }
            }
            else if (mapObj.GetType() == typeof(CommonLib.Channels.Relay))
            {
                if (((CommonLib.Channels.Relay)mapObj).ChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.GENERAL)
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.RELAY_GENERAL;
                }
                else if ((long)((CommonLib.Channels.Relay)mapObj).ChannelSubType == (long)0x200000000)
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.RELAY_SIREN;
                }
                else if ((long)((CommonLib.Channels.Relay)mapObj).ChannelSubType == (long)0x100000000)
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.RELAY_DO;
                }
                else if ((long)((CommonLib.Channels.Relay)mapObj).ChannelSubType == (long)0x400000000)     // Audio Out
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.RELAY_AUDIOOUT;
                }
            }
            else if (mapObj.GetType() == typeof(CommonLib.Channels.Layout))
            {
                if (((CommonLib.Channels.Layout)mapObj).m_nScreenMode == CommonLib.SCREEN_MODE.PANNORAMA_GROUP)
                {
                    return CommonLib.MAP_OBJECT_SUBTYPE.LINK_PANO;
                }
            }

            return CommonLib.MAP_OBJECT_SUBTYPE.CAMERA_NORMAL;
        }

        /// <summary>
        /// Removes every selected wall. i steps back after each removal so the element shifted into
        /// that slot is also checked.
        /// </summary>
        public void DeleteSeletedLine()
        {
            for (int i = 0; i < m_lstWall.Count; i++)
            {
                if (m_lstWall[i].bSelected == true)
                {
                    m_lstWall.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// With a non-empty uid, removes and disposes the first icon that is a link to that layout
        /// or has that uid; a PTZ camera with absolute query support first gets Req_ABS_PTZ_Pos
        /// with false. With Guid.Empty, it removes the first selected text icon instead. Returns
        /// whether anything was removed.
        /// </summary>
        public bool Del_Object(Guid objUID)
        {
            lock (m_ObjectsList)
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    XMapObjects MapObj = m_ObjectsList[i];
                    if (objUID != Guid.Empty)
                    {
                        if (MapObj.m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.LINK_MAP_ICON &&
                            MapObj.LinkedUID == objUID)
                        {
                            MapObj.Dispose();
                            m_ObjectsList.RemoveAt(i);
                            return true;
                        }
                        else if (MapObj.uid == objUID)
                        {
                            // An icon with the PTZ capability bit must hold a Camera here, because
                            // the cast is direct.
                            if (((long)m_ObjectsList[i].m_UnitCap &
                                            (long)CommonLib.Channels.Entities.CAMERA_CAP_TYPE.CAP_PTZ) ==
                                            (long)CommonLib.Channels.Entities.CAMERA_CAP_TYPE.CAP_PTZ)
                            {
                                if (((CommonLib.Channels.Camera)m_ObjectsList[i].ObjectUnit).ChannelSubType ==
                                        CommonLib.Channels.CHANNEL_SUB_TYPE.PTZ_CAMERA ||
                                    ((CommonLib.Channels.Camera)m_ObjectsList[i].ObjectUnit).ChannelSubType ==
                                        CommonLib.Channels.CHANNEL_SUB_TYPE.PTZ_360_CAMERA)
                                {
                                    if (((int)((CommonLib.Channels.Camera)m_ObjectsList[i].ObjectUnit).m_nPtzCap &
                                            (int)CommonLib.Channels.Entities.PTZ_CAP_TYPE.PTZ_CAP_ABS_QUERY) ==
                                            (int)CommonLib.Channels.Entities.PTZ_CAP_TYPE.PTZ_CAP_ABS_QUERY)
                                    {
                                        m_Parent.Req_ABS_PTZ_Pos(MapObj.uid, false);
                                    }
                                }
                            }
                            MapObj.Dispose();
                            m_ObjectsList.RemoveAt(i);
                            return true;
                        }
                    }
                    else
                    {
                        if (MapObj.m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.TEXT_ICON && MapObj.bSelected)
                        {
                            MapObj.Dispose();
                            m_ObjectsList.RemoveAt(i);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the files directly inside IconInfo while holding the TIFF lock; subfolders are
        /// left in place.
        /// </summary>
        public void DeleteMapLayoutIcon(CommonLib.Channels.Layout LayoutInfo)
        {
            lock (m_lockTifFileObj)
            {
                if (Directory.Exists(m_strSaveFilePath + "IconInfo\\"))
                {
                    DirectoryInfo dir = new DirectoryInfo(m_strSaveFilePath + "IconInfo\\"); //Directory DirectoryInfo
                    foreach (FileInfo file in dir.GetFiles()) { file.Delete(); }
                }
            }
        }

        /// <summary>
        /// Loads custom icon data for this layout. The folder is the DB path plus a model subfolder
        /// (Console, ConfigurationManager, VMD or none) plus Layout_&lt;uid&gt;. A missing IconInfo
        /// folder is created, and a missing IconInfo.inf with no cab only reports the expected cab
        /// path in MapInfo; a cab without an inf is extracted first. Existing icons with an image
        /// name then get that image, and each record in IconInfo.inf becomes a new icon. Any
        /// exception is shown in a message box.
        /// </summary>
        public void Load_IconFromLocalLayout(ref CommonLib.Channels.Layout.Map MapInfo)
        {
            try
            {
                #region ===Get SaveFile Path ===
                string dbpath = CommonLib.CommUtil.GetDBPath();
                string szForder = CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.CONSOLE ? "\\Console" :
               CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.CONFIG_MANAGER ? "\\ConfigurationManager" :
               CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.VMD ? "\\VMD" : string.Empty;
                m_strSaveFilePath = dbpath + szForder + "\\Layout\\Layout_" + m_Parent.LayoutUID.ToString() + "\\";
                string inffilename = m_strSaveFilePath + "IconInfo\\" + "IconInfo.inf";
                string cabpath = m_strSaveFilePath + "IconInfo\\" + "IconInfo.cab";
                if (!Directory.Exists(m_strSaveFilePath + "IconInfo\\"))
                {
                    Directory.CreateDirectory(m_strSaveFilePath + "IconInfo\\");
                    if (MapInfo != null) MapInfo.m_strIconCabPath = cabpath;
                    return;
                }
                else
                {
                    if (!File.Exists(inffilename))
                    {
                        if (!File.Exists(cabpath))
                        {
                            if (MapInfo != null) MapInfo.m_strIconCabPath = cabpath;
                            return;
                        }
                        else
                        {
                            CabLib.Extract reader = new CabLib.Extract();
                            reader.ExtractFile(cabpath, m_strSaveFilePath + "IconInfo\\");
                        }
                    }
                }
                #endregion

                #region === Icon File Read (Release 2.6) ===
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    if (m_ObjectsList[i].strNorImgName != "")
                    {
                        m_ObjectsList[i].SetIconImage(m_strSaveFilePath + "IconInfo\\" + m_ObjectsList[i].strNorImgName);
                    }
                }

                // Format written by Save_CustomIcons: a count line, then seven lines per icon.
                // These are the name, the kind as an int, X, Y, degree and size ratio in the
                // invariant culture, and the image file name; an empty image name means no custom
                // image.
                FileStream FileStr = new FileStream(m_strSaveFilePath + "IconInfo\\IconInfo.inf", FileMode.Open, FileAccess.Read);
                StreamReader SR = new StreamReader(FileStr);
                // A missing or non-numeric first line throws, and the exception ends up in the
                // catch.
                int nCustomIconNum = int.Parse(SR.ReadLine());
                for (int i = 0; i < nCustomIconNum; i++)
                {
                    XMapObjects MapObj = new XMapObjects(device, this);

                    MapObj.ObjectName = SR.ReadLine();
                    MapObj.m_ObjectKind = (CommonLib.MAP_OBJECT_TYPE)int.Parse(SR.ReadLine());
                    MapObj.Position_X = Convert.ToSingle(SR.ReadLine(), System.Globalization.CultureInfo.InvariantCulture);
                    MapObj.Position_Y = Convert.ToSingle(SR.ReadLine(), System.Globalization.CultureInfo.InvariantCulture);
                    MapObj.m_fDegree = Convert.ToSingle(SR.ReadLine(), System.Globalization.CultureInfo.InvariantCulture);
                    MapObj.SizeRatio = Convert.ToSingle(SR.ReadLine(), System.Globalization.CultureInfo.InvariantCulture);
                    MapObj.strNorImgName = SR.ReadLine();
                    if (MapObj.strNorImgName != "")
                    {
                        MapObj.SetIconImage(m_strSaveFilePath + "IconInfo\\" + MapObj.strNorImgName);
                    }
                    m_ObjectsList.Add(MapObj);

                }
                SR.Close(); SR.Dispose();
                FileStr.Close(); FileStr.Dispose();
                #endregion
            }
            catch (Exception e)
            {
                MessageBox.Show("[EXCEPTION] " + e.Message + " // Location:" + e.StackTrace);
            }
        }
        #endregion

        #region === Save & Load & Delete Map Icon ===
        /// <summary>
        /// Deletes the files directly in the layout folder and leaves IconInfo and other
        /// subfolders. While m_strSaveFilePath is still empty, Directory.Exists returns false and
        /// nothing is deleted.
        /// </summary>
        public void Delete_LayoutFiles()
        {
            if (Directory.Exists(m_strSaveFilePath))
            {
                DirectoryInfo dir = new DirectoryInfo(m_strSaveFilePath); //Layout Directory Info
                foreach (FileInfo file in dir.GetFiles()) { file.Delete(); }
            }
        }
        /// <summary>
        /// Deletes the files directly in IconInfo; subfolders remain.
        /// </summary>
        public void Delete_IconFiles()
        {
            if (Directory.Exists(m_strSaveFilePath + "IconInfo\\"))
            {
                DirectoryInfo dir = new DirectoryInfo(m_strSaveFilePath + "IconInfo\\"); //Icon DirectoryInfo
                foreach (FileInfo file in dir.GetFiles()) { file.Delete(); }
            }
        }

        /// <summary>
        /// Opens the stored map for this layout. Map name MeshMap loads MeshMap_&lt;rev&gt;.x,
        /// extracting MeshMap_&lt;rev&gt;.cab first when needed. Otherwise, with revision 0 or less
        /// and no known size, it converts Map_&lt;rev&gt;.jpg into a tiled Map_&lt;rev&gt;.tif and
        /// rescales the icon positions; with a revision or size known, it opens the existing
        /// Map_&lt;rev&gt;.tif. Missing files only report the expected path in MapInfo and return.
        /// On success, every tile gets a new request and a loaded size of 0.
        /// </summary>
        public void Load_MapImageFromLocalLayout(ref CommonLib.Channels.Layout.Map MapInfo)
        {
            try
            {
                if (MapName == "MeshMap")
                {
                    m_bRenderMapMesh = true;
                    string dbpath = CommonLib.CommUtil.GetDBPath();
                    string szForder = CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.CONSOLE ? "\\Console" :
                                      CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.CONFIG_MANAGER ? "\\ConfigurationManager" :
                                      CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.VMD ? "\\VMD" : string.Empty;
                    m_strSaveFilePath = dbpath + szForder + "\\Layout\\Layout_" + m_Parent.LayoutUID.ToString() + "\\";
                    m_strMapMesh = m_strSaveFilePath + "MeshMap_" + nImageRevNum.ToString() + ".x";
                    string CabPath = m_strSaveFilePath + "MeshMap_" + nImageRevNum.ToString() + ".cab";
                    if (!Directory.Exists(m_strSaveFilePath))
                    {
                        Directory.CreateDirectory(m_strSaveFilePath);
                        if (MapInfo != null) MapInfo.m_strMapImagePath = CabPath;
                        return;
                    }
                    else
                    {
                        if (!File.Exists(m_strMapMesh))
                        {
                            if (!File.Exists(CabPath))
                            {
                                if (MapInfo != null) MapInfo.m_strMapImagePath = CabPath;
                                return;
                            }
                            else
                            {
                                CabLib.Extract reader = new CabLib.Extract();
                                reader.ExtractFile(CabPath, m_strSaveFilePath);
                            }
                        }
                    }
                    // Textures are loaded from the mesh file's folder, using the names stored in
                    // the mesh.
                    m_MapMesh = new DxMesh(device.PtrOutDevice, m_strMapMesh, MeshFlags.Managed);
                    if (m_MapMesh.nTextureNum > 0)
                    {
                        m_lstMapMeshTex = new DxTexture[m_MapMesh.nTextureNum];
                    }
                    String MapRootpath = Path.GetDirectoryName(m_strMapMesh);
                    if (m_lstMapMeshTex != null)
                    {
                        for (int i = 0; i < m_lstMapMeshTex.Length; i++)
                        {
                            string name = m_MapMesh.GetTextureNameString(i);
                            m_lstMapMeshTex[i] = new DxTexture(device.PtrOutDevice, MapRootpath + "\\" + name);
                        }
                    }
                }
                else
                {
                    // Only this JPEG branch reads the image size from the converter. The other
                    // branch keeps whatever size was set through nMapImageWidth and
                    // nMapImageHeight.
                    if (nImageRevNum <= 0 && nMapImageWidth == 0 && nMapImageHeight == 0)
                    {
                        // Cleared first so the loader thread stops reading while the TIFF is
                        // replaced.
                        m_bTifFileExist = false;
                        string dbpath = CommonLib.CommUtil.GetDBPath();
                        string szForder = CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.CONSOLE ? "\\Console" :
                                      CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.CONFIG_MANAGER ? "\\ConfigurationManager" :
                                      CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.VMD ? "\\VMD" : string.Empty;                        
                        m_strSaveFilePath = dbpath + szForder + "\\Layout\\" + "Layout_" + m_Parent.LayoutUID.ToString() + "\\";
                        m_strSaveTifFileName = "Map_" + nImageRevNum.ToString() + ".tif";
                        string strFilePath = "Map_" + nImageRevNum.ToString() + ".jpg";
                        if (!Directory.Exists(m_strSaveFilePath))
                        {
                            Directory.CreateDirectory(m_strSaveFilePath);
                            if (MapInfo != null) MapInfo.m_strMapImagePath = m_strSaveFilePath +
                                                                             strFilePath;
                            return;
                        }
                        else
                        {
                            if (!File.Exists(m_strSaveFilePath + strFilePath))
                            {
                                if (MapInfo != null) MapInfo.m_strMapImagePath = m_strSaveFilePath +
                                                                             strFilePath;
                                return;
                            }
                            else
                            {
                                TiffConverter converter = new TiffConverter();
                                converter.SetInputFilePath(m_strSaveFilePath + strFilePath);
                                converter.SetOutputFilePath(m_strSaveFilePath + m_strSaveTifFileName);
                                converter.MakeTilingAndCompressTiff();
                                m_nMapImageWidth = converter.m_nOrgWidth;
                                m_nMapImageHeight = converter.m_nOrgHeight;
                                converter.Dispose();
                                // The loader is swapped under m_lockTifFileObj, so a read in
                                // progress finishes on the old loader before the new one replaces
                                // it.
                                lock (m_lockTifFileObj)
                                {
                                    if (m_TiffLoader != null)
                                    {
                                        m_TiffLoader.Dispose();
                                        m_TiffLoader = null;
                                    }
                                    m_TiffLoader = new TiffLoader(m_strSaveFilePath + m_strSaveTifFileName);
                                }
                                if (File.Exists(m_strSaveFilePath + "Map_Temp.tif"))
                                {
                                    File.Delete(m_strSaveFilePath + "Map_Temp.tif");
                                }
                                m_bTifFileExist = true;
                                SetTransformIconPosition((m_nMapImageWidth / 133.33f), (m_nMapImageHeight / 100.0f));
                            }
                        }
                    }
                    else
                    {
                        m_bTifFileExist = false;
                        string dbpath = CommonLib.CommUtil.GetDBPath();
                        string szForder = CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.CONSOLE ? "\\Console" :
                                      CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.CONFIG_MANAGER ? "\\ConfigurationManager" :
                                      CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.VMD ? "\\VMD" : string.Empty;
                        m_strSaveFilePath = dbpath + szForder + "\\Layout\\" + "Layout_" + m_Parent.LayoutUID.ToString() + "\\";
                        m_strSaveTifFileName = "Map_" + nImageRevNum.ToString() + ".tif";
                        if (!Directory.Exists(m_strSaveFilePath))
                        {
                            Directory.CreateDirectory(m_strSaveFilePath);
                            if (MapInfo != null) MapInfo.m_strMapImagePath = m_strSaveFilePath +
                                                                             m_strSaveTifFileName;
                            return;
                        }
                        else
                        {
                            if (!File.Exists(m_strSaveFilePath + m_strSaveTifFileName))
                            {
                                if (MapInfo != null) MapInfo.m_strMapImagePath = m_strSaveFilePath +
                                                                             m_strSaveTifFileName;
                                return;
                            }
                            else
                            {
                                lock (m_lockTifFileObj)
                                {
                                    if (m_TiffLoader != null)
                                    {
                                        m_TiffLoader.Dispose();
                                        m_TiffLoader = null;
                                    }
                                    m_TiffLoader = new TiffLoader(m_strSaveFilePath + m_strSaveTifFileName);
                                }
                                if (File.Exists(m_strSaveFilePath + "Map_Temp.tif"))
                                {
                                    File.Delete(m_strSaveFilePath + "Map_Temp.tif");
                                }
                                m_bTifFileExist = true;
                            }
                        }
                    }

                    lock (m_lstBackPlaneTiles)
                    {
                        for (int i = 0; i < m_lstBackPlaneTiles.Count; i++)
                        {
                            m_lstBackPlaneTiles[i].SetImageLoad(TILE_COUNT, 1.0f, m_nMapImageWidth, m_nMapImageHeight);
                            // A loaded size of 0 with a non-zero request is one of the conditions
                            // the loader thread treats as needing a load.
                            m_lstBackPlaneTiles[i].nLoadedImageSize = 0;
                        }
                    }
                    lock (m_dicFrontPlaneTiles)
                    {
                        foreach (KeyValuePair<TileKey, XMapPlaneTile> entry in m_dicFrontPlaneTiles)
                        {
                            XMapPlaneTile tile = entry.Value;
                            tile.SetImageLoad(TILE_COUNT, 1.0f, m_nMapImageWidth, m_nMapImageHeight);
                            tile.nLoadedImageSize = 0;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Failures are only logged; m_bTifFileExist can then stay false, and no tiles
                // load.
                LogLib.LogManager.OutputDebugString(LogLib.LOG_LEVEL.LEVEL_4, this, "[EXCEPTION] Load_MapImageFromLocalLayout: Map Image Load Failed!");
            }
        }
        /// <summary>
        /// Divides every icon position by a zoom factor over the given ratio. zoom is the larger of
        /// width/6 and height/6, divided by m_fTileSize when that exceeds 500, and otherwise 500 /
        /// 30 = 16.67 with the default tile size. Example: a 6000 by 3000 image called with
        /// 6000/133.33 = 45 and 3000/100 = 30 gives a maximum of 1000, zoom 33.33, Ratio_W 0.741
        /// and Ratio_H 1.111, so X 100 becomes 135 and Y 100 becomes 90.
        /// </summary>
        private void SetTransformIconPosition(float fWidthRatio, float fHeightRatio)
        {
            float widthRatio = m_nMapImageWidth / (float)Math.Sqrt(36);
            float heightRatio = m_nMapImageHeight / (float)Math.Sqrt(36);
            float maxRatio = widthRatio > heightRatio ? widthRatio : heightRatio;
            float zoom = 1.0f;
            if (maxRatio > 500)
            {
                zoom = maxRatio / m_fTileSize;
            }
            else
            {
                zoom = 500.0f / m_fTileSize;
            }
            float Ratio_W = zoom / fWidthRatio;
            float Ratio_H = zoom / fHeightRatio;

            if (m_ObjectsList != null)
            {
                lock (m_ObjectsList)
                {
                    foreach (XMapObjects entry in m_ObjectsList)
                    {
                        entry.Position_X = entry.Position_X / Ratio_W;
                        entry.Position_Y = entry.Position_Y / Ratio_H;
                    }
                }
            }
        }
        /// <summary>
        /// Loads a map chosen from a file, releasing any current mesh first. An .x file (in any
        /// case) becomes the mesh map, with textures from its folder. Any other file is converted
        /// into Map_Temp.tif in the layout folder; the loader is reopened on it and all tiles are
        /// reset at the current map scale. Returns the file name after the last backslash, or an
        /// empty string on failure, and the temp file stays until Save_MapImage commits it.
        /// </summary>
        public string Load_MapImageFromLocal(string PicFilePath)
        {
            try
            {
                m_bTifFileExist = false;
                string[] strFileName = PicFilePath.Split('\\');
                string fileName = strFileName[strFileName.Length - 1];
                string Ext = Path.GetExtension(PicFilePath);
                if (m_bRenderMapMesh)
                {
                    if (m_MapMesh != null)
                    {
                        m_MapMesh.Dispose(); m_MapMesh = null;
                    }
                    if (m_lstMapMeshTex != null)
                    {
                        for (int i = 0; i < m_lstMapMeshTex.Length; i++) m_lstMapMeshTex[i].Dispose();
                        m_lstMapMeshTex = null;
                    }
                    m_bRenderMapMesh = false;
                }
                if (string.Equals(Ext, ".X", StringComparison.OrdinalIgnoreCase))
                {
                    m_bRenderMapMesh = true;
                    m_strMapMesh = PicFilePath;
                    m_MapMesh = new DxMesh(device.PtrOutDevice, PicFilePath, MeshFlags.Managed);
                    if (m_MapMesh.nTextureNum > 0)
                    {
                        m_lstMapMeshTex = new DxTexture[m_MapMesh.nTextureNum];
                    }
                    String RootPath = Path.GetDirectoryName(PicFilePath);
                    if (m_lstMapMeshTex != null)
                    {
                        for (int i = 0; i < m_lstMapMeshTex.Length; i++)
                        {
                            string name = m_MapMesh.GetTextureNameString(i);
                            m_lstMapMeshTex[i] = new DxTexture(device.PtrOutDevice, RootPath + "\\" + name);
                        }
                    }
                    return fileName;
                }
                // The whole conversion runs under the TIFF lock and with m_bTifFileExist false, so
                // the loader thread reads neither the old file while it is replaced nor the new
                // one before it is complete.
                lock (m_lockTifFileObj)
                {
                    #region ===Get SaveFile Path ===
                    string dbpath = CommonLib.CommUtil.GetDBPath();
                    string szForder = CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.CONSOLE ? "\\Console" :
                                      CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.CONFIG_MANAGER ? "\\ConfigurationManager" :
                                      CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.VMD ? "\\VMD" : string.Empty;
                    string strFilePath = dbpath + szForder + "\\Layout\\" + "Layout_" +
                                            m_Parent.LayoutUID.ToString() + "\\Map_Temp.tif";
                    // An older uncommitted temp file is replaced.
                    if (File.Exists(strFilePath))
                    {
                        File.Delete(strFilePath);
                    }
                    TiffConverter converter = new TiffConverter();
                    converter.SetInputFilePath(PicFilePath);
                    converter.SetOutputFilePath(strFilePath);
                    converter.MakeTilingAndCompressTiff();
                    converter.Dispose();
                    if (m_TiffLoader != null)
                    {
                        m_TiffLoader.Dispose();
                        m_TiffLoader = null;
                    }
                    m_nMapImageWidth = converter.m_nOrgWidth;
                    m_nMapImageHeight = converter.m_nOrgHeight;
                    m_TiffLoader = new TiffLoader(strFilePath);
                    lock (m_lstBackPlaneTiles)
                    {
                        for (int i = 0; i < m_lstBackPlaneTiles.Count; i++)
                        {
                            m_lstBackPlaneTiles[i].SetImageLoad(TILE_COUNT, m_fMapScale, m_nMapImageWidth, m_nMapImageHeight);
                            m_lstBackPlaneTiles[i].nLoadedImageSize = 0;
                        }
                    }
                    lock (m_dicFrontPlaneTiles)
                    {
                        foreach (KeyValuePair<TileKey, XMapPlaneTile> entry in m_dicFrontPlaneTiles)
                        {
                            XMapPlaneTile tile = entry.Value;
                            tile.SetImageLoad(TILE_COUNT, m_fMapScale, m_nMapImageWidth, m_nMapImageHeight);
                            tile.nLoadedImageSize = 0;
                        }
                    }
                    m_bTifFileExist = true;
                    return fileName;
                    #endregion
                }
            }
            catch (Exception e)
            {
                LogLib.LogManager.OutputDebugString(LogLib.LOG_LEVEL.LEVEL_4, this, "[EXCEPTION] Load_MapImageFromLocal: Map Image Load Failed! :" + e.Message +" / "+e.StackTrace);  
            }
            return "";
        }
        /// <summary>
        /// Commits the current map into the layout folder under a new revision and records the
        /// path, name and revision in MapInfo. It relies on m_strSaveFilePath having been set by an
        /// earlier Load_* call.
        /// </summary>
        public void Save_MapImage(ref CommonLib.Channels.Layout.Map MapInfo)
        {
            if (m_bRenderMapMesh)
            {
                // Only a mesh that is not already the saved revision file is copied. The files in
                // the layout folder are deleted, the chosen mesh is written as MeshMap_<rev>.x for
                // each .x file in its folder, other files keep their names, and the folder's files
                // are packed into MeshMap_<rev>.cab. Subfolders such as IconInfo are not touched.
                if (m_strMapMesh != m_strSaveFilePath + "MeshMap_" + nImageRevNum.ToString() + ".x" && File.Exists(m_strMapMesh))
                {
                    nImageRevNum += 1;
                    DirectoryInfo dir = new DirectoryInfo(m_strSaveFilePath); //Directory DirectoryInfo
                    foreach (FileInfo file in dir.GetFiles()) { file.Delete(); }

                    string SrcRootPath = Path.GetDirectoryName(m_strMapMesh);
                    DirectoryInfo SrcDir = new DirectoryInfo(SrcRootPath + "\\"); //Directory DirectoryInfo
                    foreach (FileInfo file in SrcDir.GetFiles())
                    {
                        string Ext = Path.GetExtension(file.Name);
                        if (Ext == ".x" || Ext == ".X") { File.Copy(m_strMapMesh, m_strSaveFilePath + "MeshMap_" + nImageRevNum.ToString() + ".x", true); }
                        else File.Copy(file.FullName, m_strSaveFilePath + file.Name, true);
                    }
                    ArrayList fileList = new ArrayList();
                    CabLib.Compress cab = new CabLib.Compress();
                    foreach (FileInfo file in dir.GetFiles())
                    {
                        fileList.Add(new string[2] { file.FullName, file.Name });
                    }
                    string szForder = CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.CONSOLE ? "\\Console" :
                                          CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.CONFIG_MANAGER ? "\\ConfigurationManager" :
                                          CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.VMD ? "\\VMD" : string.Empty;
                    cab.SetTempDirectory(CommonLib.CommUtil.GetDBPath() + szForder + "\\Layout\\"
                                    + "~Temp");
                    cab.CompressFileList(fileList, m_strSaveFilePath + "MeshMap_" + nImageRevNum.ToString() +
                                            ".cab", true, 0x7FFFFFFF);
                    m_strMapMesh = m_strSaveFilePath + "MeshMap_" + nImageRevNum.ToString() + ".x";
                    MapInfo.m_strMapImagePath = m_strSaveFilePath + "MeshMap_" + nImageRevNum.ToString() + ".cab";
                }
                MapInfo.m_strMapName = "MeshMap";
            }
            else
            {
                // A pending Map_Temp.tif from Load_MapImageFromLocal takes precedence. Under the
                // TIFF lock, all other files in the folder are deleted, the revision goes up, the
                // temp file is copied to Map_<rev>.tif, the loader is reopened on that copy and
                // the temp file is removed. Example: revision 0 becomes 1, and the map is stored
                // as Map_1.tif.
                if (File.Exists(m_strSaveFilePath + "Map_Temp.tif"))
                {
                    lock (m_lockTifFileObj)
                    {
                        #region ===Get SaveFile Path ===
                        DirectoryInfo dir = new DirectoryInfo(m_strSaveFilePath); //Directory DirectoryInfo
                        foreach (FileInfo file in dir.GetFiles())
                        {
                            if (file.Name != "Map_Temp.tif") file.Delete();
                        }
                        nImageRevNum += 1;
                        File.Copy(m_strSaveFilePath + "Map_Temp.tif", m_strSaveFilePath + "Map_" + nImageRevNum.ToString() + ".tif", true);
                        if (m_TiffLoader != null)
                        {
                            m_TiffLoader.Dispose();
                            m_TiffLoader = null;
                        }
                        m_TiffLoader = new TiffLoader(m_strSaveFilePath + "Map_" + nImageRevNum.ToString() + ".tif");
                        if (File.Exists(m_strSaveFilePath + "Map_Temp.tif"))
                        {
                            File.Delete(m_strSaveFilePath + "Map_Temp.tif");
                        }
                        #endregion
                    }
                    MapInfo.m_strMapImagePath = m_strSaveFilePath + "Map_" + nImageRevNum.ToString() + ".tif";
                    MapInfo.m_strMapName = "ImageMap";
                }
                else if (File.Exists(m_strSaveFilePath + "Map_0.tif"))
                {
                    // Otherwise, a Map_0.tif made from Map_0.jpg is copied to the next revision,
                    // and both revision-0 files are deleted.
                    nImageRevNum += 1;
                    File.Copy(m_strSaveFilePath + "Map_0.tif", m_strSaveFilePath + "Map_" + nImageRevNum.ToString() + ".tif", true);

                    if (File.Exists(m_strSaveFilePath + "Map_0.jpg"))
                    {
                        File.Delete(m_strSaveFilePath + "Map_0.jpg");
                    }
                    if (File.Exists(m_strSaveFilePath + "Map_0.tif"))
                    {
                        File.Delete(m_strSaveFilePath + "Map_0.tif");
                    }
                    MapInfo.m_strMapImagePath = m_strSaveFilePath + "Map_" + nImageRevNum.ToString() + ".tif";
                    MapInfo.m_strMapName = "ImageMap";
                }
            }

            // The revision is written in every case, even when nothing was saved.
            MapInfo.m_nMapImageRevNum = nImageRevNum;
        }

        /// <summary>
        /// Rebuilds IconInfo and IconInfo.cab. Files are gathered in IconInfo\Temp first: the
        /// images of icons that have a source path, the IconInfo.inf records and, in panorama mode,
        /// the two panorama files. Then IconInfo is emptied, the temp files are moved up,
        /// everything is packed into the cab, and the empty Temp folder is removed. Exceptions are
        /// shown in a message box.
        /// </summary>
        public void Save_CustomIcons(ref CommonLib.Channels.Layout.Map MapInfo)
        {
            try
            {

                Directory.CreateDirectory(m_strSaveFilePath + "IconInfo\\Temp\\");
                #region === Mapping Icon Info Write (Release > 2.6) ===
                // Get Text Icon List
                List<XMapObjects> lstUserText = new List<XMapObjects>();
                // Only text icons are written as records; other icons contribute just their image
                // file.
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    if (m_ObjectsList[i].m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.TEXT_ICON)
                    {
                        lstUserText.Add(m_ObjectsList[i]);
                    }
                    else if (m_ObjectsList[i].strNorImgPath != "" &&
                        File.Exists(m_ObjectsList[i].strNorImgPath))
                    {
                        File.Copy(m_ObjectsList[i].strNorImgPath,
                            m_strSaveFilePath + "IconInfo\\Temp\\" + m_ObjectsList[i].strNorImgName, true);
                    }
                }
                // Save Text Icon Info List

                FileStream FileStr = new FileStream(m_strSaveFilePath + "IconInfo\\Temp\\" +
                                                        "IconInfo.inf", FileMode.Create, FileAccess.Write);
                StreamWriter SW = new StreamWriter(FileStr);

                // The record layout must stay in step with Load_IconFromLocalLayout, which reads
                // seven lines per icon after the count.
                SW.WriteLine(lstUserText.Count.ToString());
                for (int i = 0; i < lstUserText.Count; i++)
                {
                    SW.WriteLine(lstUserText[i].ObjectName);
                    SW.WriteLine(((int)lstUserText[i].m_ObjectKind).ToString());
                    // Written with the invariant culture, which loading also uses.
                    SW.WriteLine(lstUserText[i].Position_X.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    SW.WriteLine(lstUserText[i].Position_Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    SW.WriteLine(lstUserText[i].m_fDegree.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    SW.WriteLine(lstUserText[i].SizeRatio.ToString(System.Globalization.CultureInfo.InvariantCulture));

                    SW.WriteLine(lstUserText[i].strNorImgName);

                    if (lstUserText[i].strNorImgPath != "" &&
                        File.Exists(lstUserText[i].strNorImgPath))
                    {
                        File.Copy(lstUserText[i].strNorImgPath,
                        m_strSaveFilePath + "IconInfo\\Temp\\" + lstUserText[i].strNorImgName, true);
                    }

                }
                SW.Close(); SW.Dispose(); FileStr.Close(); FileStr.Dispose();

                if (m_Parent.nMapType == MAP_TYPE.PANORAMA_MAP)
                {
                    string panofile1 = m_strSaveFilePath + "IconInfo\\" + "panoramalayout.txt";
                    string panofile2 = m_strSaveFilePath + "IconInfo\\" + "panoramaMap.jpg";
                    // The panorama files are copied into Temp because the next step deletes every
                    // file in IconInfo.
                    if (File.Exists(panofile1)) File.Copy(panofile1, m_strSaveFilePath +
                                                                "IconInfo\\Temp\\" + "panoramalayout.txt", true);
                    if (File.Exists(panofile2)) File.Copy(panofile2, m_strSaveFilePath +
                                                                "IconInfo\\Temp\\" + "panoramaMap.jpg", true);
                }
                #endregion

                DirectoryInfo dir = new DirectoryInfo(m_strSaveFilePath + "IconInfo\\"); //Directory DirectoryInfo
                foreach (FileInfo file in dir.GetFiles()) { file.Delete(); }

                DirectoryInfo SrcDir = new DirectoryInfo(m_strSaveFilePath + "IconInfo\\Temp\\");
                foreach (FileInfo file in SrcDir.GetFiles())
                {
                    file.CopyTo(m_strSaveFilePath + "IconInfo\\" + file.Name, true);
                    file.Delete();
                }
                ArrayList fileList = new ArrayList();
                CabLib.Compress cab = new CabLib.Compress();
                // Lists the files just moved into IconInfo. The old cab was deleted above, so the
                // new cab is not packed into itself.
                foreach (FileInfo file in dir.GetFiles())
                {
                    fileList.Add(new string[2] { file.FullName, file.Name });
                }

                string szForder = CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.CONSOLE ? "\\Console" :
                                          CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.CONFIG_MANAGER ? "\\ConfigurationManager" :
                                          CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.VMD ? "\\VMD" : string.Empty;
                cab.SetTempDirectory(CommonLib.CommUtil.GetDBPath() + szForder + "\\Layout\\"
                                + "~Temp");
                cab.CompressFileList(fileList, m_strSaveFilePath + "IconInfo\\IconInfo.cab", true, 0x7FFFFFFF);
                MapInfo.m_strIconCabPath = m_strSaveFilePath + "IconInfo\\IconInfo.cab";

                // Directory.Delete without recursion needs an empty folder, and the move above has
                // emptied Temp.
                Directory.Delete(m_strSaveFilePath + "IconInfo\\Temp\\");
            }
            catch (Exception e)
            {
                MessageBox.Show("[EXCEPTION] " + e.Message + " // Location:" + e.StackTrace);
            }
        }
        #endregion

        #region === Dispose & Restore ===
        /// <summary>
        /// Stops the loader thread first (abort, then join) so it no longer touches tiles or the
        /// TIFF loader. It then releases the loader under its lock, followed by the icons, GPS
        /// points, sprites, fonts, tiles and the remaining device resources.
        /// </summary>
        public void Dispose()
        {
            if (m_thImageLoader != null)
            {
                // Abort raises ThreadAbortException inside Thread_ImageLoader, whose catch logs it
                // before the thread ends.
                if (m_thImageLoader.IsAlive) { m_thImageLoader.Abort(); m_thImageLoader.Join(); }
                m_thImageLoader = null;
            }
            lock (m_lockTifFileObj)
            {
                if (m_TiffLoader != null) { m_TiffLoader.Dispose(); m_TiffLoader = null; }
            }

            lock (m_ObjectsList)
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    m_ObjectsList[i].Dispose();
                    m_ObjectsList[i] = null;
                }
                m_ObjectsList.Clear();
            }
            m_matWorld.Dispose();
            // The null assignment after each guarded Dispose runs whether or not the guard passed.
            if (m_spGPSInfo != null) m_spGPSInfo.Dispose(); m_spGPSInfo = null;
            if (m_lstGPSObjList != null)
            {
                lock (m_lstGPSObjList)
                {
                    for (int i = 0; i < m_lstGPSObjList.Count; i++)
                    {
                        m_lstGPSObjList[i].Dispose();
                        m_lstGPSObjList[i] = null;
                    }
                    m_lstGPSObjList.Clear();
                }
            }
            m_lstGPSObjList = null;
            if (m_PtzQueue != null) { m_PtzQueue.Clear(); m_PtzQueue = null; }

            if (m_ObjectInfoSprite != null) m_ObjectInfoSprite.Dispose(); m_ObjectInfoSprite = null;
            if (m_RotIndicatorSprite != null) m_RotIndicatorSprite.Dispose(); m_RotIndicatorSprite = null;
            if (m_RotIndicatorTex != null) m_RotIndicatorTex.Dispose(); m_RotIndicatorTex = null;
            if (m_CameraRatiotexture != null) m_CameraRatiotexture.Dispose(); m_CameraRatiotexture = null;
            if (m_TexMapInfo != null) m_TexMapInfo.Dispose(); m_TexMapInfo = null;
            if (m_lstD3dFont != null)
            {
                for (int i = 0; i < m_lstD3dFont.Length; i++)
                {
                    if (m_lstD3dFont[i] != null)
                    {
                        m_lstD3dFont[i].Dispose();
                        m_lstD3dFont[i] = null;
                    }
                }
            }

            lock (m_lstBackPlaneTiles)
            {
                for (int i = 0; i < m_lstBackPlaneTiles.Count; i++)
                {
                    m_lstBackPlaneTiles[i].Dispose();
                }
            }

            lock (m_dicFrontPlaneTiles)
            {
                foreach (KeyValuePair<TileKey, XMapPlaneTile> entry in m_dicFrontPlaneTiles)
                {
                    XMapPlaneTile tile = entry.Value;
                    tile.Dispose();
                }
            }
            if (m_NoImageTexture != null)
            {
                lock (m_NoImageTexture)
                {
                    m_NoImageTexture.Dispose(); m_NoImageTexture = null;
                }
            }
            if (m_msIRLine != null)
            {
                lock (m_msIRLine)
                {
                    m_msIRLine.Dispose(); m_msIRLine = null;
                }
            }
            if (m_texIRLine_nor != null) m_texIRLine_nor.Dispose(); m_texIRLine_nor = null;
            if (m_texIRLine_event != null) m_texIRLine_event.Dispose(); m_texIRLine_event = null;
            if (m_LayoutBtnScroll != null) m_LayoutBtnScroll.Dispose(); m_LayoutBtnScroll = null;
            if (m_lstWallVertexBuf != null)
            {

                for (int i = 0; i < m_lstWallVertexBuf.Count; i++)
                {
                    m_lstWallVertexBuf[i].Dispose();
                    m_lstWallVertexBuf[i] = null;
                }
                m_lstWallVertexBuf.Clear();
                m_lstWallVertexBuf = null;
            }
            if (m_WallIndexBuf != null) { m_WallIndexBuf.Dispose(); m_WallIndexBuf = null; }
            if (m_texWall != null) m_texWall.Dispose(); m_texWall = null;
            if (m_MapMesh != null) { m_MapMesh.Dispose(); } m_MapMesh = null;
            if (m_lstMapMeshTex != null)
            {
                for (int i = 0; i < m_lstMapMeshTex.Length; i++)
                {
                    m_lstMapMeshTex[i].Dispose();
                    m_lstMapMeshTex[i] = null;
                }
            }
        }
        /// <summary>
        /// Handles a device change. Every resource bound to the old device is disposed and the new
        /// device adopted; icons, GPS points, tiles and layout buttons are restored; and sprites,
        /// fonts, fixed textures, the overlay texture, wall buffers and the mesh map are recreated.
        /// Map data, the TIFF loader and the loader thread stay as they are.
        /// </summary>
        public void RestoreMapPlane(ref DxDevice ReDevice)
        {
            if (m_spGPSInfo != null) m_spGPSInfo.Dispose(); m_spGPSInfo = null;
            if (m_ObjectInfoSprite != null) m_ObjectInfoSprite.Dispose(); m_ObjectInfoSprite = null;
            if (m_RotIndicatorSprite != null) m_RotIndicatorSprite.Dispose(); m_RotIndicatorSprite = null;
            if (m_RotIndicatorTex != null) m_RotIndicatorTex.Dispose(); m_RotIndicatorTex = null;
            if (m_CameraRatiotexture != null) m_CameraRatiotexture.Dispose(); m_CameraRatiotexture = null;
            if (m_TexMapInfo != null) m_TexMapInfo.Dispose(); m_TexMapInfo = null;
            if (m_lstD3dFont != null)
            {
                for (int i = 0; i < m_lstD3dFont.Length; i++)
                {
                    m_lstD3dFont[i].Dispose();
                    m_lstD3dFont[i] = null;
                }
            }
            if (m_NoImageTexture != null)
            {
                lock (m_NoImageTexture)
                {
                    m_NoImageTexture.Dispose(); m_NoImageTexture = null;
                }
            }
            if (m_msIRLine != null)
            {
                lock (m_msIRLine)
                {
                    m_msIRLine.Dispose(); m_msIRLine = null;
                }
            }
            if (m_texIRLine_nor != null) m_texIRLine_nor.Dispose(); m_texIRLine_nor = null;
            if (m_texIRLine_event != null) m_texIRLine_event.Dispose(); m_texIRLine_event = null;
            if (m_lstWallVertexBuf != null)
            {
                for (int i = 0; i < m_lstWallVertexBuf.Count; i++)
                {
                    m_lstWallVertexBuf[i].Dispose();
                    m_lstWallVertexBuf[i] = null;
                }
                m_lstWallVertexBuf.Clear();
                m_lstWallVertexBuf = null;
            }
            if (m_WallIndexBuf != null) { m_WallIndexBuf.Dispose(); m_WallIndexBuf = null; }
            if (m_texWall != null) m_texWall.Dispose(); m_texWall = null;
            if (m_MapMesh != null) { m_MapMesh.Dispose(); } m_MapMesh = null;
            if (m_lstMapMeshTex != null)
            {
                for (int i = 0; i < m_lstMapMeshTex.Length; i++)
                {
                    m_lstMapMeshTex[i].Dispose();
                    m_lstMapMeshTex[i] = null;
                }
            }
            // Assigned only after the old resources are freed and before anything is recreated on
            // it.
            device = ReDevice;
            #region == DxTexture List ==
            m_lstTexObj = m_Parent.m_lstTexObj;
            #endregion
            for (int i = 0; i < m_ObjectsList.Count; i++)
            {
                m_ObjectsList[i].RestoreMapObjects(ref device);
                // Icons get their meshes from the parent's list again after their restore.
                m_ObjectsList[i].SetMesh(m_Parent.MeshList, true);
            }
            for (int i = 0; i < m_lstGPSObjList.Count; i++)
            {
                m_lstGPSObjList[i].RestoreMapObjects(ref device);
                m_lstGPSObjList[i].SetMesh(m_Parent.MeshList, true);
            }
            m_spGPSInfo = new DxSprite(device.PtrOutDevice);
            m_ObjectInfoSprite = new DxSprite(device.PtrOutDevice);
            m_RotIndicatorSprite = new DxSprite(device.PtrOutDevice);
            m_RotIndicatorTex = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\RotIndicator.png");
            m_CameraRatiotexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\shot.png");
            if (m_lstD3dFont != null)
            {
                for (int i = 0; i < m_lstD3dFont.Length; i++)
                {
                    m_lstD3dFont[i] = new DxFont(device.PtrOutDevice, 13 + i * 2, 0, FontWeight.SemiBold,
                            1, false, CharacterSet.Default, Precision.Default, FontQuality.Default,
                            PitchAndFamily.DefaultPitch, CommonLib.CommUtil.GetDefaultFont());
                }
            }
            for (int i = 0; i < m_lstBackPlaneTiles.Count; i++)
            {
                m_lstBackPlaneTiles[i].Restore(ref device);
            }

            lock (m_dicFrontPlaneTiles)
            {
                foreach (KeyValuePair<TileKey, XMapPlaneTile> entry in m_dicFrontPlaneTiles)
                {
                    XMapPlaneTile tile = entry.Value;
                    tile.Restore(ref device);
                }
            }

            m_NoImageTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\Default_Map.jpg");
            m_msIRLine = new DxMesh(device.PtrOutDevice, (Application.StartupPath + "\\MapRes\\MapCommIRLine.X"),
                      MeshFlags.Managed);
            m_texIRLine_nor = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\IR_Line_nor.png");
            m_texIRLine_event = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\IR_Line_event.png");
            m_TexMapInfo = new DxTexture(device.PtrOutDevice, m_Parent.TileRect.Width, m_Parent.TileRect.Height,
                      0, Usage.None, Format.A8R8G8B8, Pool.Managed);

            if (m_LayoutBtnScroll != null)
            {
                m_LayoutBtnScroll.Restore(device);
            }
            if (m_Parent.m_rParams.nViewerType != CommonLib.MAN_TYPE.MAX_CNT)
            {
                m_texWall = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\WallTex.png");
                m_lstWallVertexBuf = new List<DxVertexBuffer>();
                m_WallIndexBuf = new DxIndexBuffer(6, device.PtrOutDevice);
                int[] nIndex = new int[6];
                nIndex[0] = 0; nIndex[1] = 1; nIndex[2] = 2;
                nIndex[3] = 3; nIndex[4] = 2; nIndex[5] = 1;
                m_WallIndexBuf.SetIndex(nIndex);
                // Wall buffers are rebuilt from m_lstWall into the new, empty list.
                Set3DWallPlane();
            }
            // The mesh map is reloaded from m_strMapMesh, along with its textures from the same
            // folder.
            if (m_bRenderMapMesh)
            {
                m_MapMesh = new DxMesh(device.PtrOutDevice, m_strMapMesh, MeshFlags.Managed);
                if (m_MapMesh.nTextureNum > 0)
                {
                    m_lstMapMeshTex = new DxTexture[m_MapMesh.nTextureNum];
                }
                String RootPath = Path.GetDirectoryName(m_strMapMesh);
                if (m_lstMapMeshTex != null)
                {
                    for (int i = 0; i < m_lstMapMeshTex.Length; i++)
                    {
                        string name = m_MapMesh.GetTextureNameString(i);
                        m_lstMapMeshTex[i] = new DxTexture(device.PtrOutDevice, RootPath + "\\" + name);
                    }
                }
            }
        }
        #endregion
        #region === Raise Event Code ===
        /// <summary>
        /// True when any icon has the uid.
        /// </summary>
        public bool IsEventMap(Guid uid)
        {
            lock (m_ObjectsList)
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    if (m_ObjectsList[i].uid == uid) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Routes an event to the map. A non-link icon with the uid receives it: an intercom status
        /// parameter only updates its intercom state (OFF, CONNECT, or IDLE as NORMAL; other values
        /// change nothing) and returns. Otherwise the log is stored, and the alarm flag is set
        /// unless the event is one of the listed VMD or config types. If no icon matches, link
        /// icons whose linked layout has a map entry with the uid raise the alarm. When the parent
        /// asks for it on a plane map, the view moves to the icon.
        /// </summary>
        public bool Object_AlarmEvent(Guid uid, CommonLib.Control.Log Event_Log)
        {
            lock (m_ObjectsList)
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    if (m_ObjectsList[i].m_ObjectKind != CommonLib.MAP_OBJECT_TYPE.LINK_MAP_ICON &&
                        m_ObjectsList[i].uid == uid)
                    {
                        if (Event_Log.m_evtExtraInfo != null)
                        {
                            CommonLib.MQ_Event mqEvent = Event_Log.m_evtExtraInfo as CommonLib.MQ_Event;
                            if (mqEvent != null && mqEvent.Parameter != null &&
                                mqEvent.Parameter.ContainsKey("ts_status_io_name"))
                            {
                                switch (mqEvent.Parameter["ts_status_io_name"])
                                {
                                    case "OFF":
                                        m_ObjectsList[i].m_nIntercomStatus = XMapObjects.INTERCOM_STATUS.OFF;
                                        break;
                                    case "CONNECT":
                                        m_ObjectsList[i].m_nIntercomStatus = XMapObjects.INTERCOM_STATUS.CONNECT;
                                        break;
                                    case "IDLE":
                                        m_ObjectsList[i].m_nIntercomStatus = XMapObjects.INTERCOM_STATUS.NORMAL;
                                        break;
                                }
                                return true;
                            }
                        }
                        m_ObjectsList[i].m_bEventLog = Event_Log;
                        if (Event_Log.m_nType != CommonLib.LOG_TYPE.EVT_VMD_CAMPER_INFO_REQUEST &&
                            Event_Log.m_nType != CommonLib.LOG_TYPE.EVT_VMD_CAMPER_INFO_REPORT &&
                            Event_Log.m_nType != CommonLib.LOG_TYPE.EVT_SVR_NOTIFY_CONFIG_UPDATE &&
                            Event_Log.m_nType != CommonLib.LOG_TYPE.EVT_VMD_SEARCH_CAMPER_INFO_REQUEST &&
                            Event_Log.m_nType != CommonLib.LOG_TYPE.EVT_VMD_SEARCH_CAMPER_INFO_REPORT &&
                            Event_Log.m_nType != CommonLib.LOG_TYPE.EVT_VMD_CAMPER_EVENT_NOTIFY)
                        {
                            m_ObjectsList[i].m_bAlarmEvent = true;
                        }
                        if (m_Parent.bEventMoveMapIcon && m_Parent.nMapType == MAP_TYPE.MAP_PLANE)
                        {
                            // Icon positions are unscaled, so they are multiplied by m_fMapScale
                            // for the camera move.
                            m_Parent.m_XCamera.Camera_move_byEvent(m_ObjectsList[i].Position_X * m_fMapScale,
                                                m_ObjectsList[i].Position_Y * m_fMapScale);
                        }
                        return true;
                    }
                }
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    if (m_ObjectsList[i].m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.LINK_MAP_ICON)
                    {
                        CommonLib.Channels.Layout oLayout =
                                    m_Parent.GetConfigObject(m_ObjectsList[i].LinkedUID) as CommonLib.Channels.Layout;
                        if (oLayout != null)
                        {
                            List<CommonLib.Channels.Layout.Map> lstMap = oLayout.m_lstMap;
                            if (lstMap.Exists(map => map.m_lstEntry.Exists(entry => entry.m_nEntryGUID == uid)))
                            {
                                m_ObjectsList[i].m_bAlarmEvent = true;
                                m_ObjectsList[i].m_bEventLog = Event_Log;
                                if (m_Parent.bEventMoveMapIcon && m_Parent.nMapType == MAP_TYPE.MAP_PLANE)
                                {
                                    m_Parent.m_XCamera.Camera_move_byEvent(m_ObjectsList[i].Position_X * m_fMapScale,
                                                        m_ObjectsList[i].Position_Y * m_fMapScale);
                                }
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Sets the output flag on the first icon with the uid; returns false when there is none.
        /// </summary>
        public bool Set_OutputCtrl(Guid uid, bool ctrlOn)
        {
            lock (m_ObjectsList)
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    if (m_ObjectsList[i].uid == uid)
                    {
                        m_ObjectsList[i].bOutputCtrlOn = ctrlOn;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Clears the alarms on every icon except relay icons whose mesh subtype is not
        /// RELAY_AUDIOOUT; those keep theirs.
        /// </summary>
        public void ResetObject_AlarmEvent()
        {
            lock (m_ObjectsList)
            {
                if (m_ObjectsList != null)
                {
                    for (int i = 0; i < m_ObjectsList.Count; i++)
                    {
                        if (m_ObjectsList[i].m_ObjectKind != CommonLib.MAP_OBJECT_TYPE.RELAY_MAP_ICON ||
                            m_ObjectsList[i].MeshSubKind == CommonLib.MAP_OBJECT_SUBTYPE.RELAY_AUDIOOUT)
                        {
                            m_ObjectsList[i].m_bAlarmEvent = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clears the alarm of the first icon whose own uid or linked uid matches.
        /// </summary>
        public void ResetObject_AlarmEvent(Guid uid)
        {
            lock (m_ObjectsList)
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    if (m_ObjectsList[i].uid == uid || m_ObjectsList[i].LinkedUID == uid)
                    {
                        m_ObjectsList[i].m_bAlarmEvent = false;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the uids of all layouts linked from this map, in list order.
        /// </summary>
        public List<Guid> GetLinks_UID()
        {
            List<Guid> UID_List = new List<Guid>();
            lock (m_ObjectsList)
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    if (m_ObjectsList[i].m_ObjectKind == CommonLib.MAP_OBJECT_TYPE.LINK_MAP_ICON)
                    {
                        UID_List.Add(m_ObjectsList[i].LinkedUID);
                    }
                }
            }
            return UID_List;
        }
        /// <summary>
        /// Marks icons whose parent id equals the unit's uid as connected. An icon whose own uid
        /// matches is not marked here; if it is a PTZ or PTZ-360 camera with absolute query
        /// support, Req_ABS_PTZ_Pos is called with true.
        /// </summary>
        public void ConnetObjectStatus(CommonLib.BaseUnit mapObject)
        {
            lock (m_ObjectsList)
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    if (m_ObjectsList[i].pid == mapObject.Uuid)
                    {
                        m_ObjectsList[i].bConnected = true;
                    }
                    if (m_ObjectsList[i].uid == mapObject.Uuid)
                    {
                        if (mapObject is CommonLib.Channels.Camera)
                        {
                            if (((long)((CommonLib.Channels.Camera)mapObject).Capability &
                                    (long)CommonLib.Channels.Entities.CAMERA_CAP_TYPE.CAP_PTZ) ==
                                    (long)CommonLib.Channels.Entities.CAMERA_CAP_TYPE.CAP_PTZ)
                            {
                                if (((CommonLib.Channels.Camera)mapObject).ChannelSubType ==
                                        CommonLib.Channels.CHANNEL_SUB_TYPE.PTZ_CAMERA ||
                                    ((CommonLib.Channels.Camera)mapObject).ChannelSubType ==
                                        CommonLib.Channels.CHANNEL_SUB_TYPE.PTZ_360_CAMERA)
                                {
                                    if (((int)((CommonLib.Channels.Camera)mapObject).m_nPtzCap &
                                        (int)CommonLib.Channels.Entities.PTZ_CAP_TYPE.PTZ_CAP_ABS_QUERY) ==
                                        (int)CommonLib.Channels.Entities.PTZ_CAP_TYPE.PTZ_CAP_ABS_QUERY)
                                    {
                                        m_Parent.Req_ABS_PTZ_Pos(m_ObjectsList[i].uid, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only icons whose parent id matches are marked disconnected.
        /// </summary>
        public void DisconnetObjectStatus(CommonLib.BaseUnit MapObject)
        {
            lock (m_ObjectsList)
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    if (m_ObjectsList[i].pid == MapObject.Uuid)
                    {
                        m_ObjectsList[i].bConnected = false;
                    }
                }
            }
        }
        /// <summary>
        /// Sets the same size ratio on every icon.
        /// </summary>
        public void ChangeEnableObjectSizeRatio(float Ratio)
        {
            lock (m_ObjectsList)
            {
                for (int i = 0; i < m_ObjectsList.Count; i++)
                {
                    m_ObjectsList[i].SizeRatio = Ratio;
                }
            }
        }
        #endregion
    }
}
