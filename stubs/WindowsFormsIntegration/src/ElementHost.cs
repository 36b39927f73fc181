// Stands in for WPF's WindowsFormsIntegration (ElementHost) at run time under Mono: a plain
// WinForms control that holds the WPF element it would host.
namespace System.Windows.Forms.Integration
{
    public class ElementHost : System.Windows.Forms.Control
    {
        public System.Windows.UIElement Child { get; set; }
    }
}
