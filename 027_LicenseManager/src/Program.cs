/*
 * Starts the license manager as a single instance across processes, reads optional start-up
 * switches and opens the main form on the chosen tab for the chosen application. Unknown switches
 * and values fall back to defaults rather than failing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using LMLangLib;

namespace LicenseManager
{
  static class Program
  {
    
    /// <summary>
    /// アプリケーションのメイン エントリ ポイントです。
    /// </summary>

    [STAThread]
    static void Main(string[] args)
    {
      bool createnew;  
      // The named mutex is visible to other processes; if another instance holds it, WaitOne gives
      // up after one second and this one shows an error and exits.
      Mutex mutex = new Mutex(false, "MUTEX_CALDAVIO_LICENSE_MANAGER");
      createnew = mutex.WaitOne(1000, false);
      if (createnew == false)
      {
        MessageBox.Show(SystemControl.GetText(LMLangLib.StringID.STRID_SYS_3063), SystemControl.GetText(LMLangLib.StringID.STRID_SYS_001), MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      StartArgument_Page start_page = StartArgument_Page.TabPage_OnlineCertification;
      StartArgument_TargetApplication target_app = StartArgument_TargetApplication.APP_NONE;

      for (int i = 0; i < args.Length; i++)
      {
        string arg = args[i];
        // A switch is read only when a value follows it, and ++i consumes that value; for args "/t
        // vm /s 3" the result is APP_VM and TabPage_MoveLicense, while a trailing "/s" is ignored.
        if (i < (args.Length - 1))
        {
          switch (arg)
          {
            case "/t":
              target_app = GetTargetApplication(args[++i]);
              break;
            case "/s":
              start_page = GetStartPage(args[++i]);
              break;
            default :
              break;
          }
        }
      }
      Application.Run(new LicenseManagerForm(start_page, target_app));
      // Run returns only when the main form closes, so the mutex is held for the whole session.
      mutex.ReleaseMutex();
    }

    private static StartArgument_TargetApplication GetTargetApplication(string arg)
    {
      // ToUpper makes the name case-insensitive, unlike GetStartPage, which matches exactly.
      switch (arg.ToUpper())
      {
        case "RS":
          return StartArgument_TargetApplication.APP_RS;

        case "VM":
          return StartArgument_TargetApplication.APP_VM;

        case "SC":
          return StartArgument_TargetApplication.APP_SC;
      }

      return StartArgument_TargetApplication.APP_NONE;
    }

    private static StartArgument_Page GetStartPage(string arg)
    {
      switch (arg)
      {
        case "1":
          return StartArgument_Page.TabPage_OnlineCertification;
        case "2":
          return StartArgument_Page.TabPage_OfflineCertification;
        case "3":
          return StartArgument_Page.TabPage_MoveLicense;
        case "4":
          return StartArgument_Page.TabPage_RemoveLicense;
        case "5":
          return StartArgument_Page.TabPage_HWCertification;
      }

      return StartArgument_Page.TabPage_OnlineCertification;
    }
  }

  internal class StructLangResTableDictionary_String
  {
    internal static Dictionary<string, int> Entries;
  }
}
