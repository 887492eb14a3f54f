/*
 * Serves account and role requests. It casts the incoming event to an AccountEvent, compares its
 * name with each known operation and calls the injected account or role service, copying any
 * returned data onto an AccountEventResult that starts in the Result state. The checks are
 * separate ifs, so a name that matches none of them returns that empty result unchanged.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using AppResource;
using Common.AppException;
using Service;

namespace AppEventHandler.Handler
{
    public class AccountEventHandler: IGenericEventHandler<IGenericEvent>
    {
        public IAccountService accountService { get; set; }
        public IRoleService roleService { get; set; }

     
        public EventResult execute(IGenericEvent Event)
        {
            // as yields null for any other event type, and every branch that reads evnt then
            // throws a NullReferenceException, so callers must send an AccountEvent.
            AccountEvent evnt = Event as AccountEvent;
            AccountEventResult result = new AccountEventResult(EventResult.Result);
  
            if (Event.getName().Equals(AccountEvent.FindById))
            {
                result.Account = accountService.getAccountById(evnt.AccountId);
            }

            if (Event.getName().Equals(AccountEvent.GetAccountItems))
            {
                result.AccountItems = accountService.getAccountItems();
            }

            if (Event.getName().Equals(AccountEvent.Open))
            {
                accountService.openAccount(evnt.AccountId, evnt.Op);
            }

            if (Event.getName().Equals(AccountEvent.Close))
            {
                accountService.closeAccount(evnt.AccountId, evnt.Op);
            }

            if (Event.getName().Equals(AccountEvent.ChangePass))
            {
                accountService.changePassword(evnt.AccountId,evnt.Pass,evnt.Op);
            }

            if (Event.getName().Equals(AccountEvent.GetFullPermissions))
            {
                result.PermissionList = roleService.getFullPermissionList();
            }

            if(Event.getName().Equals(AccountEvent.GetAllRoles))
            {
                result.RoleList = roleService.getAllRoles();
            }

            if(Event.getName().Equals(AccountEvent.Create))
            {
               
                // Only a duplicate name is caught: the result is replaced by a Fault carrying the
                // localized name-exists message and no AccountId, while any other exception from
                // createAccount propagates to the caller.
                try
                {
                    result.AccountId = accountService.createAccount(evnt.AccountName, evnt.Pass, evnt.RoleList, evnt.VenderIds,evnt.IsActive, evnt.Op);
                }
                catch(DupAccountNameException)
                {
                    result = new AccountEventResult(EventResult.Fault);
                    result.Msg = SchedulerResource.ErrMsg_Account_NameExist;
                }
             
            }

            if(Event.getName().Equals(AccountEvent.UpdateRoles))
            {
                accountService.updateAccount(evnt.AccountId,evnt.RefId,evnt.RoleList, evnt.VenderIds,evnt.Op);
            }

            return result;

        }
    }
}
