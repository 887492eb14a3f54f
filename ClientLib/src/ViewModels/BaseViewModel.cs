/*
 * A Caliburn screen base for views that are content controls; each subclass supplies RefreshView,
 * which runs on every activation.
 */
using Caliburn.Micro;

namespace MySchedular.ViewModels {
    public abstract class BaseViewModel<TView> : Screen
        where TView : System.Windows.Controls.ContentControl {

        protected override void OnActivate() {
            // Every activation, including the first, calls RefreshView.
            RefreshView();
        }
        /// <summary>
        /// Implementations must tolerate repeated calls, since a screen that is deactivated and
        /// shown again runs this each time.
        /// </summary>
        protected abstract void RefreshView();
    }
}
