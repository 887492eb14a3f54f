namespace Common
{
    /// <summary>Stored in a role as a comma-joined list of member names.</summary>
    public enum Permission
    {
        ViewCalendar, CreateAppt, ViewOwnAppt, ModifyAppt, ViewInvoice, DeleteInvoice, CreateInvoice,
        DoPayment, ModifyPayment, BillingAndInvoice, ManageBilling, ManageInvoice, ManagePayment,
        ManageSaleRecord, ManageASR, ManageCustomers, QuickReport, Setting, ManageData, CreateCus,
        ModifyCus, RemoveCus, MultipleBranch, ManageVender, AddInStoreItemDirect, RemoveInStoreItem
    }
}
