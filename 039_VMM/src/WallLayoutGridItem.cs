/*
 * Holds one wall layout as a row for a data-bound grid, keeping a display number, name and
 * selection state beside the stored layout record. Each property setter raises PropertyChanged so
 * bound controls refresh, and setting IsSelected also rewrites OX, so one selection change raises
 * two notifications.
 */
using System.Windows;
using System.ComponentModel;

namespace VMM
{
    public class WallLayoutGridItem : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged 멤버
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Checks for subscribers before invoking; with none attached the change notification
            // is simply dropped.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion /INotifyPropertyChanged 멤버

        #region 속성(Property) 및 멤버변수

        #region 바인딩 속성
        private uint _Number;/// <summary>Wall 번호 (출력용)</summary>
        private bool _IsSelected; /// <summary>Wall 번호의 셀 색상 : true=YellowGreen, false=White</summary>
        private string _OX; /// <summary>Wall 번호의 셀 문자 : true="O", false="X" </summary>
        private string _Name;/// <summary> Wall 명</summary>
        #endregion /바인딩 속성

        /// <summary>
        /// Starts as a new instance, but the constructor replaces it with the record passed in.
        /// </summary>
        public CommonLib.Channels.WallLayout WLInfo = new CommonLib.Channels.WallLayout(); //DB 데이터(속성 저장)

        public WallLayoutGridItem(uint Number, CommonLib.Channels.WallLayout WLInfo)
        {
            // Name is taken from WLInfo only here, so later reassigning WLInfo.Name does not
            // update the bound Name.
            this.Name = WLInfo.Name;
            // Setting false here also sets OX to "X", so a new row never shows a null OX.
            this.IsSelected = false;
            this.Number = Number;
            this.WLInfo = WLInfo;
        }

        public uint Number
        {
            get { return _Number; }
            set
            {
                _Number = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Number"));
            }
        }
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;

                // Example: IsSelected = true sets OX to "O" and raises the OX notification before
                // the IsSelected one.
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
        public string OX
        {
            get { return _OX; }
            set
            {
                _OX = value;
                OnPropertyChanged(new PropertyChangedEventArgs("OX"));
            }
        }
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Name"));
            }
        }
        #endregion /속성(Property) 및 멤버변수
    }
}
