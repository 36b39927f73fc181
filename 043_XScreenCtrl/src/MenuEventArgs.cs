using System;
using CommonLib.Backup;
using System.Windows.Forms;

namespace XScreenCtrl
{
    public class MenuEventArgs : EventArgs
    {
        /// <summary>
        /// The flags are separate bools, so more than one action can be set in a single event;
        /// every field starts false, zero or null.
        /// </summary>
        public uint m_nScreenID;
        public uint m_nTileID;
        /// <summary>
        /// 打印
        /// </summary>
        public bool m_bPrint; 
        /// <summary>
        /// 抓拍
        /// </summary>
        public bool m_bCapture;
        /// <summary>
        /// 录像
        /// </summary>
        public bool m_bRecord;
        /// <summary>
        /// 属性
        /// </summary>
        public bool m_bProperites;
        /// <summary>
        /// 修改列表
        /// </summary>
        public bool m_bChangeList;
        /// <summary>
        /// 简易回放
        /// </summary>
        public bool m_bInstantPlayer;

        /// <summary>
        /// 事件时的播放时间
        /// </summary>
        public DateTime m_tRecTime;

        /// <summary>
        /// 影响的重播窗口
        /// </summary>
        public BaseReader m_PbReader;
        /// <summary>
        /// Starts as Guid.Empty, so a handler can see that no camera was set.
        /// </summary>
        public Guid m_nCamUID = Guid.Empty;
    }
}
