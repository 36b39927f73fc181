using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
using CommonLib;

namespace CommonMessageForms
{
    /// <summary>
    /// HelpForm
    /// </summary>
    public partial class HelpForm : BaseForm
    {
        /// <summary>
        /// Target monitor for centering; it is only read in HelpForm_Load, so it must be set before
        /// the form is shown.
        /// </summary>
        private Screen ParentScreeen;     
     
        /// <summary>
        /// Selects which manual btn_Help_Click opens; the constructor sets KOR, and callers may
        /// change it before the help button is clicked.
        /// </summary>
        public LANGUAGE_TYPE m_CurrentLanguageType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="send_ParentScreeen">Parent Screen</param>
        public HelpForm(Screen send_ParentScreeen)
        {
            // Windows form Designer supported function
            InitializeComponent();
            LoadText();
            // Runs after LoadText so the stacked label positions use the sizes of the loaded text.
            InitLocations();
            this.Icon = Properties.Resources.QueMsg1;

            m_CurrentLanguageType = LANGUAGE_TYPE.KOR;

            this.Paint += new PaintEventHandler(HelpForm_Paint);
            this.Load += new EventHandler(HelpForm_Load);

            // Stored at the end of the constructor; this is early enough because Load fires only
            // when the form is first shown.
            ParentScreeen = send_ParentScreeen;
        }

        private void HelpForm_Load(object sender, EventArgs e)
        {
            CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
        }


        /// <summary>
        /// Load Language
        /// </summary>
        public void LoadText()
        {
            this.TitleText = Language.GetInstance().GetText("IDS_CMS_HELP");

            this.btn_Close.Text = Language.GetInstance().GetText("IDS_CMS_CLOSE");

            RegistryKey subKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Quavilor\\Velnelor\\TSM-2100\\Common\\", false);

            string sProgramVersion = CommUtil.GetVersion();
            label_SW_Name.Text = "Smart Security Manager";
            // With version "1.0" and a translated prefix "Version", the label reads "Version :
            // 1.0".
            label_SW_Ver.Text = Language.GetInstance().GetText("IDS_CMS_VERSION") + " : " + sProgramVersion;
            label_SW_Copyright.Text = "Copyright 2012 ELMEBEX VELNELOR Corporation. All right reserved.";
           
        }
        /// <summary>
        /// InitLocations
        /// </summary>
        private void InitLocations()
        {
            label_SW_Name.Location = new Point(15, 55);
            label_SW_Ver.Location = new Point(15, label_SW_Name.Bounds.Bottom + 10);
            label_SW_Copyright.Location = new Point(15, label_SW_Ver.Bounds.Bottom + 20);

            // Centers the 25-pixel-tall button horizontally and leaves a 7-pixel bottom margin;
            // for a 420-wide form and an 87-wide button, x = (420 - 87) / 2 = 166.
            btn_Close.Location = new Point((this.Width - this.btn_Close.Width) / 2, this.Height - 25 - 7);
        }

        private void HelpForm_Paint(object sender, PaintEventArgs e)
        {
            SolidBrush GrayBrush = new SolidBrush(Color.FromArgb(179, 178, 178));
            Pen        GrayPen = new Pen(GrayBrush);
            SolidBrush WhiteBrush = new SolidBrush(Color.FromArgb(220, 220, 220));
            Pen        WhitePen = new Pen(WhiteBrush);

            Graphics graph = this.CreateGraphics();
            // The gray line at Height-41 sits directly above the lighter line at Height-40, giving
            // a 2-pixel groove 8 pixels above the close button's top edge.
            graph.DrawLine(GrayPen, new Point(10, this.Height - 41), new Point(this.Width - 10, this.Height - 41));
            graph.DrawLine(WhitePen, new Point(10, this.Height - 40), new Point(this.Width - 10, this.Height - 40));

            graph.Dispose();
            GrayPen.Dispose();
            WhitePen.Dispose();
            GrayBrush.Dispose();
            WhiteBrush.Dispose();
        }

        #region [HELP button EVENT]
        private void btn_Help_Click(object sender, EventArgs e)
        {
            string sLanguageType = "KOR";

            try
            {
                // If the language equals the enum's default value, no manual is opened at all.
                if (m_CurrentLanguageType != default(LANGUAGE_TYPE))
                {
                    // Each listed language maps to its own three-letter code; any other value
                    // keeps the initial "KOR".
                    switch (m_CurrentLanguageType)
                    {
                        case LANGUAGE_TYPE.KOR:
                            sLanguageType = "KOR";
                            break;
                        case LANGUAGE_TYPE.ENG:
                            sLanguageType = "ENG";
                            break;
                        case LANGUAGE_TYPE.CHI:
                            sLanguageType = "CHI";
                            break;
                        case LANGUAGE_TYPE.FRA:
                            sLanguageType = "FRA";
                            break;
                        case LANGUAGE_TYPE.GER:
                            sLanguageType = "GER";
                            break;
                        case LANGUAGE_TYPE.ITA:
                            sLanguageType = "ITA";
                            break;
                        case LANGUAGE_TYPE.JAP:
                            sLanguageType = "JAP";
                            break;
                        case LANGUAGE_TYPE.TUR:
                            sLanguageType = "TUR";
                            break;
                        case LANGUAGE_TYPE.RUS:
                            sLanguageType = "RUS";
                            break;
                        case LANGUAGE_TYPE.SPA:
                            sLanguageType = "SPA";
                            break;
                        default:
                            break;
                    }

                    // Resolves against the process's current working directory, not the
                    // executable's folder; with ENG the file name ends in _ENG.pdf. Any exception
                    // from the launch, such as a missing file, is caught and ignored.
                    System.Diagnostics.Process.Start(String.Format(@"{0}\Manual\SVM-S1_Manual_{1}.pdf",
                                                                    Environment.CurrentDirectory, sLanguageType));
                }
            }
            catch (Exception)
            {
            	
            }
                
        }
        #endregion

        #region [Title EVENT]
        private void btn_Close_Click(object sender, EventArgs e)
        {
            // Setting OK before Close makes ShowDialog return OK; the Enter-key and title-close
            // overrides below do the same, so callers cannot tell these paths apart.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 타이틀을 Enter Key 로 닫음
        /// </summary>
        public override void CloseTitleByEnter()
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 타이틀 닫기
        /// </summary>
        public override void CloseTitle()
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion

        #region [Dispose]
        protected override void Dispose(bool disposing)
        {
            // The designer-created components container is disposed only on explicit disposal and
            // not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
