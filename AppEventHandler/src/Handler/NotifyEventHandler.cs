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
    /// <summary>
    /// Queues e-mail notices for new or cancelled appointments to the customer or to the resource
    /// named by DestId.
    /// </summary>
    public class NotifyEventHandler : AppEventHandler.Base.IGenericEventHandler<IGenericEvent>
    {
        public NotifyService notifyService { get; set; }

        public IApptService apptService { get; set; }

        public IClientService clientService { get; set; }

        public IResourceService resourceService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            NotifyEvent p = Event as NotifyEvent;
            NotifyEventResult r = new NotifyEventResult(EventResult.Result);

            // Only e-mail notices are handled; other notify types return the empty result with no
            // message.
            if (p.getName().Equals(NotifyEvent.ApptNew))
            {
                if (p.NotifyType.Equals(NotifyType.Email))
                {
                    NotifyCfg cfg = notifyService.getNotifyCfg();
                    // When e-mail notification is off, a fault result with that reason replaces
                    // the normal result.
                    if (!cfg.EmailCfg.IsEnabled)
                    {
                        EventResult result = p.FaultResult();
                        result.Msg = SchedulerResource.Err_EmailNotifyNotEnabled;
                        return result;
                    }

                    ApptDto dto = apptService.getApptById(p.ApptId);
                    // For a new appointment the customer comes from the appointment itself, and
                    // DestId chooses who gets the notice.
                    ClientDto cust = clientService.FindPatientById(dto.ClientId);
                    ResourceInfoDto res = resourceService.findResourceById(dto.ResourceId);

                    // When DestId matches both the customer and the resource, both are notified
                    // and Msg keeps the resource text.
                    if (cust.Id.Equals(p.DestId))
                    {
                        notifyService.NotifyCustAppt(NotifyEventType.Create, dto, cust, res);
                        r.Msg = String.Format(SchedulerResource.Msg_MessageInQueue, cust.NameAndNo);
                    }

                    if (res.Id.Equals(p.DestId))
                    {
                        notifyService.NotifyResourceAppt(NotifyEventType.Create, dto, cust, res);
                        r.Msg = String.Format(SchedulerResource.Msg_MessageInQueue, res.Display);
                    }
                }
            }

            if (p.getName().Equals(NotifyEvent.ApptCancel))
            {
                if (p.NotifyType.Equals(NotifyType.Email))
                {
                    NotifyCfg cfg = notifyService.getNotifyCfg();
                    if (!cfg.EmailCfg.IsEnabled)
                    {
                        EventResult result = p.FaultResult();
                        result.Msg = SchedulerResource.Err_EmailNotifyNotEnabled;
                        return result;
                    }

                    ApptDto dto = apptService.getApptById(p.ApptId);
                    ClientDto cust = clientService.FindPatientById(dto.ClientId);
                    ResourceInfoDto res = resourceService.findResourceById(dto.ResourceId);
                    if (cust.Id.Equals(p.DestId))
                    {
                        notifyService.NotifyCustAppt(NotifyEventType.Cancel, dto, cust, res);
                        r.Msg = String.Format(SchedulerResource.Msg_MessageInQueue, cust.NameAndNo);
                    }

                    if (res.Id.Equals(p.DestId))
                    {
                        notifyService.NotifyResourceAppt(NotifyEventType.Cancel, dto, cust, res);
                        r.Msg = String.Format(SchedulerResource.Msg_MessageInQueue, res.Display);
                    }
                }
            }
            return r;
        }
    }
}
