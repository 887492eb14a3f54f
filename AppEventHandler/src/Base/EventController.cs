using System;
using AppEvent;
using AppEvent.Event;
using AppEventHandler.Handler;
using Castle.Windsor;

namespace AppEventHandler.Base
{
    /// <summary>
    /// Single entry point for every event: the handler named after the event's class
    /// (AppEventHandler.Handler.[EventClass]Handler) is resolved from one Windsor container for the
    /// process and runs the event. An exception becomes the event's fault result with its message.
    /// </summary>
    public class EventController : IEventController
    {
        static readonly IWindsorContainer container = new WindsorContainer().Install(new HandlerDependencyInstaller());

        public EventResult processEvent(IGenericEvent myEvent)
        {
            try
            {
                Type handlerType = typeof(AppBaseEventHandler).Assembly.GetType(
                    typeof(AppBaseEventHandler).Namespace + "." + myEvent.GetType().Name + "Handler", true);
                var handler = (IGenericEventHandler<IGenericEvent>)container.Resolve(handlerType);
                try
                {
                    return handler.execute(myEvent);
                }
                finally
                {
                    container.Release(handler);
                }
            }
            catch (Exception ex)
            {
                EventResult fault = myEvent.FaultResult();
                fault.Msg = ex.Message;
                return fault;
            }
        }
    }
}
