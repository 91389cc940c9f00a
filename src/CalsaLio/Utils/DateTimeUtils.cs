/*
 * Converts a DateTime to Unix seconds. An Unspecified Kind is treated as local time.
 */
using System;

namespace CalsaLio.Utils
{
    public static class DateTimeUtils
    {
        public static long ToTimestamp(DateTime dateTime)
        {
            return new DateTimeOffset(dateTime).ToUnixTimeSeconds();
        }
    }
}
