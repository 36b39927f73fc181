/*
 * Drives one map tile of a 3D map view. It builds Direct3D meshes, icon textures and context
 * menus, loads a stored layout into an XMapPlane, and draws the plane, camera and on-screen
 * controls each frame. Input arrives on the UI thread through the XMapControls_* handlers that
 * take event arguments; these only record mouse values in m_sMainValue and post one pending action
 * in m_nMainEvtType. Render runs that single action through Excute_MainThreadEventToRenderThread,
 * and the argument-less handlers marshal back to the UI control with Invoke when needed. Device
 * and alarm events come in through OnEvent and replies through OnResponse. Requests leave through
 * the OnRequest event, and host actions go through the DeleXMapOder callback, which can return a
 * value or fill fields of the MapOrder it receives by reference.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using DxLibDirect3D;

using CommonLib;
using CommonLib.Control;
using XTile;
using CommonLib.Channels;
using Channels = CommonLib.Channels;
using STATUS_CHANNEL = CommonLib.ENTITY_STATUS;
using STATUS_RELAY = CommonLib.ENTITY_STATUS;
using FLAGS_CAPABILITIES = CommonLib.ENTITY_CAPABILITY;
using PTZ_CAP = CommonLib.Channels.Entities.PTZ_CAP_TYPE;
using LOG_TYPE = CommonLib.LOG_TYPE;
using System.IO;
using System.Runtime.InteropServices;

using LogLib;


namespace LannoRia
{
    public class MapTile : BaseTile
    {
        /// <summary>
        /// Pairs a start point and a direction for the pick ray built in GetClickedPosition.
        /// Sequential layout keeps origin before direction in memory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Ray
        {
            public DxVector3 origin;
            public DxVector3 direction;
        }

        /// <summary>
        /// Signature of OnRequest. The RequestObj carries the command, the sub-command and the data
        /// list sent to the host.
        /// </summary>
        public delegate void RequestEvent(RequestObj reqObj);
        /// <summary>
        /// Asks the host for the current user's capabilities on one channel. MouseUp tests the
        /// USER_CAP_CONTROL and USER_CAP_PLAYBACK bits of the result.
        /// </summary>
        public delegate CommonLib.USER_CAP GetUserCapDelegate(System.Guid nUID);
        

        /// <summary>
        /// Signature of DoDragDrop. MouseMove raises it with one MediaReq per camera being dragged
        /// to a video tile.
        /// </summary>
        public delegate void DragDropEvent(RequestObj reqObj);
        /// <summary>
        /// Host callback for every MapOrder. The order is passed by reference so the host can write
        /// results such as Uuid or m_objData back. The object return carries values such as a new
        /// icon name or a channel object.
        /// </summary>
        public delegate object XMapOrderToXScreen(ref MapOrder Order);

        /// <summary>
        /// Number of XMapMeshes that Init_Objects creates. Indices 0 to 19 each get one fixed type
        /// and subtype pair, so raising this without adding LoadMesh calls leaves the extra meshes
        /// without a loaded model.
        /// </summary>
        private const int OBJECTSCOUNT = 20;

        private const int WIDTH_RATIO = 4;
        private const int HEIGHT_RATIO = 3;

        /// <summary>
        /// Read by XMapControls_LinkIconDoubleClick. When it is true and the viewer is not XMAP,
        /// link double-clicks are reported to the host as mini-map double-clicks.
        /// </summary>
        private bool m_bEnableMiniMapMode;
        private float m_fMiniMapSizeRatio = 0.5f;

        private MINIMAP_POSITION m_nMiniMapPosition;

        /// <summary>
        /// Holds one mesh per object type and subtype, in the fixed index order set by
        /// Init_Objects. Dispose_All, Dispose_MapTile and RestoreMap release the meshes and set the
        /// list to null.
        /// </summary>
        public List<XMapMeshes> MeshList = new List<XMapMeshes>();
        /// <summary>
        /// Icon textures in the append order used by Init_Objects. A texture's position in the list
        /// identifies the icon, so any reader that indexes it by position depends on that order.
        /// </summary>
        public List<DxTexture> m_lstTexObj = new List<DxTexture>();
        /// <summary>
        /// MapEntry records for video tiles. SetTileInfoToEntry rebuilds them from scratch, and
        /// LoadMapFile clears them when a new layout loads.
        /// </summary>
        public List<CommonLib.Channels.Layout.Map.MapEntry> m_lstTileEntrys = new List<Layout.Map.MapEntry>();

        /// <summary>
        /// Many handlers call this directly, so the host has to assign it before events and input
        /// arrive. Dispose_All and Dispose_UnCreatedMap set it back to null.
        /// </summary>
        public XMapOrderToXScreen DeleXMapOder;
        public event RequestEvent OnRequest;
        public event DragDropEvent DoDragDrop;
        /// <summary>
        /// Shared singleton. UpdateDeviceState reads a user group's site table from it to decide
        /// which map icons are enabled.
        /// </summary>
        public CommonLib.Channels.DataCenter m_DataCenter = CommonLib.Channels.DataCenter.GetInstance();

        /// <summary>
        /// Created by CreateMap. RestoreMap moves it to a new device, and mouse handlers set its
        /// drag origin in mouse_x_old and mouse_y_old.
        /// </summary>
        public XMapCamera m_XCamera;
        /// <summary>
        /// On-screen map controls. Mouse handlers give them the event first, and a control selected
        /// in bCtrlSelected stops the map handling. RestoreMap disposes the instance and creates a
        /// new one.
        /// </summary>
        public XMapControls m_XMapControls;

        /// <summary>
        /// Uid of the object under the pointer at the last right-button release. The context-menu
        /// click handlers and GetTileInfo send it to the host.
        /// </summary>
        private Guid ContextObjUID = Guid.Empty;

        /// <summary>
        /// Reference size. SetIconRatio divides its height of 470 by the tile height to scale the
        /// icons.
        /// </summary>
        private Size m_DxDeviceInitSize = new Size(750, 470);

        /// <summary>
        /// Set at the end of CreateMap and cleared by Dispose_All and Dispose_MapTile. It chooses
        /// the full or the partial dispose path and gates SetIconRatio and RestoreMap.
        /// </summary>
        public bool m_bMapCreated;

        /// <summary>
        /// UI control that the menus are shown on. Its InvokeRequired and Invoke move input work
        /// onto the UI thread. Set_WindowHandle assigns it, so it must be called before any input
        /// handler runs.
        /// </summary>
        private Control m_CtrlXScreen;

        /// <summary>
        /// Relay on/off menu. It is built only outside setup mode and stays null in setup mode;
        /// MouseUp uses it only in its non-setup branch.
        /// </summary>
        public ContextMenuStrip AlarmOutContextMenu;
        public ToolStripMenuItem AlarmOutON_Strip;
        public ToolStripMenuItem AlarmOutOFF_Strip;

        /// <summary>
        /// Item order depends on the mode. Outside setup mode it is Find, Delete from tile,
        /// Properties, Instant player. In setup mode it is Delete from tile, Delete icon, Icon
        /// change. Code that enables Items[0], Items[1] or Items[3] relies on that order.
        /// </summary>
        public ContextMenuStrip CameraContextMenu;
        public ToolStripMenuItem FindTile_Strip;
        public ToolStripMenuItem DeleteTile_Strip;
        public ToolStripMenuItem DeleteIcon_Strip;
        public ToolStripMenuItem Propertie_Strip;

        /// <summary>
        /// Holds the billboard scale, angle and two distances that RequestObjectBillboard copies
        /// from m_XCamera.
        /// </summary>
        public BillboradMatrice BillboardMat;

        public ToolStripMenuItem InstantPlayer_Strip = new ToolStripMenuItem();

        /// <summary>
        /// Plane that owns the loaded map image, the icons and m_ObjectsList. LoadMapFile disposes
        /// it and sets it to null before loading, so most methods check it for null.
        /// </summary>
        public XMapPlane m_plMapPlane;
        public ToolStripMenuItem IconImageLoad_Strip = new ToolStripMenuItem();

        public XTile.XParams m_rParams;
        /// <summary>
        /// Setup-mode menu for user-defined icons. Set_WindowHandle fills it with the name-change
        /// and icon-change items.
        /// </summary>
        public ContextMenuStrip CustomContextMenu = new ContextMenuStrip();
        public ToolStripMenuItem IconNameChange_Strip = new ToolStripMenuItem();
        public ToolStripMenuItem IconImageLoad2_Strip = new ToolStripMenuItem();

        public bool SelectedMapPlane;
        public string LayoutName;
        public System.Guid LayoutUID;
        /// <summary>
        /// Icon scale last computed by SetIconRatio: 470 divided by the tile height.
        /// </summary>
        private float Ratio = 1.0f;
        public float AspectRatio;
        /// <summary>
        /// Zoom step passed to m_plMapPlane.ZoomMap on every frame that Render draws.
        /// </summary>
        public int ZoomAccel;
        public float Projection_dist;

        /// <summary>
        /// True after any edit that needs saving. SendMapData and LoadMapFile clear it, and
        /// Dispose_All resets it.
        /// </summary>
        public bool bChanged
        {
            get { return m_bIsChanged; }
            set { m_bIsChanged = value; }
        }
        /// <summary>
        /// While true, Render only draws the loading animation, and alarm events and most input
        /// handlers return at once.
        /// </summary>
        public bool bNowLoadRender
        {
            get { return m_bNowLoadRender; }
            set { m_bNowLoadRender = value; }
        }
        /// <summary>
        /// Set by Dispose_All. LoadMapIcon and LoadMapImage return without loading while it is
        /// true.
        /// </summary>
        public bool bDisposing
        {
            get { return bNowDisposing; }
            set { bNowDisposing = value; }
        }
        /// <summary>
        /// Turns on layout-button handling in input and event code. LoadLayoutGroup sets it, and
        /// the dispose methods clear it.
        /// </summary>
        public bool bLayoutGroup
        {
            get { return m_bLayoutGroup; }
            set { m_bLayoutGroup = value; }
        }

        /// <summary>
        /// False whenever no plane is loaded.
        /// </summary>
        public bool bMultiSelect
        {
            get { return (m_plMapPlane != null) && (m_plMapPlane.bMultiSelect); }
        }

        public MAP_COORD_TYPE nMapCoordType
        {
            // Falls back to MAP_COORD_WGS84PIXEL while no plane exists.
            get { return ((m_plMapPlane != null) ? m_plMapPlane.m_nMapCoordType : MAP_COORD_TYPE.MAP_COORD_WGS84PIXEL); }
        }

        public MAP_TYPE nMapType
        {
            get { return m_nMapType; }
            set { m_nMapType = value; }
        }

        public bool bEnableMiniMapMode
        {
            get { return m_bEnableMiniMapMode; }
            set { m_bEnableMiniMapMode = value; }
        }

        public float fMiniMapSizeRatio
        {
            get { return m_fMiniMapSizeRatio; }
            set { m_fMiniMapSizeRatio = value; }
        }

        public MINIMAP_POSITION nMiniMapPosition
        {
            get { return m_nMiniMapPosition; }
            set { m_nMiniMapPosition = value; }
        }

        private MAP_TYPE m_nMapType;
        /// <summary>
        /// Guards mouse, delete-key and map-link work. Every user takes it with Monitor.TryEnter
        /// and gives up at once if it is held, so such an event is dropped rather than delayed.
        /// </summary>
        private object m_objMapLock = new object();
        /// <summary>
        /// Layout-group uid set by LoadLayoutGroup. It is sent as m_GroupUuid when a layout button
        /// is double-clicked.
        /// </summary>
        private Guid m_nLayoutGroupUID = Guid.Empty;
        /// <summary>
        /// Loads a layout into this tile and saves it back. It is created in the constructor with
        /// this tile, and the dispose methods set it to null.
        /// </summary>
        private XMapDBMan DBManager;

        /// <summary>
        /// Layout passed to the most recent LoadMapFile call that got past its early returns.
        /// </summary>
        private Channels.Layout BackUPLayout;

        /// <summary>
        /// Twelve loading-animation frames. Render draws one per frame while m_bNowLoadRender is
        /// true.
        /// </summary>
        private DxTexture[] MapLoadTex;
        private DxSprite MapLoadSprite;

        private bool m_bIsChanged;
        private bool m_bNowLoadRender;
        /// <summary>
        /// True while a layout load or save runs. LoadMapFile returns at once when it is set, and
        /// the map-link requests are suppressed. SendMapData clears it, as does LoadMapFile when no
        /// files need fetching, and Res_GetImage clears it when the reply arrives.
        /// </summary>
        private bool bNowLoad_Saving;
        private bool bNowDisposing;
        private bool m_bLayoutGroup;
        /// <summary>
        /// Index of the loading frame to draw next. Render wraps it to 0 when it reaches
        /// MapLoadTex.Length.
        /// </summary>
        private int LoadImageCount = 0;
        /// <summary>
        /// Tick count taken when LoadMapFile finished, or 0 before any load.
        /// SetLinkedMapLayoutByEvent ignores events until 5000 ticks have passed since this value.
        /// </summary>
        private long m_lTickLoadEnd = 0;
        /// <summary>
        /// When true, a left-button drag neither pans the camera nor extends multi-selection.
        /// Set_ObjectSelectCancel sets it, and mouse-down clears it.
        /// </summary>
        private bool m_bTileSelected;

        /// <summary>
        /// Latest event Log per channel uid. AlarmEvent replaces entries and ResetMapEventStatus
        /// removes them. IsEventedMap and SetEventToObjects read them.
        /// </summary>
        public Dictionary<Guid, Log> m_dicEventID = new Dictionary<Guid, Log>();
        /// <summary>
        /// Channel objects that were added to the map. LoadMapFile clears the list, and Dispose_All
        /// sets it to null.
        /// </summary>
        public List<BaseObj> m_lstObjectList;

        /// <summary>
        /// Single slot that hands work from UI-thread handlers to Render. Most handlers post only
        /// when it is NONE, and Render runs the action and sets it back to NONE. While an action is
        /// pending, new input that checks for NONE is discarded.
        /// </summary>
        private MAIN_EVENT_TYPE m_nMainEvtType = MAIN_EVENT_TYPE.NONE;
        /// <summary>
        /// Holds tile-relative mouse coordinates, buttons and wheel delta, plus a uid or string for
        /// the pending action in m_nMainEvtType.
        /// </summary>
        private MAIN_VALUE m_sMainValue;

        /// <summary>
        /// Object picked by the last mouse-down. Deletion, drag-and-drop and GPS location orders
        /// use it.
        /// </summary>
        private Guid m_nNowSelObjUID = Guid.Empty;
        private MAP_OBJECT_TYPE m_nNowSelObjType;

        /// <summary>
        /// View matrix, projection matrix and viewport captured after each drawn frame.
        /// GetClickedPosition and Get_2DPointFrom3DPoint use them, so picking follows the previous
        /// frame's camera.
        /// </summary>
        private DxMatrix m_DxDeviceViewMatix;
        private DxMatrix m_DxDeviceProjectionMatix;
        public DxViewport m_DxDeviceViewport;

        /// <summary>
        /// Channel object fetched when a drop arrives. The argument-less XMapControls_MouseDrop
        /// consumes it.
        /// </summary>
        private BaseUnit m_AddObject;
        /// <summary>
        /// Map info for a pending ADD_OBJ or DROP action. XMapControls_MouseDrop sets it back to
        /// null after use.
        /// </summary>
        private CommonLib.Control.MapLayout m_AddObjMapInfo;

        /// <summary>
        /// Delegates used to re-invoke a method on the UI thread through m_CtrlXScreen.Invoke.
        /// </summary>
        private delegate void del_SetCameraContext(bool bIsOnTile);
        private delegate void del_SetTileRect(Rectangle TileRect, Size DxDeviceSize);
        private delegate void del_XMapMouseEvents();

        /// <summary>
        /// Optional. When it is null, MouseUp assumes USER_CAP_NONE, so relay control and playback
        /// items stay unavailable.
        /// </summary>
        public GetUserCapDelegate DeleGetUserCap;
        /// <summary>
        /// Prepares state that needs no device: the database manager, the billboard holder, the
        /// object list and empty matrices. Direct3D resources, the plane, the camera and the
        /// controls come later from CreateMap, which must run before rendering.
        /// </summary>
        public MapTile(uint nTileID, DxDevice dxDevice)
        {
            m_Status.m_nTileID = nTileID;
            DBManager = new XMapDBMan(this);
            BillboardMat = new BillboradMatrice();

            m_lstObjectList = new List<BaseObj>();

            m_sMainValue = new MAIN_VALUE();
            m_sMainValue.X = 0;
            m_sMainValue.Y = 0;
            m_sMainValue.Clicks = 0;
            m_sMainValue.Delta = 0;
            m_sMainValue.Buttons = MouseButtons.None;
            m_sMainValue.Location = new Point(0, 0);

            m_DxDeviceViewMatix = new DxMatrix();
            m_DxDeviceProjectionMatix = new DxMatrix();
            m_DxDeviceViewport = new DxViewport();
        }

        #region <<*** Video Tile Basic Method (Override) ***>>
        /// <summary>
        /// Stores the parameters. MouseUp, the double-click handlers and the icon-line code read
        /// the viewer type and screen mode from them.
        /// </summary>
        public override void SetXParams(XParams Params)
        {
            m_rParams = Params;
        }
        /// <summary>
        /// Builds everything that needs the device, in order: base Direct3D setup, then the plane,
        /// camera and controls, which take this tile, then meshes and textures, loading frames and
        /// icon scale, and finally m_bMapCreated. The same null logo array goes into all five logo
        /// slots.
        /// </summary>
        public void CreateMap(DxDevice dxDevice, DxSprite dxSprite, DxLine dxLine, DxFont dxFont, Format PixFormat, DxSound.Device dsDevice)
        {
            DxTexture[] LogoTex = null;
            this.InitDirect3D(dxDevice, dxSprite, dxLine, dxFont, null, ref LogoTex, ref LogoTex, ref LogoTex, ref LogoTex, ref LogoTex);
            m_plMapPlane = new XMapPlane(dxDevice, this);

            m_XCamera = new XMapCamera(dxDevice, this);
            m_XMapControls = new XMapControls(this);

            m_PixFormat = PixFormat;
            Init_Objects();
            Load_MapLoadImg();
            SetIconRatio();
            m_bMapCreated = true;
        }
        /// <summary>
        /// Replaces menu texts with localized strings. Each item is checked for null because which
        /// menus exist depends on the mode chosen in Set_WindowHandle. Both icon-change items use
        /// one text key.
        /// </summary>
        public void Init_Language()
        {
            Language Lang = Language.GetInstance();
            if (AlarmOutON_Strip != null)
            {
                AlarmOutON_Strip.Text = Lang.GetText("IDS_CMS_ALARM_OUT_ON");
            }
            if (AlarmOutOFF_Strip != null)
            {
                AlarmOutOFF_Strip.Text = Lang.GetText("IDS_CMS_ALARM_OUT_OFF");
            }

            if (FindTile_Strip != null)
            {
                FindTile_Strip.Text = Lang.GetText("IDS_CMS_FIND_TILE");
            }
            if (DeleteTile_Strip != null)
            {
                DeleteTile_Strip.Text = Lang.GetText("IDS_CMS_REMOVE_TILE");
            }
            if (DeleteIcon_Strip != null)
            {
                DeleteIcon_Strip.Text = Lang.GetText("IDS_CMS_REMOVE_ICON");
            }
            if (Propertie_Strip != null)
            {
                Propertie_Strip.Text = Lang.GetText("IDS_CMS_PROPERTIES");
            }
            if (InstantPlayer_Strip != null)
            {
                // The instant-player item reads as the viewer text followed by the playback text
                // in parentheses; texts A and B give "A(B)".
                InstantPlayer_Strip.Text = string.Format("{0}({1})", Lang.GetText("IDS_CMS_INSTANT_VIEWER"), Lang.GetText("IDS_CMS_PLAYBACK"));
            }
            if (IconImageLoad_Strip != null)
            {
                IconImageLoad_Strip.Text = Lang.GetText("IDS_CMS_ICON_CHANGE");
            }

            if (IconNameChange_Strip != null)
            {
                IconNameChange_Strip.Text = Lang.GetText("IDS_CMS_ICON_NAME_CHANGE");
            }
            if (IconImageLoad2_Strip != null)
            {
                IconImageLoad2_Strip.Text = Lang.GetText("IDS_CMS_ICON_CHANGE");
            }
            if (m_XMapControls != null) { m_XMapControls.Init_Language(); }
        }
        /// <summary>
        /// Stores the UI control, builds the context menus for the current mode and then localizes
        /// them. Outside setup mode it builds the relay menu and a camera menu of Find, Delete from
        /// tile, Properties and Instant player. In setup mode it builds a camera menu of Delete
        /// from tile, Delete icon and Icon change, plus the custom-icon menu.
        /// </summary>
        public void Set_WindowHandle(Control ctrlXScreen)
        {
            m_CtrlXScreen = ctrlXScreen;

            if (!m_bSetupMode)
            {
                AlarmOutContextMenu = new ContextMenuStrip();
                AlarmOutON_Strip = new ToolStripMenuItem();
                AlarmOutOFF_Strip = new ToolStripMenuItem();

                AlarmOutON_Strip.Text = "&Alarm Out ON";
                AlarmOutOFF_Strip.Text = "&Alarm Out OFF";

                AlarmOutContextMenu.Items.Add(AlarmOutON_Strip);
                AlarmOutContextMenu.Items.Add(AlarmOutOFF_Strip);


                // Each click sends a TYPE_DEVICE_CONFIG request for ContextObjUID with status 1 or
                // 0.
                AlarmOutON_Strip.Click += new System.EventHandler(AlarmOutON_Strip_Click);
                AlarmOutOFF_Strip.Click += new System.EventHandler(AlarmOutOFF_Strip_Click);

                CameraContextMenu = new ContextMenuStrip();
                FindTile_Strip = new ToolStripMenuItem();
                // Delete icon is created here but is added to no menu outside setup mode.
                DeleteTile_Strip = new ToolStripMenuItem();
			    DeleteIcon_Strip = new ToolStripMenuItem();
                Propertie_Strip = new ToolStripMenuItem();

                FindTile_Strip.Text = "&Find Tile";
                DeleteTile_Strip.Text = "&Delete from Tile";
			    DeleteIcon_Strip.Text = "&Delete Icon";
                Propertie_Strip.Text = "&Properties";
                InstantPlayer_Strip.Text = "&Instant Player";

                CameraContextMenu.Items.Add(FindTile_Strip);
                CameraContextMenu.Items.Add(DeleteTile_Strip);
                CameraContextMenu.Items.Add(Propertie_Strip);
                CameraContextMenu.Items.Add(InstantPlayer_Strip);

                FindTile_Strip.Click += new System.EventHandler(FindTile_Strip_Click);
                DeleteTile_Strip.Click += new System.EventHandler(DeleteTile_Strip_Click);
                Propertie_Strip.Click += new System.EventHandler(Propertie_Strip_Click);
                InstantPlayer_Strip.Click += new System.EventHandler(InstantPlayer_Strip_Click);
            }
            else
            {

                CameraContextMenu = new ContextMenuStrip();
                FindTile_Strip = new ToolStripMenuItem();
                DeleteTile_Strip = new ToolStripMenuItem();
                DeleteIcon_Strip = new ToolStripMenuItem();
                Propertie_Strip = new ToolStripMenuItem();

                FindTile_Strip.Text = "&Find Tile";
                DeleteTile_Strip.Text = "&Delete from Tile";
                DeleteIcon_Strip.Text = "&Delete Icon";
                Propertie_Strip.Text = "&Properties";
                // Init_Language replaces these fixed texts at the end of this method.
                IconImageLoad_Strip.Text = "아이콘 변경";
                IconNameChange_Strip.Text = "아이콘 이름 변경";
                IconImageLoad2_Strip.Text = "아이콘 변경";

                CameraContextMenu.Items.Add(DeleteTile_Strip);
                CameraContextMenu.Items.Add(DeleteIcon_Strip);
                CameraContextMenu.Items.Add(IconImageLoad_Strip);

                CustomContextMenu.Items.Add(IconNameChange_Strip);
                CustomContextMenu.Items.Add(IconImageLoad2_Strip);

                DeleteTile_Strip.Click += new System.EventHandler(DeleteTile_Strip_Click);
                DeleteIcon_Strip.Click += new System.EventHandler(DeleteIcon_Strip_Click);
                IconImageLoad_Strip.Click += new System.EventHandler(IconImageLoad_Strip_Click);
                // Both icon-change items share one handler, which changes the picked object's
                // image.
                IconImageLoad2_Strip.Click += new System.EventHandler(IconImageLoad_Strip_Click);
                IconNameChange_Strip.Click += new System.EventHandler(IconNameChange_Strip_Click);
            }
            Init_Language();
        }

        /// <summary>
        /// Acts only outside the XMAP viewer and only when the selected object has an active event.
        /// IsObjectEventOccured fills objData with that event, and the host receives it with a play
        /// command.
        /// </summary>
        private void InstantPlayer_Strip_Click(object sender, EventArgs e)
        {
            Log objData = null;

            if (m_rParams.nViewerType != MAN_TYPE.XMAP && m_plMapPlane.IsObjectEventOccured(m_nNowSelObjUID,ref objData))
            {
                MapOrder Order = new MapOrder();

                Order.Uuid = m_nNowSelObjUID;
                Order.m_objData = objData;
                Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_PLAY;
                DeleXMapOder(ref Order);
            }
        }

        /// <summary>
        /// Asks the host for a new name for the picked object. The host returns the name as the
        /// callback result, and that string is written straight onto the object.
        /// </summary>
        private void IconNameChange_Strip_Click(object sender, EventArgs e)
        {
            XMapObjects Obj = this.m_plMapPlane.Get_PickedObject();
            if (Obj != null)
            {
                MapOrder Order = new MapOrder();
                Order.m_strName = Obj.ObjectName;
                Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_ICONNAMECHANGE;
                string strNewName = (string)DeleXMapOder(ref Order);

                Obj.ObjectName = strNewName;
            }
        }

        /// <summary>
        /// Lets the user pick a JPEG, BMP or PNG file for the picked icon. Files up to 50000 bytes
        /// are applied unless the path ends in .url or .lnk. A larger file only makes the host show
        /// the localized size-limit message for the mouse-down selection.
        /// </summary>
        private void IconImageLoad_Strip_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.Title = "Icon Image Open";
            fileDlg.Filter = "JPEG, BMP, PNG|*.jpg;*.bmp;*.png;";
            // With link dereferencing off, the dialog returns a shortcut's own path, which the
            // extension check below then rejects.
            fileDlg.DereferenceLinks = false;
            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                FileInfo fileInfo = new FileInfo(fileDlg.FileName);
                // FileInfo.Length is in bytes. A 49152-byte file passes; a 60000-byte file goes to
                // the size-limit message.
                if (fileInfo.Length <= 50000)
                {
                    string fileExt = Path.GetExtension(fileDlg.FileName);
                    if ((String.Compare(fileExt, ".url", true) != 0) &&
                        (String.Compare(fileExt, ".lnk", true) != 0))
                    {
                        XMapObjects Obj = this.m_plMapPlane.Get_PickedObject();
                        if (Obj != null)
                            Obj.SetIconImage(fileDlg.FileName);
                    }
                }
                else
                {
                    MapOrder Order = new MapOrder();
                    Order.Uuid = m_nNowSelObjUID;
                    Order.m_strName = Language.GetInstance().GetText("IDS_CMS_MAX_ICON_SIZE");
                    Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_ICON;
                    DeleXMapOder(ref Order);
                }
            }
        }

        /// <summary>
        /// Creates OBJECTSCOUNT meshes and loads each with a fixed object type and subtype. It then
        /// loads every icon texture from MapRes under the startup path and appends them in a fixed
        /// order. The lists are recreated only when null, so a second call without clearing them
        /// appends a second set; RestoreMap sets both to null first.
        /// </summary>
        private void Init_Objects()
        {
            int cnt;
            XMapMeshes Meshes;

            if (MeshList == null)
            {
                MeshList = new List<XMapMeshes>();
            }

            for (cnt = 0; cnt < OBJECTSCOUNT; cnt++)
            {
                Meshes = new XMapMeshes(base.dxDevice);
                MeshList.Add(Meshes);
            }

            // The mesh index encodes the icon kind: 0 to 5 cameras, 6 and 7 sensors, 8 to 10
            // relays, 11 and 12 links, 13 user-defined, 14 AO, 15 analog input, then door, RFID,
            // ACS and intercom at 16 to 19.
            MeshList[0].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_CAM, MAP_OBJECT_SUBTYPE.MAP_CAM_FIXED_CASE);
            MeshList[1].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_CAM, MAP_OBJECT_SUBTYPE.MAP_CAM_FIXED_BALL);
            MeshList[2].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_CAM, MAP_OBJECT_SUBTYPE.MAP_CAM_FIXED_LENS);
            MeshList[3].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_CAM, MAP_OBJECT_SUBTYPE.MAP_CAM_FIXED_DOME);
            MeshList[4].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_CAM, MAP_OBJECT_SUBTYPE.MAP_CAM_PTZ_BALL);
            MeshList[5].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_CAM, MAP_OBJECT_SUBTYPE.MAP_CAM_PTZ_DOME);

            MeshList[6].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_SENSOR, MAP_OBJECT_SUBTYPE.MAP_SENSOR_NORMAL);
            MeshList[7].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_SENSOR, MAP_OBJECT_SUBTYPE.MAP_SENSOR_IR);

            MeshList[8].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_RELAY, MAP_OBJECT_SUBTYPE.MAP_RELAY_ALARM);
            MeshList[9].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_RELAY, MAP_OBJECT_SUBTYPE.MAP_RELAY_SIREN);
            MeshList[10].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_RELAY, MAP_OBJECT_SUBTYPE.MAP_RELAY_LIGHT);

            MeshList[11].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_LINK, MAP_OBJECT_SUBTYPE.MAP_LINK_MAP);
            MeshList[12].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_LINK, MAP_OBJECT_SUBTYPE.MAP_LINK_MAPGROUP);
            MeshList[13].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_USER_DEF, MAP_OBJECT_SUBTYPE.MAP_USERDEFINED_ICON);

            MeshList[14].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_AO, MAP_OBJECT_SUBTYPE.MAP_AO_NORMAL);
            MeshList[15].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_ANALOG_INPUT, MAP_OBJECT_SUBTYPE.MAP_ANALOG_INPUT_NORMAL);

            MeshList[16].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_RELAY, MAP_OBJECT_SUBTYPE.MAP_RELAY_DOOR); // door normal 

            MeshList[17].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_SENSOR, MAP_OBJECT_SUBTYPE.MAP_SENSOR_RFID); //sensor_RFI_normal

            MeshList[18].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_SENSOR, MAP_OBJECT_SUBTYPE.MAP_RELAY_ACS);
            MeshList[19].LoadMesh(MAP_OBJECT_TYPE.MAP_OBJECT_SENSOR, MAP_OBJECT_SUBTYPE.MAP_RELAY_INTERCOM);

            

            if (m_lstTexObj == null)
            {
                m_lstTexObj = new List<DxTexture>();
            }

            // The camera and fixed-case camera textures load the same box files as separate
            // texture objects.
            DxTexture Cam_Tex_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\box_nor.png");
            DxTexture Cam_Tex_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\box_event.png");
            DxTexture Cam_Tex_Dis = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\box_disable.png");

            DxTexture PTZ_Tex_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\PTZ_nor.png");
            DxTexture PTZ_Tex_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\PTZ_event.png");
            DxTexture PTZ_Tex_Dis = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\PTZ_disable.png");

            DxTexture FixCaseCam_Tex_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\box_nor.png");
            DxTexture FixCaseCam_Tex_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\box_event.png");
            DxTexture FixCaseCam_Tex_Dis = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\box_disable.png");


            DxTexture FixDomeCam_Tex_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\do_nor.png");
            DxTexture FixDomeCam_Tex_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\do_event.png");
            DxTexture FixDomeCam_Tex_Dis = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\do_disable.png");

            DxTexture FixBallCam_Tex_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\box2_nor.png");
            DxTexture FixBallCam_Tex_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\box2_event.png");
            DxTexture FixBallCam_Tex_Dis = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\box2_disable.png");

            DxTexture FixLensCam_Tex_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\widelens_nor.png");
            DxTexture FixLensCam_Tex_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\widelens_event.png");
            DxTexture FixLensCam_Tex_Dis = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\widelens_disable.png");

            DxTexture Sensor_Tex_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\sensor_nor.png");
            DxTexture Sensor_Tex_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\sensor_event.png");
            DxTexture Sensor_Tex_Dis = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\sensor_disable.png");

            DxTexture Sensor_IR_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\IRsensor_nor.png");
            DxTexture Sensor_IR_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\IRsensor_event.png");
            DxTexture Sensor_IR_Dis = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\IRsensor_disable.png");

            DxTexture Alarm_Tex_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\alarm_nor.png");
            DxTexture Alarm_Tex_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\alarm_event.png");
            DxTexture Alarm_Tex_Dis = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\alarm_disable.png");

            DxTexture Siren_Tex_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\siren_nor.png");
            DxTexture Siren_Tex_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\siren_event.png");
            DxTexture Siren_Tex_Dis = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\siren_disable.png");

            DxTexture Light_Tex_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\light_nor.png");
            DxTexture Light_Tex_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\light_event.png");
            DxTexture Light_Tex_Dis = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\light_disable.png");

            DxTexture Link_Tex_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\link_nor.png");
            DxTexture Link_Tex_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\link_event.png");

            DxTexture LinkGroup_Tex_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\link_group.png");
            DxTexture LinkGroup_Tex_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\link_group_event.png");

            DxTexture UserDefIcon_Tex_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\Costom_Nor.png");
            DxTexture UserDefIcon_Tex_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\Costom_Evt.png");

            DxTexture Gps_Tex = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\GPS_Icon.png");
            DxTexture LayoutBoard_Tex_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\Costom_Evt.png");

            //Door Normal
            DxTexture Door_CV_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\Door_Close_Purple.png");
            DxTexture Door_CV_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\Door_Close_Red.png");
            DxTexture Door_OV_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\Door_Open_Purple.png");
            DxTexture Door_OV_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\Door_Open_Red.png");

            //id sensor Normal
            DxTexture Sensor_ID_Nor = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\IDsensor_nor.png");
            DxTexture Sensor_ID_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\IDsensor_event.png");

            DxTexture ACS_Normal = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\ACS_nor.png");
            DxTexture ACS_Evt = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\ACS_event.png");

            DxTexture Intercom_Idle_Normal = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\intercom_idle_normal.png");
            DxTexture Intercom_Idle_Event = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\intercom_idle_event.png");
            DxTexture Intercom_Calling_Normal = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\intercom_calling_normal.png");
            DxTexture Intercom_Calling_Event = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\intercom_calling_event.png");
            DxTexture Intercom_Missed_Normal = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\intercom_missed_normal.png");
            DxTexture Intercom_Missed_Event = new DxTexture(m_rDxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\intercom_missed_event.png");

            // The append order fixes each texture's index. Normal/event pairs come first, from
            // camera at 0 and 1 to ACS at 36 and 37. Disabled textures follow, from camera at 38
            // to light at 48. The intercom idle, calling and missed pairs take 49 to 54, for 55
            // textures in all. Inserting an entry shifts every later index.
            m_lstTexObj.Add(Cam_Tex_Nor);
            m_lstTexObj.Add(Cam_Tex_Evt);
            m_lstTexObj.Add(PTZ_Tex_Nor);
            m_lstTexObj.Add(PTZ_Tex_Evt);
            m_lstTexObj.Add(FixCaseCam_Tex_Nor);
            m_lstTexObj.Add(FixCaseCam_Tex_Evt);
            m_lstTexObj.Add(FixDomeCam_Tex_Nor);
            m_lstTexObj.Add(FixDomeCam_Tex_Evt);
            m_lstTexObj.Add(FixBallCam_Tex_Nor);
            m_lstTexObj.Add(FixBallCam_Tex_Evt);
            m_lstTexObj.Add(FixLensCam_Tex_Nor);
            m_lstTexObj.Add(FixLensCam_Tex_Evt);
            m_lstTexObj.Add(Sensor_Tex_Nor);
            m_lstTexObj.Add(Sensor_Tex_Evt);
            m_lstTexObj.Add(Sensor_IR_Nor);
            m_lstTexObj.Add(Sensor_IR_Evt);
            m_lstTexObj.Add(Alarm_Tex_Nor);
            m_lstTexObj.Add(Alarm_Tex_Evt);
            m_lstTexObj.Add(Siren_Tex_Nor);
            m_lstTexObj.Add(Siren_Tex_Evt);
            m_lstTexObj.Add(Light_Tex_Nor);
            m_lstTexObj.Add(Light_Tex_Evt);
            m_lstTexObj.Add(Link_Tex_Nor);
            m_lstTexObj.Add(Link_Tex_Evt);
            m_lstTexObj.Add(LinkGroup_Tex_Nor);
            m_lstTexObj.Add(LinkGroup_Tex_Evt);
            m_lstTexObj.Add(UserDefIcon_Tex_Nor);
            m_lstTexObj.Add(UserDefIcon_Tex_Evt);
            m_lstTexObj.Add(Gps_Tex);
            // LayoutBoard reuses the file of the user-defined event image but is a separate
            // texture at index 29.
            m_lstTexObj.Add(LayoutBoard_Tex_Nor);
            m_lstTexObj.Add(Door_CV_Nor);
            m_lstTexObj.Add(Door_CV_Evt);
            m_lstTexObj.Add(Door_OV_Nor);
            m_lstTexObj.Add(Door_OV_Evt);
            m_lstTexObj.Add(Sensor_ID_Nor);
            m_lstTexObj.Add(Sensor_ID_Evt);
            m_lstTexObj.Add(ACS_Normal);
            m_lstTexObj.Add(ACS_Evt);

            m_lstTexObj.Add(Cam_Tex_Dis);
            m_lstTexObj.Add(PTZ_Tex_Dis);
            m_lstTexObj.Add(FixCaseCam_Tex_Dis);
            m_lstTexObj.Add(FixDomeCam_Tex_Dis);
            m_lstTexObj.Add(FixBallCam_Tex_Dis);
            m_lstTexObj.Add(FixLensCam_Tex_Dis);
            m_lstTexObj.Add(Sensor_Tex_Dis);
            m_lstTexObj.Add(Sensor_IR_Dis);
            m_lstTexObj.Add(Alarm_Tex_Dis);
            m_lstTexObj.Add(Siren_Tex_Dis);
            m_lstTexObj.Add(Light_Tex_Dis);

            m_lstTexObj.Add(Intercom_Idle_Normal);
            m_lstTexObj.Add(Intercom_Idle_Event);
            m_lstTexObj.Add(Intercom_Calling_Normal);
            m_lstTexObj.Add(Intercom_Calling_Event);
            m_lstTexObj.Add(Intercom_Missed_Normal);
            m_lstTexObj.Add(Intercom_Missed_Event);
        }
        /// <summary>
        /// Creates the sprite and the twelve loading frames on the base device. Render cycles
        /// through them while a layout loads. Render and the dispose paths read every slot.
        /// </summary>
        private void Load_MapLoadImg()
        {
            MapLoadSprite = new DxSprite(base.dxDevice.PtrOutDevice);
            MapLoadTex = new DxTexture[12];
            MapLoadTex[0] = new DxTexture(base.dxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\loading_01.png");
            MapLoadTex[1] = new DxTexture(base.dxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\loading_02.png");  
            MapLoadTex[2] = new DxTexture(base.dxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\loading_03.png");
            MapLoadTex[3] = new DxTexture(base.dxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\loading_04.png"); 
            MapLoadTex[4] = new DxTexture(base.dxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\loading_05.png"); 
            MapLoadTex[5] = new DxTexture(base.dxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\loading_06.png"); 
            MapLoadTex[6] = new DxTexture(base.dxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\loading_07.png"); 
            MapLoadTex[7] = new DxTexture(base.dxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\loading_08.png"); 
            MapLoadTex[8] = new DxTexture(base.dxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\loading_09.png"); 
            MapLoadTex[9] = new DxTexture(base.dxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\loading_10.png");  
            MapLoadTex[10] = new DxTexture(base.dxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\loading_11.png");
            MapLoadTex[11] = new DxTexture(base.dxDevice.PtrOutDevice, Application.StartupPath + @"\MapRes\loading_12.png"); 

            
        }

        /// <summary>
        /// Routes host events to the map and always returns 0; nothing happens until a plane
        /// exists. Channel add and remove events update the layout-group buttons, and removal also
        /// deletes matching icons. Configuration and connection events update icon state.
        /// Alarm-type events either clear the channel's event, when the manual-off flag is set, or
        /// mark it and notify linked maps.
        /// </summary>
        public override int OnEvent(EventObj EvtObj)
        {
            if (m_plMapPlane == null) return 0;

            switch (EvtObj.m_nCommand)
            {
                case EVENT_TYPE.EVENT_CHANNEL: { Evt_AddLayoutBtn(EvtObj); } break;
                // Icons are removed first; then the removal of the layout-group button is posted
                // for Render.
                case EVENT_TYPE.EVENT_CHANNEL_DEL: { RequestDelObjects(EvtObj); Evt_DelLayoutBtn(EvtObj); } break;
                case EVENT_TYPE.EVENT_CHANNEL_CFG:
                case EVENT_TYPE.EVENT_CHANNEL_CONNECT:
                case EVENT_TYPE.EVENT_CHANNEL_DISCONNECT:
                    {
                        UpdateDeviceState(EvtObj);
                    } break;
                case EVENT_TYPE.EVENT_ALARM:
                case EVENT_TYPE.EVENT_MOTION_START:
                case EVENT_TYPE.EVENT_VIDEO_LOSS:
                case EVENT_TYPE.EVENT_CAMERA_TAMPERING:
                case EVENT_TYPE.EVENT_VIDEO_ANALYTICS:
                case EVENT_TYPE.EVENT_ALARM_START:
                case EVENT_TYPE.EVENT_ALPR:
                case EVENT_TYPE.EVENT_BEHAVIOR:
                case EVENT_TYPE.EVENT_DIGITALINPUT:
                case EVENT_TYPE.EVENT_REBOOT:
                case EVENT_TYPE.EVENT_RECORDING_NOTIFY:
                    {
                        if (m_bNowLoadRender) return 0;

                        // Manual-off removes the channel's stored event and resets link icons
                        // whose layouts no longer hold any event.
                        if ((EvtObj.m_nStatus & EVENT_STATUS.EVENT_STATUS_MANUAL_OFF) == EVENT_STATUS.EVENT_STATUS_MANUAL_OFF)
                        {
                            ResetMapEventStatus(EvtObj.m_Uuid);
                            ConfirmEventToAllLink();
                        }
                        else
                        {
                            // Records the log on the channel's icon. The host may then be asked to
                            // switch to a linked layout, and it is told that this layout has an
                            // event from the channel.
                            AlarmEvent(EvtObj);
                            SetLinkedMapLayoutByEvent(EvtObj.m_Uuid);
                            ReqEventToMapLink(EvtObj.m_Uuid);
                        }
                    } break;
                // Alarm end clears this channel's stored event and icon alarm but leaves link
                // icons unchanged.
                case EVENT_TYPE.EVENT_ALARM_END:
                    {
                        if (m_bNowLoadRender) return 0;
                        
                        ResetMapEventStatus(EvtObj.m_Uuid);
                    } break;
                case EVENT_TYPE.EVENT_OBJECT:
                    {
                        // The plane queues only a PtzCtrl that comes as the first data item; other
                        // object payloads are ignored.
                        if (!(m_plMapPlane == null) && (EvtObj.m_lstData.Count > 0) &&
                            EvtObj.m_lstData[0].GetType() == typeof(PtzCtrl))
                        {
                            m_plMapPlane.SetPtzCtrlQueue((PtzCtrl)EvtObj.m_lstData[0]);
                        } 
                    } break;
                // Hotspot events count as alarms only for the behavior-definition and loitering
                // analytics log types, and other hotspot logs are ignored. Manual-off still clears
                // the channel.
                case EVENT_TYPE.EVENT_HOTSPOT:
                    {
                        if (!m_bNowLoadRender)
                        {
                            if ((EvtObj.m_nStatus & EVENT_STATUS.EVENT_STATUS_MANUAL_OFF) == EVENT_STATUS.EVENT_STATUS_MANUAL_OFF)
                            {
                                ResetMapEventStatus(EvtObj.m_Uuid);
                                ConfirmEventToAllLink();
                            }
                            else
                            {
                                if (EvtObj.m_lstData.Count > 0)
                                {
                                    Log newLog = EvtObj.m_lstData[0] as Log;
                                    if (newLog != null)
                                    {
                                        if(newLog.m_nType == LOG_TYPE.LOG_TYPE_ANALYTICS_GADADD_BEHAVIORDEF_EVENT ||
                                            newLog.m_nType == LOG_TYPE.LOG_TYPE_ANALYTICS_GADADD_LOITERING_EVENT)
                                        {
                                            AlarmEvent(EvtObj);
                                            SetLinkedMapLayoutByEvent(EvtObj.m_Uuid);
                                            ReqEventToMapLink(EvtObj.m_Uuid);
                                        }
                                    }
                                }
                            }
                        }
                    }break;                    
                default:
                    break;
            }
            return 0;
        }
        /// <summary>
        /// Handles replies to this tile's requests and always returns 0; failed replies are
        /// dropped. Map-path search replies load the fetched files. Device-config replies mirror
        /// the alarm-out state on the relay icon.
        /// </summary>
        public int OnResponse(RequestObj ResObj)
        {
            if (m_plMapPlane == null) return 0;
            if (ResObj.m_nResCode != RES_CODE.RES_CODE_NOERROR) 
            {
                return 0;
            }

            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.TYPE_SEARCH:
                    {
                        if (ResObj.m_nSubCommand == SUB_REQ_TYPE.SUB_MAPPATH)
                        {
                            Res_GetImage(ResObj);
                        }
                    } break;
                case REQ_TYPE.TYPE_DEVICE_CONFIG:
                    {
                        if (ResObj.m_lstData.Count > 0)
                        {
                            // The first data item is cast to AlarmOutCtrl. Status 1 turns the icon
                            // output on and 0 turns it off; any other value is ignored. This
                            // matches the 1 and 0 sent by the alarm-out menu handlers.
                            if (((AlarmOutCtrl)ResObj.m_lstData[0]).m_nStatus == 1)
                            {
                                ResAlarmOut(((AlarmOutCtrl)ResObj.m_lstData[0]).Uuid, true);
                            }
                            else if (((AlarmOutCtrl)ResObj.m_lstData[0]).m_nStatus == 0)
                            {
                                ResAlarmOut(((AlarmOutCtrl)ResObj.m_lstData[0]).Uuid, false);
                            }
                        }
                    }
                    break;
            }
            return 0;
        }
        /// <summary>
        /// Handles setup-side commands for this map. Actions that touch Direct3D, such as a picture
        /// change or an added object, are only posted for Render and are dropped if another action
        /// is pending. Attribute, GPS and wall commands change the plane directly. Returns the
        /// layout for update and get-attribute, the saved Layout for send-map, LayoutUID for
        /// load-map, and null otherwise.
        /// </summary>
        public object RequestMapSet(CommonLib.Control.MapLayout mapLayout)
        {
            switch (mapLayout.m_MapCommand)
            {
                case MAP_SETUP_COMMAND.MAP_EVENT_UPDATE_MAP:
                    {
                        if (m_nMainEvtType == MAIN_EVENT_TYPE.NONE)
                        {
                            m_nMainEvtType = MAIN_EVENT_TYPE.CHG_PIC;
                            // RequestUpdateMap reads this path when Render runs CHG_PIC.
                            m_sMainValue.bStrVal = mapLayout.m_strPicFilePath;
                        }
                        return mapLayout;
                    }
                case MAP_SETUP_COMMAND.MAP_EVENT_APPLY:
                    {
                        RequestApplyMap(mapLayout);
                    } break;
                case MAP_SETUP_COMMAND.MAP_EVENT_ADD:
                    {
                        if (m_nMainEvtType == MAIN_EVENT_TYPE.NONE)
                        {
                            m_AddObjMapInfo = mapLayout;
                            m_nMainEvtType = MAIN_EVENT_TYPE.ADD_OBJ;
                        }
                    } break;
                case MAP_SETUP_COMMAND.MAP_EVENT_SEND_MAP:
                    {
                        return SendMapData();
                    }
                case MAP_SETUP_COMMAND.MAP_EVENT_LOAD_MAP:
                    {
                        return LayoutUID;
                    }
                case MAP_SETUP_COMMAND.MAP_EVENT_SET_ATTRIBUTE:
                    {
                        if (m_plMapPlane != null)
                        {
                            m_plMapPlane.fIconScale = mapLayout.m_nIconSize;
                            m_plMapPlane.nTextSize = (int)mapLayout.m_nFontSize;
                            m_plMapPlane.nTextLocation = mapLayout.m_TextLocation;
                        }
                    } break;

                case MAP_SETUP_COMMAND.MAP_EVENT_GET_ATTRIBUTE:
                    {
                        if (m_plMapPlane != null)
                        {
                            mapLayout.m_nIconSize = m_plMapPlane.fIconScale;
                            mapLayout.m_nFontSize = (uint)m_plMapPlane.nTextSize;
                            mapLayout.m_TextLocation = m_plMapPlane.nTextLocation;
                        }
                        return mapLayout;
                    }                    
                case MAP_SETUP_COMMAND.MAP_EVENT_GPS_SET:
                    {
                        if (m_plMapPlane != null)
                        {
                            // Entering GPS setup clears the selection and sends the host an empty
                            // uid, meaning no GPS object is selected.
                            m_plMapPlane.bGpsSetupMode = true;
                            m_plMapPlane.Selecte_Obj_Index = -1;

                            MapOrder Order = new MapOrder();
                            Order.Uuid = Guid.Empty;
                            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_GPS_LOCATION;
                            DeleXMapOder(ref Order);
                        }
                    } break;
                case MAP_SETUP_COMMAND.MAP_EVENT_WALL_SET:
                    {
                        if (m_plMapPlane != null)
                        {
                            m_plMapPlane.bWallSetupMode = true;
                        }
                    }break;
				case MAP_SETUP_COMMAND.MAP_EVENT_GPS_CANCEL:
                    {
                        if (m_plMapPlane != null)
                        {
                            m_plMapPlane.bGpsSetupMode = false;
                            m_plMapPlane.bWallSetupMode = false;
                            m_plMapPlane.Selecte_Obj_Index = -1;
                        }
                    } break;
                case MAP_SETUP_COMMAND.MAP_EVENT_GPS_LOCATION:
                    {
                        if ((m_plMapPlane != null) && (mapLayout.Uuid != Guid.Empty))
                        {
                            // The GPS list index is the uid's last byte minus one, so a uid whose
                            // byte 15 is 3 updates entry 2. A last byte of 0 gives index -1, which
                            // List rejects with ArgumentOutOfRangeException.
                            this.m_plMapPlane.m_lstGPSObjList[((int)(mapLayout.Uuid.ToByteArray().GetValue(15)) - 1)].Longitude = mapLayout.Logitude;
                            this.m_plMapPlane.m_lstGPSObjList[((int)(mapLayout.Uuid.ToByteArray().GetValue(15)) - 1)].Latitude = mapLayout.Latitude;

                            m_bIsChanged = true;
                        }
                    } break;
                case MAP_SETUP_COMMAND.MAP_EVENT_GPS_COORDTYPE:
                    {
                        if (m_plMapPlane != null)
                        {
                            // Changing the coordinate type zeroes every stored GPS position before
                            // the new type is set. The host then receives the currently selected
                            // GPS object, or an empty uid.
                            for (int i = 0; i < m_plMapPlane.m_lstGPSObjList.Count; i++)
                            {
                                m_plMapPlane.m_lstGPSObjList[i].Longitude = 0.0f;
                                m_plMapPlane.m_lstGPSObjList[i].Latitude = 0.0f;
                            }
                            m_plMapPlane.m_nMapCoordType = mapLayout.m_nMapCoordType;

                            MapOrder Order = new MapOrder();
                            Order.Uuid = m_nNowSelObjUID;
                            if (Order.Uuid != Guid.Empty)
                                Order.m_objData = m_plMapPlane.m_lstGPSObjList[((int)(Order.Uuid.ToByteArray().GetValue(15)) - 1)];
                            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_GPS_LOCATION;
                            DeleXMapOder(ref Order);
                        }
                    } break;
            }
            return null;
        }

        /// <summary>
        /// Asks the host to close the mini-map camera view; no local state changes.
        /// </summary>
        public void RequestCloseMiniMap()
        {
            MapOrder Order = new MapOrder();
            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_MINIMAPCAMERA_CLOSE;
            DeleXMapOder(ref Order);
        }

        /// <summary>
        /// Runs during Render for CHG_PIC. A null or empty path leaves the current image in place.
        /// </summary>
        private void RequestUpdateMap()
        {
            if ((m_sMainValue.bStrVal != null) && (m_sMainValue.bStrVal != ""))
            {
                m_plMapPlane.Load_MapImageFromLocal(m_sMainValue.bStrVal);
            }
        }
        private void RequestApplyMap(CommonLib.Control.MapLayout mapLayout)
        {
            if (LayoutUID != ((Channels.Layout)mapLayout.Obj).Uuid) return;

            if (m_plMapPlane != null)
            {
                int cnt = ((Channels.Layout)mapLayout.Obj).m_lstMap.Count;
            }
        }
        /// <summary>
        /// Saves the current layout. The saving flag blocks reloads and map-link requests
        /// meanwhile. GetTileInfo asks the host for the tile list, which SetTileInfoToEntry can
        /// store in m_lstTileEntrys. DBManager.SaveLayoutInfo then produces the Layout returned to
        /// the caller.
        /// </summary>
        private Channels.Layout SendMapData()
        {
            bNowLoad_Saving = true;
            // The map is marked as saved before the save runs.
            m_bIsChanged = false;
            GetTileInfo();

            Channels.Layout rLayout = DBManager.SaveLayoutInfo();

            bNowLoad_Saving = false;
            return rLayout;
        }
        private void GetTileInfo()
        {
            MapOrder Order = new MapOrder();
            Order.Uuid = ContextObjUID;
            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_REQUEST_TILE_LIST;
            DeleXMapOder(ref Order);
        }

        /// <summary>
        /// Rebuilds m_lstTileEntrys with one XVIEWTILE entry per tile. Each entry takes the camera
        /// uid as its id and the device uid as its parent, plus the size ratio and the tile's 3D
        /// position, with Z stored as the angle. An empty list only clears the entries.
        /// </summary>
        public void SetTileInfoToEntry(List<Tile> lstTiles)
        {
            if ((m_lstTileEntrys != null) && (m_lstTileEntrys.Count > 0)) m_lstTileEntrys.Clear();

            for (int i = 0; i < lstTiles.Count; i++)
            {
                Channels.Layout.Map.MapEntry Entry = new Channels.Layout.Map.MapEntry();
                Entry.m_nEntryType = MAP_OBJECT_TYPE.MAP_OBJECT_XVIEWTILE;
                Entry.m_nEntryGUID = lstTiles[i].Status.m_CamUuid;
                Entry.m_nParentGUID = lstTiles[i].Status.m_DeviceUuid;
                Entry.m_fSize = lstTiles[i].fTileSizeRatio;
                Entry.m_fX = lstTiles[i].vecTile3DPos.X;
                Entry.m_fY = lstTiles[i].vecTile3DPos.Y;
                Entry.m_fAngle = lstTiles[i].vecTile3DPos.Z;
                if (m_lstTileEntrys != null)
                    m_lstTileEntrys.Add(Entry);

            }
        }

        /// <summary>
        /// Adds or moves the object described by the last MapLayout in the request, at screen point
        /// X, Y. The point is projected onto the y = 0 ground plane, so X and Z of the result are
        /// the map coordinates. If Update_Object does not take it, a link is added at the origin,
        /// and a channel object only when the host supplies one.
        /// </summary>
        public void RequestAddObjects(RequestObj ReqObj, int X, int Y)
        {
            // The map is marked changed even when the request holds no MapLayout.
            m_bIsChanged = true;

            CommonLib.Control.MapLayout MapInfo = null;

            for (int i = 0; i < ReqObj.m_lstData.Count; i++)
            {
                if (ReqObj.m_lstData[i].GetType() == typeof(CommonLib.Control.MapLayout))
                {
                    MapInfo = (CommonLib.Control.MapLayout)ReqObj.m_lstData[i];
                }
            }

            if (MapInfo != null)
            {
                // GetClickedPosition returns a new vector, which this method disposes after use.
                DxVector3 NowPos = GetClickedPosition(X, Y);
                if (!m_plMapPlane.Update_Object(MapInfo, NowPos.X, NowPos.Z))
                {
                    if (MapInfo.m_MapObjectType == MAP_OBJECT_TYPE.MAP_OBJECT_LINK)
                    {
                        m_plMapPlane.Add_Object(MapInfo, 0.0f, 0.0f);
                    }
                    else
                    {
                        BaseUnit Obj = GetChannelObject(MapInfo.Uuid);
                        if (Obj != null)
                        {
                            m_lstObjectList.Add(Obj);
                            m_plMapPlane.Add_Object(MapInfo, Obj, NowPos.X, NowPos.Z);
                        }
                    }
                }
                NowPos.Dispose();

                SetIconRatio();
            }
        }
        /// <summary>
        /// Adds an object at the map origin. Links and user-defined icons need no channel object;
        /// other kinds are added only when the host supplies one, which is also kept in
        /// m_lstObjectList.
        /// </summary>
        public void RequestAddObjects(CommonLib.Control.MapLayout MapInfo)
        {
            m_bIsChanged = true;
            if ((MapInfo.m_MapObjectType == MAP_OBJECT_TYPE.MAP_OBJECT_LINK) ||
                (MapInfo.m_MapObjectType == MAP_OBJECT_TYPE.MAP_OBJECT_USER_DEF))
            {
                m_plMapPlane.Add_Object(MapInfo, 0.0f, 0.0f);
            }
            else
            {
                BaseUnit Obj = GetChannelObject(MapInfo.Uuid);
                if (Obj != null)
                {
                    m_lstObjectList.Add(Obj);
                    m_plMapPlane.Add_Object(MapInfo, Obj, 0.0f, 0.0f);
                }
            }
            SetIconRatio();
        }

        /// <summary>
        /// Posts an ADD_BTN action for Render when a layout-group map receives a new layout. It
        /// writes the slot without checking for a pending action, so it replaces an action that has
        /// not run yet.
        /// </summary>
        public void Evt_AddLayoutBtn(EventObj EvtObj)
        {
            if (bLayoutGroup && m_plMapPlane != null && m_plMapPlane.m_LayoutBtnScroll != null &&
                EvtObj.m_nSubCommand == SUB_EVENT_TYPE.CHANNEL_ADD && EvtObj.m_lstData.Count > 0 &&
                EvtObj.m_lstData[0].GetType() == typeof(Channels.Layout))
            {               
                m_nMainEvtType = MAIN_EVENT_TYPE.ADD_BTN;
                m_sMainValue.UID = ((Layout)EvtObj.m_lstData[0]).Uuid;
                m_sMainValue.bStrVal = ((Layout)EvtObj.m_lstData[0]).Name;
            }
        }
        /// <summary>
        /// Posts DEL_BTN for a removed layout under the same conditions as Evt_AddLayoutBtn. It
        /// also replaces any pending action.
        /// </summary>
        public void Evt_DelLayoutBtn(EventObj EvtObj)
        {
            if (bLayoutGroup && m_plMapPlane != null && m_plMapPlane.m_LayoutBtnScroll != null &&
                EvtObj.m_lstData.Count > 0 && EvtObj.m_lstData[0].GetType() == typeof(Channels.Layout) &&
                m_plMapPlane.m_LayoutBtnScroll != null)
            {                
                m_nMainEvtType = MAIN_EVENT_TYPE.DEL_BTN;
                m_sMainValue.UID = ((Layout)EvtObj.m_lstData[0]).Uuid;
            }
        }
        /// <summary>
        /// Disposes and removes every map object whose parent id or linked uid matches a deleted
        /// item. The list is locked for each removal, and the index steps back after RemoveAt so
        /// the item shifted into that slot is checked too. Removing index 2 of 5 re-examines the
        /// new index 2.
        /// </summary>
        public void RequestDelObjects(EventObj EvtObj)
        {
            if (EvtObj != null && EvtObj.m_lstData != null && EvtObj.m_lstData.Count > 0)
            {
                for (int ii = 0; ii < EvtObj.m_lstData.Count; ii++)
                {
                    for (int jj = 0; jj < m_plMapPlane.m_ObjectsList.Count; jj++)
                    {
                        if (m_plMapPlane.m_ObjectsList[jj].pid == EvtObj.m_lstData[ii].Uuid || m_plMapPlane.m_ObjectsList[jj].LinkedUID == EvtObj.m_lstData[ii].Uuid)
                        {
                            try
                            {
                                Monitor.Enter(m_plMapPlane.m_ObjectsList);
                                m_plMapPlane.m_ObjectsList[jj].Dispose();
                                m_plMapPlane.m_ObjectsList.RemoveAt(jj);
                                jj--;
                            }
                            finally
                            {
                                Monitor.Exit(m_plMapPlane.m_ObjectsList);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the plane's current map scale to the host for billboard tiles. It is skipped for
        /// mini maps, before the camera exists, and when no host callback is set.
        /// </summary>
        public void RequestTileBillboard()
        {
            if (m_XCamera != null && m_nMapType != MAP_TYPE.MINI_MAP && DeleXMapOder != null)
            {
                MapOrder Order = new MapOrder();
                Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_TILE_BILLBOARD;
                Order.m_ZoomRatio = m_plMapPlane.m_fMapScale;
                DeleXMapOder(ref Order);
            }
        }

        /// <summary>
        /// Copies the camera's billboard scale, angle and two distances into BillboardMat; both
        /// objects must exist.
        /// </summary>
        public void RequestObjectBillboard()
        {
            BillboardMat.Bill_Scale = m_XCamera.Bill_Scale;
            BillboardMat.Bill_Angle = m_XCamera.Bill_Angle;
            BillboardMat.Bill_Camera_Dist = m_XCamera.Bill_Camera_Dist2;
            BillboardMat.Bill_Bill_Dist = m_XCamera.m_fBillDist;
        }

        /// <summary>
        /// Scales icons to the tile height relative to the 470-pixel reference: a 940-high tile
        /// gives 0.5 and a 235-high tile gives 2. It does nothing before the map is created. A zero
        /// height divides floats by zero and yields infinity.
        /// </summary>
        public void SetIconRatio()
        {
            if (!m_bMapCreated) return;

            Ratio = (float)m_DxDeviceInitSize.Height / (float)m_TileRect.Height;

            if (m_plMapPlane != null)
            {
                m_plMapPlane.ChangeEnableObjectSizeRatio(Ratio);
            }
        }
        #endregion

        #region <<*** Video Tile Dispose Method (Override)***>>
        /// <summary>
        /// Resets the mouse state and the load tick, then releases resources by the path that fits
        /// how far the tile got: everything if CreateMap ran, otherwise only menus and helpers. The
        /// camera, billboard and plane are then disposed if still referenced. Failures are logged,
        /// not rethrown.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                m_sMainValue.X = 0;
                m_sMainValue.Y = 0;
                m_sMainValue.Clicks = 0;
                m_sMainValue.Delta = 0;
                m_sMainValue.Buttons = MouseButtons.None;
                m_sMainValue.Location = new Point(0, 0);

                m_lTickLoadEnd = 0;

                if (m_bMapCreated) Dispose_All();
                else Dispose_UnCreatedMap();

                if (m_XCamera != null)
                    m_XCamera.Dispose();
                if (BillboardMat != null)
                    BillboardMat.Dispose();
                if (m_plMapPlane != null)
                    m_plMapPlane.Dispose();
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(1, this, "[EXCEPTION]Map dispose Failed!!!: " + e.Message + e.StackTrace);
            }
        }

        #endregion

        #region <<*** Video Tile Render Method (Override) ***>>
        /// <summary>
        /// Draws one frame. While loading, it only draws the next of the twelve 33x33 spinner
        /// frames centered in the tile, at (303, 218) in a 640x470 tile. Otherwise it runs any
        /// pending UI action, then draws the camera, the plane centered on the ground point under
        /// the viewport center, the icon-to-tile line and the map controls. It then captures the
        /// matrices and viewport.
        /// </summary>
        public override void Render(bool bSelectedScreen)
        {
            if (m_bNowLoadRender)
            {
                // The index wraps before drawing, so it stays in 0 to 11.
                if (LoadImageCount >= MapLoadTex.Length) LoadImageCount = 0;
                MapLoadSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortTexture);
                MapLoadSprite.Draw2DF(MapLoadTex[LoadImageCount].PtrOutTexture, new Rectangle(0, 0, 64, 64), new SizeF(33, 33), new PointF((base.TileRect.Width - 33) / 2, (base.TileRect.Height - 33) / 2), Color.White.ToArgb());
                MapLoadSprite.End();
                LoadImageCount++;
            }
            else
            {
                // Pending UI actions run before any drawing, so their changes appear in this
                // frame.
                Excute_MainThreadEventToRenderThread();

                if (m_XCamera == null) return;
                m_XCamera.Render();

                if (m_plMapPlane == null) return;
                DxVector3 CenterPos =  new DxVector3();

                // Uses the viewport captured on the previous frame; on the first frame this is the
                // default viewport from the constructor.
                CenterPos = GetClickedPosition(this.m_DxDeviceViewport.Width / 2, this.m_DxDeviceViewport.Height / 2);

                m_plMapPlane.Brightness = 255;
                m_plMapPlane.Set_CenterViewPos(CenterPos);
                
                // ZoomAccel is applied on every frame, so a nonzero value keeps zooming.
                m_plMapPlane.ZoomMap(ZoomAccel);
                m_plMapPlane.Render();

                //Gps use Icon Picking, so not use Icon Tile Line
                if (!m_plMapPlane.bGpsSetupMode)
                {
                    RenderIconTileLine();
                }

                if (m_XMapControls == null)
                {
                    CenterPos.Dispose();
                    return;
                }
                
                m_XMapControls.RenderMapControl();
                
                // Captured after drawing, so the next mouse action and frame project with what was
                // just shown.
                base.dxDevice.GetDeviceViewMatrix(m_DxDeviceViewMatix.PtrOutMatrix);
                base.dxDevice.GetViewport(m_DxDeviceViewport.PtrOutViewport);
                base.dxDevice.GetDeviceProjMatrix(m_DxDeviceProjectionMatix.PtrOutMatrix);

                m_rDxDevice.SetRenderState(RenderStateType.Lighting, false);

                CenterPos.Dispose();
            }
        }

        #endregion

        #region <<*** XMap Render Method ***>>
        /// <summary>
        /// Runs the action posted in m_nMainEvtType and clears it. Mouse, drop, picture, add and
        /// delete actions always clear the slot. ADD_BTN, DEL_BTN and SET_RECT clear it only when
        /// the plane, and for buttons the layout-button scroller, exists. Until then they stay
        /// pending and block new actions that wait for NONE.
        /// </summary>
        private void Excute_MainThreadEventToRenderThread()
        {
            switch (m_nMainEvtType)
            {
                case MAIN_EVENT_TYPE.CLK: { XMapControls_MouseClick(); m_nMainEvtType = MAIN_EVENT_TYPE.NONE; } break;
                case MAIN_EVENT_TYPE.DBCLK: { XMapControls_MouseDoubleClick(); m_nMainEvtType = MAIN_EVENT_TYPE.NONE; } break;
                case MAIN_EVENT_TYPE.DOWN: { XMapControls_MouseDown(); m_nMainEvtType = MAIN_EVENT_TYPE.NONE; } break;
                case MAIN_EVENT_TYPE.MOVE: { XMapControls_MouseMove(); m_nMainEvtType = MAIN_EVENT_TYPE.NONE; } break;
                case MAIN_EVENT_TYPE.UP: { XMapControls_MouseUp(); m_nMainEvtType = MAIN_EVENT_TYPE.NONE; } break;
                case MAIN_EVENT_TYPE.WHEEL: { XMapControls_MouseWheel(); m_nMainEvtType = MAIN_EVENT_TYPE.NONE; } break;
                case MAIN_EVENT_TYPE.DROP: { XMapControls_MouseDrop(); m_nMainEvtType = MAIN_EVENT_TYPE.NONE;  } break;
                case MAIN_EVENT_TYPE.CHG_PIC: { RequestUpdateMap(); m_bIsChanged = true; m_nMainEvtType = MAIN_EVENT_TYPE.NONE; } break;
                case MAIN_EVENT_TYPE.ADD_OBJ: { RequestAddObjects(m_AddObjMapInfo); m_bIsChanged = true; m_nMainEvtType = MAIN_EVENT_TYPE.NONE; } break;
                // In wall setup the delete action removes the selected wall line; otherwise it
                // removes the object whose uid was stored with the action.
                case MAIN_EVENT_TYPE.DEL_OBJ:
                    {
                        if (m_plMapPlane.bWallSetupMode)
                        {
                            m_plMapPlane.DeleteSeletedLine();
                        }
                        else
                        {
                            DeleteObject();
                        }
                        m_nMainEvtType = MAIN_EVENT_TYPE.NONE; 
                    } break;
                case MAIN_EVENT_TYPE.ADD_BTN:
                    {
                        if (m_plMapPlane != null && m_plMapPlane.m_LayoutBtnScroll != null)
                        {
                            m_plMapPlane.m_LayoutBtnScroll.Req_Add_LayoutBtn(m_sMainValue.UID, m_sMainValue.bStrVal);
                            m_nMainEvtType = MAIN_EVENT_TYPE.NONE;
                        }
                    } break;
                case MAIN_EVENT_TYPE.DEL_BTN:
                    {
                        if (m_plMapPlane != null && m_plMapPlane.m_LayoutBtnScroll != null)
                        {
                            m_plMapPlane.m_LayoutBtnScroll.Req_Del_LayoutBtn(m_sMainValue.UID);
                            m_nMainEvtType = MAIN_EVENT_TYPE.NONE;
                        }
                    } break;
                case MAIN_EVENT_TYPE.SET_RECT:
                    {
                        if (m_plMapPlane != null)
                        {
                            m_plMapPlane.ResetMiniMapOutLineTexture();
                            m_nMainEvtType = MAIN_EVENT_TYPE.NONE;
                        }
                    } break;
            }
        }

        /// <summary>
        /// In HS or SXGA screen modes, draws a line from a camera icon to the center of the video
        /// tile showing it. The picked object's uid goes to the host; with nothing picked, the host
        /// may return a uid to use instead. The host's reply in m_objData must be a Rectangle:
        /// (100, 50, 200, 100) gives a source point of (200, 100).
        /// </summary>
        private void RenderIconTileLine()
        {
            if (m_plMapPlane != null && m_nMapType != MAP_TYPE.MINI_MAP)
            {
                if ((m_rParams.nScreenMode == SCREEN_MODE.SCREEN_MODE_HS) || (m_Params.nScreenMode == SCREEN_MODE.SCREEN_MODE_SXGA))
                {
                    XMapObjects Object = m_plMapPlane.Get_PickedObject();
                    MapOrder Order = new MapOrder();

                    if (Object != null)
                    {
                        Order.Uuid = Object.uid;
                        Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_RANGE;
                        DeleXMapOder(ref Order);
                    }
                    else
                    {
                        Order.Uuid = Guid.Empty;
                        Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_RANGE;
                        DeleXMapOder(ref Order);

                        if (Order.Uuid != Guid.Empty)
                        {
                            Object = m_plMapPlane.Get_ObjectFromUID(Order.Uuid);
                        }
                    }

                    if (Object != null)
                    {
                        if ((Object.m_ObjectKind == MAP_OBJECT_TYPE.MAP_OBJECT_CAM) && (Order.m_objData != null) && (Order.m_objData.GetType() == typeof(Rectangle)))
                        {
                            PointF Dest = Object.GetPos2DCenter();
                            PointF Source = new PointF(((Rectangle)Order.m_objData).X + (((Rectangle)Order.m_objData).Width / 2f), ((Rectangle)Order.m_objData).Y + (((Rectangle)Order.m_objData).Height / 2f));
                            m_plMapPlane.RenderIconTileLine(Dest, Source);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Deletes the object whose uid the delete action stored. Only when that succeeds is the
        /// map marked changed and the selection cleared.
        /// </summary>
        private void DeleteObject()
        {
            if (m_plMapPlane.Del_Object(m_sMainValue.UID))
            {
                m_bIsChanged = true;
                m_plMapPlane.Selecte_Obj_Index = -1;
            }
        }
        #endregion

        #region <<*** Method ***>>

        /// <summary>
        /// Stores the new tile rectangle. Mini maps also post SET_RECT so Render rebuilds the
        /// outline texture, replacing any pending action. Icon scale is not recomputed here.
        /// </summary>
        public override void SetTileRect(Rectangle TileRect, System.Drawing.Size DxDeviceSize)
        {
            m_TileRect = TileRect;
            if (m_nMapType == MAP_TYPE.MINI_MAP)
            {
                m_nMainEvtType = MAIN_EVENT_TYPE.SET_RECT;
            }
        }

        #endregion

        #region <<*** XMap Methods ***>>
        /// <summary>
        /// Passes the layout to the plane's DeleteMapLayoutIcon; does nothing without a plane.
        /// </summary>
        public void UpdateMapLyout(Layout LayoutInfo)
        {
            if (m_plMapPlane != null) 
            {
                m_plMapPlane.DeleteMapLayoutIcon(LayoutInfo);
            }
        }

        #region <<*** LayoutGroup Methods ***>>
        /// <summary>
        /// Marks this tile as a layout group and gives the plane the member layouts. The group uid
        /// is sent back on layout-button double-clicks.
        /// </summary>
        public void LoadLayoutGroup(Guid LayoutGroupUID, List<Guid> lstLayoutUID)
        {
            bLayoutGroup = true;
            this.m_nLayoutGroupUID = LayoutGroupUID;
            if (m_plMapPlane != null)
            {
                m_plMapPlane.Set_LayoutGroup(lstLayoutUID);
            }
        }
        #endregion

        /// <summary>
        /// Replaces the shown layout. After a 500 ms pause it returns if a load or save is running
        /// or no plane exists. Otherwise it stops absolute-PTZ reporting for the old cameras, drops
        /// the plane and lists, and lets DBManager load the layout. It then restores the camera
        /// position and angle, loads icons and image, and restarts PTZ reporting. If the map names
        /// image or icon paths, a fetch is requested and Res_GetImage ends the load.
        /// </summary>
        public void LoadMapFile(Channels.Layout MapLayoutInfo)
        {
            LogManager.OutputDebugString(7, this, "[LannoRia / LoadMapFile()]", SUB_LOG_TYPE.SVC_LOG_TYPE_NORMAL);
            System.Threading.Thread.Sleep(500);
            
            m_bIsChanged = false;

            // m_bIsChanged has already been cleared even when this returns early.
            if (bNowLoad_Saving) return;

            if (m_plMapPlane != null)
            {
                Req_ABS_PTZ_Pos_All(false);
                m_plMapPlane.Dispose();
                // The plane is set to null before loading, so the check below passes only if
                // LoadLayoutInfo assigned a new plane.
                m_plMapPlane = null;
            } else return;

            
            if (m_lstObjectList != null) m_lstObjectList.Clear();
            if ((m_lstTileEntrys != null) && (m_lstTileEntrys.Count > 0)) m_lstTileEntrys.Clear();

            bNowLoad_Saving = true;
            BackUPLayout = MapLayoutInfo;
            LayoutName = MapLayoutInfo.Name;
            LayoutUID = MapLayoutInfo.Uuid;
            DBManager.LoadLayoutInfo(MapLayoutInfo);
            LogManager.OutputDebugString(7, this, " DBManager.LoadLayoutInfo Success", SUB_LOG_TYPE.SVC_LOG_TYPE_NORMAL);

            if (m_plMapPlane == null) return;
            m_XCamera.Camera_move_byLoading(m_plMapPlane.fMapPosX, m_plMapPlane.fMapPosY);
            m_XCamera.Camera_Rotate_byLoading(m_plMapPlane.fMapAngleX, m_plMapPlane.fMapAngleY);

            Channels.Layout NewLayout = new Channels.Layout();
            NewLayout.Uuid = this.LayoutUID;
            Channels.Layout.Map tmap = new Channels.Layout.Map();
            // LoadMapIcon and LoadMapImage fill tmap by reference. Its two paths decide below
            // whether files must be fetched.
            LoadMapIcon(ref tmap);
            LogManager.OutputDebugString(7, this, " LoadMapIcon Success", SUB_LOG_TYPE.SVC_LOG_TYPE_NORMAL);
            LoadMapImage(ref tmap);
            LogManager.OutputDebugString(7, this, " LoadMapIcon Success", SUB_LOG_TYPE.SVC_LOG_TYPE_NORMAL);
            m_plMapPlane.Set_Objects();
            m_plMapPlane.SetZoom();
            SetIconRatio();
            LogManager.OutputDebugString(7, this, " LoadMapIcon Success", SUB_LOG_TYPE.SVC_LOG_TYPE_NORMAL);
            NewLayout.m_lstMap.Add(tmap);


            // PTZ reporting restarts for the cameras of the new layout now held in m_ObjectsList.
            Req_ABS_PTZ_Pos_All(true);


            if (tmap.m_strMapImagePath != "" || tmap.m_strIconCabPath != "")
            {
                RequestMapImage(NewLayout);
                LogManager.OutputDebugString(7, this, " RequestMapImage Success", SUB_LOG_TYPE.SVC_LOG_TYPE_NORMAL);
            }
            else
            {
                bNowLoad_Saving = false;
            }

            // Starts the quiet period during which SetLinkedMapLayoutByEvent ignores events.
            m_lTickLoadEnd = Win32API.GetTickCount();
            LogManager.OutputDebugString(7, this, " LoadMapFile() Success", SUB_LOG_TYPE.SVC_LOG_TYPE_NORMAL);
        }
        /// <summary>
        /// Sends a PTZ setting request that starts or stops absolute-position reporting for each
        /// camera or PTZ icon whose channel has CAP_SUB_STREAM, absolute PTZ coordinates and an IP
        /// camera or IP PT subtype. The object list is locked throughout. Each such icon's unit is
        /// cast to Camera, so these icon kinds must carry a Camera.
        /// </summary>
        public void Req_ABS_PTZ_Pos_All(bool bStart)
        {
            try
            {
                Monitor.Enter(m_plMapPlane.m_ObjectsList);
                for (int iter = 0; iter < m_plMapPlane.m_ObjectsList.Count; iter++)
                {
                    if ((m_plMapPlane.m_ObjectsList[iter].m_ObjectKind == MAP_OBJECT_TYPE.MAP_OBJECT_CAM) || (m_plMapPlane.m_ObjectsList[iter].m_ObjectKind == MAP_OBJECT_TYPE.MAP_OBJECT_PTZ))
                    {
                        if (((long)(((Channels.Camera)m_plMapPlane.m_ObjectsList[iter].ObjectUnit).Capability) & (long)FLAGS_CAPABILITIES.CAP_SUB_STREAM) == (long)FLAGS_CAPABILITIES.CAP_SUB_STREAM)
                        {
                            if ((((Channels.Camera)m_plMapPlane.m_ObjectsList[iter].ObjectUnit).m_nPtzCap & PTZ_CAP.PTZ_COORD_ABS) == PTZ_CAP.PTZ_COORD_ABS)
                            {
                                if (((Channels.Camera)m_plMapPlane.m_ObjectsList[iter].ObjectUnit).ChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.CHANNEL_SUB_TYPE_IPCAM
                                    || ((Channels.Camera)m_plMapPlane.m_ObjectsList[iter].ObjectUnit).ChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.CHANNEL_SUB_TYPE_IPCAM_PT)
                                {
                                    RequestObj Req = new RequestObj();

                                    PtzCtrl Ptz = new PtzCtrl();

                                    Ptz.Uuid = m_plMapPlane.m_ObjectsList[iter].uid;
                                    Ptz.m_nCommand = PTZ_COMMAND.PTZ_CMD_SETTING;
                                    if (bStart)
                                        Ptz.m_nAction = PTZ_ACTION.PTZ_CMD_ABS_POINT_START;
                                    else
                                        Ptz.m_nAction = PTZ_ACTION.PTZ_CMD_ABS_POINT_STOP;

                                    Req.m_lstData.Add(Ptz);
                                    Req.m_nCommand = REQ_TYPE.TYPE_SET_PTZ;
                                    Req.m_nSubCommand = SUB_REQ_TYPE.SUB_NONE;
                                    OnRequest(Req);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(m_plMapPlane.m_ObjectsList);
            }
        }

        /// <summary>
        /// Sends the same start or stop request as Req_ABS_PTZ_Pos_All for one uid, without
        /// checking capabilities.
        /// </summary>
        public void Req_ABS_PTZ_Pos(Guid UID, bool bStart)
        {
            RequestObj Req = new RequestObj();
            PtzCtrl Ptz = new PtzCtrl();

            Ptz.Uuid = UID;
            Ptz.m_nCommand = PTZ_COMMAND.PTZ_CMD_SETTING;
            if (bStart)
                Ptz.m_nAction = PTZ_ACTION.PTZ_CMD_ABS_POINT_START;
            else
                Ptz.m_nAction = PTZ_ACTION.PTZ_CMD_ABS_POINT_STOP;

            Req.m_lstData.Add(Ptz);
            Req.m_nCommand = REQ_TYPE.TYPE_SET_PTZ;
            Req.m_nSubCommand = SUB_REQ_TYPE.SUB_NONE;
            OnRequest(Req);
        }
        /// <summary>
        /// Skipped while disposing. Otherwise the plane reads icons from the local layout files
        /// into MapInfo.
        /// </summary>
        private void LoadMapIcon(ref CommonLib.Channels.Layout.Map MapInfo)
        {
            if (bNowDisposing) return;

            if (m_plMapPlane != null)
            {
                m_plMapPlane.Load_IconFromLocalLayout(ref MapInfo);
            }
        }
        /// <summary>
        /// Skipped while disposing. Otherwise the plane reads the map image from the local layout
        /// files into MapInfo.
        /// </summary>
        private void LoadMapImage(ref CommonLib.Channels.Layout.Map MapInfo)
        {
            if (bNowDisposing) return;

            if (m_plMapPlane != null)
            {
                m_plMapPlane.Load_MapImageFromLocalLayout(ref MapInfo);
            }
        }
        /// <summary>
        /// Clears picking, indicator and selection, and sets m_bTileSelected so the next left-drag
        /// neither pans nor multi-selects until a mouse-down clears it. In GPS setup the host is
        /// told that the selection is now empty.
        /// </summary>
        public void Set_ObjectSelectCancel()
        {
            if (m_plMapPlane != null)
            {
                m_plMapPlane.Set_PickedObjectCancel();
                m_plMapPlane.IndicatorUnSelecting();
                m_nNowSelObjUID = Guid.Empty;
                m_nNowSelObjType = MAP_OBJECT_TYPE.MAP_OBJECT_CAM;
                m_plMapPlane.Selecte_Obj_Index = -1;
                m_bTileSelected = true;

                //if gpsSetupMode, update selected map object.
                if (m_plMapPlane.bGpsSetupMode)
                {
                    MapOrder Order = new MapOrder();
                    Order.Uuid = m_nNowSelObjUID;
                    Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_GPS_LOCATION;
                    DeleXMapOder(ref Order);
                }
            }
        }


        /// <summary>
        /// Finishes a load started by LoadMapFile. For the current layout it reloads the map image
        /// and the icons that the reply names, then rebuilds objects, zoom and icon scale. The
        /// saving flag is cleared for any reply, matching or not.
        /// </summary>
        public void Res_GetImage(RequestObj Resobj)
        {
            if (Resobj.m_lstData.Count > 0 && Resobj.m_lstData[0].GetType() == typeof(CommonLib.Channels.Layout))
            {
                Channels.Layout LayoutInfo = (Channels.Layout)Resobj.m_lstData[0];
                if (LayoutUID == LayoutInfo.Uuid && LayoutInfo.m_lstMap.Count > 0)
                {
                    Channels.Layout.Map MapInfo = LayoutInfo.m_lstMap[0];
                    Channels.Layout.Map tmap = new Channels.Layout.Map();
                    if (MapInfo.m_strMapImagePath != "")
                    {
                        m_plMapPlane.Load_MapImageFromLocalLayout(ref tmap);
                    }
                    if (MapInfo.m_strIconCabPath != "")
                    {
                        m_plMapPlane.Load_IconFromLocalLayout(ref tmap);
                        m_plMapPlane.Set_Objects();
                        m_plMapPlane.SetZoom();
                        SetIconRatio();
                    }

                }
            }
            bNowLoad_Saving = false;
        }

        #endregion

        #region <<*** Memory Method ***>>

        /// <summary>
        /// Asks the host for the channel object behind a uid. The callback's return value wins; if
        /// it is null, whatever the host wrote into Order.m_objData is used. Either is cast to
        /// BaseUnit, so the host must supply that type or null.
        /// </summary>
        public BaseUnit GetChannelObject(Guid nUID)
        {
            object rReturn = null;

            MapOrder Order = new MapOrder();
            Order.Uuid = nUID;
            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_REQUEST_MANAGER_OBJECT;
            rReturn = DeleXMapOder(ref Order);

            if (rReturn != null) return (BaseUnit)rReturn;
            else if (Order.m_objData != null) return (BaseUnit)Order.m_objData;
            else return null; 
        }
        /// <summary>
        /// Works like GetChannelObject but uses the event variant of the command and casts the
        /// result to BaseConfig.
        /// </summary>
        public Channels.BaseConfig GetConfigObject(Guid nUID)
        {
            object rReturn = null;

            MapOrder Order = new MapOrder();
            Order.Uuid = nUID;
            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_REQUEST_MANAGER_OBJECT_EVT;
            rReturn = DeleXMapOder(ref Order);

            if (rReturn != null) return (Channels.BaseConfig)rReturn;
            else if (Order.m_objData != null) return (Channels.BaseConfig)Order.m_objData;
            else return null;
        }
        #endregion

        #region <<*** param Dispose Method ***>>
        /// <summary>
        /// Full teardown after CreateMap. It sets bNowDisposing so icon and image loads stop, then
        /// disposes meshes, textures, the plane, menus, loading frames, controls, the billboard and
        /// the matrices. It drops the host callbacks and clears m_bMapCreated.
        /// </summary>
        private void Dispose_All()
        {
            m_bLayoutGroup = false;
            m_nLayoutGroupUID = Guid.Empty;
            m_bIsChanged = false;
            bNowDisposing = true;

            for (int i = 0; i < MeshList.Count; i++)
            {
                MeshList[i].Dispose();
            }

            if (MeshList.Count > 0) MeshList.Clear();
            MeshList = null;

            for (int i = 0; i < m_lstTexObj.Count; i++)
            {
                m_lstTexObj[i].Dispose();
            }
            if (m_lstTexObj.Count > 0) m_lstTexObj.Clear();
            m_lstTexObj = null;

            if (m_lstObjectList != null)
            {
                m_lstObjectList.Clear();
                m_lstObjectList = null;
            }

            m_plMapPlane.Dispose();

            if (AlarmOutContextMenu != null)
            {
                AlarmOutOFF_Strip.Dispose();
                AlarmOutON_Strip.Dispose();
                AlarmOutContextMenu.Dispose();
            }

            if (CameraContextMenu != null)
            {
                FindTile_Strip.Dispose();
                DeleteTile_Strip.Dispose();
                DeleteIcon_Strip.Dispose();
                Propertie_Strip.Dispose();
                InstantPlayer_Strip.Dispose();
                CameraContextMenu.Dispose();

                IconImageLoad_Strip.Dispose();
            }

            if (CustomContextMenu != null)
            {
                IconNameChange_Strip.Dispose();
                IconImageLoad2_Strip.Dispose();
            }
            
            for (int i = 0; i < MapLoadTex.Length; i++)
			{
				MapLoadTex[i].Dispose();
			}
            MapLoadSprite.Dispose();

            m_XMapControls.Dispose();
            

            // Host callbacks and the request event are detached, so this tile sends no further
            // orders or requests to the host.
            if (DeleXMapOder != null) DeleXMapOder = null;
            if (OnRequest != null) OnRequest = null;
            if (DBManager != null) DBManager = null;
            if (BillboardMat != null)
            {
                BillboardMat.Dispose();
                BillboardMat = null;
            }

            if (m_DxDeviceViewMatix != null)
            {
                m_DxDeviceViewMatix.Dispose();
                m_DxDeviceViewMatix = null;
            }

            if (m_DxDeviceViewport != null)
            {
                m_DxDeviceViewport.Dispose();
                m_DxDeviceViewport = null;
            }

            if (m_DxDeviceProjectionMatix != null)
            {
                m_DxDeviceProjectionMatix.Dispose();
                m_DxDeviceProjectionMatix = null;
            }

            
            m_bMapCreated = false;
        }
        /// <summary>
        /// Teardown for when CreateMap never ran. It releases only the menus, the callbacks, the
        /// database manager and the billboard, and leaves the Direct3D lists alone.
        /// </summary>
        private void Dispose_UnCreatedMap()
        {
            m_bLayoutGroup = false;
            m_nLayoutGroupUID = Guid.Empty;
            m_bIsChanged = false;

            if (AlarmOutContextMenu != null)
            {
                AlarmOutOFF_Strip.Dispose();
                AlarmOutON_Strip.Dispose();
                AlarmOutContextMenu.Dispose();
            }

            if (CameraContextMenu != null)
            {
                FindTile_Strip.Dispose();
                DeleteTile_Strip.Dispose();
                DeleteIcon_Strip.Dispose();
                Propertie_Strip.Dispose();
                InstantPlayer_Strip.Dispose();
                CameraContextMenu.Dispose();

                IconImageLoad_Strip.Dispose();
            }

            if (CustomContextMenu != null)
            {
                IconNameChange_Strip.Dispose();
                IconImageLoad2_Strip.Dispose();
            }

            if (DeleXMapOder != null) DeleXMapOder = null;
            if (OnRequest != null) OnRequest = null;
            if (DBManager != null) DBManager = null;
            if (BillboardMat != null)
            {
                BillboardMat.Dispose();
                BillboardMat = null;
            }
        }
        /// <summary>
        /// Unloads the map but keeps menus and host callbacks. It stops PTZ reporting, clears the
        /// layout name and uid, disposes meshes, textures, the plane, loading frames and controls,
        /// and clears m_bMapCreated. Req_ABS_PTZ_Pos_All runs first because it needs the plane that
        /// is disposed below.
        /// </summary>
        public void Dispose_MapTile()
        {
            m_bLayoutGroup = false;
            m_nLayoutGroupUID = Guid.Empty;
            m_bIsChanged = false;

            Req_ABS_PTZ_Pos_All(false);
            LayoutName = "";
            LayoutUID = Guid.Empty;

            for (int i = 0; i < MeshList.Count; i++)
            {
                MeshList[i].Dispose();
            }

            if (MeshList.Count > 0) MeshList.Clear();
            MeshList = null;

            for (int i = 0; i < m_lstTexObj.Count; i++)
            {
                m_lstTexObj[i].Dispose();
            }
            if (m_lstTexObj.Count > 0) m_lstTexObj.Clear();
            m_lstTexObj = null;

            if (m_plMapPlane != null) 
            {
                m_plMapPlane.Dispose();
                m_plMapPlane = null;
            }

            for (int i = 0; i < MapLoadTex.Length; i++)
            {
                MapLoadTex[i].Dispose();
            }
            MapLoadSprite.Dispose();

            m_XMapControls.Dispose();
           
            m_bMapCreated = false;
        }

        #endregion

        #region <<*** XMap System Method ***>>
        /// <summary>
        /// Converts degrees to radians: 180 gives π, and 90 gives about 1.5708.
        /// </summary>
        public float Change_Radian(float Degree)
        {
            float rRadian = 0.0f;
            rRadian = (float)(Degree * Math.PI) / 180.0f;
            return rRadian;
        }

        /// <summary>
        /// Projects the ground point (X, 0, Z) to pixels through the captured view and projection.
        /// After the transform x and y lie in -1 to 1; adding 1 maps them to 0 to 2, then x is
        /// scaled by half the width and y is flipped. In an 800x600 viewport at the origin, (0, 0)
        /// becomes (400, 300) and (1, 1) becomes (800, 0).
        /// </summary>
        public Point Get_2DPointFrom3DPoint(float X, float Z)
        {
            DxVector3 Object = new DxVector3(X, 0, Z);
            DxMatrix Camera = new DxMatrix();
            Camera.Multiply(m_DxDeviceViewMatix.PtrOutMatrix, m_DxDeviceProjectionMatix.PtrOutMatrix);

            DxVector3 Pos = new DxVector3();
            Pos.TransformCoordinate(Object.PtrOutVector, Camera.PtrOutMatrix);
            Pos.X += 1;
            Pos.Y += 1;

            Pos.X = (((float)this.m_DxDeviceViewport.Width * Pos.X) / 2) + (float)this.m_DxDeviceViewport.X;
            Pos.Y = (((float)this.m_DxDeviceViewport.Height * (2 - Pos.Y)) / 2) + (float)this.m_DxDeviceViewport.Y;

            Point WorldToScreen = new Point((int)Pos.X, (int)Pos.Y);
            
            Camera.Dispose();
            Object.Dispose();
            Pos.Dispose();

            return WorldToScreen;
        }
        /// <summary>
        /// Turns a tile-relative pixel into the point where the view ray meets the y = 0 ground
        /// plane. The pixel is mapped to -1 to 1 and divided by the projection's M11 and M22; x 600
        /// in an 800-wide viewport gives 0.5 / M11. The inverted view matrix gives the camera
        /// position (row 4) and turns the direction into world space. The caller must dispose the
        /// returned vector.
        /// </summary>
        public DxVector3 GetClickedPosition(int mouseX, int mouseY)
        {
            float fMX = 0.0f;
            float fMY = 0.0f;

            fMX = (2.0f * mouseX / this.m_DxDeviceViewport.Width - 1) / this.m_DxDeviceProjectionMatix.M11;
            fMY = (-2.0f * mouseY / this.m_DxDeviceViewport.Height + 1) / this.m_DxDeviceProjectionMatix.M22;

            DxMatrix mCamera = new DxMatrix();
            float Determinant = 0.0f;
            mCamera.Inverse(Determinant, this.m_DxDeviceViewMatix.PtrOutMatrix);

            Ray mRay = new Ray();
            mRay.origin = new DxVector3(mCamera.M41, mCamera.M42, mCamera.M43);
            mRay.direction = new DxVector3((fMX * mCamera.M11 + fMY * mCamera.M21 + 1.0f * mCamera.M31),
                                        (fMX * mCamera.M12 + fMY * mCamera.M22 + 1.0f * mCamera.M32),
                                        (fMX * mCamera.M13 + fMY * mCamera.M23 + 1.0f * mCamera.M33));

            // The ray becomes a segment 100000 direction lengths long because IntersectLine takes
            // two points.
            DxVector3 MaxPos = new DxVector3(mRay.direction.X, mRay.direction.Y, mRay.direction.Z);
            MaxPos.Multipy(MaxPos.PtrOutVector, 100000);
            MaxPos.Plus(MaxPos.PtrOutVector, mRay.origin.PtrOutVector);

            DxVector3 Pos = new DxVector3(MaxPos.X, MaxPos.Y, MaxPos.Z);
            // All three points have y = 0, so the plane is the ground plane y = 0.
            DxVector3 PlanePos0 = new DxVector3( 1.0f,  0.0f,  1.0f);
            DxVector3 PlanePos1 = new DxVector3(-1.0f,  0.0f,  1.0f);
            DxVector3 PlanePos2 = new DxVector3( 0.0f,  0.0f, -1.0f);

            DxPlane Plane = new DxPlane();
            Plane.Set(PlanePos0, PlanePos1, PlanePos2);

            DxVector3 PlaneCrossVector = new DxVector3();
            Plane.IntersectLine(mRay.origin.PtrOutVector, Pos.PtrOutVector, PlaneCrossVector.PtrOutVector);

            mCamera.Dispose();
            mRay.origin.Dispose();
            mRay.direction.Dispose();
            MaxPos.Dispose();
            Pos.Dispose();
            PlanePos0.Dispose();
            PlanePos1.Dispose();
            PlanePos2.Dispose();
            Plane.Dispose();
            
            return PlaneCrossVector;
        }
        #endregion

        #region <<*** XMap Methods for Event ***>>

        #region <<*** SetCameraContextMenu ***>>
        /// <summary>
        /// Enables camera-menu items by whether the pointer is over a video tile, re-invoking
        /// itself on the UI thread when needed. Items[0] is Find outside setup mode and Delete from
        /// tile in setup mode; Items[1] is Delete from tile or Delete icon. Off a tile, Items[1]
        /// stays enabled only in setup mode.
        /// </summary>
        public void SetCameraContext(bool bIsOnTile)
        {
            if (m_CtrlXScreen.InvokeRequired)
            {
                del_SetCameraContext d = new del_SetCameraContext(SetCameraContext);
                m_CtrlXScreen.Invoke(d, new object[] { bIsOnTile });
            }
            else
            {
                if (bIsOnTile)
                {
                    CameraContextMenu.Items[0].Enabled = true;
                    CameraContextMenu.Items[1].Enabled = true;
                }
                else
                {
                    CameraContextMenu.Items[0].Enabled = false;
                    if (m_bSetupMode)
                    {
                        CameraContextMenu.Items[1].Enabled = true;
                    }
                    else
                    {
                        CameraContextMenu.Items[1].Enabled = false;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Tests the point against the tile rectangle, with left and top inclusive and right and
        /// bottom exclusive; hidden tiles never match. A tile at (0, 0) with width 640 matches x
        /// 639 but not x 640.
        /// </summary>
        public override REGION_TYPE FindRegion(int nX, int nY)
        {
            if (!m_Status.m_bVisible) return REGION_TYPE.REGION_TYPE_NONE;
            if (base.TileRect.Left <= nX && nX < base.TileRect.Right)
            {
                if (base.TileRect.Top <= nY && nY < base.TileRect.Bottom)
                {
                    return REGION_TYPE.REGION_TYPE_TILE;
                }
            }
            return REGION_TYPE.REGION_TYPE_NONE;
        }
        #region <<*** Mouse/Keyboard Events ***>>
        /// <summary>
        /// Completes a drop during Render. It places the dropped object at the stored drop point,
        /// or moves it if the plane already has it. A link goes to the origin; a channel object
        /// needs the object fetched when the drop arrived. The pending map info is cleared
        /// afterwards.
        /// </summary>
        public void XMapControls_MouseDrop()
        {
            m_bIsChanged = true;

            if (m_AddObjMapInfo != null)
            {
                DxVector3 NowPos = GetClickedPosition(m_sMainValue.X, m_sMainValue.Y);
                if (!m_plMapPlane.Update_Object(m_AddObjMapInfo, NowPos.X, NowPos.Z))
                {
                    if (m_AddObjMapInfo.m_MapObjectType == MAP_OBJECT_TYPE.MAP_OBJECT_LINK)
                    {
                        m_plMapPlane.Add_Object(m_AddObjMapInfo, 0.0f, 0.0f);
                    }
                    else if (m_AddObject != null)
                    {
                        m_lstObjectList.Add(m_AddObject);
                        m_plMapPlane.Add_Object(m_AddObjMapInfo, m_AddObject, NowPos.X, NowPos.Z);
                        m_AddObject = null;
                    }
                }
                NowPos.Dispose();

                SetIconRatio();
                m_AddObjMapInfo = null;
            }
        }

        /// <summary>
        /// Handles the UI-thread side of a drop. It stores the drop point relative to the tile, so
        /// screen x 850 on a tile at x 800 becomes 50. It keeps the last MapLayout in the request,
        /// fetches its channel object and posts DROP. If another action is pending, the drop is
        /// discarded, though the map is still marked changed.
        /// </summary>
        public void XMapControls_MouseDrop(RequestObj ReqObj, int X, int Y)
        {
            m_bIsChanged = true;

            if (m_nMainEvtType == MAIN_EVENT_TYPE.NONE) 
            {
                m_nMainEvtType = MAIN_EVENT_TYPE.DROP;
                m_sMainValue.X = X - TileRect.X;
                m_sMainValue.Y = Y - TileRect.Y;
                for (int i = 0; i < ReqObj.m_lstData.Count; i++)
                {
                    if (ReqObj.m_lstData[i].GetType() == typeof(CommonLib.Control.MapLayout))
                    {
                        m_AddObjMapInfo = (CommonLib.Control.MapLayout)ReqObj.m_lstData[i];
                    }
                }

                if (m_AddObjMapInfo != null)
                {
                    m_AddObject = GetChannelObject(m_AddObjMapInfo.Uuid);
                }
            }
        }

        /// <summary>
        /// Gives a double-click to the layout-group buttons first. If a button reports a layout,
        /// the host is told to load it with the group uid and the full button list, as a mini-map
        /// or a normal double-click. Returns true when handled. It writes m_sMainValue directly,
        /// outside the pending-action slot.
        /// </summary>
        public bool XMapControls_LayoutBtnDoubleClick(MouseEventArgs e)
        {
            if (bLayoutGroup && m_plMapPlane.m_LayoutBtnScroll != null)
            {
                m_sMainValue.X = e.X - TileRect.X;
                m_sMainValue.Y = e.Y - TileRect.Y;
                m_sMainValue.Clicks = e.Clicks;
                m_sMainValue.Delta = e.Delta;
                m_sMainValue.Buttons = e.Button;
                m_sMainValue.Location = e.Location;

                Guid Layout = Guid.Empty;
                if (m_plMapPlane.m_LayoutBtnScroll.Evt_MouseDoubleClick(m_sMainValue, out Layout))
                {
                    MapOrder Order = new MapOrder();
                    Order.m_LinkedUuid = Layout;
                    Order.m_GroupUuid = m_nLayoutGroupUID;
                    Order.m_bLoadMapGroup = true;
                    Order.m_objData = m_plMapPlane.m_LayoutBtnScroll.Req_Get_LayoutList();
                    
                    if (m_nMapType == MAP_TYPE.MINI_MAP)
                    {
                        Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_MINIMAP_EVENT_DOUBLECLICK;
                    }
                    else
                    {
                        Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_EVENT_DOUBLECLICK;
                    }

                    DeleXMapOder(ref Order);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loads a new panorama picture straight into the plane.
        /// </summary>
        public void SetPanoramaMapImage(String PicFilePath)
        {
            if (m_plMapPlane != null)
            {
                m_plMapPlane.Load_MapImageFromLocal(PicFilePath);
            }
        }
        /// <summary>
        /// Sets the PTZ rectangle shown on the panorama and whether it is visible.
        /// </summary>
        public void SetPanoramaLayoutPTZArea(Rectangle rect, bool bPtzAreaVisiable)
        {
            if (m_plMapPlane != null)
            {
                m_plMapPlane.rectPTZArea = rect;
                m_plMapPlane.bPTZRectVisiable = bPtzAreaVisiable;
            }
        }

        /// <summary>
        /// Reports the plane's current PTZ rectangle to the host.
        /// </summary>
        public void NotifyPTZArea()
        {
            // set panoramic map ptz area for Liveencoder.
            if (DeleXMapOder != null)
            {
                MapOrder Order = new MapOrder();
                Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_PTZAREA;
                Order.m_rectPTZArea = this.m_plMapPlane.rectPTZArea;
                DeleXMapOder(ref Order);
            }
        }

        /// <summary>
        /// Picks at the position last stored in m_sMainValue, not at e's coordinates. If the object
        /// is a link, the host is asked to open the linked layout and map; mini-map mode outside
        /// the XMAP viewer sends the mini-map variant. Returns true when a link was hit.
        /// </summary>
        public bool XMapControls_LinkIconDoubleClick(MouseEventArgs e)
        {
            MapLayout RMapInfo = new MapLayout();

            m_plMapPlane.Get_PickedObjectUID(ref RMapInfo, m_sMainValue.X, m_sMainValue.Y);
            
            if (RMapInfo.m_MapObjectType == MAP_OBJECT_TYPE.MAP_OBJECT_LINK)
            {
                MapOrder Order = new MapOrder();

                Order.m_LinkedUuid = RMapInfo.m_LinkedUuid;
                Order.m_nLinkedMID = RMapInfo.m_nLinkedMID;

                if (m_bEnableMiniMapMode && m_rParams.nViewerType != MAN_TYPE.XMAP)
                    Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_MINIMAP_EVENT_DOUBLECLICK;
                else
                    Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_EVENT_DOUBLECLICK;

                DeleXMapOder(ref Order);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Clicks matter only in wall setup. They are posted as CLK for Render.
        /// </summary>
        public void XMapControls_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_plMapPlane.bWallSetupMode && m_nMainEvtType == MAIN_EVENT_TYPE.NONE)
            {
                m_nMainEvtType = MAIN_EVENT_TYPE.CLK;
                m_sMainValue.X = e.X - TileRect.X;
                m_sMainValue.Y = e.Y - TileRect.Y;
                m_sMainValue.Clicks = e.Clicks;
                m_sMainValue.Delta = e.Delta;
                m_sMainValue.Buttons = e.Button;
                m_sMainValue.Location = e.Location;
            }
        }
        /// <summary>
        /// Layout buttons and link icons are handled at once on this thread; anything else is
        /// posted as DBCLK.
        /// </summary>
        public void XMapControls_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (XMapControls_LayoutBtnDoubleClick(e)) { return; }
            if (XMapControls_LinkIconDoubleClick(e)) { return; }

            if (m_nMainEvtType == MAIN_EVENT_TYPE.NONE)
            {
                m_nMainEvtType = MAIN_EVENT_TYPE.DBCLK;
                m_sMainValue.X = e.X - TileRect.X;
                m_sMainValue.Y = e.Y - TileRect.Y;
                m_sMainValue.Clicks = e.Clicks;
                m_sMainValue.Delta = e.Delta;
                m_sMainValue.Buttons = e.Button;
                m_sMainValue.Location = e.Location;
            }
        }
        /// <summary>
        /// Does the work that must happen at once on release: it ends control dragging, zeroes the
        /// camera's drag origin, resets multi-selection outside setup mode and reports a moved or
        /// resized panorama PTZ area. It also records the release point for PTZ editing. The rest
        /// is posted as UP for Render.
        /// </summary>
        public void XMapControls_MouseUp(object sender, MouseEventArgs e)
        {
            m_XMapControls.MouseUpEvent();
            m_XCamera.mouse_x_old = 0;
            m_XCamera.mouse_y_old = 0;

            if (m_plMapPlane != null)
            {
                if (bSetupMode == false)
                {
                    m_plMapPlane.Reset_MultiSelectPosition();

                    if (nMapType == MAP_TYPE.PANORAMA_MAP)
                    {
                        if (m_plMapPlane.bPTZRectPos_Enable
                            || m_plMapPlane.bPTZRectSize_Enable)
                        {
                            NotifyPTZArea();
                        }
                    }
                }
            }

            if ((m_plMapPlane != null) && (nMapType == MAP_TYPE.PANORAMA_MAP))
            {
                m_plMapPlane.SetPTZAreaClickPosition(e.X, e.Y, true);
            }

            if (m_nMainEvtType == MAIN_EVENT_TYPE.NONE)
            {
                m_nMainEvtType = MAIN_EVENT_TYPE.UP;
                m_sMainValue.X = e.X - TileRect.X;
                m_sMainValue.Y = e.Y - TileRect.Y;
                m_sMainValue.Clicks = e.Clicks;
                m_sMainValue.Delta = e.Delta;
                m_sMainValue.Buttons = e.Button;
                m_sMainValue.Location = e.Location;
            }
        }
        /// <summary>
        /// Only posts WHEEL. The zoom happens during Render with half the wheel delta.
        /// </summary>
        public void XMapControls_MouseWheel(object sender, MouseEventArgs e)
        {
            if (m_nMainEvtType == MAIN_EVENT_TYPE.NONE)
            {
                m_nMainEvtType = MAIN_EVENT_TYPE.WHEEL;
                m_sMainValue.X = e.X - TileRect.X;
                m_sMainValue.Y = e.Y - TileRect.Y;
                m_sMainValue.Clicks = e.Clicks;
                m_sMainValue.Delta = e.Delta;
                m_sMainValue.Buttons = e.Button;
                m_sMainValue.Location = e.Location;
            }
        }
        /// <summary>
        /// Posts MOVE together with whether the pointer is over a video tile. Setup mode uses that
        /// flag to hide the selected icon's indicator.
        /// </summary>
        public void XMapControls_MouseMove(object sender, MouseEventArgs e, bool bIsOnTile)
        {
            if (m_nMainEvtType == MAIN_EVENT_TYPE.NONE)
            {
                m_nMainEvtType = MAIN_EVENT_TYPE.MOVE;
                m_sMainValue.X = e.X - TileRect.X;
                m_sMainValue.Y = e.Y - TileRect.Y;
                m_sMainValue.Clicks = e.Clicks;
                m_sMainValue.Delta = e.Delta;
                m_sMainValue.Buttons = e.Button;
                m_sMainValue.Location = e.Location;
                m_sMainValue.bIsOnTile = bIsOnTile;
            }
        }

        /// <summary>
        /// Sets the camera drag origin in tile coordinates at once. With Shift held outside setup
        /// mode, multi-selection starts at the point stored by the previous mouse action, because
        /// m_sMainValue is updated only further down. Panorama maps record the press for PTZ area
        /// editing. The rest is posted as DOWN.
        /// </summary>
        public void XMapControls_MouseDown(object sender, MouseEventArgs e)
        {
            m_XCamera.mouse_x_old = e.X - TileRect.X;
            m_XCamera.mouse_y_old = e.Y - TileRect.Y;

            if ((m_plMapPlane != null) &&
                (m_bSetupMode == false) &&
                (Win32API.GetKeyState(16/*VK_SHIFT*/) <= -127))
            {
                m_bTileSelected = false;
                m_plMapPlane.Set_MultiSelectStartPosition(m_sMainValue.X, m_sMainValue.Y);
            }

            if ((m_plMapPlane != null) && (nMapType == MAP_TYPE.PANORAMA_MAP))
            {
                m_plMapPlane.SetPTZAreaClickPosition(e.X, e.Y, false);
            }

            if (m_nMainEvtType == MAIN_EVENT_TYPE.NONE)
            {
                m_nMainEvtType = MAIN_EVENT_TYPE.DOWN;
                m_sMainValue.X = e.X - TileRect.X;
                m_sMainValue.Y = e.Y - TileRect.Y;
                m_sMainValue.Clicks = e.Clicks;
                m_sMainValue.Delta = e.Delta;
                m_sMainValue.Buttons = e.Button;
                m_sMainValue.Location = e.Location;
            }
        }
        /// <summary>
        /// Ends on-screen control dragging and does no other mouse-up handling.
        /// </summary>
        public void XMapOSD_Controls_MouseUp()
        {
            m_XMapControls.MouseUpEvent();
        }
        public void XMapMultiSelect_MouseUp()
        {
            if (m_plMapPlane != null)
            {
                m_plMapPlane.Reset_MultiSelectPosition();

            }
        }
        /// <summary>
        /// Handles a release posted as UP, re-run on the UI thread through Invoke. Layout buttons
        /// get the event first. A right-button release outside GPS setup and outside the XMAP
        /// viewer opens the context menu for the picked object: relay, sensor, link, camera/PTZ or
        /// user-defined. Selection and indicators are cleared at the end unless an earlier check
        /// returns.
        /// </summary>
        public void XMapControls_MouseUp()
        {
            if (m_bNowLoadRender) return;

            if (m_CtrlXScreen.InvokeRequired)
            {
                del_XMapMouseEvents d = new del_XMapMouseEvents(XMapControls_MouseUp);
                m_CtrlXScreen.Invoke(d, new object[] { });
            }
            else
            {
            	try
                {
                    // A control drag in progress keeps the release for the on-screen controls.
                    if (m_XMapControls == null || DeleXMapOder == null) return;
                    if (m_XMapControls.bCtrlSelected) return;
                    if (m_plMapPlane == null) return;

                    if (bLayoutGroup)
                    {
                        if (m_plMapPlane.m_LayoutBtnScroll != null)
                        {
                            m_plMapPlane.m_LayoutBtnScroll.Evt_MouseUp(m_sMainValue);
                        }
                    }

                    if (m_sMainValue.Buttons == MouseButtons.Right && !m_plMapPlane.bGpsSetupMode && m_rParams.nViewerType != MAN_TYPE.XMAP)
                    {
                        MAP_OBJECT_TYPE ObjType;
                        ContextObjUID = m_plMapPlane.Get_PickedObjectUID(out ObjType, m_sMainValue.X, m_sMainValue.Y);

                        // If the object under the pointer is not the one selected on mouse-down,
                        // no menu opens and the selection is kept.
                        if (m_plMapPlane.Selecte_Obj_Index != m_plMapPlane.Pick_Obj_Index)
                        {
                            return;
                        }

                        // For relays, setup mode shows the camera menu with its first item
                        // disabled. Otherwise, with control rights, the on/off menu is labeled for
                        // a door or an alarm output, the item matching the current state is
                        // disabled, and the menu opens only for a connected relay.
                        if (ContextObjUID != Guid.Empty && ObjType == MAP_OBJECT_TYPE.MAP_OBJECT_RELAY)
                        {
                            USER_CAP nCap = USER_CAP.USER_CAP_NONE;
                            if (DeleGetUserCap != null)
                            {
                                nCap = DeleGetUserCap(ContextObjUID);
                            }

                            if (bSetupMode == true)
                            {
                                CameraContextMenu.Items[0].Enabled = false;
                                CameraContextMenu.Show(m_CtrlXScreen, m_sMainValue.Location);
                            }
                            else if ((nCap & USER_CAP.USER_CAP_CONTROL) > 0)
                            {
                                XMapObjects obj = m_plMapPlane.Get_ObjectFromUID(ContextObjUID);
                                if (obj != null)
                                {
                                    if (obj.MeshSubKind == MAP_OBJECT_SUBTYPE.MAP_RELAY_DOOR)
                                    {
                                        CommonLib.Language RefLang = CommonLib.Language.GetInstance();

                                        AlarmOutContextMenu.Items[0].Text = RefLang.GetText("IDS_CMS_DOOR_OPEN");
                                        AlarmOutContextMenu.Items[1].Text = RefLang.GetText("IDS_CMS_DOOR_CLOSE");
                                    }
                                    else
                                    {
                                        CommonLib.Language RefLang = CommonLib.Language.GetInstance();

                                        AlarmOutContextMenu.Items[0].Text = RefLang.GetText("IDS_CMS_ALARM_OUT_ON");
                                        AlarmOutContextMenu.Items[1].Text = RefLang.GetText("IDS_CMS_ALARM_OUT_OFF");
                                    }

                                    // With the output on, only the off action is offered, and the
                                    // reverse.
                                    if (obj.bOutputCtrlOn == true)
                                    {
                                        AlarmOutContextMenu.Items[0].Enabled = false;
                                        AlarmOutContextMenu.Items[1].Enabled = true;
                                    }
                                    else
                                    {
                                        AlarmOutContextMenu.Items[0].Enabled = true;
                                        AlarmOutContextMenu.Items[1].Enabled = false;
                                    }

                                    if (obj.bConnected == true)
                                    {
                                        AlarmOutContextMenu.Show(m_CtrlXScreen, m_sMainValue.Location);
                                    }
                                }
                            }
                        }
                        else if (ContextObjUID != Guid.Empty && ObjType == MAP_OBJECT_TYPE.MAP_OBJECT_SENSOR)
                        {
                            if (bSetupMode == true)
                            {
                                CameraContextMenu.Items[0].Enabled = false;
                                CameraContextMenu.Show(m_CtrlXScreen, m_sMainValue.Location);
                            }
                        }
                        else if (ObjType == MAP_OBJECT_TYPE.MAP_OBJECT_LINK)
                        {
                            if (bSetupMode == true)
                            {
                                CameraContextMenu.Items[0].Enabled = false;
                                CameraContextMenu.Show(m_CtrlXScreen, m_sMainValue.Location);
                            }
                        }
                        else
                        {
                            // For cameras and PTZ, the host first receives LANNORIA_CMD_REMOVE_AIT
                            // for the mouse-down selection. Instant player, Items[3], exists only
                            // in the four-item non-setup menu; it is enabled for a camera with an
                            // event when the user has playback rights.
                            if ((ContextObjUID != Guid.Empty) &&
                                ((ObjType == MAP_OBJECT_TYPE.MAP_OBJECT_CAM) || (ObjType == MAP_OBJECT_TYPE.MAP_OBJECT_PTZ)))
                            {
                                MapOrder Order = new MapOrder();

                                Order.Uuid = m_nNowSelObjUID;
                                Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_REMOVE_AIT;
                                DeleXMapOder(ref Order);

                                XMapObjects rObject = m_plMapPlane.Get_ObjectFromUID(ContextObjUID);
                                if (rObject != null)
                                {
                                    if ((CameraContextMenu.Items.Count > 3) && (rObject.m_bAlarmEvent == true))
                                    {
                                        USER_CAP nCap = USER_CAP.USER_CAP_NONE;
                                        if (DeleGetUserCap != null)
                                        {
                                            nCap = DeleGetUserCap(ContextObjUID);
                                        }
                                        if ((nCap & USER_CAP.USER_CAP_PLAYBACK) > 0)
                                        {
                                            CameraContextMenu.Items[3].Enabled = true;
                                        }
                                        else
                                        {
                                            CameraContextMenu.Items[3].Enabled = false;
                                        }
                                    }
                                    else if (CameraContextMenu.Items.Count > 3)
                                    {
                                        CameraContextMenu.Items[3].Enabled = false;
                                    }
                                }

                                CameraContextMenu.Show(m_CtrlXScreen, m_sMainValue.Location);
                            }
                            else if ((bSetupMode == true) && (ContextObjUID == Guid.Empty) && (ObjType == MAP_OBJECT_TYPE.MAP_OBJECT_USER_DEF))
                            {
                                CustomContextMenu.Show(m_CtrlXScreen, m_sMainValue.Location);
                            }
                        }
                    }

                    m_plMapPlane.IndicatorUnSelecting();
            
                    m_plMapPlane.Selecte_Obj_Index = -1;
				}
				catch (Exception ex)
				{
                    MessageBox.Show("[EXCEPTION] LannoRia.XMapControls_MouseUp : " + ex.StackTrace.ToString() + " \nLocate: " + ex.StackTrace.ToString());
				}
            }
        }
        /// <summary>
        /// Handles a wheel step posted as WHEEL, on the UI thread. If the pointer is over the
        /// layout buttons they scroll; otherwise the map zooms by half the delta, so a notch of 120
        /// zooms by 60. Each early return releases the lock it took.
        /// </summary>
        public void XMapControls_MouseWheel()
        {
            if (m_bNowLoadRender) return;

            if (m_CtrlXScreen.InvokeRequired)
            {
                del_XMapMouseEvents d = new del_XMapMouseEvents(XMapControls_MouseWheel);
                m_CtrlXScreen.Invoke(d, new object[] { });
            }
            else
            {
                try
                {
                    // TryEnter fails at once when another handler holds the lock, and the wheel
                    // step is then dropped.
                    if (!Monitor.TryEnter(m_objMapLock)) return;

                    if (m_plMapPlane == null)
                    {
                        Monitor.Exit(m_objMapLock);
                        return;
                    }
                    if (bLayoutGroup && m_plMapPlane.m_LayoutBtnScroll != null && m_plMapPlane.m_LayoutBtnScroll.bMaouseOver == true)
                    {
                        m_plMapPlane.m_LayoutBtnScroll.Evt_MouseWheel(m_sMainValue);
                        Monitor.Exit(m_objMapLock);
                        return;
                    }
                    m_plMapPlane.ZoomMap(m_sMainValue.Delta / 2);

                    Monitor.Exit(m_objMapLock);
                }
                catch (Exception e)
                {
                    Monitor.Exit(m_objMapLock);
                    MessageBox.Show("[EXCEPTION] LannoRia.XMapControls_MouseWheel : " + e.StackTrace.ToString() + " \nLocate: " + e.StackTrace.ToString());
                }
            }
        }
        /// <summary>
        /// Applies a pointer move posted as MOVE, on the UI thread, under m_objMapLock. In order:
        /// wall-line picking and wall drawing in wall setup; layout buttons, which can consume the
        /// move; panorama PTZ hover checks; on-screen controls, where a selected control stops
        /// here; then 3D position, object and indicator picking. Left and right drags follow.
        /// </summary>
        public void XMapControls_MouseMove()
        {
            if (m_bNowLoadRender) return;

            if (m_CtrlXScreen.InvokeRequired)
            {
                del_XMapMouseEvents d = new del_XMapMouseEvents(XMapControls_MouseMove);
                m_CtrlXScreen.Invoke(d, new object[] { });
            }
            else
            {
				try
				{
                    if (!Monitor.TryEnter(m_objMapLock)) return;

                    if ((m_plMapPlane == null) || (m_XMapControls == null))
                    {
                        Monitor.Exit(m_objMapLock);
                        return;
                    }

                    // Check Wall Line Selection
                    if (m_plMapPlane.bWallSetupMode)
                    {
                        m_plMapPlane.Picking_WallLine(m_sMainValue.X, m_sMainValue.Y, true, false);
                        short nCtrl = Win32API.GetKeyState((int)Keys.ShiftKey);
                        if (nCtrl <= -127)
                        {
                            // Shift chooses the other mode of Set3DWallPos through its last
                            // argument.
                            m_plMapPlane.Set3DWallPos(m_sMainValue.X, m_sMainValue.Y, true, true);
                        }
                        else
                        {
                            m_plMapPlane.Set3DWallPos(m_sMainValue.X, m_sMainValue.Y, true, false);
                        }
                    }

                    
                    if (bLayoutGroup)
                    {
                        if (m_plMapPlane.m_LayoutBtnScroll != null)
                        {
                            if (m_plMapPlane.m_LayoutBtnScroll.Evt_MouseMove(m_sMainValue))
                            {
                                Monitor.Exit(m_objMapLock);
                                return;
                            }
                        }
                    }

                    // if current map layout is panoramic type and not LayoutSetup Mode, 
                    // then Check PTZ Area Modification possible, or not.
                    if ((!bSetupMode) && (nMapType == MAP_TYPE.PANORAMA_MAP))
                    {
                        // PTZ hover checks run only while the left button is not held.
                        if (m_sMainValue.Buttons != MouseButtons.Left)
                        {
                            m_plMapPlane.CheckPTZAreaModifyArea(m_sMainValue.X, m_sMainValue.Y);
                        }
                    }

                    m_XMapControls.MouseMoveEvent(m_sMainValue);
                    
                    if (m_XMapControls.bCtrlSelected)
                    {
                        Monitor.Exit(m_objMapLock);
                        return;
                    }
                    m_plMapPlane.Set3DPosVector(m_sMainValue.X, m_sMainValue.Y);
					m_plMapPlane.ObjectPicking(m_sMainValue.X, m_sMainValue.Y);
					m_plMapPlane.IndicatorPicking(m_sMainValue.X, m_sMainValue.Y);

                    if (bSetupMode) 
                    {
                        if (m_plMapPlane.Selecte_Obj_Index >= 0 &&
                            m_plMapPlane.Selecte_Obj_Index < m_plMapPlane.m_ObjectsList.Count)
                        {
                            // Over a video tile the selected icon's indicator is hidden. Off a
                            // tile it is shown again unless GPS setup is active.
                            if (m_sMainValue.bIsOnTile)
                            {
                                m_plMapPlane.m_ObjectsList[m_plMapPlane.Selecte_Obj_Index].IndicatorRender = false;
                            }
                            else if (m_plMapPlane.bGpsSetupMode == false)
                            {
                                m_plMapPlane.m_ObjectsList[m_plMapPlane.Selecte_Obj_Index].IndicatorRender = true;
                            }
                        }
                    }

				    //MOUSE DOWN(LEFT_BTN) AND DRAG EVENT
					if (m_sMainValue.Buttons == MouseButtons.Left)
					{
                        // A left-button drag in setup mode moves or rotates the selected icon or
                        // GPS marker. Without a selection it pans the camera unless a tile
                        // selection blocks dragging.
                        if (bSetupMode)
                        {
                            if (m_plMapPlane.Selecte_Obj_Index >= 0)
                            {
                                DxVector3 NowPos = GetClickedPosition(m_sMainValue.X, m_sMainValue.Y);
                                m_bIsChanged = true;
                                
                                // In GPS setup the selection index addresses the GPS object list
                                // instead of the icon list.
                                if (m_plMapPlane.bGpsSetupMode)
                                {
                                    m_plMapPlane.m_lstGPSObjList[m_plMapPlane.Selecte_Obj_Index].SetPosition(NowPos.X, NowPos.Z);
                                }
                                else
                                {
                                    // Dragging an indicator turns the icon toward the pointer.
                                    // With the icon's scaled position at (0, 0) and the pointer at
                                    // (1, 1), dz and dx are 1 and the distance is √2. acos(1/√2)
                                    // is about 0.785 rad and stays positive since dx > 0; at (-1,
                                    // 1) it becomes -0.785. A pointer exactly on the position
                                    // gives 0/0, which is NaN.
                                    if (m_plMapPlane.m_ObjectsList[m_plMapPlane.Selecte_Obj_Index].IndicatorSelected)
                                    {
                                        float IndX = m_plMapPlane.m_ObjectsList[m_plMapPlane.Selecte_Obj_Index].Position_X * m_plMapPlane.m_ObjectsList[m_plMapPlane.Selecte_Obj_Index].WidthRatio;
                                        float IndY = m_plMapPlane.m_ObjectsList[m_plMapPlane.Selecte_Obj_Index].Position_Y * m_plMapPlane.m_ObjectsList[m_plMapPlane.Selecte_Obj_Index].HeightRatio;
                                        float NowX = NowPos.X;
                                        float NowZ = NowPos.Z;
                                        float fDz = NowZ - IndY;
                                        float fDx = NowX - IndX;
                                        float fDist = Math.Abs((float)Math.Sqrt(Math.Pow(fDz, 2) + Math.Pow(fDx, 2)));
                                        float fAngle = (float)Math.Acos(fDz / fDist);
                                        if (fDx < 0) fAngle *= -1;
                                        m_plMapPlane.m_ObjectsList[m_plMapPlane.Selecte_Obj_Index].SetAngle(fAngle);
                                        m_plMapPlane.m_ObjectsList[m_plMapPlane.Selecte_Obj_Index].SetIndicatorPos(m_sMainValue.X, m_sMainValue.Y);
                                    }
                                    else m_plMapPlane.m_ObjectsList[m_plMapPlane.Selecte_Obj_Index].SetPosition(NowPos.X, NowPos.Z);
                                }
                                NowPos.Dispose();
                            }
                            else if (m_bTileSelected == false)
                            {
                                m_bIsChanged = true;
                                m_XCamera.Camera_move_byMouse(m_sMainValue.X, m_sMainValue.Y);
                            }
                        }
                        else if (m_bTileSelected == false )
                        {
                            short nCtrl = Win32API.GetKeyState((int)Keys.ShiftKey);
                            if (nCtrl <= -127)
                            {
                                m_plMapPlane.Set_MultiSelectNowPosition(m_sMainValue.X, m_sMainValue.Y);
                            }
                            else if (m_nNowSelObjUID != Guid.Empty)
                            {
                                if ((m_nNowSelObjType == MAP_OBJECT_TYPE.MAP_OBJECT_CAM ||
                                     m_nNowSelObjType == MAP_OBJECT_TYPE.MAP_OBJECT_PTZ) &&
                                      m_plMapPlane.Is_ObjectConnected(m_nNowSelObjUID))
                                {
                                    if(m_plMapPlane.Is_MultiSelected(m_nNowSelObjUID))
                                    {
                                        List<Guid> selectList = m_plMapPlane.Get_MutiSelectedUID();
                                        if (selectList != null)
                                        {
                                            RequestObj Req = new RequestObj();
                                            Req.m_DestMan = m_rParams.nViewerType;

                                            for (int i = 0; i < selectList.Count; i++)
                                            {
                                                MediaReq Media = new MediaReq();
                                                Media.Uuid = selectList[i];
                                                Media.m_nStreamType = STREAM_TYPE.STREAM_PRIMARY;
                                                Req.m_lstData.Add(Media);
                                            }

                                            DoDragDrop(Req);
                                        }
                                    }
                                    else
                                    {
                                        MediaReq Media = new MediaReq();
                                        Media.Uuid = m_nNowSelObjUID;
                                        Media.m_nStreamType = STREAM_TYPE.STREAM_PRIMARY;

                                        RequestObj Req = new RequestObj();
                                        Req.m_DestMan = m_rParams.nViewerType;
                                        Req.m_lstData.Add(Media);

                                        DoDragDrop(Req);
                                    }
                                }
                            }
                            else
                            {  
                                //maybe a pano-ptz rect move.
                                if (!bSetupMode && (nMapType == MAP_TYPE.PANORAMA_MAP))
                                {
                                    if (m_plMapPlane.bPTZRectSize_Enable ||
                                        m_plMapPlane.bPTZRectPos_Enable)
                                    {
                                        m_plMapPlane.SetPTZAreaSize(m_sMainValue.X, m_sMainValue.Y);
                                        m_plMapPlane.SetPTZAreaPosition(m_sMainValue.X, m_sMainValue.Y);
                                    }
                                    else
                                    {
                                        m_bIsChanged = true;
                                        m_XCamera.Camera_move_byMouse(m_sMainValue.X, m_sMainValue.Y);
                                    }
                                }
                                else
                                {
                                    m_bIsChanged = true;
                                    m_XCamera.Camera_move_byMouse(m_sMainValue.X, m_sMainValue.Y);
                                }
                            }
                        }
                    }

                    //MOUSE RIGHT_BTN EVENT
					else if (m_sMainValue.Buttons == MouseButtons.Right && !m_plMapPlane.bWallSetupMode && nMapType != MAP_TYPE.PANORAMA_MAP)
					{
					    // A right-button drag rotates the view, except in wall setup and on
					    // panorama maps.
					    m_XCamera.Camera_rotate_byMouse(m_sMainValue.X, m_sMainValue.Y);
					}

					Monitor.Exit(m_objMapLock);
				}
				catch (Exception e)
				{
                    Monitor.Exit(m_objMapLock);
                    MessageBox.Show("[EXCEPTION] LannoRia.XMapControls_MouseMove : " + e.StackTrace.ToString() + " \nLocate: " + e.StackTrace.ToString());
				}
            }
        }
        /// <summary>
        /// Handles a press posted as DOWN, on the UI thread. On-screen controls come first: a
        /// change marks the map changed, and a selected control ends the handling. Layout buttons
        /// come next. Otherwise the tile selection flag is cleared and the object under the pointer
        /// becomes the selection. In GPS setup the host receives that GPS object or an empty
        /// selection; elsewhere the indicator is selected.
        /// </summary>
        public void XMapControls_MouseDown()
        {
            if (m_bNowLoadRender) return;

            if (m_CtrlXScreen.InvokeRequired)
            {
                del_XMapMouseEvents d = new del_XMapMouseEvents(XMapControls_MouseDown);
                m_CtrlXScreen.Invoke(d, new object[] { });
            }
            else
            {
                try
                {
                    if (!Monitor.TryEnter(m_objMapLock)) return;

                    if (m_plMapPlane == null)
                    {
                        Monitor.Exit(m_objMapLock);
                        return;
                    }
                    if (m_XMapControls == null)
                    {
                        Monitor.Exit(m_objMapLock);
                        return;
                    }

                    if (m_XMapControls.MouseDownEvent(m_sMainValue))
                    {
                        m_bIsChanged = true;
                    }
					if (m_XMapControls.bCtrlSelected)
					{
						Monitor.Exit(m_objMapLock);
						return;
					}

                    if (bLayoutGroup)
                    {
                        if (m_plMapPlane.m_LayoutBtnScroll != null)
                        {
                            if (m_plMapPlane.m_LayoutBtnScroll.Evt_MouseDown(m_sMainValue))
                            {
                                Monitor.Exit(m_objMapLock);
                                return;
                            }
                        }
                    }
                    
                    m_bTileSelected = false;

                    if (this.m_plMapPlane.bGpsSetupMode)
                    {
                        this.m_nNowSelObjUID = this.m_plMapPlane.Set_PickedObjectUID(m_sMainValue.X, m_sMainValue.Y);
                        this.m_nNowSelObjType = m_plMapPlane.Get_ObjectTypeFromUID(this.m_nNowSelObjUID);
                        if (this.m_nNowSelObjUID != Guid.Empty)
                        {
                            MapOrder Order = new MapOrder();
                            Order.Uuid = m_nNowSelObjUID;
                            // The GPS index is the uid's last byte minus one, as in RequestMapSet.
                            Order.m_objData = m_plMapPlane.m_lstGPSObjList[((int)m_nNowSelObjUID.ToByteArray().GetValue(15)) - 1];
                            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_GPS_LOCATION;
                            DeleXMapOder(ref Order);
                        }
                        else
                        {
                            MapOrder Order = new MapOrder();
                            Order.Uuid = m_nNowSelObjUID;
                            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_GPS_LOCATION;
                            DeleXMapOder(ref Order);
                        }                        
                    }
                    else
                    {
                        this.m_nNowSelObjUID = this.m_plMapPlane.Set_PickedObjectUID(m_sMainValue.X, m_sMainValue.Y);
                        this.m_nNowSelObjType = m_plMapPlane.Get_ObjectTypeFromUID(this.m_nNowSelObjUID);
                        m_plMapPlane.IndicatorSelecting();
                    }

                    Monitor.Exit(m_objMapLock);
				}
				catch (Exception e)
				{
                    Monitor.Exit(m_objMapLock);
                    MessageBox.Show("[EXCEPTION] LannoRia.XMapControls_MouseDown : " + e.StackTrace.ToString() + " \nLocate: " + e.StackTrace.ToString());
				}
			}
        }
        /// <summary>
        /// Builds a live request with one primary-stream MediaReq for the current selection. With
        /// no selection, only the command is set.
        /// </summary>
        private void Make_RequestObj(ref RequestObj reqobj)
        {
            if (this.m_nNowSelObjUID != Guid.Empty)
            {
                MediaReq Media = new MediaReq();
                Media.Uuid = this.m_nNowSelObjUID;
                Media.m_nStreamType = STREAM_TYPE.STREAM_PRIMARY;
                reqobj.m_lstData.Add(Media);
            }
            reqobj.m_nCommand = REQ_TYPE.TYPE_LIVE;
        }
        /// <summary>
        /// Edits walls on a posted click. A right click sets a wall point, with Shift choosing the
        /// other variant, and a left click picks a wall line.
        /// </summary>
        public void XMapControls_MouseClick()
        {
            if (m_plMapPlane == null || DeleXMapOder == null) return;

            if (m_sMainValue.Buttons == MouseButtons.Right)
            {
                short nCtrl = Win32API.GetKeyState((int)Keys.ShiftKey);
				if (nCtrl <= -127)
				{
                    m_plMapPlane.Set3DWallPos(m_sMainValue.X, m_sMainValue.Y, false, true);
				}
				else
				{
                    m_plMapPlane.Set3DWallPos(m_sMainValue.X, m_sMainValue.Y, false, false);
				}
            }
            else if (m_sMainValue.Buttons == MouseButtons.Left)
            {
                m_plMapPlane.Picking_WallLine(m_sMainValue.X, m_sMainValue.Y, false, true);
            }

        }
        /// <summary>
        /// Handles a double-click posted as DBCLK, re-run on the UI thread through Invoke. It is
        /// ignored while loading, in GPS setup, or without a plane or host callback. A camera or
        /// PTZ with an active event opens that event outside the XMAP viewer. Otherwise a mini map
        /// sends a Log that holds only the uid, and a normal map asks the host to show the primary
        /// stream.
        /// </summary>
        public void XMapControls_MouseDoubleClick()
        {
            try
            {
                if (m_bNowLoadRender) return;
                if (m_plMapPlane == null || DeleXMapOder == null)
                {
                    return;
                }
                if (m_plMapPlane.bGpsSetupMode)
                {
                    return;
                }

                if (m_CtrlXScreen.InvokeRequired)
                {
                	del_XMapMouseEvents d = new del_XMapMouseEvents(XMapControls_MouseDoubleClick);
                	m_CtrlXScreen.Invoke(d, new object[] { });
                	return;
                }

                MapLayout RMapInfo = new MapLayout();
                Log Evt = null;
                Guid MapObj = m_plMapPlane.Get_PickedObjectUID(ref RMapInfo, m_sMainValue.X, m_sMainValue.Y);
                if (MapObj != Guid.Empty)
                {
                    if (RMapInfo.m_MapObjectType == MAP_OBJECT_TYPE.MAP_OBJECT_CAM || RMapInfo.m_MapObjectType == MAP_OBJECT_TYPE.MAP_OBJECT_PTZ)
                    {
                        if (m_rParams.nViewerType != MAN_TYPE.XMAP && m_plMapPlane.IsObjectEventOccured(MapObj, ref Evt))
                        {
                            MapOrder Order = new MapOrder();

                            Order.Uuid = MapObj;
                            Order.m_objData = Evt;
                            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_OBJ_EVENT_DOUBLECLICK;
                            DeleXMapOder(ref Order);
                            return;
                        }
                        if (m_nMapType == MAP_TYPE.MINI_MAP)
                        {
                            Log objLog = new Log();
                            objLog.Uuid = MapObj;
                            MapOrder Order = new MapOrder();
                            Order.Uuid = MapObj;
                            Order.m_objData = objLog;
                            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_OBJ_EVENT_DOUBLECLICK;
                            DeleXMapOder(ref Order);
                            return;
                        }
                        else
                        {
                            MediaReq Media = new MediaReq();
                            Media.Uuid = MapObj;
                            Media.m_nStreamType = STREAM_TYPE.STREAM_PRIMARY;

                            MapOrder Order = new MapOrder();
                            Order.m_objData = Media;
                            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_MAP_DOUBLECLICK;
                            DeleXMapOder(ref Order);
                        }
                        
                    }
                    else
                    {
                        // A sensor with an active event opens it; this order carries no uid.
                        if (RMapInfo.m_MapObjectType == MAP_OBJECT_TYPE.MAP_OBJECT_SENSOR)
                        {
                            if (m_rParams.nViewerType != MAN_TYPE.XMAP && m_plMapPlane.IsObjectEventOccured(MapObj, ref Evt))
                            {
                                MapOrder Order = new MapOrder();
                                Order.m_objData = Evt;
                                Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_OBJ_EVENT_DOUBLECLICK;
                                DeleXMapOder(ref Order);
                            }
                        }
                    }
                }
                else
                {
                    // A double-click on empty panorama space sends the clicked point to the host
                    // for PTZ control.
                    if (MapObj == Guid.Empty && this.m_nMapType == MAP_TYPE.PANORAMA_MAP)
                    {
                        Point ClickPoint = m_plMapPlane.GetPTZAreaPosByDLBClick(m_sMainValue.X, m_sMainValue.Y);
                        MapOrder Order = new MapOrder();
                        Order.m_objData = ClickPoint;
                        Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_MAP_PTZ_CONTROL;

                        DeleXMapOder(ref Order);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("[EXCEPTION] LannoRia.XMapControls_MouseDoubleClick: " + e.Message + " \n Locate: " + e.StackTrace);
            }
        }
        /// <summary>
        /// Posts DEL_OBJ with the current selection. Render deletes the icon, or the selected wall
        /// line in wall setup. It is dropped while loading, when the lock is busy, or when another
        /// action is pending.
        /// </summary>
        public void XMapDeleteKeyDown()
        {
            if (m_bNowLoadRender) return;

            try
            {
                if (!Monitor.TryEnter(m_objMapLock)) return;
                
                if (m_plMapPlane != null)
                {
                    if (m_nMainEvtType == MAIN_EVENT_TYPE.NONE)
                    {
                        m_nMainEvtType = MAIN_EVENT_TYPE.DEL_OBJ;
                        m_sMainValue.UID = m_nNowSelObjUID;
                    }
                }
                
                Monitor.Exit(m_objMapLock);
			}
			catch (Exception e)
			{
				Monitor.Exit(m_objMapLock);
                MessageBox.Show("[EXCEPTION] LannoRia.XMapKeyDown: " + e.Message + " \n Locate: " + e.StackTrace);
			}
        }
        #endregion

        #region <<*** Event Methods ***>>
        /// <summary>
        /// Asks the host to switch to a layout linked to the evented channel. It is skipped in
        /// setup mode, when event-map linking is off, during a load or save, before any load has
        /// finished, or within 5000 ticks of the last load; an event 3000 ticks after loading is
        /// ignored.
        /// </summary>
        private void SetLinkedMapLayoutByEvent(Guid uid)
        {
            if (!Monitor.TryEnter(m_objMapLock)) return;

            if (bSetupMode || !base.bEventMapLink || bNowLoad_Saving || m_lTickLoadEnd == 0 || (long)Win32API.GetTickCount() - m_lTickLoadEnd < 5000)
            {
                Monitor.Exit(m_objMapLock);
                return;
            }

            MapOrder Order = new MapOrder();
            Order.m_LinkedUuid = uid;
            Order.Uuid = LayoutUID;
            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_REQUEST_LINK_MAPLAYOUT;
            DeleXMapOder(ref Order);

            Monitor.Exit(m_objMapLock);
        }

        /// <summary>
        /// Sends LANNORIA_CMD_CONFIRM_MAPLINK with the channel uid and this layout's uid. It is
        /// skipped in setup mode, during a load or save, or when the lock is busy.
        /// </summary>
        private void ReqEventToMapLink(Guid EventUid)
        {
            if (!Monitor.TryEnter(m_objMapLock)) return;

            if (bSetupMode || bNowLoad_Saving)
            {
                Monitor.Exit(m_objMapLock);
                return;
            }
            MapOrder Order = new MapOrder();
            Order.m_LinkedUuid = EventUid;
            Order.Uuid = LayoutUID;
            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_CONFIRM_MAPLINK;
            DeleXMapOder(ref Order);

            Monitor.Exit(m_objMapLock);
        }

        /// <summary>
        /// For each layout this map links to, fetches the layout's configuration from the host. If
        /// none of its entries still has an event in m_dicEventID, the link icon's alarm and the
        /// layout button's event are cleared. It is skipped in setup mode, during a load or save,
        /// or when the lock is busy.
        /// </summary>
        private void ConfirmEventToAllLink()
        {
            if (!Monitor.TryEnter(m_objMapLock)) return;

            if (bSetupMode || bNowLoad_Saving)
            {
                Monitor.Exit(m_objMapLock);
                return;
            }

            if (m_plMapPlane != null)
            {
                List<Guid> lstUID = m_plMapPlane.GetLinks_UID();
                if (lstUID != null)
                {
                    if (lstUID.Count > 0)
                    {
                        foreach (Guid uid in lstUID)
                        {
                            BaseConfig Base = GetConfigObject(uid);
                            if (Base != null && Base.GetType() == typeof(Channels.Layout))
                            {
                                if (IsEventedMap((Channels.Layout)Base) == false)
                                {
                                    m_plMapPlane.ResetObject_AlarmEvent(uid);
                                    if (m_plMapPlane.m_LayoutBtnScroll != null)
                                    {
                                        m_plMapPlane.m_LayoutBtnScroll.ResetEventToBtn(uid);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            Monitor.Exit(m_objMapLock);
        }
        /// <summary>
        /// Returns true when any entry of any map in the layout has a uid in m_dicEventID. A layout
        /// without maps gives false.
        /// </summary>
        private bool IsEventedMap(Channels.Layout MapLayout)
        {
            bool Result = false;

            if (MapLayout.m_lstMap != null)
            {
                foreach (Channels.Layout.Map MapInfo in MapLayout.m_lstMap)
                {
                    foreach (Channels.Layout.Map.MapEntry Entry in MapInfo.m_lstEntry)
                    {
                        if (m_dicEventID.ContainsKey(Entry.m_nEntryGUID))
                        {
                            Result = true;
                            break;
                        }
                    }
                }
            }
            return Result;
        }
        /// <summary>
        /// Flags every link icon that points at the evented layout; flags are not cleared here.
        /// </summary>
        public void SetEventToMapLink(Guid EvtLayoutUID)
        {
            if (m_plMapPlane != null)
            {
                for (int Object_cnt = 0; Object_cnt < m_plMapPlane.m_ObjectsList.Count; Object_cnt++)
                {
                    if (m_plMapPlane.m_ObjectsList[Object_cnt].m_ObjectKind == MAP_OBJECT_TYPE.MAP_OBJECT_LINK)
                    {
                        if (m_plMapPlane.m_ObjectsList[Object_cnt].LinkedUID == EvtLayoutUID)
                        {
                            m_plMapPlane.m_ObjectsList[Object_cnt].m_bAlarmEvent = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Works like SetEventToMapLink, but only for map-group links whose linked uid matches the
        /// group id.
        /// </summary>
        public void SetEventToMapGroupLink(Guid EvtLayoutPID)
        {
            if (m_plMapPlane != null)
            {
                for (int Object_cnt = 0; Object_cnt < m_plMapPlane.m_ObjectsList.Count; Object_cnt++)
                {
                    if (m_plMapPlane.m_ObjectsList[Object_cnt].m_ObjectKind == MAP_OBJECT_TYPE.MAP_OBJECT_LINK &&
                        m_plMapPlane.m_ObjectsList[Object_cnt].m_ObjectSubKind == MAP_OBJECT_SUBTYPE.MAP_LINK_MAPGROUP)
                    {
                        if (m_plMapPlane.m_ObjectsList[Object_cnt].LinkedUID == EvtLayoutPID)
                        {
                            m_plMapPlane.m_ObjectsList[Object_cnt].m_bAlarmEvent = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reapplies each stored event Log to the icon with the same uid. Icons without an entry
        /// are left as they are.
        /// </summary>
        public void SetEventToObjects()
        {
            for (int iter = 0; iter < m_plMapPlane.m_ObjectsList.Count; iter++)
            {
                if (m_dicEventID.ContainsKey(m_plMapPlane.m_ObjectsList[iter].uid))
                {
                    Log rLog = null;
                    m_dicEventID.TryGetValue(m_plMapPlane.m_ObjectsList[iter].uid, out rLog);
                    m_plMapPlane.Object_AlarmEvent(m_plMapPlane.m_ObjectsList[iter].uid, rLog);
                }
            }
        }
        /// <summary>
        /// Marks the layout button of the evented layout when a layout-button scroller exists.
        /// </summary>
        public void SetEventToLayoutBtn(Guid EvtLayoutUID)
        {
            if (m_plMapPlane != null)
            {
                if (m_plMapPlane.m_LayoutBtnScroll != null)
                {
                    m_plMapPlane.m_LayoutBtnScroll.SetEventToBtn(EvtLayoutUID);
                }
            }
        }
        /// <summary>
        /// Mirrors a relay's output state on its icon; needs a plane.
        /// </summary>
        private void ResAlarmOut(Guid uid, bool bOutputOn)
        {
            m_plMapPlane.Set_OutputCtrl(uid, bOutputOn);
        }
        /// <summary>
        /// Outside setup mode, records the event's Log for its channel, replacing any older one,
        /// and marks the channel's icon. Events whose first data item is not a Log are ignored.
        /// </summary>
        private void AlarmEvent(EventObj Evtobj)
        {
            if (bSetupMode) return;

            Guid nChannelUID = Evtobj.m_Uuid;
            Log EvtObj = null;
            if ((Evtobj.m_lstData.Count > 0) && Evtobj.m_lstData[0].GetType() == typeof(CommonLib.Control.Log ))
            {
                EvtObj = (CommonLib.Control.Log)Evtobj.m_lstData[0];
                if (!m_dicEventID.ContainsKey(nChannelUID))
                {
                    m_dicEventID.Add(nChannelUID, EvtObj);
                }
                else
                {
                    m_dicEventID.Remove(nChannelUID);
                    m_dicEventID.Add(nChannelUID, EvtObj);
                }
                m_plMapPlane.Object_AlarmEvent(nChannelUID, EvtObj);
            }
        }
        /// <summary>
        /// Clears every stored event, every icon alarm and every layout-button event.
        /// </summary>
        public override void ResetMapEventStatus()
        {
            if (m_plMapPlane != null)
            {
                if (m_dicEventID != null)
                {
                    m_dicEventID.Clear();
                }
                m_plMapPlane.ResetObject_AlarmEvent();
                if (m_plMapPlane.m_LayoutBtnScroll != null)
                {
                    m_plMapPlane.m_LayoutBtnScroll.ResetEventAllToBtn();
                }
            }
        }
        /// <summary>
        /// Clears one channel's stored event and icon alarm. A uid without an entry still has its
        /// icon reset.
        /// </summary>
        public void ResetMapEventStatus(Guid uid)
        {
            if (m_plMapPlane != null)
            {
                if (m_dicEventID.ContainsKey(uid))
                {
                    m_dicEventID.Remove(uid);
                }
                m_plMapPlane.ResetObject_AlarmEvent(uid);
            }
        }
        /// <summary>
        /// Removes icons whose parent id is not in the site table. The index steps back after each
        /// removal so the shifted item is checked.
        /// </summary>
        private void UpdateDeviceAssign(Channels.SiteTable siteTable)
        {
            for (int iter = 0; iter < m_plMapPlane.m_ObjectsList.Count; iter++)
            {
                bool bParentFound = false;
                for (int iter2 = 0; iter2 < siteTable.List.Count; iter2++)
                {
                    if (m_plMapPlane.m_ObjectsList[iter].pid == siteTable.List[iter2].m_Uuid)
                    {
                        bParentFound = true;
                        break;
                    }
                }
                if (!bParentFound)
                {
                    m_plMapPlane.m_ObjectsList.RemoveAt(iter);
                    iter--;
                }
            }
        }
        #region <<*** Event Update Methods ***>>
        /// <summary>
        /// Applies connect, disconnect and configuration events item by item. A user-group
        /// configuration enables only the icons assigned in that group's site table and then
        /// returns, so later items in the same event are not processed. A layout configuration
        /// renames link icons and layout buttons. Camera, Sensor and Relay items refresh connection
        /// state and icon subtype under any of these commands.
        /// </summary>
        private void UpdateDeviceState(EventObj EvtObj)
        {
            for (int Evtobj_cnt = 0; Evtobj_cnt < EvtObj.m_lstData.Count; Evtobj_cnt++)
            {
                if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_CHANNEL_CONNECT)
                {
                    m_plMapPlane.ConnetObjectStatus((CommonLib.BaseUnit)EvtObj.m_lstData[Evtobj_cnt]);
                }
                else if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_CHANNEL_DISCONNECT)
                {
                    m_plMapPlane.DisconnetObjectStatus((CommonLib.BaseUnit)EvtObj.m_lstData[Evtobj_cnt]);
                }
                else if (EvtObj.m_nCommand == EVENT_TYPE.EVENT_CHANNEL_CFG)
                {
                    if (EvtObj.m_lstData[Evtobj_cnt].GetType() == typeof(CommonLib.Channels.UserGroup))
                    {
                        CommonLib.Channels.UserGroup UserGrop = (CommonLib.Channels.UserGroup)EvtObj.m_lstData[Evtobj_cnt];

                        SiteTable UserAssignment = m_DataCenter.GetSiteTable(UserGrop.Uuid);

                        lock (m_plMapPlane.m_ObjectsList)
                        {
                            for (int MapEntry_cnt = 0; MapEntry_cnt < m_plMapPlane.m_ObjectsList.Count; MapEntry_cnt++)
                            {
                                // Links and user-defined icons have no device and are skipped.
                                if (m_plMapPlane.m_ObjectsList[MapEntry_cnt].m_ObjectKind != MAP_OBJECT_TYPE.MAP_OBJECT_LINK &&
                                    m_plMapPlane.m_ObjectsList[MapEntry_cnt].m_ObjectKind != MAP_OBJECT_TYPE.MAP_OBJECT_USER_DEF)
                                {
                                    Guid tuid = m_plMapPlane.m_ObjectsList[MapEntry_cnt].uid;
                                    //UserGrop Assign
                                    if ( GetIsAssigendFromUID(UserAssignment, tuid) != true)
                                    {
                                        m_plMapPlane.m_ObjectsList[MapEntry_cnt].bEnable = false;
                                    }
                                    else if (m_plMapPlane.m_ObjectsList[MapEntry_cnt].bEnable != true)
                                    {
                                        m_plMapPlane.m_ObjectsList[MapEntry_cnt].bEnable = true;
                                    }
                                }
                            }
                        }
                        return;
                    }
                    else if (EvtObj.m_lstData[Evtobj_cnt].GetType() == typeof(Channels.Layout))
                    {
                        lock (m_plMapPlane.m_ObjectsList)
                        {
                            for (int Object_cnt = 0; Object_cnt < m_plMapPlane.m_ObjectsList.Count; Object_cnt++)
                            {
                                if (m_plMapPlane.m_ObjectsList[Object_cnt].m_ObjectKind == MAP_OBJECT_TYPE.MAP_OBJECT_LINK)
                                {
                                    if (m_plMapPlane.m_ObjectsList[Object_cnt].LinkedUID == ((Channels.Layout)EvtObj.m_lstData[Evtobj_cnt]).Uuid)
                                    {
                                        ((CommonLib.Channels.Layout)m_plMapPlane.m_ObjectsList[Object_cnt].ObjectUnit).Name =
                                            ((Channels.Layout)EvtObj.m_lstData[Evtobj_cnt]).Name;

                                        m_plMapPlane.m_ObjectsList[Object_cnt].ObjectName = ((Channels.Layout)EvtObj.m_lstData[Evtobj_cnt]).Name;
                                    }
                                }
                            }
                        }
                        if (bLayoutGroup)
                        {
                            if (m_plMapPlane.m_LayoutBtnScroll != null)
                            {
                                m_plMapPlane.m_LayoutBtnScroll.Req_Upd_LayoutBtn((Channels.Layout)EvtObj.m_lstData[Evtobj_cnt]);
                            }
                        }
                    }
                }
                if (EvtObj.m_lstData[Evtobj_cnt] is CommonLib.Channels.Camera)
                {
                    CommonLib.Channels.Camera newCam = EvtObj.m_lstData[Evtobj_cnt] as CommonLib.Channels.Camera;
                    lock (m_plMapPlane.m_ObjectsList)
                    {
                        for (int Object_cnt = 0; Object_cnt < m_plMapPlane.m_ObjectsList.Count; Object_cnt++)
                        {
                            XMapObjects rObject = m_plMapPlane.m_ObjectsList[Object_cnt];
                            if (rObject.uid == newCam.Uuid)
                            {
                                if (rObject.bConnected != (((newCam.Status & STATUS_CHANNEL.CHANNEL_STATUS_CONNECTED) == STATUS_CHANNEL.CHANNEL_STATUS_CONNECTED) ? true : false))
                                {
                                    rObject.bConnected = ((newCam.Status & STATUS_CHANNEL.CHANNEL_STATUS_CONNECTED) == STATUS_CHANNEL.CHANNEL_STATUS_CONNECTED) ? true : false;
                                }

                                // The old capability comes from the icon and its ball subtypes,
                                // the new one from the channel and its IP camera subtypes. Old
                                // false with new true sends a start, old true with new false sends
                                // a stop, and no change sends nothing.
                                bool bOldAbsPtz = (((long)rObject.m_UnitCap & (long)FLAGS_CAPABILITIES.CAP_SUB_STREAM) == (long)FLAGS_CAPABILITIES.CAP_SUB_STREAM) &&
                                                  (rObject.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.MAP_CAM_FIXED_BALL ||
                                                   rObject.m_ObjectSubKind == MAP_OBJECT_SUBTYPE.MAP_CAM_PTZ_BALL) &&
                                                  ((rObject.m_PtzCap & PTZ_CAP.PTZ_COORD_ABS) == PTZ_CAP.PTZ_COORD_ABS);

                                bool bNewAbsPtz = (((long)newCam.Capability & (long)FLAGS_CAPABILITIES.CAP_SUB_STREAM) == (long)FLAGS_CAPABILITIES.CAP_SUB_STREAM) &&
                                                  (newCam.ChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.CHANNEL_SUB_TYPE_IPCAM ||
                                                   newCam.ChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.CHANNEL_SUB_TYPE_IPCAM_PT) &&
                                                  ((newCam.m_nPtzCap & PTZ_CAP.PTZ_COORD_ABS) == PTZ_CAP.PTZ_COORD_ABS);

                                if (bOldAbsPtz)
                                {
                                    if (!bNewAbsPtz)
                                    {
                                        Req_ABS_PTZ_Pos(rObject.uid, false);
                                    }
                                }
                                else if (bNewAbsPtz)
                                {
                                    Req_ABS_PTZ_Pos(rObject.uid, true);
                                }

                                MAP_OBJECT_SUBTYPE nWantSubType = this.m_plMapPlane.GetMapObjectSubType(newCam);

                                if (rObject.m_ObjectSubKind != nWantSubType)
                                {
                                    rObject.m_ObjectSubKind = nWantSubType;
                                }
                            }
                        }
                    }
                }                
                else if(EvtObj.m_lstData[Evtobj_cnt].GetType() == typeof(CommonLib.Channels.Sensor)) 
                {
                    CommonLib.Channels.Sensor newSens = EvtObj.m_lstData[Evtobj_cnt] as CommonLib.Channels.Sensor;
                    lock (m_plMapPlane.m_ObjectsList)
                    {
                        for (int Object_cnt = 0; Object_cnt < m_plMapPlane.m_ObjectsList.Count; Object_cnt++)
                        {
                            XMapObjects rObject = m_plMapPlane.m_ObjectsList[Object_cnt];
                            if (rObject.uid == newSens.Uuid)
                            {
                                if (rObject.bConnected != (((newSens.Status & STATUS_CHANNEL.CHANNEL_STATUS_CONNECTED) == STATUS_CHANNEL.CHANNEL_STATUS_CONNECTED) ? true : false))
                                {
                                    rObject.bConnected = ((newSens.Status & STATUS_CHANNEL.CHANNEL_STATUS_CONNECTED) == STATUS_CHANNEL.CHANNEL_STATUS_CONNECTED) ? true : false;
                                }
                                MAP_OBJECT_SUBTYPE nWantSubType = this.m_plMapPlane.GetMapObjectSubType(newSens);
                                if (rObject.m_ObjectSubKind != nWantSubType) 
                                {
                                    rObject.m_ObjectSubKind = nWantSubType;
                                }
                            }
                        }
                    }
                }
                else if (EvtObj.m_lstData[Evtobj_cnt].GetType() == typeof(CommonLib.Channels.Relay))
                {
                    CommonLib.Channels.Relay newSens = EvtObj.m_lstData[Evtobj_cnt] as CommonLib.Channels.Relay;
                    lock (m_plMapPlane.m_ObjectsList)
                    {
                        for (int Object_cnt = 0; Object_cnt < m_plMapPlane.m_ObjectsList.Count; Object_cnt++)
                        {
                            XMapObjects rObject = m_plMapPlane.m_ObjectsList[Object_cnt];
                            if (rObject.uid == newSens.Uuid)
                            {
                                if (rObject.bConnected != (((newSens.Status & STATUS_CHANNEL.CHANNEL_STATUS_CONNECTED) == STATUS_CHANNEL.CHANNEL_STATUS_CONNECTED) ? true : false))
                                {
                                    rObject.bConnected = ((newSens.Status & STATUS_CHANNEL.CHANNEL_STATUS_CONNECTED) == STATUS_CHANNEL.CHANNEL_STATUS_CONNECTED) ? true : false;
                                }
                                MAP_OBJECT_SUBTYPE nWantSubType = this.m_plMapPlane.GetMapObjectSubType(newSens);
                                if (rObject.m_ObjectSubKind != nWantSubType)
                                {
                                    rObject.m_ObjectSubKind = nWantSubType;
                                }
                                // RELAY_STATUS_CONTROL set means the output is on.
                                if (((long)newSens.Status & (long)STATUS_RELAY.RELAY_STATUS_CONTROL) == (long)STATUS_RELAY.RELAY_STATUS_CONTROL)
                                {
                                    ResAlarmOut(newSens.Uuid, true);
                                }
                                else if (((long)newSens.Status & (long)STATUS_RELAY.RELAY_STATUS_CONTROL) != (long)STATUS_RELAY.RELAY_STATUS_CONTROL)
                                {
                                    ResAlarmOut(newSens.Uuid, false);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #endregion
        #endregion
        /// <summary>
        /// Searches the site table linearly for the uid.
        /// </summary>
        private bool GetIsAssigendFromUID(SiteTable assignTable, Guid UID)
        {
            for (int i = 0; i < assignTable.List.Count; i++)
			{
                if (UID == assignTable.List[i].m_Uuid)
                {
                    return true;
                }
			}

            return false;
        }

        #region <<*** Request Methods ***>>
        /// <summary>
        /// Load Map Image File Request
        /// </summary>
        /// <param name="LayoutInfo">Map Layout Info</param>
        private void RequestMapImage(CommonLib.Channels.Layout LayoutInfo)
        {
            // Deletes the local layout and icon files that are about to be replaced, then asks the
            // host for the map-path files. The reply comes back through OnResponse to
            // Res_GetImage.
            if (LayoutInfo.m_lstMap.Count > 0)
            {
                if (LayoutInfo.m_lstMap[0].m_strMapImagePath != "")
                {
                    m_plMapPlane.Delete_LayoutFiles();
                }
                if (LayoutInfo.m_lstMap[0].m_strIconCabPath != "")
                {
                    m_plMapPlane.Delete_IconFiles();
                }
            }

            RequestObj Req = new RequestObj();
            Req.m_lstData.Add(LayoutInfo);
            Req.m_nCommand = REQ_TYPE.TYPE_SEARCH;
            Req.m_nSubCommand = SUB_REQ_TYPE.SUB_MAPPATH;
            Req.m_nParam = 2;
            this.OnRequest(Req);
        }

        /// <summary>
        /// Asks the host to switch the right-clicked relay's output on with status 1. The icon
        /// changes only when the reply arrives in OnResponse.
        /// </summary>
        private void AlarmOutON_Strip_Click(object sender, EventArgs e)
        {
            RequestObj Req = new RequestObj();
            AlarmOutCtrl AlarmOut = new AlarmOutCtrl();
            AlarmOut.Uuid = this.ContextObjUID;
            AlarmOut.m_nStatus = 1;

            Req.m_nCommand = REQ_TYPE.TYPE_DEVICE_CONFIG;
            Req.m_lstData.Add(AlarmOut);
            Req.m_nParam = 2;
            this.OnRequest(Req);
        }

        /// <summary>
        /// Asks the host to switch the right-clicked relay's output off with status 0; the icon
        /// follows the reply.
        /// </summary>
        private void AlarmOutOFF_Strip_Click(object sender, EventArgs e)
        {
            RequestObj Req = new RequestObj();
            AlarmOutCtrl AlarmOut = new AlarmOutCtrl();
            AlarmOut.Uuid = this.ContextObjUID;
            AlarmOut.m_nStatus = 0;

            Req.m_nCommand = REQ_TYPE.TYPE_DEVICE_CONFIG;
            Req.m_lstData.Add(AlarmOut);
            Req.m_nParam = 2;
            this.OnRequest(Req);
        }

        /// <summary>
        /// Sends the right-clicked object's uid to the host with the find command.
        /// </summary>
        private void FindTile_Strip_Click(object sender, EventArgs e)
        {
            MapOrder Order = new MapOrder();
            Order.Uuid = ContextObjUID;
            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_CONTEXTMENU_FIND;
            DeleXMapOder(ref Order);
        }
        /// <summary>
        /// Sends the right-clicked object's uid to the host with the delete-tile command.
        /// </summary>
        private void DeleteTile_Strip_Click(object sender, EventArgs e)
        {
            MapOrder Order = new MapOrder();
            Order.Uuid = ContextObjUID;
            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_CONTEXTMENU_DELETE_TILE;
            DeleXMapOder(ref Order);
        }
        /// <summary>
        /// Uses the mouse-down selection, not ContextObjUID, and posts DEL_OBJ for Render. It is
        /// dropped if another action is pending.
        /// </summary>
        private void DeleteIcon_Strip_Click(object sender, EventArgs e)
        {
            if (m_plMapPlane != null)
            {
                if (m_nMainEvtType == MAIN_EVENT_TYPE.NONE)
                {
                    m_nMainEvtType = MAIN_EVENT_TYPE.DEL_OBJ;
                    m_sMainValue.UID = m_nNowSelObjUID;
                }
            }
        }
        /// <summary>
        /// Sends the right-clicked object's uid to the host with the properties command.
        /// </summary>
        private void Propertie_Strip_Click(object sender, EventArgs e)
        {
            MapOrder Order = new MapOrder();
            Order.Uuid = ContextObjUID;
            Order.MapTile_Cmd = LANNORIA_CMD.LANNORIA_CMD_CONTEXTMENU_PROPERTIES;
            DeleXMapOder(ref Order);
        }
        #endregion

        /// <summary>
        /// Writes the 2D position of the icon with the given uid, shifted by half the given size:
        /// (100, 40) with size 20x10 becomes (110, 45). With no match cameraPos is left unchanged;
        /// with several matches, the last one wins.
        /// </summary>
        public void GetCamera2DPosition(Guid cameraUID, ref Point cameraPos, Size size)
        {
            for(int i=0; i<m_plMapPlane.m_ObjectsList.Count; i++)
            {
                if(m_plMapPlane.m_ObjectsList[i].uid == cameraUID)
                {
                    cameraPos = this.m_plMapPlane.m_ObjectsList[i].GetObject2DPos();
                    cameraPos.X += size.Width / 2;
                    cameraPos.Y += size.Height / 2;
                }
            }   
        }
        /// <summary>
        /// Rebuilds device-bound resources after the device is replaced. It disposes loading
        /// frames, meshes, textures, the sprite and the controls, switches to the new device and
        /// restores the camera. It then recreates controls, loading images, meshes and textures,
        /// restores the plane and recomputes icon scale. It does nothing before CreateMap, and
        /// errors are only logged.
        /// </summary>
        public void RestoreMap(DxDevice ReDevice)
        {
            if (!m_bMapCreated) return;
            try
            {
                m_sMainValue.X = 0;
                m_sMainValue.Y = 0;
                m_sMainValue.Clicks = 0;
                m_sMainValue.Delta = 0;
                m_sMainValue.Buttons = MouseButtons.None;
                m_sMainValue.Location = new Point(0, 0);

                if (MapLoadTex != null)
                {
                    for (int i = 0; i < MapLoadTex.Length; i++)
                    {
                        MapLoadTex[i].Dispose();
                    }
                }

                if (MeshList != null)
                {
                    for (int i = 0; i < MeshList.Count; i++)
                    {
                        MeshList[i].Dispose();
                    }
                    
                    // The lists are set to null so Init_Objects creates new ones instead of
                    // appending to disposed entries.
                    if (MeshList.Count > 0) MeshList.Clear();
                    MeshList = null;
                }

                for (int i = 0; i < m_lstTexObj.Count; i++)
                {
                    m_lstTexObj[i].Dispose();
                }
                if (m_lstTexObj.Count > 0) m_lstTexObj.Clear();
                m_lstTexObj = null;

                if (MapLoadSprite != null) MapLoadSprite.Dispose();

                if (this.m_XMapControls != null)
                {
                    this.m_XMapControls.Dispose();
                }

                this.m_rDxDevice = ReDevice;
                m_XCamera.RestoreCamera(ref this.m_rDxDevice);
                this.m_XMapControls = new XMapControls(this);

                Load_MapLoadImg();
                Init_Objects();

                m_plMapPlane.RestoreMapPlane(ref this.m_rDxDevice);
                SetIconRatio();

            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(1, this, "[EXCEPTION] LannoRia.RestoreMap() - Message: " + e.Message);
                LogManager.OutputDebugString(1, this, "[EXCEPTION] LannoRia.RestoreMap() - StackTrace : " + e.StackTrace);
            }
        }
    }
}
