/*
 * Declares the file request kinds (NULL is 0), the server and client service roles, and a callback
 * that receives a RequestFileInfo.
 */
namespace HAUtility.HAFileInterface
{
    public delegate void OnFileMessage(RequestFileInfo messageInfo);
    public enum FileRequestType
    {
        NULL,
        ENABLE,
        DISABLE,
        SAVE,
        CHGPWD
    }

    public enum HA_SERVICE_TYPE
    {
        SERVER = 0,
        CLIENT
    }
}
