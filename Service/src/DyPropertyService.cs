using System;
using System.Collections.Generic;
using System.Linq;
using Common.Util;
using Dao;
using Dao.Generic;
using Dto;

namespace Service
{
    /// <summary>
    /// Dynamic fields: a model name (e.g. "CLIENT") owns a list of DyField definitions, and each
    /// instance of the model (e.g. a client id) holds one DyEntry value per field.
    /// </summary>
    public class DyPropertyService : IDyPropertyService
    {
        public IDyFieldDao dyFieldDao { get; set; }

        public IDyEntryDao dyEntryDao { get; set; }

        /// <summary>
        /// Replaces the model's field list with the given one. A field keeps its id, so the values
        /// already stored for it stay with it.
        /// </summary>
        [UnitOfWork]
        public void UpdatePropertiesForModel(String modelName, IList<DyFieldDto> fields)
        {
            dyFieldDao.RemoveByModelName(modelName);
            foreach (DyFieldDto dto in fields)
            {
                DyField field = dto.TranslateTo<DyField>();
                field.ModelName = modelName;
                dyFieldDao.Save(field);
            }
        }

        public IList<DyFieldDto> GetModelFields(String modelName)
        {
            return dyFieldDao.ListByModelName(modelName).Select(f => f.TranslateTo<DyFieldDto>()).ToList();
        }

        /// <summary>
        /// One property per field of the model, in field order, holding the instance's value or
        /// null where it has none (so a new instance gets every field, empty).
        /// </summary>
        [UnitOfWork]
        public IList<DyProperty> GetEntriesByInstanceId(string modelName, string instanceId)
        {
            IList<DyEntry> entries = dyEntryDao.GetByInstanceId(instanceId);
            IList<DyProperty> props = new List<DyProperty>();
            foreach (DyField field in dyFieldDao.ListByModelName(modelName))
            {
                DyEntry entry = entries.FirstOrDefault(e => e.FieldId == field.Id);
                props.Add(new DyProperty
                {
                    FieldId = field.Id,
                    DisplayLabel = field.Label,
                    FieldValue = entry == null ? null : entry.FieldValue
                });
            }
            return props;
        }

        /// <summary>
        /// Stores each property's value for the instance, updating the value it already has for
        /// that field. No list (a client made without dynamic fields) stores nothing.
        /// </summary>
        [UnitOfWork]
        public void UpdateEntriesForInstance(IList<DyProperty> entries, string instanceId)
        {
            if (entries == null) return;
            IList<DyEntry> stored = dyEntryDao.GetByInstanceId(instanceId);
            foreach (DyProperty prop in entries)
            {
                DyEntry entry = stored.FirstOrDefault(e => e.FieldId == prop.FieldId);
                if (entry == null)
                {
                    dyEntryDao.Save(new DyEntry { FieldId = prop.FieldId, InstanceId = instanceId, FieldValue = prop.FieldValue });
                }
                else
                {
                    entry.FieldValue = prop.FieldValue;
                    dyEntryDao.Update(entry);
                }
            }
        }

        /// <summary>
        /// Every stored value of the model's fields, keyed by instance id and then by field id.
        /// </summary>
        public Dictionary<string, Dictionary<String, DyEntryDto>> GetAllEntries(String modelName)
        {
            string qry = "select e.ID, e.FIELDID, e.INSTANCEID, e.FIELDVALUE from DYENTRY e join DYFIELD f on f.ID = e.FIELDID where f.MODELNAME = :modelName";
            IDictionary<string, object> paras = new Dictionary<string, object> { { "modelName", modelName } };
            Dictionary<string, Dictionary<string, DyEntryDto>> all = new Dictionary<string, Dictionary<string, DyEntryDto>>();
            foreach (object[] row in dyEntryDao.QueryList(qry, paras))
            {
                DyEntryDto dto = new DyEntryDto
                {
                    Id = row[0] as string,
                    FieldId = row[1] as string,
                    InstanceId = row[2] as string,
                    FieldValue = row[3] as string
                };
                if (!all.ContainsKey(dto.InstanceId))
                    all.Add(dto.InstanceId, new Dictionary<string, DyEntryDto>());
                all[dto.InstanceId][dto.FieldId] = dto;
            }
            return all;
        }
    }
}
