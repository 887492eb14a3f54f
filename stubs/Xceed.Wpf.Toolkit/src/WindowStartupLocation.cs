// Stand-in for the Xceed WPF toolkit, used because that toolkit is not served. It holds only
// WindowStartupLocation, the one type the code uses (as a value of a window's settings).
namespace Xceed.Wpf.Toolkit
{
    public enum WindowStartupLocation
    {
        Center
    }
}
