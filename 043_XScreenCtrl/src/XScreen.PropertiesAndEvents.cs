/*
 * Adds the public surface of the XScreen control: queries of lens descriptions through a native
 * camera interface, brush refresh from the graphics object's colours, resizing of the full and
 * display rectangles, resizing of map tiles, plain properties, event accessors and disposal. Most
 * members read or write state kept in m_Params, m_TileCenter and m_DxGraphics, which other parts
 * of the class set up. SetFullRect and SetMapTileSize lay tiles out again through m_TileCenter, so
 * they expect it to exist. Each event uses a lock-free compare-and-swap accessor over a private
 * delegate field.
 */
namespace XScreenCtrl
{
    using PanoramaView;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public partial class XScreen : UserControl
    {
        public int GetIMVLensDescriptionCount()
        {
            // Creates a native interface for one query and releases it again, so each call pays
            // for a full create and release. A failed create gives IntPtr.Zero and returns 0
            // before any release, because there is nothing to free.
            int count = 0;
            IntPtr cameraInterface = IMV_CreateCameraInterface();
            if (cameraInterface == IntPtr.Zero)
            {
                return 0;
            }
            count = IMV_GetLensDescriptionCount(cameraInterface);
            IMV_ReleaseCameraInterface(cameraInterface);
            return count;
        }

        /// <summary>
        /// Reads one lens description by index into RPL and Name. It returns false when the
        /// interface cannot be created or when the index is out of range. The ref strings are left
        /// unchanged on any false result.
        /// </summary>
        public unsafe bool GetIMVLensDescription(int nLensDescIdx, ref string RPL, ref string Name)
        {
            bool bRet;
            IntPtr cameraInterface = IMV_CreateCameraInterface();
            if (cameraInterface == IntPtr.Zero)
            {
                return false;
            }
            // The count is read again on each call. With count 3, index 3 fails the check below
            // and index 2 passes. A negative count makes every index fail.
            int count = IMV_GetLensDescriptionCount(cameraInterface);
            if ((count < 0) || (nLensDescIdx >= count))
            {
                bRet = false;
            }
            else
            {
                // Each output goes into a fixed 256-byte buffer. The lengths the native call
                // reports must fit within those 256 bytes for the decoding below to succeed.
                byte[] rplBuffer = new byte[0x100];
                byte[] nameBuffer = new byte[0x100];
                int pLenRPL = 0;
                int pLenName = 0;
                // Pinning both arrays keeps the garbage collector from moving them while the
                // native call writes through the raw pointers. The pointers are only valid inside
                // these fixed blocks.
                fixed (byte* pRPLBuffer = rplBuffer)
                {
                    fixed (byte* pNameBuffer = nameBuffer)
                    {
                        IntPtr pRPL = new IntPtr(pRPLBuffer);
                        IntPtr pName = new IntPtr(pNameBuffer);
                        IMV_GetLensDescription(cameraInterface, nLensDescIdx, pRPL, pName, ref pLenRPL, ref pLenName);
                    }
                }
                // Decoding uses only the reported lengths, not a terminator, so each string is
                // exactly pLenRPL or pLenName bytes read as ASCII.
                RPL = Encoding.ASCII.GetString(rplBuffer, 0, pLenRPL);
                Name = Encoding.ASCII.GetString(nameBuffer, 0, pLenName);
                bRet = true;
            }
            // This release is reached on both the in-range and the out-of-range path, so the
            // interface created above is always freed once it exists.
            IMV_ReleaseCameraInterface(cameraInterface);
            return bRet;
        }

        /// <summary>
        /// Rebuilds the brushes at indices 2 to 11 from the current colours in m_DxGraphics. It
        /// works only while m_bNeedUpdateFontColor is set, so repeated calls cost nothing until the
        /// flag is raised again. Brushes at other indices are not touched here.
        /// </summary>
        public void UpdateFontColor()
        {
            if (this.m_bNeedUpdateFontColor)
            {
                // The flag is cleared before the rebuild, so one raise of the flag leads to
                // exactly one rebuild.
                this.m_bNeedUpdateFontColor = false;
                // Each old brush is disposed before its slot is overwritten. This frees its GDI+
                // handle, which would otherwise stay held until finalization.
                this.m_lstBrush[2].Dispose();
                this.m_lstBrush[2] = new SolidBrush(this.m_DxGraphics.m_color_DeviceSensor);
                this.m_lstBrush[3].Dispose();
                this.m_lstBrush[3] = new SolidBrush(this.m_DxGraphics.m_color_CameraMotionDetect);
                this.m_lstBrush[4].Dispose();
                this.m_lstBrush[4] = new SolidBrush(this.m_DxGraphics.m_color_CameraVideoLoss);
                this.m_lstBrush[5].Dispose();
                this.m_lstBrush[5] = new SolidBrush(this.m_DxGraphics.m_color_CameraVideoAnalysis);
                this.m_lstBrush[6].Dispose();
                this.m_lstBrush[6] = new SolidBrush(this.m_DxGraphics.m_color_CameraAudioDetect);
                this.m_lstBrush[7].Dispose();
                this.m_lstBrush[7] = new SolidBrush(this.m_DxGraphics.m_color_External);
                this.m_lstBrush[8].Dispose();
                this.m_lstBrush[8] = new SolidBrush(this.m_DxGraphics.m_color_Intrusion_Detect);
                this.m_lstBrush[9].Dispose();
                this.m_lstBrush[9] = new SolidBrush(this.m_DxGraphics.m_color_VA_Dwell);
                this.m_lstBrush[10].Dispose();
                this.m_lstBrush[10] = new SolidBrush(this.m_DxGraphics.m_color_VA_Occupy);
                this.m_lstBrush[11].Dispose();
                this.m_lstBrush[11] = new SolidBrush(this.m_DxGraphics.m_color_FogDetect);
            }
        }

        /// <summary>
        /// Applies a new full-screen rectangle only when its width or height differs from the
        /// stored one. A rectangle that only moves while keeping its size is ignored and is not
        /// stored. Nothing happens until both m_TileCenter and m_DxGraphics exist.
        /// </summary>
        public void SetFullRect(Rectangle fullRect)
        {
            if ((this.m_TileCenter != null) && (this.m_DxGraphics != null))
            {
                if ((this.m_DxGraphics.m_FullRect.Width != fullRect.Width) || (this.m_DxGraphics.m_FullRect.Height != fullRect.Height))
                {
                    this.m_DxGraphics.m_FullRect = fullRect;
                    // Display is held before the layout is rebuilt, so tiles are laid out again
                    // against the new size using the current screen mode and layout pattern.
                    this.m_DxGraphics.HoldDisplay(true, true);
                    this.m_TileCenter.SetLayoutPattern(this.m_Params.nScreenMode, this.m_TileCenter.nLayoutPattern);
                    // A positive nFullScreenTileID marks a tile that was shown full screen. It is
                    // put back into full screen after the relayout, because the relayout sets
                    // every tile to its pattern position.
                    if (this.m_TileCenter.nFullScreenTileID > 0)
                    {
                        this.m_TileCenter.SetFullScreen(true, this.m_TileCenter.nFullScreenTileID, 0, false);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the display rectangle with no size comparison and no relayout. The value is
        /// simply passed to m_DxGraphics.
        /// </summary>
        public void SetDispRect(Rectangle dispRect)
        {
            if (this.m_DxGraphics != null)
            {
                this.m_DxGraphics.m_DispRect = dispRect;
            }
        }

        public void MakePanoMap(Guid nPanoCamUid)
        {
            this.m_PanoramaViewMediator.MakePanoMap(nPanoCamUid);
        }

        /// <summary>
        /// Scales every tile that has media open to a multiple of the tile center's base map-tile
        /// size. This happens only in event-manager viewers in 1x4 mode, and only when the size is
        /// positive and differs from the last stored value.
        /// </summary>
        public void SetMapTileSize(int nMapTileSize)
        {
            if ((((this.m_nViewerType == CommonLib.MAN_TYPE.EVENT_MAN) && (this.m_Params.nScreenMode == CommonLib.SCREEN_MODE.SCREEN_1x4)) && (this.m_nMapTileSize != nMapTileSize)) && (nMapTileSize > 0))
            {
                List<XTile.Tile> tileWithMediaOpenStatus = this.m_TileCenter.GetTileWithMediaOpenStatus();
                for (int i = 0; i < tileWithMediaOpenStatus.Count; i++)
                {
                    // TileRect is a struct copy, so the edits below change only this local
                    // rectangle. They take effect through SetTileRect at the end of the loop.
                    Rectangle tileRect = tileWithMediaOpenStatus[i].TileRect;
                    tileWithMediaOpenStatus[i].fTileSizeRatio = nMapTileSize;
                    Size baseSizeTileInMap = this.m_TileCenter.BaseSizeTileInMap;
                    // The new size is the base size times the multiplier. With a base of 160x90
                    // and nMapTileSize 3, the tile becomes 480x270.
                    tileRect.Width = baseSizeTileInMap.Width * nMapTileSize;
                    baseSizeTileInMap = this.m_TileCenter.BaseSizeTileInMap;
                    tileRect.Height = baseSizeTileInMap.Height * nMapTileSize;
                    // The top-left corner is clamped first, to X of at least 1 and Y of at least
                    // 0. The right and bottom edges are then pulled inside the screen.
                    if (tileRect.X < 2)
                    {
                        tileRect.X = 1;
                    }
                    if (tileRect.Y < 1)
                    {
                        tileRect.Y = 0;
                    }
                    // With screen width 1000, width 480 and X 600, the right edge would be 1080. X
                    // becomes 1000 - 480 - 1 = 519, leaving the right edge one pixel inside. A
                    // tile wider than the screen ends with a negative X, because this check runs
                    // after the left clamp.
                    if ((tileRect.X + tileRect.Width) > this.m_TileCenter.ScreenSize.Width)
                    {
                        tileRect.X = (this.m_TileCenter.ScreenSize.Width - tileRect.Width) - 1;
                    }
                    if ((tileRect.Y + tileRect.Height) > this.m_TileCenter.ScreenSize.Height)
                    {
                        tileRect.Y = (this.m_TileCenter.ScreenSize.Height - tileRect.Height) - 1;
                    }
                    tileWithMediaOpenStatus[i].SetTileRect(tileRect, this.m_TileCenter.ScreenSize);
                }
                // The map tile is marked changed only when at least one tile was resized. This way
                // an empty list does not cause a redraw.
                if (tileWithMediaOpenStatus.Count > 0)
                {
                    LannoRia.MapTile mapTile = this.m_TileCenter.GetMapTile();
                    if (mapTile != null)
                    {
                        mapTile.bChanged = true;
                    }
                }
            }
            // The value is stored even when the guard above skipped the resize, or when the value
            // is zero or negative. A later call with the same value in 1x4 event mode will then do
            // nothing.
            this.m_nMapTileSize = nMapTileSize;
        }

        public uint nScreenID
        {
            get
            {
                return this.m_nScreenID;
            }
        }

        public CommonLib.SCREEN_MODE nScreenMode
        {
            get
            {
                return this.m_Params.nScreenMode;
            }
        }

        public CommonLib.LAYOUT_PATTERN nLayoutType
        {
            get
            {
                // This reads straight from m_TileCenter, so it throws if the tile center has not
                // been created yet.
                return this.m_TileCenter.nLayoutPattern;
            }
        }

        public bool bSelectedScreen
        {
            get
            {
                return this.m_bSelected;
            }
            set
            {
                this.m_bSelected = value;
            }
        }

        public bool bSetupMode
        {
            // True only when the SETUP bit is set in nScreenType. Other bits in the same value do
            // not matter.
            get
            {
                if ((this.m_Params.nScreenType & CommonLib.SCREEN_TYPE.SETUP) != CommonLib.SCREEN_TYPE.SETUP)
                {
                    return false;
                }
                return true;
            }
        }

        public bool bConfigurationManagerMode
        {
            // True when either the SETUP bit or the SYSCONFIG bit is set. Every screen that counts
            // as setup mode therefore also counts as configuration-manager mode.
            get
            {
                if ((this.m_Params.nScreenType & CommonLib.SCREEN_TYPE.SETUP) == CommonLib.SCREEN_TYPE.SETUP)
                {
                    return true;
                }
                if ((this.m_Params.nScreenType & CommonLib.SCREEN_TYPE.SYSCONFIG) == CommonLib.SCREEN_TYPE.SYSCONFIG)
                {
                    return true;
                }
                return false;
            }
        }

        public float fPtzSpeedVal
        {
            get
            {
                // Plain storage for the pan and tilt speed. No range is checked here.
                return this.m_fPTSpeedVal;
            }
            set
            {
                this.m_fPTSpeedVal = value;
            }
        }

        public float fZoomSpeedVal
        {
            get
            {
                return this.m_fZoomSpeedVal;
            }
            set
            {
                this.m_fZoomSpeedVal = value;
            }
        }

        public bool EnablePTZ
        {
            get
            {
                return this.m_bEnablePTZ;
            }
            set
            {
                this.m_bEnablePTZ = value;
            }
        }

        public Guid nLayputUID
        {
            get
            {
                return this.m_nLayoutUID;
            }
            set
            {
                this.m_nLayoutUID = value;
            }
        }

        public bool bSequence
        {
            get
            {
                return this.m_bSequence;
            }
            set
            {
                // The value is kept locally and also copied to the tile center when one exists. If
                // the tile center is null, only the local field changes.
                this.m_bSequence = value;
                if (this.m_TileCenter != null)
                {
                    this.m_TileCenter.m_bSequenceMode = value;
                }
            }
        }

        public bool bParentFormClosing
        {
            get
            {
                return this.m_bParentFormClosing;
            }
            set
            {
                this.m_bParentFormClosing = value;
            }
        }

        public CommonLib.LAYOUT_PATTERN nInitLayoutPattern
        {
            get
            {
                return this.m_nInitLayoutPattern;
            }
            set
            {
                this.m_nInitLayoutPattern = value;
            }
        }

        public XTile.XParams Params
        {
            get
            {
                return this.m_Params;
            }
        }

        public bool bEventLineBlink
        {
            get
            {
                return this.m_bEventLineBlink;
            }
            set
            {
                // The value is mirrored into the tile center in the same way as bSequence, and
                // only when the tile center exists.
                this.m_bEventLineBlink = value;
                if (this.m_TileCenter != null)
                {
                    this.m_TileCenter.m_bEventLineBlink = value;
                }
            }
        }

        public bool bRenderMiniMap
        {
            get
            {
                return this.m_bRenderMiniMap;
            }
            set
            {
                this.m_bRenderMiniMap = value;
            }
        }

        public string strUserPassword
        {
            get
            {
                // Holds the password string as given, with no checks or changes.
                return this.m_strPassword;
            }
            set
            {
                this.m_strPassword = value;
            }
        }

        public bool bAutoTrackKeyPressed
        {
            get
            {
                return this.m_bAutoTrackKeyPressed;
            }
            set
            {
                this.m_bAutoTrackKeyPressed = value;
            }
        }

        public bool bShowSearchModeMenu
        {
            get
            {
                return this.m_bShowSearchModeMenu;
            }
            set
            {
                this.m_bShowSearchModeMenu = value;
            }
        }

        /// <summary>
        /// Plain flag storage. Setting it does not start or stop anything in this code.
        /// </summary>
        public bool IsDoRender
        {
            get
            {
                return this.m_bDoRender;
            }
            set
            {
                this.m_bDoRender = value;
            }
        }

        /// <summary>
        /// Lock-free add and remove accessors. Each reads the current delegate, builds a new
        /// combined or reduced delegate, and swaps it in with CompareExchange only if the field
        /// still holds the delegate that was read.
        /// </summary>
        public event NotifySelectedTile OnNotifySelectedTileStatus
        {
            add
            {
                NotifySelectedTile current = this.m_NotifySelectedTileStatus;
                while (true)
                {
                    NotifySelectedTile before = current;
                    NotifySelectedTile after = (NotifySelectedTile) Delegate.Combine(before, value);
                    // If another thread changed the field between the read and the swap,
                    // CompareExchange returns that newer delegate. The loop then retries against
                    // it, so no concurrent subscription is lost.
                    current = Interlocked.CompareExchange<NotifySelectedTile>(ref this.m_NotifySelectedTileStatus, after, before);
                    if (ReferenceEquals(current, before))
                    {
                        return;
                    }
                }
            }
            remove
            {
                NotifySelectedTile current = this.m_NotifySelectedTileStatus;
                while (true)
                {
                    NotifySelectedTile before = current;
                    // Delegate.Remove returns the list unchanged when the handler is not present,
                    // so removing an unknown handler still ends the loop after one successful
                    // swap.
                    NotifySelectedTile after = (NotifySelectedTile) Delegate.Remove(before, value);
                    current = Interlocked.CompareExchange<NotifySelectedTile>(ref this.m_NotifySelectedTileStatus, after, before);
                    if (ReferenceEquals(current, before))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same compare-and-swap loop as OnNotifySelectedTileStatus, over
        /// m_NotifyPlaybackTime.
        /// </summary>
        public event NotifyPlaybackTime OnNotifyPlaybackTime
        {
            add
            {
                NotifyPlaybackTime current = this.m_NotifyPlaybackTime;
                while (true)
                {
                    NotifyPlaybackTime before = current;
                    NotifyPlaybackTime after = (NotifyPlaybackTime) Delegate.Combine(before, value);
                    current = Interlocked.CompareExchange<NotifyPlaybackTime>(ref this.m_NotifyPlaybackTime, after, before);
                    if (ReferenceEquals(current, before))
                    {
                        return;
                    }
                }
            }
            remove
            {
                NotifyPlaybackTime current = this.m_NotifyPlaybackTime;
                while (true)
                {
                    NotifyPlaybackTime before = current;
                    NotifyPlaybackTime after = (NotifyPlaybackTime) Delegate.Remove(before, value);
                    current = Interlocked.CompareExchange<NotifyPlaybackTime>(ref this.m_NotifyPlaybackTime, after, before);
                    if (ReferenceEquals(current, before))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same compare-and-swap loop, over m_NotifyMenuFunction.
        /// </summary>
        public event NotifyMenuFunction OnNotifyMenuFunction
        {
            add
            {
                NotifyMenuFunction current = this.m_NotifyMenuFunction;
                while (true)
                {
                    NotifyMenuFunction before = current;
                    NotifyMenuFunction after = (NotifyMenuFunction) Delegate.Combine(before, value);
                    current = Interlocked.CompareExchange<NotifyMenuFunction>(ref this.m_NotifyMenuFunction, after, before);
                    if (ReferenceEquals(current, before))
                    {
                        return;
                    }
                }
            }
            remove
            {
                NotifyMenuFunction current = this.m_NotifyMenuFunction;
                while (true)
                {
                    NotifyMenuFunction before = current;
                    NotifyMenuFunction after = (NotifyMenuFunction) Delegate.Remove(before, value);
                    current = Interlocked.CompareExchange<NotifyMenuFunction>(ref this.m_NotifyMenuFunction, after, before);
                    if (ReferenceEquals(current, before))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same compare-and-swap loop, over m_NotifyAlarmInClick.
        /// </summary>
        public event NotifyAlarmInClick OnNotifyAlarmInClick
        {
            add
            {
                NotifyAlarmInClick current = this.m_NotifyAlarmInClick;
                while (true)
                {
                    NotifyAlarmInClick before = current;
                    NotifyAlarmInClick after = (NotifyAlarmInClick) Delegate.Combine(before, value);
                    current = Interlocked.CompareExchange<NotifyAlarmInClick>(ref this.m_NotifyAlarmInClick, after, before);
                    if (ReferenceEquals(current, before))
                    {
                        return;
                    }
                }
            }
            remove
            {
                NotifyAlarmInClick current = this.m_NotifyAlarmInClick;
                while (true)
                {
                    NotifyAlarmInClick before = current;
                    NotifyAlarmInClick after = (NotifyAlarmInClick) Delegate.Remove(before, value);
                    current = Interlocked.CompareExchange<NotifyAlarmInClick>(ref this.m_NotifyAlarmInClick, after, before);
                    if (ReferenceEquals(current, before))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same compare-and-swap loop, over m_NotifyDecodedVideoFrame.
        /// </summary>
        public event NotifyDecodedVideoFrame OnNotifyDecodedVideoFrame
        {
            add
            {
                NotifyDecodedVideoFrame current = this.m_NotifyDecodedVideoFrame;
                while (true)
                {
                    NotifyDecodedVideoFrame before = current;
                    NotifyDecodedVideoFrame after = (NotifyDecodedVideoFrame) Delegate.Combine(before, value);
                    current = Interlocked.CompareExchange<NotifyDecodedVideoFrame>(ref this.m_NotifyDecodedVideoFrame, after, before);
                    if (ReferenceEquals(current, before))
                    {
                        return;
                    }
                }
            }
            remove
            {
                NotifyDecodedVideoFrame current = this.m_NotifyDecodedVideoFrame;
                while (true)
                {
                    NotifyDecodedVideoFrame before = current;
                    NotifyDecodedVideoFrame after = (NotifyDecodedVideoFrame) Delegate.Remove(before, value);
                    current = Interlocked.CompareExchange<NotifyDecodedVideoFrame>(ref this.m_NotifyDecodedVideoFrame, after, before);
                    if (ReferenceEquals(current, before))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer components and then calls Release, but only on an explicit dispose
        /// when components is non-null. When components is null, Release is not called from here.
        /// The base control is always disposed last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
                this.Release();
            }
            base.Dispose(disposing);
        }
    }
}
