// Stand-in for the NetSockets library (object messages over TCP), used because NetSockets is not
// served. NetObject is the message: a name and a serializable object, sent with BinaryFormatter.
using System;

namespace NetSockets
{
    [Serializable]
    public class NetObject
    {
        public string Name { get; set; }

        public object Object { get; set; }
    }
}
