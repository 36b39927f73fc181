namespace XScreenCtrl.Properties
{
    /// <summary>
    /// The control's resources. The art is absent: each image is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
    }
}
