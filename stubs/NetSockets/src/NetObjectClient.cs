// Stand-in for the NetSockets library (object messages over TCP), used because NetSockets is not
// served. NetObjectClient is the client side of NetObjectServer: it connects, sends NetObject
// values and raises OnReceived for each one the server sends back, read on its own thread.
// OnDisconnected is raised once when the connection ends (closed by either side, or refused by
// the server because its client limit is reached).
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NetSockets
{
    public class NetObjectClient
    {
        private NetObjectStream stream;

        public event NetClientReceivedEventHandler<NetObject> OnReceived;
        public event NetClientDisconnectedEventHandler OnDisconnected;

        /// <summary>Connects to the server; throws SocketException when it cannot be reached.</summary>
        public void Connect(IPAddress address, int port)
        {
            var client = new TcpClient(address.AddressFamily);
            try
            {
                client.Connect(address, port);
            }
            catch (Exception)
            {
                client.Close();
                throw;
            }
            var s = new NetObjectStream(client);
            var g = Guid.NewGuid();
            stream = s;
            new Thread(() => ReadLoop(g, s)) { IsBackground = true, Name = "NetObjectClient" }.Start();
        }

        /// <summary>Sends one object; throws when not connected or the connection fails.</summary>
        public void Send(NetObject data)
        {
            var s = stream;
            if (s == null)
            {
                throw new InvalidOperationException("Not connected.");
            }
            s.Send(data);
        }

        private void ReadLoop(Guid g, NetObjectStream s)
        {
            s.ReceiveAll(data =>
            {
                var h = OnReceived;
                if (h != null) h(this, new NetClientReceivedEventArgs<NetObject>(g, data));
            });
            s.Close();
            var d = OnDisconnected;
            if (d != null) d(this, new NetClientDisconnectedEventArgs(g));
        }
    }
}
