/*
 * Runs the startup splash screen for the server product. On activation, a background load creates
 * the data folders and copies the preset config and database files if they are missing. It then
 * sends a prepare event and a license-load event through an event controller and keeps the server
 * configuration in the shared app context, updating progress and messages as it goes. When the
 * load raises the finished event, the loading flag clears, so the continue button appears and the
 * message switches to license information. Continuing opens the main window through the window
 * manager stored in the shared context; Escape closes this screen.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using AppResource;
using Caliburn.Micro;
using Common;
using Common.Util;
using MyServer.Com;
using AppContext = MyServer.Com.AppContext;
using MyServer.Serv;
using MyServer.Util;
using MyServer.Views;
using Server.Util;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel.Composition;
using System.IO;

namespace MyServer.ViewModels
{
    [Export(typeof(LoadingViewModel))]
    public class LoadingViewModel : BaseViewModel<LoadingView>
    {
        /// <summary>
        /// Raised at the end of load(), on the background task's thread; OnActivate subscribes
        /// OnLoadingFinished to it.
        /// </summary>
        public event EventHandler finished;
        /// <summary>
        /// Set only when the database file was absent and copied from the preset, then passed to
        /// the prepare event.
        /// </summary>
        private bool createSampleData = false;
        /// <summary>
        /// Both properties depend on _isLoading, but the IsLoading setter notifies only
        /// LoginBtnVisible, so LoadingMsg is refreshed here.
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
                // The display name is built from the current product, its license status and its
                // days left.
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

        private string _userName = null;
        
        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                NotifyOfPropertyChange(() => UserName);
            }
        }

        /// <summary>
        /// Runs on the thread that raised finished, so the 400 ms pause delays the final refresh
        /// without blocking the UI thread.
        /// </summary>
        private void OnLoadingFinished(object sender, EventArgs args)
        {
            IsLoading = false;
            Thread.Sleep(400);
            RefreshView();
        }

        protected override void OnActivate()
        {
            // Any unhandled exception in the domain is shown to the user in a popup.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnCurrentDomain_UnhandledException);
            // Loading starts on a background task so this screen stays responsive while the
            // progress updates; an exception that ends it is shown and closes this screen.
            finished += new EventHandler(OnLoadingFinished);
            IsLoading = true;
            // The continuation runs only if load() throws; GetBaseException unwraps the task's
            // AggregateException so the innermost message is shown.
            Task.Factory.StartNew(() => load()).ContinueWith(t => { PopUpUtil.Error(t.Exception.GetBaseException().Message); DoClose(); }, TaskContinuationOptions.OnlyOnFaulted);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            // Detaches the handler attached in OnActivate so it does not stay registered after the
            // screen deactivates.
            AppDomain.CurrentDomain.UnhandledException -= OnCurrentDomain_UnhandledException;
        }

        void OnCurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            PopUpUtil.Info(sender + "\r\n" + e.ExceptionObject);
        }
        
        private double _loadingProgress = 0;
        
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
        /// Starts true, so the continue button stays hidden and Enter is ignored until loading
        /// finishes.
        /// </summary>
        public bool _isLoading = true;

        /// <summary>
        /// Write-only; readers use _isLoading directly.
        /// </summary>
        public bool IsLoading
        {
            set
            {
                _isLoading = value;
                NotifyOfPropertyChange(() => LoginBtnVisible);
            }
        }

        public string LoginBtnVisible
        {
            get
            {
                // Returns the enum name as text, for example "Hidden" while loading.
                if (_isLoading) return Visibility.Hidden + "";
                return Visibility.Visible + "";
            }
        }
        
        public string _loadingMsg = null;
        
        public string LoadingMsg
        {
            get
            {
                // After loading, the stored message is ignored and the license text is shown
                // instead.
                if (_isLoading) return _loadingMsg;
                return ExpireInfo;
            }
            set
            {
                _loadingMsg = value;
                NotifyOfPropertyChange(() => LoadingMsg);
            }
        }

        public string ExpireInfo
        {
            get
            {
                // Checks the ServerOnly product rather than CurrentProd; the constructor sets both
                // to the same product.
                if (LicenseManager.Instance.GetLicenseStatus(MyProduct.ServerOnly).Equals(LicenseStatus.Good))
                    return SchedulerResource.Msg_Loading_LoadingThanks;
                return SchedulerResource.Msg_Loading_ServerTrialInfo;
            }
        }
        
        
        [ImportingConstructor]
        public LoadingViewModel(IWindowManager windowManager)
        {
        	// DoContinue later reads this window manager from the shared context to open the main
        	// window.
        	AppContext.Instance.windowManager = windowManager;
            ProdManager.Instance.CurrentProd = MyProduct.ServerOnly;
        }

        /// <summary>
        /// Progress moves through 15, 30, 50, 65, 75 and 100 as each stage begins; the property
        /// setters raise change notifications from this background thread.
        /// </summary>
        private void load()
        {
            LoadingMsg = SchedulerResource.Msg_Loading_LoadingInit + "...";
            if (!Directory.Exists(AppUtil.CommonAppRoot)) Directory.CreateDirectory(AppUtil.CommonAppRoot);
            if (!Directory.Exists(AppUtil.AppDataPath)) Directory.CreateDirectory(AppUtil.AppDataPath); //程序数据目录
            LoadingProgress = 15d;
            LoadingMsg = SchedulerResource.Msg_Loading_PrepareData + "...";
            // 如果程序数据库不存在，则将预置数据库文件拷贝到指定位置
            if (!File.Exists(AppUtil.LocalCfgPath)) File.Copy(AppUtil.AppPreCfgFilePath, AppUtil.LocalCfgPath);

            // Each file is copied only when absent, so existing local files are kept.
            if (!File.Exists(AppUtil.ServerCfgPath)) File.Copy(AppUtil.AppPreServerCfgFilePath, AppUtil.ServerCfgPath);
            if (!File.Exists(AppUtil.DBFilePath))
            {
                File.Copy(AppUtil.AppPreDbFilePath, AppUtil.DBFilePath);

                // A fresh database copy means the prepare step is asked to create sample data.
                createSampleData = true;
            }
            if (!Directory.Exists(AppUtil.AppFileBodyPath))
            {
                try
                {
                    Directory.CreateDirectory(AppUtil.AppFileBodyPath);
                }
                catch (Exception e)
                {
                    // On failure the screen closes and the method returns before the prepare
                    // event, so finished is never raised.
                    PopUpUtil.Error(e.Message);
                    DoClose();
                    return;
                }
            }                       
            
            AppEvent.Event.AppBaseEvent baseEvent = new AppEvent.Event.AppBaseEvent(AppEvent.Event.AppBaseEvent.Prepare);
            baseEvent.ExpectedDbVersion = ProdManager.Instance.DbVersion;
            baseEvent.createSampleData = createSampleData;
            // The prepare event carries the expected database version and the sample-data flag; a
            // failed result aborts the load.
            EventResult prepareResult = new EventController().processEvent(baseEvent);
            if (!prepareResult.Success)
            {
                PopUpUtil.Error(prepareResult.Msg);
                DoClose();
                return;
            }
            
            LoadingProgress = 30d;
            LoadingMsg = SchedulerResource.Msg_Loading_LoadingAppCfg + "...";
            
           
            
            LicenseEvent licenseEvent = new LicenseEvent(LicenseEvent.Load);
            // The cast requires the controller to return a LicenseEventResult for a license-load
            // event.
            LicenseEventResult result = (LicenseEventResult)new EventController().processEvent(licenseEvent);
            
            if (!result.Success)
            {
                PopUpUtil.Error(result.Msg);
                DoClose();
            }
            // ProductName depends on license status and days left, so it is re-notified once the
            // license string is stored.
            LicenseManager.Instance.LicenseStr = result.LicenseStr;
            NotifyOfPropertyChange(() => ProductName);
            // 读取服务器端配置并保存到内存
            ServerCfgService serverCfgService = new ServerCfgService();
            // The server configuration is read once here and kept in the shared context.
            AppContext.Instance.serverCfg = serverCfgService.Get();
			
            LoadingProgress = 50d;
            // These pauses only hold the background task so each stage message stays visible
            // briefly.
            Thread.Sleep(200);
            LoadingMsg = SchedulerResource.Msg_Loading_LoadingResource + "...";            
           
            

            LoadingProgress = 65d;
            LoadingMsg = SchedulerResource.Msg_Loading_Loadfonts + "...";
            Thread.Sleep(200);

            LoadingProgress = 75d;
            LoadingMsg = SchedulerResource.Msg_Loading_RegInfo + "...";
            Thread.Sleep(200);
            LoadingProgress = 100d;
            LoadingMsg = SchedulerResource.Msg_Loading_LoadingThanks;

            // The null check avoids invoking the event when nothing is subscribed.
            if (this.finished != null) this.finished(this, EventArgs.Empty);
        }
              
        public void DoContinue()
        {
            WaitCursor.Show();
            // The window manager applies these settings to the new window, centering it on screen.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
           
            AppViewModel vm = new AppViewModel();
            // When the main view model deactivates, TryClose is also called on this screen.
            vm.Deactivated += new EventHandler<DeactivationEventArgs>(AppViewDeactivated);
            AppContext.Instance.windowManager.ShowWindow(vm, null, settings);
            TryClose();
        }

       
        
        private void AppViewDeactivated(object sender, DeactivationEventArgs e)
        {
            TryClose();
        }
        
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
            // Enter continues only after loading ends, matching when the continue button is
            // visible.
            if (e.Key.Equals(Key.Return) && !_isLoading)
            {
                DoContinue();
            }
        }
        
    }
}
