using System;
using System.IO;
using System.Web;

namespace FT
{
    public class LogWriter
    {
        public static void WriteLog(string source, string method, string message)
        {
            File.AppendAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "FT.log"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + source + " " + method + " " + message + Environment.NewLine);
        }
    }
}
