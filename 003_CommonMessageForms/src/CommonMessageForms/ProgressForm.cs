/*
 * Shows a progress dialog centred on a chosen screen. The constructor stores the title and screen,
 * and the Load handler centres the form through CommUtil. Callers set the message text and call
 * SetProgress, and each of these repaints at once. CloseProgressForm disposes the form and first
 * moves onto the UI thread when it is called from another thread.
 */
using System;
using System.Windows.Forms;
using CommonLib;

namespace CommonMessageForms
{
    public partial class ProgressForm : BaseForm
    {
        delegate void DelegateClose();

        public string ProgressMsg
        {
            set { lb_Message.Text = value; }
        }

        public string PercentMsg
        {
            set { lb_Percent.Text = value; lb_Percent.Refresh(); }
        }

        public bool IsFull
        {
            get 
            { 
                return this.customProgressBar.IsFull;
            }
        }

        public ProgressForm(string Title, Screen send_ParentScreeen)
        {
            InitializeComponent();

            this.TitleText = Title;
            this.ParentScreeen = send_ParentScreeen;
            this.Load += new EventHandler(ProgressForm_Load);
        }

        void ProgressForm_Load(object sender, EventArgs e)
        {
            CommUtil.FormLocate_MonitorCenter(this, this.ParentScreeen);
        }

        public void SetProgress(int progress)
        {
            customProgressBar.SetProgress(progress);
            this.customProgressBar.Refresh();
        }

        public void SetProgress(uint progress)
        {
            // The cast to int wraps values above int.MaxValue to negative numbers.
            customProgressBar.SetProgress((int)progress);
            this.customProgressBar.Refresh();
        }

        public void CloseProgressForm()
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks until the UI thread runs this same method again, where
                // InvokeRequired is false and the form is disposed.
                DelegateClose Close = new DelegateClose(this.CloseProgressForm);
                this.Invoke(Close);
            }
            else
            {
                this.Dispose();
            }
        }
    }
}
