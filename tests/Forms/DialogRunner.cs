using System;
using System.Threading;
using System.Windows.Forms;

namespace Tests.Forms
{
    /// <summary>
    /// Shows a dialog modally on its own STA thread, runs `act` on the UI thread once it is shown,
    /// and returns what ShowDialog returned. A dialog still open after the bound is closed and the
    /// run fails.
    /// </summary>
    internal static class DialogRunner
    {
        public static DialogResult Run<T>(Func<T> make, Action<T> act, Func<T, DialogResult> show = null, int ms = 8000) where T : Form
        {
            DialogResult result = DialogResult.None;
            Exception error = null;
            T form = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    form = make();
                    form.Shown += (s, e) =>
                    {
                        var timer = new System.Windows.Forms.Timer { Interval = 100 };
                        timer.Tick += (s2, e2) => { timer.Stop(); timer.Dispose(); try { act(form); } catch (Exception ex) { error = ex; form.Close(); } };
                        timer.Start();
                    };
                    result = show != null ? show(form) : form.ShowDialog();
                }
                catch (Exception ex) { error = ex; }
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            if (!ui.Join(ms))
            {
                try { form?.BeginInvoke(new MethodInvoker(form.Close)); } catch { }
                ui.Join(2000);
                throw new TimeoutException("the dialog stayed open");
            }
            if (error != null)
                throw new Exception("dialog failed", error);
            return result;
        }
    }
}
