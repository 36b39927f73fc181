using System;
using System.Drawing;
using System.Windows.Forms;
using CommonLib;

namespace CommonMessageForms
{
    /// <summary>
    /// Message box with one OK button: the title, an image chosen by MSG_IMAGE_TYPE and the
    /// message text (MessageText), laid out as TwoBtnForm lays out its two buttons. OK, Enter
    /// and the title bar's close button all close it with DialogResult.OK and then call
    /// DeleCloseForm, so an owner that keeps the form (shown modeless) can drop it.
    /// </summary>
    public partial class OneBtnForm : BaseForm
    {
        public new delegate void DelegateCloseForm();
        public new DelegateCloseForm DeleCloseForm;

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

        private Form m_ParentForm;
        private MSG_IMAGE_TYPE ImageType;
        private const int MINIMUM_WIDTH = 400;
        private const int MINIMUM_HEIGHT = 154;

        public OneBtnForm(string strTitle, MSG_IMAGE_TYPE sendImageType, Screen send_ParentScreeen)
            : this(strTitle, sendImageType, send_ParentScreeen, null)
        {
        }

        public OneBtnForm(string strTitle, MSG_IMAGE_TYPE sendImageType, Screen send_ParentScreeen, Form parentForm)
        {
            m_ParentForm = parentForm;
            Init(strTitle, sendImageType);
            ParentScreeen = send_ParentScreeen;
        }

        /// <summary>
        /// nMonitorIndex is 1-based, and 0 also means the first screen (as in TwoBtnForm).
        /// </summary>
        public OneBtnForm(string strTitle, MSG_IMAGE_TYPE sendImageType, uint nMonitorIndex)
        {
            m_ParentForm = null;
            Init(strTitle, sendImageType);
            if (nMonitorIndex == 0)
                ParentScreeen = Screen.AllScreens[0];
            else
                ParentScreeen = Screen.AllScreens[nMonitorIndex - 1];
        }

        private void Init(string strTitle, MSG_IMAGE_TYPE sendImageType)
        {
            InitializeComponent();
            btn_OK.Text = Language.GetInstance().GetText("IDS_CMS_OK");
            ImageType = sendImageType;
            TitleText = strTitle;

            this.Paint += new PaintEventHandler(OneBtnForm_Paint);

            if (ImageType != MSG_IMAGE_TYPE.NONE)
            {
                MsgImage.Name = "pb_MsgImage";
                MsgImage.Image = MsgImageList[(int)ImageType];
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
            this.Load += new EventHandler(OneBtnForm_Load);
        }

        private void InitSize()
        {
            using (Graphics g = CreateGraphics())
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                SizeF Size = g.MeasureString(label_MessageText.Text, label_MessageText.Font);
                label_MessageText.Width = (int)(Size.Width * 1.2);
                label_MessageText.Height = Size.ToSize().Height;
            }

            // Without an image 59 px of margin, with one 119 px (room for the 60 px image).
            Width = label_MessageText.Width + (ImageType == MSG_IMAGE_TYPE.NONE ? 59 : 119);
            if (Width < MINIMUM_WIDTH)
            {
                Width = MINIMUM_WIDTH;
            }

            Height = label_MessageText.Height + 142;
            if (Height < MINIMUM_HEIGHT)
            {
                Height = MINIMUM_HEIGHT;
            }
        }

        private void OneBtnForm_Load(object sender, EventArgs e)
        {
            if (m_ParentForm == null || m_ParentForm.WindowState == FormWindowState.Minimized)
            {
                CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
            }
            else
            {
                CommUtil.SetCenterParent(this, m_ParentForm.Location.X, m_ParentForm.Location.Y, m_ParentForm.Width, m_ParentForm.Height);
            }
        }

        private void InitLocations()
        {
            Size size = CommUtil.MeasureString(label_MessageText.Text, label_MessageText.Font);

            // The button is centred, its top 32 px above the bottom edge.
            btn_OK.Location = new Point((Width - btn_OK.Width) / 2, Height - 25 - 7);

            if (ImageType == MSG_IMAGE_TYPE.NONE)
            {
                MsgImage.Visible = false;
                label_MessageText.Location = new Point((Width - label_MessageText.Width) / 2, (Height - label_MessageText.Height) / 2);
            }
            else
            {
                MsgImage.Location = new Point(22, 43);
                if (MsgImage.Right + size.Width + 30 < Width)
                {
                    label_MessageText.Location = new Point(MsgImage.Right + 15, (Height - size.Height) / 2);
                }
                else
                {
                    label_MessageText.Location = new Point(MsgImage.Right + (Width - MsgImage.Right - size.Width) / 2, (Height - size.Height) / 2);
                }
            }
        }

        /// <summary>
        /// The two-tone separator above the button, as on TwoBtnForm.
        /// </summary>
        void OneBtnForm_Paint(object sender, PaintEventArgs e)
        {
            using (Pen darkPen = new Pen(Color.FromArgb(179, 178, 178)))
            using (Pen lightPen = new Pen(Color.FromArgb(220, 220, 220)))
            {
                e.Graphics.DrawLine(darkPen, new Point(10, Height - 41), new Point(Width - 10, Height - 41));
                e.Graphics.DrawLine(lightPen, new Point(10, Height - 40), new Point(Width - 10, Height - 40));
            }
        }

        private void CloseForm()
        {
            DialogResult = DialogResult.OK;
            Close();
            if (DeleCloseForm != null)
            {
                DeleCloseForm();
            }
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        public override void CloseTitleByEnter()
        {
            CloseForm();
        }

        public override void CloseTitle()
        {
            CloseForm();
        }
    }
}
