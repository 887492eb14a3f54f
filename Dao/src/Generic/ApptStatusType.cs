/*
 * Maps ApptStatus through DescribedEnumStringType and adds only a parameterless constructor.
 */
using Common;

namespace Dao.Generic
{
	public class ApptStatusType: DescribedEnumStringType<ApptStatus>
	{
		public ApptStatusType() {}
	}
}
