using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.CSharp;
using Xunit;

namespace Tests.ServiceManager
{
    /// <summary>
    /// The update server, as the README serves one: Debian's python3 serving a folder over HTTP on
    /// loopback, with the model folder that MSInfo.ini's [Update] names (NetI/VM/SVM/Service/Manager)
    /// holding the history file and the installer.
    /// </summary>
    sealed class UpdateServer : IDisposable
    {
        public const string Folder = "/NetI/VM/SVM/Service/Manager/";
        public readonly int Port;
        private readonly string root = Path.Combine(Path.GetTempPath(), "svmupd_" + Guid.NewGuid().ToString("N"));
        private readonly Process server;

        public string History { set { File.WriteAllText(Path.Combine(root + Folder, "UpdateInfo.txt"), value); } }
        public byte[] Installer { set { File.WriteAllBytes(Path.Combine(root + Folder, "setup.exe"), value); } }

        public UpdateServer()
        {
            Directory.CreateDirectory(root + Folder);
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + Port + " --bind 127.0.0.1 --directory \"" + root + "\"")
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            server.BeginErrorReadLine();
            server.BeginOutputReadLine();
            Svm.Until(() => { try { using (TcpClient c = new TcpClient("127.0.0.1", Port)) return true; } catch (SocketException) { return false; } });
        }

        public void Dispose()
        {
            try { server.Kill(); server.WaitForExit(3000); } catch (Exception) { }
            try { Directory.Delete(root, true); } catch (Exception) { }
        }
    }

    [Collection("SVM")]
    public class UpdateTests
    {
        /// <summary>
        /// Runs the program's VMUpdateService.UpdateProcess, as its timer calls it, in a process of
        /// its own started from the test folder (a successful update ends the program); its exit code.
        /// </summary>
        private static int RunUpdate(Svm svm)
        {
            string driver = Path.Combine(svm.Dir, "svmupdate.exe");
            Svm.Compile(@"using System; using System.Reflection;
                class Run { static void Main(string[] a) {
                    AppDomain.CurrentDomain.AssemblyResolve += (s, e) => Assembly.LoadFrom(System.IO.Path.Combine(
                        System.IO.Path.GetDirectoryName(a[0]), new AssemblyName(e.Name).Name + "".dll""));
                    Assembly svm = Assembly.LoadFrom(a[0]);
                    Assembly.LoadFrom(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(a[0]), ""CommonLib.dll"")).GetType(""HAUtility.SolralixInfo.SolralixInfoManager"").GetField(""Path"").SetValue(null, a[1]);
                    Type t = svm.GetType(""ServiceManager.VMUpdateService"");
                    t.GetMethod(""UpdateProcess"").Invoke(Activator.CreateInstance(t, true), null);
                    Environment.Exit(3);
                } }", driver);
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + driver + "\" \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SVMManager.exe") + "\" \"" + svm.Dir + "/\"")
            {
                UseShellExecute = false, WorkingDirectory = svm.Dir, RedirectStandardError = true
            };
            StringBuilder errors = new StringBuilder();
            using (Process run = Process.Start(start))
            {
                run.ErrorDataReceived += (s, e) => { lock (errors) errors.AppendLine(e.Data); };
                run.BeginErrorReadLine();
                if (!run.WaitForExit(20000)) { run.Kill(); Assert.Fail("the update did not end: " + errors); }
                run.WaitForExit();
                lock (errors) Assert.True(run.ExitCode == 0 || run.ExitCode == 3, errors.ToString());
                return run.ExitCode;
            }
        }

        private static void UseServer(Svm svm, UpdateServer server)
        {
            string ini = Path.Combine(svm.Dir, "Config", "MSInfo.ini");
            File.WriteAllText(ini, File.ReadAllText(ini).Replace("ServerPort=8080", "ServerPort=" + server.Port));
        }

        [Theory]
        [InlineData("1.61.0")]
        [InlineData("1.60.10")]     // newer than the installed 1.60.7, though "10" sorts before "7" as text
        public void NewerVersionIsDownloadedAndItsInstallerRunWithAutoUpdate(string offered)
        {
            using (Svm svm = new Svm())
            using (UpdateServer server = new UpdateServer())
            {
                UseServer(svm, server);
                // The installer: writes the arguments it was started with beside itself.
                string installer = Path.Combine(svm.Dir, "installer.exe");
                Svm.Compile("class Setup { static void Main(string[] a) { System.IO.File.WriteAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, \"args.txt\"), string.Join(\" \", a)); } }", installer);
                server.Installer = File.ReadAllBytes(installer);
                server.History = "1.60.7|20260101|120000|N|N|setup.exe|\r\n" + offered + "|20261201|120000|N|N|setup.exe|\r\n";

                Assert.Equal(0, RunUpdate(svm));

                string download = Path.Combine(svm.Dir, "Download");
                Assert.Equal(File.ReadAllBytes(installer), File.ReadAllBytes(Path.Combine(download, "setup.exe")));
                Assert.True(Svm.Until(() => File.Exists(Path.Combine(download, "args.txt"))));
                Thread.Sleep(200);
                Assert.Equal("/z AutoUpdate", File.ReadAllText(Path.Combine(download, "args.txt")));
            }
        }

        [Fact]
        public void NothingIsDownloadedWhenTheServerHasNoNewerVersion()
        {
            using (Svm svm = new Svm())
            using (UpdateServer server = new UpdateServer())
            {
                UseServer(svm, server);
                server.History = "1.60|20260101|120000|N|N|setup.exe|\r\n1.60.7|20260601|120000|Y|N|setup.exe|\r\n";
                string download = Path.Combine(svm.Dir, "Download");

                Assert.Equal(3, RunUpdate(svm));

                Assert.True(File.Exists(Path.Combine(download, "UpdateInfo.txt")));
                Assert.False(File.Exists(Path.Combine(download, "setup.exe")));
                Assert.Contains("There is no newer version.", File.ReadAllText(Directory.GetFiles(Path.Combine(download, "Log"))[0]));
            }
        }
    }
}
