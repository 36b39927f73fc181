using System.Drawing;

namespace DllInstantMan
{
    /// <summary>
    /// The viewer's art. The images are absent: each is a blank placeholder bitmap; the
    /// window icon is a blank icon.
    /// </summary>
    internal static class Resource
    {
        private static Bitmap Blank()
        {
            return new Bitmap(4, 4);
        }

        internal static Bitmap Repeat_play { get { return Blank(); } }
        internal static Bitmap line { get { return Blank(); } }
        internal static Bitmap popup_bottomframe_search_btn { get { return Blank(); } }
        internal static Bitmap popup_close_btn { get { return Blank(); } }
        internal static Bitmap popup_contents_btn_center { get { return Blank(); } }
        internal static Bitmap popup_contents_btn_left { get { return Blank(); } }
        internal static Bitmap popup_contents_btn_right { get { return Blank(); } }
        internal static Bitmap popup_header_bg { get { return Blank(); } }
        internal static Bitmap popup_instant_play_box_center { get { return Blank(); } }
        internal static Bitmap popup_instant_play_box_center_Small { get { return Blank(); } }
        internal static Bitmap popup_instant_play_box_left { get { return Blank(); } }
        internal static Bitmap popup_instant_play_box_left_Small { get { return Blank(); } }
        internal static Bitmap popup_instant_play_box_right { get { return Blank(); } }
        internal static Bitmap popup_instant_play_box_right_Small { get { return Blank(); } }
        internal static Bitmap popup_instant_play_msg_center { get { return Blank(); } }
        internal static Bitmap popup_instant_play_zoom_in { get { return Blank(); } }
        internal static Bitmap popup_instant_play_zoom_out { get { return Blank(); } }
        internal static Bitmap popup_instant_play_zoom_restore { get { return Blank(); } }
        internal static Bitmap popup_window_bg_active { get { return Blank(); } }
        internal static Bitmap popup_window_bg_disactive { get { return Blank(); } }

        internal static Icon dalbeRex
        {
            get
            {
                using (Bitmap bmp = new Bitmap(16, 16))
                    return Icon.FromHandle(bmp.GetHicon());
            }
        }
    }
}
