/*
 * Converts a DateTime to and from Hebrew calendar forms: comma-separated text of year, month, day,
 * hour, minute and second, and a long that packs those fields as decimal digits. GetNowDate and
 * SetDate handle the text form, and DateToLong and LongToDate handle the long form.
 * DateTime.MinValue maps to an empty string or 0L, and LongToDate maps 0L back to MinValue.
 */
using System;
using System.Globalization;

namespace Nikkud
{
    internal class DateFormatter
    {
        /// <summary>
        /// Fields are not zero padded, so year 5784, month 7, day 15 at 13:05:09 gives
        /// "5784,7,15,13,5,9".
        /// </summary>
        public string GetNowDate(DateTime Date)
        {
            if (Date == DateTime.MinValue)
            {
                return string.Empty;
            }

            HebrewCalendar HCalendar = new HebrewCalendar();
            string HYear = HCalendar.GetYear(Date).ToString();
            string HMonth = HCalendar.GetMonth(Date).ToString();
            string HDay = HCalendar.GetDayOfMonth(Date).ToString();
            string HTime = HYear + "," + HMonth + "," + HDay + "," + Date.Hour.ToString() + "," + Date.Minute.ToString() + "," + Date.Second.ToString();

            return HTime;
        }

        /// <summary>
        /// Gives each field below the year two decimal digits, so the date above becomes
        /// 57840715130509.
        /// </summary>
        public long DateToLong(DateTime פ_תאריך)
        {
            if (פ_תאריך == DateTime.MinValue)
            {
                return 0L;
            }
            HebrewCalendar HCalendar = new HebrewCalendar();
            int HYear = HCalendar.GetYear(פ_תאריך);
            int HMonth = HCalendar.GetMonth(פ_תאריך);
            int HDay = HCalendar.GetDayOfMonth(פ_תאריך);
            long HLongDate =
            HYear * 10000000000L +
            HMonth * 100000000 +
            HDay * 1000000 +
            (פ_תאריך.Hour) * 10000 +
            (פ_תאריך.Minute) * 100 +
            (פ_תאריך.Second) * 1;

            return HLongDate;
        }

        public DateTime LongToDate(long pDate)
        {
            if (pDate == 0L)
            {
                return DateTime.MinValue;
            }

            long LongD = pDate;
            // Reads fields from the low end: % 100 takes two digits and / 100 drops them, so
            // 57840715130509 yields 9, 5, 13, 15, 7 and then 5784.
            int Seconds = (int)(pDate % 100L);
            LongD /= 100;
            int Minutes = (int)(LongD % 100L);
            LongD /= 100;
            int Hours = (int)(LongD % 100L);
            LongD /= 100;
            int Days = (int)(LongD % 100L);
            LongD /= 100;
            int Months = (int)(LongD % 100L);
            LongD /= 100;
            int Years = (int)(LongD);
            HebrewCalendar HCalendar = new HebrewCalendar();
            // The fields are Hebrew calendar values, so HebrewCalendar.ToDateTime rebuilds the
            // DateTime.
            return HCalendar.ToDateTime(Years, Months, Days, Hours, Minutes, Seconds, 0);
        }

        /// <summary>
        /// Reads the text GetNowDate writes; each loop collects one field up to a comma, and the
        /// i++ after it skips that comma.
        /// </summary>
        public DateTime SetDate(string Date)
        {
            HebrewCalendar HCalendar = new HebrewCalendar();
            string HYear = "";
            string HMonth = "";
            string HDay = "";
            string HHour = "";
            string HMinute = "";
            string HSecond = "";
            int i = 0;

            while (Date[i] != ',' && i < Date.Length)
            {
                HYear += Date[i];
                i++;
            }

            i++;

            while (Date[i] != ',' && i < Date.Length)
            {
                HMonth += Date[i];
                i++;
            }

            i++;

            while (Date[i] != ',' && i < Date.Length)
            {
                HDay += Date[i];
                i++;
            }

            i++;

            while (Date[i] != ',' && i < Date.Length)
            {
                HHour += Date[i];
                i++;
            }

            i++;

            while (Date[i] != ',' && i < Date.Length)
            {
                HMinute += Date[i];
                i++;
            }

            i++;

            // Seconds have no trailing comma, so they take the rest of the string.
            while (Date.Length != i && i < Date.Length)
            {
                HSecond += Date[i];
                i++;
            }

            // Convert.ToInt32 throws on an empty or non-numeric field.
            return HCalendar.ToDateTime(Convert.ToInt32(HYear), Convert.ToInt32(HMonth), Convert.ToInt32(HDay), Convert.ToInt32(HHour), Convert.ToInt32(HMinute), Convert.ToInt32(HSecond), 0);
        }
    }
}
