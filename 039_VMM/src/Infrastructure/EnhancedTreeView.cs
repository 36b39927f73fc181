using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using VMM.Common;

namespace VMM.Infrastructure
{
    /// <summary>A tree node bound to an EnhancedTreeView: its children, parent, selection and expansion.</summary>
    public class EnhancedTreeViewItem : ViewModelBase
    {
        /// <summary>The states a node's header icon is drawn in.</summary>
        public enum TREE_VIEW_ITEM_STATUS { NORMAL, MOUSE_OVER, MOUSE_DOWN, DIM }

        private bool m_bIsSelected, m_bIsExpanded, m_bIsEnabled = true;
        private EnhancedTreeViewItem m_Parent;

        private ObservableCollection<EnhancedTreeViewItem> m_Children = new ObservableCollection<EnhancedTreeViewItem>();
        private bool m_bIsBold;

        public ObservableCollection<EnhancedTreeViewItem> Children
        {
            get { return m_Children; }
            set { m_Children = value; RaisePropertyChanged("Children"); }
        }

        /// <summary>The unit the node stands for (none for a plain node).</summary>
        public virtual System.Guid Uuid { get { return System.Guid.Empty; } }
        public virtual System.Guid ParentUuid { get { return System.Guid.Empty; } set { } }
        public System.Guid UID { get { return Uuid; } }
        public bool IsBold { get { return m_bIsBold; } set { m_bIsBold = value; RaisePropertyChanged("IsBold"); } }
        /// <summary>The display order among its siblings.</summary>
        public int OrderingNumber { get; set; }
        /// <summary>When the node was made: the tree can be sorted by it.</summary>
        public System.DateTime CreateTime { get; set; } = System.DateTime.Now;

        public EnhancedTreeViewItem Parent
        {
            get { return m_Parent; }
            set { m_Parent = value; RaisePropertyChanged("Parent"); }
        }

        public bool IsSelected
        {
            get { return m_bIsSelected; }
            set { if (m_bIsSelected != value) { m_bIsSelected = value; RaisePropertyChanged("IsSelected"); } }
        }

        public bool IsExpanded
        {
            get { return m_bIsExpanded; }
            set { if (m_bIsExpanded != value) { m_bIsExpanded = value; RaisePropertyChanged("IsExpanded"); } }
        }

        public bool IsEnabled
        {
            get { return m_bIsEnabled; }
            set { if (m_bIsEnabled != value) { m_bIsEnabled = value; RaisePropertyChanged("IsEnabled"); } }
        }

        /// <summary>Adds a child and makes this its parent.</summary>
        public void AddChild(EnhancedTreeViewItem child)
        {
            child.Parent = this;
            Children.Add(child);
        }
    }

    /// <summary>A TreeView whose SelectedItem can be bound both ways.</summary>
    public class EnhancedTreeView : TreeView
    {
        public static readonly DependencyProperty SelectedItemExProperty = DependencyProperty.Register(
            "SelectedItemEx", typeof(object), typeof(EnhancedTreeView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object SelectedItemEx
        {
            get { return GetValue(SelectedItemExProperty); }
            set { SetValue(SelectedItemExProperty, value); }
        }

        /// <summary>The items selected with Ctrl-click (the SelectedItem first).</summary>
        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        /// <summary>Unselects the selected node, so that selecting it again raises a change.</summary>
        public void OnClearBeforeSelectedItem()
        {
            EnhancedTreeViewItem item = SelectedItem as EnhancedTreeViewItem;
            if (item != null) item.IsSelected = false;
            SelectedItems.Clear();
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            SelectedItemEx = e.NewValue;
            if ((System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) == 0) SelectedItems.Clear();
            if (e.NewValue != null && !SelectedItems.Contains(e.NewValue)) SelectedItems.Add(e.NewValue);
        }
    }
}
