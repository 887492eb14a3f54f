using System.Net;
using AppResource;
using LocalService;
using Xunit;

using static Tests.Events;

namespace Tests
{
    // The site that UtilService names is never contacted: the default web proxy setting points
    // every request at a closed port of this machine, so each download fails at once. In the "db"
    // collection because that setting is one for the whole process; this test puts it back.
    [Collection("db")]
    public class C4_ServerMsgTests
    {
        [Fact]
        public void C4_ServerMsgAndAdFallBackWhenSiteUnreachable()
        {
            IWebProxy before = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", FreePort());
            try
            {
                var service = new UtilService();
                var msg = service.checkServerMsg("en");
                Assert.Equal(SchedulerResource.Msg_PoweredBy, msg.Msg);

                var ad = service.checkServerAd("en");
                Assert.Equal(SchedulerResource.Msg_PoweredBy, ad.Msg);
                Assert.Equal(SchedulerResource.Msg_OpenWebTooltip, ad.ToolTip);
                Assert.Equal("http://www.scheduler-vendor.example", ad.LinkTo);
            }
            finally
            {
                WebRequest.DefaultWebProxy = before;
            }
        }
    }
}
