/*
 * Draws a set of on-screen map buttons with Direct3D sprites over a map tile, and turns mouse
 * input on them into camera moves, rotations, zoom speed and view resets on the parent MapTile.
 * What gets built depends on the parent's map type: a mini map gets only a close button, and every
 * other map gets a rotate/reset strip, a 3x3 direction pad and a vertical zoom slider. The sprites
 * and textures are created in the constructor, given sizes by Init_SpriteLocation, and then placed
 * again against the tile's current width on every RenderMapControl call. The mouse handlers set
 * picked (hover) and selected (pressed) flags, which the renderer reads, and the press handlers
 * act on the parent camera. MouseUpEvent clears every flag and stops the zoom.
 */
using System.Windows.Forms;
using System.Drawing;

using System.Drawing.Drawing2D;

using DxLibDirect3D;

namespace LannoRia
{
	/// <summary>
	/// Holds one value-type SpriteCtrl per button. The parent MapTile must already expose dxDevice
	/// and nMapType when this class is constructed, and it must expose m_XCamera by the time
	/// rendering or mouse handling starts.
	/// </summary>
	public class XMapControls
	{
		/// <summary>
		/// Half of the zoom knob's travel, in pixels. MoveZoomCenter2 clamps the knob offset to
		/// -34..34 with it and uses it as the numerator of the zoom speed.
		/// </summary>
		private const int ZoomHeight = 35;
		/// <summary>
		/// Camera step passed to Camera_move_byControl for each press on a direction pad cell. A
		/// diagonal cell passes it on both axes.
		/// </summary>
		private const float MOVE_CTRL_VAL = 2.0f;
		/// <summary>
		/// Rotation step passed to Camera_rotate_byControl, with a negative sign for the left
		/// button and a positive one for the right button, once per mouse-down.
		/// </summary>
		private const float ROTATE_CTRL_VAL = 0.05f;

		#region Struct & Declare Event Handler
		/// <summary>
		/// Per-button state. It is a struct, so every helper that changes one takes it by ref;
		/// passing it by value would change only a copy and the field would stay as it was.
		/// </summary>
		private struct SpriteCtrl
		{
			/// <summary>
			/// Sprite batch used to draw this button. A null sprite makes RenderMapControl stop
			/// drawing at that button.
			/// </summary>
			public DxSprite DxSprite;
			public DxTexture DxTexture;
			/// <summary>
			/// Texture drawn while the button is picked or selected. Rotate, reset, zoom-knob and
			/// close buttons swap to it. The direction pad buttons draw DxTexture instead, and only
			/// while they are picked or selected.
			/// </summary>
			public DxTexture sel_texture;
			public DxTexture dim_texture;
			/// <summary>
			/// Draw rectangle, meaning position and size on screen. Set_SpriteLocation recomputes X
			/// and Y every frame, while the width and height come from Init_SpriteLocation.
			/// </summary>
			public Rectangle rectangle;
			/// <summary>
			/// Hit-test rectangle. It can differ from the draw rectangle; the rotate buttons, for
			/// example, draw 3x5 but are hit-tested over a 16-pixel-wide band.
			/// </summary>
			public Rectangle Active_rect;
			/// <summary>
			/// True while the cursor is over the button. MouseMoveEvent and MouseDownEvent both
			/// update it.
			/// </summary>
			public bool bPicked;
			/// <summary>
			/// True after a mouse-down landed on the button. It stays set until Reset_CtrlStatus
			/// runs or until a later mouse-down misses the button.
			/// </summary>
			public bool bSelected;
			/// <summary>
			/// When true, Picking_Control clears both flags and ignores the hit.
			/// </summary>
			public bool Disable;
			public int nOpacity;
		}

		public delegate void DeleOnRequest(bool Active, bool Is2DMode);
		private DeleOnRequest deleControlRequest;
		#endregion

		#region Private Property
		/// <summary>
		/// Owning map tile. It supplies the device, the map type, the tile size and the camera, and
		/// it receives the zoom speed and the close request.
		/// </summary>
		private MapTile m_Parent;

		/// <summary>
		/// Device taken from the parent in the constructor. Every sprite and texture is created on
		/// its PtrOutDevice.
		/// </summary>
		private DxDevice device;

		/// <summary>
		/// Shared fade alpha for most buttons, from 0 to 250. Set_CtrlOpacity steps it by 10 each
		/// rendered frame, so a full fade-in takes 25 frames.
		/// </summary>
		private int SpriteAlpha = 0;
		/// <summary>
		/// Set only when a mouse-down hits a control through Picking_Control. MouseDownEvent
		/// returns it, and bCtrlSelected exposes it.
		/// </summary>
		private bool bControlSelected = false;
		/// <summary>
		/// True once the cursor has entered ControlArea, which makes the buttons fade in.
		/// Reset_CtrlStatus clears it, which makes them fade out.
		/// </summary>
		private bool bControlPicked = false;

		/// <summary>
		/// Vertical pixel offset of the zoom knob from the slider's centre, kept in -34..34.
		/// Set_SpriteLocation draws the knob with it, and Reset_CtrlStatus snaps it back to 0.
		/// </summary>
		private int ZoomCenterPosY = 0;
		private float MoveDirecAng = 0.0f;

		/// <summary>
		/// Hover region for the whole control panel. Its size is fixed at initialisation: 28x28 for
		/// a mini map and 60x200 otherwise. Set_SpriteLocation moves it to the tile's right edge
		/// every frame.
		/// </summary>
		private Rectangle ControlArea;
		#endregion

		#region SpritControl
		/// <summary>
		/// Reset/3D button with the two rotate arrows laid over its left and right thirds.
		/// </summary>
		private SpriteCtrl ctrl_AngleResetBtn;
		private SpriteCtrl ctrl_RotRightBtn;
		private SpriteCtrl ctrl_RotLeftBtn;

		/// <summary>
		/// Background of the 3x3 direction pad. Its Active_rect is split into the nine cells that
		/// Picking_CtrlMove tests. The eight arrow sprites and the centre sprite below are
		/// highlight overlays drawn only while picked or selected.
		/// </summary>
		private SpriteCtrl ctrl_MoveBtnBack;
		private SpriteCtrl ctrl_MoveLeftUpBtn;
		private SpriteCtrl ctrl_MoveUpBtn;
		private SpriteCtrl ctrl_MoveRightUpBtn;
		private SpriteCtrl ctrl_MoveLeftBtn;
		private SpriteCtrl ctrl_MoveCenterBtn;
		private SpriteCtrl ctrl_MoveRightBtn;
		private SpriteCtrl ctrl_MoveLeftDownBtn;
		private SpriteCtrl ctrl_MoveDownBtn;
		private SpriteCtrl ctrl_MoveRightDownBtn;

		/// <summary>
		/// Vertical zoom track, with the draggable knob (ctrl_ZoomCenter) centred on it and offset
		/// by ZoomCenterPosY.
		/// </summary>
		private SpriteCtrl ctrl_Zoombar;
		private SpriteCtrl ctrl_ZoomCenter;

		/// <summary>
		/// Only control that exists when the parent is a mini map.
		/// </summary>
		private SpriteCtrl ctrl_MiniMapCloseBtn;
		#endregion

		#region Public Methods
		/// <summary>
		/// Exposes whether the last mouse-down landed on a control found by Picking_Control, so the
		/// caller can skip its own handling of that press.
		/// </summary>
		public bool bCtrlSelected
		{
			get { return bControlSelected; }
		}

		/// <summary>
		/// Creates all sprites and textures immediately, so the parent's device must be ready
		/// before this object is built.
		/// </summary>
		public XMapControls(MapTile send_Parent)
		{
			m_Parent = send_Parent;

			device = m_Parent.dxDevice;

			Init_SpriteControl();
		}

		public void Init_Language()
		{ }
		#endregion

		#region Control Methods

