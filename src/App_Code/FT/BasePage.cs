/*
 * Base page type for the site's web forms; carries the app-relative images folder path.
 */
namespace FT
{
    public class BasePage : System.Web.UI.Page
    {
        public const string IMAGESFolder = "~/Images/";
    }
}
