using Dao.Generic;

namespace Dao
{
    /// <summary>
    /// A named tax with its rate in percent.
    /// </summary>
    public class TaxItem : Identifiable
    {
        public virtual string Name { get; set; }
        public virtual decimal TaxValue { get; set; }
    }
}
