namespace HAServerUi.Properties
{
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// The form's resources. The art is missing: the HAServer icon is a blank 16x16 placeholder
    /// made here.
    /// </summary>
    internal static class Resources
    {
        internal static Icon HAServer
        {
            get
            {
                // One 16x16 32-bit image: ICONDIR, ICONDIRENTRY, BITMAPINFOHEADER, pixels, mask.
                MemoryStream ico = new MemoryStream();
                BinaryWriter w = new BinaryWriter(ico);
                w.Write((short)0); w.Write((short)1); w.Write((short)1);
                w.Write((byte)16); w.Write((byte)16); w.Write((byte)0); w.Write((byte)0);
                w.Write((short)1); w.Write((short)32); w.Write(40 + 16 * 16 * 4 + 16 * 4); w.Write(22);
                w.Write(40); w.Write(16); w.Write(32); w.Write((short)1); w.Write((short)32);
                w.Write(0); w.Write(16 * 16 * 4); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
                w.Write(new byte[16 * 16 * 4 + 16 * 4]);
                ico.Position = 0;
                return new Icon(ico);
            }
        }
    }
}
