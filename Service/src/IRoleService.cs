/*
 * Declares role management: listing enabled or all roles, lookup, delete, create, update or
 * create-or-update, enabling and disabling, and permission lists, either full or for a given set
 * of roles.
 */
using System.Collections.Generic;
using Dao;
using Dto;

namespace Service
{
    public interface IRoleService
    {
        IList<AppRoleDto> getEnabledRoles();
        IList<AppRoleDto> getAllRoles();
        AppRoleDto getRoleById(string id);
        /// <summary>
        /// Unlike the other writes here, deleting takes no op string.
        /// </summary>
        void deleteRoleById(string id);
        string createRole(AppRoleDto role, string op);

        string CreateOrUpdateRole(AppRoleDto role, string op);
        void updateRole(AppRoleDto role, string op);
        void enableRole(string roleId, string op);
        void disableRole(string roleId, string op);
        IList<PermissionItem> getFullPermissionList();
        IList<PermissionItem> getPermissionsByRoles(IList<AppRoleDto> list);
    }
}
