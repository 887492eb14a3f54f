/*
 * Serializable medical record linked to an appointment by ApptId and to a customer by CustId, with
 * free-text sections. FileIds is a single string, so all of a record's file ids share it.
 */
using System;

namespace Dto
{
    [Serializable]
    public class MedicalRecordDto : IdentifiableDto
    {
        public string ApptId { get; set; }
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
