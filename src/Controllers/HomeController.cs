/*
 * Answers the MVC home route with a fixed plain-text greeting string.
 */
using System.Web.Mvc;

namespace ForBrothers.Controllers
{
    public class HomeController : Controller
    {
        public string Index()
        {
            return "It's my telega bot D:";

        }
    }
}
