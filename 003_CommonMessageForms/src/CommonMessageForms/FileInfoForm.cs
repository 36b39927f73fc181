// FileInfoForm.cs

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomControls;
using CommonLib;
using CommonLib.Control;
using CommonLib.Backup;

namespace CommonMessageForms
{
    public class FileInfoForm : BaseForm
    {
        public delegate void DelegateCloseForm(Guid CamUID);

        #region Field

        private IContainer components;

        /// <summary>
        /// Optional close callback; each of the three close paths calls it with the reader's
        /// CamUuid before the form closes, and it is skipped when it is null.
        /// </summary>
        public DelegateCloseForm DeleCloseForm;
        private CustomButtonEx btn_Close;

        private CustomInfoListBox FileInfoList;

        //파일 정보
        private BaseReader FileInfo;
        /// <summary>
        /// When this is not null, the resolution row uses its image size instead of the reader's
        /// size. Its audio codec also wins over the reader's codec unless it is CODEC_TYPE_NONE.
        /// </summary>
        private TileStatus m_TileInfo = null;

        //Translate
        string sbFileName;
        string sbFilePath;
        string sbResolution;
        string sbVideoType;
        string sbAudioType;

        #endregion

        /// <summary>
        /// InitializeComponent must run first because Init_Language writes into btn_Close.
        /// Init_Language must run before FillInfoList because the row captions come from the sb*
        /// fields. The button is centred on the form's Width and placed its 25px height plus a 7px
        /// margin above the bottom edge. ParentScreeen is only read when Load fires, so it can be
        /// set last.
        /// </summary>
        public FileInfoForm(BaseReader Fileinfo, Screen send_ParentScreeen, TileStatus TileInfo)
        {
            this.InitializeComponent();
            this.Init_Language();
            this.FileInfo = Fileinfo;
            this.m_TileInfo = TileInfo;
            this.btn_Close.Location = new Point((this.Width - this.btn_Close.Width) / 2, this.Height - 25 - 7);
            
            this.FillInfoList();
            this.ParentScreeen = send_ParentScreeen;

            this.Load += new EventHandler(FileInfoForm_Load);
        }

        /// <summary>
        /// Runs when the form first loads, which is after the constructor has set ParentScreeen,
        /// and centres the form on that monitor.
        /// </summary>
        private void FileInfoForm_Load(object sender, EventArgs e)
        {
            CommonLib.CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
        }
        
        /// <summary>
        /// Stores localized captions in the sb* fields. FillInfoList reads them later as the row
        /// labels, so they must be set first.
        /// </summary>
        private void Init_Language()
        {
            Language lang = Language.GetInstance();

            this.btn_Close.Text = lang.GetText("IDS_CMS_CLOSE");

            this.TitleText = lang.GetText("IDS_CMS_FILE_INFORMATION");
            this.sbFileName = lang.GetText("IDS_CMS_FILE_NAME");
            this.sbFilePath = lang.GetText("IDS_CMS_FILE_PATH");
            this.sbResolution = lang.GetText("IDS_CMS_RESOLUTION");
            this.sbVideoType = lang.GetText("IDS_CMS_VIDEO_TYPE");
            this.sbAudioType = lang.GetText("IDS_CMS_AUDIO_TYPE");
        }

        #region Common - Init, Page 등 전체 구성

        /// <summary>
        /// Re-targets an open form to another reader and tile. The list is cleared first because
        /// the private FillInfoList only appends, and skipping the clear would stack a second set
        /// of five rows.
        /// </summary>
        public void FillInfoList(BaseReader Fileinfo, TileStatus TileInfo)
        {
            this.FileInfo = Fileinfo;
            this.m_TileInfo = TileInfo;
            this.FileInfoList.Items.Clear();

            this.FillInfoList();
        }
        #endregion

