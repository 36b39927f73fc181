/*
 * Builds the objects that back a tree of wall sequences and the two combo boxes shown for each
 * sequence step. SequenceNodeItem wraps one WallSequence as a tree node with display text, icon
 * paths and optional child nodes. SequenceItem represents one step: it fills a wall layout list,
 * which begins with a blank placeholder, and a fixed list of durations from 10 to 180. It then
 * records which entries match the layout Uuid and duration it was given. WallLayoutSeqComboItem
 * and WallLayoutDurationSeqComboItem are the entries of those two lists. Only the node's Text and
 * the step's two selected indexes raise PropertyChanged, so bindings do not see changes made
 * through any other setter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Collections.ObjectModel;


namespace VMM
{
    #region WallLayout Sequence Left Tree

    /// <summary> WallLayout Sequence Tree Node </summary>
    public class SequenceNodeItem : INotifyPropertyChanged
    {
        #region Variables ---------------------------------------------
        
        protected string normalImageString;
        protected string mouseOverImageString;

        private String _Text;
        private bool _isSelected;

        /// <summary>
        /// Keeps the WallSequence this node was built from, so code handling a selected node can
        /// get back to the model object.
        /// </summary>
        public CommonLib.Channels.WallSequence wallLayoutSeq = null;

        #endregion Variables ------------------------------------------

        #region Properties --------------------------------------------

        public string NormalImageString { get { return normalImageString; } set { normalImageString = value; } }

        public string MouseOverImageString { get { return mouseOverImageString; } set { mouseOverImageString = value; } }

        public String Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
                // Raises the change so a bound label follows a rename. The assignment in the
                // constructor also raises it, but nothing can be subscribed yet at that point.
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Text"));
            }
        }

        /// <summary>
        /// Does not raise PropertyChanged, so a bound view is not told when this value is set from
        /// code.
        /// </summary>
        public bool IsSelected { get { return _isSelected; } set { _isSelected = value; } }

        public bool IsExpand { get; set; }

        public bool SearchFiltered { get; set; }

        /// <summary>
        /// Not created in the constructor: it stays null until a caller assigns a collection.
        /// </summary>
        public ObservableCollection<SequenceNodeItem> Children { get; set; }

        #endregion Properties -----------------------------------------


        #region Contructor --------------------------------------------

        /// <summary> Constructor </summary>
        /// <param name="Sequence">Wall sequence</param>
        /// <param name="isSelected">Whether an item is a selected item or an unselected item</param>
        public SequenceNodeItem(CommonLib.Channels.WallSequence Sequence, bool isSelected = false)
        {
            // The Sequence argument is dereferenced without a check, so passing null throws
            // NullReferenceException here, before any field is set.
            Text = Sequence.Name;
            wallLayoutSeq = Sequence;
            IsSelected = isSelected;

            // Every node gets the same pair of pack resource icon paths, one for the normal state
            // and one for mouse-over.
            NormalImageString = "/VMM;component\\Icon\\setup_tree_wallsequence_normal.png";
            MouseOverImageString = "/VMM;component\\Icon\\setup_tree_wallsequence_over.png";        
        }

        #endregion Contructor -----------------------------------------
                

        #region PropertyChanged main ----------------------------------

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The null check skips raising the event when no handler is attached, which avoids
            // invoking a null delegate.
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        #endregion PropertyChanged main -------------------------------
    }

    /// <summary> WallLayout Sequence Tree item </summary>
    public class SequenceItem : INotifyPropertyChanged
    {
        #region Variables ---------------------------------------------

        private uint _Index;
        private string _WallLayoutName;
        private bool _isSelected;

        /// <summary>
        /// Created at field initialization so the constructor can add entries directly. Replacing
        /// either collection through its setter raises no notification.
        /// </summary>
        private ObservableCollection<WallLayoutSeqComboItem> wallLayoutSeqComboItemCollection = new ObservableCollection<WallLayoutSeqComboItem>();
        private ObservableCollection<WallLayoutDurationSeqComboItem> wallLayoutDurationComboItemCollection = new ObservableCollection<WallLayoutDurationSeqComboItem>();

        /// <summary>
        /// Both indexes start at 0 and are overwritten by the constructor. The wall layout index
        /// stays 0 when the layout list is null.
        /// </summary>
        private int selectedDurationIndex = 0;
        private int selectedWallLayoutIndex = 0;

        #endregion Variables ------------------------------------------

        #region Properties --------------------------------------------

        /// <summary> Item Index </summary>
        public uint Index { get { return _Index; } set { _Index = value; } }

        /// <summary> WallLayout Name </summary>
        private string WallLayoutName { get { return _WallLayoutName; } set { _WallLayoutName = value; } }

        /// <summary> WallLayout Sequence ComboItem Collection </summary>
        public ObservableCollection<WallLayoutSeqComboItem> WallLayoutSeqComboItemCollection 
        { 
            get 
            { 
                return wallLayoutSeqComboItemCollection; 
            } 
            set 
            { 
                wallLayoutSeqComboItemCollection = value;
            } 
        }

        /// <summary> WallLayout Duration ComboItem Collection </summary>
        public ObservableCollection<WallLayoutDurationSeqComboItem> WallLayoutDurationComboItemCollection
        {
            get
            {
                return wallLayoutDurationComboItemCollection;
            }
            set
            {
                wallLayoutDurationComboItemCollection = value;
            }
        }

        /// <summary> Selected Duration index of WallLayout Sequence ComboItem </summary>
        public int SelectedDurationIndex
        {
            get
            {
                return selectedDurationIndex;
            }
            set
            {
                selectedDurationIndex = value;

                // Notifying lets a combo box bound to this index move its selection when the value
                // is set from code.
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SelectedDurationIndex"));
            }
        }

        /// <summary> Selected WallLayout index of WallLayout Sequence ComboItem </summary>
        public int SelectedWallLayoutIndex
        {
            get
            {
                return selectedWallLayoutIndex;
            }
            set
            {
                selectedWallLayoutIndex = value;

                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SelectedWallLayoutIndex"));
            }
        }

        /// <summary> Whether this item is selected or not </summary>
        public bool IsSelected { get { return _isSelected; } set { _isSelected = value; } }

        #endregion Properties -----------------------------------------

        /// <summary> 생성자 </summary>
        /// <param name="nIndex">Item 인덱스</param>
        /// <param name="lstWallLayout">WallLayout List</param>
        /// <param name="nDuration">Duration</param>
        /// <param name="nSelectedWallLayout">선택된 WallLayout</param>
        public SequenceItem(uint nIndex, List<CommonLib.Channels.WallLayout> lstWallLayout, int nDuration, Guid nSelectedWallLayout)
        {
            Index = nIndex;    

            // WallLayoutSeqComboItemCollection 초기화
            if(lstWallLayout != null)
            {
                // i counts every element of lstWallLayout, null ones included, so i + 1 is always
                // that element's position in the collection after the placeholder at 0. For
                // example, with [A, null, B] and B's Uuid selected, B is met at i = 2, the index
                // becomes 3, and the collection is [placeholder, A, new, B].
                int i = 0;                
                // Index 0 selects the placeholder, which is what remains when no layout's Uuid
                // matches. If several layouts share the matching Uuid, the last one wins.
                SelectedWallLayoutIndex = 0;

                // 기본({Select})통일을 위해 기본목록을 수기로추가한다.
                var timeNull = new CommonLib.Channels.WallLayout();
                // The placeholder gets a whitespace name and an empty Uuid. It occupies position 0
                // so that real layouts start at position 1.
                timeNull.Name = "                   ";
                timeNull.Uuid = Guid.Empty;

                WallLayoutSeqComboItemCollection.Add(new WallLayoutSeqComboItem(timeNull));

                foreach (CommonLib.Channels.WallLayout wallLayout in lstWallLayout)
                {
                    if(wallLayout != null)
                    {
                        // Overwritten on each non-null layout, so after the loop it holds the last
                        // non-null layout's name.
                        WallLayoutName = wallLayout.Name;                        

                        WallLayoutSeqComboItemCollection.Add(new WallLayoutSeqComboItem(wallLayout));

                        if (wallLayout.Uuid == nSelectedWallLayout)
                            SelectedWallLayoutIndex = i + 1; // Default({Select})
                    }
                    else
                    {
                        // A null element still gets an entry, built from a new WallLayout, so that
                        // the later positions stay aligned with i + 1.
                        WallLayoutSeqComboItemCollection.Add(new WallLayoutSeqComboItem(new CommonLib.Channels.WallLayout()));
                    }
            
                    i++;
                }
            }

            // WallLayoutDurationComboItemCollection 초기화
            int j = 0;
            // Starts at -1, which for a WPF selector means nothing is selected. The value stays -1
            // unless nDuration is exactly one of the listed values.
            SelectedDurationIndex = -1;
            // Adds 18 entries: 10, 20, … 180. j is the position of value i, so j = i / 10 - 1. For
            // example, nDuration 30 gives SelectedDurationIndex 2, while 35 or 200 leave it at -1.
            for(int i = 10; i <= 180; i+=10)
            {
                WallLayoutDurationComboItemCollection.Add(new WallLayoutDurationSeqComboItem(i));

                if(i == nDuration)
                {
                    SelectedDurationIndex = j;
                }

                j++;
            }
        }
        

        #region PropertyChanged --------------------------------------

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Same null-guarded raise as in SequenceNodeItem; it is used by the two selected-index
            // setters.
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        #endregion PropertyChanged ------------------------------------
    }





    /// <summary> WallLayout Sequence ComboBox </summary>
    public class WallLayoutSeqComboItem : INotifyPropertyChanged
    {        
        #region Variables ---------------------------------------------

        private String _Text;
        private CommonLib.Channels.WallLayout _wallLayout;

        #endregion Variables ------------------------------------------

        #region Properties --------------------------------------------

        /// <summary>
        /// Neither property raises PropertyChanged, so the text is meant to be set once, by the
        /// constructor.
        /// </summary>
        public String Text { get { return _Text; } set { _Text = value; } }

        public CommonLib.Channels.WallLayout wallLayout { get { return _wallLayout; } set { _wallLayout = value; } }

        #endregion Properties -----------------------------------------

        public WallLayoutSeqComboItem(CommonLib.Channels.WallLayout _wallLayout)
        {
            // A null argument leaves both Text and wallLayout null rather than throwing.
            if(_wallLayout != null)
            {
                Text = _wallLayout.Name;
                wallLayout = _wallLayout;
            }
        }

       
        #region PropertyChanged --------------------------------------

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        #endregion PropertyChanged ------------------------------------
    }


    /// <summary> WallLayout Duration ComboBox </summary>
    public class WallLayoutDurationSeqComboItem : INotifyPropertyChanged
    {
        #region Variables ---------------------------------------------

        private String _Text;
        
        private int _Duration;

        #endregion Variables ------------------------------------------

        #region Properties --------------------------------------------

        /// <summary> Display text </summary>
        public String Text { get { return _Text; } set { _Text = value; } }

        public int Duration { get { return _Duration; } set { _Duration = value; } }

        #endregion Properties -----------------------------------------

        public WallLayoutDurationSeqComboItem(int duration)
        {
            Duration = duration;

            // The display text is the plain number, e.g. 60 becomes "60". Duration keeps the
            // numeric value for code that reads the selection.
            Text = duration.ToString();
        }


        #region PropertyChanged --------------------------------------

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// No setter in this class calls this, so the event is only raised if a derived class calls
        /// it.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        #endregion PropertyChanged ------------------------------------
    }

    #endregion WallLayout Sequence Tree
}
