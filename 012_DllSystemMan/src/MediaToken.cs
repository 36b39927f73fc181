/*
 * Groups a media ID, requesting manager, listen flag, screen ID and media callback into one
 * record.
 */
using System;


using CommonLib.Channels;
using CommonLib;
using CommonLib.IManager;

namespace DllSystemMan
{
    class MediaToken
    {
        public UInt32 m_nMediaID;
        public MAN_TYPE m_nReqMan;
        public bool m_bListen;
        public DeleOnMedia D_OnMedia;
        public UInt32 m_nScreenID;
    }
}
