/*
 * Checks database behaviour that the DAOs depend on: saving a client adds a syncinfo row that
 * deleting removes, new appointments get consecutive ApptNo values from the database, and a
 * setting is inserted and then updated under one key. Each test removes what it adds or uses a
 * random key, so reruns against the same prepared database do not collide.
 */
using System;
using System.Collections.Generic;
using AppEventHandler.Base;
using Castle.Windsor;
using Common;
using Dao;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DAOs taken from a container built as the EventController builds it, so each call runs in
    /// the unit of work that NhUnitOfWorkInterceptor opens for repository classes.
    /// </summary>
    [Collection("db")]
    public class DaoTests
    {
        /// <summary>
        /// Static, so the installer runs once and every test shares the container and its
        /// registrations.
        /// </summary>
        static readonly IWindsorContainer container = new WindsorContainer().Install(new HandlerDependencyInstaller());

        public DaoTests(DbFixture db)
        {
        }

        /// <summary>
        /// Counts syncinfo rows whose id equals the entity's id; the single column holds the count,
        /// so it is 1 after Save and 0 after Delete.
        /// </summary>
        static int SyncRows(IClientDao dao, string id)
        {
            return Convert.ToInt32(dao.QuerySingleColumn("select count(*) from syncinfo where id = :id",
                new Dictionary<string, object> { { "id", id } })[0]);
        }

        [Fact]
        public void Dao_SyncObjSavesReadsBackAndDeletesWithItsSyncInfo()
        {
            var dao = container.Resolve<IClientDao>();
            var client = new Client { FirstName = "Dora", LastName = "Dao", Email = "dora@example.com", IsActive = true, CreatedAt = DateTime.Now };
            dao.Save(client);

            var back = dao.Get(client.Id);
            Assert.Equal("Dora", back.FirstName);
            // PatientNo is never set on the object, so a positive value shows that the save path
            // assigned it.
            Assert.True(back.PatientNo > 0);
            Assert.Equal(1, SyncRows(dao, client.Id));

            dao.Delete(back);
            Assert.Null(dao.Get(client.Id));
            Assert.Equal(0, SyncRows(dao, client.Id));
        }

        [Fact]
        public void Dao_TriggerNumbersNewAppointments()
        {
            var dao = container.Resolve<IApptDao>();
            var start = new DateTime(2030, 1, 2, 9, 0, 0);
            var a = new Appt { StartTime = start, EndTime = start.AddHours(1), Status = ApptStatus.NEW, CreatedAt = DateTime.Now };
            var b = new Appt { StartTime = start, EndTime = start.AddHours(1), Status = ApptStatus.NEW, CreatedAt = DateTime.Now };
            dao.Save(a);
            dao.Save(b);
            // Read back through Get because the trigger sets the numbers in the database; if first
            // is 7, second must be 8.
            int first = dao.Get(a.Id).ApptNo, second = dao.Get(b.Id).ApptNo;
            Assert.True(first > 0);
            Assert.Equal(first + 1, second);
            Assert.Equal(ApptStatus.NEW, dao.Get(a.Id).Status);
            dao.Delete(dao.Get(a.Id));
            dao.Delete(dao.Get(b.Id));
        }

        [Fact]
        public void Dao_SettingValueIsCreatedThenUpdated()
        {
            var dao = container.Resolve<IAppSettingDao>();
            string key = "TestKey" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Null(dao.GetValue(key));
            dao.UpdateValue(key, "one");
            dao.UpdateValue(key, "two");
            Assert.Equal("two", dao.GetValue(key));
            Assert.Equal("2.2.2", dao.GetValue(SettingKey.Database_Version.ToString()));
        }
    }
}
