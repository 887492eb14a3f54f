/*
 * Contract for processing one IGenericEvent and returning its EventResult.
 */
#region

using AppEvent.Event;

#endregion

namespace AppEvent
{
    public interface IEventController
    {
        EventResult processEvent(IGenericEvent myEvent);
    }
}
