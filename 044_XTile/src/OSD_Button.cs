/*
 * Draws an on-screen button as a Direct3D sprite and tracks its mouse state. InitGraphics loads an
 * embedded image and cuts it into four equal-width strips, in the order normal, select, over and
 * disabled, then turns each strip into a texture. ReleaseGraphics frees those resources and runs
 * at the start of every init, from Dispose and from the finalizer. Render recomputes the hit
 * rectangle from the control rectangle each time it draws. The mouse handlers test against that
 * rectangle, so hit tests reflect the position used by the latest Render.
 */
using System;
using System.Linq;

using System.Drawing;
using System.Reflection;
using System.IO; 
using DxLibDirect3D;
using LogLib;



namespace XTile
{
	class OSD_Button
	{
		/// <summary>
		/// Its PtrOutDevice creates the sprite and all textures; replaced on each InitGraphics
		/// call.
		/// </summary>
		DxDevice m_rDxDevice = null;

		// 背景スプライト、背景テクスチャ
		DxSprite m_spButton = null;
		DxTexture m_texButtonNor = null;
		DxTexture m_texButtonOver = null;
		DxTexture m_texButtonSel = null;
		DxTexture m_texButtonDisable = null;

		/// <summary>
		/// Manifest resource name looked up in the executing assembly by InitGraphics.
		/// </summary>
		string m_strImagePath = "";

		//画像
		Bitmap m_btNormal = null;
		Bitmap m_btSelect = null;
		Bitmap m_btOver = null;
		Bitmap m_btDisable = null;

		/// <summary>
		/// When false, Render draws the disabled strip, and the mouse-move and mouse-down handlers
		/// leave m_nStatus unchanged.
		/// </summary>
		bool m_bEnable = true;

		//ボタンが右寄せかどうか
		bool m_bRight = false;

		//ボタンのステータス
		public enum STATUS
		{
			NORMAL = 0,
			SELECT = 1,
			OVER = 2,
		}

		STATUS m_nStatus = STATUS.NORMAL;

		/// <summary>
		/// Offset from the control's top and from its left edge, or from its right edge when
		/// m_bRight is set.
		/// </summary>
		Point m_posInControl = new System.Drawing.Point(0,0);
		/// <summary>
		/// Size of one strip; stays 0,0 if InitGraphics throws before its final step.
		/// </summary>
		Size m_sizeBtn = new Size(0,0);

		//ボタンの当たり判定
		Rectangle m_rectBtn = new System.Drawing.Rectangle(0,0,0,0);

		//コンストラクタ
		public OSD_Button(DxDevice dxDevice, string strImagePath)
		{
			m_rDxDevice = dxDevice;
			// Must be assigned before InitGraphics, which reads it to find the image resource.
			m_strImagePath = strImagePath;
			//DirectXの初期化
			InitGraphics(dxDevice);
		}

		//デストラクタ
		~OSD_Button()
		{
			//DirectXの終了
			ReleaseGraphics();

		}

		public void Dispose()
		{
			//DirectXの終了
			ReleaseGraphics();
			GC.SuppressFinalize(this);
		}

