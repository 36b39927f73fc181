using System;

namespace CommonLib.Control
{
    /// <summary>
    /// One entry of the heat-map status list an OTSBRequest carries back.
    /// </summary>
    [Serializable]
    public class SBStatusList
    {
    }
}
