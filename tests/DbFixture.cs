using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using AppEvent.Event;
using AppEventHandler.Base;
using AppEvent.Result;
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

    /// <summary>Shortcuts the event tests share.</summary>
    public static class Events
    {
        public static T Ok<T>(IGenericEvent e) where T : EventResult
        {
            var r = DbFixture.Send(e);
            Assert.True(r.Success, e.getName() + ": " + r.Msg);
            return (T)r;
        }

        public static string Fault(IGenericEvent e)
        {
            var r = DbFixture.Send(e);
            Assert.False(r.Success);
            return r.Msg;
        }

        /// <summary>A name no other test uses.</summary>
        public static string U(string s)
        {
            return s + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>A port of 127.0.0.1 that nothing listens on now.</summary>
        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>The id of the master branch that Prepare made.</summary>
        public static string Vender()
        {
            return Ok<AppCfgEventResult>(new AppCfgEvent(AppCfgEvent.LoadVenderCfg)).VenderCfgs.First(v => v.IsMaster).Id;
        }
    }
}
