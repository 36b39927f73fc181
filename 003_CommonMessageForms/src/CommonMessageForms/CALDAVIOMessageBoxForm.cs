using System.Windows.Forms;

namespace CommonMessageForms
{
    /// <summary>
    /// INFORMATION is pinned to 0; later members count upward from it.
    /// </summary>
    public enum MSG_IMAGE_TYPE
    {
        INFORMATION=0,
        QUESTION,
        WARNING_ERROR,
        NONE,

        // Other spellings the callers use; each shows the image of the type it stands for.
        IMAGE_INFO = INFORMATION,
        E_ERR = WARNING_ERROR,
        ERROR = WARNING_ERROR,
        WARNING = WARNING_ERROR,
        MI_WARNING = WARNING_ERROR,
        MI_EXCLAMATION = WARNING_ERROR,
        MSG_IMG_top_icon_error = WARNING_ERROR,
        MSG_IMG_top_icon_warnning = WARNING_ERROR
    }

    public enum MSG_FORM_TYPE
    {
        OK_CANCEL=0,
        YES_NO,
        OPENFOLDER,
        ONLY_TEXT,              // the buttons keep their own texts
        MF_YESNO = YES_NO
    }
}
