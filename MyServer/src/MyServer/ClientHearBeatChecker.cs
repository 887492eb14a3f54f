/*
 * Runs an endless loop that asks the application view model to check client heartbeats every two
 * seconds.
 */
using System;
using System.Threading;

namespace MyServer
{
    public class ClientHearBeatChecker
    {
        public AppViewModel MainViewModel { get; set; }
        public void check()
        {
            while (true)
            {
                if (MainViewModel != null)
                {
                    // BeginInvoke queues the check on the UI thread at Background priority without
                    // waiting for it to finish.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => { MainViewModel.CheckClientHeartBeat(); }));
                }
                Thread.Sleep(2 * 1000);
            }
        }
    }
}
