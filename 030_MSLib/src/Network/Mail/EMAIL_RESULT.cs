/*
 * Lists email send outcomes, with SUCCESS as zero and failures counting up from 1 to 4.
 */
namespace MSLib.Network.Mail
{
    public enum EMAIL_RESULT
    {
        SUCCESS = 0,
        EMAIL_FORMAT_ERROR,
        SMTP_SEND_FAILURE,
        SMTP_SERVER_NOT_DEFINE,
        UNKNOWN_ERROR
    }
}
