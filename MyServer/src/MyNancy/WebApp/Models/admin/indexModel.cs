/*
 * The admin index page model, holding a Guid string and a user name.
 */
namespace MyNancy.WebApp.Models.admin
{
    public class indexModel
    {
        #region Properties

        //====================

        public string Guid { get; set; }

        public string UserName { get; set; }

        #endregion Properties
    }
}
