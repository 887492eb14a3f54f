/*
 * FileHelpers layout for one client row of a comma-separated file; columns follow field
 * declaration order and one leading line is skipped when reading.
 */
using Common.Util;
using FileHelpers;
using System;

namespace Dto.ie
{
    [Serializable]
    [DelimitedRecord(",")]
    [IgnoreFirst(1)]
    public class ClientRecord
    {
        /// <summary>
        /// Nullable, so an empty first column reads as null.
        /// </summary>
        public int? RecordId;
        public string FirstName;
        public string LastName;
        public string Gender;
        public string FileNo;
        [FieldQuoted('"', QuoteMode.OptionalForBoth, MultilineMode.NotAllow)]
        public string Adrs;
        public string City;
        public string Province;
        public string Country;
        public string PostCode;
        public string HomePhone;
        public string WorkPhone;
        public string CellPhone;
        public string Email;
        public string IsActive;
        public string Other;
        /// <summary>
        /// Only Notes may span several lines inside quotes; Adrs may be quoted but must stay on one
        /// line.
        /// </summary>
        [FieldQuoted('"', QuoteMode.OptionalForBoth, MultilineMode.AllowForBoth)]
        public string Notes;
        public string CreatedAt;
        public string UpdatedAt;
    }
}
