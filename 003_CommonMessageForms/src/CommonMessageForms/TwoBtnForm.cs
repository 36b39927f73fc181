/*
 * A two-button message dialog (OK/Cancel, Yes/No or Open Folder/Cancel) that sizes itself to its
 * message, lays out an optional icon, the text and the buttons, and centres itself on a parent
 * form or a screen when it loads. Each constructor sets the captions, the image, the icon and the
 * target screen. Setting MessageText then measures the text, resizes the window and repositions
 * the controls, and every paint repeats the layout. OK returns DialogResult.OK and, when a folder
 * path was set, opens that folder or selects a file in Explorer. Cancel and the title close return
 * Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonLib;
using System.Diagnostics;
using System.IO;
using CommonCustomControlLib.CustomControls;

namespace CommonMessageForms
{
    public partial class TwoBtnForm : BaseForm
    {
        /// <summary>
        /// Resizing must come before positioning, because InitLocations centres the controls using
        /// the Width and Height that InitSize has just set.
        /// </summary>
        public string MessageText 
        {
            get
            {
                return label_MessageText.Text;
            }
            set
            {
                label_MessageText.Text = value;

                InitSize();
                InitLocations();
            }
        }

        /// <summary>
        /// When this is empty, there is no file to select, so OK opens the folder instead.
        /// </summary>
        private string m_strFilePath = "";
        private Form m_ParentForm;
        private int m_nMessageWidth;
        private int m_nMessageHeight;
        private MSG_IMAGE_TYPE ImageType;
        /// <summary>
        /// When this is null, OK and Enter only close the dialog.
        /// </summary>
        private string m_path;
        /// <summary>
        /// These are the lower bounds that InitSize applies, and they equal the designer's client
        /// size of 400×154.
        /// </summary>
        private const int MINIMUM_WIDTH = 400;
        private const int MINIMUM_HEIGHT = 154;

        /// <summary>
        /// With no parent form, Load centres the dialog on the given screen.
        /// </summary>
        public TwoBtnForm(string strTitle, MSG_IMAGE_TYPE sendImageType, MSG_FORM_TYPE FormType, Screen send_ParentScreeen)
        {
            m_ParentForm = null;
            InitializeComponent();
            LoadText(FormType);
            ImageType = sendImageType;
            // TitleText, ParentScreeen and MsgImageList are not declared in this class, so they
            // come from BaseForm.
            TitleText = strTitle;

            this.Paint += new PaintEventHandler(TwoBtnForm_Paint);

            if (ImageType != MSG_IMAGE_TYPE.NONE)
            {
                InitImage();
                switch (ImageType)
                {
                    case MSG_IMAGE_TYPE.INFORMATION:
                        Icon = CommonMessageForms.Properties.Resources.InfoMsg1;
                        break;
                    case MSG_IMAGE_TYPE.QUESTION:
                        Icon = CommonMessageForms.Properties.Resources.QueMsg1;
                            break;
                    case MSG_IMAGE_TYPE.WARNING_ERROR:
                        Icon = CommonMessageForms.Properties.Resources.ErrMsg1;
                        break;
                }
            }
            // This first layout runs before any message is set, so it uses the designer's
            // placeholder text; setting MessageText lays the dialog out again.
            InitLocations();
            ParentScreeen = send_ParentScreeen;

            this.Load +=new EventHandler(TwoBtnForm_Load);
            
        }

        /// <summary>
        /// This sets up the dialog the same way as the first constructor, but keeps parentForm so
        /// that Load can centre the dialog over it.
        /// </summary>
        public TwoBtnForm(string strTitle, MSG_IMAGE_TYPE sendImageType, MSG_FORM_TYPE FormType, Screen send_ParentScreeen, Form parentForm)
        {
            m_ParentForm = parentForm;
            InitializeComponent();
            LoadText(FormType);
            ImageType = sendImageType;
            TitleText = strTitle;

            this.Paint += new PaintEventHandler(TwoBtnForm_Paint);

            if (ImageType != MSG_IMAGE_TYPE.NONE)
            {
                InitImage();
                switch (ImageType)
                {
                    case MSG_IMAGE_TYPE.INFORMATION:
                        Icon = CommonMessageForms.Properties.Resources.InfoMsg1;
                        break;
                    case MSG_IMAGE_TYPE.QUESTION:
                        Icon = CommonMessageForms.Properties.Resources.QueMsg1;
                        break;
                    case MSG_IMAGE_TYPE.WARNING_ERROR:
                        Icon = CommonMessageForms.Properties.Resources.ErrMsg1;
                        break;
                }
            }
            InitLocations();
            ParentScreeen = send_ParentScreeen;
            this.Load += new EventHandler(TwoBtnForm_Load);
        }
        /// <summary>
        /// Picks the screen by 1-based number, with 0 treated like 1: 0 and 1 use AllScreens[0],
        /// and 2 uses AllScreens[1]. A number above the screen count throws
        /// IndexOutOfRangeException.
        /// </summary>
        public TwoBtnForm(string strTitle, MSG_IMAGE_TYPE sendImageType, MSG_FORM_TYPE FormType, uint nMonitorIndex)
        {
            m_ParentForm = null;
            InitializeComponent();
            LoadText(FormType);
            ImageType = sendImageType;
            TitleText = strTitle;

            this.Paint += new PaintEventHandler(TwoBtnForm_Paint);

            if (ImageType != MSG_IMAGE_TYPE.NONE)
            {
                InitImage();
                switch (ImageType)
                {
                    case MSG_IMAGE_TYPE.INFORMATION:
                        Icon = CommonMessageForms.Properties.Resources.InfoMsg1;
                        break;
                    case MSG_IMAGE_TYPE.QUESTION:
                        Icon = CommonMessageForms.Properties.Resources.QueMsg1;
                        break;
                    case MSG_IMAGE_TYPE.WARNING_ERROR:
                        Icon = CommonMessageForms.Properties.Resources.ErrMsg1;
                        break;
                }
            }
            InitLocations();

            if (nMonitorIndex == 0)
                ParentScreeen = Screen.AllScreens[0];
            else 
                ParentScreeen = Screen.AllScreens[nMonitorIndex-1];

            this.Load += new EventHandler(TwoBtnForm_Load);
        }

        private void InitSize()
        {
            // Measures with anti-aliased text and gives the label 20% more than the measured
            // width.
            using (Graphics g = CreateGraphics())
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                SizeF Size = g.MeasureString(label_MessageText.Text, label_MessageText.Font);
                label_MessageText.Width = (int)(Size.Width * 1.2);
                label_MessageText.Height = Size.ToSize().Height;

            }

            // Width is the label width plus 59 px, or plus 119 px with the icon column, and never
            // less than 400. For example, a 360 px label gives 419 without an icon and 479 with
            // one.
            if (ImageType == MSG_IMAGE_TYPE.NONE)
            {
                Width = label_MessageText.Width + 59;
                if (Width < MINIMUM_WIDTH)
                {
			        Width = MINIMUM_WIDTH;
                }
            }
            else
            {
                Width = label_MessageText.Width + 119;
                if (Width < MINIMUM_WIDTH)
                {
			        Width = MINIMUM_WIDTH;
                }
            }

            // MSG 창 크기
            Height = label_MessageText.Height + 142;
            // Height is the label height plus 142 px, floored at 154, so a single 12 px line gives
            // exactly the minimum.
            if (Height < MINIMUM_HEIGHT)
            {
                Height = MINIMUM_HEIGHT;
            }
        }

        private void TwoBtnForm_Load(object sender, EventArgs e)
        {
            // With no parent, or with a minimized parent, the dialog centres on ParentScreeen;
            // otherwise it centres over the parent's current bounds.
            if (m_ParentForm == null)
            {
                CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
            }
            else
            {
                if (m_ParentForm.WindowState == FormWindowState.Minimized)
                    {
                        CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
                    }
                    else
                    {
                        CommUtil.SetCenterParent(this, m_ParentForm.Location.X, m_ParentForm.Location.Y, m_ParentForm.Width, m_ParentForm.Height);
                    }
            }
        }

        public void LoadText(MSG_FORM_TYPE FormType)
        {
            // Captions come from the language table, and a form type not listed here keeps the
            // designer's "OK" and "Cancel".
            switch (FormType)
            {
                case MSG_FORM_TYPE.OK_CANCEL:
                    btn_OK.Text = Language.GetInstance().GetText("IDS_CMS_OK");
                    btn_Cancel.Text = Language.GetInstance().GetText("IDS_CMS_CANCEL");
                    break;

                case MSG_FORM_TYPE.YES_NO:
                    btn_OK.Text = Language.GetInstance().GetText("IDS_CMS_BTN_YES");
                    btn_Cancel.Text = Language.GetInstance().GetText("IDS_CMS_BTN_NO");
                    break;
                case MSG_FORM_TYPE.OPENFOLDER:
                    btn_OK.Text = Language.GetInstance().GetText("IDS_CMS_BTN_OPEN_FOLDER");
                    btn_Cancel.Text = Language.GetInstance().GetText("IDS_CMS_CANCEL");
                    break;
            }
        }

        private void InitImage()
        {
            MsgImage.Name = "pb_MsgImage";
            // The image list is indexed by the enum's integer value, so its order must follow
            // MSG_IMAGE_TYPE.
            MsgImage.Image = MsgImageList[(int)ImageType];
        }

        private void InitLocations()
        {
            // Stores the measured text size for the icon layout below. It comes from
            // CommUtil.MeasureString, not from the label's widened Width.
            Size size = CommUtil.MeasureString(label_MessageText.Text, label_MessageText.Font);

            m_nMessageWidth = size.Width;
            m_nMessageHeight = size.Height;

            // Both buttons are centred as one group with a 7 px gap, their tops 32 px above the
            // bottom edge. For a Width of 400 and two 75 px buttons, OK sits at x 121 and Cancel
            // at x 203.
            btn_OK.Location = new Point((Width - (btn_OK.Width + btn_Cancel.Width + 7)) / 2, Height - 25 - 7);
            btn_Cancel.Location = new Point(btn_OK.Right + 7, Height - 25 - 7);

            if (ImageType == MSG_IMAGE_TYPE.NONE)
            {
                // Without an icon, the image box is hidden and the label is centred in the whole
                // window.
                MsgImage.Visible = false;
                label_MessageText.Location = new Point((Width - label_MessageText.Width) / 2, (Height - label_MessageText.Height) / 2);
            }
            else
            {
                // The 60 px icon at x 22 ends at x 82. Text that fits with 30 px to spare starts
                // 15 px after it; otherwise the text is centred in the width right of the icon.
                // Both cases centre the text vertically by its measured height.
                MsgImage.Location = new Point(22, 43);

                if (MsgImage.Right + m_nMessageWidth + 30 < Width)
                {
                    label_MessageText.Location = new Point(MsgImage.Right + 15, (Height - m_nMessageHeight) / 2);
                }
                else
                {
                    label_MessageText.Location = new Point(MsgImage.Right + (Width - MsgImage.Right - m_nMessageWidth) / 2, (Height - m_nMessageHeight) / 2);
                }
            }
        }

        /// <summary>
        /// Hard-wraps lines wider than the space available, using the average character width. For
        /// example, a 50-character line measuring 500 px with nMax 360 gives lineCount 2, charWidth
        /// 11 and charsPerLine 33, so the chunks are 33 and 17 characters.
        /// </summary>
        private void FillMessage()
        {
            Size size = CommUtil.MeasureString(label_MessageText.Text, label_MessageText.Font);

            m_nMessageWidth = size.Width;
            m_nMessageHeight = size.Height;

            int nMax;

            if (ImageType == MSG_IMAGE_TYPE.NONE)
            {
                nMax = Width - 20;
            }
            else
            {
                nMax = Width - MsgImage.Right - 20;
            }

            if (m_nMessageWidth > nMax)
            {
                char[] separator = { '\r', '\n' };
                String[] strbuf = label_MessageText.Text.Split(separator);
                label_MessageText.Text = "";

                for (int i = 0; i < strbuf.Length; i++)
                {
                    Size lineSize = CommUtil.MeasureString(strbuf[i], label_MessageText.Font);
                    int lineWidth = lineSize.Width;

                    if (lineWidth > nMax) //한줄이 너무 길면 줄을 나눔
                    {
                        int lineCount = ((lineWidth / nMax) + 1);
                        int charWidth = lineWidth / strbuf[i].Length + 1;
                        int charsPerLine = nMax / charWidth + 1;

                        for (int j = 0; j < lineCount; j++)
                        {
                            if ((j + 1) * charsPerLine >= strbuf[i].Length)
                            {
                                label_MessageText.Text = label_MessageText.Text + strbuf[i].Substring(j * charsPerLine, (strbuf[i].Length - j * charsPerLine)) + "\n";
                            }
                            else
                            {
                                label_MessageText.Text = label_MessageText.Text + strbuf[i].Substring(j * charsPerLine, charsPerLine) + "\n";
                            }
                        }
                    }
                    else
                    {
                        label_MessageText.Text += strbuf[i] + "\n"; //작으면 그냥 놔둠
                    }
                }

                size = CommUtil.MeasureString(label_MessageText.Text, label_MessageText.Font);
                m_nMessageWidth = size.Width;
                m_nMessageHeight = size.Height;
            }
        }

        /// <summary>
        /// Draws a two-tone separator, dark above light, 41 and 40 px above the bottom edge, which
        /// is 9 px above the button tops. It then repeats the layout so the controls follow the
        /// current size.
        /// </summary>
        void TwoBtnForm_Paint(object sender, PaintEventArgs e)
        {
            
            SolidBrush darkBrush = new SolidBrush(Color.FromArgb(179, 178, 178));
            Pen darkPen = new Pen(darkBrush);
            SolidBrush lightBrush = new SolidBrush(Color.FromArgb(220, 220, 220));
            Pen lightPen = new Pen(lightBrush);

            Graphics Gr = CreateGraphics();

                Gr.DrawLine(darkPen, new Point(10, Height - 41), new Point(Width - 10, Height - 41));
                Gr.DrawLine(lightPen, new Point(10, Height - 40), new Point(Width - 10, Height - 40));
                Gr.Dispose();
                darkPen.Dispose();
                lightPen.Dispose();
                darkBrush.Dispose();
                lightBrush.Dispose();

            InitLocations();
        }

        public void SetOpenFolderPath(string path)
        {
            m_path = path;
        }

        public void SetSelectFilePath(string path)
        {
            m_strFilePath = path;
        }

        /// <summary>
        /// Opening happens only when a folder path was set. With no file path, the folder opens if
        /// it exists, and otherwise a warning is shown. An existing file is highlighted in Explorer
        /// via /select, and a missing file falls back to opening the folder, or to the same warning
        /// when the folder is missing too. The dialog always returns OK.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            if (m_path != null)
            {
                if (m_strFilePath == "")
                {
                    OpenFolder();
                }
                else
                {
                    if (File.Exists(m_strFilePath))  // 파일이 존재하지 않으면 폴더가 선택된다.
                    {
				        string winDir = Environment.GetEnvironmentVariable("windir"); 
                        // Explorer is started from the Windows folder with /select and the quoted
                        // path, so a path containing spaces stays one argument.
                        ProcessStartInfo startInfo = new ProcessStartInfo(winDir + "\\explorer.exe"); 
                        startInfo.Arguments = "/select, \"" + m_strFilePath + "\"";
                        startInfo.WorkingDirectory = winDir; 
                        Process.Start(startInfo);
			        }
			        else
			        {
			          OpenFolder();
			        }
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Enter opens m_path directly, without the file selection, or shows the wrong-path warning
        /// when the folder is missing, and still returns OK.
        /// </summary>
        public override void CloseTitleByEnter()
        {
            if (m_path != null)
            {
                OpenFolder();
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Opens m_path when the folder exists, and otherwise shows the wrong-path warning.
        /// </summary>
        private void OpenFolder()
        {
            if (Directory.Exists(m_path))
            {
                Process.Start(m_path);
            }
            else
            {
                // The warning is modal, has an empty title and opens on the same screen as this
                // dialog.
                OneBtnForm oneForm = new OneBtnForm("", MSG_IMAGE_TYPE.WARNING_ERROR, Screen.FromControl(this));
                oneForm.MessageText = Language.GetInstance().GetText("IDS_CMS_WRONG_PATH");
                oneForm.ShowDialog();
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // The dialog closes without opening anything, whatever paths were set.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public override void CloseTitle()
        {
            // Closing from the title bar returns Cancel, like the Cancel button, while Enter
            // returns OK.
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
