using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using CommonLib;
using CommonCustomControlLib;

namespace CommonMenuControlLib
{
    /// <summary>
    /// Picks a program for the custom program list: a name and the program's path (typed, or
    /// chosen with Browse). OK adds the entry to the parent's list file (parent.XMLFilePath, the
    /// CustomProgram element with Name and Path, in the order refreshProgramList reads them);
    /// the parent reloads its list when this closes.
    /// </summary>
    public class SearchCustomProgramForm : CustomForm
    {
        public AddCustomProgramForm parent;

        private readonly TextBox m_txtName = new TextBox();
        private readonly TextBox m_txtPath = new TextBox();

        public SearchCustomProgramForm()
        {
            Language lang = Language.GetInstance();
            string font = CommUtil.GetDefaultFont();
            ClientSize = new Size(460, 150);
            Resizable = false;
            FormBody.BackColor = Color.FromArgb(205, 205, 205);

            Label lbName = new Label { Text = lang.GetText("IDS_CUSTOMPROGRAM_NAME"), Location = new Point(12, 14), AutoSize = true, Font = new Font(font, 9F) };
            Label lbPath = new Label { Text = lang.GetText("IDS_CUSTOMPROGRAM_PATH"), Location = new Point(12, 48), AutoSize = true, Font = new Font(font, 9F) };
            m_txtName.SetBounds(110, 10, 338, 23);
            m_txtPath.SetBounds(110, 44, 262, 23);
            Button btnBrowse = new Button { Text = "...", Font = new Font(font, 9F) };
            btnBrowse.SetBounds(378, 43, 70, 25);
            btnBrowse.Click += (s, e) => Browse();
            Button btnOK = new Button { Text = lang.GetText("IDS_CMS_OK"), Font = new Font(font, 9F) };
            btnOK.SetBounds(262, 84, 90, 25);
            btnOK.Click += (s, e) => AddToList();
            Button btnCancel = new Button { Text = lang.GetText("IDS_CMS_CANCEL"), Font = new Font(font, 9F), DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(358, 84, 90, 25);
            FormBody.Controls.AddRange(new Control[] { lbName, lbPath, m_txtName, m_txtPath, btnBrowse, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void Browse()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Program (*.exe)|*.exe|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                m_txtPath.Text = dialog.FileName;
                if (m_txtName.Text.Length == 0)
                    m_txtName.Text = System.IO.Path.GetFileNameWithoutExtension(dialog.FileName);
            }
        }

        /// <summary>Adds the entry to the parent's list file; a name or path left empty adds nothing.</summary>
        private void AddToList()
        {
            if (m_txtName.Text.Trim().Length == 0 || m_txtPath.Text.Trim().Length == 0)
                return;

            XmlDocument list = parent.m_ProgramList;
            XmlElement program = list.CreateElement(AddCustomProgramForm.CUSTOMPROGRAM);
            XmlElement name = list.CreateElement(AddCustomProgramForm.PROGRAMNAME);
            name.InnerText = m_txtName.Text.Trim();
            XmlElement path = list.CreateElement(AddCustomProgramForm.PROGRAMPATH);
            path.InnerText = m_txtPath.Text.Trim();
            program.AppendChild(name);
            program.AppendChild(path);
            list.DocumentElement.AppendChild(program);

            using (XmlTextWriter writer = new XmlTextWriter(parent.XMLFilePath, System.Text.Encoding.Unicode))
            {
                writer.Formatting = Formatting.Indented;
                list.Save(writer);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
