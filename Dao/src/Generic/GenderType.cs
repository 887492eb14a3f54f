/*
 * Maps Gender through DescribedEnumStringType and adds only a parameterless constructor.
 */
using Common;

namespace Dao.Generic
{
	public class GenderType: DescribedEnumStringType<Gender>
	{
		public GenderType() {}
	}
}
