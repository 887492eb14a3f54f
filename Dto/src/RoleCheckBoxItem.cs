/*
 * A role with status flags and a comma-separated permission list that hasPermission searches.
 */
using System;
using Common;
using System.Linq;
using Common.Util;

namespace Dto
{
    [Serializable]
    public class RoleCheckBoxItem : IdentifiableDto
    {
        public string Name { get; set; }
        public string Permissions { get; set; }
        public string Description { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsActive { get; set; }
        public Boolean hasPermission(string permissionId)
        {
            if (String.IsNullOrEmpty(this.Permissions)) return false;
            // Entries are matched exactly after splitting, with no trimming: for "1,2,3" asking
            // for "2" is true, but for "1, 2" it is false.
            return this.Permissions.Split(',').Contains(permissionId);
        }
    }
}
