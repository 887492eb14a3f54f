/*
 * Extends the Caliburn.Micro window manager so each window it builds keeps a manually set size.
 */
using System.Windows;
using Caliburn.Micro;

namespace MyServer
{
    public class AppWindowManager : WindowManager
    {
        protected override Window EnsureWindow(object model, object view, bool isDialog)
        {
            Window window = base.EnsureWindow(model, view, isDialog);
            // Stops the window from resizing itself to fit its view.
            window.SizeToContent = SizeToContent.Manual;

            return window;
        }
    }
}
