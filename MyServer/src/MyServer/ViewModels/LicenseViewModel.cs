/*
 * Drives the license dialog for the document and server modules. LoadData fills the two key fields
 * from the license manager. ChangeLicense sends the edited keys in an update event, reloads the
 * license through a load event, stores the result in LicenseManager, and then refreshes the bound
 * key and module-status texts. Buy opens a purchase page chosen by the Chinese flag. Escape or
 * DoClose closes the dialog.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Input;
using AppResource;
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Caliburn.Micro;
using Common;
using Common.Util;
using MyServer.Com;
using MyServer.Util;
using MyServer.Views;
using Server.Util;

namespace MyServer.ViewModels
{
    [Export(typeof(LicenseViewModel))]
    public class LicenseViewModel : BaseViewModel<LicenseView>
    {
        #region fields

        private string _eDocKey;
        private string _serverKey;
        private string _displayName = SchedulerResource.DisplayName_License;

        #endregion

        #region properties

        protected override void RefreshView()
        {
            // The module-info properties are computed from the license manager, so they only
            // change on screen when notified here.
            NotifyOfPropertyChange(() => EDocKey);
            NotifyOfPropertyChange(() => EDocModuleInfo);
            NotifyOfPropertyChange(() => ServerKey);
            NotifyOfPropertyChange(() => ServerModuleInfo);
        }
        public override string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        public void ChangeLicense()
        {
            IList<string> licens = new List<string>();
            // Empty keys are skipped and the others are trimmed and comma-joined. For example, "A
            // " and " B" become "A,B". If both keys are empty, an empty string is sent.
            if (!string.IsNullOrEmpty(_eDocKey))
            {
                licens.Add(_eDocKey.Trim());
            }
            if (!string.IsNullOrEmpty(_serverKey))
            {
                licens.Add(_serverKey.Trim());
            }
            LicenseEvent le = new LicenseEvent(LicenseEvent.Update)
            {
                LicenseStr = string.Join(",",licens)
            };
            var updateResult = (LicenseEventResult)new EventController().processEvent(le);
            // If the update fails, its message is shown and the dialog stays open so the keys can
            // be corrected.
            if (!updateResult.Success)
            {
                PopUpUtil.Error(updateResult.Msg);
                return;
            }
            var refreshEvent = new LicenseEvent(LicenseEvent.Load);
            // A second event reloads the license after the update. Its LicenseStr is what gets
            // stored, not the keys that were typed.
            var refreshResult = (LicenseEventResult)new EventController().processEvent(refreshEvent);
            if (!refreshResult.Success)
            {
                PopUpUtil.Error(refreshResult.Msg);
                // If the reload fails after a successful update, the dialog is closed instead of
                // being left on stale state.
                DoClose();
                return;
            }
            LicenseManager.Instance.LicenseStr = refreshResult.LicenseStr;
            PopUpUtil.Info(SchedulerResource.Msg_License_LicenseUpdated);
            RefreshView();
        }
        public string EDocKey
        {
            get { return _eDocKey; }
            set
            {
                _eDocKey = value;
                NotifyOfPropertyChange(() => EDocKey);
            }
        }
        public string EDocModuleInfo
        {
            get { return ProdManager.Instance.ProductToName(MyProduct.Doc, LicenseManager.Instance.GetLicenseStatus(MyProduct.Doc), LicenseManager.Instance.getDaysLeft(MyProduct.Doc)); }
        }
        public string ServerKey
        {
            get { return _serverKey; }
            set
            {
                _serverKey = value;
                NotifyOfPropertyChange(() => ServerKey);
            }
        }
        public string ServerModuleInfo
        {
            get { return ProdManager.Instance.ProductToName(MyProduct.RSched, LicenseManager.Instance.GetLicenseStatus(MyProduct.RSched), LicenseManager.Instance.getDaysLeft(MyProduct.RSched)); }
        }
        #endregion

        #region action event

        public void DoClose()
        {
            TryClose();
        }
        public void PreviewKeyUp(KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
            {
                DoClose();
            }
        }
        #endregion

        #region public method

        public void LoadData()
        {
            // The setters raise change notifications, so the text boxes show the stored keys at
            // once.
            EDocKey = LicenseManager.Instance.GetLiceneKey(MyProduct.Doc);
            ServerKey = LicenseManager.Instance.GetLiceneKey(MyProduct.RSched);
        }

        public void Buy()
        {
            var url = "http://www.shop.example/home/purchase#purchaseSection";
            // The regional page is chosen by the same flag file that selects the Chinese culture.
            if (IsCn)
            {
                url = "http://www.shop-cn.example/purchase.html#purchaseSection";
            }
            var msg = AppUtil.OpenUrl(url);
            // OpenUrl returns a message to show, or null when there is nothing to report.
            if (msg != null)
            {
                PopUpUtil.Info(msg);
            }
        }
        #endregion
    }
}
