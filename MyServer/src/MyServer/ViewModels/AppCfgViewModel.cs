/*
 * Hosts the settings window as a set of tab view models. The two select actions switch tabs by
 * index, activation puts focus on the app-settings selector, and Escape closes the window.
 * SelectedIndex and CfgTabModels raise change notifications so the bound view follows them.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using AppResource;
using Caliburn.Micro;
using MyServer.Com;
using MyServer.Util;
using MyServer.Views;

namespace MyServer.ViewModels {
    [Export(typeof(AppCfgViewModel))]
    public class AppCfgViewModel : BaseViewModel<AppCfgView> {
        private BindableCollection<PropertyChangedBase> _cfgTabModels { get; set; }

        #region properties

        public override string DisplayName {
            get { return _displayName; }
            set { _displayName = value; }
        }
        public BindableCollection<PropertyChangedBase> CfgTabModels {
            get { return _cfgTabModels; }
            set {
                _cfgTabModels = value;
                NotifyOfPropertyChange(() => CfgTabModels);
            }
        }
        public int SelectedIndex {
            get { return _selectedIndex; }
            set {
                _selectedIndex = value;
                NotifyOfPropertyChange(() => SelectedIndex);
            }
        }
        #endregion

        #region action event

        public void SelectAppCfg() {
            // Index 0 is the app-settings tab and index 1 is the other-settings tab. The order
            // must match the tab order in the view.
            SelectedIndex = 0;
        }
        public void SelectOtherCfg() {
            SelectedIndex = 1;
        }
        public void PreviewKeyUp(KeyEventArgs e) {
            if (e.Key.Equals(Key.Escape)) {
                TryClose();
            }
        }
        #endregion

        #region ui overrides

        protected override void RefreshView() {
            // This runs on activation through the base class and needs the view to expose a
            // control named SelectAppCfg.
            ThisView.SelectAppCfg.Focus();
        }
        #endregion

        #region fields

        private string _displayName = SchedulerResource.C_Setting;

        #endregion

        #region member
        /// <summary>
        /// It starts at -1, meaning no tab is selected until an action or a binding sets it.
        /// </summary>
        private int _selectedIndex = -1;

        #endregion
    }
}
