/*
 * The first five codes are distinct bits 1, 2, 4, 8 and 16; two larger fixed codes follow.
 */
namespace DllDataMan
{
    public enum JH_CMS_DB_UPDATE_OPERATION_TYPE
    {
        JH_CMS_DB_CREATE = 1,
        JH_CMS_DB_UPDATE = 1 << 1,
        JH_CMS_DB_DELETE = 1 << 2,
        JH_CMS_DB_INITIALIZE = 1 << 3,
        JH_CMS_DB_IMPORT = 1 << 4,

        JH_CMS_FEDERATED_SITE_DELETE = 0x3200,
        JH_CMS_DB_SSL_CONFIG_CHANGE = 0x5B26,

    }
}
