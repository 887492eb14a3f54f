using System;
using System.Collections.Generic;

namespace Service.DbUpdates
{
    /// <summary>
    /// Each updater moves the database from one version to the next with its queries.
    /// </summary>
    public interface IDbUpdater
    {
        IList<string> getQueries();
        string getFromVersion();
        string getToVersion();
        void AddQuery(String qry);
        /// <summary>
        /// Runs the extra steps of this updater; DbService runs its queries first.
        /// </summary>
        void RunScript();
    }
}
