using System;
using System.Runtime.CompilerServices;

namespace SiCommonPortalController
{
    /// <summary>
    /// Logger
    /// </summary>
    internal class SiCPortalLogger
    {
        #region variables

        /// <summary>
        /// Instance
        /// </summary>
        private static SiCPortalLogger instance = null;
        #endregion

        #region properties

        /// <summary>
        /// Gets Logger instance
        /// </summary>
        public static SiCPortalLogger Instance
        {
            // Every access goes through InitInstance, so callers never see a null instance even if
            // InitInstance was never called explicitly.
            get
            {
                InitInstance();
                return instance;
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Inits and creates the instance
        /// </summary>
        public static void InitInstance()
        {
            // The check and the assignment are not locked, so two threads arriving together can
            // each create an instance; the last one assigned wins, which is harmless here because
            // the logger holds no state.
            if (instance == null)
            {
                instance = new SiCPortalLogger();
            }
        }
        /// <summary>
        /// Entrance
        /// </summary>
        /// <param name="methodName">The method</param>
        /// <param name="args">The parameters</param>
        public void EnterCall(string methodName, params object[] args)
        {
            // The product logger name is set lazily on the first entry call, so log lines written
            // before any EnterCall go out without it; LeaveCall and the leveled methods never set
            // it.
            if(string.IsNullOrEmpty(SiControls.Diagnostics.SiCLogger.ProductLoggerName))
            {
                // The development-logging flag is read back and passed through unchanged, so only
                // the product name is altered by this call.
                SiControls.Diagnostics.SiCLogger.SetGlobalInformation(SiControls.Diagnostics.SiCLogger.IsDevelopmentLoggingEnabled, "CEREC");
            }

            // A params array is never null when arguments are passed normally, but an explicit
            // null cast to object[] reaches here, and the check keeps string.Join from throwing.
            if (args != null && args.Length > 0)
            {
                // Arguments are joined with '|', so EnterCall("Open", 3, "a") logs "EnterCall:
                // Open with Params 3|a"; a null element becomes an empty field.
                SiControls.Diagnostics.SiCLogger.LogWithLoggerName(SiControls.Diagnostics.SiELogLevel.i, "ManagedLogs.SiCPortalLogger.PortalClient", String.Format("EnterCall: {0} with Params {1}", methodName, string.Join("|", args)));
            }
            else
            {
                // With no arguments the "with Params" suffix is dropped rather than logged as
                // empty.
                SiControls.Diagnostics.SiCLogger.LogWithLoggerName(SiControls.Diagnostics.SiELogLevel.i, "ManagedLogs.SiCPortalLogger.PortalClient", String.Format("EnterCall: {0}", methodName));
            }
        }

        /// <summary>
        /// Exit
        /// </summary>
        /// <param name="methodName">The method</param>
        /// <param name="args">The parameters</param>
        public void LeaveCall(string methodName, params object[] args)
        {
            // Same null and empty handling as EnterCall, so entry and exit lines for one call have
            // matching shapes.
            if (args != null && args.Length > 0)
            {
                SiControls.Diagnostics.SiCLogger.LogWithLoggerName(SiControls.Diagnostics.SiELogLevel.i, "ManagedLogs.SiCPortalLogger.PortalClient", String.Format("LeaveCall: {0} with Params {1}", methodName, string.Join("|", args)));
            }
            else
            {
                SiControls.Diagnostics.SiCLogger.LogWithLoggerName(SiControls.Diagnostics.SiELogLevel.i, "ManagedLogs.SiCPortalLogger.PortalClient", String.Format("LeaveCall: {0}", methodName));
            }
        }

        /// <summary>
        /// Write debug log log
        /// </summary>
        /// <param name="logMessage">Message to write to log. Content of exception is appended to the message, if is provided.</param>
        /// <param name="ex">Optional exception to write to log</param>
        /// <param name="callerMember">Caller member caller member name.</param>
        /// <param name="callerFile">Caller file caller file path.</param>
        /// <param name="callerLine">Caller line caller line number .</param>
        public void Debug(object logMessage, Exception ex = null,
            [CallerMemberName] String callerMember = null,
            [CallerFilePath] String callerFile = null,
            [CallerLineNumber] int callerLine = -1)
        {
            // Convert.ToString turns a null message into an empty string, so only the exception
            // text is logged in that case.
            SiControls.Diagnostics.SiCLogger.Debug(Convert.ToString(logMessage) + visualizeException(ex), callerMember, callerFile, callerLine);
        }

        /// <summary>
        /// Write info log
        /// </summary>
        /// <param name="logMessage">Message to write to log. Content of exception is appended to the message, if is provided.</param>
        /// <param name="ex">Optional exception to write to log</param>
        /// <param name="callerMember">Caller member caller member name.</param>
        /// <param name="callerFile">Caller file caller file path.</param>
        /// <param name="callerLine">Caller line caller line number .</param>
        public void Info(object logMessage, Exception ex = null,
            [CallerMemberName] String callerMember = null,
            [CallerFilePath] String callerFile = null,
            [CallerLineNumber] int callerLine = -1)
        {
            SiControls.Diagnostics.SiCLogger.Info(Convert.ToString(logMessage) + visualizeException(ex), callerMember, callerFile, callerLine);
        }


        /// <summary>
        /// Write warning log
        /// </summary>
        /// <param name="logMessage">Message to write to log. Content of exception is appended to the message, if is provided.</param>
        /// <param name="ex">Optional exception to write to log</param>
        /// <param name="callerMember">Caller member caller member name.</param>
        /// <param name="callerFile">Caller file caller file path.</param>
        /// <param name="callerLine">Caller line caller line number .</param>
        public void Warn(object logMessage, Exception ex = null,
            [CallerMemberName] String callerMember = null,
            [CallerFilePath] String callerFile = null,
            [CallerLineNumber] int callerLine = -1)
        {
            SiControls.Diagnostics.SiCLogger.Warning(Convert.ToString(logMessage) + visualizeException(ex), callerMember, callerFile, callerLine);
        }


        /// <summary>
        /// Write error log
        /// </summary>
        /// <param name="logMessage">Message to write to log. Content of exception is appended to the message, if is provided.</param>
        /// <param name="ex">Optional exception to write to log</param>
        /// <param name="callerMember">Caller member caller member name.</param>
        /// <param name="callerFile">Caller file caller file path.</param>
        /// <param name="callerLine">Caller line caller line number .</param>
        public void Error(object logMessage, Exception ex = null,
            [CallerMemberName] String callerMember = null,
            [CallerFilePath] String callerFile = null,
            [CallerLineNumber] int callerLine = -1)
        {
            SiControls.Diagnostics.SiCLogger.Error(Convert.ToString(logMessage) + visualizeException(ex), callerMember, callerFile, callerLine);
        }


        /// <summary>
        /// Write fatal log
        /// </summary>
        /// <param name="logMessage">Message to write to log. Content of exception is appended to the message, if is provided.</param>
        /// <param name="ex">Optional exception to write to log</param>
        /// <param name="callerMember">Caller member caller member name.</param>
        /// <param name="callerFile">Caller file caller file path.</param>
        /// <param name="callerLine">Caller line caller line number .</param>
        public void Fatal(object logMessage, Exception ex = null,
            [CallerMemberName] String callerMember = null,
            [CallerFilePath] String callerFile = null,
            [CallerLineNumber] int callerLine = -1)
        {
            SiControls.Diagnostics.SiCLogger.Fatal(Convert.ToString(logMessage) + visualizeException(ex), callerMember, callerFile, callerLine);
        }


        /// <summary>
        /// Write debug log log
        /// </summary>
        /// <param name="logMessage">Message to write to log. Content of exception is appended to the message, if is provided.</param>
        /// <param name="args">
        /// This array is used for formatting message. You should supply as many format arguments as needed within the message string. 
        /// Use {0}, {1}, {2} in message string to be replaced with these arguments.
        /// </param>
        /// <param name="ex">Optional exception to write to log</param>
        /// <param name="callerMember">Caller member caller member name.</param>
        /// <param name="callerFile">Caller file caller file path.</param>
        /// <param name="callerLine">Caller line caller line number .</param>
        public void DebugFormat(object logMessage, object[] args, Exception ex = null,
            [CallerMemberName] String callerMember = null,
            [CallerFilePath] String callerFile = null,
            [CallerLineNumber] int callerLine = -1)
        {
            // A null args array is replaced by an empty one so that string.Format does not throw
            // ArgumentNullException; the message must then contain no placeholders.
            if (args == null)
            {
                args = new object[] { };
            }

            // Only the debug variant uses Convert.ToString; the other Format variants call
            // ToString and throw NullReferenceException on a null message.
            SiControls.Diagnostics.SiCLogger.Debug(string.Format(Convert.ToString(logMessage), args) + visualizeException(ex), callerMember, callerFile, callerLine);
        }

        /// <summary>
        /// Write info log
        /// </summary>
        /// <param name="logMessage">Message to write to log. Content of exception is appended to the message, if is provided.</param>
        /// <param name="args">
        /// This array is used for formatting message. You should supply as many format arguments as needed within the message string. 
        /// Use {0}, {1}, {2} in message string to be replaced with these arguments.
        /// </param>
        /// <param name="ex">Optional exception to write to log</param>
        /// <param name="callerMember">Caller member caller member name.</param>
        /// <param name="callerFile">Caller file caller file path.</param>
        /// <param name="callerLine">Caller line caller line number .</param>
        public void InfoFormat(object logMessage, object[] args, Exception ex = null,
            [CallerMemberName] String callerMember = null,
            [CallerFilePath] String callerFile = null,
            [CallerLineNumber] int callerLine = -1)
        {
            if (args == null)
            {
                args = new object[] { };
            }

            // A placeholder index that exceeds args, for example "{1}" with one argument, makes
            // string.Format throw FormatException and nothing is logged.
            SiControls.Diagnostics.SiCLogger.Info(string.Format(logMessage.ToString(), args) + visualizeException(ex), callerMember, callerFile, callerLine);
        }

        /// <summary>
        /// Write warning log
        /// </summary>
        /// <param name="logMessage">Message to write to log. Content of exception is appended to the message, if is provided.</param>
        /// <param name="args">
        /// This array is used for formatting message. You should supply as many format arguments as needed within the message string. 
        /// Use {0}, {1}, {2} in message string to be replaced with these arguments.
        /// </param>
        /// <param name="ex">Optional exception to write to log</param>
        /// <param name="callerMember">Caller member caller member name.</param>
        /// <param name="callerFile">Caller file caller file path.</param>
        /// <param name="callerLine">Caller line caller line number .</param>
        public void WarnFormat(object logMessage, object[] args, Exception ex = null,
            [CallerMemberName] String callerMember = null,
            [CallerFilePath] String callerFile = null,
            [CallerLineNumber] int callerLine = -1)
        {
            if (args == null)
            {
                args = new object[] { };
            }

            SiControls.Diagnostics.SiCLogger.Warning(string.Format(logMessage.ToString(), args) + visualizeException(ex), callerMember, callerFile, callerLine);
        }

        /// <summary>
        /// Write error log
        /// </summary>
        /// <param name="logMessage">Message to write to log. Content of exception is appended to the message, if is provided.</param>
        /// <param name="args">
        /// This array is used for formatting message. You should supply as many format arguments as needed within the message string. 
        /// Use {0}, {1}, {2} in message string to be replaced with these arguments.
        /// </param>
        /// <param name="ex">Optional exception to write to log</param>
        /// <param name="callerMember">Caller member caller member name.</param>
        /// <param name="callerFile">Caller file caller file path.</param>
        /// <param name="callerLine">Caller line caller line number .</param>
        public void ErrorFormat(object logMessage, object[] args, Exception ex = null,
            [CallerMemberName] String callerMember = null,
            [CallerFilePath] String callerFile = null,
            [CallerLineNumber] int callerLine = -1)
        {
            if (args == null)
            {
                args = new object[] { };
            }

            SiControls.Diagnostics.SiCLogger.Error(string.Format(logMessage.ToString(), args) + visualizeException(ex), callerMember, callerFile, callerLine);
        }

        /// <summary>
        /// Write fatal log
        /// </summary>
        /// <param name="logMessage">Message to write to log. Content of exception is appended to the message, if is provided.</param>
        /// <param name="args">
        /// This array is used for formatting message. You should supply as many format arguments as needed within the message string. 
        /// Use {0}, {1}, {2} in message string to be replaced with these arguments.
        /// </param>
        /// <param name="ex">Optional exception to write to log</param>
        /// <param name="callerMember">Caller member caller member name.</param>
        /// <param name="callerFile">Caller file caller file path.</param>
        /// <param name="callerLine">Caller line caller line number .</param>
        public void FatalFormat(object logMessage, object[] args, Exception ex = null,
            [CallerMemberName] String callerMember = null,
            [CallerFilePath] String callerFile = null,
            [CallerLineNumber] int callerLine = -1)
        {
            if (args == null)
            {
                args = new object[] { };
            }

            SiControls.Diagnostics.SiCLogger.Fatal(string.Format(logMessage.ToString(), args) + visualizeException(ex), callerMember, callerFile, callerLine);
        }

        /// <summary>
        /// For visualizing exceptions in the log.
        /// </summary>
        /// <param name="ex">Exception which occurred</param>
        /// <returns>String composed of exception message and stack trace, if is provided.</returns>
        private string visualizeException(Exception ex)
        {
            // With no exception an empty string is returned, so callers can append the result
            // unconditionally.
            var resultBuilder = new System.Text.StringBuilder();
            if (ex != null)
            {
                // Message and stack trace go on their own lines below the caller's text; inner
                // exceptions are not included.
                resultBuilder.Append(Environment.NewLine);
                resultBuilder.Append(ex.Message);
                resultBuilder.Append(Environment.NewLine);
                // StackTrace is null for an exception that was never thrown, and appending null
                // adds nothing.
                resultBuilder.Append(ex.StackTrace);
            }

            return resultBuilder.ToString();
        }
        #endregion
    }
}
