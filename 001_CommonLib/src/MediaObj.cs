using System;
using System.Collections.Generic;

namespace CommonLib
{
    // Media Information
    [Serializable]
    public class MediaObj : BaseObj
    {
        public uint m_nMediaID;         // (private) serial number - constructor
        public uint m_nUID;             // (private) user id - SetIDInfo()
        public byte[] m_aOID;           // (private) object id - SetIDInfo()	
        public STREAM_TYPE m_nStreamType;       // (private) stream type - constructor
        public MEDIA_TYPE m_nMediaType;         // (private) media type - constructor
        public FRAME_TYPE m_nFrameType;         // (private) frame type - constructor
        public CLIENT_PROTOCOL_TYPE m_nPtclType;     // (private) protocol type - SetIDInfo()
        public bool m_bUseGOP;                  // (private) use iframe - constructor
        public bool m_bCovert;                  // (private) covert type - constructor
        public List<byte[]> m_lstFrameData;     // (private) frame array - SetStream
        public List<BaseFrame> m_lstFrame = new List<BaseFrame>();  // the frames as objects
        public uint m_nSessID;                  // session the media came in on
        public uint m_nMediaControlID;          // sequence id of the media control it answers
        public uint m_nScreenID;                // screen (monitor) it is shown on
        public CommonLib.Control.MetaInfo m_MetaInfo;   // meta data of the frames
        public RES_CODE m_nResCode;             // result the media carries (an error instead of frames)
        public uint m_nViewMode;                // view mode the gateway sent with the frames

        /// <summary>
        /// m_lstFrame is already created by its field initializer before this body runs. m_MetaInfo
        /// stays null until assigned.
        /// </summary>
        public MediaObj()
        {
            m_nMediaID = 0;
            m_nUID = 0;
            m_nStreamType = STREAM_TYPE.NONE;
            m_nMediaType = MEDIA_TYPE.NONE;
            m_nFrameType = FRAME_TYPE.NONE;
            m_nPtclType = CLIENT_PROTOCOL_TYPE.TCP;
            m_bUseGOP = false;
            m_bCovert = false;

            m_nBaseType = BASE_OBJ_TYPE.MEDIA;

            // The object id is a fixed 10-byte buffer and stays zero-filled until it is set.
            m_aOID = new byte[10];
            m_lstFrameData = new List<byte[]>();
        }

        /// <summary>
        /// The finalizer only drops references. It frees nothing that the GC would not reclaim
        /// anyway.
        /// </summary>
        ~MediaObj()
        {
            m_aOID = null;
            m_lstFrameData = null;
        }

        public MediaObj Copy()
        {
            // This is a shallow copy. The clone shares m_aOID, m_lstFrameData and m_lstFrame with
            // the original, so writing into any of them affects both objects.
            return (MediaObj)MemberwiseClone();
        }
    }
}
