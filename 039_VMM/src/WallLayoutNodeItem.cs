/*
 * Wraps a WallLayout as a tree-view node. The constructor copies the layout's name, Uuid and
 * create time, and picks icon paths by layout type. Only Text and Uid raise PropertyChanged.
 * Children can hold nested nodes of the same type.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using CommonLib.Channels;

namespace VMM
{
    public class WallLayoutNodeItem : INotifyPropertyChanged
    {
        protected string normalImageString;
        protected string mouseOverImageString;

        public string NormalImageString
        {
            get { return normalImageString; }
            set { normalImageString = value; }
        }
        public string MouseOverImageString
        {
            get { return mouseOverImageString; }
            set { mouseOverImageString = value; }
        }

        private string _Text;
        public string Text
        {
            get { return _Text; }
            set 
            { 
                _Text = value;
                // Text and Uid are the only setters that notify, so bindings to the flags, the
                // icons or CreateTime will not refresh if those change after construction.
                OnPropertyChanged(new PropertyChangedEventArgs("Text"));
            }
        }

        private string _Uid;
        public string Uid
        {
            get { return _Uid; }
            set 
            {
                _Uid = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Uid"));
            }
        }

        private long _CreateTime;
        public long CreateTime
        {
            get { return _CreateTime; }
            set { _CreateTime = value; }
        }

        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }

        private bool isExpand;
        public bool IsExpand
        {
            get { return isExpand; }
            set { isExpand = value; }
        }

        private bool searchFiltered;
        public bool SearchFiltered
        {
            get { return searchFiltered; }
            set { searchFiltered = value; }
        }

        /// <summary>
        /// Children is never created here and stays null until a caller assigns a collection.
        /// </summary>
        private ObservableCollection<WallLayoutNodeItem> children;
        public ObservableCollection<WallLayoutNodeItem> Children
        {
            get { return children; }
            set { children = value; }
        }

        /// <summary>
        /// Keeps the source layout. Text, Uid and CreateTime are copies taken once in the
        /// constructor and do not follow later changes to the layout.
        /// </summary>
        public WallLayout wallLayout = null; 

        public WallLayoutNodeItem(WallLayout Walllayout, bool isSelected = false)
        {
            Text = Walllayout.Name;
            // The Guid-style Uuid is stored as a string, so matching against Uid needs the same
            // ToString format.
            Uid = Walllayout.Uuid.ToString();
            CreateTime = Walllayout.CreateTime;
            wallLayout = Walllayout;
            IsSelected = isSelected;
            // Only the normal and advanced types get icons. Any other type leaves both image
            // strings null.
            if(Walllayout.m_nWallLayoutType == CommonLib.WALL_LAYOUT_TYPE.WALL_LAYOUT_TYPE_NORMAL)
            {
                NormalImageString = "/VMM;component\\Icon\\setup_tree_WL_normal.png";
                MouseOverImageString = "/VMM;component\\Icon\\setup_tree_WL_over.png";
            }
            else if(Walllayout.m_nWallLayoutType == CommonLib.WALL_LAYOUT_TYPE.WALL_LAYOUT_TYPE_ADVANCED)
            {
                NormalImageString = "/VMM;component\\Icon\\setup_tree_AdvancedWL_normal.png";
                MouseOverImageString = "/VMM;component\\Icon\\setup_tree_AdvancedWL_over.png";
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // With no subscribers, such as during the constructor, raising an event does nothing.
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
    }
}
