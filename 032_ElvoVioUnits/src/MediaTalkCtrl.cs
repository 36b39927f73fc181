/*
 * Serializable control pairing a 10-byte OID buffer with a media control value that starts at
 * TALK_STOP, plus frame bytes that start as null.
 */
using System;
using CommonLib;

namespace ElvoVio.Units
{
    [Serializable]
    public class MediaTalkCtrl : BaseCtrl
    {
        public byte[] m_btOID;

        public MEDIA_CONTROL m_nControl;

        public byte[] m_btFrameData;

        public MediaTalkCtrl()
        {
            this.m_nControl = MEDIA_CONTROL.TALK_STOP;
            this.m_btOID = new byte[10];
            this.m_btFrameData = null;
        }
    }
}
