/*
 * Drives the start-up window. On activation, a background task creates the local folders and
 * config while advancing the progress bar and message, and then the login controls appear. DoLogin
 * saves the server address from the form, creates the client connection proxy and dispatches a
 * login event. LoginResultHandler fills the thread's CustomPrincipal from the reply, loads the app
 * config, and calls Continue. Continue loads the license, opens the main AppViewModel window and
 * closes this one. Login relies on OnActivate having installed the CustomPrincipal first.
 */
using System;
using System.Dynamic;
using System.Windows;
using Microsoft.Win32;
using System.ComponentModel.Composition;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using Common;
using Caliburn.Micro;
using AppEvent;
using AppEvent.Event;
using AppResource;
using Dto;
using LocalService;
using System.Windows.Input;
using MySchedular.Com;
using MySchedular.Util;
using MySchedular.ViewModels;
using Common.Util;
using StartClient.Views;
using AppEvent.Result;
using ConnProxy;
using Server.Util;
using AppContext = MySchedular.Com.AppContext;
namespace StartClient.ViewModels
{
    [Export(typeof(LoadingViewModel))]
    public class LoadingViewModel : BaseViewModel<StartClient.Views.LoadingView>
    {
        /// <summary>
        /// Raised by load when it ends, on the background task's thread.
        /// </summary>
        public event EventHandler finished;
        private double _loadingProgress = 0.0d;
        public bool _isNotLicensed = false;
        /// <summary>
        /// While true, the login button is hidden, LoadingMsg shows the stored step message, and
        /// Return does not start a login.
        /// </summary>
        public bool _isLoading = true;
        /// <summary>
        /// Toggled by SetServer to show or hide the server fields.
        /// </summary>
        private bool showSetServer = false;
        private string _userName;
        private string _serverIp;
        private int _serverPort;

