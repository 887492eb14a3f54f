/*
 * Gives Nancy its root folder for views and static content, read from AppUtil.ServerWebRootPath on
 * each call.
 */
using Nancy;

namespace MyNancy.WebApp
{
    public class CustomRootPathProvider : IRootPathProvider
    {
        #region Methods

        //==========================

        public string GetRootPath()
        {
            return Common.Util.AppUtil.ServerWebRootPath;
        }

        #endregion Methods
    }
}
