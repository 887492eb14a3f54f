using System;
using System.IO;
using AppEvent.Event;
using AppEventHandler.Base;
using Common.Util;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One fresh data root per test run, made the way the server's start-up makes it: the preset
    /// database copied into place, then Prepare with sample data.
    /// </summary>
    public class DbFixture
    {
        public EventResult PrepareResult;

        public DbFixture()
        {
            AppUtil.CommonAppRoot = Path.Combine(Path.GetTempPath(), "scheduler-tests-" + Guid.NewGuid().ToString("N"));
            // The embedded engine's lock files go to a folder of this run alone.
            Environment.SetEnvironmentVariable("FIREBIRD_LOCK", Path.Combine(AppUtil.CommonAppRoot, "fblock"));
            Directory.CreateDirectory(AppUtil.AppDataPath);
            Directory.CreateDirectory(AppUtil.AppFileBodyPath);
            File.Copy(AppUtil.AppPreDbFilePath, AppUtil.DBFilePath);
            PrepareResult = Send(new AppBaseEvent(AppBaseEvent.Prepare)
            {
                ExpectedDbVersion = ProdManager.Instance.DbVersion,
                createSampleData = true
            });
        }

        public static EventResult Send(IGenericEvent evnt)
        {
            return new EventController().processEvent(evnt);
        }
    }

    [CollectionDefinition("db")]
    public class DbCollection : ICollectionFixture<DbFixture>
    {
    }
}
