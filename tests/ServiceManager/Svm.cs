using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using Microsoft.Win32;
using Xunit;

namespace Tests.ServiceManager
{
    // The tests share the machine's registry keys and the processes named VMD and VMG: one at a time.
    [CollectionDefinition("SVM", DisableParallelization = true)]
    public class SvmCollection { }

    /// <summary>
    /// Reaches the Service Manager's classes (internal to SVMManager.exe) by reflection, and sets up
    /// what they read: the two registry keys, a setup folder, Config\MSInfo.ini.
    /// </summary>
    public sealed class Svm : IDisposable
    {
        public const string VmdKey = @"SOFTWARE\Quavilor\Velnelor\TSM-2100\SVM(VMD)";
        public const string VmgKey = @"SOFTWARE\Quavilor\Velnelor\TSM-2100\SVM(VMG)";
        // Loaded from its bytes: a process that maps SVMManager.exe counts as a running copy of the program.
        public static readonly Assembly Asm = Assembly.Load(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SVMManager.exe")));
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public readonly string Dir = Path.Combine(Path.GetTempPath(), "svm_" + Guid.NewGuid().ToString("N"));
        private readonly List<int> started = new List<int>();

        public Svm()
        {
            Directory.CreateDirectory(Path.Combine(Dir, "Config"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "MSInfo.ini"), Path.Combine(Dir, "Config", "MSInfo.ini"));
            HAUtility.SolralixInfo.SolralixInfoManager.Path = Dir + "/";
            Registry.LocalMachine.DeleteSubKeyTree(VmdKey, false);
            Registry.LocalMachine.DeleteSubKeyTree(VmgKey, false);
        }

        public static object New(string type) { return Activator.CreateInstance(Asm.GetType("ServiceManager." + type), true); }
        public static object Call(object o, string method, params object[] args) { return o.GetType().GetMethod(method, All).Invoke(o, args); }
        public static object CallStatic(string type, string method, params object[] args) { return Asm.GetType("ServiceManager." + type).GetMethod(method, All).Invoke(null, args); }
        public static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, All).GetValue(o); }
        public static void SetField(object o, string name, object value) { o.GetType().GetField(name, All).SetValue(o, value); }
        public static void SetStatic(string type, string name, object value) { Asm.GetType("ServiceManager." + type).GetField(name, All).SetValue(null, value); }

