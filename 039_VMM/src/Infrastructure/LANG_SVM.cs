namespace VMM
{
    /// <summary>The ids of the VMM's texts in the language file (Language.GetText takes the id).</summary>
    public static class LANG_SVM
    {
        public const string IDS_CMS_CHECK_LOGOUT = "IDS_CMS_CHECK_LOGOUT";
        public const string IDS_CMS_LOGIN_FAIL_NUM = "IDS_CMS_LOGIN_FAIL_NUM";
        public const string IDS_CMS_LOGIN_TRY_AGAIN = "IDS_CMS_LOGIN_TRY_AGAIN";
        public const string IDS_CMS_LOGIN_USER_FULL = "IDS_CMS_LOGIN_USER_FULL";
        public const string IDS_CMS_MSG_FAIL_CONNECTION = "IDS_CMS_MSG_FAIL_CONNECTION";
        public const string IDS_CMS_MSG_SERVER_CHECK_ERROR = "IDS_CMS_MSG_SERVER_CHECK_ERROR";
        public const string IDS_CMS_POP_NOTMATCH_PW = "IDS_CMS_POP_NOTMATCH_PW";
        public const string IDS_CMS_POP_USER_CONFLICT = "IDS_CMS_POP_USER_CONFLICT";
        public const string IDS_CMS_POP_WRONG_ID = "IDS_CMS_POP_WRONG_ID";
        public const string IDS_SVM_ADD = "IDS_SVM_ADD";
        public const string IDS_SVM_ALARM_ALARM = "IDS_SVM_ALARM_ALARM";
        public const string IDS_SVM_ALARM_APP_DISAPP = "IDS_SVM_ALARM_APP_DISAPP";
        public const string IDS_SVM_ALARM_AUDIODETECTION = "IDS_SVM_ALARM_AUDIODETECTION";
        public const string IDS_SVM_ALARM_ENTERING = "IDS_SVM_ALARM_ENTERING";
        public const string IDS_SVM_ALARM_EXITING = "IDS_SVM_ALARM_EXITING";
        public const string IDS_SVM_ALARM_FACEDETECTING = "IDS_SVM_ALARM_FACEDETECTING";
        public const string IDS_SVM_ALARM_MOTION = "IDS_SVM_ALARM_MOTION";
        public const string IDS_SVM_ALARM_PASSING = "IDS_SVM_ALARM_PASSING";
        public const string IDS_SVM_ALARM_TAMPERING = "IDS_SVM_ALARM_TAMPERING";
        public const string IDS_SVM_ALARM_TRACKING = "IDS_SVM_ALARM_TRACKING";
        public const string IDS_SVM_ALARM_VIDEOANALYSIS = "IDS_SVM_ALARM_VIDEOANALYSIS";
        public const string IDS_SVM_ALARM_VIDEOLOSS = "IDS_SVM_ALARM_VIDEOLOSS";
        public const string IDS_SVM_CAMERA = "IDS_SVM_CAMERA";
        public const string IDS_SVM_CHECK_LOGOUT = "IDS_SVM_CHECK_LOGOUT";
        public const string IDS_SVM_DECODER = "IDS_SVM_DECODER";
        public const string IDS_SVM_DEFOCUS = "IDS_SVM_DEFOCUS";
        public const string IDS_SVM_DELETE = "IDS_SVM_DELETE";
        public const string IDS_SVM_DEVICE = "IDS_SVM_DEVICE";
        public const string IDS_SVM_DONTCARE = "IDS_SVM_DONTCARE";
        public const string IDS_SVM_ERROR_REGISTRATION_FAIL = "IDS_SVM_ERROR_REGISTRATION_FAIL";
        public const string IDS_SVM_ERROR_UNKNOWN = "IDS_SVM_ERROR_UNKNOWN";
        public const string IDS_SVM_MONITOR_LAYOUT = "IDS_SVM_MONITOR_LAYOUT";
        public const string IDS_SVM_MONITOR_SEQUENCE = "IDS_SVM_MONITOR_SEQUENCE";
        public const string IDS_SVM_MONITOR_SPOT = "IDS_SVM_MONITOR_SPOT";
        public const string IDS_SVM_MSG_CANNOT_SAVE_VMGINFO = "IDS_SVM_MSG_CANNOT_SAVE_VMGINFO";
        public const string IDS_SVM_MSG_CONNECTED = "IDS_SVM_MSG_CONNECTED";
        public const string IDS_SVM_MSG_DISCONNECTED = "IDS_SVM_MSG_DISCONNECTED";
        public const string IDS_SVM_MSG_ERROR_CHANGED_USERPW = "IDS_SVM_MSG_ERROR_CHANGED_USERPW";
        public const string IDS_SVM_MSG_ERROR_NOAUTHORITY_VIDEOWALL = "IDS_SVM_MSG_ERROR_NOAUTHORITY_VIDEOWALL";
        public const string IDS_SVM_MSG_ERR_CONNECTED_ANOTHER_SM = "IDS_SVM_MSG_ERR_CONNECTED_ANOTHER_SM";
        public const string IDS_SVM_MSG_NOMORE_USE_ID = "IDS_SVM_MSG_NOMORE_USE_ID";
        public const string IDS_SVM_MSG_SUCCEED_RESTART = "IDS_SVM_MSG_SUCCEED_RESTART";
        public const string IDS_SVM_MSG_WARNING_NOTADDWALL = "IDS_SVM_MSG_WARNING_NOTADDWALL";
        public const string IDS_SVM_RUN = "IDS_SVM_RUN";
        public const string IDS_SVM_SAVE = "IDS_SVM_SAVE";
        public const string IDS_SVM_STOP = "IDS_SVM_STOP";
        public const string IDS_SVM_TILE_SPOT = "IDS_SVM_TILE_SPOT";
        public const string IDS_SVM_VIDEO_WALL = "IDS_SVM_VIDEO_WALL";
        public const string IDS_SVM_VMG = "IDS_SVM_VMG";
        public const string IDS_SVM_WALL = "IDS_SVM_WALL";
        public const string IDS_SVM_WALL_LAYOUT = "IDS_SVM_WALL_LAYOUT";
        public const string IDS_SVM_WALL_SEQUENCE = "IDS_SVM_WALL_SEQUENCE";
        public const string IDS_SVM_WALL_SPOT = "IDS_SVM_WALL_SPOT";
    }
}
