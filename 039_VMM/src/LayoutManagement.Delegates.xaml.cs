/*
 * Declares delegate signatures and a tree-selection enum for the LayoutManagement control, and
 * adds an extension that copies any sequence into an ObservableCollection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using CommonLib;
using CommonLib.Channels;

using VMM.Infrastructure;
using VMM.Model;

namespace VMM
{
    // LayoutManagement.xaml에 대한 상호 작용 논리
    public partial class LayoutManagement : UserControl
    {
        public delegate void NetPCButtonEventHandler(object sender, RoutedEventArgs item);
        public delegate void PopupSelectionPatternEventHandler();
        public delegate void WallLayouSelectEventHandler(WallLayoutNodeItem item);
        
        /// <summary>
        /// SELECTED_NONE is 0 and the other members count up from 1 in declaration order, so
        /// reordering them changes their numeric values.
        /// </summary>
        enum SELECTED_TREEITEM
        {
            SELECTED_NONE = 0,
            SELECTED_MONITORLAYOUT,
            SELECTED_CAMERAS,
            SELECTED_MONITORSEQUENCE,
            SELECTED_MONITORSPOT,
            SELECTED_TILESPOT,
            SELECTED_NETPC,
            SELECTED_APP,
        }
    }

    public static class Extension
    {
	    /// <summary>
	    /// A null source gives an empty collection instead of throwing; otherwise items are added
	    /// one by one in the source's enumeration order.
	    /// </summary>
	    public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
	    {
            if (source == null) {
		        return new ObservableCollection<T>();
	        } else {
		        var items = new ObservableCollection<T>();
		        foreach (var t in source) { items.Add(t); }
		        return items;
	        }
        }
	}
}
