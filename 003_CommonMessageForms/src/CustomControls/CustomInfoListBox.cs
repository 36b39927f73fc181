/*
 * A disabled, borderless ListBox that paints its own rows instead of the usual list. Each row
 * draws a bold subject at the left, a divider at the item's SubjectWidth and content to the right.
 * Rows stack top to bottom, each one pixel below the previous, and the running bottom is kept in
 * ThisHeight. On the first paint the control resizes itself once to 433 px wide and that height,
 * and an outer border is drawn around everything. Content is wrapped by a fixed letter count,
 * drawn as a multi-line block, or cut to fit with FitContentString, depending on the item.
 */
using System;
using System.Windows.Forms;
using CommonLib;
using System.Drawing;

namespace CustomControls
{
    public class CustomInfoListBox : ListBox
    {
        /// <summary>
        /// Bottom of the last painted row plus one, carried between paints and used for the outer
        /// border and the one-time resize.
        /// </summary>
        private int ThisHeight;
        /// <summary>
        /// Set after the first paint so the automatic resize happens only once; later item changes
        /// do not resize the control.
        /// </summary>
        private bool FixSize;
        private bool DrawRect;
        private Font SubjectFont;

        public CustomInfoListBox()
        {
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.ResizeRedraw |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.DoubleBuffer, true);

            // Disabled so the list takes no selection or input; it is display only.
            this.Enabled = false;
            this.BorderStyle = BorderStyle.None;
            SubjectFont = new Font(CommUtil.GetDefaultFont(), 9, FontStyle.Bold);
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            CustomInfoListBoxItem Item;
            int rowTop = 0;
            bool borderDrawn = false;

