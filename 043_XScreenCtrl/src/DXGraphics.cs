/*
 * Holds one screen's Direct3D device, taken from a shared device pool, together with its
 * DirectSound device and every resource built on that device: sprite, line, font, common textures
 * and three off-screen render targets for tiles, map and minimap. The constructor checks device
 * capabilities, then GetDirect3D takes a pooled handle and builds the resources in a fixed order.
 * Each frame, DrawScene renders the tiles, and in full-screen or map modes the map and minimap,
 * into their targets and composites them onto the back buffer. Present then copies the back buffer
 * to the window, either as a whole, as a scaled panorama sub-rectangle or tile by tile. When the
 * device is lost, CheckCooperativeLevel retries at most once a second through RestoreDirect3D,
 * which rebuilds the device on the same handle and pushes the new objects into TileCenter. Device
 * and texture work is serialized across all screens by the static m_sDxDeviceLock, and m_DxState
 * carries the hold/resume handshake with the render loop.
 */
using System;
using System.Windows.Forms;
using DxLibDirect3D;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.IO;
using CommonLib;
using XTile;
using LannoRia;
using JCP = LogLib;



namespace XScreenCtrl
{
    internal class DXGraphics : IDisposable
    {
        private const int SPI_GETSCREENSAVERRUNNING = 0x72;

        private const int WIDTH_RATIO = 4;
        private const int HEIGHT_RATIO = 3;

        /// <summary>
        /// Public projection distance. SetupMatrices resets it to 0 on the map and minimap passes
        /// and leaves it unchanged on the orthographic tile pass.
        /// </summary>
        public float Projection_dist = 0;

        /// <summary>
        /// Owning screen control. It supplies the window handle and client size for reset and
        /// present, the screen params, the viewer type, and flags such as bRenderMiniMap and
        /// bMergeEvent.
        /// </summary>
        private XScreen m_rXScreen;
        /// <summary>
        /// Backing field of bDeviceLost. InitDirect3D sets it when device creation or resource
        /// building throws, CheckCooperativeLevel clears it after a successful restore, and
        /// HoldDisplay skips its wait while it is set.
        /// </summary>
        private bool m_bDeviceLost;

        private XTile.XParams m_rParams;
        /// <summary>
        /// Tile collection that this class renders and supplies with device objects, textures,
        /// event colours and the sound device.
        /// </summary>
        private TileCenter m_rTileCenter;
        /// <summary>
        /// Written only through the nScreenMode setter. DrawScene and Present read it to decide
        /// whether the map and minimap passes run and whether 60 fps calls return at once.
        /// </summary>
        private SCREEN_MODE m_nScreenMode;

        /// <summary>
        /// Sprite, line and font are created from the current device pointer in GetDirect3D or
        /// InitDirect3D. They are handed to the tiles on restore and must be rebuilt whenever the
        /// device is.
        /// </summary>
        private DxSprite m_DxSprite;
        private DxLine m_DxLine;
        private DxFont m_DxFont;

        /// <summary>
        /// Shared 16-bit depth buffer. Each off-screen pass binds it in place of the device's own
        /// depth surface and restores the saved one afterwards.
        /// </summary>
        private DxSurface m_surDepthStencil;

        /// <summary>
        /// Full-screen tile target: a texture sized to the device width and height, a wrapper for
        /// its top surface that can be bound as a render target, and a sprite that blits the
        /// texture onto the back buffer.
        /// </summary>
        private DxTexture m_texTileRenderTarget;
        private DxSurface m_surTileRenderTarget;
        private DxSprite m_sptTileRenderTarget;

        /// <summary>
        /// Map target, sized to m_RectMapTile. ResetMapRenderTargetResorce recreates the texture
        /// and surface when the map tile's size changes, and the sprite is kept.
        /// </summary>
        private DxTexture m_telannoRiaRenderTarget;
        private DxSurface m_surMapTileRenderTarget;
        private DxSprite m_sptMapTileRenderTarget;

        /// <summary>
        /// Minimap target, sized to m_RectMiniMapTile. It is recreated on size change in the same
        /// way as the map target.
        /// </summary>
        private DxTexture m_texMiniMapTileRenderTarget;
        private DxSurface m_surMiniMapTileRenderTarget;
        private DxSprite m_sptMiniMapTileRenderTarget;

        /// <summary>
        /// Format used for the 1x1 colour textures. GetDeviceFormat replaces it after InitDirect3D
        /// creates a device.
        /// </summary>
        private DxLibDirect3D.Format m_PixFormat = Format.X8R8G8B8;

        /// <summary>
        /// Common textures indexed by COMMON_TEXTURE_INDEX. InitCommTexture fills them,
        /// SetCommTextureColor recolours the 1x1 entries in place, and lstTexture exposes this same
        /// array object.
        /// </summary>
        private DxTexture[] m_lstCommTexture = new DxTexture[42];
        /// <summary>
        /// Map info overlay texture. It exists only when INI_VALUE.DISPLAY_MAP_INFO is set and
        /// always has the same size as the map target.
        /// </summary>
        private DxTexture m_texMapInfo;
        /// <summary>
        /// Per-tile texture arrays. This class only disposes and nulls their entries and passes
        /// them by ref to TileCenter.SetDirect3DOfTiles. The IVID array has 128 slots and is
        /// released together with the IV array.
        /// </summary>
        public DxTexture[] m_lstVideoTexture = new DxTexture[64];
        public DxTexture[] m_lstIVTexture = new DxTexture[64];
        public DxTexture[] m_lstIVIDTexture = new DxTexture[128];
        public DxTexture[] m_lstMetaTexture = new DxTexture[64];
        public DxTexture[] m_lstFigureTexture = new DxTexture[64];

        /// <summary>
        /// DirectSound device at Priority cooperative level, bound to the screen window handle.
        /// </summary>
        private DxSound.Device m_DsDevice;

        /// <summary>
        /// Adapter index from the constructor. CheckCooperativeLevel passes it on to
        /// RestoreDirect3D.
        /// </summary>
        private int m_nAdaptor;

        private bool m_bUseMap;

        private System.Drawing.Rectangle m_retMapInfo = new System.Drawing.Rectangle(0, 0, 0, 0);
        /// <summary>
        /// Bold 9-point default-face font that RenderMapInfo uses for the overlay text.
        /// </summary>
        private System.Drawing.Font fntMapInfo = new System.Drawing.Font(CommUtil.GetDefaultFont(), 9, FontStyle.Bold);

        private uint[] m_lstCpuUsage = new uint[7];
        /// <summary>
        /// Value passed to TileCenter.Render on each frame. DrawScene refreshes it from GetCpuUsage
        /// before every render.
        /// </summary>
        private uint m_nAvgCpuUsage;

        /// <summary>
        /// Hold/resume handshake state. HoldDisplay moves it to RENDER_HOLD_REQ and polls for
        /// another thread to set RENDER_LESS, and ResumeDisplay puts it back to RENDER_RUN.
        /// </summary>
        public DxGraphics_State m_DxState = DxGraphics_State.RENDER_RUN;

        /// <summary>
        /// Pooled handle that owns the DxDevice and the window it was created on. It is null while
        /// this screen holds no device, and the dxDevice property reads the device from it on every
        /// access.
        /// </summary>
        private DxDeviceHandle m_DxDeviceHandle = null;

        /// <summary>
        /// Starts at 1x1, so InitRenderTargetResource first builds a 1x1 map target. The first
        /// map-mode DrawScene sees the map tile's real size differ and reallocates the target.
        /// </summary>
        private System.Drawing.Rectangle m_RectMapTile = new System.Drawing.Rectangle(0, 0, 1, 1);                      // x : 0, y : 0, Width : 1, Height : 1
        /// <summary>
        /// Default minimap size until DrawScene copies the minimap tile's rectangle into it.
        /// </summary>
        private System.Drawing.Rectangle m_RectMiniMapTile = new System.Drawing.Rectangle(0, 0, 400, 300);             // x : 0, y : 0, Width : 400, Height : 300

        /// <summary>
        /// Saved view, projection and viewport. The tile pass of SetupMatrices snapshots the
        /// device's current state into them, the map pass reapplies the view matrix, and
        /// ResetupMatrices restores view and projection after the minimap pass.
        /// </summary>
        public DxMatrix m_DxDeviceMapViewMatix;
        public DxMatrix m_DxDeviceMapProjectionMatix;
        public DxViewport m_DxDeviceMapViewport;

        /// <summary>
        /// Event colours. InitCommTexture paints the matching 1x1 textures from them. After a
        /// caller changes one, setting m_bNeedUpdateEventColor makes the next DrawScene repaint the
        /// textures and pass the colours to TileCenter.
        /// </summary>
        public System.Drawing.Color m_color_CALDAVIOUser = System.Drawing.Color.Black;
        public System.Drawing.Color m_color_CALDAVIOSystem = System.Drawing.Color.Black;
        public System.Drawing.Color m_color_DeviceSystem = System.Drawing.Color.Black;
        public System.Drawing.Color m_color_CameraVideoLoss = System.Drawing.Color.FromArgb(208, 84, 198);
        public System.Drawing.Color m_color_CameraMotionDetect = System.Drawing.Color.FromArgb(0, 186, 255);
        public System.Drawing.Color m_color_CameraVideoAnalysis = System.Drawing.Color.FromArgb(121, 131, 223);
        public System.Drawing.Color m_color_CameraAudioDetect = System.Drawing.Color.FromArgb(56, 225, 255);
        public System.Drawing.Color m_color_DeviceSensor = System.Drawing.Color.FromArgb(245, 145, 69);
        public System.Drawing.Color m_color_Intrusion_Detect = System.Drawing.Color.FromArgb(255, 255, 255, 255);
        public System.Drawing.Color m_color_FogDetect = System.Drawing.Color.FromArgb(121, 131, 223);
        public System.Drawing.Color m_color_DeviceAlarmOut = System.Drawing.Color.Black;
        public System.Drawing.Color m_color_External = System.Drawing.Color.Black;
        public System.Drawing.Color m_color_VA_Dwell = System.Drawing.Color.White;
        public System.Drawing.Color m_color_VA_Occupy = System.Drawing.Color.White;

        /// <summary>
        /// Panorama rectangles used by Present to scale the source rectangle and passed to
        /// TileCenter.Render. A zero width or height in either disables the panorama scaling.
        /// </summary>
        public System.Drawing.Rectangle m_FullRect = new System.Drawing.Rectangle(0, 0, 0, 0);
        public System.Drawing.Rectangle m_DispRect = new System.Drawing.Rectangle(0, 0, 0, 0);

        /// <summary>
        /// This lock is static, so every screen's instance shares it. Device creation and texture
        /// release on any screen wait on it; the pool is asked outside it, so a screen waiting for a
        /// free device does not stop the others. C# lock is reentrant, so RestoreDirect3D can call
        /// InitDirect3D while holding it.
        /// </summary>
        public static object m_sDxDeviceLock = new object();
        /// <summary>
        /// Request flag consumed by UpdateEventColor on the next DrawScene.
        /// </summary>
        public bool m_bNeedUpdateEventColor = false;

        /// <summary>
        /// Set by GetScreenCapture. It is consumed by the next successful normal-rate Present and
        /// cleared by GetDeviceBackbufferImage.
        /// </summary>
        private bool m_bScreenCapture = false;
        /// <summary>
        /// Stays false when the constructor skipped initialisation because the capability check
        /// failed. CheckCooperativeLevel then runs initDxGraphics before restoring.
        /// </summary>
        private bool m_bDxInitSuccess = false;
        /// <summary>
        /// Tick of the last CheckCooperativeLevel attempt, which limits attempts to one per 1000
        /// ms.
        /// </summary>
        private long m_lCooperTick = 0;

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SystemParametersInfo(int uAction, int uParam, ref int lpvParam, int fuWinIni);

        /// <summary>
        /// Stores its references first, so the object is usable for later retries even when the
        /// capability check fails. In that case no device, sound device or matrices are created,
        /// and the methods that need a device see dxDevice as null.
        /// </summary>
        public DXGraphics(int nAdaptor, XScreen xScreen, TileCenter Center, bool bUseMap)
        {
            m_nAdaptor = nAdaptor;
            m_rXScreen = xScreen;
            m_rTileCenter = Center;
            m_bUseMap = bUseMap;

            // Parsed as (!CheckDeviceActivate()) == true, so construction stops early exactly when
            // the capability check fails.
            if (!CheckDeviceActivate() == true)
            {
                return;
            }

            initDxGraphics();
        }

        /// <summary>
        /// Order matters: the device and its textures come first, then sound, then the three matrix
        /// objects that SetupMatrices and ResetupMatrices dereference. The success flag tells
        /// CheckCooperativeLevel not to run this again.
        /// </summary>
        private void initDxGraphics()
        {
            GetDirect3D();
            InitDirectSound();

            m_DxDeviceMapViewMatix = new DxMatrix();
            m_DxDeviceMapProjectionMatix = new DxMatrix();
            m_DxDeviceMapViewport = new DxViewport();

            m_bDxInitSuccess = true;
        }

        /// <summary>
        /// Empty finalizer. Dispose calls GC.SuppressFinalize, so a disposed instance is not queued
        /// for finalization.
        /// </summary>
        ~DXGraphics()
        {
        }

        /// <summary>
        /// Releases textures before the device they were created on, then the device, sound and
        /// matrices. If any step throws, the exception is logged and the remaining steps are
        /// skipped.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ReleaseCommTexture();
                ReleaseVideoTexture();
                ReleaseIVTexture();
                ReleaseMetaTexture();
                ReleaseFigureTexture();
                // false returns the pooled handle to DxDevicePool instead of destroying its
                // device, so another screen can take it.
                ReleaseDirect3D(false);
                ReleaseDirectSound();

                if(m_DxDeviceMapViewMatix != null)
                {
                    m_DxDeviceMapViewMatix.Dispose();
                }
                m_DxDeviceMapViewMatix = null;

                if(m_DxDeviceMapViewport != null)
                {
                    m_DxDeviceMapViewport.Dispose();
                }
                m_DxDeviceMapViewport = null;

                if(m_DxDeviceMapProjectionMatix != null)
                {
                    m_DxDeviceMapProjectionMatix.Dispose();
                }
                m_DxDeviceMapProjectionMatix = null;

