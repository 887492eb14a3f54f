// Stand-in for the NetSockets library (object messages over TCP), used because NetSockets is not
// served. The event arguments and handlers that NetObjectServer and NetObjectClient raise; each
// client is known by the Guid the server gave it when it was accepted.
using System;

namespace NetSockets
{
    public delegate void NetStartedEventHandler(object sender, NetStartedEventArgs e);
    public delegate void NetStoppedEventHandler(object sender, NetStoppedEventArgs e);
    public delegate void NetClientAcceptedEventHandler(object sender, NetClientAcceptedEventArgs e);
    public delegate void NetClientRejectedEventHandler(object sender, NetClientRejectedEventArgs e);
    public delegate void NetClientConnectedEventHandler(object sender, NetClientConnectedEventArgs e);
    public delegate void NetClientDisconnectedEventHandler(object sender, NetClientDisconnectedEventArgs e);
    public delegate void NetClientReceivedEventHandler<T>(object sender, NetClientReceivedEventArgs<T> e);

    public class NetStartedEventArgs : EventArgs
    {
    }

    public class NetStoppedEventArgs : EventArgs
    {
    }

    /// <summary>A connection came in; it is connected or rejected next.</summary>
    public class NetClientAcceptedEventArgs : EventArgs
    {
        public NetClientAcceptedEventArgs(Guid guid) { Guid = guid; }

        public Guid Guid { get; private set; }
    }

    /// <summary>A connection was refused because the server already holds its client limit.</summary>
    public class NetClientRejectedEventArgs : EventArgs
    {
        public NetClientRejectedEventArgs(Guid guid) { Guid = guid; }

        public Guid Guid { get; private set; }
    }

    public class NetClientConnectedEventArgs : EventArgs
    {
        public NetClientConnectedEventArgs(Guid guid) { Guid = guid; }

        public Guid Guid { get; private set; }
    }

    public class NetClientDisconnectedEventArgs : EventArgs
    {
        public NetClientDisconnectedEventArgs(Guid guid) { Guid = guid; }

        public Guid Guid { get; private set; }
    }

    public class NetClientReceivedEventArgs<T> : EventArgs
    {
        public NetClientReceivedEventArgs(Guid guid, T data)
        {
            Guid = guid;
            Data = data;
        }

        public Guid Guid { get; private set; }

        public T Data { get; private set; }
    }

    /// <summary>Only None is offered: the server echoes nothing back by itself.</summary>
    public enum NetEchoMode
    {
        None
    }
}
