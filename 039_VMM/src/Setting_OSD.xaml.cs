/*
 * Shows and edits the on-screen display (OSD) settings as a modal dialog. The caller first passes
 * a 10-character digit string and three sizes to SetOsdInfo, which fills the controls. On OK,
 * buttonSetupOK_Click packs the controls back into a 10-character string in the same position
 * order. It stores that string in OsdFlagString and sets DialogResult to true, and the caller then
 * reads the string through GetOsdInfo. The text, icon and tile sizes are only pushed into controls
 * here and are never read back by this class.
 */
using CommonLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VMM.Model;
using LogLib;
using DllDataMan;
using Unity;

namespace VMM
{
    /// <summary>
    /// OSD 설정 화면 처리 클래스
    /// </summary>
    public partial class SettingOSD : Window
    {
        // 설정 정보를 저장함
        private string OsdFlagString = "";
        /// <summary>
        /// Resolved from the application's Unity container in the constructor, and only when the
        /// window is not running in the designer.
        /// </summary>
        private readonly IDataCenter dataCenter;
        /// <summary>
        /// The system manager whose EvtOnEvent event this window subscribes to.
        /// </summary>
        private readonly ISystemManager systemManager;

        /// <summary>
        /// 생성자
        /// </summary>
        public SettingOSD()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because the named controls it writes to are
            // created there.
            UpdateLanguage();

