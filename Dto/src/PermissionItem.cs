/*
 * Pairs a Common.Permission key with an enabled flag and description; KeyLabel is read-only, never
 * stored, and fetched from ConstantUtil.getPermissionLabel on each read.
 */
using System;
using Common;
using Common.Util;

namespace Dto
{
    [Serializable]
    public class PermissionItem
    {
        public Common.Permission Key { get; set; }
        public bool IsEnabled { get; set; }
        public string Description { get; set; }
        public string KeyLabel
        {
            get
            {
                return ConstantUtil.getPermissionLabel(Key);
            }
        }

    }
}
