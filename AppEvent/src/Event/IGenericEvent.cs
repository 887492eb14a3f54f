#region

using AppEvent.Result;

#endregion

namespace AppEvent.Event
{
    /// <summary>
    /// Every accessor here is a get/set method pair rather than a property, so implementers supply
    /// each method explicitly.
    /// </summary>
    public interface IGenericEvent
    {
        /// <summary>
        ///     an op code
        /// </summary>
        string getName();

        /// <summary>
        ///     the op code
        /// </summary>
        /// <param name="name"></param>
        void setName(string name);

        /// <summary>
        /// The payload is typed as object. Its real type depends on the event name, and the
        /// receiver must cast it.
        /// </summary>
        object getData();

        /// <summary>
        /// The interface places no limit on what is stored here, including null.
        /// </summary>
        void setData(object data);

        /// <summary>
        /// These only report flags. The interface itself has no method that encrypts, decrypts,
        /// compresses or expands the data.
        /// </summary>
        bool isEncrypted();

        void setEncrypted(bool encrypted);

        bool isCompressed();

        void setCompressed(bool compressed);

        /// <summary>
        ///     in case a event processor processes different events
        /// </summary>
        /// <param name="op"></param>
        void setOp(string op);

        /// <summary>
        ///     TCP event auth info sent from FE
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="pass"></param>
        /// <param name="prodVer"></param>
        void setLogiInfo(string userName, string pass, string prodVer);

        /// <summary>
        ///     asynchronous communication
        ///     If a sender calls this method, then it don't expect a
        ///     value to be returned from and event processor. i.e. the result
        ///     is null.
        /// </summary>
        /// <returns>true if communication is async</returns>
        bool isAsync();

        /// <summary>
        ///     whether a synchronous communication client
        ///     expects result from the call.
        ///     If it is false, result is nonull
        /// </summary>
        /// <returns></returns>
        bool expectResult();

        /// <returns>the server side exception</returns>
        EventResult FaultResult();

        /// <summary>
        ///     normal result
        /// </summary>
        /// <returns>event result beans</returns>
        EventResult SuccessResult();
    }
}
