/*
 * Adds preset looks to CustomButton. Setting Style picks a bundled sprite image, colours and
 * sometimes a fixed size, then runs the size handler so that style's layout applies at once. The
 * constructor hooks that handler and applies style 0, so a new button is 110x25 with centred black
 * text. Painting follows the base class but leaves out the icon. Styles 6 and 7 change only size
 * and transparency and keep the images already set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    public partial class CustomButtonEx : CustomButton
    {
        /// <summary>
        /// Read by the SizeChanged handler; only styles 0 and 1 get extra layout there.
        /// </summary>
        private int _Style = 0;
        public CustomButtonEx()
            : base()
        {
            // The base constructor has already hooked its own SizeChanged repaint, so that handler
            // runs before this layout handler.
            this.SizeChanged += new EventHandler(CustomButtonEx_SizeChanged);
            Style = 0;
        }

        public int Style
        {
            get
            {
                return _Style;
            }
            set
            {
                _Style = value;
                switch (_Style)
                {
                    case 0:
                        // A three-element array: slots 0 to 2 hold the caps and the middle, so the
                        // base three-slice path draws it.
                        this.BackgroundImageSet = new Image[] {
                            global::CommonMessageForms.Properties.Resources.popup_bottom_btn_left, 
                            global::CommonMessageForms.Properties.Resources.popup_bottom_btn_center, 
                            global::CommonMessageForms.Properties.Resources.popup_bottom_btn_right
                        };
                        // States 0 to 2 are black, and the disabled state 3 is grey.
                        ForeColorSet = new Color[] { Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(123, 123, 123) };
                        TransparentColor = Color.Empty;
                        this.Font = new Font(this.Font, FontStyle.Regular);

                        CustomButtonEx_SizeChanged(this, EventArgs.Empty);

                        break;

                    case 1:
                        // Slots 0 to 2 are null, so the base paint draws slot 3 as a single frame.
                        this.BackgroundImageSet = new Image[] { null, null, null, CommonMessageForms.Properties.Resources.popup_close_btn };
                        this.TransparentColor = Color.Empty;
                        CustomButtonEx_SizeChanged(this, EventArgs.Empty);
                        break;

                    case 2:
                        this.BackgroundImageSet = new Image[] { null, null, null, CommonMessageForms.Properties.Resources.login_closebox };
                        this.TransparentColor = Color.Empty;
                        CustomButtonEx_SizeChanged(this, EventArgs.Empty);
                        break;

                    case 3:
                        this.BackgroundImageSet = new Image[] { null, null, null, CommonMessageForms.Properties.Resources.login_body_bottom_btn };
                        this.TransparentColor = Color.Empty;
                        this.Size = new Size(53, 48);
                        // Takes effect only for Text assigned after this point; text set earlier
                        // keeps its single-line measurement.
                        this.bMultiLine = true;
                        CustomButtonEx_SizeChanged(this, EventArgs.Empty);
                        break;

                    case 4:
                        this.BackgroundImageSet = new Image[] { null, null, null, CommonMessageForms.Properties.Resources.header_setting_btn };
                        this.TransparentColor = Color.Empty;
                        this.Size = new Size(31, 30);
                        CustomButtonEx_SizeChanged(this, EventArgs.Empty);
                        break;
                    case 5:
                        this.BackgroundImageSet = new Image[] { null, null, null, CommonMessageForms.Properties.Resources.popup_folder_load };
                        this.TransparentColor = Color.Empty;
                        this.Size = new Size(46, 23);
                        CustomButtonEx_SizeChanged(this, EventArgs.Empty);
                        break;
                    // Styles 6 and 7 keep whatever BackgroundImageSet was set before.
                    case 6:
                        this.TransparentColor = Color.Empty;
                        this.Size = new Size(80, 30);
                        CustomButtonEx_SizeChanged(this, EventArgs.Empty);
                        break;
                    case 7:
                        this.TransparentColor = Color.Empty;
                        this.Size = new Size(15, 30);
                        CustomButtonEx_SizeChanged(this, EventArgs.Empty);
                        break;
                }
            }
        }

        /// <summary>
        /// Same composition as the base OnPaint but without PaintIcon, so IconImageSet is never
        /// drawn on these buttons.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.BackgroundImage != null)
                this.BackgroundImage = null;
            else
            {
                this.OnPaintBackground(e);
                Image baseImage = new Bitmap(this.Width, this.Height);
                Graphics baseGraphic = Graphics.FromImage(baseImage);

                PaintBackgruond(baseGraphic);
                PaintText(baseGraphic);




                if (TransparentColor != Color.Empty)
                    ((Bitmap)baseImage).MakeTransparent(TransparentColor);



                e.Graphics.DrawImage(baseImage, 0, 0);


                baseGraphic.Dispose();
                baseImage.Dispose();
            }
        }

        private void CustomButtonEx_SizeChanged(object sender, EventArgs e)
        {
            // Styles other than 0 and 1 keep the size that their style or the caller set.
            switch (_Style )
            {
                case 0:
                    // Style 0 forces size 110x25 on every resize, so the layout
                    // cannot change this button's size.
                    this.SetBounds(0, 0, 110, 25, BoundsSpecified.Size);
                    // Centres the measured text. Example: 40x12 text in a 110x25 button gives
                    // location (35,6).
                    this.TextBounds = new Rectangle((this.Width - this.TextBounds.Width) / 2, (this.Height - this.TextBounds.Height) / 2, this.TextBounds.Width, this.TextBounds.Height);
                    break;
                case 1:
                    // Style 1 is held at 17x17; the zero x and y are ignored because only Size is
                    // specified.
                    SetBounds(0, 0, 17, 17, BoundsSpecified.Size);
                    break;
            }
        }



    }
}
