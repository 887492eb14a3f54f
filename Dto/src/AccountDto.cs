/*
 * Holds one account's data as a serializable object and answers access questions from it. hasRole
 * matches RoleList entries by exact name, hasPermission walks PermissionList unless the account is
 * flagged default, and PermissionListAsArray flattens the permission keys to strings. None of
 * these members change state, and each of them treats a null list as empty instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Dto
{
    [Serializable]
    public class AccountDto : IdentifiableDto
    {
        /// <summary>
        /// Defaults to false. When true, hasPermission grants every permission without reading
        /// PermissionList, though hasRole still checks RoleList.
        /// </summary>
        private bool isDefault = false;
        public bool IsDefault
        {
            get { return isDefault; }
            set { isDefault = value; }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Backs the RefId property, so RefId and resourceId are the same value under two names.
        /// </summary>
        private string resourceId;
        public string RefId
        {
            get { return resourceId; }
            set { resourceId = value; }
        }

        /// <summary>
        /// Backs RefStr in the same way that resourceId backs RefId.
        /// </summary>
        private string resourceName;
        public string RefStr
        {
            get { return resourceName; }
            set { resourceName = value; }
        }

        private DateTime? lastLogin;
        public DateTime? LastLogin
        {
            get { return lastLogin; }
            set { lastLogin = value; }
        }

        private bool isActive;
        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        private string sourceIp;
        public string SourceIp
        {
            get { return sourceIp; }
            set { sourceIp = value; }
        }

        //vender
        private string _vender_id;
        public string VenderId
        {
            get { return _vender_id; }
            set { _vender_id = value; }
        }

        private string _vender_name;
        public string VenderName
        {
            get { return _vender_name; }
            set { _vender_name = value; }
        }

        private IList<PermissionItem> permissList;
        public IList<PermissionItem> PermissionList
        {
            get { return permissList; }
            set { permissList = value; }
        }
        private IList<AppRoleDto> roleList;
        public IList<AppRoleDto> RoleList
        {
            get { return roleList; }
            set { roleList = value; }
        }

        /// <summary>
        /// Builds a new array on each read, keeping list order and turning each key into text with
        /// ToString. A null PermissionList yields an empty array rather than null.
        /// </summary>
        public String[] PermissionListAsArray
        {
            get
            {
                IList<String> array = new List<String>();

                if (PermissionList != null)
                {
                    foreach (PermissionItem permiss in PermissionList)
                        array.Add(permiss.Key.ToString());
                }
                
                return array.ToArray();
            }
        }

        /// <summary>
        /// Returns true at the first role whose Name equals roleName by case-sensitive ordinal
        /// comparison. A null RoleList or no match gives false.
        /// </summary>
        public bool hasRole(String roleName)
        {
            if (RoleList == null)
                return false;
            foreach (AppRoleDto role in RoleList)
            {
                if (role.Name.Equals(roleName))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// The first entry whose key equals permission decides the result, and later duplicates are ignored.
        /// A permission that is not listed counts as denied.
        /// </summary>
        public Boolean hasPermission(Permission permission)
        {
            // A default account skips the list entirely, so none of its entries, enabled or not,
            // is ever consulted.
            if (isDefault)
                return true;

            if (PermissionList == null)
                return false;
            foreach (PermissionItem item in PermissionList)
            {
                if (item.Key.Equals(permission))
                    return item.IsEnabled;
            }
            return false;
        }
    }
}
