using CommonLib.Json;

namespace CommonLib.Control
{
    /// <summary>
    /// A mutable pair of float coordinates. The constructor assigns both, and default(POINTF) is
    /// (0, 0).
    /// </summary>
    public struct POINTF
    {
        [MessageDistributor(MessageType.Command)]
        public float X;
        [MessageDistributor(MessageType.Command)]
        public float Y;

        public POINTF(float x, float y)
        {
            X = x;
            Y = y;
        }
    }
}
