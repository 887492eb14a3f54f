/*
 * Sends events straight to the event controller through DbFixture.Send, against the database that
 * the shared fixture prepared. The tests cover login and logout, loading the app config, and
 * adding, renaming and deleting a branch. They also cover the fixture's preparation result and the
 * version check on a second Prepare, a licence string round trip, and a service exception turned
 * into a failed result of the event's own type.
 */
using System.Linq;
using AppEvent.Event;
using AppEvent.Result;
using Common.Util;
using Dto;
using Xunit;

namespace Tests
{
    [Collection("db")]
    public class E01_E04_BaseEventTests
    {
        readonly DbFixture db;

        public E01_E04_BaseEventTests(DbFixture db)
        {
            this.db = db;
        }

        /// <summary>
        /// The cast assumes that a login answers with an AccessEventResult; any other result type
        /// throws InvalidCastException here.
        /// </summary>
        static AccessEventResult Login(string name, string pass)
        {
            return (AccessEventResult)DbFixture.Send(new AccessEvent(AccessEvent.Login) { UserName = name, Pass = pass });
        }

        [Fact]
        public void E1_LoginAndLogout()
        {
            var ok = Login("admin", "admin");
            Assert.True(ok.Success, ok.Msg);
            Assert.Equal(true, ok.Data);
            Assert.Equal("admin", ok.Account.Name);
            Assert.Equal(ok.Account.VenderId, ok.VenderCfg.Id);

            var bad = Login("admin", "wrong");
            // A wrong password is still a handled request, so Success stays true; the rejection
            // shows only as Data being false.
            Assert.True(bad.Success, bad.Msg);
            Assert.Equal(false, bad.Data);

            Assert.True(DbFixture.Send(new AccessEvent(AccessEvent.Logout) { UserName = "admin" }).Success);
        }

        [Fact]
        public void E2_ConfigAndBranches()
        {
            var load = (AppCfgEventResult)DbFixture.Send(new AppCfgEvent(AppCfgEvent.Load));
            Assert.True(load.Success, load.Msg);
            Assert.NotNull(load.Cfg);

            var branch = new VenderCfgDto { Name = "North", Adr1 = "1 Main St" };
            Assert.True(DbFixture.Send(new AppCfgEvent(AppCfgEvent.AddOrUpdateVenderCfg) { VenderCfg = branch, Op = "admin" }).Success);
            // branch.Id is read from the object that was sent, so the add must fill in the new Id
            // on that same object.
            var read = (AppCfgEventResult)DbFixture.Send(new AppCfgEvent(AppCfgEvent.GetVenderCfgById) { VenderCfgId = branch.Id });
            Assert.Equal("North", read.VenderCfg.Name);

            read.VenderCfg.Name = "North Side";
            // Sending the read copy with its existing Id renames the branch instead of adding one,
            // which the list check below confirms by Id and new name.
            Assert.True(DbFixture.Send(new AppCfgEvent(AppCfgEvent.AddOrUpdateVenderCfg) { VenderCfg = read.VenderCfg, Op = "admin" }).Success);
            var list = (AppCfgEventResult)DbFixture.Send(new AppCfgEvent(AppCfgEvent.LoadVenderCfg));
            Assert.Contains(list.VenderCfgs, v => v.Id == branch.Id && v.Name == "North Side");

            Assert.True(DbFixture.Send(new AppCfgEvent(AppCfgEvent.DeleteVenderCfgById) { VenderCfgId = branch.Id, Op = "admin" }).Success);
            list = (AppCfgEventResult)DbFixture.Send(new AppCfgEvent(AppCfgEvent.LoadVenderCfg));
            Assert.DoesNotContain(list.VenderCfgs, v => v.Id == branch.Id);
        }

        [Fact]
        public void E3_PrepareLeavesSampleDataAtExpectedVersion()
        {
            Assert.True(db.PrepareResult.Success, db.PrepareResult.Msg);
            var list = (AppCfgEventResult)DbFixture.Send(new AppCfgEvent(AppCfgEvent.LoadVenderCfg));
            Assert.Contains(list.VenderCfgs, v => v.IsMaster);
            var roles = (AccountEventResult)DbFixture.Send(new AccountEvent(AccountEvent.GetAllRoles));
            Assert.True(roles.RoleList.Count >= 3);

            // A second Prepare with a version the database does not have must fail, and the
            // message must name that version.
            var again = DbFixture.Send(new AppBaseEvent(AppBaseEvent.Prepare) { ExpectedDbVersion = "9.9.9" });
            Assert.False(again.Success);
            Assert.Contains("9.9.9", again.Msg);
        }

        [Fact]
        public void E4_LicenceStringUpdatesAndLoadsBack()
        {
            Assert.True(DbFixture.Send(new LicenseEvent(LicenseEvent.Update) { LicenseStr = "KEY-1,KEY-2" }).Success);
            var load = (LicenseEventResult)DbFixture.Send(new LicenseEvent(LicenseEvent.Load));
            Assert.Equal("KEY-1,KEY-2", load.LicenseStr);
        }

        [Fact]
        public void EventController_HandlerExceptionBecomesFault()
        {
            // The master branch may not be deleted: the service throws, the controller answers
            // with the event's own fault result carrying the message.
            var list = (AppCfgEventResult)DbFixture.Send(new AppCfgEvent(AppCfgEvent.LoadVenderCfg));
            // First throws if there is no master branch; E3 checks that the prepared data has one.
            var master = list.VenderCfgs.First(v => v.IsMaster);
            var r = DbFixture.Send(new AppCfgEvent(AppCfgEvent.DeleteVenderCfgById) { VenderCfgId = master.Id, Op = "admin" });
            // IsType demands exactly AppCfgEventResult, so the fault comes back as the event's own
            // result type, not a general one.
            Assert.IsType<AppCfgEventResult>(r);
            Assert.False(r.Success);
            Assert.False(string.IsNullOrEmpty(r.Msg));
        }
    }
}
