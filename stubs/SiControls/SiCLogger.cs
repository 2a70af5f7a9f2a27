// Stand-in for the host application's logger SiControls.Diagnostics.SiCLogger (not part of this
// project): each entry goes out as one line through System.Diagnostics.Trace.
using System.Diagnostics;

namespace SiControls.Diagnostics
{
    /// <summary>
    /// Writes each entry as one line: level, logger or product name, caller and message.
    /// </summary>
    public static class SiCLogger
    {
        public static string ProductLoggerName { get; private set; }

        public static bool IsDevelopmentLoggingEnabled { get; private set; }

        public static void SetGlobalInformation(bool isDevelopmentLoggingEnabled, string productLoggerName)
        {
            IsDevelopmentLoggingEnabled = isDevelopmentLoggingEnabled;
            ProductLoggerName = productLoggerName;
        }

        public static void LogWithLoggerName(SiELogLevel level, string loggerName, string message)
        {
            write(level, loggerName, "", message);
        }

        public static void Debug(string message, string callerMember, string callerFile, int callerLine)
        {
            write(SiELogLevel.d, ProductLoggerName, caller(callerMember, callerFile, callerLine), message);
        }

        public static void Info(string message, string callerMember, string callerFile, int callerLine)
        {
            write(SiELogLevel.i, ProductLoggerName, caller(callerMember, callerFile, callerLine), message);
        }

        public static void Warning(string message, string callerMember, string callerFile, int callerLine)
        {
            write(SiELogLevel.w, ProductLoggerName, caller(callerMember, callerFile, callerLine), message);
        }

        public static void Error(string message, string callerMember, string callerFile, int callerLine)
        {
            write(SiELogLevel.e, ProductLoggerName, caller(callerMember, callerFile, callerLine), message);
        }

        public static void Fatal(string message, string callerMember, string callerFile, int callerLine)
        {
            write(SiELogLevel.f, ProductLoggerName, caller(callerMember, callerFile, callerLine), message);
        }

        private static string caller(string callerMember, string callerFile, int callerLine)
        {
            return string.Format("{0}({1}:{2})", callerMember, System.IO.Path.GetFileName(callerFile ?? ""), callerLine);
        }

        private static void write(SiELogLevel level, string loggerName, string caller, string message)
        {
            Trace.WriteLine(string.Format("[{0}] {1} {2}: {3}", level, loggerName, caller, message));
        }
    }
}