        public static void SetReg(string key, string name, object value)
        {
            // Flushed at once: Mono writes a key's file a few seconds later, and the programs started next read the file.
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key)) { k.SetValue(name, value); k.Flush(); }
        }
        public static object GetReg(string key, string name)
        {
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(key)) return k == null ? null : k.GetValue(name);
        }

        public string Ini(string file, string section, string key)
        {
            string cur = null;
            foreach (string raw in File.ReadAllLines(Path.Combine(Dir, file)))
            {
                string line = raw.Trim();
                if (line.StartsWith("[")) cur = line.Trim('[', ']');
                else if (cur == section && line.StartsWith(key + "=")) return line.Substring(key.Length + 1);
            }
            return null;
        }

        /// <summary>The VMG stand-in, built as a native program so that Mono sees it by its name.</summary>
        public static string StandIn
        {
            get
            {
                for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
                {
                    string bin = Path.Combine(d.FullName, "stubs", "VMG", "bin");
                    if (Directory.Exists(bin))
                        foreach (string f in Directory.GetFiles(bin, "VMG.exe", SearchOption.AllDirectories)) return f;
                }
                throw new FileNotFoundException("stubs/VMG has not been built");
            }
        }

        /// <summary>
        /// The keys the installer writes under SVM(VMD), as the README's install step does: the setup
        /// folder (this test's), the SM address and port, the NIC, and the alive check.
        /// </summary>
        public void InstallKeys(string duration = "10")
        {
            SetReg(VmdKey, "Path", Dir);
            SetReg(VmdKey, "SMAddress", "127.0.0.2");
            SetReg(VmdKey, "SMPort", 4510);
            SetReg(VmdKey, "VMDNIC", "Any Address");
            SetReg(VmdKey, "useVMDAliveCheck", "on");
            SetReg(VmdKey, "durationVMDAliveCheck", duration);
        }

        /// <summary>
        /// 038's VMD laid out as the README's install step lays it: its libraries in the setup folder
        /// and VMD.exe made a native program by mkbundle (Mono names a managed process "mono-sgen").
        /// </summary>
        public void InstallVmd()
        {
            string build = null;
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null && build == null; d = d.Parent)
            {
                string bin = Path.Combine(d.FullName, "038_Vmd", "bin");
                if (Directory.Exists(bin))
                    foreach (string f in Directory.GetFiles(bin, "VMD.exe", SearchOption.AllDirectories)) { build = Path.GetDirectoryName(f); break; }
            }
            if (build == null) throw new FileNotFoundException("038_Vmd has not been built");
            foreach (string f in Directory.GetFiles(build))
                if (Path.GetFileName(f) != "VMD.exe") File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)), true);
            ProcessStartInfo bundle = new ProcessStartInfo("mkbundle", "--simple --nodeps --no-machine-config --no-config -o \"" + Path.Combine(Dir, "VMD.exe") + "\" \"" + Path.Combine(build, "VMD.exe") + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(bundle)) { p.StandardOutput.ReadToEnd(); p.WaitForExit(); Assert.Equal(0, p.ExitCode); }
        }

        /// <summary>The running VMDs started from this test's folder, with their command lines.</summary>
        public Dictionary<int, string> Vmds()
        {
            Dictionary<int, string> vmds = new Dictionary<int, string>();
            foreach (Process p in Process.GetProcessesByName("VMD"))
            {
                string cmd;
                try { cmd = File.ReadAllText("/proc/" + p.Id + "/cmdline").Replace('\0', ' ').Trim(); } catch (Exception) { continue; }
                if (cmd.StartsWith(Path.Combine(Dir, "VMD.exe"))) { vmds[p.Id] = cmd; started.Add(p.Id); }
            }
            return vmds;
        }

        /// <summary>Copies the stand-in into the setup folder under the given name.</summary>
        public void Install(string exe) { File.Copy(StandIn, Path.Combine(Dir, exe), true); }

        public Process Start(string exe, string args = "")
        {
            Process p = Process.Start(Path.Combine(Dir, exe), args);
            started.Add(p.Id);
            return p;
        }

        public static void Compile(string source, string exe, params string[] references)
        {
            CompilerParameters options = new CompilerParameters(references, exe) { GenerateExecutable = true };
            CompilerResults result = new CSharpCodeProvider().CompileAssemblyFromSource(options, source);
            Assert.False(result.Errors.HasErrors, result.Errors.Count > 0 ? result.Errors[0].ToString() : "");
        }

        /// <summary>Copies the program (with its libraries and art) into the test folder.</summary>
        public void InstallProgram()
        {
            foreach (string f in new[] { "SVMManager.exe", "UpdateCommon.dll", "WmiEvents.dll", "log4net.dll", "CommonLib.dll", "LogLib.dll", "Newtonsoft.Json.dll", "VMD.ico" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(Dir, f), true);
        }

        public void Started(int pid) { started.Add(pid); }

        public static void Freeze(int pid) { Process.Start("kill", "-STOP " + pid).WaitForExit(); }

        public static bool Until(Func<bool> cond, int ms = 8000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms) { if (cond()) return true; Thread.Sleep(100); }
            return cond();
        }

        /// <summary>Ticks of a heartbeat value, 0 when there is none.</summary>
        public static long Beat(string key, string name)
        {
            long t; return long.TryParse(GetReg(key, name) as string, out t) ? t : 0;
        }

        public static bool Exited(int pid)
        {
            try { return Process.GetProcessById(pid).HasExited; } catch (ArgumentException) { return true; }
        }

        /// <summary>Ends every process of these names that was started from this test's folder, and the ones it started.</summary>
        public void Track(params string[] names)
        {
            foreach (string n in names) foreach (Process p in Process.GetProcessesByName(n)) started.Add(p.Id);
        }

        public void Dispose()
        {
            Vmds();     // the VMDs the watchdogs started, also when the test stopped before it looked them up
            foreach (int pid in started)
            {
                try { Process p = Process.GetProcessById(pid); p.Kill(); p.WaitForExit(3000); } catch (Exception) { }
            }
            Registry.LocalMachine.DeleteSubKeyTree(VmdKey, false);
            Registry.LocalMachine.DeleteSubKeyTree(VmgKey, false);
            try { Directory.Delete(Dir, true); } catch (Exception) { }
        }
    }

    /// <summary>
    /// Closes each message box the code shows (they are modal) and keeps its text, so a test can
    /// see what was refused without anyone clicking.
    /// </summary>
    public sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private volatile bool stop;
        private readonly Thread watcher;

        public MessageBoxes()
        {
            watcher = new Thread(Watch) { IsBackground = true };
            watcher.Start();
        }

        private void Watch()
        {
            HashSet<Form> seen = new HashSet<Form>();
            while (!stop)
            {
                Form[] open;
                try { open = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)); }
                catch (Exception) { Thread.Sleep(20); continue; }
                foreach (Form f in open)
                {
                    if (f == null || seen.Contains(f) || f.GetType().Name != "MessageBoxForm" || !f.IsHandleCreated) continue;
                    seen.Add(f);
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    lock (Texts) Texts.Add(text == null ? f.Text : (string)text.GetValue(f));
                    f.BeginInvoke(new Action(f.Close));
                }
                Thread.Sleep(20);
            }
        }

        public string[] Shown { get { lock (Texts) return Texts.ToArray(); } }

        public void Dispose() { stop = true; watcher.Join(); }
    }
}
