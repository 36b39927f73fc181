namespace CommonLib.Channels
{
    /// <summary>
    /// Bit flags in a 64-bit value. Camera kinds use the low byte plus 256, sensors use bits 16 to
    /// 19, and relays start at bit 32. Relay values do not fit in 32 bits, so store or cast this
    /// type only as a 64-bit integer.
    /// </summary>
    public enum CHANNEL_SUB_TYPE : ulong
    {
        NONE = 0ul,
        CAMERA_BOX = 1ul,
        CAMERA_DOME = 2ul,
        CAMERA_PTZ = 4ul,
        CAMERA_PT_DRIVER = 8ul,
        CAMERA_FISHEYE = 16ul,
        CAMERA_IMMERVISION = 32ul,
        CAMERA_PANORAMA = 64ul,
        CAMERA_TS_CHANNEL = 256ul,
        SENSOR_IR_DETECT = 0x10000ul,
        SENSOR_INTRUSION_DETECT = 0x20000ul,
        SENSOR_DOOR = 0x40000ul,
        SENSOR_INTERCOM = 0x80000ul,
        RELAY_LIGHT = 0x100000000ul,
        RELAY_SIREN = 0x200000000ul,
        RELAY_DOOR = 0x400000000ul,
        RELAY_BEEP = 0x800000000ul,
        RELAY_AUX = 0x1000000000ul,
        D51XX,
        P55XX,
        P56XX,
        Q6000_E,
        SUB_CHANNEL_180,
        SUB_CHANNEL_360,
        SUB_CHANNEL_360_LR,
        SUB_CHANNEL_360_UD,
        SUB_CHANNEL_FISHEYE,
        CHANNEL_SUB_TYPE_IPCAM,
        CHANNEL_SUB_TYPE_IPCAM_PT,
        FISHEYE,
        GENERAL,
        IMV,
        IMV_PTZ,
        IP_DEVICE,
        NORMAL_BALL_CAMERA,
        NORMAL_CAMERA,
        PANORAMA,
        PANORAMA_CAM,
        PANORAMA_PTZ,
        PAN_CAMERA,
        PTZ,
        PTZ_360_CAMERA,
        PTZ_CAMERA,
        VIDEO_CODEC
    }
}
