// Stand-in for the NetSockets library (object messages over TCP), used because NetSockets is not
// served. NetObjectStream is one TCP connection that carries NetObject values: each one is
// serialized with BinaryFormatter and framed by a 4-byte length prefix. What arrives is read
// through Binder when the program sets one.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace NetSockets
{
    public class NetObjectStream
    {
        private readonly TcpClient client;
        private readonly BinaryReader reader;
        private readonly BinaryWriter writer;
        private readonly object sendLock = new object();
        private int closed;

        /// <summary>The binder every connection reads with; without one any type is read.</summary>
        public static SerializationBinder Binder;

        internal NetObjectStream(TcpClient client)
        {
            this.client = client;
            NetworkStream stream = client.GetStream();
            reader = new BinaryReader(stream);
            writer = new BinaryWriter(stream);
            EndPoint = client.Client.RemoteEndPoint;
        }

        /// <summary>The remote end of the connection.</summary>
        public EndPoint EndPoint { get; private set; }

        /// <summary>True until the connection fails or is closed by either side.</summary>
        public bool IsActive
        {
            get { return closed == 0 && client.Connected; }
        }

        /// <summary>Sends one object; safe to call from several threads.</summary>
        public void Send(NetObject data)
        {
            byte[] body;
            using (var ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, data);
                body = ms.ToArray();
            }
            lock (sendLock)
            {
                try
                {
                    writer.Write(body.Length);
                    writer.Write(body);
                    writer.Flush();
                }
                catch (Exception)
                {
                    Close();
                    throw;
                }
            }
        }

        /// <summary>Blocks until one object arrives; null when the other side has closed.</summary>
        internal NetObject Receive()
        {
            int length;
            try
            {
                length = reader.ReadInt32();
            }
            catch (EndOfStreamException)
            {
                return null;
            }
            byte[] body = reader.ReadBytes(length);
            if (body.Length < length)
            {
                return null;
            }
            using (var ms = new MemoryStream(body))
            {
                return (NetObject)new BinaryFormatter { Binder = Binder }.Deserialize(ms);
            }
        }

        /// <summary>
        /// Hands each object that arrives to received until the other side closes; a broken
        /// connection, a frame that does not deserialize, or a failing handler also ends it.
        /// </summary>
        internal void ReceiveAll(Action<NetObject> received)
        {
            try
            {
                NetObject data;
                while ((data = Receive()) != null)
                {
                    received(data);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Closes the connection; true only for the call that closed it.</summary>
        internal bool Close()
        {
            if (Interlocked.Exchange(ref closed, 1) == 1)
            {
                return false;
            }
            try
            {
                client.Client.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            client.Close();
            return true;
        }
    }
}
