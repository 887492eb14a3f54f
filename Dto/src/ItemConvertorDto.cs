using System;
using Common;

namespace Dto
{
    /// <summary>
    /// Turns a sold product (ProdId) into in-store credit, points or an item (Ref). Product/Service and
    /// DestProduct/DestService are filled for display.
    /// </summary>
    [Serializable]
    public class ItemConvertorDto : TrackableDto
    {
        public string ProdId { get; set; }
        public string Ref { get; set; }
        public InStoreType ConvertType { get; set; }
        public decimal Convert { get; set; }
        public string Formula { get; set; }
        public string Msg { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public MyProductDto Product { get; set; }
        public ServiceDto Service { get; set; }
        public MyProductDto DestProduct { get; set; }
        public ServiceDto DestService { get; set; }
    }
}
