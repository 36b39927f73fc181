/*
 * Runs per-tile fisheye dewarping through native FilterLib entry points, choosing one of two
 * engines by the shape of the input frame. CreateFisheye obtains a handle and resets interaction
 * and PTZ state. Configuration (FisheyeSetParameter, SetLensSize), PTZ requests (SetPreset,
 * SetAutoHome, PtzEvent) and mouse input only change fields. RunFisheye must then be called once
 * per frame: it checks sizes and mode, pushes any pending state to the engine, applies drag
 * offsets scaled by the received frame rate, and renders into the caller's output frame. Every
 * native call in every instance is serialized through one static lock, and ReleaseFisheye returns
 * the object to its pre-create state.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;

using CommonLib;
using CommonLib.Channels.Entities;
using LogLib;
using LOG_TYPE = LogLib.LOG_TYPE;

namespace XTile
{
    /// <summary>
    /// Pan, tilt and zoom for one dewarped view. FilterLib receives it as a raw block copied with
    /// Marshal.StructureToPtr. C# structs are laid out sequentially by default, so the block is
    /// three consecutive doubles (24 bytes from Marshal.SizeOf). The Cynelor calls take floats
    /// instead, so the values are narrowed when sent and widened when read back.
    /// </summary>
    public struct Fisheye_PTZ_VALUE
    {
        /// <summary>
        /// Centred at 0.5 when a handle is first initialized without a preset. During a left drag
        /// it is clamped to 0..1 only for wall mounts.
        /// </summary>
        public double m_pan;
        /// <summary>
        /// Centred at 0.5 on first init. A left drag moves it opposite to the vertical mouse
        /// offset.
        /// </summary>
        public double m_tilt;
        /// <summary>
        /// Kept between m_nMinZoom and m_nMaxZoom by the right-drag path. A zoom-x1 request sets it
        /// to m_nMinZoom.
        /// </summary>
        public double m_zoom;
    };

    /// <summary>
    /// Wraps one native dewarping handle per tile. A square input frame selects the Cynelor engine;
    /// any other shape selects the FilterLib dewarping interface. Setup calls only record state in
    /// flags, and RunFisheye applies it on the next frame.
    /// </summary>
    public class Fisheye
    {
        //! fisheye library loading function lock
        public static object hFisheyeLibFnLock = new object();

        // view mode not supported for Cynelor lenses
        private const DEWARP_VIEWMODE_TYPE CYNELOR_UNSUPPORTED_VIEWMODE = (DEWARP_VIEWMODE_TYPE)2;

        /// <summary>
        /// Returns the FilterLib dewarping handle stored in m_hDewarping when the input frame is
        /// not square.
        /// </summary>
        [DllImport("FilterLib.dll",  CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Fisheye_CreateDewarpingInterface();

        /// <summary>
        /// Called only under the static lock. ReleaseFisheye then frees the input and output
        /// descriptor blocks that were handed to this handle.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Fisheye_ReleaseDewarpingInterface(IntPtr hDewarping);

        /// <summary>
        /// Takes a FisheyePositionType converted to int by ConvertPostionType.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Fisheye_SetCameraPosition(IntPtr hDewarping, int Position);

        /// <summary>
        /// Takes a FisheyeViewType converted to int by ConvertViewType, not the
        /// DEWARP_VIEWMODE_TYPE value.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Fisheye_SetViewType(IntPtr hDewarping, int View);

        /// <summary>
        /// Fills View by reference. RunFisheye compares it with the wanted view before sending
        /// position and view again.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Fisheye_GetViewType(IntPtr hDewarping, ref int View);

        /// <summary>
        /// nPtzValue points at an unmanaged copy of Fisheye_PTZ_VALUE. Each caller allocates it
        /// with AllocHGlobal and frees it after the call.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Fisheye_SetPtzPosition(IntPtr hDewarping, int View, int display_index, IntPtr nPtzValue);

        /// <summary>
        /// Writes into the block at nPtzValue, which callers then read back with
        /// Marshal.PtrToStructure.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Fisheye_GetPtzPosition(IntPtr hDewarping, int View, int display_index, IntPtr nPtzValue);

        /// <summary>
        /// InBuffer points at a marshaled Fisheye_Buffer whose data field holds the caller's frame
        /// pointer. The block is reused between frames.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Fisheye_SetInputParams(IntPtr hDewarping, IntPtr InBuffer);

        /// <summary>
        /// Same contract as the input call, for the output descriptor sized m_nOutWidth by
        /// m_nOutHeight.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Fisheye_SetOutputParams(IntPtr hDewarping, IntPtr OutBuffer);

        /// <summary>
        /// Receives m_nMinZoom and m_nMaxZoom during the first RunFisheye after CreateFisheye.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Fisheye_SetZoomLimits(IntPtr hDewarping, float zoomMin, float zoomMax);

        /// <summary>
        /// Called once per frame as the last FilterLib step, after the input and output descriptors
        /// have been bound.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Fisheye_Update(IntPtr hDewarping);

		/// <summary>
		/// Receives m_sizeLens, so SetLensSize must have supplied a non-zero size before pending
		/// settings can be applied.
		/// </summary>
		[DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Fisheye_SetCameraMaxResolution(IntPtr hDewarping, int Width, int Height);

        //Only use cynelor fisheye lens
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Fisheye_Cynelor_CreateFisheye();

        /// <summary>
        /// Counterpart of Fisheye_Cynelor_CreateFisheye. ReleaseFisheye calls it only when
        /// m_bIsCynelorLens is set.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Fisheye_Cynelor_DestroyFisheye(IntPtr hDewarping);

        /// <summary>
        /// Takes a FisheyeCynelorViewMode from ConvertViewMode, which combines mount position and
        /// view type into one value.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Fisheye_Cynelor_ChangeViewMode(IntPtr hDewarping, int view);

        /// <summary>
        /// Filled by reference. RunFisheye calls ChangeViewMode only when this differs from the
        /// wanted mode.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Fisheye_Cynelor_GetViewMode(IntPtr hDewarping, ref int view);

        /// <summary>
        /// Receives pointer events with integer event codes. MouseDown, MouseUp and MouseMove are
        /// the only senders.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Fisheye_Cynelor_MouseEvent(IntPtr hDewarping, int eventType, int xPos, int yPos);

        /// <summary>
        /// A false result is logged by MouseWheel and has no other effect.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool Fisheye_Cynelor_MouseWheel(IntPtr hDewarping, int zDelta, int xPos, int yPos);

        /// <summary>
        /// Renders the source frame into the destination frame. The screen size passed is the tile
        /// size, and RunFisheye passes -1 for nPitch.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool Fisheye_Cynelor_DrawMemory(IntPtr hDewarping, int nScreenWidth, int nScreenHeight, int nSrcWidth, int nSrcHeight, IntPtr pInput, int nDstWidth, int nDstHeight,
            IntPtr pOutput, int nPitch);

        /// <summary>
        /// Sets PTZ for one target index. Every caller in this class passes index 0 and logs a
        /// false result or ignores it.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool Fisheye_Cynelor_SetPtzPosition(IntPtr hDewarping, int nTargetIdx, float fPan, float fTilt, float fZoom);

        /// <summary>
        /// Reads PTZ for one target index into the three floats. A false result leaves them at the
        /// values the caller passed in.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool Fisheye_Cynelor_GetPtzPosition(IntPtr hDewarping, int nTargetIdx, ref float fPan, ref float fTilt, ref float fZoom);

        // Dewarp 
        private IntPtr m_hDewarping = System.IntPtr.Zero;

        /// <summary>
        /// True after create and release. Cleared by the first RunFisheye that reaches the init
        /// step. SetPreset also reads it to tell whether a preset must survive the next
        /// CreateFisheye.
        /// </summary>
        private bool m_bNeedInit = true;

        /// <summary>
        /// The four sizes come from CreateFisheye. RunFisheye rejects any frame whose sizes differ,
        /// so a resolution change needs ReleaseFisheye and then CreateFisheye.
        /// </summary>
        public uint m_nWidth;
        public uint m_nHeight;
        public uint m_nOutWidth;
        public uint m_nOutHeight;

        /// <summary>
        /// Starts at _360, which RunFisheye refuses with ERR_NOT_INITALIZED. A different view must
        /// be set through FisheyeSetParameter before anything renders.
        /// </summary>
        public DEWARP_VIEWMODE_TYPE m_ViewType = DEWARP_VIEWMODE_TYPE._360;

        /// <summary>
        /// Marks settings that RunFisheye still has to push: view mode, lens resolution and buffer
        /// bindings. It stays set across frames until that block completes, so a zero lens size
        /// makes every frame retry.
        /// </summary>
        public bool m_bNeedSet = false;

        /// <summary>
        /// Replaced by FisheyeSetParameter. CreateFisheye resets these only when no settings are
        /// pending.
        /// </summary>
        public FISHEYE_LENS_TYPE m_LensType = FISHEYE_LENS_TYPE.CEILING;
        /// <summary>
        /// NONE blocks RunFisheye. FisheyeSetParameter never produces NONE because ConvertLocation
        /// maps unknown install types to CEILING.
        /// </summary>
        public FISHEYE_LOCATION_TYPE m_Position = FISHEYE_LOCATION_TYPE.NONE;

        /// <summary>
        /// With FilterLib this holds an AllocHGlobal block with the marshaled input descriptor.
        /// With Cynelor it holds the caller's raw frame pointer, set again every frame.
        /// </summary>
        private IntPtr m_intPtrStInputBuf = IntPtr.Zero;
        /// <summary>
        /// Same dual role as the input field, for the output descriptor or output frame.
        /// </summary>
        private IntPtr m_intPtrStOutputBuf = IntPtr.Zero;
        /// <summary>
        /// Passed to the FilterLib PTZ calls. The Cynelor path forces it to 0 before each call, and
        /// drags run only while it is non-negative.
        /// </summary>
        public int m_nDisplayIndex = 0;
        /// <summary>
        /// Upper and lower zoom bounds. Both are reset to 10 and 1 on create and release and
        /// enforced only by the right-drag path.
        /// </summary>
        private float m_nMaxZoom = 10;
        private float m_nMinZoom = 1;
        public bool m_bIsAreaZoom = false;
        /// <summary>
        /// One-shot request: the next RunFisheye sets zoom to m_nMinZoom, keeps pan and tilt, and
        /// clears the flag.
        /// </summary>
        public bool m_bZoomX1 = false;

        /// <summary>
        /// Local copy of the engine's PTZ. Drag paths refresh it from the engine before changing
        /// it, and SetPreset writes the target values into it.
        /// </summary>
        private Fisheye_PTZ_VALUE m_fisheyePTZvalue = new Fisheye_PTZ_VALUE();
        /// <summary>
        /// Left drag: set by MouseDown (FilterLib) or a "Move" PtzEvent. Each frame RunFisheye
        /// turns the stored offset into pan and tilt changes.
        /// </summary>
        private bool m_LbtnDown = false;
        /// <summary>
        /// Right drag: set by a "ZoomIn" or "ZoomOut" PtzEvent. Each frame RunFisheye turns the
        /// vertical offset into zoom changes.
        /// </summary>
        private bool m_RbtnDown = false;

        /// <summary>
        /// Press point recorded by MouseDown. MouseMove subtracts it from the current point to get
        /// m_MoveX and m_MoveY.
        /// </summary>
        private int m_MouseX;
        private int m_MouseY;
        private int m_MoveX;
        private int m_MoveY;

        /// <summary>
        /// Pending preset. While set, the init step does not centre PTZ and the settings step does
        /// not overwrite the cached PTZ with the engine's values.
        /// </summary>
        private bool m_bIsPreset = false;
        /// <summary>
        /// Set when a preset arrives before the engine is ready, so CreateFisheye keeps the preset
        /// values instead of zeroing them. Cleared only by StopPreset and ReleaseFisheye.
        /// </summary>
        private bool m_bPresetReserved = false;
        private Fisheye_PTZ_VALUE m_fisheyePTZ_Home_value = new Fisheye_PTZ_VALUE();

        /// <summary>
        /// Set when RunFisheye returns ERR_NOT_PANOMORPH and never cleared by RunFisheye itself,
        /// only by CreateFisheye and ReleaseFisheye.
        /// </summary>
        public bool m_bErrNotPanomorph = false;

        /// <summary>
        /// Sent as the camera maximum resolution on the FilterLib path. A zero dimension stops the
        /// pending-settings step with ERR_NOT_INITALIZED.
        /// </summary>
        private System.Drawing.Size m_sizeLens = new Size(0, 0);
        /// <summary>
        /// Chosen by CreateFisheye from the frame shape, and it decides which native API every
        /// later call uses.
        /// </summary>
        public bool m_bIsCynelorLens = true;
        /// <summary>
        /// One-shot request to move to m_fisheyePTZ_Home_value on the next frame that has no
        /// zoom-x1 or preset pending.
        /// </summary>
        private bool m_bAutoHome = false;

        /// <summary>
        /// Frame addresses, as int, last bound to the FilterLib input and output descriptors. 0
        /// means nothing bound yet. A different address makes RunFisheye rebind.
        /// </summary>
        private int nInBuf = 0;
        private int nOutBuf = 0;

        /// <summary>
        /// Acts only when no handle exists, so a second call with new sizes does nothing until
        /// ReleaseFisheye. For example, 1920x1920 selects Cynelor, while 1920x1080 or 0x0 selects
        /// FilterLib.
        /// </summary>
        public void CreateFisheye(int nWidth, int nHeight, int nOutWidth, int nOutHeight)
        {
            if (m_hDewarping == System.IntPtr.Zero)
            {
                // A square, non-zero input frame is the only case that selects the Cynelor engine.
                // A zero or non-square size falls through to the FilterLib interface.
                if (nWidth != 0 && nHeight != 0 && nWidth == nHeight)
                {
                    m_bIsCynelorLens = true;

                    // The handle is tested again inside the static lock, so two threads calling at
                    // once create only one native instance.
                    lock (Fisheye.hFisheyeLibFnLock)
                    {
                        if (m_hDewarping == System.IntPtr.Zero)
                        {
                            //Cynelor lens RunFisheye 
                            m_hDewarping = Fisheye_Cynelor_CreateFisheye();
                        }
                    }
                }
                else
                {                
                    m_bIsCynelorLens = false;

                    lock (Fisheye.hFisheyeLibFnLock)
                    {
                        if (m_hDewarping == System.IntPtr.Zero)
                        {
                            m_hDewarping = Fisheye_CreateDewarpingInterface();
                        }
                    }
                }

                // The sizes are stored even if native creation returned zero. RunFisheye then
                // returns ERR_OUT_OF_MEMORY on every frame.
                m_nWidth = (uint)nWidth;
                m_nHeight = (uint)nHeight;
                m_nOutWidth = (uint)nOutWidth;
                m_nOutHeight = (uint)nOutHeight;
                m_bNeedInit = true;

                // If FisheyeSetParameter ran before this create, m_bNeedSet is already true and
                // its lens and position are kept. Otherwise they are reset and marked for the
                // first RunFisheye.
                if(m_bNeedSet == false)
                {
                    m_Position = FISHEYE_LOCATION_TYPE.NONE;
                    m_LensType = FISHEYE_LENS_TYPE.DEFAULT;
                    m_bNeedSet = true;
                }
                m_nMaxZoom = 10;
                m_nMinZoom = 1;
                m_bIsAreaZoom = false;
                m_bZoomX1 = false;
                m_LbtnDown = false;
                m_RbtnDown = false;
                // A preset reserved by SetPreset before the engine was ready keeps its pan, tilt
                // and zoom through creation.
                if (!m_bPresetReserved)
                {
                    m_fisheyePTZvalue.m_pan = 0.0;
                    m_fisheyePTZvalue.m_tilt = 0.0;
                    m_fisheyePTZvalue.m_zoom = 0.0;
                }
                m_bErrNotPanomorph = false;
            }
        }

        /// <summary>
        /// Frees the native handle and, for the FilterLib engine only, the descriptor blocks. The
        /// Cynelor path stores the caller's frame pointers in those fields, so they must not be
        /// freed there.
        /// </summary>
        public void ReleaseFisheye()
        {
            if (m_hDewarping != System.IntPtr.Zero)
            {
                if (m_bIsCynelorLens)
                {
                    //Cynelor lens RunFisheye 
                    lock (Fisheye.hFisheyeLibFnLock)
                    {
                        Fisheye_Cynelor_DestroyFisheye(m_hDewarping);
                    }
                }
                else
                {
                    lock (Fisheye.hFisheyeLibFnLock)
                    {
                        Fisheye_ReleaseDewarpingInterface(m_hDewarping);
                    }

                    if (m_intPtrStInputBuf != System.IntPtr.Zero)
                    {
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(m_intPtrStInputBuf);
                    }

                    if (m_intPtrStOutputBuf != System.IntPtr.Zero)
                    {
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(m_intPtrStOutputBuf);
                    }
                }

                // Every field returns to its pre-create value, including m_bNeedSet, so the next
                // CreateFisheye resets lens and position as it does the first time.
                m_hDewarping = System.IntPtr.Zero;
                m_intPtrStInputBuf = IntPtr.Zero;
                m_intPtrStOutputBuf = IntPtr.Zero;

                m_nWidth = 0;
                m_nHeight = 0;
                m_nOutWidth = 0;
                m_nOutHeight = 0;
                m_bNeedInit = true;
                m_Position = FISHEYE_LOCATION_TYPE.NONE;
                m_LensType = FISHEYE_LENS_TYPE.DEFAULT;
                m_bNeedSet = false;

                m_nMaxZoom = 10;
                m_nMinZoom = 1;
                m_bIsAreaZoom = false;
                m_bZoomX1 = false;
                m_LbtnDown = false;
                m_RbtnDown = false;
                m_fisheyePTZvalue.m_pan = 0.0;
                m_fisheyePTZvalue.m_tilt = 0.0;
                m_fisheyePTZvalue.m_zoom = 0.0;
                m_bIsPreset = false;
                m_bPresetReserved = false;
                m_bErrNotPanomorph = false;
                m_bAutoHome = false;
            }
        }

        /// <summary>
        /// Returns the output width FilterLib accepts for an input width, halved further for SR
        /// views. For example, 1920 gives 1280, or 640 in SR. Width 1280 also depends on height:
        /// 1280x720 gives 800 (SR 320) and other heights give 1024 (SR 640). An unlisted width
        /// gives 0, so RunFisheye returns ERR_OUT_BUF_INVALID.
        /// </summary>
        public uint FishEyeCalcWidth(uint nWidth, uint nHeight)
        {
            FisheyeViewType viewType = ConvertViewType(m_ViewType);
            switch (nWidth)
            {
                case 2560:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 1024;
                    else
                        return 2048;
                case 2048:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 800;
                    else
                        return 1600;
                case 1920:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 640;
                    else
                        return 1280;
                case 1600:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 640;
                    else
                        return 1280;
                case 1280:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                    {
                        if (nHeight == 720)
                            return 320;
                        else
                            return 640;
                    }
                    else if (nHeight == 720)
                        return 800;
                    else
                        return 1024;
                case 1024:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 320;
                    else
                        return 800;
                case 800:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 320;
                    else
                        return 640;
                case 720:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 160;
                    else
                        return 320;
                case 640:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 160;
                    else
                        return 320;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns the output height FilterLib accepts for an input height. SR and SP views get the
        /// smaller value. For example, 1080 gives 960, or 480 for SR and SP, so a 1920x1080 DP
        /// frame must have a 1280x960 output. An unlisted height gives 0 and the frame is rejected.
        /// </summary>
        public uint FishEyeCalcHeight(uint nHeight)
        {
            FisheyeViewType viewType = ConvertViewType(m_ViewType);
            switch (nHeight)
            {
                case 2048:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 768;
                    else if (viewType == FisheyeViewType.E_VIEW_SP)
                        return 768;
                    else
                        return 1536;
                case 1536:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 600;
                    else if (viewType == FisheyeViewType.E_VIEW_SP)
                        return 600;
                    else
                        return 1200;
                case 1200:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 480;
                    else if (viewType == FisheyeViewType.E_VIEW_SP)
                        return 480;
                    else
                        return 960;
                case 1080:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 480;
                    else if (viewType == FisheyeViewType.E_VIEW_SP)
                        return 480;
                    else
                        return 960;
                // At 1024 and 960, SP gives 384 while SR gives 480. At 768 and 720, SP gives 300
                // while SR gives 240.
                case 1024:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 480;
                    else if (viewType == FisheyeViewType.E_VIEW_SP)
                        return 384;
                    else
                        return 768;
                case 960:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 480;
                    else if (viewType == FisheyeViewType.E_VIEW_SP)
                        return 384;
                    else
                        return 768;
                case 768:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 240;
                    else if (viewType == FisheyeViewType.E_VIEW_SP)
                        return 300;
                    else
                        return 600;
                case 720:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 240;
                    else if (viewType == FisheyeViewType.E_VIEW_SP)
                        return 300;
                    else
                        return 600;
                case 600:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 240;
                    else if (viewType == FisheyeViewType.E_VIEW_SP)
                        return 240;
                    else
                        return 480;
                case 480:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 120;
                    else if (viewType == FisheyeViewType.E_VIEW_SP)
                        return 120;
                    else
                        return 240;
                case 360:
                    if (viewType == FisheyeViewType.E_VIEW_SR)
                        return 120;
                    else if (viewType == FisheyeViewType.E_VIEW_SP)
                        return 120;
                    else
                        return 240;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Checks are ordered: handle, then sizes against CreateFisheye, then shape, then the
        /// FilterLib output table, then mode. Each failure returns before any native call. After
        /// that, init, pending settings, one PTZ request, drag handling and rendering run in this
        /// order. The PTZ and drag steps rely on the engine mode set by the first two.
        /// </summary>
        public unsafe ErrorCode RunFisheye(byte* pInbuf, byte* pOutBuf, int nWidth, int nHeight, int nOutWidth, int nOutHeight, int nTileWidth, int nTileHeight, int nAvgReceivedFPS)
        {
            // error check
            if (m_hDewarping == System.IntPtr.Zero)
                return ErrorCode.ERR_OUT_OF_MEMORY;

            // All four sizes must equal the values from CreateFisheye, even when the frame itself
            // is valid.
            if (m_nWidth != nWidth || m_nHeight != nHeight || m_nOutWidth != nOutWidth || m_nOutHeight != nOutHeight)
                return ErrorCode.ERR_IN_BUF_INVALID;

            if (m_bIsCynelorLens)
            {
                // Only a square frame suits the Cynelor engine. A mismatch sets the sticky
                // m_bErrNotPanomorph flag.
                if (m_nWidth != m_nHeight)
                {
                    m_bErrNotPanomorph = true;
                    return ErrorCode.ERR_NOT_PANOMORPH;
                }
            }
            else
            {
                // A zero output dimension on the FilterLib path also reports ERR_NOT_PANOMORPH and
                // sets the same flag.
                if (m_nOutWidth == 0 || m_nOutHeight == 0)
                {
                    m_bErrNotPanomorph = true;
                    return ErrorCode.ERR_NOT_PANOMORPH;
                }
            }            

            if (!m_bIsCynelorLens)
            {
                // The output must match the table exactly for the current m_ViewType. Changing the
                // view between SR and other modes therefore changes the output size the caller
                // must supply.
                if (m_nOutWidth != FishEyeCalcWidth(m_nWidth, m_nHeight) || m_nOutHeight != FishEyeCalcHeight(m_nHeight))
                    return ErrorCode.ERR_OUT_BUF_INVALID;
            }

            // Taken once so every later step in this frame uses the same view and position, even
            // if another thread changes the fields meanwhile.
            DEWARP_VIEWMODE_TYPE viewType = m_ViewType;
            FISHEYE_LOCATION_TYPE position = m_Position;
            // Nothing renders until FisheyeSetParameter has set a position and a view other than
            // _360.
            if (position == FISHEYE_LOCATION_TYPE.NONE || viewType == DEWARP_VIEWMODE_TYPE._360)
                return ErrorCode.ERR_NOT_INITALIZED;

            if (viewType == DEWARP_VIEWMODE_TYPE._360 || position == FISHEYE_LOCATION_TYPE.NONE)
            {
                return ErrorCode.ERR_NOT_INITALIZED;
            }                

            if (m_bIsCynelorLens)
            {
                // The Cynelor engine needs a tile of at least 320x180 and a non-GROUND position,
                // and it does not take view mode 2.
                if (nTileWidth == 0 || nTileHeight == 0 || nTileWidth < 320 || nTileHeight < 180 || position == FISHEYE_LOCATION_TYPE.GROUND || viewType == CYNELOR_UNSUPPORTED_VIEWMODE)
                    return ErrorCode.ERR_NOT_SUPPORT;
            }

            // Any exception inside is logged with its stack trace, and the method still returns
            // ERR_OK.
            try
            {
                // Runs once per handle. It sends position, view and zoom limits (FilterLib) or the
                // combined mode (Cynelor) before PTZ is set.
                if (m_bNeedInit)
                {
                    if (!m_bIsCynelorLens)
                    {
                        lock (Fisheye.hFisheyeLibFnLock)
                        {
                            // set camera position
                            Fisheye_SetCameraPosition(m_hDewarping, (int)ConvertPostionType(position));
                            // set view type
                            Fisheye_SetViewType(m_hDewarping, (int)ConvertViewType(viewType));
                            // set min zoom, max zoom
                            Fisheye_SetZoomLimits(m_hDewarping, m_nMinZoom, m_nMaxZoom);
                        }
                    }
                    else
                    {
                        lock (Fisheye.hFisheyeLibFnLock)
                        {
                            // set camera position , set view type
                            Fisheye_Cynelor_ChangeViewMode(m_hDewarping, (int)ConvertViewMode(position, viewType));
                        }
                    }
            
                    // Without a pending preset, the view starts centred (pan and tilt 0.5) at
                    // minimum zoom on display 0. With a preset, the preset step below sets the
                    // position instead.
                    if (m_bIsPreset == false)
                    {
                        m_nDisplayIndex = 0;
                        m_fisheyePTZvalue.m_pan = 0.5;
                        m_fisheyePTZvalue.m_tilt = 0.5;
                        m_fisheyePTZvalue.m_zoom = m_nMinZoom;

                        if (m_bIsCynelorLens)
                        {
                            m_nDisplayIndex = 0;
                            lock (Fisheye.hFisheyeLibFnLock)
                            {
                                if (!Fisheye_Cynelor_SetPtzPosition(m_hDewarping, m_nDisplayIndex, (float)m_fisheyePTZvalue.m_pan, (float)m_fisheyePTZvalue.m_tilt, (float)m_fisheyePTZvalue.m_zoom))
                                {
                                    LogManager.OutputDebugString(LOG_TYPE.ERROR, this, "[EXCEPTION] Failed to set PTZ for Cynelor lens fisheye");
                                }
                            }
                        }
                        else
                        {
                            // The PTZ struct is copied into a temporary unmanaged block for the
                            // call and freed right after. If allocation fails, the centring is
                            // skipped silently.
                            IntPtr m_intptrPTZvalue = Marshal.AllocHGlobal(Marshal.SizeOf(m_fisheyePTZvalue));
                            if (m_intptrPTZvalue != IntPtr.Zero)
                            {
                                Marshal.StructureToPtr(m_fisheyePTZvalue, m_intptrPTZvalue, false);
                                lock (Fisheye.hFisheyeLibFnLock)
                                {
                                    Fisheye_SetPtzPosition(m_hDewarping, (int)ConvertViewType(viewType), m_nDisplayIndex, m_intptrPTZvalue);
                                }
                                Marshal.FreeHGlobal(m_intptrPTZvalue);
                            }
                        }                        
                    }
                    m_bNeedInit = false;
                }

                // Applies settings recorded since the last frame. The Cynelor branch does not use
                // the lens size, but the check still blocks it until a size is set.
                if (m_bNeedSet)
                {
                    if (m_sizeLens.Width == 0 || m_sizeLens.Height == 0)
                    {
                        LogManager.OutputDebugString(LOG_TYPE.ERROR, this, "[XTile / RunFisheye()]: lens size is zero.", default(SUB_LOG_TYPE));                        
                        return ErrorCode.ERR_NOT_INITALIZED;
                    }

                    if (!m_bIsCynelorLens)
                    {
                        // The local snapshot differs from the field only if another thread changed
                        // m_ViewType after the start of this call. The frame is then rejected and
                        // retried next time.
                        if (m_ViewType != viewType)
                            return ErrorCode.ERR_VIEW_TYPE_INVALID;

                        int nSetViewType = (int)ConvertViewType(viewType);
                        int nCheckCurrViewType = 0;

                        lock (Fisheye.hFisheyeLibFnLock)
                        {
                            // Position and view are sent again only when the engine's current view
                            // differs from the wanted one.
                            Fisheye_GetViewType(m_hDewarping, ref nCheckCurrViewType);

                            if (nSetViewType != nCheckCurrViewType)
                            {
                                Fisheye_SetCameraPosition(m_hDewarping, (int)ConvertPostionType(position));
                                Fisheye_SetViewType(m_hDewarping, nSetViewType);
                            }

                            Fisheye_SetCameraMaxResolution(m_hDewarping, m_sizeLens.Width, m_sizeLens.Height);
                        }

                        // Make and Set Fisheye_Buffer - Input

                        Fisheye_Buffer stInputBuff = new Fisheye_Buffer();
                        // Input is described as 4-channel ARGB8888 at the recorded size, with data
                        // pointing straight at the caller's frame.
                        stInputBuff.width = m_nWidth;
                        stInputBuff.height = m_nHeight;
                        stInputBuff.ch = 4;
                        stInputBuff.colorFormat = FisheyeColorFormat.E_COLOR_ARGB_8888;
                        stInputBuff.data = pInbuf;
                        // The descriptor block is allocated once per handle and overwritten
                        // afterwards. ReleaseFisheye frees it.
                        if (m_intPtrStInputBuf == IntPtr.Zero)
                            m_intPtrStInputBuf = Marshal.AllocHGlobal(Marshal.SizeOf(stInputBuff));

                        if (m_intPtrStInputBuf == IntPtr.Zero)
                            return ErrorCode.ERR_OUT_OF_MEMORY;

                        Marshal.StructureToPtr(stInputBuff, m_intPtrStInputBuf, false);
                        lock (Fisheye.hFisheyeLibFnLock)
                        {
                            Fisheye_SetInputParams(m_hDewarping, m_intPtrStInputBuf);
                        }
                        // Recording the bound address lets the per-frame step below skip rebinding
                        // while the caller keeps passing the same frame.
                        nInBuf = (int)pInbuf;

                        // Make and Set Fisheye_Buffer - Output

                        Fisheye_Buffer stOutputBuff = new Fisheye_Buffer();
                        stOutputBuff.width = m_nOutWidth;
                        stOutputBuff.height = m_nOutHeight;
                        stOutputBuff.ch = 4;
                        stOutputBuff.colorFormat = FisheyeColorFormat.E_COLOR_ARGB_8888;
                        stOutputBuff.data = pOutBuf;
                        if (m_intPtrStOutputBuf == IntPtr.Zero)
                            m_intPtrStOutputBuf = Marshal.AllocHGlobal(Marshal.SizeOf((stOutputBuff)));

                        if (m_intPtrStOutputBuf == IntPtr.Zero)
                            return ErrorCode.ERR_OUT_OF_MEMORY;

                        Marshal.StructureToPtr(stOutputBuff, m_intPtrStOutputBuf, false);
                        lock (Fisheye.hFisheyeLibFnLock)
                        {
                            Fisheye_SetOutputParams(m_hDewarping, m_intPtrStOutputBuf);
                        }
                        nOutBuf = (int)pOutBuf;
                    }
                    else
                    {
                        // For the Cynelor engine these fields hold the caller's frame pointers, not
                        // allocated blocks. They are what DrawMemory reads below.
                        m_intPtrStInputBuf = new IntPtr(pInbuf);
                        m_intPtrStOutputBuf = new IntPtr(pOutBuf);

                        // The engine's current mode is read back so ChangeViewMode is called only
                        // on a real change.
                        int nViewMode = 0;
                        lock (Fisheye.hFisheyeLibFnLock)
                        {
                            Fisheye_Cynelor_GetViewMode(m_hDewarping, ref nViewMode);
                        }

                        int nSetViewMode = (int)ConvertViewMode(position, viewType);
                        if (nViewMode != nSetViewMode)
                        {
                            // For the two listed modes the whole output frame is zeroed first,
                            // width times height times 4 bytes. A 1280x960 output, for example,
                            // clears 4,915,200 bytes.
                            if (nSetViewMode == (int)FisheyeCynelorViewMode.CEILING_ORIGINAL_4PTZ || nSetViewMode == (int)FisheyeCynelorViewMode.WALL_ORIGINAL_3PTZ)
                            {
                                uint nOutBufSize = m_nOutWidth * m_nOutHeight * 4;
                                byte* bytePtrInOut = pOutBuf;
                                for (int i = 0; i < nOutBufSize; i++)
                                {
                                    bytePtrInOut[i] = 0;
                                }
                            }

                            // Modifyed position & view type
                            lock (Fisheye.hFisheyeLibFnLock)
                            {
                                Fisheye_Cynelor_ChangeViewMode(m_hDewarping, nSetViewMode);
                            }
                        }
                    }

                    // Without a pending preset, the cached PTZ is refreshed from the engine after
                    // a settings change. On the FilterLib path this happens only in SR view and
                    // for display 0.
                    if (m_bIsPreset == false)
                    {

                        if (m_bIsCynelorLens)    //for cynelor lens fisheye
                        {
                            float pan = 0, tilt = 0, zoom = 0;
                            int nIndex = 0;
                            lock (Fisheye.hFisheyeLibFnLock)
                            {
                                if (!Fisheye_Cynelor_GetPtzPosition(m_hDewarping, nIndex, ref pan, ref tilt, ref zoom))
                                {
                                    LogManager.OutputDebugString(LOG_TYPE.ERROR, this, "[EXCEPTION] Failed to get PTZ for Cynelor lens fisheye");
                                }
                            }
                            
                            m_fisheyePTZvalue.m_pan = pan;
                            m_fisheyePTZvalue.m_tilt = tilt;
                            m_fisheyePTZvalue.m_zoom = zoom;
                        }
                        else
                        {
                            if (viewType == DEWARP_VIEWMODE_TYPE.SR)
                            {
                                IntPtr m_intptrPTZvalue = Marshal.AllocHGlobal(Marshal.SizeOf(m_fisheyePTZvalue));
                                if (m_intptrPTZvalue == IntPtr.Zero)
                                {
                                    return ErrorCode.ERR_OUT_OF_MEMORY;
                                }
                                Marshal.StructureToPtr(m_fisheyePTZvalue, m_intptrPTZvalue, false);
                                lock (Fisheye.hFisheyeLibFnLock)
                                {
                                    Fisheye_GetPtzPosition(m_hDewarping, (int)ConvertViewType(viewType), 0, m_intptrPTZvalue);
                                }
                                m_fisheyePTZvalue = (Fisheye_PTZ_VALUE)Marshal.PtrToStructure(m_intptrPTZvalue, typeof(Fisheye_PTZ_VALUE));
                                
                                if (m_intptrPTZvalue != IntPtr.Zero)
                                {
                                    System.Runtime.InteropServices.Marshal.FreeHGlobal(m_intptrPTZvalue);
                                }
                            }
                        }
                        
                    }
                    // Cleared only here. Any early return above leaves the settings pending for
                    // the next frame.
                    m_bNeedSet = false;
                }

                // Only one of zoom-x1, preset and auto-home runs per frame, in that priority. A
                // preset or home request stays pending while a higher-priority one is consumed.
                if (m_bZoomX1)
                {
                    m_bZoomX1 = false;
                    // Pan and tilt keep their cached values. Only zoom returns to the minimum.
                    m_fisheyePTZvalue.m_zoom = m_nMinZoom;

                    if (m_bIsCynelorLens)
                    {
                        m_nDisplayIndex = 0;
                        lock (Fisheye.hFisheyeLibFnLock)
                        {
                            if (!Fisheye_Cynelor_SetPtzPosition(m_hDewarping, m_nDisplayIndex, (float)m_fisheyePTZvalue.m_pan, (float)m_fisheyePTZvalue.m_tilt, (float)m_fisheyePTZvalue.m_zoom))
                            {
                                LogManager.OutputDebugString(LOG_TYPE.ERROR, this, "[EXCEPTION] Failed to set PTZ for Cynelor lens fisheye");
                            }
                        }
                    }
                    else
                    {
                        IntPtr m_intptrPTZvalue = Marshal.AllocHGlobal(Marshal.SizeOf(m_fisheyePTZvalue));
                        if (m_intptrPTZvalue != IntPtr.Zero)
                        {
                            Marshal.StructureToPtr(m_fisheyePTZvalue, m_intptrPTZvalue, false);
                            lock (Fisheye.hFisheyeLibFnLock)
                            {
                                Fisheye_SetPtzPosition(m_hDewarping, (int)ConvertViewType(viewType), m_nDisplayIndex, m_intptrPTZvalue);
                            }
                            Marshal.FreeHGlobal(m_intptrPTZvalue);
                        }
                    }                    
                }
                else if (m_bIsPreset)
                {    
                    // The preset values are already in m_fisheyePTZvalue, written there by
                    // SetPreset, so they are sent as they are.
                    if (m_bIsCynelorLens)
                    {
                        m_nDisplayIndex = 0;
                        lock (Fisheye.hFisheyeLibFnLock)
                        {
                            if (!Fisheye_Cynelor_SetPtzPosition(m_hDewarping, m_nDisplayIndex, (float)m_fisheyePTZvalue.m_pan, (float)m_fisheyePTZvalue.m_tilt, (float)m_fisheyePTZvalue.m_zoom))
                            {
                                LogManager.OutputDebugString(LOG_TYPE.ERROR, this, "[EXCEPTION] Failed to set PTZ for Cynelor lens fisheye");
                            }
                        }
                    }
                    else
                    {
                        IntPtr m_intptrPTZvalue = Marshal.AllocHGlobal(Marshal.SizeOf(m_fisheyePTZvalue));
                        if (m_intptrPTZvalue == IntPtr.Zero)
                        {
                            return ErrorCode.ERR_OUT_OF_MEMORY;
                        }
                        Marshal.StructureToPtr(m_fisheyePTZvalue, m_intptrPTZvalue, false);
                        lock (Fisheye.hFisheyeLibFnLock)
                        {
                            Fisheye_SetPtzPosition(m_hDewarping, (int)ConvertViewType(viewType), m_nDisplayIndex, m_intptrPTZvalue);
                        }
                        Marshal.FreeHGlobal(m_intptrPTZvalue);
                    }                    
                    // The preset is consumed, but m_bPresetReserved stays set until StopPreset or
                    // ReleaseFisheye.
                    m_bIsPreset = false;
                }
                else if (m_bAutoHome)
                {
                    // The home values are sent from their own struct, and the cached PTZ is not
                    // updated to match them.
                    if (m_bIsCynelorLens)
                    {
                        m_nDisplayIndex = 0;
                        lock (Fisheye.hFisheyeLibFnLock)
                        {
                            if (!Fisheye_Cynelor_SetPtzPosition(m_hDewarping, m_nDisplayIndex, (float)m_fisheyePTZ_Home_value.m_pan, (float)m_fisheyePTZ_Home_value.m_tilt, (float)m_fisheyePTZ_Home_value.m_zoom))
                            {
                                LogManager.OutputDebugString(LOG_TYPE.ERROR, this, "[EXCEPTION] Failed to set PTZ for Cynelor lens fisheye");
                            }
                        }
                    }
                    else
                    {
                        IntPtr m_intptrPTZvalue = Marshal.AllocHGlobal(Marshal.SizeOf(m_fisheyePTZ_Home_value));
                        if (m_intptrPTZvalue == IntPtr.Zero)
                        {
                            return ErrorCode.ERR_OUT_OF_MEMORY;
                        }
                        Marshal.StructureToPtr(m_fisheyePTZ_Home_value, m_intptrPTZvalue, false);
                        lock (Fisheye.hFisheyeLibFnLock)
                        {
                            Fisheye_SetPtzPosition(m_hDewarping, (int)ConvertViewType(viewType), m_nDisplayIndex, m_intptrPTZvalue);
                        }
                        Marshal.FreeHGlobal(m_intptrPTZvalue);
                    }                    
                    m_bAutoHome = false;
                }

                // to correct digital PTZ control speed according to server receiving FPS
                if (nAvgReceivedFPS <= 0)
                { // to prevent from zero division, esp. at first time
                    nAvgReceivedFPS = 20;
                }
                // Below 20 received frames per second, each step is scaled up so motion per second
                // stays about the same. 10 fps gives 2.0 and 5 fps gives 4.0. Above 20 the ratio
                // stays 1.0, and 0 or negative is treated as 20.
                float fAdaptiveRatio = 1.0f;
                if (nAvgReceivedFPS <= 20)
                {
                    fAdaptiveRatio = (20 / (float)nAvgReceivedFPS);
                }

                // While the button is held the offset is applied on every frame, so a constant
                // offset keeps the view moving at a steady rate until release.
                if (m_LbtnDown)
                {
                    // Reads the current PTZ from the engine, adds the drag offset and writes it
                    // back, so a change made elsewhere (a Cynelor mouse event, for example) is not
                    // lost.
                    if (m_nDisplayIndex >= 0 && (m_MoveX != 0 || m_MoveY != 0))
                    {
                        IntPtr m_intPtrPTZ = IntPtr.Zero;
                        if (m_bIsCynelorLens)
                        {
                            float pan = 0, tilt = 0, zoom = 0;

                            m_nDisplayIndex = 0;
                            lock (Fisheye.hFisheyeLibFnLock)
                            {
                                Fisheye_Cynelor_GetPtzPosition(m_hDewarping, m_nDisplayIndex, ref pan, ref tilt, ref zoom);
                            }

                            m_fisheyePTZvalue.m_pan = pan;
                            m_fisheyePTZvalue.m_tilt = tilt;
                            m_fisheyePTZvalue.m_zoom = zoom;
                        }
                        else
                        {
                            // The same unmanaged block is used to read the current PTZ and to
                            // write the new one, and it is freed after the write.
                            m_intPtrPTZ = Marshal.AllocHGlobal(Marshal.SizeOf(m_fisheyePTZvalue));
                            if (m_intPtrPTZ == IntPtr.Zero)
                            {
                                return ErrorCode.ERR_OUT_OF_MEMORY;
                            }
                            Marshal.StructureToPtr(m_fisheyePTZvalue, m_intPtrPTZ, false);
                            lock (Fisheye.hFisheyeLibFnLock)
                            {
                                Fisheye_GetPtzPosition(m_hDewarping, (int)ConvertViewType(viewType), m_nDisplayIndex, m_intPtrPTZ);
                            }
                            m_fisheyePTZvalue = (Fisheye_PTZ_VALUE)Marshal.PtrToStructure(m_intPtrPTZ, typeof(Fisheye_PTZ_VALUE));
                        }
                        // Example at ratio 1.0: a 100-pixel horizontal offset adds 0.01 to pan per
                        // frame. A 50-pixel downward offset subtracts 0.005 from tilt.
                        m_fisheyePTZvalue.m_pan += m_MoveX * 0.0001f * fAdaptiveRatio;
                        m_fisheyePTZvalue.m_tilt += -m_MoveY * 0.0001f * fAdaptiveRatio;

                        // Only wall mounts clamp pan to 0..1. Other positions send the computed
                        // pan unchanged.
                        if (position == FISHEYE_LOCATION_TYPE.WALL)
                        {
                            if (m_fisheyePTZvalue.m_pan < 0)
                                m_fisheyePTZvalue.m_pan = 0;
                            if (m_fisheyePTZvalue.m_pan > 1)
                                m_fisheyePTZvalue.m_pan = 1;
                        }

                        if (m_bIsCynelorLens)
                        {
                            m_nDisplayIndex = 0;
                            lock (Fisheye.hFisheyeLibFnLock)
                            {
                                Fisheye_Cynelor_SetPtzPosition(m_hDewarping, m_nDisplayIndex, (float)m_fisheyePTZvalue.m_pan, (float)m_fisheyePTZvalue.m_tilt, (float)m_fisheyePTZvalue.m_zoom);
                            }
                        }
                        else
                        {                            
                            Marshal.StructureToPtr(m_fisheyePTZvalue, m_intPtrPTZ, false);
                            lock (Fisheye.hFisheyeLibFnLock)
                            {
                                Fisheye_SetPtzPosition(m_hDewarping, (int)ConvertViewType(viewType), m_nDisplayIndex, m_intPtrPTZ);
                            }
                            Marshal.FreeHGlobal(m_intPtrPTZ);
                        }                    
                    }
                }
                else if (m_RbtnDown)
                {
                    // Zooming needs no non-zero offset check. With a zero offset the engine still
                    // receives a read and an unchanged write.
                    if (m_nDisplayIndex >= 0)
                    {
                        IntPtr m_intPtrPTZ = IntPtr.Zero;
                        if (m_bIsCynelorLens)
                        {
                            float pan = 0, tilt = 0, zoom = 0;

                            m_nDisplayIndex = 0;
                            lock (Fisheye.hFisheyeLibFnLock)
                            {
                                Fisheye_Cynelor_GetPtzPosition(m_hDewarping, m_nDisplayIndex, ref pan, ref tilt, ref zoom);
                            }

                            m_fisheyePTZvalue.m_pan = pan;
                            m_fisheyePTZvalue.m_tilt = tilt;
                            m_fisheyePTZvalue.m_zoom = zoom;
                        }
                        else
                        {
                            m_intPtrPTZ = Marshal.AllocHGlobal(Marshal.SizeOf(m_fisheyePTZvalue));
                            if (m_intPtrPTZ == IntPtr.Zero)
                            {
                                return ErrorCode.ERR_OUT_OF_MEMORY;
                            }
                            Marshal.StructureToPtr(m_fisheyePTZvalue, m_intPtrPTZ, false);
                            lock (Fisheye.hFisheyeLibFnLock)
                            {
                                Fisheye_GetPtzPosition(m_hDewarping, (int)ConvertViewType(viewType), m_nDisplayIndex, m_intPtrPTZ);
                            }
                            m_fisheyePTZvalue = (Fisheye_PTZ_VALUE)Marshal.PtrToStructure(m_intPtrPTZ, typeof(Fisheye_PTZ_VALUE));
                        }
                        // Upward motion (negative m_MoveY) zooms in. Example at ratio 1.0: m_MoveY
                        // of -200 adds 0.02 to zoom, then the result is clamped to 1..10.
                        m_fisheyePTZvalue.m_zoom -= m_MoveY * 0.0001f * fAdaptiveRatio;
                        if (m_nMinZoom > m_fisheyePTZvalue.m_zoom)
                            m_fisheyePTZvalue.m_zoom = m_nMinZoom;
                        else if (m_nMaxZoom < m_fisheyePTZvalue.m_zoom)
                            m_fisheyePTZvalue.m_zoom = m_nMaxZoom;
                    
                        if (m_bIsCynelorLens)
                        {
                            m_nDisplayIndex = 0;
                            lock (Fisheye.hFisheyeLibFnLock)
                            {
                                Fisheye_Cynelor_SetPtzPosition(m_hDewarping, m_nDisplayIndex, (float)m_fisheyePTZvalue.m_pan, (float)m_fisheyePTZvalue.m_tilt, (float)m_fisheyePTZvalue.m_zoom);
                            }
                        }
                        else
                        {                            
                            Marshal.StructureToPtr(m_fisheyePTZvalue, m_intPtrPTZ, false);
                            lock (Fisheye.hFisheyeLibFnLock)
                            {
                                Fisheye_SetPtzPosition(m_hDewarping, (int)ConvertViewType(viewType), m_nDisplayIndex, m_intPtrPTZ);
                            }
                            Marshal.FreeHGlobal(m_intPtrPTZ);
                        }                    
                    }
                }

                // Rendering runs on every frame that passed the checks above, whatever the PTZ
                // steps did.
                if (m_bIsCynelorLens)
                {
                    lock (Fisheye.hFisheyeLibFnLock)
                    {
                        // Draws from the caller's current frame pointers, with the tile size as
                        // screen size.
                        m_intPtrStInputBuf = new IntPtr(pInbuf);
                        m_intPtrStOutputBuf = new IntPtr(pOutBuf);
                        if (!Fisheye_Cynelor_DrawMemory(m_hDewarping, nTileWidth, nTileHeight, (int)m_nWidth, (int)m_nHeight, m_intPtrStInputBuf, (int)m_nOutWidth, (int)m_nOutHeight, m_intPtrStOutputBuf, -1))
                        {
                            LogManager.OutputDebugString(LOG_TYPE.ERROR, this, "[EXCEPTION] Failed to draw memory for Cynelor lens fisheye");
                        }
                    }
                }
                else
                {
                    // The input descriptor is rebuilt only when no frame has been bound yet or the
                    // caller passed a different frame address than last time.
                    if (nInBuf == 0 || nInBuf != (int)pInbuf)
                    {
                        // Make and Set Fisheye_Buffer - Input
                        Fisheye_Buffer stInputBuff = new Fisheye_Buffer();
                        stInputBuff.width = m_nWidth;
                        stInputBuff.height = m_nHeight;
                        stInputBuff.ch = 4;
                        stInputBuff.colorFormat = FisheyeColorFormat.E_COLOR_ARGB_8888;
                        stInputBuff.data = pInbuf;
                        if (m_intPtrStInputBuf == IntPtr.Zero)
                            m_intPtrStInputBuf = Marshal.AllocHGlobal(Marshal.SizeOf(stInputBuff));

                        if (m_intPtrStInputBuf == IntPtr.Zero)
                            return ErrorCode.ERR_OUT_OF_MEMORY;
                        Marshal.StructureToPtr(stInputBuff, m_intPtrStInputBuf, false);
                        lock (Fisheye.hFisheyeLibFnLock)
                        {
                            Fisheye_SetInputParams(m_hDewarping, m_intPtrStInputBuf);
                        }

                        nInBuf = (int)pInbuf;
                    }

                    // Same rule for the output frame, compared with the last bound output address.
                    if (nOutBuf == 0 || nOutBuf != (int)pOutBuf)
                    {
                        // Make and Set Fisheye_Buffer - Output
                        Fisheye_Buffer stOutputBuff = new Fisheye_Buffer();
                        stOutputBuff.width = m_nOutWidth;
                        stOutputBuff.height = m_nOutHeight;
                        stOutputBuff.ch = 4;
                        stOutputBuff.colorFormat = FisheyeColorFormat.E_COLOR_ARGB_8888;
                        stOutputBuff.data = pOutBuf;
                        if (m_intPtrStOutputBuf == IntPtr.Zero)
                            m_intPtrStOutputBuf = Marshal.AllocHGlobal(Marshal.SizeOf((stOutputBuff)));

                        if (m_intPtrStOutputBuf == IntPtr.Zero)
                            return ErrorCode.ERR_OUT_OF_MEMORY;
                        Marshal.StructureToPtr(stOutputBuff, m_intPtrStOutputBuf, false);
                        lock (Fisheye.hFisheyeLibFnLock)
                        {
                            Fisheye_SetOutputParams(m_hDewarping, m_intPtrStOutputBuf);
                        }

                        nOutBuf = (int) pOutBuf;
                    }

                    // FilterLib renders from the bound descriptors, so both must point at this
                    // frame's buffers before this call.
                    lock (Fisheye.hFisheyeLibFnLock)
                    {
                        Fisheye_Update(m_hDewarping);
                    }
                }
            }
            catch (Exception exp)
            {
                LogManager.OutputDebugString(LOG_TYPE.ERROR, this, "[EXCEPTION] Fisheye.RunFisheye() Exception: " + exp.Message + " \n Err Loacate: " + exp.StackTrace + "");
            }

            return ErrorCode.ERR_OK;
        }

        /// <summary>
        /// On the FilterLib path, views that do not fit the mount are swapped before storing. On a
        /// ceiling or ground mount, SP becomes DP and SP_2R becomes SR. On a wall mount, DP becomes
        /// SP and QUAD and SP_3R become SR. It reads m_Position, so the position must be set first.
        /// Returns true only if the stored view changed.
        /// </summary>
        private bool FisheyeSetViewMode(DEWARP_VIEWMODE_TYPE viewType)
        {
            if (m_bIsCynelorLens == false)
            {
                if (viewType == DEWARP_VIEWMODE_TYPE.SP)
                {
                    if (m_Position != FISHEYE_LOCATION_TYPE.WALL)
                        viewType = DEWARP_VIEWMODE_TYPE.DP;
                }
                else if (viewType == DEWARP_VIEWMODE_TYPE.DP)
                {
                    if (m_Position == FISHEYE_LOCATION_TYPE.WALL)
                        viewType = DEWARP_VIEWMODE_TYPE.SP;
                }
                else if (viewType == DEWARP_VIEWMODE_TYPE.QUAD)
                {
                    if (m_Position == FISHEYE_LOCATION_TYPE.WALL)
                        viewType = DEWARP_VIEWMODE_TYPE.SR;
                }
                else if (viewType == DEWARP_VIEWMODE_TYPE.SP_3R)
                {
                    if (m_Position == FISHEYE_LOCATION_TYPE.WALL)
                        viewType = DEWARP_VIEWMODE_TYPE.SR;
                }
                else if (viewType == DEWARP_VIEWMODE_TYPE.SP_2R)
                {
                    if (m_Position != FISHEYE_LOCATION_TYPE.WALL)
                        viewType = DEWARP_VIEWMODE_TYPE.SR;
                }
            }

            if (m_ViewType != viewType)
            {
                m_ViewType = viewType;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true when either value changed, so the caller can mark settings as pending.
        /// </summary>
        public bool FisheyeSetLensAndPosition(FISHEYE_LENS_TYPE eLensType, FISHEYE_LOCATION_TYPE ePosition)
        {
            if (m_Position != ePosition || m_LensType != eLensType)
            {
                m_Position = ePosition;
                m_LensType = eLensType;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The lens number is cast straight to FISHEYE_LENS_TYPE. The install type passes through
        /// ConvertLocation, so the position is never NONE afterwards.
        /// </summary>
        public void FisheyeSetParameter(uint nLensType, PTZ_INSTALL_TYPE eInstallType, DEWARP_VIEWMODE_TYPE viewType)
        {
            FISHEYE_LENS_TYPE eLensType = (FISHEYE_LENS_TYPE)nLensType;
            FISHEYE_LOCATION_TYPE ePosition = ConvertLocation(eInstallType);

            // Lens and position are stored before the view, because FisheyeSetViewMode adjusts the
            // view using the new position.
            bool setLens = FisheyeSetLensAndPosition(eLensType, ePosition);
            bool setView = FisheyeSetViewMode(viewType);
            // Repeating the same parameters sets no flag, so RunFisheye does not re-push unchanged
            // settings.
            if (setLens || setView)
                m_bNeedSet = true;
        }

        /// <summary>
        /// Without a handle, all three outputs are 0. Otherwise the engine's current PTZ for nIndex
        /// is returned and also copied into the cached value. If an exception occurs, it is logged
        /// and the outputs keep whatever they held before.
        /// </summary>
        public void GetPTZValue(ref float pan, ref float tilt, ref float zoom, int nIndex)
        {
            IntPtr m_intptrPTZvalue = new IntPtr();

            try
            {
                if (m_hDewarping == System.IntPtr.Zero)
                {
                    pan = tilt = zoom = 0;
                    return;
                }
                else if (m_bIsCynelorLens)
                {
                    // The Cynelor path passes nIndex as given, unlike RunFisheye, which always
                    // uses 0.
                    float pan2 = 0, tilt2 = 0, zoom2 = 0;
                    lock (Fisheye.hFisheyeLibFnLock)
                    {
                        if (!Fisheye_Cynelor_GetPtzPosition(m_hDewarping, nIndex, ref pan2, ref tilt2, ref zoom2))
                        {
                            LogManager.OutputDebugString(LOG_TYPE.ERROR, this, "[EXCEPTION] Failed to get PTZ for Cynelor lens fisheye");
                        }
                    }
                    m_fisheyePTZvalue.m_pan = pan2;
                    m_fisheyePTZvalue.m_tilt = tilt2;
                    m_fisheyePTZvalue.m_zoom = zoom2;
                    pan = pan2;
                    tilt = tilt2;
                    zoom = zoom2;
                    return;
                }

                // The FilterLib read uses the live m_ViewType, not a snapshot. If allocation
                // fails, the outputs are left unchanged.
                m_intptrPTZvalue = Marshal.AllocHGlobal(Marshal.SizeOf(m_fisheyePTZvalue));
                if (m_intptrPTZvalue != System.IntPtr.Zero)
                {
                    lock (Fisheye.hFisheyeLibFnLock)
                    {
                        Fisheye_GetPtzPosition(m_hDewarping, (int)ConvertViewType(m_ViewType), nIndex, m_intptrPTZvalue);
                    }
                    m_fisheyePTZvalue = (Fisheye_PTZ_VALUE)Marshal.PtrToStructure(m_intptrPTZvalue, typeof(Fisheye_PTZ_VALUE));
                    pan = (float)m_fisheyePTZvalue.m_pan;
                    tilt = (float)m_fisheyePTZvalue.m_tilt;
                    zoom = (float)m_fisheyePTZvalue.m_zoom;

                    Marshal.FreeHGlobal(m_intptrPTZvalue);
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(LOG_TYPE.ERROR, this, "[EXCEPTION] Failed to get PTZ value for Fisheye. " + e.ToString(), SUB_LOG_TYPE.MONITORING);
            }
        }

        /// <summary>
        /// Only exact, case-sensitive "Move", "ZoomIn" and "ZoomOut" start a drag. Other strings
        /// only replace the offsets. Zoom direction comes from the sign of mvY. If both flags end
        /// up set, RunFisheye handles only the left-drag branch.
        /// </summary>
        public void PtzEvent(string evtActionType, int mvX, int mvY)
        {
            if (evtActionType == "Move")
            {
                m_LbtnDown = true;
            }
            else if (evtActionType == "ZoomIn" || evtActionType == "ZoomOut")
            {
                m_RbtnDown = true;
            }

            m_MoveX = mvX;
            m_MoveY = mvY;
        }

        /// <summary>
        /// Stops both drag kinds and zeroes the offsets. Always returns 0.
        /// </summary>
        public int PtzEventStop()
        {
            m_LbtnDown = false;
            m_RbtnDown = false;
            m_MoveX = 0;
            m_MoveY = 0;

            return 0;

        }

        /// <summary>
        /// The Cynelor engine tracks the pointer itself, with coordinates relative to the tile;
        /// event code 3 is sent only when the point is inside the tile's top-left bound. The
        /// FilterLib path stores an offset from the press point, which RunFisheye applies every
        /// frame while the button is held.
        /// </summary>
        public void MouseMove(int pointX, int pointY, int tileX, int tileY)
        {
            if (m_bIsCynelorLens)
            {
                int xPos = pointX - tileX;
                int yPos = pointY - tileY;

                if (xPos >= 0 && yPos >= 0)
                {
                    lock (Fisheye.hFisheyeLibFnLock)
                    {
                        Fisheye_Cynelor_MouseEvent(m_hDewarping, 3, xPos, yPos);
                    }
                }
            }
            else
            {
                if (m_LbtnDown)
                {
                    m_MoveX = pointX - m_MouseX;
                    m_MoveY = pointY - m_MouseY;
                }
            } 
        }

        public void MouseUp()
        {
            if (m_bIsCynelorLens)
            {
                lock (Fisheye.hFisheyeLibFnLock)
                {
                    // Event code 1 with a zero position goes to the Cynelor engine. The FilterLib
                    // path stops the drag locally.
                    Fisheye_Cynelor_MouseEvent(m_hDewarping, 1, 0, 0);
                }
            }
            else
            {
                m_LbtnDown = false;
                m_MoveX = 0;
                m_MoveY = 0;
            }
        }

        /// <summary>
        /// The Cynelor engine gets event code 0 with tile-relative coordinates. The FilterLib path
        /// records the press point so MouseMove can compute offsets from it.
        /// </summary>
        public void MouseDown(int pointX, int pointY, int tileX, int tileY)
        {
            if (m_bIsCynelorLens)
            {
                lock (Fisheye.hFisheyeLibFnLock)
                {
                    Fisheye_Cynelor_MouseEvent(m_hDewarping, 0, pointX - tileX, pointY - tileY);
                }
            }
            else
            {
                m_MouseX = pointX;
                m_MouseY = pointY;
                m_LbtnDown = true;
            }
        }

        /// <summary>
        /// Only the Cynelor engine handles the wheel. The FilterLib path ignores it. Coordinates are
        /// passed as given, not made tile-relative.
        /// </summary>
        public void MouseWheel(int zDelta, int pointX, int pointY)
        {
            if (m_bIsCynelorLens)
            {
                lock (Fisheye.hFisheyeLibFnLock)
                {
                    if (!Fisheye_Cynelor_MouseWheel(m_hDewarping, zDelta, pointX, pointY))
                    {
                        LogManager.OutputDebugString(LOG_TYPE.ERROR, this, "[EXCEPTION] Failed to Mouse Wheel for Cynelor lens fisheye");
                    }
                }
            }
        }

        /// <summary>
        /// If the engine is missing or not yet initialized, the preset is reserved so CreateFisheye
        /// does not zero it. Either way it is sent on the next frame that has no zoom-x1 pending.
        /// Always returns 0.
        /// </summary>
        public int SetPreset(float presetPan, float presetTilt, float presetZoom)
        {
            if (m_hDewarping == System.IntPtr.Zero || m_bNeedInit)
            {
                m_bPresetReserved = true;
            }

            m_fisheyePTZvalue.m_pan = presetPan;
            m_fisheyePTZvalue.m_tilt = presetTilt;
            m_fisheyePTZvalue.m_zoom = presetZoom;
            m_bIsPreset = true;

            return 0;
        }

        /// <summary>
        /// Does not mark settings as pending itself. A size set after a failed attempt is picked up
        /// because m_bNeedSet stays set.
        /// </summary>
        public void SetLensSize(int Width, int Height)
        {
            m_sizeLens.Width = Width;
            m_sizeLens.Height = Height;
        }

        /// <summary>
        /// Size is a struct, so the caller gets a copy and changing it does not affect the stored
        /// lens size.
        /// </summary>
        public Size GetLensSize()
        {
            return m_sizeLens;
        }

        /// <summary>
        /// Cancels a pending or reserved preset. Values already written into the cached PTZ stay.
        /// </summary>
        public void StopPreset()
        {
            m_bIsPreset = false;
            m_bPresetReserved = false;
        }

        /// <summary>
        /// Stored apart from the cached PTZ and applied once on the next frame with no zoom-x1 or
        /// preset pending.
        /// </summary>
        public void SetAutoHome(float presetPan, float presetTilt, float presetZoom)
        {
            m_fisheyePTZ_Home_value.m_pan = presetPan;
            m_fisheyePTZ_Home_value.m_tilt = presetTilt;
            m_fisheyePTZ_Home_value.m_zoom = presetZoom;
            m_bAutoHome = true;
        }

        /// <summary>
        /// SP_3R maps to E_VIEW_360_3R. Any unlisted view, such as BOOWONQUAD or CYNELOR5, falls
        /// back to E_VIEW_360.
        /// </summary>
        private FisheyeViewType ConvertViewType(DEWARP_VIEWMODE_TYPE view)
        {
            switch (view)
            {
                case DEWARP_VIEWMODE_TYPE._360:
                    return FisheyeViewType.E_VIEW_360;
                case DEWARP_VIEWMODE_TYPE.SP:
                    return FisheyeViewType.E_VIEW_SP;
                case DEWARP_VIEWMODE_TYPE.DP:
                    return FisheyeViewType.E_VIEW_DP;
                case DEWARP_VIEWMODE_TYPE.QUAD:
                    return FisheyeViewType.E_VIEW_QUAD;
                case DEWARP_VIEWMODE_TYPE.SR:
                    return FisheyeViewType.E_VIEW_SR;
                case DEWARP_VIEWMODE_TYPE.SP_2R:
                    return FisheyeViewType.E_VIEW_SP_2R;
                case DEWARP_VIEWMODE_TYPE.SP_3R:
                    return FisheyeViewType.E_VIEW_360_3R;
                default:
                    return FisheyeViewType.E_VIEW_360;
            }
        }

        /// <summary>
        /// SP_2R maps to a different value depending on the engine chosen at create time. Any
        /// unlisted view maps to SR.
        /// </summary>
        public FISHEYE_VIEWMODE_TYPE_SEC ConvertViewTypeSEC(DEWARP_VIEWMODE_TYPE view)
        {
            switch (view)
            {
                case DEWARP_VIEWMODE_TYPE._360:
                    return FISHEYE_VIEWMODE_TYPE_SEC._360; //2
                case DEWARP_VIEWMODE_TYPE.SP:
                    return FISHEYE_VIEWMODE_TYPE_SEC.SP_1R; //3
                case DEWARP_VIEWMODE_TYPE.DP:
                    return FISHEYE_VIEWMODE_TYPE_SEC.SP_2R; //4
                case DEWARP_VIEWMODE_TYPE.QUAD:
                case DEWARP_VIEWMODE_TYPE.BOOWONQUAD:
                    return FISHEYE_VIEWMODE_TYPE_SEC.QUAD; //5
                case DEWARP_VIEWMODE_TYPE.SR:
                    return FISHEYE_VIEWMODE_TYPE_SEC.SR; //7
                case DEWARP_VIEWMODE_TYPE.SP_2R:
                    if (m_bIsCynelorLens)
                        return FISHEYE_VIEWMODE_TYPE_SEC.WALL_PANORAMA_2PTZ; //9 cynelor
                    return FISHEYE_VIEWMODE_TYPE_SEC.SEC_PTZ; //8
                case DEWARP_VIEWMODE_TYPE.SP_3R:
                    return FISHEYE_VIEWMODE_TYPE_SEC.VIEWMODE_360_3R; //6
                case DEWARP_VIEWMODE_TYPE.CYNELOR5:
                    return FISHEYE_VIEWMODE_TYPE_SEC.CEILING_PANORAMA_2PTZ; //10 cynelor
                default:
                    return FISHEYE_VIEWMODE_TYPE_SEC.SR;
            }
        }

        /// <summary>
        /// Unlisted locations, including NONE, map to ceiling. RunFisheye stops NONE before any
        /// position is sent.
        /// </summary>
        private FisheyePositionType ConvertPostionType(FISHEYE_LOCATION_TYPE location)
        {
            switch (location)
            {
                case FISHEYE_LOCATION_TYPE.WALL:
                    return FisheyePositionType.E_POS_WALL;
                case FISHEYE_LOCATION_TYPE.CEILING:
                    return FisheyePositionType.E_POS_CEILING;
                case FISHEYE_LOCATION_TYPE.GROUND:
                    return FisheyePositionType.E_POS_GROUND;
                default:
                    return FisheyePositionType.E_POS_CEILING;
            }
        }

        /// <summary>
        /// Maps position and view to the Cynelor mode. GROUND and any unlisted pair give BYPASS. DP
        /// has a Cynelor mode only for ceiling mounts.
        /// </summary>
        private FisheyeCynelorViewMode ConvertViewMode(FISHEYE_LOCATION_TYPE location, DEWARP_VIEWMODE_TYPE dewarp)
        {
            switch (location)
            {
                case FISHEYE_LOCATION_TYPE.WALL:
                    switch (dewarp)
                    {
                        case DEWARP_VIEWMODE_TYPE.SP: //1R
                            return FisheyeCynelorViewMode.WALL_PANORAMA;
                        case DEWARP_VIEWMODE_TYPE.SP_2R:  //2R
                            return FisheyeCynelorViewMode.WALL_PANORAMA_2PTZ;
                        case DEWARP_VIEWMODE_TYPE.SP_3R:
                            return FisheyeCynelorViewMode.WALL_ORIGINAL_3PTZ;
                        case DEWARP_VIEWMODE_TYPE.BOOWONQUAD:
                            return FisheyeCynelorViewMode.WALL_ORIGINAL_4PTZ;
                        case DEWARP_VIEWMODE_TYPE.CYNELOR5: //8R
                            return FisheyeCynelorViewMode.WALL_ORIGINAL_8PTZ;
                        default:
                            return FisheyeCynelorViewMode.BYPASS;
                    }
                case FISHEYE_LOCATION_TYPE.CEILING:
                    switch (dewarp)
                    {
                        case DEWARP_VIEWMODE_TYPE.SP: //1R
                            return FisheyeCynelorViewMode.CEILING_PANORAMA;
                        case DEWARP_VIEWMODE_TYPE.SP_2R:  //2R
                            return FisheyeCynelorViewMode.CEILING_PANORAMA_2PTZ;
                        case DEWARP_VIEWMODE_TYPE.DP:
                            return FisheyeCynelorViewMode.CEILING_PANORAMA_DOUBLE;
                        case DEWARP_VIEWMODE_TYPE.SP_3R:
                            return FisheyeCynelorViewMode.CEILING_ORIGINAL_3PTZ;
                        case DEWARP_VIEWMODE_TYPE.BOOWONQUAD:
                            return FisheyeCynelorViewMode.CEILING_ORIGINAL_4PTZ;
                        case DEWARP_VIEWMODE_TYPE.CYNELOR5: //8R
                            return FisheyeCynelorViewMode.CEILING_ORIGINAL_8PTZ;
                        default:
                            return FisheyeCynelorViewMode.BYPASS;
                    }
                case FISHEYE_LOCATION_TYPE.GROUND:
                    return FisheyeCynelorViewMode.BYPASS;
                default:
                    return FisheyeCynelorViewMode.BYPASS;
            }
        }
        
        /// <summary>
        /// Unlisted install types become CEILING, which is why FisheyeSetParameter never leaves the
        /// position at NONE.
        /// </summary>
        private FISHEYE_LOCATION_TYPE ConvertLocation(PTZ_INSTALL_TYPE eInstallType)
        {
            switch (eInstallType)
            {
                case PTZ_INSTALL_TYPE.WALL:
                    return FISHEYE_LOCATION_TYPE.WALL;
                case PTZ_INSTALL_TYPE.CEILING:
                    return FISHEYE_LOCATION_TYPE.CEILING;
                case PTZ_INSTALL_TYPE.GROUND:
                    return FISHEYE_LOCATION_TYPE.GROUND;
                default:
                    return FISHEYE_LOCATION_TYPE.CEILING;
            }
        }

        /// <summary>
        /// Reverse mapping for callers. NONE and other unlisted values are reported as CEILING.
        /// </summary>
        public PTZ_INSTALL_TYPE ConvertLocation(FISHEYE_LOCATION_TYPE eInstallType)
        {
            switch (eInstallType)
            {
                case FISHEYE_LOCATION_TYPE.WALL:
                    return PTZ_INSTALL_TYPE.WALL;
                case FISHEYE_LOCATION_TYPE.CEILING:
                    return PTZ_INSTALL_TYPE.CEILING;
                case FISHEYE_LOCATION_TYPE.GROUND:
                    return PTZ_INSTALL_TYPE.GROUND;
                default:
                    return PTZ_INSTALL_TYPE.CEILING;
            }
        }

        /// <summary>
        /// Counts the sub-views each layout shows. For example, QUAD and SP_3R give 4, SP_2R gives
        /// 3, and DP gives 2. Any unlisted view counts as 1.
        /// </summary>
        public int GetSubViewCnt(DEWARP_VIEWMODE_TYPE view)
        {
            switch (view)
            {
                case DEWARP_VIEWMODE_TYPE._360:
                    return 1;
                case DEWARP_VIEWMODE_TYPE.SP:   // 1R
                    return 1;
                case DEWARP_VIEWMODE_TYPE.DP:   // 2R
                    return 2;
                case DEWARP_VIEWMODE_TYPE.QUAD: // Quad
                    return 4;
                case DEWARP_VIEWMODE_TYPE.SR:   // 1R
                    return 1;
                case DEWARP_VIEWMODE_TYPE.SP_2R:    // 3 Sub Views
                    return 3;
                case DEWARP_VIEWMODE_TYPE.SP_3R: // 3R
                    return 4;
                default:
                    return 1; 
            }
        }
    }
}
