/*
 * Shows a read-only dialog listing one camera's details, built from a Recorder, a Camera, a
 * TileStatus and a BaseEntity that the constructor or the public FillInfoList overload supplies.
 * Label strings live in the sb fields and are loaded from the Language singleton by Init_Language.
 * LoadText, the bViewName2 setter, the FillInfoList overload and UpdateVideoInfoToList each clear
 * DeviceInfoList and then run the parameterless FillInfoList to rebuild it. Every close path
 * reports the camera's Uuid through DeleCloseForm before closing with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CommonLib;
using CommonLib.Channels;
using CommonLib.Channels.Entities;
using CommonLib.Control;
using CustomControls;

namespace CommonMessageForms
{
    public partial class CameraInfoForm : BaseForm
    {
        private bool m_bViewName2 = false;

        public bool bViewName2
        {
            // Every assignment, even of the same value, clears DeviceInfoList and runs FillInfoList()
            // at once, like the other refresh paths.
            set
            {
                m_bViewName2 = value;
                DeviceInfoList.Items.Clear();
                FillInfoList();
            }

            get
            {
                return m_bViewName2;
            }
        }

        private Recorder DeviceInfo;
        private Camera m_CameraInfo;

        private TileStatus TileInfo;

        /// <summary>
        /// Row labels for the list; they are set by Init_Language during construction and again by
        /// LoadText.
        /// </summary>
        private string sbName;
        private string sbDescription;
        private string sbModel;
        private string sbLiveSource;
        private string sbResolution;
        private string sbFrameRate;
        private string sbQuality;
        private string sbVideoType;
        private string sbAudioType;
        private string sbCapability;

        public Camera CameraInfo
        {
            get { return m_CameraInfo; }
            set
            {
                m_CameraInfo = value;
            }
        }
        BaseEntity m_Entity;//SENSOR 정보와 EVENT 정보를 보기위한

        private IContainer components;
        private CustomInfoListBox DeviceInfoList;
        private CustomButtonEx btn_Close;

        public CameraInfoForm(Recorder deviceinfo, Camera camerainfo, TileStatus tileinfo,
            Screen send_ParentScreeen, BaseEntity baseEntity)
        {
            // InitializeComponent must run first because Init_Language and InitFont write to
            // btn_Close and DeviceInfoList, which it creates.
            InitializeComponent();
            Init_Language();
            CameraInfo = camerainfo;
            DeviceInfo = deviceinfo;
            TileInfo = tileinfo;
            m_Entity = baseEntity;
            InitFont();
            // Kept for the Load handler, which centers the form on this screen; the handler is
            // attached only here, so placement happens when the form is first shown.
            ParentScreeen = send_ParentScreeen;

            this.Load += new EventHandler(CameraInfoForm_Load);

        }

        private void InitFont()
        {
            string sFont = CommUtil.GetDefaultFont();
            btn_Close.Font = new System.Drawing.Font(sFont, 9);
            DeviceInfoList.Font = new System.Drawing.Font(sFont, 9);
        }



        private void CameraInfoForm_Load(object sender, EventArgs e)
        {
            CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
            // Centers the 125-pixel-wide button horizontally and puts its 25-pixel-high body 7
            // pixels above the bottom edge; e.g. a form 460 wide gives x = (460 - 125) / 2 = 167.
            btn_Close.Location = new Point((Width - btn_Close.Width) / 2, Height - 25 - 7);
        }

        // 언어 설정에서 바로 보이도록 텍스트 정보를 갱신
        public void LoadText()
        {
            // Fixed English defaults, then replaced with localized text through Init_Language.
            btn_Close.Text = "Close";
            this.TitleText = "Camera Information";
            sbName = "Name";
            sbDescription = "Description";
            sbModel = "Model";
            sbLiveSource = "Live Viedo Source";
            sbResolution = "Resolution";
            sbFrameRate = "Frame Rate";
            sbQuality = "Quality";
            sbVideoType = "Video Type";
            sbAudioType = "Audio Type";
            sbCapability = "PTZ";
            // Init_Language overwrites every string set just above, so the English values here
            // last only until the lookup returns.
            Init_Language();
            // The list is cleared so the rebuild starts from an empty list with the new labels.
            DeviceInfoList.Items.Clear();
            FillInfoList();
        }
        /**
         * @brief   언어 설정에 따른 텍스트 정보 리셋
         **/
        private void Init_Language()
        {
            Language lang = Language.GetInstance();
            btn_Close.Text = lang.GetText("IDS_CMS_CLOSE");
            this.TitleText = lang.GetText("IDS_CMS_VIEW_CAMERA_INFO");
            sbName = lang.GetText("IDS_CMS_NAME");
            sbDescription = lang.GetText("IDS_CMS_DESCRIPTION");
            sbModel = lang.GetText("IDS_CMS_MODEL");
            sbLiveSource = lang.GetText("IDS_CMS_LIVE_VIDEO_SOURCE");
            sbResolution = lang.GetText("IDS_CMS_RESOLUTION");
            sbFrameRate = lang.GetText("IDS_CMS_FRAME_RATE");
            sbQuality = lang.GetText("IDS_CMS_QUALITY");
            sbVideoType = lang.GetText("IDS_CMS_VIDEO_TYPE");
            sbAudioType = lang.GetText("IDS_CMS_AUDIO_TYPE");
            sbCapability = lang.GetText("IDS_CMS_CAPABILITY");
        }

        public void FillInfoList(Recorder deviceinfo, Camera camerainfo, TileStatus tileinfo, BaseEntity baseEntity)
        {
            // All four sources are replaced together, so a caller can point an open form at
            // another camera; CameraInfo also supplies the Uuid sent on close.
            CameraInfo = camerainfo;
            DeviceInfo = deviceinfo;
            m_Entity = baseEntity;
            TileInfo = tileinfo;

            DeviceInfoList.Items.Clear();

            FillInfoList();
        }

        private string RemoveEnterString(string m_strDescription)
        {
            // Replaces \r\n before \n so a Windows line break becomes one slash rather than \r/;
            // e.g. "a\r\nb\nc" becomes "a/b/c". A null argument throws NullReferenceException.
            string strTemp = m_strDescription.Replace("\r\n", "/");

            return strTemp.Replace("\n", "/");
        }

        private delegate void Del_UpdateVideoInfoToList();

        public void UpdateVideoInfoToList()
        {
            // Calls from another thread are re-run on the UI thread through a synchronous Invoke,
            // and the early return keeps the list from being touched off that thread.
            if (this.InvokeRequired)
            {
                Del_UpdateVideoInfoToList callback = new Del_UpdateVideoInfoToList(UpdateVideoInfoToList);
                this.Invoke(callback);
                return;
            }
            DeviceInfoList.Items.Clear();

            FillInfoList();
        }


        private void btn_Close_Click(object sender, EventArgs e)
        {
            // The three close paths repeat the same steps: the listener learns the camera's Uuid
            // before Close runs, so CameraInfo must not be null once DeleCloseForm is set.
            if (DeleCloseForm != null)
            {
                DeleCloseForm(this.CameraInfo.Uuid);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public override void CloseTitleByEnter()
        {
            if (DeleCloseForm != null)
            {
                DeleCloseForm(this.CameraInfo.Uuid);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        
        public override void CloseTitle()
        {
            if (DeleCloseForm != null)
            {
                DeleCloseForm(this.CameraInfo.Uuid);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_Close = new CustomButtonEx();
            this.DeviceInfoList = new CustomInfoListBox();
            this.SuspendLayout();
            // 
            // btn_Close
            // 

            string sFont = CommUtil.GetDefaultFont();
            this.btn_Close.Font = new System.Drawing.Font(sFont, 9);
            this.btn_Close.Location = new System.Drawing.Point(182, 0);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(125, 25);
            this.btn_Close.TabIndex = 1;
            this.btn_Close.Text = "Close";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // DeviceInfoList
            // 
            this.DeviceInfoList.Font = new System.Drawing.Font(sFont, 9);
            this.DeviceInfoList.Location = new System.Drawing.Point(14, 40);
            this.DeviceInfoList.Name = "DeviceInfoList";
            this.DeviceInfoList.Size = new System.Drawing.Size(300, 500);
            this.DeviceInfoList.ForeColor = Color.White;

            // 
            // DeviceInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(460, 356);
            this.Controls.Add(this.btn_Close); 
            this.Controls.Add(this.DeviceInfoList);
            this.Name = "DeviceInfoForm";
            this.Text = "DeviceInfoForm";
            this.Controls.SetChildIndex(this.btn_Close, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
