/*
 * Three on/off switches for simple authentication, billing and the waiting list, all false by
 * default.
 */
using Common;
using System;
using System.Net.Mail;

namespace Dto
{
    [Serializable]
    public class OtherCfg
    {
        public bool EnableSimpleAuth { get; set; }
        public bool EnableBilling { get; set; }
        public bool DisableWaitingList { get; set; }
    }
}
