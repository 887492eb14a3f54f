/*
 * Holds mail sending settings plus message templates keyed by the string form of a
 * NotifyEventType; getMsgTmpl and setMsgTmpl create and read that dictionary, so callers never
 * build the key themselves.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Net.Mail;

namespace Dto
{
    [Serializable]
    public class EmailCfg
    {
        public bool IsEnabled { get; set; }
        public string SenderName { get; set; }
        public string SenderEmail { get; set; }
        public string ReplyEmail { get; set; }
        public string SmtpAccount { get; set; }
        public string SmtpPass { get; set; }
        public string SmtpServer { get; set; }
        public string SmtpPort { get; set; }
        public bool UseSSL { get; set; }
        public bool UseHtml { get; set; }
        public Dictionary<string, GeneralMsgTmpl> MsgTmpls { get; set; }
        public GeneralMsgTmpl getMsgTmpl(NotifyEventType evnt)
        {
            if (this.MsgTmpls == null) return null;
            if (this.MsgTmpls.ContainsKey("" + evnt)) return this.MsgTmpls["" + evnt];
            return null;
        }
        public void setMsgTmpl(NotifyEventType evnt, GeneralMsgTmpl tmpl)
        {
            if (this.MsgTmpls == null) this.MsgTmpls = new Dictionary<string, GeneralMsgTmpl>();
            // Removing first turns Add into an overwrite; Add alone would throw on a second
            // template for the same event.
            this.MsgTmpls.Remove("" + evnt);
            this.MsgTmpls.Add("" + evnt, tmpl);
        }
    }
}
