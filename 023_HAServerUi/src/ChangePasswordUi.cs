using System;
using System.Drawing;
using System.Windows.Forms;
using HAUtility.DataDefinition;
using HAUtility.LangLib;

namespace HAServerUi
{
    /// <summary>
    /// The change-password dialog: current, new and confirmed password, handed to the owner's
    /// ChangePasswordEvent. ERROR_0000 closes the dialog; any other code is shown and the dialog
    /// stays open.
    /// </summary>
    public class ChangePasswordUi : Form
    {
        public delegate ERROR_CODE ChangePasswordHandler(string inputNowPassword, string newPassword, string newPasswordConfirm);
        public event ChangePasswordHandler ChangePasswordEvent;

        private readonly string password;
        private readonly TextBox textBoxNow = new TextBox { PasswordChar = '*' };
        private readonly TextBox textBoxNew = new TextBox { PasswordChar = '*' };
        private readonly TextBox textBoxConfirm = new TextBox { PasswordChar = '*' };
        private readonly Label labelMessage = new Label { AutoSize = false };

        /// <param name="password">The stored (encrypted) password; the check against it is the owner's.</param>
        public ChangePasswordUi(string password)
        {
            this.password = password;
            Text = LangManager.TransLanguage((int)LangManager.HALanguage.CHANGE_PASSWORD);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(330, 170);

            AddRow(0, LangManager.TransLanguage(0), textBoxNow);
            AddRow(1, LangManager.TransLanguage((int)LangManager.HALanguage.NEW_PASSWORD), textBoxNew);
            AddRow(2, LangManager.TransLanguage((int)LangManager.HALanguage.NEW_PASSWORD_CONFIRM), textBoxConfirm);
            labelMessage.SetBounds(10, 100, 310, 30);
            Controls.Add(labelMessage);

            Button buttonOk = new Button { Text = LangManager.TransLanguage((int)LangManager.HALanguage.OK) };
            buttonOk.SetBounds(150, 135, 80, 25);
            buttonOk.Click += buttonOk_Click;
            Button buttonCancel = new Button { Text = LangManager.TransLanguage((int)LangManager.HALanguage.CLOSE), DialogResult = DialogResult.Cancel };
            buttonCancel.SetBounds(240, 135, 80, 25);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        private void AddRow(int row, string caption, TextBox textBox)
        {
            Label label = new Label { Text = caption };
            label.SetBounds(10, 13 + row * 30, 140, 20);
            textBox.SetBounds(160, 10 + row * 30, 160, 20);
            Controls.Add(label);
            Controls.Add(textBox);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (ChangePasswordEvent == null)
                return;
            ERROR_CODE result = ChangePasswordEvent(textBoxNow.Text, textBoxNew.Text, textBoxConfirm.Text);
            if (result == ERROR_CODE.ERROR_0000)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                labelMessage.Text = LangManager.TransLanguage((int)result);
            }
        }
    }
}
