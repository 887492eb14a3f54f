// Stand-in for LiteDB v3's API (namespace LiteDBv3), used because LiteDB v3 is not served;
// the work is handed on to the served LiteDB 5.
namespace LiteDBv3
{
    /// <summary>A document id, carried as the LiteDB 5 value it stands for.</summary>
    public class BsonValue
    {
        internal readonly LiteDB.BsonValue Value;

        internal BsonValue(LiteDB.BsonValue value)
        {
            Value = value;
        }

        public static implicit operator BsonValue(string value)
        {
            return new BsonValue(new LiteDB.BsonValue(value));
        }
    }
}
