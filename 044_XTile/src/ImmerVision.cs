/*
 * Turns panoramic camera frames into dewarped views by driving the native FilterLib.dll library
 * through P/Invoke. CreateIMV gets a native handle and resets the navigation state. RunIMV is
 * called once per frame. On its first successful call it copies buffer descriptors into unmanaged
 * memory and runs the library's setup sequence. On every call it applies pending view and filter
 * settings, applies at most one navigation action, and then calls IMV_Update. Mouse, touch, preset
 * and button handlers only set fields and flags, which RunIMV consumes on its next call.
 * ReleaseIMV frees the handle and the unmanaged descriptors. Calls into the library are made under
 * a static lock shared by all instances.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using LogLib;

namespace XTile
{
    public class ImmerVision
    {
        /// <summary>
        /// Managed descriptors of the input and output frames. They are copied into unmanaged
        /// memory only during RunIMV's setup. After setup, m_stInputBuf's size is what each frame
        /// is checked against, and m_stOutputBuf's frame size is the pixel space for area-zoom
        /// rectangles.
        /// </summary>
        public IMV_Buffer  m_stInputBuf  = new IMV_Buffer();
        public IMV_Buffer  m_stOutputBuf = new IMV_Buffer();
        /// <summary>
        /// Unmanaged copies of the two descriptors that are handed to the library. RunIMV's setup
        /// allocates them. They are freed by setup failures, by RunIMV's catch block and by
        /// ReleaseIMV, and each free is followed by resetting the field to IntPtr.Zero.
        /// </summary>
        public IntPtr      m_intPtrStInputBuf = IntPtr.Zero;
        public IntPtr      m_intPtrStOutputBuf = IntPtr.Zero;

        /// <summary>
        /// When true, a left press starts a selection rectangle instead of panning, because
        /// IMV_MouseDown then leaves lDown false.
        /// </summary>
        public bool m_bIsAreaZoom = false;
        /// <summary>
        /// One-shot request: the next RunIMV call centres the view at zoom m_nMinZoom and clears
        /// this flag.
        /// </summary>
        public bool m_bZoomX1     = false;
        public eViewType currentViewType;
        public eFilterType currentFilterType;
        /// <summary>
        /// These hold absolute angles for presets and resets. During drags they hold per-frame
        /// deltas, which are sent with E_COORD_CHANGE.
        /// </summary>
        public float pan_IMV, tilt_IMV, zoom_IMV;
        /// <summary>
        /// Home position. It is applied once, by RunIMV's setup sequence, when m_bAutoHome is set.
        /// </summary>
        public float m_fHome_pan_IMV, m_fHome_tilt_IMV, m_fHome_zoom_IMV;
        /// <summary>
        /// View index passed to SetPosition and GetPosition after setup. The setup sequence itself
        /// always passes 1.
        /// </summary>
        public uint  nView = 1;

        /// <summary>
        /// Drag modes: left pans and tilts, right zooms. Mouse-down and touch events set them;
        /// mouse-up and IMV_PtzEventStop clear them.
        /// </summary>
        private bool lDown = false;
        private bool rDown = false;
        /// <summary>
        /// Anchor point recorded by IMV_MouseDown. moveX and moveY are offsets from this anchor,
        /// not from the previous pointer position.
        /// </summary>
        private int  mouseX;
        private int  mouseY;
        private int  moveX;
        private int  moveY;
        /// <summary>
        /// m_bIsPreset marks an absolute position waiting to be applied on the next frame.
        /// m_bPresetReserved means the preset arrived before setup, so CreateIMV and the setup
        /// sequence keep pan_IMV, tilt_IMV and zoom_IMV instead of resetting them.
        /// </summary>
        private bool m_bIsPreset        = false;
        private bool m_bPresetReserved  = false;
        private bool m_bSelectStarted   = false;
        private bool m_bAutoHome        = false;
        /// <summary>
        /// Zoom bounds. The 180 in m_nMinZoom is the initial and reset zoom, and 40 is the other
        /// bound. IMV_SetPreset rejects zooms outside 40..180, and IMV_SetZoomLimits receives
        /// zoomMin=180 and zoomMax=40.
        /// </summary>
        private float m_nMaxZoom        = 40.0f;
        private float m_nMinZoom        = 180.0f;
        /// <summary>
        /// Frame size given to CreateIMV. Frames are checked against it only until setup completes.
        /// </summary>
        private uint m_nWidth;
        private uint m_nHeight;
        /// <summary>
        /// Installation type. RunIMV maps it to a library camera position on every call.
        /// </summary>
        private CommonLib.Channels.Entities.PTZ_INSTALL_TYPE m_nInstType = CommonLib.Channels.Entities.PTZ_INSTALL_TYPE.INSTALL_SIDE_TYPE;
        /// <summary>
        /// Native camera-interface handle. IntPtr.Zero means none has been created.
        /// </summary>
        private IntPtr m_pIMVID = IntPtr.Zero;
        /// <summary>
        /// True until RunIMV's setup sequence succeeds. It is set again when IMV_Update returns
        /// ERR_NOT_INITALIZED.
        /// </summary>
        private bool m_bNeedInit = true;
        /// <summary>
        /// Requests that camera position, view type and filtering be re-sent on the next frame.
        /// </summary>
        private bool m_bNeedSet = true;
        /// <summary>
        /// Selection rectangle. IMV_MouseDown sets it in the caller's tile coordinates, and
        /// IMV_MouseUp rescales it to output-frame pixels.
        /// </summary>
        private RECT m_SelectRect = new RECT();
        /// <summary>
        /// Sum of |moveY| over right-drag zoom frames since the last mouse-down. IMV_MouseUp
        /// returns it.
        /// </summary>
        private int  m_nDontShowContextMenu = 0;
        /// <summary>
        /// Number of remaining RunIMV calls that return ERR_NOT_PANOMORPH straight away after a
        /// failed setup. A failure sets it to 150; at 30 frames per second that is about five
        /// seconds before setup is retried.
        /// </summary>
        private int  m_nFailCheckCameraType = 0;
        /// <summary>
        /// Set when setup fails or the library reports it is not initialized. While it is set, the
        /// UI handlers that return a status return -1.
        /// </summary>
        public bool m_bErrNotPanomorph = false;

        /// <summary>
        /// Static, so the lock is shared by every instance.
        /// </summary>
        public static object hIMVLibFnLock = new object();
        /// <summary>
        /// Index of the lens description chosen during setup. It is read only in RunIMV's setup
        /// sequence.
        /// </summary>
        public uint m_nIdxRPL = 0;


        /// <summary>
        /// Cdecl entry points into FilterLib.dll. Most return an IntPtr, which callers cast through
        /// int to ErrorCode.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_CreateCameraInterface();
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_ReleaseCameraInterface(IntPtr hIMVID);
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_CheckCameraType(IntPtr hIMVID, IntPtr buffer, uint rgbFormat);

        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_SetVideoParams(IntPtr hIMVID, IntPtr stInputBuffer, IntPtr stOutputBuffer, uint colorFormat, uint viewType, uint cameraPosition);
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_SetInputVideoParams(IntPtr hIMVID, IntPtr stInputBuffer);
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public unsafe static extern IntPtr IMV_SetOutputVideoParams(IntPtr hIMVID, void* stOutputBuffer);
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_SetViewType(IntPtr hIMVID, uint viewType);
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_SetPosition(IntPtr hIMVID, float pan, float tilt, float zoom, uint coordinates, uint viewIndex);
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_SetCameraPosition(IntPtr hIMVID, uint cameraPosition);
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_SetZoomLimits(IntPtr hIMVID, float zoomMin, float zoomMax);

        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_Update(IntPtr hIMVID);
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public unsafe static extern IntPtr IMV_GetPosition(IntPtr hIMVID, float* pan, float* tilt, float* zoom, uint viewIndex);
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public unsafe static extern IntPtr IMV_GetPositionFromOutputVideoPolygon(IntPtr hIMVID, int nbPts, IntPtr xOutputVideo, IntPtr yOutputVideo, int widthDestinationViewer, int heightDestinationViewer, float* pan, float* tilt, float* zoom);
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IMV_GetLensDescriptionCount(IntPtr hIMVID);
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public unsafe static extern IntPtr IMV_GetLensDescription(IntPtr hIMVID, int nLensDescIdx, IntPtr RPL, IntPtr Name, int* pLenRPL, int* pLenName);
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_SetLens(IntPtr hIMVID, IntPtr RPL);

        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_SetFiltering(IntPtr hIMVID, uint filterType);


        /// <summary>
        /// Creates the native handle only when none exists, so repeated calls keep the existing
        /// handle and state. Buffers are not allocated here; RunIMV allocates them on the first
        /// frame. A reserved preset's pan, tilt and zoom survive. m_bAutoHome and m_bPresetReserved
        /// are not reset, unlike in ReleaseIMV.
        /// </summary>
        public void CreateIMV(int nWidth, int nHeight)
        {
            lock (hIMVLibFnLock)
            {
                if (m_pIMVID == IntPtr.Zero)
                {
                    m_pIMVID = IMV_CreateCameraInterface();
                    m_nWidth  = (uint)nWidth;
                    m_nHeight = (uint)nHeight;

                    m_bIsAreaZoom    = false;
                    m_bZoomX1        = false;
                    currentFilterType    = eFilterType.E_FILTER_NONE;
                    nView            = 1;

                    if (m_bPresetReserved == false)
                    {
                        pan_IMV  = 0.0f;
                        tilt_IMV = 0.0f;
                        zoom_IMV = 0.0f;
                        m_bIsPreset = false;
                    }
                    lDown = false;
                    rDown = false;
                    m_bNeedInit = true;
                    m_bNeedSet = true;
                    m_bSelectStarted = false;
                    m_nDontShowContextMenu = 0;
                    m_nFailCheckCameraType = 0;
                    m_bErrNotPanomorph = false;
                    m_nIdxRPL = 0;
                }
            }
        }

        /// <summary>
        /// Does nothing when no handle exists. Otherwise it releases the handle, frees both
        /// unmanaged descriptors and resets all navigation, preset, auto-home and error state, so
        /// the next CreateIMV starts clean.
        /// </summary>
        public void ReleaseIMV()
        {
            lock (hIMVLibFnLock)
            {
                if (m_pIMVID != IntPtr.Zero)
                {
                    IMV_ReleaseCameraInterface(m_pIMVID);
                    m_pIMVID = IntPtr.Zero;

                    if (m_intPtrStInputBuf != IntPtr.Zero)
                        Marshal.FreeHGlobal(m_intPtrStInputBuf);
                    if (m_intPtrStOutputBuf != IntPtr.Zero)
                        Marshal.FreeHGlobal(m_intPtrStOutputBuf);

                    m_intPtrStInputBuf  = IntPtr.Zero;
                    m_intPtrStOutputBuf = IntPtr.Zero;

                    m_bIsAreaZoom    = false;
                    m_bZoomX1        = false;
                    currentFilterType    = eFilterType.E_FILTER_NONE;
                    nView            = 1;
                    pan_IMV  = 0.0f;
                    tilt_IMV = 0.0f;
                    zoom_IMV = 0.0f;
                    lDown = false;
                    rDown = false;
                    m_bNeedInit = true;
                    m_bNeedSet = true;
                    m_bIsPreset = false;
                    m_bPresetReserved = false;
                    m_bAutoHome = false;

                    m_bSelectStarted = false;
                    m_nDontShowContextMenu = 0;
                    m_nFailCheckCameraType = 0;
                    m_bErrNotPanomorph = false;

                    m_nIdxRPL = 0;
                }
            }
        }

        /// <summary>
        /// Processes one frame and returns the last library status. pInbuf and pOutBuf are written
        /// into the descriptors only during setup, so on later calls these arguments are not copied
        /// into the unmanaged descriptors. nAvgReceivedFPS scales drag speed.
        /// </summary>
        public unsafe ErrorCode RunIMV(byte* pInbuf, byte* pOutBuf, int nWidth, int nHeight, int nAvgReceivedFPS)
        {
            // Back-off after a failed setup. Each call decrements the counter without touching the
            // library. When it reaches 0, m_bNeedInit is still true, so setup runs again.
            if (m_nFailCheckCameraType > 0)
            {
                m_nFailCheckCameraType--;
                return ErrorCode.ERR_NOT_PANOMORPH;
            }

            // Before setup the frame must match CreateIMV's size; after setup it must match the
            // input descriptor. A mismatch returns ERR_IN_BUF_INVALID and changes no state.
            if (m_bNeedInit)
            {
                if (m_nWidth != nWidth || m_nHeight != nHeight)
                {
                    return ErrorCode.ERR_IN_BUF_INVALID;
                }
            }
            else
            {
                if (m_stInputBuf.width != nWidth || m_stInputBuf.height != nHeight)
                {
                    return ErrorCode.ERR_IN_BUF_INVALID;
                }
            }

            ErrorCode nErrorCode = ErrorCode.ERR_OK;
            uint cameraPos;

            // Unknown installation types fall back to the wall position, the same as
            // INSTALL_WALL_TYPE.
            switch (m_nInstType)
            {
            case CommonLib.Channels.Entities.PTZ_INSTALL_TYPE.INSTALL_WALL_TYPE:
                cameraPos = (uint)eCameraPos.E_CAM_POS_WALL;
                break;
            case CommonLib.Channels.Entities.PTZ_INSTALL_TYPE.INSTALL_SIDE_TYPE:
                cameraPos = (uint)eCameraPos.E_CAM_POS_SIDE;
                break;
            case CommonLib.Channels.Entities.PTZ_INSTALL_TYPE.INSTALL_CEIL_TYPE:
                cameraPos = (uint)eCameraPos.E_CAM_POS_CEIL;
                break;
            default:
                cameraPos = (uint)eCameraPos.E_CAM_POS_WALL;
                break;
            }

            try
            {
                // The setup order is: descriptors, CheckCameraType, SetVideoParams, lens, initial
                // position, zoom limits. A failure in the check, params, position or limits step
                // frees both descriptors, starts the 150-call back-off and returns that status.
                if (m_bNeedInit)
                {
                    m_stInputBuf.frameX = 0;
                    m_stInputBuf.frameY = 0;
                    m_stInputBuf.width  = m_nWidth;
                    m_stInputBuf.height = m_nHeight;
                    m_stInputBuf.frameWidth  = m_nWidth;
                    m_stInputBuf.frameHeight = m_nHeight;
                    m_stInputBuf.data = pInbuf;
                    m_intPtrStInputBuf = Marshal.AllocHGlobal(Marshal.SizeOf(m_stInputBuf));
                    if (m_intPtrStInputBuf == IntPtr.Zero)
                    {
                        return ErrorCode.ERR_OUT_OF_MEMORY;
                    }
                    Marshal.StructureToPtr(m_stInputBuf, m_intPtrStInputBuf, false);

                    m_stOutputBuf.frameX = 0;
                    m_stOutputBuf.frameY = 0;
                    // Output dimensions are rounded down to multiples of 4. For example, 1918x1082
                    // becomes 1916x1080 through integer division.
                    m_stOutputBuf.width  = (m_nWidth / 4) * 4;
                    m_stOutputBuf.height = (m_nHeight / 4) * 4;
                    m_stOutputBuf.frameWidth  = (m_nWidth / 4) * 4;
                    m_stOutputBuf.frameHeight = (m_nHeight / 4) * 4;
                    m_stOutputBuf.data = pOutBuf;
                    m_intPtrStOutputBuf = Marshal.AllocHGlobal(Marshal.SizeOf(m_stOutputBuf));
                    if (m_intPtrStOutputBuf == IntPtr.Zero)
                    {
                        // Only the input descriptor has been allocated at this point, so only it
                        // is freed.
                        Marshal.FreeHGlobal(m_intPtrStInputBuf);
                        m_intPtrStInputBuf = IntPtr.Zero;
                        return ErrorCode.ERR_OUT_OF_MEMORY;
                    }
                    Marshal.StructureToPtr(m_stOutputBuf, m_intPtrStOutputBuf, false);

                    lock (hIMVLibFnLock)
                        nErrorCode = (ErrorCode)(int)IMV_CheckCameraType(m_pIMVID, m_intPtrStInputBuf, (uint)eImageFormat.E_IMAGE_PAN360);

                    if (nErrorCode != ErrorCode.ERR_OK)
                    {
                        Marshal.FreeHGlobal(m_intPtrStInputBuf);
                        Marshal.FreeHGlobal(m_intPtrStOutputBuf);
                        m_intPtrStInputBuf = IntPtr.Zero;
                        m_intPtrStOutputBuf = IntPtr.Zero;
                        m_nFailCheckCameraType = 150;
                        m_bErrNotPanomorph = true;
                        return nErrorCode;
                    }


                    lock (hIMVLibFnLock)
                        nErrorCode = (ErrorCode)(int)IMV_SetVideoParams(m_pIMVID, m_intPtrStInputBuf, m_intPtrStOutputBuf, (uint)eImageFormat.E_IMAGE_PAN360, (uint)currentViewType, cameraPos);

                    if (nErrorCode != ErrorCode.ERR_OK)
                    {
                        Marshal.FreeHGlobal(m_intPtrStInputBuf);
                        Marshal.FreeHGlobal(m_intPtrStOutputBuf);
                        m_intPtrStInputBuf = IntPtr.Zero;
                        m_intPtrStOutputBuf = IntPtr.Zero;
                        m_nFailCheckCameraType = 150;
                        m_bErrNotPanomorph = true;
                        return nErrorCode;
                    }


                    // The lens is chosen only when the library reports between 1 and 9
                    // descriptions. Otherwise the library's default is kept.
                    int nCurLensDescCount = 0;
                    lock (hIMVLibFnLock)
                        nCurLensDescCount = IMV_GetLensDescriptionCount(m_pIMVID);

                    LogManager.OutputDebugString(1, this, " Current Lens Description Count : [" + nCurLensDescCount + "]");
                    if (0 < nCurLensDescCount && nCurLensDescCount < 10)
                    {
                        // An out-of-range index from SetLensType wraps to 0. For example, index 3
                        // with a count of 2 uses description 0.
                        if (m_nIdxRPL >= nCurLensDescCount)
                            m_nIdxRPL = 0;
                        // 256-byte buffers receive the lens RPL and name. The returned lengths
                        // limit what is decoded for the log.
                        byte[] RPL        = new byte[256];
                        byte[] LensName   = new byte[256];
                        int  nLen_RPL     = 0;
                        int  nLen_NAME    = 0;
                        fixed (byte* pRPL = RPL)
                        fixed (byte* pLensName = LensName)
                        {
                            IntPtr ptr_RPL      = new IntPtr(pRPL);
                            IntPtr ptr_LensName = new IntPtr(pLensName);

                            lock (hIMVLibFnLock)
                                IMV_GetLensDescription(m_pIMVID, (int)m_nIdxRPL, ptr_RPL, ptr_LensName, &nLen_RPL, &nLen_NAME);
                            LogManager.OutputDebugString(1, this, " Name : [" + Encoding.Default.GetString(LensName, 0, nLen_NAME) + "]");
                            LogManager.OutputDebugString(1, this, "  RPL : [" + Encoding.Default.GetString(RPL, 0, nLen_RPL) + "]");

                            // This status is not checked, because the SetPosition call below
                            // overwrites nErrorCode.
                            lock (hIMVLibFnLock)
                                nErrorCode = (ErrorCode)(int)IMV_SetLens(m_pIMVID, ptr_RPL);
                        }
                    }


                    // Without a reserved preset, the first view is centred at zoom 180.
                    if (m_bPresetReserved == false)
                    {
                        zoom_IMV = m_nMinZoom;
                        pan_IMV  = 0.0f;
                        tilt_IMV = 0.0f;
                        m_bIsPreset = false;
                    }

                    // The home position takes precedence here and is consumed. A reserved preset
                    // still has m_bIsPreset set, so the preset branch below applies it in this
                    // same call, after the home position.
                    if (m_bAutoHome)
                    {
                        lock (hIMVLibFnLock)
                            nErrorCode = (ErrorCode)(int)IMV_SetPosition(m_pIMVID, m_fHome_pan_IMV, m_fHome_tilt_IMV, m_fHome_zoom_IMV, (uint)eCoordType.E_COORD_ANGLE, 1);
                        m_bAutoHome = false;
                    }
                    else
                    {
                        lock (hIMVLibFnLock)
                            nErrorCode = (ErrorCode)(int)IMV_SetPosition(m_pIMVID, pan_IMV, tilt_IMV, zoom_IMV, (uint)eCoordType.E_COORD_ANGLE, 1);
                    }

                    if (nErrorCode != ErrorCode.ERR_OK)
                    {
                        Marshal.FreeHGlobal(m_intPtrStInputBuf);
                        Marshal.FreeHGlobal(m_intPtrStOutputBuf);
                        m_intPtrStInputBuf = IntPtr.Zero;
                        m_intPtrStOutputBuf = IntPtr.Zero;
                        m_nFailCheckCameraType = 150;
                        m_bErrNotPanomorph = true;
                        return nErrorCode;
                    }


                    lock (hIMVLibFnLock)
                        nErrorCode = (ErrorCode)(int)IMV_SetZoomLimits(m_pIMVID, m_nMinZoom, m_nMaxZoom);

                    if (nErrorCode != ErrorCode.ERR_OK)
                    {
                        Marshal.FreeHGlobal(m_intPtrStInputBuf);
                        Marshal.FreeHGlobal(m_intPtrStOutputBuf);
                        m_intPtrStInputBuf = IntPtr.Zero;
                        m_intPtrStOutputBuf = IntPtr.Zero;
                        m_nFailCheckCameraType = 150;
                        m_bErrNotPanomorph = true;
                        return nErrorCode;
                    }

                    // Setup succeeded: transient selection and error state are cleared, and later
                    // frames skip this block.
                    m_bIsAreaZoom        = false;
                    m_bZoomX1            = false;
                    m_bSelectStarted     = false;
                    m_nDontShowContextMenu = 0;
                    m_nFailCheckCameraType = 0;
                    m_bErrNotPanomorph = false;
                    m_bNeedInit = false;
                }

                // Runs on the first frame after CreateIMV too, because CreateIMV sets m_bNeedSet.
                // The return values of these three calls are ignored.
                if (m_bNeedSet)
                {
                    // setting for camera Pos, view type, filtering(AA)
                    lock (hIMVLibFnLock)
                    {
                        IMV_SetCameraPosition(m_pIMVID, cameraPos);
                        IMV_SetViewType(m_pIMVID, (uint)currentViewType);
                        IMV_SetFiltering(m_pIMVID, (uint)currentFilterType);
                    }
                    m_bNeedSet = false;
                }

                // At most one navigation action per frame, in priority order: reset zoom, preset,
                // area zoom, then drag.
                if (m_bZoomX1)
                {
                    m_bZoomX1 = false;
                    zoom_IMV = m_nMinZoom;
                    pan_IMV  = 0.0f;
                    tilt_IMV = 0.0f;
                    lock (hIMVLibFnLock)
                        nErrorCode = (ErrorCode)(int)IMV_SetPosition(m_pIMVID, pan_IMV, tilt_IMV, zoom_IMV, (uint)eCoordType.E_COORD_ANGLE, nView);
                }
                else if (m_bIsPreset)
                {
                    lock (hIMVLibFnLock)
                        nErrorCode = (ErrorCode)(int)IMV_SetPosition(m_pIMVID, pan_IMV, tilt_IMV, zoom_IMV, (uint)eCoordType.E_COORD_ANGLE, nView);
                    m_bIsPreset = false;
                    m_bPresetReserved = false;
                }
                else if (m_bIsAreaZoom && m_bSelectStarted && m_SelectRect.right != m_SelectRect.left && m_SelectRect.top != m_SelectRect.bottom)
                {
                    float pan, tilt, zoom;
                    lock (hIMVLibFnLock)
                        nErrorCode = (ErrorCode)(int)IMV_GetPosition(m_pIMVID, &pan, &tilt, &zoom, nView);
                    // If the current zoom is above 140 but not exactly 180, the view is first
                    // narrowed to 139 at the same pan and tilt. For example, zoom 160 becomes 139
                    // before the rectangle is converted.
                    if (zoom > 140.0f && zoom != m_nMinZoom)
                    {
                        pan_IMV  = pan;
                        tilt_IMV = tilt;
                        zoom_IMV = 139.0f;
                        lock (hIMVLibFnLock)
                            nErrorCode = (ErrorCode)(int)IMV_SetPosition(m_pIMVID, pan_IMV, tilt_IMV, zoom_IMV, (uint)eCoordType.E_COORD_ANGLE, nView);
                    }

                    // Polygon corners in output-frame pixels, in the order left-top, left-bottom,
                    // right-bottom, right-top.
                    int[] X = new int[4];
                    int[] Y = new int[4];
                    X[0] = (int)m_SelectRect.left;
                    X[1] = (int)m_SelectRect.left;
                    X[2] = (int)m_SelectRect.right;
                    X[3] = (int)m_SelectRect.right;
                    Y[0] = (int)m_SelectRect.top;
                    Y[1] = (int)m_SelectRect.bottom;
                    Y[2] = (int)m_SelectRect.bottom;
                    Y[3] = (int)m_SelectRect.top;
                    float nNewPan = 0.0f, nNewTilt = 0.0f, nNewZoom = 0.0f;
                    fixed (int* pX = X)
                    fixed (int* pY = Y)
                    {
                        IntPtr xPtr = new IntPtr(pX);
                        IntPtr yPtr = new IntPtr(pY);

                        lock (hIMVLibFnLock)
                            nErrorCode = (ErrorCode)(int)IMV_GetPositionFromOutputVideoPolygon(m_pIMVID, 4, xPtr, yPtr,
                                                    (int)m_stOutputBuf.frameWidth, (int)m_stOutputBuf.frameHeight,
                                                    &nNewPan, &nNewTilt, &nNewZoom);
                    }

                    // A 1x1 rectangle, meaning a click, recentres on the clicked point and keeps
                    // the current zoom. Any larger rectangle also takes the zoom computed from the
                    // polygon.
                    if(  m_SelectRect.right == m_SelectRect.left + 1 &&
                         m_SelectRect.top   == m_SelectRect.bottom - 1)
                    {
                        lock (hIMVLibFnLock)
                            nErrorCode = (ErrorCode)(int)IMV_GetPosition(m_pIMVID, &pan, &tilt, &zoom, nView);
                        pan_IMV  = nNewPan;
                        tilt_IMV = nNewTilt;
                        zoom_IMV = zoom;
                        lock (hIMVLibFnLock)
                            nErrorCode = (ErrorCode)(int)IMV_SetPosition(m_pIMVID, pan_IMV, tilt_IMV, zoom_IMV, (uint)eCoordType.E_COORD_ANGLE, nView);
                    }
                    else
                    {
                        pan_IMV  = nNewPan;
                        tilt_IMV = nNewTilt;
                        zoom_IMV = nNewZoom;
                        lock (hIMVLibFnLock)
                            nErrorCode = (ErrorCode)(int)IMV_SetPosition(m_pIMVID, pan_IMV, tilt_IMV, zoom_IMV, (uint)eCoordType.E_COORD_ANGLE, nView);
                    }

                    // The rectangle is applied once; a new mouse-down is needed to select again.
                    m_bSelectStarted = false;
                }
                else
                {
                    // Drag speed is compensated for low frame rates. At 15 fps the coefficient is
                    // 30/15 = 2.0, and at 10 fps it is 3.0. Above 30 fps it stays 1. A
                    // non-positive fps is treated as 15, which gives 2.0.
                    const int nSpeed = 1;
                    const int nRecommendedFPS = 30;//for safe

                    float speedCoef = nSpeed;
                    if (nAvgReceivedFPS <= 0)
                        nAvgReceivedFPS = 15;
                    if (nAvgReceivedFPS <= nRecommendedFPS)
                        speedCoef = (float)nRecommendedFPS / (float)nAvgReceivedFPS;

                    if (lDown)
                    {
                        if (moveX != 0 || moveY != 0)
                        {
                            // Because moveX and moveY are offsets from the anchor, holding the
                            // pointer still keeps moving the view every frame. For example, moveX
                            // = 50 at 15 fps gives a pan change of 50 × 0.01 × 2 = 1.0 per frame.
                            pan_IMV = moveX * 0.01f * speedCoef;
                            tilt_IMV = -moveY * 0.01f * speedCoef;
                            zoom_IMV = 0.0f;
                            lock (hIMVLibFnLock)
                                nErrorCode = (ErrorCode)(int)IMV_SetPosition(m_pIMVID, pan_IMV, tilt_IMV, zoom_IMV, (uint)eCoordType.E_COORD_CHANGE, nView);
                        }
                    }
                    else if (rDown)
                    {
                        // Zoom changes by an amount proportional to the vertical offset; pan and
                        // tilt are unchanged.
                        pan_IMV = 0.0f;
                        tilt_IMV = 0.0f;
                        zoom_IMV = moveY * 0.01f * speedCoef;
                        lock (hIMVLibFnLock)
                            nErrorCode = (ErrorCode)(int)IMV_SetPosition(m_pIMVID, pan_IMV, tilt_IMV, zoom_IMV, (uint)eCoordType.E_COORD_CHANGE, nView);

                        // Records how far the right drag moved, which IMV_MouseUp reports to the
                        // caller.
                        m_nDontShowContextMenu += Math.Abs(moveY);
                    }
                }

                // Runs every frame, even when nothing changed. ERR_NOT_INITALIZED makes the next
                // call repeat the whole setup.
                lock (hIMVLibFnLock)
                    nErrorCode = (ErrorCode)(int)IMV_Update(m_pIMVID);

                if (nErrorCode == ErrorCode.ERR_NOT_INITALIZED)
                {
                    m_bNeedInit = true;
                    m_bErrNotPanomorph = true;
                }
            }
            catch (Exception ex)
            {
                // Frees the unmanaged descriptors and falls through to return the last status
                // recorded before the exception.
                LogManager.OutputDebugString(1, this, "[EXCEPTION] XTile.ImmerVision.RunIMV() : " + ex.Message + "\n" + ex.StackTrace);
                if (m_intPtrStInputBuf != IntPtr.Zero)
                    Marshal.FreeHGlobal(m_intPtrStInputBuf);
                if (m_intPtrStOutputBuf != IntPtr.Zero)
                    Marshal.FreeHGlobal(m_intPtrStOutputBuf);
                m_intPtrStInputBuf = IntPtr.Zero;
                m_intPtrStOutputBuf = IntPtr.Zero;
            }

            return nErrorCode;
        }

        /// <summary>
        /// Camera position is re-sent on the next frame only when the type actually changes.
        /// </summary>
        public void SetInstallType(CommonLib.Channels.Entities.PTZ_INSTALL_TYPE nInstType)
        {
            if (m_nInstType != nInstType)
            {
                m_nInstType = nInstType;
                m_bNeedSet = true;
            }
        }

        /// <summary>
        /// The new index is stored, but the lens is chosen only in RunIMV's setup sequence. Setting
        /// m_bNeedSet alone does not re-send the lens.
        /// </summary>
        public void SetLensType(uint nLensType)
        {
            if (m_nIdxRPL != nLensType)
            {
                m_nIdxRPL = nLensType;
                m_bNeedSet = true;
            }
        }

        /// <summary>
        /// Reads the current angles of view 1. The ref arguments are overwritten with whatever the
        /// library wrote, and its status is ignored.
        /// </summary>
        public unsafe void IMV_GetPTZValue(ref float pan, ref float tilt, ref float zoom)
        {
            float outPan = 0.0f, outTilt = 0.0f, outZoom = 0.0f;
            try
            {
                lock (hIMVLibFnLock)
                    IMV_GetPosition(m_pIMVID, &outPan, &outTilt, &outZoom, 1);
                pan = outPan;
                tilt = outTilt;
                zoom = outZoom;
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(1, this, "[EXCEPTION] XTile.ImmerVision.IMV_GetPTZValue() : " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        //IMV_PtzEvent --> PTZ 제어, 스크린(탭) 터치 이벤트.
        public void IMV_PtzEvent(string evtActionType, int mvX, int mvY)
        {
            // "Move" starts a pan drag, and "ZoomIn" or "ZoomOut" start a zoom drag. Both zoom
            // actions behave the same, so the sign of mvY decides the direction. Any other action
            // only updates the offsets.
            if (evtActionType == "Move")
            {
                lDown = true;
            }
            else if (evtActionType == "ZoomIn" || evtActionType == "ZoomOut")
            {
                rDown = true;
            }

            // Touch offsets are used directly as the anchor offsets that RunIMV reads each frame.
            moveX = mvX;
            moveY = mvY;
        }

        //IMV_PtzEventStop
        public int IMV_PtzEventStop()
        {
            // Ends any drag so the next RunIMV frame stops moving.
            lDown = false;
            rDown = false;
            moveX = 0;
            moveY = 0;

            if (m_bErrNotPanomorph == true)
            {
                return -1;
            }

            return 0; //정상 종료.
        }

        public void IMV_MouseMove(int pointX, int pointY)
        {
            // Offsets are measured from the press point, so the drag speed grows with distance
            // from it. A zoom drag uses only the vertical offset.
            if (lDown)
            {
                moveX = pointX - mouseX;
                moveY = pointY - mouseY;
            }
            else if (rDown)
            {
                moveY = pointY - mouseY;
            }
        }

        public int IMV_MouseUp(long rectLeft, long rectTop, long rectRight, long rectBottom, System.Drawing.Rectangle rect, bool bNeedAreaZoomCancel)
        {
            // Converts from the caller's tile rectangle to output-frame pixels. For example,
            // rectLeft 100 in a 640-wide tile with a 1920-wide frame gives 300.
            m_SelectRect.left = rectLeft * m_stOutputBuf.frameWidth / rect.Width;
            m_SelectRect.top = rectTop * m_stOutputBuf.frameHeight / rect.Height;
            m_SelectRect.right = rectRight * m_stOutputBuf.frameWidth / rect.Width;
            m_SelectRect.bottom = rectBottom * m_stOutputBuf.frameHeight / rect.Height;

            // A movement under 2 pixels on both axes counts as a click and becomes a 1x1 rectangle
            // at left/top, which RunIMV treats as a recentre.
            if (Math.Abs(m_SelectRect.right - m_SelectRect.left) < 2 && Math.Abs(m_SelectRect.bottom - m_SelectRect.top) < 2)
            {
                m_SelectRect.right = m_SelectRect.left + 1;
                m_SelectRect.bottom = m_SelectRect.top + 1;
            }

            if (bNeedAreaZoomCancel)
            {
                m_bSelectStarted = false;
            }

            lDown = false;
            rDown = false;
            moveX = 0;
            moveY = 0;

            // The return value is -1 on error. Otherwise it is the accumulated zoom-drag distance,
            // and 0 means no vertical zoom movement.
            if (m_bErrNotPanomorph == true)
            {
                return -1;
            }

            return m_nDontShowContextMenu;
        }

        public void IMV_MouseDown(int pointX, int pointY, int tileWidth, int tileHeight, bool leftDown, bool rightDown)
        {
            // In area-zoom mode, a left press starts a zero-size selection at the press point.
            // RunIMV ignores a zero-size selection until mouse-up rescales it.
            if (m_bIsAreaZoom == true)
            {
                if (leftDown)
                {
                    m_bSelectStarted = true;
                    m_SelectRect.left = pointX;
                    m_SelectRect.top = pointY;
                    m_SelectRect.right = pointX;
                    m_SelectRect.bottom = pointY;
                }
            }

            mouseX = pointX;
            mouseY = pointY;
            // In area-zoom mode, left drags select instead of panning.
            lDown = leftDown && !m_bIsAreaZoom;
            rDown = rightDown;
            m_nDontShowContextMenu = 0;
        }

        public void SetCameraPosition(string camPos)
        {
        }

        public void SetViewType(string viewType)
        {
        }

        /// <summary>
        /// Sets the installation type directly. Unlike SetInstallType, it does not set m_bNeedSet.
        /// It does no zoom range check and no reservation, so a call before setup has its angles
        /// reset by the setup sequence.
        /// </summary>
        public int IMV_SetPreset(CommonLib.Channels.Entities.PTZ_INSTALL_TYPE presetCamPos, float presetPan, float presetTilt, float presetZoom)
        {
            m_nInstType = presetCamPos;
            currentViewType = eViewType.E_VTYPE_PTZ;

            nView = 1;
            pan_IMV  = presetPan;
            tilt_IMV = presetTilt;
            zoom_IMV = presetZoom;
            m_bIsPreset = true;

            if (m_bErrNotPanomorph == true)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// A zoom outside 40..180 is ignored but still returns 0. For example, 30 is dropped. If
        /// the handle is missing or setup is pending, the preset is reserved so that CreateIMV and
        /// setup keep these angles.
        /// </summary>
        public int IMV_SetPreset(float presetPan, float presetTilt, float presetZoom)
        {
            if (presetZoom <m_nMaxZoom || presetZoom>m_nMinZoom)
                return 0;

            lock (hIMVLibFnLock)
            {
                if (m_pIMVID == IntPtr.Zero || m_bNeedInit == true)
                {
                    m_bPresetReserved = true;
                }
            }
            currentViewType = eViewType.E_VTYPE_PTZ;

            nView = 1;
            pan_IMV  = presetPan;
            tilt_IMV = presetTilt;
            zoom_IMV = presetZoom;
            m_bIsPreset = true;

            if (m_bErrNotPanomorph == true)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// The home position is stored and applied only by the next setup sequence in RunIMV, not
        /// on the current view.
        /// </summary>
        public int IMV_SetAutoHome(float presetPan, float presetTilt, float presetZoom)
        {
            m_bAutoHome = true;
            currentViewType = eViewType.E_VTYPE_PTZ;

            nView = 1;
            m_fHome_pan_IMV  = presetPan;
            m_fHome_tilt_IMV = presetTilt;
            m_fHome_zoom_IMV = presetZoom;
            if (m_bErrNotPanomorph == true)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Cancels a pending or reserved preset before RunIMV applies it.
        /// </summary>
        public void IMV_StopPreset()
        {
            m_bIsPreset = false;
            m_bPresetReserved = false;
        }

        /// <summary>
        /// Switching to PTZ also resets the view index to 1. The perimeter and quad buttons leave
        /// nView unchanged.
        /// </summary>
        public int IMV_buttonPTZ_Click()
        {
            currentViewType = eViewType.E_VTYPE_PTZ;

            nView = 1;
            m_bNeedSet = true;

            if (m_bErrNotPanomorph == true)
            {
                return -1;
            }

            return 0;
        }

        public int IMV_buttonPeri_Click()
        {
            currentViewType = eViewType.E_VTYPE_PERI;
            m_bNeedSet = true;

            if (m_bErrNotPanomorph == true)
            {
                return -1;
            }

            return 0;
        }

        public int IMV_buttonQuad_Click()
        {
            currentViewType = eViewType.E_VTYPE_QUAD;

            m_bNeedSet = true;

            if (m_bErrNotPanomorph == true)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Filter changes take effect on the next frame through m_bNeedSet.
        /// </summary>
        public int IMV_button_AA_Enable_Click()
        {
            currentFilterType = eFilterType.E_FILTER_BILINEAR;
            m_bNeedSet = true;

            if (m_bErrNotPanomorph == true)
            {
                return -1;
            }

            return 0;
        }

        public int IMV_button_AA_EnableOnStop_Click()
        {
            currentFilterType = eFilterType.E_FILTER_BILINEAR_ONSTOP;
            m_bNeedSet = true;

            if (m_bErrNotPanomorph == true)
            {
                return -1;
            }

            return 0;
        }

        public int IMV_button_AA_Disable_Click()
        {
            currentFilterType = eFilterType.E_FILTER_NONE;
            m_bNeedSet = true;

            if (m_bErrNotPanomorph == true)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Checks a frame with a temporary handle and descriptor, which are released before
        /// returning. Instance state is not touched. Returns false when no handle can be created or
        /// when the check does not return ERR_OK.
        /// </summary>
        public unsafe bool CheckIMVPanomorphImage(void* pInbuf, uint width, uint height)
        {
            bool bRet = false;
            IntPtr ImvIdPtr = IntPtr.Zero;

            lock (hIMVLibFnLock)
                ImvIdPtr = IMV_CreateCameraInterface();
            if (ImvIdPtr == IntPtr.Zero)
                return false;

            IMV_Buffer inStBuffer = new IMV_Buffer();
            inStBuffer.frameX = 0;
            inStBuffer.frameY = 0;
            inStBuffer.width  = width;
            inStBuffer.height = height;
            inStBuffer.frameWidth  = width;
            inStBuffer.frameHeight = height;
            inStBuffer.data = pInbuf;

            IntPtr intPtrInBuf  = Marshal.AllocHGlobal(Marshal.SizeOf(inStBuffer));
            Marshal.StructureToPtr(inStBuffer, intPtrInBuf, false);

            ErrorCode nErrorCode = ErrorCode.ERR_OK;
            lock (hIMVLibFnLock)
                nErrorCode = (ErrorCode)(int)IMV_CheckCameraType(ImvIdPtr, intPtrInBuf, (uint)eImageFormat.E_IMAGE_PAN360);

            Marshal.FreeHGlobal(intPtrInBuf);

            lock (hIMVLibFnLock)
                IMV_ReleaseCameraInterface(ImvIdPtr);
            
            if (nErrorCode == ErrorCode.ERR_OK)
                bRet = true;
            else
                bRet = false;

            return bRet;
        }
    }
}