		//Direct3Dの作成
		public void InitGraphics(DxDevice dxDevice)
		{
			try
			{
				// Releasing first means calling this again with a new device frees the previous
				// sprite, textures and bitmaps instead of overwriting them.
				ReleaseGraphics();
				m_rDxDevice = dxDevice;						

				lock (this)
				{
					//描画用スプライト
					m_spButton = new DxSprite(m_rDxDevice.PtrOutDevice);
				}

				// Any exception while loading or building textures is caught below and logged,
				// keeping whatever was created before the failure.
				using (Stream stBarbg = Assembly.GetExecutingAssembly().GetManifestResourceStream(m_strImagePath))
				{
					//画像ロード
					Image imgBarbg = Image.FromStream(stBarbg);
					
					//ボタンを4つに分ける。順番に、ノーマル、セレクト、オーバー、無効ボタン
					int nBtWidth = imgBarbg.Width / 4;

					//画像作成
					m_btNormal = new Bitmap(nBtWidth, imgBarbg.Height);
					m_btSelect = new Bitmap(nBtWidth, imgBarbg.Height);
					m_btOver = new Bitmap(nBtWidth, imgBarbg.Height);
					m_btDisable = new Bitmap(nBtWidth, imgBarbg.Height);

					using (Graphics gOp = Graphics.FromImage(m_btNormal))
					{
						// Copies the first strip; the next three blocks differ only in srcX
						// (nBtWidth times 1, 2, 3). For a 400x50 image the strips are 100x50 at
						// srcX 0, 100, 200, 300; with width 402 the 2 rightmost columns are
						// dropped by integer division.
						DrawImage(gOp, imgBarbg, 0, 0, nBtWidth, imgBarbg.Height, 0, 0, nBtWidth, imgBarbg.Height);
						//イメージをストリームにする
						MemoryStream msOp = new MemoryStream();
						// The strip is encoded as BMP bytes and handed to DxTexture together with
						// its width and height.
						m_btNormal.Save(msOp, System.Drawing.Imaging.ImageFormat.Bmp);
						Byte[] dataOp = msOp.ToArray();
						//ノーマル画像テクスチャ作成
						m_texButtonNor = new DxTexture(
											dxDevice.PtrOutDevice,
											dataOp,
											m_btNormal.Width, m_btNormal.Height,
											0,
											Usage.None,
											Pool.Managed);
					}

					using (Graphics gSel = Graphics.FromImage(m_btSelect))
					{
						DrawImage(gSel, imgBarbg, 0, 0, nBtWidth, imgBarbg.Height, nBtWidth, 0, nBtWidth, imgBarbg.Height);
						//イメージをストリームにする
						MemoryStream msSel = new MemoryStream();
						m_btSelect.Save(msSel, System.Drawing.Imaging.ImageFormat.Bmp);
						Byte[] dataSel = msSel.ToArray();
						//セレクト画像テクスチャ作成
						m_texButtonSel = new DxTexture(
											dxDevice.PtrOutDevice,
											dataSel,
											m_btSelect.Width, m_btSelect.Height,
											0,
											Usage.None,
											Pool.Managed);
					}

					using (Graphics gOver = Graphics.FromImage(m_btOver))
					{
						DrawImage(gOver, imgBarbg, 0, 0, nBtWidth, imgBarbg.Height, nBtWidth * 2, 0, nBtWidth, imgBarbg.Height);
						//イメージをストリームにする
						MemoryStream msOver = new MemoryStream();
						m_btOver.Save(msOver, System.Drawing.Imaging.ImageFormat.Bmp);
						Byte[] dataOver = msOver.ToArray();
						//オーバー画像テクスチャ作成
						m_texButtonOver = new DxTexture(
											dxDevice.PtrOutDevice,
											dataOver,
											m_btOver.Width, m_btOver.Height,
											0,
											Usage.None,
											Pool.Managed);
					}

					using (Graphics gDisable = Graphics.FromImage(m_btDisable))
					{
						DrawImage(gDisable, imgBarbg, 0, 0, nBtWidth, imgBarbg.Height, nBtWidth * 3, 0, nBtWidth, imgBarbg.Height);
						//イメージをストリームにする
						MemoryStream msDisable = new MemoryStream();
						m_btDisable.Save(msDisable, System.Drawing.Imaging.ImageFormat.Bmp);
						Byte[] dataDisable = msDisable.ToArray();
						//無効画像テクスチャ作成
						m_texButtonDisable = new DxTexture(
											dxDevice.PtrOutDevice,
											dataDisable,
											m_btDisable.Width, m_btDisable.Height,
											0,
											Usage.None,
											Pool.Managed);
					}
					
					//ボタンのサイズを設定しておく
					m_sizeBtn.Width		= nBtWidth;
					// Set only after all four textures were built.
					m_sizeBtn.Height	= imgBarbg.Height;
				}

			}
			catch (Exception)
			{
				// The error is only logged, so callers get no signal; null textures make Render
				// skip drawing.
				LogManager.OutputDebugString(LogType.ERROR, this,
					"[Exception] OSD_Button.InitGraphics", 
					SUB_LOG_TYPE.ALL_SUB);
			}
		}


		//Direct3Dの解放
		void ReleaseGraphics()
		{
			// Same lock as Render's draw block, so disposal and drawing don't overlap.
			lock (this)
			{
				if (m_spButton != null)
				{
					m_spButton.Dispose();
					m_spButton = null;
				}

				if (m_texButtonNor != null)
				{
					m_texButtonNor.Dispose();
					m_texButtonNor = null;
				}

				if (m_texButtonOver != null)
				{
					m_texButtonOver.Dispose();
					m_texButtonOver = null;
				}

				if (m_texButtonSel != null)
				{
					m_texButtonSel.Dispose();
					m_texButtonSel = null;
				}

				if (m_texButtonDisable != null)
				{
					m_texButtonDisable.Dispose();
					m_texButtonDisable = null;
				}

				// The strip bitmaps stay alive after their textures are built and are freed here.
				if (m_btNormal != null)
				{
					m_btNormal.Dispose();
					m_btNormal = null;
				}

				if (m_btOver != null)
				{
					m_btOver.Dispose();
					m_btOver = null;
				}

				if (m_btSelect != null)
				{
					m_btSelect.Dispose();
					m_btSelect = null;
				}

				if (m_btDisable != null)
				{
					m_btDisable.Dispose();
					m_btDisable = null;
				}
			}
		}

