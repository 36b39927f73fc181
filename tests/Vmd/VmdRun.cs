using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Tests.Vmd
{
    /// <summary>
    /// VMD.exe started in this process as the IP video wall's watchdog starts it
    /// (`/serverip 127.0.0.1 /serverport P /port N`): Program.CreateForm builds the host form and
    /// it runs on its own STA thread. P is a closed loopback port (the SM is not there: the
    /// registration fails at once); N is held by the test, so the agent has to move up. The
    /// install path is set in the registry as the installer sets it; IPWallInfo.ini is written in
    /// a folder of its own (the current directory while the agent runs).
    /// </summary>
    public sealed class VmdRun : IDisposable
    {
        public const string VmdKey = @"SOFTWARE\Quavilor\Velnelor\TSM-2100\SVM(VMD)";

        public readonly int HeldPort;
        public readonly string Folder;
        public Form Form;
        readonly TcpListener m_Held;
        readonly Thread m_Ui;
        readonly string m_PrevDirectory;
        readonly global::CommonLib.MODEL_TYPE m_PrevModel;
        Exception m_Error;

        public VmdRun()
            : this(-1, false)
        {
        }

        /// <summary>
        /// smPort: the SM the VMD registers and logs in at (-1: a closed port; 0: none, the
        /// standalone start "VMD.exe" with no arguments, its agent on the registry's VMDPort = N + 1).
        /// registered: this agent port is recorded as registered already (IPWallInfo.ini), so the
        /// VMD does not register again.
        /// </summary>
        internal VmdRun(int smPort, bool registered)
        {
            m_PrevModel = global::CommonLib.CommUtil.GetModelType();
            m_PrevDirectory = Environment.CurrentDirectory;
            Folder = Path.Combine(Path.GetTempPath(), "vmd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);

            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(VmdKey))
            {
                k.SetValue("Path", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
                foreach (string name in k.GetValueNames())
                    if (name.StartsWith("LastCheckTicks") || name == "MACAddress" || name == "VMDNIC" || name == "VMDPort")
                        k.DeleteValue(name, false);
            }

            // N is taken (by us) and N + 1 is free: the agent must settle on N + 1.
            while (true)
            {
                m_Held = new TcpListener(IPAddress.Loopback, 0);
                m_Held.Start();
                HeldPort = ((IPEndPoint)m_Held.LocalEndpoint).Port;
                if (HeldPort < 65535 && Free(HeldPort + 1)) break;
                m_Held.Stop();
            }
            int serverPort = smPort < 0 ? FreePort() : smPort;

            Environment.CurrentDirectory = Folder;
            if (registered)
                global::DllVmdViewMan.IPWallInfo.AddRegistredPort(HeldPort + 1);
            string[] args = { "/serverip", "127.0.0.1", "/serverport", serverPort.ToString(), "/port", HeldPort.ToString() };
            if (smPort == 0)
            {
                args = new string[0];
                WriteReg("VMDPort", HeldPort + 1);
            }
            m_Ui = new Thread(() =>
            {
                try
                {
                    Form = global::Vmd.Program.CreateForm(args);
                    Application.Run(Form);
                }
                catch (Exception ex) { m_Error = ex; }
            }) { IsBackground = true };
            m_Ui.SetApartmentState(ApartmentState.STA);
            m_Ui.Start();

            if (!Until(() => m_Error != null || (Form != null && Form.IsHandleCreated && (smPort == 0 || File.Exists(IniFile)) && OnUi(() => Field<global::DllVmdViewMan.VmdViewMan>("m_VmdViewMan") != null && Field<global::DllVmdViewMan.VmdViewMan>("m_VmdViewMan").ViewForms.Count > 0)), 30000))
                throw new TimeoutException("VMD did not come up");
            if (m_Error != null)
                throw new Exception("VMD failed to start", m_Error);
        }

        public int AgentPort { get { return HeldPort + 1; } }

        public string IniFile { get { return Path.Combine(Folder, "IPWallInfo.ini"); } }

        /// <summary>A private field of the host form (the managers it made).</summary>
        public T Field<T>(string name)
        {
            return (T)Form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public T OnUi<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        public static object ReadReg(string name)
        {
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(VmdKey))
                return k == null ? null : k.GetValue(name);
        }

        public static void WriteReg(string name, object value)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(VmdKey))
                k.SetValue(name, value);
        }

        public static bool Until(Func<bool> cond, int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                if (cond()) return true;
                Thread.Sleep(50);
            }
            return cond();
        }

        static bool Free(int port)
        {
            TcpListener l = new TcpListener(IPAddress.Any, port);
            try { l.Start(); return true; }
            catch (SocketException) { return false; }
            finally { l.Stop(); }
        }

        internal static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Stops the services as the host form does when it closes and ends its thread (closing
        /// the form itself would end this process: its FormClosing calls Environment.Exit).
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (Form != null && Form.IsHandleCreated)
                {
                    Form.Invoke(new MethodInvoker(() =>
                    {
                        Form.GetType().GetMethod("StopService", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, null);
                        Field<global::DllSystemMan.SystemMan>("m_SysMan").Release();
                        Application.ExitThread();
                    }));
                }
                m_Ui.Join(5000);
            }
            finally
            {
                m_Held.Stop();
                Environment.CurrentDirectory = m_PrevDirectory;
                global::CommonLib.CommUtil.SetModelType(m_PrevModel);
                try { Directory.Delete(Folder, true); } catch (IOException) { }
            }
        }
    }
}
