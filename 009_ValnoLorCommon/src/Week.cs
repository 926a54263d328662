using System;

namespace ValnoLor.Common
{
    /// <summary>
    /// Date utility methods.
    /// </summary>
    public class Week
    {
        /// <summary>
        /// Returns the week number of a date according to Microsoft (http://www.microsoft.com/globaldev/reference/Culturecal.mspx#EJE)
        ///The week containing January 1 is the first week of the year. In other words the week with the first Thursday, hence the first four days, 
        ///in the Gregorian calendar year would be assigned the "first" week of the year. For example, January 1, 2001 falls on a Monday. 
        ///So only 1 day is in that week; the remaining days of that week, January 2-7, fall in the last week of calendar year 2000 rather than 
        ///being assigned to the second week of 2001. I find this day count scheme difficult to follow as days move back and forth across year boundaries. 
        ///The scheme is very easy to use in the US, where the entire week of January 1 is considered the first week, and the week of December 31 is 
        ///considered the last week of the year.
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static int GetMSWeekNumber(DateTime d)
        {
            // Uses the first-four-day-week rule with Monday as the first day of the week. Unlike
            // ISO 8601, late-December dates can come out as week 53 instead of week 1.
            System.Globalization.GregorianCalendar gc = new System.Globalization.GregorianCalendar(System.Globalization.GregorianCalendarTypes.Localized);        
            return gc.GetWeekOfYear(d, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>
        /// Returns the week number of a date, computed from its Julian day.
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static int GetWeekNumber(DateTime d)
        {
            // Works out an ISO-style week from the Julian day number with whole-number arithmetic,
            // so it does not depend on culture settings.
            int year = d.Year;
            int month = d.Month;
            int day = d.Day; 
            int week; 
            //Step 1: calculate JD (julian day) 
            double a = (double)Math.Floor((14M - month) / 12M); 
            double y = year + 4800 - a; 
            double m = month + 12 * a - 3; 
            double JD = day + Math.Floor((153 * m + 2) / 5) + 365 * y + Math.Floor(y / 4) - Math.Floor(y / 100) + 
                        Math.Floor(y / 400) - 32045; 
            //Step 2: determine week number 
            double d4 = (JD + 31741 - (JD % 7)) % 146097 % 36524 % 1461; 
            double L = Math.Floor(d4 / 1460); 
            double d1 = ((d4 - L) % 365) + L; 
            // d1 is the zero-based day of that Thursday's year, so day 0 to 6 gives week 1.
            week = (int)Math.Floor(d1 / 7) + 1; 
            return week; 
        }

    }
}
