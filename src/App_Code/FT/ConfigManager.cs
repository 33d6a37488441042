/*
 * Reads three portfolio settings from the application's appSettings section through static
 * properties. Each read goes back to configuration and returns null when its key is missing.
 */
using System.Configuration;

namespace FT
{
    public class ConfigManager
    {
        public static string MY_PORTFOLIO { get { return ConfigurationManager.AppSettings["MY_PORTFOLIO"]; } }
        public static string PORTFOLIO_DISCLAIMER_TITLE { get { return ConfigurationManager.AppSettings["PORTFOLIO_DISCLAIMER_TITLE"]; } }
        public static string PORTFOLIO_DISCLAIMER { get { return ConfigurationManager.AppSettings["PORTFOLIO_DISCLAIMER"]; } }
    }
}
