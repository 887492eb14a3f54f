/*
 * An advert: message text, image, link target and tooltip.
 */
namespace Dto
{
    public class ServAd
    {
        public string Msg { get; set; }
        public string Img { get; set; }
        public string LinkTo { get; set; }
        public string ToolTip { get; set; }
    }
}
