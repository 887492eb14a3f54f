/*
 * Holds the state every request event carries: a name, an untyped payload, an operation string,
 * login credentials, and flags for encryption, compression, async dispatch and whether a result is
 * expected. The constructor stores the name first. It then checks whether that name appears in the
 * subclass's getAsyncEvents list, so a subclass decides async handling only through that list.
 */
using System;
using System.Linq;
using AppEvent.Event;
using Dto;

namespace AppEvent.Event
{
    [Serializable]
    public abstract class BaseEvent : EventArgs, IGenericEvent
    {
        private String name;
        private Object data;
        public String Op;

        public String UserName;
        public String Pass;
        public String ProdVer;

        public abstract string[] getAsyncEvents();
        public abstract EventResult FaultResult();
        public abstract EventResult SuccessResult();

        /// <summary>
        /// These two flags are only stored and returned by the accessors here. Compression starts
        /// on and encryption starts off.
        /// </summary>
        private Boolean encrypted = false;
        private Boolean compressed = true;

        public Boolean _async = false;
        public Boolean _expectREsult = true; //if no need to expect result, event can be only message

        /// <summary>
        /// getAsyncEvents is called from this constructor, so an override runs before the derived
        /// constructor body and cannot rely on anything that body sets. A null list leaves _async
        /// false. The match is an exact, case-sensitive string comparison.
        /// </summary>
        public BaseEvent(String eventName)
        {
            this.setName(eventName);
            string[] asyncEvents = this.getAsyncEvents();
            if( asyncEvents != null && asyncEvents.Contains(eventName) )
                this.Asycn = true; //make event async if pre-defined async event
        }

        public String getName()
        {
            return this.name;
        }

        public void setName(String name)
        {
            this.name = name;
        }

        public Object getData()
        {
            return this.data;
        }

        public void setData(Object data)
        {
            this.data = data;
        }

        public Boolean isEncrypted()
        {
            return this.encrypted;
        }

        public void setEncrypted(Boolean encrypted)
        {
            this.encrypted = encrypted;
        }

        public Boolean isCompressed()
        {
            return this.compressed;
        }

        public void setCompressed(Boolean compressed)
        {
            this.compressed = compressed;
        }

        public void setOp(string op)
        {
            this.Op = op;
        }

        public Boolean expectResult()
        {
            return this._expectREsult;
        }

        public void setLogiInfo(string userName,string pass,string prodVer)
        {
            this.UserName = userName;
            this.Pass = pass;
            this.ProdVer = prodVer;
        }

        public Boolean isAsync()
        {
            return this._async;
        }

        public Boolean Asycn
        {
            set { this._async = value; }
        }
    }
}
