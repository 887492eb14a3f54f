/*
 * Lists the states a server can be in: online, offline, error, loading or disabled.
 */
namespace MyServer
{
    public enum ServerStatus
    {
        Online, Offline, Error, Loading, Disabled
    }
}
