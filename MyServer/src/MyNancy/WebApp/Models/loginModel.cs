/*
 * The login page model, holding an error flag and the Nancy Url to go back to afterwards.
 */
using Nancy;

namespace MyNancy.WebApp.Models
{
    public class loginModel
    {
        //========================

        #region Properties

        public bool Error { get; set; }

        public Url ReturnUrl { get; set; }

        #endregion Properties
    }
}
