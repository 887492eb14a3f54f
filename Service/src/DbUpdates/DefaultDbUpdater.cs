/*
 * Holds one database upgrade step: the version it starts from, the version it reaches, and an
 * ordered list of query strings collected through AddQuery.
 */
using System.Collections.Generic;

namespace Service.DbUpdates {
    public class DefaultDbUpdater: IDbUpdater {
        protected string _fromVersion;
        protected string _toVersion;
        protected IList<string> _queries = new List<string>();

        public DefaultDbUpdater(string fromVer, string toVer) {
            _fromVersion = fromVer;
            _toVersion = toVer;
        }

        public void AddQuery(string qry) {
            _queries.Add(qry);
        }

        public IList<string> getQueries() {
            return _queries;
        }

        public string getFromVersion() {
            return _fromVersion;
        }

        public string getToVersion() {
            return _toVersion;
        }

        /// <summary>
        /// Does nothing here, so the queries are the whole step unless a subclass overrides this.
        /// </summary>
        public virtual void RunScript() {
        }
    }
}
