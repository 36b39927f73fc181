using System;
using System.Windows.Controls;
using VMM.Model;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;
using CommonLib.Channels;
using System.Diagnostics;
using Unity;

using CommonLib;
namespace VMM
{

    public class WallComboItem
    {
        private string _Text;
        public VideoWall wallDevice;

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// Read once per item as it is built. Convert.ToBoolean treats a null value as false and
        /// throws FormatException for text other than "True" or "False", ignoring case.
        /// </summary>
        string strUseUID = CommonLib.INI_VALUE.GetIniValue("UseUID");

        public WallComboItem(VideoWall _wallDevice)
        {
            this.wallDevice = _wallDevice;
            if (Convert.ToBoolean(strUseUID))
            {
                this.Text = _wallDevice.Name + "(" + _wallDevice.Uuid.ToString() + ")"; ;
            }
            else
            {
                this.Text = _wallDevice.Name;
            }
        }

        public override string ToString()
        {
            return wallDevice.Name;
        }
    }

    /// <summary>
    /// ucSpotManagementVideoWallSetting.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucSpotManagementVideoWallSetting : UserControl
    {
        #region Member variables
        private readonly IDataCenter dataCenter = null;

        // 콤보박스에 직접 아이템을 Add()하면 Collection 변경 Notification이 구현되지 않아서 콤보 박스에서
        // 아이템 리스트를 다시 읽지 않는 문제가 발생함. 그래서 아래와 같이 ObservableCollection을 사용하면
        // Collection 변경 Notification이 구현되어서 콤보박스에서 Collection을 주기적으로 체크하여 자동으로 변경된
        // 상태를 반영하게 됨.
        public static ObservableCollection<WallComboItem> WallComboItemCollection = new ObservableCollection<WallComboItem>();
        private WallComboItem selectedWallComboItem = null;
        #endregion

        public WallComboItem SelectedWallComboItem
        {
            get { return selectedWallComboItem; }
        }

        #region 이벤트
        
        //이벤트 델리게이트 멤버 변수 선언
        public delegate void WallComboItemEventHandler(WallComboItem item);
        private WallComboItemEventHandler selectedItemChangedHandler = null;
     
        //이벤트 추가/삭제 접근자 선언
        public event WallComboItemEventHandler SelectedItemChanged
        {
            // Lock-free add: the swap is retried until no other thread has replaced the handler
            // list between the read and the CompareExchange, so concurrent subscribers are not
            // lost.
            add
            {
                var handler = selectedItemChangedHandler;
                WallComboItemEventHandler comparand;
                do
                {
                    comparand = handler;
                    WallComboItemEventHandler newHandler = (WallComboItemEventHandler)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref selectedItemChangedHandler, newHandler, comparand);
                } while (handler != comparand);
            }
            remove
            {
                var handler = selectedItemChangedHandler;
                WallComboItemEventHandler comparand;
                do
                {
                    comparand = handler;
                    WallComboItemEventHandler newHandler = (WallComboItemEventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref selectedItemChangedHandler, newHandler, comparand);

                } while (handler != comparand);
            }
        }

        #endregion

        /// <summary>
        /// DataCenter에서 전체 Wall 목록을 읽어와서 화면에 보여줌.
        /// 버튼을 누르지 않아도 데이터를 읽어오기 위해서.
        /// </summary>
        private void RefreshComboBox()
        {

            if ((this.dataCenter != null))
            {
                List<BaseUnit> wallList = this.dataCenter.SelectItemList(CommonLib.CHANNEL_TYPE.DEV_VIDEOWALL, "list") as List<BaseUnit>;

                // The collection is static, so this refill also replaces the items shown by every
                // other instance of this control.
                WallComboItemCollection.Clear();	// 이전에 입력된 것들은 삭제

                // Each listed unit must be a VideoWall; the foreach cast throws
                // InvalidCastException for any other BaseUnit.
                if (wallList != null)
                {
                    // DataCenter에서 읽어온 Wall 목록을 화면의 콤보박스에 보여줌.
                    foreach (VideoWall _wallDevice in wallList)
                    {
                        WallComboItemCollection.Add(new WallComboItem(_wallDevice));
                    }
                }

                //콘트리뷰 클릭시 첫번째 WallComboItem으로 초기화.
                if (WallComboItemCollection.Count > 0)
                {
                    // Selecting the first wall raises SelectionChanged, which in turn tells
                    // subscribers which wall was chosen.
                    WallComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("DataCenter Load 실패. 원인 파악 필요.");
            }
        }

        /// <summary>
        /// 선택된 WallCombo Item 처리
        /// </summary>
        /// <param name="sender">이벤트 발생 객체</param>
        /// <param name="e">이벤트 매개변수</param>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change that only clears the selection has no added items, so selectedWallComboItem
            // keeps the previous wall and subscribers are not called.
            if (e.AddedItems.Count > 0)
            {
                selectedWallComboItem = e.AddedItems[0] as WallComboItem;

                if (selectedItemChangedHandler != null)
                {
                    selectedItemChangedHandler(selectedWallComboItem);
                }
            }
        }

        /// <summary>
        /// 선택된 아이템 반환
        /// </summary>
        /// <returns>콤보박스에서 선택된 아이템</returns>
        public object GetSelectedWallItem()
        {
            return WallComboBox.SelectedItem;
        }

        /// <summary>
        /// VideoWallSetting 스택 패널에 focus가 들어올 때 처리하도록 하는 핸들러
        /// 버튼을 누르지 않아도 데이터를 읽어오기 위해서.
        /// </summary>
        /// <param name="sender">이벤트 발생 객체</param>
        /// <param name="e">이벤트 매개변수</param>
        private void StackPanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This fires when the panel is hidden as well as when it is shown, so the list is
            // reloaded both times.
            RefreshComboBox();
        }

        public ucSpotManagementVideoWallSetting()
        {
            this.InitializeComponent();

            // In the designer dataCenter stays null, so RefreshComboBox only writes the debug
            // message.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                dataCenter = App.UnityContainer.Resolve<IDataCenter>();
            }
        }
    }
}
