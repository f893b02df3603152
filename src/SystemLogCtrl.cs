using System;
using System.IO;
using System.Text;

namespace FrameworkCommon
{
    /// <summary>Log level</summary>
    public enum LogLevel
    {
        /// <summary>All message</summary>
        All = 0,

        /// <summary>Debug message</summary>
        Debug = 1,

        /// <summary>Information message</summary>
        Info  = 2,

        /// <summary>Warning message</summary>
        Warn  = 3,

        /// <summary>Error message</summary>
        Error = 4,

        /// <summary>Fault message</summary>
        Fault = 5,
    }

    /// <summary>The system log manages class</summary>
    public static class SystemLogCtrl
    {
        #region Public Methods
        /// <summary>
        /// write Error message log.
        /// </summary>
        /// <param name="message">Message list.</param>
        public static void Error(params string[] message)
        {
            // A message is written only when the configured level is at or below its own level, so
            // LogLevel.All lets everything through.
            if (ConstValue.LogLevel <= LogLevel.Error)
                WriteLog(LogLevel.Error, message);
        }

        /// <summary>
        /// write Warn message log.
        /// </summary>
        /// <param name="message">Message list.</param>
        public static void Warn(params string[] message)
        {
            if (ConstValue.LogLevel <= LogLevel.Warn)
                WriteLog(LogLevel.Warn, message);
        }

        /// <summary>
        /// write Information message log.
        /// </summary>
        /// <param name="message">Message list.</param>
        public static void Info(params string[] message)
        {
            if (ConstValue.LogLevel <= LogLevel.Info)
                WriteLog(LogLevel.Info, message);
        }

        /// <summary>
        /// write Debug message log.
        /// </summary>
        /// <param name="message">Message list.</param>
        public static void Debug(params string[] message)
        {
            if (ConstValue.LogLevel <= LogLevel.Debug)
                WriteLog(LogLevel.Debug, message);
        }

        /// <summary>
        /// write Fault message log.
        /// </summary>
        /// <param name="message">Message list.</param>
        public static void Fault(params string[] message)
        {
            if (ConstValue.LogLevel <= LogLevel.Fault)
                WriteLog(LogLevel.Fault, message);
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// The logical function of writing log.
        /// </summary>
        /// <param name="level">Log message level.</param>
        /// <param name="message">Message list.</param>
        private static void WriteLog(LogLevel level, params string[] message)
        {
            // Any failure here, such as a locked file, is swallowed, so logging never throws to
            // the caller.
            try
            {
                // The size check runs before opening the file, so the limit is checked once per
                // call and one call may push the file past it.
                BackupLogs();
                using (FileStream stream = new FileStream(LogFile, FileMode.Append))
                {
                    foreach (string log in message)
                    {
                        // Each string in the list becomes its own line with the same level;
                        // "{level,-5}" pads the name to five characters, so "Info" becomes
                        // "Info ".
                        string s = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.ffff}\t[{level,-5}]\t\t{log}\r\n";
                        var buffer = Encoding.UTF8.GetBytes(s);
                        stream.Write(buffer, 0, buffer.Length);
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// To back up the log-related information.
        /// </summary>
        private static void BackupLogs()
        {
            string logDirectory = Path.GetDirectoryName(LogFile);
            if (!Directory.Exists(logDirectory))
                Directory.CreateDirectory(logDirectory);

            // The rotation counter restarts at zero when today's file is absent, which covers a
            // new day and the first call after startup.
            if (!File.Exists(LogFile))
                FileIndex = 0;

            var fileInfo = new FileInfo(LogFile);
            // At 52,428,800 bytes or more, the current file is copied to "<date>.log.<n>" and
            // removed, so the next append starts an empty file.
            if (File.Exists(LogFile) && fileInfo.Length >= LOGSIZE)
            {
                FileIndex++;
                // FileIndex is kept only in memory; after a restart it starts at zero again, and
                // File.Copy throws if the target name already exists.
                File.Copy(fileInfo.FullName, fileInfo.FullName + $".{FileIndex}");
                File.Delete(fileInfo.FullName);
            }
        }
        #endregion Private Methods

        #region Private properties
        /// <summary>
        /// Gets the log file. The date in the file name is read on every call, so writes switch to
        /// a new file at midnight.
        /// </summary>
        private static string LogFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"Log/{DateTime.Today:yyyyMMdd}.log");
        /// <summary>
        /// Gets or sets the number of the last file rotated today.
        /// </summary>
        private static int FileIndex { get; set; }
        #endregion Private properties

        #region Constants
        /// <summary>Log file size. Value is <c>50M</c>.</summary>
        private static readonly int LOGSIZE = 50 * 1024 * 1024; // 50M
        #endregion Constants
    }
}
