/*
 * Adds creation and last-update times and user names on top of IdentifiableDto's Id. The times are
 * nullable, so null can mean a time was never recorded, distinct from any real date. Nothing in
 * this class fills any of the four values.
 */
using System;

namespace Dto
{
    [Serializable]
    public class TrackableDto : IdentifiableDto
    {
        private DateTime? _createdAt;
        private string _createdBy;
        private DateTime? _updatedAt;
        private string _updatedBy;

        #region Properties

        public DateTime? CreatedAt
        {
            get { return _createdAt; }
            set { _createdAt = value; }
        }

        public string CreatedBy
        {
            get { return _createdBy; }
            set { _createdBy = value; }
        }

        public DateTime? UpdatedAt
        {
            get { return _updatedAt; }
            set { _updatedAt = value; }
        }

        public string UpdatedBy
        {
            get { return _updatedBy; }
            set { _updatedBy = value; }
        }

        #endregion
    }
}
