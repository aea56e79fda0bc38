/*
 * Writes timestamped lines to System.Diagnostics.Trace, filtered by one shared TraceSwitch. Each
 * overload fixes a level and passes Write an optional method, an indent depth and a format string
 * with its arguments. Write drops messages above the switch level, formats the text, adds the
 * method as a prefix and emits one line. The exception overloads can also walk the inner exception
 * chain.
 */
namespace mireTec.Shared
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;

    /// <summary>
    /// The program's trace log: each message goes to System.Diagnostics.Trace when TraceSwitch
    /// lets its level through (Trace0 is verbose, then info, warning and error).
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// The switch named "mireTec" starts at Warning unless the application configuration sets
        /// that switch, so Verbose and Info messages are dropped by default.
        /// </summary>
        private static TraceSwitch _traceSwitch = new TraceSwitch("mireTec", "mireTec trace level", "Warning");

        public static TraceSwitch TraceSwitch
        {
            get { return _traceSwitch; }
            // Replacing the switch changes filtering for every later call in the process.
            set { _traceSwitch = value; }
        }

        public static void Trace0(String message, params object[] args)
        {
            Write(TraceLevel.Verbose, null, 0, message, args);
        }

        public static void Trace0(MethodBase method, String message, params object[] args)
        {
            Write(TraceLevel.Verbose, method, 0, message, args);
        }

        public static void Trace0(MethodBase method, int indentLevel, String message, params object[] args)
        {
            Write(TraceLevel.Verbose, method, indentLevel, message, args);
        }

        public static void TraceInfo(String message, params object[] args)
        {
            Write(TraceLevel.Info, null, 0, message, args);
        }

        public static void TraceInfo(MethodBase method, String message, params object[] args)
        {
            Write(TraceLevel.Info, method, 0, message, args);
        }

        public static void TraceInfo(MethodBase method, int indentLevel, String message, params object[] args)
        {
            Write(TraceLevel.Info, method, indentLevel, message, args);
        }

        public static void TraceWarn(String message, params object[] args)
        {
            Write(TraceLevel.Warning, null, 0, message, args);
        }

        public static void TraceWarn(MethodBase method, String message, params object[] args)
        {
            Write(TraceLevel.Warning, method, 0, message, args);
        }

        public static void TraceWarn(MethodBase method, int indentLevel, String message, params object[] args)
        {
            Write(TraceLevel.Warning, method, indentLevel, message, args);
        }

        public static void TraceErr(Exception exception)
        {
            TraceErr(null, exception, false);
        }

        public static void TraceErr(Exception exception, bool recursive)
        {
            TraceErr(null, exception, recursive);
        }

        public static void TraceErr(MethodBase method, Exception exception, bool recursive)
        {
            // Without recursive, the step sets e to null, so only the outer exception is written;
            // a null exception writes nothing.
            for (Exception e = exception; e != null; e = recursive ? e.InnerException : null)
            {
                // The exception text goes in as an argument to "{0}" so that braces in it are
                // never read as format items.
                Write(TraceLevel.Error, method, 0, "{0}", new object[] { e });
            }
        }

        public static void TraceErr(String message, params object[] args)
        {
            Write(TraceLevel.Error, null, 0, message, args);
        }

        public static void TraceErr(MethodBase method, String message, params object[] args)
        {
            Write(TraceLevel.Error, method, 0, message, args);
        }

        public static void TraceErr(MethodBase method, int indentLevel, String message, params object[] args)
        {
            Write(TraceLevel.Error, method, indentLevel, message, args);
        }

        private static void Write(TraceLevel level, MethodBase method, int indentLevel, String message, object[] args)
        {
            // TraceLevel runs Off 0, Error 1, Warning 2, Info 3, Verbose 4: with the switch at
            // Warning (2), an Info message (3) returns here, and Off drops everything.
            if (TraceSwitch.Level < level)
            {
                return;
            }

            // With no arguments the message is used verbatim, so literal braces in it are
            // harmless.
            string text = args == null || args.Length == 0 ? message : string.Format(CultureInfo.InvariantCulture, message, args);

            if (method != null)
            {
                // A method with no declaring type gives a prefix such as ".Name: ".
                text = string.Format("{0}.{1}: {2}", method.DeclaringType == null ? string.Empty : method.DeclaringType.Name, method.Name, text);
            }

            // The local time in the sortable "s" form, then the level name, then two spaces per
            // indent level: indentLevel 2 adds four spaces.
            Trace.WriteLine(string.Format("{0:s} {1} {2}{3}", DateTime.Now, level, new string(' ', indentLevel * 2), text));
        }
    }
}
