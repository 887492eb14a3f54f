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
            SysLogEvent p = Event as SysLogEvent;
            SysLogEventResult r = new SysLogEventResult(EventResult.Result);

            if(Event.getName().Equals(SysLogEvent.GetByRefId))
            {
                r.Logs = logService.getLogs(p.RefId);
            }

            if (Event.getName().Equals(SysLogEvent.GetAll))
            {
                r.Logs = logService.getLogs();
            }
            return r;
        }
    }
}
