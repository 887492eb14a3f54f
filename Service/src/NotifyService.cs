using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using Common.Util;
using Dao;
using Dto;
using LiteDBv3;

namespace Service {
    /// <summary>
    /// Appointment notices by e-mail, through the SMTP server of the saved NotifyCfg.EmailCfg. With
    /// no saved config, or with e-mail not enabled, nothing is sent.
    /// </summary>
    public class NotifyService {

        /// <summary>
        /// Sends the notice to each side (customer, staff member) whose NotifyTypeCfg has
        /// auto-notify on for this event type. A failed send is logged and
        /// does not fail the appointment change that caused it.
        /// </summary>
        public void AutoNotifyAppt(Common.NotifyEventType evnt, ApptDto appt, ClientDto cust, ResourceInfoDto res) {
            NotifyCfg cfg = getNotifyCfg();
            try {
                if (cust != null && cfg.Cust != null && cfg.Cust.HasAutoNotify(evnt))
                    NotifyAppt(cfg.EmailCfg, evnt, appt, cust, res, cust.Email);
                if (res != null && cfg.Resource != null && cfg.Resource.HasAutoNotify(evnt))
                    NotifyAppt(cfg.EmailCfg, evnt, appt, cust, res, res.Email);
            } catch (Exception e) {
                AppUtil.Log(LogLevel.Debug, "Auto notify " + evnt + " failed: " + e.Message, "NotifyService");
            }
        }

        public void NotifyCustAppt(Common.NotifyEventType evnt, ApptDto dto, ClientDto cust, ResourceInfoDto res) {
            NotifyAppt(getNotifyCfg().EmailCfg, evnt, dto, cust, res, cust.Email);
        }

        public void NotifyResourceAppt(Common.NotifyEventType evnt, ApptDto dto, ClientDto cust, ResourceInfoDto res) {
            NotifyAppt(getNotifyCfg().EmailCfg, evnt, dto, cust, res, res.Email);
        }

        /// <summary>
        /// Uses the EmailCfg template of the event type when there is one, otherwise a plain text
        /// made from the appointment. In a template, {ApptNo}, {Cust}, {Staff}, {Service}, {Start},
        /// {End} and {Remark} stand for the appointment's values.
        /// </summary>
        private void NotifyAppt(EmailCfg emailCfg, Common.NotifyEventType evnt, ApptDto appt, ClientDto cust, ResourceInfoDto res, string destEmail) {
            if (emailCfg == null || !emailCfg.IsEnabled) return;

            string custName = cust == null ? "" : cust.FullName;
            string staffName = res == null ? "" : res.FullName;
            string subject;
            string body;
            GeneralMsgTmpl tmpl = emailCfg.getMsgTmpl(evnt);
            if (tmpl != null) {
                subject = FillTmpl(tmpl.Subject, appt, custName, staffName);
                body = FillTmpl(tmpl.Body, appt, custName, staffName);
            } else {
                subject = "Appointment " + evnt + ": " + appt.ServiceName + " " + appt.StartTime.ToString("g");
                body = "Appointment No.: " + appt.ApptNo + "\r\n"
                     + "Status: " + evnt + "\r\n"
                     + "Customer: " + custName + "\r\n"
                     + "Staff: " + staffName + "\r\n"
                     + "Service: " + appt.ServiceName + "\r\n"
                     + "Time: " + appt.StartTime.ToString("g") + " ~ " + appt.EndTime.ToString("g") + "\r\n"
                     + (string.IsNullOrEmpty(appt.Remark) ? "" : "Remark: " + appt.Remark + "\r\n");
            }
            SendNotifyEmail(emailCfg, destEmail, subject, body);
        }

        private static string FillTmpl(string text, ApptDto appt, string custName, string staffName) {
            return (text ?? "")
                .Replace("{ApptNo}", appt.ApptNo.ToString())
                .Replace("{Cust}", custName)
                .Replace("{Staff}", staffName)
                .Replace("{Service}", appt.ServiceName)
                .Replace("{Start}", appt.StartTime.ToString("g"))
                .Replace("{End}", appt.EndTime.ToString("g"))
                .Replace("{Remark}", appt.Remark);
        }

        public void NotifyApptToCust(ClientDto cust, ApptDto appt, Common.NotifyType notifyType, Common.NotifyEventType notifyEvent) {
            if(notifyEvent.Equals(Common.NotifyEventType.Create)) {
            }
            if(notifyType.Equals(Common.NotifyType.Email)) {
            }

        }

        /// <summary>
        /// An empty address sends nothing.
        /// </summary>
        public void SendNotifyEmail(EmailCfg cfg, string destEmail, string subject, string body) {
            if (string.IsNullOrEmpty(destEmail)) return;
            using (SmtpClient client = string.IsNullOrEmpty(cfg.SmtpPort)
                       ? new SmtpClient(cfg.SmtpServer)
                       : new SmtpClient(cfg.SmtpServer, Convert.ToInt32(cfg.SmtpPort)))
            using (MailMessage msg = new MailMessage()) {
                client.EnableSsl = cfg.UseSSL;
                if (!string.IsNullOrEmpty(cfg.SmtpAccount))
                    client.Credentials = new NetworkCredential(cfg.SmtpAccount, cfg.SmtpPass);
                msg.From = new MailAddress(cfg.SenderEmail, cfg.SenderName);
                if (!string.IsNullOrEmpty(cfg.ReplyEmail))
                    msg.ReplyToList.Add(cfg.ReplyEmail);
                msg.To.Add(destEmail);
                msg.Subject = subject;
                msg.Body = body;
                msg.IsBodyHtml = cfg.UseHtml;
                client.Send(msg);
            }
        }

        public NotifyCfg getNotifyCfg() {
            using (var db = new LiteDatabase(AppUtil.DBOtherFilePath)) {
                var notifyCfgCol = db.GetCollection<NotifyCfg>("NotifyCfg");
                var cfgs = notifyCfgCol.FindAll();
                // The collection is expected to hold at most one settings document. When it is
                // empty, a config with e-mail not enabled stands in.
                return cfgs.Count() > 0 ? cfgs.First() : new NotifyCfg { EmailCfg = new EmailCfg() };
            }
        }
        
        /// <summary>
        /// Every existing document is removed before the insert, so exactly one settings document
        /// remains. Each call opens and disposes its own database handle.
        /// </summary>
        public void updateNotifyCfg(NotifyCfg notifyCfg) {
            using (var db = new LiteDatabase(AppUtil.DBOtherFilePath)) {
                var notifyCfgCol = db.GetCollection<NotifyCfg>("NotifyCfg");
                var cfgs = notifyCfgCol.FindAll();
                foreach(NotifyCfg c in cfgs) {
                    
                    notifyCfgCol.Delete(c.Id);
                }
                
                notifyCfgCol.Insert(notifyCfg);
            }
        }

    }
}
