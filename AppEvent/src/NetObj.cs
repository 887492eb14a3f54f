/*
 * Carries one message between client and server: a success flag, a message, a token and a payload
 * kept as base64 text in Data. encodePayload binary-serializes any object into Data. parseToEvent
 * and parseToResult reverse that: they decode the base64, deserialize through a PayloadBinder and
 * cast to an event or a result. Both readers return null when Data is empty, and also when
 * deserialization or the cast throws. Malformed base64 is not caught, since the decode runs before
 * the try.
 */
using AppEvent;
using AppEvent.Event;
using AppEvent.Result;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using Dto;



namespace AppEvent
{
    public class NetObj
    {
        bool _Success ; string _Data ; string _Msg ; string _Token ;

        public bool Success { get { return _Success; } set { _Success = value; } }
        public string Data { get { return _Data; } set { _Data = value; } }
        public string Msg { get { return _Msg; } set { _Msg = value; } }
    
        public string Token { get { return _Token; } set { _Token = value; } }


        /// <summary>
        /// The object graph must be serializable by BinaryFormatter. Whatever the formatter throws
        /// propagates, and Data is replaced only after serialization succeeds.
        /// </summary>
        public void encodePayload(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();

                formatter.Serialize(ms, obj);
                this.Data = Convert.ToBase64String(ms.ToArray());
                
            }
        }

        public Event.IGenericEvent parseToEvent()
        {
            if (string.IsNullOrEmpty(this.Data)) return null;
            byte[] bytes = Convert.FromBase64String(this.Data);

            using (MemoryStream msDecode = new MemoryStream(bytes, 0, bytes.Length))
            {
                msDecode.Write(bytes, 0, bytes.Length);
                msDecode.Position = 0;
                try
                {
					// The binder decides how the type names stored in the stream map to types
					// during deserialization.
					BinaryFormatter formatter = new BinaryFormatter { Binder = new PayloadBinder() };

                    return (Event.IGenericEvent)formatter.Deserialize(msDecode);
                }
                catch
                {
                    // Any failure turns into null, including a payload whose type is not an
                    // IGenericEvent, which fails the cast.
                    return null;
                }
            }

        }
        
        public Event.EventResult parseToResult()
        {
            if (string.IsNullOrEmpty(this.Data)) return null;
            byte[] bytes = Convert.FromBase64String(this.Data);

            using (MemoryStream msDecode = new MemoryStream(bytes, 0, bytes.Length))
            {
                msDecode.Write(bytes, 0, bytes.Length);
                msDecode.Position = 0;
                try
                {
					BinaryFormatter formatter = new BinaryFormatter { Binder = new PayloadBinder() };

                    return (Event.EventResult)formatter.Deserialize(msDecode);
                }
                catch
                {
                    // As in parseToEvent, a payload that is not an EventResult, or that fails to
                    // deserialize, yields null.
                    return null;
                }
            }
        }

    }

}
