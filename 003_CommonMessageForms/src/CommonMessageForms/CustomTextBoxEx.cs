/*
 * Subclass of CustomTextBox that applies a predefined skin chosen by the integer Style. Each
 * recognised value (0, 1, 3, 4) installs three slice images with a null fourth entry, so the
 * three-slice drawing path is used. Every one of these styles also sets black text for all states,
 * a 3-pixel margin and an inner-box alpha. The constructor selects style 0.
 */
using System.Windows.Forms;
using System.Drawing;
using CommonMessageForms.Properties;


namespace CommonMessageForms
{
    public partial class CustomTextBoxEx : CustomTextBox
    {
        public CustomTextBoxEx()
        {
            Style = 0;
        }

        /// <summary>
        /// The setters used here rebuild the skin only after the first paint. A value with no case,
        /// such as 2, just stores the number and keeps the previous skin. Settings that a case does
        /// not touch persist: after style 1 turns MultiLine on, switching to another style leaves
        /// it on.
        /// </summary>
        public int Style
        {
            get { return _Sytle; }
            set
            {
                _Sytle = value;
                switch (_Sytle)
                {
                    case 0: // COMMON
                        BackgroundImageSet = new Image[]
                            {
                                Resources.popup_inputbox_left, Resources.popup_inputbox_center, Resources.popup_inputbox_right, null
                            };
                        ForeColorSet = new Color[]
                            {
                                Color.Black, Color.Black, Color.Black, Color.Black
                            };
                        HorizontalMargin = 3;
                        BackAlpha = 0xFF;
                        break;

                    case 1: // SETUP
                        BackgroundImageSet = new Image[]
                            {
                                Resources.setup_device_input_left, Resources.setup_device_input_center, Resources.setup_device_input_right, null
                            };
                        ForeColorSet = new Color[]
                            {
                                Color.Black, Color.Black, Color.Black, Color.Black
                            };
                        HorizontalMargin = 3;
                        BackAlpha = 0xFF;
                        // Only the setup style turns on multiline, which also resizes the inner
                        // box to its fixed multiline size.
                        MultiLine = true;
                        break;
                    case 3: // Mobile User Edit
                        BackgroundImageSet = new Image[]
                            {
                                Resources.popup_list_input_left, Resources.popup_list_input_center, Resources.popup_list_input_right, null
                            };
                        ForeColorSet = new Color[]
                            {
                                Color.Black, Color.Black, Color.Black, Color.Black
                            };
                        HorizontalMargin = 3;
                        BackAlpha = 0xFF;
                        break;
                    case 4: // LOGIN
                        BackgroundImageSet = new Image[]
                            {
                                Resources.login_input_left, Resources.login_input_center, Resources.login_input_right, null
                            };
                        ForeColorSet = new Color[]
                            {
                                Color.Black, Color.Black, Color.Black, Color.Black
                            };
                        HorizontalMargin = 3;
                        // Alpha 0 for the login skin, against 0xFF for the other styles.
                        BackAlpha = 0;
                        break;
                }
            }
        }
        private int _Sytle;
    }
}
