/*
 * A plain data holder for the master page, with a title, a last-visit string and an authentication
 * flag that callers set.
 */
#region using

using Common;

#endregion using

namespace MyNancy.WebApp.Models
{
    public class MasterPageModel
    {
        //========================

        #region Properties

        public string Title { get; set; }

        public string LastVisit { get; set; }

        public bool IsAuthenticated { get; set; }

        #endregion Properties
    }
}
