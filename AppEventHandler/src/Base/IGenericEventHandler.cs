/*
 * Contract for handlers that run one event and return an EventResult.
 */
using AppEvent.Event;
using AppEvent.Result;

namespace AppEventHandler.Base
{
    public interface IGenericEventHandler<TEvent> where TEvent : IGenericEvent
    {
        EventResult execute(TEvent myEvent);
    }
}
