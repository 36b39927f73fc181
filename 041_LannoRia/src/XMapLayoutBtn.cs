/*
 * Draws one map-layout button with a Direct3D sprite: a background frame, a small icon, and the
 * layout name drawn as text into its own texture. Set_BtnState and Reset_BtnState pick a
 * BUTTON_STATE from mouse input and the event and selection flags. Render then chooses frame and
 * icon index 0 for normal, 1 for hover, 2 for selected, and 3 or 0 alternating for the event
 * blink. The name texture is redrawn with GDI+ only when the name differs from the last drawn one,
 * and Restore clears that cached name after rebuilding device resources.
 */
namespace LannoRia
{
	using CommonLib;
	using DxLibDirect3D;
	using LogLib;
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;

	internal class XMapLayoutBtn
	{
		private const float BTN_WIDTH = 121f;
		private const float BTN_HEIGHT = 33f;
		private const float BTN_TEXT_BLANK = 30f;
		/// <summary>
		/// Top-left corner of the button; Picking, Render and RenderText all measure from it.
		/// </summary>
		private PointF m_fBtnPosition = new PointF(0f, 0f);
		/// <summary>
		/// Init replaces this with 121 by 33, the size the frame is stretched to and the area
		/// Picking tests.
		/// </summary>
		private SizeF m_fBtnSize = new SizeF(1f, 30f);
		private const int DELAY = 300;
		/// <summary>
		/// Starts as NONE, which Render passes to its default case, so only the name text is drawn
		/// until a state is set.
		/// </summary>
		private BUTTON_STATE m_nState;
		private DxTexture m_texLayoutName;
		private DxTexture[] m_texLayoutBtn;
		private DxTexture[] m_texLayoutBtnIcon;
		private DxSprite m_spLayoutBtn;
		private SolidBrush m_BrushWhite;
		private SolidBrush m_BrushBlack;
		private Font m_Font;
		/// <summary>
		/// Text tint, reassigned by Render from the current state on every frame before RenderText
		/// uses it.
		/// </summary>
		private Color m_corTex = Color.White;
		/// <summary>
		/// When true, the EVENT state takes priority over hover and selection in both state
		/// methods.
		/// </summary>
		private bool m_bEvent;
		private DxDevice m_dxDevice;
		private Guid m_nLayoutUID;
		private string m_strLayoutName = "";
		/// <summary>
		/// Name last drawn into m_texLayoutName; RenderText compares it with m_strLayoutName to
		/// decide whether to redraw.
		/// </summary>
		private string m_strLayoutRenderName = "";
		private bool m_bSelected;
		/// <summary>
		/// Start of the current blink cycle in GetTickCount milliseconds.
		/// </summary>
		private long m_TickCount;

		/// <summary>
		/// Both arrays need at least four entries, because Render indexes 0 through 3.
		/// </summary>
		public XMapLayoutBtn(DxDevice dxDevice, Guid LayoutUID, string LayoutName, DxTexture[] texLayoutBtn, DxTexture[] texLayoutBtnIcon)
		{
			this.m_dxDevice = dxDevice;
			this.m_texLayoutBtn = texLayoutBtn;
			this.m_texLayoutBtnIcon = texLayoutBtnIcon;
			this.m_strLayoutName = LayoutName;
			this.m_nLayoutUID = LayoutUID;
			this.Init();
		}

		/// <summary>
		/// The frame and icon arrays belong to the caller and are not disposed here.
		/// </summary>
		public void Dispose()
		{
			if (this.m_spLayoutBtn != null)
			{
				this.m_spLayoutBtn.Dispose();
			}
			if (this.m_BrushWhite != null)
			{
				this.m_BrushWhite.Dispose();
			}
			if (this.m_BrushBlack != null)
			{
				this.m_BrushBlack.Dispose();
			}
			if (this.m_Font != null)
			{
				this.m_Font.Dispose();
			}
			if (this.m_texLayoutName != null)
			{
				this.m_texLayoutName.Dispose();
			}
		}

