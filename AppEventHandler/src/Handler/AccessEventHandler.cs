using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;

namespace AppEventHandler.Handler
{
    /// <summary>
    /// Login puts whether the name and password are accepted in Data; on success the result also
    /// carries the account and the config of its branch. Logout needs no server work.
    /// </summary>
    public class AccessEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IAccountService accountService { get; set; }
        public IAppMainService appService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            AccessEvent evnt = Event as AccessEvent;
            AccessEventResult result = new AccessEventResult(EventResult.Result);

            if (Event.getName().Equals(AccessEvent.Login))
            {
                bool success = accountService.Login(evnt.UserName, evnt.Pass);
                result.Data = success;
                if (success)
                {
                    result.Account = accountService.getAccountByName(evnt.UserName);
                    result.VenderCfg = appService.getVenderCfgById(result.Account.VenderId);
                }
            }

            if (Event.getName().Equals(AccessEvent.Logout))
            {
                result.Data = true;
            }

            return result;
        }
    }
}
