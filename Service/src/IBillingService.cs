/*
 * Declares billing queries that return BillingItem lists, for all, billed or unbilled items, over
 * a nullable date range and a vender id. It also declares lookup of one item by appointment id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dto;
using Dao;
using Common;
using Common.Util;

namespace Service
{
    public interface IBillingService
    {
        IList<BillingItem> getAllBilllingItem(DateTime? startDate, DateTime? endDate, String venderId);

        IList<BillingItem> getBilledItem(DateTime? startDate, DateTime? endDate, String venderId);

        IList<BillingItem> getUnBilledItem(DateTime? startDate, DateTime? endDate, String venderId);

        BillingItem getBillingItemByApptId(String apptId);

    }
}