		private void Init()
		{
			this.m_fBtnSize.Width = 121f;
			this.m_fBtnSize.Height = 33f;
			this.m_spLayoutBtn = new DxSprite(this.m_dxDevice.PtrOutDevice);
			this.m_BrushWhite = new SolidBrush(Color.White);
			this.m_BrushBlack = new SolidBrush(Color.Black);
			this.m_Font = new Font(CommUtil.GetDefaultFont(), 8f, FontStyle.Bold);
			// The name texture is 91 by 14 pixels, and RenderText shortens any name that measures
			// wider than 91.
			this.m_texLayoutName = new DxTexture(this.m_dxDevice.PtrOutDevice, 0x5b, 14, 1, Usage.None, Format.A8R8G8B8, Pool.Managed);
		}

		public bool Picking(int X, int Y)
		{
			// The comparisons are strict, so the edges miss: with fX 10 and width 121, X of 10 or
			// 131 misses and 11 to 130 hits.
			if ((X > this.fX) && (X < (this.fX + this.fWidth)) && (Y > this.fY) && (Y < (this.fY + this.fHeight)))
			{
				return true;
			}
			return false;
		}

		public void Render()
		{
			switch (this.m_nState)
			{
				case BUTTON_STATE.OVER:
					this.m_spLayoutBtn.Begin(SpriteFlags.SortTexture | SpriteFlags.AlphaBlend);
					// The 128 by 64 source frame is stretched to the button size, and the 16 by 16
					// icon is drawn at 16 by 13, offset 7 right and 10 down.
					this.m_spLayoutBtn.Draw2DF(this.m_texLayoutBtn[1].PtrOutTexture, new Rectangle(0, 0, 0x80, 0x40), this.m_fBtnSize, this.m_fBtnPosition, Color.FromArgb(0xff, 0xff, 0xff, 0xff).ToArgb());
					this.m_spLayoutBtn.Draw2DF(this.m_texLayoutBtnIcon[1].PtrOutTexture, new Rectangle(0, 0, 0x10, 0x10), new SizeF(16f, 13f), new PointF(this.m_fBtnPosition.X + 7f, this.m_fBtnPosition.Y + 10f), Color.FromArgb(0xff, 0xff, 0xff, 0xff).ToArgb());
					this.m_spLayoutBtn.End();
					this.m_corTex = Color.FromArgb(0xff, 100, 150, 200);
					break;

				case BUTTON_STATE.SELECT:
					this.m_spLayoutBtn.Begin(SpriteFlags.SortTexture | SpriteFlags.AlphaBlend);
					this.m_spLayoutBtn.Draw2DF(this.m_texLayoutBtn[2].PtrOutTexture, new Rectangle(0, 0, 0x80, 0x40), this.m_fBtnSize, this.m_fBtnPosition, Color.FromArgb(0xff, 0xff, 0xff, 0xff).ToArgb());
					this.m_spLayoutBtn.Draw2DF(this.m_texLayoutBtnIcon[2].PtrOutTexture, new Rectangle(0, 0, 0x10, 0x10), new SizeF(16f, 13f), new PointF(this.m_fBtnPosition.X + 7f, this.m_fBtnPosition.Y + 10f), Color.FromArgb(0xff, 0xff, 0xff, 0xff).ToArgb());
					this.m_spLayoutBtn.End();
					this.m_corTex = Color.FromArgb(0xff, 50, 150, 0xff);
					break;

				case BUTTON_STATE.NORMAL:
					this.m_spLayoutBtn.Begin(SpriteFlags.SortTexture | SpriteFlags.AlphaBlend);
					this.m_spLayoutBtn.Draw2DF(this.m_texLayoutBtn[0].PtrOutTexture, new Rectangle(0, 0, 0x80, 0x40), this.m_fBtnSize, this.m_fBtnPosition, Color.FromArgb(0xff, 0xff, 0xff, 0xff).ToArgb());
					this.m_spLayoutBtn.Draw2DF(this.m_texLayoutBtnIcon[0].PtrOutTexture, new Rectangle(0, 0, 0x10, 0x10), new SizeF(16f, 13f), new PointF(this.m_fBtnPosition.X + 7f, this.m_fBtnPosition.Y + 10f), Color.FromArgb(0xff, 0xff, 0xff, 0xff).ToArgb());
					this.m_spLayoutBtn.End();
					this.m_corTex = Color.FromArgb(0xff, 0xff, 0xff, 0xff);
					break;

				case BUTTON_STATE.EVENT:
				{
					this.m_spLayoutBtn.Begin(SpriteFlags.SortTexture | SpriteFlags.AlphaBlend);
					// The blink has a 600 ms cycle: 0 to 299 ms draws frame 3 and 300 to 599 ms
					// draws frame 0. At 600 or more nothing is drawn for that frame and the cycle
					// restarts from now. The first EVENT frame usually takes this restart path,
					// because m_TickCount starts at 0.
					long nTickCount = (long)Win32API.GetTickCount();
					if (((nTickCount - this.m_TickCount) >= 300L) && ((nTickCount - this.m_TickCount) < 600L))
					{
						this.m_spLayoutBtn.Draw2DF(this.m_texLayoutBtn[0].PtrOutTexture, new Rectangle(0, 0, 0x80, 0x40), this.m_fBtnSize, this.m_fBtnPosition, Color.FromArgb(0xff, 0xff, 0xff, 0xff).ToArgb());
						this.m_spLayoutBtn.Draw2DF(this.m_texLayoutBtnIcon[0].PtrOutTexture, new Rectangle(0, 0, 0x10, 0x10), new SizeF(16f, 13f), new PointF(this.m_fBtnPosition.X + 7f, this.m_fBtnPosition.Y + 10f), Color.FromArgb(0xff, 0xff, 0xff, 0xff).ToArgb());
					}
					else if ((nTickCount - this.m_TickCount) < 300L)
					{
						this.m_spLayoutBtn.Draw2DF(this.m_texLayoutBtn[3].PtrOutTexture, new Rectangle(0, 0, 0x80, 0x40), this.m_fBtnSize, this.m_fBtnPosition, Color.FromArgb(0xff, 0xff, 0xff, 0xff).ToArgb());
						this.m_spLayoutBtn.Draw2DF(this.m_texLayoutBtnIcon[3].PtrOutTexture, new Rectangle(0, 0, 0x10, 0x10), new SizeF(16f, 13f), new PointF(this.m_fBtnPosition.X + 7f, this.m_fBtnPosition.Y + 10f), Color.FromArgb(0xff, 0xff, 0xff, 0xff).ToArgb());
					}
					else
					{
						this.m_TickCount = nTickCount;
					}
					this.m_spLayoutBtn.End();
					this.m_corTex = Color.FromArgb(0xff, 0xff, 0xff, 0xff);
					break;
				}
				default:
					break;
			}
			// The text goes in its own sprite batch after the frame so it sits on top, and it is
			// drawn even in the NONE state.
			this.RenderText();
		}

