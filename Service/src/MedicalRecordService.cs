/*
 * Reads and writes medical records through the injected medicalRecordDao, which must be set before
 * any call, and builds appointment history items. Both history lookups append a condition to
 * historyItemQry, run it through QueryList with named parameters and map the rows with QryToItems.
 * getByApptId then merges in the medical record linked to that appointment.
 */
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
        /// Looks the record up by the DTO's Id. With no match, the whole DTO is translated and
        /// saved as a new entity with creation stamps. Otherwise the stored entity is updated in
        /// place.
        /// </summary>
        public void createOrUpdateMedicalRecord(MedicalRecordDto record, string op) {
            var entity = medicalRecordDao.Get(record.Id);
            if(entity == null) {
                entity = record.TranslateTo<MedicalRecord>();
                entity.CreatedAt = DateTime.Now;
                entity.CreatedBy = op;
                medicalRecordDao.Save(entity);
            } else {
                // Only the fields below are copied from the DTO; every other value on the stored
                // entity, including its creation stamps, keeps what it had.
                entity.MedicalHistory = record.MedicalHistory;
                entity.PhysicalExam = record.PhysicalExam;
                entity.Presentation = record.Presentation;
                entity.SubsequentCourse = record.SubsequentCourse;
                entity.Commentary = record.Commentary;
                entity.ConfirmatoryTests = record.ConfirmatoryTests;
                entity.CurrentMedications = record.CurrentMedications;
                entity.HospitalCourse = record.HospitalCourse;
                entity.CustId = record.CustId;
                entity.FileIds = record.FileIds;
                entity.UpdatedAt = DateTime.Now;
                entity.UpdatedBy = op;
                medicalRecordDao.Update(entity);
            }
        }

        /// <summary>
        /// Returns the customer's appointments that are neither NEW nor CANCELLED, latest start
        /// time first. A null or empty custId yields an empty list without querying.
        /// </summary>
        public IList<ApptHistoryItem> getByCustId(string custId) {
            if (!string.IsNullOrEmpty(custId)) {
                string qry;
                // historyItemQry ends inside its where clause with a trailing space, so the extra
                // condition is joined with "and".
                qry = historyItemQry + "and a.clientid = :custId order by a.starttime desc ";
                var cond = new Dictionary<string, object>();
                cond.Add("custId", custId);
                IList<object[]> rows = medicalRecordDao.QueryList(qry, cond);
                return QryToItems(rows);
            } else
                return new List<ApptHistoryItem>();
        }

        /// <summary>
        /// Maps each row by column position in historyItemQry's select list, so reordering those
        /// columns breaks this mapping. A row with a null apptno, starttime or endtime throws on
        /// the unboxing casts.
        /// </summary>
        private IList<ApptHistoryItem> QryToItems(IList<object[]> qry) {
            IList<ApptHistoryItem> items = new List<ApptHistoryItem>();
            ApptHistoryItem item;
            foreach (object[] row in qry) {
                item = new ApptHistoryItem();
                item.Id = row[0] as string;
                item.ApptNo = (int)row[1];
                item.ResourceId = row[2] as string;
                item.ServiceName = row[3] as string;
                item.StartTime = (DateTime)row[4];
                item.EndTime = (DateTime)row[5];
                item.Remark = row[6] as string;
                // Joins the main staff member's last and first names: last name Smith and first
                // name Ann give "Smith, Ann". With no last name, only the first name is used.
                // AssitBy does the same for the second staff member.
                item.ProvidedBy = row[8] == null ? row[7] as string : (row[8] as string) + ", " + row[7];
                item.SecResourceId = row[9] as string;
                item.AssitBy = row[11] == null ? row[10] as string : (row[11] as string) + ", " + row[10];
                item.VenderId = row[12] as string;
                item.VenderName = row[13] as string;
                item.ClientId = row[14] as string;
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Returns null when no appointment with this id passes historyItemQry's status filter. The
        /// record fields stay unset unless a medical record is linked to the appointment.
        /// </summary>
        public ApptHistoryItem getByApptId(string apptId) {
            string qry;
            qry = historyItemQry + "and a.id = :apptId";
            var cond = new Dictionary<string, object>();
            cond.Add("apptId", apptId);
            IList<ApptHistoryItem> items = QryToItems(medicalRecordDao.QueryList(qry, cond));

            var item = items.Count > 0 ? items[0]:null;
            if(item != null) {
                var record = medicalRecordDao.findByApptId(item.Id);
                if(record != null) {
                    item.RecordId = record.Id;
                    item.CustId = record.CustId;
                    item.Presentation = record.Presentation;
                    item.MedicalHistory = record.MedicalHistory;
                    item.CurrentMedications = record.CurrentMedications;
                    item.PhysicalExam = record.PhysicalExam;
                    item.ConfirmatoryTests = record.ConfirmatoryTests;
                    item.HospitalCourse = record.HospitalCourse;
                    item.SubsequentCourse = record.SubsequentCourse;
                    item.Commentary = record.Commentary;
                    item.FileIds = record.FileIds;
                }
            }
            return item;
        }

        public MedicalRecordDto getByRecordId(string id) {
            var record = medicalRecordDao.Get(id);
            if (record == null) return null;
            return record.TranslateTo<MedicalRecordDto>();
        }

        /// <summary>
        /// Left joins keep appointments that have no vendor or staff, leaving those name columns
        /// null.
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