        /// <summary>
        /// Re-announces the two properties whose values depend on _isLoading.
        /// </summary>
        protected override void RefreshView()
        {
            NotifyOfPropertyChange(() => LoginBtnVisible);
            NotifyOfPropertyChange(() => LoadingMsg);
        }
        public string ProductName
        {
            get
            {
                // The name is built from the current product (set to Client in the constructor),
                // its license status and its days left.
                return ProdManager.Instance.ProductToName(ProdManager.Instance.CurrentProd, LicenseManager.Instance.GetLicenseStatus(ProdManager.Instance.CurrentProd), LicenseManager.Instance.getDaysLeft(ProdManager.Instance.CurrentProd));
            }
        }
        public string ProductVersion
        {
            get
            {
                return SchedulerResource.C_Version + " " + ProdManager.Instance.ProductVer;
            }
        }
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
                NotifyOfPropertyChange(() => UserName);
            }
        }
        /// <summary>
        /// Runs on the task thread that raised finished, so the pause blocks that worker rather
        /// than the UI. The refresh then shows the login button and the final message.
        /// </summary>
        void OnLoadingFinished(object sender, EventArgs args)
        {
            IsLoading = false;
            Thread.Sleep(400);
            RefreshView();
        }
        protected override void OnActivate()
        {
            AppDomain.CurrentDomain.UnhandledException += OnCurrentDomain_UnhandledException;
            CustomPrincipal customPrincipal = new CustomPrincipal();
            // Makes a CustomPrincipal the default principal for threads in this domain.
            // LoginResultHandler later reads Thread.CurrentPrincipal as a CustomPrincipal and
            // throws if it is not one.
            AppDomain.CurrentDomain.SetThreadPrincipal(customPrincipal);
            this.finished += this.OnLoadingFinished;
            this.IsLoading = true;
            // load runs on a pool thread. The continuation runs only if load throws: it shows the
            // innermost exception message and closes this window. A successful load is handled
            // through the finished event instead.
            Task.Factory.StartNew(() => load()).ContinueWith(t => { PopUpUtil.Error(t.Exception.GetBaseException().Message); DoClose(); }, TaskContinuationOptions.OnlyOnFaulted);
        }

        private void OnCurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            PopUpUtil.Info(sender.ToString() + "\r\n" + e.ExceptionObject);
        }

        public double LoadingProgress
        {
            get
            {
                return _loadingProgress;
            }
            set
            {
                _loadingProgress = value;
                NotifyOfPropertyChange(() => LoadingProgress);
            }
        }
        /// <summary>
        /// The setter only announces LoginBtnVisible. RefreshView is what updates LoadingMsg.
        /// </summary>
        public bool IsLoading
        {
            set
            {
                _isLoading = value;
                NotifyOfPropertyChange(() => LoginBtnVisible);
            }
        }
        /// <summary>
        /// MEF supplies the window manager registered by the bootstrapper. It is stored for
        /// Continue, and the product is set here so that ProductName can be read from the start.
        /// </summary>
        [ImportingConstructor]
        public LoadingViewModel(IWindowManager windowManager)
        {
            AppContext.Instance.windowManager = windowManager;
            AppContext.Instance.IsClient = true;
            ProdManager.Instance.CurrentProd = MyProduct.Client;
        }

        /// <summary>
        /// Progress runs 15, 30, 50, 65, 75, 100. A folder gets its access rule only when this run
        /// creates it; folders that already exist keep their current permissions.
        /// </summary>
        private void load()
        {
            // 1, create local system folders
            LoadingMsg = SchedulerResource.Msg_Loading_LoadingInit + "...";
            if (!Directory.Exists(AppUtil.CommonAppRoot))
            {
                Directory.CreateDirectory(AppUtil.CommonAppRoot);
                GrantAccess(AppUtil.CommonAppRoot);
            }
            if (!Directory.Exists(AppUtil.AppDataPath))
            {
                Directory.CreateDirectory(AppUtil.AppDataPath);
                GrantAccess(AppUtil.AppDataPath);
            }
            LoadingProgress = 15.0;

            // 2, copy local app config file
            LoadingMsg = SchedulerResource.Msg_Loading_PrepareData + "...";
            // The shipped config is copied only once, so later edits to the local copy, such as
            // the server saved by DoLogin, are kept.
            if (!File.Exists(AppUtil.LocalCfgPath)) //copy first time
            {
                File.Copy(AppUtil.AppPreCfgFilePath, AppUtil.LocalCfgPath);
            }
            LoadingProgress = 30.0;

            LoadingMsg = SchedulerResource.Msg_Loading_LoadingAppCfg + "...";
            //read local config file
            LocalAppMainService mainService = new LocalAppMainService();
            // The server and port from the local config fill the login form fields.
            AppContext.Instance.localCfg = mainService.getLocalCfg();
            ServerIp = AppContext.Instance.localCfg.Server;
            ServerPort = AppContext.Instance.localCfg.Port;          

            LoadingProgress = 50.0;
            Thread.Sleep(200);

            LoadingMsg = SchedulerResource.Msg_Loading_LoadingResource + "...";
            LoadingProgress = 65.0;

            LoadingMsg = SchedulerResource.Msg_Loading_Loadfonts + "...";
            Thread.Sleep(200);


            LoadingProgress = 75.0;
            LoadingMsg = SchedulerResource.Msg_Loading_LoadingService + "...";
            Thread.Sleep(200);

            LoadingProgress = 100.0;
            LoadingMsg = SchedulerResource.Msg_Loading_LoadingThanks;

            if (finished != null)
            {
                finished(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// The license is loaded by a synchronous dispatch whose result is cast to
        /// LicenseEventResult. The main window opens centred, and this screen closes after it.
        /// </summary>
        private void Continue()
        {
            WaitCursor.Show();
            LicenseEvent licenseEvent = new LicenseEvent(LicenseEvent.Load);
            AppEvent.Result.LicenseEventResult licenseResult = (AppEvent.Result.LicenseEventResult)EventDispatcher.Instance.Dispatch(licenseEvent);
            LicenseManager.Instance.LicenseStr = licenseResult.LicenseStr;

            dynamic settings = new ExpandoObject();
            settings.WindowStartupLocation = Xceed.Wpf.Toolkit.WindowStartupLocation.Center;
            AppViewModel mainViewModel = new AppViewModel();
            mainViewModel.LoadData();
            // AppViewDeactivated calls TryClose on this loading screen whenever the main view
            // model is deactivated.
            mainViewModel.Deactivated += AppViewDeactivated;
            AppContext.Instance.windowManager.ShowWindow(mainViewModel, null, settings);

            base.TryClose();
        }
        public void SetServer()
        {
            // Each call flips the server panel and resizes the window to match: 450 with the panel
            // shown, 400 without.
            showSetServer = !showSetServer;
            NotifyOfPropertyChange(() => SetServerVisible);
            ((LoadingView)GetView()).Height = showSetServer ? 450 : 400;
            
        }
        public Visibility SetServerVisible
        {
            get
            {
                return showSetServer ? Visibility.Visible: Visibility.Collapsed;
            }
        }
        public string ServerIp
        {
            get
            {
                return this._serverIp;
            }

            set
            {
                this._serverIp = value;
                NotifyOfPropertyChange(() => ServerIp);
            }
        }

        public int ServerPort
        {
            get
            {
                return this._serverPort;
            }

            set
            {
                this._serverPort = value;
                NotifyOfPropertyChange(() => ServerPort);
            }
        }

        private void AppViewDeactivated(object sender, DeactivationEventArgs e)
        {
            base.TryClose();
        }
        /// <summary>
        /// Returns a Visibility name as a string, "Hidden" or "Visible", for the view's binding.
        /// </summary>
        public string LoginBtnVisible
        {
            get
            {
                if (_isLoading)
                    return Visibility.Hidden.ToString();
                else
                    return Visibility.Visible.ToString();
            }
        }
        /// <summary>
        /// Once loading is over, the thanks message is returned whatever was stored.
        /// </summary>
        public string LoadingMsg
        {
            get
            {
                if (_isLoading)
                    return _loadingMsg;
                else
                    return SchedulerResource.Msg_Loading_LoadingThanks;
            }
            set
            {
                _loadingMsg = value;
                NotifyOfPropertyChange(() => LoadingMsg);
            }
        }
        public string _loadingMsg;

        /// <summary>
        /// Always returns true. Any failure in the access-control calls throws into load, and so
        /// reaches the fault continuation in OnActivate.
        /// </summary>
        private bool GrantAccess(string fullPath)
        {
            DirectoryInfo dInfo = new DirectoryInfo(fullPath);
            DirectorySecurity dSecurity = dInfo.GetAccessControl();
            // Gives the world SID full control, inherited by files and subfolders.
            // NoPropagateInherit limits that inheritance to the folder's immediate children.
            dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
            dInfo.SetAccessControl(dSecurity);
            return true;
        }

        #region methods for buttons
        public void DoClose()
        {
            base.TryClose();
        }
        /// <summary>
        /// The server and port are written to the local config before logging in, and AppContext is
        /// reloaded from the saved copy.
        /// </summary>
        public void DoLogin()
        {
            WaitCursor.Show();

            LocalAppMainService mainService = new LocalAppMainService();
            LocalCfg cfg = mainService.getLocalCfg();
            
            cfg.Server = ServerIp;
            cfg.Port = ServerPort;
            mainService.updateLocalCfg(cfg);
            AppContext.Instance.localCfg = mainService.getLocalCfg();

            string userName = UserName;
            // The password is read directly from the view's Password control, not through a bound
            // property.
            string pass = ((LoadingView)GetView()).Password.Password;
            AccessEvent accessEvent = new AccessEvent(AccessEvent.Login);
            accessEvent.UserName = userName;
            accessEvent.Pass = pass;
            accessEvent.ProdVer = ProdManager.Instance.ProductVer;
            // A new proxy is created for each attempt. It keeps the user name and password with
            // AutoLogin on, so it can log in again by itself.
            AppContext.Instance.connProxy = new MyClientProxy();
            AppContext.Instance.connProxy.ReconnUserName = userName;
            AppContext.Instance.connProxy.ReconnPass =  pass;
            AppContext.Instance.connProxy.ProdVer = accessEvent.ProdVer;
            AppContext.Instance.connProxy.AutoLogin = true;
            // The reply arrives later in LoginResultHandler rather than as a return value.
            EventDispatcher.Instance.Dispatch(accessEvent, LoginResultHandler);
            

        }
        /// <summary>
        /// A failed dispatch shows its message and stops. When the reply is false, the identity is
        /// left as it was, and the IsAuthenticated check then decides between continuing and the
        /// invalid user name message.
        /// </summary>
        private void LoginResultHandler(object sender, EventResult e)
        {
            if (!e.Success)
            {
                MySchedular.Util.PopUpUtil.Error(e.Msg);
                return;
            }

            bool result = (bool)e.Data;
            if (result)
            {
                CustomPrincipal principal = Thread.CurrentPrincipal as CustomPrincipal;
                if (principal == null)
                    throw new ArgumentException(SchedulerResource.ErrMsg_C_Principal);
                AccountDto account = (e as AccessEventResult).Account;
                principal.Identity = new CustomIdentity(account.Name, account.Id, account.VenderId, account.RefId, string.Empty, account.PermissionListAsArray);
                AppContext.Instance.HomeVenderCfg = (e as AccessEventResult).VenderCfg;
                AppContext.Instance.connProxy.Token = (e as AccessEventResult).Token;
            }

            if (Thread.CurrentPrincipal.Identity.IsAuthenticated)
            {
                // The app config is loaded synchronously. If it fails, the message is shown and
                // Continue is never reached.
                AppCfgEventResult appCfgResult = (AppCfgEventResult)EventDispatcher.Instance.Dispatch(new AppCfgEvent(AppCfgEvent.Load));
                if (!appCfgResult.Success)
                {
                    MySchedular.Util.PopUpUtil.Error(appCfgResult.Msg);
                    return;
                }
                else
                {
                    AppContext.Instance.appCfg = appCfgResult.Cfg;
                    AppContext.Instance.otherCfg = appCfgResult.OtherCfg;
                }
                Continue();
            }
            else
                MySchedular.Util.PopUpUtil.Error(SchedulerResource.ErrMsg_C_InvalidUserNamePass);
        }
        #endregion
        /// <summary>
        /// Escape closes the window at any time. Return logs in only after loading has finished.
        /// </summary>
        public void PreviewKeyUp(System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
                DoClose();
            if (e.Key.Equals(Key.Return))
            {
                if (!_isLoading)
                {
                    this.DoLogin();
                }
            }
        }
    }
}
