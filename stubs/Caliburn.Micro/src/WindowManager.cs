// Stand-in for Caliburn.Micro 1.x, used because Caliburn.Micro is not served. WindowManager shows
// a view model in a window: it finds the view (ViewLocator), binds it (ViewModelBinder), puts it in
// a window (EnsureWindow), applies the settings (each key names a property of the window; a value
// that does not fit that property is left out), activates a Screen and closes it when its window
// closes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null);

        void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        public bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            return CreateWindow(rootModel, true, settings).ShowDialog();
        }

        public void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            CreateWindow(rootModel, false, settings).Show();
        }

        /// <summary>Returns the view when it is a window, otherwise a new window holding it; a dialog
        /// is owned by the active window.</summary>
        protected virtual Window EnsureWindow(object model, object view, bool isDialog)
        {
            var window = view as Window;
            if (window == null)
            {
                window = new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
            }
            if (isDialog && Application.Current != null)
            {
                var owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
                if (owner != null && owner != window)
                {
                    window.Owner = owner;
                }
            }
            return window;
        }

        private Window CreateWindow(object rootModel, bool isDialog, IDictionary<string, object> settings)
        {
            object view = ViewLocator.LocateForModel(rootModel);
            ViewModelBinder.Bind(rootModel, view);
            var aware = rootModel as ViewAware;
            if (aware != null)
            {
                aware.AttachView(view);
            }

            Window window = EnsureWindow(rootModel, view, isDialog);
            ViewModelBinder.BindTitle(rootModel, window);
            ApplySettings(window, settings);

            var screen = rootModel as Screen;
            if (screen != null)
            {
                window.Closed += (s, e) => screen.Deactivate(true);
                screen.Activate();
            }
            return window;
        }

        private static void ApplySettings(Window window, IDictionary<string, object> settings)
        {
            if (settings == null)
            {
                return;
            }
            foreach (var pair in settings)
            {
                var property = window.GetType().GetProperty(pair.Key);
                if (property == null || !property.CanWrite)
                {
                    continue;
                }
                object value = pair.Value;
                if (value != null && !property.PropertyType.IsInstanceOfType(value))
                {
                    // An enum value of another type is taken by its member name when the property's enum has it.
                    if (!(value is Enum && property.PropertyType.IsEnum && Enum.IsDefined(property.PropertyType, value.ToString())))
                    {
                        continue;
                    }
                    value = Enum.Parse(property.PropertyType, value.ToString());
                }
                property.SetValue(window, value, null);
            }
        }
    }
}
