/*
 * Backs the client's main appointment view. LoadData sends a FindItems ApptEvent for today through
 * the EventDispatcher and puts the returned items into Appts, whose setter raises the change
 * notice the view binds to. A failed result shows the server's message and leaves Appts unchanged.
 */
using System;
using AppEvent.Event;
using AppEvent.Result;
using ConnProxy;
using Dto;
using MySchedular.Util;
using MySchedular.Views;
using AppContext = MySchedular.Com.AppContext;

namespace MySchedular.ViewModels
{
    /// <summary>
    /// The client's main window: today's appointments of the signed-in account's branch.
    /// </summary>
    public class AppViewModel : BaseViewModel<AppView>
    {
        private ApptItem[] _appts;

        public ApptItem[] Appts
        {
            get { return _appts; }
            set
            {
                _appts = value;
                NotifyOfPropertyChange(() => Appts);
            }
        }

        protected override void RefreshView()
        {
            NotifyOfPropertyChange(() => Appts);
        }

        /// <summary>Loads today's appointments of the home branch from the server.</summary>
        public void LoadData()
        {
            ApptEvent evnt = new ApptEvent(ApptEvent.FindItems);
            // Start and end are both today's date at midnight; how that range is matched is up to
            // the server's query.
            evnt.StartDate = DateTime.Today;
            evnt.EndDate = DateTime.Today;
            // AppContext.Instance.HomeVenderCfg must already be set, or this line throws
            // NullReferenceException.
            evnt.LocationId = AppContext.Instance.HomeVenderCfg.Id;
            ApptEventResult result = (ApptEventResult)EventDispatcher.Instance.Dispatch(evnt);
            if (!result.Success)
            {
                PopUpUtil.Error(result.Msg);
                return;
            }
            Appts = result.Items;
        }
    }
}
