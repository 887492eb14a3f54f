using Dao;
using System;
using System.Collections.Generic;
using Common;
using Dto;
using Common.Util;

namespace Service {
    public class MedicalRecordService: IMedicalRecordService {
        public IMedicalRecordDao medicalRecordDao { get; set; }
        
        /// <summary>
        /// The lookup by record.Id decides between insert and update. On insert the whole DTO is
        /// copied and creation stamps are set. On update only the listed fields are overwritten, so
        /// the creation stamps and any fields not listed are kept.
        /// </summary>
        public void createOrUpdateMedicalRecord(MedicalRecordDto record, string op) {
            var r = medicalRecordDao.Get(record.Id);
            if(r == null) {
                r = record.TranslateTo<MedicalRecord>();
                r.CreatedAt = DateTime.Now;
                r.CreatedBy = op;
                medicalRecordDao.Save(r);
            } else {
                r.MedicalHistory = record.MedicalHistory;
                r.PhysicalExam = record.PhysicalExam;
                r.Presentation = record.Presentation;
                r.SubsequentCourse = record.SubsequentCourse;
                r.Commentary = record.Commentary;
                r.ConfirmatoryTests = record.ConfirmatoryTests;
                r.CurrentMedications = record.CurrentMedications;
                r.HospitalCourse = record.HospitalCourse;
                r.CustId = record.CustId;
                r.FileIds = record.FileIds;
                r.UpdatedAt = DateTime.Now;
                r.UpdatedBy = op;
                medicalRecordDao.Update(r);
            }
        }

        public IList<ApptHistoryItem> getByCustId(string custId) {
            if (!string.IsNullOrEmpty(custId)) {
                string qry;
                // The client id is bound as a parameter and not concatenated into the query.
                // Newest appointments come first.
                qry = historyItemQry + "and a.clientid = :custId order by a.starttime desc ";
                var cond = new Dictionary<string, object>();
                cond.Add("custId", custId);
                IList<object[]> rs = (IList<object[]>)medicalRecordDao.QueryList(qry, cond);
                return QryToItems(rs);
            } else
                return new List<ApptHistoryItem>();
        }

        private IList<ApptHistoryItem> QryToItems(IList<object[]> qry) {
            IList<ApptHistoryItem> items = new List<ApptHistoryItem>();
            ApptHistoryItem it;
            foreach (object[] row in qry) {
                it = new ApptHistoryItem();
                it.Id = row[0] as string;
                // The casts to int and DateTime throw if these columns come back null or as
                // another type.
                it.ApptNo = (int)row[1];
                it.ResourceId = row[2] as string;
                it.ServiceName = row[3] as string;
                it.StartTime = (DateTime)row[4];
                it.EndTime = (DateTime)row[5];
                it.Remark = row[6] as string;
                // Columns 7 and 8 hold the provider's first and last name. With a last name the
                // result reads "Last, First"; with no last name it is the first name alone.
                it.ProvidedBy = row[8] == null ? row[7] as string : (row[8] as string) + ", " + row[7];
                it.SecResourceId = row[9] as string;
                // This follows the same "Last, First" rule for the assistant, using columns 10 and
                // 11. When there is no assistant, both names come back null from the left join.
                it.AssitBy = row[11] == null ? row[10] as string : (row[11] as string) + ", " + row[10];
                it.VenderId = row[12] as string;
                it.VenderName = row[13] as string;
                it.ClientId = row[14] as string;
                items.Add(it);
            }

            return items;
        }

        public ApptHistoryItem getByApptId(string apptId) {
            string qry;
            qry = historyItemQry + "and a.id = :apptId";
            var cond = new Dictionary<string, object>();
            cond.Add("apptId", apptId);
            IList<ApptHistoryItem> item = QryToItems((IList<object[]>)medicalRecordDao.QueryList(qry, cond)); ;

            var it = item.Count > 0 ? item[0]:null;
            if(it != null) {
                // The record is looked up by the appointment id of the matched row. When no record
                // exists, the item is returned with only its appointment fields.
                var record = medicalRecordDao.findByApptId(it.Id);
                if(record != null) {
                    it.RecordId = record.Id;
                    it.CustId = record.CustId;
                    it.Presentation = record.Presentation;
                    it.MedicalHistory = record.MedicalHistory;
                    it.CurrentMedications = record.CurrentMedications;
                    it.PhysicalExam = record.PhysicalExam;
                    it.ConfirmatoryTests = record.ConfirmatoryTests;
                    it.HospitalCourse = record.HospitalCourse;
                    it.SubsequentCourse = record.SubsequentCourse;
                    it.Commentary = record.Commentary;
                    it.FileIds = record.FileIds;
                }
            }
            return it;
        }

        public MedicalRecordDto getByRecordId(string id) {
            var record = medicalRecordDao.Get(id);
            if (record == null) return null;
            return record.TranslateTo<MedicalRecordDto>();
        }

        /// <summary>
        /// The column order here must match the row indexes in QryToItems. Left joins keep
        /// appointments that have no vendor, provider or assistant. Callers append "and ..."
        /// clauses, so the string must end with a space.
        /// </summary>
        private string historyItemQry = 
            "select a.id, a.apptno, a.Resourceid, a.servicename, a.starttime, a.endtime, a.remark, ri.FirstName as rFirstName, ri.LastName as rLastName, " 
            + "a.SecResourceId, sri.FirstName as srFirstName, sri.LastName as srLastName, a.VenderId, v.Name as VenderName, a.clientid from Appt a " 
            + "left join VenderCfg v on v.Id = a.VenderId " 
            + "left join ResourceInfo ri on ri.Id = a.ResourceId "
            + "left join ResourceInfo sri on sri.Id = a.SecResourceId "
            + "where a.status <> 'NEW' and a.status <> 'CANCELLED' ";
    }
}