		#region Init Control
		/// <summary>
		/// Builds a sprite and its normal and selected textures for each button, with every flag
		/// cleared and opacity 0, and then gives the buttons their sizes. The mini map branch
		/// returns early, so the other buttons stay null there; the null checks in RenderMapControl
		/// and DisposeSpriteCtrl depend on that.
		/// </summary>
		private void Init_SpriteControl()
		{
			if(m_Parent.nMapType == MAP_TYPE.MINI_MAP)
			{
				ctrl_MiniMapCloseBtn.DxSprite = new DxSprite(device.PtrOutDevice);
				ctrl_MiniMapCloseBtn.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\minimap_close_btn.png");
				ctrl_MiniMapCloseBtn.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\minimap_close_btn_over.png");
				ctrl_MiniMapCloseBtn.bPicked = false;
				ctrl_MiniMapCloseBtn.bSelected = false;
				ctrl_MiniMapCloseBtn.Disable = false;
				ctrl_MiniMapCloseBtn.nOpacity = 0;
				// Sizes must be set before the first frame, because Set_SpriteLocation centres
				// buttons using their widths and heights.
				Init_SpriteLocation();
				return;
			}

			ctrl_AngleResetBtn.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_AngleResetBtn.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\3d_normal.png");
			ctrl_AngleResetBtn.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\3d_press.png");
			ctrl_AngleResetBtn.bPicked = false;
			ctrl_AngleResetBtn.bSelected = false;
			ctrl_AngleResetBtn.Disable = false;
			ctrl_AngleResetBtn.nOpacity = 0;

			ctrl_RotRightBtn.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_RotRightBtn.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapview_3dmap_right_btn_normal.png");
			ctrl_RotRightBtn.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapview_3dmap_right_btn_press.png");
			ctrl_RotRightBtn.bPicked = false;
			ctrl_RotRightBtn.bSelected = false;
			ctrl_RotRightBtn.Disable = false;
			ctrl_RotRightBtn.nOpacity = 0;

			ctrl_RotLeftBtn.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_RotLeftBtn.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapview_3dmap_left_btn_normal.png");
			ctrl_RotLeftBtn.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapview_3dmap_left_btn_press.png");
			ctrl_RotLeftBtn.bPicked = false;
			ctrl_RotLeftBtn.bSelected = false;
			ctrl_RotLeftBtn.Disable = false;
			ctrl_RotLeftBtn.nOpacity = 0;

			// Both textures of the pad background are the same image, so the background never
			// changes look when pressed.
			ctrl_MoveBtnBack.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_MoveBtnBack.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\direction_normal.png");
			ctrl_MoveBtnBack.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\direction_normal.png");
			ctrl_MoveBtnBack.bPicked = false;
			ctrl_MoveBtnBack.bSelected = false;
			ctrl_MoveBtnBack.Disable = false;
			ctrl_MoveBtnBack.nOpacity = 0;

			// Each arrow uses its pressed image as both textures, because RenderMapControl draws
			// the arrow only while it is picked or selected.
			ctrl_MoveLeftUpBtn.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_MoveLeftUpBtn.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_1_press.png");
			ctrl_MoveLeftUpBtn.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_1_press.png");
			ctrl_MoveLeftUpBtn.bPicked = false;
			ctrl_MoveLeftUpBtn.bSelected = false;
			ctrl_MoveLeftUpBtn.Disable = false;
			ctrl_MoveLeftUpBtn.nOpacity = 0;

			ctrl_MoveUpBtn.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_MoveUpBtn.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_2_press.png");
			ctrl_MoveUpBtn.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_2_press.png");
			ctrl_MoveUpBtn.bPicked = false;
			ctrl_MoveUpBtn.bSelected = false;
			ctrl_MoveUpBtn.Disable = false;
			ctrl_MoveUpBtn.nOpacity = 0;

			ctrl_MoveRightUpBtn.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_MoveRightUpBtn.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_3_press.png");
			ctrl_MoveRightUpBtn.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_3_press.png");
			ctrl_MoveRightUpBtn.bPicked = false;
			ctrl_MoveRightUpBtn.bSelected = false;
			ctrl_MoveRightUpBtn.Disable = false;
			ctrl_MoveRightUpBtn.nOpacity = 0;

			ctrl_MoveLeftBtn.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_MoveLeftBtn.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_4_press.png");
			ctrl_MoveLeftBtn.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_4_press.png");
			ctrl_MoveLeftBtn.bPicked = false;
			ctrl_MoveLeftBtn.bSelected = false;
			ctrl_MoveLeftBtn.Disable = false;
			ctrl_MoveLeftBtn.nOpacity = 0;

			ctrl_MoveCenterBtn.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_MoveCenterBtn.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8center_press.png");
			ctrl_MoveCenterBtn.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8center_press.png");
			ctrl_MoveCenterBtn.bPicked = false;
			ctrl_MoveCenterBtn.bSelected = false;
			ctrl_MoveCenterBtn.Disable = false;
			ctrl_MoveCenterBtn.nOpacity = 0;

			ctrl_MoveRightBtn.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_MoveRightBtn.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_5_press.png");
			ctrl_MoveRightBtn.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_5_press.png");
			ctrl_MoveRightBtn.bPicked = false;
			ctrl_MoveRightBtn.bSelected = false;
			ctrl_MoveRightBtn.Disable = false;
			ctrl_MoveRightBtn.nOpacity = 0;

			ctrl_MoveLeftDownBtn.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_MoveLeftDownBtn.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_6_press.png");
			ctrl_MoveLeftDownBtn.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_6_press.png");
			ctrl_MoveLeftDownBtn.bPicked = false;
			ctrl_MoveLeftDownBtn.bSelected = false;
			ctrl_MoveLeftDownBtn.Disable = false;
			ctrl_MoveLeftDownBtn.nOpacity = 0;

			ctrl_MoveDownBtn.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_MoveDownBtn.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_7_press.png");
			ctrl_MoveDownBtn.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_7_press.png");
			ctrl_MoveDownBtn.bPicked = false;
			ctrl_MoveDownBtn.bSelected = false;
			ctrl_MoveDownBtn.Disable = false;
			ctrl_MoveDownBtn.nOpacity = 0;

			ctrl_MoveRightDownBtn.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_MoveRightDownBtn.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_8_press.png");
			ctrl_MoveRightDownBtn.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\8_8_press.png");
			ctrl_MoveRightDownBtn.bPicked = false;
			ctrl_MoveRightDownBtn.bSelected = false;
			ctrl_MoveRightDownBtn.Disable = false;
			ctrl_MoveRightDownBtn.nOpacity = 0;

			// The track never changes look, so its selected texture is the same image as the
			// normal one.
			ctrl_Zoombar.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_Zoombar.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapview_zoom_control.png");
			ctrl_Zoombar.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapview_zoom_control.png");
			ctrl_Zoombar.bPicked = false;
			ctrl_Zoombar.bSelected = false;
			ctrl_Zoombar.Disable = false;
			ctrl_Zoombar.nOpacity = 0;

			// The knob swaps to its second image while it is hovered or being dragged.
			ctrl_ZoomCenter.DxSprite = new DxSprite(device.PtrOutDevice);
			ctrl_ZoomCenter.DxTexture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapview_zoom_controller.png");
			ctrl_ZoomCenter.sel_texture = new DxTexture(device.PtrOutDevice, Application.StartupPath + "\\MapRes\\mapview_zoom_controller2.png");
			ctrl_ZoomCenter.bPicked = false;
			ctrl_ZoomCenter.bSelected = false;
			ctrl_ZoomCenter.Disable = false;
			ctrl_ZoomCenter.nOpacity = 0;

			Init_SpriteLocation();
		}

