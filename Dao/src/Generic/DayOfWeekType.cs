/*
 * Maps DayOfWeek through DescribedEnumStringType and adds only a parameterless constructor.
 */
using System;
using Common;

namespace Dao.Generic
{
	public class DayOfWeekType: DescribedEnumStringType<DayOfWeek>
	{
		public DayOfWeekType() {}
	}
}
