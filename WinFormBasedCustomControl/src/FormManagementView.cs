using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonLib;

namespace WinFormBasedCustomControl
{
	/// <summary>A window on the wall view; its Tag is the TARGETSOURCEINFO it shows.</summary>
	public class CustomForm : Form
	{
		public CustomForm() { TopLevel = false; FormBorderStyle = FormBorderStyle.SizableToolWindow; ShowInTaskbar = false; }
	}

	/// <summary>The container drawn inside a CustomForm; its Tag is the TARGETSOURCEINFO it shows.</summary>
	public class UC_BaseContainer : UserControl
	{
	}

	/// <summary>
	/// The IP-wall sheet: a panel of ROW x COLUMN monitors scaled from the wall's original resolution,
	/// on which each source is a child window that can be moved, resized, minimised, maximised and closed.
	/// </summary>
	public class FormManagementView : UserControl
	{
		public delegate void WindowItemDragDrop(object sender, DragEventArgs e);
		public delegate void WindowItemMinimizeButtonClick(object sender, EventArgs e);
		public delegate void WindowItemMaximizeButtonClick(object sender, EventArgs e);
		public delegate void WindowItemCloseButtonClick(object sender, EventArgs e);
		public delegate void WindowItemMove(object sender, EventArgs e);
		public delegate void WindowItemRestore(object sender, EventArgs e);
		public delegate void WindowItemResize(object sender, EventArgs e);
		public delegate void WindowItemMouseUp(object sender, EventArgs e);
		public delegate void WindowItemOnWndDragDrop(object sender, DragEventArgs e);
		public delegate void WindowItemDoubleClick(object sender, EventArgs e);
		public delegate void WindowItemClick(object sender, MouseEventArgs e);

		public event WindowItemDragDrop OnWindowItemDragDrop;
		public event WindowItemMinimizeButtonClick OnWindowItemMinimizeButtonClick;
		public event WindowItemMaximizeButtonClick OnWindowItemMaximizeButtonClick;
		public event WindowItemCloseButtonClick OnWindowItemCloseButtonClick;
		public event WindowItemMove OnWindowItemMove;
		public event WindowItemRestore OnWindowItemRestore;
		public event WindowItemResize OnWindowItemResize;
		public event WindowItemMouseUp OnWindowItemMouseUp;
		public event WindowItemOnWndDragDrop OnWindowItemOnWndDragDrop;
		public event WindowItemDoubleClick OnWindowItemDoubleClick;
		public event WindowItemClick OnWindowItemClick;

		private readonly Dictionary<ulong, CustomForm> m_dicWindow = new Dictionary<ulong, CustomForm>();
		private uint m_nRow = 1, m_nColumn = 1;
		private Size m_OriginalResolution = new Size(1920, 1080);
		private bool m_bReadOnly, m_bSticky;

		public FormManagementView() { AllowDrop = true; BackColor = Color.Black; }

		/// <summary>The drawing size of the whole wall on this control.</summary>
		public Size ViewSize { get { return ClientSize.Width > 0 && ClientSize.Height > 0 ? ClientSize : m_OriginalResolution; } }

		public void SetROWxCOLUMN(uint row, uint column) { m_nRow = Math.Max(1, row); m_nColumn = Math.Max(1, column); Invalidate(); }
		public void SetOriginalResolution(int width, int height) { m_OriginalResolution = new Size(width, height); }
		public void SetReadOnly(bool bReadOnly) { m_bReadOnly = bReadOnly; foreach (var f in m_dicWindow.Values) f.Enabled = !bReadOnly; }
		public void SetStickyWindow(bool bSticky) { m_bSticky = bSticky; }

		private Rectangle ToView(WINUNIT w)
		{
			double sx = (double)ViewSize.Width / m_OriginalResolution.Width, sy = (double)ViewSize.Height / m_OriginalResolution.Height;
			return new Rectangle((int)(w.nX * sx), (int)(w.nY * sy), (int)(w.nWidth * sx), (int)(w.nHeight * sy));
		}