		/// <summary>
		/// Sets the width and height of each button's draw and hit rectangles. X and Y are left at
		/// 0 here, because Set_SpriteLocation fills them in against the tile size on each frame.
		/// </summary>
		private void Init_SpriteLocation()
		{
			if(m_Parent.nMapType == MAP_TYPE.MINI_MAP)
			{
				// Corner box in which the 14x14 close button is centred, giving a 7-pixel margin
				// on each side.
				ControlArea = new Rectangle(0, 0, 28, 28);

				ctrl_MiniMapCloseBtn.rectangle = new Rectangle(0, 0, 14, 14);
				ctrl_MiniMapCloseBtn.Active_rect = new Rectangle(0, 0, 14, 14);

				return;
			}

			// Column 60 pixels wide holding, from top to bottom, the reset strip, the direction
			// pad and the zoom track. Its height is the hover area that triggers the fade-in.
			ControlArea = new Rectangle(0, 0, 60, 200);

			// 49x22 strip. Set_SpriteLocation later splits its hit area into thirds: the left
			// third for rotate left, the middle third for reset and the right third for rotate
			// right.
			ctrl_AngleResetBtn.rectangle = new Rectangle(0, 0, 49, 22);
			ctrl_AngleResetBtn.Active_rect = new Rectangle(0, 0, 49, 22);

			// Drawn as a small 3x5 arrow. The 27x27 hit size here is replaced in
			// Set_SpriteLocation by a band one third of the reset strip wide and 5 pixels high.
			ctrl_RotRightBtn.rectangle = new Rectangle(0, 0, 3, 5);
			ctrl_RotRightBtn.Active_rect = new Rectangle(0, 0, 27, 27);

			ctrl_RotLeftBtn.rectangle = new Rectangle(0, 0, 3, 5);
			ctrl_RotLeftBtn.Active_rect = new Rectangle(0, 0, 27, 27);

			// The 49x48 pad gives Picking_CtrlMove cells 16 pixels wide and 16 pixels high (49/3
			// and 48/3 in integer division).
			ctrl_MoveBtnBack.rectangle = new Rectangle(0, 0, 49, 48);
			ctrl_MoveBtnBack.Active_rect = new Rectangle(0, 0, 49, 48);

			ctrl_MoveLeftUpBtn.rectangle = new Rectangle(0, 0, 27, 27);
			ctrl_MoveLeftUpBtn.Active_rect = new Rectangle(0, 0, 27, 27);

			ctrl_MoveUpBtn.rectangle = new Rectangle(0, 0, 27, 27);
			ctrl_MoveUpBtn.Active_rect = new Rectangle(0, 0, 27, 27);

			ctrl_MoveRightUpBtn.rectangle = new Rectangle(0, 0, 27, 27);
			ctrl_MoveRightUpBtn.Active_rect = new Rectangle(0, 0, 27, 27);

			ctrl_MoveLeftBtn.rectangle = new Rectangle(0, 0, 27, 27);
			ctrl_MoveLeftBtn.Active_rect = new Rectangle(0, 0, 27, 27);

			ctrl_MoveCenterBtn.rectangle = new Rectangle(0, 0, 27, 27);
			ctrl_MoveCenterBtn.Active_rect = new Rectangle(0, 0, 27, 27);

			ctrl_MoveRightBtn.rectangle = new Rectangle(0, 0, 27, 27);
			ctrl_MoveRightBtn.Active_rect = new Rectangle(0, 0, 27, 27);

			ctrl_MoveLeftDownBtn.rectangle = new Rectangle(0, 0, 27, 27);
			ctrl_MoveLeftDownBtn.Active_rect = new Rectangle(0, 0, 27, 27);

			ctrl_MoveDownBtn.rectangle = new Rectangle(0, 0, 27, 27);
			ctrl_MoveDownBtn.Active_rect = new Rectangle(0, 0, 27, 27);

			ctrl_MoveRightDownBtn.rectangle = new Rectangle(0, 0, 27, 27);
			ctrl_MoveRightDownBtn.Active_rect = new Rectangle(0, 0, 27, 27);

			// The knob is 14 pixels tall on a 99-pixel track, so when it is centred its top sits
			// (99-14)/2 = 42 pixels below the track's top.
			ctrl_Zoombar.rectangle = new Rectangle(0, 0, 22, 99);
			ctrl_Zoombar.Active_rect = new Rectangle(0, 0, 22, 99);

			ctrl_ZoomCenter.rectangle = new Rectangle(0, 0, 22, 14);
			ctrl_ZoomCenter.Active_rect = new Rectangle(0, 0, 22, 14);
		}
		#endregion

		#region Render Control
		/// <summary>
		/// Draws one frame of the controls. Positions and the fade alpha are updated first, so each
		/// frame follows the tile's current size and the hover state. Drawing goes zoom track,
		/// knob, pad, pad overlays, rotate arrows, then the reset strip, each in its own Begin/End
		/// pair. A null sprite ends the method at that point, which is what happens after Dispose.
		/// </summary>
		public void RenderMapControl()
		{
			Set_SpriteLocation();
			Set_CtrlOpacity();

			// The mini map close button is always drawn at full alpha 255 and does not fade. Its
			// 16x16 source image is scaled to the 14x14 rectangle.
			if(m_Parent.nMapType == MAP_TYPE.MINI_MAP)
			{
				if(ctrl_MiniMapCloseBtn.DxSprite == null) return;
				ctrl_MiniMapCloseBtn.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
				ctrl_MiniMapCloseBtn.DxSprite.Draw2DF(ctrl_MiniMapCloseBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 16, 16),
					new SizeF(ctrl_MiniMapCloseBtn.rectangle.Width, ctrl_MiniMapCloseBtn.rectangle.Height),
					new PointF(ctrl_MiniMapCloseBtn.rectangle.X, ctrl_MiniMapCloseBtn.rectangle.Y),
					Color.FromArgb(255, 255, 255, 255).ToArgb());

				ctrl_MiniMapCloseBtn.DxSprite.End();
				return;
			}

			////////////////////////////////////////////
			#region Zoom Control
			if(ctrl_Zoombar.DxSprite == null) return;

