/*
 * Holds one node of a category tree as a tracked entity: a code, a display name, a lock flag and
 * the id of its parent node. A node counts as a root only when it has no parent and its name
 * equals one of two fixed root names.
 */
using Common.Util;
using Dao.Generic;
using System;

namespace Dao
{
    public class CatItem : Trackable
    {
        private string _code;
        private string _name;
        private bool _isLocked;
        private string _parentId;

        public virtual string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public virtual bool IsLocked
        {
            get { return _isLocked; }
            set { _isLocked = value; }
        }

        public virtual string ParentId
        {
            get { return _parentId; }
            set { _parentId = value; }
        }

        public virtual bool IsRootNode()
        {
            // Both a null and an empty ParentId count as having no parent here; a parentless node
            // with any other name still returns false.
            if (String.IsNullOrEmpty(this.ParentId))
            {
                if (ConstantUtil.SERVICE_ROOT_NAME.Equals(this.Name) ||
                    ConstantUtil.REGULAR_ROOT_NAME.Equals(this.Name))
                    return true;
            }

            return false;
        }
    }
}
