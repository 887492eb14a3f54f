/*
 * Serves message events by name. Loading puts the messages listed for the event's account id as
 * destination into the result; deleting removes one message by id and returns the result with no
 * message list.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;
using System;

namespace AppEventHandler.Handler
{
    public class MsgEventHandler : AppEventHandler.Base.IGenericEventHandler<IGenericEvent>
    {
        public MsgService msgService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            MsgEvent evnt = Event as MsgEvent;
            MsgEventResult result = new MsgEventResult(EventResult.Result);

            if(Event.getName().Equals(MsgEvent.LoadAllByAccountId))
            {
                result.Msgs = msgService.ListAllMsgByDest(evnt.AccountId);
            }

            if(Event.getName().Equals(MsgEvent.DeleteMsgById))
            {
                msgService.DeleteById(evnt.MsgId);
            }
            return result;
        }
    }
}
