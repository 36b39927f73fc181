using System.ComponentModel;

using CommonLib.Channels;

namespace VMM
{
    /// <summary>
    /// MonitorSpot을 트리로 표시하기 위한 클래스
    /// </summary>
    public class MonitorSpotNodeItem : INotifyPropertyChanged
    {
        protected string normalImageString;

        public string NormalImageString
        {
            get { return normalImageString; }
            set { normalImageString = value; }
        }

        protected string mouseOverImageString;

        public string MouseOverImageString
        {
            get { return mouseOverImageString; }
            set { mouseOverImageString = value; }
        }

        string _Text;
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
                // Text is the only property in this class that raises PropertyChanged.
                OnPropertyChanged(new PropertyChangedEventArgs("Text"));
            }
        }

        /// <summary>
        /// This item is selected at this moment.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        /// <summary>
        /// This item is expanded at this moment.
        /// </summary>
        private bool _isExpand;
        public bool IsExpand
        {
            get { return _isExpand; }
            set { _isExpand = value; }
        }


        /// <summary>
        /// This item-related monitorspot info
        /// </summary>
        public MonitorSpot MSpotInfo = new MonitorSpot();

        /// <summary>
        /// Constructor.
        /// </summary>
        public MonitorSpotNodeItem(MonitorSpot MSpot)
        {
            // Text is read from the passed MonitorSpot before MSpotInfo is filled from its
            // DeepCopy. A null MSpot throws here, so no item is built.
            Text = MSpot.Name;
            MSpotInfo = MSpot.DeepCopy();
            // Pack URIs into the VMM assembly's Icon folder. Every spot node gets the same normal
            // and mouse-over pair.
            NormalImageString = "/VMM;component\\Icon\\tree_monitorspot_normal.png";
            MouseOverImageString = "/VMM;component\\Icon\\tree_monitorspot_over.png";
        }

        // Declare the event						
        public event PropertyChangedEventHandler PropertyChanged;

        // Create the OnPropertyChanged method to raise the event						
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // With no handler attached, the raise is skipped rather than invoking a null delegate.
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        } 

        /// <summary>
        /// This is used for Search and Filtering
        /// </summary>
        private bool _searchFiltered;
        public bool SearchFiltered
        {
            get { return _searchFiltered; }
            set { _searchFiltered = value; }
        }
    }
}
