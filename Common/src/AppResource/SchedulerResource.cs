// Strongly typed access to the strings in SchedulerResource.resx, in the form that a resource
// designer writes: one static property per key, read through one ResourceManager.
namespace AppResource {
    using System;


    public class SchedulerResource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal SchedulerResource() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AppResource.SchedulerResource", typeof(SchedulerResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Update the license.
        /// </summary>
        public static string Btn_Loading_UpdateLicense {
            get {
                return ResourceManager.GetString("Btn_Loading_UpdateLicense", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Active.
        /// </summary>
        public static string C_Active {
            get {
                return ResourceManager.GetString("C_Active", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Appointment.
        /// </summary>
        public static string C_Appointment {
            get {
                return ResourceManager.GetString("C_Appointment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Appointment No..
        /// </summary>
        public static string C_ApptNo {
            get {
                return ResourceManager.GetString("C_ApptNo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Conflicts with another appointment..
        /// </summary>
        public static string C_Appt_Conflict {
            get {
                return ResourceManager.GetString("C_Appt_Conflict", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Assist.
        /// </summary>
        public static string C_Assist {
            get {
                return ResourceManager.GetString("C_Assist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Backup.
        /// </summary>
        public static string C_Backup {
            get {
                return ResourceManager.GetString("C_Backup", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Barcode.
        /// </summary>
        public static string C_Barcode {
            get {
                return ResourceManager.GetString("C_Barcode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Basic Info.
        /// </summary>
        public static string C_BasicInfo {
            get {
                return ResourceManager.GetString("C_BasicInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Browse....
        /// </summary>
        public static string C_Browse {
            get {
                return ResourceManager.GetString("C_Browse", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cell.
        /// </summary>
        public static string C_Cell {
            get {
                return ResourceManager.GetString("C_Cell", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Change.
        /// </summary>
        public static string C_Change {
            get {
                return ResourceManager.GetString("C_Change", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Client Connections.
        /// </summary>
        public static string C_Client_Conn {
            get {
                return ResourceManager.GetString("C_Client_Conn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string C_Close {
            get {
                return ResourceManager.GetString("C_Close", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Confirmation.
        /// </summary>
        public static string C_Confirmation {
            get {
                return ResourceManager.GetString("C_Confirmation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Consumed.
        /// </summary>
        public static string C_Consumed {
            get {
                return ResourceManager.GetString("C_Consumed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contact.
        /// </summary>
        public static string C_Contact {
            get {
                return ResourceManager.GetString("C_Contact", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Continue.
        /// </summary>
        public static string C_Continue {
            get {
                return ResourceManager.GetString("C_Continue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cost.
        /// </summary>
        public static string C_Cost {
            get {
                return ResourceManager.GetString("C_Cost", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to $.
        /// </summary>
        public static string C_CurrencySymbol {
            get {
                return ResourceManager.GetString("C_CurrencySymbol", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Customer.
        /// </summary>
        public static string C_Customer {
            get {
                return ResourceManager.GetString("C_Customer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Database Version.
        /// </summary>
        public static string C_DbVersion {
            get {
                return ResourceManager.GetString("C_DbVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string C_Delete {
            get {
                return ResourceManager.GetString("C_Delete", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string C_Description {
            get {
                return ResourceManager.GetString("C_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Duration.
        /// </summary>
        public static string C_Duration {
            get {
                return ResourceManager.GetString("C_Duration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string C_Error {
            get {
                return ResourceManager.GetString("C_Error", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fee.
        /// </summary>
        public static string C_Fee {
            get {
                return ResourceManager.GetString("C_Fee", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File No..
        /// </summary>
        public static string C_FileNo {
            get {
                return ResourceManager.GetString("C_FileNo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Friday.
        /// </summary>
        public static string C_Friday {
            get {
                return ResourceManager.GetString("C_Friday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Female.
        /// </summary>
        public static string C_Gender_F {
            get {
                return ResourceManager.GetString("C_Gender_F", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Male.
        /// </summary>
        public static string C_Gender_M {
            get {
                return ResourceManager.GetString("C_Gender_M", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Home.
        /// </summary>
        public static string C_Home {
            get {
                return ResourceManager.GetString("C_Home", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Host IP.
        /// </summary>
        public static string C_HostIp {
            get {
                return ResourceManager.GetString("C_HostIp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hour.
        /// </summary>
        public static string C_Hour {
            get {
                return ResourceManager.GetString("C_Hour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ID.
        /// </summary>
        public static string C_ID {
            get {
                return ResourceManager.GetString("C_ID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to In-Store.
        /// </summary>
        public static string C_InStore {
            get {
                return ResourceManager.GetString("C_InStore", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Inactive.
        /// </summary>
        public static string C_Inactive {
            get {
                return ResourceManager.GetString("C_Inactive", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        public static string C_Information {
            get {
                return ResourceManager.GetString("C_Information", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invoice.
        /// </summary>
        public static string C_Invoice {
            get {
                return ResourceManager.GetString("C_Invoice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Item not found..
        /// </summary>
        public static string C_ItemNotFound {
            get {
                return ResourceManager.GetString("C_ItemNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last backup: .
        /// </summary>
        public static string C_LastBackup {
            get {
                return ResourceManager.GetString("C_LastBackup", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to License.
        /// </summary>
        public static string C_License {
            get {
                return ResourceManager.GetString("C_License", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to License &amp; Other.
        /// </summary>
        public static string C_License_Other {
            get {
                return ResourceManager.GetString("C_License_Other", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Login.
        /// </summary>
        public static string C_Login {
            get {
                return ResourceManager.GetString("C_Login", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Logs.
        /// </summary>
        public static string C_Logs {
            get {
                return ResourceManager.GetString("C_Logs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Measurement.
        /// </summary>
        public static string C_Measurement {
            get {
                return ResourceManager.GetString("C_Measurement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Minute.
        /// </summary>
        public static string C_Minute {
            get {
                return ResourceManager.GetString("C_Minute", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to minutes.
        /// </summary>
        public static string C_Minutes {
            get {
                return ResourceManager.GetString("C_Minutes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mobile.
        /// </summary>
        public static string C_Mobile {
            get {
                return ResourceManager.GetString("C_Mobile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monday.
        /// </summary>
        public static string C_Monday {
            get {
                return ResourceManager.GetString("C_Monday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string C_NO {
            get {
                return ResourceManager.GetString("C_NO", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string C_None {
            get {
                return ResourceManager.GetString("C_None", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        public static string C_Notes {
            get {
                return ResourceManager.GetString("C_Notes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offline.
        /// </summary>
        public static string C_OffLilne {
            get {
                return ResourceManager.GetString("C_OffLilne", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string C_Ok {
            get {
                return ResourceManager.GetString("C_Ok", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Online.
        /// </summary>
        public static string C_OnLine {
            get {
                return ResourceManager.GetString("C_OnLine", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string C_Password {
            get {
                return ResourceManager.GetString("C_Password", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        public static string C_Port {
            get {
                return ResourceManager.GetString("C_Port", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Price.
        /// </summary>
        public static string C_Price {
            get {
                return ResourceManager.GetString("C_Price", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Product.
        /// </summary>
        public static string C_Product {
            get {
                return ResourceManager.GetString("C_Product", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Product Name.
        /// </summary>
        public static string C_ProductName {
            get {
                return ResourceManager.GetString("C_ProductName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Provided By.
        /// </summary>
        public static string C_ProvidedBy {
            get {
                return ResourceManager.GetString("C_ProvidedBy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Qty.
        /// </summary>
        public static string C_QTY {
            get {
                return ResourceManager.GetString("C_QTY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rate.
        /// </summary>
        public static string C_Rate {
            get {
                return ResourceManager.GetString("C_Rate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remark.
        /// </summary>
        public static string C_Remark {
            get {
                return ResourceManager.GetString("C_Remark", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Admin.
        /// </summary>
        public static string C_Role_Admin {
            get {
                return ResourceManager.GetString("C_Role_Admin", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Administrator with access to all functions.
        /// </summary>
        public static string C_Role_Admin_Desc {
            get {
                return ResourceManager.GetString("C_Role_Admin_Desc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manager.
        /// </summary>
        public static string C_Role_Manager {
            get {
                return ResourceManager.GetString("C_Role_Manager", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manages appointments, customers, billing and reports.
        /// </summary>
        public static string C_Role_Manager_Desc {
            get {
                return ResourceManager.GetString("C_Role_Manager_Desc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reception.
        /// </summary>
        public static string C_Role_Reception {
            get {
                return ResourceManager.GetString("C_Role_Reception", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Front desk: books appointments and serves customers.
        /// </summary>
        public static string C_Role_Reception_Desc {
            get {
                return ResourceManager.GetString("C_Role_Reception_Desc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resource.
        /// </summary>
        public static string C_Role_Resource {
            get {
                return ResourceManager.GetString("C_Role_Resource", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Staff member who sees and changes own appointments.
        /// </summary>
        public static string C_Role_Resource_Desc {
            get {
                return ResourceManager.GetString("C_Role_Resource_Desc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Saturday.
        /// </summary>
        public static string C_Saturday {
            get {
                return ResourceManager.GetString("C_Saturday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string C_Save {
            get {
                return ResourceManager.GetString("C_Save", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server IP.
        /// </summary>
        public static string C_ServerIp {
            get {
                return ResourceManager.GetString("C_ServerIp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server Status.
        /// </summary>
        public static string C_Server_Status {
            get {
                return ResourceManager.GetString("C_Server_Status", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string C_Setting {
            get {
                return ResourceManager.GetString("C_Setting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        public static string C_Start {
            get {
                return ResourceManager.GetString("C_Start", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string C_Status {
            get {
                return ResourceManager.GetString("C_Status", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stop.
        /// </summary>
        public static string C_Stop {
            get {
                return ResourceManager.GetString("C_Stop", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sunday.
        /// </summary>
        public static string C_Sunday {
            get {
                return ResourceManager.GetString("C_Sunday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thursday.
        /// </summary>
        public static string C_Thursday {
            get {
                return ResourceManager.GetString("C_Thursday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tuesday.
        /// </summary>
        public static string C_Tuesday {
            get {
                return ResourceManager.GetString("C_Tuesday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string C_UNKNOWN {
            get {
                return ResourceManager.GetString("C_UNKNOWN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unit.
        /// </summary>
        public static string C_Unit {
            get {
                return ResourceManager.GetString("C_Unit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unlimited.
        /// </summary>
        public static string C_Unlimit {
            get {
                return ResourceManager.GetString("C_Unlimit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Update.
        /// </summary>
        public static string C_Update {
            get {
                return ResourceManager.GetString("C_Update", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User Name.
        /// </summary>
        public static string C_UserName {
            get {
                return ResourceManager.GetString("C_UserName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        public static string C_Version {
            get {
                return ResourceManager.GetString("C_Version", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string C_Warning {
            get {
                return ResourceManager.GetString("C_Warning", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Web IP.
        /// </summary>
        public static string C_WebIp {
            get {
                return ResourceManager.GetString("C_WebIp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Web Server Status.
        /// </summary>
        public static string C_Web_Status {
            get {
                return ResourceManager.GetString("C_Web_Status", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wednesday.
        /// </summary>
        public static string C_Wednesday {
            get {
                return ResourceManager.GetString("C_Wednesday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Weekly.
        /// </summary>
        public static string C_Weekly {
            get {
                return ResourceManager.GetString("C_Weekly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Work.
        /// </summary>
        public static string C_Work {
            get {
                return ResourceManager.GetString("C_Work", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Outside working hours..
        /// </summary>
        public static string C_WorkingHour_Conflict {
            get {
                return ResourceManager.GetString("C_WorkingHour_Conflict", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string C_YES {
            get {
                return ResourceManager.GetString("C_YES", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to License.
        /// </summary>
        public static string DisplayName_License {
            get {
                return ResourceManager.GetString("DisplayName_License", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The admin account cannot be closed..
        /// </summary>
        public static string ErrMsg_AccountSrv_DisableAdminAcc {
            get {
                return ResourceManager.GetString("ErrMsg_AccountSrv_DisableAdminAcc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The account name already exists.
        /// </summary>
        public static string ErrMsg_Account_NameExist {
            get {
                return ResourceManager.GetString("ErrMsg_Account_NameExist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot create the file.
        /// </summary>
        public static string ErrMsg_App_CreateFile {
            get {
                return ResourceManager.GetString("ErrMsg_App_CreateFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot write to the destination folder.
        /// </summary>
        public static string ErrMsg_App_DestDir {
            get {
                return ResourceManager.GetString("ErrMsg_App_DestDir", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot open the file.
        /// </summary>
        public static string ErrMsg_App_OpenFile {
            get {
                return ResourceManager.GetString("ErrMsg_App_OpenFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please install a PDF reader to open this file..
        /// </summary>
        public static string ErrMsg_App_PdfReader {
            get {
                return ResourceManager.GetString("ErrMsg_App_PdfReader", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The appointment cannot be cancelled in its current status..
        /// </summary>
        public static string ErrMsg_Appt_CancelAppt {
            get {
                return ResourceManager.GetString("ErrMsg_Appt_CancelAppt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The appointment cannot be checked in in its current status..
        /// </summary>
        public static string ErrMsg_Appt_CheckInAppt {
            get {
                return ResourceManager.GetString("ErrMsg_Appt_CheckInAppt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The appointment cannot be closed in its current status..
        /// </summary>
        public static string ErrMsg_Appt_CloseAppt {
            get {
                return ResourceManager.GetString("ErrMsg_Appt_CloseAppt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The customer record was not found..
        /// </summary>
        public static string ErrMsg_Appt_FindPatientRec {
            get {
                return ResourceManager.GetString("ErrMsg_Appt_FindPatientRec", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid user name or password..
        /// </summary>
        public static string ErrMsg_C_InvalidUserNamePass {
            get {
                return ResourceManager.GetString("ErrMsg_C_InvalidUserNamePass", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The login principal of this thread is not set..
        /// </summary>
        public static string ErrMsg_C_Principal {
            get {
                return ResourceManager.GetString("ErrMsg_C_Principal", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The folder is not accessible.
        /// </summary>
        public static string ErrMsg_Dir_NotAccessable {
            get {
                return ResourceManager.GetString("ErrMsg_Dir_NotAccessable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An invoice already exists for sale record .
        /// </summary>
        public static string ErrMsg_Invoice_Exist {
            get {
                return ResourceManager.GetString("ErrMsg_Invoice_Exist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The invoice does not exist or has nothing to pay..
        /// </summary>
        public static string ErrMsg_Payment_InvoiceExist {
            get {
                return ResourceManager.GetString("ErrMsg_Payment_InvoiceExist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The payment is more than the balance due .
        /// </summary>
        public static string ErrMsg_Payment_PayingMuchMax {
            get {
                return ResourceManager.GetString("ErrMsg_Payment_PayingMuchMax", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The payment amount cannot be zero..
        /// </summary>
        public static string ErrMsg_Payment_Zero {
            get {
                return ResourceManager.GetString("ErrMsg_Payment_Zero", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The staff member was not found..
        /// </summary>
        public static string ErrMsg_SaleRecord_FindResource {
            get {
                return ResourceManager.GetString("ErrMsg_SaleRecord_FindResource", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to start the server..
        /// </summary>
        public static string ErrMsg_Start_Server_Fail {
            get {
                return ResourceManager.GetString("ErrMsg_Start_Server_Fail", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Access denied..
        /// </summary>
        public static string ErrMsg_Util_AccessDenied {
            get {
                return ResourceManager.GetString("ErrMsg_Util_AccessDenied", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The category was not found..
        /// </summary>
        public static string Err_CatNotFound {
            get {
                return ResourceManager.GetString("Err_CatNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Database version mismatch: expected {0}, found {1}..
        /// </summary>
        public static string Err_DbVerMismatch {
            get {
                return ResourceManager.GetString("Err_DbVerMismatch", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to E-mail notification is not enabled..
        /// </summary>
        public static string Err_EmailNotifyNotEnabled {
            get {
                return ResourceManager.GetString("Err_EmailNotifyNotEnabled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The automatic backup settings are invalid..
        /// </summary>
        public static string Err_Msg_AutoBkConfigErr {
            get {
                return ResourceManager.GetString("Err_Msg_AutoBkConfigErr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The automatic backup folder is not accessible: {0}.
        /// </summary>
        public static string Err_Msg_AutoBkPathErr {
            get {
                return ResourceManager.GetString("Err_Msg_AutoBkPathErr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The in-store item is no longer available..
        /// </summary>
        public static string Err_Msg_InStoreItem_Not_Avail {
            get {
                return ResourceManager.GetString("Err_Msg_InStoreItem_Not_Avail", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The limit of {0} staff columns has been reached..
        /// </summary>
        public static string Err_Msg_ReachColumnLimit {
            get {
                return ResourceManager.GetString("Err_Msg_ReachColumnLimit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The limit of {0} customers has been reached..
        /// </summary>
        public static string Err_Msg_ReachCustLimit {
            get {
                return ResourceManager.GetString("Err_Msg_ReachCustLimit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The name is missing..
        /// </summary>
        public static string Err_Name_Is_Missing {
            get {
                return ResourceManager.GetString("Err_Name_Is_Missing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to About.
        /// </summary>
        public static string Header_App_AboutQUAVOVIK {
            get {
                return ResourceManager.GetString("Header_App_AboutQUAVOVIK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to About.
        /// </summary>
        public static string Header_App_AboutRMCIS {
            get {
                return ResourceManager.GetString("Header_App_AboutRMCIS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Installed products.
        /// </summary>
        public static string Label_About_InstalledProduct {
            get {
                return ResourceManager.GetString("Label_About_InstalledProduct", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default backup folder.
        /// </summary>
        public static string Label_Cfg_DefaultBackupPath {
            get {
                return ResourceManager.GetString("Label_Cfg_DefaultBackupPath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Buy a license.
        /// </summary>
        public static string Label_License_Buy {
            get {
                return ResourceManager.GetString("Label_License_Buy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Log size.
        /// </summary>
        public static string Label_Log_Size {
            get {
                return ResourceManager.GetString("Label_Log_Size", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Products.
        /// </summary>
        public static string Label_ProdCatRoot {
            get {
                return ResourceManager.GetString("Label_ProdCatRoot", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server Settings.
        /// </summary>
        public static string Label_Server_Setting {
            get {
                return ResourceManager.GetString("Label_Server_Setting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Services.
        /// </summary>
        public static string Label_ServiceCatRoot {
            get {
                return ResourceManager.GetString("Label_ServiceCatRoot", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Appointment cancelled.
        /// </summary>
        public static string Log_Appt_Cancel {
            get {
                return ResourceManager.GetString("Log_Appt_Cancel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Appointment checked in.
        /// </summary>
        public static string Log_Appt_Checkin {
            get {
                return ResourceManager.GetString("Log_Appt_Checkin", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Appointment closed.
        /// </summary>
        public static string Log_Appt_Close {
            get {
                return ResourceManager.GetString("Log_Appt_Close", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Appointment created.
        /// </summary>
        public static string Log_Appt_Create {
            get {
                return ResourceManager.GetString("Log_Appt_Create", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Appointment reopened.
        /// </summary>
        public static string Log_Appt_Reopen {
            get {
                return ResourceManager.GetString("Log_Appt_Reopen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Event created or updated.
        /// </summary>
        public static string Log_Event_CreateUpdate {
            get {
                return ResourceManager.GetString("Log_Event_CreateUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Event deleted.
        /// </summary>
        public static string Log_Event_Delete {
            get {
                return ResourceManager.GetString("Log_Event_Delete", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} [{1}] {2}.
        /// </summary>
        public static string Log_Msg_Format {
            get {
                return ResourceManager.GetString("Log_Msg_Format", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All day.
        /// </summary>
        public static string Msg_All_Day_Event {
            get {
                return ResourceManager.GetString("Msg_All_Day_Event", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data backup saved to.
        /// </summary>
        public static string Msg_App_DataBackupSavedTo {
            get {
                return ResourceManager.GetString("Msg_App_DataBackupSavedTo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data Backup.
        /// </summary>
        public static string Msg_App_DataBacup {
            get {
                return ResourceManager.GetString("Msg_App_DataBacup", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select the folder to save the backup to..
        /// </summary>
        public static string Msg_App_SaveBackupTo {
            get {
                return ResourceManager.GetString("Msg_App_SaveBackupTo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server started.
        /// </summary>
        public static string Msg_App_Server_Started {
            get {
                return ResourceManager.GetString("Msg_App_Server_Started", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server stopped..
        /// </summary>
        public static string Msg_App_Server_Stopped {
            get {
                return ResourceManager.GetString("Msg_App_Server_Stopped", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data backup created at.
        /// </summary>
        public static string Msg_App_ZipCreatedAt {
            get {
                return ResourceManager.GetString("Msg_App_ZipCreatedAt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown customer.
        /// </summary>
        public static string Msg_Appt_UnknownClient {
            get {
                return ResourceManager.GetString("Msg_Appt_UnknownClient", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Automatic backup is disabled..
        /// </summary>
        public static string Msg_AutoBkDisabled {
            get {
                return ResourceManager.GetString("Msg_AutoBkDisabled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Back up every.
        /// </summary>
        public static string Msg_Backup_Interval {
            get {
                return ResourceManager.GetString("Msg_Backup_Interval", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Back up daily at.
        /// </summary>
        public static string Msg_BkByTime {
            get {
                return ResourceManager.GetString("Msg_BkByTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Saved.
        /// </summary>
        public static string Msg_C_Saved {
            get {
                return ResourceManager.GetString("Msg_C_Saved", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invoice #{0} has been deleted..
        /// </summary>
        public static string Msg_DeleteInvoiceSuccess {
            get {
                return ResourceManager.GetString("Msg_DeleteInvoiceSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enable HTTPS.
        /// </summary>
        public static string Msg_Enable_Https {
            get {
                return ResourceManager.GetString("Msg_Enable_Https", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Every {0} hour(s).
        /// </summary>
        public static string Msg_EveryXHour {
            get {
                return ResourceManager.GetString("Msg_EveryXHour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insufficient in-store credit..
        /// </summary>
        public static string Msg_InSuffcient_InStoreCredit {
            get {
                return ResourceManager.GetString("Msg_InSuffcient_InStoreCredit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Merged into inventory at {0} by {1}.
        /// </summary>
        public static string Msg_Inventory_Update {
            get {
                return ResourceManager.GetString("Msg_Inventory_Update", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last update.
        /// </summary>
        public static string Msg_Last_Update {
            get {
                return ResourceManager.GetString("Msg_Last_Update", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The license has been updated..
        /// </summary>
        public static string Msg_License_LicenseUpdated {
            get {
                return ResourceManager.GetString("Msg_License_LicenseUpdated", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Loading fonts.
        /// </summary>
        public static string Msg_Loading_Loadfonts {
            get {
                return ResourceManager.GetString("Msg_Loading_Loadfonts", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Loading settings.
        /// </summary>
        public static string Msg_Loading_LoadingAppCfg {
            get {
                return ResourceManager.GetString("Msg_Loading_LoadingAppCfg", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Initializing.
        /// </summary>
        public static string Msg_Loading_LoadingInit {
            get {
                return ResourceManager.GetString("Msg_Loading_LoadingInit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Loading resources.
        /// </summary>
        public static string Msg_Loading_LoadingResource {
            get {
                return ResourceManager.GetString("Msg_Loading_LoadingResource", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Loading services.
        /// </summary>
        public static string Msg_Loading_LoadingService {
            get {
                return ResourceManager.GetString("Msg_Loading_LoadingService", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thank you for using this software..
        /// </summary>
        public static string Msg_Loading_LoadingThanks {
            get {
                return ResourceManager.GetString("Msg_Loading_LoadingThanks", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preparing data.
        /// </summary>
        public static string Msg_Loading_PrepareData {
            get {
                return ResourceManager.GetString("Msg_Loading_PrepareData", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Checking registration.
        /// </summary>
        public static string Msg_Loading_RegInfo {
            get {
                return ResourceManager.GetString("Msg_Loading_RegInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trial version: the number of customers and staff columns is limited..
        /// </summary>
        public static string Msg_Loading_ServerTrialInfo {
            get {
                return ResourceManager.GetString("Msg_Loading_ServerTrialInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Client accepted.
        /// </summary>
        public static string Msg_Log_Accept_Client {
            get {
                return ResourceManager.GetString("Msg_Log_Accept_Client", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Client disconnected.
        /// </summary>
        public static string Msg_Log_Client_Disconn {
            get {
                return ResourceManager.GetString("Msg_Log_Client_Disconn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sent result of event.
        /// </summary>
        public static string Msg_Log_Event_Result {
            get {
                return ResourceManager.GetString("Msg_Log_Event_Result", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Login failed.
        /// </summary>
        public static string Msg_Log_Login_Faliure {
            get {
                return ResourceManager.GetString("Msg_Log_Login_Faliure", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Login succeeded.
        /// </summary>
        public static string Msg_Log_Login_Success {
            get {
                return ResourceManager.GetString("Msg_Log_Login_Success", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Received event.
        /// </summary>
        public static string Msg_Log_Receive_Event {
            get {
                return ResourceManager.GetString("Msg_Log_Receive_Event", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Client rejected.
        /// </summary>
        public static string Msg_Log_Reject_Client {
            get {
                return ResourceManager.GetString("Msg_Log_Reject_Client", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Log size.
        /// </summary>
        public static string Msg_Log_Size {
            get {
                return ResourceManager.GetString("Msg_Log_Size", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Updating server settings.
        /// </summary>
        public static string Msg_Log_Update_Server_Setting {
            get {
                return ResourceManager.GetString("Msg_Log_Update_Server_Setting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Login Time.
        /// </summary>
        public static string Msg_LoginDate {
            get {
                return ResourceManager.GetString("Msg_LoginDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Max. clients.
        /// </summary>
        public static string Msg_Max_Client {
            get {
                return ResourceManager.GetString("Msg_Max_Client", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Max. customers.
        /// </summary>
        public static string Msg_Max_Cust {
            get {
                return ResourceManager.GetString("Msg_Max_Cust", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Max. staff columns.
        /// </summary>
        public static string Msg_Max_Resource {
            get {
                return ResourceManager.GetString("Msg_Max_Resource", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The server may need a restart for the change to take effect..
        /// </summary>
        public static string Msg_May_Restart_Service {
            get {
                return ResourceManager.GetString("Msg_May_Restart_Service", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The message to {0} has been queued..
        /// </summary>
        public static string Msg_MessageInQueue {
            get {
                return ResourceManager.GetString("Msg_MessageInQueue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New appointment.
        /// </summary>
        public static string Msg_New_Appt {
            get {
                return ResourceManager.GetString("Msg_New_Appt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Next {0} backup at {1}.
        /// </summary>
        public static string Msg_NextBk {
            get {
                return ResourceManager.GetString("Msg_NextBk", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open the web site.
        /// </summary>
        public static string Msg_OpenWebTooltip {
            get {
                return ResourceManager.GetString("Msg_OpenWebTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This requires the permission: {0}.
        /// </summary>
        public static string Msg_Pop_PermissionIsRequired {
            get {
                return ResourceManager.GetString("Msg_Pop_PermissionIsRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Powered by the appointment scheduler.
        /// </summary>
        public static string Msg_PoweredBy {
            get {
                return ResourceManager.GetString("Msg_PoweredBy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Worker threads.
        /// </summary>
        public static string Msg_ProcessThread {
            get {
                return ResourceManager.GetString("Msg_ProcessThread", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Product {0}: {1} consumed by sale record {2}.
        /// </summary>
        public static string Msg_ProductConsumedInfo {
            get {
                return ResourceManager.GetString("Msg_ProductConsumedInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 123 Main Street.
        /// </summary>
        public static string Msg_Sample_Adr1 {
            get {
                return ResourceManager.GetString("Msg_Sample_Adr1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Springfield.
        /// </summary>
        public static string Msg_Sample_Adr2 {
            get {
                return ResourceManager.GetString("Msg_Sample_Adr2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sample Company.
        /// </summary>
        public static string Msg_Sample_CompanyName {
            get {
                return ResourceManager.GetString("Msg_Sample_CompanyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A sample branch; change it in the settings..
        /// </summary>
        public static string Msg_Sample_CompanyOther {
            get {
                return ResourceManager.GetString("Msg_Sample_CompanyOther", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 555-0100.
        /// </summary>
        public static string Msg_Sample_Contact {
            get {
                return ResourceManager.GetString("Msg_Sample_Contact", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please select a default backup folder..
        /// </summary>
        public static string Msg_SelectDefaultBkPath {
            get {
                return ResourceManager.GetString("Msg_SelectDefaultBkPath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server IP.
        /// </summary>
        public static string Msg_Server_Ip {
            get {
                return ResourceManager.GetString("Msg_Server_Ip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server Port.
        /// </summary>
        public static string Msg_Server_Port {
            get {
                return ResourceManager.GetString("Msg_Server_Port", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Starting....
        /// </summary>
        public static string Msg_Service_Starting {
            get {
                return ResourceManager.GetString("Msg_Service_Starting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server....
        /// </summary>
        public static string Msg_Set_Server {
            get {
                return ResourceManager.GetString("Msg_Set_Server", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start the server.
        /// </summary>
        public static string Msg_Start_Service {
            get {
                return ResourceManager.GetString("Msg_Start_Service", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stop the server.
        /// </summary>
        public static string Msg_Stop_Service {
            get {
                return ResourceManager.GetString("Msg_Stop_Service", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Web server started.
        /// </summary>
        public static string Msg_Web_Server_Started {
            get {
                return ResourceManager.GetString("Msg_Web_Server_Started", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Web server stopped..
        /// </summary>
        public static string Msg_Web_Server_Stopped {
            get {
                return ResourceManager.GetString("Msg_Web_Server_Stopped", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bad Debt.
        /// </summary>
        public static string PayType_BadDebit {
            get {
                return ResourceManager.GetString("PayType_BadDebit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cash.
        /// </summary>
        public static string PayType_Cash {
            get {
                return ResourceManager.GetString("PayType_Cash", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cheque.
        /// </summary>
        public static string PayType_Cheque {
            get {
                return ResourceManager.GetString("PayType_Cheque", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Credit Card.
        /// </summary>
        public static string PayType_Credit {
            get {
                return ResourceManager.GetString("PayType_Credit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Debit Card.
        /// </summary>
        public static string PayType_Debit {
            get {
                return ResourceManager.GetString("PayType_Debit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Deposit.
        /// </summary>
        public static string PayType_Depot {
            get {
                return ResourceManager.GetString("PayType_Depot", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to In-Store Credit.
        /// </summary>
        public static string PayType_Instore {
            get {
                return ResourceManager.GetString("PayType_Instore", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add in-store items directly.
        /// </summary>
        public static string Permission_AddInStoreItemDirect {
            get {
                return ResourceManager.GetString("Permission_AddInStoreItemDirect", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Billing and invoices.
        /// </summary>
        public static string Permission_BillingAndInvoice {
            get {
                return ResourceManager.GetString("Permission_BillingAndInvoice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create appointments.
        /// </summary>
        public static string Permission_CreateAppt {
            get {
                return ResourceManager.GetString("Permission_CreateAppt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create customers.
        /// </summary>
        public static string Permission_CreateCus {
            get {
                return ResourceManager.GetString("Permission_CreateCus", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create invoices.
        /// </summary>
        public static string Permission_CreateInvoice {
            get {
                return ResourceManager.GetString("Permission_CreateInvoice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete invoices.
        /// </summary>
        public static string Permission_DeleteInvoice {
            get {
                return ResourceManager.GetString("Permission_DeleteInvoice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Take payments.
        /// </summary>
        public static string Permission_DoPayment {
            get {
                return ResourceManager.GetString("Permission_DoPayment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manage accounts, staff and roles.
        /// </summary>
        public static string Permission_ManageASR_Label {
            get {
                return ResourceManager.GetString("Permission_ManageASR_Label", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manage billing.
        /// </summary>
        public static string Permission_ManageBilling {
            get {
                return ResourceManager.GetString("Permission_ManageBilling", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manage customers.
        /// </summary>
        public static string Permission_ManageCustomers {
            get {
                return ResourceManager.GetString("Permission_ManageCustomers", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manage data.
        /// </summary>
        public static string Permission_ManageData {
            get {
                return ResourceManager.GetString("Permission_ManageData", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manage invoices.
        /// </summary>
        public static string Permission_ManageInvoice {
            get {
                return ResourceManager.GetString("Permission_ManageInvoice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manage payments.
        /// </summary>
        public static string Permission_ManagePayment {
            get {
                return ResourceManager.GetString("Permission_ManagePayment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manage sale records.
        /// </summary>
        public static string Permission_ManageSaleRecord {
            get {
                return ResourceManager.GetString("Permission_ManageSaleRecord", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manage branches.
        /// </summary>
        public static string Permission_ManageVender {
            get {
                return ResourceManager.GetString("Permission_ManageVender", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modify appointments.
        /// </summary>
        public static string Permission_ModifyAppt {
            get {
                return ResourceManager.GetString("Permission_ModifyAppt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modify customers.
        /// </summary>
        public static string Permission_ModifyCus {
            get {
                return ResourceManager.GetString("Permission_ModifyCus", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modify payments.
        /// </summary>
        public static string Permission_ModifyPayment {
            get {
                return ResourceManager.GetString("Permission_ModifyPayment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Work with multiple branches.
        /// </summary>
        public static string Permission_MultipleBranch {
            get {
                return ResourceManager.GetString("Permission_MultipleBranch", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Quick reports.
        /// </summary>
        public static string Permission_QuickReport {
            get {
                return ResourceManager.GetString("Permission_QuickReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove customers.
        /// </summary>
        public static string Permission_RemoveCus {
            get {
                return ResourceManager.GetString("Permission_RemoveCus", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove in-store items.
        /// </summary>
        public static string Permission_RemoveInStoreItem {
            get {
                return ResourceManager.GetString("Permission_RemoveInStoreItem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string Permission_Setting {
            get {
                return ResourceManager.GetString("Permission_Setting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to View the calendar.
        /// </summary>
        public static string Permission_ViewCalender {
            get {
                return ResourceManager.GetString("Permission_ViewCalender", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to View invoices.
        /// </summary>
        public static string Permission_ViewInvoice {
            get {
                return ResourceManager.GetString("Permission_ViewInvoice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to View own appointments.
        /// </summary>
        public static string Permission_ViewOwnAppt {
            get {
                return ResourceManager.GetString("Permission_ViewOwnAppt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to E-Document.
        /// </summary>
        public static string Prod_EDoc {
            get {
                return ResourceManager.GetString("Prod_EDoc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server.
        /// </summary>
        public static string Prod_Server {
            get {
                return ResourceManager.GetString("Prod_Server", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hourly.
        /// </summary>
        public static string RATETYPE_HOURLY {
            get {
                return ResourceManager.GetString("RATETYPE_HOURLY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Percentage.
        /// </summary>
        public static string RATETYPE_PERCENTAGE {
            get {
                return ResourceManager.GetString("RATETYPE_PERCENTAGE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Staff.
        /// </summary>
        public static string Report_DailyDetail_ResourceRate {
            get {
                return ResourceManager.GetString("Report_DailyDetail_ResourceRate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service.
        /// </summary>
        public static string Report_DailyDetail_ServiceFee {
            get {
                return ResourceManager.GetString("Report_DailyDetail_ServiceFee", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Service Time.
        /// </summary>
        public static string Title_Sale_ServiceTime {
            get {
                return ResourceManager.GetString("Title_Sale_ServiceTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unit Price.
        /// </summary>
        public static string Title_Sale_UnitPrice {
            get {
                return ResourceManager.GetString("Title_Sale_UnitPrice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set the server address and port.
        /// </summary>
        public static string ToolTip_Set_Server {
            get {
                return ResourceManager.GetString("ToolTip_Set_Server", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select the background color.
        /// </summary>
        public static string Tooltip_SelectBKColor {
            get {
                return ResourceManager.GetString("Tooltip_SelectBKColor", resourceCulture);
            }
        }
    }
}