            ///////////////////////
            //Draw Subject and Content
            /////////////////////// 
            for (int i = 0; i < Items.Count; i++)
            {
                // Every entry must be a CustomInfoListBoxItem, or this cast throws.
                Item = (CustomInfoListBoxItem)Items[i];
                
                //temp
                if (Item.SubjectText == "Temp")
                {
                    // A grey band exactly 50 px tall is drawn, then the border is drawn using
                    // ThisHeight as it stands from earlier rows or the previous paint.
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(205, 205, 205)))
                    {
                        e.Graphics.FillRectangle(brush,
                            0,
                            rowTop,
                            this.Width, 50);
                    }
                    using (Pen p = new Pen(Color.FromArgb(143, 143, 143), 1))
                    {
                        e.Graphics.DrawLine(p, new Point(0, 0), new Point(this.Width, 0));
                        e.Graphics.DrawLine(p, new Point(0, ThisHeight - 2), new Point(this.Width, ThisHeight - 2));
                        e.Graphics.DrawLine(p, new Point(0, 0), new Point(0, ThisHeight - 2));
                        e.Graphics.DrawLine(p, new Point(this.Width - 1, 0), new Point(this.Width - 1, ThisHeight - 2));
                        p.Dispose();
                    }
                    // The one-pixel step plus ItemHeight matches normal rows, so later rows keep
                    // the same spacing.
                    rowTop++;
                    rowTop += Item.ItemHeight;
                    ThisHeight = rowTop + 1;
                    borderDrawn = true;
                }
                else
                {
                    // Each row starts one pixel down, leaving room for the separator line drawn at
                    // rowTop - 1.
                    rowTop++;

                    //subject
                    using (SolidBrush brush = new SolidBrush(System.Drawing.Color.Black))
                    {
                        // Centred vertically using the list font's size, not SubjectFont's: with
                        // ItemHeight 30 and a 9-point font the text starts 10.5 px into the row.
                        e.Graphics.DrawString(Item.SubjectText,
                            SubjectFont,
                            brush,
                            15, rowTop + (Item.ItemHeight - this.Font.Size) / 2
                            );
                    }
                    //content
                    if (Item.bIsDescription == true)
                    {
                        //must cut the string
                        int DescriptionRectLineWidth = this.Width - Item.SubjectWidth - 30;
                        Size ContentTextSize = CommUtil.MeasureString(Item.ContentText, this.Font);
                        // Estimates an average character width from the measured string. 100
                        // characters measuring 600 px give 600 / 101 + 1 = 6, so a 303 px line
                        // holds 303 / 7 = 43 letters. At least one letter per line keeps the loop
                        // advancing.
                        int avgFlattenWidth = ContentTextSize.Width / (Item.ContentText.Length + 1) + 1;
                        int LetterCount = DescriptionRectLineWidth / (avgFlattenWidth + 1);
                        if (LetterCount < 1)
                            LetterCount = 1;
                        int startY = rowTop + 5;
                        int startPos = 0;
                        using (SolidBrush brush = new SolidBrush(System.Drawing.Color.Black))
                        {
                            // Lines are cut at fixed counts with no regard for word breaks. The
                            // 100-character example draws 43, 43, then the last 14, each line
                            // Font.Size + 5 px lower.
                            while (startPos + LetterCount < Item.ContentText.Length)
                            {
                                e.Graphics.DrawString(Item.ContentText.Substring(startPos, LetterCount), this.Font, brush, Item.SubjectWidth + 15, startY);
                                startPos = startPos + LetterCount;
                                startY += (int)this.Font.Size + 5;
                            }
                            // The final chunk draws whatever remains, including the whole text
                            // when it fits on one line.
                            e.Graphics.DrawString(Item.ContentText.Substring(startPos, (Item.ContentText.Length - startPos)), this.Font, brush, Item.SubjectWidth + 15, startY);
                        }
                    }
                    else
                    {
                        using (SolidBrush brush = new SolidBrush(System.Drawing.Color.Black))
                        {
                            if (Item.ContentText.Contains("\n"))
                            {
                                // The whole string is drawn at once and centred assuming 12 px per
                                // line: two lines in a 40 px row start 8 px down.
                                string[] Split = Item.ContentText.Split(new string[] { "\n" }, StringSplitOptions.None);
                                e.Graphics.DrawString(Item.ContentText,
                                    this.Font,
                                    brush,
                                    Item.SubjectWidth + 15,
                                    rowTop + ((Item.ItemHeight - (12 * Split.Length)) / 2)
                                    );
                            }
                            else
                            {
                                // Single-line content is shortened to the space right of the
                                // subject column, with 30 px reserved for the margins.
                                int ContentLineWidth = this.Width - Item.SubjectWidth - 30;
                                string Content = FitContentString(Item.ContentText, this.Font, ContentLineWidth);
                                e.Graphics.DrawString(Content,
                                    this.Font,
                                    brush,
                                    Item.SubjectWidth + 15, rowTop + (Item.ItemHeight - this.Font.Size) / 2
                                    );
                            }

                        }
                    }

                    //draw line.
                    if (i != 0)
                    {
                        // Every row except the first gets a separator across its top edge.
                        using (Pen p = new Pen(Color.FromArgb(197, 197, 197), 1))
                            e.Graphics.DrawLine(p, new Point(0, rowTop - 1), new Point(this.Width, rowTop - 1));
                    }
                    // The vertical divider between subject and content sits at SubjectWidth and
                    // spans the row's height.
                    using (Pen p = new Pen(Color.FromArgb(197, 197, 197), 1))
                        e.Graphics.DrawLine(p, new Point(Item.SubjectWidth, rowTop - 1), new Point(Item.SubjectWidth, rowTop + Item.ItemHeight - 1));

                    rowTop += Item.ItemHeight;
                    ThisHeight = rowTop + 1;
                }
            }
            if (FixSize == false)
            {
                // The resize itself causes another paint through ResizeRedraw, which then draws at
                // the new size.
                this.Size = new Size(433, ThisHeight);
                FixSize = true;
            }
            // Drawn here only when no "Temp" row already drew the frame.
            if (borderDrawn == false)
            {
                using (Pen p = new Pen(Color.FromArgb(143, 143, 143), 1))
                {
                    e.Graphics.DrawLine(p, new Point(0, 0), new Point(this.Width, 0));
                    e.Graphics.DrawLine(p, new Point(0, ThisHeight - 2), new Point(this.Width, ThisHeight - 2));
                    e.Graphics.DrawLine(p, new Point(0, 0), new Point(0, ThisHeight - 2));
                    e.Graphics.DrawLine(p, new Point(this.Width - 1, 0), new Point(this.Width - 1, ThisHeight - 2));
                }
            }
        }

        /// <summary>
        /// Returns the text unchanged if it is narrower than the line. Otherwise it drops as many
        /// average-width characters as overflow, plus five more, and appends "....". For 80
        /// characters measuring 400 px on a 303 px line: average 5, overflow 97 / 5 = 19, so 56
        /// characters are kept.
        /// </summary>
        private string FitContentString(string strContent, Font ThisFont, int ContentLineWidth)
        {
            Size RectSize = new Size(0, 0);
            RectSize = CommUtil.MeasureString(strContent, ThisFont);

            if (RectSize.Width >= ContentLineWidth)
            {
                float AvgWidth = (float)RectSize.Width / (float)(strContent.Length);
                int count = (int)((RectSize.Width - ContentLineWidth) / AvgWidth);
                // Math.Max stops the cut length from going negative on very narrow lines, leaving
                // only the dots.
                return strContent.Substring(0, Math.Max(0, strContent.Length - (count + 5))) + "....";
            }
            else
                return strContent;

        }

    }

    /// <summary>
    /// Plain data for one row. The list box reads the public fields directly when painting, so
    /// changing them takes effect on the next paint.
    /// </summary>
    public class CustomInfoListBoxItem : ListViewItem
    {
        public string SubjectText;
        public string ContentText;
        public System.Drawing.Color TextColor;
        public int SubjectWidth;
        public int ItemHeight;
        public bool bIsDescription;

        public CustomInfoListBoxItem(string sSubjectText, string sContentText, System.Drawing.Color sTextColor, bool IsDescription, int sSubjectWidth, int sItemHeight)
        {
            SubjectText = sSubjectText;
            ContentText = sContentText;
            TextColor = sTextColor;
            SubjectWidth = sSubjectWidth;
            ItemHeight = sItemHeight;
            bIsDescription = IsDescription;
        }

        /// <summary>
        /// ListBox shows an item's ToString wherever it needs text, so the content text stands for
        /// the row.
        /// </summary>
        public override string ToString()
        {
            return ContentText;
        }
    }


}
