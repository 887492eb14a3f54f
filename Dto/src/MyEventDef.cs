/*
 * Holds an event definition's name and background colour, plus a fixed tooltip text read from the
 * scheduler resources.
 */
using System;

namespace Dto
{
    [Serializable()]
    public class MyEventDef:IdentifiableDto
    {

        public String Name { get; set; }

        public String BkColor { get; set; }

        public String BkColorTooltip
        {
            get { return AppResource.SchedulerResource.Tooltip_SelectBKColor; }
        }


    }
}
