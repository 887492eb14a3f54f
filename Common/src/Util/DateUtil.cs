namespace Common.Util
{
    public static class DateUtil
    {
        /// <summary>Minutes since midnight as a time of day: 570 gives "09:30", 1560 gives "02:00".</summary>
        public static string MinuteToStr(int minutes)
        {
            return (minutes / 60 % 24).ToString("00") + ":" + (minutes % 60).ToString("00");
        }

        /// <summary>A duration in minutes, short: 90 gives "1h30m", 45 gives "45m".</summary>
        public static string MinuteToStrShort(int minutes)
        {
            if (minutes < 60) return minutes + "m";
            return minutes / 60 + "h" + (minutes % 60 > 0 ? minutes % 60 + "m" : "");
        }
    }
}
