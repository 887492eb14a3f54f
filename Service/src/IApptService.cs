/*
 * Declares appointment operations: lookup by id as ApptDto or ApptItem, an existence check, and
 * searches over a nullable date range with resource, customer, status and location filters. It
 * also declares create, update, cancel, close, check-in and reopen calls, lookup by invoice, a
 * count and a decimal total value.
 */
using Common;
using Dto;
using System;

namespace Service
{
    public interface IApptService
    {
        ApptDto getApptById(String id);

        ApptItem getApptItemById(String id);

        bool apptExist(string id);

        ApptItem[] findApptsInProcessing(DateTime? startDate, DateTime? endDate, string resourceId, string customerId, string locationId);
        ApptItem[] findAppts(DateTime? startDate, DateTime? endDate, string resourceId, string locationId);

        /// <summary>
        /// includeSecResoruce defaults to false, and serviceId, custName and custPhoneEmail default
        /// to null, so callers may pass only the leading filters.
        /// </summary>
        ApptItem[] findAppts(DateTime? startDate, DateTime? endDate, string resourceId, string customerId, ApptStatus? status, string locationId, bool includeSecResoruce = false, string serviceId = null, string custName = null, string custPhoneEmail = null);

        void createAppt(ApptItem data, String op);

        void updateAppt(ApptItem data, String op);

        void CancelAppt(String apptId, String op);

        String CloseAppt(String apptId, String op);

        void CheckInAppt(String apptId, String op);

        void ReopenAppt(String apptId, String op);

        ApptItem[] findApptsByInvoice(String InvoiceId);

        int getApptCount();

        decimal getApptValue();
    }
}
