/*
 * Builds string lists for credit card expiry choices on first access and caches them: zero-padded
 * month numbers and a run of ten years.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace mireTec.Shared {
    public static class CreditCardExpiration {
        private static List<string> _expMonths;
        private static List<string> _expYears;
 
        /// <summary>
        /// Each read returns the same cached list instance, not a copy.
        /// </summary>
        public static List<string> ExpMonths {
            get { return _expMonths ?? (_expMonths = CreateMonthsList()); }
        }

        public static List<string> ExpYears {
            get { return _expYears ?? (_expYears = CreateYearList()); }
        }

        private static List<string> CreateMonthsList() {
            // Two-digit, zero-padded values from "01" to "12".
            var list = new List<string>(12) { "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12" };
            
            return list;
        }

        private static List<string> CreateYearList() {
            var list = new List<string>();
            // The year is read only once, so the list stays fixed for the process lifetime, even
            // after the calendar year changes.
            int curYear = DateTime.Today.Year;

            // A current year of N yields N through N+9.
            for (int i = 0; i < 10; i++) {
                list.Add((curYear + i).ToString(CultureInfo.InvariantCulture));
            }
            
            return list;  
        }
    }
}
