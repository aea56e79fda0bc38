/*
 * Groups license dates, user name and days left as properties that only this class may set.
 */
using System;

namespace tubeCore.Code
{
    class Licensing
    {
        public DateTime Date { get; private set; }
        public string UserName { get; private set; }
        public DateTime ExpirationDate { get; private set; }
        public int DaysUntilExpiration { get; private set; }
        public DateTime DateTimeOfLastRun { get; private set; }
    }
}
