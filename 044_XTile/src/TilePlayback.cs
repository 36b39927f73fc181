/*
 * Draws a playback control bar along the bottom of a video tile with Direct3D sprites and turns
 * mouse clicks on it into PLAYBACK_CONTROL values. The constructor runs InitGraphics, which
 * creates the textures, font and OSD buttons and lays the buttons out once through InitPosition.
 * Each frame the owner calls Render with the tile rectangle. Render reads the shared TileStatus
 * (live-playback flag, current media control, speed, slow-speed capability) to choose which
 * buttons are drawn and enabled, and it stores the rectangle the mouse handlers later use. Outside
 * live playback only the activate button shows; a five-frame slide animation, started through
 * bActivating or bDeactivating, runs between the two states, and the end of activation sets
 * TileStatus.m_bLivePlayback to true.
 */
namespace XTile
{
    using System;
    using CommonLib;
    using CommonLib.Control;
    using DxLibDirect3D;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using CommonLib.Channels.Entities;

    /// <summary>
    /// Dispose here belongs to no declared interface, so callers must call it themselves or leave
    /// the release of graphics to the finalizer.
    /// </summary>
    class TilePlayback
    {
        /// <summary>
        /// Device that the sprite, textures and every button are created on; InitGraphics replaces
        /// it.
        /// </summary>
        private DxDevice m_rDxDevice;
        /// <summary>
        /// One sprite batcher, shared by the background, the separator line and the speed label.
        /// </summary>
        DxSprite m_spControl = null;
        /// <summary>
        /// 2x2 texture that is refilled with translucent grey on each draw and stretched over the
        /// whole bar.
        /// </summary>
        DxTexture m_texBack = null;
        /// <summary>
        /// 40x20 texture that the speed text is drawn into on every frame.
        /// </summary>
        DxTexture m_texSpeed = null;
        /// <summary>
        /// Separator image loaded from the embedded line.png and drawn just left of the speed
        /// label.
        /// </summary>
        DxTexture m_texLine = null;
        /// <summary>
        /// Bar rectangle, recomputed by every Render call; in windowed modes it is the bottom
        /// 25-pixel strip in screen coordinates, in full-screen modes it keeps the tile's size and
        /// a tile-relative Y.
        /// </summary>
        Rectangle m_rectCtrl = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// Bar height in pixels; it is cast to int wherever it enters rectangle math.
        /// </summary>
        const float HEIGHT = 25;
        /// <summary>
        /// Number of Render calls one slide-in or slide-out animation lasts.
        /// </summary>
        const int ANI_TIME = 5;

        /// <summary>
        /// Status shared with the owner: read on every frame and input event, and written once an
        /// activation animation ends.
        /// </summary>
        TileStatus m_rStatus;
        /// <summary>
        /// Supplies the screen mode, which picks full-screen or windowed geometry, and the viewer
        /// type, which hides the step and activate/deactivate buttons.
        /// </summary>
        XParams m_rParams;
        Font m_fntOSD = null;

        private bool m_bActivating = false;
        /// <summary>
        /// Set by the owner to start the slide-in; Render clears it after ANI_TIME frames and turns
        /// live playback on.
        /// </summary>
        public bool bActivating { get { return m_bActivating; } set { m_bActivating = value; } }
        private bool m_bDeactivating = false;
        /// <summary>
        /// Set by the owner to start the slide-out; Render clears it after ANI_TIME frames, and it
        /// has effect only while m_bLivePlayback is already false.
        /// </summary>
        public bool bDeactivating { get { return m_bDeactivating; } set { m_bDeactivating = value; } }
        /// <summary>
        /// Frame counter for the slide animation; Render advances it only in the animating branch
        /// and resets it to zero when it reaches ANI_TIME.
        /// </summary>
        int m_nAniCount = 0;

        /// <summary>
        /// Some buttons share one slot on the bar (play/stop, slow/fast forward, slow/fast back);
        /// Render draws only one of each pair, depending on whether playback is at PLAY.
        /// </summary>
        private OSD_Button m_btnPlay;
        private OSD_Button m_btnBackSpeed;
        private OSD_Button m_btnPlaySpeed;
        private OSD_Button m_btnBackSlow;
        private OSD_Button m_btnPlaySlow;
        private OSD_Button m_btnNextStep;
        private OSD_Button m_btnBackStep;
        private OSD_Button m_btnStop;
        private OSD_Button m_btnRestart;
        private OSD_Button m_btnActivate;
        private OSD_Button m_btnDeactivate;

        private SolidBrush m_brush = null;
        private Pen m_pen = null;
        /// <summary>
        /// Offset of the speed label inside the bar; InitPosition sets it to the x just after the
        /// last laid-out button.
        /// </summary>
        private PointF m_posSpeed = new Point(0, 0);
        /// <summary>
        /// Tile rectangle from the last Render; the mouse handlers subtract its origin in
        /// full-screen modes, so input before the first Render sees an empty rectangle.
        /// </summary>
        private Rectangle m_TileRect = new Rectangle(0, 0, 0, 0);

