/*
 * Represents a catalogue category node with an optional code, a name, a parent link and a lock
 * flag. IsRootNode and Label work together. A node counts as a root only when it has no parent and
 * its name matches one of two reserved root names. Label then swaps that internal name for a
 * localised caption before adding the code prefix.
 */
using System;
using AppResource;
using Common.Util;

namespace Dto
{
    [Serializable]
    public class CatItemDto : TrackableDto
    {
        private String _code ;//menpu Code

        private String _name ;//is  menpu name
        private String _parentId;//corres to Resaurects Type, multiple
        private bool _isLocked; //not deletable
        /// <summary>
        /// Public field that this class never sets; it stays null until a caller assigns it.
        /// </summary>
        public System.Collections.Generic.IList<CatItemDto> Parents;

        /// <summary>
        /// A parentless node with any other name, or a reserved name that has a parent, returns
        /// false; a null Name also gives false.
        /// </summary>
        public bool IsRootNode()
        {
            if (string.IsNullOrEmpty(ParentId))
            {
                if (ConstantUtil.SERVICE_ROOT_NAME.Equals(Name)
                    || ConstantUtil.REGULAR_ROOT_NAME.Equals(Name))
                    return true;
            }
            return false;
        }
        public String Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public String ParentId
        {
            get { return _parentId; }
            set { _parentId = value; }
        }

        public bool IsLocked
        {
            get { return _isLocked; }
            set { _isLocked = value; }
        }

        public String Label
        {
            get
            {
                string str = Name;
                if (IsRootNode())
                {
                    if (ConstantUtil.SERVICE_ROOT_NAME.Equals(Name))
                        str = SchedulerResource.Label_ServiceCatRoot;
                    if (ConstantUtil.REGULAR_ROOT_NAME.Equals(Name))
                        str = SchedulerResource.Label_ProdCatRoot;
                }

                // Example: Code A1 and Name Nails gives [A1] Nails; with no Code the result is
                // just Nails.
                if (string.IsNullOrEmpty(Code)) return str;
                else             return "[" + Code + "] "+ str;
            }

        }
    }
}
