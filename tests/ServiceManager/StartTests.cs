using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests.ServiceManager
{
    [Collection("SVM")]
    public class StartTests
    {
        /// <summary>
        /// Starts SVMManager.exe's own Main in a process of its own (from the setup folder, with a window
        /// manager, as the README starts it), waits until its form has loaded (the services are started at
        /// the end of Load), then runs the step on the form's thread and writes what it returns to the
        /// report file. Steps: "show" (what the form and the tray icon hold once the start's minimise is
        /// done), "apply" (two VMD values changed and applied), "exit" (the tray menu's Exit).
        /// </summary>
        private static Process StartProgram(Svm svm, string step, string report)
        {
            svm.InstallVmd();
            svm.InstallProgram();
            svm.Started(Process.Start(new ProcessStartInfo("openbox") { UseShellExecute = false, RedirectStandardError = true }).Id);
            string driver = Path.Combine(svm.Dir, "svmdriver.exe");
            Svm.Compile(@"using System; using System.Linq; using System.Reflection; using System.Threading; using System.Windows.Forms;
                class Driver {
                    const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Instance;
                    static object F(object o, string name) { return o.GetType().GetField(name, All).GetValue(o); }
                    static void Main(string[] a) {
                        Assembly svm = Assembly.LoadFrom(a[0]);
                        svm.GetType(""ServiceManager.Program"").GetMethod(""Main"", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                        Form app = null;
                        for (int i = 0; i < 300 && (app == null || F(app, ""updateServer"") == null); i++) {
                            Thread.Sleep(100);
                            try { app = app ?? Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == ""MainApp""); } catch (InvalidOperationException) { }
                        }
                        Thread.Sleep(1000);
                        for (int i = 0; i < 100 && a[1] == ""show"" && !(bool)app.Invoke(new Func<bool>(() => app.WindowState == FormWindowState.Minimized)); i++) Thread.Sleep(100);
                        NotifyIcon tray = (NotifyIcon)F(app, ""m_NotifyIcon"");
                        string result = null;
                        if (a[1] == ""exit"") {
                            app.BeginInvoke(new Action(() => tray.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == ""Exit"").PerformClick()));
                            return;
                        }
                        app.Invoke(new Action(() => {
                            if (a[1] == ""show"") {
                                TabControl tabs = (TabControl)F(app, ""tabControlSetting"");
                                result = app.Text + ""|"" + app.WindowState + ""|"" + string.Join("","", tabs.TabPages.Cast<TabPage>().Select(p => p.Text)) + ""|""
                                       + ((Control)F(app, ""textBox_VMDPath"")).Text + ""|"" + ((Control)F(app, ""textBox_VMDAliveCheckDuration"")).Text + ""|""
                                       + (tray.Icon != null && tray.Visible) + ""|"" + string.Join("","", tray.ContextMenu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                            } else if (a[1] == ""apply"") {
                                object reg = svm.GetType(""ServiceManager.SVMRegistryUtil"").GetProperty(""Instance"").GetValue(null, null);
                                string loaded = ((Control)F(app, ""textBox_VMDAliveCheckDuration"")).Text + "","" + reg.GetType().GetMethod(""ReadVMDReg"").Invoke(reg, new object[] { ""durationVMDAliveCheck"" });
                                ((Control)F(app, ""textBoxVmdSMPort"")).Text = ""4520"";
                                ((Control)F(app, ""textBox_VMDAliveCheckDuration"")).Text = ""30"";
                                Button apply = (Button)F(app, ""buttonApply"");
                                apply.PerformClick();
                                result = loaded + ""|"" + apply.Enabled;
                            }
                        }));
                        System.IO.File.WriteAllText(a[2] + "".tmp"", result);
                        System.IO.File.Move(a[2] + "".tmp"", a[2]);
                        Thread.Sleep(60000);
                    } }", driver, "System.dll", "System.Drawing.dll", "System.Windows.Forms.dll", "System.Core.dll");
            Process program = Process.Start(new ProcessStartInfo("mono", "\"" + driver + "\" \"" + Path.Combine(svm.Dir, "SVMManager.exe") + "\" " + step + " \"" + report + "\"")
            { UseShellExecute = false, WorkingDirectory = svm.Dir });
            svm.Started(program.Id);
            return program;
        }

        [Fact]
        public void OnTheReadmeInstallTheFormShowsItsTabsAndTheTrayIconItsMenuAndASecondCopyExits()
        {
            using (Svm svm = new Svm())
            {
                svm.InstallKeys();
                string report = Path.Combine(svm.Dir, "shown.txt");
                Process first = StartProgram(svm, "show", report);

                // Once shown, the form minimises itself into the tray: the tray icon is shown; the form's
                // thread answers, with its tabs loaded.
                Assert.True(Svm.Until(() => File.Exists(report), 30000), "the form loads and answers");
                Assert.Equal("VM Service Manager|Minimized|VMD,Update,About|" + svm.Dir + "|10|True|About,Setting(VMG),Setting(VMD),Update,Exit", File.ReadAllText(report));

                Process second = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(svm.Dir, "SVMManager.exe") + "\"") { UseShellExecute = false, WorkingDirectory = svm.Dir });
                svm.Started(second.Id);
                Assert.True(second.WaitForExit(10000), "a second copy exits");
                Assert.False(first.HasExited);
                svm.Vmds();
            }
        }

        [Fact]
        public void TwoVmdValuesAppliedAreInTheRegistryAndADurationOutOfRangeIsResetTo10()
        {
            using (Svm svm = new Svm())
            {
                svm.InstallKeys("5");
                string report = Path.Combine(svm.Dir, "applied.txt");
                StartProgram(svm, "apply", report);

                Assert.True(Svm.Until(() => File.Exists(report), 30000), "the form loads and applies");
                // The form loaded the stored 5 s before the watchdog set it back to 10 at the start (the
                // form reloads its pages when it is restored or a tab is selected).
                Assert.Equal("5,10|False", File.ReadAllText(report));
                Assert.Equal(4520, Svm.GetReg(Svm.VmdKey, "SMPort"));
                Assert.Equal("30", Svm.GetReg(Svm.VmdKey, "durationVMDAliveCheck"));
                svm.Vmds();
            }
        }

        [Fact]
        public void TheTrayMenusExitEndsTheProgram()
        {
            using (Svm svm = new Svm())
            {
                svm.InstallKeys();
                Process program = StartProgram(svm, "exit", Path.Combine(svm.Dir, "none.txt"));

                Assert.True(program.WaitForExit(30000), "Exit ends the program");
                Assert.Equal(0, program.ExitCode);
                svm.Vmds();
            }
        }
    }
}
