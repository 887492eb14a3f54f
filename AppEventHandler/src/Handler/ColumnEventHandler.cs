/*
 * Handles resource, or column, requests: lists and lookups, active resources filtered by location
 * and start time, creating or updating a resource together with its working hours, and reordering.
 * Each branch is a separate name check on a ColumnEvent, and results go to Titles, Dtos, Dto,
 * SecDto or Items of a ColumnEventResult.
 */
using System;
using System.Collections.Generic;
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using AppResource;
using Dto;
using Service;

namespace AppEventHandler.Handler
{
    public class ColumnEventHandler :IGenericEventHandler<IGenericEvent>
    {
        public IResourceService resourceService { get; set; }
            
        public EventResult execute(IGenericEvent Event)
        {
            ColumnEvent evnt = Event as ColumnEvent;
            ColumnEventResult result = new ColumnEventResult(EventResult.Result);
     
           

            if (Event.getName().Equals(ColumnEvent.FindTitles))
            {
                result.Titles = resourceService.getTitles();
            }

            if (Event.getName().Equals(ColumnEvent.FindActive))
            {
                IList<ResourceInfoDto> resources = resourceService.getActiveResources();

                List<ResourceInfoDto> filteredResources = new List<ResourceInfoDto>();
                if (resources != null)
                {
                    foreach (ResourceInfoDto dto in resources)
                    {
                        // With neither a location nor a start time the filter is off and every
                        // active resource is kept; if either is given, workAtThisLocation decides
                        // for each resource.
                        if (string.IsNullOrEmpty(evnt.LocationId) && !evnt.ApptStart.HasValue)
                        {
                            filteredResources.Add(dto);
                            continue;
                        }
                        if (dto.workAtThisLocation(evnt.LocationId, evnt.ApptStart))
                            filteredResources.Add(dto);
                    }
                }

                result.Dtos = filteredResources;
            }            

            if (Event.getName().Equals(ColumnEvent.FindActiveAndAvail))
            {
                // Both ApptStart and ApptEnd must be set, since .Value throws on null.
                result.Dtos = resourceService.getActiveResources(evnt.ApptStart.Value, evnt.ApptEnd.Value, evnt.LocationId);
            }


            if (Event.getName().Equals(ColumnEvent.Find))
            {
                result.Dto = resourceService.findResourceById(evnt.Id);

                if (evnt.SecId != null) result.SecDto = resourceService.findResourceById(evnt.SecId);

            }

            if (Event.getName().Equals(ColumnEvent.FindAll))
            {
                result.Items = resourceService.getResources();
            }

            if (Event.getName().Equals(ColumnEvent.FindItems))
            {
                result.Items = resourceService.getResources();
            }

            if (Event.getName().Equals(ColumnEvent.Merge))
            {
                ResourceInfoDto dto = resourceService.findResourceById(evnt.Item.Id);
                if(dto == null)
                {
                    // A negative MaxResources means no limit. The limit applies only to new
                    // resources and is compared with the count of all existing ones: with
                    // MaxResources 5, a count of 5 throws the limit message, while a count of 4
                    // lets the create go ahead.
                    if (evnt.MaxResources >= 0)
                    {
                        int count = resourceService.getAllResources().Count;
                        if (count >= evnt.MaxResources)
                        {
                            throw new Exception(String.Format(SchedulerResource.Err_Msg_ReachColumnLimit, evnt.MaxResources));
                        }
                    }
                    resourceService.createResource(evnt.Item);
                }
                else
                    resourceService.updateResource(evnt.Item);

                // Working hours are replaced, not merged: all existing hours for the resource are
                // deleted and each entry in TimeSpans is added, on update as well as on create, so
                // an empty TimeSpans leaves the resource with none.
                resourceService.deleteWorkingHours(evnt.Item.Id);
                foreach (TimeSpanInfoDto timeSpanInfoDto in evnt.TimeSpans)
                    resourceService.addWorkingHour(timeSpanInfoDto);
            }

            if (Event.getName().Equals(ColumnEvent.MoveUp))
            {
                resourceService.MoveUpResource(evnt.Id);
            }

            if (Event.getName().Equals(ColumnEvent.MoveDown))
            {
                resourceService.MoveDownResource(evnt.Id);
            }

            return result;
        }
    }
}
