/*
 * Empty internal class; it has no members to use yet.
 */
namespace MSLib.Control.OS
{
    internal class OSInformation
    {
    }
}
