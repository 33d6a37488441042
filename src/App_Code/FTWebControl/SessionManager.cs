using System.Web;
using FT.GenericBL;

namespace FTWebControl
{
    public class SessionManager
    {
        // The signed-in client, kept in the ASP.NET session; null when nobody is signed in.
        public static User GetLoggedinUser
        {
            // The as cast yields null, not an exception, if something other than a User was
            // stored.
            get { return HttpContext.Current.Session["LoggedinUser"] as User; }
            set { HttpContext.Current.Session["LoggedinUser"] = value; }
        }
    }
}
