using System;
using System.IO;
using Common.Util;
using Dto;
using LocalService;
using Xunit;

namespace Tests
{
    // In the "db" collection because AppUtil.CommonAppRoot is one setting for the whole process:
    // the tests of that collection run one at a time, and this one puts the root back.
    [Collection("db")]
    public class C3_LocalCfgTests
    {
        [Fact]
        public void C3_ShowAndHideSettingsSurviveReload()
        {
            string before = AppUtil.CommonAppRoot;
            AppUtil.CommonAppRoot = Path.Combine(Path.GetTempPath(), "scheduler-c3-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(AppUtil.CommonAppRoot);
            try
            {
                var service = new LocalAppMainService();
                // Before any config file exists the getters read an empty config's defaults.
                Assert.True(service.getShowNew());
                Assert.False(service.getHideTipsAtStartup());
                service.updateLocalCfg(new LocalCfg { Server = "127.0.0.1", Port = 12800 });
                service.setShowCancelledLocal(true);
                service.setShowNew(false);
                service.setShowCheckin(false);
                service.setShowClosed(true);
                service.setShowBilled(false);
                service.setShowPaid(true);
                service.setShowHasBalance(false);
                service.setHideTipsAtStartup(true);

                var reloaded = new LocalAppMainService();
                Assert.True(reloaded.getShowCancelled());
                Assert.False(reloaded.getShowNew());
                Assert.False(reloaded.getShowCheckin());
                Assert.True(reloaded.getShowClosed());
                Assert.False(reloaded.getShowBilled());
                Assert.True(reloaded.getShowPaid());
                Assert.False(reloaded.getShowHasBalance());
                Assert.True(reloaded.getHideTipsAtStartup());
                Assert.Equal("127.0.0.1", reloaded.getLocalCfg().Server);
                Assert.Equal(12800, reloaded.getLocalCfg().Port);
            }
            finally
            {
                Directory.Delete(AppUtil.CommonAppRoot, true);
                AppUtil.CommonAppRoot = before;
            }
        }
    }
}
