/*
 * A serializable text value of one field (FieldId) for one instance (InstanceId).
 */
using System;

namespace Dto
{
    [Serializable]
    public class DyEntryDto : IdentifiableDto
    {
        public string FieldId { get; set; }
        public string InstanceId { get; set; }
        public string FieldValue { get; set; }
    }
}
