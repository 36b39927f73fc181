using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace ServiceManager
{
    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The count includes this process itself, so two or more means another instance is
            // already running and this one exits without showing anything.
            Process[] processes = Process.GetProcessesByName("SVMManager").Concat(MonoCopies()).ToArray();

            // 이미 실행 중인 경우
            if (processes.Length >= 2)
            {
                // 이미 실행 중이므로 걍 종료.
                Application.Exit();
            }
            else
            {
                // MSInfo.ini is read from Config\ beside the program.
                HAUtility.SolralixInfo.SolralixInfoManager.Path = Application.StartupPath + "\\";
                // 아무 것도 표시되지 않는다
                MainApp app = MainApp.StartUIThread();
            }
        }

        /// <summary>
        /// Under Mono every other managed process is named after the runtime ("mono-sgen"), so a
        /// copy running there is known by the SVMManager.exe it has loaded.
        /// </summary>
        static IEnumerable<Process> MonoCopies()
        {
            foreach (Process p in Process.GetProcesses())
            {
                bool copy = false;
                try { copy = p.ProcessName.StartsWith("mono") && p.Modules.Cast<ProcessModule>().Any(m => m.ModuleName == "SVMManager.exe"); }
                catch (Exception) { }
                if (copy) yield return p;
            }
        }
    }
}
