namespace XTile
{
    /// <summary>
    /// The OSD icons VideoRender draws, as positions in the common texture list
    /// (m_lstTexture, loaded in COMMON_TEXTURE_INDEX order), so each is the matching texture index.
    /// </summary>
    public enum OSD_ICON
    {
        DRAW_RECT           = COMMON_TEXTURE_INDEX.WHITE,
        ARROW_UP            = COMMON_TEXTURE_INDEX.ARROW_UP,
        ARROW_DOWN          = COMMON_TEXTURE_INDEX.ARROW_DOWN,
        ARROW_LEFT          = COMMON_TEXTURE_INDEX.ARROW_LEFT,
        ARROW_RIGHT         = COMMON_TEXTURE_INDEX.ARROW_RIGHT,
        PTZ_NORMAL          = COMMON_TEXTURE_INDEX.ICON_PTZ,
        PTZ_D51XX_Q60XX     = COMMON_TEXTURE_INDEX.ICON_PTZ_DOME,
        PTZ_Q6000_E         = COMMON_TEXTURE_INDEX.ICON_PTZ_HOUSING,
        PTZ_P55XX_P56XX     = COMMON_TEXTURE_INDEX.ICON_PTZ_BOX,
        SPEAKER             = COMMON_TEXTURE_INDEX.ICON_SOUND,
        MIC                 = COMMON_TEXTURE_INDEX.ICON_MIC,
        ALARM               = COMMON_TEXTURE_INDEX.ICON_ALARM,
        MOTION              = COMMON_TEXTURE_INDEX.ICON_MOTION,
        RECORD              = COMMON_TEXTURE_INDEX.ICON_REC,
        DEVICE              = COMMON_TEXTURE_INDEX.ICON_DEVICE_REC,
        AUDIO_DETECT        = COMMON_TEXTURE_INDEX.ICON_AUDIO_DETECT,
        FOG                 = COMMON_TEXTURE_INDEX.EVENT_FOG_DETECT,
        BACKGROUND_LEFT     = COMMON_TEXTURE_INDEX.ICON_BG_LEFT,
        BACKGROUND_MID      = COMMON_TEXTURE_INDEX.ICON_BG_CENTER,
        BACKGROUND_RIGHT    = COMMON_TEXTURE_INDEX.ICON_BG_RIGHT,
    }
}
