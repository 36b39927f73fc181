/*
 * Gives borderless message dialogs a custom 33-pixel title bar, a painted one-pixel frame and
 * three preloaded message icons. The constructor builds the controls, lays out the title bar and
 * hooks painting. Dragging the title bar moves the window. A close-button click and an Enter
 * keystroke on that button go to the virtual CloseTitle and CloseTitleByEnter methods, which do
 * nothing here and are meant to be overridden.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonLib;
using CommonMessageForms.Properties;

namespace CommonMessageForms
{
    public class BaseForm : Form
    {
        #region 변수 정의

        /// <summary>
        /// Set in PreviewKeyDown when Return reaches the close button; KeyUp calls
        /// CloseTitleByEnter only while this is true.
        /// </summary>
        private bool m_bEnterPressed;
        private System.ComponentModel.IContainer components = null;
        public CustomTitleBar titleBar;

        #endregion

        #region 프로퍼티

        public string TitleText
        {
            get { return titleBar.Title_Text; }
            set { titleBar.Title_Text = value; }
        }

        /// <summary>
        /// ImageLoad fills this in order info, question, error, so indexes 0, 1 and 2 pick those
        /// icons.
        /// </summary>
        public List<Image> MsgImageList = new List<Image>();

        #endregion

        #region 델리게이트

        public delegate void DelegateCloseForm(System.Guid CamUID);
        public DelegateCloseForm DeleCloseForm;

        #endregion

        public System.Windows.Forms.Screen ParentScreeen = null;

        public BaseForm()
        {
            // Must run first because it creates titleBar; InitTitleBar would otherwise throw a
            // NullReferenceException.
            InitializeComponent();
            InitTitleBar();
            ImageLoad();
            this.Paint += new PaintEventHandler(BaseForm_Paint);
        }

        private void BaseForm_Paint(object sender, PaintEventArgs e)
        {
            Pen Blackpen = new Pen(Color.FromArgb(242, 242, 242), 1);
            Pen Grayoen = new Pen(Color.FromArgb(63, 81, 98), 1);

            // The separator sits at the title bar's height. The frame lines use Width - 1 and
            // Height - 1 because the last visible pixel is one less than the size.
            e.Graphics.DrawLine(Blackpen, new Point(0, titleBar.Height), new Point(this.Width, titleBar.Height));
            e.Graphics.DrawLine(Grayoen, new Point(0, this.Height - 1), new Point(this.Width, this.Height - 1));
            e.Graphics.DrawLine(Grayoen, new Point(0, 0), new Point(0, this.Height));
            e.Graphics.DrawLine(Grayoen, new Point(this.Width - 1, 0), new Point(this.Width - 1, this.Height));
            Blackpen.Dispose();
            Grayoen.Dispose();

        }

        private void ImageLoad()
        {
            MsgImageList.Add(Resources.InfoMsg);
            MsgImageList.Add(Resources.QueMsg);
            MsgImageList.Add(Resources.ErrMsg);
        }

        private void InitTitleBar()
        {
            titleBar.Size = new Size(this.Width, 33);
            titleBar.Location = new Point(0, 0);

            // Centres vertically with integer division; a 33-pixel bar and a 13-pixel label give y
            // = 10.
            titleBar.label_Title.Location = new Point(20, (titleBar.Height - titleBar.label_Title.Height) / 2);
            titleBar.btn_TitleClose.Location = new Point(titleBar.Width - 30, (titleBar.Height - titleBar.btn_TitleClose.Height) / 2);

            titleBar.MouseMove += new MouseEventHandler(titleBar_MouseMove);
            titleBar.btn_TitleClose.MouseClick += new MouseEventHandler(btn_TitleClose_MouseClick);
            titleBar.btn_TitleClose.KeyDown += new KeyEventHandler(btn_TitleClose_KeyDown);
            titleBar.btn_TitleClose.PreviewKeyDown += new PreviewKeyDownEventHandler(btn_TitleClose_PreviewKeyDown);
            titleBar.btn_TitleClose.KeyUp += new KeyEventHandler(btn_TitleClose_KeyUp);
        }

        void btn_TitleClose_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return && m_bEnterPressed)
            {
                CloseTitleByEnter();
            }
        }

        void btn_TitleClose_KeyDown(object sender, KeyEventArgs e)
        {
        }

        void btn_TitleClose_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                m_bEnterPressed = true;
            }
        }

        void btn_TitleClose_MouseClick(object sender, MouseEventArgs e)
        {
            CloseTitle();
        }

        /// <summary>
        /// This hides Form.ShowDialog rather than overriding it, so the topmost step runs only when
        /// the call is made through a BaseForm reference. SWP_NOSIZE together with the no-move flag
        /// makes the zero position and size arguments ignored.
        /// </summary>
        public DialogResult ShowDialog()
        {
            // 0x0002 is the Win32 SWP_NOMOVE flag, which keeps the current position.
            Win32API.SetWindowPos(this.Handle, Win32API.HWND_TOPMOST, 0, 0, 0, 0, Win32API.SWP_NOSIZE | 0x0002);
            return base.ShowDialog();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
        }

        /// <summary>
        /// Title의 Close버튼 클릭 시 호출되는 가상 메서드
        /// </summary>
        public virtual void CloseTitle()
        {
        }

        /// <summary>
        /// Title의 Enter Key입력 시 호출되는 가상 메스드
        /// </summary>
        public virtual void CloseTitleByEnter()
        {
        }

        private void BaseForm_SizeChanged(object sender, System.EventArgs e)
        {
            // Keeps the title bar as wide as the form while keeping its height;
            // InitializeComponent wires this handler.
            titleBar.Size = new Size(this.Width, titleBar.Height);
        }

        private void titleBar_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The form has no border or native caption, so the capture is released and a
                // caption click is posted instead. Windows then runs its own drag loop and moves
                // the form.
                Win32API.ReleaseCapture();
                Win32API.SendMessage(this.Handle, Win32API.WM_NCLBUTTONDOWN, Win32API.HT_CAPTION, 0);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the form to FormBorderStyle.None, so the custom title bar and the painted lines are
        /// its only frame.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleBar = new CustomTitleBar();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.BackgroundIamages = new Image[] { Resources.popup_header_bg };
            this.titleBar.Name = "TitleBar";
            // 
            // BaseForm
            // 
            this.Icon = Resources.dalbeRex;
            this.BackColor = Color.FromArgb(205, 205, 205);
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(292, 266);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "BaseForm";
            this.Text = "BaseForm";
            this.Controls.Add(this.titleBar);
            this.ResumeLayout(false);
            this.SizeChanged += new System.EventHandler(this.BaseForm_SizeChanged);
        }

    }
}
