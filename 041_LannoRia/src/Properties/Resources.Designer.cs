namespace LannoRia.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap MapControlBar
        {
            get
            {
                object obj = ResourceManager.GetObject("MapControlBar", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_header_angle_center
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_header_angle_center", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_header_angle_left
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_header_angle_left", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_header_angle_right
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_header_angle_right", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_header_bg
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_header_bg", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_header_bg_dropshadow
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_header_bg_dropshadow", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_header_dropdown_bg_center
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_header_dropdown_bg_center", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_header_dropdown_bg_left
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_header_dropdown_bg_left", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_header_dropdown_bldg
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_header_dropdown_bldg", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_header_dropdown_btn
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_header_dropdown_btn", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_header_return_2d
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_header_return_2d", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_header_return_3d
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_header_return_3d", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_zoom_bar_bg_center
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_zoom_bar_bg_center", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_zoom_bar_bg_left
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_zoom_bar_bg_left", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_zoom_bar_bg_right
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_zoom_bar_bg_right", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_zoom_bar_btn_control
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_zoom_bar_btn_control", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_zoom_bar_btn_minus
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_zoom_bar_btn_minus", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_zoom_bar_btn_plus
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_zoom_bar_btn_plus", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap mapview_zoom_bar_select_area
        {
            get
            {
                object obj = ResourceManager.GetObject("mapview_zoom_bar_select_area", resourceCulture);
                return (Bitmap) obj;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager("LannoRia.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        internal static Bitmap scroll_area
        {
            get
            {
                object obj = ResourceManager.GetObject("scroll_area", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap scroll_bar01
        {
            get
            {
                object obj = ResourceManager.GetObject("scroll_bar01", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap scroll_bar02
        {
            get
            {
                object obj = ResourceManager.GetObject("scroll_bar02", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap scroll_bar03
        {
            get
            {
                object obj = ResourceManager.GetObject("scroll_bar03", resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap scroll_center
        {
            get
            {
                object obj = ResourceManager.GetObject("scroll_center", resourceCulture);
                return (Bitmap) obj;
            }
        }
    }
}
