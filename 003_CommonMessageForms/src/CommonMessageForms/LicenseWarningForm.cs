using System.Windows.Forms;
using CommonLib;

namespace CommonMessageForms
{
    /// <summary>
    /// One-button message box for licence problems; the caller gives only the kind of problem and
    /// the box shows its text: 0 the licence status check failed, 1 the licence's limit of users
    /// signed in at once is reached.
    /// </summary>
    public class LicenseWarningForm : OneBtnForm
    {
        public LicenseWarningForm(string strTitle, MSG_IMAGE_TYPE sendImageType, Screen send_ParentScreeen, int nWarningType)
            : base(strTitle, sendImageType, send_ParentScreeen)
        {
            MessageText = Language.GetInstance().GetText(nWarningType == 1 ? "IDS_CMS_CONCURRENT_USER_LIMIT" : "IDS_CMS_LICENSE_STATUS_FAIL");
        }
    }
}
