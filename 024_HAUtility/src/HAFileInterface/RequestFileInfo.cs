/*
 * Pairs a file name with an arbitrary data object, stored as passed in public fields.
 */
namespace HAUtility.HAFileInterface
{
    public class RequestFileInfo
    {
        public string FileName;
        public object Data;
        public RequestFileInfo(string fileName, object data)
        {
            FileName = fileName;
            Data = data;
        }
    }
}
