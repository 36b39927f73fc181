using System.Windows.Media;

namespace VMM.Common
{
    /// <summary>The brushes the views share.</summary>
    public static class BrushColor
    {
        public static readonly SolidColorBrush TreeViewEmbeddedItemText = Frozen(Color.FromRgb(0xDD, 0xDD, 0xDD));
        public static readonly SolidColorBrush TreeViewItemBackgroundNormal = Frozen(Color.FromRgb(0x2B, 0x2B, 0x2B));
        public static readonly SolidColorBrush TabLargeBackgroundNormal = Frozen(Color.FromRgb(0x33, 0x33, 0x33));

        private static SolidColorBrush Frozen(Color color)
        {
            SolidColorBrush brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }
    }
}
