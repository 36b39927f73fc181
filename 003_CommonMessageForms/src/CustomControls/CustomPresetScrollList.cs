/*
 * Shows a list of presets under a fixed header, inside a panel with a custom vertical scroll bar;
 * scrolling moves the list control up inside the panel rather than scrolling its contents. Add,
 * Delete, Update and Clear resize the list to one ItemHeight per item, and size and scroll events
 * re-run ScrollGroupPaneBar to show or hide the bar and offset the list. Naming goes through an
 * embedded text box: a MakeNameTextBox call shows it over a row and subscribes to its lost-edit
 * event. That handler writes the text back, raises OnAddPreset and re-sorts by UID; PresetItem
 * holds the edited item between those two steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CommonLib;

using CommonCustomControlLib;
using CommonMessageForms.Properties;

namespace CustomControls
{
	public class CustomPresetScrollList : UserControl
	{

        /// <summary>
        /// Height of the header panel; the list sits this far down in pnlMain, and the visible list
        /// area is pnlMain.Height minus this value.
        /// </summary>
        private const int HeaderHeight = 29;

		/// <summary>
		/// Raised when a name edit ends, for both add and modify; the sender is a new
		/// PtzCtrl.ListItem carrying the UID and the name, not this control.
		/// </summary>
		public event EventHandler OnAddPreset;

		/// <summary>
		/// Item whose name is being edited; set by the MakeNameTextBox methods and cleared in
		/// PresetTextBox_OnLostEdit.
		/// </summary>
		private CustomListItem PresetItem;

		private IContainer components;

        private CommonMessageForms.CustomTextBoxEx PresetTextBox;

		public CustomVScrollBar vScrollBar;

		public System.Windows.Forms.Panel pnlMain;

		public CustomPresetList ListControl;

        private System.Windows.Forms.Panel presetHeader;

        private System.Windows.Forms.Label lb_PresetName;

        private System.Windows.Forms.Label lb_PresetIndex;

        /// <summary>
        /// Gets or sets the selected index.
        /// </summary>
        /// <value>The selected index.</value>
        public int SelectedIndex
        {
            set
            {
                ListControl.SelectedIndex = value;
            }
        }

        public int SelectedItemIdx
        {
            set
            {
                ListControl.SelectedItemIdx = value;
            }
        }

        public CustomPresetScrollList()
        {
            InitializeComponent();

            this.Paint += new PaintEventHandler(CustomPresetScrollList_Paint);

            // Clicking the panel, header or list gives focus to this control.
            pnlMain.MouseDown += new MouseEventHandler(CustomPresetScrollList_MouseDown);
            presetHeader.MouseDown += new MouseEventHandler(CustomPresetScrollList_MouseDown);
            ListControl.MouseDown += new MouseEventHandler(CustomPresetScrollList_MouseDown);

            // Only wheel events over the list are forwarded to the scroll bar.
            ListControl.MouseWheel += new MouseEventHandler(CustomPresetScrollList_MouseWheel);

            Init_Location();
        }

        /// <summary>
        /// Sizes and places the localized header captions. The index caption is centred in a
        /// 57-pixel column starting at x = 7, e.g. text width 21 gives x = 7 + 18 = 25. Both
        /// captions are centred vertically in the header, e.g. height 29 and text height 15 give y
        /// = 7.
        /// </summary>
        private void Init_Location()
        {
            Graphics gr = this.CreateGraphics();
            lb_PresetIndex.Font = new Font(CommonLib.CommUtil.GetDefaultFont(), 9, FontStyle.Bold);
            lb_PresetName.Font = new Font(CommonLib.CommUtil.GetDefaultFont(), 9, FontStyle.Bold);

            lb_PresetIndex.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_NO");
            SizeF textSizeForIdx = gr.MeasureString(lb_PresetIndex.Text, lb_PresetIndex.Font);
            lb_PresetIndex.Size = new Size((int)textSizeForIdx.Width + 10, 50);
            lb_PresetIndex.Location = new Point(7 + (57 - (int)textSizeForIdx.Width) / 2, (presetHeader.Height - (int)textSizeForIdx.Height) / 2);

            lb_PresetName.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_NAME");
            SizeF textSizeForName = gr.MeasureString(lb_PresetName.Text, lb_PresetName.Font);
            lb_PresetName.Size = new Size((int)textSizeForName.Width + 10, 50);
            lb_PresetName.Location = new Point(lb_PresetIndex.Bounds.Right + 35, (presetHeader.Height - (int)textSizeForName.Height)
                / 2);

            gr.Dispose();
        }

        private void CustomPresetScrollList_MouseWheel(object sender, MouseEventArgs e)
        {
            MouseEventArgs me;
            // Doubles the wheel step, e.g. one notch of 120 becomes 240, and passes no position.
            me = new MouseEventArgs(MouseButtons.Middle, 0, 0, 0, e.Delta * 2);

            vScrollBar.CustomVScrollBar_MouseWheel(sender, me);
        }

        private void CustomPresetScrollList_MouseDown(object sender, MouseEventArgs e)
        {
            this.Focus();
        }

        private void CustomPresetScrollList_Paint(object sender, PaintEventArgs e)
        {
            // Draws a 1-pixel grey border in the margin that CtrlGroupPaneBarEx_SizeChanged leaves
            // around pnlMain.
            Graphics gr = this.CreateGraphics();
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(0x8F, 0x8F, 0x8F)))
            {
                using (Pen outpen = new Pen(brush))
                {
                    gr.DrawRectangle(outpen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                }
            }
            gr.Dispose();
        }

        /// <summary>
        /// When the list is taller than the visible area, the bar is placed at the right under the
        /// header with range 0 to list height - 1 and LargeChange equal to the visible height. The
        /// list top is then placed at HeaderHeight minus the bar value, e.g. value 50 puts it at
        /// -21.
        /// </summary>
        private void ScrollGroupPaneBar()
        {
            Rectangle rectListCtrlBound = ListControl.Bounds;
            if (rectListCtrlBound.Height > pnlMain.Height - HeaderHeight + 1)
            {
                vScrollBar.Size = new Size(vScrollBar.ScrollWidth, pnlMain.Height - HeaderHeight);
                vScrollBar.Location = new Point(pnlMain.Width - vScrollBar.ScrollWidth, HeaderHeight);

                rectListCtrlBound = ListControl.Bounds;
                if (rectListCtrlBound.Height > pnlMain.Height - HeaderHeight + 1)
                {
                    vScrollBar.SmallChange = 3;
                    vScrollBar.LargeChange = pnlMain.Height - HeaderHeight;
                    vScrollBar.Minimum = 0;
                    vScrollBar.Maximum = ListControl.Bounds.Height - 1;
                    vScrollBar.Visible = true;
                    vScrollBar.ScrollVisible = true;
                    ListControl.SetBounds(0, -vScrollBar.Value + HeaderHeight, ListControl.Bounds.Width, ListControl.Bounds.Height);
                }
            }
            else
            {
                // The list fits, so the bar is hidden with value 0 and the list is pinned just
                // under the header.
                vScrollBar.Value = 0;
                vScrollBar.Minimum = 0;
                vScrollBar.Maximum = 0;
                vScrollBar.Visible = false;
                vScrollBar.ScrollVisible = false;
                ListControl.SetBounds(0, HeaderHeight, ListControl.Bounds.Width, ListControl.Bounds.Height);
            }
        }

        private void CtrlGroupPaneBarEx_SizeChanged(object sender, EventArgs e)
        {
            // The 1-pixel inset on every side leaves room for the border drawn in the Paint
            // handler.
            pnlMain.SetBounds(1, 1, this.Width - 2, this.Height - 2);
        }

        private void ListControl_SizeChanged(object sender, EventArgs e)
        {
            ScrollGroupPaneBar();
        }

        private void pnlMain_SizeChanged(object sender, EventArgs e)
        {
            ScrollGroupPaneBar();
            // Matching the list width to the panel raises ListControl.SizeChanged, which runs the
            // layout again.
            ListControl.Size = new Size(pnlMain.Width, ListControl.Size.Height);
        }

        private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            ScrollGroupPaneBar();
        }

        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            ScrollGroupPaneBar();
        }

        private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            ScrollGroupPaneBar();
        }

        private void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            ScrollGroupPaneBar();
        }

        public void AdjustScrollGroupPaneBar()
        {
            ScrollGroupPaneBar();
        }

		/// <summary>
		/// Appends the item, then recomputes the list height and scroll position.
		/// </summary>
		public void Add(CustomListItem LayoutItem)
		{
			this.ListControl.Items.Add(LayoutItem);
			ChangeListSize();
		}

		public void Clear()
		{
			this.ListControl.Items.Clear();
			ChangeListSize();
		}

		/// <summary>
		/// The new item must already be the last item in the list. The text box is a child of
		/// ListControl, so its row position is in list coordinates and it scrolls with the list.
		/// </summary>
		public void MakeNameTextBoxForADD(CustomListItem sendPresetItem)
		{
			PresetItem = sendPresetItem;
			PresetTextBox.Visible = true;
			PresetTextBox.Enabled = true;
			PresetTextBox.SetTextBox_MouseDownClick();
			PresetTextBox.Location = new Point(79, (ListControl.Items.Count - 1) * ListControl.ItemHeight + 1);
			string strNumber = "";
			// The two-digit padding is chosen by UID in both branches, but without absolute PTZ
			// the digits come from Index. For example, UID 7 gives "Preset 07", and a UID of 100
			// or more leaves the number empty.
			if (!PresetItem.bUseAbsPTZ)
			{
                if (PresetItem.UID < 10)
				{
                    strNumber = "0" + PresetItem.Index.ToString();
				}
                else if (PresetItem.UID >= 10 && PresetItem.UID < 100)
				{
                    strNumber = PresetItem.Index.ToString();
				}
			}
            else
            {
                if (PresetItem.UID < 10)
                {
                    strNumber = "0" + PresetItem.UID.ToString();
                }
                else if (PresetItem.UID >= 10 && PresetItem.UID < 100)
                {
                    strNumber = PresetItem.UID.ToString();
                }
            }
            PresetTextBox.Text = "Preset " + strNumber;
			PresetItem.ItemText = PresetTextBox.Text;
			// The handler is added on every call and removed once per lost edit, so every call
			// needs one matching lost-edit event or the handler would run several times.
			PresetTextBox.OnLostEdit += new EventHandler(PresetTextBox_OnLostEdit);
			ListControl.SetSelectItem(ListControl.Items.Count - 1);
		}

		public void MakeNameTextBoxForMODIFY(CustomListItem sendPresetItem)
		{
			PresetItem = sendPresetItem;
			PresetTextBox.Visible = true;
			PresetTextBox.Enabled = true;
			PresetTextBox.SetTextBox_MouseDownClick();
			// Places the text box over the pressed row, e.g. row 3 with ItemHeight 20 gives y =
			// 61.
			PresetTextBox.Location = new Point(79, ListControl.PressedIndex * ListControl.ItemHeight + 1);
			PresetTextBox.Text = sendPresetItem.ItemText;
			PresetItem.ItemText = PresetTextBox.Text;
			PresetTextBox.OnLostEdit += new EventHandler(PresetTextBox_OnLostEdit);
			ListControl.SetSelectItem(ListControl.PressedIndex);
		}

		/// <summary>
		/// The handler first writes the edited name back to the item. It then hides and detaches
		/// the text box, reports UID and name through OnAddPreset, and re-sorts the list.
		/// </summary>
		private void PresetTextBox_OnLostEdit(object sender, EventArgs e)
		{
			PresetItem.ItemText = PresetTextBox.Text;
			PresetTextBox.Visible = false;
			PresetTextBox.Enabled = false;
			PresetTextBox.OnLostEdit -= new EventHandler(PresetTextBox_OnLostEdit);
           
            CommonLib.Control.PtzCtrl.ListItem FirePresetItem = new CommonLib.Control.PtzCtrl.ListItem();
            FirePresetItem.m_nIndex = PresetItem.UID;
            FirePresetItem.m_strName = PresetItem.ItemText;
            EventArgs presetArgs = new EventArgs();
            EventHandler handler = OnAddPreset;
            if (handler != null)
            {
                handler(FirePresetItem, presetArgs);
            }
			PresetItem = null;
			SortPresetList();
		}

		/// <summary>
		/// Moves each item in front of the first item with a larger UID by inserting a second
		/// reference and then removing the old one. The old copy is at j + 1 if the insert landed
		/// at or before j. For example, [3,1]: at j = 1, item 1 goes in at 0, giving [1,3,1], then
		/// index 2 is removed, giving [1,3].
		/// </summary>
		public void SortPresetList()
		{
			for (int j = 0; j < ListControl.Items.Count; j++)
			{
				CustomListItem item = (CustomListItem)ListControl.Items[j];
				for (int i = 0; i < ListControl.Items.Count; i++)
				{
					CustomListItem cmpItem = (CustomListItem)ListControl.Items[i];
                    if (item.UID < cmpItem.UID)
					{
						ListControl.Items.Insert(i, item);
						if (j < i)
						{
							ListControl.Items.RemoveAt(j);
						}
						else
						{
							ListControl.Items.RemoveAt(j + 1);
						}
						break;
					}
				}
			}
		}

		public void Delete(CustomListItem LayoutItem)
		{
			this.ListControl.Items.Remove(LayoutItem);
			ChangeListSize();
		}

		/// <summary>
		/// Replaces the first item with a matching UID at the same position and keeps the
		/// selection. Returns that position, or -1 with the list left unchanged.
		/// </summary>
		public int Update(CustomListItem LayoutItem)
		{
			int returnIndex = -1;
			int selIdx = -1;
			for (int i = 0; i < ListControl.Items.Count; i++)
			{
				if (((CustomListItem)ListControl.Items[i]).UID == LayoutItem.UID)
				{
					returnIndex = i;
					break;
				}
			}
			if (returnIndex >= 0)
			{
				selIdx = ListControl.SelectedIndex;
				ListControl.Items.RemoveAt(returnIndex);
				ListControl.Items.Insert(returnIndex, LayoutItem);
				ListControl.SelectedIndex = selIdx;
			}
			ChangeListSize();
			return returnIndex;
		}

		/// <summary>
		/// Sets the height to ItemHeight times the count. If the list bottom now lies below the
		/// visible area, it raises the bar value so the bottom edge is in view, e.g. visible 287,
		/// value 0 and height 400 give value 113. A shrinking list does not lower the value here.
		/// </summary>
		public void ChangeListSize()
		{
			ListControl.Size = new Size(this.Width, ListControl.ItemHeight * ListControl.Items.Count);
			if (pnlMain.Height - HeaderHeight + vScrollBar.Value < this.ListControl.Size.Height)
			{
                vScrollBar.Value += ListControl.Size.Height - (pnlMain.Height - HeaderHeight) - vScrollBar.Value;
			}
		}

		protected override void Dispose(bool disposing)
		{
            // Disposes designer components only on explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new System.Windows.Forms.Panel();
            this.presetHeader = new System.Windows.Forms.Panel();
            this.vScrollBar = new CommonCustomControlLib.CustomVScrollBar();
            this.ListControl = new CustomControls.CustomPresetList();
            this.PresetTextBox = new CommonMessageForms.CustomTextBoxEx();
            this.lb_PresetName = new System.Windows.Forms.Label();
            this.lb_PresetIndex = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.pnlMain.Controls.Add(this.presetHeader);
            this.pnlMain.Controls.Add(this.vScrollBar);
            this.pnlMain.Controls.Add(this.ListControl);
            this.pnlMain.Location = new System.Drawing.Point(1, 1);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(288, 316);
            this.pnlMain.TabIndex = 0;
            this.pnlMain.SizeChanged += new System.EventHandler(this.pnlMain_SizeChanged);
            // 
            // lb_PresetName
            // 
            this.lb_PresetName.BackColor = System.Drawing.Color.Transparent;
            this.lb_PresetName.Name = "lb_PresetName";
            this.lb_PresetName.Location = new System.Drawing.Point(1, 1);
            // 
            // lb_PresetIndex
            // 
            this.lb_PresetIndex.BackColor = System.Drawing.Color.Transparent;
            this.lb_PresetIndex.Name = "lb_PresetIndex";
            this.lb_PresetIndex.Location = new System.Drawing.Point(1, 1);
            // 
            // presetHeader
            // 
            this.presetHeader.BackgroundImage = Resources.popup_table_header_bg;
            this.presetHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.presetHeader.Location = new System.Drawing.Point(0, 0);
            this.presetHeader.Name = "presetHeader";
            this.presetHeader.Size = new System.Drawing.Size(288, HeaderHeight);
            this.presetHeader.TabIndex = 3;
            this.presetHeader.Controls.Add(this.lb_PresetIndex);
            this.presetHeader.Controls.Add(this.lb_PresetName);
            // 
            // vScrollBar
            // 
            this.vScrollBar.ChannelColor = System.Drawing.Color.FromArgb(192, 192, 192);
            this.vScrollBar.DownArrowImage = null;
            this.vScrollBar.LargeChange = 1;
            this.vScrollBar.Location = new System.Drawing.Point(171, -3);
            this.vScrollBar.Maximum = 100;
            this.vScrollBar.Minimum = 30;
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.ScrollAreaImage = Resources.popup_scroll_area_bg;
            this.vScrollBar.ScrollVisible = true;
            this.vScrollBar.Size = new System.Drawing.Size(12, 200);
            this.vScrollBar.SmallChange = 1;
            this.vScrollBar.TabIndex = 0;
            this.vScrollBar.LeftLine = true;
            this.vScrollBar.LineRGB = 0x8F;
            this.vScrollBar.ThumbBottomImage = Resources.popup_scroll_control_bottom;
            this.vScrollBar.ThumbBottomSpanImage = Resources.popup_scroll_control_bg;
            this.vScrollBar.ThumbMiddleImage = Resources.popup_scroll_control_dot;
            this.vScrollBar.ThumbShadowImage = Resources.popup_scroll_control_shadow;
            this.vScrollBar.ThumbTopImage = Resources.popup_scroll_control_top;
            this.vScrollBar.ThumbTopSpanImage = Resources.popup_scroll_control_bg;
            this.vScrollBar.UpArrowImage = null;
            this.vScrollBar.Value = 0;
            this.vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            // 
            // PresetTextBox
            // 
            this.PresetTextBox.BackAlpha = 255;
            this.PresetTextBox.CharacterSet = "";
            this.PresetTextBox.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.PresetTextBox.HorizontalMargin = 3;
            this.PresetTextBox.Location = new System.Drawing.Point(0, 0);
            this.PresetTextBox.MaxLength = 32767;
            this.PresetTextBox.Name = "PresetTextBox";
            this.PresetTextBox.ReadOnly = false;
            this.PresetTextBox.ShortcutsEnabled = true;
            this.PresetTextBox.Size = new System.Drawing.Size(240, 21);
            this.PresetTextBox.Style = CommonMessageForms.CustomTextBoxEx.TextBoxStyle.QUICK_EDIT;
            this.PresetTextBox.TabIndex = 1;
            this.PresetTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.PresetTextBox.UpperCaseOnly = false;
            this.PresetTextBox.UseSystemPasswordChar = false;
            this.PresetTextBox.Visible = false;
            this.PresetTextBox.Enabled = false;
            // 
            // ListControl
            // 
            this.ListControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ListControl.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ListControl.Location = new System.Drawing.Point(0, 60);
            this.ListControl.Name = "ListControl";
            this.ListControl.Size = new System.Drawing.Size(273, 230);
            this.ListControl.TabIndex = 2;
            this.ListControl.VerticalScrollbar = false;
            this.ListControl.Controls.Add(this.PresetTextBox);
            this.ListControl.SizeChanged += new System.EventHandler(this.ListControl_SizeChanged);
            // 
            // CustomPresetScrollList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(0x8f, 0x8f, 0x8f);
            this.Controls.Add(this.pnlMain);
            this.Name = "CustomPresetScrollList";
            this.SizeChanged += new System.EventHandler(this.CtrlGroupPaneBarEx_SizeChanged);
            this.Size = new System.Drawing.Size(260, 270);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
	}
}
