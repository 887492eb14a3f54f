/*
 * Schedules automatic backups with a System.Threading.Timer, reading the backup settings from the
 * shared AppContext server configuration. Start discards any earlier timer and arms a new one,
 * either as a one-shot for a fixed time of day or as a repeating interval. TimerProc then runs the
 * backup and, in fixed mode only, rearms the timer for the next run. Messages and backups go
 * through the WPF dispatcher because MainViewModel is a UI object and the timer fires on a pool
 * thread. MainViewModel needs to be set before Start, since most of its paths write to it.
 */
using System;
using MyServer.Com;
using AppContext = MyServer.Com.AppContext;
using System.Threading;
using MyServer.ViewModels;
using Dto;
using Common.Util;
namespace MyServer
{
    public class DataBackupRunner
    {
        private Timer timer;
        /// <summary>
        /// A period of -1 ms equals Timeout.Infinite, so a timer armed with it fires once and then
        /// stays idle until it is changed again.
        /// </summary>
        private TimeSpan disablePeriodic = new TimeSpan(0, 0, 0, 0, -1);
        public AppViewModel MainViewModel { get; set; }
        /// <summary>
        /// Disposing stops further backups from firing, but the field still refers to the disposed
        /// timer.
        /// </summary>
        public void Abort()
        {
            if (timer != null)
            {
                timer.Dispose();
            }
        }
        public void Start()
        {
            // Disposing the old timer first keeps a restart from leaving two timers firing.
            if (timer != null)
            {
                timer.Dispose();
            }
            if (AppContext.Instance.serverCfg.AutoBkEnabled)
            {
                // This constructor leaves the timer unarmed and passes the timer itself as the
                // callback state, which is how TimerProc gets it back to rearm it.
                timer = new Timer(TimerProc);
            }
            else
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    MainViewModel.write(AppResource.SchedulerResource.Msg_AutoBkDisabled);
                });
                return;
            }

            if ("FIXED".Equals(AppContext.Instance.serverCfg.AutoBkMethod))
            {
                int hour = Convert.ToInt16(AppContext.Instance.serverCfg.AutoBkHour);
                int minute = Convert.ToInt16(AppContext.Instance.serverCfg.AutoBkMinue);
                // For example, hour 2 and minute 30 give a target of 150, i.e. 02:30 today; at
                // 10:00 that time has passed, so the due time is 02:30 tomorrow minus now, 16 h 30
                // min.
                int targetMinute = hour * 60 + minute;
                TimeSpan dueTime = TimeSpan.MaxValue;
                DateTime dtTarget = DateTime.Now.Date.AddMinutes(targetMinute);
                DateTime dtNow = DateTime.Now;
                if (dtTarget > dtNow)
                {
                    dueTime = DateTime.Now.Date.AddMinutes(targetMinute) - DateTime.Now;
                }
                // An exact match is pushed one minute ahead instead of firing at once.
                if (dtTarget == dtNow)
                {
                    dueTime = TimeSpan.FromMinutes(1);
                }
                if (dtTarget < dtNow)
                {
                    dueTime = dtTarget.AddDays(1) - dtNow;
                }
                // Armed as a one-shot; TimerProc computes the next fixed run after each backup.
                timer.Change(dueTime, disablePeriodic);
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    MainViewModel.write(string.Format(AppResource.SchedulerResource.Msg_NextBk, "FIXED", DateTime.Now + dueTime));
                });
            }
            else
            {
                long dueTime = 1000;
                // intervalMinutes stays -1 when the interval cannot be parsed, and any value of
                // zero or less leaves the timer idle.
                int intervalMinutes = -1;
                try 
                {
                    intervalMinutes = Convert.ToInt16(AppContext.Instance.serverCfg.AutoBkInterval);
                }
                catch
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        MainViewModel.write(AppResource.SchedulerResource.Err_Msg_AutoBkConfigErr);
                    });
                }
                if (intervalMinutes > 0)
                {
                    // With no backup yet or an overdue one, the run comes in 5 s; otherwise it
                    // waits the rest of the interval plus 5 s, e.g. last at 10:00, intervalMinutes
                    // of 60, now 10:40 gives 1,205,000 ms.
                    if (AppContext.Instance.serverCfg.LastBackupAt == null
                        || AppContext.Instance.serverCfg.LastBackupAt.Value + TimeSpan.FromMinutes(intervalMinutes) <= DateTime.Now)
                    {
                        dueTime = 5000;
                    }
                    else
                    {
                        dueTime = (long)(AppContext.Instance.serverCfg.LastBackupAt.Value + TimeSpan.FromMinutes(intervalMinutes) - DateTime.Now).TotalMilliseconds
                           + 5000 ;
                    }
                    // The period repeats without rearming; at intervalMinutes = 32767 it is
                    // 1,966,020,000 ms, still within int.
                    timer.Change(dueTime, intervalMinutes * 60 * 1000);
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        MainViewModel.write(string.Format(AppResource.SchedulerResource.Msg_NextBk, "INTERVAL", DateTime.Now + TimeSpan.FromMilliseconds(dueTime)));
                    });
                }
            }
        }
      
        private void TimerProc(object state)
        {
            // Starting a task lets the timer callback return at once, while the task waits on the
            // dispatcher for the backup to finish.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    MainViewModel.DoBackupToDir(AppContext.Instance.serverCfg.BkPath, true);
                    // The fixed-time settings are read again here, so a changed hour or minute
                    // takes effect from the next run; interval mode needs no rearming because its
                    // period repeats.
                    if ("FIXED".Equals(AppContext.Instance.serverCfg.AutoBkMethod))
                    {

                        Timer t = (Timer)state;
                        int hour = Convert.ToInt16(AppContext.Instance.serverCfg.AutoBkHour);
                        int minute = Convert.ToInt16(AppContext.Instance.serverCfg.AutoBkMinue);
                        int targetMinute = hour * 60 + minute;
                        TimeSpan dueTime = TimeSpan.MaxValue;
                        DateTime dtTarget = DateTime.Now.Date.AddMinutes(targetMinute);
                        DateTime dtNow = DateTime.Now;
                        if (dtTarget > dtNow)
                        {
                            dueTime = DateTime.Now.Date.AddMinutes(targetMinute) - DateTime.Now;
                        }
                        if (dtTarget == dtNow)
                        {
                            dueTime = TimeSpan.FromMinutes(1);
                        }
                        if (dtTarget < dtNow)
                        {
                            dueTime = dtTarget.AddDays(1) - dtNow;
                        }
                        // Rearmed as a one-shot again; because the backup ran first, the target
                        // time is normally already past, so the next run lands on the following
                        // day.
                        t.Change(dueTime, disablePeriodic);
                        MainViewModel.write(string.Format(AppResource.SchedulerResource.Msg_NextBk, "FIXED", DateTime.Now + dueTime));
                    }
                });
            }
            );
        }
    }
}
