/*
 * Lets a user change a password in a popup. The caller sets m_strUserID; the user then types the
 * current, new and confirmed passwords. OK or Return checks the new password locally before
 * sending a change request through the system manager. The outcome is handled in OnResponse, which
 * the constructor registers with the data center, and only a success reply closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using CommonLib;
using CommonLib.Control;
using Unity;
using VMM.Model;

namespace VMM
{
	/// <summary>
	/// popupWindowPasswardChage.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class popupWindowPasswardChage : Window
    {
        /// <summary>
        /// This is resolved from the app's Unity container and stays null in design mode.
        /// </summary>
        private readonly VMM.Model.ISystemManager systemManager;
        private readonly VMM.Model.IDataCenter dataCenter;

        /// <summary>
        /// This is the account being changed. It defaults to empty, so the caller should set it
        /// before OK is pressed, because it goes into the request and the new password is compared
        /// against it.
        /// </summary>
        public string m_strUserID = "";
   
        public popupWindowPasswardChage()
		{
			this.InitializeComponent();

            // The designer cannot use App.UnityContainer, so services are resolved and callbacks
            // registered only at run time.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this) == false)
            {
                systemManager = App.UnityContainer.Resolve<VMM.Model.ISystemManager>();
                dataCenter = App.UnityContainer.Resolve<VMM.Model.IDataCenter>();
                // Registers OnEvent and OnResponse so that the result of a password change request
                // reaches this window.
                dataCenter.SetEventHandler(new DeleOnEvent(OnEvent), new DeleOnResponse(OnResponse));
            }

            // Language
            textblockTitle.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_LOGIN_PWD_CHANGE");

            textblockPassword.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_PASSWORD");
            textblockNewPassword.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_NEW_PWD");
            textblockConfirmedPassword.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_CONFIRM_PASSWORD");
			TextBlock_MsgChangeExpiredPassword.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_PWD_MONTH_CHECK");

            buttonOK.Content = CommonLib.Language.GetInstance().GetText("IDS_CMS_OK");
            buttonCancel.Content = CommonLib.Language.GetInstance().GetText("IDS_SVM_CANCEL");
		}

		#region 팝업창 이동처리
		private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
            this.DragMove();
        }

		private void btn_X_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void btn_Cancel_Click(object sender, RoutedEventArgs e)
		{
            this.Close();
        }


        
        private void btn_OK_Click(object sender, RoutedEventArgs e)
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            string strNew_Password = txtNewPassword.Password;
            // Strength is checked first. Each failing result named below shows one combined rule
            // message and stops; SAFE, or any value not named, goes on to the checks that follow.
            SecurityManager.PasswordStrength strength = SecurityManager.CheckPasswordStrength(strNew_Password);
            switch (strength)
            {
                case SecurityManager.PasswordStrength.NOT_SET_SECURITY_LEVEL_VALUE:
                case SecurityManager.PasswordStrength.LENGTH_TOO_SHORT:
                case SecurityManager.PasswordStrength.CONTAIN_SPACE:
                case SecurityManager.PasswordStrength.SEQUENTIAL_COUNT_IN_ALLOWED:
                case SecurityManager.PasswordStrength.SEQUENTIAL_USER_ID:
                case SecurityManager.PasswordStrength.SAME_MULTIPLE_CHARACTER_COUNT:
                case SecurityManager.PasswordStrength.IN_DECIPHER_WORDS:
                    MessageBox.Show(lang.GetText("IDS_CMS_PW_LOW1") +
                       "\n\n- " + lang.GetText("IDS_CMS_PW_LOW2") +
                       "\n- " + lang.GetText("IDS_CMS_PW_LOW3") +
                       "\n- " + lang.GetText("IDS_CMS_PW_LOW5") +
                       "\n- " + lang.GetText("IDS_CMS_PW_LOW6") +
                       "\n- " + lang.GetText("IDS_CMS_PW_LOW7") +
                       "\n- " + lang.GetText("IDS_CMS_PW_LOW8"));
                    return;
                case SecurityManager.PasswordStrength.SAFE:
                    break;
            }

            // Only the first mismatch is reported, in this order: the confirmation differs, the
            // new password equals the current one, or it equals the user ID. For example, if the
            // new and confirmed passwords both equal the current password, the first test passes
            // and the second fails.
            if (txtNewPassword.Password != txtConfirmedPW.Password)
            {
                MessageBox.Show(lang.GetText("IDS_CMS_MSG_PWD_CHECK_WARNING"));
            }
            else if (txtPassword.Password == txtNewPassword.Password)
            {
                MessageBox.Show(lang.GetText("IDS_CMS_MSG_PWD_FAIL"));
            }
            else if (txtNewPassword.Password == m_strUserID)
            {
                MessageBox.Show(lang.GetText("IDS_CMS_PW_LOW2"));
            }

            else
            {
                // The window stays open after sending; it closes only when OnResponse receives a
                // success code.
                PasswordChangeInfo m_objPasswordChange = new PasswordChangeInfo();
                m_objPasswordChange.m_strUserID = m_strUserID;
                m_objPasswordChange.m_strOldPassword = txtPassword.Password;
                m_objPasswordChange.m_strNewPassword = txtNewPassword.Password;

                systemManager.SVMC_ChangePassword(m_objPasswordChange);
            }
        }
		#endregion

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			// Both keys reuse the button handlers with null arguments, which the handlers do not
			// read. Return runs the full OK validation and Escape closes the window.
			if(e.Key == Key.Return )
			{
			   btn_OK_Click(null,null);
			}
			else if(e.Key == Key.Escape)
			{
				btn_Cancel_Click(null,null);
			}
		}

        //-------------------------------------------------------------
        // EMS/CMS Signal //
        //-------------------------------------------------------------
        public int OnEvent(EventObj EvtObj)
        {
            var nResCode = EvtObj.m_nCommand;

            // No event is acted on; 0 is returned for every one.
            return 0;
        }

        public int OnResponse(RequestObj ResObj)
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            REQ_TYPE Rx_Cmd = ResObj.m_nCommand;
            // Only the password change reply is handled. Other commands fall through and still
            // return 0.
            switch (Rx_Cmd)
            {
                case REQ_TYPE.SVMC_CALDAVIO_PASSWORD_CHANGE_INFO:
                    // On any code other than SUCCESS the window stays open, so the user can try
                    // again.
                    if (ResObj.m_nResCode == RES_CODE.SUCCESS)
                    {
                        MessageBox.Show(lang.GetText("IDS_CMS_MSG_PWD_SUCCESS"));
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show(lang.GetText("IDS_CMS_MSG_PWD_FAIL"));
                    }
                    break;
            }

            return 0;
        }
        // EMS/CMS Signal // ------------
	}
}
