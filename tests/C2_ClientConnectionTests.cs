/*
 * Drives the client event path over a real socket: a NetObjectServer on a loopback port answers
 * each received event with a NetObject named Result, which holds what DbFixture.Send returned for
 * that event. The EventDispatcher is pointed at that port through LocalCfg and given a fresh
 * MyClientProxy. It then dispatches a good login, a bad login and a config load. After the server
 * stops, it must report failure in the result instead of throwing.
 */
using System.Net;
using AppEvent.Event;
using AppEvent.Result;
using ConnProxy;
using Dto;
using NetSockets;
using Xunit;

using static Tests.Events;

namespace Tests
{
    [Collection("db")]
    public class C2_ClientConnectionTests
    {
        public C2_ClientConnectionTests(DbFixture db)
        {
        }

        [Fact]
        public void C2_LoginAndConfigThroughTheEventServer()
        {
            int port = FreePort();
            var server = new NetObjectServer();
            // As AppViewModel's received handler: each event goes to the EventController, and the
            // result goes back to the client that sent it.
            server.OnReceived += (s, e) => server.ClientStreams[e.Guid].Send(
                new NetObject { Name = "Result", Object = DbFixture.Send((IGenericEvent)e.Data.Object) });
            server.Start(IPAddress.Loopback, port, 5);
            try
            {
                var dispatcher = EventDispatcher.Instance;
                dispatcher.LocalCfg = new LocalCfg { Server = "127.0.0.1", Port = port };
                dispatcher.Proxy = new MyClientProxy();

                var ok = (AccessEventResult)dispatcher.Dispatch(new AccessEvent(AccessEvent.Login) { UserName = "admin", Pass = "admin" });
                Assert.True(ok.Success, ok.Msg);
                Assert.Equal(true, ok.Data);
                Assert.Equal("admin", ok.Account.Name);

                var bad = dispatcher.Dispatch(new AccessEvent(AccessEvent.Login) { UserName = "admin", Pass = "nope" });
                Assert.Equal(false, bad.Data);

                var cfg = (AppCfgEventResult)dispatcher.Dispatch(new AppCfgEvent(AppCfgEvent.Load));
                Assert.True(cfg.Success, cfg.Msg);
                Assert.NotNull(cfg.Cfg);
            }
            finally
            {
                server.Stop();
            }

            // LocalCfg still points at the port of the server stopped above, so this dispatch has
            // no server to reach.
            EventDispatcher.Instance.Proxy = new MyClientProxy();
            var down = EventDispatcher.Instance.Dispatch(new AccessEvent(AccessEvent.Login) { UserName = "admin", Pass = "admin" });
            Assert.False(down.Success);
            Assert.False(string.IsNullOrEmpty(down.Msg));
        }
    }
}
