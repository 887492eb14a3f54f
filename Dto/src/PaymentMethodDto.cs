using System;

namespace Dto
{
    /// <summary>
    /// Holds no logic. Name uniqueness and DoReceive filtering are not enforced in this class.
    /// </summary>
    [Serializable()]
    public class PaymentMethodDto : IdentifiableDto
    {

        /// <summary>
        /// unique name, system could have preset names such as 'COD'
        /// </summary>
        public String Name { get; set; }

        public String Label { get; set; }

        public Boolean IsEnabled { get; set; }


        /// <summary>
        /// this payment method would be in receive list or not, if false, it would not be in the list
        /// </summary>
        public Boolean DoReceive { get; set; }

        public String BkColor { get; set; }

        public String AssoTo { get; set; }

    }
}
