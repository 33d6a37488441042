/*
 * Appends one line per call to App_Data/FT.log under the application root. Each line is stamped
 * with local time, then holds the source, method and message.
 */
using System;
using System.IO;
using System.Web;

namespace FT
{
    public class LogWriter
    {
        private static readonly object LogLock = new object();

        public static void WriteLog(string source, string method, string message)
        {
            // The shared lock keeps concurrent requests in this process from writing to the file
            // at the same time.
            lock (LogLock)
            {
                File.AppendAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "FT.log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + source + " " + method + " " + message + Environment.NewLine);
            }
        }
    }
}
