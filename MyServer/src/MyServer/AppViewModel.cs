/*
 * Drives the server's main window. It starts and stops a NetObjectServer socket server on
 * ServerPort and a Nancy web host on ServerPort + 2, tracks connected clients, runs incoming
 * events through EventController and keeps a bounded log for the view. Each received object goes
 * through server_OnReceived, which makes unverified clients log in and relays entity-change
 * MsgEvents to other connections. Everything else goes to processReceivedData, serialized under
 * processEventLock unless the event reports itself async. Status properties drive the indicator
 * lights and buttons, and write marshals log lines to the UI thread. Backups zip the app data
 * folder into a chosen directory.
 */
using AppEvent.Event;
using AppEventHandler.Base;
using Caliburn.Micro;
using Common.Util;
using Dto;
using Microsoft.Win32;
using MyServer.Serv;
using MyServer.Util;
using MyServer.ViewModels;
using Nancy.Hosting.Self;
using NetSockets;
using Server.Util;
using Service;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Dynamic;
using System.IO;
using System.Linq.Expressions;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace MyServer
{
    public class AppViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// This constructor only hooks OnLoad and does not load serverCfg, so properties that read
        /// AppContext.Instance.serverCfg depend on it already being set.
        /// </summary>
        public AppViewModel()
        {
            Activated += OnLoad;
        }

        /// <summary>
        /// The constructor MEF uses. It stores the window manager in the shared AppContext and
        /// loads the server config. serverCfgService is a field initializer, so it already exists
        /// when this body runs.
        /// </summary>
        [ImportingConstructor]
        public AppViewModel(IWindowManager windowManager)
        {
            MyServer.Com.AppContext.Instance.windowManager = windowManager;

            MyServer.Com.AppContext.Instance.serverCfg = serverCfgService.Get();

            // A missing config falls back to local defaults. The defaults are kept only in memory
            // here; in this class only DoBackupToDir writes the config back through
            // serverCfgService.Update.
            if (MyServer.Com.AppContext.Instance.serverCfg == null)
            {
                MyServer.Com.AppContext.Instance.serverCfg = new ServerCfg()
                {
                    ServerIp = "127.0.0.1",
                    ServerPort = 12800,
                    LogSize = 1000
                };
            }

            // Fixes the current product, which DisplayName uses to build the window title.
            ProdManager.Instance.CurrentProd = Common.MyProduct.ApptFact;
            Activated += OnLoad;
        }

        private string _displayName;
        /// <summary>
        /// The title is rebuilt on every read from the current product, its license status and the
        /// days left.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return ProdManager.Instance.ProductToName(
                        ProdManager.Instance.CurrentProd,
                        LicenseManager.Instance.GetLicenseStatus(ProdManager.Instance.CurrentProd),
                        LicenseManager.Instance.getDaysLeft(ProdManager.Instance.CurrentProd));
            }
            set
            {
                _displayName = value;
            }
        }

        private MyUserDto _selectedClient = null;
        /// <summary>
        /// Bounded log lines shown by ConsoleLog. The queue is created lazily in Log and rebuilt at
        /// the current LogSize by DoStart.
        /// </summary>
        private Common.Util.FixedSizedQueue<string> _logQueue;
        private Common.Util.FixedSizedQueue<BaseEvent> _eventQueue;
        /// <summary>
        /// Capacity DoStart uses when it creates _eventQueue.
        /// </summary>
        public int EventQueueSize = 50;
        /// <summary>
        /// Serializes processing of events that are not async, so only one such event is handled at
        /// a time.
        /// </summary>
        private object processEventLock = new object();
        /// <summary>
        /// Held for the whole of DoBackupToDir, so two backups never use the working copy of the
        /// data at once.
        /// </summary>
        private object dbBkLock = new object();
        /// <summary>
        /// Guards removals from _clients, which can come from several server event handlers.
        /// </summary>
        private object removeClientLock = new object();

        private NetObjectServer server;
        private AppMainService appService = new AppMainService();
        private ServerCfgService serverCfgService = new ServerCfgService();
        private NancyHost WebServer = null;
        private Thread checkerThread;
        /// <summary>
        /// True while a backup runs. DoBackupToDir reads it before taking dbBkLock, so a second
        /// request is turned away at once instead of waiting.
        /// </summary>
        private bool DbBackRunning;

        /// <summary>
        /// One MyUserDto per connected socket, whose Id is the client Guid's string form. It stays
        /// null until DoStart creates it.
        /// </summary>
        private BindableCollection<MyUserDto> _clients;

        /// <summary>
        /// On close, this disconnects all clients, stops the socket server and disposes the web
        /// host. The backup runner is aborted on every deactivation, not only on close.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            if (close)
            {
                if (server != null)
                {
                    server.DisconnectAll();
                    server.Stop();
                }
                if (WebServer != null)
                {
                    try
                    {
                        WebServer.Stop();
                        WebServer.Dispose();
                        WebServer = null;
                    }
                    catch { WebServer = null; };
                }
            }
            if (MyServer.Com.AppContext.Instance.bkRunner != null)
            {
                MyServer.Com.AppContext.Instance.bkRunner.Abort();
            }
            base.OnDeactivate(close);
        }

        /// <summary>
        /// Runs on each activation. It creates and starts a new DataBackupRunner that refers back
        /// to this view model, and its reference replaces the one held in AppContext.
        /// </summary>
        private void OnLoad(object sender, ActivationEventArgs e)
        {
            // Start auto backup thread
            MyServer.Com.AppContext.Instance.bkRunner = new DataBackupRunner();
            MyServer.Com.AppContext.Instance.bkRunner.MainViewModel = this;
            MyServer.Com.AppContext.Instance.bkRunner.Start();
        }

        protected override void OnViewLoaded(object view)
        {
        }

        /// <summary>
        /// Returns new objects holding only Id, Ip, UserName, IsVerified and LastLogin, so the view
        /// never gets the live entries. The list is empty before the server starts.
        /// </summary>
        public IList<MyUserDto> MyClients
        {
            get
            {
                var copies = new List<MyUserDto>();

                if (_clients != null)
                {
                    foreach (var c in _clients)
                    {
                        copies.Add(new MyUserDto()
                        {
                            Id = c.Id,
                            Ip = c.Ip,
                            UserName = c.UserName,
                            IsVerified = c.IsVerified,
                            LastLogin = c.LastLogin
                        });
                    }
                }

                return copies;
            }
        }

        /// <summary>
        /// Disconnects and forgets every client whose stream reports inactive. Unlike
        /// DisconnectClient, it raises no MyClients change notice.
        /// </summary>
        public void CheckClientHeartBeat()
        {
            write("Check client heartbeat");
            foreach (var id in server.Clients)
            {
                if (!server.ClientStreams[id].IsActive)
                {
                    server.DisconnectClient(id);
                    RemoveClient(id);
                }
            }
        }

        /// <summary>
        /// Matches the Guid's default string form against the stored Id. An unknown Guid, or no
        /// client list, counts as unverified.
        /// </summary>
        private bool isClientVerified(Guid id)
        {
            if (_clients != null)
            {
                foreach (var c in _clients)
                {
                    if (c.Id.Equals(id.ToString()))
                    {
                        write("Check verification for [" + c.UserName + "], result is " + c.IsVerified);
                        return c.IsVerified;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Marks the matching client verified and records the user name and the login time. An
        /// unknown Guid changes nothing, but the change notice still fires.
        /// </summary>
        private void VerifyClient(Guid id, string userName)
        {
            if (_clients != null)
            {
                foreach (var c in _clients)
                {
                    if (c.Id.Equals(id.ToString()))
                    {
                        c.IsVerified = true;
                        c.UserName = userName;
                        c.LastLogin = DateTime.Now;
                        write(userName + " login is verified");
                        break;
                    }
                }
            }

            NotifyOfPropertyChange(() => MyClients);
        }

        /// <summary>
        /// Registers a newly connected client as unverified. _clients must already exist; DoStart
        /// creates it before it starts the server.
        /// </summary>
        private void AddClient(Guid id)
        {
            var c = new MyUserDto();
            c.Id = id.ToString();
            // The remote endpoint is cast to IPEndPoint to read the address text.
            c.Ip = ((IPEndPoint)server.ClientStreams[id].EndPoint).Address.ToString();
            c.IsVerified = false;
            _clients.Add(c);
            NotifyOfPropertyChange(() => MyClients);
        }

        /// <summary>
        /// Removes the first entry with this Guid under removeClientLock. It raises no change
        /// notice, so most callers call NotifyOfPropertyChange on MyClients afterwards. The break
        /// right after Remove is needed, because continuing the foreach over the changed collection
        /// would throw.
        /// </summary>
        private void RemoveClient(Guid id)
        {
            lock (removeClientLock)
            {
                if (_clients != null)
                {
                    foreach (var c in _clients)
                    {
                        if (c.Id.Equals(id.ToString()))
                        {
                            _clients.Remove(c);
                            break;
                        }
                    }
                }
            }
        }

        private void DisconnectClient(Guid id)
        {
            server.DisconnectClient(id);
            RemoveClient(id);
            NotifyOfPropertyChange(() => MyClients);
        }

        public MyUserDto SelectedMyClient
        {
            get { return _selectedClient; }
            set
            {
                _selectedClient = value;
                NotifyOfPropertyChange(() => SelectedMyClient);
            }
        }

        /// <summary>
        /// Edits the shared serverCfg in memory only. A new size takes effect when DoStart rebuilds
        /// the log queue.
        /// </summary>
        public int LogSize
        {
            get
            {
                return MyServer.Com.AppContext.Instance.serverCfg.LogSize;
            }
            set
            {
                MyServer.Com.AppContext.Instance.serverCfg.LogSize = value;
                NotifyOfPropertyChange(() => LogSize);
            }
        }

        public string ServerStatusMsg
        {
            get
            {
                if (!AppServerStatus.Equals(ServerStatus.Loading))
                {
                    return " (" + MyServer.Com.AppContext.Instance.serverCfg.ServerIp + ":" +
                                MyServer.Com.AppContext.Instance.serverCfg.ServerPort + ")";
                }
                else
                {
                    return AppResource.SchedulerResource.Msg_Service_Starting;
                }
            }
        }

        public string WebStatusMsg
        {
            get
            {
                if (!WebServerStatus.Equals(ServerStatus.Loading))
                {
                    string protocol = "HTTP";

                    if (WebServer != null)
                    {
                        return "(" + protocol + "://" + MyServer.Com.AppContext.Instance.serverCfg.ServerIp + ":" +
                                    (MyServer.Com.AppContext.Instance.serverCfg.ServerPort + 2).ToString() + ")";
                    }
                    else
                    {
                        return "(" + protocol + "://" + MyServer.Com.AppContext.Instance.serverCfg.ServerIp + ":" +
                                    (MyServer.Com.AppContext.Instance.serverCfg.ServerPort + 2).ToString() + ")";
                    }
                }
                else
                {
                    return AppResource.SchedulerResource.Msg_Service_Starting;
                }
            }
        }

        /// <summary>
        /// The cursor here and the colour below mark the address as a link only while the web host
        /// is online.
        /// </summary>
        public string WebLinkCursor
        {
            get
            {
                if (WebServerStatus.Equals(ServerStatus.Online))
                {
                    return "Hand";
                }
                else
                {
                    return "Arrow";
                }
            }
        }

        public string WebUrlColor
        {
            get
            {
                if (WebServerStatus.Equals(ServerStatus.Online))
                {
                    return "#FF4869F9";
                }
                else
                {
                    return "#FF000000";
                }
            }
        }

        /// <summary>
        /// Passes the web address to AppUtil.OpenUrl, and only while the web host is online. The
        /// scheme is lowercase here, unlike in WebStatusMsg.
        /// </summary>
        public void ViewWeb()
        {
            if (WebServerStatus.Equals(ServerStatus.Online))
            {
                string protocol = "http";
                AppUtil.OpenUrl(protocol + "://" + MyServer.Com.AppContext.Instance.serverCfg.ServerIp + ":" +
                               (MyServer.Com.AppContext.Instance.serverCfg.ServerPort + 2).ToString());
            }
        }

        private ServerStatus _appServerStatus = ServerStatus.Offline;
        /// <summary>
        /// Every property derived from the app server status is announced again here. A new derived
        /// property must be added to this list, or the view will show a stale value.
        /// </summary>
        public ServerStatus AppServerStatus
        {
            get
            {
                return _appServerStatus;
            }
            set
            {
                _appServerStatus = value;
                NotifyOfPropertyChange(() => AppServerStatus);
                NotifyOfPropertyChange(() => ShouldStartBtnEnabled);
                NotifyOfPropertyChange(() => ShouldStopBtnEnabled);
                NotifyOfPropertyChange(() => AppServerOfflineLightVisible);
                NotifyOfPropertyChange(() => AppServerOnlineLightVisible);
                NotifyOfPropertyChange(() => AppServerErrLightVisible);
                NotifyOfPropertyChange(() => ServerStatusMsg);
            }
        }

        private ServerStatus _webServerStatus = ServerStatus.Offline;
        /// <summary>
        /// Same rule as AppServerStatus. The web status also drives the link cursor and colour, so
        /// those are announced too.
        /// </summary>
        public ServerStatus WebServerStatus
        {
            get
            {
                return _webServerStatus;
            }
            set
            {
                _webServerStatus = value;
                NotifyOfPropertyChange(() => WebServerStatus);
                NotifyOfPropertyChange(() => ShouldStartBtnEnabled);
                NotifyOfPropertyChange(() => ShouldStopBtnEnabled);
                NotifyOfPropertyChange(() => WebServerOfflineLightVisible);
                NotifyOfPropertyChange(() => WebServerOnlineLightVisible);
                NotifyOfPropertyChange(() => WebServerErrLightVisible);
                NotifyOfPropertyChange(() => WebStatusMsg);
                NotifyOfPropertyChange(() => WebLinkCursor);
                NotifyOfPropertyChange(() => WebUrlColor);
            }
        }

        /// <summary>
        /// Start is enabled only when neither server is Loading or Online: for example both
        /// Offline, both Error, or one Error and one Offline.
        /// </summary>
        public bool ShouldStartBtnEnabled
        {
            get
            {
                if (WebServerStatus.Equals(ServerStatus.Loading))
                {
                    return false;
                }
                if (AppServerStatus.Equals(ServerStatus.Loading))
                {
                    return false;
                }

                if (WebServerStatus.Equals(ServerStatus.Online) || AppServerStatus.Equals(ServerStatus.Online))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Stop is enabled only when neither server is Loading or Error and the two are not both
        /// Offline, e.g. web Online with app Offline.
        /// </summary>
        public bool ShouldStopBtnEnabled
        {
            get
            {
                if (WebServerStatus.Equals(ServerStatus.Loading))
                {
                    return false;
                }
                if (AppServerStatus.Equals(ServerStatus.Loading))
                {
                    return false;
                }
                if (AppServerStatus.Equals(ServerStatus.Error))
                {
                    return false;
                }
                if (WebServerStatus.Equals(ServerStatus.Error))
                {
                    return false;
                }
                if (WebServerStatus.Equals(ServerStatus.Offline) && AppServerStatus.Equals(ServerStatus.Offline))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Loading also lights the offline indicator, since there is no separate light for it.
        /// </summary>
        public System.Windows.Visibility AppServerOfflineLightVisible
        {
            get
            {
                if (AppServerStatus.Equals(ServerStatus.Offline) ||
                    AppServerStatus.Equals(ServerStatus.Loading))
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Collapsed;
            }
        }

        public Visibility AppServerOnlineLightVisible
        {
            get
            {
                if (AppServerStatus.Equals(ServerStatus.Online))
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Collapsed;
            }
        }

        public Visibility AppServerErrLightVisible
        {
            get
            {
                if (AppServerStatus.Equals(ServerStatus.Error))
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Collapsed;
            }
        }

        public System.Windows.Visibility WebServerOfflineLightVisible
        {
            get
            {
                if (WebServerStatus.Equals(ServerStatus.Offline) ||
                    WebServerStatus.Equals(ServerStatus.Loading))
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Collapsed;
            }
        }

        public Visibility WebServerOnlineLightVisible
        {
            get
            {
                if (WebServerStatus.Equals(ServerStatus.Online))
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Collapsed;
            }
        }

        public Visibility WebServerErrLightVisible
        {
            get
            {
                if (WebServerStatus.Equals(ServerStatus.Error))
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Brings the servers up in order: web host, client list, socket server, then the heartbeat
        /// checker. Both statuses go to Loading first, which disables both buttons. Any failure
        /// sets both statuses to Error, stops whatever already started, logs the cause and shows a
        /// popup.
        /// </summary>
        public void DoStart()
        {
            WaitCursor.Show();

            try
            {
                AppServerStatus = ServerStatus.Loading;
                WebServerStatus = ServerStatus.Loading;

                // Rebuilds the queue at the current LogSize and adds the old lines back in their
                // original order. If LogSize shrank, the new queue's own limit decides which lines
                // stay.
                if (_logQueue != null)
                {
                    List<string> lastLogs = new List<string>();
                    foreach (var log in _logQueue)
                    {
                        lastLogs.Add(log);
                    }

                    _logQueue = new Common.Util.FixedSizedQueue<string>(MyServer.Com.AppContext.Instance.serverCfg.LogSize);
                    foreach (var log in lastLogs)
                    {
                        _logQueue.Enqueue(log);
                    }
                }

                write(AppResource.SchedulerResource.Msg_Log_Update_Server_Setting + " ... ");
                // Nancy creates the URL reservation itself and the host accepts client
                // certificates.
                var configuration = new HostConfiguration
                {
                    UrlReservations = new UrlReservations() { CreateAutomatically = true },
                    EnableClientCertificates = true
                };

                // The web host listens on ServerIp at ServerPort + 2 over plain HTTP, e.g. 12802
                // for the default 12800.
                Uri[] urls = { new Uri("http://" + MyServer.Com.AppContext.Instance.serverCfg.ServerIp
                                    + ":" + (MyServer.Com.AppContext.Instance.serverCfg.ServerPort + 2).ToString()) };
                WebServer = new NancyHost(configuration, urls);

                WebServer.Start();
                write(AppResource.SchedulerResource.Msg_Web_Server_Started + ": " + MyServer.Com.AppContext.Instance.serverCfg.ServerIp +
                                    ":" + (MyServer.Com.AppContext.Instance.serverCfg.ServerPort + 2).ToString());

                // The web host is marked Online before the socket server starts, so a later
                // failure must still stop it in the catch blocks.
                WebServerStatus = ServerStatus.Online;

                _eventQueue = new Common.Util.FixedSizedQueue<BaseEvent>(EventQueueSize);

                // Each start gets a fresh client list; clients from an earlier run are not carried
                // over.
                _clients = new BindableCollection<MyUserDto>();

                // Set on the NetObjectStream type before the server is created, so the streams it
                // opens can use this binder.
                NetObjectStream.Binder = new AppEvent.PayloadBinder(typeof(NetObject).Assembly);
                server = new NetObjectServer();

                // A receive buffer of 64 * 1024 = 65,536 bytes.
                server.ReciverBufferSize = 64 * 1024;
                server.EchoMode = NetEchoMode.None;
                // Handlers are attached before Start, so accept and connect events raised right
                // after start are not missed.
                server.OnClientAccepted += new NetClientAcceptedEventHandler(server_OnClientAccepted);
                server.OnClientConnected += new NetClientConnectedEventHandler(server_OnClientConnected);
                server.OnClientDisconnected += new NetClientDisconnectedEventHandler(server_OnClientDisconnected);
                server.OnClientRejected += new NetClientRejectedEventHandler(server_OnClientRejected);
                server.OnReceived += new NetClientReceivedEventHandler<NetObject>(server_OnReceived);
                server.OnStarted += new NetStartedEventHandler(server_OnStarted);
                server.OnStopped += new NetStoppedEventHandler(server_OnStopped);
                // IPAddress.Parse throws FormatException on a malformed ServerIp, which the
                // general catch below handles.
                server.Start(
                    IPAddress.Parse(MyServer.Com.AppContext.Instance.serverCfg.ServerIp),
                    MyServer.Com.AppContext.Instance.serverCfg.ServerPort,
                    MyServer.Com.AppContext.Instance.MaxClients);

                // A background thread cannot keep the process alive once the window closes.
                checkerThread = new Thread(new ClientHearBeatChecker() { MainViewModel = this }.check) { IsBackground = true };
                checkerThread.Start();

                AppServerStatus = ServerStatus.Online;
            }
            catch (SocketException exp)
            {
                // A socket error logs its error code, then tears down whatever had started.
                write("Error: (" + exp.ErrorCode + ")" + exp.Message);
                AppServerStatus = ServerStatus.Error;
                WebServerStatus = ServerStatus.Error;
                try
                {
                    if (server != null && server.IsOnline)
                    {
                        server.Stop();
                        write(AppResource.SchedulerResource.Msg_App_Server_Stopped);
                    }
                    if (WebServer != null)
                    {
                        try
                        {
                            WebServer.Stop();
                            WebServer.Dispose();
                            WebServer = null;
                        }
                        catch { WebServer = null; };
                        // The stopped message is logged even when stopping the host threw, because
                        // the inner catch only clears the reference.
                        write(AppResource.SchedulerResource.Msg_Web_Server_Stopped);
                    }
                }
                catch (Exception ep)
                {
                    write(ep.Message);
                }

                PopUpUtil.Error(AppResource.SchedulerResource.ErrMsg_Start_Server_Fail);
            }
            catch (Exception exp)
            {
                // Any other failure, for example from the Nancy host or a bad address, takes the
                // same teardown path.
                write("Error: " + exp.Message);
                AppServerStatus = ServerStatus.Error;
                WebServerStatus = ServerStatus.Error;
                try
                {
                    if (server != null && server.IsOnline)
                    {
                        server.Stop();
                        write(AppResource.SchedulerResource.Msg_App_Server_Stopped);
                    }
                    if (WebServer != null)
                    {
                        WebServer.Stop();
                        WebServer.Dispose();
                        WebServer = null;
                        write(AppResource.SchedulerResource.Msg_Web_Server_Stopped);
                    }
                }
                catch (Exception ep)
                {
                    write(ep.Message);
                }
                PopUpUtil.Error(AppResource.SchedulerResource.ErrMsg_Start_Server_Fail);
            }
        }

        public void DoStop()
        {
            // Order: socket server, client list, web host, statuses, then the heartbeat thread.
            server.Stop();

            if (_clients != null)
            {
                _clients.Clear();
            }

            if (WebServer != null)
            {
                WebServer.Stop();
                WebServer.Dispose();
                WebServer = null;
                write(AppResource.SchedulerResource.Msg_Web_Server_Stopped);
            }

            AppServerStatus = ServerStatus.Offline;
            WebServerStatus = ServerStatus.Offline;

            if (checkerThread != null)
            {
                // Abort ends the checker wherever it is. The field keeps the old reference until
                // the next DoStart replaces it.
                checkerThread.Abort();
                write("Client heartbeat checker stoped");
            }

            NotifyOfPropertyChange(() => MyClients);
        }

        // This handles all the key events from the ShellView.
        public void PreviewKeyUp(System.Windows.Input.KeyEventArgs e)
        {
        }

        public string LastBackupMsg
        {
            get
            {
                // With a recorded time, this shows it in the full date/time pattern ({0:F});
                // otherwise it shows a prompt message.
                if (MyServer.Com.AppContext.Instance.serverCfg.LastBackupAt.HasValue)
                {
                    return AppResource.SchedulerResource.C_LastBackup +
                        string.Format("{0:F}", MyServer.Com.AppContext.Instance.serverCfg.LastBackupAt);
                }
                else
                    return AppResource.SchedulerResource.Msg_App_DataBacup;
            }
        }

        /// <summary>
        /// Copies the app data folder to a working copy, zips it in the temp folder and copies the
        /// zip into bkPath. It then records LastBackupAt and saves the config. silent suppresses
        /// popups but never log lines. The working copy is deleted in finally on every path.
        /// </summary>
        public void DoBackupToDir(string bkPath, bool silent = false)
        {
            // This flag is read before the lock, so an overlapping request gets a message and
            // returns instead of queueing behind dbBkLock.
            if (DbBackRunning)
            {
                write("另一个数据备份进程正在运行中，请稍后重试");
                if (!silent)
                {
                    PopUpUtil.Error("另一个数据备份进程正在运行，请稍后重试");
                }
                return;
            }

            lock (dbBkLock)
            {
                DbBackRunning = true;
                try
                {
                    // Check directory first

                    if (!FileUtil.CheckDirectoryWritable(bkPath))
                    {
                        write(String.Format(AppResource.SchedulerResource.Err_Msg_AutoBkPathErr, bkPath));
                        if (!silent)
                        {
                            PopUpUtil.Error(string.Format(AppResource.SchedulerResource.Err_Msg_AutoBkPathErr, bkPath));
                        }
                        return;
                    }

                    // The name is a 14-digit yyyyMMddHHmmss timestamp, an underscore, the product
                    // version and the ".bk_" suffix.
                    string fileNameBase = String.Format("{0:yyyyMMddHHmmss}", DateTime.Now) + "_" + ProdManager.Instance.ProductVer + ".bk_";
                    // Copy database file to bk dir
                    if (FileUtil.DirExists(AppUtil.AppBkDataPath))
                    {
                        // A leftover working copy from an earlier run is removed first, so the zip
                        // holds only the current data.
                        Directory.Delete(AppUtil.AppBkDataPath, true);
                    }
                    AppUtil.Copy(AppUtil.AppDataPath, AppUtil.AppBkDataPath);

                    // Do bk
                    string destFileZip = System.IO.Path.Combine(System.IO.Path.GetTempPath() + @"\" + fileNameBase);
                    // The temp zip and the backup file share the same name; only the folder
                    // differs.
                    string destFileBk = System.IO.Path.Combine(bkPath + @"\" + fileNameBase);

                    using (var zip = new Ionic.Zip.ZipFile())
                    {
                        zip.AlternateEncoding = System.Text.Encoding.UTF8;
                        zip.AddDirectory(AppUtil.AppBkDataPath);
                        zip.Comment = AppResource.SchedulerResource.Msg_App_ZipCreatedAt + @" " + System.DateTime.Now.ToString("G");
                        zip.TempFileFolder = System.IO.Path.GetTempPath();
                        // -1 turns off DotNetZip's parallel deflate, so compression runs on this
                        // thread only.
                        zip.ParallelDeflateThreshold = -1;

                        try
                        {
                            // A failed save is reported but not rethrown, and the steps below
                            // still run.
                            zip.Save(destFileZip);
                        }
                        catch (Exception ep)
                        {
                            write(AppResource.SchedulerResource.ErrMsg_App_DestDir + ":" + ep.ToString());
                            if (!silent)
                            {
                                PopUpUtil.Error(AppResource.SchedulerResource.ErrMsg_App_DestDir + ":" + ep.ToString());
                            }
                        }
                    }

                    try
                    {
                        // Overwrites any file of the same name in bkPath. The temp zip is deleted
                        // in finally whether or not the copy worked.
                        System.IO.File.Copy(destFileZip, destFileBk, true);
                    }
                    catch (Exception)
                    {
                        write(AppResource.SchedulerResource.ErrMsg_App_DestDir + ":" + bkPath);
                        if (!silent)
                        {
                            PopUpUtil.Error(AppResource.SchedulerResource.ErrMsg_App_DestDir + ":" + bkPath);
                        }
                        // Returning here skips the LastBackupAt update, so a failed copy is not
                        // recorded as a backup.
                        return;
                    }
                    finally
                    {
                        System.IO.File.Delete(destFileZip);
                    }

                    write(AppResource.SchedulerResource.Msg_App_DataBackupSavedTo + " " + destFileBk);

                    if (!silent)
                    {
                        PopUpUtil.Info(AppResource.SchedulerResource.Msg_App_DataBackupSavedTo + " " + destFileBk);
                    }

                    // Only a completed copy gets this far. The time is stored and the whole config
                    // is written back.
                    MyServer.Com.AppContext.Instance.serverCfg.LastBackupAt = DateTime.Now;
                    serverCfgService.Update(MyServer.Com.AppContext.Instance.serverCfg);

                    NotifyOfPropertyChange(() => LastBackupMsg);
                }
                catch (Exception ep)
                {
                    // Any other failure is logged and, unless silent, shown. The finally below
                    // still removes the working copy and clears DbBackRunning.
                    write("备份失败：" + ep.Message);
                    if (!silent)
                    {
                        PopUpUtil.Error("备份失败：" + ep.Message);
                    }
                }
                finally
                {
                    if (FileUtil.DirExists(AppUtil.AppBkDataPath))
                    {
                        Directory.Delete(AppUtil.AppBkDataPath, true);
                    }
                    DbBackRunning = false;
                }
            }
        }

        /// <summary>
        /// Uses the configured BkPath when it is set; otherwise it asks for a folder. A cancelled
        /// dialog ends here, and an unwritable folder is reported before any backup work starts.
        /// </summary>
        public void DoBackup()
        {
            string BkBasePath = null;

            if (!string.IsNullOrEmpty(MyServer.Com.AppContext.Instance.serverCfg.BkPath))
            {
                // Take from backup setting
                BkBasePath = MyServer.Com.AppContext.Instance.serverCfg.BkPath;
            }

            // Cannot find setting, ask user to select dir
            if (string.IsNullOrEmpty(BkBasePath))
            {
                var folderBrowser = new FolderBrowserDialog();
                folderBrowser.Description = AppResource.SchedulerResource.Msg_App_SaveBackupTo;

                DialogResult result = folderBrowser.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.Cancel)
                    return;

                BkBasePath = folderBrowser.SelectedPath;
            }

            if (!FileUtil.CheckDirectoryWritable(BkBasePath))
            {
                PopUpUtil.Error(AppResource.SchedulerResource.ErrMsg_Dir_NotAccessable + ": " + BkBasePath);
                return;
            }

            WaitCursor.Show();
            // Runs the backup on the calling thread, with popups on.
            DoBackupToDir(BkBasePath, false);
        }

        // When server is stopped
        void server_OnStopped(object sender, NetStoppedEventArgs e)
        {
            write(AppResource.SchedulerResource.Msg_App_Server_Stopped);
        }

        // When server is started
        void server_OnStarted(object sender, NetStartedEventArgs e)
        {
            write(AppResource.SchedulerResource.Msg_App_Server_Started + ": " + MyServer.Com.AppContext.Instance.serverCfg.ServerIp +
                ":" + MyServer.Com.AppContext.Instance.serverCfg.ServerPort);
        }

        /// <summary>
        /// A rejected client is disconnected and removed from the list at once.
        /// </summary>
        void server_OnClientRejected(object sender, NetClientRejectedEventArgs e)
        {
            write(AppResource.SchedulerResource.Msg_Log_Reject_Client + " [" + e.Guid + "]");
            server.DisconnectClient(e.Guid);
            RemoveClient(e.Guid);
            NotifyOfPropertyChange(() => MyClients);
        }

        /// <summary>
        /// The socket is already gone here, so only the list entry is removed.
        /// </summary>
        void server_OnClientDisconnected(object sender, NetClientDisconnectedEventArgs e)
        {
            write(AppResource.SchedulerResource.Msg_Log_Client_Disconn + "[" + e.Guid.ToString() + "]");
            RemoveClient(e.Guid);
            NotifyOfPropertyChange(() => MyClients);
        }

        /// <summary>
        /// Each new connection starts unverified and must log in before its other events are
        /// processed.
        /// </summary>
        void server_OnClientConnected(object sender, NetClientConnectedEventArgs e)
        {
            // new client
            write("OnConnect " + e.Guid.ToString());
            AddClient(e.Guid);
            NotifyOfPropertyChange(() => MyClients);
        }

        void server_OnClientAccepted(object sender, NetClientAcceptedEventArgs e)
        {
            write(AppResource.SchedulerResource.Msg_Log_Accept_Client + "[" + e.Guid + "]");
        }

        /// <summary>
        /// Handles every object a client sends: it applies server limits, makes unverified clients
        /// log in, relays entity-change messages, and passes the rest on for processing.
        /// </summary>
        void server_OnReceived(object sender, NetClientReceivedEventArgs<NetObject> e)
        {
            write(AppResource.SchedulerResource.Msg_Log_Receive_Event + " " + ((IGenericEvent)e.Data.Object).getName() + "[" + e.Guid.ToString() + "]");

            // MaxCustomers and MaxResources on incoming events are replaced with AppContext's
            // values, so any values sent by a client are not used.
            if (e.Data.Object is CustEvent)
            {
                (e.Data.Object as CustEvent).MaxCustomers = MyServer.Com.AppContext.Instance.MaxCustomers;
            }
            if (e.Data.Object is ColumnEvent)
            {
                (e.Data.Object as ColumnEvent).MaxResources = MyServer.Com.AppContext.Instance.MaxResources;
            }

            // Handle login
            EventResult result = null;

            // AccessEvents pass this gate even from unverified clients, because they are how a
            // client logs in.
            if (!isClientVerified(e.Guid) && !(e.Data.Object is AccessEvent))
            {
                // An event that carries a UserName triggers a silent login with its UserName, Pass
                // and ProdVer. That login runs directly, not under processEventLock.
                if ((e.Data.Object as BaseEvent).UserName != null)
                {
                    // Silent Login
                    AccessEvent silentLogin = new AccessEvent(AccessEvent.Login);
                    silentLogin.UserName = (e.Data.Object as BaseEvent).UserName;
                    silentLogin.Pass = (e.Data.Object as BaseEvent).Pass;
                    silentLogin.ProdVer = (e.Data.Object as BaseEvent).ProdVer;
                    result = new EventController().processEvent(silentLogin);

                    // The login counts only when the result succeeded and its Data equals true.
                    // Otherwise the login result is sent back, the client is disconnected and
                    // forgotten, and the original event is dropped.
                    if (result.Success && result.Data.Equals(true))
                    {
                        VerifyClient(e.Guid, (e.Data.Object as BaseEvent).UserName);
                        write(AppResource.SchedulerResource.Msg_Log_Login_Success + "["
                            + (e.Data.Object as BaseEvent).UserName + "]["
                            + e.Guid + "]");
                    }
                    else
                    {
                        // echo no access
                        NetObject deniedObject = new NetObject();
                        deniedObject.Name = "Result";
                        deniedObject.Object = result;
                        server.ClientStreams[e.Guid].Send(deniedObject);
                        write(AppResource.SchedulerResource.Msg_Log_Event_Result + " " + deniedObject.Name);
                        // Disconnect
                        server.DisconnectClient(e.Guid);
                        RemoveClient(e.Guid);
                        write(AppResource.SchedulerResource.Msg_Log_Login_Faliure + "["
                            + (e.Data.Object as BaseEvent).UserName + "]["
                            + e.Guid + "]");
                        return;
                    }
                }
                else
                {
                    // With no credentials, the client gets the event's own fault result with
                    // "Please login." and the connection stays open.
                    result = (e.Data.Object as BaseEvent).FaultResult();
                    result.Msg = "Please login.";
                    NetObject deniedObject = new NetObject();
                    deniedObject.Name = "Result";
                    deniedObject.Object = result;
                    server.ClientStreams[e.Guid].Send(deniedObject);
                    write(AppResource.SchedulerResource.Msg_Log_Event_Result + " " + deniedObject.Name);
                    return;
                }
            }
            

            // Process MsgEvents Locally (non-blocking)
            if (e.Data.Object is AppEvent.Event.MsgEvent)
            {
                AppEvent.Event.MsgEvent msgEvent = e.Data.Object as AppEvent.Event.MsgEvent;

                write("Process MsgEvent:" + msgEvent.getName() + " " + msgEvent.DestStr);

                // Only ApptEntityChange and EvntEntityChange messages sent to ALL_CONNECTION or
                // OTHER_CONNECTION are relayed, and they never reach EventController. Any other
                // MsgEvent falls through to normal processing.
                if (msgEvent.getName().Equals(AppEvent.Event.MsgEvent.ApptEntityChange)
                    || msgEvent.getName().Equals(AppEvent.Event.MsgEvent.EvntEntityChange))
                {
                    if (msgEvent.Dest.Equals(AppEvent.Event.MsgDest.ALL_CONNECTION)
                        || msgEvent.Dest.Equals(AppEvent.Event.MsgDest.OTHER_CONNECTION))
                    {

                        // Echo result to Other clients
                        foreach (var clientId in server.ClientStreams.Keys)
                        {
                            // OTHER_CONNECTION skips the sender and ALL_CONNECTION includes it.
                            // With clients A, B and C and A sending, OTHER reaches B and C, while
                            // ALL reaches all three.
                            if (!clientId.Equals(e.Guid) || msgEvent.Dest.Equals(AppEvent.Event.MsgDest.ALL_CONNECTION))
                            {
                                // Relayed messages are wrapped with Name "Msg", which sets them
                                // apart from "Result" replies.
                                server.ClientStreams[clientId].Send(
                                            new NetObject()
                                            {
                                                Name = "Msg",
                                                Object = msgEvent
                                            });
                            }
                        }
                        write("Process MsgEvent finish:" + msgEvent.getName() + " " + msgEvent.DestStr);
                        return;
                    }
                }
            }

            // Events that report isAsync run at once on the receiving thread; all others run one
            // at a time under processEventLock.
            if ((e.Data.Object as IGenericEvent).isAsync())
            {
                processReceivedData(e);
            }
            else
            {
                // Fire the single thread zone
                lock (processEventLock)
                {
                    processReceivedData(e);
                }
            }
        }

        /// <summary>
        /// Runs one event through a new EventController, handles the outcome of an explicit login,
        /// then sends the result to the sender wrapped as "Result". Send failures are only logged.
        /// </summary>
        public void processReceivedData(NetClientReceivedEventArgs<NetObject> e)
        {
            var currentTime = DateTime.Now;

            EventResult result = new EventController().processEvent((e.Data.Object as IGenericEvent));

            // An explicit login is accepted only when the result succeeded and Data is true. The
            // client is then marked verified, and the connection Guid's string form becomes the
            // Token in the returned result. Any other outcome sends the result back, then
            // disconnects and forgets the client.
            if ((e.Data.Object is AccessEvent && (e.Data.Object as AccessEvent).getName().Equals(AccessEvent.Login)))
            {
                bool loginSuccess = false;
                if (result.Success)
                {
                    bool success = (bool)result.Data;
                    if (success.Equals(true))
                    {
                        // Add to verified user
                        VerifyClient(e.Guid, (e.Data.Object as AccessEvent).UserName);
                        (result as AppEvent.Result.AccessEventResult).Token = e.Guid.ToString();

                        write(AppResource.SchedulerResource.Msg_Log_Login_Success + "["
                            + (e.Data.Object as AccessEvent).UserName + "]["
                            + e.Guid + "]");
                        loginSuccess = true;
                    }
                }

                if (!loginSuccess)
                {
                    // echo no access
                    NetObject deniedObject = new NetObject();
                    deniedObject.Name = "Result";
                    deniedObject.Object = result;
                    server.ClientStreams[e.Guid].Send(deniedObject);
                    write(AppResource.SchedulerResource.Msg_Log_Event_Result + " " + deniedObject.Name);
                    // Disconnect
                    server.DisconnectClient(e.Guid);
                    RemoveClient(e.Guid);

                    write(AppResource.SchedulerResource.Msg_Log_Login_Faliure + "["
                        + (e.Data.Object as AccessEvent).UserName + "]["
                        + e.Guid + "]");
                    return;
                }
            }

            var resultObject = new NetObject()
            {
                Name = "Result",
                Object = result
            };

            // Echo
            try
            {
                // A client that went inactive while its event ran gets no reply. Each sent reply
                // logs the milliseconds elapsed since processing began.
                if (server.ClientStreams[e.Guid].IsActive)
                {
                    server.ClientStreams[e.Guid].Send(resultObject);
                    write(AppResource.SchedulerResource.Msg_Log_Event_Result + " " + resultObject.Name +
                        " [" + (DateTime.Now - currentTime).TotalMilliseconds + "]");
                }
                else
                {
                    write("Client is not active, drop the result "
                        + resultObject.Name + " for " + e.Guid);
                }
            }
            catch (Exception ep)
            {
                write("Failed to send data to client : " + e.Guid);
                write("Exception : " + ep.Message);
            }
        }

        /// <summary>
        /// Logging is fire-and-forget: a task marshals each line to the UI thread, so callers on
        /// socket or worker threads never touch the queue and never wait. The timestamp is taken
        /// when the line reaches the UI thread, and lines from different threads can arrive out of
        /// order.
        /// </summary>
        public void write(string msg)
        {
            Task.Factory.StartNew(() =>
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => {

                    Log("[" + DateTime.Now + "] " + msg);
                }));
            });
        }

        /// <summary>
        /// When reached through write, this runs on the UI thread. On first use it creates the
        /// queue at the configured LogSize.
        /// </summary>
        public void Log(string log)
        {
            if (_logQueue == null)
            {
                _logQueue = new Common.Util.FixedSizedQueue<string>(MyServer.Com.AppContext.Instance.serverCfg.LogSize);
            }
            _logQueue.Enqueue(log);

            NotifyOfPropertyChange(() => ConsoleLog);
        }

        /// <summary>
        /// Rebuilt on each read, newest first, by reversing the queue's enumeration order. Each
        /// line ends in CRLF, so entries enumerated as a, b, c give "c\r\nb\r\na\r\n".
        /// </summary>
        public string ConsoleLog
        {
            get
            {
                string output = "";

                List<string> logs = new List<string>();
                if (_logQueue != null)
                {
                    var items = _logQueue.GetEnumerator();
                    while (items.MoveNext())
                    {
                        logs.Add(items.Current);
                    }
                    for (var i = logs.Count - 1; i >= 0; i--)
                    {
                        output = output + logs[i] + "\r\n";
                    }
                }
                return output;
            }
        }

        /// <summary>
        /// Opens the settings dialog with a basic-info tab and an "other" tab whose Cfg is read
        /// again from serverCfgService. Once the modal dialog closes, the address-based properties
        /// are announced again in case the settings changed.
        /// </summary>
        public void DoSetting()
        {
            dynamic settings = new ExpandoObject();
            // Caliburn's window manager applies WindowStartupLocation from this settings object to
            // the dialog window.
            settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            AppCfgViewModel appCfg = new AppCfgViewModel();
            var settingTabs = new BindableCollection<PropertyChangedBase>();

            BasicInfoTabViewModel basicInfoTab = new BasicInfoTabViewModel();
            basicInfoTab.LoadData();
            settingTabs.Add(basicInfoTab);

            OtherTabViewModel otherTab = new OtherTabViewModel();
            otherTab.LoadData();
            otherTab.Cfg = serverCfgService.Get();
            settingTabs.Add(otherTab);

            appCfg.CfgTabModels = settingTabs;

            appCfg.SelectAppCfg();
            MyServer.Com.AppContext.Instance.windowManager.ShowDialog(appCfg, null, settings);

            NotifyOfPropertyChange(() => ServerStatusMsg);
            NotifyOfPropertyChange(() => WebStatusMsg);
            NotifyOfPropertyChange(() => WebLinkCursor);
            NotifyOfPropertyChange(() => WebUrlColor);
        }
        

        /// <summary>
        /// Lists every installed product with its license status and days left, formatted by
        /// ProdManager, in a centred dialog.
        /// </summary>
        public void ShowAbout()
        {
            dynamic settings = new ExpandoObject();
            settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            AboutViewModel vm = new AboutViewModel();
            BindableCollection<string> prods = new BindableCollection<string>();

            foreach (var prod in LicenseManager.Instance.getInstalledProds())
            {
                prods.Add(ProdManager.Instance.ProductToName(
                                prod,
                                LicenseManager.Instance.GetLicenseStatus(prod),
                                LicenseManager.Instance.getDaysLeft(prod)));
            }
            vm.Products = prods;

            MyServer.Com.AppContext.Instance.windowManager.ShowDialog(vm, null, settings);
        }
    }
}
