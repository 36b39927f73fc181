using System.Collections.Generic;
using System.Windows.Forms;

namespace CommonMessageForms
{
    /// <summary>
    /// Keeps at most one open dialog per key. Show opens the given form modeless when no dialog
    /// with that key is open and returns true; when one is open, the new form is disposed, the
    /// reference is pointed at the open one, which is brought to the front, and it returns false.
    /// A dialog leaves the table when it closes.
    /// </summary>
    public class SingletoneDialog
    {
        private static readonly SingletoneDialog m_Instance = new SingletoneDialog();
        private readonly Dictionary<string, Form> m_OpenDialogs = new Dictionary<string, Form>();

        public static SingletoneDialog Instance
        {
            get { return m_Instance; }
        }

        public bool Show<T>(ref T dialog, string key) where T : Form
        {
            Form open;
            lock (m_OpenDialogs)
            {
                if (m_OpenDialogs.TryGetValue(key, out open) && (open.IsDisposed || !(open is T)))
                {
                    m_OpenDialogs.Remove(key);
                    open = null;
                }
                if (open == null)
                {
                    m_OpenDialogs[key] = dialog;
                }
            }

            if (open != null)
            {
                if (!ReferenceEquals(open, dialog))
                {
                    dialog.Dispose();
                    dialog = (T)open;
                }
                open.Activate();
                return false;
            }

            Form shown = dialog;
            shown.FormClosed += delegate
            {
                lock (m_OpenDialogs)
                {
                    Form current;
                    if (m_OpenDialogs.TryGetValue(key, out current) && ReferenceEquals(current, shown))
                        m_OpenDialogs.Remove(key);
                }
            };
            shown.Show();
            return true;
        }
    }
}
