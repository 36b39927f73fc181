/*
 * Event data that pairs a tile and media ID with a recording time, set directly through public
 * fields.
 */
using System;
using CommonLib;

namespace XScreenCtrl
{
    public class PlaybackEventArgs : EventArgs
    {
        public uint                 m_nTileID;
        public uint                 m_nMediaID;
        public SYSTEM_TIME          m_tRecTime;

        
        public PlaybackEventArgs()
        {
        }


    }
}
