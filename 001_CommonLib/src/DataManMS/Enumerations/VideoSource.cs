/*
 * Video source kinds numbered 0 to 5. Record2 is 5, after Mobile at 4.
 */
namespace DataManMS.Enumerations
{
    public enum VideoSource
    {
        None = 0,
        Live,
        Live2,
        Record,
        Mobile,
        Record2,
    };
}
