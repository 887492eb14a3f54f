/*
 * A serializable flat row that carries appointment fields and medical-record fields side by side.
 * RecordId identifies the record. Presentation through FileIds have the same names and types as
 * MedicalRecordDto's properties, so values can be copied across by name.
 */
using System;

namespace Dto
{
    /// <summary>An appointment of a customer together with its medical record (MedicalRecordService).</summary>
    [Serializable]
    public class ApptHistoryItem : IdentifiableDto
    {
        public int ApptNo { get; set; }
        public string ResourceId { get; set; }
        public string ServiceName { get; set; }
        /// <summary>
        /// StartTime and EndTime are value types: when unset they hold DateTime.MinValue, not null.
        /// </summary>
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Remark { get; set; }
        public string ProvidedBy { get; set; }
        public string SecResourceId { get; set; }
        public string AssitBy { get; set; }
        public string VenderId { get; set; }
        public string VenderName { get; set; }
        public string ClientId { get; set; }
        public string RecordId { get; set; }
        public string CustId { get; set; }
        public string Presentation { get; set; }
        public string MedicalHistory { get; set; }
        public string CurrentMedications { get; set; }
        public string PhysicalExam { get; set; }
        public string ConfirmatoryTests { get; set; }
        public string HospitalCourse { get; set; }
        public string SubsequentCourse { get; set; }
        public string Commentary { get; set; }
        public string FileIds { get; set; }
    }
}
