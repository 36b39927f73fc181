/*
 * Represents one camera as a checkable tree item, keyed by a Guid and holding two pairs of camera
 * and device names, and shows one pair as its display text depending on App.GetUseDeviceName().
 * Changing IsChecked raises TreeItemChecked or TreeItemUnchecked with the UID before the IsChecked
 * change notification. Text is rebuilt from the name fields on every read, so RefreshProperty lets
 * bindings pick up a changed app-wide name setting. IsExpand and SearchFiltered are plain flags
 * with no notification.
 */
using System;

using System.Windows;

using VMM.Infrastructure;

namespace VMM.Model
{
    /// <summary>
    /// CheckBox 체크여부를 확인하기 위한 CheckBox TreeItem Model
    /// </summary>
    public class CameraCheckBoxTreeItemModel : EnhancedTreeViewItem
    {
        // Delegate를 이용한 이벤트 핸들러 선언
        public delegate void CameraCheckBoxTreeItemModelEventHandler(Guid nCameraUID);

        /// <summary>
        /// 자신의 체크박스가 CHECK 되었을 때 등록된 이벤트 처리
        /// </summary>
        public event CameraCheckBoxTreeItemModelEventHandler TreeItemChecked;

        /// <summary>
        /// 자신의 체크박스가 CHECK 해제되었을 때 등록된 이벤트 처리
        /// </summary>
        public event CameraCheckBoxTreeItemModelEventHandler TreeItemUnchecked;

        /// <summary>
        /// 고유번호
        /// </summary>
        private Guid uid;

        /// <summary>
        /// CheckBox와 함께 표시되는 Text
        /// </summary>
        private string text;

        private string nameDevCam;

        private string name2DevCam;

        private string nameDevice;

        private string name2Device;

        /// <summary>
        /// TreeItem의 체크박스 선택 변수
        /// </summary>
        protected bool isChecked;

        private bool _isExpand;

        private bool _searchFiltered;

        /// <summary>
        /// Builds the initial text once so the field is filled before any binding reads Text.
        /// </summary>
        public CameraCheckBoxTreeItemModel(Guid uid, string strNameDevCam, string strName2DevCam, string strNameDevice, string strName2Device)
        {
            this.uid = uid;
            nameDevCam = strNameDevCam;
            name2DevCam = strName2DevCam;
            nameDevice = strNameDevice;
            name2Device = strName2Device;

            if (App.GetUseDeviceName() == false)
            {
                // For example, camera name "A" and device name "B" give "A ( B )".
                text = nameDevCam + " ( " + nameDevice + " )";
            }
            else
            {
                text = name2DevCam + " ( " + name2Device + " )";
            }

            // The field already defaults to false, so this assignment fails the change guard and
            // raises no event or notification.
            IsChecked = false;
            IsEnabled = true;
        }

        #region 속성

        /// <summary>
        /// Changing UID later changes the Guid passed to subsequent checked and unchecked events.
        /// </summary>
        public Guid UID
        {
            set
            {
                uid = value;
                RaisePropertyChanged("UID");
            }

            get
            {
                return uid;
            }
        }

        /// <summary>
        /// Changes no state; it only tells bindings to re-read Text, whose getter reflects the
        /// current App setting and name fields.
        /// </summary>
        public void RefreshProperty()
        {
            RaisePropertyChanged("Text");
        }

        public string Text
        {
            set
            {
                text = value;
                RaisePropertyChanged("Text");
            }

            get
            {
                // Recomputed on every read, so a value assigned through the setter is replaced
                // here the next time Text is read.
                if (App.GetUseDeviceName() == false)
                {
                    text = nameDevCam + " ( " + nameDevice + " )";
                }
                else
                {
                    text = name2DevCam + " ( " + name2Device + " )";
                }
                return text;
            }
        }

        /// <summary>
        /// The setter notifies only NameDevCam, not Text, so the displayed text refreshes only when
        /// Text is re-read, for example after RefreshProperty; the same holds for the other three
        /// name properties.
        /// </summary>
        public string NameDevCam
        {
            set
            {
                nameDevCam = value;
                RaisePropertyChanged("NameDevCam");
            }

            get
            {
                return nameDevCam;
            }
        }

        public string Name2DevCam
        {
            set
            {
                name2DevCam = value;
                RaisePropertyChanged("Name2DevCam");
            }

            get
            {
                return name2DevCam;
            }
        }

        public string NameDevice
        {
            set
            {
                nameDevice = value;
                RaisePropertyChanged("NameDevice");
            }

            get
            {
                return nameDevice;
            }
        }

        public string Name2Device
        {
            set
            {
                name2Device = value;
                RaisePropertyChanged("Name2Device");
            }

            get
            {
                return name2Device;
            }
        }

        public bool IsChecked
        {
            set
            {
                // Setting the same value again raises neither event nor notification.
                if (value != isChecked)
                {
                    isChecked = value;

                    // The field is updated first, so handlers reading IsChecked already see the
                    // new state; the property notification follows the event.
                    if (isChecked == true && TreeItemChecked != null)
                    {
                        TreeItemChecked(UID);
                    }
                    else if (isChecked == false && TreeItemUnchecked != null)
                    {
                        TreeItemUnchecked(UID);
                    }
                    RaisePropertyChanged("IsChecked");
                }
            }

            get
            {
                return isChecked;
            }
        }

        /// <summary>
        /// Neither flag raises a property change, so bound views are not told when they change.
        /// </summary>
        public bool IsExpand
        {
            set
            {
                _isExpand = value;
            }

            get
            {
                return _isExpand;
            }
        }

        public bool SearchFiltered
        {
            set
            {
                _searchFiltered = value;
            }

            get
            {
                return _searchFiltered;
            }
        }

        #endregion
    }
}