		/// <summary>
		/// Used after a device change: the sprite and name texture are tied to the device and
		/// rebuilt, while the brushes and font are kept.
		/// </summary>
		public void Restore(DxDevice device, DxTexture[] texLayoutBtn, DxTexture[] texLayoutBtnIcon)
		{
			if (this.m_spLayoutBtn != null)
			{
				this.m_spLayoutBtn.Dispose();
			}
			if (this.m_texLayoutName != null)
			{
				this.m_texLayoutName.Dispose();
			}
			this.m_dxDevice = device;
			this.m_texLayoutBtn = texLayoutBtn;
			this.m_texLayoutBtnIcon = texLayoutBtnIcon;
			this.m_spLayoutBtn = new DxSprite(this.m_dxDevice.PtrOutDevice);
			this.m_texLayoutName = new DxTexture(this.m_dxDevice.PtrOutDevice, 0x5b, 14, 1, Usage.None, Format.A8R8G8B8, Pool.Managed);
			// Clearing this makes the next RenderText draw the name into the new texture; an empty
			// name already equals it, so nothing is drawn for that case.
			this.m_strLayoutRenderName = "";
		}

		/// <summary>
		/// Drops any hover and falls back by priority: event, then selected, then normal.
		/// </summary>
		public void Reset_BtnState()
		{
			if (this.m_bEvent)
			{
				this.m_nState = BUTTON_STATE.EVENT;
			}
			else if (this.m_bSelected)
			{
				this.m_nState = BUTTON_STATE.SELECT;
			}
			else
			{
				this.m_nState = BUTTON_STATE.NORMAL;
			}
		}

