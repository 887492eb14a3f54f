using System;
using System.Threading;
using System.Threading.Tasks;
using AppEvent.Event;
using Dto;

namespace ConnProxy
{
    /// <summary>
    /// Sends the client's events to the server through Proxy, at the server (Server, Port) that
    /// LocalCfg names. MySchedular.Com.AppContext's connProxy and localCfg stand for these two.
    /// Whatever goes wrong on the way comes back as the event's fault result with the message.
    /// </summary>
    public class EventDispatcher
    {
        private static readonly EventDispatcher instance = new EventDispatcher();

        public static EventDispatcher Instance
        {
            get { return instance; }
        }

        public MyClientProxy Proxy { get; set; }

        public LocalCfg LocalCfg { get; set; }

        /// <summary>Sends the event and waits for its result.</summary>
        public EventResult Dispatch(IGenericEvent evnt)
        {
            try
            {
                return Proxy.Send(evnt, LocalCfg.Server, LocalCfg.Port);
            }
            catch (Exception e)
            {
                EventResult r = evnt.FaultResult();
                r.Msg = e.Message;
                return r;
            }
        }

        /// <summary>
        /// Sends the event and returns at once; the result goes to resultHandler when it comes, on
        /// the caller's synchronization context (the UI thread) when it has one.
        /// </summary>
        public void Dispatch(IGenericEvent evnt, EventHandler<EventResult> resultHandler)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            Task.Factory.StartNew(() =>
            {
                EventResult r = Dispatch(evnt);
                if (context != null)
                {
                    context.Post(state => resultHandler(this, r), null);
                }
                else
                {
                    resultHandler(this, r);
                }
            });
        }
    }
}
