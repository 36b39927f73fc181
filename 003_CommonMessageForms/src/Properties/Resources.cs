using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace CommonMessageForms.Properties
{
    /// <summary>
    /// The part's images and icons. The art itself is not in the tree: each name gives a blank
    /// (transparent) placeholder of the same type, made in code; like a resource manager, each
    /// read gives a new instance.
    /// </summary>
    internal class Resources
    {
        internal Resources()
        {
        }

        private static Bitmap Blank()
        {
            Bitmap bmp = new Bitmap(16, 16, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.Transparent);
            return bmp;
        }

        /// <summary>A blank 16x16 icon (32-bit DIB in an ICO container: fully transparent).</summary>
        private static Icon BlankIcon()
        {
            const int size = 16;
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            int xorLen = size * size * 4, andLen = size * 4, dibLen = 40 + xorLen + andLen;
            w.Write((short)0); w.Write((short)1); w.Write((short)1);                 // ICONDIR
            w.Write((byte)size); w.Write((byte)size); w.Write((byte)0); w.Write((byte)0);
            w.Write((short)1); w.Write((short)32); w.Write(dibLen); w.Write(6 + 16);   // ICONDIRENTRY
            w.Write(40); w.Write(size); w.Write(size * 2); w.Write((short)1); w.Write((short)32);
            w.Write(0); w.Write(xorLen + andLen); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
            w.Write(new byte[xorLen]);                                              // transparent pixels
            for (int i = 0; i < andLen; i++) w.Write((byte)0xFF);                  // AND mask: all see-through
            ms.Position = 0;
            return new Icon(ms);
        }

        internal static Bitmap CALDAVIO_Console_splash1
        {
            get { return Blank(); }
        }

        internal static Bitmap ErrMsg
        {
            get { return Blank(); }
        }

        internal static Icon ErrMsg1
        {
            get { return BlankIcon(); }
        }

        internal static Bitmap InfoMsg
        {
            get { return Blank(); }
        }

        internal static Icon InfoMsg1
        {
            get { return BlankIcon(); }
        }

        internal static Bitmap QueMsg
        {
            get { return Blank(); }
        }

        internal static Icon QueMsg1
        {
            get { return BlankIcon(); }
        }

        internal static Bitmap bottomframe_timesearch_radio
        {
            get { return Blank(); }
        }

        internal static Bitmap bottomframe_timesearch_radio_select
        {
            get { return Blank(); }
        }

        internal static Icon dalbeRex
        {
            get { return BlankIcon(); }
        }

        internal static Bitmap header_setting_btn
        {
            get { return Blank(); }
        }

        internal static Bitmap loading_01
        {
            get { return Blank(); }
        }

        internal static Bitmap loading_02
        {
            get { return Blank(); }
        }

        internal static Bitmap loading_03
        {
            get { return Blank(); }
        }

        internal static Bitmap loading_04
        {
            get { return Blank(); }
        }

        internal static Bitmap loading_05
        {
            get { return Blank(); }
        }

        internal static Bitmap loading_06
        {
            get { return Blank(); }
        }

        internal static Bitmap loading_07
        {
            get { return Blank(); }
        }

        internal static Bitmap loading_08
        {
            get { return Blank(); }
        }

        internal static Bitmap loading_09
        {
            get { return Blank(); }
        }

        internal static Bitmap loading_10
        {
            get { return Blank(); }
        }

        internal static Bitmap loading_11
        {
            get { return Blank(); }
        }

        internal static Bitmap loading_12
        {
            get { return Blank(); }
        }

        internal static Bitmap login_body_bottom_btn
        {
            get { return Blank(); }
        }

        internal static Bitmap login_check_select
        {
            get { return Blank(); }
        }

        internal static Bitmap login_check_unselect
        {
            get { return Blank(); }
        }

        internal static Bitmap login_closebox
        {
            get { return Blank(); }
        }

        internal static Bitmap login_header_center
        {
            get { return Blank(); }
        }

        internal static Bitmap login_input_center
        {
            get { return Blank(); }
        }

        internal static Bitmap login_input_left
        {
            get { return Blank(); }
        }

        internal static Bitmap login_input_right
        {
            get { return Blank(); }
        }

        internal static Bitmap login_title
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_bottom_btn_center
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_bottom_btn_left
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_bottom_btn_right
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_close_btn
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_folder_load
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_header_bg
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_input_dropdown_btn
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_inputbox_center
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_inputbox_left
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_inputbox_right
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_list_input_center
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_list_input_left
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_list_input_right
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_list_select_over
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_list_select_push
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_progress
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_progress_bg
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_scroll_area_bg
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_scroll_control_bg
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_scroll_control_bottom
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_scroll_control_dot
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_scroll_control_shadow
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_scroll_control_top
        {
            get { return Blank(); }
        }

        internal static Bitmap popup_table_header_bg
        {
            get { return Blank(); }
        }

        internal static Bitmap setup_device_input_center
        {
            get { return Blank(); }
        }

        internal static Bitmap setup_device_input_left
        {
            get { return Blank(); }
        }

        internal static Bitmap setup_device_input_right
        {
            get { return Blank(); }
        }

        internal static Bitmap topframe_menu_extention_01
        {
            get { return Blank(); }
        }

        internal static Bitmap topframe_menu_extention_02
        {
            get { return Blank(); }
        }

        internal static Bitmap topframe_menu_extention_03
        {
            get { return Blank(); }
        }

        internal static Bitmap topframe_menu_extention_04
        {
            get { return Blank(); }
        }
    }
}
