/*
 * System initialisation areas as single bits from 0x1 to 0x20, with 0 for none; all six bits
 * together give 0x3F.
 */
namespace DataManMS.Enumerations
{
    public enum VNPE_SYSTEM_INIT_TYPE
    {
        SYSTEM_INIT_NONE    = 0x0,
        SYSTEM_INIT_HARDWARE= 0x1,
        SYSTEM_INIT_RECORDING= 0x2,
        SYSTEM_INIT_EVENT   = 0x4,
        SYSTEM_INIT_BACKUP  = 0x8,
        SYSTEM_INIT_NETWORK = 0x10,
        SYSTEM_INIT_SYSTEM  = 0x20,
    };
}
