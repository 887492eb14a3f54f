/*
 * Sends appointment and medical-record events to the injected services and fills an
 * ApptEventResult. Merge is the involved path. An appointment already in the database is updated.
 * A new one is first checked against the active resources for its time and VenderId, and it is
 * created only when its primary resource and any secondary resource are free, or when the event
 * says to ignore conflicts. Creates, updates and cancels are followed by an automatic notification
 * built from the reloaded appointment, its client and its resource. Every call is timed, and the
 * elapsed milliseconds are logged at Debug level.
 */
using System;
using System.Collections.Generic;
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using AppResource;
using Common;
using Common.Util;
using Dto;
using Service;

namespace AppEventHandler.Handler
{
    public class ApptEventHandler: IGenericEventHandler<IGenericEvent>
    {
        public IApptService apptService { get; set; }
        public IClientService clientService { get; set; }
        public IResourceService resourceService { get; set; }
        public IMyEventService eventService { get; set; }
        public IMedicalRecordService medicalRecordService { get; set; }

        /// <summary>
        /// A plain field rather than a property, so the container does not inject it and each
        /// handler instance builds its own NotifyService.
        /// </summary>
        public NotifyService notifyService = new NotifyService();

        public EventResult execute(IGenericEvent Event)
        {
            DateTime startTime = DateTime.Now;

            ApptEvent evnt = Event as ApptEvent;
            ApptEventResult result = new ApptEventResult(EventResult.Result);

            if (Event.getName().Equals(ApptEvent.Merge))
            {
                // Whether the appointment exists in the database, not the incoming Id alone,
                // decides between update and create.
                ApptDto apptInDb = apptService.getApptById(evnt.Appt.Id);

                if (apptInDb != null)
                {
                    //this is an update
                    apptService.updateAppt(evnt.Appt, evnt.Op);
                    // The appointment is reloaded after the update so the notification reflects
                    // what was stored.
                    notifyService.AutoNotifyAppt(NotifyEventType.Modify,
                        apptService.getApptById(apptInDb.Id),
                        clientService.FindPatientById(evnt.Appt.ClientId),
                        resourceService.findResourceById(evnt.Appt.ResourceId));
                }
                else
                {
                    if (!evnt.IgnoreConflict)
                    {
                        bool foundInFirstColumn = false;
                        // With no secondary resource there is nothing to check, so this flag
                        // starts true and only the primary resource must be found free.
                        bool foundSecondColumn = (evnt.Appt.SecResourceId == null);

                        //check the resources of this appt both working
                        IList<ResourceInfoDto> resources
                            = resourceService.getActiveResources(evnt.Appt.StartTime, evnt.Appt.EndTime, evnt.Appt.VenderId);
                        // A resource counts as found only if it is in the active list and has
                        // neither an appointment nor a working-hour conflict; a resource missing
                        // from the list leaves its flag false. Names of busy resources build Msg
                        // with the primary's name in front and the secondary's after a space.
                        // Starting from an empty or null Msg, conflicts on A (primary) and B
                        // (secondary) give "A B" whichever comes first in the list.
                        foreach (ResourceInfoDto resourceInfoDto in resources)
                        {
                            if (resourceInfoDto.Id.Equals(evnt.Appt.ResourceId))
                            {
                                if (!resourceInfoDto.ApptConflict && !resourceInfoDto.WorkingHourConflict)
                                    foundInFirstColumn = true;
                                else
                                {
                                    result.Msg = resourceInfoDto.FullName + result.Msg;
                                }
                            }

                            if (!foundSecondColumn && resourceInfoDto.Id.Equals(evnt.Appt.SecResourceId))
                            {
                                if (!resourceInfoDto.ApptConflict && !resourceInfoDto.WorkingHourConflict)
                                    foundSecondColumn = true;
                                else result.Msg = result.Msg + " " + resourceInfoDto.FullName;
                            }

                            // Scanning stops once both resources are confirmed free.
                            if (foundInFirstColumn && foundSecondColumn) break;
                        }

                        if (!foundInFirstColumn || !foundSecondColumn)
                        {
                            //one not found
                            result.FoundApptConflict = true;
                        }
                    }

                    // IgnoreConflict skips the check entirely, so the appointment is created even
                    // if its resources are busy. Otherwise a found conflict leaves it uncreated,
                    // and only the flag and Msg report why.
                    if (evnt.IgnoreConflict || !result.FoundApptConflict)
                    {
                        apptService.createAppt(evnt.Appt, evnt.Op);
                        notifyService.AutoNotifyAppt(NotifyEventType.Create,
                            apptService.getApptById(evnt.Appt.Id),
                            clientService.FindPatientById(evnt.Appt.ClientId),
                            resourceService.findResourceById(evnt.Appt.ResourceId));
                    }
                }

                // The item is read back after either path, including when creation was skipped
                // because of a conflict.
                result.Item = apptService.getApptItemById(evnt.Appt.Id);
            }

            if (Event.getName().Equals(ApptEvent.FindItem))
            {
                result.Item = apptService.getApptItemById(evnt.Id);
            }

            if (Event.getName().Equals(ApptEvent.FindItems))
            {
                result.Items = apptService.findAppts(evnt.StartDate, evnt.EndDate,
                    evnt.ColumnId, evnt.CustId, evnt.Status, evnt.LocationId, evnt.IncludeSecResource,evnt.ServiceId,
                    evnt.CustName, evnt.CustTelEmail);
                if (evnt.LoadEvents)
                {
                    // Both dates must be set when LoadEvents is true, since .Value throws on null.
                    // The end is moved to midnight after the end date's day, so an end of 14:30
                    // still loads events for the rest of that day.
                    result.Evnts = eventService.getParsedEvents(evnt.StartDate.Value, evnt.EndDate.Value.Date.AddDays(1), evnt.LocationId);
                }
            }

            if (Event.getName().Equals(ApptEvent.FindItemsInProcess))
            {
                result.Items = apptService.findApptsInProcessing(evnt.StartDate, evnt.EndDate,
                                                         evnt.ColumnId, evnt.CustId,evnt.LocationId);
            }

            if (Event.getName().Equals(ApptEvent.CheckIn))
            {
                apptService.CheckInAppt(evnt.Id, evnt.Op);
            }

            if (Event.getName().Equals(ApptEvent.Close))
            {
                result.SaleRecordId = apptService.CloseAppt(evnt.Id, evnt.Op);
            }

            if (Event.getName().Equals(ApptEvent.Cancel))
            {
                apptService.CancelAppt(evnt.Id, evnt.Op);
                notifyService.AutoNotifyAppt(NotifyEventType.Cancel,
                        apptService.getApptById(evnt.Appt.Id),
                        clientService.FindPatientById(evnt.Appt.ClientId),
                        resourceService.findResourceById(evnt.Appt.ResourceId));
            }

            if (Event.getName().Equals(ApptEvent.Exist))
            {
                result.Exist = apptService.apptExist(evnt.Id);

            }

            if (Event.getName().Equals(ApptEvent.Reopen))
            {
                apptService.ReopenAppt(evnt.Id, evnt.Op);

            }

            if(Event.getName().Equals(ApptEvent.FindByInvoice))
            {
                result.Items = apptService.findApptsByInvoice(evnt.InvoiceId);
            }

            if(Event.getName().Equals(ApptEvent.FindHistoryItemsByCustId))
            {
                result.HistoryItems = medicalRecordService.getByCustId(evnt.CustId);   
            }

            if(Event.getName().Equals(ApptEvent.GetMedicalRecordByApptId))
            {
                result.HistoryItem = medicalRecordService.getByApptId(evnt.Id);
            }

            if (Event.getName().Equals(ApptEvent.GetMedicalRecordById))
            {
                result.MedicalRecord = medicalRecordService.getByRecordId(evnt.MedicalRecordId);
            }

            if(Event.getName().Equals(ApptEvent.MergeMedicalRecord))
            {
                medicalRecordService.createOrUpdateMedicalRecord(evnt.MedicalRecord, evnt.Op);
            }

            // The elapsed time covers the whole dispatch, including service calls and
            // notifications.
            DateTime endTime = DateTime.Now;
            AppUtil.Log(LogLevel.Debug, "Time used: " + endTime.Subtract(startTime).TotalMilliseconds, "ApptEventHandler " + Event.getName());

            return result;
        }
    }
}
