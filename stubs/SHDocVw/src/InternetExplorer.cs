// Stands in for SHDocVw (Internet Explorer's COM interop assembly): the two interfaces
// HAServerUi casts to. No COM class stands behind them here; the code's CLSID look-up finds none.
namespace SHDocVw
{
    public interface IWebBrowserApp
    {
        int Height { get; set; }
        int Width { get; set; }
        bool Visible { get; set; }
        void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers);
    }

    public interface InternetExplorer : IWebBrowserApp
    {
    }
}
