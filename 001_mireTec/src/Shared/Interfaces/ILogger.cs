/*
 * Logging contract with four severity families: Trace0, TraceInfo, TraceWarn and TraceErr. Each
 * takes a format string with params arguments, which may be empty, optionally preceded by the
 * calling MethodBase and an indent level. TraceErr also accepts an Exception, with or without a
 * recursive flag. TraceSwitch exposes a System.Diagnostics switch, and Activate is given a log
 * file path and a log name.
 */
namespace mireTec.Shared.Interfaces {
    using System;
    using System.Reflection;
    using System.Diagnostics;

    public interface ILogger {
        TraceSwitch TraceSwitch { get; }

        void Trace0(String message, params object[] args);
        void Trace0(MethodBase method, String message, params object[] args);
        void Trace0(MethodBase method, int indentLevel, String message, params object[] args);

        void TraceInfo(String message, params object[] args);
        void TraceInfo(MethodBase method, String message, params object[] args);
        void TraceInfo(MethodBase method, int indentLevel, String message, params object[] args);

        void TraceWarn(String message, params object[] args);
        void TraceWarn(MethodBase method, String message, params object[] args);
        void TraceWarn(MethodBase method, int indentLevel, String message, params object[] args);

        void TraceErr(Exception exception);
        void TraceErr(Exception exception, bool recursive);
        void TraceErr(MethodBase method, Exception exception, bool recursive);
        void TraceErr(String message, params object[] args);
        void TraceErr(MethodBase method, String message, params object[] args);
        void TraceErr(MethodBase method, int indentLevel, String message, params object[] args);

        void Activate(String logFilePath, String logName);
    }
}