        public TilePlayback(DxDevice dxDevice, TileStatus Status, XParams Params)
        {
            // Both references must be set before InitGraphics, because InitPosition reads the
            // viewer type.
            m_rStatus = Status;
            m_rParams = Params;
            InitGraphics(dxDevice);
        }

        /// <summary>
        /// Releases the graphics if Dispose was never called.
        /// </summary>
        ~TilePlayback()
        {
            ReleaseGraphics();
        }

        public void Dispose()
        {
            ReleaseGraphics();
            // Stops the finalizer from running ReleaseGraphics a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Builds every graphics resource on the given device and can be called again, for example
        /// with a new device, because it first releases whatever exists.
        /// </summary>
        public void InitGraphics(DxDevice dxDevice)
        {
            // Runs before the lock is taken; ReleaseGraphics takes the same lock itself, and doing
            // this first keeps the old textures and buttons from being orphaned.
            ReleaseGraphics();

            lock (this)
            {
                m_rDxDevice = dxDevice;

                // Font, brush and pen are GDI+ objects used only to draw the speed text into
                // m_texSpeed.
                m_fntOSD = new Font(CommUtil.GetDefaultFont(), 9.0F, FontStyle.Bold);
                m_brush = new SolidBrush(Color.White);
                m_pen = new Pen(new SolidBrush(Color.White), 1);

                m_spControl = new DxSprite(m_rDxDevice.PtrOutDevice);

                // The background texture is just 2x2 because it holds a single flat colour that
                // the sprite stretches to the bar size.
                m_texBack = new DxTexture(dxDevice.PtrOutDevice, 2, 2, 1, DxLibDirect3D.Usage.None, DxLibDirect3D.Format.A8R8G8B8, DxLibDirect3D.Pool.Managed);
                m_texSpeed = new DxTexture(dxDevice.PtrOutDevice, 40, 20, 1, DxLibDirect3D.Usage.None, DxLibDirect3D.Format.A8R8G8B8, DxLibDirect3D.Pool.Managed);

                // The PNG resource is re-encoded as BMP bytes in memory, and the byte array goes
                // to DxTexture together with the bitmap's width and height.
                using (Stream st = Assembly.GetExecutingAssembly().GetManifestResourceStream("XTile.Image.line.png"))
                {
                    Bitmap bmp = new Bitmap(Bitmap.FromStream(st));
                    MemoryStream ms = new MemoryStream();
                    bmp.Save(ms, ImageFormat.Bmp);

                    byte[] arrImage = ms.ToArray();
                    m_texLine = new DxTexture(dxDevice.PtrOutDevice, arrImage, bmp.Width, bmp.Height, 0, DxLibDirect3D.Usage.None, DxLibDirect3D.Pool.Managed);
                }

                // Each button loads its own embedded image by resource name; Play/Stop,
                // PlaySlow/PlaySpeed and BackSlow/BackSpeed are later placed in shared slots.
                m_btnPlay = new OSD_Button(m_rDxDevice, "XTile.Image.playback_play.png");
                m_btnPlaySpeed = new OSD_Button(m_rDxDevice, "XTile.Image.playback_speedplay.png");
                m_btnBackSpeed = new OSD_Button(m_rDxDevice, "XTile.Image.playback_backplay.png");
                m_btnStop = new OSD_Button(m_rDxDevice, "XTile.Image.playback_pause.png");
                m_btnRestart = new OSD_Button(m_rDxDevice, "XTile.Image.playback_gotostart.png");
                m_btnActivate = new OSD_Button(m_rDxDevice, "XTile.Image.playback btn_open.png");
                m_btnDeactivate = new OSD_Button(m_rDxDevice, "XTile.Image.playback btn_close.png");
                m_btnPlaySlow = new OSD_Button(m_rDxDevice, "XTile.Image.playback_slowplay.png");
                m_btnBackSlow = new OSD_Button(m_rDxDevice, "XTile.Image.playback_slowbackplay.png");
                m_btnNextStep = new OSD_Button(m_rDxDevice, "XTile.Image.playback_nextstep.png");
                m_btnBackStep = new OSD_Button(m_rDxDevice, "XTile.Image.playback_backstep.png");

                // Layout is computed only here, so a viewer type passed later through Set_XParams
                // does not move the buttons.
                InitPosition();

                
            }
        }

        /// <summary>
        /// Lays the buttons out left to right from x = 5, adding each placed button's width plus a
        /// 5-pixel gap; paired buttons take the same x, and only the second of each pair advances
        /// nX.
        /// </summary>
        private void InitPosition()
        {
            int nX = 5;
            // restart
            if (m_btnRestart != null) { m_btnRestart.Set_Position(nX, 4, false); nX += m_btnRestart.Size.Width; nX += 5; }

            // Session viewers get no step buttons: the step buttons are left unpositioned and
            // disabled, and the row closes up.
            if (m_rParams.nViewerType != MAN_TYPE.SESSION_VIEWER)
            {
                // step back
                m_btnBackStep.Set_Position(nX, 6, false); nX += m_btnPlaySlow.Size.Width; nX += 5;
            }
            else
            {
                m_btnBackStep.bEnable = false;
            }

            // Back-slow shares its slot with back-speed and starts disabled; Render enables it
            // later if the status allows slow playback.
            if (m_btnBackSlow != null)
            {
                m_btnBackSlow.Set_Position(nX, 6, false);
                m_btnBackSlow.bEnable = false;
            }

            // back-playspeed
            if (m_btnBackSpeed != null) { m_btnBackSpeed.Set_Position(nX, 6, false); nX += m_btnBackSpeed.Size.Width; nX += 5; }

            // play/stop
            if (m_btnPlay != null) m_btnPlay.Set_Position(nX, 6, false);
            // Stop shares Play's slot, and only Stop advances nX; Render draws Play when not at
            // PLAY and Stop when at PLAY.
            if (m_btnStop != null) { m_btnStop.Set_Position(nX, 6, false); nX += m_btnStop.Size.Width; nX += 5; }

            // play-playspeed
            if (m_btnPlaySlow != null) 
            { 
                // Slow-forward shares the fast-forward slot and starts disabled, like back-slow.
                m_btnPlaySlow.Set_Position(nX, 6, false); 
                m_btnPlaySlow.bEnable = false; 
            }
            if (m_btnPlaySpeed != null) { m_btnPlaySpeed.Set_Position(nX, 6, false); nX += m_btnPlaySpeed.Size.Width; nX += 5; }

            // Same rule as the step-back button: session viewers neither place nor enable
            // step-next.
            if (m_rParams.nViewerType != MAN_TYPE.SESSION_VIEWER)
            {
                // step next
                m_btnNextStep.Set_Position(nX, 6, false);
                nX += m_btnNextStep.Size.Width;
                nX += 5;
            }
            else
            {
                m_btnNextStep.bEnable = false;
            }

            // playspeed label
            m_posSpeed = new Point(nX, 4);

            // Activate and deactivate both sit at (7, 2) with the last argument true, unlike the
            // row buttons; they are never drawn in the same frame.
            if (m_btnActivate != null) m_btnActivate.Set_Position(7, 2, true);
            if (m_btnDeactivate != null) m_btnDeactivate.Set_Position(7, 2, true);
        }

        /// <summary>
        /// Swaps the parameters that Render and the mouse handlers read; button positions are not
        /// recomputed.
        /// </summary>
        public void Set_XParams(XParams xParams)
        {
            m_rParams = xParams;
        }

        /// <summary>
        /// Disposes and nulls each resource under the lock, so repeated calls (Dispose, finalizer,
        /// InitGraphics) skip anything already released.
        /// </summary>
        private void ReleaseGraphics()
        {
            lock (this)
            {
                if (m_spControl != null) { m_spControl.Dispose(); m_spControl = null; }
                if (m_texBack != null) { m_texBack.Dispose(); m_texBack = null; }
                if (m_texSpeed != null) { m_texSpeed.Dispose(); m_texSpeed = null; }
                if (m_texLine != null) { m_texLine.Dispose(); m_texLine = null; }
                if (m_fntOSD != null) { m_fntOSD.Dispose(); m_fntOSD = null; }
                if (m_brush != null) { m_brush.Dispose(); m_brush = null; }
                if (m_pen != null) { m_pen.Dispose(); m_pen = null; }

                if (m_btnPlay != null) { m_btnPlay.Dispose(); m_btnPlay = null; }
                if (m_btnPlaySpeed != null) { m_btnPlaySpeed.Dispose(); m_btnPlaySpeed = null; }
                if (m_btnBackSpeed != null) { m_btnBackSpeed.Dispose(); m_btnBackSpeed = null; }
                if (m_btnStop != null) { m_btnStop.Dispose(); m_btnStop = null; }
                if (m_btnRestart != null) { m_btnRestart.Dispose(); m_btnRestart = null; }
                if (m_btnPlaySlow != null) { m_btnPlaySlow.Dispose(); m_btnPlaySlow = null; }
                if (m_btnBackSlow != null) { m_btnBackSlow.Dispose(); m_btnBackSlow = null; }
                if (m_btnNextStep != null) { m_btnNextStep.Dispose(); m_btnNextStep = null; }
                if (m_btnBackStep != null) { m_btnBackStep.Dispose(); m_btnBackStep = null; }
                if (m_btnActivate != null) { m_btnActivate.Dispose(); m_btnActivate = null; }
                if (m_btnDeactivate != null) { m_btnDeactivate.Dispose(); m_btnDeactivate = null; }
            }
        }

        /// <summary>
        /// Forwards InitRectBtn to all eleven buttons with no null checks, so it must be called
        /// only while the graphics are created.
        /// </summary>
        public void InitRectBtn()
        {
            m_btnActivate.InitRectBtn();
            m_btnDeactivate.InitRectBtn();

            m_btnPlay.InitRectBtn();
            m_btnStop.InitRectBtn();

            m_btnPlaySlow.InitRectBtn();
            m_btnBackSlow.InitRectBtn();

            m_btnBackSpeed.InitRectBtn();
            m_btnBackStep.InitRectBtn();
            m_btnNextStep.InitRectBtn();
            m_btnPlaySpeed.InitRectBtn();
            m_btnRestart.InitRectBtn();
        }

        /// <summary>
        /// Computes the bar rectangle from the tile, then draws one of three states: the live
        /// control bar, the slide animation, or the lone activate button. The lock serializes this
        /// with InitGraphics and ReleaseGraphics; the mouse handlers take no lock.
        /// </summary>
        public void Render(Rectangle TileRect)
        {
            lock (this)
            {
                bool bFullScreen = false;

                // Stored for the mouse handlers, which run between frames.
                m_TileRect = TileRect;

                // In full-screen modes the bar keeps the tile's width and height but gets a
                // tile-relative Y: a 1920x1080 tile gives Y = 1080 - 25 = 1055 whatever TileRect.Y
                // is.
                if (m_rParams.nScreenMode == SCREEN_MODE.SCREEN_1x1_FULL ||
                    m_rParams.nScreenMode == SCREEN_MODE.SCREEN_2x2_FULL)
                {
                    bFullScreen = true;
                    m_rectCtrl = TileRect;
                    m_rectCtrl.Y = TileRect.Height - (int)HEIGHT;
                }
                else
                {
                    // Windowed example: tile (100, 50, 320, 240) gives bar (100, 50 + 240 - 25 =
                    // 265, 320, 25).
                    m_rectCtrl.X = TileRect.X;
                    m_rectCtrl.Y = TileRect.Y + TileRect.Height - (int)HEIGHT;
                    m_rectCtrl.Width = TileRect.Width;
                    m_rectCtrl.Height = (int)HEIGHT;
                }

                // Background and speed label are drawn first, so the buttons render on top of
                // them.
                if (m_rStatus.m_bLivePlayback == true)
                {
                    RenderBackground();
                    RenderSpeed();

                    if (m_btnPlay != null)
                    {
                        // Play is drawn only when playback is not at PLAY; Stop takes the same
                        // slot when it is.
                        if (m_rStatus.m_nPbCtrl != MEDIA_CONTROL.PLAY)
                        {
                            m_btnPlay.Render(m_rectCtrl, bFullScreen);
                        }
                    }

                    // Fast forward and fast back are drawn and enabled only at PLAY; otherwise
                    // they are disabled and their slots go to the slow buttons.
                    if (m_btnPlaySpeed != null)
                    {
                        if (m_rStatus.m_nPbCtrl == MEDIA_CONTROL.PLAY)
                        {
                            m_btnPlaySpeed.Render(m_rectCtrl, bFullScreen);
                            m_btnPlaySpeed.bEnable = true;
                        }
                        else
                        {
                            m_btnPlaySpeed.bEnable = false;
                        }
                    }
                    if (m_btnBackSpeed != null)
                    {
                        if (m_rStatus.m_nPbCtrl == MEDIA_CONTROL.PLAY)
                        {
                            m_btnBackSpeed.Render(m_rectCtrl, bFullScreen);
                            m_btnBackSpeed.bEnable = true;
                        }
                        else
                        {
                            m_btnBackSpeed.bEnable = false;
                        }
                    }
                    if (m_btnStop != null)
                    {
                        if (m_rStatus.m_nPbCtrl == MEDIA_CONTROL.PLAY)
                        {
                            m_btnStop.Render(m_rectCtrl, bFullScreen);
                        }
                    }

                    // Restart is drawn in every live state.
                    if (m_btnRestart != null)
                    {
                        m_btnRestart.Render(m_rectCtrl, bFullScreen);
                    }

                    if (m_btnDeactivate != null)
                    {
                        // Channel-manager viewers never see deactivate; the button is disabled
                        // instead of drawn.
                        if (m_rParams.nViewerType != MAN_TYPE.CHANNEL_MANAGER)
                        {
                            m_btnDeactivate.Render(m_rectCtrl, bFullScreen);
                        }
                        else
                        {
                            m_btnDeactivate.bEnable = false;
                        }
                    }

                    // At PLAY slow-forward is disabled and not drawn; otherwise it is always
                    // drawn, enabled only when the status reports a slow-speed capability other
                    // than NONE.
                    if (m_btnPlaySlow != null)
                    {
                        if (m_rStatus.m_nPbCtrl == MEDIA_CONTROL.PLAY)
                        {
                            m_btnPlaySlow.bEnable = false;
                        }
                        else
                        {
                            /**
                             *  비디오 스피드조절 세부 사항 (서버에서 있으면 기능 활성화, 기타의 경우 비활성화)
                             */
                            if (m_rStatus.m_nPlaySpeedSlowCapV2 == PLAYBACK_SPEED_CAP.NONE)
                            { // 사용정지
                                m_btnPlaySlow.bEnable = false;
                            }
                            else
                            { // 사용
                                m_btnPlaySlow.bEnable = true;
                            }
                            m_btnPlaySlow.Render(m_rectCtrl, bFullScreen);
                        }
                    }
                    // Same rule as slow-forward, for the slow-back button.
                    if (m_btnBackSlow != null)
                    {
                        if (m_rStatus.m_nPbCtrl == MEDIA_CONTROL.PLAY)
                        {
                            m_btnBackSlow.bEnable = false;
                        }
                        else
                        {
                            /**
                             *  비디오 스피드조절 세부 사항 (서버에서 있으면 기능 활성화, 기타의 경우 비활성화)
                             */
                            if (m_rStatus.m_nPlaySpeedSlowCapV2 == PLAYBACK_SPEED_CAP.NONE)
                            { // 사용정지
                                m_btnBackSlow.bEnable = false;
                            }
                            else
                            { // 사용
                                m_btnBackSlow.bEnable = true;
                            }
                            m_btnBackSlow.Render(m_rectCtrl, bFullScreen);
                        }
                    }
                    // Step buttons are drawn in every live state for non-session viewers but are
                    // enabled only when playback is not at PLAY.
                    if (m_rParams.nViewerType != MAN_TYPE.SESSION_VIEWER)
                    {
                        if (m_btnNextStep != null && m_btnBackStep != null)
                        {
                            if (m_rStatus.m_nPbCtrl == MEDIA_CONTROL.PLAY)
                            {
                                m_btnNextStep.bEnable = false;
                                m_btnBackStep.bEnable = false;
                            }
                            else
                            {
                                m_btnNextStep.bEnable = true;
                                m_btnBackStep.bEnable = true;
                            }

                            m_btnNextStep.Render(m_rectCtrl, bFullScreen);
                            m_btnBackStep.Render(m_rectCtrl, bFullScreen);
                        }
                    }
                    
                }
                else if(m_bActivating || m_bDeactivating)
                {
                    // The count is advanced before drawing, so the animation frames see counts 1
                    // through ANI_TIME.
                    m_nAniCount++;
                    RenderBackground();
                }
                else
                {
                    // Idle state: only the activate button, and channel-manager viewers get it
                    // disabled and undrawn.
                    if (m_btnActivate != null)
                    {
                        if (m_rParams.nViewerType != MAN_TYPE.CHANNEL_MANAGER)
                        {
                            m_btnActivate.Render(m_rectCtrl, bFullScreen);
                        }
                        else
                        {
                            m_btnActivate.bEnable = false;
                        }
                    }
                }
            }

            // Runs after the lock is released. Trace of an activation: frames 1 to 5 raise the
            // count and draw a growing background; at count 5 the count goes back to 0,
            // bActivating is cleared and live playback turns on, so the next Render draws the full
            // bar.
            if (m_nAniCount == ANI_TIME)
            {
                m_nAniCount = 0;
                if (m_bActivating == true)
                {
                    m_bActivating = false;
                    m_rStatus.m_bLivePlayback = true;
                }
                else if (m_bDeactivating == true)
                {
                    m_bDeactivating = false;
                }
                return;
            }
        }

        /// <summary>
        /// Fills the background texture with translucent grey and stretches it over the bar; during
        /// animation only a bottom-anchored part of the bar height is covered.
        /// </summary>
        private void RenderBackground()
        {
            if (m_rParams.nScreenMode == SCREEN_MODE.SCREEN_1x1_FULL ||
                    m_rParams.nScreenMode == SCREEN_MODE.SCREEN_2x2_FULL)
            {
                // Full-screen modes draw no background, so there the slide animation shows
                // nothing.
                return;
            }

            if (m_texBack != null)
            {
                int nPitch = 0;
                IntPtr rectTexBack = IntPtr.Zero;
                // A Discard lock does not keep the old texels, so the texture is cleared again on
                // every call; the GDI+ bitmap wraps the locked memory directly, using the pitch as
                // its stride.
                rectTexBack = m_texBack.LockRectangle(0, LockFlags.Discard, out nPitch);
                if (nPitch != 0 && rectTexBack != IntPtr.Zero)
                {
                    using (Bitmap bmpBack = new Bitmap(m_texBack.nWidth, m_texBack.nHeight, nPitch,
                        PixelFormat.Format32bppPArgb, rectTexBack))
                    {
                        using (Graphics g = Graphics.FromImage(bmpBack))
                        {
                            // Alpha 150 of 255 keeps the video visible through the light-grey bar.
                            g.Clear(Color.FromArgb(150, 200, 200, 200));
                        }
                    }
                    // Unlocking happens only when the lock succeeded; on a failed lock the sprite
                    // is still drawn with the texture's previous contents.
                    m_texBack.UnlockRectangle(0);
                }

                float height = m_rectCtrl.Height;
                float Y = m_rectCtrl.Y;
                if (m_bActivating == true)
                {
                    // With a 25-pixel bar, slide-in at count 1 covers 5 pixels at Y + 20, at count
                    // 3 15 pixels at Y + 10, at count 5 the full 25.
                    height = (m_rectCtrl.Height / (float)ANI_TIME) * m_nAniCount;
                    Y = m_rectCtrl.Y + (m_rectCtrl.Height - height);
                }
                else if (m_bDeactivating == true)
                {
                    // Slide-out shrinks instead: count 1 covers 20 pixels, count 5 covers 0.
                    height = (m_rectCtrl.Height / (float)ANI_TIME) * (ANI_TIME - m_nAniCount);
                    Y = m_rectCtrl.Y + (m_rectCtrl.Height - height);
                }

                // Opaque white modulation, so the texture's own colour and alpha come through
                // unchanged.
                int nARGB = Color.FromArgb(255, 255, 255, 255).ToArgb();

                m_spControl.Begin(SpriteFlags.SortTexture | SpriteFlags.AlphaBlend);
                // The 2x2 source rectangle is scaled to bar width by the animated height at the
                // computed top-left corner.
                m_spControl.Draw2DF(m_texBack.PtrOutTexture, new Rectangle(0, 0, 2, 2), new SizeF(m_rectCtrl.Width, height), new PointF(m_rectCtrl.X, Y), nARGB);
                m_spControl.End();
            }
        }

        /// <summary>
        /// Redraws the speed text into m_texSpeed on every frame and places it, with the separator
        /// line just to its left, at m_posSpeed inside the bar.
        /// </summary>
        private void RenderSpeed()
        {
            if (m_texSpeed != null)
            {
                SpriteFlags dwFlags = SpriteFlags.SortTexture | SpriteFlags.AlphaBlend;
                // Windowed positions are absolute: bar origin plus label offset, with the
                // separator 2 pixels left of the text and at the top of the bar.
                PointF posLine = new PointF(m_rectCtrl.X + m_posSpeed.X - 2, m_rectCtrl.Y);
                PointF posText = new PointF(m_rectCtrl.X + m_posSpeed.X, m_rectCtrl.Y + m_posSpeed.Y);

                if (m_rParams.nScreenMode == SCREEN_MODE.SCREEN_1x1_FULL ||
                    m_rParams.nScreenMode == SCREEN_MODE.SCREEN_2x2_FULL)
                {
                    // Full-screen drops SortTexture, uses ObjectSpace, and places the label from
                    // the label offset alone plus the tile-relative bar top, matching the
                    // tile-relative m_rectCtrl.Y set in Render.
                    dwFlags = SpriteFlags.AlphaBlend | SpriteFlags.ObjectSpace;

                    posText.X = m_posSpeed.X;
                    posText.Y = m_rectCtrl.Height - (int)HEIGHT + m_posSpeed.Y;
                    posLine.X = m_posSpeed.X - 2;
                    posLine.Y = m_rectCtrl.Height - (int)HEIGHT + m_posSpeed.Y;
                }

                int nPitch = 0;
                IntPtr rectTexSpeed = IntPtr.Zero;
                // Same Discard lock pattern as the background: cleared to fully transparent, then
                // the text is drawn 5 pixels in.
                rectTexSpeed = m_texSpeed.LockRectangle(0, LockFlags.Discard, out nPitch);
                if (nPitch != 0 && rectTexSpeed != IntPtr.Zero)
                {
                    using (Bitmap bmpSpeed = new Bitmap(m_texSpeed.nWidth, m_texSpeed.nHeight, nPitch,
                        PixelFormat.Format32bppPArgb, rectTexSpeed))
                    {
                        using (Graphics g = Graphics.FromImage(bmpSpeed))
                        {
                            g.Clear(Color.FromArgb(0, 0, 0, 0));
                            // Speed 4 reads "x4", or "x1/4" while the control is BACK_SPEED; the
                            // number is shown as stored, with no range check.
                            string strSpeed = "x" + m_rStatus.m_nPbSpeed.ToString();
                            if (m_rStatus.m_nPbCtrl == MEDIA_CONTROL.BACK_SPEED)
                            {
                                strSpeed = "x1/" + m_rStatus.m_nPbSpeed.ToString();
                            }
                            g.DrawString(strSpeed, m_fntOSD, m_brush, 5, 0);
                        }
                    }
                    m_texSpeed.UnlockRectangle(0);
                }

                m_spControl.Begin(dwFlags);
                // Only a 3x23 region of the line image is sampled.
                m_spControl.Draw2DF(m_texLine.PtrOutTexture, new Rectangle(0, 0, 3, 23), new SizeF(m_texLine.nWidth, m_texLine.nHeight), posLine, Color.FromArgb(255, 255, 255, 255).ToArgb());
                m_spControl.Draw2DF(m_texSpeed.PtrOutTexture, new Rectangle(0, 0, 40, 20), new SizeF(m_texSpeed.nWidth, m_texSpeed.nHeight), posText, Color.FromArgb(255, 255, 255, 255).ToArgb());
                m_spControl.End();
            }
        }

        /// <summary>
        /// Passes the pointer position to the buttons visible in the current state so they can
        /// track hover; in full-screen modes the position is made relative to the last tile
        /// rectangle.
        /// </summary>
        public void On_MouseMove(MouseEventArgs e)
        {
            int nX = e.X;
            int nY = e.Y;
            if (m_rParams.nScreenMode == SCREEN_MODE.SCREEN_1x1_FULL ||
                    m_rParams.nScreenMode == SCREEN_MODE.SCREEN_2x2_FULL)
            {
                // Matches the tile-relative layout Render uses in full-screen; windowed modes pass
                // raw coordinates, which are already in the same space as m_rectCtrl.
                nX -= m_TileRect.X;
                nY -= m_TileRect.Y;
            }

            // Live mode forwards to all ten control buttons whether or not they were drawn this
            // frame; otherwise only activate gets the event.
            if (m_rStatus.m_bLivePlayback == true)
            {
                if (m_btnPlay != null)
                {
                    m_btnPlay.On_MouseMove(nX, nY);
                }
                if (m_btnPlaySpeed != null)
                {
                    m_btnPlaySpeed.On_MouseMove(nX, nY);
                }
                if (m_btnBackSpeed != null)
                {
                    m_btnBackSpeed.On_MouseMove(nX, nY);
                }
                if (m_btnStop != null)
                {
                    m_btnStop.On_MouseMove(nX, nY);
                }
                if (m_btnRestart != null)
                {
                    m_btnRestart.On_MouseMove(nX, nY);
                }
                if (m_btnDeactivate != null)
                {
                    m_btnDeactivate.On_MouseMove(nX, nY);
                }
                if (m_btnPlaySlow != null)
                {
                    m_btnPlaySlow.On_MouseMove(nX, nY);
                }
                if (m_btnBackSlow != null)
                {
                    m_btnBackSlow.On_MouseMove(nX, nY);
                }
                if(m_btnNextStep != null)
                {
                    m_btnNextStep.On_MouseMove(nX, nY);
                }
                if (m_btnBackStep != null)
                {
                    m_btnBackStep.On_MouseMove(nX, nY);
                }
            }
            else
            {
                if (m_btnActivate != null)
                {
                    m_btnActivate.On_MouseMove(nX, nY);
                }
            }

        }

        /// <summary>
        /// Hit-tests the buttons in a fixed priority order and returns the command of the first one
        /// whose On_MouseDown reports true, or NONE when none does.
        /// </summary>
        public PLAYBACK_CONTROL On_MouseDown(MouseEventArgs e)
        {
            int nX = e.X;
            int nY = e.Y;
            if (m_rParams.nScreenMode == SCREEN_MODE.SCREEN_1x1_FULL ||
                    m_rParams.nScreenMode == SCREEN_MODE.SCREEN_2x2_FULL)
            {
                // Same full-screen coordinate shift as On_MouseMove.
                nX -= m_TileRect.X;
                nY -= m_TileRect.Y;
            }

            if (m_rStatus.m_bLivePlayback == true)
            {
                if (m_btnPlay != null)
                {
                    // Play is hit-tested only when not at PLAY, matching when Render draws it; the
                    // other live buttons are tested in every state, so whether a hidden or
                    // disabled button can answer is left to OSD_Button.
                    if (m_rStatus.m_nPbCtrl != MEDIA_CONTROL.PLAY)
                    {
                        bool bPlay = false;
                        bPlay = m_btnPlay.On_MouseDown(nX, nY);
                        if (bPlay == true)
                        {
                            return PLAYBACK_CONTROL.PLAY;
                        }
                    }
                }
                if (m_btnPlaySpeed != null)
                {
                    bool bPlaySpeed = false;
                    bPlaySpeed = m_btnPlaySpeed.On_MouseDown(nX, nY);
                    if (bPlaySpeed == true)
                    {
                        // Returns at once, so later buttons in the list never see this click.
                        return PLAYBACK_CONTROL.SPEED_F;
                    }
                }
                if (m_btnBackSpeed != null)
                {
                    bool bBackSpeed = false;
                    bBackSpeed = m_btnBackSpeed.On_MouseDown(nX, nY);
                    if (bBackSpeed == true)
                    {
                        return PLAYBACK_CONTROL.SPEED_B;
                    }
                }
                if (m_btnStop != null)
                {
                    bool bPause = false;
                    bPause = m_btnStop.On_MouseDown(nX, nY);
                    if (bPause == true)
                    {
                        return PLAYBACK_CONTROL.STOP;
                    }
                }
                if (m_btnRestart != null)
                {
                    bool bRestart = false;
                    bRestart = m_btnRestart.On_MouseDown(nX, nY);
                    if (bRestart == true)
                    {
                        return PLAYBACK_CONTROL.RESTART;
                    }
                }
                if (m_btnDeactivate != null)
                {
                    bool bDeActivate = false;
                    bDeActivate = m_btnDeactivate.On_MouseDown(nX, nY);
                    if (bDeActivate == true)
                    {
                        return PLAYBACK_CONTROL.DEACTIVE;
                    }
                }
                if (m_btnPlaySlow != null)
                {
                    bool bSlow = false;
                    bSlow = m_btnPlaySlow.On_MouseDown(nX, nY);
                    if (bSlow == true)
                    {
                        return PLAYBACK_CONTROL.SLOW_F;
                    }
                }
                if (m_btnBackSlow != null)
                {
                    bool bSlow = false;
                    bSlow = m_btnBackSlow.On_MouseDown(nX, nY);
                    if (bSlow == true)
                    {
                        return PLAYBACK_CONTROL.SLOW_B;
                    }
                }
                if (m_btnNextStep != null)
                {
                    bool bStep = false;
                    bStep = m_btnNextStep.On_MouseDown(nX, nY);
                    if (bStep == true)
                    {
                        return PLAYBACK_CONTROL.NEXT_STEP;
                    }
                }
                if (m_btnBackStep != null)
                {
                    bool bStep = false;
                    bStep = m_btnBackStep.On_MouseDown(nX, nY);
                    if (bStep == true)
                    {
                        return PLAYBACK_CONTROL.BACK_STEP;
                    }
                }
            }
            else
            {
                if (m_btnActivate != null)
                {
                    bool bActivate = false;
                    bActivate = m_btnActivate.On_MouseDown(nX, nY);
                    if (bActivate == true)
                    {
                        // Activation only returns the command; the slide animation starts only
                        // when the owner sets bActivating.
                        return PLAYBACK_CONTROL.ACTIVE;
                    }
                }
            }
            // NONE signals that the click missed every button tested in the current state.
            return PLAYBACK_CONTROL.NONE;
        }

        /// <summary>
        /// Releases the pressed state of the buttons in the current mode; it needs no coordinates,
        /// so no full-screen shift is applied.
        /// </summary>
        public void On_MouseUp()
        {
            // The mode is read again here, so if live playback changed between press and release,
            // the button that was pressed may not get this call.
            if (m_rStatus.m_bLivePlayback == true)
            {
                if (m_btnPlay != null)
                {
                    m_btnPlay.On_MouseUp();
                }
                if (m_btnStop != null)
                {
                    m_btnStop.On_MouseUp();
                }
                if (m_btnRestart != null)
                {
                    m_btnRestart.On_MouseUp();
                }
                if (m_btnDeactivate != null)
                {
                    m_btnDeactivate.On_MouseUp();
                }
                if (m_btnPlaySpeed != null)
                {
                    m_btnPlaySpeed.On_MouseUp();
                }
                if (m_btnBackSpeed != null)
                {
                    m_btnBackSpeed.On_MouseUp();
                }
                if (m_btnPlaySlow != null)
                {
                    m_btnPlaySlow.On_MouseUp();
                }
                if (m_btnBackSlow != null)
                {
                    m_btnBackSlow.On_MouseUp();
                }
                if (m_btnNextStep != null)
                {
                    m_btnNextStep.On_MouseUp();
                }
                if (m_btnBackStep != null)
                {
                    m_btnBackStep.On_MouseUp();
                }
            }
            else
            {
                if (m_btnActivate != null)
                {
                    m_btnActivate.On_MouseUp();
                }
            }
        }
    }
}