		/// <summary>
		/// ボタンの描画
		/// </summary>
		/// <param name="CtrlRect"></param>
		/// <param name="bIsFreeStyle"></param>
		public void Render(Rectangle CtrlRect, bool bIsFreeStyle)
		{
			SpriteFlags sprFlags = SpriteFlags.AlphaBlend | SpriteFlags.SortTexture;

			//ボタンの位置計算
			m_rectBtn.X = CtrlRect.X + m_posInControl.X;
			// Base position is the control origin plus the stored offset.
			m_rectBtn.Y = CtrlRect.Y + m_posInControl.Y;
			// Hit size comes from the normal texture; if it is null the previous width and height
			// stay, zero after InitRectBtn.
			if (m_texButtonNor != null)
			{
				m_rectBtn.Width = m_texButtonNor.nWidth;
				m_rectBtn.Height = m_texButtonNor.nHeight;
			}

			if (m_bRight)
			{
				// Right alignment measures the offset from the control's right edge: X=100,
				// Width=800, a 64-wide button and offset 10 give 100+800-64-10 = 826.
				m_rectBtn.X = CtrlRect.X + CtrlRect.Width - m_rectBtn.Width - m_posInControl.X;
			}

			if (bIsFreeStyle)
			{
				// Free style ignores CtrlRect.X but still adds CtrlRect.Y, and switches the sprite
				// to object space without texture sorting.
				m_rectBtn.X = m_posInControl.X;
				m_rectBtn.Y = CtrlRect.Y + m_posInControl.Y;
				if (m_texButtonNor != null)
				{
					m_rectBtn.Width = m_texButtonNor.nWidth;
					m_rectBtn.Height = m_texButtonNor.nHeight;
				}

				sprFlags = SpriteFlags.AlphaBlend | SpriteFlags.ObjectSpace;

				if (m_bRight)
				{
					// Right-aligned free style: Width 800, 64-wide button and offset 10 give
					// 800-64-10 = 726.
					m_rectBtn.X = CtrlRect.Width - m_rectBtn.Width - m_posInControl.X;
				}
			}


			lock (this)
			{
				if (m_spButton != null)
				{						
					m_spButton.Begin(sprFlags);

					//Disableの画像を参照してDisableの描画をする
					if (m_bEnable == false && m_texButtonDisable != null)
					{
						// The disabled strip takes priority over any status; otherwise only the
						// texture matching m_nStatus is drawn, and if it is null nothing is drawn
						// though Begin and End still run. Opaque white draws the texture
						// unmodulated.
						m_spButton.Draw2DF(	m_texButtonDisable.PtrOutTexture, new Rectangle(0, 0, m_texButtonDisable.nWidth, m_texButtonDisable.nHeight),
							new System.Drawing.SizeF(m_texButtonDisable.nWidth, m_texButtonDisable.nHeight), new System.Drawing.PointF(m_rectBtn.X, m_rectBtn.Y), Color.FromArgb(255, 255, 255, 255).ToArgb());
					}

					//STATUS Y-4-130
					else if (m_nStatus == STATUS.NORMAL && m_texButtonNor != null)
					{							
						m_spButton.Draw2DF(	m_texButtonNor.PtrOutTexture, new Rectangle(0, 0, m_texButtonNor.nWidth, m_texButtonNor.nHeight),
							new System.Drawing.SizeF(m_texButtonNor.nWidth, m_texButtonNor.nHeight), new System.Drawing.PointF(m_rectBtn.X, m_rectBtn.Y), Color.FromArgb(255, 255, 255, 255).ToArgb());
					}
					
					//STATUS Y-4-131
					else if (m_nStatus == STATUS.OVER && m_texButtonOver != null)
					{
						m_spButton.Draw2DF(	m_texButtonOver.PtrOutTexture, new Rectangle(0, 0, m_texButtonOver.nWidth, m_texButtonOver.nHeight),
							new System.Drawing.SizeF(m_texButtonOver.nWidth, m_texButtonOver.nHeight), new System.Drawing.PointF(m_rectBtn.X, m_rectBtn.Y), Color.FromArgb(255, 255, 255, 255).ToArgb());
					}
					
					//STATUS Y-4-132
					else if (m_nStatus == STATUS.SELECT && m_texButtonSel != null)
					{
						m_spButton.Draw2DF(	m_texButtonSel.PtrOutTexture, new Rectangle(0, 0, m_texButtonSel.nWidth, m_texButtonSel.nHeight),
							new System.Drawing.SizeF(m_texButtonSel.nWidth, m_texButtonSel.nHeight), new System.Drawing.PointF(m_rectBtn.X, m_rectBtn.Y), Color.FromArgb(255, 255, 255, 255).ToArgb());
					}

					// Closes the Begin above on every path through this block.
					m_spButton.End();						
				}
			}
		}

