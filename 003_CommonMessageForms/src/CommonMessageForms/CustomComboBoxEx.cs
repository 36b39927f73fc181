/*
 * Presets a CustomComboBox with a fixed skin and, for styles 1 to 16, a fixed item list. Setting
 * Style always reapplies the same image sets, list and text colors, margin, scroll bar images and
 * search mode, then the switch adds that style's items. Items are appended with Add and nothing
 * clears them, so each further Style assignment adds to the existing list.
 */
using System;
using CommonMessageForms.Properties;
using System.Drawing;
using CommonLib;

namespace CommonMessageForms
{
    public class CustomComboBoxEx : CustomComboBox
    {
        /// <summary>
        /// -1 means no preset items; the constructor assigns it so every instance gets the skin.
        /// </summary>
        int _Sytle = -1;

        public CustomComboBoxEx()
        {
            // Runs the Style setter; _StartPaint is still false here, so no bitmap is built until
            // the first paint.
            Style = -1;
        }

        public int Style
        {
            get 
            {
                return _Sytle;
            }
            set 
            {
                _Sytle = value;

                #region UI

                BackgroundImageSet = new Image[] { Resources.popup_inputbox_left, Resources.popup_inputbox_center };

                // Element 0 is null, so the button hit width falls back to 15 pixels.
                DropDownAreaImageSet = new Image[] { null, Resources.popup_input_dropdown_btn };


                // Background, border, separator and highlight, in the order CustomComboBox reads
                // them.
                DropDownListColor = new Color[] { Color.FromArgb(205, 205, 205), Color.FromArgb(177, 177, 177), Color.FromArgb(220, 220, 220), Color.FromArgb(31, 141, 226) };
                // Entries 0 to 2 serve the normal, hover and open states.
                ForeColorSet = new Color[] { Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(153, 153, 153) };

                // Set after the image sets, because this setter lays out the text label, which
                // reads them when the control is visible.
                HorizontalMargin = 10;
                
                ScrollAreaImage = Resources.popup_scroll_area_bg;                
                ThumbBottomImage = Resources.popup_scroll_control_bottom;
                ThumbBottomSpanImage = Resources.popup_scroll_control_bg;
                ThumbMiddleImage = Resources.popup_scroll_control_dot;
                ThumbTopImage = Resources.popup_scroll_control_top;
                ThumbTopSpanImage = Resources.popup_scroll_control_bg;

                // With search enabled, only a press on the right-hand button area opens the list.
                SearchEnabled = true;



                // The skin is the same for every style; case 0 repeats the values above, and the
                // other cases only add items.
                switch (_Sytle)
                {
                        // EditText

                    case 0: //Default
                        BackgroundImageSet = new Image[] { Resources.popup_inputbox_left, Resources.popup_inputbox_center };
                        DropDownAreaImageSet = new Image[] { null, Resources.popup_input_dropdown_btn };

                        DropDownListColor = new Color[] { Color.FromArgb(205, 205, 205), Color.FromArgb(177, 177, 177), Color.FromArgb(220, 220, 220), Color.FromArgb(31, 141, 226) };
                        ForeColorSet = new Color[] { Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(153, 153, 153) };

                        HorizontalMargin = 10;

                        ScrollAreaImage = Resources.popup_scroll_area_bg;
                        ThumbBottomImage = Resources.popup_scroll_control_bottom;
                        ThumbBottomSpanImage = Resources.popup_scroll_control_bg;
                        ThumbMiddleImage = Resources.popup_scroll_control_dot;
                        ThumbTopImage = Resources.popup_scroll_control_top;
                        ThumbTopSpanImage = Resources.popup_scroll_control_bg;

                        SearchEnabled = true;

                        break;

                        // ComboBox

                    case 1: //date_format

                        // Formatted once from the current clock when Style is set, so these sample
                        // strings do not advance later.
                        Add(DateTime.Now.ToString("yyyy-MM-dd"));
                        Add(DateTime.Now.ToString("MM-dd-yyyy"));
                        Add(DateTime.Now.ToString("dd-MM-yy"));

                        break;

                    case 2: //time_format

                        // In .NET, hh is the 12-hour clock, and these formats carry no AM/PM
                        // marker.
                        Add(DateTime.Now.ToString("hh:mm:ss"));
                        Add(DateTime.Now.ToString("hh:mm"));

                        break;

                    case 3: //Language

                        // Each name is a separate item; SelectedIndex gives its position in this
                        // order, and GetSelectedObject returns the string.
                        Add("English");
                        Add("한국어");
                        Add("中文");
                        Add("Hrvatski");             
                        Add("Český");                   
                        Add("Danske");                   
                        Add("Nederlands");
                        Add("suomi");                            
                        Add("Français");                 
                        Add("Deutsch");                  
                        Add("Ελληνικά");
                        Add("Magyar");                 
                        Add("Italiano");                  
                        Add("日本語");
                        Add("norske");
                        Add("Polski");                 
                        Add("Português");                
                        Add("Română");
                        Add("Русский");
                        Add("Српски");                   
                        Add("Español");                  
                        Add("Svenska");
                        Add("Türk");

                        break;

                    case 4: //DayOfWeek
                        Add("Sunday");
                        Add("Monday");
                        Add("Tuesday");
                        Add("Wednesday");
                        Add("Thursday");
                        Add("Friday");
                        Add("Saturday");

                        break;

                    case 5: //RepeatSet
                        Add("Everymonth");
                        Add("Everyweek");
                        Add("Everyday");

                        break;


                    case 6: //Repeat
                        Add("Everyday");
                        Add("Everyweek");

                        break;

                    case 7: // DeleteInput
                        // Plain display strings; SelectedIndex reports the position, so reordering
                        // these entries changes which index stands for which value.
                        Add("7일");
                        Add("15일");
                        Add("30일");
                        break;

                    case 8: // AutoUpdate
                        Add("5초");
                        Add("10초");
                        Add("15초");
                        Add("20초");
                        Add("30초");
                        Add("40초");
                        Add("50초");
                        Add("60초");
                        break;

                    case 9: // AutoCapture
                        Add("10초");
                        Add("20초");
                        Add("30초");
                        break;

                    case 10: // AutoCapture
                        Add("1분");
                        Add("2분");
                        Add("3분");
                        Add("4분");
                        Add("5분");
                        break;

                    case 11: // Alarm
                        Add("Off");
                        Add("5 Sec");
                        Add("10 Sec");
                        Add("20 Sec");
                        Add("30 Sec");
                        Add("Continuous");
                        break;

                    case 12: // PreventTimeAndAutoCapture
                        Add("10초");
                        Add("15초");
                        Add("20초");
                        Add("30초");
                        Add("40초");
                        Add("50초");
                        Add("60초");
                        break;

                    case 13:
                        Add("1 분");
                        Add("2 분");
                        Add("3 분");
                        Add("4 분");
                        Add("5 분");
                        Add("6 분");
                        Add("7 분");
                        Add("8 분");
                        Add("9 분");
                        Add("10 분");
                        break;

                    case 14: // Disk Full Overwrite
                        Add("On");
                        Add("Off");
                        break;

                    case 15: // DVS
                        Add("Off");
                        Add("5 Min");
                        Add("10 Min");
                        Add("15 Min");
                        break;

                    case 16:
                        Add("한번");
                        Add("연속");
                        break;

                    // Unlisted styles, including the constructor's -1, keep the skin and add no
                    // items.
                    default:
                        break;
                }
                #endregion
            }
        }
    }
}
