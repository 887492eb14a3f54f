/*
 * Handles service catalogue events: it merges a service record, or reads active, all, single or
 * per-category services into a MyServEventResult. The event is cast to MyServEvent, and each name
 * check runs in sequence against servService and catService, which must be set before execute.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Dto;
using Service;
using System;

namespace AppEventHandler.Handler
{
    public class MyServEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IMyServService servService { get; set; }
        public IProdCatService catService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            MyServEvent myEvent = Event as MyServEvent;
            MyServEventResult result = new MyServEventResult(EventResult.Result);

            // Merge is an upsert keyed by Service.Id: an existing service is updated, otherwise a
            // new one is created. Only a newly created service is linked to CatId, and only when
            // CatId is not null. Updates never touch category links.
            if(Event.getName().Equals(MyServEvent.Merge))
            {
                if (servService.serviceExist(myEvent.Service.Id))
                    servService.updateService(myEvent.Service);
                else
                {
                    servService.createService(myEvent.Service);
                    if (myEvent.CatId != null)
                    {
                        // default cat Id
                        catService.addProdToCat(myEvent.Service.Id, myEvent.CatId);
                    }
                }
            }

            // FindActive
            if(Event.getName().Equals(MyServEvent.FindActive))
            {
                result.Services = servService.findActiveServices();
            }

            // FindById
            if(Event.getName().Equals(MyServEvent.Find))
            {
                result.Service = servService.getServiceById(myEvent.Id);
            }

            // FindAll
            if(Event.getName().Equals(MyServEvent.FindAll))
            {
                result.Services = servService.findAllServices();
            }

            // FindByCatId
            if(Event.getName().Equals(MyServEvent.FindByCatId))
            {
                result.Services = servService.findAllServicesByCat(myEvent.CatId);
            }

            return result;
        }

    }
}