			// Each Draw2DF call takes a source region of the texture, the destination size and the
			// position. Here the 32x128 image is scaled down to 22x99, tinted white with the fade
			// alpha.
			ctrl_Zoombar.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
			ctrl_Zoombar.DxSprite.Draw2DF(ctrl_Zoombar.DxTexture.PtrOutTexture, new Rectangle(0, 0, 32, 128),
				new SizeF(ctrl_Zoombar.rectangle.Width, ctrl_Zoombar.rectangle.Height),
				new PointF(ctrl_Zoombar.rectangle.X, ctrl_Zoombar.rectangle.Y),
				Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
			
			ctrl_Zoombar.DxSprite.End();

			if (ctrl_ZoomCenter.DxSprite == null) return;

			ctrl_ZoomCenter.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
			// Shows the highlighted knob while it is hovered or while a press is dragging it.
			if (ctrl_ZoomCenter.bPicked || ctrl_ZoomCenter.bSelected)
			{
				ctrl_ZoomCenter.DxSprite.Draw2DF(ctrl_ZoomCenter.sel_texture.PtrOutTexture, new Rectangle(0, 0, 32, 16),
					new SizeF(ctrl_ZoomCenter.rectangle.Width, ctrl_ZoomCenter.rectangle.Height),
					new PointF(ctrl_ZoomCenter.rectangle.X, ctrl_ZoomCenter.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
			}
			else
			{
				ctrl_ZoomCenter.DxSprite.Draw2DF(ctrl_ZoomCenter.DxTexture.PtrOutTexture, new Rectangle(0, 0, 32, 16),
					new SizeF(ctrl_ZoomCenter.rectangle.Width, ctrl_ZoomCenter.rectangle.Height),
					new PointF(ctrl_ZoomCenter.rectangle.X, ctrl_ZoomCenter.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
			}
			ctrl_ZoomCenter.DxSprite.End();
			#endregion

			////////////////////////////////////////////
			#region Move Control
			if (ctrl_MoveBtnBack.DxSprite == null) return;

			// The pad background is always drawn. The arrow sprites below are drawn only for the
			// cell that is picked or selected, so at most one highlight appears at a time from
			// hover.
			ctrl_MoveBtnBack.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
			ctrl_MoveBtnBack.DxSprite.Draw2DF(ctrl_MoveBtnBack.DxTexture.PtrOutTexture, new Rectangle(0, 0, 64, 64),
				new SizeF(ctrl_MoveBtnBack.rectangle.Width, ctrl_MoveBtnBack.rectangle.Height),
				new PointF(ctrl_MoveBtnBack.rectangle.X, ctrl_MoveBtnBack.rectangle.Y),
				Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());

			ctrl_MoveBtnBack.DxSprite.End();

			// Each overlay's null check comes before its picked test, so a disposed overlay ends
			// the frame even when that overlay would not have been drawn.
			if (ctrl_MoveLeftUpBtn.DxSprite == null) return;
			if (ctrl_MoveLeftUpBtn.bPicked || ctrl_MoveLeftUpBtn.bSelected)
			{
				ctrl_MoveLeftUpBtn.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
				ctrl_MoveLeftUpBtn.DxSprite.Draw2DF(ctrl_MoveLeftUpBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 32, 32),
					new SizeF(ctrl_MoveLeftUpBtn.rectangle.Width, ctrl_MoveLeftUpBtn.rectangle.Height),
					new PointF(ctrl_MoveLeftUpBtn.rectangle.X, ctrl_MoveLeftUpBtn.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
				ctrl_MoveLeftUpBtn.DxSprite.End();
			}
			if (ctrl_MoveUpBtn.DxSprite == null) return;
			if (ctrl_MoveUpBtn.bPicked || ctrl_MoveUpBtn.bSelected)
			{
				ctrl_MoveUpBtn.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
				ctrl_MoveUpBtn.DxSprite.Draw2DF(ctrl_MoveUpBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 32, 32),
					new SizeF(ctrl_MoveUpBtn.rectangle.Width, ctrl_MoveUpBtn.rectangle.Height),
					new PointF(ctrl_MoveUpBtn.rectangle.X, ctrl_MoveUpBtn.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
				ctrl_MoveUpBtn.DxSprite.End();
			}
			if (ctrl_MoveRightUpBtn.DxSprite == null) return;
			if (ctrl_MoveRightUpBtn.bPicked || ctrl_MoveRightUpBtn.bSelected)
			{
				ctrl_MoveRightUpBtn.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
				ctrl_MoveRightUpBtn.DxSprite.Draw2DF(ctrl_MoveRightUpBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 32, 32),
					new SizeF(ctrl_MoveRightUpBtn.rectangle.Width, ctrl_MoveUpBtn.rectangle.Height),
					new PointF(ctrl_MoveRightUpBtn.rectangle.X, ctrl_MoveRightUpBtn.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
				ctrl_MoveRightUpBtn.DxSprite.End();
			}
			if (ctrl_MoveLeftBtn.DxSprite == null) return;
			if (ctrl_MoveLeftBtn.bPicked || ctrl_MoveLeftBtn.bSelected)
			{
				ctrl_MoveLeftBtn.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
				ctrl_MoveLeftBtn.DxSprite.Draw2DF(ctrl_MoveLeftBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 32, 32),
					new SizeF(ctrl_MoveLeftBtn.rectangle.Width, ctrl_MoveLeftBtn.rectangle.Height),
					new PointF(ctrl_MoveLeftBtn.rectangle.X, ctrl_MoveLeftBtn.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
				ctrl_MoveLeftBtn.DxSprite.End();
			}
			if (ctrl_MoveCenterBtn.DxSprite == null) return;
			if (ctrl_MoveCenterBtn.bPicked || ctrl_MoveCenterBtn.bSelected)
			{
				ctrl_MoveCenterBtn.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
				ctrl_MoveCenterBtn.DxSprite.Draw2DF(ctrl_MoveCenterBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 32, 32),
					new SizeF(ctrl_MoveCenterBtn.rectangle.Width, ctrl_MoveCenterBtn.rectangle.Height),
					new PointF(ctrl_MoveCenterBtn.rectangle.X, ctrl_MoveCenterBtn.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
				ctrl_MoveCenterBtn.DxSprite.End();
			}
			if (ctrl_MoveRightBtn.DxSprite == null) return;
			if (ctrl_MoveRightBtn.bPicked || ctrl_MoveRightBtn.bSelected)
			{
				ctrl_MoveRightBtn.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
				ctrl_MoveRightBtn.DxSprite.Draw2DF(ctrl_MoveRightBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 32, 32),
					new SizeF(ctrl_MoveRightBtn.rectangle.Width, ctrl_MoveRightBtn.rectangle.Height),
					new PointF(ctrl_MoveRightBtn.rectangle.X, ctrl_MoveRightBtn.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
				ctrl_MoveRightBtn.DxSprite.End();
			}
			if (ctrl_MoveLeftDownBtn.DxSprite == null) return;
			if (ctrl_MoveLeftDownBtn.bPicked || ctrl_MoveLeftDownBtn.bSelected)
			{
				ctrl_MoveLeftDownBtn.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
				ctrl_MoveLeftDownBtn.DxSprite.Draw2DF(ctrl_MoveLeftDownBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 32, 32),
					new SizeF(ctrl_MoveLeftDownBtn.rectangle.Width, ctrl_MoveLeftDownBtn.rectangle.Height),
					new PointF(ctrl_MoveLeftDownBtn.rectangle.X, ctrl_MoveLeftDownBtn.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
				ctrl_MoveLeftDownBtn.DxSprite.End();
			}
			if (ctrl_MoveDownBtn.DxSprite == null) return;
			if (ctrl_MoveDownBtn.bPicked || ctrl_MoveDownBtn.bSelected)
			{
				ctrl_MoveDownBtn.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
				ctrl_MoveDownBtn.DxSprite.Draw2DF(ctrl_MoveDownBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 32, 32),
					new SizeF(ctrl_MoveDownBtn.rectangle.Width, ctrl_MoveDownBtn.rectangle.Height),
					new PointF(ctrl_MoveDownBtn.rectangle.X, ctrl_MoveDownBtn.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
				ctrl_MoveDownBtn.DxSprite.End();
			}
			if (ctrl_MoveRightDownBtn.DxSprite == null) return;
			if (ctrl_MoveRightDownBtn.bPicked || ctrl_MoveRightDownBtn.bSelected)
			{
				ctrl_MoveRightDownBtn.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
				ctrl_MoveRightDownBtn.DxSprite.Draw2DF(ctrl_MoveRightDownBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 32, 32),
					new SizeF(ctrl_MoveRightDownBtn.rectangle.Width, ctrl_MoveRightDownBtn.rectangle.Height),
					new PointF(ctrl_MoveRightDownBtn.rectangle.X, ctrl_MoveRightDownBtn.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
				ctrl_MoveRightDownBtn.DxSprite.End();
			}
			#endregion

			////////////////////////////////////////////
			#region Rotate Control

			if (ctrl_RotRightBtn.DxSprite == null) return;
			ctrl_RotRightBtn.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
			// While the camera animation runs, the arrow is drawn with fixed alpha 160 regardless
			// of the fade and never shows its pressed image. MouseDownEvent also ignores input
			// during that time.
			if (m_Parent.m_XCamera.bAnistart)
			{
				ctrl_RotRightBtn.DxSprite.Draw2DF(ctrl_RotRightBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 4, 8),
					new SizeF(ctrl_RotRightBtn.rectangle.Width, ctrl_RotRightBtn.rectangle.Height),
					new PointF(ctrl_RotRightBtn.rectangle.X, ctrl_RotRightBtn.rectangle.Y),
					Color.FromArgb(160, 255, 255, 255).ToArgb());
			}
			else if (ctrl_RotRightBtn.bPicked || ctrl_RotRightBtn.bSelected)
			{
				// The pressed image is drawn at a fixed 27x27, moved up 12 and left 13 from the
				// small arrow's position so it surrounds the arrow.
				ctrl_RotRightBtn.DxSprite.Draw2DF(ctrl_RotRightBtn.sel_texture.PtrOutTexture, new Rectangle(0, 0, 32, 32),
					new SizeF(27, 27),
					new PointF(ctrl_RotRightBtn.rectangle.X - 13, ctrl_RotRightBtn.rectangle.Y - 12),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
			}
			else
			{
				ctrl_RotRightBtn.DxSprite.Draw2DF(ctrl_RotRightBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 4, 8),
					new SizeF(ctrl_RotRightBtn.rectangle.Width, ctrl_RotRightBtn.rectangle.Height),
					new PointF(ctrl_RotRightBtn.rectangle.X, ctrl_RotRightBtn.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
			}
			ctrl_RotRightBtn.DxSprite.End();

			if (ctrl_RotLeftBtn.DxSprite == null) return;
			ctrl_RotLeftBtn.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
			if (m_Parent.m_XCamera.bAnistart)
			{
				ctrl_RotLeftBtn.DxSprite.Draw2DF(ctrl_RotLeftBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 4, 8),
					new SizeF(ctrl_RotLeftBtn.rectangle.Width, ctrl_RotLeftBtn.rectangle.Height),
					new PointF(ctrl_RotLeftBtn.rectangle.X, ctrl_RotLeftBtn.rectangle.Y),
					Color.FromArgb(160, 255, 255, 255).ToArgb());
			}
			else if (ctrl_RotLeftBtn.bPicked || ctrl_RotLeftBtn.bSelected)
			{
				ctrl_RotLeftBtn.DxSprite.Draw2DF(ctrl_RotLeftBtn.sel_texture.PtrOutTexture, new Rectangle(0, 0, 32, 32),
					new SizeF(27, 27),
					new PointF(ctrl_RotLeftBtn.rectangle.X - 13, ctrl_RotLeftBtn.rectangle.Y - 12),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
			}
			else
			{
				ctrl_RotLeftBtn.DxSprite.Draw2DF(ctrl_RotLeftBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 4, 8),
					new SizeF(ctrl_RotLeftBtn.rectangle.Width, ctrl_RotLeftBtn.rectangle.Height),
					new PointF(ctrl_RotLeftBtn.rectangle.X, ctrl_RotLeftBtn.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
			}
			ctrl_RotLeftBtn.DxSprite.End();

			if (ctrl_AngleResetBtn.DxSprite == null) return;
			ctrl_AngleResetBtn.DxSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortDepthBackToFront);
			// Same three-way choice as the rotate arrows, but the fixed alpha during camera
			// animation is 150.
			if (m_Parent.m_XCamera.bAnistart)
			{
				ctrl_AngleResetBtn.DxSprite.Draw2DF(ctrl_AngleResetBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 64, 32),
					new SizeF(ctrl_AngleResetBtn.rectangle.Width, ctrl_AngleResetBtn.rectangle.Height),
					new PointF(ctrl_AngleResetBtn.rectangle.X, ctrl_AngleResetBtn.rectangle.Y),
					Color.FromArgb(150, 255, 255, 255).ToArgb());
			}
			else if (ctrl_AngleResetBtn.bPicked || ctrl_AngleResetBtn.bSelected)
			{
				ctrl_AngleResetBtn.DxSprite.Draw2DF(ctrl_AngleResetBtn.sel_texture.PtrOutTexture, new Rectangle(0, 0, 64, 32),
					new SizeF(ctrl_AngleResetBtn.rectangle.Width, ctrl_AngleResetBtn.rectangle.Height),
					new PointF(ctrl_AngleResetBtn.rectangle.X, ctrl_AngleResetBtn.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
			}
			else
			{
				ctrl_AngleResetBtn.DxSprite.Draw2DF(ctrl_AngleResetBtn.DxTexture.PtrOutTexture, new Rectangle(0, 0, 64, 32),
					new SizeF(ctrl_AngleResetBtn.rectangle.Width, ctrl_AngleResetBtn.rectangle.Height),
					new PointF(ctrl_AngleResetBtn.rectangle.X, ctrl_AngleResetBtn.rectangle.Y),
					Color.FromArgb(SpriteAlpha, 255, 255, 255).ToArgb());
			}
			ctrl_AngleResetBtn.DxSprite.End();
			#endregion
		}
		#endregion

		#region Mouse Event
		/// <summary>
		/// Handles a press. It returns true only if a control checked by Picking_Control was hit,
		/// so the caller can tell the click was consumed. During a camera animation it returns
		/// false and leaves every flag unchanged.
		/// </summary>
		public bool MouseDownEvent(MAIN_VALUE e)
		{
			// Cleared first so the return value reflects only this press. Picking_Control sets it
			// again on a hit.
			bControlSelected = false;

			if (m_Parent.m_XCamera.bAnistart) return false;

			if (e.Buttons == MouseButtons.Left)
			{
				if(m_Parent.nMapType == MAP_TYPE.MINI_MAP)
				{
					// The pick has to come before the click handler, because MiniMapCloseBtn_Click
					// reads the bSelected flag that this call sets.
					Picking_Control(ref ctrl_MiniMapCloseBtn, e, true);
					MiniMapCloseBtn_Click();
				}
				else
				{
					if (m_Parent.nMapType != MAP_TYPE.PANORAMA_MAP)
					{
						// Panorama maps have no reset or rotation. Their flags are never set on
						// press there, so the rotate click handlers below do nothing.
						Picking_Control(ref ctrl_AngleResetBtn, e, true);
						AngleResetBtn_Click();
						Picking_Control(ref ctrl_RotLeftBtn, e, true);
						Picking_Control(ref ctrl_RotRightBtn, e, true);
					}
					// The knob is only selected here. The dragging itself happens in
					// MouseMoveEvent while the left button stays down.
					Picking_Control(ref ctrl_ZoomCenter, e, true);
					// Applies one camera step for the pad cell under the cursor. This does not set
					// bControlSelected, so a press on the pad alone makes the method return false.
					Picking_CtrlMove(ref ctrl_MoveBtnBack, e, true);

					// Rotation is applied once per press, based on the flags the picks above just
					// set.
					RotateLeftBtn_Click();
					RotateRightBtn_Click();
				}
			}

			return bControlSelected;
		}

		/// <summary>
		/// Ends any press. The camera's control values are reset, every flag is cleared, the knob
		/// returns to the centre and the zoom speed goes back to 0.
		/// </summary>
		public void MouseUpEvent()
		{
			m_Parent.m_XCamera.ResetCtrlValue();

			Reset_CtrlStatus();
		}

		/// <summary>
		/// Updates hover highlights and drags the zoom knob. Outside the panel with no left button
		/// held, everything is reset. With the left button held, picking and dragging go on even
		/// outside the panel, so a drag that leaves the panel keeps working.
		/// </summary>
		public void MouseMoveEvent(MAIN_VALUE e)
		{
			if(m_Parent.nMapType == MAP_TYPE.MINI_MAP)
			{
				Picking_Control(ref ctrl_MiniMapCloseBtn, e, false);
				return;
			}

			// Bounds are inclusive on both edges, so a 60x200 panel accepts 61 columns and 201
			// rows.
			if (e.X >= ControlArea.X && e.X <= (ControlArea.X + ControlArea.Width) &&
					e.Y >= ControlArea.Y && e.Y <= (ControlArea.Y + ControlArea.Height))
			{
				bControlPicked = true;
			}
			else if (e.Buttons != MouseButtons.Left)
			{
				// Leaving the panel without a drag clears every flag, which also fades the
				// controls out through bControlPicked.
				Reset_CtrlStatus();
				return;
			}

			if (m_Parent.nMapType != MAP_TYPE.PANORAMA_MAP)
			{
				Picking_Control(ref ctrl_AngleResetBtn, e, false);
				Picking_Control(ref ctrl_RotLeftBtn, e, false);
				Picking_Control(ref ctrl_RotRightBtn, e, false);
			}

			// Passing false updates only the hover flag, so a knob selected on mouse-down stays
			// selected even when the cursor slides off it.
			Picking_Control(ref ctrl_ZoomCenter, e, false);
			Picking_CtrlMove(ref ctrl_MoveBtnBack, e, false);

			// The knob follows the cursor only while it was pressed on mouse-down and the left
			// button is still held.
			if(e.Buttons == MouseButtons.Left)
			{
				if (ctrl_ZoomCenter.bSelected)
				{
					MoveZoomCenter2(e);
				}
			}
		}
		#endregion

		#region Interface Methods
		/// <summary>
		/// Hit-tests one button against its Active_rect and updates its flags. On a mouse-down
		/// (bIsDown) a hit selects the button and sets bControlSelected, and a miss deselects it.
		/// On a move only the hover flag changes.
		/// </summary>
		private void Picking_Control(ref SpriteCtrl spriteCtrl, MAIN_VALUE e, bool bIsDown)
		{
			// A disabled button is forced to unpicked and unselected, and it consumes no input.
			if (spriteCtrl.Disable)
			{
				spriteCtrl.bPicked = false;
				spriteCtrl.bSelected = false;
				return;
			}

			// Inclusive right and bottom edges: a 14x14 close button at X=100 accepts X from 100
			// to 114.
			if (e.X >= spriteCtrl.Active_rect.X && e.X <= (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width) &&
					e.Y >= spriteCtrl.Active_rect.Y && e.Y <= (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height))
			{
				spriteCtrl.bPicked = true;
				// Selection changes only on a press. On a move, a button pressed earlier keeps its
				// selected state.
				if (bIsDown)
				{
					bControlSelected = true;
					spriteCtrl.bSelected = true;
				}
			}
			else
			{
				spriteCtrl.bPicked = false;
				if (bIsDown)
				{
					spriteCtrl.bSelected = false;
				}
			}
		}

		/// <summary>
		/// Splits the pad's Active_rect into a 3x3 grid using integer thirds and highlights exactly
		/// the cell under the cursor, clearing the other eight. On a press it acts on that cell:
		/// the eight outer cells move the camera and the centre cell resets it. Example with the
		/// 49x48 pad at (x,y): the columns are [x,x+16), [x+16,x+33) and [x+33,x+49), and the rows
		/// are [y,y+16), [y+16,y+32) and [y+32,y+48).
		/// </summary>
		private void Picking_CtrlMove(ref SpriteCtrl spriteCtrl, MAIN_VALUE e, bool bIsDown)
		{
			// Cells use exclusive upper bounds, unlike Picking_Control, so the grid covers exactly
			// Width x Height pixels with no overlap between cells.
			if (e.X >= spriteCtrl.Active_rect.X && e.X < (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width / 3) &&
				e.Y >= spriteCtrl.Active_rect.Y && e.Y < (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height / 3))
			{
				ctrl_MoveLeftUpBtn.bPicked = true;

				ctrl_MoveUpBtn.bPicked = false;
				ctrl_MoveRightUpBtn.bPicked = false;
				ctrl_MoveLeftBtn.bPicked = false;
				ctrl_MoveCenterBtn.bPicked = false;
				ctrl_MoveRightBtn.bPicked = false;
				ctrl_MoveLeftDownBtn.bPicked = false;
				ctrl_MoveDownBtn.bPicked = false;
				ctrl_MoveRightDownBtn.bPicked = false;

				// A press on the top-left cell moves by (-2, +2): the first argument is the
				// horizontal step and the second the vertical one, with up as positive.
				if (bIsDown)
				{
					m_Parent.m_XCamera.Camera_move_byControl(-MOVE_CTRL_VAL, +MOVE_CTRL_VAL);
				}
			}
			else if (e.X >= (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width / 3) && e.X < (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width - spriteCtrl.Active_rect.Width / 3) && 
				e.Y >= spriteCtrl.Active_rect.Y && e.Y < (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height / 3))
			{
				ctrl_MoveLeftUpBtn.bPicked = false;
				ctrl_MoveUpBtn.bPicked = true;
				ctrl_MoveRightUpBtn.bPicked = false;
				ctrl_MoveLeftBtn.bPicked = false;
				ctrl_MoveCenterBtn.bPicked = false;
				ctrl_MoveRightBtn.bPicked = false;
				ctrl_MoveLeftDownBtn.bPicked = false;
				ctrl_MoveDownBtn.bPicked = false;
				ctrl_MoveRightDownBtn.bPicked = false;

				if (bIsDown)
				{
					m_Parent.m_XCamera.Camera_move_byControl(0f, +MOVE_CTRL_VAL);
				}
			}
			else if (e.X >= (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width - spriteCtrl.Active_rect.Width / 3) && e.X < (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width) &&
				e.Y >= spriteCtrl.Active_rect.Y && e.Y < (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height / 3))
			{
				ctrl_MoveLeftUpBtn.bPicked = false;
				ctrl_MoveUpBtn.bPicked = false;
				ctrl_MoveRightUpBtn.bPicked = true;
				ctrl_MoveLeftBtn.bPicked = false;
				ctrl_MoveCenterBtn.bPicked = false;
				ctrl_MoveRightBtn.bPicked = false;
				ctrl_MoveLeftDownBtn.bPicked = false;
				ctrl_MoveDownBtn.bPicked = false;
				ctrl_MoveRightDownBtn.bPicked = false;

				if (bIsDown)
				{
					m_Parent.m_XCamera.Camera_move_byControl(+MOVE_CTRL_VAL, +MOVE_CTRL_VAL);
				}
			}
			else if (e.X >= spriteCtrl.Active_rect.X && e.X < (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width / 3) &&
				e.Y >= (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height / 3) && e.Y < (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height - spriteCtrl.Active_rect.Height / 3))
			{
				ctrl_MoveLeftUpBtn.bPicked = false;
				ctrl_MoveUpBtn.bPicked = false;
				ctrl_MoveRightUpBtn.bPicked = false;
				ctrl_MoveLeftBtn.bPicked = true;
				ctrl_MoveCenterBtn.bPicked = false;
				ctrl_MoveRightBtn.bPicked = false;
				ctrl_MoveLeftDownBtn.bPicked = false;
				ctrl_MoveDownBtn.bPicked = false;
				ctrl_MoveRightDownBtn.bPicked = false;

				if (bIsDown)
				{
					m_Parent.m_XCamera.Camera_move_byControl(-MOVE_CTRL_VAL, 0f);
				}
			}
			else if (e.X >= (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width / 3) && e.X < (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width - spriteCtrl.Active_rect.Width / 3) &&
				e.Y >= (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height / 3) && e.Y < (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height - spriteCtrl.Active_rect.Height / 3))
			{
				ctrl_MoveLeftUpBtn.bPicked = false;
				ctrl_MoveUpBtn.bPicked = false;
				ctrl_MoveRightUpBtn.bPicked = false;
				ctrl_MoveLeftBtn.bPicked = false;
				ctrl_MoveCenterBtn.bPicked = true;
				ctrl_MoveRightBtn.bPicked = false;
				ctrl_MoveLeftDownBtn.bPicked = false;
				ctrl_MoveDownBtn.bPicked = false;
				ctrl_MoveRightDownBtn.bPicked = false;

				if (bIsDown)
				{
					// The centre cell resets the camera position and zeroes the map plane's offset
					// and Y angle. The plane can be absent, so it is null-checked.
					m_Parent.m_XCamera.ResetPosition(true);

					if(m_Parent.m_plMapPlane != null)
					{
						m_Parent.m_plMapPlane.fMapPosX = 0f;
						m_Parent.m_plMapPlane.fMapPosY = 0f;
						m_Parent.m_plMapPlane.fMapPosZ = 0f;
						m_Parent.m_plMapPlane.fMapAngleY = 0f;
					}
				}
			}
			else if (e.X >= (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width - spriteCtrl.Active_rect.Width / 3) && e.X < (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width) &&
				e.Y >= (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height / 3) && e.Y < (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height - spriteCtrl.Active_rect.Height / 3))
			{
				ctrl_MoveLeftUpBtn.bPicked = false;
				ctrl_MoveUpBtn.bPicked = false;
				ctrl_MoveRightUpBtn.bPicked = false;
				ctrl_MoveLeftBtn.bPicked = false;
				ctrl_MoveCenterBtn.bPicked = false;
				ctrl_MoveRightBtn.bPicked = true;
				ctrl_MoveLeftDownBtn.bPicked = false;
				ctrl_MoveDownBtn.bPicked = false;
				ctrl_MoveRightDownBtn.bPicked = false;

				if (bIsDown)
				{
					m_Parent.m_XCamera.Camera_move_byControl(+MOVE_CTRL_VAL, 0f);
				}
			}
			else if (e.X >= spriteCtrl.Active_rect.X && e.X < (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width / 3) &&
				e.Y >= (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height - spriteCtrl.Active_rect.Height / 3) && e.Y < (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height))
			{
				ctrl_MoveLeftUpBtn.bPicked = false;
				ctrl_MoveUpBtn.bPicked = false;
				ctrl_MoveRightUpBtn.bPicked = false;
				ctrl_MoveLeftBtn.bPicked = false;
				ctrl_MoveCenterBtn.bPicked = false;
				ctrl_MoveRightBtn.bPicked = false;
				ctrl_MoveLeftDownBtn.bPicked = true;
				ctrl_MoveDownBtn.bPicked = false;
				ctrl_MoveRightDownBtn.bPicked = false;

				if (bIsDown)
				{
					m_Parent.m_XCamera.Camera_move_byControl(-MOVE_CTRL_VAL, -MOVE_CTRL_VAL);
				}
			}
			else if (e.X >= (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width / 3) && e.X < (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width - spriteCtrl.Active_rect.Width / 3) &&
				e.Y >= (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height - spriteCtrl.Active_rect.Height / 3) && e.Y < (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height))
			{
				ctrl_MoveLeftUpBtn.bPicked = false;
				ctrl_MoveUpBtn.bPicked = false;
				ctrl_MoveRightUpBtn.bPicked = false;
				ctrl_MoveLeftBtn.bPicked = false;
				ctrl_MoveCenterBtn.bPicked = false;
				ctrl_MoveRightBtn.bPicked = false;
				ctrl_MoveLeftDownBtn.bPicked = false;
				ctrl_MoveDownBtn.bPicked = true;
				ctrl_MoveRightDownBtn.bPicked = false;

				if (bIsDown)
				{
					m_Parent.m_XCamera.Camera_move_byControl(0f, -MOVE_CTRL_VAL);
				}
			}
			else if (e.X >= (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width - spriteCtrl.Active_rect.Width / 3) && e.X < (spriteCtrl.Active_rect.X + spriteCtrl.Active_rect.Width) &&
				e.Y >= (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height - spriteCtrl.Active_rect.Height / 3) && e.Y < (spriteCtrl.Active_rect.Y + spriteCtrl.Active_rect.Height))
			{
				ctrl_MoveLeftUpBtn.bPicked = false;
				ctrl_MoveUpBtn.bPicked = false;
				ctrl_MoveRightUpBtn.bPicked = false;
				ctrl_MoveLeftBtn.bPicked = false;
				ctrl_MoveCenterBtn.bPicked = false;
				ctrl_MoveRightBtn.bPicked = false;
				ctrl_MoveLeftDownBtn.bPicked = false;
				ctrl_MoveDownBtn.bPicked = false;
				ctrl_MoveRightDownBtn.bPicked = true;

				if (bIsDown)
				{
					m_Parent.m_XCamera.Camera_move_byControl(+MOVE_CTRL_VAL, -MOVE_CTRL_VAL);
				}
			}
			else
			{
				ctrl_MoveLeftUpBtn.bPicked = false;
				ctrl_MoveUpBtn.bPicked = false;
				ctrl_MoveRightUpBtn.bPicked = false;
				ctrl_MoveLeftBtn.bPicked = false;
				ctrl_MoveCenterBtn.bPicked = false;
				ctrl_MoveRightBtn.bPicked = false;
				ctrl_MoveLeftDownBtn.bPicked = false;
				ctrl_MoveDownBtn.bPicked = false;
				ctrl_MoveRightDownBtn.bPicked = false;
			}
		}

		/// <summary>
		/// Turns the cursor's Y into the knob offset and a zoom speed on the parent. Moving above
		/// centre gives a positive speed and moving below gives a negative one, and the speed grows
		/// toward the ends of the track. The division is integer. At offset 0 the speed is left
		/// unchanged.
		/// </summary>
		private void MoveZoomCenter2(MAIN_VALUE e)
		{
			// The reference point is the track's top plus (99 - (14 - 8)) / 2 = 46. With the track
			// at Y=85 that is 131, so a cursor at Y=111 gives an offset of -20.
			ZoomCenterPosY = e.Y - (ctrl_Zoombar.rectangle.Y + ((ctrl_Zoombar.rectangle.Height - (ctrl_ZoomCenter.rectangle.Height - 8)) / 2));

			// Clamps to -34..34, so the denominators below stay at least 1 and can never reach
			// zero.
			if (ZoomCenterPosY >= ZoomHeight)
				ZoomCenterPosY = ZoomHeight - 1;
			else if (ZoomCenterPosY <= -ZoomHeight)
				ZoomCenterPosY = -(ZoomHeight - 1);

			if (ZoomCenterPosY < 0)
			{
				// Above centre: for an offset of -20 the speed is 35 / 15 = 2, and at the -34
				// limit it is 35. Offsets from -1 to -17 all give 1.
				m_Parent.ZoomAccel = ZoomHeight / (ZoomHeight + ZoomCenterPosY);
			}
			else if (ZoomCenterPosY > 0)
			{
				// Below centre the sign is flipped: an offset of 20 gives -(35 / 15) = -2, and 34
				// gives -35.
				m_Parent.ZoomAccel = -(ZoomHeight / (ZoomHeight - ZoomCenterPosY));
			}
		}

		/// <summary>
		/// Lets the owner switch the camera view mode with false. The reset button passes true to
		/// the same call.
		/// </summary>
		public void SetViewModeBtn()
		{
			m_Parent.m_XCamera.SetViewMode(false);
		}
		#endregion

		#region Click Events
		/// <summary>
		/// Asks the parent to close the mini map when the latest press selected the close button.
		/// </summary>
		private void MiniMapCloseBtn_Click()
		{
			if (ctrl_MiniMapCloseBtn.bSelected)
			{
				m_Parent.RequestCloseMiniMap();
			}
		}

		/// <summary>
		/// Switches the camera view mode with true and zeroes the map plane's position and Y angle,
		/// when the latest press selected the middle third of the reset strip.
		/// </summary>
		private void AngleResetBtn_Click()
		{
			if (ctrl_AngleResetBtn.bSelected)
			{
				m_Parent.m_XCamera.SetViewMode(true);

				if (m_Parent.m_plMapPlane != null)
				{
					m_Parent.m_plMapPlane.fMapPosX = 0f;
					m_Parent.m_plMapPlane.fMapPosY = 0f;
					m_Parent.m_plMapPlane.fMapPosZ = 0f;
					m_Parent.m_plMapPlane.fMapAngleY = 0f;
				}
			}
		}

		/// <summary>
		/// Applies one left rotation step for a press on the left arrow. Holding the button does
		/// not repeat it, because it runs only from MouseDownEvent.
		/// </summary>
		private void RotateLeftBtn_Click()
		{
			if (ctrl_RotLeftBtn.bSelected)
			{
				m_Parent.m_XCamera.Camera_rotate_byControl(-ROTATE_CTRL_VAL);
			}
		}

		private void RotateRightBtn_Click()
		{
			if (ctrl_RotRightBtn.bSelected)
			{
				m_Parent.m_XCamera.Camera_rotate_byControl(+ROTATE_CTRL_VAL);
			}
		}
		#endregion
		#endregion

		#region Private Methods
		/// <summary>
		/// Steps the shared fade alpha by 10 toward 250 while the cursor is in the panel, and
		/// toward 0 otherwise. The checks after each step keep it within 0..250 even if it was
		/// changed elsewhere to a value that is not a multiple of 10.
		/// </summary>
		private void Set_CtrlOpacity()
		{
			if (bControlPicked)
			{
				if (SpriteAlpha < 250)
				{
					SpriteAlpha += 10;
				}
				if (SpriteAlpha > 250)
				{
					SpriteAlpha = 250;
				}
			}
			else
			{
				if (SpriteAlpha > 0)
				{
					SpriteAlpha -= 10;
				}
				if (SpriteAlpha < 0)
				{
					SpriteAlpha = 0;
				}
			}
		}

		/// <summary>
		/// Places every button for this frame from the tile's current size. Worked with tile width
		/// W: the panel starts at X=W-60 and Y=5, the reset strip is at (W-55, 5), the pad is at
		/// (W-55, 32), the zoom track is at (W-41, 85) and the centred knob is at (W-41,
		/// 127+ZoomCenterPosY).
		/// </summary>
		private void Set_SpriteLocation()
		{
			if(m_Parent.nMapType == MAP_TYPE.MINI_MAP)
			{
				// Bottom-right corner box: with a tile of width W and height H, the close button
				// lands at (W-21, H-21).
				ControlArea.X = m_Parent.TileRect.Width - ControlArea.Width;
				ControlArea.Y = m_Parent.TileRect.Height - ControlArea.Height;

				ctrl_MiniMapCloseBtn.rectangle.X = ControlArea.X + (ControlArea.Width - ctrl_MiniMapCloseBtn.rectangle.Width) / 2;
				ctrl_MiniMapCloseBtn.rectangle.Y = ControlArea.Y + (ControlArea.Height - ctrl_MiniMapCloseBtn.rectangle.Height) / 2;

				// The hit area is made the same as the drawn area, as the close button has no
				// separate hit shape.
				ctrl_MiniMapCloseBtn.Active_rect = ctrl_MiniMapCloseBtn.rectangle;
			}
			else
			{
				ControlArea.X = m_Parent.TileRect.Width - ControlArea.Width;
				ControlArea.Y = 5;

				// (60 - 49) / 2 = 5, so the 49-wide strip starts 5 pixels into the panel.
				ctrl_AngleResetBtn.rectangle.X = ControlArea.X + (ControlArea.Width - ctrl_AngleResetBtn.rectangle.Width) / 2;
				ctrl_AngleResetBtn.rectangle.Y = ControlArea.Y;

				// The reset hit area is the strip's middle third: width 49 / 3 = 16, starting at
				// strip X + 15. The one-pixel shift left means it shares its first column with the
				// left arrow's band.
				ctrl_AngleResetBtn.Active_rect = ctrl_AngleResetBtn.rectangle;
				ctrl_AngleResetBtn.Active_rect.Width = ctrl_AngleResetBtn.rectangle.Width / 3;
				ctrl_AngleResetBtn.Active_rect.X = ctrl_AngleResetBtn.rectangle.X + ctrl_AngleResetBtn.Active_rect.Width - 1;

				// The arrow sprite sits near the strip's right end (X + 43) and 9 pixels down.
				ctrl_RotRightBtn.rectangle.X = ctrl_AngleResetBtn.rectangle.X + 43;
				ctrl_RotRightBtn.rectangle.Y = ctrl_AngleResetBtn.rectangle.Y + 9;

				// The hit band starts at the arrow's Y and keeps the arrow's 5-pixel height, but
				// takes the strip's right third in width, starting at strip X + 32.
				ctrl_RotRightBtn.Active_rect = ctrl_RotRightBtn.rectangle;
				ctrl_RotRightBtn.Active_rect.Width = ctrl_AngleResetBtn.rectangle.Width / 3;
				ctrl_RotRightBtn.Active_rect.X = ctrl_AngleResetBtn.rectangle.X + (ctrl_RotRightBtn.Active_rect.Width * 2);

				// The left arrow is placed 3 pixels in from the strip's left edge, at the same
				// 9-pixel vertical offset as the right arrow.
				ctrl_RotLeftBtn.rectangle.X = ctrl_AngleResetBtn.rectangle.X + 3;
				ctrl_RotLeftBtn.rectangle.Y = ctrl_AngleResetBtn.rectangle.Y + 9;

				// Takes its Y and 5-pixel height from the right arrow's rectangle, which has the
				// same Y, and covers the strip's left third, from strip X to strip X + 16.
				ctrl_RotLeftBtn.Active_rect = ctrl_RotRightBtn.rectangle;
				ctrl_RotLeftBtn.Active_rect.Width = ctrl_AngleResetBtn.rectangle.Width / 3;
				ctrl_RotLeftBtn.Active_rect.X = ctrl_AngleResetBtn.rectangle.X + 0;

				// The pad starts 5 pixels below the 22-pixel strip. Its Active_rect keeps the
				// 49x48 size given at initialisation; only its position is updated here.
				ctrl_MoveBtnBack.rectangle.X = ControlArea.X + (ControlArea.Width - ctrl_MoveBtnBack.rectangle.Width) / 2;
				ctrl_MoveBtnBack.rectangle.Y = ctrl_AngleResetBtn.rectangle.Y + ctrl_AngleResetBtn.rectangle.Height + 5;
				ctrl_MoveBtnBack.Active_rect.X = ctrl_MoveBtnBack.rectangle.X;
				ctrl_MoveBtnBack.Active_rect.Y = ctrl_MoveBtnBack.rectangle.Y;

				// The overlays are placed at the pad's corners, edge midpoints and centre. Each is
				// 27x27, so neighbouring overlays overlap on the 49x48 background.
				ctrl_MoveLeftUpBtn.rectangle.X = ctrl_MoveBtnBack.rectangle.X;
				ctrl_MoveLeftUpBtn.rectangle.Y = ctrl_MoveBtnBack.rectangle.Y;

				ctrl_MoveUpBtn.rectangle.X = ctrl_MoveBtnBack.rectangle.X + (ctrl_MoveLeftUpBtn.rectangle.Width / 2) - 2;
				ctrl_MoveUpBtn.rectangle.Y = ctrl_MoveBtnBack.rectangle.Y;

				ctrl_MoveRightUpBtn.rectangle.X = ctrl_MoveBtnBack.rectangle.X + ctrl_MoveBtnBack.rectangle.Width - ctrl_MoveRightUpBtn.rectangle.Width;
				ctrl_MoveRightUpBtn.rectangle.Y = ctrl_MoveBtnBack.rectangle.Y;

				ctrl_MoveLeftBtn.rectangle.X = ctrl_MoveBtnBack.rectangle.X;
				ctrl_MoveLeftBtn.rectangle.Y = ctrl_MoveBtnBack.rectangle.Y + (ctrl_MoveLeftUpBtn.rectangle.Height / 2) - 2;

				ctrl_MoveCenterBtn.rectangle.X = ctrl_MoveBtnBack.rectangle.X + (ctrl_MoveCenterBtn.rectangle.Width / 2) - 3;
				ctrl_MoveCenterBtn.rectangle.Y = ctrl_MoveBtnBack.rectangle.Y + (ctrl_MoveCenterBtn.rectangle.Height / 2) - 3;

				ctrl_MoveRightBtn.rectangle.X = ctrl_MoveBtnBack.rectangle.X + ctrl_MoveBtnBack.rectangle.Width - ctrl_MoveRightBtn.rectangle.Width;
				ctrl_MoveRightBtn.rectangle.Y = ctrl_MoveBtnBack.rectangle.Y + (ctrl_MoveCenterBtn.rectangle.Height / 2) - 3;

				ctrl_MoveLeftDownBtn.rectangle.X = ctrl_MoveBtnBack.rectangle.X;
				ctrl_MoveLeftDownBtn.rectangle.Y = ctrl_MoveBtnBack.rectangle.Y + ctrl_MoveBtnBack.rectangle.Height - ctrl_MoveLeftDownBtn.rectangle.Height;

				ctrl_MoveDownBtn.rectangle.X = ctrl_MoveBtnBack.rectangle.X + (ctrl_MoveDownBtn.rectangle.Width / 2) - 3;
				ctrl_MoveDownBtn.rectangle.Y = ctrl_MoveBtnBack.rectangle.Y + ctrl_MoveBtnBack.rectangle.Height - ctrl_MoveDownBtn.rectangle.Height;

				ctrl_MoveRightDownBtn.rectangle.X = ctrl_MoveBtnBack.rectangle.X + ctrl_MoveBtnBack.rectangle.Width - ctrl_MoveRightDownBtn.rectangle.Width;
				ctrl_MoveRightDownBtn.rectangle.Y = ctrl_MoveBtnBack.rectangle.Y + ctrl_MoveBtnBack.rectangle.Height - ctrl_MoveRightDownBtn.rectangle.Height;


				// The zoom track is centred in the panel and placed 5 pixels below the pad.
				ctrl_Zoombar.rectangle.X = ControlArea.X + (ControlArea.Width - ctrl_Zoombar.rectangle.Width) / 2;
				ctrl_Zoombar.rectangle.Y = ctrl_MoveBtnBack.rectangle.Y + ctrl_MoveBtnBack.rectangle.Height + 5;

				ctrl_ZoomCenter.rectangle.X = ctrl_Zoombar.rectangle.X + ((ctrl_Zoombar.rectangle.Width - ctrl_ZoomCenter.rectangle.Width) / 2);
				// Centring gives the knob's top at track Y + 42, and ZoomCenterPosY then moves it
				// up or down by up to 34 pixels.
				ctrl_ZoomCenter.rectangle.Y = ctrl_Zoombar.rectangle.Y + ((ctrl_Zoombar.rectangle.Height - ctrl_ZoomCenter.rectangle.Height) / 2) + ZoomCenterPosY;

				// The knob's hit area is copied from its current drawn position, so it follows the
				// knob while it is dragged.
				ctrl_ZoomCenter.Active_rect = ctrl_ZoomCenter.rectangle;
			}
		}

		/// <summary>
		/// Clears the panel-level flags and the picked and selected flags of the buttons for the
		/// current map type. It also recentres the zoom knob and sets the parent's zoom speed to 0,
		/// so the zoom stops.
		/// </summary>
		private void Reset_CtrlStatus()
		{
			bControlSelected = false;
			bControlPicked = false;

			if (m_Parent.nMapType == MAP_TYPE.MINI_MAP)
			{
				ctrl_MiniMapCloseBtn.bPicked = false;
				ctrl_MiniMapCloseBtn.bSelected = false;
			}
			else
			{
				ctrl_AngleResetBtn.bPicked = false;
				ctrl_AngleResetBtn.bSelected = false;
				ctrl_RotRightBtn.bPicked = false;
				ctrl_RotRightBtn.bSelected = false;
				ctrl_RotLeftBtn.bPicked = false;
				ctrl_RotLeftBtn.bSelected = false;

				ctrl_MoveBtnBack.bPicked = false;
				ctrl_MoveBtnBack.bSelected = false;
				ctrl_MoveLeftUpBtn.bPicked = false;
				ctrl_MoveLeftUpBtn.bSelected = false;
				ctrl_MoveUpBtn.bPicked = false;
				ctrl_MoveUpBtn.bSelected = false;
				ctrl_MoveRightUpBtn.bPicked = false;
				ctrl_MoveRightUpBtn.bSelected = false;
				ctrl_MoveLeftBtn.bPicked = false;
				ctrl_MoveLeftBtn.bSelected = false;
				ctrl_MoveCenterBtn.bPicked = false;
				ctrl_MoveCenterBtn.bSelected = false;
				ctrl_MoveRightUpBtn.bPicked = false;
				ctrl_MoveRightUpBtn.bSelected = false;
				ctrl_MoveLeftDownBtn.bPicked = false;
				ctrl_MoveLeftDownBtn.bSelected = false;
				ctrl_MoveDownBtn.bPicked = false;
				ctrl_MoveDownBtn.bSelected = false;
				ctrl_MoveRightDownBtn.bPicked = false;
				ctrl_MoveRightDownBtn.bSelected = false;

				ctrl_Zoombar.bPicked = false;
				ctrl_Zoombar.bSelected = false;
				ctrl_ZoomCenter.bPicked = false;
				ctrl_ZoomCenter.bSelected = false;
			}

			// Putting the offset back to 0 makes the knob snap back to the track's centre on the
			// next frame.
			ZoomCenterPosY = 0;
			m_Parent.ZoomAccel = 0;
		}

		/// <summary>
		/// Releases only the sprites created for the current map type. The references are set to
		/// null, so RenderMapControl returns early afterwards, and a second call does nothing.
		/// </summary>
		public void Dispose()
		{
			if(m_Parent.nMapType == MAP_TYPE.MINI_MAP)
			{
				DisposeSpriteCtrl(ref ctrl_MiniMapCloseBtn);
				return;
			}

			DisposeSpriteCtrl(ref ctrl_AngleResetBtn);
			DisposeSpriteCtrl(ref ctrl_RotRightBtn);
			DisposeSpriteCtrl(ref ctrl_RotLeftBtn);
			DisposeSpriteCtrl(ref ctrl_MoveBtnBack);
			DisposeSpriteCtrl(ref ctrl_MoveLeftUpBtn);
			DisposeSpriteCtrl(ref ctrl_MoveUpBtn);
			DisposeSpriteCtrl(ref ctrl_MoveRightUpBtn);
			DisposeSpriteCtrl(ref ctrl_MoveLeftBtn);
			DisposeSpriteCtrl(ref ctrl_MoveCenterBtn);
			DisposeSpriteCtrl(ref ctrl_MoveRightBtn);
			DisposeSpriteCtrl(ref ctrl_MoveLeftDownBtn);
			DisposeSpriteCtrl(ref ctrl_MoveDownBtn);
			DisposeSpriteCtrl(ref ctrl_MoveRightDownBtn);
			DisposeSpriteCtrl(ref ctrl_Zoombar);
			DisposeSpriteCtrl(ref ctrl_ZoomCenter);
		}

		/// <summary>
		/// Disposes the sprite and the normal and selected textures of one button, each only if
		/// present. Each reference is nulled through ref, so the change reaches the field itself
		/// and not a copy.
		/// </summary>
		private void DisposeSpriteCtrl(ref SpriteCtrl spriteCtrl)
		{
			if (spriteCtrl.DxSprite != null)
			{
				spriteCtrl.DxSprite.Dispose();
				spriteCtrl.DxSprite = null;
			}
			if (spriteCtrl.DxTexture != null)
			{
				spriteCtrl.DxTexture.Dispose();
				spriteCtrl.DxTexture = null;
			}
			if (spriteCtrl.sel_texture != null)
			{
				spriteCtrl.sel_texture.Dispose();
				spriteCtrl.sel_texture = null;
			}
		}
		#endregion
	}
}
