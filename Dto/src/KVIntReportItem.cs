using System;

namespace Dto
{
    /// <summary>A report row: a name and a count.</summary>
    [Serializable]
    public class KVIntReportItem
    {
        public string Key { get; set; }
        public int Value { get; set; }
    }
}
