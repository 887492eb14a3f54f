/*
 * Runs the server's event handlers end to end against one shared database: accounts, roles,
 * customers, appointments, resource columns, services, products, category trees and tax items,
 * then the rules that refuse illegal requests. Each test builds event objects, sends them through
 * the statically imported Ok and Fault helpers, and checks what later lookup events return. Static
 * helpers create a customer, a column or a booked appointment, so each test works on fresh rows of
 * its own. Fault yields a message that the rule tests compare with resource strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppEvent.Event;
using AppEvent.Result;
using AppResource;
using Common;
using Dto;
using Xunit;

using static Tests.Events;

namespace Tests
{
    /// <summary>
    /// Every class in the "db" collection shares one DbFixture, and xUnit runs them one after
    /// another, so the database also holds rows from other tests; assertions look rows up by their
    /// own ids, or compare counts taken just before and after.
    /// </summary>
    [Collection("db")]
    public class E05_E13_Part1Tests
    {
        // The values the server puts on CustEvent/ColumnEvent without a licence (MyServer.Com.AppContext trial limits).
        const int TrialMaxCustomers = 100, TrialMaxResources = 3;

        readonly DbFixture db;

        public E05_E13_Part1Tests(DbFixture db)
        {
            this.db = db;
        }

        /// <summary>
        /// The returned DTO's Id is the id the server stored, as E7 finds the row by c.Id. The max
        /// argument goes out unchanged as MaxCustomers, and only the trial-limit test passes a real
        /// limit.
        /// </summary>
        static ClientDto NewCust(int max = -1)
        {
            var c = new ClientDto { FirstName = U("ann"), LastName = U("lee"), VenderId = Vender() };
            Ok<CustEventResult>(new CustEvent(CustEvent.Create) { Cust = c, Op = "admin", MaxCustomers = max });
            return c;
        }

        /// <summary>
        /// Builds a merge event for a new active PERCMT column with no time spans but does not send
        /// it, so callers can send it, change it first or pass it to Fault. Item.Id is set before
        /// sending, as the booking-conflict test builds time spans from it.
        /// </summary>
        static ColumnEvent NewColumn(int max)
        {
            var r = new ResourceInfoDto { LastName = U("Col"), RateType = ResourceRateType.PERCMT.ToString(), HourRate = 10, IsActive = true, VenderId = Vender() };
            return new ColumnEvent(ColumnEvent.Merge) { Item = r, TimeSpans = new List<TimeSpanInfoDto>(), MaxResources = max, Op = "admin" };
        }

        /// <summary>
        /// Builds an unsaved 30-minute appointment starting tomorrow at the given hour, priced from
        /// the first active service; First throws unless at least one active service exists.
        /// Nothing is sent, so the caller decides whether conflict checks apply.
        /// </summary>
        static ApptItem Appt(string custId, string colId, int hour)
        {
            var serv = Ok<MyServEventResult>(new MyServEvent(MyServEvent.FindActive)).Services.First();
            var start = DateTime.Today.AddDays(1).AddHours(hour);
            return new ApptItem
            {
                ClientId = custId, ResourceId = colId, ServiceId = serv.Id, ServiceName = serv.Name, Fee = serv.Fee,
                StartTime = start, EndTime = start.AddMinutes(30), Status = ApptStatus.NEW, VenderId = Vender()
            };
        }

        /// <summary>
        /// Each call books on a column made for it alone, with IgnoreConflict set, so booking at
        /// fixed hours never trips the conflict check that Rules_BookingOverABusyColumnIsAConflict
        /// exercises.
        /// </summary>
        static ApptItem NewAppt(string custId, int hour)
        {
            var col = NewColumn(-1);
            Ok<ColumnEventResult>(col);
            var appt = Appt(custId, col.Item.Id, hour);
            Ok<ApptEventResult>(new ApptEvent(ApptEvent.Merge) { Appt = appt, IgnoreConflict = true, Op = "admin" });
            return appt;
        }

        /// <summary>
        /// CheckIn, Close and Reopen carry only the id, so the local DTO keeps its first status and
        /// the current one must be read back from the server.
        /// </summary>
        static ApptStatus Status(string apptId)
        {
            return Ok<ApptEventResult>(new ApptEvent(ApptEvent.FindItem) { Id = apptId }).Item.Status;
        }

        [Fact]
        public void E5_AccountLifecycle()
        {
            // Only the role named "Resource" is ticked at creation; the same list is flipped later
            // and reused as the expected role set.
            var roles = Ok<AccountEventResult>(new AccountEvent(AccountEvent.GetAllRoles)).RoleList
                .Select(r => new RoleCheckBoxItem { Id = r.Id, Name = r.Name, IsEnabled = r.Name == "Resource" }).ToList();
            string name = U("acct");
            string id = Ok<AccountEventResult>(new AccountEvent(AccountEvent.Create)
                { AccountName = name, Pass = "first", RoleList = roles, VenderIds = Vender(), IsActive = true, Op = "admin" }).AccountId;

            Assert.Equal(name, Ok<AccountEventResult>(new AccountEvent(AccountEvent.FindById) { AccountId = id }).Account.Name);
            Assert.Contains(Ok<AccountEventResult>(new AccountEvent(AccountEvent.GetAccountItems)).AccountItems, a => a.Id == id && a.IsActive);

            // A closed account is still found but inactive, and its login fails even with the
            // right password. Open runs before the password change, so the later successful login
            // shows the account was reopened.
            Ok<AccountEventResult>(new AccountEvent(AccountEvent.Close) { AccountId = id, Op = "admin" });
            Assert.False(Ok<AccountEventResult>(new AccountEvent(AccountEvent.FindById) { AccountId = id }).Account.IsActive);
            Assert.Equal(false, DbFixture.Send(new AccessEvent(AccessEvent.Login) { UserName = name, Pass = "first" }).Data);
            Ok<AccountEventResult>(new AccountEvent(AccountEvent.Open) { AccountId = id, Op = "admin" });

            Ok<AccountEventResult>(new AccountEvent(AccountEvent.ChangePass) { AccountId = id, Pass = "second", Op = "admin" });
            Assert.Equal(false, DbFixture.Send(new AccessEvent(AccessEvent.Login) { UserName = name, Pass = "first" }).Data);
            Assert.Equal(true, DbFixture.Send(new AccessEvent(AccessEvent.Login) { UserName = name, Pass = "second" }).Data);

            // Inverts the ticks so every role except "Resource" is enabled; the stored ids,
            // sorted, must equal the enabled ids, so "Resource" has to be gone and the update
            // replaces the set rather than adding to it.
            roles.ForEach(r => r.IsEnabled = r.Name != "Resource");
            Ok<AccountEventResult>(new AccountEvent(AccountEvent.UpdateRoles) { AccountId = id, RoleList = roles, VenderIds = Vender(), Op = "admin" });
            var acc = Ok<AccountEventResult>(new AccountEvent(AccountEvent.FindById) { AccountId = id }).Account;
            Assert.Equal(roles.Where(r => r.IsEnabled).Select(r => r.Id).OrderBy(x => x), acc.RoleList.Select(r => r.Id).OrderBy(x => x));
        }

        [Fact]
        public void E6_RoleLifecycle()
        {
            // Re-reads the full role list on every call; SingleOrDefault gives null once the role
            // is deleted.
            Func<AppRoleDto, AppRoleDto> find = r => Ok<RoleEventResult>(new RoleEvent(RoleEvent.GetAllRoles)).Roles.SingleOrDefault(x => x.Id == r.Id);
            var role = new AppRoleDto { Name = U("Role"), Permissions = "ViewCalendar", IsActive = true };
            Ok<RoleEventResult>(new RoleEvent(RoleEvent.CreateOrUpdateRole) { Role = role, Op = "admin" });
            Assert.True(find(role).IsActive);

            Ok<RoleEventResult>(new RoleEvent(RoleEvent.DisableRole) { RoleId = role.Id, Op = "admin" });
            Assert.False(find(role).IsActive);
            Ok<RoleEventResult>(new RoleEvent(RoleEvent.EnableRole) { RoleId = role.Id, Op = "admin" });
            Assert.True(find(role).IsActive);

            Ok<RoleEventResult>(new RoleEvent(RoleEvent.DeleteRole) { RoleId = role.Id, Op = "admin" });
            Assert.Null(find(role));
        }

        [Fact]
        public void E7_CustomerLifecycle()
        {
            // The count is compared before and after rather than asserted outright, since the
            // shared database already holds customers.
            Func<int> count = () => Ok<CustEventResult>(new CustEvent(CustEvent.Count)).Count;
            int before = count();
            var c = NewCust();
            Assert.Equal(before + 1, count());

            var byName = Ok<CustEventResult>(new CustEvent(CustEvent.Find) { CustName = c.LastName }).ClientItems.Single();
            Assert.Equal(c.Id, byName.Id);
            var byNo = Ok<CustEventResult>(new CustEvent(CustEvent.Find) { PatientNo = byName.PatientNo.ToString() }).ClientItems;
            Assert.Equal(c.Id, byNo.Single().Id);
            // A name of only spaces sent with a patient number still finds the customer by number.
            var blankName = new CustEvent(CustEvent.Find) { CustName = "  ", PatientNo = byName.PatientNo.ToString() };
            Assert.Equal(c.Id, Ok<CustEventResult>(blankName).ClientItems.Single().Id);

            // The update starts from the DTO the server returned, so only CellPhone differs from
            // the stored row.
            var dto = Ok<CustEventResult>(new CustEvent(CustEvent.FindById) { CustId = c.Id }).Client;
            dto.CellPhone = "555-0101";
            Ok<CustEventResult>(new CustEvent(CustEvent.Update) { Cust = dto, Op = "admin" });
            Assert.Equal("555-0101", Ok<CustEventResult>(new CustEvent(CustEvent.FindById) { CustId = c.Id }).Client.CellPhone);

            // After Delete, FindById answers with a null Client rather than a fault, and the count
            // falls back to its starting value.
            Ok<CustEventResult>(new CustEvent(CustEvent.Delete) { CustId = c.Id });
            Assert.Null(Ok<CustEventResult>(new CustEvent(CustEvent.FindById) { CustId = c.Id }).Client);
            Assert.Equal(before, count());
        }

        [Fact]
        public void E8_AppointmentStatusChangesAndMedicalRecord()
        {
            var cust = NewCust();
            var a = NewAppt(cust.Id, 9);
            Assert.Equal(ApptStatus.NEW, Status(a.Id));
            // Status moves NEW, then PROCESSING after CheckIn, then CLOSED after Close, which also
            // returns the id of the sale record it created.
            Ok<ApptEventResult>(new ApptEvent(ApptEvent.CheckIn) { Id = a.Id, Op = "admin" });
            Assert.Equal(ApptStatus.PROCESSING, Status(a.Id));
            string saleId = Ok<ApptEventResult>(new ApptEvent(ApptEvent.Close) { Id = a.Id, Op = "admin" }).SaleRecordId;
            Assert.NotNull(saleId);
            Assert.Equal(ApptStatus.CLOSED, Status(a.Id));

            // rec.Id is never taken from a result, so the id the DTO already carries is the stored
            // record's id, found both by record id and through the appointment's history item.
            var rec = new MedicalRecordDto { ApptId = a.Id, CustId = cust.Id, Presentation = "cough" };
            Ok<ApptEventResult>(new ApptEvent(ApptEvent.MergeMedicalRecord) { MedicalRecord = rec, Op = "admin" });
            Assert.Equal("cough", Ok<ApptEventResult>(new ApptEvent(ApptEvent.GetMedicalRecordById) { MedicalRecordId = rec.Id }).MedicalRecord.Presentation);
            Assert.Equal(rec.Id, Ok<ApptEventResult>(new ApptEvent(ApptEvent.GetMedicalRecordByApptId) { Id = a.Id }).HistoryItem.RecordId);

            var b = NewAppt(cust.Id, 11);
            // Cancel carries the appointment as well as its id; Reopen returns a cancelled
            // appointment to NEW.
            Ok<ApptEventResult>(new ApptEvent(ApptEvent.Cancel) { Id = b.Id, Appt = b, Op = "admin" });
            Assert.Equal(ApptStatus.CANCELLED, Status(b.Id));
            Ok<ApptEventResult>(new ApptEvent(ApptEvent.Reopen) { Id = b.Id, Op = "admin" });
            Assert.Equal(ApptStatus.NEW, Status(b.Id));

            // Visit history holds the closed appointment only, not the new one.
            var history = Ok<ApptEventResult>(new ApptEvent(ApptEvent.FindHistoryItemsByCustId) { CustId = cust.Id }).HistoryItems;
            Assert.Equal(a.Id, history.Single().Id);
        }

        [Fact]
        public void E9_ColumnOrderAndActiveList()
        {
            var ev = NewColumn(-1);
            Ok<ColumnEventResult>(ev);
            // Lists this vender's active columns sorted by DisplayOrder and queries again on every
            // call, so each index shows the order after the preceding move.
            Func<List<string>> order = () => Ok<ColumnEventResult>(new ColumnEvent(ColumnEvent.FindActive)).Dtos
                .Where(d => d.VenderId == ev.Item.VenderId).OrderBy(d => d.DisplayOrder).Select(d => d.Id).ToList();
            // A newly merged column comes last; MoveUp shifts it one place earlier, for example
            // from index 5 to 4, and MoveDown brings it back to 5.
            int last = order().IndexOf(ev.Item.Id);
            Assert.Equal(order().Count - 1, last);

            Ok<ColumnEventResult>(new ColumnEvent(ColumnEvent.MoveUp) { Id = ev.Item.Id });
            Assert.Equal(last - 1, order().IndexOf(ev.Item.Id));
            Ok<ColumnEventResult>(new ColumnEvent(ColumnEvent.MoveDown) { Id = ev.Item.Id });
            Assert.Equal(last, order().IndexOf(ev.Item.Id));

            // Sending the merge event again with IsActive false takes the column off the active
            // list.
            ev.Item.IsActive = false;
            Ok<ColumnEventResult>(ev);
            Assert.DoesNotContain(ev.Item.Id, order());
        }

        [Fact]
        public void E10_ServiceInCategory()
        {
            string root = Ok<ProdCatEventResult>(new ProdCatEvent(ProdCatEvent.GetServiceRootCat)).ProdCat.Id;
            var s = new ServiceDto { Name = U("Wash"), Fee = 25, Duration = 30, IsActive = true };
            Ok<MyServEventResult>(new MyServEvent(MyServEvent.Merge) { Service = s, CatId = root, Op = "admin" });
            // Merging the same DTO a second time updates it, so Find returns the fee of 30 from
            // the second merge.
            s.Fee = 30;
            Ok<MyServEventResult>(new MyServEvent(MyServEvent.Merge) { Service = s, CatId = root, Op = "admin" });
            Assert.Equal(30, Ok<MyServEventResult>(new MyServEvent(MyServEvent.Find) { Id = s.Id }).Service.Fee);
            Assert.Contains(Ok<MyServEventResult>(new MyServEvent(MyServEvent.FindByCatId) { CatId = root }).Services, x => x.Id == s.Id);
            // A category lists whole ids: a service whose id lies inside a listed id is no member.
            string cat = Ok<ProdCatEventResult>(new ProdCatEvent(ProdCatEvent.AddCat) { Name = U("C"), Code = "C", ParentId = root, Op = "admin" }).CatId;
            // If s has id X, s2 has id X2, so matching the category's listed ids as substrings
            // would wrongly bring X in.
            var s2 = new ServiceDto { Id = s.Id + "2", Name = U("Dry"), Fee = 5, Duration = 10, IsActive = true };
            Ok<MyServEventResult>(new MyServEvent(MyServEvent.Merge) { Service = s2, CatId = cat, Op = "admin" });
            Assert.DoesNotContain(Ok<MyServEventResult>(new MyServEvent(MyServEvent.FindByCatId) { CatId = cat }).Services, x => x.Id == s.Id);
        }

        [Fact]
        public void E11_ProductActiveAndDeleted()
        {
            // The first merge creates the product; merging it again with IsActive false moves it
            // from the active list to the inactive one.
            var p = new MyProductDto { Name = U("Soap"), Code = U("S"), Price = 4, IsActive = true };
            Ok<ProductEventResult>(new ProductEvent(ProductEvent.Merge) { product = p, Op = "admin" });
            Assert.Contains(Ok<ProductEventResult>(new ProductEvent(ProductEvent.FindActive)).Products, x => x.Id == p.Id);
            p.IsActive = false;
            Ok<ProductEventResult>(new ProductEvent(ProductEvent.Merge) { product = p, Op = "admin" });
            Assert.Contains(Ok<ProductEventResult>(new ProductEvent(ProductEvent.FindInactive)).Products, x => x.Id == p.Id);
            Ok<ProductEventResult>(new ProductEvent(ProductEvent.DeleteById) { ProductId = p.Id, Op = "admin" });
            Assert.Null(Ok<ProductEventResult>(new ProductEvent(ProductEvent.FindById) { ProductId = p.Id }).Product);
        }

        [Fact]
        public void E12_CategoryTree()
        {
            // A and B are made under the product root; B is renamed and recoded, then moved under
            // A, so A's only child must carry the new name "Bee".
            string root = Ok<ProdCatEventResult>(new ProdCatEvent(ProdCatEvent.GetProdRootCat)).ProdCat.Id;
            string a = Ok<ProdCatEventResult>(new ProdCatEvent(ProdCatEvent.AddCat) { Name = U("A"), Code = "A", ParentId = root, Op = "admin" }).CatId;
            string b = Ok<ProdCatEventResult>(new ProdCatEvent(ProdCatEvent.AddCat) { Name = U("B"), Code = "B", ParentId = root, Op = "admin" }).CatId;
            Ok<ProdCatEventResult>(new ProdCatEvent(ProdCatEvent.UpdateCat) { CatId = b, Name = "Bee", Code = "B2", Op = "admin" });
            Ok<ProdCatEventResult>(new ProdCatEvent(ProdCatEvent.MoveCatById) { CatId = b, DestCatId = a, Op = "admin" });
            var child = Ok<ProdCatEventResult>(new ProdCatEvent(ProdCatEvent.GetChildCats) { CatId = a }).ProdCats.Single();
            Assert.Equal("Bee", child.Name);

            var p = new MyProductDto { Name = U("Pen"), Code = U("P"), Price = 2, IsActive = true };
            Ok<ProductEventResult>(new ProductEvent(ProductEvent.Merge) { product = p, Op = "admin" });
            Ok<ProdCatEventResult>(new ProdCatEvent(ProdCatEvent.MoveProdsToCat) { ProdIds = p.Id, SourceCatId = root, DestCatId = a, Op = "admin" });
            Assert.Contains(Ok<ProductEventResult>(new ProductEvent(ProductEvent.FindByCatId) { CatId = a }).Products, x => x.Id == p.Id);
            // A product whose id lies inside a listed id is no member of that category.
            var q = new MyProductDto { Id = p.Id.Substring(1), Name = U("Ink"), Code = U("I"), Price = 1, IsActive = true };
            Ok<ProductEventResult>(new ProductEvent(ProductEvent.Merge) { product = q, Op = "admin" });
            Assert.DoesNotContain(Ok<ProductEventResult>(new ProductEvent(ProductEvent.FindByCatId) { CatId = a }).Products, x => x.Id == q.Id);

            // B is locked, seen as IsLocked, and unlocked again before RemoveCatById, after which
            // it is missing from the full category list.
            Ok<ProdCatEventResult>(new ProdCatEvent(ProdCatEvent.LockCatById) { CatId = b, Op = "admin" });
            Assert.True(Ok<ProdCatEventResult>(new ProdCatEvent(ProdCatEvent.GetCatById) { CatId = b }).ProdCat.IsLocked);
            Ok<ProdCatEventResult>(new ProdCatEvent(ProdCatEvent.UnLockCatById) { CatId = b, Op = "admin" });
            Ok<ProdCatEventResult>(new ProdCatEvent(ProdCatEvent.RemoveCatById) { CatId = b });
            Assert.DoesNotContain(Ok<ProdCatEventResult>(new ProdCatEvent(ProdCatEvent.GetAllCats)).ProdCats, x => x.Id == b);
        }

        [Fact]
        public void E13_TaxItems()
        {
            // Merging the same DTO again changes the rate from 5 to 7 instead of adding a second
            // item, which Single on the id confirms; DeleteById then removes it from GetAll.
            var t = new TaxItemDto { Name = U("Gst"), TaxValue = 5 };
            Ok<TaxItemEventResult>(new TaxItemEvent(TaxItemEvent.Merge) { TaxItem = t });
            t.TaxValue = 7;
            Ok<TaxItemEventResult>(new TaxItemEvent(TaxItemEvent.Merge) { TaxItem = t });
            Assert.Equal(7, Ok<TaxItemEventResult>(new TaxItemEvent(TaxItemEvent.GetAll)).TaxItems.Single(x => x.Id == t.Id).TaxValue);
            Ok<TaxItemEventResult>(new TaxItemEvent(TaxItemEvent.DeleteById) { ItemId = t.Id });
            Assert.DoesNotContain(Ok<TaxItemEventResult>(new TaxItemEvent(TaxItemEvent.GetAll)).TaxItems, x => x.Id == t.Id);
        }

        [Fact]
        public void Rules_IllegalStatusChangesAreFaults()
        {
            // From NEW, Close and Reopen are refused; CheckIn works once and is refused the second
            // time; after Close, Cancel is refused. The reopen fault is matched on its literal
            // text rather than a resource string.
            var a = NewAppt(NewCust().Id, 13);
            Assert.Contains(SchedulerResource.ErrMsg_Appt_CloseAppt, Fault(new ApptEvent(ApptEvent.Close) { Id = a.Id, Op = "admin" }));
            Assert.Contains("Can't reopen", Fault(new ApptEvent(ApptEvent.Reopen) { Id = a.Id, Op = "admin" }));
            Ok<ApptEventResult>(new ApptEvent(ApptEvent.CheckIn) { Id = a.Id, Op = "admin" });
            Assert.Contains(SchedulerResource.ErrMsg_Appt_CheckInAppt, Fault(new ApptEvent(ApptEvent.CheckIn) { Id = a.Id, Op = "admin" }));
            Ok<ApptEventResult>(new ApptEvent(ApptEvent.Close) { Id = a.Id, Op = "admin" });
            Assert.Contains(SchedulerResource.ErrMsg_Appt_CancelAppt, Fault(new ApptEvent(ApptEvent.Cancel) { Id = a.Id, Appt = a, Op = "admin" }));
        }

        [Fact]
        public void Rules_BookingOverABusyColumnIsAConflict()
        {
            var col = NewColumn(-1);
            // Working hours of 8:00 to 18:00 on all seven days put tomorrow's 9:00 slot inside
            // them on any weekday.
            col.TimeSpans = Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>()
                .Select(d => new TimeSpanInfoDto(col.Item.Id, col.Item.VenderId, d, 8, 0, 18, 0)).ToList();
            Ok<ColumnEventResult>(col);
            string custId = NewCust().Id;
            // Unlike NewAppt, this merge leaves IgnoreConflict unset, so the conflict check runs;
            // the first booking is free and saved.
            var first = Ok<ApptEventResult>(new ApptEvent(ApptEvent.Merge) { Appt = Appt(custId, col.Item.Id, 9), Op = "admin" });
            Assert.False(first.FoundApptConflict);
            Assert.NotNull(first.Item);

            // The same slot on the same column comes back as a successful result that flags a
            // conflict: its message names the column's last name and no appointment is saved.
            var second = Ok<ApptEventResult>(new ApptEvent(ApptEvent.Merge) { Appt = Appt(custId, col.Item.Id, 9), Op = "admin" });
            Assert.True(second.FoundApptConflict);
            Assert.Contains(col.Item.LastName, second.Msg);
            Assert.Null(second.Item);
        }

        [Fact]
        public void Rules_DuplicateAccountNameIsAFault()
        {
            // The same event object is sent twice, so the second create repeats the name and is
            // refused.
            var ev = new AccountEvent(AccountEvent.Create) { AccountName = U("dup"), Pass = "x", VenderIds = Vender(), IsActive = true, Op = "admin" };
            Ok<AccountEventResult>(ev);
            Assert.Contains(SchedulerResource.ErrMsg_Account_NameExist, Fault(ev));
        }

        [Fact]
        public void Rules_TrialLimitsOnCustomersAndColumns()
        {
            // Customers are accepted while fewer than the trial limit exist, then refused.
            int custs = Ok<CustEventResult>(new CustEvent(CustEvent.FindAll)).Clients.Count;
            // Tops the customer count up to the limit, passing the limit each time, and makes none
            // if the count is already there. With 97 customers it makes 3, reaching 100, and the
            // next create fails with the limit in the message.
            for (; custs < TrialMaxCustomers; custs++)
                NewCust(TrialMaxCustomers);
            var cust = new CustEvent(CustEvent.Create) { Cust = new ClientDto { FirstName = U("over") }, MaxCustomers = TrialMaxCustomers, Op = "admin" };
            Assert.Equal(string.Format(SchedulerResource.Err_Msg_ReachCustLimit, TrialMaxCustomers), Fault(cust));

            // Columns follow the same pattern with a limit of 3: with one existing column, two
            // more are merged and a fourth is refused.
            int cols = Ok<ColumnEventResult>(new ColumnEvent(ColumnEvent.FindAll)).Items.Count;
            for (; cols < TrialMaxResources; cols++)
                Ok<ColumnEventResult>(NewColumn(TrialMaxResources));
            Assert.Equal(string.Format(SchedulerResource.Err_Msg_ReachColumnLimit, TrialMaxResources), Fault(NewColumn(TrialMaxResources)));
        }
    }
}
