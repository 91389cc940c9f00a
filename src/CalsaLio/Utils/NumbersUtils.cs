/*
 * Adds an English ordinal suffix to an integer.
 */
namespace CalsaLio.Utils
{
    public static class NumbersUtils
    {
        public static string AddOrdinal(int number)
        {
            // Teens are checked first, so 112 becomes "112th", while 21 and 101 become "21st" and
            // "101st".
            switch (number % 100)
            {
                case 11:
                case 12:
                case 13:
                    return number + "th";
            }

            // Negative numbers give negative remainders that match no case, so -1 becomes "-1th".
            switch (number % 10)
            {
                case 1:
                    return number + "st";
                case 2:
                    return number + "nd";
                case 3:
                    return number + "rd";
                default:
                    return number + "th";
            }
        }
    }
}
