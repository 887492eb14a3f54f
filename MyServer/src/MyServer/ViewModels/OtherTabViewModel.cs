/*
 * Backs a settings tab for automatic backups and license details. LoadData builds the interval,
 * hour and minute choices, and assigning Cfg afterwards maps its stored values onto those choices.
 * Each selection and toggle writes straight back into the Cfg object, so the view edits it in
 * place. DoSave then persists that object, publishes it in AppContext and restarts the backup
 * runner. The backup-path message is recomputed whenever the path or the enabled flag changes.
 * UseFixedAutoBk and UseIntervalAutoBk have no setters, so every input that feeds them raises
 * their change notifications by hand.
 */
using Caliburn.Micro;
using Dto;
using MyServer.Com;
using AppContext = MyServer.Com.AppContext;
using MyServer.Serv;
using MyServer.Util;
using MyServer.Views;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows;

namespace MyServer.ViewModels
{
	[System.ComponentModel.Composition.Export(typeof(OtherTabViewModel))]
	public class OtherTabViewModel : Screen
	{
		private ServerCfg _cfg;
		private ServerCfgService serverCfgService = new ServerCfgService();
		private List<ComboBoxListItem> _bkintervals;
		private ComboBoxListItem _selectedBkInterval;
		private string _bkPathErrMsg;
		private List<ComboBoxListItem> _hourOptions;
		private ComboBoxListItem _selectedHourOption;
		private List<ComboBoxListItem> _minOptions;
		private ComboBoxListItem _selectedMinOption;

		public ServerCfg Cfg
		{
			get { return _cfg; }
			set
			{
				_cfg = value;
				this.NotifyOfPropertyChange(() => this.Cfg);
				// LoadData must run before Cfg is assigned, because this indexes the option lists.
				// A stored value with no matching Id falls back to the first item. Selecting that
				// item writes it back into Cfg, so a stored interval of "30" becomes "60".
				var defItem = BkIntervals[0];
				foreach (ComboBoxListItem it in BkIntervals)
				{
					if (it.Id.Equals(_cfg.AutoBkInterval)) { defItem = it; break; }
				}
				SelectedBkInterval = defItem;
			
				var defHour = HourOptions[0];
				foreach (ComboBoxListItem it in HourOptions)
				{
					if (it.Id.Equals(Cfg.AutoBkHour)) { defHour = it; break; }
				}
				SelectedHourOption = defHour;
			

				// Minutes come in 10-minute steps, so a stored minute such as "15" is replaced by
				// "00" through the same fallback.
				var defMin = MinOptions[0];
				foreach (ComboBoxListItem it in MinOptions)
				{
					if (it.Id.Equals(Cfg.AutoBkMinue)) { defMin = it; break; }
				}
				SelectedMinOption = defMin;

				// The radio, path and derived flags read Cfg directly, so they must be refreshed
				// for the new object.
				this.NotifyOfPropertyChange(() => this.AutoBkEnabled);
				this.NotifyOfPropertyChange(() => this.BkPath);
				this.NotifyOfPropertyChange(() => this.SelectedBkInterval);
				this.NotifyOfPropertyChange(() => this.UseFixedAutoBk);
				this.NotifyOfPropertyChange(() => this.UseIntervalAutoBk);
				this.NotifyOfPropertyChange(() => this.AutoBkFixed);
				this.NotifyOfPropertyChange(() => this.AutoBkByInterval);
			}
		}

		public void ChangeLicense()
		{
			var vm = new LicenseViewModel();
			vm.LoadData();
			dynamic settings = new ExpandoObject();
			settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			// The call blocks until the license dialog closes. Only after that is ProductName
			// re-raised, so the view re-queries the license state.
			AppContext.Instance.windowManager.ShowDialog(vm, null, settings);
			this.NotifyOfPropertyChange(() => ProductName);
		}

		public string ProductName
		{
			get
			{
				// Each installed product becomes one line combining its name, license status and
				// days left. If no products are installed, the result is an empty string.
				var lst = new List<string>();
				var prods = Server.Util.LicenseManager.Instance.getInstalledProds();
				foreach (var it in prods)
				{
					lst.Add(Common.Util.ProdManager.Instance.ProductToName(it, Server.Util.LicenseManager.Instance.GetLicenseStatus(it), Server.Util.LicenseManager.Instance.getDaysLeft(it)));
				}
				return String.Join("\r\n", lst);
			}
		}

		public void DoSave()
		{
			WaitCursor.Show();
			// The service persists the object first. Then the same reference is shared through
			// AppContext, and the backup runner is started so it picks up the new schedule.
			serverCfgService.Update(Cfg);
			AppContext.Instance.serverCfg = Cfg;
			PopUpUtil.Info(AppResource.SchedulerResource.Msg_C_Saved);
			AppContext.Instance.bkRunner.Start();
		}

