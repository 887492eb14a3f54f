using System;

namespace Dto
{
    /// <summary>A message template of EmailCfg, kept per NotifyEventType.</summary>
    [Serializable]
    public class GeneralMsgTmpl
    {
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}
