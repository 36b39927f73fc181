/*
 * Media request types, each a single bit from 1 to 128, so all eight ORed together give 255.
 */
namespace DataManMS.Enumerations
{
    public enum SOLVIVIK_MREQ_MTYPE
    {
        MREQ_LIVE = 1,
        MREQ_SEARCH = 2,
        MREQ_BACKUP = 4,
        MREQ_SEARCH_DEVICE = 8,
        MREQ_BACKUP_DEVICE = 16,
        MREQ_MTYPE_METADATA_LIVE = 32,
        MREQ_MTYPE_METADATA_SEARCH = 64,
        MREQ_MTYPE_METADATA_BACKUP = 128,
    };
}
