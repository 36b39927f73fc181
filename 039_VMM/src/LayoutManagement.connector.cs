namespace VMM
{
	public partial class LayoutManagement
	{
		/// <summary>LayoutManagement has no XAML: InitializeComponent (LayoutManagement.InitializeComponent.xaml.cs) builds and wires its controls in code, so nothing is connected here.</summary>
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
		}
	}
}