		public void LoadData()
		{
			// Interval Ids are minutes: "240" is shown as every 4 hours because 4 × 60 = 240.
			List<ComboBoxListItem> intervals = new List<ComboBoxListItem>();
			intervals.Add(new ComboBoxListItem()
			{
				Id = "60",
				Display = String.Format(AppResource.SchedulerResource.Msg_EveryXHour, "1")
			});
			intervals.Add(new ComboBoxListItem()
			{
				Id = "240",
				Display = String.Format(AppResource.SchedulerResource.Msg_EveryXHour, "4")
			});
			intervals.Add(new ComboBoxListItem()
			{
				Id = "720",
				Display = String.Format(AppResource.SchedulerResource.Msg_EveryXHour, "12")
			});
			intervals.Add(new ComboBoxListItem()
			{
				Id = "1440",
				Display = String.Format(AppResource.SchedulerResource.Msg_EveryXHour, "24")
			});
			intervals.Add(new ComboBoxListItem()
			{
				Id = "2880",
				Display = String.Format(AppResource.SchedulerResource.Msg_EveryXHour, "48")
			});
			BkIntervals = intervals;
			// Cfg is normally still null here, so this selection does not write into any config.
			SelectedBkInterval = intervals[0];

			var hours = new List<ComboBoxListItem>();
			hours.Add(new ComboBoxListItem() { Id = "00", Display = "00" });
			hours.Add(new ComboBoxListItem() { Id = "01", Display = "01" });
			hours.Add(new ComboBoxListItem() { Id = "02", Display = "02" });
			hours.Add(new ComboBoxListItem() { Id = "03", Display = "03" });
			hours.Add(new ComboBoxListItem() { Id = "04", Display = "04" });
			hours.Add(new ComboBoxListItem() { Id = "05", Display = "05" });
			hours.Add(new ComboBoxListItem() { Id = "06", Display = "06" });
			hours.Add(new ComboBoxListItem() { Id = "07", Display = "07" });
			hours.Add(new ComboBoxListItem() { Id = "08", Display = "08" });
			hours.Add(new ComboBoxListItem() { Id = "09", Display = "09" });
			hours.Add(new ComboBoxListItem() { Id = "10", Display = "10" });
			hours.Add(new ComboBoxListItem() { Id = "11", Display = "11" });
			hours.Add(new ComboBoxListItem() { Id = "12", Display = "12" });
			hours.Add(new ComboBoxListItem() { Id = "13", Display = "13" });
			hours.Add(new ComboBoxListItem() { Id = "14", Display = "14" });
			hours.Add(new ComboBoxListItem() { Id = "15", Display = "15" });
			hours.Add(new ComboBoxListItem() { Id = "16", Display = "16" });
			hours.Add(new ComboBoxListItem() { Id = "17", Display = "17" });
			hours.Add(new ComboBoxListItem() { Id = "18", Display = "18" });
			hours.Add(new ComboBoxListItem() { Id = "19", Display = "19" });
			hours.Add(new ComboBoxListItem() { Id = "20", Display = "20" });
			hours.Add(new ComboBoxListItem() { Id = "21", Display = "21" });
			hours.Add(new ComboBoxListItem() { Id = "22", Display = "22" });
			hours.Add(new ComboBoxListItem() { Id = "23", Display = "23" });
			HourOptions = hours;

			var minutes = new List<ComboBoxListItem>();
			minutes.Add(new ComboBoxListItem() { Id = "00", Display = "00" });
			minutes.Add(new ComboBoxListItem() { Id = "10", Display = "10" });
			minutes.Add(new ComboBoxListItem() { Id = "20", Display = "20" });
			minutes.Add(new ComboBoxListItem() { Id = "30", Display = "30" });
			minutes.Add(new ComboBoxListItem() { Id = "40", Display = "40" });
			minutes.Add(new ComboBoxListItem() { Id = "50", Display = "50" });
			MinOptions = minutes;
		}

		public List<ComboBoxListItem> BkIntervals
		{
			get { return _bkintervals; }
			set {
				_bkintervals = value;
				this.NotifyOfPropertyChange(() => this.BkIntervals);
			}
		}

		public ComboBoxListItem SelectedBkInterval
		{
			get { return _selectedBkInterval; }
			set
			{
				_selectedBkInterval = value;
				this.NotifyOfPropertyChange(() => this.SelectedBkInterval);
				// A null selection, or no config yet, leaves Cfg.AutoBkInterval untouched.
				if (Cfg != null && _selectedBkInterval != null)
				{
					Cfg.AutoBkInterval = _selectedBkInterval.Id;
				}
				
			}
		}
		public void Trial()
		{
			String s = "http://www.trial-site.example/rmcis/trial";
			// OpenUrl returns an error text rather than throwing, and a non-null result is shown
			// to the user.
			var error = Common.Util.AppUtil.OpenUrl(s);
			if (error != null)
			{
				PopUpUtil.Info(error);
			}
		}

