namespace CommonLib
{
    /// <summary>
    /// PTZ 기능
    /// </summary>
    public enum PTZ_CAP
    {
        /// <summary>
        /// 지원하지 않는 기능입니다.
        /// </summary>
        NONE = 0,

        /// <summary>
        /// 카메라 PAN 기능을 조정합니다.
        /// </summary>
        PAN = 1 << 0,

        /// <summary>
        /// 카메라 TILT 기능을 조정합니다.
        /// </summary>
        TILT = 1 << 1,

        /// <summary>
        /// 카메라 ZOOM 기능을 조정합니다.
        /// </summary>
        ZOOM = 1 << 2,

        /// <summary>
        /// 카메라 IRIS 기능을 조정합니다.
        /// </summary>
        IRIS = 1 << 3,

        /// <summary>
        /// 카메라 FOCUS 기능을 조정합니다.
        /// </summary>
        FOCUS = 1 << 4,

        /// <summary>
        /// 카메라 POWER ON/OFF 기능을 조정합니다.
        /// </summary>
        POWER = 1 << 5,

        /// <summary>
        /// PRESET 을 지원합니다.
        /// </summary>
        PRESET = 1 << 6,

        /// <summary>
        /// PTZ FUNCTION 을 지원합니다.
        /// </summary>
        FUNCTION = 1 << 7,

        /// <summary>
        /// MENU SETUP 을 지원합니다.
        /// </summary>
        MENU = 1 << 8,

        /// <summary>
        /// 밝기를 조정합니다.
        /// </summary>
        BRIGHTNESS = 1 << 9,

        /// <summary>
        /// 대비를 조정합니다.
        /// </summary>
        CONTRAST = 1 << 10,

        /// <summary>
        /// 속도를 조정합니다.
        /// </summary>
        SPEED = 1 << 11,

        /// <summary>
        /// 트래킹을 지원합니다.
        /// </summary>
        FREE_MOVE = 1 << 12,

        /// <summary>
        /// 스피드 줌을 지원합니다.
        /// </summary>
        SPEED_ZOOM = 1 << 13,

        /// <summary>
        /// 비율 줌을 지원합니다.
        /// </summary>
        AREA_ZOOM = 1 << 14,

        /// <summary>
        /// Autopan 기능을 지원합니다.
        /// </summary>
        AUTOPAN = 1 << 15,

        /// <summary>
        /// Scan 기능을 지원합니다.
        /// </summary>
        SCAN = 1 << 16,

        /// <summary>
        /// Pattern 기능을 지원합니다.
        /// </summary>
        PATTERN = 1 << 17,

        /// <summary>
        /// Swing 기능을 지원합니다.
        /// </summary>
        SWING = 1 << 18,

        /// <summary>
        /// Tour 기능을 지원합니다.
        /// </summary>
        TOUR = 1 << 19,

        /// <summary>
        /// Auto Run 기능을 지원합니다.
        /// </summary>
        AUTORUN = 1 << 20,

        /// <summary>
        /// 카메라의 현재 위치 정보 얻기를 지원합니다.
        /// </summary>
        GET_POS = 1 << 21,

        /// <summary>
        /// 카메라의 현재 위치 정보 설정하기는 지원합니다.
        /// </summary>
        SET_POS = 1 << 22,

        /// <summary>
        /// 카메라의 현재 속도 정보 얻기를 지원합니다.
        /// </summary>
        GET_POS_SPEED = 1 << 23,

        /// <summary>
        /// 카메라의 현재 속도 정보 설정하기를 지원합니다.
        /// </summary>
        SET_POS_SPEED = 1 << 24,
        PTZ_COORD_ABS = 33554432,
    }
}
