namespace CommonMenuControlLib.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CommonMenuControlLib.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap bottomframe_search_checkbox_btn {
            get {
                object obj = ResourceManager.GetObject("bottomframe_search_checkbox_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bottomframe_search_dropdown {
            get {
                object obj = ResourceManager.GetObject("bottomframe_search_dropdown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bottomframe_search_input_center {
            get {
                object obj = ResourceManager.GetObject("bottomframe_search_input_center", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bottomframe_search_input_left {
            get {
                object obj = ResourceManager.GetObject("bottomframe_search_input_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bottomframe_search_input_right {
            get {
                object obj = ResourceManager.GetObject("bottomframe_search_input_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bottomframe_timesearch_playbutton_play1_seq {
            get {
                object obj = ResourceManager.GetObject("bottomframe_timesearch_playbutton_play1_seq", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bottomframe_top_bg {
            get {
                object obj = ResourceManager.GetObject("bottomframe_top_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Bright {
            get {
                object obj = ResourceManager.GetObject("Bright", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btn_add_process {
            get {
                object obj = ResourceManager.GetObject("btn_add_process", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btn_viewer_event {
            get {
                object obj = ResourceManager.GetObject("btn_viewer_event", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btn_viewer_gis {
            get {
                object obj = ResourceManager.GetObject("btn_viewer_gis", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btn_viewer_left {
            get {
                object obj = ResourceManager.GetObject("btn_viewer_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btn_viewer_live {
            get {
                object obj = ResourceManager.GetObject("btn_viewer_live", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btn_viewer_right {
            get {
                object obj = ResourceManager.GetObject("btn_viewer_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btn_viewer_search {
            get {
                object obj = ResourceManager.GetObject("btn_viewer_search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btn_viewer_vam {
            get {
                object obj = ResourceManager.GetObject("btn_viewer_vam", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btn_viewer_vdm {
            get {
                object obj = ResourceManager.GetObject("btn_viewer_vdm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap close_btn {
            get {
                object obj = ResourceManager.GetObject("close_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap contrast_icon {
            get {
                object obj = ResourceManager.GetObject("contrast_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap digital_zoom_off {
            get {
                object obj = ResourceManager.GetObject("digital_zoom_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap digital_zoom_on {
            get {
                object obj = ResourceManager.GetObject("digital_zoom_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap frame_layout_arrow_down {
            get {
                object obj = ResourceManager.GetObject("frame_layout_arrow_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap frame_layout_arrow_left {
            get {
                object obj = ResourceManager.GetObject("frame_layout_arrow_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap frame_layout_arrow_right {
            get {
                object obj = ResourceManager.GetObject("frame_layout_arrow_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap frame_layout_arrow_up {
            get {
                object obj = ResourceManager.GetObject("frame_layout_arrow_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_healthcheck_btn {
            get {
                object obj = ResourceManager.GetObject("header_healthcheck_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_help_btn {
            get {
                object obj = ResourceManager.GetObject("header_help_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_lock_btn {
            get {
                object obj = ResourceManager.GetObject("header_lock_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_logout_btn {
            get {
                object obj = ResourceManager.GetObject("header_logout_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_logout_btn_dis_01 {
            get {
                object obj = ResourceManager.GetObject("header_logout_btn_dis_01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_logout_btn_dis_02 {
            get {
                object obj = ResourceManager.GetObject("header_logout_btn_dis_02", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_notice_btn {
            get {
                object obj = ResourceManager.GetObject("header_notice_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_setting_btn {
            get {
                object obj = ResourceManager.GetObject("header_setting_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_tab_live {
            get {
                object obj = ResourceManager.GetObject("header_tab_live", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_tab_search {
            get {
                object obj = ResourceManager.GetObject("header_tab_search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_tab_vam {
            get {
                object obj = ResourceManager.GetObject("header_tab_vam", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_tab_vdm {
            get {
                object obj = ResourceManager.GetObject("header_tab_vdm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap help_btn {
            get {
                object obj = ResourceManager.GetObject("help_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_AudioBroadCast {
            get {
                object obj = ResourceManager.GetObject("icon_AudioBroadCast", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_VMController_console {
            get {
                object obj = ResourceManager.GetObject("icon_VMController_console", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_VMController_dim {
            get {
                object obj = ResourceManager.GetObject("icon_VMController_dim", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_VMController_normal {
            get {
                object obj = ResourceManager.GetObject("icon_VMController_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_VMController_over {
            get {
                object obj = ResourceManager.GetObject("icon_VMController_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_VMController_press {
            get {
                object obj = ResourceManager.GetObject("icon_VMController_press", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap leftframe_monitorlayout_49 {
            get {
                object obj = ResourceManager.GetObject("leftframe_monitorlayout_49", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap leftframe_monitorlayout_64 {
            get {
                object obj = ResourceManager.GetObject("leftframe_monitorlayout_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap login_close_button {
            get {
                object obj = ResourceManager.GetObject("login_close_button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap maximum__btn {
            get {
                object obj = ResourceManager.GetObject("maximum__btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mic_set {
            get {
                object obj = ResourceManager.GetObject("mic_set", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minimum_btn {
            get {
                object obj = ResourceManager.GetObject("minimum_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_1 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_10_1_9 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_10_1_9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_10_2_8 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_10_2_8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_12 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_12_1_11 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_12_1_11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_12_16_9 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_12_16_9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_13 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_13", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_16 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_17_1_16 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_17_1_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_20_16_9 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_20_16_9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_21_1_20 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_21_1_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_25 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_25", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_30_16_9 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_30_16_9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_36 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_36", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_4 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_49 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_49", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_6 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_6_16_9 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_6_16_9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_64 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_8 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_9 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_map_1_11 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_map_1_11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_map_1_12 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_map_1_12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_map_1_16 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_map_1_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_map_1_20 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_map_1_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_map_1_3 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_map_1_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_map_1_4 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_map_1_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_map_1_5 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_map_1_5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_map_1_7 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_map_1_7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_map_1_9 {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_map_1_9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_map_change {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_map_change", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipoopup_screendivision_map_free {
            get {
                object obj = ResourceManager.GetObject("minipoopup_screendivision_map_free", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipopup_bar_activeline_center {
            get {
                object obj = ResourceManager.GetObject("minipopup_bar_activeline_center", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipopup_bar_activeline_left {
            get {
                object obj = ResourceManager.GetObject("minipopup_bar_activeline_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipopup_bar_activeline_right {
            get {
                object obj = ResourceManager.GetObject("minipopup_bar_activeline_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipopup_bar_bright_left_icon {
            get {
                object obj = ResourceManager.GetObject("minipopup_bar_bright_left_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipopup_bar_bright_right_icon {
            get {
                object obj = ResourceManager.GetObject("minipopup_bar_bright_right_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipopup_bar_bright_right_icon1 {
            get {
                object obj = ResourceManager.GetObject("minipopup_bar_bright_right_icon1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipopup_bar_contrast_left_icon {
            get {
                object obj = ResourceManager.GetObject("minipopup_bar_contrast_left_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipopup_bar_contrast_right_icon {
            get {
                object obj = ResourceManager.GetObject("minipopup_bar_contrast_right_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipopup_bar_sound_left_icon {
            get {
                object obj = ResourceManager.GetObject("minipopup_bar_sound_left_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipopup_bar_sound_right_icon {
            get {
                object obj = ResourceManager.GetObject("minipopup_bar_sound_right_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipopup_control_bar_bg {
            get {
                object obj = ResourceManager.GetObject("minipopup_control_bar_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipopup_control_bar_controller {
            get {
                object obj = ResourceManager.GetObject("minipopup_control_bar_controller", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipopup_control_bar_default_btn {
            get {
                object obj = ResourceManager.GetObject("minipopup_control_bar_default_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minipopup_framearrow_up {
            get {
                object obj = ResourceManager.GetObject("minipopup_framearrow_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap minus_set {
            get {
                object obj = ResourceManager.GetObject("minus_set", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap out_set {
            get {
                object obj = ResourceManager.GetObject("out_set", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap out_set1 {
            get {
                object obj = ResourceManager.GetObject("out_set1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pattern {
            get {
                object obj = ResourceManager.GetObject("pattern", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap plus_set {
            get {
                object obj = ResourceManager.GetObject("plus_set", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap popup_close_btn {
            get {
                object obj = ResourceManager.GetObject("popup_close_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap popup_header_bg {
            get {
                object obj = ResourceManager.GetObject("popup_header_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap popupclose {
            get {
                object obj = ResourceManager.GetObject("popupclose", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap power {
            get {
                object obj = ResourceManager.GetObject("power", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap preset {
            get {
                object obj = ResourceManager.GetObject("preset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap print_set {
            get {
                object obj = ResourceManager.GetObject("print_set", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap rec_set {
            get {
                object obj = ResourceManager.GetObject("rec_set", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recdevice_set {
            get {
                object obj = ResourceManager.GetObject("recdevice_set", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap save_set {
            get {
                object obj = ResourceManager.GetObject("save_set", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap scan {
            get {
                object obj = ResourceManager.GetObject("scan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap scroll_bar01 {
            get {
                object obj = ResourceManager.GetObject("scroll_bar01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap scroll_bar01_horizontal {
            get {
                object obj = ResourceManager.GetObject("scroll_bar01_horizontal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap scroll_bar03 {
            get {
                object obj = ResourceManager.GetObject("scroll_bar03", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap scroll_bar03_horizontal {
            get {
                object obj = ResourceManager.GetObject("scroll_bar03_horizontal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap search_minipopup_search_basic {
            get {
                object obj = ResourceManager.GetObject("search_minipopup_search_basic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap search_minipopup_search_folder {
            get {
                object obj = ResourceManager.GetObject("search_minipopup_search_folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap search_minipopup_search_pos {
            get {
                object obj = ResourceManager.GetObject("search_minipopup_search_pos", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap search_minipopup_search_smart {
            get {
                object obj = ResourceManager.GetObject("search_minipopup_search_smart", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap search_topframe_search_basic {
            get {
                object obj = ResourceManager.GetObject("search_topframe_search_basic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap sequence_set {
            get {
                object obj = ResourceManager.GetObject("sequence_set", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap setting__btn {
            get {
                object obj = ResourceManager.GetObject("setting__btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap setup_minipopup_screendivision_selected {
            get {
                object obj = ResourceManager.GetObject("setup_minipopup_screendivision_selected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap setup_top_tab_bg {
            get {
                object obj = ResourceManager.GetObject("setup_top_tab_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap speaker_set {
            get {
                object obj = ResourceManager.GetObject("speaker_set", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap temp_img_RemoteConnect {
            get {
                object obj = ResourceManager.GetObject("temp_img_RemoteConnect", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap top_header_bg {
            get {
                object obj = ResourceManager.GetObject("top_header_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap top_window_bg {
            get {
                object obj = ResourceManager.GetObject("top_window_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_alarm {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_alarm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_capture {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_capture", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_contrast {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_contrast", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_extention {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_extention", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_extention_01 {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_extention_01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_extention_02 {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_extention_02", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_extention_03 {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_extention_03", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_extention_04 {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_extention_04", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_full_screen {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_full_screen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_light {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_light", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_line {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_line", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_mic {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_mic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_osd {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_osd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_osd_off {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_osd_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_otsb_ {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_otsb_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_pos_on {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_pos_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_print {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_print", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_rec {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_rec", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_screen_delete {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_screen_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_screen_division {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_screen_division", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_select_rec {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_select_rec", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_sequence {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_sequence", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_sequence_off {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_sequence_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_sound {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_sound", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_speaker {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_speaker", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_zoom_in {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_zoom_in", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_zoom_out {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_zoom_out", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap topframe_menu_zoom_restore {
            get {
                object obj = ResourceManager.GetObject("topframe_menu_zoom_restore", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap verificationButton {
            get {
                object obj = ResourceManager.GetObject("verificationButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap viewall_set {
            get {
                object obj = ResourceManager.GetObject("viewall_set", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap volumn_icon {
            get {
                object obj = ResourceManager.GetObject("volumn_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap window_title_dalberex {
            get {
                object obj = ResourceManager.GetObject("window_title_dalberex", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