        /// <summary>
        /// Turns the current FileInfo and m_TileInfo into five display rows and appends them to
        /// FileInfoList. FileInfo must not be null.
        /// </summary>
        private void FillInfoList()
        {
            CustomInfoListBoxItem item_RowFileName;
            CustomInfoListBoxItem item_RowFilePath;
            CustomInfoListBoxItem item_RowWidthHeight;
            CustomInfoListBoxItem item_RowVideoCodec;
            CustomInfoListBoxItem item_RowAudioCodec;

            //File Resolution
            string strResolution = FileInfo.Width.ToString() + " * " + FileInfo.Height.ToString();

            string FileName = " - ";
            string FilePath = " - ";
            // Splits only on backslashes. The last piece becomes the file name, and the pieces
            // before it are joined back with backslashes. Example: "C:\Rec\cam1\a.avi" gives
            // FileName "a.avi". The loop then builds "C:\" at i=0, "C:\Rec\" at i=1 and
            // "C:\Rec\cam1" at i=2, the last index, which adds no trailing slash. For "C:\a.avi"
            // only i=0 runs, so the path keeps "C:\". A path with no backslash leaves FilePath as
            // " - ".
            string[] strPath = FileInfo.FilePath.Split(new char[] { '\\' });

            // FileName split
            FileName = strPath[strPath.Length - 1];

            // FilePath spilt
            for (int i = 0; i < strPath.Length - 1; i++)
            {
                if(i == 0 && strPath.Length > 0)
                {
                    FilePath = strPath[i] + "\\";
                }
                else if(i == strPath.Length-2)
                {
                    FilePath += strPath[i];
                }
                else
                {
                    FilePath += strPath[i] + "\\";
                }
            }
            // File Audio Codec
            CODEC_TYPE eAudioCodec = CODEC_TYPE.CODEC_TYPE_NONE;

            string AudioCodec = " - ";

            // Chooses the audio codec. The tile's codec is used only when a tile is present and
            // its codec is not CODEC_TYPE_NONE; otherwise the reader's codec is used.
            if (m_TileInfo == null)
            {
                eAudioCodec = FileInfo.AudioCodec;
            }
            else
            {
                if (m_TileInfo.m_nAudioCodec == CODEC_TYPE.CODEC_TYPE_NONE)
                {
                    eAudioCodec = FileInfo.AudioCodec;
                }
                else
                {
                    eAudioCodec = m_TileInfo.m_nAudioCodec;
                }
            }

            // Several codec variants map to one family name, for example G726_16, 24, 32 and 40
            // all map to "G.726". Any value without a case, including CODEC_TYPE_NONE, leaves the
            // " - " placeholder.
            switch (eAudioCodec)
            {
                case CODEC_TYPE.CODEC_TYPE_ADPCM_16: { AudioCodec = "PCM"; break; }
                case CODEC_TYPE.CODEC_TYPE_ADPCM_4: { AudioCodec = "ADPCM"; break; }
                case CODEC_TYPE.CODEC_TYPE_G711U: { AudioCodec = "G.711"; break; }
                case CODEC_TYPE.CODEC_TYPE_G711A: { AudioCodec = "G.711"; break; }
                case CODEC_TYPE.CODEC_TYPE_G7231: { AudioCodec = "G.723"; break; }
                case CODEC_TYPE.CODEC_TYPE_G726_16: { AudioCodec = "G.726"; break; }
                case CODEC_TYPE.CODEC_TYPE_G726_24: { AudioCodec = "G.726"; break; }
                case CODEC_TYPE.CODEC_TYPE_G7231_6_3: { AudioCodec = "G.723"; break; }
                case CODEC_TYPE.CODEC_TYPE_PCM_16KHZ: { AudioCodec = "PCM"; break; }
                case CODEC_TYPE.CODEC_TYPE_G726_32: { AudioCodec = "G.726"; break; }
                case CODEC_TYPE.CODEC_TYPE_DVI4: { AudioCodec = "DVI4"; break; }
                case CODEC_TYPE.CODEC_TYPE_G711A_8kHz: { AudioCodec = "G.711"; break; }
                case CODEC_TYPE.CODEC_TYPE_G726_40: { AudioCodec = "G.726"; break; }
            }

            // File Video Codec
            string VideoCodec = "";

            // VideoCodec is read as a set of bit flags, and each set bit appends a name, joined by
            // " / ". Example: a value of 65 (1 | 64) gives "JPEG / H.264". Bits 4, 8, 16 and 32
            // each append "MPEG4".
            if (((int)FileInfo.VideoCodec & 1) == 1)
            {
                if (VideoCodec != "")
                    VideoCodec += " / ";
                VideoCodec += "JPEG";
            }

            if (((int)FileInfo.VideoCodec & 2) == 2)
            {
                if (VideoCodec != "")
                    VideoCodec += " / ";
                VideoCodec += "MJPEG";
            }

            if (((int)FileInfo.VideoCodec & 4) == 4)
            {
                if (VideoCodec != "")
                    VideoCodec += " / ";
                VideoCodec += "MPEG4";
            }

            if (((int)FileInfo.VideoCodec & 8) == 8)
            {
                if (VideoCodec != "")
                    VideoCodec += " / ";
                VideoCodec += "MPEG4";
            }

            if (((int)FileInfo.VideoCodec & 16) == 16)
            {
                if (VideoCodec != "")
                    VideoCodec += " / ";
                VideoCodec += "MPEG4";
            }

            if (((int)FileInfo.VideoCodec & 32) == 32)
            {
                if (VideoCodec != "")
                    VideoCodec += " / ";
                VideoCodec += "MPEG4";
            }

            if (((int)FileInfo.VideoCodec & 64) == 64)
            {
                if (VideoCodec != "")
                    VideoCodec += " / ";
                VideoCodec += "H.264";
            }

            if (((int)FileInfo.VideoCodec & 1024) == 1024)
            {
                if (VideoCodec != "")
                    VideoCodec += " / ";
                VideoCodec += "VP8";
            }

            // No recognised bit was set, so the row shows the same placeholder used for the path
            // and audio rows.
            if (VideoCodec == "") VideoCodec = " - ";
            
            { 

            // The file name row is the only one created with true and a 63 value; the other rows
            // use false and 23.
            item_RowFileName = new CustomInfoListBoxItem(sbFileName, FileName, Color.Black, true, 113, 63);
            item_RowFilePath = new CustomInfoListBoxItem(sbFilePath, FilePath, Color.Black, false, 113, 23);
            
            item_RowWidthHeight = null;
            item_RowVideoCodec = null;
            item_RowAudioCodec = null;

            // Both branches build the same three rows. They differ only in where the resolution
            // comes from, because the audio text was already resolved above.
            if (m_TileInfo == null)
            {
                item_RowWidthHeight = new CustomInfoListBoxItem(sbResolution, strResolution, Color.Black, false, 113, 23);
                item_RowVideoCodec = new CustomInfoListBoxItem(sbVideoType, VideoCodec, Color.Black, false, 113, 23);
                item_RowAudioCodec = new CustomInfoListBoxItem(sbAudioType, AudioCodec, Color.Black, false, 113, 23);
            }
            else
            {
                strResolution = m_TileInfo.m_nImgWidth.ToString() + " * " + m_TileInfo.m_nImgHeight.ToString();
                item_RowWidthHeight = new CustomInfoListBoxItem(sbResolution, strResolution, Color.Black, false, 113, 23);
                item_RowVideoCodec = new CustomInfoListBoxItem(sbVideoType, VideoCodec, Color.Black, false, 113, 23);
                if (m_TileInfo.m_nAudioCodec == CODEC_TYPE.CODEC_TYPE_NONE)
                {
                    item_RowAudioCodec = new CustomInfoListBoxItem(sbAudioType, AudioCodec, Color.Black, false, 113, 23);
                }
                else
                {
                    item_RowAudioCodec = new CustomInfoListBoxItem(sbAudioType, AudioCodec, Color.Black, false, 113, 23);
                }
            }

            // The order of these adds fixes the on-screen row order: name, path, resolution,
            // video, audio.
            this.FileInfoList.Items.Add(item_RowFileName);
            this.FileInfoList.Items.Add(item_RowFilePath);
            this.FileInfoList.Items.Add(item_RowWidthHeight);
            this.FileInfoList.Items.Add(item_RowVideoCodec);
            this.FileInfoList.Items.Add(item_RowAudioCodec);            
            }
        }

