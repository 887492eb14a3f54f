/*
 * Holds one medical record as a tracked entity, linked to a customer and to an appointment by id
 * strings. The remaining fields are free-text sections of the record, each a plain string that
 * this class never checks for length or format. MedicalRecordDao finds records by either id.
 */
using Dao.Generic;
using System;

namespace Dao
{
    public class MedicalRecord : Trackable
    {
        /// <summary>
        /// Appointment id; MedicalRecordDao.findByApptId expects at most one record per appointment
        /// and throws if it finds more.
        /// </summary>
        private string _ApptId;
        /// <summary>
        /// Customer id used to list all of a customer's records, newest first.
        /// </summary>
        private string _CustId;
        private string _Presentation;
        private string _MedicalHistory;
        private string _CurrentMedications;
        private string _PhysicalExam;
        private string _ConfirmatoryTests;
        private string _HospitalCourse;
        private string _SubsequentCourse;
        private string _Commentary;
        /// <summary>
        /// File references are kept together in one string; this class neither splits nor validates
        /// it.
        /// </summary>
        private string _FileIds;

        public virtual String ApptId
        {
            get { return _ApptId; }
            set { _ApptId = value; }
        }

        public virtual String CustId
        {
            get { return _CustId; }
            set { _CustId = value; }
        }

        public virtual String Presentation
        {
            get { return _Presentation; }
            set { _Presentation = value; }
        }

        public virtual String MedicalHistory
        {
            get { return _MedicalHistory; }
            set { _MedicalHistory = value; }
        }

        public virtual String CurrentMedications
        {
            get { return _CurrentMedications; }
            set { _CurrentMedications = value; }
        }

        public virtual String PhysicalExam
        {
            get { return _PhysicalExam; }
            set { _PhysicalExam = value; }
        }

        public virtual String ConfirmatoryTests
        {
            get { return _ConfirmatoryTests; }
            set { _ConfirmatoryTests = value; }
        }

        public virtual String HospitalCourse
        {
            get { return _HospitalCourse; }
            set { _HospitalCourse = value; }
        }

        public virtual String SubsequentCourse
        {
            get { return _SubsequentCourse; }
            set { _SubsequentCourse = value; }
        }

        public virtual String Commentary
        {
            get { return _Commentary; }
            set { _Commentary = value; }
        }

        public virtual String FileIds
        {
            get { return _FileIds; }
            set { _FileIds = value; }
        }
    }
}
