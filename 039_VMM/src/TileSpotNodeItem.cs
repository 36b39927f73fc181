/*
 * Wraps a TileSpot as a tree node for a bound view. It holds display text, icon paths for normal
 * and mouse-over states, selection, expansion and search-match flags, and child nodes. Only Text
 * raises PropertyChanged, so the other properties change without telling the view.
 */
using System;
using CommonLib.Channels;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace VMM
{
    public class TileSpotNodeItem : INotifyPropertyChanged
    {
        /// <summary>
        /// 該節點屬性內容(編號數量)
        /// </summary>
        public TileSpot TSpotInfo = new TileSpot();

        /// <summary>
        /// [一般] 狀態時的圖片
        /// </summary>
        protected string normalImageString;
        public string NormalImageString { get { return normalImageString; } set { normalImageString = value; } }

        /// <summary>
        /// [滑鼠移到上] 狀態時的圖片
        /// </summary>
        protected string mouseOverImageString;
        public string MouseOverImageString { get { return mouseOverImageString; } set { mouseOverImageString = value; } }

        /// <summary>
        /// 該節點的顯示文字
        /// </summary>
        private string _Text;
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public string Text { get { return _Text; } set { _Text = value; OnPropertyChanged(new PropertyChangedEventArgs("Text")); } }

        /// <summary>
        /// 是否被選取
        /// </summary>
        private Boolean _IsSelected = false;
        /// <summary>
        /// Raises no change event, so a view bound to this flag will not see later changes.
        /// </summary>
        public bool IsSelected { get { return _IsSelected; } set { _IsSelected = value; } }

        /// <summary>
        /// 是否在此分支下
        /// </summary>
        private Boolean _IsExpand = false;
        public bool IsExpand { get { return _IsExpand; } set { _IsExpand = value; } }

        /// <summary>
        /// 在SearchPanel搜尋器內 是否符合搜尋條件的布林條件
        /// </summary>
        private Boolean _SearchFiltered = false;
        public bool SearchFiltered { get { return _SearchFiltered; } set { _SearchFiltered = value; } }

        /// <summary>
        /// 該節點下的所屬子分支/節點
        /// </summary>
        private ObservableCollection<TileSpotNodeItem> _Children;
        /// <summary>
        /// Left null by the constructor until a collection is assigned.
        /// </summary>
        public ObservableCollection<TileSpotNodeItem> Children { get { return _Children; } set { _Children = value; } }

        /// <summary>
        /// 建構式
        /// </summary>
        public TileSpotNodeItem(TileSpot TileSpot)
        {
            // A null TileSpot throws here. The passed TileSpot replaces the default one created by
            // the field initializer.
            this.Text = TileSpot.Name;
            this.TSpotInfo = TileSpot;
            // Component resource paths inside the VMM assembly.
            this.NormalImageString = @"/VMM;component\Icon\tree_tilespot_normal.png";
            this.MouseOverImageString = @"/VMM;component\Icon\tree_tilespot_over.png";
        }

        #region "PropertyChanged"
        //屬性內容有更動時，會通知UI進行View的更動
        public event PropertyChangedEventHandler PropertyChanged;
        // Create the OnPropertyChanged method to raise the event
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Checks for no subscribers, since invoking a null event would throw.
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
        #endregion
    }
}
