/*
 * A WPF login dialog that returns the typed user ID to its caller. It closes with DialogResult
 * true when login is clicked or Enter is pressed in the password box, and the exit button ends the
 * whole process. A caller can prefill it with SetLoginInfo, then read UserID and the save-ID
 * checkbox afterwards. The constructor localizes all labels, including those of the embedded
 * server-setting panel.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonLib.Control;

namespace VMM
{
    /// <summary>
    /// LoginWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// Empty until login is clicked, because it is copied from the text box only at that
        /// moment.
        /// </summary>
        public string UserID { get { return userID; } }
        /// <summary>
        /// Nullable because it passes the checkbox's IsChecked straight through.
        /// </summary>
        public bool? GetCheckSavedID
        {
            get
            {
                return SaveIDCheckBox.IsChecked;
            }
        }
        string userID="";
        public LoginWindow()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since it writes to named controls.
            UpdateLanguage();
        }

        private void LogInBtn_Click(object sender, RoutedEventArgs e)
        {
            // A prefilled ID from SetLoginInfo reaches UserID only through this copy.
            userID = loginBox.Text;
            DialogResult = true;
            LogLib.LogManager.OutputDebugString("[성능측정] 로그인 버튼 클릭 : " + System.DateTime.Now.Ticks);
            this.Close();
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            // Ends the process with code 0 instead of returning to the caller.
            Environment.Exit(0);
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();	
        }

        public void SetLoginInfo(LogInInfo m_LoginInformation)
        {
            // Only the value 1 counts as saved, and any other value clears the box. Focus moves to
            // the field still needing input.
            if (m_LoginInformation.m_IsSaveID == 1)
            {
                SaveIDCheckBox.IsChecked = true;
                loginBox.Text = m_LoginInformation.m_strID;
                passwordBox.Focus();
            }
            else
            {
                SaveIDCheckBox.IsChecked = false;
                userID = "";
                loginBox.Focus();
            }
        }

        private void passwordBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Passing null as sender is harmless because the login handler never reads it.
            if (e.Key == Key.Return)
                LogInBtn_Click(null, e);
        }

        private void UpdateLanguage()
        {
            //언어설정
            CommonLib.Language lang = CommonLib.Language.GetInstance();
            LogInBtn.Content = lang.GetText("IDS_CMS_LOGIN");
            SaveIDCheckBox.Content = lang.GetText("IDS_SVM_LOGIN_ID_SAVE");
            ucLogInServerSetting.textblockAddress.Text = lang.GetText("IDS_SVM_IP_ADDRESS");
            ucLogInServerSetting.textblockPort.Text = lang.GetText("IDS_SVM_PORT");
            ucLogInServerSetting.datagridAddress.Header = lang.GetText("IDS_SVM_IP_ADDRESS");
            ucLogInServerSetting.datagridPort.Header = lang.GetText("IDS_SVM_PORT");
            ucLogInServerSetting.datagridMac.Header = lang.GetText("IDS_SVM_MAC_ADDRESS");
            ucLogInServerSetting.okBtn.Content = lang.GetText("IDS_SVM_OK");
            ucLogInServerSetting.cancelBtn.Content = lang.GetText("IDS_SVM_CLOSE");
        }

        private void ServerSettingBtn_Click(object sender, RoutedEventArgs e)
        {
            ucLogInServerSetting.Visibility = Visibility.Visible;
        }
    }
}
