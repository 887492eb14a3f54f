/*
 * Shows the wait cursor across the application until the dispatcher next goes idle. Show sets a
 * shared busy flag and cursor override, then a zero-interval timer at ApplicationIdle priority
 * fires once queued work is done, clearing both and stopping itself.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace MyServer.Util
{
    public static class WaitCursor
    {
        private static bool IsBusy;

        public static void Show()
        {
            SetBusyState(true);
        }

        private static void SetBusyState(bool busy)
        {

                // The guard keeps repeated Show calls while busy from starting extra timers.
                if (busy != IsBusy)
                {
                    IsBusy = busy;

                    Mouse.OverrideCursor = busy ? Cursors.Wait : null;
                  

                    if (IsBusy)
                    {
                        new DispatcherTimer(TimeSpan.FromSeconds(0),
                        DispatcherPriority.ApplicationIdle,
                        dispatcherTimer_Tick, Application.Current.Dispatcher);
                    }
                }
        }

        private static void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            var dispatcherTimer = sender as DispatcherTimer;
            if (dispatcherTimer != null)
            {
                SetBusyState(false);
                dispatcherTimer.Stop();
            }
        }

    }
}
