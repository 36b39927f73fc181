/*
 * Shows a dialog that previews a captured bitmap and lets the user choose the overlay text (camera
 * name, date/time, a short description, and a double-height option), then either saves the
 * annotated image to a chosen file or prints it. The constructor's IshavePathInfo flag fixes the
 * mode for the form's lifetime: capture mode shows the path row and saves, while the other mode
 * either prints (when bPrintForm was set) or just returns OK. Callers must call one of the
 * SetBitmapInfo overloads before the user confirms, because ShowMessagBox and the print handler
 * clone and resize the stored bitmaps. OK, Enter and a successful path choice all funnel into
 * ShowMessagBox. That method turns the checkboxes into a bitmask, draws the overlay, checks the
 * disk and saves, or else runs the print dialog whose PrintPage handler lays the page out. The
 * nested DisplayInfoFormEx adds a log request after a successful base run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonLib;
using System.Drawing.Printing;
using CustomControls;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace CommonMessageForms
{
    public partial class DisplayInfoForm : BaseForm
    {
        /// <summary>
        /// IshavePathInfo picks the mode. In capture mode the path label, box and browse button
        /// stay visible. Otherwise they are hidden and the client height drops from the designer's
        /// 483 to 465, trimming the space the path row used.
        /// </summary>
        public DisplayInfoForm(string title, bool IshavePathInfo, Screen send_ParentScreeen )
        {
            // The language instance must exist before any GetText call below, including the
            // OpenCaptureFolder title.
            CommonLanguage = Language.GetInstance();
            // The default overlay colour is passed to WriteDateTimetoBitmap when the annotated
            // bitmap is built.
            textColor = Color.White;

            TitleText = title;
            InitializeComponent();

            m_bIsScreenCaptureForm = IshavePathInfo;  

            if (m_bIsScreenCaptureForm)
            {
                btn_path.Visible = true;
                tb_SavePath.Visible = true;
                m_Pathlable.Visible = true;
            }
            else
            {
                btn_path.Visible = false;
                tb_SavePath.Visible = false;
                m_Pathlable.Visible = false;
                this.ClientSize = new Size(this.ClientSize.Width, 465);
            }

            // Starts with no overlay bits. In capture mode CheckSateCheckBox recomputes the mask
            // on every confirm, so this value only matters where that method is not called.
            m_option = 0;

            ParentScreeen = send_ParentScreeen;

            // Field initializers run before the constructor body, so nMaxStrCount is already 50
            // here and overrides the designer's 32767 limit.
            tb_descriptiontxt.MaxLength = nMaxStrCount;

            // Paint also calls InitLocations, so the OK/Cancel buttons are re-centred on every
            // repaint rather than only at construction.
            this.Paint += DisplayInfoForm_Paint;
            this.Load += DisplayInfoForm_Load;
            // Click and DoubleClick both copy the checkbox state onto the description box, so a
            // fast double click still leaves the box enabled only when the option is checked.
            m_cbDescription.Click += m_cbDescription_Click;
            m_cbDescription.DoubleClick+=m_cbDescription_DoubleClick;

            // The description box starts disabled and is enabled only while the description option
            // is checked; ResetOptionChecked returns it to this state.
            tb_descriptiontxt.Enabled = false;

            // OpenCaptureFolder is a field initializer, so it already exists here; its title is
            // replaced by the localized text before it is ever shown.
            OpenCaptureFolder.TitleText = CommonLanguage.GetText("IDS_CMS_SCREENSAVE_COMPLETED");

            lb_CameraName.Text = CommonLanguage.GetText("IDS_CMS_CAMERA_NAME");
            lb_DateTime.Text = CommonLanguage.GetText("IDS_CMS_DATE_TIME");
            lb_Description.Text = CommonLanguage.GetText("IDS_CMS_DESCRIPTION");
            this.btn_OK.Text = CommonLanguage.GetText("IDS_CMS_OK");
            this.btn_Cancel.Text = CommonLanguage.GetText("IDS_CMS_CANCEL");
            this.m_Pathlable.Text = CommonLanguage.GetText("IDS_CMS_PATH");
            this.DisplayInfotxt.Text = CommonLanguage.GetText("IDS_CMS_DISPLAY_INFORMATION");

            btn_OK.Font = new Font(CommUtil.GetDefaultFont(), 9);

            // The path label auto-sizes to the localized text set above, so its right edge can run
            // past the path box at X 54. With a width of 40 at X 21 it ends at 61, so size = 54 -
            // 40 = 14 and the label moves to X 14, ending exactly at the box.
            if ((this.m_Pathlable.Location.X + m_Pathlable.Width) > this.tb_SavePath.Location.X)
            {
                int size = this.tb_SavePath.Location.X - m_Pathlable.Width;

                // A label at least 54 wide cannot fit left of the box. With a width of 60, size =
                // -6: the box and button shift right by 6 + 3 = 9 (box to X 63), and the label is
                // pinned at X 1, ending at 61.
                if (size <= 0)
                {
                    this.tb_SavePath.Location = new Point(tb_SavePath.Location.X - size + 3, tb_SavePath.Location.Y);
                    this.btn_path.Location = new Point(btn_path.Location.X - size + 3, btn_path.Location.Y);
                    size = 1;
                    this.m_Pathlable.Location = new Point(size, m_Pathlable.Location.Y);
                }
                else
                    this.m_Pathlable.Location = new Point(size, m_Pathlable.Location.Y);
            }
            else
            {
                // When the label already fits, the browse button goes back to the designer
                // position beside the path box.
                this.btn_path.Location = new Point(327, 415);
            }
        }

        /// <summary>
        /// Passing true hides the camera-name, date/time and double-height options with their
        /// labels, leaving only the description option. Passing false shows them again.
        /// </summary>
        public void UseCaptureAllScreen(bool bCaputreAll)
        {
            m_cbCamName.Visible = !bCaputreAll;
            m_cbDatetime.Visible = !bCaputreAll;
            lb_CameraName.Visible = !bCaputreAll;
            lb_DateTime.Visible = !bCaputreAll;

            m_cbDobuleHeight.Visible = !bCaputreAll;
            m_lbDoubleHeight.Visible = !bCaputreAll;
        }

        /// <summary>
        /// The PrintPage handler is attached only in print mode, so bPrintForm must be set before
        /// the form's control is created (before Show/ShowDialog). FormClosing detaches the same
        /// handler.
        /// </summary>
        protected override void OnCreateControl()
        {

            if (m_bIsPrintForm)
            {
                SnapShotPrintDoc.PrintPage += new PrintPageEventHandler(SnapShotPrinting);
            }

            base.OnCreateControl();
        }

        /// <summary>
        /// These ordinals (0, 1, 2) are not the bit values 1, 2, 4 that CheckSateCheckBox puts into
        /// m_option.
        /// </summary>
        public enum DisplayCheckType
        {
            CameraName = 0,
            DateTime,
            Description
        }
         
        void m_cbDescription_DoubleClick(object sender, EventArgs e)
        {
            tb_descriptiontxt.Enabled = m_cbDescription.Checked;
        }

        void m_cbDescription_Click(object sender, EventArgs e)
        {
            tb_descriptiontxt.Enabled = m_cbDescription.Checked;
        }

        /// <summary>
        /// Shows or hides every overlay option together with its label and the description box as
        /// one group.
        /// </summary>
        public void VisibleCheckBox(bool bVisible)
        {
            m_cbCamName.Visible = bVisible;
            m_cbDatetime.Visible = bVisible;
            m_cbDescription.Visible = bVisible;
            m_cbDobuleHeight.Visible = bVisible;

            tb_descriptiontxt.Visible = bVisible;
            lb_CameraName.Visible = bVisible;
            lb_DateTime.Visible = bVisible;
            lb_Description.Visible = bVisible;
            m_lbDoubleHeight.Visible = bVisible;
        }

        /// <summary>
        /// Centering happens at Load, after sizing, so the dialog appears on the monitor that was
        /// passed to the constructor.
        /// </summary>
        void DisplayInfoForm_Load(object sender, EventArgs e)
        {
            CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
        }

        /// <summary>
        /// Draws a two-tone horizontal rule across the form 41 and 40 pixels above the bottom: a
        /// darker line over a lighter one, separating the button row. Every pen, brush and Graphics
        /// created here is disposed before returning.
        /// </summary>
        void DisplayInfoForm_Paint(object sender, PaintEventArgs e)
        {
            SolidBrush TLBrush = new SolidBrush(Color.FromArgb(179, 178, 178));
            Pen TLPen = new Pen(TLBrush);

            SolidBrush BRBrush = new SolidBrush(Color.FromArgb(220, 220, 220));
            Pen BRPen = new Pen(BRBrush);

            Graphics g = this.CreateGraphics();

            g.DrawLine(TLPen, new Point(10, this.Height - 41), new Point(this.Width - 10, this.Height - 41));
            g.DrawLine(BRPen, new Point(10, this.Height - 40), new Point(this.Width - 10, this.Height - 40));

            g.Dispose();
            TLPen.Dispose();
            BRPen.Dispose();
            TLBrush.Dispose();
            BRBrush.Dispose();
            InitLocations();
        }

        void InitLocations()
        {
            // Centres the OK and Cancel pair with a 7-pixel gap and a 7-pixel bottom margin. For
            // example, Width 394 with two 110-wide buttons gives X = (394 - 227) / 2 = 83 for OK
            // and 83 + 110 + 7 = 200 for Cancel, both at Y = Height - 32.
            btn_OK.Location = new Point((this.Width - (btn_OK.Width + btn_Cancel.Width + 7)) / 2, this.Height - 25 - 7);
            btn_Cancel.Location = new Point(btn_OK.Right + 7, this.Height - 25 - 7);
        }

        /// <summary>
        /// The character limit applied to the description box in the constructor.
        /// </summary>
        int nMaxStrCount = 50;

        /// <summary>
        /// While false, FormClosing cancels the close and only hides the form, so the same instance
        /// can be shown again.
        /// </summary>
        bool bClosed = true;

        public Color textColor
        {
            get
            {
                return m_txtColor;
            }
            set
            {
                m_txtColor = value;
            }
        }

        /// <summary>
        /// Capture-mode setup. m_orgbitmap keeps the full-size image that ShowMessagBox clones and
        /// saves, while the picture box gets a copy resized to 352x240. The list is stored by
        /// reference, so the edits ShowMessagBox later makes to it are visible to the caller.
        /// </summary>
        public void SetBitmapInfo(Bitmap _bitmap, List<string> CaptureInfo, string _path)
        {
            m_displaybitmap = _bitmap;
            m_orgbitmap = _bitmap;
            m_DisplayInfo = CaptureInfo;
            m_path = _path;
            m_displaybitmap = CustomImageConveter.ResizeBitmap(m_displaybitmap, _picdisplayImg.Width, _picdisplayImg.Height);
            _picdisplayImg.Image = m_displaybitmap;
        }

        /// <summary>
        /// Print-mode setup. It keeps the capture time that the print handler formats as text and
        /// starts an empty info list, which the double-height overlay step then receives.
        /// </summary>
        public void SetBitmapInfo(Bitmap _bitmap, SYSTEM_TIME CaptureTime)
        {
            m_orgbitmap = _bitmap;

            m_displaybitmap = CustomImageConveter.ResizeBitmap(m_orgbitmap, _picdisplayImg.Width, _picdisplayImg.Height);
            _picdisplayImg.Image = m_displaybitmap;
            m_CaptureTime = CaptureTime;
            m_DisplayInfo = new List<string>();
        }

        public string strCamName
        {
            set
            {
                m_strCamName = value;
            }
        }

        /// <summary>
        /// An alternate camera name, printed instead of strCamName when bViewCamName2 is true.
        /// </summary>
        public string strCamName2
        {
            set
            {
                m_strCamName2 = value;
            }
        }

        public string PrintModelName
        {
            set
            {
                m_strPrintModelName = value;
            }
        }

        /// <summary>
        /// Must be set before the form is shown, because OnCreateControl reads it to decide whether
        /// to attach the print handler.
        /// </summary>
        public bool bPrintForm
        {
            set
            {
                m_bIsPrintForm = value;
            }
        }  

        public bool bViewCamName2
        {
            set
            {
                m_bViewCamName2 = value;
            }
        }

        /// <summary>
        /// Returns 0 when the user confirms the print dialog, even if no bitmap is set and nothing
        /// prints. It returns -1 when the dialog is cancelled or anything throws; in that case a
        /// warning asks the user to check the printer driver.
        /// </summary>
        int PrintTileScreen()
        {
            try
            {
                if (SnapShotPrintDlg.ShowDialog() == DialogResult.OK)
                {
                    // Each Trim strips only its one character from both ends, so the order
                    // matters. "x\r\n" loses its trailing \n in the second call but keeps the \r
                    // that preceded it.
                    Descriptiontxt = Descriptiontxt.Trim(new char[] { '\r' });
                    Descriptiontxt = Descriptiontxt.Trim(new char[] { '\n' });
                    // Descriptions of 25 or more characters print on two lines split after
                    // character 25. A 30-character text becomes 25 characters, CRLF, then the last
                    // 5; exactly 25 gives the full text, CRLF and an empty second line.
                    if (Descriptiontxt.Length >= 25)
                        this.PrintDescription = string.Format("{0}\r\n{1}", Descriptiontxt.Substring(0, 25), Descriptiontxt.Substring(25, Descriptiontxt.Length - 25));
                    else
                        this.PrintDescription = Descriptiontxt;

                    if (m_orgbitmap != null)
                    {
                        // Copying the dialog's settings makes the chosen printer and page
                        // orientation reach the PrintPage handler through e.PageSettings.
                        SnapShotPrintDoc.PrinterSettings = SnapShotPrintDlg.PrinterSettings;
                        SnapShotPrintDoc.DocumentName = SnapShotPrintDlg.PrinterSettings.PrinterName;
                        SnapShotPrintDoc.Print();
                    }
                    return 0;
                }
                return -1;
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("Print Error : {0}", e));
                Screen nScrennID = Screen.FromControl(this);
                OneBtnForm oneform = new OneBtnForm(Language.GetInstance().GetText("IDS_CMS_WARNING"), MSG_IMAGE_TYPE.INFORMATION, nScrennID );
                oneform.MessageText =  Language.GetInstance().GetText("IDS_CMS_PRINTDRIVER_CHECK");

                oneform.ShowDialog();
                return -1;
            }
        }

        /// <summary>
        /// Prints one page; HasMorePages is never set. Coordinates are in the printer graphics'
        /// default hundredths of an inch. The layout branches on orientation and m_bDoubleHeight,
        /// and it replaces m_orgbitmap with the resized copy it prints.
        /// </summary>
        void SnapShotPrinting(object sender, PrintPageEventArgs e)
        {
            //210 x 297
            if (!e.PageSettings.Landscape)
            {
                // Portrait default: a 740x500 image at (20, 290). The name/date line sits 20 above
                // it at Y 270, and the description sits at Y 800, just below the image's bottom
                // edge at 790.
                RectangleF rectDest = new RectangleF(20, 290, 740, 500);
                int nDestx = 20;

                int nDateTimeY = 270;
                int nDescrptionY = 800;


                // Double height turns the image area into a 500x740 block centred on the paper.
                // For a paper size of 850x1100 this gives X = (850 - 500) / 2 - 12 = 163 and Y =
                // (1100 - 740) / 2 - 10 = 170, with the top text at 150 and the description at 170
                // + 740 + 10 = 920.
                if (m_bDoubleHeight)
                {
                    nDestx = (e.PageSettings.PaperSize.Width - 500) / 2 - 12;
                    int nDestY = (e.PageSettings.PaperSize.Height - 740) / 2 - 10; ;
                    rectDest = new RectangleF(nDestx, nDestY, 500, 740);
                    nDateTimeY = nDestY - 20;
                    nDescrptionY = nDestY + 740+10;
                    // This branch resizes m_displaybitmap, which ShowMessagBox just set to the
                    // overlaid clone. The other branch resizes m_orgbitmap instead.
                    m_orgbitmap = CustomImageConveter.ResizeBitmap(m_displaybitmap, 500, 740);
                }
                else
                {
                    m_orgbitmap = CustomImageConveter.ResizeBitmap(m_orgbitmap, 740, 500);
                }

                using (Font PrintFont = new Font(CommUtil.GetDefaultFont(), 12))
                {
                    // Each of the eight combinations of the three options has its own branch.
                    // Camera name and date/time share the line above the image (joined by six
                    // spaces when both are checked), and the description goes below it.
                    if (m_cbDatetime.Ischeked == false && m_cbCamName.Ischeked == false && m_cbDescription.Ischeked == false)
                    {
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);
                    }               
                    else if (m_cbDatetime.Ischeked == true && m_cbCamName.Ischeked == false && m_cbDescription.Ischeked == false)
                    {
                        // 촬영일시
                        string DateTime = string.Format("{0}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", m_CaptureTime.wYear, m_CaptureTime.wMonth, m_CaptureTime.wDay,
                                                        m_CaptureTime.wHour, m_CaptureTime.wMinute, m_CaptureTime.wSecond);
                        e.Graphics.DrawString(DateTime, PrintFont, Brushes.Black, new Point(nDestx, nDateTimeY));
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);   
                    }
                    else if (m_cbCamName.Ischeked == true && m_cbDatetime.Ischeked == false && m_cbDescription.Ischeked == false)
                    {                   
                        string strCameraName;
                        // Either way the printed name is model name, underscore, camera name; the
                        // flag only picks which camera name is used.
                        if (this.m_bViewCamName2 == false)
                            strCameraName = String.Format("{0}_{1}", m_strPrintModelName, m_strCamName);
                        else
                            strCameraName = String.Format("{0}_{1}", m_strPrintModelName, m_strCamName2);
                        e.Graphics.DrawString(strCameraName, PrintFont, Brushes.Black, new Point(nDestx, nDateTimeY));
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);   
                    }
                    else if (m_cbCamName.Ischeked == false && m_cbDatetime.Ischeked == false && m_cbDescription.Ischeked == true)
                    {
                        e.Graphics.DrawString(PrintDescription, PrintFont, Brushes.Black, new Point(nDestx, nDescrptionY));
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);  
                    }
                    else if (m_cbCamName.Ischeked == true && m_cbDatetime.Ischeked == true && m_cbDescription.Ischeked == false)
                    {                   
                        // 카메라 이름 + 촬영일시
                        
                        string strCameraName;
                        if (this.m_bViewCamName2 == false)
                            strCameraName = String.Format("{0}_{1}      {2}-{3:00}-{4:00} {5:00}:{6:00}:{7:00}", m_strPrintModelName, m_strCamName, m_CaptureTime.wYear, m_CaptureTime.wMonth, m_CaptureTime.wDay,
                                                                                                            m_CaptureTime.wHour, m_CaptureTime.wMinute, m_CaptureTime.wSecond);
                        else
                            strCameraName = String.Format("{0}_{1}      {2}-{3:00}-{4:00} {5:00}:{6:00}:{7:00}", m_strPrintModelName, m_strCamName2, m_CaptureTime.wYear, m_CaptureTime.wMonth, m_CaptureTime.wDay,
                                                                                                            m_CaptureTime.wHour, m_CaptureTime.wMinute, m_CaptureTime.wSecond);

                        e.Graphics.DrawString(strCameraName, PrintFont, Brushes.Black, new Point(nDestx, nDateTimeY));
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);   
                    }
                    else if (m_cbCamName.Ischeked == true && m_cbDatetime.Ischeked == false && m_cbDescription.Ischeked == true)
                    {
                        string strCameraName;
                        
                        if (this.m_bViewCamName2 == false)
                            strCameraName = String.Format("{0}_{1}", m_strPrintModelName, m_strCamName);
                        else
                            strCameraName = String.Format("{0}_{1}", m_strPrintModelName, m_strCamName2);
                        
                        e.Graphics.DrawString(strCameraName, PrintFont, Brushes.Black, new Point(nDestx, nDateTimeY));
                        e.Graphics.DrawString(PrintDescription, PrintFont, Brushes.Black, new Point(nDestx, nDescrptionY));
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);  
                    }
                    else if (m_cbCamName.Ischeked == false && m_cbDatetime.Ischeked == true && m_cbDescription.Ischeked == true)
                    {                
                        string DateTime = string.Format("{0}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", m_CaptureTime.wYear, m_CaptureTime.wMonth, m_CaptureTime.wDay,
                                                        m_CaptureTime.wHour, m_CaptureTime.wMinute, m_CaptureTime.wSecond);
                        e.Graphics.DrawString(DateTime, PrintFont, Brushes.Black, new Point(nDestx, nDateTimeY));
                        e.Graphics.DrawString(PrintDescription, PrintFont, Brushes.Black, new Point(nDestx, nDescrptionY));
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);   
                    }
                    else if (m_cbCamName.Ischeked == true && m_cbDatetime.Ischeked == true && m_cbDescription.Ischeked == true)
                    {                                       
                        string strCameraName;

                        if (this.m_bViewCamName2 == false)
                            strCameraName = String.Format("{0}_{1}      {2}-{3:00}-{4:00} {5:00}:{6:00}:{7:00}", m_strPrintModelName, m_strCamName, m_CaptureTime.wYear, m_CaptureTime.wMonth, m_CaptureTime.wDay,
                                                                                                            m_CaptureTime.wHour, m_CaptureTime.wMinute, m_CaptureTime.wSecond);
                        else
                            strCameraName = String.Format("{0}_{1}      {2}-{3:00}-{4:00} {5:00}:{6:00}:{7:00}", m_strPrintModelName, m_strCamName2, m_CaptureTime.wYear, m_CaptureTime.wMonth, m_CaptureTime.wDay,
                                                                                                            m_CaptureTime.wHour, m_CaptureTime.wMinute, m_CaptureTime.wSecond);

                        e.Graphics.DrawString(strCameraName, PrintFont, Brushes.Black, new Point(nDestx, nDateTimeY));
                        e.Graphics.DrawString(PrintDescription, PrintFont, Brushes.Black, new Point(nDestx, nDescrptionY));
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);   
                    }  
                }
            }
            else
            {//297x210
                
                // Landscape uses a fixed 980x700 area at (80, 20), with top text at Y 0 and the
                // description at Y 720, just under the image's bottom edge. Both branches resize
                // to 700x980, and DrawImage then scales the result into the 980x700 rectangle.
                RectangleF rectDest = new RectangleF(80, 20, 980, 700);

                // As in portrait, double height takes its source from the overlaid m_displaybitmap
                // rather than m_orgbitmap.
                if (m_bDoubleHeight)
                {
                    m_orgbitmap = CustomImageConveter.ResizeBitmap(m_displaybitmap, 700, 980);
                }
                else
                {
                    m_orgbitmap = CustomImageConveter.ResizeBitmap(m_orgbitmap, 700, 980);
                }

                using (Font PrintFont = new Font(CommUtil.GetDefaultFont(), 12))
                {
                    if (m_cbDatetime.Ischeked == false && m_cbCamName.Ischeked == false && m_cbDescription.Ischeked == false)
                    {
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);
                    }

                    // 촬영일시
                    else if (m_cbDatetime.Ischeked == true && m_cbCamName.Ischeked == false && m_cbDescription.Ischeked == false)
                    {
                        string DateTime = string.Format("{0}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", m_CaptureTime.wYear, m_CaptureTime.wMonth, m_CaptureTime.wDay,
                                                        m_CaptureTime.wHour, m_CaptureTime.wMinute, m_CaptureTime.wSecond);
                        e.Graphics.DrawString(DateTime, PrintFont, Brushes.Black, new Point(80, 0));
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);
                    }

                    // 카메라명
                    else if (m_cbCamName.Ischeked == true && m_cbDatetime.Ischeked == false && m_cbDescription.Ischeked == false)
                    {
                    
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);

                        string strCameraName;
                        if (this.m_bViewCamName2 == false)
                            strCameraName = String.Format("{0}_{1}", m_strPrintModelName, m_strCamName);
                        else
                            strCameraName = String.Format("{0}_{1}", m_strPrintModelName, m_strCamName2);
                     
                        e.Graphics.DrawString(strCameraName, PrintFont, Brushes.Black, new Point(80, 0));
                    }

                    // 설명
                    else if (m_cbCamName.Ischeked == false && m_cbDatetime.Ischeked == false && m_cbDescription.Ischeked == true)
                    {
                        e.Graphics.DrawString(PrintDescription, PrintFont, Brushes.Black, new Point(80, 720));
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);
                    }

                    // 카메라 이름 + 촬영 일시
                    else if (m_cbCamName.Ischeked == true && m_cbDatetime.Ischeked == true && m_cbDescription.Ischeked == false)
                    {

                        string strCameraName;

                        if (this.m_bViewCamName2 == false)
                            strCameraName = String.Format("{0}_{1}      {2}-{3:00}-{4:00} {5:00}:{6:00}:{7:00}", m_strPrintModelName, m_strCamName, m_CaptureTime.wYear, m_CaptureTime.wMonth, m_CaptureTime.wDay,
                                                                                                            m_CaptureTime.wHour, m_CaptureTime.wMinute, m_CaptureTime.wSecond);
                        else
                            strCameraName = String.Format("{0}_{1}      {2}-{3:00}-{4:00} {5:00}:{6:00}:{7:00}", m_strPrintModelName, m_strCamName2, m_CaptureTime.wYear, m_CaptureTime.wMonth, m_CaptureTime.wDay,
                                                                                                            m_CaptureTime.wHour, m_CaptureTime.wMinute, m_CaptureTime.wSecond);

                        e.Graphics.DrawString(strCameraName, PrintFont, Brushes.Black, new Point(80, 0));
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);
                    }

                    // 카메라 명 + 설명
                    else if (m_cbCamName.Ischeked == true && m_cbDatetime.Ischeked == false && m_cbDescription.Ischeked == true)
                    {

                        
                        string strCameraName;

                        if (this.m_bViewCamName2 == false)
                            strCameraName = String.Format("{0}_{1}", m_strPrintModelName, m_strCamName);
                        else
                            strCameraName = String.Format("{0}_{1}", m_strPrintModelName, m_strCamName2);

                        e.Graphics.DrawString(strCameraName, PrintFont, Brushes.Black, new Point(80, 0));
                        e.Graphics.DrawString(PrintDescription, PrintFont, Brushes.Black, new Point(80, 720));
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);
                    }

                    // 촬영일시 + 설명
                    else if (m_cbCamName.Ischeked == false && m_cbDatetime.Ischeked == true && m_cbDescription.Ischeked == true)
                    {

                        string DateTime = string.Format("{0}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", m_CaptureTime.wYear, m_CaptureTime.wMonth, m_CaptureTime.wDay,
                                                        m_CaptureTime.wHour, m_CaptureTime.wMinute, m_CaptureTime.wSecond);
                        e.Graphics.DrawString(DateTime, PrintFont, Brushes.Black, new Point(80, 0));
                        e.Graphics.DrawString(PrintDescription, PrintFont, Brushes.Black, new Point(80, 720));

                        e.Graphics.DrawImage(m_orgbitmap, rectDest);

                    }

                    // 카메라 명 + 촬영일시 + 설명
                    else if (m_cbCamName.Ischeked == true && m_cbDatetime.Ischeked == true && m_cbDescription.Ischeked == true)
                    {
                        string strCameraName;

                        if (this.m_bViewCamName2 == false)
                            strCameraName = String.Format("{0}_{1}      {2}-{3:00}-{4:00} {5:00}:{6:00}:{7:00}", m_strPrintModelName, m_strCamName, m_CaptureTime.wYear, m_CaptureTime.wMonth, m_CaptureTime.wDay,
                                                                                                            m_CaptureTime.wHour, m_CaptureTime.wMinute, m_CaptureTime.wSecond);
                        else
                            strCameraName = String.Format("{0}_{1}      {2}-{3:00}-{4:00} {5:00}:{6:00}:{7:00}", m_strPrintModelName, m_strCamName2, m_CaptureTime.wYear, m_CaptureTime.wMonth, m_CaptureTime.wDay,
                                                                                                            m_CaptureTime.wHour, m_CaptureTime.wMinute, m_CaptureTime.wSecond);
                        e.Graphics.DrawString(strCameraName, PrintFont, Brushes.Black, new Point(80, 0));
                        e.Graphics.DrawString(PrintDescription, PrintFont, Brushes.Black, new Point(80, 720));
                        e.Graphics.DrawImage(m_orgbitmap, rectDest);

                    }
                }
            }


            // Clearing the three options after the page is drawn means a later print starts with
            // nothing checked, and the Checked properties then read false.
            m_cbDescription.Ischeked = false;
            m_cbCamName.Ischeked = false;
            m_cbDatetime.Ischeked = false;

        }
#region Property Description

        /// <summary>
        /// Holds only the folder (the text left of the last backslash of m_path), not the file
        /// name; btn_path_Click opens the save dialog in this folder.
        /// </summary>
        public string FilePath
        {
            get
            {
                return tb_SavePath.Text;
            }
            set
            {
                tb_SavePath.Text = value;
            }

        }

        public bool DateTimeChecked
        {
            get
            {
                return m_cbDatetime.Ischeked;
            }
        }

        public bool DescriptionChecked
        {
            get
            {
                return m_cbDescription.Ischeked;
            }
        }

        public bool CameraNameChecked
        {
            get
            {
                return m_cbCamName.Ischeked;
            }
        }

        public string Descriptiontxt
        {
            get
            {
                return tb_descriptiontxt.Text;
            }
            set
            {
                tb_descriptiontxt.Text = value;
            }


        }

        /// <summary>
        /// Builds the overlay mask: camera name is 1, date/time 2, description 4. Each bit is
        /// toggled at most once on a zeroed value, so XOR acts like OR here. For example, camera
        /// name plus description gives 1 ^ 4 = 5.
        /// </summary>
        void CheckSateCheckBox()
        {
            m_option = 0;
            if (this.CameraNameChecked == true)
                m_option = m_option ^ 1;
            if(this.DateTimeChecked == true)
                m_option = m_option ^ 2;
            if(this.DescriptionChecked == true)
                m_option = m_option ^ 4;
            
        }


#endregion



        /// <summary>
        /// Clears the three overlay options and the description, and disables the box again. The
        /// double-height checkbox is left as it is.
        /// </summary>
        public void ResetOptionChecked()
        {
            m_cbDatetime.Ischeked = false;
            m_cbDescription.Ischeked = false;
            m_cbCamName.Ischeked= false;
            tb_descriptiontxt.Text = "";
            tb_descriptiontxt.Enabled = false;

        }


        void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Returns true when some drive's root name matches the drive part of the path. "C:" is
        /// compared as "C:\". "C:\Images" is cut at its first backslash to "C:\". A path whose only
        /// backslash is at the end, such as "D:\", is compared whole. An empty path matches
        /// nothing, because -1 equals Length - 1 and no drive name is empty.
        /// </summary>
        bool CheckAvailabeDisk(string DiretoryPath)
        {
            bool bRet = false;
            System.IO.DriveInfo[] DiskItems = System.IO.DriveInfo.GetDrives();

            foreach (System.IO.DriveInfo item in DiskItems)
            {
                //\\아닌 문장으로 들어오면. item.Name == DiretoryPath 같은 경우.
                if (DiretoryPath.IndexOf("\\") != DiretoryPath.Length-1)
                {
                    // Only the first backslash matters. For "\\server\share" it is at index 0, so
                    // the compared name is just "\" and no drive matches.
                    int FindIndex = DiretoryPath.IndexOf("\\");
                    int count = DiretoryPath.Length - DiretoryPath.IndexOf("\\");
                    //\가 없는데. 뒤에 오지 않은 경우.
                    if (FindIndex == -1)
                    {
                        // A bare drive name with no backslash is accepted on a name match alone;
                        // the other two branches also require the root directory to exist.
                        if (item.Name == DiretoryPath + "\\")
                            bRet = true;
                    }
                    //뒤에 \없는 글자가 올 수 있다..
                    else if (item.Name == DiretoryPath.Remove(FindIndex, count) + "\\" &&
                        item.RootDirectory.Exists == true)
                        bRet = true;
                }
                //드라이브 전체가 온 경우
                else if (item.Name == DiretoryPath && item.RootDirectory.Exists == true)
                    bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// When set, the folder-open notice is shown owned by this form after a successful save.
        /// </summary>
        public void SetParentForm(Form pFrom)
        {
            this.m_ParentForm = pFrom;
        }

        void btn_OK_Click(object sender, EventArgs e)
        {
            ShowMessagBox();
        }

        public override void CloseTitleByEnter()
        {
            ShowMessagBox();
        }


        /// <summary>
        /// Returns 0 on success and -1 whenever it stops early, leaving the form open so the user
        /// can retry. In capture mode it builds the annotated image, validates the folder and free
        /// space, and saves to m_path. Otherwise it prints when in print mode, or simply closes
        /// with OK.
        /// </summary>
        public virtual int ShowMessagBox()
        {
            // Screen 캡쳐 폼을 닫음.            
            if (m_bIsScreenCaptureForm == true)
            {
                // 디바이스 명이 이미 차 있어서 제거해 줌.
                CheckSateCheckBox();
                // Removing index 2 before appending means that a retry after a failed save
                // replaces the description instead of adding a second copy to the list passed to
                // the overlay step.
                if (m_DisplayInfo.Count >= 3)
                {
                   m_DisplayInfo.RemoveAt(2);
                };

                if ((m_option & 4) == 4)
                {
                   m_DisplayInfo.Add(tb_descriptiontxt.Text.ToString());
                };               

                // The overlay is drawn on a clone, so m_orgbitmap stays unannotated for the next
                // attempt.
                m_displaybitmap = (Bitmap)(m_orgbitmap.Clone());

                bool DoubleHeight = false;
                if (m_cbDobuleHeight.Checked)
                {
                    DoubleHeight = true;
                }

                // The overlay receives the info list, the option mask, the double-height flag, the
                // current text colour, size 20 and a regular style.
                m_displaybitmap = CustomImageConveter.WriteDateTimetoBitmap(m_displaybitmap, m_DisplayInfo, m_option, DoubleHeight,
                                                                               textColor, 20, FontStyle.Regular);


                // When the drive part is recognised, the folder itself must also exist before the
                // free-space check. An unrecognised path goes straight to the free-space check.
                if (CheckAvailabeDisk(this.tb_SavePath.Text) == true)
                {
                    bool bExistDirectory = Directory.Exists(this.tb_SavePath.Text);

                    if (bExistDirectory == false)
                    {
                        //잘못된 경로입니다.
                        Screen ScreenID = Screen.FromControl(this);
                        OneBtnForm oneform = new OneBtnForm(" ", MSG_IMAGE_TYPE.INFORMATION, ScreenID);
                        oneform.MessageText = CommonLanguage.GetText("IDS_CMS_WRONG_PATH");
                        oneform.ShowDialog();
                        return -1;
                    }

                    UInt64 FreeBytesAvailable;
                    UInt64 TotalBytes;
                    UInt64 TotalFreeBytes;

                    // TotalFreeBytes from this call is what the threshold below is compared
                    // against.
                    Win32API.GetDiskFreeSpaceEx(this.tb_SavePath.Text, out FreeBytesAvailable, out TotalBytes, out TotalFreeBytes);

                    //10MB가 남았다면 더이상 진행하지 못하도록 함.
                    UInt64 ReferedBytes = 10485760;
                    // 10485760 is 10 × 1024 × 1024. With, say, 5,000,000 bytes free the save is
                    // refused and a not-enough-storage warning is shown.
                    if (TotalFreeBytes < ReferedBytes)
                    {
                        if (this.tb_SavePath.Text != null)
                        {
                            Screen ScreenID = Screen.FromControl(this);
                            OneBtnForm oneform = new OneBtnForm(CommonLanguage.GetText("IDS_CMS_WARNING"), MSG_IMAGE_TYPE.INFORMATION, ScreenID);
                            oneform.MessageText = CommonLanguage.GetText("IDS_CMS_NOTENOUGH_STORAGE");
                            oneform.ShowDialog();
                            return -1;
                        }
                        else 
                        {
                            return -1;
                        }
                    }
                }
                else
                {
                    UInt64 FreeBytesAvailable;
                    UInt64 TotalBytes;
                    UInt64 TotalFreeBytes;
                    
                    Win32API.GetDiskFreeSpaceEx(this.tb_SavePath.Text, out FreeBytesAvailable, out TotalBytes, out TotalFreeBytes);

                    //10MB가 남았다면 더이상 진행하지 못하도록 함.
                    UInt64 ReferedBytes = 10485760;
                    if (TotalFreeBytes < ReferedBytes)
                    {
                        if (this.tb_SavePath.Text != null)
                        {
                            Screen ScreenID = Screen.FromControl(this);
                            OneBtnForm oneform = new OneBtnForm(CommonLanguage.GetText("IDS_CMS_WARNING"), MSG_IMAGE_TYPE.INFORMATION, ScreenID);
                            oneform.MessageText = CommonLanguage.GetText("IDS_CMS_NOTENOUGH_STORAGE");
                            oneform.ShowDialog();
                            return -1;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                }

                try
                {
                    // m_nFileFormat is 1 (JPEG) by default and is set to 2 (BMP) only when the
                    // save dialog's second filter was chosen.
                    if (m_nFileFormat == 1)
                        this.m_displaybitmap.Save(this.m_path, ImageFormat.Jpeg);
                    else if (m_nFileFormat == 2)
                        this.m_displaybitmap.Save(this.m_path, ImageFormat.Bmp);
                    
                    OpenCaptureFolder.MessageText = String.Format("{0}\r\n{1}", CommonLanguage.GetText("IDS_CMS_SUCCEED_SCREENSAVE"), this.m_path);
                    OpenCaptureFolder.ParentScreeen = Screen.FromControl(this);
                    // The folder to open is m_path up to its last backslash; for "D:\Cap\a.jpg"
                    // that is "D:\Cap".
                    OpenCaptureFolder.SetOpenFolderPath(this.m_path.Remove(this.m_path.LastIndexOf("\\"), this.m_path.Length - this.m_path.LastIndexOf("\\")));

                    // The notice is shown modeless, so this form closes right after it while the
                    // notice stays up.
                    if(this.m_ParentForm != null)
                        OpenCaptureFolder.Show(this.m_ParentForm);
                    else
                        OpenCaptureFolder.Show();

                    Close();
                    
                    return 0;
                }
                catch (ExternalException)
                {
                    Screen ScreenID = Screen.FromControl(this);
                    OneBtnForm oneform = new OneBtnForm(" ", MSG_IMAGE_TYPE.INFORMATION, ScreenID);
                    oneform.MessageText = CommonLanguage.GetText("IDS_CMS_WRONG_PATH");
                    oneform.ShowDialog();
                    return -1;

                }
            }

            // Custom 폼 환경 설정 화면에서 닫음
            else
            {
                // This branch never calls CheckSateCheckBox, so m_option is still the
                // constructor's 0 when the double-height overlay is drawn.
                if (m_bIsPrintForm == true)
                {
                    // print dlg 인경우 이미지 돋보기 체크 
                    bool DoubleHeight = false;
                    if (m_cbDobuleHeight.Checked)
                    {
                        DoubleHeight = true;
                        m_displaybitmap = (Bitmap)(m_orgbitmap.Clone());
                        m_displaybitmap = CustomImageConveter.WriteDateTimetoBitmap(m_displaybitmap, m_DisplayInfo, m_option, DoubleHeight,
                                                                                       textColor, 20, FontStyle.Regular);
                    }

                    // SnapShotPrinting reads this flag to choose the centred 500x740 layout and
                    // the overlaid m_displaybitmap as its source.
                    m_bDoubleHeight = DoubleHeight;

                    // The form closes whatever the print outcome, and the print result becomes
                    // this method's result.
                    int DRet = PrintTileScreen();
                    Close();
                    return DRet;
                }

                this.DialogResult = DialogResult.OK;
                Close();
                return 0;
            }
        }

        public override void CloseTitle()
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Choosing a file sets the format, updates m_path and the folder box, and then saves
        /// immediately through ShowMessagBox.
        /// </summary>
        void btn_path_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog savDlg = new SaveFileDialog())
            {
                // Set default file name
                savDlg.FileName = m_path.Remove(0, m_path.LastIndexOf("\\") + 1);

                // Set filter for file extension and default file extension
                savDlg.DefaultExt = "jpg";
                // Filter positions are 1-based: 1 is JPEG and 2 is BMP, which is what the
                // FilterIndex check below relies on.
                savDlg.Filter = "JPEG(*.jpg)|*.jpg|Bitmap(*.bmp)|*.bmp";

                // Select default filter and display filter entry 1
                savDlg.FilterIndex =0;
                          
                savDlg.InitialDirectory = this.FilePath;
                // With DereferenceLinks off, picking a shortcut returns the shortcut's own path;
                // savDlg_FileOk then rejects it by extension.
                savDlg.DereferenceLinks = false;

                savDlg.FileOk += savDlg_FileOk;

                if (savDlg.ShowDialog() == DialogResult.OK)
                {
                    // bmp  = 2
                    if (savDlg.FilterIndex == 2)
                    {
                        m_nFileFormat = 2;
                    }
                    // jpg  = 1
                    else
                    {
                        m_nFileFormat = 1;
                    }
                    m_path = savDlg.FileName;

                    this.tb_SavePath.Text = m_path.Remove(this.m_path.LastIndexOf("\\"), this.m_path.Length - this.m_path.LastIndexOf("\\"));
                    this.ShowMessagBox();

                }          
            }
        }

        /// <summary>
        /// Cancelling the FileOk event keeps the dialog open, so a .url or .lnk name (compared
        /// case-insensitively) cannot be accepted as the save target.
        /// </summary>
        private void savDlg_FileOk(object sender, CancelEventArgs e)
        {
            SaveFileDialog sfd = sender as SaveFileDialog;

            if (sfd != null)
            {
                string strExtension = Path.GetExtension(sfd.FileName);

                if (strExtension != null && strExtension != "")
                {
                    if (string.Compare(strExtension, ".url", true) == 0 || string.Compare(strExtension, ".lnk", true) == 0)
                     {
                         e.Cancel = true;
                     }
                }
            }
        }

        /// <summary>
        /// Detaching with a new delegate works because delegates with the same target and method
        /// compare equal, so this undoes the subscription made in OnCreateControl.
        /// </summary>
        private void DisplayInfoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_bIsPrintForm)
            {
                SnapShotPrintDoc.PrintPage -= new PrintPageEventHandler(SnapShotPrinting);
            }

            if (!bClosed)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        string m_strPrintModelName="";
        string m_strCamName="";
        string m_strCamName2 = "";
        /// <summary>
        /// Output format for Save: 1 is JPEG and 2 is BMP.
        /// </summary>
        int m_nFileFormat = 1;
        SYSTEM_TIME m_CaptureTime;

        /// <summary>
        /// m_displaybitmap holds the preview-sized copy and later the overlaid clone; m_orgbitmap
        /// holds the source image, which print layout replaces with a resized copy.
        /// </summary>
        Bitmap m_displaybitmap;
        Bitmap m_orgbitmap;

        List<string> m_DisplayInfo;

        /// <summary>
        /// Bit mask from CheckSateCheckBox: 1 is camera name, 2 is date/time, 4 is description.
        /// </summary>
        int m_option;
        /// <summary>
        /// The full target file path; the folder part is shown in tb_SavePath.
        /// </summary>
        string m_path;

        bool m_bIsScreenCaptureForm;
        bool m_bIsPrintForm;

        bool m_bViewCamName2;
        bool m_bDoubleHeight;

        /// <summary>
        /// Adds logging to the base dialog. After a base ShowMessagBox that returns 0, it builds a
        /// log request from the stored capture time and IDs and passes it to the supplied delegate.
        /// </summary>
        public class DisplayInfoFormEx : DisplayInfoForm
        {
            CommonLib.IManager.DeleRequest Del_Request;

            SYSTEM_TIME m_sysCaptureTime;
            bool m_bCapture;
            Guid m_nUID = Guid.Empty;
            Guid m_nDevUID = Guid.Empty;
            public DisplayInfoFormEx(string title, bool IshavePathInfo, Screen send_ParentScreeen, CommonLib.IManager.DeleRequest Send_Request, SYSTEM_TIME sysCaptureTime, Guid nUID, Guid nDevUID)
                : base(title, IshavePathInfo, send_ParentScreeen)
            {
                this.Del_Request = Send_Request;
                m_sysCaptureTime = sysCaptureTime;
                m_bCapture = IshavePathInfo;
                m_nUID = nUID;
                m_nDevUID = nDevUID;
            }

            public override int ShowMessagBox()
            {
                // Base-class failures such as a wrong path, low disk space or a cancelled print
                // return -1, and no log request is made for them.
                int DRet = base.ShowMessagBox();                                

                if (DRet == 0)
                {
                    RequestObj pReqObj = null;
                    //스크린 캡쳐 및 Print
                    if (m_bCapture)
                    {
                        // The mode flag from the constructor picks the log type: display
                        // monitoring for capture/save, print monitoring otherwise.
                        pReqObj = CommUtil.InsertCustomLog(m_sysCaptureTime, LOG_TYPE.LOG_DISPLAY_MONITORING, m_nUID, m_nDevUID);
                    }
                    else
                    {
                        pReqObj = CommUtil.InsertCustomLog(m_sysCaptureTime, LOG_TYPE.LOG_PRINT_MONITORING, m_nUID, m_nDevUID);
                    }

                    // The request is passed by reference only when both the request and the
                    // delegate exist.
                    if (pReqObj != null && Del_Request != null)
                    {
                        Del_Request(ref pReqObj);
                    }
                }

                // Returns 0 whatever the base call returned; the base result only decides whether
                // a log entry is made.
                return 0;
            }
        }

        /// <summary>
        /// One notice instance serves every save. Its title is replaced by localized text in the
        /// constructor, and its message, screen and folder are set on each successful save.
        /// </summary>
        TwoBtnForm OpenCaptureFolder = new TwoBtnForm("화면 캡쳐완료", MSG_IMAGE_TYPE.NONE, MSG_FORM_TYPE.OPENFOLDER, null);

        /// <summary>
        /// A single document and dialog per form. PrintTileScreen copies the dialog's printer
        /// settings into the document before printing.
        /// </summary>
        PrintDocument SnapShotPrintDoc = new PrintDocument();

        PrintDialog SnapShotPrintDlg = new PrintDialog();
        /// <summary>
        /// Set by PrintTileScreen from the trimmed description, possibly split over two lines, and
        /// drawn by the print handler.
        /// </summary>
        public string PrintDescription = "";

        Language CommonLanguage;
        Color m_txtColor;

        Form m_ParentForm;
    }
}
