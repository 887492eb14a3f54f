/*
 * Drives the About dialog. It exposes product text taken from the product and license singletons,
 * and it closes on the close action or when Escape is pressed. ProductInfo and ProductName are
 * computed on every read, so they show the current license state without extra change
 * notifications. The products list and the selected product are plain notifying properties.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using AppResource;
using Caliburn.Micro;
using Common;
using Common.Util;
using Server.Util;

namespace MyServer.ViewModels {
    [Export(typeof(AboutViewModel))]
    public class AboutViewModel : Screen {
        #region fields

        private BindableCollection<string> _products;
        private string _displayName = SchedulerResource.Header_App_AboutQUAVOVIK;
        private string _selectedProduct;

        #endregion

        #region properties

        /// <summary>
        /// DisplayName is backed by a local field that starts from a localized header, so setting
        /// it never changes the resource.
        /// </summary>
        public override string DisplayName {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public BindableCollection<string> Products {
            get { return _products; }
            set {
                _products = value;
                NotifyOfPropertyChange(() => Products);
            }
        }

        public string SelectedProduct {
            get { return _selectedProduct; }
            set {
                _selectedProduct = value;
                NotifyOfPropertyChange(() => SelectedProduct);
            }
        }

        public string ProductInfo {
            get { return ProdManager.Instance.ProductInfo; }
        }
        public string ProductName {
            get {
                // The name combines the current product with its license status and days left, so
                // the label can reflect trial or expiry state.
                return ProdManager.Instance.ProductToName(ProdManager.Instance.CurrentProd,
                    LicenseManager.Instance.GetLicenseStatus(ProdManager.Instance.CurrentProd),
                    LicenseManager.Instance.getDaysLeft(ProdManager.Instance.CurrentProd));
            }
        }

        #endregion

        #region action event

        public void DoClose() {
            TryClose();
        }
        public void PreviewKeyUp(KeyEventArgs e) {
            // Escape goes through DoClose, the same path as the close button.
            if (e.Key.Equals(Key.Escape)) {
                DoClose();
            }
        }

        #endregion
    }
}
