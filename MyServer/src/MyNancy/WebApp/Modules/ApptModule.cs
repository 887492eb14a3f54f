/*
 * Serves a daily appointment schedule under /appt. The root route renders the appt/index view with
 * one day's rows and links to nearby days, and /list returns the same day's rows as JSON. Both
 * routes take the day from the dt query string and limit the search to the user's own VenderId
 * unless the user holds MultipleBranch permission. They send an ApptEvent FindItems request
 * through EventController and flatten each returned item into a dynamic row.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Common;
using MyNancy.WebApp.Models;
using Nancy;
using Nancy.Security;
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace MyNancy.WebApp.Modules
{
    public class ApptModule : BaseModule
    {
        public ApptModule()
            : base("/appt")
        {
            // Every route under /appt rejects anonymous requests before a handler runs, so the
            // handlers can read CurrentUser without a null check.
            this.RequiresAuthentication();

            Get["/"] = x =>
            {
                Model.index = new indexModel();
                Model.index.UserName = base.Context.CurrentUser.UserName;

                string idate = Request.Query["dt"];
                // Only the length is checked. A string of ten or more characters must have digits
                // at positions 0–3, 5–6 and 8–9, or int.Parse throws. The characters at 4 and 7
                // are never checked, and an impossible month or day makes the DateTime constructor
                // throw.
                if (idate == null || idate.Length < 10)
                {
                    idate = DateTime.Now.ToString("yyyy-MM-dd");
                }
                string idate_year = idate.Substring(0, 4);
                string idate_month = idate.Substring(5, 2);
                string idate_day = idate.Substring(8, 2);

                // The date is built without a time part, so it falls at midnight.
                DateTime dt_show = new DateTime(int.Parse(idate_year), int.Parse(idate_month), int.Parse(idate_day));

                var apptModel = new ApptListModel();
                apptModel.ApptDate = idate;
                apptModel.ApptDateDisp = dt_show.ToShortDateString();
                // Each link target is written in the yyyy-MM-dd form this route parses, so it can
                // be sent back as dt. AddDays rolls over month and year ends.
                apptModel.PreOne = dt_show.AddDays(-1).ToString("yyyy-MM-dd");
                apptModel.NextOne = dt_show.AddDays(1).ToString("yyyy-MM-dd");
                apptModel.PreFive = dt_show.AddDays(-5).ToString("yyyy-MM-dd");
                apptModel.NextFive = dt_show.AddDays(5).ToString("yyyy-MM-dd");
                apptModel.PreFif = dt_show.AddDays(-15).ToString("yyyy-MM-dd");
                apptModel.NextFif = dt_show.AddDays(15).ToString("yyyy-MM-dd");
                apptModel.PreThirty = dt_show.AddDays(-30).ToString("yyyy-MM-dd");
                apptModel.NextThirty = dt_show.AddDays(30).ToString("yyyy-MM-dd");

                string locationId = null;
                // locationId stays null for MultipleBranch holders. Other users are limited to
                // their own VenderId.
                if (!HasPermission(Permission.MultipleBranch))
                {
                    locationId = CurrentUser.VenderId;
                }

                // StartDate and EndDate both hold midnight of the same requested day. The result
                // is cast straight to ApptEventResult.
                var resultAppt = (ApptEventResult)new EventController().processEvent(new ApptEvent(ApptEvent.FindItems)
                {
                    StartDate = dt_show,
                    EndDate = new DateTime(int.Parse(idate_year), int.Parse(idate_month), int.Parse(idate_day)),
                    LocationId = locationId,
                    LoadEvents = true
                });

                // On failure the view still renders, with Title and Items left unset.
                if (resultAppt.Success)
                {
                    var items = new List<ExpandoObject>();
                    foreach (var item in resultAppt.Items)
                    {
                        dynamic row = new ExpandoObject();
                        row.no = item.ApptNo;
                        row.id = item.Id;
                        row.start = item.StartTime.ToString("HH:mm:ss");
                        row.cust = item.ClientStr;
                        row.service = item.ServiceName;
                        // The length is a double count of minutes. For example, 09:00 to 10:30
                        // gives 90.
                        row.length = (item.EndTime - item.StartTime).TotalMinutes;
                        row.resource = item.ProvidedBy;
                        row.info = item.StatusStr;
                        row.location = item.VenderName;
                        items.Add(row);
                    }
                    // ToShortDateString follows the server's current culture, so this title can
                    // look different from the yyyy-MM-dd value in ApptDate.
                    apptModel.Title = AppResource.SchedulerResource.C_Appointment + " " + dt_show.ToShortDateString();
                    apptModel.Items = items;
                }

                Model.apptModel = apptModel;
                return View["appt/index", Model];
            };

            // Parses dt and picks the location the same way as the root route. Its rows carry no
            // appointment number field.
            Get["/list"] = x =>
            {
                string idate = Request.Query["dt"];
                if (idate == null || idate.Length < 10)
                {
                    idate = DateTime.Now.ToString("yyyy-MM-dd");
                }

                string locationId = null;
                if (!HasPermission(Permission.MultipleBranch))
                {
                    locationId = CurrentUser.VenderId;
                }

                string idate_year = idate.Substring(0, 4);
                string idate_month = idate.Substring(5, 2);
                string idate_day = idate.Substring(8, 2);

                DateTime dt_show = new DateTime(int.Parse(idate_year), int.Parse(idate_month), int.Parse(idate_day));
                var resultAppt = (ApptEventResult)new EventController().processEvent(new ApptEvent(ApptEvent.FindItems)
                {
                    StartDate = dt_show,
                    EndDate = new DateTime(int.Parse(idate_year), int.Parse(idate_month), int.Parse(idate_day)),
                    LocationId = locationId,
                    LoadEvents = true
                });

                if (resultAppt.Success)
                {
                    var items = new List<ExpandoObject>();
                    foreach (var item in resultAppt.Items)
                    {
                        dynamic row = new ExpandoObject();
                        row.id = item.Id;
                        row.start = item.StartTime.ToString("HH:mm:ss");
                        row.cust = item.ClientStr;
                        row.service = item.ServiceName;
                        row.length = (item.EndTime - item.StartTime).TotalMinutes;
                        row.resource = item.ProvidedBy;
                        row.info = item.StatusStr;
                        row.location = item.VenderName;
                        items.Add(row);
                    }
                    // success is the string "true" or "false", not a boolean, and both outcomes
                    // use HTTP 200, so clients must read success rather than the status code.
                    return Response.AsJson(new
                    {
                        success = "true",
                        title = AppResource.SchedulerResource.C_Appointment + " " + dt_show.ToShortDateString(),
                        total = items.Count,
                        rows = items
                    }, Nancy.HttpStatusCode.OK);
                }
                else
                {
                    return Response.AsJson(new
                    {
                        success = "false",
                        errmsg = resultAppt.Msg
                    }, Nancy.HttpStatusCode.OK);
                }
            };
        }
    }
}
