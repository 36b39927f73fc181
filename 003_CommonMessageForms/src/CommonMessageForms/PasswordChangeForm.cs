using System.Windows.Forms;
using CommonLib;

namespace CommonMessageForms
{
    /// <summary>
    /// Asks the signed-in user for the current password and a new one typed twice. OK is
    /// refused, with a warning, while the new password is empty or the two copies differ; the
    /// caller then reads GetOldPwd and GetNewPwd and sends the change.
    /// </summary>
    public class PasswordChangeForm : BaseForm
    {
        private readonly Label m_lbID;
        private readonly CustomTextBoxEx m_txtOldPwd;
        private readonly CustomTextBoxEx m_txtNewPwd;
        private readonly CustomTextBoxEx m_txtConfirmPwd;
        private string m_strOldPwd = "";
        private string m_strNewPwd = "";

        public PasswordChangeForm(Screen send_ParentScreeen)
        {
            Language lang = Language.GetInstance();
            TitleText = lang.GetText("IDS_CMS_CHANGE_PASSWORD");
            ParentScreeen = send_ParentScreeen;

            m_lbID = InputDialogLayout.AddLabel(this, "", 0);
            InputDialogLayout.AddLabel(this, lang.GetText("IDS_CMS_CURRENT_PASSWORD"), 1);
            m_txtOldPwd = InputDialogLayout.AddTextBox(this, 1, true, 32);
            InputDialogLayout.AddLabel(this, lang.GetText("IDS_CMS_NEW_PASSWORD"), 2);
            m_txtNewPwd = InputDialogLayout.AddTextBox(this, 2, true, 32);
            InputDialogLayout.AddLabel(this, lang.GetText("IDS_CMS_CONFIRM_PASSWORD"), 3);
            m_txtConfirmPwd = InputDialogLayout.AddTextBox(this, 3, true, 32);
            CustomControls.CustomButtonEx btn_OK = InputDialogLayout.AddButton(this, lang.GetText("IDS_CMS_OK"), 4, (s, e) => Apply());
            CustomControls.CustomButtonEx btn_Cancel = InputDialogLayout.AddButton(this, lang.GetText("IDS_CMS_CANCEL"), 5, (s, e) => CloseTitle());
            InputDialogLayout.Finish(this, 4, btn_OK, btn_Cancel);
            Load += (s, e) => CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
        }

        public void SetLogInUserID(string strID)
        {
            m_lbID.Text = "ID : " + strID;
        }

        public string GetOldPwd()
        {
            return m_strOldPwd;
        }

        public string GetNewPwd()
        {
            return m_strNewPwd;
        }

        private void Apply()
        {
            string key = null;
            if (m_txtNewPwd.Text.Length == 0)
                key = "IDS_CMS_MSG_EMPTY_PASSWORD";
            else if (m_txtNewPwd.Text != m_txtConfirmPwd.Text)
                key = "IDS_CMS_MSG_PWD_NOT_MATCH";
            if (key != null)
            {
                OneBtnForm warning = new OneBtnForm(Language.GetInstance().GetText("IDS_CMS_WARNING"), MSG_IMAGE_TYPE.WARNING_ERROR, Screen.FromControl(this), this);
                warning.MessageText = Language.GetInstance().GetText(key);
                warning.ShowDialog();
                return;
            }
            m_strOldPwd = m_txtOldPwd.Text;
            m_strNewPwd = m_txtNewPwd.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        public override void CloseTitleByEnter()
        {
            Apply();
        }

        public override void CloseTitle()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