		public void AddWindow(TARGETSOURCEINFO info)
		{
			var form = new CustomForm { Tag = info, Text = info.WinUnit.strWindowTitle, Enabled = !m_bReadOnly };
			var container = new UC_BaseContainer { Dock = DockStyle.Fill, Tag = info };
			form.Controls.Add(container);
			form.Bounds = ToView(info.WinUnit);
			form.Move += (s, e) => { SnapToCell(form); OnWindowItemMove?.Invoke(s, e); };
			form.Resize += (s, e) =>
			{
				if (form.WindowState == FormWindowState.Minimized) OnWindowItemMinimizeButtonClick?.Invoke(s, e);
				else if (form.WindowState == FormWindowState.Maximized) OnWindowItemMaximizeButtonClick?.Invoke(s, e);
				else OnWindowItemResize?.Invoke(s, e);
			};
			form.FormClosed += (s, e) => { m_dicWindow.Remove(info.WinUnit.nhandle); OnWindowItemCloseButtonClick?.Invoke(s, e); };
			form.DoubleClick += (s, e) => OnWindowItemDoubleClick?.Invoke(s, e);
			container.MouseClick += (s, e) => OnWindowItemClick?.Invoke(s, e);
			container.MouseUp += (s, e) => OnWindowItemMouseUp?.Invoke(s, e);
			container.AllowDrop = true;
			container.DragDrop += (s, e) => OnWindowItemOnWndDragDrop?.Invoke(s, e);
			form.DragDrop += (s, e) => OnWindowItemDragDrop?.Invoke(s, e);
			Controls.Add(form);
			info.WinUnit.nhandle = (ulong)form.Handle.ToInt64();
			m_dicWindow[info.WinUnit.nhandle] = form;
			form.Show();
		}

		private void SnapToCell(Form form)
		{
			if (!m_bSticky) return;
			int cw = ViewSize.Width / (int)m_nColumn, ch = ViewSize.Height / (int)m_nRow;
			if (cw <= 0 || ch <= 0) return;
			form.Location = new Point((int)Math.Round((double)form.Left / cw) * cw, (int)Math.Round((double)form.Top / ch) * ch);
		}

		private bool TryGet(TARGETSOURCEINFO info, out CustomForm form) { return m_dicWindow.TryGetValue(info.WinUnit.nhandle, out form); }

		public void UpdateWindow(ulong handle, TARGETSOURCEINFO info)
		{
			CustomForm form;
			if (m_dicWindow.TryGetValue(handle, out form)) { form.Tag = info; form.Text = info.WinUnit.strWindowTitle; form.Bounds = ToView(info.WinUnit); }
		}
		public void SetWindowTop(WINUNIT winUnit) { CustomForm f; if (m_dicWindow.TryGetValue(winUnit.nhandle, out f)) f.BringToFront(); }
		public void RestoreWindow(TARGETSOURCEINFO info) { CustomForm f; if (TryGet(info, out f)) f.WindowState = FormWindowState.Normal; }
		public void SetWindowMinimize(TARGETSOURCEINFO info) { CustomForm f; if (TryGet(info, out f)) f.WindowState = FormWindowState.Minimized; }
		public void SetWindowMaximize(TARGETSOURCEINFO info) { CustomForm f; if (TryGet(info, out f)) f.WindowState = FormWindowState.Maximized; }
		public void SetWindowClose(TARGETSOURCEINFO info) { CustomForm f; if (TryGet(info, out f)) f.Close(); }
		public void SetWindowsAllClose() { foreach (var f in new List<CustomForm>(m_dicWindow.Values)) f.Close(); m_dicWindow.Clear(); }

		/// <summary>Lays the windows out one per monitor cell, row by row.</summary>
		public void ArrangeWindowsTile()
		{
			int cw = ViewSize.Width / (int)m_nColumn, ch = ViewSize.Height / (int)m_nRow, i = 0;
			foreach (var f in m_dicWindow.Values)
			{
				f.WindowState = FormWindowState.Normal;
				f.Bounds = new Rectangle((int)(i % m_nColumn) * cw, (int)((i / m_nColumn) % m_nRow) * ch, cw, ch);
				i++;
			}
		}

		/// <summary>Snaps each window to the monitor guidelines it lies nearest.</summary>
		public void ArrangeWindowsGuideline()
		{
			bool sticky = m_bSticky; m_bSticky = true;
			foreach (var f in m_dicWindow.Values) SnapToCell(f);
			m_bSticky = sticky;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (var pen = new Pen(Color.Gray))
			{
				for (int c = 1; c < m_nColumn; c++) e.Graphics.DrawLine(pen, c * ViewSize.Width / (int)m_nColumn, 0, c * ViewSize.Width / (int)m_nColumn, ViewSize.Height);
				for (int r = 1; r < m_nRow; r++) e.Graphics.DrawLine(pen, 0, r * ViewSize.Height / (int)m_nRow, ViewSize.Width, r * ViewSize.Height / (int)m_nRow);
			}
		}
	}
}