                GC.SuppressFinalize(this);
            }
            catch (System.Exception e)
            {
                LogLib.LogManager.OutputDebugString(
                    JCP.DEBUG_LOG_TYPE.EXCEPTION,
                    this,
                    "[EXCEPTION] DXGraphics.Dispose : " + e.Message + " \nLocate: " + e.StackTrace,
                    LogLib.SUB_LOG_TYPE.ERROR);
            }
        }

        /// <summary>
        /// Returns true only for a positive result from the capability probe. Zero and -1 to -3
        /// each get their own log line. Any other negative value gets only the general failure log.
        /// </summary>
        private bool CheckDeviceActivate()
        {
            int nHeartbeat = 0;
            CheckDeviceCap(ref nHeartbeat);

            if (nHeartbeat <= 0)
            {
                if (nHeartbeat == 0)
                {
                    LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.BASIC_LOG, this, "Direct3D: GetDeviceCap fail", LogLib.SUB_LOG_TYPE.WARNING);
                }
                else if (nHeartbeat == -1)
                {
                    LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.BASIC_LOG, this, "Direct3D: DeviceCap D3DDEVCAPS_DRAWPRIMTLVERTEX error", LogLib.SUB_LOG_TYPE.WARNING);
                }
                else if (nHeartbeat == -2)
                {
                    LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.BASIC_LOG, this, "Direct3D: DeviceCap D3DVTXPCAPS_TEXGEN error", LogLib.SUB_LOG_TYPE.WARNING);
                }
                else if (nHeartbeat == -3)
                {
                    LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.BASIC_LOG, this, "Direct3D: DeviceCap D3DVTXPCAPS_DIRECTIONALLIGHTS error", LogLib.SUB_LOG_TYPE.WARNING);
                }

                // Video wall screens skip the modal warning and only log, so a wall without a
                // suitable adapter does not block on a dialog.
                if (m_rXScreen.Params.nScreenType != SCREEN_TYPE.VIDEO_WALL)
                {
                    m_rXScreen.ShowMessage(MessageBoxIcon.Warning, MessageBoxButtons.OK,
                        Language.GetInstance().GetText("IDS_CMS_WARNING"),
                        Language.GetInstance().GetText("IDS_CMS_ERR_MSG_VIDEO"),
                        true, false,
                        string.Empty,
                        null);
                }
                LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.BASIC_LOG, this, "Direct3D: DeviceCap Fail", LogLib.SUB_LOG_TYPE.WARNING);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates and disposes a throwaway Direct3D9 object on each call. CheckCooperativeLevel
        /// calls this about once a second while retrying.
        /// </summary>
        private void CheckDeviceCap(ref int ret)
        {
            DxDirect3D9 d3d = new DxDirect3D9();
            ret = d3d.CheckDeviceCap();
            d3d.Dispose();
        }

        /// <summary>
        /// Takes a device handle from the pool and builds every device resource on it. Returns
        /// false when the pool gives no handle, when the handle has no device, when the sprite,
        /// line or font fails to initialise, or on any exception. Objects created before a failure
        /// stay in their fields until the next ReleaseDirect3D.
        /// </summary>
        public bool GetDirect3D()
        {
            try
            {
                // Returns any handle already held to the pool first, so repeated calls never hold
                // two handles.
                ReleaseDirect3D(false);

                DxDeviceHandle handle = DxDevicePool.GetDxDeviceHandle(m_rXScreen);
                lock (m_sDxDeviceLock)
                {
                    // The handle is published under the shared lock, so texture code running under
                    // the same lock sees either no handle or the new one, never a half-set state.
                    m_DxDeviceHandle = handle;

                    if (m_DxDeviceHandle == null)
                    {
                        return false;
                    }
                }

                // A handle whose device object is missing or has a zero native pointer falls
                // through to the final return false.
                if (dxDevice != null && dxDevice.PtrOutDevice != System.IntPtr.Zero)
                {
                    m_DxSprite = new DxSprite(dxDevice.PtrOutDevice);
                    m_DxLine = new DxLine(dxDevice.PtrOutDevice);
                    // 13-pixel DemiBold font in the default face from CommUtil, with width 0, one
                    // mip level and not italic.
                    m_DxFont = new DxFont(dxDevice.PtrOutDevice, 13, 0, FontWeight.DemiBold, 1, false, CharacterSet.Default, Precision.Default, FontQuality.Default, PitchAndFamily.Default, CommUtil.GetDefaultFont());

                    if ((m_DxSprite == null) || (m_DxSprite.PtrOutSprite == System.IntPtr.Zero) || (m_DxSprite.bInit != true))
                    {
                        return false;
                    }

                    if ((m_DxLine == null) || (m_DxLine.PtrOutLine == System.IntPtr.Zero) || (m_DxLine.bInit != true))
                    {
                        return false;
                    }

                    if ((m_DxFont == null) || (m_DxFont.PtrOutFont == System.IntPtr.Zero) || (m_DxFont.bInit != true))
                    {
                        return false;
                    }

                    // Lines are drawn 1 pixel wide unless a tile changes it.
                    m_DxLine.Width = 1f;

                    // Called directly with the device as sender to set the initial render states;
                    // it is not wired to any event here.
                    OnResetDevice(dxDevice, null);
                    // Common textures need the device and m_PixFormat. The video, IV, meta and
                    // figure steps only clear their arrays. Render targets are built last, once
                    // sprite creation has succeeded.
                    InitCommTexture();
                    InitVideoTexture();
                    InitIVTexture();
                    InitMetaTexture();
                    InitFigureTexture();
                    InitRenderTargetResource();

                    return true;
                }
            }
            catch (System.Exception e)
            {
                LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "[EXCEPTION] DXGraphics.GetDirect3D() " + e.Message + e.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the device on the handle this screen already holds: the old device is disposed
        /// but the handle is kept. The new device is created on the handle's window and switched to
        /// this screen, then sprite, line, font, textures and render targets are rebuilt as in
        /// GetDirect3D. A null handle ends in the SystemException catch below: everything is
        /// released, the device is marked lost and false is returned.
        /// </summary>
        public bool InitDirect3D(int nAdaptor)
        {
            ReleaseDirect3D(true);

            try
            {
                lock (m_sDxDeviceLock)
                {
                    // The device is created against the handle's own window. SwitchWindowHandle
                    // then retargets it to m_rXScreen, and a non-S_OK result aborts with false.
                    m_DxDeviceHandle.m_DxDevice = new DxDevice(this.m_DxDeviceHandle.m_hWindow.Handle);

                    if ((m_DxDeviceHandle.m_DxDevice == null) || (m_DxDeviceHandle.m_DxDevice.PtrOutDevice == System.IntPtr.Zero) || (m_DxDeviceHandle.m_DxDevice.bInit != true))
                    {
                        LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, LogLib.SUB_LOG_TYPE.ERROR, "[EXCEPTION] DXGraphics.InitDirect3D() Fail: Create Device");

                        return false;
                    }

                    ResultCode resultCode = m_DxDeviceHandle.SwitchWindowHandle(m_rXScreen);
                    if (resultCode != ResultCode.S_OK)
                    {
                        LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, LogLib.SUB_LOG_TYPE.ERROR, "[EXCEPTION] DXGraphics.InitDirect3D() Fail: Switch Device Window Handle");

                        return false;
                    }
                }
                // Chosen after the device exists because GetDeviceFormat queries it.
                // InitCommTexture then uses this format for the 1x1 colour textures.
                m_PixFormat = GetDeviceFormat();
            }
            catch (OutOfMemoryException e)
            {
                LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, LogLib.SUB_LOG_TYPE.ERROR, "[EXCEPTION] DXGraphics.InitDirect3D() OutOfMemoryException: " + e.Message + e.StackTrace);

                ReleaseDirect3D(true);
                m_bDeviceLost = true;

                return false;
            }
            catch (SystemException e)
            {
                LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, LogLib.SUB_LOG_TYPE.ERROR, string.Format("[EXCEPTION] DXGraphics.InitDirect3D() SystemException: {0}, {1}, {2}", DateTime.Now, e.Message, e.StackTrace));

                ReleaseDirect3D(true);
                m_bDeviceLost = true;

                return false;
            }

            // The device can be null again here when the handle lost it.
            if (dxDevice == null)
            {
                return false;
            }

            // Sprite, line or font failures return false without setting m_bDeviceLost. Only
            // exceptions thrown while building resources set the flag and release the device.
            try
            {
                m_DxSprite = new DxSprite(dxDevice.PtrOutDevice);
                m_DxLine = new DxLine(dxDevice.PtrOutDevice);
                m_DxFont = new DxFont(dxDevice.PtrOutDevice, 13, 0, FontWeight.DemiBold, 1, false, CharacterSet.Default, Precision.Default, FontQuality.Default, PitchAndFamily.Default, CommUtil.GetDefaultFont());

                if ((m_DxSprite == null) || (m_DxSprite.PtrOutSprite == System.IntPtr.Zero) || (m_DxSprite.bInit != true))
                {
                    LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, LogLib.SUB_LOG_TYPE.ERROR, "[EXCEPTION] DXGraphics.InitDirect3D() Fail: Create Sprite");
                    return false;
                }

                if ((m_DxLine == null) || (m_DxLine.PtrOutLine == System.IntPtr.Zero) || (m_DxLine.bInit != true))
                {
                    LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, LogLib.SUB_LOG_TYPE.ERROR, "[EXCEPTION] DXGraphics.InitDirect3D() Fail: Create Line");
                    return false;
                }

                if ((m_DxFont == null) || (m_DxFont.PtrOutFont == System.IntPtr.Zero) || (m_DxFont.bInit != true))
                {
                    LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, LogLib.SUB_LOG_TYPE.ERROR, "[EXCEPTION] DXGraphics.InitDirect3D() Fail: Create Font");
                    return false;
                }

                m_DxLine.Width = 1f;

                OnResetDevice(dxDevice, null);
                InitCommTexture();
                InitVideoTexture();
                InitIVTexture();
                InitMetaTexture();
                InitFigureTexture();

                InitRenderTargetResource();
            }
            catch (System.Exception e)
            {
                LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, LogLib.SUB_LOG_TYPE.ERROR, string.Format("[EXCEPTION] DXGraphics.InitDirect3D() InitCommTexture(): {0}, {1}, {2}", DateTime.Now, e.Message, e.StackTrace));

                ReleaseDirect3D(true);
                m_bDeviceLost = true;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds three A8R8G8B8 render-target textures in the default pool, each with a surface
        /// wrapper and a sprite, plus the shared depth surface and the optional map info texture.
        /// Default-pool resources are lost with the device, so they are always recreated through
        /// GetDirect3D or InitDirect3D, never kept across a rebuild.
        /// </summary>
        private void InitRenderTargetResource()
        {
            m_telannoRiaRenderTarget = new DxTexture(dxDevice.PtrOutDevice, m_RectMapTile.Width, m_RectMapTile.Height, 0, Usage.RenderTarget, DxLibDirect3D.Format.A8R8G8B8, Pool.Default);
            m_surMapTileRenderTarget = new DxSurface(dxDevice.PtrOutDevice);
            // GetSurface(0) wraps the texture's top level, so it can be bound with SetRenderTarget
            // while the texture itself is later drawn by the sprite.
            m_surMapTileRenderTarget.PtrOutTexture = m_telannoRiaRenderTarget.GetSurface(0);
            m_sptMapTileRenderTarget = new DxSprite(dxDevice.PtrOutDevice);

            m_texMiniMapTileRenderTarget = new DxTexture(dxDevice.PtrOutDevice, m_RectMiniMapTile.Width, m_RectMiniMapTile.Height, 0, Usage.RenderTarget, DxLibDirect3D.Format.A8R8G8B8, Pool.Default);
            m_surMiniMapTileRenderTarget = new DxSurface(dxDevice.PtrOutDevice);
            m_surMiniMapTileRenderTarget.PtrOutTexture = m_texMiniMapTileRenderTarget.GetSurface(0);
            m_sptMiniMapTileRenderTarget = new DxSprite(dxDevice.PtrOutDevice);

            // Sized from the device's stored width and height, which SetScreenSizeDevice can
            // change; the texture keeps the size it had when built.
            m_texTileRenderTarget = new DxTexture(dxDevice.PtrOutDevice, dxDevice.nWidth, dxDevice.nHeight, 0, Usage.RenderTarget, DxLibDirect3D.Format.A8R8G8B8, Pool.Default);
            m_surTileRenderTarget = new DxSurface(dxDevice.PtrOutDevice);
            m_surTileRenderTarget.PtrOutTexture = m_texTileRenderTarget.GetSurface(0);
            m_sptTileRenderTarget = new DxSprite(dxDevice.PtrOutDevice);

            m_surDepthStencil = new DxSurface(dxDevice.PtrOutDevice);
            // Format D16, no multisampling, quality 0, discard off. Its size is decided inside the
            // library call, not by any rectangle here.
            m_surDepthStencil.PtrOutTexture = dxDevice.CreateDepthStencilSurface(DxLibDirect3D.Format.D16, MultiSampleTypes.None, 0, false);

            if (INI_VALUE.DISPLAY_MAP_INFO)
            {
                // Managed pool, because RenderMapInfo locks and writes it from the CPU each map
                // frame.
                m_texMapInfo = new DxTexture(dxDevice.PtrOutDevice, m_RectMapTile.Width, m_RectMapTile.Height, 0, Usage.None, DxLibDirect3D.Format.A8R8G8B8, Pool.Managed);
            }
        }

        /// <summary>
        /// Called by DrawScene when the map tile's size no longer matches m_RectMapTile. The
        /// texture and its surface wrapper are disposed and rebuilt at the new size, and the map
        /// info texture is rebuilt too so both stay the same size. The sprite is reused.
        /// </summary>
        private void ResetMapRenderTargetResorce(int nWidth, int nHeight)
        {
            if (m_telannoRiaRenderTarget != null)
            {
                m_telannoRiaRenderTarget.Dispose();
            }
            m_telannoRiaRenderTarget = null;

            if (m_surMapTileRenderTarget != null)
            {
                m_surMapTileRenderTarget.Dispose();
            }
            m_surMapTileRenderTarget = null;

            m_telannoRiaRenderTarget = new DxTexture(dxDevice.PtrOutDevice, nWidth, nHeight, 0, Usage.RenderTarget, DxLibDirect3D.Format.A8R8G8B8, Pool.Default);
            m_surMapTileRenderTarget = new DxSurface(dxDevice.PtrOutDevice);
            m_surMapTileRenderTarget.PtrOutTexture = m_telannoRiaRenderTarget.GetSurface(0);

            if (m_texMapInfo != null)
            {
                m_texMapInfo.Dispose();
            }
            m_texMapInfo = null;

            if (INI_VALUE.DISPLAY_MAP_INFO)
            {
                m_texMapInfo = new DxTexture(dxDevice.PtrOutDevice, nWidth, nHeight, 0, Usage.None, DxLibDirect3D.Format.A8R8G8B8, Pool.Managed);
            }
        }

        /// <summary>
        /// Minimap counterpart of ResetMapRenderTargetResorce, without an info texture. DrawScene
        /// calls it when the minimap tile's size changes.
        /// </summary>
        private void ResetMiniMapRenderTargetResorce(int nWidth, int nHeight)
        {
            if (m_texMiniMapTileRenderTarget != null)
            {
                m_texMiniMapTileRenderTarget.Dispose();
            }
            m_texMiniMapTileRenderTarget = null;

            if (m_surMiniMapTileRenderTarget != null)
            {
                m_surMiniMapTileRenderTarget.Dispose();
            }
            m_surMiniMapTileRenderTarget = null;

            m_texMiniMapTileRenderTarget = new DxTexture(dxDevice.PtrOutDevice, nWidth, nHeight, 0, Usage.RenderTarget, DxLibDirect3D.Format.A8R8G8B8, Pool.Default);
            m_surMiniMapTileRenderTarget = new DxSurface(dxDevice.PtrOutDevice);
            m_surMiniMapTileRenderTarget.PtrOutTexture = m_texMiniMapTileRenderTarget.GetSurface(0);
        }

        /// <summary>
        /// Recreates the sound device on the screen window at Priority level. If the first attempt
        /// throws, it logs, disposes any partly created device and tries once more without a catch,
        /// so a second failure propagates to the caller.
        /// </summary>
        private void InitDirectSound()
        {
            ReleaseDirectSound();

            try
            {
                m_DsDevice = new DxSound.Device();
                m_DsDevice.SetCooperativeLevel(m_rXScreen.Handle, DxSound.CooperativeLevel.Priority);
            }
            catch (System.Exception e)
            {
                LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "[EXCEPTION] DXGraphics.InitDirectSound() : " + e.Message);

                if (m_DsDevice != null)
                {
                    m_DsDevice.Dispose();
                    m_DsDevice = null;
                }

                m_DsDevice = new DxSound.Device();
                m_DsDevice.SetCooperativeLevel(m_rXScreen.Handle, DxSound.CooperativeLevel.Priority);
            }
        }

        /// <summary>
        /// Disposes every object built on the device first, since they hold its native pointer.
        /// Then, under the shared lock, true disposes only the device inside the handle (used
        /// before InitDirect3D builds a new one on the same handle). false returns the handle to
        /// the pool and drops it, leaving dxDevice null.
        /// </summary>
        private void ReleaseDirect3D(bool bInitDevice)
        {
            if(m_DxFont != null)
            {
                m_DxFont.Dispose();
            }
            m_DxFont = null;

            if(m_DxLine != null)
            {
                m_DxLine.Dispose();
            }
            m_DxLine = null;

            if(m_DxSprite != null)
            {
                m_DxSprite.Dispose();
            }
            m_DxSprite = null;

            if(m_surDepthStencil != null)
            {
                m_surDepthStencil.Dispose();
            }
            m_surDepthStencil = null;

            if(m_telannoRiaRenderTarget != null)
            {
                m_telannoRiaRenderTarget.Dispose();
            }
            m_telannoRiaRenderTarget = null;

            if(m_surMapTileRenderTarget != null)
            {
                m_surMapTileRenderTarget.Dispose();
            }
            m_surMapTileRenderTarget = null;

            if(m_sptMapTileRenderTarget != null)
            {
                m_sptMapTileRenderTarget.Dispose();
            }
            m_sptMapTileRenderTarget = null;

            if(m_texMiniMapTileRenderTarget != null)
            {
                m_texMiniMapTileRenderTarget.Dispose();
            }
            m_texMiniMapTileRenderTarget = null;

            if(m_surMiniMapTileRenderTarget != null)
            {
                m_surMiniMapTileRenderTarget.Dispose();
            }
            m_surMiniMapTileRenderTarget = null;

            if(m_sptMiniMapTileRenderTarget != null)
            {
                m_sptMiniMapTileRenderTarget.Dispose();
            }
            m_sptMiniMapTileRenderTarget = null;

            if(m_texTileRenderTarget != null)
            {
                m_texTileRenderTarget.Dispose();
            }
            m_texTileRenderTarget = null;

            if(m_surTileRenderTarget != null)
            {
                m_surTileRenderTarget.Dispose();
            }
            m_surTileRenderTarget = null;

            if(m_sptTileRenderTarget != null)
            {
                m_sptTileRenderTarget.Dispose();
            }
            m_sptTileRenderTarget = null;

            if(m_texMapInfo != null)
            {
                m_texMapInfo.Dispose();
            }
            m_texMapInfo = null;

            // The handle and pool change under the shared lock so they never interleave with
            // device creation or texture release on another screen.
            lock(m_sDxDeviceLock)
            {
                if(bInitDevice)
                {
                    if(m_DxDeviceHandle != null)
                    {
                        m_DxDeviceHandle.DisposeDxDevice();
                    }
                }
                else
                {
                    if(m_DxDeviceHandle != null)
                    {
                        DxDevicePool.ReleaseDxDeviceHandle(m_DxDeviceHandle);
                        m_DxDeviceHandle = null;
                    }
                }
            }

            // A forced collection and a 100 ms pause run on every call, including the start of
            // GetDirect3D and InitDirect3D, so each of those takes at least 100 ms.
            GC.Collect();
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Only updates the width and height the device object reports. The orthographic projection
        /// and the tile composite read them on the next frame, but the tile render target keeps its
        /// size until the next rebuild. Without a handle, nothing happens.
        /// </summary>
        public void SetScreenSizeDevice(int ScreenWidth, int ScreenHeight)
        {
            if (m_DxDeviceHandle != null)
            {
                m_DxDeviceHandle.m_DxDevice.nWidth = ScreenWidth;
                m_DxDeviceHandle.m_DxDevice.nHeight = ScreenHeight;
            }
        }

        /// <summary>
        /// Runs the whole restore under the shared lock; the lock is reentrant, so InitDirect3D and
        /// the texture initialisers can take it again. After the device is rebuilt, the new objects
        /// are pushed to the tiles with TileCenter's restore status set, then the map and minimap
        /// tiles reload their resources on the new device. Returns DEVICE_NOT_AVAILABLE on an init
        /// failure or any exception.
        /// </summary>
        public DxLibDirect3D.ResultCode RestoreDirect3D(int nAdaptor)
        {
            lock (m_sDxDeviceLock)
            {
                try
                {
                    LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "========Device1 Restore Start=======");
                    if (InitDirect3D(nAdaptor) == false)
                    {
                        return ResultCode.DEVICE_NOT_AVAILABLE;
                    }
                    m_rTileCenter.SetRestoreStatus(true);
                    // The per-tile arrays go by ref so TileCenter can replace the array objects
                    // themselves. The common texture array goes by value and is shared as is.
                    m_rTileCenter.SetDirect3DOfTiles(dxDevice, m_DxSprite, m_DxLine, m_DxFont, this.m_lstCommTexture, ref m_lstVideoTexture, ref m_lstIVTexture, ref m_lstMetaTexture, ref m_lstFigureTexture, ref m_lstIVIDTexture);
                    m_rTileCenter.SetRestoreStatus(false);

                    MapTile mapTile = m_rTileCenter.GetMapTile();
                    // The map tile may be absent, so it is restored only when present. The minimap
                    // tile is checked the same way.
                    if (mapTile != null)
                    {
                        mapTile.RestoreMap(dxDevice);
                    }
                    if (m_rTileCenter.MiniMapTile != null)
                    {
                        m_rTileCenter.MiniMapTile.RestoreMap(dxDevice);
                    }

                    LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "========Device1 Restore Success=======");
                }
                catch (System.Exception e)
                {
                    LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "[EXCEPTION] DXGraphics.RestoreDirect3D() : " + e.Message);

                    return ResultCode.DEVICE_NOT_AVAILABLE;
                }

                return ResultCode.S_OK;
            }
        }

        /// <summary>
        /// Resets the existing device to the screen window's current size under the shared lock.
        /// Nothing is rebuilt here. Returns DEVICE_NOT_AVAILABLE when no device is held or when the
        /// reset throws.
        /// </summary>
        public DxLibDirect3D.ResultCode ResetDirect3D()
        {
            if (dxDevice == null)
            {
                return ResultCode.DEVICE_NOT_AVAILABLE;
            }

            try
            {
                LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "========Device1 Reset Start=======");
                lock (m_sDxDeviceLock)
                {
                    dxDevice.Reset(m_rXScreen.Handle, m_rXScreen.Width, m_rXScreen.Height);
                }
                LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "========Device1 Reset Success=======");
            }
            catch (System.Exception e)
            {
                LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "[EXCEPTION] DXGraphics.ResetDirect3D() : " + e.Message);
                return ResultCode.DEVICE_NOT_AVAILABLE;
            }

            return ResultCode.S_OK;
        }

        /// <summary>
        /// Rebuilds the sound device and hands it to TileCenter. Any exception from either step is
        /// logged here and does not reach the caller.
        /// </summary>
        public void RestoreDxSound()
        {
            LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "========Dxsound Restore Start=======");

            try
            {
                InitDirectSound();
                m_rTileCenter.RestoreDxSound(m_DsDevice);
            }
            catch (System.Exception e)
            {
                LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "[EXCEPTION] Dxsound Restore Fail : " + e.Message + " Locate : " + e.StackTrace);
            }

            LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "========Dxsound Restore Success=======");
        }

        private void ReleaseDirectSound()
        {
            if (m_DsDevice != null)
            {
                m_DsDevice.Dispose();
            }
            m_DsDevice = null;
        }

        /// <summary>
        /// Rebuilds every common texture under the shared lock and does nothing when no device is
        /// held. Colour entries are 1x1 textures in m_PixFormat painted through GDI+. Icon entries
        /// are embedded PNG resources re-encoded as BMP bytes and loaded by the DxTexture
        /// byte-array constructor. A logo file on disk can then replace the custom texture, and
        /// finally the event colours are passed to the tiles.
        /// </summary>
        public void InitCommTexture()
        {
            int pitch = 0;
            System.IntPtr ptr = System.IntPtr.Zero;

            lock (m_sDxDeviceLock)
            {
                // Old textures are disposed before their slots are overwritten, so a rebuild does
                // not leak the previous set.
                ReleaseCommTexture();
                if (dxDevice == null)
                {
                    return;
                }

                //Normal(Black)
                m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NORMAL] = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.None, m_PixFormat, Pool.Managed);
                // For a 1x1 texture, Discard locking returns a pointer to the single texel. The
                // GDI+ Bitmap below is built directly over that memory with stride nWidth*4 = 4
                // bytes, so Clear writes the colour straight into the texture. The stride only
                // matters within a row, so using nWidth*4 rather than pitch is harmless for one
                // row.
                ptr = m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NORMAL].LockRectangle(0, LockFlags.Discard, out pitch);
                // A zero pitch or null pointer means the lock failed. The texture then stays
                // allocated but unpainted, and no unlock is attempted.
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap BlackBitmap = new Bitmap(m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NORMAL].nWidth, m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NORMAL].nHeight, m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NORMAL].nWidth * 4, PixelFormat.Format32bppPArgb, ptr))
                    {
                        using (Graphics BlackGraphics = System.Drawing.Graphics.FromImage(BlackBitmap))
                        {
                            BlackGraphics.Clear(System.Drawing.Color.Black);
                        }
                    }
                    // Unlock comes after both using blocks have released the Bitmap and Graphics
                    // that point into the locked memory.
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NORMAL].UnlockRectangle(0);
                }

                //No Signal(White)
                m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NOSIGNAL] = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.None, m_PixFormat, Pool.Managed);
                ptr = m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NOSIGNAL].LockRectangle(0, LockFlags.Discard, out pitch);
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap WhiteBitmap = new Bitmap(m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NOSIGNAL].nWidth, m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NOSIGNAL].nHeight, m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NOSIGNAL].nWidth * 4, PixelFormat.Format32bppPArgb, ptr))
                    {
                        using (Graphics WhiteGraphics = System.Drawing.Graphics.FromImage(WhiteBitmap))
                        {
                            WhiteGraphics.Clear(System.Drawing.Color.White);
                        }
                    }
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NOSIGNAL].UnlockRectangle(0);
                }

                //No Signal Background(RGB:24, 24, 24)
                m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NOSIGNALBACK] = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.None, m_PixFormat, Pool.Managed);
                ptr = m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NOSIGNALBACK].LockRectangle(0, LockFlags.Discard, out pitch);
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap DarkGrayBitmap = new Bitmap(m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NOSIGNALBACK].nWidth, m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NOSIGNALBACK].nHeight, m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NOSIGNALBACK].nWidth * 4, PixelFormat.Format32bppPArgb, ptr))
                    {
                        using (Graphics DarkGrayGraphics = System.Drawing.Graphics.FromImage(DarkGrayBitmap))
                        {
                            // Dark grey (24, 24, 24) background for tiles without a signal.
                            DarkGrayGraphics.Clear(System.Drawing.Color.FromArgb(24, 24, 24));
                        }
                    }
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NOSIGNALBACK].UnlockRectangle(0);
                }

                //DEVICE_SENSOR_COLOR Background
                m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_DEVICE_SENSOR] = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.None, m_PixFormat, Pool.Managed);
                ptr = m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_DEVICE_SENSOR].LockRectangle(0, LockFlags.Discard, out pitch);
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap DefaultEventColorBitmap = new Bitmap(m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_DEVICE_SENSOR].nWidth,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_DEVICE_SENSOR].nHeight,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_DEVICE_SENSOR].nWidth * 4,
                                                                       PixelFormat.Format32bppPArgb,
                                                                       ptr))
                    {
                        using (Graphics DefaultEventColorGraphics = System.Drawing.Graphics.FromImage(DefaultEventColorBitmap))
                        {
                            // Event colour textures are painted from the public colour fields, so
                            // changing a field and setting m_bNeedUpdateEventColor repaints the
                            // same texture via SetCommTextureColor.
                            DefaultEventColorGraphics.Clear(m_color_DeviceSensor);
                        }
                    }
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_DEVICE_SENSOR].UnlockRectangle(0);
                }

                //CAMERA_MOTION_DETECT_COLOR Background
                m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_MOTION_DETECTION] = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.None, m_PixFormat, Pool.Managed);
                ptr = m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_MOTION_DETECTION].LockRectangle(0, LockFlags.Discard, out pitch);
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap DefaultEventColorBitmap = new Bitmap(m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_MOTION_DETECTION].nWidth,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_MOTION_DETECTION].nHeight,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_MOTION_DETECTION].nWidth * 4,
                                                                       PixelFormat.Format32bppPArgb,
                                                                       ptr))
                    {
                        using (Graphics DefaultEventColorGraphics = System.Drawing.Graphics.FromImage(DefaultEventColorBitmap))
                        {
                            DefaultEventColorGraphics.Clear(m_color_CameraMotionDetect);
                        }
                    }
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_MOTION_DETECTION].UnlockRectangle(0);
                }

                //CAMERA_VIDEOLOSS_COLOR Background
                m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_VIDEO_LOSS] = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.None, m_PixFormat, Pool.Managed);
                ptr = m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_VIDEO_LOSS].LockRectangle(0, LockFlags.Discard, out pitch);
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap DefaultEventColorBitmap = new Bitmap(m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_VIDEO_LOSS].nWidth,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_VIDEO_LOSS].nHeight,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_VIDEO_LOSS].nWidth * 4,
                                                                       PixelFormat.Format32bppPArgb,
                                                                       ptr))
                    {
                        using (Graphics DefaultEventColorGraphics = System.Drawing.Graphics.FromImage(DefaultEventColorBitmap))
                        {
                            DefaultEventColorGraphics.Clear(m_color_CameraVideoLoss);
                        }
                    }
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_VIDEO_LOSS].UnlockRectangle(0);
                }

                //CAMERA_VIDEO_ANALYSIS_COLOR Background
                m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_VIDEO_ANALYSIS] = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.None, m_PixFormat, Pool.Managed);
                ptr = m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_VIDEO_ANALYSIS].LockRectangle(0, LockFlags.Discard, out pitch);
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap DefaultEventColorBitmap = new Bitmap(m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_VIDEO_ANALYSIS].nWidth,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_VIDEO_ANALYSIS].nHeight,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_VIDEO_ANALYSIS].nWidth * 4,
                                                                       PixelFormat.Format32bppPArgb,
                                                                       ptr))
                    {
                        using (Graphics DefaultEventColorGraphics = System.Drawing.Graphics.FromImage(DefaultEventColorBitmap))
                        {
                            DefaultEventColorGraphics.Clear(m_color_CameraVideoAnalysis);
                        }
                    }
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_VIDEO_ANALYSIS].UnlockRectangle(0);
                }

                //CAMERA_AUDIO_DETECT_COLOR Background
                m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_AUDIO_DETECTION] = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.None, m_PixFormat, Pool.Managed);
                ptr = m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_AUDIO_DETECTION].LockRectangle(0, LockFlags.Discard, out pitch);
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap DefaultEventColorBitmap = new Bitmap(m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_AUDIO_DETECTION].nWidth,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_AUDIO_DETECTION].nHeight,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_AUDIO_DETECTION].nWidth * 4,
                                                                       PixelFormat.Format32bppPArgb,
                                                                       ptr))
                    {
                        using (Graphics DefaultEventColorGraphics = System.Drawing.Graphics.FromImage(DefaultEventColorBitmap))
                        {
                            DefaultEventColorGraphics.Clear(m_color_CameraAudioDetect);
                        }
                    }
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_AUDIO_DETECTION].UnlockRectangle(0);
                }

                // Each resource name below must match the embedded file's namespace-qualified name
                // exactly, or no stream is found for that icon.
                Assembly assembly = Assembly.GetExecutingAssembly();

                //Tile_Zoom_Up_Icon
                Stream IconStreamUp = assembly.GetManifestResourceStream("XScreenCtrl.image.leftframe_videoarea_zoom_arrow_up.png");
                // Same steps for every icon: decode the PNG, copy it into a new Bitmap, save that
                // as BMP into memory, and pass the bytes with the bitmap's width and height to
                // DxTexture. The using block closes only the resource stream.
                using (IconStreamUp)
                {
                    Bitmap IconBitmapUp = new Bitmap(System.Drawing.Image.FromStream(IconStreamUp));
                    MemoryStream tMemoryStream = new MemoryStream();
                    IconBitmapUp.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_UP] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, IconBitmapUp.Width, IconBitmapUp.Height, 0, Usage.None, Pool.Managed);
                }

                //Tile_Zoom_Down_Icon
                Stream IconStreamDown = assembly.GetManifestResourceStream("XScreenCtrl.image.leftframe_videoarea_zoom_arrow_down.png");
                using (IconStreamDown)
                {
                    Bitmap IconBitmapDown = new Bitmap(System.Drawing.Image.FromStream(IconStreamDown));
                    MemoryStream tMemoryStream = new MemoryStream();
                    IconBitmapDown.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_DOWN] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, IconBitmapDown.Width, IconBitmapDown.Height, 0, Usage.None, Pool.Managed);
                }

                //Tile_Zoom_Left_Icon
                Stream IconStreamUpLeft = assembly.GetManifestResourceStream("XScreenCtrl.image.leftframe_videoarea_zoom_arrow_left.png");
                using (IconStreamUpLeft)
                {
                    Bitmap IconBitmapUpLeft = new Bitmap(System.Drawing.Image.FromStream(IconStreamUpLeft));
                    MemoryStream tMemoryStream = new MemoryStream();
                    IconBitmapUpLeft.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_LEFT] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, IconBitmapUpLeft.Width, IconBitmapUpLeft.Height, 0, Usage.None, Pool.Managed);
                }

                //Tile_Zoom_Right_Icon
                Stream IconStreamUpRight = assembly.GetManifestResourceStream("XScreenCtrl.image.leftframe_videoarea_zoom_arrow_right.png");
                using (IconStreamUpRight)
                {
                    Bitmap IconBitmapUpRight = new Bitmap(System.Drawing.Image.FromStream(IconStreamUpRight));
                    MemoryStream tMemoryStream = new MemoryStream();
                    IconBitmapUpRight.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_RIGHT] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, IconBitmapUpRight.Width, IconBitmapUpRight.Height, 0, Usage.None, Pool.Managed);
                }

                //Tile_Ptz_Icon
                Stream PtzStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_frame_icon_ptz_camera.png");
                using (PtzStream)
                {
                    Bitmap PtzBitmap = new Bitmap(System.Drawing.Image.FromStream(PtzStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    PtzBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_PTZ] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, PtzBitmap.Width, PtzBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                //Tile_Speaker_Icon
                Stream SpeakerIconStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_frame_icon_sound.png");
                using (SpeakerIconStream)
                {
                    Bitmap SpeakerIconBitmap = new Bitmap(System.Drawing.Image.FromStream(SpeakerIconStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    SpeakerIconBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_SPEAKER] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, SpeakerIconBitmap.Width, SpeakerIconBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                //Tile_Mic_Icon
                Stream MicIconStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_frame_icon_mic.png");
                using (MicIconStream)
                {
                    Bitmap MicIconBitmap = new Bitmap(System.Drawing.Image.FromStream(MicIconStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    MicIconBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_MIC] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, MicIconBitmap.Width, MicIconBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                //Tile_Alarm_Icon
                Stream AlarmIconStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_frame_icon_arlam.png");
                using (AlarmIconStream)
                {
                    Bitmap AlarmIconBitmap = new Bitmap(System.Drawing.Image.FromStream(AlarmIconStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    AlarmIconBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_ALARM] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, AlarmIconBitmap.Width, AlarmIconBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                //Tile_Motion_Icon
                Stream MotionIconStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_frame_icon_motion.png");
                using (MotionIconStream)
                {
                    Bitmap MotionIconBitmap = new Bitmap(System.Drawing.Image.FromStream(MotionIconStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    MotionIconBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_MOTION] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, MotionIconBitmap.Width, MotionIconBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                //Tile_IV_Icon
                Stream IVIconStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_frame_icon_iv.png");
                using (IVIconStream)
                {
                    Bitmap IVIconBitmap = new Bitmap(System.Drawing.Image.FromStream(IVIconStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    IVIconBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_IV] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, IVIconBitmap.Width, IVIconBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                //Tile_REC_Icon
                Stream RecIconStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_frame_icon_rec.png");
                using (RecIconStream)
                {
                    Bitmap RecIconBitmap = new Bitmap(System.Drawing.Image.FromStream(RecIconStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    RecIconBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_RECORDING] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, RecIconBitmap.Width, RecIconBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                //Tile_Device_REC_Icon
                Stream RecDeviceIconStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_frame_icon_device_rec.png");
                using (RecDeviceIconStream)
                {
                    Bitmap RecIconBitmap = new Bitmap(System.Drawing.Image.FromStream(RecDeviceIconStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    RecIconBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_DEVICE_RECORDING] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, RecIconBitmap.Width, RecIconBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                //Tile_Audio_Detect_Icon
                Stream SoundDetectIconStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_frame_icon_sound_detect.png");
                using (SoundDetectIconStream)
                {
                    Bitmap SoundDetectIconBitmap = new Bitmap(System.Drawing.Image.FromStream(SoundDetectIconStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    SoundDetectIconBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_AUDIO_DETECT] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, SoundDetectIconBitmap.Width, SoundDetectIconBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                //Left
                Stream TileBottomBGImageStream_Left = assembly.GetManifestResourceStream("XScreenCtrl.image.video_frame_icon_bg_left.png");
                using (TileBottomBGImageStream_Left)
                {
                    Bitmap BottomBGBitmap_Left = new Bitmap(System.Drawing.Image.FromStream(TileBottomBGImageStream_Left));
                    MemoryStream tMemoryStream = new MemoryStream();
                    BottomBGBitmap_Left.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.TILE_BOTTOM_BACKGROUND_LEFT] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, BottomBGBitmap_Left.Width, BottomBGBitmap_Left.Height, 0, Usage.None, Pool.Managed);
                }

                //Center
                Stream TileBottomBGImageStream_Center = assembly.GetManifestResourceStream("XScreenCtrl.image.video_frame_icon_bg_center.png");
                using (TileBottomBGImageStream_Center)
                {
                    Bitmap BottomBGBitmap_Center = new Bitmap(System.Drawing.Image.FromStream(TileBottomBGImageStream_Center));
                    MemoryStream tMemoryStream = new MemoryStream();
                    BottomBGBitmap_Center.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.TILE_BOTTOM_BACKGROUND_CENTER] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, BottomBGBitmap_Center.Width, BottomBGBitmap_Center.Height, 0, Usage.None, Pool.Managed);
                }

                //Right
                Stream TileBottomBGImageStream_Right = assembly.GetManifestResourceStream("XScreenCtrl.image.video_frame_icon_bg_right.png");
                using (TileBottomBGImageStream_Right)
                {
                    Bitmap BottomBGBitmap_Right = new Bitmap(System.Drawing.Image.FromStream(TileBottomBGImageStream_Right));
                    MemoryStream tMemoryStream = new MemoryStream();
                    BottomBGBitmap_Right.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.TILE_BOTTOM_BACKGROUND_RIGHT] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, BottomBGBitmap_Right.Width, BottomBGBitmap_Right.Height, 0, Usage.None, Pool.Managed);
                }

                // Embedded default for CUSTOM_TEXTURE. InitCustomTileTexture replaces it later in
                // this method if a logo image exists on disk.
                Stream CustomTextStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_icon_quavilor_logo.png");
                using (CustomTextStream)
                {
                    Bitmap CustomTextBitmap = new Bitmap(System.Drawing.Image.FromStream(CustomTextStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    CustomTextBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CUSTOM_TEXTURE] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, CustomTextBitmap.Width, CustomTextBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                Stream DisableStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_icon_disable.png");
                using (DisableStream)
                {
                    Bitmap DisableTextBitmap = new Bitmap(System.Drawing.Image.FromStream(DisableStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    DisableTextBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.TILE_DISABLED] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, DisableTextBitmap.Width, DisableTextBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                Stream ConnectErrorStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_icon_connect_error.png");
                using (ConnectErrorStream)
                {
                    Bitmap ConnectErrorTextBitmap = new Bitmap(System.Drawing.Image.FromStream(ConnectErrorStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    ConnectErrorTextBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.TILE_CONNECT_ERROR] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, ConnectErrorTextBitmap.Width, ConnectErrorTextBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                Stream UserFullStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_icon_user_full.png");
                using (UserFullStream)
                {
                    Bitmap UserFullBitmap = new Bitmap(System.Drawing.Image.FromStream(UserFullStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    UserFullBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.USER_FULL] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, UserFullBitmap.Width, UserFullBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                Stream VideoLossStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_icon_video_loss.png");
                using (VideoLossStream)
                {
                    Bitmap VideoLossBitmap = new Bitmap(System.Drawing.Image.FromStream(VideoLossStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    VideoLossBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.VIDEO_LOSS] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, VideoLossBitmap.Width, VideoLossBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                Stream NofileSaveStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_icon_nosavefile.png");
                using (NofileSaveStream)
                {
                    Bitmap NofileSaveBitmap = new Bitmap(System.Drawing.Image.FromStream(NofileSaveStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    NofileSaveBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NOFILE_SAVE] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, NofileSaveBitmap.Width, NofileSaveBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                Stream PtzBoxStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_frame_icon_ptz_box_camera.png");
                using (PtzBoxStream)
                {
                    Bitmap PtzBoxBitmap = new Bitmap(System.Drawing.Image.FromStream(PtzBoxStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    PtzBoxBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_PTZ_BOX_CAMERA] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, PtzBoxBitmap.Width, PtzBoxBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                Stream PtzDomeStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_frame_icon_ptz_dome_camera.png");
                using (PtzDomeStream)
                {
                    Bitmap PtzDomeBitmap = new Bitmap(System.Drawing.Image.FromStream(PtzDomeStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    PtzDomeBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_PTZ_DOME_CAMERA] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, PtzDomeBitmap.Width, PtzDomeBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                Stream PtzHousingStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_frame_icon_ptz_housing_camera.png");
                using (PtzHousingStream)
                {
                    Bitmap PtzHousingBitmap = new Bitmap(System.Drawing.Image.FromStream(PtzHousingStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    PtzHousingBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_PTZ_HOUSING_CAMERA] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, PtzHousingBitmap.Width, PtzHousingBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                Stream PtzFisheyeStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_frame_icon_ptz_fisheye_camera.png");
                using (PtzFisheyeStream)
                {
                    Bitmap PtzFisheyeBitmap = new Bitmap(System.Drawing.Image.FromStream(PtzFisheyeStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    PtzFisheyeBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.ICON_PTZ_FISHEYE_CAMERA] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, PtzFisheyeBitmap.Width, PtzFisheyeBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                //External_Disable_Color Background
                m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EXTERNAL_DISABLE_COLOR] = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.None, m_PixFormat, Pool.Managed);
                ptr = m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EXTERNAL_DISABLE_COLOR].LockRectangle(0, LockFlags.Discard, out pitch);
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap BackgroundBitmap = new Bitmap(m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EXTERNAL_DISABLE_COLOR].nWidth,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EXTERNAL_DISABLE_COLOR].nHeight,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EXTERNAL_DISABLE_COLOR].nWidth * 4,
                                                                       PixelFormat.Format32bppPArgb,
                                                                       ptr))
                    {
                        using (Graphics BackgroundGraphics = System.Drawing.Graphics.FromImage(BackgroundBitmap))
                        {
                            BackgroundGraphics.Clear(m_color_External);
                        }
                    }
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EXTERNAL_DISABLE_COLOR].UnlockRectangle(0);
                }

                //Green Background
                m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.GREEN_COLOR] = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.None, m_PixFormat, Pool.Managed);
                ptr = m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.GREEN_COLOR].LockRectangle(0, LockFlags.Discard, out pitch);
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap GreenBitmap = new Bitmap(m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.GREEN_COLOR].nWidth,
                                                           m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.GREEN_COLOR].nHeight,
                                                           m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.GREEN_COLOR].nWidth * 4,
                                                           PixelFormat.Format32bppPArgb,
                                                           ptr))
                    {
                        using (Graphics GreenGraphics = System.Drawing.Graphics.FromImage(GreenBitmap))
                        {
                            GreenGraphics.Clear(System.Drawing.Color.FromArgb(0, 255, 0));
                        }
                    }
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.GREEN_COLOR].UnlockRectangle(0);
                }

                //Intrusion_Detect_Color Background
                m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.INTRUSION_DETECTION] = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.None, m_PixFormat, Pool.Managed);
                ptr = m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.INTRUSION_DETECTION].LockRectangle(0, LockFlags.Discard, out pitch);
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap DefaultEventColorBitmap = new Bitmap(m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.INTRUSION_DETECTION].nWidth,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.INTRUSION_DETECTION].nHeight,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.INTRUSION_DETECTION].nWidth * 4,
                                                                       PixelFormat.Format32bppPArgb,
                                                                       ptr))
                    {
                        using (Graphics DefaultEventColorGraphics = System.Drawing.Graphics.FromImage(DefaultEventColorBitmap))
                        {
                            DefaultEventColorGraphics.Clear(m_color_Intrusion_Detect);
                        }
                    }
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.INTRUSION_DETECTION].UnlockRectangle(0);
                }

                //Camera_VA_Dwell Background
                m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CAMERA_VA_DWELL] = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.None, m_PixFormat, Pool.Managed);
                ptr = m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CAMERA_VA_DWELL].LockRectangle(0, LockFlags.Discard, out pitch);
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap DefaultEventColorBitmap = new Bitmap(m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CAMERA_VA_DWELL].nWidth,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CAMERA_VA_DWELL].nHeight,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CAMERA_VA_DWELL].nWidth * 4,
                                                                       PixelFormat.Format32bppPArgb,
                                                                       ptr))
                    {
                        using (Graphics DefaultEventColorGraphics = System.Drawing.Graphics.FromImage(DefaultEventColorBitmap))
                        {
                            DefaultEventColorGraphics.Clear(m_color_VA_Dwell);
                        }
                    }
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CAMERA_VA_DWELL].UnlockRectangle(0);
                }

                //Camera_VA_Occupy Background
                m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CAMERA_VA_OCCUPY] = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.None, m_PixFormat, Pool.Managed);
                ptr = m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CAMERA_VA_OCCUPY].LockRectangle(0, LockFlags.Discard, out pitch);
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap DefaultEventColorBitmap = new Bitmap(m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CAMERA_VA_OCCUPY].nWidth,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CAMERA_VA_OCCUPY].nHeight,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CAMERA_VA_OCCUPY].nWidth * 4,
                                                                       PixelFormat.Format32bppPArgb,
                                                                       ptr))
                    {
                        using (Graphics DefaultEventColorGraphics = System.Drawing.Graphics.FromImage(DefaultEventColorBitmap))
                        {
                            DefaultEventColorGraphics.Clear(m_color_VA_Occupy);
                        }
                    }
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CAMERA_VA_OCCUPY].UnlockRectangle(0);
                }

                Stream NoRightStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_icon_noright.png");
                using (NoRightStream)
                {
                    Bitmap NoRightBitmap = new Bitmap(System.Drawing.Image.FromStream(NoRightStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    NoRightBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.NO_RIGHT] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, NoRightBitmap.Width, NoRightBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                Stream ConnectWarningStream = assembly.GetManifestResourceStream("XScreenCtrl.image.videoarea_icon_panorama_error.png");
                using (ConnectWarningStream)
                {
                    Bitmap ConnectWarningBitmap = new Bitmap(System.Drawing.Image.FromStream(ConnectWarningStream));
                    MemoryStream tMemoryStream = new MemoryStream();
                    ConnectWarningBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                    byte[] tImageArray = tMemoryStream.ToArray();
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CONNECT_WARNING] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, ConnectWarningBitmap.Width, ConnectWarningBitmap.Height, 0, Usage.None, Pool.Managed);
                }

                //FogDetect Background
                m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_FOG_DETECTION] = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.None, m_PixFormat, Pool.Managed);
                ptr = m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_FOG_DETECTION].LockRectangle(0, LockFlags.Discard, out pitch);
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap DefaultEventColorBitmap = new Bitmap(m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_FOG_DETECTION].nWidth,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_FOG_DETECTION].nHeight,
                                                                       m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_FOG_DETECTION].nWidth * 4,
                                                                       PixelFormat.Format32bppPArgb,
                                                                       ptr))
                    {
                        using (Graphics DefaultEventColorGraphics = System.Drawing.Graphics.FromImage(DefaultEventColorBitmap))
                        {
                            DefaultEventColorGraphics.Clear(m_color_FogDetect);
                        }
                    }
                    m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.EVENT_CAMERA_FOG_DETECTION].UnlockRectangle(0);
                }

                // Runs after the embedded CUSTOM_TEXTURE is created, because it disposes that
                // entry before replacing it.
                InitCustomTileTexture();

                // The tiles receive the same colours as the textures, so anything they draw with
                // colour values matches the painted backgrounds.
                m_rTileCenter.SetTileEventColor(
                    m_color_DeviceSensor,
                    m_color_CameraMotionDetect,
                    m_color_CameraVideoLoss,
                    m_color_CameraVideoAnalysis,
                    m_color_CameraAudioDetect,
                    m_color_External,
                    m_color_Intrusion_Detect,
                    m_color_VA_Dwell,
                    m_color_VA_Occupy,
                    m_color_FogDetect);
            }
        }

        /// <summary>
        /// Repaints an existing 1x1 common texture in place under the shared lock, with the same
        /// lock, wrap and clear steps as InitCommTexture, without recreating it. It needs
        /// InitCommTexture to have filled the slot first, and it returns without change when no
        /// device is held.
        /// </summary>
        public void SetCommTextureColor(COMMON_TEXTURE_INDEX texIdx, System.Drawing.Color color)
        {
            int pitch = 0;
            System.IntPtr ptr = System.IntPtr.Zero;
            int texIndex = (int)texIdx;
            
            lock (m_sDxDeviceLock)
            {
                if (dxDevice == null)
                {
                    return;
                }

                // The enum value cast to int indexes the common texture array directly, so it must
                // be a valid index into that array.
                ptr = m_lstCommTexture[texIndex].LockRectangle(0, LockFlags.Discard, out pitch);

                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap bitmap = new Bitmap(m_lstCommTexture[texIndex].nWidth,
                        m_lstCommTexture[texIndex].nHeight,
                        m_lstCommTexture[texIndex].nWidth * 4,
                        PixelFormat.Format32bppPArgb,
                        ptr))
                    {
                        using (Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                        {
                            graphics.Clear(color);
                        }
                    }
                    m_lstCommTexture[texIndex].UnlockRectangle(0);
                }
            }
        }

        /// <summary>
        /// Looks for a logo image under System\Images beside the executable, trying PNG first and
        /// JPG only when the PNG is missing. A file that is found replaces the CUSTOM_TEXTURE
        /// entry. Any exception is shown in a modal message box, which blocks the calling thread,
        /// and the embedded texture stays in place.
        /// </summary>
        public void InitCustomTileTexture()
        {
            try
            {
                string m_strTextureFile;

                // PNG png
                m_strTextureFile = System.Windows.Forms.Application.StartupPath + @"\System\Images\QuavilorLogo.png";

                if (System.IO.File.Exists(m_strTextureFile))
                {
                    Bitmap tBitmap = new Bitmap(m_strTextureFile);

                    if (tBitmap != null)
                    {
                        MemoryStream tMemoryStream = new MemoryStream();
                        tBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                        byte[] tImageArray = tMemoryStream.ToArray();
                        // The embedded texture is disposed before the slot is reassigned, so this
                        // only works after InitCommTexture has filled CUSTOM_TEXTURE.
                        m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CUSTOM_TEXTURE].Dispose();
                        m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CUSTOM_TEXTURE] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, tBitmap.Width, tBitmap.Height, 0, Usage.None, Pool.Managed);
                    }
                }
                else
                {
                    // JPG jpg
                    m_strTextureFile = System.Windows.Forms.Application.StartupPath + @"\System\Images\QuavilorLogo.jpg";

                    if (System.IO.File.Exists(m_strTextureFile))
                    {
                        Bitmap tBitmap = new Bitmap(m_strTextureFile);

                        if (tBitmap != null)
                        {
                            MemoryStream tMemoryStream = new MemoryStream();
                            tBitmap.Save(tMemoryStream, ImageFormat.Bmp);

                            byte[] tImageArray = tMemoryStream.ToArray();
                            m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CUSTOM_TEXTURE].Dispose();
                            m_lstCommTexture[(int)COMMON_TEXTURE_INDEX.CUSTOM_TEXTURE] = new DxTexture(dxDevice.PtrOutDevice, tImageArray, tBitmap.Width, tBitmap.Height, 0, Usage.None, Pool.Managed);
                        }
                    }
                }
            }
            catch (System.Exception e)
            { 
                MessageBox.Show(e.Message + " / " + e.StackTrace);
            }
        }

        /// <summary>
        /// Only empties the video texture array under the shared lock. No textures are created
        /// here, so the slots stay null until something else assigns them. The IV, meta and figure
        /// initialisers below work the same way.
        /// </summary>
        public void InitVideoTexture()
        {
            lock (m_sDxDeviceLock)
            {
                ReleaseVideoTexture();
            }
        }

        public void InitIVTexture()
        {
            lock (m_sDxDeviceLock)
            {
                ReleaseIVTexture();
            }
        }

        public void InitMetaTexture()
        {
            lock (m_sDxDeviceLock)
            {
                ReleaseMetaTexture();
            }
        }

        public void InitFigureTexture()
        {
            lock (m_sDxDeviceLock)
            {
                ReleaseFigureTexture();
            }
        }

        /// <summary>
        /// Disposes every non-null common texture under the shared lock. InitCommTexture calls this
        /// first and then assigns every index it uses.
        /// </summary>
        private void ReleaseCommTexture()
        {
            lock (m_sDxDeviceLock)
            {
                if (m_lstCommTexture != null)
                {
                    for (Int32 i = 0; i < m_lstCommTexture.Length; i++)
                    {
                        DxTexture tempTexture = m_lstCommTexture[i];
                        if (tempTexture != null)
                        {
                            tempTexture.Dispose();
                        }
                        tempTexture = null;
                    }
                }
            }
        }

        /// <summary>
        /// Takes the shared lock and then the array object itself, so code that locks only the
        /// array is kept out while entries are disposed and set to null.
        /// </summary>
        private void ReleaseVideoTexture()
        {
            lock (m_sDxDeviceLock)
            {
                lock (m_lstVideoTexture)
                {
                    if (m_lstVideoTexture != null)
                    {
                        for (Int32 i = 0; i < m_lstVideoTexture.Length; i++)
                        {
                            DxTexture tempTexture = m_lstVideoTexture[i];
                            if (tempTexture != null)
                            {
                                tempTexture.Dispose();
                            }
                            tempTexture = null;
                            m_lstVideoTexture[i] = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears both the 64-entry IV array and the 128-entry IVID array, each under its own array
        /// lock nested inside the shared lock.
        /// </summary>
        private void ReleaseIVTexture()
        {
            lock (m_sDxDeviceLock)
            {
                if (m_lstIVTexture != null)
                {
                    lock (m_lstIVTexture)
                    {
                        for (Int32 vIdx = 0; vIdx < m_lstIVTexture.Length; vIdx++)
                        {
                            DxTexture newTexture = m_lstIVTexture[vIdx];
                            if (newTexture != null)
                            {
                                newTexture.Dispose();
                                newTexture = null;
                            }
                            m_lstIVTexture[vIdx] = null;
                        }
                    }
                }
                if (m_lstIVIDTexture != null)
                {
                    lock (m_lstIVIDTexture)
                    {
                        for (Int32 vId = 0; vId < m_lstIVIDTexture.Length; vId++)
                        {
                            DxTexture newIVIDTexture = m_lstIVIDTexture[vId];
                            if (newIVIDTexture != null)
                            {
                                newIVIDTexture.Dispose();
                                newIVIDTexture = null;
                            }
                            m_lstIVIDTexture[vId] = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same release pattern as the video textures, applied to the meta textures.
        /// </summary>
        private void ReleaseMetaTexture()
        {
            lock (m_sDxDeviceLock)
            {
                lock (m_lstMetaTexture)
                {
                    if (m_lstMetaTexture != null)
                    {
                        for (Int32 i = 0; i < m_lstMetaTexture.Length; i++)
                        {
                            DxTexture tempTexture = m_lstMetaTexture[i];
                            if (tempTexture != null)
                            {
                                tempTexture.Dispose();
                            }
                            tempTexture = null;
                            m_lstMetaTexture[i] = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same release pattern as the video textures, applied to the figure textures.
        /// </summary>
        private void ReleaseFigureTexture()
        {
            lock (m_sDxDeviceLock)
            {
                lock (m_lstFigureTexture)
                {
                    if (m_lstFigureTexture != null)
                    {
                        for (Int32 i = 0; i < m_lstFigureTexture.Length; i++)
                        {
                            DxTexture tempTexture = m_lstFigureTexture[i];
                            if (tempTexture != null)
                            {
                                tempTexture.Dispose();
                            }
                            tempTexture = null;
                            m_lstFigureTexture[i] = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first format the device accepts, trying X8R8G8B8, then R8G8B8, then R5G6B5.
        /// X1R5G5B5 is returned without a check. With no handle or no device, X8R8G8B8 is returned.
        /// </summary>
        private DxLibDirect3D.Format GetDeviceFormat()
        {
            if (m_DxDeviceHandle == null || m_DxDeviceHandle.m_DxDevice == null)
            {
                return Format.X8R8G8B8;
            }
            if (m_DxDeviceHandle.m_DxDevice.CheckDeviceFormat(Format.X8R8G8B8))
            {
                return Format.X8R8G8B8;
            }
            if (m_DxDeviceHandle.m_DxDevice.CheckDeviceFormat(Format.R8G8B8))
            {
                return Format.R8G8B8;
            }
            if (m_DxDeviceHandle.m_DxDevice.CheckDeviceFormat(Format.R5G6B5))
            {
                return Format.R5G6B5;
            }
            return Format.X1R5G5B5;
        }

        /// <summary>
        /// Turns lighting off, so vertex colours are used as supplied, and enables the depth test.
        /// It has an event-handler signature but is called directly with the device as sender.
        /// </summary>
        private void OnResetDevice(Object sender, EventArgs e)
        {
            DxDevice device = (DxDevice)sender;
            device.SetRenderState(RenderStateType.Lighting, false);
            device.SetRenderState(RenderStateType.ZEnable, true);
        }
        
        /// <summary>
        /// Sets the transforms for one of three passes. Map: a perspective projection plus the
        /// saved view matrix. Minimap: a perspective projection only. Tile (neither flag): first
        /// snapshots the device's view, viewport and projection into the saved fields, then
        /// switches to an orthographic projection and an identity view.
        /// </summary>
        private void SetupMatrices(bool bMap, bool bMiniMap)
        {
            if (bMap)
            {
                double temp_angle;
                // Field of view is atan(height/width*1.5). For a 1200x900 map: 900/1200 = 0.75,
                // times 1.5 = 1.125, atan gives about 0.844 rad (about 48 degrees). The aspect
                // ratio 1200/900 is about 1.33, and depth runs from 1 to 1000.
                temp_angle = System.Math.Atan((System.Single)(m_RectMapTile.Height) / (System.Single)(m_RectMapTile.Width) * 1.5);

                using (DxMatrix Matrix_Rp = new DxMatrix())
                {
                    Matrix_Rp.PerspectivLH((System.Single)(temp_angle), (System.Single)m_RectMapTile.Width / (System.Single)(m_RectMapTile.Height), 1f, 1000.0f);
                    dxDevice.SetDeviceProjMatrix(Matrix_Rp.PtrOutMatrix);
                }

                // The view matrix comes from the field that the last tile pass filled from the
                // device, so map camera changes applied to the device persist from frame to frame
                // through this snapshot.
                dxDevice.SetDeviceViewMatrix(m_DxDeviceMapViewMatix.PtrOutMatrix);

                Projection_dist = 0;
            }
            else if (bMiniMap)
            {
                double temp_angle;
                // The field of view still uses the map rectangle's ratio; only the aspect ratio
                // comes from the minimap rectangle. The view matrix is not set, so whatever the
                // device holds is used.
                temp_angle = System.Math.Atan((System.Single)(m_RectMapTile.Height) / (System.Single)(m_RectMapTile.Width) * 1.5);

                using (DxMatrix mat = new DxMatrix())
                {
                    mat.PerspectivLH((System.Single)(temp_angle), (System.Single)m_RectMiniMapTile.Width / (System.Single)m_RectMiniMapTile.Height, 1f, 1000.0f);
                    dxDevice.SetDeviceProjMatrix(mat.PtrOutMatrix);
                }

                Projection_dist = 0;
            }
            else
            {
                //!< Calc *************************************************************
                dxDevice.GetDeviceViewMatrix(m_DxDeviceMapViewMatix.PtrOutMatrix);

                dxDevice.GetViewport(m_DxDeviceMapViewport.PtrOutViewport);
                dxDevice.GetDeviceProjMatrix(m_DxDeviceMapProjectionMatix.PtrOutMatrix);
                //!< Calc *************************************************************
                float ScreenWidth = dxDevice.nWidth;
                float ScreenHeight = dxDevice.nHeight;
                // The depth range scales with the screen height. For 1080 pixels, dist =
                // -(1080/0.82842714), about -1303.7, so the orthographic volume spans about
                // -1313.7 to 1313.7.
                float dist = -(ScreenHeight / 0.82842714f);

                DxMatrix Matrix_Rp = new DxMatrix();
                DxMatrix Matrix_Rv = new DxMatrix();

                Matrix_Rp.OrthoLH(ScreenWidth, ScreenHeight, dist - 10f, System.Math.Abs(dist) + 10f);
                // A zero translation is the identity, so tile geometry is placed directly in the
                // orthographic screen space.
                Matrix_Rv.Translation(0f, 0f, 0f);

                dxDevice.SetDeviceProjMatrix(Matrix_Rp.PtrOutMatrix);
                dxDevice.SetDeviceViewMatrix(Matrix_Rv.PtrOutMatrix);

                Matrix_Rp.Dispose();
                Matrix_Rv.Dispose();
            }
        }

        /// <summary>
        /// Reapplies the projection and view captured by the last tile pass, undoing the minimap
        /// pass's projection.
        /// </summary>
        private void ResetupMatrices()
        {
            dxDevice.SetDeviceProjMatrix(m_DxDeviceMapProjectionMatix.PtrOutMatrix);
            dxDevice.SetDeviceViewMatrix(m_DxDeviceMapViewMatix.PtrOutMatrix);
        }

        private uint GetCpuUsage()
        {
            return 50;
        }

        /// <summary>
        /// Renders one frame into the back buffer: clear, refresh tile textures and event colours,
        /// render the map when the screen mode uses it, render all tiles, then render the minimap.
        /// Returns DEVICE_LOST without a device and INVALID_CALL when any step throws.
        /// </summary>
        public ResultCode DrawScene(bool bSelected, SCREEN_MODE ScreenMode, bool b60fRenderMode)
        {
            bool bScene = false;
            ResultCode Rcode = ResultCode.S_OK;

            if (dxDevice == null)
            {
                return ResultCode.DEVICE_LOST;
            }

            try
            {
                // In video-wall full-screen, full-screen and map modes, 60 fps calls do nothing.
                // Those modes render only on normal-rate calls.
                if (m_nScreenMode == SCREEN_MODE.VIDEOWALL_FULLSCREEN
                    || m_nScreenMode == SCREEN_MODE.FULL_SCREEN
                    || m_nScreenMode == SCREEN_MODE.MAP)
                {
                    if (b60fRenderMode)
                    {
                        return ResultCode.S_OK;
                    }
                }
                // In the other modes, a 60 fps call renders only when TileCenter reports a tile
                // that needs it.
                if (b60fRenderMode && !(m_rTileCenter.IsNeed60fpsRender()))
                {
                    return ResultCode.S_OK;
                }

                m_nAvgCpuUsage = GetCpuUsage();
                // Clears colour and depth together, so no earlier frame survives under the
                // composited targets.
                dxDevice.Clear(ClearFlags.Target | ClearFlags.ZBuffer, 0xff, 0, 0, 0x00);
                m_rTileCenter.CheckTexture();
                UpdateEventColor();
                // Set once the frame is under way and reset just before leaving the try block
                // normally, so the finally block calls EndScene only when an exception escaped
                // after this point.
                bScene = true;

                if ((m_nScreenMode == SCREEN_MODE.VIDEOWALL_FULLSCREEN
                    || m_nScreenMode == SCREEN_MODE.FULL_SCREEN
                    || m_nScreenMode == SCREEN_MODE.MAP)
                    && !b60fRenderMode)
                {
                    MapTile _MapTile = m_rTileCenter.GetMapTile();
                    // A size mismatch makes the map tile recompute its icon ratio and reallocates
                    // the map target. For example, the initial 1x1 target and a 1280x720 map tile
                    // give a 1280x720 target on the first map frame. The position is copied on
                    // every frame regardless.
                    if (m_RectMapTile.Width != _MapTile.TileRect.Width || m_RectMapTile.Height != _MapTile.TileRect.Height)
                    {
                        _MapTile.SetIconRatio();
                        ResetMapRenderTargetResorce(_MapTile.TileRect.Width, _MapTile.TileRect.Height);
                    }
                    m_RectMapTile = _MapTile.TileRect;
                    RenderMapTileRenderTarget(bSelected);
                }
                else
                {
                    // Outside the map modes, the map perspective is still applied, so the tile
                    // pass below snapshots that state into the saved matrices.
                    SetupMatrices(true, false);
                }

                // The tile pass runs in every mode and after the map pass, so tiles are composited
                // over the map.
                RenderTileRenderTarget(bSelected, b60fRenderMode);

                if (m_nScreenMode == SCREEN_MODE.VIDEOWALL_FULLSCREEN
                    || m_nScreenMode == SCREEN_MODE.FULL_SCREEN
                    || m_nScreenMode == SCREEN_MODE.MAP)
                {
                    // The minimap renders only on normal-rate frames and only when the screen asks
                    // for it. Its target is resized the same way as the map's.
                    if (b60fRenderMode == false && m_rXScreen.bRenderMiniMap)
                    {
                        if (m_RectMiniMapTile.Width != m_rTileCenter.MiniMapTile.TileRect.Width || m_RectMiniMapTile.Height != m_rTileCenter.MiniMapTile.TileRect.Height)
                        {
                            m_rTileCenter.MiniMapTile.SetIconRatio();
                            ResetMiniMapRenderTargetResorce(m_rTileCenter.MiniMapTile.TileRect.Width, m_rTileCenter.MiniMapTile.TileRect.Height);
                        }
                        m_RectMiniMapTile = m_rTileCenter.MiniMapTile.TileRect;
                        RenderMiniMapTileRenderTarget(bSelected);
                    }
                }
               
                bScene = false;
            }
            catch (System.Exception e)
            {
                LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "[EXCEPTION] DXGraphics.Render() : Exception, " + e.Message + e.StackTrace);
                return ResultCode.INVALID_CALL;
            }
            finally
            {
                try
                {
                    if (bScene)
                    {
                        // A failing EndScene is logged and swallowed, so the INVALID_CALL from the
                        // catch block still reaches the caller.
                        this.dxDevice.EndScene();
                    }
                }
                catch (System.Exception e)
                {
                    LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "[EXCEPTION] DXGraphics.Render() : finally EndScene Exception, " + e.Message);
                }
            }

            return Rcode;
        }

        public void SetXParams(XTile.XParams Params)
        {
            m_rParams = Params;
        }

        /// <summary>
        /// Copies the back buffer to the screen window under the shared lock. The normal source is
        /// the rectangle starting at (1,1) with the screen's size, and the target is the full
        /// client area. A panorama viewer may present a scaled sub-rectangle instead, and in 60 fps
        /// mode each fast tile is presented on its own. A non-S_OK result is returned at once,
        /// before any pending screen capture.
        /// </summary>
        public ResultCode Present(bool b60fRenderMode)
        {
            ResultCode Rcode = ResultCode.S_OK;

            if (dxDevice == null || dxDevice.PtrOutDevice == System.IntPtr.Zero)
            {
                return ResultCode.DEVICE_LOST;
            }
            try
            {
                if (m_nScreenMode == SCREEN_MODE.VIDEOWALL_FULLSCREEN
                    || m_nScreenMode == SCREEN_MODE.FULL_SCREEN
                    || m_nScreenMode == SCREEN_MODE.MAP)
                {
                    if (b60fRenderMode)
                    {
                        return ResultCode.S_OK;
                    }
                }

                System.Drawing.Rectangle _sourceRect = new System.Drawing.Rectangle();
                System.Drawing.Rectangle _targetRect = new System.Drawing.Rectangle();

                #region For Panorama Source Rect Setting
                bool m_IsPanoramaSource = false;

                // Panorama scaling applies when both panorama rectangles are non-empty, differ in
                // size, and either the layout is not full-screen or the screen is in map mode.
                // Example: full 1920x1080 and display (480,270,960,540) give source X =
                // 480*960/1920 = 240, Y = 270*540/1080 = 135, width 480, height 270, in integer
                // arithmetic.
                if (m_rXScreen.m_nViewerType == MAN_TYPE.CCTV_PANORAMA)
                {
                    if (m_FullRect.Width != 0 && m_FullRect.Height != 0 && m_DispRect.Width != 0 && m_DispRect.Height != 0)
                    {
                        if ((m_FullRect.Width != m_DispRect.Width) || (m_FullRect.Height != m_DispRect.Height))
                        {
                            if (m_rTileCenter.nLayoutPattern != LAYOUT_PATTERN.LAYOUT_FULLSCREEN || m_nScreenMode == SCREEN_MODE.MAP)
                            {
                                _sourceRect.X = m_DispRect.Left * m_DispRect.Width / m_FullRect.Width;
                                _sourceRect.Y = m_DispRect.Top * m_DispRect.Height / m_FullRect.Height;
                                _sourceRect.Width = m_DispRect.Width * m_DispRect.Width / m_FullRect.Width;
                                _sourceRect.Height = m_DispRect.Height * m_DispRect.Height / m_FullRect.Height;
                                m_IsPanoramaSource = true;
                            }
                        }
                    }
                    // In the full-screen layout with merged events, the same scaling applies when
                    // any open tile's image is taller than it is wide. The first such tile ends
                    // the search.
                    if (m_rTileCenter.nLayoutPattern == LAYOUT_PATTERN.LAYOUT_FULLSCREEN && m_rXScreen.bMergeEvent
                        && m_FullRect.Width != 0 && m_FullRect.Height != 0)
                    {
                        BaseTile[] arrBaseTile = m_rTileCenter.TileList.ToArray();
                        foreach (BaseTile tile in arrBaseTile)
                        {
                            if (tile.Status.m_bMediaOpen && tile.Status.m_nImgHeight > tile.Status.m_nImgWidth)
                            {
                                _sourceRect.X = m_DispRect.Left * m_DispRect.Width / m_FullRect.Width;
                                _sourceRect.Y = m_DispRect.Top * m_DispRect.Height / m_FullRect.Height;
                                _sourceRect.Width = m_DispRect.Width * m_DispRect.Width / m_FullRect.Width;
                                _sourceRect.Height = m_DispRect.Height * m_DispRect.Height / m_FullRect.Height;
                                m_IsPanoramaSource = true;
                                break;
                            }
                        }
                    }
                    // When no panorama case matched, the source falls back to the normal rectangle
                    // starting at (1,1).
                    if (m_IsPanoramaSource == false)
                    {
                        _sourceRect.X = 1;
                        _sourceRect.Y = 1;
                        _sourceRect.Width = m_rXScreen.Width;
                        _sourceRect.Height = m_rXScreen.Height;
                    }
                }
                else
                {
                    _sourceRect.X = 1;
                    _sourceRect.Y = 1;
                    _sourceRect.Width = m_rXScreen.Width;
                    _sourceRect.Height = m_rXScreen.Height;
                }

                #endregion For Panorama Source Rect Setting

                #region Source Window to Video Rect Setting
                _targetRect.X = 0;
                _targetRect.Y = 0;
                _targetRect.Width = m_rXScreen.Width;
                _targetRect.Height = m_rXScreen.Height;
                #endregion

                lock (m_sDxDeviceLock)
                {
                    if (b60fRenderMode)
                    {
                        if (m_IsPanoramaSource == false)
                        {
                            // Each visible tile on this device receiving more than 45 fps is
                            // presented separately. A tile at (0,0,960,540) gives source
                            // (1,1,959,539) and target (0,0,959,539). Rcode keeps the last tile's
                            // result, and if no tile qualifies nothing is presented and S_OK is
                            // returned.
                            XTile.BaseTile[] arrBaseTile = m_rTileCenter.TileList.ToArray();

                            foreach (BaseTile tmpTile in arrBaseTile)
                            {
                                if (tmpTile.dxDevice == dxDevice && tmpTile.bVisible && tmpTile.m_nAvgReceivedFPS > 45)
                                {
                                    Tile baseTile = (Tile)tmpTile;

                                    _sourceRect.X = baseTile.DispRect.X+1;
                                    _sourceRect.Y = baseTile.DispRect.Y+1;
                                    _sourceRect.Width = baseTile.DispRect.Width-1;
                                    _sourceRect.Height = baseTile.DispRect.Height-1;

                                    _targetRect.X = baseTile.DispRect.X;
                                    _targetRect.Y = baseTile.DispRect.Y;
                                    _targetRect.Width = baseTile.DispRect.Width-1;
                                    _targetRect.Height = baseTile.DispRect.Height-1;

                                    Rcode = dxDevice.Present(_sourceRect, _targetRect);
                                }
                            }
                        }
                    }
                    else
                    {
                        Rcode = dxDevice.Present(_sourceRect, _targetRect);
                    }

                    if (Rcode != ResultCode.S_OK)
                    {
                        return Rcode;
                    }

                    // The capture reads the back buffer only after a successful normal-rate
                    // present. After a failed present the flag stays set for the next call.
                    if (m_bScreenCapture && !b60fRenderMode)
                    {
                        GetDeviceBackbufferImage();
                    }
                }
            }
            catch (System.Exception e)
            {
                LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "[EXCEPTION] DXGraphics.Render() : Exception, " + e.Message + e.StackTrace);
                return ResultCode.INVALID_CALL;
            }

            return Rcode;
        }

        /// <summary>
        /// Renders the map into its off-screen target and then composites it onto the back buffer.
        /// The current render target and depth surface are saved, the map target and the shared
        /// depth buffer are bound, the map and the info overlay are drawn inside their own scene,
        /// and the saved surfaces are restored before the sprite draws the map texture at the map
        /// tile's position.
        /// </summary>
        private void RenderMapTileRenderTarget(bool bSelected)
        {
            DxSurface pBackBuffer = new DxSurface(dxDevice.PtrOutDevice);
            DxSurface pDepthStencil = new DxSurface(dxDevice.PtrOutDevice);

            pBackBuffer.PtrOutTexture = dxDevice.GetRenderTarget(0);
            pDepthStencil.PtrOutTexture = dxDevice.GetDepthStencilSurface();

            dxDevice.SetRenderTarget(0, m_surMapTileRenderTarget.PtrOutTexture);
            // This first clear covers only the colour of the map target, while the device's own
            // depth surface is still bound. The second clear below, after the shared depth buffer
            // is bound, resets that buffer.
            dxDevice.Clear(ClearFlags.Target, 0, 0, 0, 0);

            dxDevice.SetDepthStencilSurface(m_surDepthStencil.PtrOutTexture);

            SetupMatrices(true, false);

            dxDevice.Clear(ClearFlags.Target | ClearFlags.ZBuffer, 0, 0, 0, 0);

            dxDevice.BeginScene();
            m_rTileCenter.RenderMapTile(bSelected);

            // The map target is still bound here, so the info overlay is drawn into the map
            // texture and composited with it.
            RenderMapInfo();

            dxDevice.EndScene();

            dxDevice.SetRenderTarget(0, pBackBuffer.PtrOutTexture);
            dxDevice.SetDepthStencilSurface(pDepthStencil.PtrOutTexture);

            // The wrappers were filled by GetRenderTarget and GetDepthStencilSurface, so they are
            // disposed once the originals are bound again.
            pBackBuffer.Dispose();
            pDepthStencil.Dispose();

            m_sptMapTileRenderTarget.Begin(SpriteFlags.SortTexture);
            // The whole map texture is drawn at the map tile's screen position with opaque white
            // modulation, which leaves the texel colours unchanged.
            m_sptMapTileRenderTarget.Draw2DF(m_telannoRiaRenderTarget.PtrOutTexture, new System.Drawing.Rectangle(0, 0, m_RectMapTile.Width, m_RectMapTile.Height), new System.Drawing.SizeF(m_RectMapTile.Width, m_RectMapTile.Height), new System.Drawing.PointF(m_RectMapTile.X, m_RectMapTile.Y), System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb());
            m_sptMapTileRenderTarget.End();
        }

        /// <summary>
        /// Renders the minimap the same way as the map, with its own projection. After its scene,
        /// the projection and view from the last tile pass are restored, and the result is
        /// composited with alpha 200 of 255, so the map beneath shows through.
        /// </summary>
        private void RenderMiniMapTileRenderTarget(bool bSelected)
        {
            DxSurface pBackBuffer = new DxSurface(dxDevice.PtrOutDevice);
            DxSurface pDepthStencil = new DxSurface(dxDevice.PtrOutDevice);

            pBackBuffer.PtrOutTexture = dxDevice.GetRenderTarget(0);
            pDepthStencil.PtrOutTexture = dxDevice.GetDepthStencilSurface();

            dxDevice.SetRenderTarget(0, m_surMiniMapTileRenderTarget.PtrOutTexture);
            dxDevice.Clear(ClearFlags.Target, 0, 0, 0, 0);

            dxDevice.SetDepthStencilSurface(m_surDepthStencil.PtrOutTexture);

            SetupMatrices(false, true);

            dxDevice.Clear(ClearFlags.Target | ClearFlags.ZBuffer, 100, 100, 100, 130);

            dxDevice.BeginScene();
            m_rTileCenter.RenderMiniMapTile(bSelected);
            dxDevice.EndScene();

            ResetupMatrices();

            dxDevice.SetRenderTarget(0, pBackBuffer.PtrOutTexture);
            dxDevice.SetDepthStencilSurface(pDepthStencil.PtrOutTexture);

            pBackBuffer.Dispose();
            pDepthStencil.Dispose();

            m_sptMiniMapTileRenderTarget.Begin(SpriteFlags.AddressClamp | SpriteFlags.SortTexture);
            m_sptMiniMapTileRenderTarget.Draw2DF(m_texMiniMapTileRenderTarget.PtrOutTexture, new System.Drawing.Rectangle(0, 0, m_RectMiniMapTile.Width, m_RectMiniMapTile.Height), new System.Drawing.SizeF(m_RectMiniMapTile.Width, m_RectMiniMapTile.Height), new System.Drawing.PointF(m_RectMiniMapTile.X, m_RectMiniMapTile.Y), System.Drawing.Color.FromArgb(200, 255, 255, 255).ToArgb());
            m_sptMiniMapTileRenderTarget.End();
        }

        /// <summary>
        /// Renders all tiles under the orthographic transforms into the full-screen target.
        /// TileCenter receives the device, CPU value, 60 fps flag and panorama rectangles. The
        /// target is then composited at (0,0) at the device's size, over anything the map pass
        /// drew.
        /// </summary>
        private void RenderTileRenderTarget(bool bSelected, bool b60fRenderMode)
        {
            DxSurface pBackBuffer = new DxSurface(dxDevice.PtrOutDevice);
            DxSurface pDepthStencil = new DxSurface(dxDevice.PtrOutDevice);

            pBackBuffer.PtrOutTexture = dxDevice.GetRenderTarget(0);
            pDepthStencil.PtrOutTexture = dxDevice.GetDepthStencilSurface();

            dxDevice.SetRenderTarget(0, m_surTileRenderTarget.PtrOutTexture);
            dxDevice.Clear(ClearFlags.Target, 0, 0, 0, 0);

            dxDevice.SetDepthStencilSurface(m_surDepthStencil.PtrOutTexture);

            SetupMatrices(false, false);

            dxDevice.Clear(ClearFlags.Target | ClearFlags.ZBuffer, 0, 0, 0, 0);

            dxDevice.BeginScene();
            m_rTileCenter.Render(dxDevice, bSelected, m_nAvgCpuUsage, b60fRenderMode, m_FullRect, m_DispRect);
            dxDevice.EndScene();

            dxDevice.SetRenderTarget(0, pBackBuffer.PtrOutTexture);
            dxDevice.SetDepthStencilSurface(pDepthStencil.PtrOutTexture);

            pBackBuffer.Dispose();
            pDepthStencil.Dispose();

            m_sptTileRenderTarget.Begin(SpriteFlags.AddressClamp | SpriteFlags.SortTexture);
            m_sptTileRenderTarget.Draw2DF(m_texTileRenderTarget.PtrOutTexture, new System.Drawing.Rectangle(0, 0, dxDevice.nWidth, dxDevice.nHeight), new System.Drawing.SizeF(dxDevice.nWidth, dxDevice.nHeight), new System.Drawing.PointF(0, 0), System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb());
            m_sptTileRenderTarget.End();
        }

        /// <summary>
        /// Paints a text panel into the map info texture and draws it into the currently bound map
        /// target. It does nothing unless the INI flag is set and the texture exists.
        /// </summary>
        private void RenderMapInfo()
        {
            if (!INI_VALUE.DISPLAY_MAP_INFO || (m_texMapInfo == null))
            {
                return;
            }

            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, 0, 0);
            if (m_rXScreen.bRenderMiniMap)
            {
                // With the minimap shown, the panel goes on the side with more free space, capped
                // at a third of the map width. Example: map at X=0 with width 1200 and minimap at
                // X=800 with width 400 give left 800 and right 0, so the panel is at X=0 with
                // width min(800, 400) = 400.
                int SpaceOnTheLeft = (m_RectMiniMapTile.X - m_RectMapTile.X);
                int SpaceOnTheRight = m_RectMapTile.Width - (m_RectMiniMapTile.X - m_RectMapTile.X + m_RectMiniMapTile.Width);

                if (SpaceOnTheLeft > SpaceOnTheRight)
                {
                    rect.X = 0;

                    if (SpaceOnTheLeft < (m_RectMapTile.Width / 3))
                    {
                        rect.Width = SpaceOnTheLeft;
                    }
                    else
                    {
                        rect.Width = m_RectMapTile.Width / 3;
                    }
                }
                else
                {
                    if (SpaceOnTheRight < (m_RectMapTile.Width / 3))
                    {
                        rect.Width = SpaceOnTheRight;
                    }
                    else
                    {
                        rect.Width = m_RectMapTile.Width / 3;
                    }
                    rect.X = m_RectMapTile.X + m_RectMapTile.Width - rect.Width;
                }
            }
            else
            {
                // Without a minimap, the panel is a third of the map width at X=0. In every case
                // it spans the full map height.
                rect.Width = (m_RectMapTile.Width / 3);
            }
            rect.Height = m_RectMapTile.Height;

            // Fixed text drawn in the panel. It is not taken from map data.
            string strMapInfo = "맵정보 출력에 대한 Test String 입니다. 기본 지원은 한줄로 이루어진 String 입니다. 맵정보 출력은 console의 ini 파일에서 Console항목에 DISPLAY_MAP_INFO를 추가하시면 됩니다.";

            int pitch = 0;
            System.IntPtr ptr = System.IntPtr.Zero;

            ptr = m_texMapInfo.LockRectangle(0, LockFlags.Discard, out pitch);

            // Here the texture has many rows, so the bitmap uses the locked pitch as its stride
            // rather than width*4.
            if (pitch != 0 && ptr != System.IntPtr.Zero)
            {
                using (Bitmap bitmap = new Bitmap(m_texMapInfo.nWidth,
                    m_texMapInfo.nHeight,
                    pitch,
                    PixelFormat.Format32bppPArgb,
                    ptr))
                {
                    using (Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                    {
                        // The texture is cleared fully transparent each frame, so only the panel
                        // shows over the map.
                        graphics.Clear(System.Drawing.Color.FromArgb(0, 0, 0, 0));
                        graphics.FillRectangle(new SolidBrush(System.Drawing.Color.FromArgb(150, 200, 200, 200)), rect);
                        graphics.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.FromArgb(230, 255, 255, 255), 1f), rect);

                        // The text is drawn four times in black, offset by one pixel diagonally,
                        // then once in white on top, which gives it a dark outline on any
                        // background.
                        graphics.DrawString(strMapInfo, fntMapInfo, new SolidBrush(System.Drawing.Color.Black), new RectangleF(rect.X-1, rect.Y-1, rect.Width, rect.Height));
                        graphics.DrawString(strMapInfo, fntMapInfo, new SolidBrush(System.Drawing.Color.Black), new RectangleF(rect.X-1, rect.Y+1, rect.Width, rect.Height));
                        graphics.DrawString(strMapInfo, fntMapInfo, new SolidBrush(System.Drawing.Color.Black), new RectangleF(rect.X+1, rect.Y-1, rect.Width, rect.Height));
                        graphics.DrawString(strMapInfo, fntMapInfo, new SolidBrush(System.Drawing.Color.Black), new RectangleF(rect.X+1, rect.Y+1, rect.Width, rect.Height));

                        graphics.DrawString(strMapInfo, fntMapInfo, new SolidBrush(System.Drawing.Color.White), rect);
                    }
                }
                m_texMapInfo.UnlockRectangle(0);
            }

            // Shares the map sprite with the map composite, but the two Begin/End pairs never
            // overlap because this one finishes inside the map scene.
            m_sptMapTileRenderTarget.Begin(SpriteFlags.SortTexture);
            m_sptMapTileRenderTarget.Draw2DF(m_texMapInfo.PtrOutTexture, new System.Drawing.Rectangle(0, 0, m_RectMapTile.Width, m_RectMapTile.Height), new System.Drawing.SizeF(m_RectMapTile.Width, m_RectMapTile.Height), new System.Drawing.PointF(0, 0), System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb());
            m_sptMapTileRenderTarget.End();
        }

        /// <summary>
        /// Device-loss retry, run at most once per 1000 ms of tick count. The tick is updated
        /// before the capability check, so a failed check also waits a full second before the next
        /// try. Each call that passes both checks rebuilds the device and all its resources through
        /// RestoreDirect3D.
        /// </summary>
        public void CheckCooperativeLevel()
        {
            long tTickCount = CommonLib.Win32API.GetTickCount();
            if (tTickCount - m_lCooperTick > 1000)
            {
                m_lCooperTick = tTickCount;
                int heartbeat = 0;
                CheckDeviceCap(ref heartbeat);
                if (heartbeat <= 0)
                {
                    return;
                }
                
                try
                {
                    LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.THREAD_REPORT, this, "[Thread report] CheckCooperativeLevel Main Thread ID : " + System.AppDomain.GetCurrentThreadId().ToString());
                    
                    // If the constructor never initialised, because capabilities were missing at
                    // startup, initialisation runs here first.
                    if (m_bDxInitSuccess == false)
                    {
                        initDxGraphics();
                    }

                    int iRetVal = 0;
                    int SPG = 0;
                    iRetVal = (int)RestoreDirect3D(m_nAdaptor);

                    // On a successful restore, the lost flag is cleared and rendering and decoders
                    // resume.
                    if (iRetVal == (int)ResultCode.S_OK && SPG == 0)
                    {
                        bDeviceLost = false;
                        ResumeDisplay();
                    }
                }
                catch (System.Exception e)
                {
                    LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.EXCEPTION, this, "[EXCEPTION] DXGraphics.CheckCooperativeLevel : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Asks the render loop to pause and pauses decoder rendering. A repeated call while
        /// already held or holding returns at once. With bRenderWait and no lost device, it polls
        /// every 10 ms for up to about 101 rounds (about one second) until the state leaves
        /// RENDER_HOLD_REQ.
        /// </summary>
        public void HoldDisplay(bool bRenderWait, bool bDevicelost = false)
        {
            if (m_DxState == DxGraphics_State.RENDER_HOLD_REQ ||
                m_DxState == DxGraphics_State.RENDER_LESS)
            {
                LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.THREAD_REPORT, this, "[EXECUTE] DXGraphics.HoldDisplay - already Holded");
                return;
            }

            LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.THREAD_REPORT, this, "[EXECUTE] DXGraphics.HoldDisplay");
            int loop_index = 0;

            m_DxState = DxGraphics_State.RENDER_HOLD_REQ;
            if (bRenderWait)
            {
                if (!bDeviceLost)
                {
                    while (m_DxState == DxGraphics_State.RENDER_HOLD_REQ)
                    {
                        if (loop_index > 100)
                        {
                            LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.THREAD_REPORT, this, "[EXECUTE] DXGraphics.HoldDisplay - Renderless wait count exceeded");
                            break;
                        }

                        if (m_DxState == DxGraphics_State.RENDER_LESS)
                        {
                            break;
                        }

                        System.Threading.Thread.Sleep(10);
                        loop_index++;
                    }
                }
            }

            m_rTileCenter.HoldRenderingOfDecoder();
            // Overwrites the lost flag with the argument, so a call using the default false also
            // clears a flag set earlier.
            bDeviceLost = bDevicelost;
        }

        /// <summary>
        /// Unconditionally returns to RENDER_RUN and restarts decoder rendering, whatever the
        /// current state.
        /// </summary>
        public void ResumeDisplay()
        {
            LogLib.LogManager.OutputDebugString(JCP.DEBUG_LOG_TYPE.THREAD_REPORT, this, "[EXECUTE] DXGraphics.ResumeDisplay");
            
            m_DxState = DxGraphics_State.RENDER_RUN;
            m_rTileCenter.ResumeRenderingOfDecoder();
        }

        /// <summary>
        /// Only raises the request. The capture happens on the next successful normal-rate Present.
        /// </summary>
        public void GetScreenCapture()
        {
            m_bScreenCapture = true;
        }

        /// <summary>
        /// Copies the back buffer into a system-memory texture at the device's size, wraps the
        /// locked memory in a Bitmap using its pitch, and encodes it as a BMP file in memory. The
        /// bytes are copied into a fresh array and passed to deleResScreenCapture. Because this
        /// runs inside Present's shared lock, every screen's device work waits until the callback
        /// returns. The request flag is cleared even when no device is held.
        /// </summary>
        public unsafe void GetDeviceBackbufferImage()
        {
            if (dxDevice != null)
            {
                DxTexture tDxTexture = new DxTexture(dxDevice.PtrOutDevice, dxDevice.nWidth, dxDevice.nHeight, 0, Usage.None, DxLibDirect3D.Format.A8R8G8B8, Pool.SystemMemory);
                dxDevice.GetBackBufferData(tDxTexture.PtrOutTexture);
                int pitch = 0;
                IntPtr ptr = System.IntPtr.Zero;

                ptr = tDxTexture.LockRectangle(0, LockFlags.Discard, out pitch);
                if (pitch != 0 && ptr != System.IntPtr.Zero)
                {
                    using (Bitmap bitmap = new Bitmap(tDxTexture.nWidth,
                                                        tDxTexture.nHeight,
                                                        pitch,
                                                        PixelFormat.Format32bppPArgb,
                                                        ptr))
                    {
                        using (MemoryStream mStream = new MemoryStream())
                        {
                            bitmap.Save(mStream, ImageFormat.Bmp);
                            byte[] tmpImage = mStream.ToArray();
                            if (tmpImage != null)
                            {
                                // Growing an empty array to the encoded length and copying through
                                // a pinned pointer produces a separate byte-for-byte copy, so the
                                // callback never sees the encoder's buffer.
                                byte[] bytes = new byte[0];
                                System.Array.Resize<byte>(ref bytes, tmpImage.Length);
                                fixed (byte* dest = bytes)
                                {
                                    IntPtr bytesPtr = new IntPtr(dest);
                                    System.Runtime.InteropServices.Marshal.Copy(tmpImage, 0, bytesPtr, tmpImage.Length);
                                    if (deleResScreenCapture != null)
                                    {
                                        deleResScreenCapture(ref bytes);
                                    }
                                }
                            }
                            System.Array.Resize<byte>(ref tmpImage, 0);
                            tmpImage = null;
                        }
                    }
                    tDxTexture.UnlockRectangle(0);
                }
                tDxTexture.Dispose();
            }
            m_bScreenCapture = false;
        }

        /// <summary>
        /// Receives the complete BMP file bytes, header included. The array is passed by ref, so
        /// the callback may swap it.
        /// </summary>
        public delegate void DeleResScreenCapture(ref byte[] arrBitmap);
        public DeleResScreenCapture deleResScreenCapture;

        /// <summary>
        /// Called on every DrawScene but does work only when a colour change was requested. It
        /// repaints the ten event colour textures in place, sends the same colours to TileCenter
        /// and marks them changed there.
        /// </summary>
        public void UpdateEventColor()
        {
            if (m_bNeedUpdateEventColor)
            {
                // The flag is cleared before repainting, so a request raised while the textures
                // are being repainted triggers another pass on the next frame.
                m_bNeedUpdateEventColor = false;

                //DEVICE_SENSOR_COLOR Background
                SetCommTextureColor(COMMON_TEXTURE_INDEX.EVENT_DEVICE_SENSOR, m_color_DeviceSensor);

                //CAMERA_MOTION_DETECT_COLOR Background
                SetCommTextureColor(COMMON_TEXTURE_INDEX.EVENT_CAMERA_MOTION_DETECTION, m_color_CameraMotionDetect);

                //CAMERA_VIDEOLOSS_COLOR Background
                SetCommTextureColor(COMMON_TEXTURE_INDEX.EVENT_CAMERA_VIDEO_LOSS, m_color_CameraVideoLoss);

                //CAMERA_VIDEO_ANALYSIS_COLOR Background
                SetCommTextureColor(COMMON_TEXTURE_INDEX.EVENT_CAMERA_VIDEO_ANALYSIS, m_color_CameraVideoAnalysis);

                //CAMERA_AUDIO_DETECT_COLOR Background
                SetCommTextureColor(COMMON_TEXTURE_INDEX.EVENT_CAMERA_AUDIO_DETECTION, m_color_CameraAudioDetect);

                //External_Disable_Color Background
                SetCommTextureColor(COMMON_TEXTURE_INDEX.EXTERNAL_DISABLE_COLOR, m_color_External);

                //Intrusion_Detect_Color Background
                SetCommTextureColor(COMMON_TEXTURE_INDEX.INTRUSION_DETECTION, m_color_Intrusion_Detect);

                //CAMERA_VA_DWELL Background
                SetCommTextureColor(COMMON_TEXTURE_INDEX.CAMERA_VA_DWELL, m_color_VA_Dwell);
                
                //CAMERA_VA_OCCUPY Background
                SetCommTextureColor(COMMON_TEXTURE_INDEX.CAMERA_VA_OCCUPY, m_color_VA_Occupy);

                //Camera_VA_Fog_Detect Background
                SetCommTextureColor(COMMON_TEXTURE_INDEX.EVENT_CAMERA_FOG_DETECTION, m_color_FogDetect);

                m_rTileCenter.SetTileEventColor(
                    m_color_DeviceSensor,
                    m_color_CameraMotionDetect,
                    m_color_CameraVideoLoss,
                    m_color_CameraVideoAnalysis,
                    m_color_CameraAudioDetect,
                    m_color_External,
                    m_color_Intrusion_Detect,
                    m_color_VA_Dwell,
                    m_color_VA_Occupy,
                    m_color_FogDetect);

                // Tells TileCenter that its stored event colours were replaced.
                m_rTileCenter.m_bEventColorChanged = true;
            }
        }

        /// <summary>
        /// Returns the live common texture array itself, so callers see every later repaint and
        /// rebuild.
        /// </summary>
        public DxTexture[] lstTexture
        {
            get
            {
                return m_lstCommTexture;
            }
        }

        #region Properties
        public DxLibDirect3D.Format PixFormat
        {
            get
            {
                return m_PixFormat;
            }
        }

        /// <summary>
        /// Read through the current handle on every access. It is null whenever this screen holds
        /// no handle, which is what the null checks throughout the class rely on.
        /// </summary>
        public DxDevice dxDevice
        {
            get
            {
                if (m_DxDeviceHandle != null)
                {
                    return m_DxDeviceHandle.m_DxDevice;
                }
                return null;
            }
        }

        public DxSprite dxSprite
        {
            get
            {
                return m_DxSprite;
            }
        }

        public DxLine dxLine
        {
            get
            {
                return m_DxLine;
            }
        }

        public DxFont dxFont
        {
            get
            {
                return m_DxFont;
            }
        }

        public DxSound.Device DsDevice
        {
            get
            {
                return m_DsDevice;
            }
        }

        /// <summary>
        /// Set-only. The new mode takes effect on the next DrawScene and Present.
        /// </summary>
        public SCREEN_MODE nScreenMode
        {
            set
            {
                m_nScreenMode = value;
            }
        }
        #endregion

        /// <summary>
        /// Also set by CheckCooperativeLevel after a restore and overwritten by HoldDisplay.
        /// </summary>
        public bool bDeviceLost
        {
            get
            { return m_bDeviceLost; }
            set
            {
                m_bDeviceLost = value;
            }
        }

        /// <summary>
        /// DrawScene decides whether to reallocate the map target by comparing this field with the
        /// map tile's size. Setting it to the map tile's size before the next frame therefore skips
        /// the resize, and the target keeps its old dimensions.
        /// </summary>
        public System.Drawing.Rectangle RectMapTile
        {
            get
            {
                return m_RectMapTile;
            }
            set
            {
                m_RectMapTile = value;
            }
        }

        /// <summary>
        /// Read by RenderMapInfo to place the panel beside the minimap. DrawScene overwrites it
        /// from the minimap tile on each minimap frame.
        /// </summary>
        public System.Drawing.Rectangle RectMiniMapTile
        {
            get
            {
                return m_RectMiniMapTile;
            }
            set
            {
                m_RectMiniMapTile = value;
            }
        }
    }
}
