/*
 * Shows the sign-in form and checks the posted credentials through MyUserMapper.ValidateUser. On
 * success, forms authentication signs the user in with the returned guid and redirects; on
 * failure, the form is shown again with an error. Sign-out ends the authentication and returns to
 * the login page.
 */
using MyNancy.WebApp.Models;
using Nancy;
using Nancy.Authentication.Forms;

namespace MyNancy.WebApp.Modules
{
    /// <summary>
    /// Sign-in page that forms authentication's RedirectUrl "~/login" names, and sign-out.
    /// </summary>
    public class LoginModule : BaseModule
    {
        public LoginModule()
            : base("/")
        {
            Get["/login"] = x =>
            {
                // The query's returnUrl goes into the model so the form can post it back, where
                // the POST handler reads it from Request.Form.
                Model.loginModel = new loginModel { ReturnUrl = (string)Request.Query.returnUrl };
                return View["login", Model];
            };

            Post["/login"] = x =>
            {
                var guid = MyUserMapper.ValidateUser((string)Request.Form.username, (string)Request.Form.password);
                if (guid == null)
                {
                    // The posted returnUrl is carried over again, so a retry after a failed
                    // sign-in still keeps the page first asked for.
                    Model.loginModel = new loginModel { Error = true, ReturnUrl = (string)Request.Form.returnUrl };
                    return View["login", Model];
                }
                // Goes to the returnUrl the request carries, else to the day page.
                return FormsAuthentication.UserLoggedInRedirectResponse(Context, guid.Value, null, "/appt");
            };

            Get["/logout"] = x =>
            {
                return FormsAuthentication.LogoutAndRedirectResponse(Context, "~/login");
            };
        }
    }
}
