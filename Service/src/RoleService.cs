/*
 * Manages application roles. It reads roles through roleDao and converts the entities to DTOs,
 * creates and updates them with operator and time stamps, switches them on and off, and turns a
 * set of roles into the permissions they grant. Permissions are stored on each role as a
 * comma-separated string of keys. getPermissionsByRoles merges the keys of the active roles and
 * keeps each entry of the fixed permission list whose key appears among them.
 */
using Dao;
using System.Collections.Generic;
using Common;
using Dto;
using System.Linq;
using AppResource;
using System;
using Common.Util;

namespace Service
{
    public class RoleService : BaseService, IRoleService
    {
        public IAppRoleDao roleDao { get; set; }

        /// <summary>
        /// Returns only active roles as DTOs; a null list from the DAO yields an empty list rather
        /// than null.
        /// </summary>
        public IList<AppRoleDto> getEnabledRoles()
        {
            IList<AppRoleDto> list = new List<AppRoleDto>();
            IList<AppRole> roles = roleDao.List();

            if (roles != null)
            {
                foreach (AppRole role in roles)
                {
                    if(role.IsActive) list.Add(role.TranslateTo<AppRoleDto>());
                }
            }

            return list;
        }

        /// <summary>
        /// Same as getEnabledRoles, but inactive roles are kept too.
        /// </summary>
        public IList<AppRoleDto> getAllRoles()
        {
            IList<AppRoleDto> list = new List<AppRoleDto>();
            IList<AppRole> roles = roleDao.List();

            if (roles != null)
            {
                foreach (AppRole role in roles)
                {
                    list.Add(role.TranslateTo<AppRoleDto>());
                }
            }

            return list;
        }

        /// <summary>
        /// Returns null when no role has the id.
        /// </summary>
        public AppRoleDto getRoleById(string id)
        {
            AppRole role = roleDao.Get(id);
            if (role == null) return null;
            return role.TranslateTo<AppRoleDto>();
        }

        /// <summary>
        /// Does nothing when no role has the id, so a second delete of the same id is a no-op.
        /// </summary>
        public void deleteRoleById(string id)
        {
            AppRole role = roleDao.Get(id);
            if (role == null) return;
            roleDao.Delete(role);
        }

        /// <summary>
        /// Stamps the DTO passed in with the current local time and the operator before conversion,
        /// so the caller's object is changed too; returns whatever id roleDao.Save returns.
        /// </summary>
        public string createRole(AppRoleDto role, string op)
        {
            role.CreatedAt = DateTime.Now;
            role.CreatedBy = op;
            return roleDao.Save(role.TranslateTo<AppRole>());
        }

        /// <summary>
        /// Chooses by whether a role with the DTO's id already exists: if one does, it updates it
        /// and returns that id; otherwise it creates the role and returns the id from Save.
        /// </summary>
        public string CreateOrUpdateRole(AppRoleDto role, string op)
        {
            AppRole exist = roleDao.Get(role.Id);
            string retId = role.Id;
            if (exist != null)
                updateRole(role, op);
            else
                retId = createRole(role, op);

            return retId;
        }

        /// <summary>
        /// Stamps the update time and operator on the DTO even when no stored role is found. It
        /// then loads the stored role, populates that entity from the DTO and passes the loaded
        /// entity to Update.
        /// </summary>
        public void updateRole(AppRoleDto role, string op)
        {
            role.UpdatedAt = DateTime.Now;
            role.UpdatedBy = op;

            AppRole exist = roleDao.Get(role.Id);
            // With no stored role the call ends without writing anything.
            if (exist == null) return;

            roleDao.Update(exist.PopulateWith<AppRole, AppRoleDto>(role));
        }

        /// <summary>
        /// Sets IsActive, stamps the change and logs the role as name[id] with the operator; an
        /// unknown id is ignored without logging.
        /// </summary>
        public void enableRole(string roleId, string op)
        {
            AppRole exist = roleDao.Get(roleId);
            if (exist != null)
            {
                exist.IsActive = true;
                exist.UpdatedAt = DateTime.Now;
                exist.UpdatedBy = op;

                roleDao.Update(exist);

                logger.Info("Role is enabled.", exist.Name + "[" + exist.Id + "]", op);
            }
        }

        /// <summary>
        /// Mirror of enableRole with IsActive set to false; getEnabledRoles and
        /// getPermissionsByRoles then skip this role.
        /// </summary>
        public void disableRole(string roleId, string op)
        {
            AppRole exist = roleDao.Get(roleId);
            if (exist != null)
            {
                exist.IsActive = false;
                exist.UpdatedAt = DateTime.Now;
                exist.UpdatedBy = op;

                roleDao.Update(exist);

                logger.Info("Role is disabled.", exist.Name + "[" + exist.Id + "]", op);
            }
        }

