/*
 * Casts the event to SysLogEvent, then fills Logs from the log service, either by reference id or
 * unfiltered depending on the event name; unmatched names return the empty result.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;
using System;

namespace AppEventHandler.Handler
{
    /// <summary>
    /// Returns system log entries, either for one reference id or all of them.
    /// </summary>
    public class SysLogEventHandler : AppEventHandler.Base.IGenericEventHandler<IGenericEvent>
    {
        public ILogService logService { get; set; }
        public EventResult execute(IGenericEvent Event)
        {
            // The cast yields null for any other event type, and only the GetByRefId branch reads
            // evnt.
            SysLogEvent evnt = Event as SysLogEvent;
            SysLogEventResult result = new SysLogEventResult(EventResult.Result);

            if(Event.getName().Equals(SysLogEvent.GetByRefId))
            {
                result.Logs = logService.getLogs(evnt.RefId);
            }

            if (Event.getName().Equals(SysLogEvent.GetAll))
            {
                result.Logs = logService.getLogs();
            }
            return result;
        }
    }
}
