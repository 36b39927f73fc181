// Stands in for WPF's PresentationCore (UIElement, brushes) at run time under Mono: the members
// the tree's code calls, no rendering.
namespace System.Windows
{
    public class UIElement
    {
        public bool IsEnabled { get; set; } = true;
    }
}

namespace System.Windows.Media
{
    public abstract class Brush
    {
    }

    /// <summary>A brush of one colour (ARGB).</summary>
    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush(uint argb) { Argb = argb; }
        public uint Argb { get; private set; }
    }

    public static class Brushes
    {
        public static SolidColorBrush Black { get { return new SolidColorBrush(0xFF000000); } }
        public static SolidColorBrush SlateGray { get { return new SolidColorBrush(0xFF708090); } }
    }
}
