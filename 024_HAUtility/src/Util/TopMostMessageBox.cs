using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace HAUtility.Util
{
    // 최상위에 MessageBox 를 보여주기위해서는 최상위에 Window handle값을 불러온후에 아래과같이 수행시키면됩니다.
    // 이때 messagebox는 modal로 동작합니다.
    public static class TopMostMessageBox
    {
        /// <summary>
        /// Shorthand with an empty title, which the full overload replaces with the current time.
        /// </summary>
        public static DialogResult Show(string message)
        {
            return Show(message, string.Empty, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string message, string title)
        {
            return Show(message, title, MessageBoxButtons.OK);
        }

        /// <summary>
        /// The host form is shown and made TopMost before MessageBox.Show, because the box takes
        /// its owner's z-order; without an owner it can open behind other windows.
        /// </summary>
        public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
        {
            // Create a host form that is a TopMost window which will be the 
            // parent of the MessageBox.
            Form topmostForm = new Form();

            // We do not want anyone to see our host form, so we will set it size to 1x1, 
            // make it transparent and set it loaction to outside the screen.
            topmostForm.Size = new Size(1, 1);
            topmostForm.StartPosition = FormStartPosition.Manual;
            Rectangle rect = SystemInformation.VirtualScreen;
            // X is taken from Bottom and Y from Right, so the 1x1 form is placed past the virtual
            // screen edge on typical layouts and stays out of sight.
            topmostForm.Location = new Point(rect.Bottom + 10, rect.Right + 10);
            topmostForm.Show();

            // Make sure this is the topmost form and give the focus to this form.
            topmostForm.Focus();
            topmostForm.BringToFront();
            topmostForm.TopMost = true;

            // An empty or null title becomes just the timestamp; otherwise the timestamp is
            // appended, e.g. "Error" -> "Error[2024-01-01 09:30:00]" in that format.
            if (title == null || title == "")
            {
                title = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                StringBuilder log = new StringBuilder(title);
                log.Append("[");
                log.Append(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));                                
                log.Append("]");
                title = log.ToString();
            }                   
            // Modal call; the host form is disposed only after the user closes the box.
            DialogResult result = MessageBox.Show(topmostForm, message, title, buttons);

            // Clean up.
            topmostForm.Dispose();

            return result;
        }
    }
}
