/*
 * Two command values, with MREQ_OPEN at 0 and MREQ_CLOSE at 1.
 */
namespace DataManMS.Enumerations
{
    public enum SOLVIVIK_MREQ_COMMAND{
        MREQ_OPEN = 0,
        MREQ_CLOSE,
    };
}
