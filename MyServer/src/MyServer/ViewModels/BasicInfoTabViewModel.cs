/*
 * Backs the basic-information tab. It shows read-only product, version, license and capacity
 * values, and edits the listen address, port, HTTPS flag and log size. LoadData copies the saved
 * configuration into the editable fields. DoSave merges them back into the file and into
 * AppContext.Instance.serverCfg. The *Disp properties read that in-memory configuration, so they
 * show the values in effect, while ServerIp and Port hold unsaved edits. The pop-up after saving
 * warns that a service restart may be needed.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using AppResource;
using Caliburn.Micro;
using Common;
using Common.Util;
using MyServer.Com;
using MyServer.Serv;
using MyServer.Util;
using MyServer.Views;
using Server.Util;
using Dto;

namespace MyServer.ViewModels {
    [Export(typeof(BasicInfoTabViewModel))]
    public class BasicInfoTabViewModel : BaseViewModel<BasicInfoTabView> {
        private ServerCfgService serverCfgService = new ServerCfgService();
        private string _serverLicenseStr;
        private string _serverIp;
        private int _serverPort;
        private bool _isHttpsEnabled;
        private int _logSize;

        protected override void RefreshView() {
        }

        #region properties

        public string ServerName {
            get {
                return ProdManager.Instance.ProductToName(ProdManager.Instance.CurrentProd,
                    LicenseManager.Instance.GetLicenseStatus(ProdManager.Instance.CurrentProd),
                    LicenseManager.Instance.getDaysLeft(ProdManager.Instance.CurrentProd)
                );
            }
        }
        public string ServerVer {
            get { return ProdManager.Instance.ProductVer; }
        }
        public string DbVer {
            get { return ProdManager.Instance.DbVersion; }
        }
        public string ServerIpDisp {
            get { return AppContext.Instance.serverCfg.ServerIp; }
        }
        public int ServerPortDisp {
            get { return AppContext.Instance.serverCfg.ServerPort; }
        }
        public int MaxClients {
            get { return AppContext.Instance.MaxClients; }
        }
        public string MaxCustomers {
            get {
                // A negative limit is shown as the localized unlimited label. For example, -1
                // gives C_Unlimit, and 50 gives "50".
                if (AppContext.Instance.MaxCustomers >= 0) {
                    return AppContext.Instance.MaxCustomers.ToString();
                }
                return SchedulerResource.C_Unlimit;
            }
        }
        public string MaxResources {
            get {
                if (AppContext.Instance.MaxResources >= 0) {
                    return AppContext.Instance.MaxResources.ToString();
                }
                return SchedulerResource.C_Unlimit;
            }
        }
        public int ProcessThread {
            get { return AppContext.Instance.ProcessThread; }
        }

        public string LicenseStr {
            get { return LicenseManager.Instance.GetLiceneKey(MyProduct.RSched); }
            // The setter only stores into a field the getter never reads, so the displayed key
            // always comes from the license manager.
            set { _serverLicenseStr = value; }
        }

        #region settings

        public IList<string> ServerIps {
            get {
                var ips = new List<string>();
                ips.Add("0.0.0.0");
                foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces()) {
                    var properties = networkInterface.GetIPProperties();
                    foreach (var address in properties.UnicastAddresses) {
                        if (address.Address.AddressFamily == AddressFamily.InterNetwork) {
                            ips.Add(address.Address.ToString());
                        }
                    }
                }

                return ips;
            }
        } //ip addrs. also 0.0.0.0
        public string ServerIp {
            get { return _serverIp; }
            set {
                _serverIp = value;
                NotifyOfPropertyChange(() => ServerIp);
                // WebIp mirrors _serverIp, so its binding must be notified whenever ServerIp
                // changes.
                NotifyOfPropertyChange(() => WebIp);
            }
        }
        public int Port {
            get { return _serverPort; }
            set {
                _serverPort = value;
                NotifyOfPropertyChange(() => Port);
                // WebPort is derived from the port, so it is re-notified on every port change.
                NotifyOfPropertyChange(() => WebPort);
            }
        }
        public string WebIp {
            get { return _serverIp; }
        }
        public int WebPort {
            // It is always two above the main port. For example, port 8080 gives a web port of
            // 8082.
            get { return _serverPort + 2; }
        }

        public bool IsHttpsEnabled {
            get { return _isHttpsEnabled; }
            set {
                _isHttpsEnabled = value;
                NotifyOfPropertyChange(() => IsHttpsEnabled);
            }
        }

        public int LogSize {
            get { return _logSize; }
            set {
                _logSize = value;
                NotifyOfPropertyChange(() => LogSize);
            }
        }

        #endregion

        #endregion

        #region loaddata

        public void LoadData() {
            // Values are read from the file rather than from AppContext, so the editor shows what
            // is saved even if the running configuration differs.
            var cfg = serverCfgService.Get();
            ServerIp = cfg.ServerIp;
            Port = cfg.ServerPort;
            IsHttpsEnabled = cfg.IsHttpsEnabled;
            LogSize = cfg.LogSize;

        }
        #endregion

        #region Processing user input

        public void DoSave() {
            // The file is re-read first so that configuration fields this tab does not edit are
            // kept when it is written back.
            var cfg = serverCfgService.Get();
            cfg.ServerPort = _serverPort;
            cfg.ServerIp = _serverIp;
            cfg.LogSize = _logSize;
            cfg.IsHttpsEnabled = IsHttpsEnabled;
            
            serverCfgService.Update(cfg);
            // The in-memory configuration is replaced only after the file write succeeds. If
            // Update throws, both it and the display stay unchanged.
            AppContext.Instance.serverCfg = cfg;
            NotifyOfPropertyChange(() => ServerIpDisp);
            NotifyOfPropertyChange(() => ServerPortDisp);

            PopUpUtil.Info(SchedulerResource.Msg_C_Saved + ". " + SchedulerResource.Msg_May_Restart_Service);
        }

        #endregion
    }
}