        /// <summary>
        /// Fixed catalogue of every grantable permission, each key paired with its localized
        /// description; getPermissionsByRoles returns its results in this order.
        /// </summary>
        public IList<PermissionItem> getFullPermissionList()
        {
            IList<PermissionItem> perms = new List<PermissionItem>();
            perms.Add(new PermissionItem { Key = Permission.ViewCalendar, Description = SchedulerResource.Permission_ViewCalender });
            perms.Add(new PermissionItem { Key = Permission.CreateAppt, Description = SchedulerResource.Permission_CreateAppt });
            perms.Add(new PermissionItem { Key = Permission.ViewOwnAppt, Description = SchedulerResource.Permission_ViewOwnAppt });
            perms.Add(new PermissionItem { Key = Permission.ModifyAppt, Description = SchedulerResource.Permission_ModifyAppt });
            perms.Add(new PermissionItem { Key = Permission.ViewInvoice, Description = SchedulerResource.Permission_ViewInvoice });
            perms.Add(new PermissionItem { Key = Permission.DeleteInvoice, Description = SchedulerResource.Permission_DeleteInvoice });
            perms.Add(new PermissionItem { Key = Permission.CreateInvoice, Description = SchedulerResource.Permission_CreateInvoice });            
            perms.Add(new PermissionItem { Key = Permission.DoPayment, Description = SchedulerResource.Permission_DoPayment });
            perms.Add(new PermissionItem { Key = Permission.ModifyPayment, Description = SchedulerResource.Permission_ModifyPayment });
            perms.Add(new PermissionItem { Key = Permission.BillingAndInvoice, Description = SchedulerResource.Permission_BillingAndInvoice });
            perms.Add(new PermissionItem { Key = Permission.ManageBilling, Description = SchedulerResource.Permission_ManageBilling });
            perms.Add(new PermissionItem { Key = Permission.ManageInvoice, Description = SchedulerResource.Permission_ManageInvoice });
            perms.Add(new PermissionItem { Key = Permission.ManagePayment, Description = SchedulerResource.Permission_ManagePayment });
            perms.Add(new PermissionItem { Key = Permission.ManageSaleRecord, Description = SchedulerResource.Permission_ManageSaleRecord });
            perms.Add(new PermissionItem { Key = Permission.ManageASR, Description = SchedulerResource.Permission_ManageASR_Label });
            perms.Add(new PermissionItem { Key = Permission.ManageCustomers, Description = SchedulerResource.Permission_ManageCustomers });
            perms.Add(new PermissionItem { Key = Permission.QuickReport, Description = SchedulerResource.Permission_QuickReport });
            perms.Add(new PermissionItem { Key = Permission.Setting, Description = SchedulerResource.Permission_Setting });
            perms.Add(new PermissionItem { Key = Permission.ManageData, Description = SchedulerResource.Permission_ManageData });
            perms.Add(new PermissionItem { Key = Permission.CreateCus, Description = SchedulerResource.Permission_CreateCus });
            perms.Add(new PermissionItem { Key = Permission.ModifyCus, Description = SchedulerResource.Permission_ModifyCus });
            perms.Add(new PermissionItem { Key = Permission.RemoveCus, Description = SchedulerResource.Permission_RemoveCus });
            perms.Add(new PermissionItem { Key = Permission.MultipleBranch, Description = SchedulerResource.Permission_MultipleBranch });
            perms.Add(new PermissionItem { Key = Permission.ManageVender, Description = SchedulerResource.Permission_ManageVender });
            perms.Add(new PermissionItem { Key = Permission.AddInStoreItemDirect, Description = SchedulerResource.Permission_AddInStoreItemDirect });
            perms.Add(new PermissionItem { Key = Permission.RemoveInStoreItem, Description = SchedulerResource.Permission_RemoveInStoreItem });

            return perms;
        }

        public IList<PermissionItem> getPermissionsByRoles(IList<AppRoleDto> list)
        {
            // Starts empty, so a list with no active roles grants nothing; Union drops keys
            // repeated across roles.
            string[] perms = new string[] {};
            foreach (AppRoleDto role in list)
            {
                // Only active roles count. An active role's Permissions must not be null because
                // it is split directly; an empty string splits to one empty key that matches
                // nothing.
                if (role.IsActive)
                    perms = perms.Union(role.Permissions.Split(','))
                   .ToArray();
            }

            IList<PermissionItem> fullList = getFullPermissionList();

            List<PermissionItem> permitted = new List<PermissionItem>();

            foreach (PermissionItem pi in fullList)
            {
                // Matching is exact on the key's string form, so a stored key with a leading
                // space, as in 'A, B', or one not in the catalogue is dropped. E.g. active roles
                // 'ViewCalendar,CreateAppt' and 'CreateAppt,QuickReport' plus an inactive
                // 'Setting' yield ViewCalendar, CreateAppt and QuickReport in catalogue order.
                if (perms.Contains(pi.Key.ToString()))permitted.Add(pi);
            }

            return permitted;
        }
    }
}
