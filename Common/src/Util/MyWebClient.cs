using System.Net;

namespace Common.Util
{
    /// <summary>
    /// A WebClient subclass that adds nothing, so it behaves exactly as WebClient.
    /// </summary>
    public class MyWebClient : WebClient
    {
    }
}
