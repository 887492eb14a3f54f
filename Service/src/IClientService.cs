/*
 * Declares patient operations: a check whether a patient number is taken, which returns a string
 * rather than a bool, and listing, counting, adding, finding, searching, removing and updating
 * patients. It also declares creating a sample client for a vender and reading the refer and label
 * lists.
 */
using Common;
using Dao;
using Dto;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Service
{
    public interface IClientService
    {
        string IsPatientNoTaken(Int32 patientNo);

        IList<ClientDto> GetAllPatients();

        Int32 GetRecordsCount();

        string AddNewPaitent(ClientDto client, string op);

        ClientDto FindPatientById(string id);

        IList<ClientItem> Search(String name, Int32 clientNo, String fileNo, String tel, ClientStatus status);

        void RemovePatientById(string id);

        void UpdatePatient(ClientDto client, string op);

        void CreateSampleClient(String venderId);

        IList<string> getReferList();
        IList<string> getLabelList();

        int getClientCount();
    }
}
