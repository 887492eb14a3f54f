using System.Collections.Generic;
using System.Net;
using System.Threading;
using AppEvent.Event;
using NetSockets;

namespace ConnProxy
{
    /// <summary>
    /// The client's connection to the server. Each event goes out as a NetObject holding the event,
    /// the way the server's AppViewModel receives it; the server answers each client's events in
    /// turn with a NetObject named "Result", so the answers are matched to the waiting calls in the
    /// order the events were sent. A closed connection is opened again on the next event; with
    /// AutoLogin on, every event carries the login so that the server signs the client in silently.
    /// </summary>
    public class MyClientProxy
    {
        public bool AutoLogin { get; set; }

        public string ReconnUserName { get; set; }

        public string ReconnPass { get; set; }

        public string ProdVer { get; set; }

        /// <summary>The token the server gave at login.</summary>
        public string Token { get; set; }

        private readonly object sendLock = new object();
        private Connection conn;

        /// <summary>
        /// Sends the event to the server at server:port and waits for its result. Throws when the
        /// server cannot be reached; a connection that ends before the result comes gives the
        /// event's fault result.
        /// </summary>
        public EventResult Send(IGenericEvent evnt, string server, int port)
        {
            if (AutoLogin)
            {
                evnt.setLogiInfo(ReconnUserName, ReconnPass, ProdVer);
            }
            Call call = new Call(evnt);
            lock (sendLock)
            {
                if (conn == null || conn.Closed)
                {
                    conn = new Connection(server, port);
                }
                if (conn.Add(call))
                {
                    conn.Client.Send(new NetObject() { Name = evnt.getName(), Object = evnt });
                }
            }
            call.Done.WaitOne();
            return call.Result;
        }

        /// <summary>One TCP connection and the calls that wait for its results, oldest first.</summary>
        private class Connection
        {
            public readonly NetObjectClient Client = new NetObjectClient();
            private readonly Queue<Call> calls = new Queue<Call>();
            public bool Closed;

            public Connection(string server, int port)
            {
                NetObjectStream.Binder = new AppEvent.PayloadBinder(typeof(NetObject).Assembly);
                Client.OnReceived += OnReceived;
                Client.OnDisconnected += OnDisconnected;
                Client.Connect(IPAddress.Parse(server), port);
            }

            /// <summary>Queues the call; false when the connection has already ended, and the
            /// call then has its fault result.</summary>
            public bool Add(Call call)
            {
                lock (calls)
                {
                    if (!Closed)
                    {
                        calls.Enqueue(call);
                        return true;
                    }
                }
                call.Fail();
                return false;
            }

            private void OnReceived(object sender, NetClientReceivedEventArgs<NetObject> e)
            {
                // "Msg" objects are notices the server passes on from other clients; no call waits for them.
                if (!"Result".Equals(e.Data.Name))
                {
                    return;
                }
                Call call = null;
                lock (calls)
                {
                    if (calls.Count > 0)
                    {
                        call = calls.Dequeue();
                    }
                }
                if (call != null)
                {
                    call.Finish((EventResult)e.Data.Object);
                }
            }

            private void OnDisconnected(object sender, NetClientDisconnectedEventArgs e)
            {
                Call[] left;
                lock (calls)
                {
                    Closed = true;
                    left = calls.ToArray();
                    calls.Clear();
                }
                foreach (Call call in left)
                {
                    call.Fail();
                }
            }
        }

        private class Call
        {
            public readonly IGenericEvent Event;
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public EventResult Result;

            public Call(IGenericEvent evnt)
            {
                Event = evnt;
            }

            public void Finish(EventResult result)
            {
                Result = result;
                Done.Set();
            }

            /// <summary>The connection ended before the result came.</summary>
            public void Fail()
            {
                EventResult r = Event.FaultResult();
                r.Msg = "The connection to the server was closed.";
                Finish(r);
            }
        }
    }
}
