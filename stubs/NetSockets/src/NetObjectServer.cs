// Stand-in for the NetSockets library (object messages over TCP), used because NetSockets is not
// served. NetObjectServer listens on a TCP port, keeps one NetObjectStream per client (keyed by a
// Guid), reads each client on its own thread and raises OnReceived for every NetObject. A client
// that would go past the limit given to Start is rejected and its connection closed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NetSockets
{
    public class NetObjectServer
    {
        private readonly object sync = new object();
        private readonly Dictionary<Guid, NetObjectStream> streams = new Dictionary<Guid, NetObjectStream>();
        private TcpListener listener;
        private int maxClients;
        private volatile bool online;

        public event NetStartedEventHandler OnStarted;
        public event NetStoppedEventHandler OnStopped;
        public event NetClientAcceptedEventHandler OnClientAccepted;
        public event NetClientRejectedEventHandler OnClientRejected;
        public event NetClientConnectedEventHandler OnClientConnected;
        public event NetClientDisconnectedEventHandler OnClientDisconnected;
        public event NetClientReceivedEventHandler<NetObject> OnReceived;

        /// <summary>Receive buffer size of each client socket, in bytes (0 keeps the system's).</summary>
        public int ReciverBufferSize { get; set; }

        public NetEchoMode EchoMode { get; set; }

        public bool IsOnline
        {
            get { return online; }
        }

        /// <summary>A copy of the connected clients' streams, taken now.</summary>
        public Dictionary<Guid, NetObjectStream> ClientStreams
        {
            get
            {
                lock (sync)
                {
                    return new Dictionary<Guid, NetObjectStream>(streams);
                }
            }
        }

        /// <summary>The connected clients' ids, taken now.</summary>
        public IEnumerable<Guid> Clients
        {
            get
            {
                lock (sync)
                {
                    return streams.Keys.ToArray();
                }
            }
        }

        /// <summary>Listens on address:port and accepts up to maxClients clients at a time.
        /// Throws SocketException when the address cannot be bound.</summary>
        public void Start(IPAddress address, int port, int maxClients)
        {
            this.maxClients = maxClients;
            listener = new TcpListener(address, port);
            listener.Start();
            online = true;
            new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "NetObjectServer accept" }.Start();
            var h = OnStarted;
            if (h != null) h(this, new NetStartedEventArgs());
        }

        public void Stop()
        {
            if (!online)
            {
                return;
            }
            online = false;
            listener.Stop();
            DisconnectAll();
            var h = OnStopped;
            if (h != null) h(this, new NetStoppedEventArgs());
        }

        public void DisconnectAll()
        {
            foreach (var guid in Clients)
            {
                DisconnectClient(guid);
            }
        }

        /// <summary>Closes the client's connection; an unknown id is ignored.</summary>
        public void DisconnectClient(Guid guid)
        {
            NetObjectStream stream;
            lock (sync)
            {
                if (!streams.TryGetValue(guid, out stream))
                {
                    return;
                }
            }
            Drop(guid, stream);
        }

        private void AcceptLoop(TcpListener l)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = l.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // the listener was stopped
                }
                if (ReciverBufferSize > 0)
                {
                    client.ReceiveBufferSize = ReciverBufferSize;
                }

                Guid guid = Guid.NewGuid();
                var accepted = OnClientAccepted;
                if (accepted != null) accepted(this, new NetClientAcceptedEventArgs(guid));

                NetObjectStream stream = null;
                lock (sync)
                {
                    if (online && streams.Count < maxClients)
                    {
                        stream = new NetObjectStream(client);
                        streams[guid] = stream;
                    }
                }
                if (stream == null)
                {
                    client.Close();
                    var rejected = OnClientRejected;
                    if (rejected != null) rejected(this, new NetClientRejectedEventArgs(guid));
                    continue;
                }

                var connected = OnClientConnected;
                if (connected != null) connected(this, new NetClientConnectedEventArgs(guid));
                new Thread(() => ReadLoop(guid, stream)) { IsBackground = true, Name = "NetObjectServer client " + guid }.Start();
            }
        }

        private void ReadLoop(Guid guid, NetObjectStream stream)
        {
            stream.ReceiveAll(data =>
            {
                var h = OnReceived;
                if (h != null) h(this, new NetClientReceivedEventArgs<NetObject>(guid, data));
            });
            Drop(guid, stream);
        }

        /// <summary>Removes and closes one client; OnClientDisconnected is raised once per client.</summary>
        private void Drop(Guid guid, NetObjectStream stream)
        {
            bool removed;
            lock (sync)
            {
                NetObjectStream current;
                removed = streams.TryGetValue(guid, out current) && current == stream && streams.Remove(guid);
            }
            stream.Close();
            if (removed)
            {
                var h = OnClientDisconnected;
                if (h != null) h(this, new NetClientDisconnectedEventArgs(guid));
            }
        }
    }
}
