// Stand-in for System.ServiceProcess.ServiceController, whose service-control-manager calls Mono
// does not implement on Linux. It asks the host's "sc" program (sc.exe on Windows, the stand-in
// stubs/WindowsHost/sc here) for a service's state and to start or stop it. Only the members the
// HA client calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;

namespace HostServiceControl
{
    public class ServiceController : IDisposable
    {
        private readonly string name;

        public ServiceController(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("Invalid service name", "name");
            this.name = name;
        }

        /// <summary>
        /// The key name; throws InvalidOperationException when no such service is installed.
        /// </summary>
        public string ServiceName
        {
            get
            {
                Status.ToString();
                return name;
            }
        }

        /// <summary>
        /// Asked afresh on every read; throws InvalidOperationException when no such service is
        /// installed.
        /// </summary>
        public ServiceControllerStatus Status
        {
            get
            {
                string output;
                if (RunSc(out output, "query", name) != 0)
                    throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
                return ParseState(output);
            }
        }

        public void Start()
        {
            string output;
            if (RunSc(out output, "start", name) != 0)
                throw new InvalidOperationException("Cannot start service " + name + ": " + output.Trim());
        }

        public void Stop()
        {
            string output;
            if (RunSc(out output, "stop", name) != 0)
                throw new InvalidOperationException("Cannot stop service " + name + ": " + output.Trim());
        }

        public ServiceType ServiceType
        {
            get { return ServiceType.Win32OwnProcess; }
        }

        public void Refresh()
        {
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.Now + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.Now >= end)
                    throw new System.ServiceProcess.TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(250);
            }
        }

        public static ServiceController[] GetServices()
        {
            string output;
            List<ServiceController> services = new List<ServiceController>();
            if (RunSc(out output, "query", "state=", "all") != 0)
                return services.ToArray();
            foreach (string line in output.Split('\n'))
            {
                string trimmed = line.Trim();
                if (trimmed.StartsWith("SERVICE_NAME:"))
                    services.Add(new ServiceController(trimmed.Substring("SERVICE_NAME:".Length).Trim()));
            }
            return services.ToArray();
        }

        public void Dispose()
        {
        }

        private static ServiceControllerStatus ParseState(string output)
        {
            foreach (string line in output.Split('\n'))
            {
                int colon = line.IndexOf(':');
                if (colon < 0 || line.Substring(0, colon).Trim() != "STATE")
                    continue;
                string state = line.Substring(colon + 1);
                if (state.Contains("START_PENDING")) return ServiceControllerStatus.StartPending;
                if (state.Contains("STOP_PENDING")) return ServiceControllerStatus.StopPending;
                if (state.Contains("RUNNING")) return ServiceControllerStatus.Running;
                if (state.Contains("PAUSED")) return ServiceControllerStatus.Paused;
            }
            return ServiceControllerStatus.Stopped;
        }

        internal static int RunSc(out string output, params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("sc");
            info.Arguments = "\"" + string.Join("\" \"", args) + "\"";
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.CreateNoWindow = true;
            using (Process process = Process.Start(info))
            {
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
