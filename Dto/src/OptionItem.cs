/*
 * A key paired with a display label, for use as a selectable option.
 */
namespace Dto
{
    public class OptionItem
    {
        public string Key { get; set; }
        public string Label { get; set; }
    }
}
