/*
 * Defines the start-up options the launcher parses from its command line, fixed code tables in the
 * ZenleNor namespace, and the handler signature for a license-info load notification.
 */
using System;
using System.ComponentModel;
using System.Management;
using System.Windows.Forms;
using LMLangLib;
using LicenseManager.ZenleNor;

namespace LicenseManager
{
  /// <summary>
  /// Produced from the value after the /t switch; APP_NONE is both the default when /t is absent
  /// and the result for any unknown name.
  /// </summary>
  public enum StartArgument_TargetApplication

  {
    APP_NONE,
    APP_RS,
    APP_VM,
    APP_SC,
  }

  /// <summary>
  /// The /s switch selects these with the codes "1" to "5" in declaration order; any other code
  /// yields TabPage_OnlineCertification.
  /// </summary>
  public enum StartArgument_Page

  {
    TabPage_OnlineCertification,
    TabPage_OfflineCertification,
    TabPage_MoveLicense,
    TabPage_RemoveLicense,
    TabPage_HWCertification,
  }

  /// <summary>
  /// RSのライセンス機能
  /// </summary>
}
namespace LicenseManager.ZenleNor
{
  /// <summary>
  /// Members share names with FeatureNumber, so a suffix such as MS20 pairs 72 here with 203 there.
  /// </summary>
  public struct NormalChannel
  {
    public const int Normal_MS00 = 16;
    public const int Normal_MS10 = 36;
    public const int Normal_MS20 = 72;
    public const int Normal_MS30 = 128;
    public const int Normal_MS40 = 320;
  }
  public struct FeatureNumber
  {
    public const int Normal_MS00 = 201;
    public const int Normal_MS10 = 202;
    public const int Normal_MS20 = 203;
    public const int Normal_MS30 = 204;
    public const int Normal_MS40 = 205;
  }
  public struct InfoList
  {
    public const string none = "non";
    public const string FullnAdd = "##z";
    public const string Special = "S##";
    public const string Special01 = "S01";
    public const string Special02 = "S02";
    public const string Special03 = "S03";
    public const string Special04 = "S04";
    public const string Special05 = "S05";
    public const string Special06 = "S06";
    public const string Special07 = "S07";
    public const string SNR = "@R#";

  }
  public struct Infotype
  {
    public const string Expired = "e";
    public const string Full = "f";
    public const string Additional = "a";
    public const string FullnAdd = "r";

  }
  public enum SeupSubType
  {
    NUM,
  }
  public enum SetupType
  {
    TRI,
    USB,
  }
}

namespace LicenseManager
{

  public delegate void LoadLicenseInfoSuccess(object sender, EventArgs e);
}
