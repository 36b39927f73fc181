using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests.ServiceManager
{
    [Collection("SVM")]
    public class StartTests
    {
        [Fact]
        public void FirstCopyShowsItsSettingsFormAndTrayIconAndASecondCopyExits()
        {
            using (Svm svm = new Svm())
            {
                svm.InstallProgram();
                // The first copy: the program's own Main, in a process that then reports what it shows.
                string first = Path.Combine(svm.Dir, "svmfirst.exe");
                string report = Path.Combine(svm.Dir, "shown.txt");
                // Only fields are read here: under Mono the form's own thread stays busy once it has
                // hidden itself from the taskbar, so nothing is asked of it.
                Svm.Compile(@"using System; using System.Linq; using System.Reflection; using System.Threading; using System.Windows.Forms;
                    class First { static void Main(string[] a) {
                        Assembly svm = Assembly.LoadFrom(a[0]);
                        svm.GetType(""ServiceManager.Program"").GetMethod(""Main"", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                        Form app = null;
                        for (int i = 0; i < 150; i++) {
                            Thread.Sleep(100);
                            try { app = app ?? Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == ""MainApp""); } catch (InvalidOperationException) { }
                            if (app == null) continue;
                            NotifyIcon tray = (NotifyIcon)app.GetType().GetField(""m_NotifyIcon"", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app);
                            if (!tray.Visible) continue;
                            System.IO.File.WriteAllText(a[1] + "".tmp"", app.Text + ""|"" + app.Visible + ""|"" + (tray.Icon != null) + ""|"" + tray.ContextMenu.MenuItems.Count);
                            System.IO.File.Move(a[1] + "".tmp"", a[1]);
                            Thread.Sleep(60000);
                        }
                    } }", first, "System.dll", "System.Drawing.dll", "System.Windows.Forms.dll", "System.Core.dll");
                Process firstCopy = Process.Start(new ProcessStartInfo("mono", "\"" + first + "\" \"" + Path.Combine(svm.Dir, "SVMManager.exe") + "\" \"" + report + "\"") { UseShellExecute = false, WorkingDirectory = svm.Dir });
                svm.Started(firstCopy.Id);

                Assert.True(Svm.Until(() => File.Exists(report), 15000), "the settings form loads and goes to the tray");
                Assert.Equal("VM Service Manager|True|True|5", File.ReadAllText(report));

                Process second = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(svm.Dir, "SVMManager.exe") + "\"") { UseShellExecute = false, WorkingDirectory = svm.Dir });
                svm.Started(second.Id);
                Assert.True(second.WaitForExit(10000), "a second copy exits");
                Assert.False(firstCopy.HasExited);
            }
        }
    }
}
