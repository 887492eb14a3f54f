namespace AppEvent.Event
{
    /// <summary>
    ///     Message Destination
    /// </summary>
    public enum MsgDest
    {
        /// <summary>
        ///     Private, no recipient
        /// </summary>
        NONE = 0,

        /// <summary>
        ///     except the bound connection
        /// </summary>
        OTHER_CONNECTION,

        /// <summary>
        ///     EVERY CONNECTION
        /// </summary>
        ALL_CONNECTION,

        /// <summary>
        ///     The resource who bound to the client cloud sent this message
        /// </summary>
        RESOURCE,

        /// <summary>
        ///     to the customer using the app(customer临时打开flash。。）
        /// </summary>
        CUST
    }
}
