/*
 * Event data for one decoded frame: the source media ID, its size, its recording time and the
 * frame bytes, filled in field by field after construction.
 */
using System;

namespace XScreenCtrl
{
    public class DecodedFrameEventArgs : EventArgs
    {
        public uint         m_nMediaID;
        /// <summary>
        /// 宽
        /// </summary>
        public ushort       m_nWidth;
        /// <summary>
        /// 高
        /// </summary>
        public ushort       m_nHeight;

        public CommonLib.SYSTEM_TIME       m_tRecTime;

        public byte[]       m_btFrame;

        public DecodedFrameEventArgs()
        { 
        }
    }
}
