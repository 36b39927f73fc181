/*
 * Displays a JPEG snapshot in a borderless, draggable window, with a camera-and-time title drawn
 * onto the image. The constructor only records the path and title. The public SetThumbnailImage
 * replaces them and loads the file, and it hides the window when the file cannot be read. The
 * picture box holds the shown bitmap and disposes the one it replaces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonLib;

namespace CommonMessageForms
{
    public partial class ThumbnailViewForm : Form
    {
        private string strFullFilename;
        private string strFilename;
        private string strFileExt;
        private string strTitle;
        
        public Form m_ParentForm;

        public ThumbnailViewForm(string folder, string filename, string carmeraname, DateTime eventtime)
        {
            InitializeComponent();
            // Name and time are joined with no separator, so "Cam1" at 14:05:09 gives
            // "Cam114:05:09".
            strTitle = carmeraname + eventtime.ToString("HH:mm:ss");
            strFileExt = ".jpg";
            strFilename = filename;
            // This is plain concatenation, so folder must end with a path separator.
            strFullFilename = folder + strFilename + strFileExt;
        }
        private void ThumbnailViewForm_VisibleChanged(object sender, EventArgs e)
        {
        }

        public void SetThumbnailImage(string folder, string filename, string carmeraname, DateTime eventtime)
        {
            strTitle = carmeraname + eventtime.ToString("HH:mm:ss");
            strFileExt = ".jpg";
            strFilename = filename;
            strFullFilename = folder + strFilename + strFileExt;
            SetThumbnailImage();
        }

        private void SetThumbnailImage()
        {
            Bitmap oBitmap = null;

            try
            {
                // Any load failure leaves oBitmap null, and the step below handles that case.
                oBitmap = new Bitmap(strFullFilename);
            }
            catch (Exception)
            {
            }

            if (oBitmap == null)
            {
                Image oPrevImage = ThumbnailBox.Image;
                ThumbnailBox.Image = null;
                if (oPrevImage != null)
                    oPrevImage.Dispose();
                Hide();
                return;
            }

            ThumbnailBox.SizeMode = PictureBoxSizeMode.StretchImage;

            List<String> timeList = new List<String>();
            timeList.Add(strTitle);
            // The helper may return its input or a new bitmap. The source is disposed only when a
            // new one came back, so the displayed image stays alive.
            Bitmap oAlarmBitmap = CustomImageConveter.WriteDateTimetoBitmap(oBitmap, timeList, 1, false, Color.White , 30, FontStyle.Bold);
            if (oAlarmBitmap != oBitmap)
                oBitmap.Dispose();
            Image oOldImage = ThumbnailBox.Image;
            ThumbnailBox.Image = oAlarmBitmap;
            if (oOldImage != null && oOldImage != oAlarmBitmap)
                oOldImage.Dispose();
        }

        private void ThumbnailBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Win32API.ReleaseCapture();
                // Releasing capture and sending a caption-area button-down lets Windows drag this
                // borderless window while the left button is held.
                Win32API.SendMessage(this.Handle, Win32API.WM_NCLBUTTONDOWN, Win32API.HT_CAPTION, 0);


            }
        }
    }
}
