/*
 * Serializable pairing of a minute count with its display text.
 */
namespace Dto 
{
    [System.Serializable]
    public class TimeItem
    {
        public int Minutes { get; set; }
        public string Display { get; set; }
    }
}