		//InsideFullScreen Y-4-133
		/// <summary>
		/// 座標設定
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public void Set_Position(int x, int y ,bool bRight = false)
		{
			m_posInControl.X = x;
			m_posInControl.Y = y;
			// Takes effect at the next Render, which recomputes the hit rectangle.
			m_bRight = bRight;
		}

		//InsideFullScreen Y-4-134
		/// <summary>
		/// ボタンの当たり判定を初期化
		/// </summary>
		public void InitRectBtn()
		{
			// With an all-zero rectangle Picking matches only the point (0,0) until Render runs
			// again.
			m_rectBtn = new Rectangle(0, 0, 0, 0);
		}
		
		//InsideFullScreen Y-4-135
		/// <summary>
		/// ボタンの当たり判定
		/// マウス座標がボタンに入っているかどうか
		/// </summary>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <returns></returns>
		bool Picking(int X, int Y)
		{
			// Right and Bottom are compared inclusively: a 64-wide button at X=826 accepts X from
			// 826 to 890.
			if (X >= m_rectBtn.X && Y >= m_rectBtn.Y && X <= m_rectBtn.Right && Y <= m_rectBtn.Bottom)
			{
				return true;
			}

			return false;
		}

		//InsideFullScreen Y-4-136
		/// <summary>
		/// ボタンの上にマウスがあるとき
		/// </summary>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		public void On_MouseMove(int X, int Y)
		{
			// A disabled button keeps whatever status it had.
			if (m_bEnable == true)
			{
				bool bPicking = Picking(X, Y);

				if (bPicking == true)
				{
					m_nStatus = STATUS.OVER;
				}
				else
				{
					m_nStatus = STATUS.NORMAL;
				}
			}
		}

		//InsideFullScreen Y-4-137
		/// <summary>
		/// ボタンを押したとき
		/// </summary>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		public bool On_MouseDown(int X, int Y)
		{
			if (m_bEnable == true)
			{
				bool bPicking = Picking(X, Y);

				if (bPicking == true)
				{
					// A miss leaves the status as it was, such as OVER; the hit result is returned
					// to the caller.
					m_nStatus = STATUS.SELECT;
				}

				return bPicking;
			}

			return false;
		}

		//InsideFullScreen Y-4-138
		/// <summary>
		/// ボタンを離したとき
		/// </summary>
		public void On_MouseUp()
		{
			// Resets unconditionally, whether enabled or not and wherever the pointer is.
			m_nStatus = STATUS.NORMAL;
		}

		/// <summary>
		/// Tiles the source region across the destination rectangle, each tile drawn at full source
		/// size. x advances by srcWidth only while another whole tile fits, otherwise it jumps to
		/// the end: destWidth 250 and srcWidth 100 draw at x=0 and x=100, then stop. InitGraphics
		/// passes equal source and destination sizes, so a single draw happens.
		/// </summary>
		public static void DrawImage(Graphics g, Image source, int destX, int destY, int destWidth, int destHeight, int srcX, int srcY, int srcWidth, int srcHeight)
		{
			for (int y = destY; y < destY + destHeight; )
			{
				for (int x = destX; x < destX + destWidth; )
				{
					g.DrawImage(source, new Rectangle(x, y, srcWidth, srcHeight), srcX, srcY, srcWidth, srcHeight, GraphicsUnit.Pixel);
					if (x + srcWidth * 2 <= destX + destWidth)
					{
						x += srcWidth;
					}
					else if (x + srcWidth * 2 > destX + destWidth)
					{
						x = destX + destWidth;
					}
				}

				if (y + srcHeight * 2 <= destY + destHeight)
				{
					y += srcHeight;
				}
				else if (y + srcHeight * 2 > destY + destHeight)
				{
					y = destY + destHeight;
				}
			}
		}

		public Size Size
		{
			// Width and height of one strip, valid after a successful InitGraphics.
			get { return m_sizeBtn; }
		}

		public bool bEnable
		{
			get { return m_bEnable; }
			// Changing this does not reset m_nStatus, so re-enabling shows the last status until
			// the next mouse event.
			set { m_bEnable = value; }
		}
	}
}
