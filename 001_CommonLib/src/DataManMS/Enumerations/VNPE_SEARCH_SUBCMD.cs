/*
 * Search sub-commands numbered 1 to 4, then a second run where TOKEN_RETURN takes 0x11.
 */
namespace DataManMS.Enumerations
{
    public enum VNPE_SEARCH_SUBCMD
    {
        CALENDAR_SEARCH = 0x01,
        DAYTIME_SEARCH,
        EVENT_SEARCH,
        MOTION_SEARCH,
        TOKEN_REQUEST = 0x10,
        TOKEN_RETURN,
    };

}
