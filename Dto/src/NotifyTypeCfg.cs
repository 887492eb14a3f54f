/*
 * Keeps the set of notify event types that are switched on, stored as a dictionary in which both
 * key and value are the type's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Dto
{
    [Serializable()]
    public class NotifyTypeCfg
    {

        public Dictionary<string, string> CfgEntries { get; set; }

        /// <summary>
        /// Creates the dictionary on first use, and adding a type that is already present does
        /// nothing.
        /// </summary>
        public void AddAutoNotify(NotifyEventType type)
        {
            if (CfgEntries == null) CfgEntries = new Dictionary<string, string>();
            if (!CfgEntries.Keys.Contains(type.ToString())) CfgEntries.Add(type.ToString(), type.ToString());
        }

        /// <summary>
        /// A null dictionary means nothing is switched on, so removal is a no-op and HasAutoNotify
        /// returns false.
        /// </summary>
        public void RemoveAutoNotify(NotifyEventType type)
        {
            if (CfgEntries == null) return;
            if (CfgEntries.Keys.Contains(type.ToString())) CfgEntries.Remove(type.ToString());
        }

        public Boolean HasAutoNotify(NotifyEventType evnt)
        {
            return CfgEntries != null && CfgEntries.Keys.Contains(evnt.ToString());
        }
    }
}