        /// <summary>
        /// Notifies the owner, returns OK, then closes and disposes the form. After this the form
        /// cannot be shown again.
        /// </summary>
        private void btn_Close_Click(object sender, EventArgs e)
        {
            if (this.DeleCloseForm != null)
            {
                this.DeleCloseForm(this.FileInfo.CamUuid);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Enter on the title bar takes exactly the same path as the Close button.
        /// </summary>
        public override void CloseTitleByEnter()
        {
            if (this.DeleCloseForm != null)
            {
                this.DeleCloseForm(this.FileInfo.CamUuid);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Closing from the title bar also reports DialogResult.OK and fires the callback, so
        /// callers cannot tell it apart from the button.
        /// </summary>
        public override void CloseTitle()
        {
            if (this.DeleCloseForm != null)
            {
                this.DeleCloseForm(this.FileInfo.CamUuid);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
            this.Dispose();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. The btn_Close location set here is replaced by the
        /// constructor's centred position.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_Close = new CustomControls.CustomButtonEx();
            this.FileInfoList = new CustomInfoListBox();
            this.SuspendLayout();
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(220, 399);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(125, 25);
            this.btn_Close.TabIndex = 1;
            this.btn_Close.Text = "Close";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // FileInfoList
            // 
            this.FileInfoList.Location = new System.Drawing.Point(14, 40);
            this.FileInfoList.Name = "FileInfoList";
            this.FileInfoList.Size = new System.Drawing.Size(403, 300);
            this.FileInfoList.BackColor = System.Drawing.Color.White;

            // 
            // FileInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(460, 240);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.FileInfoList);
            this.Name = "FileInfoForm";
            this.Text = "FileInfoForm";
            this.Controls.SetChildIndex(this.btn_Close, 0);
            this.ResumeLayout(false);

        }
    }
}