		public bool AutoBkEnabled
		{
			get { return Cfg != null && Cfg.AutoBkEnabled; }
			set
			{
				_cfg.AutoBkEnabled = value;
				this.NotifyOfPropertyChange(() => this.AutoBkEnabled);
				// Turning backups on with no path asks the user to choose one.
				if (AutoBkEnabled && String.IsNullOrEmpty(Cfg.BkPath))
				{
					BkPathErrMsg = AppResource.SchedulerResource.Msg_SelectDefaultBkPath;
				}
				else
				{
					// A single space, not an empty string, is what this class uses as a cleared
					// message; a path that is set must still be writable.
					BkPathErrMsg = " ";
					if (!String.IsNullOrEmpty(Cfg.BkPath) && !FileUtil.CheckDirectoryWritable(Cfg.BkPath))
						BkPathErrMsg = AppResource.SchedulerResource.ErrMsg_Dir_NotAccessable;
				}
				// Both derived flags depend on AutoBkEnabled, so they are re-raised here.
				this.NotifyOfPropertyChange(() => this.UseFixedAutoBk);
				this.NotifyOfPropertyChange(() => this.UseIntervalAutoBk);
			}
		}

		public void SelectBkPath()
		{
			var dialog = new System.Windows.Forms.FolderBrowserDialog();
			dialog.Description = AppResource.SchedulerResource.Msg_App_SaveBackupTo;
			System.Windows.Forms.DialogResult result = dialog.ShowDialog();
			// Cancelling keeps the current path and its message unchanged.
			if (result == System.Windows.Forms.DialogResult.Cancel)
			{
				return;
			}
			BkPath = dialog.SelectedPath;
		}

		public String BkPath
		{
			get { return Cfg.BkPath; }
			set {
				Cfg.BkPath = value;
				this.NotifyOfPropertyChange(() => this.BkPath);
				// The path is re-validated on every set. An empty path is an error only while auto
				// backup is enabled, and a non-empty path must pass the writability check.
				BkPathErrMsg = " ";
				if (String.IsNullOrEmpty(Cfg.BkPath))
				{
					if (AutoBkEnabled)
					{
						BkPathErrMsg = AppResource.SchedulerResource.Msg_SelectDefaultBkPath;
					}
					return;
				}
				if (!FileUtil.CheckDirectoryWritable(Cfg.BkPath))
                {
					BkPathErrMsg = AppResource.SchedulerResource.ErrMsg_Dir_NotAccessable;
                }
			}
		}

		public String BkPathErrMsg
		{
			get { return _bkPathErrMsg; }
			set
			{
				_bkPathErrMsg = value;
				this.NotifyOfPropertyChange(() => this.BkPathErrMsg);
			}
		}


		public bool AutoBkByInterval
		{
			get
			{
				if (Cfg == null) { return false; }
				// Any method other than "FIXED", including null, counts as interval mode.
				return !"FIXED".Equals(Cfg.AutoBkMethod);
			}
			set
			{
				if (Cfg == null) { return; }
				// Setting false changes nothing, and only a true value switches the method. The
				// notifications still fire either way.
				if (value)
				{
					Cfg.AutoBkMethod = "INTERVAL";
				}
				this.NotifyOfPropertyChange(() => this.UseFixedAutoBk);
				this.NotifyOfPropertyChange(() => this.UseIntervalAutoBk);
			}
		}

		public bool AutoBkFixed
		{
			get
			{
				if (Cfg == null) { return false; }
				return "FIXED".Equals(Cfg.AutoBkMethod);
			}
			set
			{
				if (Cfg == null) { return; }
				if (value)
				{
					Cfg.AutoBkMethod = "FIXED";
				}
				this.NotifyOfPropertyChange(() => this.UseFixedAutoBk);
				this.NotifyOfPropertyChange(() => this.UseIntervalAutoBk);
			}
		}
		public bool UseFixedAutoBk
		{
			// A fixed time applies only while backups are enabled. If they are disabled, both this
			// flag and UseIntervalAutoBk are false.
			get { return AutoBkEnabled && AutoBkFixed; }
		}

		public bool UseIntervalAutoBk
		{
			get { return AutoBkEnabled && !AutoBkFixed; }
		}


		public List<ComboBoxListItem> HourOptions
		{
			get { return _hourOptions; }
			set
			{
				_hourOptions = value;
				this.NotifyOfPropertyChange(() => this.HourOptions);
			}
		}

		public ComboBoxListItem SelectedHourOption
		{
			get { return _selectedHourOption; }
			set
			{
				_selectedHourOption = value;
				this.NotifyOfPropertyChange(() => this.SelectedHourOption);
				// The hour Id is stored as a two-digit string, from "00" to "23".
				if (Cfg != null && _selectedHourOption != null)
				{
					Cfg.AutoBkHour = _selectedHourOption.Id;
				}
			}
		}

		public List<ComboBoxListItem> MinOptions
		{
			get { return _minOptions; }
			set
			{
				_minOptions = value;
				this.NotifyOfPropertyChange(() => this.MinOptions);
			}
		}

		public ComboBoxListItem SelectedMinOption
		{
			get { return _selectedMinOption; }
			set
			{
				_selectedMinOption = value;
				this.NotifyOfPropertyChange(() => this.SelectedMinOption);
				// The minute Id is stored as a two-digit string in the stored-minute field.
				if (Cfg != null && _selectedMinOption != null)
				{
					Cfg.AutoBkMinue = _selectedMinOption.Id;
				}
			}
		}

	}

}
