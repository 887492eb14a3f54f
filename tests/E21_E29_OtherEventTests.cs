/*
 * Integration tests that drive the application's event handlers through one shared database and
 * check custom client fields, calendar events and their repeats, files, messages, e-mail notices,
 * reports, the action log, app totals and the combined day load. The static helpers create
 * customers, appointments, events and the notice settings, and many tests chain them, so their
 * defaults (fee 25, a 30-minute slot, a one-hour event) are what the later assertions count on.
 * Mail is checked against the in-process SmtpSink, which records every message the application
 * sends to the loopback port it is given. Because the data is shared, tests use fresh Guid keys or
 * compare before-and-after figures rather than absolute totals.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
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
    /// xUnit runs the tests of one collection one at a time, which the before/after totals and the
    /// newest-log-first check rely on within this collection.
    /// </summary>
    [Collection("db")]
    public class E21_E29_OtherEventTests
    {
        /// <summary>
        /// The fixture is requested only so that xUnit sets up the shared database before any test
        /// runs; the instance itself is not kept.
        /// </summary>
        public E21_E29_OtherEventTests(DbFixture db) { }

        /// <summary>
        /// Returns the new customer's id, read from the Data of the create result; email and
        /// referredBy are left null unless a test needs mail delivery or referral counts.
        /// </summary>
        static string NewCust(string name, string email = null, string referredBy = null)
        {
            var c = new ClientDto { FirstName = name, LastName = "Test", Email = email, ReferredBy = referredBy };
            return (string)Ok<CustEventResult>(new CustEvent(CustEvent.Create) { Cust = c, Op = "admin" }).Data;
        }

        static ApptItem NewAppt(string custId, DateTime start, string colId = null)
        {
            // With no column given, the first column returned by FindAll is used, so the test
            // depends on at least one column already existing.
            colId = colId ?? Ok<ColumnEventResult>(new ColumnEvent(ColumnEvent.FindAll)).Items.First().Id;
            // Fee 25 and the 30-minute length are the figures that E28 and the cancel-rule test
            // add or subtract.
            var appt = new ApptItem { ClientId = custId, ResourceId = colId, ServiceName = "Trim", Fee = 25, StartTime = start, EndTime = start.AddMinutes(30), Status = ApptStatus.NEW, VenderId = Vender() };
            // IgnoreConflict lets bookings pile onto the same column and time as other tests'
            // bookings without the merge being refused; callers later read Id from the returned
            // instance.
            Ok<ApptEventResult>(new ApptEvent(ApptEvent.Merge) { Appt = appt, IgnoreConflict = true, Op = "admin" });
            return appt;
        }

        static MyEvent NewEvent(DateTime start, string attendees, string recur, string defId = "nodef", int count = 0)
        {
            // RangeStart and EventRangeStart are both set to the first start, so repeats are
            // counted from that day; RecurCount 0 is the value the recurring tests use when a
            // count should not end the series.
            var ev = new MyEvent { Subject = "Closed", EventDefId = defId, Attendees = attendees, StartFrom = start, EndAt = start.AddHours(1), Recur = recur, RangeStart = start, EventRangeStart = start, RecurCount = count };
            Ok<MyEventEventResult>(new MyEventEvent(MyEventEvent.MergeEvent) { Evnt = ev, Op = "admin" });
            return ev;
        }

        static void SaveEmailCfg(bool enabled, int port, NotifyTypeCfg custAuto = null)
        {
            var cfg = new NotifyCfg { Cust = custAuto, EmailCfg = new EmailCfg { IsEnabled = enabled, SenderEmail = "shop@example.com", SmtpServer = "127.0.0.1", SmtpPort = port.ToString() } };
            Ok<AppCfgEventResult>(new AppCfgEvent(AppCfgEvent.UpdateNotifyCfg) { NotifyCfg = cfg });
        }

        /// <summary>A minimal SMTP server on 127.0.0.1 that accepts every command and keeps each message (envelope and DATA).</summary>
        sealed class SmtpSink : IDisposable
        {
            /// <summary>
            /// Port 0 makes the operating system choose a free port, which Port then reads back
            /// from the bound endpoint once Start has run.
            /// </summary>
            readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly List<string> Mails = new List<string>();
            public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

            public SmtpSink()
            {
                listener.Start();
                // Clients are served one after another on a background thread; Dispose stops the
                // listener, which makes the blocking accept throw, and the catch ends the loop
                // quietly so the thread does not bring the test run down.
                new Thread(() => { try { while (true) using (var c = listener.AcceptTcpClient()) Serve(c.GetStream()); } catch (Exception) { } }) { IsBackground = true }.Start();
            }

            void Serve(Stream s)
            {
                var r = new StreamReader(s, Encoding.ASCII);
                var w = new StreamWriter(s, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                var mail = new StringBuilder();
                // The 220 greeting has to come first, because an SMTP client waits for it before
                // it sends EHLO or HELO.
                w.WriteLine("220 sink");
                for (string line; (line = r.ReadLine()) != null; )
                {
                    string cmd = line.ToUpperInvariant();
                    if (cmd.StartsWith("QUIT")) { w.WriteLine("221 bye"); return; }
                    // Every envelope line, such as MAIL FROM and RCPT TO, is kept in the message
                    // text and answered 250, which is why tests can search a mail for "RCPT
                    // TO:<address>".
                    if (!cmd.StartsWith("DATA")) { mail.AppendLine(line); w.WriteLine("250 ok"); continue; }
                    // After the 354 reply the body is read up to the lone "." line, so a single
                    // stored message holds its envelope lines followed by its body lines.
                    w.WriteLine("354 go on");
                    while ((line = r.ReadLine()) != null && line != ".") mail.AppendLine(line);
                    // The list is filled from the accept thread while the test thread reads it, so
                    // adding happens under the lock.
                    lock (Mails) Mails.Add(mail.ToString());
                    // Clearing after each DATA keeps several messages sent over one connection as
                    // separate entries in Mails.
                    mail.Clear();
                    w.WriteLine("250 queued");
                }
            }

            /// <summary>
            /// Stopping the listener is also what ends the accept thread started in the
            /// constructor.
            /// </summary>
            public void Dispose() { listener.Stop(); }
        }

        [Fact]
        public void E21_FieldsSavedAndCustomerValuesLoadBack()
        {
            var f1 = new DyFieldDto { Name = "Allergy", Label = "Allergy" };
            // Tests read f1.Id after this call, so saving the field list has to give the DTO its
            // id.
            Ok<DyFieldEventResult>(new DyFieldEvent(DyFieldEvent.UpdateAllFields) { ModelName = "CLIENT", DyFields = new List<DyFieldDto> { f1 } });
            var load = Ok<DyFieldEventResult>(new DyFieldEvent(DyFieldEvent.LoadAllFields) { ModelName = "CLIENT" });
            Assert.Contains(load.DyFields, f => f.Id == f1.Id && f.Label == "Allergy");

            // The custom value is tied to the field only through FieldId, so the id saved above is
            // what links it.
            var c = new ClientDto { FirstName = "Dyna", LastName = "Test", DyPropertys = new List<DyProperty> { new DyProperty { FieldId = f1.Id, FieldValue = "nuts" } } };
            var id = (string)Ok<CustEventResult>(new CustEvent(CustEvent.Create) { Cust = c, Op = "admin" }).Data;
            var back = Ok<CustEventResult>(new CustEvent(CustEvent.FindById) { CustId = id }).Client;
            Assert.Equal("nuts", back.DyPropertys.Single(p => p.FieldId == f1.Id).FieldValue);
        }

        [Fact]
        public void E22_EventSavedFoundByDateAndDeleted()
        {
            var def = new MyEventDef { Name = "Holiday", BkColor = "#FF00FF00" };
            Ok<MyEventEventResult>(new MyEventEvent(MyEventEvent.UpdateAllDefs) { Defs = new List<MyEventDef> { def } });
            Assert.Contains(Ok<MyEventEventResult>(new MyEventEvent(MyEventEvent.LoadAllDefs)).Defs, d => d.Id == def.Id);

            var day = new DateTime(2031, 5, 6, 9, 0, 0);
            // The event definition from above supplies the event's def id; the single attendee
            // "r1" gives one occurrence.
            var ev = NewEvent(day, "r1", "NONE", def.Id);
            // The search range runs from midnight of the event's day to the next midnight, so a
            // 9:00 event falls inside it.
            var found = Ok<MyEventEventResult>(new MyEventEvent(MyEventEvent.FindEventsByDate) { StartDate = day.Date, EndDate = day.Date.AddDays(1) });
            Assert.Contains(found.Items, x => x.Id == ev.Id);
            // string.Format calls the item's ToString, which is expected to begin with the subject
            // "Closed" followed by a space.
            Assert.StartsWith("Closed ", string.Format("{0}", found.Items.First(x => x.Id == ev.Id)));

            Ok<MyEventEventResult>(new MyEventEvent(MyEventEvent.DeleteEventById) { EventId = ev.Id, Op = "admin" });
            found = Ok<MyEventEventResult>(new MyEventEvent(MyEventEvent.FindEventsByDate) { StartDate = day.Date, EndDate = day.Date.AddDays(1) });
            Assert.DoesNotContain(found.Items, x => x.Id == ev.Id);
        }
        [Fact]
        public void E23_ImageCreatedListedRotatedAndRead()
        {
            string custId = NewCust("Pic");
            byte[] png;
            // A 3-wide, 2-high bitmap is used so that a quarter-turn rotation shows as a swap to 2
            // by 3.
            using (var bmp = new Bitmap(3, 2))
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                png = ms.ToArray();
            }
            var file = new MyFileDto { ClientId = custId, FileName = "x.png", FileExt = ".png", CreatedAt = DateTime.Now };
            Ok<FileEventResult>(new FileEvent(FileEvent.CreateFile) { MyFile = file, FileBody = png });
            var listed = Ok<FileEventResult>(new FileEvent(FileEvent.ListByOwner) { OwnerId = custId }).Files.Single();
            // The stored size has to equal the length of the uploaded PNG bytes.
            Assert.Equal(png.Length, listed.FileSize);

            Ok<FileEventResult>(new FileEvent(FileEvent.RotateFile) { FileId = listed.Id });
            var body = Ok<FileEventResult>(new FileEvent(FileEvent.GetFileBodyByFileId) { FileId = listed.Id }).BodyData;
            // Reading the body back as an image proves the rotation rewrote the stored bytes, not
            // only the metadata.
            using (var img = Image.FromStream(new MemoryStream(body)))
                Assert.Equal(new Size(2, 3), img.Size);
            // After the rotation the recorded FileSize has to follow the new body length, not the
            // original upload.
            Assert.Equal(body.Length, Ok<FileEventResult>(new FileEvent(FileEvent.GetById) { FileId = listed.Id }).FileDto.FileSize);
        }

        [Fact]
        public void E24_AccountMessageLoadedAndDeleted()
        {
            // A fresh account id means that only this test's message can match its DestId.
            string acct = Guid.NewGuid().ToString("N");
            new Service.MsgService().Info(acct, "admin", "admin", "hello");
            var msg = Ok<MsgEventResult>(new MsgEvent(MsgEvent.LoadAllByAccountId) { AccountId = acct }).Msgs.Single(m => m.DestId == acct);
            Assert.Equal("hello", msg.Content);
            Ok<MsgEventResult>(new MsgEvent(MsgEvent.DeleteMsgById) { MsgId = msg.Id });
            Assert.DoesNotContain(Ok<MsgEventResult>(new MsgEvent(MsgEvent.LoadAllByAccountId) { AccountId = acct }).Msgs, m => m.Id == msg.Id);
        }

        [Fact]
        public void E25_AppointmentNoticesMailedToCustomer()
        {
            string email = Guid.NewGuid().ToString("N") + "@example.com";
            string custId = NewCust("Mail", email);
            ApptItem appt;
            using (var sink = new SmtpSink())
            {
                // Turning on automatic customer notices for Create makes the booking itself send
                // the first mail.
                var auto = new NotifyTypeCfg();
                auto.AddAutoNotify(NotifyEventType.Create);
                SaveEmailCfg(true, sink.Port, auto);
                // Customers are set to be told of new bookings: booking sends the Create notice itself.
                appt = NewAppt(custId, DateTime.Today.AddDays(5).AddHours(9));
                Ok<NotifyEventResult>(new NotifyEvent(NotifyEvent.ApptNew) { ApptId = appt.Id, DestId = custId, NotifyType = NotifyType.Email });
                Ok<NotifyEventResult>(new NotifyEvent(NotifyEvent.ApptCancel) { ApptId = appt.Id, DestId = custId, NotifyType = NotifyType.Email });
                // Three mails arrive in order: the automatic one from booking, the explicit
                // ApptNew, then ApptCancel, so indexes 0 to 2 follow the call order.
                Assert.Equal(3, sink.Mails.Count);
                Assert.All(sink.Mails, m => Assert.Contains("RCPT TO:<" + email + ">", m));
                Assert.Contains("Create", sink.Mails[0]);
                Assert.Contains("Create", sink.Mails[1]);
                Assert.Contains("Cancel", sink.Mails[2]);
            }
            // With mail switched off the port no longer matters; a later send has to fail with the
            // not-enabled message rather than try to connect.
            SaveEmailCfg(false, 25);
            // Sent directly rather than through the helper because this call is expected to fail,
            // and its Success and Msg are checked.
            var off = DbFixture.Send(new NotifyEvent(NotifyEvent.ApptNew) { ApptId = appt.Id, DestId = custId, NotifyType = NotifyType.Email });
            Assert.False(off.Success);
            Assert.Equal(SchedulerResource.Err_EmailNotifyNotEnabled, off.Msg);
        }

        [Fact]
        public void E26_ReportsReturnFigures()
        {
            // Invoices of a vendor of their own, so that no other test's invoices are counted.
            string vender = U("v"), custId = NewCust("AR");
            // The invoice comes from the billing tests' helper, with this customer as both the
            // account and the client.
            string inv = E14_E20_BillingEventTests.InvoicedUnits(custId, custId, vender);
            Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.Pay) { InvoiceId = inv, AccountId = custId, Amount = 50, PayType = "CASH", VenderId = vender, Op = "admin" });
            var ar = Ok<ReportEventResult>(new ReportEvent(ReportEvent.ARReport) { StartDate = DateTime.Today, EndDate = DateTime.Today, VenderId = vender });
            // 57 plus 2.25 GST gives the 59.25 total; only 50 of it is paid, so 9.25 stays
            // outstanding.
            Assert.Equal(57m, ar.ARReportAItems["InvoiceSubTotal"]);
            Assert.Equal(2.25m, ar.ARReportAItems["GST"]);
            Assert.Equal(59.25m, ar.ARReportAItems["InvoiceTotal"]);
            Assert.Equal(50m, ar.ARReportAItems["InvoicePaid"]);
            // A single cash payment gives one pay-type sum, and it equals the 50 paid.
            Assert.Equal(50m, ar.PaySums.Values.Single());
            // A fresh referral key means that exactly the two customers created next are counted
            // under it.
            string refBy = Guid.NewGuid().ToString("N");
            NewCust("Ref1", null, refBy);
            NewCust("Ref2", null, refBy);
            var refs = Ok<ReportEventResult>(new ReportEvent(ReportEvent.CustReferral) { StartDate = DateTime.Today, EndDate = DateTime.Today }).CustReferralItems;
            Assert.Equal(2, refs.Single(r => r.Key == refBy).Value);
        }

        [Fact]
        public void E27_LoggedActionsReadBackByRefId()
        {
            // The appointment is created and then cancelled, so the log for its id holds two
            // entries, both by "admin".
            var appt = NewAppt(NewCust("Log"), DateTime.Today.AddDays(2).AddHours(9));
            Ok<ApptEventResult>(new ApptEvent(ApptEvent.Cancel) { Id = appt.Id, Appt = appt, Op = "admin" });
            var logs = Ok<SysLogEventResult>(new SysLogEvent(SysLogEvent.GetByRefId) { RefId = appt.Id }).Logs;
            Assert.Equal(2, logs.Length);
            Assert.All(logs, l => Assert.Equal("admin", l.CreatedBy));
        }

        [Fact]
        public void E28_CountsAndValuesFollowData()
        {
            var before = Ok<AppInfoEventResult>(new AppInfoEvent(AppInfoEvent.GetInfo));
            // The count already includes appointments made by earlier tests or seeding, so the
            // check only needs it to be at least one.
            Assert.True(before.TotalCuts >= 1);
            NewAppt(NewCust("Info"), DateTime.Today.AddDays(3).AddHours(9));
            var after = Ok<AppInfoEventResult>(new AppInfoEvent(AppInfoEvent.GetInfo));
            // Booking one appointment raises both counters by one and the value by its fee of 25.
            Assert.Equal(before.TotalAppts + 1, after.TotalAppts);
            Assert.Equal(before.TotalCuts + 1, after.TotalCuts);
            Assert.Equal(before.ApptValue + 25, after.ApptValue);
        }

        [Fact]
        public void E29_ColumnsAndApptsOfADay()
        {
            // Four days ahead keeps this day apart from the days used by the other tests'
            // bookings.
            var day = DateTime.Today.AddDays(4);
            var appt = NewAppt(NewCust("Bulk"), day.AddHours(11));
            // The event's attendee is the appointment's column id, so it shows up on that column
            // in the day load.
            var ev = NewEvent(day.AddHours(8), appt.ResourceId, "NONE");
            var r = Ok<BulkDataEventResult>(new BulkDataEvent(BulkDataEvent.ColumnsAndAppts) { StartDate = day, EndDate = day });
            Assert.Contains(r.Columns, c => c.Id == appt.ResourceId);
            Assert.Contains(r.Appts, a => a.Id == appt.Id);
            // Events come back as keyed rows, so Id and ColumnId are read by name and cast.
            Assert.Contains(r.Evnts, e => (string)e["Id"] == ev.Id && (string)e["ColumnId"] == appt.ResourceId);
            // Every title in the result has to be distinct.
            Assert.Equal(r.Titles.Distinct().Count(), r.Titles.Count);
            // A load that fails (the events', with no end date) is a fault, not a part result after 20 s.
            Fault(new BulkDataEvent(BulkDataEvent.ColumnsAndAppts) { StartDate = day });
        }

        // Rules and error paths the jobs rest on.

        [Fact]
        public void E21_E22_Rules_FieldListReplacedAndEventsRecur()
        {
            // f1 and f2 go in first; the second save replaces them with f2 and f3.
            DyFieldDto f1 = new DyFieldDto { Name = "A", Label = "A" }, f2 = new DyFieldDto { Name = "B", Label = "B" }, f3 = new DyFieldDto { Name = "C", Label = "C" };
            Ok<DyFieldEventResult>(new DyFieldEvent(DyFieldEvent.UpdateAllFields) { ModelName = "CLIENT", DyFields = new List<DyFieldDto> { f1, f2 } });
            var c = new ClientDto { FirstName = "Dyna", LastName = "Two", DyPropertys = new List<DyProperty> { new DyProperty { FieldId = f1.Id, FieldValue = "a" }, new DyProperty { FieldId = f2.Id, FieldValue = "b" } } };
            var id = (string)Ok<CustEventResult>(new CustEvent(CustEvent.Create) { Cust = c, Op = "admin" }).Data;
            // A replaced list drops the fields left out; a field kept under its id keeps the values stored for it.
            Ok<DyFieldEventResult>(new DyFieldEvent(DyFieldEvent.UpdateAllFields) { ModelName = "CLIENT", DyFields = new List<DyFieldDto> { f2, f3 } });
            var props = Ok<CustEventResult>(new CustEvent(CustEvent.FindById) { CustId = id }).Client.DyPropertys;
            Assert.Equal(new[] { f3.Id, f2.Id }, props.Select(p => p.FieldId)); // by name, descending
            // f3 was added after the customer was saved, so it has no stored value and reads null;
            // f2 keeps "b"; f1 is gone.
            Assert.Equal(new[] { null, "b" }, props.Select(p => p.FieldValue));
            // A new customer DTO lists every current field, each with no value yet.
            Assert.All(Ok<CustEventResult>(new CustEvent(CustEvent.GetNewDto)).Client.DyPropertys, p => Assert.Null(p.FieldValue));

            // Recur lists weekday digits (0 = Sunday): from Monday 2 June 2031, "135" gives Monday, Wednesday and Friday of that week.
            var monday = new DateTime(2031, 6, 2, 9, 0, 0);
            // The trailing comma in "r1,r2," still yields two columns, so each repeat day appears
            // twice.
            var ev = NewEvent(monday, "r1,r2,", "135");
            var occ = Ok<MyEventEventResult>(new MyEventEvent(MyEventEvent.ParseEvnt) { EvntId = ev.Id, StartDate = monday.Date, EndDate = monday.Date.AddDays(6) }).Evnts;
            // Three days (Monday, Wednesday, Friday) times two columns gives 6 occurrences within
            // the 7-day range.
            Assert.Equal(6, occ.Count);
            // Day numbers 2, 4 and 6 are the Monday, Wednesday and Friday that follow the Monday
            // start.
            Assert.Equal(new[] { 2, 4, 6 }, occ.Where(o => (string)o["ColumnId"] == "r2").Select(o => ((DateTime)o["StartDate"]).Day));
            // The def id "nodef" matches no definition, so each occurrence carries "#FFFFFFFF"
            // instead of a definition's colour.
            Assert.All(occ, o => Assert.Equal("#FFFFFFFF", o["BkColor"]));
            // An id with no stored event gives an empty list rather than a failure.
            Assert.Empty(Ok<MyEventEventResult>(new MyEventEvent(MyEventEvent.ParseEvnt) { EvntId = "none", StartDate = monday, EndDate = monday }).Evnts);
            // RecurCount 2 gives two repeats after the first day, also for an event without a definition id.
            var counted = NewEvent(monday, "r1", "135", null, 2);
            // The range spans two weeks, yet RecurCount 2 stops the series after two repeats, so
            // the second week stays empty.
            occ = Ok<MyEventEventResult>(new MyEventEvent(MyEventEvent.ParseEvnt) { EvntId = counted.Id, StartDate = monday.Date, EndDate = monday.Date.AddDays(13) }).Evnts;
            // A first day plus two repeats gives 3 occurrences on the one column "r1": days 2, 4
            // and 6.
            Assert.Equal(new[] { 2, 4, 6 }, occ.Select(o => ((DateTime)o["StartDate"]).Day));
            // An event without attendees shows nothing, also where only its repeats fall in the range.
            var nobody = NewEvent(monday, null, "135");
            // The range starts the day after the first one and still returns nothing, because
            // there is no attendee column to place the repeats on.
            Assert.Empty(Ok<MyEventEventResult>(new MyEventEvent(MyEventEvent.ParseEvnt) { EvntId = nobody.Id, StartDate = monday.Date.AddDays(1), EndDate = monday.Date.AddDays(6) }).Evnts);
        }

        [Fact]
        public void E23_E24_Rules_DeletedFileAndMessageScope()
        {
            var file = new MyFileDto { ClientId = NewCust("Del"), FileName = "a.txt", FileExt = ".txt" };
            Ok<FileEventResult>(new FileEvent(FileEvent.CreateFile) { MyFile = file, FileBody = new byte[] { 1, 2, 3 } });
            Ok<FileEventResult>(new FileEvent(FileEvent.DeleteById) { FileId = file.Id });
            var gone = Ok<FileEventResult>(new FileEvent(FileEvent.GetById) { FileId = file.Id });
            // A deleted file's lookup still succeeds but returns neither the DTO nor the body.
            Assert.Null(gone.FileDto);
            Assert.Null(gone.BodyData);
            // Rotating a file that no longer exists is expected to fail, so the result is read
            // directly.
            Assert.False(DbFixture.Send(new FileEvent(FileEvent.RotateFile) { FileId = file.Id }).Success);

            // A message without a destination is global: every account's list holds it.
            string text = Guid.NewGuid().ToString("N");
            new Service.MsgService().Warn(null, "admin", "admin", text);
            Assert.Contains(Ok<MsgEventResult>(new MsgEvent(MsgEvent.LoadAllByAccountId) { AccountId = "any" }).Msgs, m => m.Content == text);
            // Deleting an id that does not exist is expected to succeed without error.
            Ok<MsgEventResult>(new MsgEvent(MsgEvent.DeleteMsgById) { MsgId = "unknown" });
        }

        [Fact]
        public void E25_E26_Rules_NoticeTargetAndReferralWithoutSource()
        {
            // A unique staff address lets each mail's RCPT line be matched to this test only.
            string staffMail = Guid.NewGuid().ToString("N") + "@example.com";
            var staff = new ResourceInfoDto { LastName = "Mailed", IsActive = true, Email = staffMail, VenderId = Vender() };
            // An empty TimeSpans list is passed alongside the staff record saved as a new column.
            Ok<ColumnEventResult>(new ColumnEvent(ColumnEvent.Merge) { Item = staff, TimeSpans = new List<TimeSpanInfoDto>(), Op = "admin" });
            var appt = NewAppt(NewCust("Staff"), DateTime.Today.AddDays(6).AddHours(9), staff.Id);
            using (var sink = new SmtpSink())
            {
                SaveEmailCfg(true, sink.Port);
                // Only e-mail notices are handled: the default type ALL sends nothing.
                Assert.Null(Ok<NotifyEventResult>(new NotifyEvent(NotifyEvent.ApptNew) { ApptId = appt.Id, DestId = staff.Id }).Msg);
                // DestId chooses the receiver: the staff member of the appointment.
                Ok<NotifyEventResult>(new NotifyEvent(NotifyEvent.ApptNew) { ApptId = appt.Id, DestId = staff.Id, NotifyType = NotifyType.Email });
                // A cancel notice goes to the staff member too.
                Ok<NotifyEventResult>(new NotifyEvent(NotifyEvent.ApptCancel) { ApptId = appt.Id, DestId = staff.Id, NotifyType = NotifyType.Email });
                // Only the two e-mail sends produce mail; the first call with the default notice
                // type sends none.
                Assert.Equal(2, sink.Mails.Count);
                Assert.All(sink.Mails, m => Assert.Contains("RCPT TO:<" + staffMail + ">", m));
                Assert.Contains("Cancel", sink.Mails[1]);
            }
            SaveEmailCfg(false, 25);

            // Customers without a referral source are counted under an empty key.
            Func<int> noSource = () => Ok<ReportEventResult>(new ReportEvent(ReportEvent.CustReferral) { StartDate = DateTime.Today, EndDate = DateTime.Today })
                .CustReferralItems.Where(r => r.Key == "").Sum(r => r.Value);
            // The empty-key total is read before and after adding a customer with no referral
            // source, so the existing customers do not matter.
            int before = noSource();
            NewCust("NoRef");
            Assert.Equal(before + 1, noSource());
        }

        [Fact]
        public void E27_E28_Rules_LogNewestFirstAndCancelledApptHasNoValue()
        {
            // The appointment is created before the first reading so that the cancel alone
            // accounts for the change.
            var appt = NewAppt(NewCust("Void"), DateTime.Today.AddDays(7).AddHours(9));
            var before = Ok<AppInfoEventResult>(new AppInfoEvent(AppInfoEvent.GetInfo));
            Ok<ApptEventResult>(new ApptEvent(ApptEvent.Cancel) { Id = appt.Id, Appt = appt, Op = "admin" });
            var after = Ok<AppInfoEventResult>(new AppInfoEvent(AppInfoEvent.GetInfo));
            // A cancelled appointment is still counted in TotalAppts.
            Assert.Equal(before.TotalAppts, after.TotalAppts);
            // The cancelled appointment's fee of 25 no longer counts toward ApptValue.
            Assert.Equal(before.ApptValue - 25, after.ApptValue);

            var all = Ok<SysLogEventResult>(new SysLogEvent(SysLogEvent.GetAll)).Logs;
            // The newest log entry has to be this cancel, which relies on no other test writing to
            // the log at the same time.
            Assert.Equal(appt.Id, all[0].RefId);
            // Zip pairs each entry with the one after it, so every adjacent pair has to be in
            // non-increasing CreatedAt order.
            Assert.All(all.Zip(all.Skip(1), (newer, older) => newer.CreatedAt >= older.CreatedAt), Assert.True);
        }
    }
}
