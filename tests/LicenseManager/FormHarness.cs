using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests.LicenseManager
{
    /// <summary>
    /// Runs a form on its own UI thread and answers the message boxes its code shows. A watcher
    /// thread finds each open message box (Mono's MessageBoxForm), records its text and closes it
    /// with the answer given, so no modal box blocks the test.
    /// </summary>
    internal sealed class FormHarness : IDisposable
    {
        private readonly List<string> messages = new List<string>();
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly Thread watcher;
        private Thread ui;
        private volatile bool stop;
        public Form Form;
        public Func<string, DialogResult> Answer = text => DialogResult.OK;

        public FormHarness()
        {
            watcher = new Thread(Watch) { IsBackground = true };
            watcher.Start();
        }

        /// <summary>Starts a UI thread that makes the form and runs it; returns once it is shown.</summary>
        public void Start(Func<Form> make)
        {
            bool shown = false;
            StartThread(() => { Form = make(); Form.Shown += (s, e) => shown = true; Application.Run(Form); });
            WaitUntil(() => shown, "the form to open");
        }

        public void StartThread(ThreadStart body)
        {
            ui = new Thread(body) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        public void Do(Action action)
        {
            Form.BeginInvoke(new MethodInvoker(action));
        }

        public T Get<T>(Func<T> read)
        {
            return (T)Form.Invoke(new Func<T>(read));
        }

        /// <summary>Waits for the next message box whose text passes `match` and returns it.</summary>
        public string WaitForMessage(Func<string, bool> match)
        {
            string found = null;
            WaitUntil(() => { lock (messages) { found = messages.Find(m => match(m)); } return found != null; }, "a message box");
            return found;
        }

        public List<string> Messages
        {
            get { lock (messages) return new List<string>(messages); }
        }

        public static void WaitUntil(Func<bool> done, string what, int ms = 8000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
            while (!done())
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("waited for " + what);
                Thread.Sleep(20);
            }
        }

        private void Watch()
        {
            FieldInfo textField = null;
            while (!stop)
            {
                Form[] open;
                try
                {
                    open = new Form[Application.OpenForms.Count];
                    ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
                }
                catch (Exception)
                {
                    Thread.Sleep(10);
                    continue;
                }
                foreach (Form box in open)
                {
                    if (box == null || box.GetType().Name != "MessageBoxForm" || seen.Contains(box) || !box.IsHandleCreated)
                        continue;
                    seen.Add(box);
                    if (textField == null)
                        textField = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    string text = (string)textField.GetValue(box);
                    lock (messages)
                        messages.Add(text);
                    DialogResult answer = Answer(text);
                    box.BeginInvoke(new MethodInvoker(() => box.DialogResult = answer));
                }
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            if (Form != null && ui != null && ui.IsAlive)
            {
                try { Form.BeginInvoke(new MethodInvoker(Form.Close)); } catch (Exception) { }
                ui.Join(5000);
            }
            stop = true;
            watcher.Join(2000);
        }

        public static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
