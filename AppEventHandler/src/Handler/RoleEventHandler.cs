/*
 * Maps role events by name to the role service. The two lookups return the permission list or all
 * roles, while create-or-update, enable, disable and delete run for their side effects.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;
using System;

namespace AppEventHandler.Handler
{
    public class RoleEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IRoleService roleService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            RoleEvent evnt = Event as RoleEvent;
            RoleEventResult result = new RoleEventResult(EventResult.Result);

            // Permissions is the full list from the service and does not depend on any role in the
            // event.
            if(Event.getName().Equals(RoleEvent.GetAllPermissions))
            {
                result.Permissions = roleService.getFullPermissionList();
            }

            if (Event.getName().Equals(RoleEvent.GetAllRoles))
            {
                result.Roles = roleService.getAllRoles();
            }

            if (Event.getName().Equals(RoleEvent.CreateOrUpdateRole))
            {
                roleService.CreateOrUpdateRole(evnt.Role, evnt.Op);
            }

            if (Event.getName().Equals(RoleEvent.EnableRole))
            {
                roleService.enableRole(evnt.RoleId,evnt.Op);
            }

            // Deleting takes only the role id, while enabling, disabling and create-or-update also
            // pass the operator.
            if (Event.getName().Equals(RoleEvent.DeleteRole))
            {
                roleService.deleteRoleById(evnt.RoleId);
            }

            if (Event.getName().Equals(RoleEvent.DisableRole))
            {
                roleService.disableRole(evnt.RoleId,evnt.Op);
            }
            return result;
        }
    }
}
