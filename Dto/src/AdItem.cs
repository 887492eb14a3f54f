/*
 * Holds one advertisement entry as four plain strings: image source, display text, link target and
 * tooltip text. Each is stored exactly as given, with no checks, and is null until set.
 */
using System;

namespace Dto
{
    [Serializable]
    public class AdItem
    {
        private string _imgSource;
        private string _textStr;
        private string _url;
        private string _toolTip;

        public string ImgSource
        {
            get { return _imgSource; }
            set { _imgSource = value; }
        }

        public string TextStr
        {
            get { return _textStr; }
            set { _textStr = value; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value; }
        }

    }
}
