/*
 * Declares medical records: create or update one, read it by record id, and read appointment
 * history items by customer or by appointment.
 */
using System;
using Dto;
using Dao;
using System.Collections.Generic;
using Common;

namespace Service
{
    public interface IMedicalRecordService
    {
        void createOrUpdateMedicalRecord(MedicalRecordDto record, String op);

        IList<ApptHistoryItem> getByCustId(string custId);

        ApptHistoryItem getByApptId(string apptId);

        MedicalRecordDto getByRecordId(string id);
    }
}
