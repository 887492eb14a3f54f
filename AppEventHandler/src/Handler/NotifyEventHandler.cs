/*
 * Queues email notifications for new and cancelled appointments. For either event it checks the
 * notification config first and returns the event's fault result with an error message when email
 * notification is disabled. Otherwise it loads the appointment, its client and its resource, and
 * notifies whichever of the two matches the event's destination id. The two branches differ only
 * in the NotifyEventType passed to the service. Other notify types or event names return the
 * result with no message.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using AppResource;
using Common;
using Dto;
using Service;
using System;

namespace AppEventHandler.Handler
{
    public class NotifyEventHandler : AppEventHandler.Base.IGenericEventHandler<IGenericEvent>
    {
        public NotifyService notifyService { get; set; }

        public IApptService apptService { get; set; }

        public IClientService clientService { get; set; }

        public IResourceService resourceService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            NotifyEvent evnt = Event as NotifyEvent;
            NotifyEventResult result = new NotifyEventResult(EventResult.Result);

            if (evnt.getName().Equals(NotifyEvent.ApptNew))
            {
                if (evnt.NotifyType.Equals(NotifyType.Email))
                {
                    NotifyCfg cfg = notifyService.getNotifyCfg();
                    if (!cfg.EmailCfg.IsEnabled)
                    {
                        // The event's fault result replaces the normal result here, so nothing is
                        // looked up or sent while email is off.
                        EventResult fault = evnt.FaultResult();
                        fault.Msg = SchedulerResource.Err_EmailNotifyNotEnabled;
                        return fault;
                    }

                    ApptDto dto = apptService.getApptById(evnt.ApptId);
                    ClientDto cust = clientService.FindPatientById(dto.ClientId);
                    ResourceInfoDto res = resourceService.findResourceById(dto.ResourceId);

                    // The destination id is compared against both the client id and the resource
                    // id; if it matches both, both are notified and the resource message
                    // overwrites Msg.
                    if (cust.Id.Equals(evnt.DestId))
                    {
                        notifyService.NotifyCustAppt(NotifyEventType.Create, dto, cust, res);
                        // Msg reports that the message is queued, naming the recipient by
                        // NameAndNo for a client or by Display for a resource.
                        result.Msg = String.Format(SchedulerResource.Msg_MessageInQueue, cust.NameAndNo);
                    }

                    if (res.Id.Equals(evnt.DestId))
                    {
                        notifyService.NotifyResourceAppt(NotifyEventType.Create, dto, cust, res);
                        result.Msg = String.Format(SchedulerResource.Msg_MessageInQueue, res.Display);
                    }
                }
            }

            if (evnt.getName().Equals(NotifyEvent.ApptCancel))
            {
                if (evnt.NotifyType.Equals(NotifyType.Email))
                {
                    NotifyCfg cfg = notifyService.getNotifyCfg();
                    if (!cfg.EmailCfg.IsEnabled)
                    {
                        EventResult fault = evnt.FaultResult();
                        fault.Msg = SchedulerResource.Err_EmailNotifyNotEnabled;
                        return fault;
                    }

                    ApptDto dto = apptService.getApptById(evnt.ApptId);
                    ClientDto cust = clientService.FindPatientById(dto.ClientId);
                    ResourceInfoDto res = resourceService.findResourceById(dto.ResourceId);
                    // Destination matching works as for new appointments, only with the Cancel
                    // notification type.
                    if (cust.Id.Equals(evnt.DestId))
                    {
                        notifyService.NotifyCustAppt(NotifyEventType.Cancel, dto, cust, res);
                        result.Msg = String.Format(SchedulerResource.Msg_MessageInQueue, cust.NameAndNo);
                    }

                    if (res.Id.Equals(evnt.DestId))
                    {
                        notifyService.NotifyResourceAppt(NotifyEventType.Cancel, dto, cust, res);
                        result.Msg = String.Format(SchedulerResource.Msg_MessageInQueue, res.Display);
                    }
                }
            }
            return result;
        }
    }
}