            // In the designer, App.UnityContainer is not used, so both service fields stay
            // unassigned.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                dataCenter = App.UnityContainer.Resolve<IDataCenter>();
                systemManager = App.UnityContainer.Resolve<ISystemManager>();
            }
            // Registers systemManager_EvtOnEvent so that system events are delivered to this
            // window.
            systemManager.EvtOnEvent += new SystemManager.OnEventEventHandler(systemManager_EvtOnEvent);
        }

        /// <summary>
        /// Matches events first by command and then by sub-command; only ETYPE_SCREEN_OSD with
        /// SUB_SCREEN_CHANGE_OSD reaches the inner case, and every other event passes through both
        /// switches.
        /// </summary>
        private void systemManager_EvtOnEvent(object sender, EventObj e)
        {
            switch (e.m_nCommand)
            {
                case EVENT_TYPE.ETYPE_SCREEN_OSD:
                    switch (e.m_nSubCommand)
                    {
                        case SUB_EVENT_TYPE.SUB_SCREEN_CHANGE_OSD:
                            {
                            }
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets every caption from the Language singleton by resource key; the setup title joins
        /// two keys with a space.
        /// </summary>
        private void UpdateLanguage()
        {
            CommonLib.Language language = CommonLib.Language.GetInstance();
            textblockOsdSetup.Text = language.GetText("IDS_SVM_OSD") + " " + language.GetText("IDS_SVM_SETUP");
            textblockOsdDisplay.Text = language.GetText("IDS_SVM_OSD_DISPLAY");
            textblockOsd.Text = language.GetText("IDS_SVM_OSD");
            checkboxDate.Content = language.GetText("IDS_SVM_OSD_DATETIME");
            checkboxIcon.Content = language.GetText("IDS_SVM_OSD_INFOICON");
            checkboxCameraName.Content = language.GetText("IDS_SVM_OSD_CAMERANAME");
            checkboxIPAddress.Content = language.GetText("IDS_SVM_IP_ADDRESS");
            checkboxEvent.Content = language.GetText("IDS_SVM_EVENT");
            checkboxIVRule.Content = language.GetText("IDS_SVM_OSD_IVRULES");
            textblockDateTime.Text = language.GetText("IDS_SVM_OSD_DATETIME");
            textblockDateType.Text = language.GetText("IDS_SVM_OSD_DATEFORMAT");
            textblockTimeType.Text = language.GetText("IDS_SVM_OSD_TIMEFORMAT");
            checkboxUseDeviceName.Content = language.GetText("IDS_SVM_OSD_USEDFTNAME");
            textblockTextIconSize.Text = language.GetText("IDS_SVM_TEXT_ICON_SIZE");
            textblockTextSize.Text = language.GetText("IDS_SVM_TEXT_SIZE");
            textblockIconSize.Text = language.GetText("IDS_SVM_ICON_SIZE");
            comboItemOn.Content = language.GetText("IDS_SVM_ON");
            comboItemOff.Content = language.GetText("IDS_SVM_OFF");
            buttonSetupOK.Content = language.GetText("IDS_SVM_CONFIRM");
            buttonSetupCancel.Content = language.GetText("IDS_SVM_CLOSE");
            textblockMapLayoutTileSize.Text = language.GetText("IDS_SVM_OSD_MAPLAYOUT_TILESIZE");
            textblockSize.Text = language.GetText("IDS_SVM_SIZE");
        }

        /// <summary>
        /// Closes the window without setting DialogResult.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Lets the window be dragged by this border; DragMove needs the left button held down,
        /// which this event ensures.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void buttonSetupOK_Click(object sender, RoutedEventArgs e)
        {
            string[] tempString = new string[10];

            tempString[0] = comboboxOsdOn.SelectedIndex.ToString();
            // An indeterminate (null) check state gives "0", the same as unchecked; only a true
            // state gives "1".
            tempString[1] = checkboxIVRule.IsChecked.GetValueOrDefault() && checkboxIVRule.IsChecked.HasValue ? "1" : "0";
            tempString[2] = checkboxIcon.IsChecked.GetValueOrDefault() && checkboxIcon.IsChecked.HasValue ? "1" : "0";
            tempString[3] = checkboxEvent.IsChecked.GetValueOrDefault() && checkboxEvent.IsChecked.HasValue ? "1" : "0";
            tempString[4] = checkboxIPAddress.IsChecked.GetValueOrDefault() && checkboxIPAddress.IsChecked.HasValue ? "1" : "0";
            tempString[5] = checkboxDate.IsChecked.GetValueOrDefault() && checkboxDate.IsChecked.HasValue ? "1" : "0";
            // The combo indexes start at 0 but are stored starting at 1, so index 0 becomes "1";
            // SetOsdInfo subtracts one to undo this.
            tempString[6] = (comboDateType.SelectedIndex + 1).ToString();
            tempString[7] = (comboTimeType.SelectedIndex + 1).ToString();
            tempString[8] = checkboxCameraName.IsChecked.GetValueOrDefault() && checkboxCameraName.IsChecked.HasValue ? "1" : "0";
            tempString[9] = checkboxUseDeviceName.IsChecked.GetValueOrDefault() && checkboxUseDeviceName.IsChecked.HasValue ? "1" : "0";

            // The fields are joined in the same position order that SetOsdInfo parses. For
            // example, OSD combo index 1, IV rule and icon checked, everything else unchecked,
            // date index 0 and time index 1 give "1110001200".
            OsdFlagString = tempString[0] +
                            tempString[1] +
                            tempString[2] +
                            tempString[3] +
                            tempString[4] +
                            tempString[5] +
                            tempString[6] +
                            tempString[7] +
                            tempString[8] +
                            tempString[9];

            (sender as Button).Uid = OsdFlagString;

            // DialogResult can only be set on a window opened with ShowDialog; true tells the
            // caller that GetOsdInfo holds fresh settings.
            DialogResult = true;
            Close();
        }

        private void buttonSetupCancel_Click(object sender, RoutedEventArgs e)
        {
            // False signals a cancel; OsdFlagString keeps whatever it held before, which is ""
            // unless OK was pressed earlier.
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Requires exactly 10 characters. Each position is parsed on its own as one digit, and the
        /// first failure logs which index failed and returns before any control is changed. Invalid
        /// input therefore leaves the dialog exactly as it was.
        /// </summary>
        internal void SetOsdInfo(string osdString, uint nTextSize, uint nIconSize, uint nMapTileSize)
        {
            if (osdString.Length != 10)
            {
                LogManager.OutputDebugString("Setting_OSD.SetOsdInfo() - OSD Flag값의 길이가 10이 아닙니다.");
                return;
            }

            int nOsdOn, nIVRule, nIcon, nEvent, nAddress, nDate, nDateFormat, nTimeFormat, nCameraName, nUseDefaultName;

            // Each character is turned into a one-character string so that int.TryParse accepts
            // only a single digit 0 to 9; a letter or sign makes it fail.
            if (!int.TryParse(osdString[0].ToString(), out nOsdOn))
            {
                LogManager.OutputDebugString("Setting_OSD.SetOsdInfo() - OSD Flag값 Parsing에 실패했습니다.[0]-OsdOn");
                return;
            }

            if (!int.TryParse(osdString[1].ToString(), out nIVRule))
            {
                LogManager.OutputDebugString("Setting_OSD.SetOsdInfo() - OSD Flag값 Parsing에 실패했습니다.[1]-IVRule");
                return;
            }

            if (!int.TryParse(osdString[2].ToString(), out nIcon))
            {
                LogManager.OutputDebugString("Setting_OSD.SetOsdInfo() - OSD Flag값 Parsing에 실패했습니다.[2]-Icon");
                return;
            }

            if (!int.TryParse(osdString[3].ToString(), out nEvent))
            {
                LogManager.OutputDebugString("Setting_OSD.SetOsdInfo() - OSD Flag값 Parsing에 실패했습니다.[3]-Event");
                return;
            }

            if (!int.TryParse(osdString[4].ToString(), out nAddress))
            {
                LogManager.OutputDebugString("Setting_OSD.SetOsdInfo() - OSD Flag값 Parsing에 실패했습니다.[4]-Address");
                return;
            }

            if (!int.TryParse(osdString[5].ToString(), out nDate))
            {
                LogManager.OutputDebugString("Setting_OSD.SetOsdInfo() - OSD Flag값 Parsing에 실패했습니다.[5]-DateTime");
                return;
            }

            if (!int.TryParse(osdString[6].ToString(), out nDateFormat))
            {
                LogManager.OutputDebugString("Setting_OSD.SetOsdInfo() - OSD Flag값 Parsing에 실패했습니다.[6]-DateFormat");
                return;
            }

            if (!int.TryParse(osdString[7].ToString(), out nTimeFormat))
            {
                LogManager.OutputDebugString("Setting_OSD.SetOsdInfo() - OSD Flag값 Parsing에 실패했습니다.[7]-TimeFormat");
                return;
            }

            if (!int.TryParse(osdString[8].ToString(), out nCameraName))
            {
                LogManager.OutputDebugString("Setting_OSD.SetOsdInfo() - OSD Flag값 Parsing에 실패했습니다.[8]-CameraName");
                return;
            }

            if (!int.TryParse(osdString[9].ToString(), out nUseDefaultName))
            {
                LogManager.OutputDebugString("Setting_OSD.SetOsdInfo() - OSD Flag값 Parsing에 실패했습니다.[9]-UseDeviceName");
                return;
            }

            // This runs only after all ten fields have parsed; the OSD digit is used directly as
            // the combo index.
            comboboxOsdOn.SelectedIndex = nOsdOn;
            // Only the digit 1 checks a box; 0 or any other digit leaves it unchecked.
            checkboxCameraName.IsChecked = (nCameraName == 1 ? true : false);
            checkboxDate.IsChecked = (nDate == 1 ? true : false);
            checkboxEvent.IsChecked = (nEvent == 1 ? true : false);
            checkboxIcon.IsChecked = (nIcon == 1 ? true : false);
            checkboxIPAddress.IsChecked = (nAddress == 1 ? true : false);
            checkboxIVRule.IsChecked = (nIVRule == 1 ? true : false);
            checkboxUseDeviceName.IsChecked = (nUseDefaultName == 1 ? true : false);

            // Date formats 1 to 3 map to indexes 0 to 2, so '3' gives index 2; any other digit,
            // such as 0 or 7, selects the first entry.
            if (nDateFormat >= 1 && nDateFormat <= 3)
                comboDateType.SelectedIndex = nDateFormat - 1;
            else comboDateType.SelectedIndex = 0;

            // Time formats 1 and 2 map to indexes 0 and 1; any other digit selects the first
            // entry.
            if (nTimeFormat >= 1 && nTimeFormat <= 2)
                comboTimeType.SelectedIndex = nTimeFormat - 1;
            else comboTimeType.SelectedIndex = 0;

            // Any exception raised by this assignment is swallowed, and the text size falls back
            // to 10.
            try
            {
                updownTextSize.Value = nTextSize;
            }
            catch
            {
                updownTextSize.Value = 10;
            }

            try
            {
                // If this assignment throws, the icon size falls back to 1.
                updownIconSize.Value = nIconSize;
            }
            catch
            {
                updownIconSize.Value = 1;
            }

            // Tile sizes 1 to 3 map to indexes 0 to 2; the cast to int happens only after the
            // range check, so its input is at most 3.
            if (nMapTileSize >= 1 && nMapTileSize <= 3)
                combobolannoRiaSize.SelectedIndex = (int)nMapTileSize - 1;
            else combobolannoRiaSize.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns the string built by the most recent OK click, or "" if OK has not been clicked;
        /// callers read it after ShowDialog returns true.
        /// </summary>
        internal string GetOsdInfo()
        {
            return OsdFlagString;
        }
    }
}
