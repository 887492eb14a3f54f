/*
 * Contract for items exported as CSV: a header list and one row list.
 */
using System.Collections.Generic;

namespace Dto.ie {
public interface CsvItem {
    IList<string> GetCsvHeader();
    IList<string> ToCsvRow();
}
}
