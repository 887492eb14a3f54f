/*
 * Groups the email settings with separate notification settings for resources and for customers.
 */
using Common;
using System;

namespace Dto
{
    [Serializable]
    public class NotifyCfg: IdentifiableDto
    {
        public EmailCfg EmailCfg { get; set; }
        public NotifyTypeCfg Resource { get; set; }
        public NotifyTypeCfg Cust { get; set; }
    }
}
