/*
 * Answers configuration requests by comparing the event's name with each AppCfgEvent name and
 * calling the matching IAppMainService method. Reads put their data into an AppCfgEventResult.
 * Writes only call the service and return that result unfilled. The checks are independent ifs
 * rather than an else chain, and an event whose name matches none of them gets the untouched
 * result back.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;

namespace AppEventHandler.Handler
{
    /// <summary>
    /// App config, branches (VenderCfg), notify config and settings, through the app service.
    /// </summary>
    public class AppCfgEventHandler : IGenericEventHandler<IGenericEvent>
    {
        /// <summary>
        /// Must be set before execute is called, because every branch calls it.
        /// </summary>
        public IAppMainService appService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            // evnt is null when Event is not an AppCfgEvent. The Load and LoadVenderCfg branches
            // never read it, but all the other branches do.
            AppCfgEvent evnt = Event as AppCfgEvent;
            AppCfgEventResult result = new AppCfgEventResult(EventResult.Result);

            if (Event.getName().Equals(AppCfgEvent.Load))
            {
                result.Cfg = appService.getCfg();
                result.OtherCfg = appService.getOtherCfg();
                result.NotifyCfg = appService.getNotifyCfg();
            }

            if (Event.getName().Equals(AppCfgEvent.Update))
            {
                // Update changes only the parts supplied: a null Cfg or OtherCfg leaves that part
                // as it is.
                if (evnt.Cfg != null) appService.updateAppCfg(evnt.Cfg);
                if (evnt.OtherCfg != null) appService.updateOtherCfg(evnt.OtherCfg);
            }

            if (Event.getName().Equals(AppCfgEvent.LoadVenderCfg))
            {
                result.VenderCfgs = appService.getVenderCfg();
            }

            if (Event.getName().Equals(AppCfgEvent.GetVenderCfgById))
            {
                result.VenderCfg = appService.getVenderCfgById(evnt.VenderCfgId);
            }

            if (Event.getName().Equals(AppCfgEvent.DeleteVenderCfgById))
            {
                // Delete and merge both pass evnt.Op to the service along with the branch data.
                appService.deleteVenderCfgById(evnt.VenderCfgId, evnt.Op);
            }

            if (Event.getName().Equals(AppCfgEvent.AddOrUpdateVenderCfg))
            {
                appService.mergeVenderCfg(evnt.VenderCfg, evnt.Op);
            }

            if (Event.getName().Equals(AppCfgEvent.UpdateNotifyCfg))
            {
                appService.updateNotifyCfg(evnt.NotifyCfg);
            }

            if (Event.getName().Equals(AppCfgEvent.GetSetting))
            {
                result.SettingValue = appService.getSettingValue(evnt.SettingKey);
            }

            if (Event.getName().Equals(AppCfgEvent.UpdateSetting))
            {
                appService.setSettingValue(evnt.SettingKey, evnt.SettingValue);
            }

            return result;
        }
    }
}
