using System.IO;
using System.Text;
using System;
using System.Linq;

namespace LandeNia
{
    /// <summary>
    /// log data and message to file.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// The writer is reopened and closed on every Log call, so no file handle stays open
        /// between calls.
        /// </summary>
        private static StreamWriter LogWriter;

        //enable or disable the logging
        public static bool EnableLogging
        {
            get { return enableLogging; }
            set { enableLogging = value; }
        }

        //enable or disable the printToConsole
        public static bool PrintToConsole
        {
            get { return printToConsole; }
            set { printToConsole = value; }
        }
        
        //log an array of bytes to file
        public static void LogBytesArray(string message, byte[] arr)
        {
            if (!enableLogging)
                return;

            // Bytes are written in decimal after the message, each followed by a space: "rx:" with
            // {1, 255} gives "rx:1 255 ".
            StringBuilder sb = new StringBuilder(message);
            foreach (byte b in arr)
            {
                sb.Append(b);
                sb.Append(' ');
            }

            Logger.Log(sb.ToString());
        }

        //log the message, with date and time to file
        public static void Log(string message)
        {
            if (!enableLogging)
                return;

            if (printToConsole)
                Console.WriteLine(message);

            try
            {
                // A new StreamWriter creates the file, while AppendText adds to an existing one.
                if (!File.Exists(logPath))
                {
                    LogWriter = new StreamWriter(logPath);
                }
                else
                {
                    LogWriter = File.AppendText(logPath);
                }

                // Each line gets the date and time, the milliseconds in parentheses and a trailing
                // period. DateTime.Now is read twice, so the two parts can come from different
                // moments.
                message = string.Format("{0:G}({1}): {2}.", DateTime.Now, DateTime.Now.Millisecond, message);
                LogWriter.WriteLine(message);
                LogWriter.Flush();
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Write and close failures are swallowed, so file problems never reach the caller.
                if (LogWriter != null)
                {
                    try
                    {
                        LogWriter.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public static void deleteLog()
        {
            // Unlike Log, this method lets exceptions from File.Delete reach the caller.
            if (File.Exists(logPath))
                File.Delete(logPath);
        }

        //default value is false
        static bool enableLogging = false;
        static bool printToConsole = false;
        //use to write the log
        /// <summary>
        /// This is a relative path, so the file lands in the process's current working directory.
        /// </summary>
        const string logPath = "LogFile.txt";
    }
}
