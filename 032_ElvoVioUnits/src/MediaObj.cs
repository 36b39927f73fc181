/*
 * Serializable media unit carrying stream, media, frame and protocol types, a media ID and UID, an
 * OID buffer and a list of frame byte arrays. The constructor tags it with the MEDIA base type,
 * defaults the protocol to TCP and allocates a 10-byte OID and an empty frame list.
 */
using System;
using System.Collections.Generic;

namespace ElvoVio.Units
{
    [Serializable]
    public class MediaObj : BaseObj
    {
        public uint m_nMediaID;

        public uint m_nUID;

        public byte[] m_aOID;

        public STREAM_TYPE m_nStreamType;

        public MEDIA_TYPE m_nMediaType;

        public FRAME_TYPE m_nFrameType;

        public CLIENT_PROTOCOL_TYPE m_nPtclType;

        public bool m_bUseGOP;

        public bool m_bCovert;

        public List<byte[]> m_lstFrameData;

        public MediaObj()
        {
            this.m_nMediaID = 0u;
            this.m_nUID = 0u;
            this.m_nStreamType = STREAM_TYPE.NONE;
            this.m_nMediaType = MEDIA_TYPE.NONE;
            this.m_nFrameType = FRAME_TYPE.NONE;
            this.m_nPtclType = CLIENT_PROTOCOL_TYPE.TCP;
            this.m_bUseGOP = false;
            this.m_bCovert = false;
            this.m_nBaseType = BASE_OBJ_TYPE.MEDIA;
            this.m_aOID = new byte[10];
            this.m_lstFrameData = new List<byte[]>();
        }

        ~MediaObj()
        {
            this.m_aOID = null;
            this.m_lstFrameData = null;
        }

        /// <summary>
        /// MemberwiseClone copies references, so the clone shares the OID array and the frame list
        /// with the original, and a change to either shows in both.
        /// </summary>
        public MediaObj Copy()
        {
            return (MediaObj)base.MemberwiseClone();
        }
    }
}
