/*
 * Wraps a Layout as a grid row with a number, a name and a selection flag, and implements
 * INotifyPropertyChanged so a bound view can refresh. Setting IsSelected also rewrites the OX text
 * and raises change events for both, while Number and Name change without any notification.
 */
using System.ComponentModel;

using CommonLib.Channels;

namespace VMM
{
    /// <summary>
    /// MonitorLayout을 그리드로 표시하기 위한 클래스
    /// </summary>
    public class MonitorLayoutGridItem : INotifyPropertyChanged
    {
        private uint _Number;
        public uint Number
        {
            get
            {
                return _Number;
            }
            set
            {
                _Number = value;
            }
        }

        private bool _IsSelected;
        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                _IsSelected = value;

                // True maps to "O" and false to "X", so OX always mirrors the flag; the OX event
                // fires before the IsSelected event.
                if (_IsSelected == true)
                {
                    OX = "O";
                }
                else
                {
                    OX = "X";
                }

                OnPropertyChanged(new PropertyChangedEventArgs("IsSelected"));
            }
        }

        private string _OX;
        public string OX
        {
            get
            {
                return _OX;
            }
            set
            {
                _OX = value;
                OnPropertyChanged(new PropertyChangedEventArgs("OX"));
            }
        }

        private string _Name;
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// The constructor replaces this initial Layout with the one passed in.
        /// </summary>
        public Layout MLInfo = new Layout();

        /// <summary>
        /// 생성자
        /// </summary>
        public MonitorLayoutGridItem(uint Number, Layout MLInfo)
        {
            Name = MLInfo.Name;
            // Setting the flag here makes OX start as "X"; no handler can be attached yet, so no
            // event reaches anyone.
            IsSelected = false;
            this.Number = Number;
            this.MLInfo = MLInfo;
        }

        // Declare the event						
        public event PropertyChangedEventHandler PropertyChanged;

        // Create the OnPropertyChanged method to raise the event						
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // With no subscribers, nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
        
    }
}
