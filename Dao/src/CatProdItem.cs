/*
 * Link entity pairing one category id with one product id, with its own generated Id.
 */
using System;
using Common;
using Newtonsoft.Json;
using Common.Util;

namespace Dao
{
    /// <summary>
    ///categoryid: "1", name: "针灸", products:["1","2",...,
    ///</summary>
    public class CatProdItem : Generic.Identifiable
    {
        public virtual String CatId { get; set; }
        public virtual String ProdId { get; set; }
    }
}
