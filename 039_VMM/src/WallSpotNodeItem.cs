using System.Windows;
using System.ComponentModel;

namespace VMM
{
    public class WallSpotNodeItem : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged 멤버
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event is raised only when a handler is attached; with no subscriber the change is
        /// not reported.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion /INotifyPropertyChanged 멤버

        #region 멤버필드(Public, Protected, Private)

        /// <summary>
        /// Wall Spot 이미지경로 - 기본 (마우스 커서가 노드에 위치하지 않았을 경우)
        /// </summary>
        protected string normalImageString;
        /// <summary>
        /// Wall Spot 이미지경로 - 마우스 커서 위치 (마우스 커서가 노드에 위치 했을 경우)
        /// </summary>
        protected string mouseOverImageString;

        #region 바인딩 속성
        private string _Text;/// <summary> Wall Spot 명 </summary>
        #endregion /바인딩 속성

        /// <summary>
        /// A null argument throws NullReferenceException at the Name read, before any field is set.
        /// The given object replaces the one made by the field initializer.
        /// </summary>
        public WallSpotNodeItem(CommonLib.Channels.WallSpot WSpotInfo)
        {
            this.Text = WSpotInfo.Name;
            this.WSpotInfo = WSpotInfo;
            this.NormalImageString = "/VMM;component\\Icon\\setup_tree_wallspot_normal.png";
            this.MouseOverImageString = "/VMM;component\\Icon\\setup_tree_wallspot_over.png";
        }

        public CommonLib.Channels.WallSpot WSpotInfo = new CommonLib.Channels.WallSpot(); //DB 데이터(속성 저장)
        private bool _IsExpand;//펼침여부 - 노드에 속한 Child(모니터)가 존재할 때만 유효한 값 임
        private bool _SearchFiltered; //검색조건에 필터링 되었는지 여부(UI용 - VMM 내부적으로만 사용)
        #endregion /멤버필드(Public, Protected, Private)

        #region 속성 및 이벤트
        /// <summary>
        /// Neither image path raises PropertyChanged, so a binding reads them only when it first
        /// loads, and later changes stay off screen.
        /// </summary>
        public string NormalImageString
        {
            get { return this.normalImageString; }
            set { this.normalImageString = value; }
        }

        public string MouseOverImageString
        {
            get { return this.mouseOverImageString; }
            set { this.mouseOverImageString = value; }
        }

        public string Text
        {
            get { return _Text; }
            set
            {
                _Text = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Text"));
            }
        }

        /// <summary>
        /// These two flags raise no change notice, so bound controls do not refresh when they are
        /// set.
        /// </summary>
        public bool IsExpand { get => _IsExpand; set => _IsExpand = value; }
        public bool SearchFiltered { get => _SearchFiltered; set => _SearchFiltered = value; }
        #endregion /속성 및 이벤트
    }
}