		public void Set_BtnState(MOUSE_EVENT nMouseEvent, int X, int Y)
		{
			switch (nMouseEvent)
			{
				case MOUSE_EVENT.MOVE:
					// Hover is shown only outside the event state; otherwise the same fallback as
					// Reset_BtnState applies.
					if (this.Picking(X, Y) && !this.m_bEvent)
					{
						this.m_nState = BUTTON_STATE.OVER;
						break;
					}
					if (this.m_bEvent)
					{
						this.m_nState = BUTTON_STATE.EVENT;
					}
					else if (this.m_bSelected)
					{
						this.m_nState = BUTTON_STATE.SELECT;
					}
					else
					{
						this.m_nState = BUTTON_STATE.NORMAL;
					}
					break;

				// A double-click inside selects the button, and one outside clears its selection;
				// this ignores m_bEvent. DOWN, UP and WHEEL change nothing.
				case MOUSE_EVENT.DBCLICK:
					if (this.Picking(X, Y))
					{
						this.m_nState = BUTTON_STATE.SELECT;
						this.m_bSelected = true;
					}
					else
					{
						this.m_nState = BUTTON_STATE.NORMAL;
						this.m_bSelected = false;
					}
					break;
			}
		}

		private void RenderText()
		{
			int nPitch = 0;
			IntPtr destination = IntPtr.Zero;
			if (this.m_strLayoutName != this.m_strLayoutRenderName)
			{
				this.m_strLayoutRenderName = this.m_strLayoutName;
				string strName = this.m_strLayoutRenderName;
				// An empty name keeps width 0, so it skips truncation and the division by its
				// length.
				Size sz = new Size(0, this.m_Font.Height);
				if (strName != "")
				{
					sz = CommUtil.MeasureString(strName, this.m_Font);
				}
				// Example: a 20-character name measuring 140 px gives 7 px per character, so 13
				// fit; 3 are left for the ellipsis, giving 10 characters plus "...". If 3 or fewer
				// fit, one character is kept.
				if (sz.Width > this.m_texLayoutName.nWidth)
				{
					int nCharWidth = (int)(sz.Width / ((float)strName.Length));
					int nCharCount = (int)(this.m_texLayoutName.nWidth / ((float)nCharWidth));
					if (nCharCount > 3)
					{
						nCharCount -= 3;
					}
					else
					{
						nCharCount = 1;
					}
					strName = strName.Substring(0, nCharCount) + "...";
				}
				// The locked surface is wrapped directly as a 32bpp bitmap with the returned pitch
				// as its stride. This relies on the A8R8G8B8 format.
				destination = this.m_texLayoutName.LockRectangle(0, LockFlags.Discard, out nPitch);
				if ((nPitch != 0) && (destination != IntPtr.Zero))
				{
					// GDI+ writes straight into the locked texture memory through this bitmap, so
					// the drawing must finish before the unlock.
					using (Bitmap bitmap = new Bitmap(this.m_texLayoutName.nWidth, this.m_texLayoutName.nHeight, nPitch, PixelFormat.Format32bppPArgb, destination))
					{
						using (Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
						{
							// The Discard lock gives undefined contents, so the surface is cleared
							// to fully transparent first.
							graphics.Clear(Color.FromArgb(0, 0xff, 0xff, 0xff));
							// The four offset black copies form a dark outline behind the white
							// text drawn last.
							graphics.DrawString(strName, this.m_Font, this.m_BrushBlack, 0.6f, 0.6f);
							graphics.DrawString(strName, this.m_Font, this.m_BrushBlack, 0.6f, -0.6f);
							graphics.DrawString(strName, this.m_Font, this.m_BrushBlack, -0.2f, 0.2f);
							graphics.DrawString(strName, this.m_Font, this.m_BrushBlack, -0.2f, -0.2f);
							graphics.DrawString(strName, this.m_Font, this.m_BrushWhite, 0f, 0f);
						}
					}
					// The unlock comes after the Graphics and Bitmap are disposed, because both
					// point at the locked memory.
					this.m_texLayoutName.UnlockRectangle(0);
				}
				else
				{
					// The cached name is already updated here, so a failed lock is not retried
					// until the name changes again.
					LogManager.OutputDebugString(1, this, "[EXCEPTION] VideoRender : Render2DText() m_TxtRecDate.Lock Fail!!!");
					return;
				}
			}
			// x leaves a 30 px margin for the icon; y centres the 14 px texture in the 33 px
			// button, giving (33 - 14) / 2 = 9 by integer division.
			int x = ((int)this.m_fBtnPosition.X) + 30;
			int y = ((int)this.m_fBtnPosition.Y) + (((int)this.m_fBtnSize.Height) - this.m_texLayoutName.nHeight) / 2;
			this.m_spLayoutBtn.Begin(SpriteFlags.AlphaBlend);
			this.m_spLayoutBtn.Draw2D(this.m_texLayoutName.PtrOutTexture, new Rectangle(0, 0, this.m_texLayoutName.nWidth, this.m_texLayoutName.nHeight), new Size(this.m_texLayoutName.nWidth, this.m_texLayoutName.nHeight), new Point(x, y), this.m_corTex.ToArgb());
			this.m_spLayoutBtn.End();
		}

		/// <summary>
		/// Size is read-only from outside; only the position can be moved, through fX and fY.
		/// </summary>
		public float fHeight
		{
			get
			{
				return this.m_fBtnSize.Height;
			}
		}

		public float fWidth
		{
			get
			{
				return this.m_fBtnSize.Width;
			}
		}

		public float fX
		{
			get
			{
				return this.m_fBtnPosition.X;
			}
			set
			{
				this.m_fBtnPosition.X = value;
			}
		}

		public float fY
		{
			get
			{
				return this.m_fBtnPosition.Y;
			}
			set
			{
				this.m_fBtnPosition.Y = value;
			}
		}

		public string LayoutName
		{
			get
			{
				return this.m_strLayoutName;
			}
			set
			{
				this.m_strLayoutName = value;
			}
		}

		public Guid nUID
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

		/// <summary>
		/// This setter bypasses the flag logic, so a later Reset_BtnState or mouse move overrides
		/// it.
		/// </summary>
		public BUTTON_STATE nState
		{
			get
			{
				return this.m_nState;
			}
			set
			{
				this.m_nState = value;
			}
		}

		public bool bSelected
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

		public bool bEvent
		{
			get
			{
				return this.m_bEvent;
			}
			set
			{
				this.m_bEvent = value;
			}
		}

		/// <summary>
		/// Render draws nothing for NONE; NORMAL, OVER, SELECT and EVENT map to frame indices 0, 1,
		/// 2, and 3 or 0.
		/// </summary>
		public enum BUTTON_STATE
		{
			NONE,
			NORMAL,
			OVER,
			SELECT,
			EVENT
		}

		public enum MOUSE_EVENT
		{
			NONE,
			DOWN,
			UP,
			MOVE,
			WHEEL,
			DBCLICK
		}
	}
}
