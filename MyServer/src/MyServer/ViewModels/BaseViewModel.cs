/*
 * Serves as the base for screens tied to a specific view type. Activation always calls the
 * subclass's RefreshView, and IsCn re-checks the Chinese flag file on every read.
 */
using Caliburn.Micro;
using Common.Util;
using MyServer.Util;

namespace MyServer.ViewModels {
    public abstract class BaseViewModel<TView> : Screen
        where TView : System.Windows.Controls.ContentControl {

        protected TView ThisView {
            get { return (TView)GetView(); }
        }
        protected override void OnActivate() {
            RefreshView();
        }
        protected override void OnDeactivate(bool close) {
            base.OnDeactivate(close);
        }
        protected abstract void RefreshView();

        protected bool IsCn {
            get { return FileUtil.FileExists(AppUtil.AppCnFlagFile); }
        }
    }
}
