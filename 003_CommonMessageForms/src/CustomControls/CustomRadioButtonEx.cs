/*
 * Subclass of CustomRadioButton whose Style picks the checked and unchecked images. The
 * constructor applies style 0, the only value with images; any other value keeps the current
 * images.
 */
using System.Drawing;
using CommonMessageForms.Properties;

namespace CustomControls
{
    public class CustomRadioButtonEx : CustomRadioButton
    {
        public CustomRadioButtonEx()
        {
            Style = 0;
        }

        public int Style
        {
            get { return _Sytle; }
            set
            {
                _Sytle = value;
                switch (_Sytle)
                {
                    case 0: // TIMESEARCH CHECK BOX
                        BackgroundImageSet = new Image[]
                            {
                                Resources.bottomframe_timesearch_radio_select,Resources.bottomframe_timesearch_radio
                            };
                        break;

                }
            }
        }
        private int _Sytle;
    }
}
