/*
 * Holds a client's identifier with two decimal balances, points and credits, on an entity derived
 * from Identifiable; each property is a virtual wrapper over its own private field, so subclasses
 * can override access.
 */
using Dao.Generic;

namespace Dao
{
    public partial class ClientInfo : Identifiable
    {
        public ClientInfo()
            : base()
        {
        }

        private string _clientId;
        /// <summary>
        /// The setter stores null or empty strings without any check.
        /// </summary>
        public virtual string ClientId
        {
            get
            {
                return _clientId;
            }

            set
            {
                _clientId = value;
            }
        }
        private decimal _points;
        /// <summary>
        /// Negative or zero values are stored as given; nothing here bounds either balance.
        /// </summary>
        public virtual decimal Points
        {
            get
            {
                return _points;
            }

            set
            {
                _points = value;
            }
        }
        private decimal _credits;
        public virtual decimal Credits
        {
            get
            {
                return _credits;
            }

            set
            {
                _credits = value;
            }
        }
    }
}
