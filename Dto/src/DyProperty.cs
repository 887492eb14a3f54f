using System;

namespace Dto
{
    /// <summary>A dynamic field of a customer with its value.</summary>
    [Serializable]
    public class DyProperty
    {
        public string FieldId { get; set; }
        public string DisplayLabel { get; set; }
        public string FieldValue { get; set; }
    }
}
