using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;
using System;

namespace AppEventHandler.Handler
{
    /// <summary>
    /// Handles role and permission events; each name is tested on its own and unmatched names
    /// return an empty result.
    /// </summary>
    public class RoleEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IRoleService roleService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            RoleEvent p = Event as RoleEvent;
            RoleEventResult r = new RoleEventResult(EventResult.Result);

            if(Event.getName().Equals(RoleEvent.GetAllPermissions))
            {
                r.Permissions = roleService.getFullPermissionList();
            }

            if (Event.getName().Equals(RoleEvent.GetAllRoles))
            {
                r.Roles = roleService.getAllRoles();
            }

            if (Event.getName().Equals(RoleEvent.CreateOrUpdateRole))
            {
                roleService.CreateOrUpdateRole(p.Role, p.Op);
            }

            if (Event.getName().Equals(RoleEvent.EnableRole))
            {
                roleService.enableRole(p.RoleId,p.Op);
            }

            if (Event.getName().Equals(RoleEvent.DeleteRole))
            {
                // Deleting a role passes no operator, unlike create, enable and disable.
                roleService.deleteRoleById(p.RoleId);
            }

            if (Event.getName().Equals(RoleEvent.DisableRole))
            {
                roleService.disableRole(p.RoleId,p.Op);
            }
            return r;
        }
    }
}
