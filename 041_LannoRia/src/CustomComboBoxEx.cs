/*
 * Provides a CustomComboBox preset with a fixed skin chosen by Style; the constructor applies
 * style 0, and any other Style value leaves the current skin unchanged. The skin properties are
 * redeclared as get-only, so code typed as this class can read them but not assign them.
 */
using System.Drawing;

namespace LannoRia
{
    public class CustomComboBoxEx : CustomComboBox
    {
        public CustomComboBoxEx() : base()
        {
            this.Style = 0;
        }

        int _Sytle;
        public int Style
        {
            get { return this._Sytle; }
            set
            {
                this._Sytle = value;

                switch (this._Sytle)
                {
                    case 0:
                        // Index 0 is tiled across the width as background and index 1 is drawn
                        // once near the left; each is a strip of four state frames.
                        base.BackgroundImageSet = new Image[] { LannoRia.Properties.Resources.mapview_header_dropdown_bg_center, LannoRia.Properties.Resources.mapview_header_dropdown_bldg };
                        base.DropDownAreaImageSet = new Image[] { null, LannoRia.Properties.Resources.mapview_header_dropdown_btn };

                        // List colours by their role in the base class: panel back colour, border,
                        // row separators, highlighted row.
                        base.DropDownListColor = new Color[] { Color.FromArgb(94, 94, 94), Color.FromArgb(44, 44, 44), Color.FromArgb(69, 69, 69), Color.FromArgb(0, 110, 224) };
                        // Four entries, one per sprite frame, because the base indexes this array
                        // by its state; entry 0 also colours the list rows.
                        base.ForeColorSet = new Color[] { Color.FromArgb(142, 142, 142), Color.FromArgb(142, 142, 142), Color.FromArgb(142, 142, 142), Color.FromArgb(74, 74, 74) };

                        // Set after both image sets: its setter re-runs the base text layout,
                        // which reads them when the control is visible.
                        base.HorizontalMargin = 10;

                        base.ScrollAreaImage = LannoRia.Properties.Resources.scroll_area;
                        base.ThumbBottomImage = LannoRia.Properties.Resources.scroll_bar03;
                        base.ThumbBottomSpanImage = LannoRia.Properties.Resources.scroll_bar02;
                        base.ThumbMiddleImage = LannoRia.Properties.Resources.scroll_center;
                        base.ThumbTopImage = LannoRia.Properties.Resources.scroll_bar01;
                        base.ThumbTopSpanImage = LannoRia.Properties.Resources.scroll_bar02;
                        break;
                }
            }
        }

        /// <summary>
        /// The new members hide the base setters only at compile time; a reference of type
        /// CustomComboBox can still assign them.
        /// </summary>
        public new Color BackColor
        {
            get { return base.BackColor; }
        }

        public new Image BackgroundImage
        {
            get { return base.BackgroundImage; }
        }

        public new Image[] BackgroundImageSet
        {
            get { return base.BackgroundImageSet; }
        }

        public new Image[] DropDownAreaImageSet
        {
            get { return base.DropDownAreaImageSet; }
        }

        public new Color[] DropDownListColor
        {
            get { return base.DropDownListColor; }
        }

        public new Color[] ForeColorSet
        {
            get { return base.ForeColorSet; }
        }

        public new int HorizontalMargin
        {
            get { return base.HorizontalMargin; }
        }

        public new Image ScrollAreaImage
        {
            get { return base.ScrollAreaImage; }
        }

        public new Image ThumbBottomImage
        {
            get { return base.ThumbBottomImage; }
        }

        public new Image ThumbBottomSpanImage
        {
            get { return base.ThumbBottomSpanImage; }
        }

        public new Image ThumbMiddleImage
        {
            get { return base.ThumbMiddleImage; }
        }

        public new Image ThumbTopImage
        {
            get { return base.ThumbTopImage; }
        }

        public new Image ThumbTopSpanImage
        {
            get { return base.ThumbTopSpanImage; }
        }
    }
}
