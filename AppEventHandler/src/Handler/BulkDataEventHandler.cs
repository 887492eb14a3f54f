/*
 * Loads everything a schedule view needs in one ColumnsAndAppts request: appointments in the date
 * range, all resources with their distinct titles, and parsed events. Each of the three is fetched
 * on its own thread-pool task, which writes into the shared result. The calling thread waits by
 * polling the three completion flags rather than blocking on the tasks, and it rethrows the first
 * task failure it sees.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Dto;
using Service;

namespace AppEventHandler.Handler
{
    public class BulkDataEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IApptService apptService { get; set; }
        public IClientService clientService { get; set; }
        public IResourceService resourceService { get; set; }

        public IMyEventService eventService { get; set; }

        public NotifyService notifyService = new NotifyService();

        public EventResult execute(IGenericEvent Event)
        {
            BulkDataEvent evnt = Event as BulkDataEvent;
            BulkDataEventResult result = new BulkDataEventResult(EventResult.Result);
            
            if (Event.getName().Equals(BulkDataEvent.ColumnsAndAppts))
            {
                bool apptLoaded = false;
                bool columnsLoaded = false;
                bool evntsLoaded = false;
                

                // Each task writes different properties of result, so no two tasks set the same
                // field.
                Task apptLoad = Task.Factory.StartNew(() =>
                {
                    result.Appts = apptService.findAppts(evnt.StartDate, evnt.EndDate, null, null);
                    apptLoaded = true;

                });

                Task columnsLoad = Task.Factory.StartNew(() =>
                {
                    result.Columns = resourceService.getAllResources();

                    // Used only as a set of the titles seen so far. Titles keep their first-seen
                    // order and null or empty ones are dropped, so resources titled A, empty, B, A
                    // give Titles of A, B.
                    Dictionary<string, string> dicTitles = new Dictionary<string, string>();

                    result.Titles = new List<string>();
                    foreach (var resource in result.Columns)
                    {
                        if (string.IsNullOrEmpty(resource.Title))
                        {
                            continue;
                        }
                        if (!dicTitles.ContainsKey(resource.Title))
                        {
                            dicTitles.Add(resource.Title, resource.Title);
                            result.Titles.Add(resource.Title);
                        }

                    }
                    columnsLoaded = true;

                });

                Task evntsLoad = Task.Factory.StartNew(() =>
                {
                    // Both dates must be set, as .Value throws on null; the end is pushed to
                    // midnight after the end date so the whole last day is included.
                    result.Evnts = eventService.getParsedEvents(evnt.StartDate.Value, evnt.EndDate.Value.Date.AddDays(1), null);
                    evntsLoaded = true;

                });

                DateTime startTime = DateTime.Now;
                // Polls every 20 ms for up to 20 seconds; after the timeout the result is returned
                // with whatever has loaded. A task that threw never sets its flag, so its
                // exception ends the wait as the fault.
                while (true)
                {
                    if (apptLoaded && columnsLoaded && evntsLoaded)
                    {
                        break;
                    }

                    foreach (Task load in new[] { apptLoad, columnsLoad, evntsLoad })
                    {
                        // Task.Exception wraps failures in an AggregateException, and only its
                        // first inner exception is rethrown.
                        if (load.IsFaulted) throw load.Exception.InnerException;
                    }

                    // On timeout the loop ends while any unfinished tasks keep running, and they
                    // may still write into result after it is returned.
                    if ((DateTime.Now - startTime).TotalMilliseconds > 20 * 1000)
                    {
                        break;
                    }
                    Thread.Sleep(20);
                }
            }

          
            
            return result;
        }
    }
}
