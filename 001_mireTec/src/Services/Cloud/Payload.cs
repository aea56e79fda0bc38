/*
 * Generic envelope that pairs a subject with an optional message and exception; every constructor
 * stamps DateTime with the local time of creation.
 */
using System;

namespace mireTec.Services.Cloud
{
    public class Payload<T>
    {
        public Payload(T subject, string message, Exception exception)
        {
            Subject = subject;
            Exception = exception;
            Message = message;
            DateTime = DateTime.Now;
        }

        public Payload(T subject)
        {
            Subject = subject;
            DateTime = DateTime.Now;
        }

        public Payload()
        {
            DateTime = DateTime.Now;
        }

        public DateTime DateTime { get; set; }
        public Exception Exception { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// No constructor sets Data; callers assign it afterwards.
        /// </summary>
        public string Data { get; set; }

        public T Subject { get; set; }
    }
}
