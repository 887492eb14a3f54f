/*
 * Starts the web site in-process per test on a free local port, with the default thread culture
 * set to en-US and restored on Dispose. xUnit builds a new instance for every test, so each test
 * gets its own host. The "db" collection gives the tests a shared DbFixture and keeps them from
 * running in parallel. Each test uses its own HttpClient, whose cookie container carries the
 * sign-in from the login post to later requests. Appointments are saved first through the events
 * helpers, then read back through the HTML and JSON day views.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using AppEvent.Event;
using AppEvent.Result;
using Common;
using Dto;
using Nancy.Hosting.Self;
using Newtonsoft.Json.Linq;
using Xunit;

using static Tests.Events;

namespace Tests
{
    /// <summary>
    /// The web site started the way AppViewModel.DoStart starts it, on 127.0.0.1 and a free port.
    /// </summary>
    [Collection("db")]
    public class W1_W3_WebTests : IDisposable
    {
        readonly NancyHost host;
        readonly string baseUrl;
        /// <summary>
        /// Field initializers run before the constructor body, so this keeps the culture in force
        /// before the constructor overwrites it, for Dispose to restore.
        /// </summary>
        readonly CultureInfo culture = CultureInfo.DefaultThreadCurrentCulture;

        public W1_W3_WebTests(DbFixture db)
        {
            // A named culture, as on a real server: the site's views must be found under it too.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-US");
            // MyServer's bootstrapper and modules are found among the loaded assemblies.
            GC.KeepAlive(typeof(MyNancy.WebApp.MyBootStrapper));
            baseUrl = "http://127.0.0.1:" + FreePort();
            var configuration = new HostConfiguration
            {
                UrlReservations = new UrlReservations() { CreateAutomatically = true },
                EnableClientCertificates = true
            };
            host = new NancyHost(configuration, new Uri(baseUrl));
            host.Start();
        }

        public void Dispose()
        {
            host.Stop();
            CultureInfo.DefaultThreadCurrentCulture = culture;
        }

        HttpClient Client()
        {
            // Redirects are not followed, so tests see the 303 SeeOther and its Location. A new
            // CookieContainer per client keeps one client's sign-in apart from another's.
            return new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(baseUrl) };
        }

        HttpResponseMessage SignIn(HttpClient c, string pass, string returnUrl)
        {
            // The username is always admin. On success the site redirects to returnUrl, which W1
            // checks.
            return c.PostAsync("/login", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "username", "admin" }, { "password", pass }, { "returnUrl", returnUrl }
            })).Result;
        }

        static string Text(HttpResponseMessage r)
        {
            return r.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Builds an appointment from the first column, first active service and first client,
        /// lasting 45 minutes. IgnoreConflict lets it be saved even if it overlaps another.
        /// </summary>
        static ApptItem NewAppt(DateTime start)
        {
            var col = Ok<ColumnEventResult>(new ColumnEvent(ColumnEvent.FindAll)).Items.First();
            var serv = Ok<MyServEventResult>(new MyServEvent(MyServEvent.FindActive)).Services.First();
            var cust = Ok<CustEventResult>(new CustEvent(CustEvent.FindAll)).Clients.First();
            var appt = new ApptItem
            {
                ClientId = cust.Id, ResourceId = col.Id, ServiceId = serv.Id, ServiceName = serv.Name, Fee = serv.Fee,
                StartTime = start, EndTime = start.AddMinutes(45), Status = ApptStatus.NEW, VenderId = Vender()
            };
            Ok<ApptEventResult>(new ApptEvent(ApptEvent.Merge) { Appt = appt, IgnoreConflict = true, Op = "admin" });
            return appt;
        }

        [Fact]
        public void W1_SignInAndOut()
        {
            var c = Client();
            var r = c.GetAsync("/appt").Result;
            // An unsigned request is sent to the login page, with returnUrl naming the page asked
            // for.
            Assert.Equal(HttpStatusCode.SeeOther, r.StatusCode);
            Assert.StartsWith("/login?returnUrl=", r.Headers.Location.OriginalString);

            var bad = SignIn(c, "wrong", "/appt");
            // A wrong password re-shows the form with 200 rather than redirecting.
            Assert.Equal(HttpStatusCode.OK, bad.StatusCode);
            Assert.Contains("not correct", Text(bad));

            var ok = SignIn(c, "admin", "/appt");
            Assert.Equal(HttpStatusCode.SeeOther, ok.StatusCode);
            Assert.Equal("/appt", ok.Headers.Location.OriginalString);
            var page = c.GetAsync("/appt").Result;
            Assert.Equal(HttpStatusCode.OK, page.StatusCode);
            Assert.Contains("admin", Text(page));

            Assert.Equal(HttpStatusCode.SeeOther, c.GetAsync("/logout").Result.StatusCode);
            // After logout the cookie no longer signs in, so /appt redirects again.
            Assert.Equal(HttpStatusCode.SeeOther, c.GetAsync("/appt").Result.StatusCode);
        }

        [Fact]
        public void W2_DayPageListsTheDaysAppointments()
        {
            var appt = NewAppt(new DateTime(2031, 3, 1, 10, 15, 0));
            var c = Client();
            SignIn(c, "admin", "/appt");
            string html = Text(c.GetAsync("/appt?dt=2031-03-01").Result);
            Assert.Contains("10:15:00", html);
            Assert.Contains(appt.ServiceName, html);
            // The page links to the day before and after, and these cross month ends. 2031 is not
            // a leap year, so the day before 2031-03-01 is 2031-02-28.
            Assert.Contains("/appt?dt=2031-02-28", html);
            Assert.Contains("/appt?dt=2031-03-02", html);
        }

        [Fact]
        public void W3_DayListAsJson()
        {
            NewAppt(new DateTime(2031, 4, 2, 14, 0, 0));
            var c = Client();
            SignIn(c, "admin", "/appt");
            var json = JObject.Parse(Text(c.GetAsync("/appt/list?dt=2031-04-02").Result));
            Assert.Equal("true", (string)json["success"]);
            // Total is 1 because each test books on a different day, so appointments from other
            // tests are not counted.
            Assert.Equal(1, (int)json["total"]);
            Assert.Equal("14:00:00", (string)json["rows"][0]["start"]);
            // The length is in minutes: 14:00 to the 14:45 end set by NewAppt gives 45.
            Assert.Equal(45.0, (double)json["rows"][0]["length"]);

            // A dt that is not yyyy-MM-dd makes the route's own parsing fail: the request ends in an error.
            Assert.Equal(HttpStatusCode.InternalServerError, c.GetAsync("/appt/list?dt=2031-xx-02").Result.StatusCode);
        }
    }
}
