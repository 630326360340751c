/*
 * Turns timestamp text from encoder console output into seconds. ExtractDuration and ExtractTime
 * isolate the timestamp text, and the two converters parse an "HH:MM:SS.cc" string with identical
 * code.
 */
namespace MinoTo.FFmpeg
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    public static class Funtions
    {
        public static float TotalStringToSeconds(string duration)
        {
            float result = 0;
            string sdur = duration.Trim();
            // Reads fixed positions: hours 0-1, minutes 3-4, seconds 6-7 and hundredths 9-10. For
            // example, "01:02:03.45" gives 3600+120+3+0.45 = 3723.45. A string shorter than 11
            // characters makes Substring throw.
            result = (float) (Convert.ToDouble(sdur.Substring(0, 2)) * 60 * 60) + (float) (Convert.ToDouble(sdur.Substring(3, 2)) * 60) + (float) (Convert.ToDouble(sdur.Substring(6, 2)) + (float) Convert.ToDouble("00." + sdur.Substring(9, 2), CultureInfo.InvariantCulture));
            return result;
        }

        public static string ExtractDuration(string durationstring)
        {
            string result = "";
            // Only the label is blanked; for example "Duration: 00:01:05.20, start" keeps its
            // tail, and after Trim the fixed positions still land on the timestamp.
            result = durationstring.Replace("Duration:", "  ");
            return result;
        }

        public static string ExtractTime(string timestring)
        {
            string result = "";
            if (timestring.Contains("time="))
            {
                if (timestring.Contains("bitrate"))
                {
                    int idx = timestring.IndexOf("time=");
                    int veg = timestring.IndexOf("bitrate=");
                    // Skips the 5 characters of "time=" and stops at "bitrate=", so
                    // "time=00:00:12.34 bitrate=" yields "00:00:12.34 ". The result is empty
                    // unless both markers appear.
                    result = timestring.Substring(idx + 5, veg - (idx + 5));
                }
            }

            return result;
        }

        public static float CurrentStringToSeconds(string timestring)
        {
            float result = 0;
            string stime = timestring.Trim();
            // Uses the same fixed-position parse, after trimming the trailing space that
            // ExtractTime leaves.
            result = (float) (Convert.ToDouble(stime.Substring(0, 2)) * 60 * 60) + (float) (Convert.ToDouble(stime.Substring(3, 2)) * 60) + (float) (Convert.ToDouble(stime.Substring(6, 2)) + (float) Convert.ToDouble("00." + stime.Substring(9, 2), CultureInfo.InvariantCulture));
            return result;
        }
    }
}
