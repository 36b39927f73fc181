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
        NONE
    }

    public enum MSG_FORM_TYPE
    {
        OK_CANCEL=0,
        YES_NO,
        OPENFOLDER
    }
}
