/*
 * Declares the contract for services held as ServiceDto records: lookup by id, full and active
 * listings, optionally narrowed by category id, create, update, delete, an existence check by id,
 * and creation of a sample service.
 */
using System;
using System.Collections.Generic;
using Dao;
using Dto;

namespace Service
{
    public interface IMyServService
    {
        ServiceDto getServiceById(string id);
        IList<ServiceDto> findAllServices();
        IList<ServiceDto> findActiveServices();
        void deleteServiceById(string id);
        void createService(ServiceDto data);
        void updateService(ServiceDto data);
        Boolean serviceExist(string Id);


        IList<ServiceDto> findActiveServicesByCat(string catId);
        IList<ServiceDto> findAllServicesByCat(string catId);

        /// <summary>
        /// called by other services
        /// </summary>
        void createSampleService();
    }
}
