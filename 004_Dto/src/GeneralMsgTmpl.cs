using System;

namespace Dto
{
    /// <summary>A message template of EmailCfg, kept per NotifyEventType.</summary>
    [Serializable]
    public class GeneralMsgTmpl
    {
    }
}
