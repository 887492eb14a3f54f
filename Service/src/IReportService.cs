/*
 * Declares report queries: two date-range and venderId queries for an accounts-receivable summary,
 * each returning decimal totals keyed by string, and a customer referral query.
 */
using System;
using System.Collections.Generic;
using Dao;
using Dto;

namespace Service
{
    public interface IReportService
    {
        Dictionary<string, decimal> getDataForARSumReport(DateTime startDate, DateTime endDate, string venderId);
        Dictionary<string, decimal> getPaySumsForARSumReport(DateTime startDate, DateTime endDate, string venderId);
        IList<KVIntReportItem> getDataForCustReferral(DateTime startDate, DateTime endDate);
    }
}
