/*
 * Keeps one tile's Direct3D textures sized to the data being drawn, works out where video sits
 * inside the tile, and exposes the tile's render state to callers. The four Check*Texture methods
 * share one pattern: a zero size fails, a size equal to the last request succeeds at once, and any
 * other size is recorded and looked up in a fixed-length array pool, reusing a texture of that
 * size or creating one in the first empty slot, and failing only when the pool is full.
 * CheckOSDArea lays portrait video into the tile and checks the scaled visible window against that
 * layout, while CheckOSDTexture applies pending OSD font and icon sizes. The remaining members
 * wrap fields, some under the title lock or a lock on the figure list.
 */
using System;
using System.Drawing;

using DxLibDirect3D;
using LogLib;
using CommonLib;

namespace XTile
{
    internal partial class VideoRender : IDisposable
    {
        /// <summary>
        /// Recomputes m_DispRect as a side effect, then returns true only when the scaled visible
        /// window falls outside the display area of a video that does not fill the tile's width;
        /// every other path returns false.
        /// </summary>
        public bool CheckOSDArea()
        {
            // Both full-screen dimensions are divisors below, so any zero size skips all work and
            // reports false without updating m_DispRect.
            if (m_XScreenFullRect.Width != 0 && m_XScreenFullRect.Height != 0 && m_XScreenDispRect.Width != 0 && m_XScreenDispRect.Height != 0)
            {
                // Each coordinate is scaled by displayed size over full size with integer
                // division; for example, a full width of 1000 and a displayed rect at X 100, width
                // 500 gives a visible X of 50 and a width of 250.
                Rectangle rcVisibleWindow = new Rectangle();
                // 비율 대로 재정렬
                rcVisibleWindow.X = m_XScreenDispRect.X * m_XScreenDispRect.Width / m_XScreenFullRect.Width;
                rcVisibleWindow.Y = m_XScreenDispRect.Y * m_XScreenDispRect.Height / m_XScreenFullRect.Height;
                rcVisibleWindow.Width = m_XScreenDispRect.Width * m_XScreenDispRect.Width / m_XScreenFullRect.Width;
                rcVisibleWindow.Height = m_XScreenDispRect.Height * m_XScreenDispRect.Height / m_XScreenFullRect.Height;
                // Dx 비트맵의 크기는 m_rStatus.m_Video의 크기와 다를 수 있다.
                if (m_VideoTxtSize.Width < m_VideoTxtSize.Height)
                {
                    // 원본 비디오의 화면 비구함                
                    float fSrcRatio = (float)m_rStatus.m_nImgWidth / (float)m_rStatus.m_nImgHeight;
                    // Dx 윈도우의 화면 비 구함    
                    float fWndRatio = (float)m_TileRect.Width / (float)m_TileRect.Height;

                    // 가로를 채우고 세로에 여백이 생겨야 하는 경우
                    if (fSrcRatio > fWndRatio)
                    {
                        m_DispRect.Width = m_TileRect.Width;
                        m_DispRect.Height = (int)(m_TileRect.Width / fSrcRatio);
                        m_DispRect.X = m_TileRect.X;
                        m_DispRect.Y = m_TileRect.Y + (m_TileRect.Height - m_DispRect.Height) / 2;
                    }                
                    // 세로를 채우고 가로에 여백이 생겨야 하는 경우
                    else
                    {
                        // Here the source is narrower than the tile, so the height fills the tile
                        // and the width is centred; for example, a 1080x1920 source (ratio 0.5625)
                        // in an 800x600 tile gives a width of 337, a height of 600, and X offset
                        // by (800 - 337) / 2 = 231.
                        m_DispRect.Width = (int)(m_TileRect.Height * fSrcRatio);
                        m_DispRect.Height = m_TileRect.Height;
                        m_DispRect.X = m_TileRect.X + (m_TileRect.Width - m_DispRect.Width) / 2;
                        m_DispRect.Y = m_TileRect.Y;
                    }            
                }
                else
                {
                    // Landscape or square textures use the whole tile with no aspect correction.
                    m_DispRect = m_TileRect;
                }
                if (m_DispRect.Width < this.TileRect.Width)
                {
                    // display 영역이 tile 꽉차지 않을 시 화면밖에 있는지 확인 하여 ARROW 보이게 함. 
                    // 화면 안에 들어 왔으나 온스크린 화면을 벗어 나는지.
                    if (rcVisibleWindow.Left > m_DispRect.Left)
                    {
                        if (rcVisibleWindow.Left - m_DispRect.Left < 0)
                        {
                            return true;
                        }
                    }

                    // The inner test reduces to the visible window's right edge lying left of the
                    // display rect's left edge.
                    if (rcVisibleWindow.Right <= m_DispRect.Right)
                    {
                        if (m_DispRect.Width - (m_DispRect.Right - rcVisibleWindow.Right) < 0)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Applies OSD sizes staged in the *_temp fields, doing work only when a staged value
        /// differs exactly from the one in use.
        /// </summary>
        public void CheckOSDTexture()
        {
            if (m_fOSD_Size_ratio != m_fOSD_Size_ratio_temp)
            {
                // OSD 타이틀 폰트 사이즈 변경                
                if (m_fntOSD != null)
                {                                    
                    string strFaceName = CommonLib.CommUtil.GetDefaultFont_Arial();
                    m_fntOSD.Dispose();
                    // The title font is rebuilt at 9 times the ratio, so a ratio of 1.5 gives a
                    // 13.5-point bold font; it is rebuilt only when one already exists, and the
                    // old font is disposed before it is replaced.
                    m_fntOSD = new System.Drawing.Font(strFaceName, m_fOSD_Size_ratio_temp * 9, FontStyle.Bold);  
                }
                // Committing the ratio makes the next call see equal values and skip the texture
                // and text rebuild.
                m_fOSD_Size_ratio = m_fOSD_Size_ratio_temp;
                InitOSDTexture(true);
                Render2DText(true);
            }

            if (m_fOSD_Icon_Size != m_fOSD_Icon_Size_temp)
            {
                m_fOSD_Icon_Size = m_fOSD_Icon_Size_temp;
                // An icon size change only raises the vertex flag, so the new size takes effect
                // when vertices are next rebuilt.
                m_bNeedSetVertex = true;
            }        
        }

        public DxDevice dxDevice
        {
            get
            {
                return m_rDxDevice;
            }
        }

        // 텍스쳐 관련
        public DxTexture TxtVideo
        {
            get
            {
                return m_TxtVideo;
            }
        }

        /// <summary>
        /// Makes m_TxtVideo a texture of the requested size and returns true, or returns false for
        /// a zero size or a full pool.
        /// </summary>
        public bool CheckVideoTexture(int nWidth, int nHeight)
        {
            if (nWidth == 0 || nHeight == 0)
            {
                return false;
            }
            lock (m_VideoTxtLock)
            {
                // The early return checks only the stored size, not m_TxtVideo, so it holds
                // whenever the same size is requested twice in a row.
                if (m_VideoTxtSize.Width == nWidth && m_VideoTxtSize.Height == nHeight)
                {
                    return true;
                }
                // The size is stored before the pool search, so after a full-pool failure a
                // repeated call with the same size takes the early return above.
                m_VideoTxtSize.Width = nWidth;
                m_VideoTxtSize.Height = nHeight;
                // Any size change raises this flag, including a switch to a size already in the
                // pool.
                m_bNeedChangeAspectRatio = true;
                // This lock nests inside m_VideoTxtLock; other code taking both should take them
                // in the same order.
                lock (m_lstVideoTexture)
                {
                    uint u;
                    // Slots are filled in order from index 0, so the first null ends the used part
                    // of the pool; for example, with slots [640x480, 1920x1080, null, null] a
                    // 1920x1080 request reuses slot 1 and a 1280x720 request creates slot 2.
                    for (u = 0; u < m_lstVideoTexture.Length; u++)
                    {
                        if (m_lstVideoTexture[u] == null)
                        {
                            break;
                        }

                        int nVidWidth = m_lstVideoTexture[u].nWidth;
                        int nVidHeight = m_lstVideoTexture[u].nHeight;

                        if (nVidWidth == nWidth && nVidHeight == nHeight)
                        {
                            m_TxtVideo = m_lstVideoTexture[u];
                            return true;
                        }
                    }
                    if (u < m_lstVideoTexture.Length)
                    {
                        LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG,this , "[NOTICE] VideoRender.CheckVideoTexture : Create new Video Texture at idx:" + u.ToString() + " width:" + m_VideoTxtSize.Width.ToString() + " height:" + m_VideoTxtSize.Height.ToString());
                        // Video textures use the renderer's configured pixel format, unlike the
                        // fixed A8R8G8B8 of the IV, metadata and figure textures.
                        m_TxtVideo = new DxTexture(m_rDxDevice.PtrOutDevice, m_VideoTxtSize.Width, m_VideoTxtSize.Height, 1, Usage.None, m_PixFormat, Pool.Managed);
                        m_lstVideoTexture[u] = m_TxtVideo;
                        return true;
                    }
                    else
                    {
                        // Reached only when every slot holds a texture of another size; the pool
                        // contents are logged and m_TxtVideo is left unchanged.
                        LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[NOTICE] VideoRender.CheckVideoTexture : m_lstVideoTexture full !!!! ");
                        for (u = 0; u < m_lstVideoTexture.Length; u++)
                        {
                            if (m_lstVideoTexture[u] == null)
                            {
                                LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[NOTICE] VideoRender.CheckVideoTexture : idx:" + u.ToString() + " NULL");
                                continue;
                            }

                            int nWidthTemp = m_lstVideoTexture[u].nWidth;
                            int nHeightTemp = m_lstVideoTexture[u].nHeight;

                            LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[NOTICE] VideoRender.CheckVideoTexture : idx:" + u.ToString() + " width:" + nWidthTemp.ToString() + " height:" + nHeightTemp.ToString());
                        }
                    }
                }
            }
            return false;
        }

        // IV 텍스쳐_ 관련
        public bool CheckIVTexture(int nWidth, int nHeight)
        {
            // Keeps m_txtIVRule sized to the request with the same pool scheme as the video
            // texture, under m_IVTxtLock, and also returns false when the pool array is null or
            // any exception is thrown.
            if (nWidth == 0 || nHeight == 0)
            {
                return false;
            }
            try
            {
                lock (m_IVTxtLock)
                {
                    // Unlike the video check, the early return also requires a current texture, so
                    // the first call always goes to the pool.
                    if ((m_txtIVRule != null) && m_sizeIVTexture.Width == nWidth && m_sizeIVTexture.Height == nHeight)
                    {
                        return true;
                    }
                    m_sizeIVTexture.Width = nWidth;
                    m_sizeIVTexture.Height = nHeight;

                    if (m_lstIVTexture != null)
                    {
                        lock (m_lstIVTexture)
                        {
                            uint idx;
                            for (idx = 0; idx < m_lstIVTexture.Length; idx++)
                            {
                                if (m_lstIVTexture[idx] == null)
                                {
                                    break;
                                }
                                int width = m_lstIVTexture[idx].nWidth;
                                int height = m_lstIVTexture[idx].nHeight;

                                if (width == nWidth && height == nHeight)
                                {
                                    m_txtIVRule = m_lstIVTexture[idx];
                                    return true;
                                }
                            }
                            if (idx < m_lstIVTexture.Length)
                            {
                                LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[NOTICE] VideoRender.CheckIVTexture : Create new IV Texture at idx:" + idx.ToString() + " width:" + m_sizeIVTexture.Width.ToString() + " height:" + m_sizeIVTexture.Height.ToString());
                                // The texture has its own alpha channel, with one mip level in the
                                // managed pool.
                                m_txtIVRule = new DxTexture(m_rDxDevice.PtrOutDevice, m_sizeIVTexture.Width, m_sizeIVTexture.Height, 1, Usage.None, Format.A8R8G8B8, Pool.Managed);
                                m_lstIVTexture[idx] = m_txtIVRule;
                                return true;
                            }
                            else
                            {
                                LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[NOTICE] VideoRender.CheckIVTexture : m_lstIVTexture full !!!!");
                                for (idx = 0; idx < m_lstIVTexture.Length; idx++)
                                {
                                    if (m_lstIVTexture[idx] == null)
                                    {
                                        LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[EXCEPTION] VideoRender.CheckIVTexture : idx:" + idx.ToString() + " NULL");
                                        continue;
                                    }
                                    int nWidthTemp = m_lstIVTexture[idx].nWidth;
                                    int nHeightTemp = m_lstIVTexture[idx].nHeight;

                                    LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[NOTICE] VideoRender.CheckIVTexture : idx:" + idx.ToString() + " width:" + nWidthTemp.ToString() + " height:" + nHeightTemp.ToString());
                                }
                                return false;
                            }
                        }
                    }
                    return false;
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a failed texture creation, is logged and reported as
                // false; the new size stays recorded.
                LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[EXCEPTION] XTile.VideoRender.CheckIVTexture() : " + e.Message);
                return false;
            }
        }

        // Metadata 텍스쳐 관련
        public bool CheckMetaTexture(int nWidth, int nHeight)
        {
            // Same pool scheme for m_texMetaData, but the size test and update run before any
            // lock, and only the pool array itself is locked.
            if (nWidth == 0 || nHeight == 0)
            {
                return false;
            }
            try
            {
                if ((m_texMetaData != null) && m_sizeMetaTexture.Width == nWidth && m_sizeMetaTexture.Height == nHeight)
                {
                    return true;
                }
                m_sizeMetaTexture.Width = nWidth;
                m_sizeMetaTexture.Height = nHeight;

                if (m_lstMetaTexture != null)
                {
                    lock (m_lstMetaTexture)
                    {
                        uint idx;
                        for (idx = 0; idx < m_lstMetaTexture.Length; idx++)
                        {
                            if (m_lstMetaTexture[idx] == null)
                            {
                                break;
                            }
                            int width = m_lstMetaTexture[idx].nWidth;
                            int height = m_lstMetaTexture[idx].nHeight;

                            if (width == nWidth && height == nHeight)
                            {
                                m_texMetaData = m_lstMetaTexture[idx];
                                return true;
                            }
                        }
                        if (idx < m_lstMetaTexture.Length)
                        {
                            LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[NOTICE] VideoRender.CheckMetaTexture : Create new Meta Texture at idx:" + idx.ToString() + " width:" + m_sizeMetaTexture.Width.ToString() + " height:" + m_sizeMetaTexture.Height.ToString());
                            m_texMetaData = new DxTexture(m_rDxDevice.PtrOutDevice, m_sizeMetaTexture.Width, m_sizeMetaTexture.Height, 1, Usage.None, Format.A8R8G8B8, Pool.Managed);
                            m_lstMetaTexture[idx] = m_texMetaData;
                            return true;
                        }
                        else
                        {
                            LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[NOTICE] VideoRender.CheckMetaTexture : m_lstMetaTexture full !!!! ");
                            for (idx = 0; idx < m_lstMetaTexture.Length; idx++)
                            {
                                if (m_lstMetaTexture[idx] == null)
                                {
                                    LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[NOTICE] VideoRender.CheckMetaTexture : idx:" + idx.ToString() + " NULL");
                                    continue;
                                }
                                int nWidthTemp = m_lstMetaTexture[idx].nWidth;
                                int nHeightTemp = m_lstMetaTexture[idx].nHeight;

                                LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[NOTICE] VideoRender.CheckMetaTexture : idx:" + idx.ToString() + " width:" + nWidthTemp.ToString() + " height:" + nHeightTemp.ToString());
                            }
                            return false;
                        }
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[EXCEPTION] XTile.VideoRender.CheckMetaTexture() : " + e.Message);
                return false;
            }
        }
        
        // Figure 텍스쳐 관련
        public bool CheckFigureTexture(int nWidth, int nHeight)
        {
            // Same pool scheme for m_texFigure; the new texture is built straight from the
            // arguments, which equal the stored size at that point.
            if (nWidth == 0 || nHeight == 0)
            {
                return false;
            }
            try
            {
                if ((m_texFigure != null) && m_sizeFigureTexture.Width == nWidth && m_sizeFigureTexture.Height == nHeight)
                {
                    return true;
                }
                m_sizeFigureTexture.Width = nWidth;
                m_sizeFigureTexture.Height = nHeight;

                if (m_lstFigureTexture != null)
                {
                    lock (m_lstFigureTexture)
                    {
                        uint idx;
                        for (idx = 0; idx < m_lstFigureTexture.Length; idx++)
                        {
                            if (m_lstFigureTexture[idx] == null)
                            {
                                break;
                            }
                            int width = m_lstFigureTexture[idx].nWidth;
                            int height = m_lstFigureTexture[idx].nHeight;

                            if (width == nWidth && height == nHeight)
                            {
                                m_texFigure = m_lstFigureTexture[idx];
                                return true;
                            }
                        }
                        if (idx < m_lstFigureTexture.Length)
                        {
                            LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[NOTICE] VideoRender.CheckFigureTexture : Create new Texture at idx:" + idx.ToString() + " width:" + nWidth.ToString() + " height:" + nHeight.ToString());
                            m_texFigure = new DxTexture(m_rDxDevice.PtrOutDevice, nWidth, nHeight, 1, Usage.None, Format.A8R8G8B8, Pool.Managed);
                            m_lstFigureTexture[idx] = m_texFigure;
                            return true;
                        }
                        else
                        {
                            LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[NOTICE] VideoRender.CheckFigureTexture : m_lstFigureTexture full !!!! ");
                            for (idx = 0; idx < m_lstFigureTexture.Length; idx++)
                            {
                                if (m_lstFigureTexture[idx] == null)
                                {
                                    LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[NOTICE] VideoRender.CheckFigureTexture : idx:" + idx.ToString() + " NULL");
                                    continue;
                                }
                                int nWidthTemp = m_lstFigureTexture[idx].nWidth;
                                int nHeightTemp = m_lstFigureTexture[idx].nHeight;

                                LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[NOTICE] VideoRender.CheckFigureTexture : idx:" + idx.ToString() + " width:" + nWidthTemp.ToString() + " height:" + nHeightTemp.ToString());
                            }
                            return false;
                        }
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "[EXCEPTION] XTile.VideoRender.CheckFigureTexture() : " + e.Message);
                return false;
            }
        }

        // 타이틀 관련
        public string OSDTitle
        {            
            set
            {
                // The title is written under the title lock so a reader holding that lock never
                // sees it change partway through its use.
                lock (m_TitleTxtLock)
                {
                    m_strTitle = value;
                }
            }
        }

        public Rectangle TileRect
        {
            get
            {
                return m_TileRect;
            }
        }
        public Rectangle OrgTileRect
        {
            get
            {
                return m_OrgTileRect;
            }
        }
        public Size WindowSize { get { return m_WndSize; } }


        /// <summary>
        /// Ignores a time whose Ticks match the stored one, so repeated frames with the same time
        /// raise no event.
        /// </summary>
        public void SetRecordTime(SYSTEM_TIME tRecTime)
        {
            if (m_tRecTime.Ticks == tRecTime.Ticks)
            {
                return;
            }
            m_tRecTime = tRecTime;
            // The playback-time event fires only for an NVR master setup stream with a subscriber,
            // and carries the tile and media IDs.
            if (m_rStatus.m_nStreamType == STREAM_TYPE.ST_SETUP_NVR_MASTER && OnPlaybackTime!=null)
            {
                OnPlaybackTime(m_rStatus.m_nTileID, m_rStatus.m_nMediaID, tRecTime);
            }
        }

        /// <summary>
        /// Records the current tick count as the moment this tile was selected.
        /// </summary>
        public void RefrehSelectedTick()
        {
            m_tSelectedTick = Win32API.GetTickCount();
        }
        
        public Rectangle DispRect { get { return m_DispRect; } }
        public Rectangle PipRect { get { return m_PipRect; } }
        public Rectangle AreaZoomRect { 
            get {
                return m_AzRect;
            }
            set
            {
                m_AzRect = value;
            }
        }

        //상하좌우 화살표 버튼 위치
        public Rectangle UpArrowRect
        {
            get { return m_rcUpArrow; }
        }

        public Rectangle DownArrowRect
        {
            get { return m_rcDownArrow; }
        }

        public Rectangle LeftArrowRect
        {
            get { return m_rcLeftArrow; }
        }

        public Rectangle RightArrowRect
        {
            get { return m_rcRightArrow; }
        }

        /// <summary>
        /// The previous status changes only on a real change; A then B gives previous A, and a
        /// second B leaves previous at A.
        /// </summary>
        public void SetArrowStatus(REGION_TYPE status)
        {
            if (m_ArrowStatus != status)
            {
                m_PreArrowStatus = m_ArrowStatus;
                m_ArrowStatus = status;
            }
        }

        public DxVector3 DzTCenterPos
        {
            get
            {
                return m_DzTCenterPos;
            }
        }

        /// <summary>
        /// SetupMode를 설정한다.(출력 관련 변수)
        /// </summary>
        public bool bSetupMode
        {
            set
            {
                m_bSetupMode = value;
            }
        }
        /// <summary>
        /// This and the following write-only setters only store statistics; none of them triggers a
        /// redraw.
        /// </summary>
        public int nDecIPS
        {
            set
            {
                m_nDecIPS = value;
            }
        }
        public int nRenIPS
        {
            set
            {
                m_nRenIPS = value;
            }
        }
        public int nReceivedFPS
        {
            set
            {
                m_nReceivedFPS = value;
            }
        }
        
        public int nLossFPS
        {
            set
            {
                m_nLossFPS = value;
            }
        }
        public int nBandwidth
        {
            set
            {
                m_nBandwidth = value;
            }
        }
        public int nBufferCnt
        {
            set
            {
                m_nBufferCnt = value;
            }
        }
        public int nAvgRcvCnt
        {
            set
            {
                m_nAvgRcvCnt = value;
            }
        }
        public int nDelCnt
        {
            set
            {
                m_nDelCnt = value;
            }
        }
        public int nAvgRcvGap
        {
            set
            {
                m_nAvgRcvGap = value;
            }
        }
        public int nMaxRcvGap
        {
            set
            {
                m_nMaxRcvGap = value;
            }
        }
        public int nShortage
        {
            set
            {
                m_nShortage = value;
            }
        }
        /// <summary>
        /// This setter skips the change check and the playback-time event that SetRecordTime
        /// applies.
        /// </summary>
        public SYSTEM_TIME tRecTime
        {
            set
            {
                m_tRecTime = value;
            }
            get
            {
                return m_tRecTime;
            }
        }
        
        public bool bViewCamName2
        {
            get { return m_bViewCamName2; }
        }

        public bool bRenderIPS
        {
            get
            {
                return m_bRenderIPS;
            }
            set
            {
                m_bRenderIPS = value;
            }
        }
        /// <summary>
        /// Exposes the lock that CheckVideoTexture holds while swapping m_TxtVideo, so outside code
        /// can hold it while using that texture.
        /// </summary>
        public object VideoTxtLock
        {
            get
            {
                return m_VideoTxtLock;
            }
        }
        public bool bReadyToReleaseTexture
        {
            get
            {
                return m_bReadyToReleaseTexture;
            }
            set
            {
                m_bReadyToReleaseTexture = value;
            }
        }
        public bool bRestore
        {
            get
            {
                return m_bRestore;
            }
            set
            {
                m_bRestore = value;
            }
        }
        public bool bRenderPanomorphError
        {
            get
            {
                return m_bRenderPanomorphError;
            }
            set
            {
                // Setting either value also clears the stored error text.
                m_bRenderPanomorphError = value;
                m_strError = "";
            }
        }
        public bool bRenderPanoramaError
        {
            get
            {
                return m_bRenderPanoramaError;
            }
            set
            {
                m_bRenderPanoramaError = value;
            }
        }
        /// <summary>
        /// Returns 0 when the list is null; otherwise the count is read under the list lock.
        /// </summary>
        public int nFigureCount
        {
            get
            {
                if (m_lstFigures != null)
                {
                    lock (m_lstFigures)
                    {
                        return m_lstFigures.Count;
                    }
                }
                else
                {
                    return 0;
                }
            }
        }

        public Figure.FIGURE_TYPE SelectedFigureType
        {
            get
            {
                if (m_lstFigures != null)
                {
                    lock (m_lstFigures)
                    {
                        // An index of -1 or at or past the count falls through to NONE; the same
                        // bounds test guards the event and time getters below.
                        if (m_lstFigures.Count > m_nSelectedFigureIndex && m_nSelectedFigureIndex >= 0)
                        {
                            return m_lstFigures[m_nSelectedFigureIndex].m_nFigureType;
                        }
                    }
                }
                return Figure.FIGURE_TYPE.NONE;
            }
        }

        public Figure.EVENT_TYPE SelectedFigureEvent
        {
            get
            {
                if (m_lstFigures != null)
                {
                    lock (m_lstFigures)
                    {
                        if (m_lstFigures.Count > m_nSelectedFigureIndex && m_nSelectedFigureIndex >= 0)
                        {
                            return m_lstFigures[m_nSelectedFigureIndex].m_nEventType;
                        }
                    }
                }
                return Figure.EVENT_TYPE.NONE;
            }
        }

        public SYSTEM_TIME SelectedFigureTimeStart
        {
            get
            {
                if (m_lstFigures != null)
                {
                    lock (m_lstFigures)
                    {
                        if (m_lstFigures.Count > m_nSelectedFigureIndex && m_nSelectedFigureIndex >= 0)
                        {
                            return m_lstFigures[m_nSelectedFigureIndex].m_tStart;
                        }
                    }
                }
                // With no valid selection this returns a default-constructed SYSTEM_TIME rather
                // than failing.
                return new SYSTEM_TIME();
            }
        }
        public SYSTEM_TIME SelectedFigureTimeEnd
        {
            get
            {
                if (m_lstFigures != null)
                {
                    lock (m_lstFigures)
                    {
                        if (m_lstFigures.Count > m_nSelectedFigureIndex && m_nSelectedFigureIndex >= 0)
                        {
                            return m_lstFigures[m_nSelectedFigureIndex].m_tEnd;
                        }
                    }
                }
                return new SYSTEM_TIME();
            }
        }
        public FIGURE_MODE nFigureMode
        {
            get
            {
                return m_nFigureMode;
            }
            set
            {
                m_nFigureMode = value;
            }
        }
        public FIGURE_SCREEN_TYPE nFigureScreenType
        {
            get
            {
                return m_nFigureScreenType;
            }
            set
            {
                m_nFigureScreenType = value;
            }
        }

        /// <summary>
        /// Counts BACKUP_MASK_RECT figures by scanning the whole list under its lock on every read.
        /// </summary>
        public int nBackupMaskCount
        {
            get
            {
                int nBackupMaskCount = 0;
                if (m_lstFigures != null)
                {
                    lock (m_lstFigures)
                    {
                        foreach (Figure FigTemp in m_lstFigures)
                        {
                            if (FigTemp.m_nFigureType == Figure.FIGURE_TYPE.BACKUP_MASK_RECT)
                            {
                                nBackupMaskCount++;
                            }
                        }
                    }
                }
                return nBackupMaskCount;
            }
        }
    }
}
