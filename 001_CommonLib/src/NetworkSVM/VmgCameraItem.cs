using System;

namespace CommonLib.SVM
{
    /// <summary>
    /// A camera of a VMG playback request (REQ_VMG_PLAYBACK_CAMERA): the tile's camera item,
    /// whose playback media id SystemMan swaps for its agent's before forwarding.
    /// </summary>
    [Serializable]
    public class VmgCameraItem : BaseObj
    {
        public CameraItem m_CameraItem = new CameraItem();
    }
}

namespace CommonLib.VmsConfig
{
    /// <summary>Reasons a logout event/request carries in m_nParam.</summary>
    public enum ErrorCode
    {
        NONE = 0,
        USER_CHANGE_PASSWORD,
        ADMIN_LOGON_ERROR,
        USER_NOT_INSTALL,
    }
}
