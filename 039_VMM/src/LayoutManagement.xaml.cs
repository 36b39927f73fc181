/*
 * Declares the state of a WPF user control that manages video-wall layouts: injected data-center
 * and system-manager services, the current selections in the wall layout tree, a drag start point,
 * a layout pattern, a focused layout and handlers for popup and button events. Subscribers to
 * WallLayoutSelectChanged are kept in a private delegate field that is updated without locks.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using CommonLib;
using CommonLib.Channels;
using VMM.Common;
using VMM.Model;

namespace VMM
{
    /// <summary>
    /// LayoutManagement.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LayoutManagement : UserControl
    {

        #region Member Variable

        // dependency 객체 멤버 변수
        private readonly IDataCenter dataCenter;
        private readonly ISystemManager systemManager;


        // wallLayove 선택 변경 이벤트 핸들러
        private WallLayouSelectEventHandler wallLayoutSelectChangedHandler;
        public event WallLayouSelectEventHandler WallLayoutSelectChanged
        {
            // Delegates are immutable, so Combine builds a new one. CompareExchange publishes it
            // only if the field still holds the delegate that was read; otherwise it returns the
            // newer delegate and the loop retries with it, so concurrent subscriptions are not
            // lost.
            add
            {
                WallLayouSelectEventHandler handler = wallLayoutSelectChangedHandler;
                WallLayouSelectEventHandler original;
                do
                {
                    original = handler;
                    WallLayouSelectEventHandler newHandler = (WallLayouSelectEventHandler)Delegate.Combine(original, value);
                    handler = Interlocked.CompareExchange(ref wallLayoutSelectChangedHandler, newHandler, original);
                } while (!ReferenceEquals(handler, original));
            }

            // Same retry loop as add. Delegate.Remove returns the original unchanged when value is
            // not subscribed, and null once the last subscriber is removed.
            remove
            {
                WallLayouSelectEventHandler handler = wallLayoutSelectChangedHandler;
                WallLayouSelectEventHandler original;
                do
                {
                    original = handler;
                    WallLayouSelectEventHandler newHandler = (WallLayouSelectEventHandler)Delegate.Remove(original, value);
                    handler = Interlocked.CompareExchange(ref wallLayoutSelectChangedHandler, newHandler, original);
                } while (!ReferenceEquals(handler, original));
            }
        }

        // 월월 레이아웃 트리 멤버변수들
        public WallLayoutNodeItem selectedWallLayoutNodeItem;
        private UnitModel selectedLayoutNodeItem;
        private Point startDragPoint;
        private LAYOUT_PATTERN LayoutPattern;
        public VideoWall ucSelectedWallDevice;
        private System.Guid AddedLayoutUuid;
        private WallLayout walllayoutFocus;


        private SELECTED_TREEITEM gSelectedTreeItem;

        #endregion

        #region MainWallLayout 윈도우에 들어갈 wallLayoutItemCollection
        /// <summary>
        /// Static, so it is reached through the type and not through a control instance.
        /// </summary>
        public static ObservableCollection<WallLayout.WallLayoutItem> WallLayoutItemCollection
        {
            get { return wallLayoutItemCollection; }
            set { wallLayoutItemCollection = value; }
        }
        #endregion

        #region MainWindow 의 Search Command



        private DelegateCommand _treeViewSearchCommand;

        #endregion

        #region PopupSelectionChange EventHandler
        private PopupSelectionPatternEventHandler popupSelectionPatternHandler;
        private NetPCButtonEventHandler netPCButtonHandler;
        private object gSender;
        #endregion



        #region Variable & Constructor
        private System.Windows.Size m_nOriginalResolution;
        #endregion
    }
}
