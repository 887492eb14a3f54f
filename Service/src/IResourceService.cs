using System;
using System.Collections.Generic;
using Dao;
using Dto;

namespace Service
{
    public interface IResourceService
    {
        IList<ResourceItem> getResources();
        /// <summary>
        /// Working hours come as time spans, and can be read for every resource or for one.
        /// </summary>
        IList<TimeSpanInfoDto> getAllWorkingHours();
        IList<TimeSpanInfoDto> getWorkingHoursByResource(string resourceId);
        /// <summary>
        /// Removes every working hour of the resource, so a replacement set can be added one at a
        /// time with addWorkingHour.
        /// </summary>
        void deleteWorkingHours(string resourceId);
        void addWorkingHour(TimeSpanInfoDto data);
        IList<ResourceInfoDto> getAllResources();
        IList<ResourceInfoDto> getActiveResources();
        ResourceInfoDto findResourceById(string id);
        /// <summary>
        /// Update and create report their outcome as a bool.
        /// </summary>
        bool updateResource(ResourceInfoDto data);
        bool createResource(ResourceInfoDto data);
        void InitialByResource(string resourceId, string venderId);

        /// <summary>
        /// create the sample/Admin Resource 
        /// called by VendorService
        /// </summary>
        /// <param name="venderId"></param>
        void CreateSampleResource(String venderId);

        /// <summary>
        /// decrease the priority value, effectively move up in the priority list
        /// </summary>
        /// <param name="id"></param>
        void MoveUpResource(String id);

        /// <summary>
        /// increase the priority value, effectively move down in the priority list
        /// </summary>
        /// <param name="id"></param>
        void MoveDownResource(String id);

        IList<string> getTitles();
        /// <summary>
        /// An overload of getActiveResources, narrowed to an appointment's start and end and a
        /// vendor.
        /// </summary>
        IList<ResourceInfoDto> getActiveResources(DateTime apptStart, DateTime apptEnd, string venderId);
    }
}
