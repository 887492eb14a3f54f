/*
 * Declares dynamic properties. A model's field definitions can be read and replaced, and each
 * instance's entries can be read and updated. GetAllEntries returns every entry of a model as a
 * nested dictionary with string keys and DyEntryDto values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dto;
using Dao;
using Common;
namespace Service
{
    public interface IDyPropertyService
    {
        void UpdatePropertiesForModel(String modelName, IList<DyFieldDto> fields);
        IList<DyFieldDto> GetModelFields(String modelName);

        IList<DyProperty> GetEntriesByInstanceId(string modelName, string instanceId);
        void UpdateEntriesForInstance(IList<DyProperty> entries, string instanceId);

        Dictionary<string,Dictionary<String,DyEntryDto>> GetAllEntries(String modelName);
     
    }
}
