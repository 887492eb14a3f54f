using Caliburn.Micro;

namespace MySchedular
{
    /// <summary>The client's window manager.</summary>
    public class AppWindowManager : WindowManager
    {
    }
}
