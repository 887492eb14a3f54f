using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;
using System;

namespace AppEventHandler.Handler
{
    /// <summary>
    /// Lists or deletes messages; any other event name returns an empty result.
    /// </summary>
    public class MsgEventHandler : AppEventHandler.Base.IGenericEventHandler<IGenericEvent>
    {
        public MsgService msgService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            MsgEvent p = Event as MsgEvent;
            MsgEventResult r = new MsgEventResult(EventResult.Result);

            if(Event.getName().Equals(MsgEvent.LoadAllByAccountId))
            {
                // Lists the messages whose destination is the given account id.
                r.Msgs = msgService.ListAllMsgByDest(p.AccountId);
            }

            if(Event.getName().Equals(MsgEvent.DeleteMsgById))
            {
                msgService.DeleteById(p.MsgId);
            }
            return r;
        }
    }
}
