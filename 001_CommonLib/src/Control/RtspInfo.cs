/*
 * Links a video UID to a camera UUID for RTSP; Copy duplicates both value fields.
 */
using System;

namespace CommonLib.Control
{
    [System.Serializable]
    public class RtspInfo : BaseObj
    {
        public uint videoUID;
        public Guid cameraUuid;

        public RtspInfo()
        {
        }
        public RtspInfo Copy()
        {
            return (RtspInfo)MemberwiseClone();
        }
    }
}
