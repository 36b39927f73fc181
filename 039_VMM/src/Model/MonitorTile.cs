using System;
using CommonLib;
using CommonLib.Channels;

namespace VMM
{
    /// <summary>What one wall monitor (one sheet cell) shows: its monitor, source and layout.</summary>
    public class MonitorTile
    {
        public uint nWallMonitorIndex;
        public uint nSourceIndex;
        public uint nDecoderMonitorIndex;
        public uint nMonitorIndex;
        public uint nRow;
        public uint nColumn;
        public Guid LayoutItemUuid = Guid.Empty;
        public Guid DecoderUuid = Guid.Empty;
        public string strMLName = "";
        public string strItemInfo = "";
        public string strSourceName = "";
        public MONITOR_ITEM_TYPE nItemType;
        public SVM_DEVICE_TYPE nDeviceType;
        public DECODER_TYPE nDecoderType;
        public LAYOUT_TYPE nLayoutType;
        public LAYOUT_PATTERN nLayoutPattern;
        public SCREEN_MODE nScreenMode;
        public SOURCE_TYPE nSourceType;
        public bool bCellLocked;
        public Layout layoutCameraGroup;

        /// <summary>A member-wise copy (the layout is shared).</summary>
        public MonitorTile Copy() { return (MonitorTile)MemberwiseClone(); }
    }

    /// <summary>One tile of a monitor layout: the camera a cell of the monitor shows.</summary>
    public class MLTile : MonitorTile
    {
        public Guid CamUuid = Guid.Empty;
        public uint nCellIndex;
        public string strCameraName = "";
        public string strDeviceName = "";
        public string strIPPort = "";

        public new MLTile Copy() { return (MLTile)MemberwiseClone(); }
    }
}
