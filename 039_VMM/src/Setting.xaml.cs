/*
 * Loads the camera tile display flags, the device-name and sticky-window options, and the language
 * choice into the dialog's controls, then writes them back when OK is pressed. The flags are
 * stored in the registry as one four-character string of digits, one position per tile field. The
 * constructor reads and parses that string, fills the checkboxes and the language list, then calls
 * UpdateLanguage to set the captions. The OK handler rebuilds the string, saves the options and
 * language, and closes with DialogResult true, while Cancel closes with false.
 */
#region using

using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using CommonLib;
using LogLib;

#endregion

namespace VMM
{
    /// <summary>
    /// Setting.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Setting : Window
    {
        public Setting()
        {

            InitializeComponent();
            
            string strOSD = "";
            // Reads the stored flags into strOSD, with "1100" passed as the default value.
            CommUtil.GetRegValue(@"SVM(VMM)\SetupCameraTile",ref strOSD, "1100");

            //비정상적인 값일경우 default설정
            if (strOSD.Length != 4)
            {
                // Only the length is checked here, so a four-character value holding non-digits
                // passes this test and fails in the parsing below.
                CommUtil.SetRegValue(@"SVM(VMM)\SetupCameraTile", "1100");
                strOSD = "1100";
            }
            int nOSD_Name, nOSD_deviceName, nOSD_ipport;
            // Each of the first three characters is parsed as a single digit, and the fourth is
            // not read here. On any parse failure the constructor logs and returns early, so the
            // option checkboxes, the language list and the captions below are left unset.
            if (!int.TryParse(strOSD[0].ToString(), out nOSD_Name))
            {
                LogManager.OutputDebugString("Setting_OSD.SetOsdInfo() - Camera Tile Flag값 Parsing에 실패했습니다.[0]-name");
                return;
            }
            if (!int.TryParse(strOSD[1].ToString(), out nOSD_deviceName))
            {
                LogManager.OutputDebugString("Setting_OSD.SetOsdInfo() - Camera Tile Flag값 Parsing에 실패했습니다.[1]-deviceName");
                return;
            }
            if (!int.TryParse(strOSD[2].ToString(), out nOSD_ipport))
            {
                LogManager.OutputDebugString("Setting_OSD.SetOsdInfo() - Camera Tile Flag값 Parsing에 실패했습니다.[2]-ipport");
                return;
            }

            // A box is checked only when its digit is exactly 1, so a digit such as 2 leaves it
            // unchecked.
            ckechboxCamTileName.IsChecked       = (nOSD_Name == 1 ? true : false);
            ckechboxCamTileDeviceName.IsChecked = (nOSD_deviceName == 1 ? true : false);
            ckechboxCamTileIPPort.IsChecked     = (nOSD_ipport == 1 ? true : false);
            // The UID box stays hidden, and the fourth flag is taken from the INI setting on save
            // rather than from this box.
            ckechboxCamTileUID.Visibility       = Visibility.Hidden;

            checkboxUseDeviceName.IsChecked = App.GetUseDeviceName();
            checkboxArrangement.IsChecked = App.GetUseStickyWindow();

            // 언어 설정 추가
            CommonLib.Language language = CommonLib.Language.GetInstance();
            List<string> languages = language.GetLanguageValues();

            // OSD, Map 제외
            for (int i = 2; i < languages.Count; i++)
            {
                comboboxLanguage.Items.Add(languages[i]);
            }

            // The list skips the first two language entries, so combo index i shows
            // languages[i+2]. SelectedIndex is nLanguageType minus 1, so type 1 selects index 0,
            // and the OK handler adds 1 back.
            comboboxLanguage.SelectedIndex = (int)CommonLib.Language.GetInstance().nLanguageType-1;

            UpdateLanguage();
        }

        #region < Language 설정 >  #############################################
        private void UpdateLanguage()
        {
            CommonLib.Language language = CommonLib.Language.GetInstance();
           
            textblockCameraTileExpression.Text = language.GetText("IDS_SVM_CAMERATILE_FORMAT");
            ckechboxCamTileName.Content        = language.GetText("IDS_SVM_NAME");
            ckechboxCamTileDeviceName.Content  = language.GetText("IDS_SVM_DEVICE_NAME");
            ckechboxCamTileIPPort.Content      = language.GetText("IDS_SVM_IPPORT");
            textblockLanguage.Text             = language.GetText("IDS_SVM_LANGUAGE");

            textblockDeviceName.Text           = language.GetText("IDS_SVM_OSD_CAMERANAME");
            checkboxUseDeviceName.Content      = language.GetText("IDS_SVM_OSD_USEDFTNAME");

            buttonSetupOK.Content              = language.GetText("IDS_SVM_CONFIRM");
            buttonSetupCancel.Content          = language.GetText("IDS_SVM_CLOSE");

        }
        #endregion

        #region < 메시지 박스 설정 부분 >  #####################################
        /// <summary>
        /// Closes without setting DialogResult.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the user move the window by dragging its border with the left button.
            DragMove();
        }
        #endregion

        #region < Control Event >  ############################################
        private void buttonSetupOK_Click(object sender, RoutedEventArgs e)
        {
            string strOSD = "";
           
            // For example, with name and IP/port checked, device name unchecked and CamTileUseUID
            // equal to "true", the string becomes "1011".
            strOSD  = (ckechboxCamTileName.IsChecked       == true ? "1" : "0");
            strOSD += (ckechboxCamTileDeviceName.IsChecked == true ? "1" : "0");
            strOSD += (ckechboxCamTileIPPort.IsChecked     == true ? "1" : "0");
            // Only the exact string "true" sets this flag, and any other value writes 0.
            strOSD += (INI_VALUE.GetIniValue("CamTileUseUID")== "true" ? "1" :"0");

            CommUtil.SetRegValue(@"SVM(VMM)\SetupCameraTile", strOSD);

            // DeviceName 사용 여부 Config 저장
            App.SetUseDeviceName(checkboxUseDeviceName.IsChecked == true);
            App.SetUseStickyWindow(checkboxArrangement.IsChecked == true);

            // 언어 설정
            CommonLib.Language.GetInstance().SetLanguage((LANGUAGE_TYPE)(comboboxLanguage.SelectedIndex + 1));

            // Setting DialogResult to true lets the caller of ShowDialog know the settings were
            // saved.
            this.DialogResult = true;
            this.Close();
        }

        private void buttonSetupCancel_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult false tells the caller that nothing was saved.
            this.DialogResult = false;
            this.Close();
        }
        #endregion
    }
}
