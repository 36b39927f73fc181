/*
 * Defines an empty FarpointSpread class and AssignedMatrixSourceItem, which pairs a source number
 * with an optional decoder monitor and takes its display name and device type from that monitor.
 */
using CommonLib;
using System.Text;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace VMM
{
    public class FarpointSpread
    {
        public FarpointSpread()
        {

        }
    }


    public class AssignedMatrixSourceItem
    {
        int sourceNumber;
        CommonLib.Channels.DecoderMonitor decoderMonitor;

        string deviceType;
        public int SourceNumber
        {
            get { return sourceNumber; }
        }

        public CommonLib.Channels.DecoderMonitor DecoderMonitor
        {
            get { return this.decoderMonitor; }
        }

        public string DeviceType
        {
            get { return this.deviceType; }
            set { deviceType = value; }
        }

        string sourceName;
        public string SourceName
        {
            get { return this.sourceName; }
            set { sourceName = value; }
        }

        /// <summary>
        /// A null DecMonitor leaves the monitor unset and both SourceName and DeviceType as empty
        /// strings; otherwise the name comes from the monitor and the type becomes "Decoder".
        /// </summary>
        public AssignedMatrixSourceItem(int SrcNum, CommonLib.Channels.DecoderMonitor DecMonitor)
        {
            sourceNumber = SrcNum;
            sourceName = "";
            deviceType = "";


            if (null != DecMonitor)
            {
                decoderMonitor = DecMonitor;
                sourceName = DecMonitor.Name;
                deviceType = "Decoder";
            }
        }


        /// <summary>
        /// Replaces the monitor and copies its Name, but keeps the current DeviceType; DecMonitor
        /// must not be null because its Name is read.
        /// </summary>
        public void SetDecoderMonitorItem(CommonLib.Channels.DecoderMonitor DecMonitor)
        {
            decoderMonitor = DecMonitor;
            SourceName = decoderMonitor.Name;
        }
    }
}
