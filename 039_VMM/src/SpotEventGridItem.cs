/*
 * Holds one row of a spot event grid: a number, device, event and output name, plus the sender's
 * Guid and a log type flag. It raises PropertyChanged only when Number or EventName is set, so
 * bound views refresh just those columns.
 */
using System;
using System.ComponentModel;

namespace VMM
{
    public class SpotEventGridItem : INotifyPropertyChanged
    {
        private uint _Number;
        public uint Number
        {
            get { return _Number; }
            set
            {   _Number = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Number"));
            }
        }

        private string _DeviceName;
        public string DeviceName
        {
            get { return _DeviceName; }
            // No change notification is raised here or for OutputName, so later changes to them
            // will not reach a bound view.
            set { _DeviceName = value; }
        }

        private string _EventName;
        public string EventName
        {
            get { return _EventName; }
            set
            {   _EventName = value;
                OnPropertyChanged(new PropertyChangedEventArgs("EventName"));
            }
        }

        private string _OutputName;
        public string OutputName
        {
            get { return _OutputName; }
            set { _OutputName = value; }
        }

        public Guid m_EventSenderUuid           = Guid.Empty;
        public CommonLib.LOG_TYPE m_nEventFlag  = CommonLib.LOG_TYPE.T_LOG_ON_EVENT;

        public SpotEventGridItem(uint Number, string strDeviceName, string strEventName, Guid eventSenderUuid, CommonLib.LOG_TYPE nEventFlag, string strOutputName = "")
        {
            // These setters raise PropertyChanged, but no handler can be attached yet during
            // construction, so nothing is notified.
            this.Number         = Number;
            this.DeviceName     = strDeviceName;
            this.EventName      = strEventName;
            this.OutputName     = strOutputName;

            m_EventSenderUuid   = eventSenderUuid;
            m_nEventFlag        = nEventFlag;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // With no subscribers the event field is null, so raising is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}
