
/*
 * Protocol choice; WVNP is 0, so it is also the default value.
 */
namespace ElvoVio.Units
{
    public enum SOLRALIX_PROTOCOL_TYPE : int
    {
        WVNP = 0,
        WXML = 1,
    }
}
