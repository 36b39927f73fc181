/*
 * Owner-painted preset list controls: a dark header strip, a ListBox subclass that draws every
 * CustomListItem row itself, and the per-row record. The mouse handlers turn the cursor's Y into a
 * row by dividing by ItemHeight, set that item's ItemOvered flag and invalidate. OnPaint then
 * draws the hover or selection background, a zero-padded number and the name for each row, and
 * clears ItemOvered again, so a hover highlight lasts only while mouse events keep re-marking it.
 * Every handler casts items to CustomListItem, so the list must hold only that type.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


using CommonLib;

namespace CustomControls
{
    /// <summary>
    /// Header strip docked to the top of its parent, painting a two-pixel divider along its bottom
    /// edge.
    /// </summary>
    public class CustomPresetheader : Panel
    {
        /// <summary>
        /// One pen serves both divider lines and is recoloured while painting, so it lives in a
        /// field instead of being made per paint.
        /// </summary>
        Pen           linePen;
        public CustomPresetheader()
        {
            // User painting with double buffering and redraw on resize keeps the divider spanning
            // the full width without flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            this.BackColor = Color.FromArgb(49, 49, 49);
            this.Size      = new Size(100, 25);
            this.Dock      = DockStyle.Top;

            linePen = new Pen(Color.FromArgb(0,0,0));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (linePen == null)
            {
                linePen = new Pen(Color.FromArgb(0,0,0));
            }

            // With the default 25-pixel height this line is at y = 23, and the one below fills the
            // last row, y = 24.
            e.Graphics.DrawLine(linePen, new Point(0, this.Height - 2), new Point(this.Width, this.Height - 2));
            linePen.Color = Color.FromArgb(57, 57, 57);
            e.Graphics.DrawLine(linePen, new Point(0, this.Height - 1), new Point(this.Width, this.Height - 1));

            base.OnPaint(e);
        }

        ~CustomPresetheader()
        {
            linePen.Dispose();
        }
    }


    /// <summary>
    /// ListBox that paints all rows in OnPaint rather than per item, keeping hover state on each
    /// CustomListItem.
    /// </summary>
    public class CustomPresetList : ListBox
    {

        public bool Expanded              = true;

        /// <summary>
        /// Window style bit for the vertical scrollbar, removed in CreateParams while
        /// verticalScrollbar is false.
        /// </summary>
        private const Int32 WS_VSCROLL             = 0x00200000;
        /// <summary>
        /// Index 0 is the hover background, index 1 the background for the row at SelectedIndex.
        /// </summary>
        private Image[]      SelecteImageSet       = null;
        private Color[]      TextForeColorSet      = null;

        /// <summary>
        /// Row drawn bold in colour 5; separate from ListBox.SelectedIndex, not changed in this
        /// class, and -1 means no bold row.
        /// </summary>
        public int           SelectedItemIdx	   = -1;

        /// <summary>
        /// Row and item of the last press inside the rows; SetSelectItem updates PressedItem but
        /// not PressedIndex.
        /// </summary>
        public int           PressedIndex		   = -1;
        public CustomListItem PressedItem          = null;
        private bool          verticalScrollbar	   = false;


        public CustomPresetList()
        {
            // Fixed 24-pixel rows let the mouse handlers and OnPaint both find a row as Y /
            // ItemHeight.
            DrawMode               = DrawMode.OwnerDrawFixed;
            ItemHeight             = 24;
            this.BorderStyle       = BorderStyle.None;
            ScrollAlwaysVisible    = false;
            HorizontalScrollbar    = false;

            this.BackColor = Color.FromArgb(255, 255, 255);
            // Repaint on resize so backgrounds and divider lines stretch to the new width.
            this.SizeChanged += new EventHandler(CustomList_SizeChanged);

            SelecteImageSet     = new Image[] {CommonMessageForms.Properties.Resources.popup_list_select_over,
                                                      CommonMessageForms.Properties.Resources.popup_list_select_push};

            TextForeColorSet    = new Color[] {Color.FromArgb(0  , 0  , 0)     ,  // 0 : Basic TextForeColor
                                               Color.FromArgb(255, 255, 255) ,  // 1 : SelectItemOverTextForeColor
                                               Color.FromArgb(255, 255, 255) ,  // 2 : SelectItemTextForeColor
                                               Color.FromArgb(153, 153, 153) ,  // 3 : Nonselected ForeColor
                                               Color.FromArgb(255, 90,  90 ) ,  // 4 : Wall Highlight ForeColor
                                               Color.FromArgb(51, 153, 255 ) }  // 5 : Selectd Item ForeColor
            ;

            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            PressedItem       = null;
        }


        private void CustomList_SizeChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }


        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {

            // Integer division maps Y to a row, e.g. Y = 50 gives row 2, which covers pixels 48 to
            // 71; points below the last item are ignored.
            int over_idx = e.Y / ItemHeight;
            if (over_idx >= 0 && over_idx < Items.Count)
            {
                CustomListItem OverItem = (CustomListItem)Items[over_idx];


                OverItem.ItemOvered = true;

                this.Invalidate();
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            int over_idx = e.Y / ItemHeight;
            if (over_idx >= 0 && over_idx < Items.Count)
            {
                PressedIndex = over_idx;

                CustomListItem OverItem = (CustomListItem)Items[over_idx];
                // Clearing the hover flag keeps the hover image from covering the pushed image if
                // this row is the selected one.
                OverItem.ItemOvered     = false;
                PressedItem = OverItem;
                this.Invalidate();
            }


            base.OnMouseDown(e);
        }

        public void SetSelectItem(int index)
        {
            // Indexes at or past the end are ignored; otherwise the row is selected and, with its
            // hover flag cleared, painted with the pushed image.
            if (index >= Items.Count)
                return;

            this.SelectedIndex = index;
            CustomListItem OverItem = (CustomListItem)Items[index];
            OverItem.ItemOvered = false;
            PressedItem = OverItem;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // OnPaint clears every hover flag, and no move event sets one again, so this repaint
            // removes the hover highlight.
            this.Invalidate();

            base.OnMouseLeave(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            int over_idx = e.Y / ItemHeight;
            if (over_idx >= 0 && over_idx < Items.Count)
            {
                CustomListItem OverItem = (CustomListItem)Items[over_idx];
                // On release the row under the pointer returns to the hover look.
                OverItem.ItemOvered     = true;

                this.Invalidate();
            }

            base.OnMouseUp(e);
        }

        protected override CreateParams CreateParams 
        {
            get 
            {
                // CreateParams is read when the window handle is created, so the VerticalScrollbar
                // setter must call RecreateHandle for a change to take effect.
                CreateParams cp = base.CreateParams;

                if(!verticalScrollbar)
                {
                    cp.Style &= ~WS_VSCROLL;
                }

                return cp;
            }
        }


        public virtual bool VerticalScrollbar 
        {
            get 
            {
                return verticalScrollbar;
            }
            set 
            {
                // Only a real change rebuilds the native window, because RecreateHandle destroys
                // and recreates it.
                if(verticalScrollbar != value) 
                {
                    verticalScrollbar = value;
                    RecreateHandle();
                }
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            int _ItemTopY;
            int _ItemRightX;
            Pen p = new Pen(Color.FromArgb(221, 221, 221));;

            try
            {
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;


                // Every item is drawn at index * ItemHeight, whether or not it falls in the clip
                // area.
                for (int index = 0; index < Items.Count; index++)
                {
                    _ItemTopY   = index * ItemHeight;
                    // Despite its name, this is the Y of the row's bottom pixel, where the divider
                    // goes: row 2 has top 48 and its line at 71.
                    _ItemRightX = _ItemTopY + ItemHeight - 1;

                    CustomListItem ListItem  = (CustomListItem)Items[index];

                    Color          TextColor = TextForeColorSet[0];
                    Font           TextFont  = this.Font;
                    Font           aFont;

                    // The SelectedItemIdx row gets a bold font and colour 5; hover, or failing
                    // that SelectedIndex, then replaces only the colour, and hover wins.
                    if (SelectedItemIdx == index)
                    {
                        TextColor = TextForeColorSet[5];
                        aFont     = new Font(CommUtil.GetDefaultFont(), 9, FontStyle.Bold);
                        TextFont  = aFont;
                    }

                    if (ListItem.ItemOvered)
                    {
                        CustomCommonLib.DrawImage(e.Graphics, 
                                                  SelecteImageSet[0], 
                                                  0, 
                                                  _ItemTopY,
                                                  this.Width,
                                                  SelecteImageSet[0].Height, 
                                                  0, 
                                                  0,
                                                  SelecteImageSet[0].Width,
                                                  SelecteImageSet[0].Height);
                        
                        TextColor = TextForeColorSet[1];
                    }
                    else if (this.SelectedIndex == index)
                    {
                        CustomCommonLib.DrawImage(e.Graphics, 
                                                  SelecteImageSet[1], 
                                                  0, 
                                                  _ItemTopY,
                                                  this.Width,
                                                  SelecteImageSet[0].Height, 
                                                  0, 
                                                  0,
                                                  SelecteImageSet[0].Width,
                                                  SelecteImageSet[0].Height);
                        
                        TextColor = TextForeColorSet[2];
                    }

                    string PreSetIdx = "";

                    // The number is Index when bUseAbsPTZ is set and UID otherwise; 7 becomes
                    // "07", 10 to 999 are shown as they are, and 1000 or more leaves it blank.
                    if (ListItem.bUseAbsPTZ == true)
                    {
                        if (ListItem.Index < 10)
                        {
                            PreSetIdx = "0" + ListItem.Index.ToString();
                        }
                        else if ((ListItem.Index >= 10) && (ListItem.Index < 1000))
                        {
                            PreSetIdx = ListItem.Index.ToString();
                        }
                    }
                    else
                    {
                        if (ListItem.UID < 10)
                        {
                            PreSetIdx = "0" + ListItem.UID.ToString();
                        }
                        else if ((ListItem.UID >= 10) && (ListItem.UID < 1000))
                        {
                            PreSetIdx = ListItem.UID.ToString();
                        }
                    }

                    SizeF IdxSizeF  = e.Graphics.MeasureString(PreSetIdx, TextFont);

                    using (SolidBrush TxtBrush = new SolidBrush(TextColor))
                    {
                        // The number is centred in a 57-pixel column starting at x = 7, so a
                        // 15-pixel-wide number starts at 7 + (57 - 15) / 2 = 28. The name starts
                        // at 64 plus the same offset and so moves with the number's width.
                        int  DrawIdIdxPosX = 7 + ((57 - (int)IdxSizeF.Width) / 2);
                        e.Graphics.DrawString(PreSetIdx,
                                              TextFont,
                                              TxtBrush,
                                              DrawIdIdxPosX,
                                              (_ItemTopY + ((ItemHeight - this.Font.Height) / 2)));

                        int  DrawNamePosX = 64 + ((57 - (int)IdxSizeF.Width) / 2);
                        e.Graphics.DrawString(ListItem.ItemText,
                                              TextFont,
                                              TxtBrush,
                                              DrawNamePosX,
                                              (_ItemTopY + ((ItemHeight - this.Font.Height) / 2)));
                      }


                    e.Graphics.DrawLine(p, new Point(0, _ItemRightX), new Point(this.Width, _ItemRightX));

                    // Clearing after drawing means the next paint shows the hover only if a mouse
                    // event has re-set it in between.
                    ListItem.ItemOvered = false;

                }
            } 
            finally 
            { 
                if (p != null)
                    p.Dispose(); 
            }

            base.OnPaint(e);
        }
    }



    /// <summary>
    /// Per-row record; the list reads ItemText, UID, Index and bUseAbsPTZ, and its handlers toggle
    /// ItemOvered.
    /// </summary>
    public class CustomListItem
    {
        public string  ItemText    = "";
        public bool     ItemOvered;
        public uint     UID;
        public bool     bUseAbsPTZ;
        public float    fPan;
        public float    fTilt;
        public float    fZoom;
        public int      Index;

        public CustomListItem(string PresetName)
        {
            this.ItemText = PresetName;
        }
    }
}
