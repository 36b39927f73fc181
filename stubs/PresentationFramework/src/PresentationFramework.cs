// Stands in for WPF's PresentationFramework (the list and user controls, Thickness) at run time
// under Mono: the members the tree's code calls; content and items are held, nothing is drawn.
using System.Collections;
using System.Windows.Media;

namespace System.Windows
{
    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        public Thickness Margin { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public Brush Foreground { get; set; }
        public Brush BorderBrush { get; set; }
        public Thickness BorderThickness { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : ContentControl
    {
    }

    /// <summary>The items of a list control.</summary>
    public sealed class ItemCollection : IEnumerable
    {
        private readonly ArrayList m_lstItem = new ArrayList();
        public int Count { get { return m_lstItem.Count; } }
        public object this[int index] { get { return m_lstItem[index]; } set { m_lstItem[index] = value; } }
        public int Add(object newItem) { return m_lstItem.Add(newItem); }
        public void Insert(int insertIndex, object insertItem) { m_lstItem.Insert(insertIndex, insertItem); }
        public void RemoveAt(int removeIndex) { m_lstItem.RemoveAt(removeIndex); }
        public void Clear() { m_lstItem.Clear(); }
        public IEnumerator GetEnumerator() { return m_lstItem.GetEnumerator(); }
    }

    public class ItemsControl : Control
    {
        private readonly ItemCollection m_Items = new ItemCollection();
        public ItemCollection Items { get { return m_Items; } }
    }

    public class ListBox : ItemsControl
    {
    }
}
