
/*
 * Three model identifiers numbered 1 to 3; a default of 0 names none of them.
 */
namespace ElvoVio.Units
{
    public enum MODEL_TYPE : int
    {
        SNS_SF000 = 1,
        SRN_0000 = 2,
        SNS_SB000 = 3,
    }
}
