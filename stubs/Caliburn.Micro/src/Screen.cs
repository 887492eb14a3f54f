// Stand-in for Caliburn.Micro 1.x, used because Caliburn.Micro is not served. ViewAware holds the
// view bound to a view model; Screen adds activation (when its window opens), deactivation and
// close (when its window closes), and TryClose, which closes its window.
using System;
using System.Windows;

namespace Caliburn.Micro
{
    public class ActivationEventArgs : EventArgs
    {
    }

    public class DeactivationEventArgs : EventArgs
    {
    }

    public class ViewAware : PropertyChangedBase
    {
        private object view;

        /// <summary>The view bound to this view model, or null before one is bound.</summary>
        public virtual object GetView(object context = null)
        {
            return view;
        }

        /// <summary>Called once the bound view has loaded.</summary>
        protected virtual void OnViewLoaded(object view)
        {
        }

        internal void AttachView(object view)
        {
            this.view = view;
            var element = view as FrameworkElement;
            if (element != null)
            {
                RoutedEventHandler loaded = null;
                loaded = (s, e) =>
                {
                    element.Loaded -= loaded;
                    OnViewLoaded(view);
                };
                element.Loaded += loaded;
            }
        }
    }

    public class Screen : ViewAware
    {
        private bool isActive;
        private bool isClosed;

        public event EventHandler<ActivationEventArgs> Activated;
        public event EventHandler<DeactivationEventArgs> Deactivated;

        public virtual string DisplayName { get; set; }

        protected virtual void OnActivate()
        {
        }

        protected virtual void OnDeactivate(bool close)
        {
        }

        /// <summary>Closes the window that shows this screen; safe to call from any thread and
        /// more than once.</summary>
        public void TryClose()
        {
            if (isClosed)
            {
                return;
            }
            var element = GetView() as DependencyObject;
            if (element == null)
            {
                Deactivate(true);
                return;
            }
            element.Dispatcher.Invoke(new Action(() =>
            {
                var window = element as Window ?? Window.GetWindow(element);
                if (window == null)
                    Deactivate(true);
                else if (!isClosed)
                    window.Close();
            }));
        }

        internal void Activate()
        {
            if (isActive)
            {
                return;
            }
            isActive = true;
            isClosed = false;
            OnActivate();
            var h = Activated;
            if (h != null) h(this, new ActivationEventArgs());
        }

        internal void Deactivate(bool close)
        {
            if (isClosed || (!isActive && !close))
            {
                return;
            }
            isActive = false;
            isClosed = close;
            OnDeactivate(close);
            var h = Deactivated;
            if (h != null) h(this, new DeactivationEventArgs());
        }
    }
}
