/*
 * Fills the version tab: the tab and label captions come from the language table, and the version
 * value is built from the executing assembly's build number.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using HAUtility;
using HAUtility.LangLib;
using HAUtility.Util;
using HAServerUi.Handler;
using log4net;

namespace HAServerUi
{
    public partial class HAServer : Form
    {
        #region [View] - VersionInfoView

        private void InitVersionView()
        {
        }

        private void LoadLanguageVersionView()
        {
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            DateTime timeOfBuild = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Local);
            // The build number is treated as a count of days after a fixed base day. The label
            // shows the two-digit year, month and day of the result.
            timeOfBuild = timeOfBuild.AddDays(version.Build);

            VersionPage.Text = String.Format("{0}", LangManager.TransLanguage(66));  //[ Version ]
            LabelVersionViewVersion.Text = String.Format("{0}", LangManager.TransLanguage(66));  //[ Version ] 
            Label_Version_VersionValue.Text = String.Format("v1.60.0_{0:D02}{1:D02}{2:D02}",
                                           timeOfBuild.Year % 100,
                                           timeOfBuild.Month,
                                           timeOfBuild.Day);
            LabelVersionViewCopyright.Text = String.Format("{0}", "Copyright 2015 ELMEBEX VELNELOR. All right reserved");
        }

        #endregion
    }
}
