/*
 * Turns an event into a Base64 string with BinaryFormatter and back, so the whole event can travel
 * as text.
 */
using System;
using System.IO;
using AppEvent.Event;
using System.Runtime.Serialization.Formatters.Binary;

namespace AppEvent
{
    public class EventUtil
    {
        //序列化
        public static String ObjectToString(AppEvent.Event.IGenericEvent obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, obj);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        //反序列化
        public IGenericEvent StringToObject(String base64String)
        {
            byte[] bytes = Convert.FromBase64String(base64String);
            using (MemoryStream ms = new System.IO.MemoryStream(bytes, 0, bytes.Length))
            {
                // Writing the buffer onto itself leaves the contents unchanged but moves Position
                // to the end, so Position must be reset to 0 before deserializing.
                ms.Write(bytes, 0, bytes.Length);
                ms.Position = 0;
                return (IGenericEvent)new BinaryFormatter().Deserialize(ms);
            }
        }
    }
}
