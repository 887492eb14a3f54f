/*
 * Brings the database schema forward one step at a time. A lazily built list of updaters holds the
 * SQL for each step, and each updater carries a from-version and a to-version. updateAll reads the
 * stored version setting, finds the updater whose from-version matches, runs its queries through
 * settingDao and stores that updater's to-version, repeating until no updater starts at the stored
 * version. The DAO and file-service properties must be set before use, since runUpdate hands them
 * to the script-based updater before running its script.
 */
using Service.DbUpdates;
using Dao;
using System.Collections.Generic;
using Common.Util;
using System.Data.SqlClient;
using System;
using Dto;
using Common;

namespace Service
{
    /// <summary>
    /// Callers normally need only updateAll; hasUpdate and runUpdate each handle a single step, and
    /// neither of them reads or writes the stored version.
    /// </summary>
    public class DbService : BaseService, IDbService
    {
        /// <summary>
        /// Cache of updaters, filled on the first read of Updates and never reset here, so the
        /// queries, including the ids generated below, are fixed after that first read.
        /// </summary>
        private IList<IDbUpdater> _updates = new List<IDbUpdater>();

        /// <summary>
        /// Doubles each single quote so resource text can sit inside a quoted SQL literal, e.g.
        /// Manager's becomes Manager''s; null stays null, and string concatenation then turns it
        /// into an empty literal ''.
        /// </summary>
        private static string Sql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds the chain only while the cache is empty. The steps are added in version order,
        /// and each step's to-version is the next step's from-version, which is what lets updateAll
        /// walk from 2.0 through every step in turn.
        /// </summary>
        public IList<IDbUpdater> Updates
        {
            get
            {
                if (_updates.Count == 0)
                {
                    // version 2.0 to 2.1.0
                    var to210 = new DefaultDbUpdater("2.0", "2.1.0");
                    // Adding a unique constraint fails if the table already holds duplicate
                    // numbers; the exception leaves the stored version unchanged, because
                    // updateAll writes the new version only after runUpdate returns.
                    to210.AddQuery("ALTER TABLE APPT ADD CONSTRAINT UNQ1_APPT UNIQUE (APPTNO)");
                    to210.AddQuery("ALTER TABLE CLIENT ADD CONSTRAINT UNQ1_CLIENT UNIQUE (PATIENTNO)");
                    to210.AddQuery("ALTER TABLE INVOICE ADD CONSTRAINT UNQ1_INVOICE UNIQUE (INVOICENO)");
                    to210.AddQuery("ALTER TABLE RESOURCEINFO ADD CONSTRAINT UNQ1_RESOURCEINFO UNIQUE (RESOURCENO)");
                    to210.AddQuery("ALTER TABLE SALERECORD ADD CONSTRAINT UNQ1_SALERECORD UNIQUE (RECORDNO)");
                    to210.AddQuery("DELETE FROM APPSETTING WHERE SETTINGKEY = 'LastApptNo'");
                    to210.AddQuery("DELETE FROM APPSETTING WHERE SETTINGKEY = 'LastInvoiceNo'");
                    to210.AddQuery("DELETE FROM APPSETTING WHERE SETTINGKEY = 'LastPatientNo'");
                    to210.AddQuery("DELETE FROM APPSETTING WHERE SETTINGKEY = 'LastResourceNo'");
                    to210.AddQuery("DELETE FROM APPSETTING WHERE SETTINGKEY = 'LastSaleRecordNo'");
                    to210.AddQuery("CREATE TABLE APPROLE ( ID VARCHAR(255) NOT NULL,CREATEDBY VARCHAR(255),CREATEDAT    TIMESTAMP,UPDATEDBY    VARCHAR(255),UPDATEDAT    TIMESTAMP,NAME         VARCHAR(255),ISACTIVE     SMALLINT,PERMISSIONS  VARCHAR(500),DESCRIPTION  VARCHAR(255))"); 
                    to210.AddQuery("ALTER TABLE APPROLE ADD CONSTRAINT PK_APPROLE PRIMARY KEY (ID)");
                    // The three seeded roles get fixed ids and comma-separated permission keys;
                    // their names and descriptions come from localized resources and pass through
                    // Sql so a quote in the text stays inside the literal.
                    to210.AddQuery("INSERT INTO APPROLE (ID, CREATEDBY, CREATEDAT, UPDATEDBY, UPDATEDAT, NAME, ISACTIVE, PERMISSIONS, DESCRIPTION) VALUES ('0-FjChs9tk-iiuMqYu7dfw', 'admin', '3-AUG-2014 16:07:30', NULL, NULL, '" + 
                                    Sql(AppResource.SchedulerResource.C_Role_Reception) + 
                                    "', 1, 'ViewCalendar,CreateAppt,ModifyAppt,ViewInvoice,CreateInvoice,DoPayment,ManageCustomers', '" +
                                    Sql(AppResource.SchedulerResource.C_Role_Reception_Desc) +
                                    "')");
                    to210.AddQuery("INSERT INTO APPROLE (ID, CREATEDBY, CREATEDAT, UPDATEDBY, UPDATEDAT, NAME, ISACTIVE, PERMISSIONS, DESCRIPTION) VALUES ('6YNte_FBYUmE-pirvmPb8A', 'admin', '3-AUG-2014 16:04:41', NULL, NULL, '"
                                    + Sql(AppResource.SchedulerResource.C_Role_Admin) +
                                    "', 1, 'ViewCalendar,CreateAppt,ModifyAppt,ViewInvoice,CreateInvoice,DoPayment,ModifyPayment,BillingAndInvoice,ManageBilling,ManageInvoice,ManagePayment,ManageSaleRecord,ManageASR,ManageCustomers,QuickReport,Setting,ManageData', '"
                                    + Sql(AppResource.SchedulerResource.C_Role_Admin_Desc) +
                                    "')");
                    to210.AddQuery("INSERT INTO APPROLE (ID, CREATEDBY, CREATEDAT, UPDATEDBY, UPDATEDAT, NAME, ISACTIVE, PERMISSIONS, DESCRIPTION) VALUES ('aBIjr7w4i0e1mqxVHcLpGQ', 'admin', '3-AUG-2014 16:05:09', NULL, NULL,  '" 
                                    + Sql(AppResource.SchedulerResource.C_Role_Manager)
                                    + "', 1, 'ViewCalendar,CreateAppt,ModifyAppt,ViewInvoice,CreateInvoice,DoPayment,ModifyPayment,BillingAndInvoice,ManageBilling,ManageInvoice,ManagePayment,ManageSaleRecord,ManageASR,ManageCustomers,QuickReport', '" 
                                    + Sql(AppResource.SchedulerResource.C_Role_Manager_Desc)
                                    + "')");
                    // Must run after the role inserts: the admin account's PERMISSIONS column gets
                    // the id inserted above with the admin role text (the name is matched
                    // case-insensitively), and every other account's PERMISSIONS is emptied.
                    to210.AddQuery("UPDATE ACCOUNT SET PERMISSIONS = '6YNte_FBYUmE-pirvmPb8A' WHERE lower(NAME) = lower('admin')");
                    to210.AddQuery("UPDATE ACCOUNT SET PERMISSIONS = '' WHERE lower(NAME) <> lower('admin')");
                    to210.AddQuery("CREATE TABLE SYNCINFO ( ID        VARCHAR(255) NOT NULL, CHECKSUM  VARCHAR(255) NOT NULL, TS_UTC    TIMESTAMP NOT NULL)");
                    to210.AddQuery("ALTER TABLE SYNCINFO ADD CONSTRAINT PK_SYNCINFO PRIMARY KEY (ID)");
                    _updates.Add(to210);

                    // version 2.1.0 to 2.1.5
                    var to215 = new DefaultDbUpdater("2.1.0", "2.1.5");
                    to215.AddQuery("ALTER TABLE appt ALTER remark TYPE varchar(5000)");
                    _updates.Add(to215);

                    // version 2.1.5 to 2.1.6
                    var to216 = new DefaultDbUpdater("2.1.5", "2.1.6");
                    to216.AddQuery("ALTER TABLE SYNCINFO ADD OBJTYPE VARCHAR(255)");
                    _updates.Add(to216);

                    // version 2.1.6 to 2.1.7
                    var to217 = new DefaultDbUpdater("2.1.6", "2.1.7");
                    to217.AddQuery("ALTER TABLE MYSERVICE ADD TAXS VARCHAR(255)");
                    to217.AddQuery("CREATE TABLE INVOICETAXITEM ( ID             VARCHAR(255) NOT NULL, INVOICELINEID  VARCHAR(255), NAME           VARCHAR(255), TAXVALUE       NUMERIC(18,6), AMOUNT         NUMERIC(18,6) )");
                    to217.AddQuery("ALTER TABLE INVOICETAXITEM ADD CONSTRAINT PK_INVOICETAXITEM PRIMARY KEY (ID)");
                    // ON DELETE CASCADE means deleting an invoice line also deletes its tax items;
                    // this query needs the table created two queries earlier.
                    to217.AddQuery("ALTER TABLE INVOICETAXITEM ADD CONSTRAINT FK_INVOICETAXITEM_1 FOREIGN KEY (INVOICELINEID) REFERENCES INVOICELINE (ID) ON DELETE CASCADE");
                    to217.AddQuery("CREATE TABLE SALERECORDTAXITEM ( ID            VARCHAR(255) NOT NULL, SALERECORDID  VARCHAR(255), NAME          VARCHAR(255), TAXVALUE      NUMERIC(18,6), AMOUNT        NUMERIC(18,6) )");
                    to217.AddQuery("ALTER TABLE SALERECORDTAXITEM ADD PRIMARY KEY (ID)");
                    // Dropping and recreating TAXITEM discards any rows it held before this step.
                    to217.AddQuery("DROP TABLE TAXITEM");
                    to217.AddQuery("CREATE TABLE TAXITEM ( ID            VARCHAR(255) NOT NULL, NAME      VARCHAR(255), TAXVALUE  DECIMAL(18,6) )");
                    to217.AddQuery("ALTER TABLE TAXITEM ADD PRIMARY KEY (ID)");
                    // Per invoice line, tax is the sum of its tax-item amounts (0 with none) and
                    // subtotal is unit times quantity, with nulls taken as 0; e.g. unit 10, qty 3
                    // and tax items 1.5 and 0.5 give tax 2 and subtotal 30.
                    to217.AddQuery("CREATE OR ALTER VIEW INVOICE_LINE_SUM_VIEW( ID, INVOICEID, TAX, SUBTOTAL) AS select  il.id, il.invoiceid, coalesce(sum(iti.amount),0) as tax, COALESCE(il.unit,0) * COALESCE(il.Qty,0) as SubTotal  from invoiceline il left join invoicetaxitem iti on iti.invoicelineid = il.id  group by id, invoiceid, subtotal ");
                    // Reads the line view above, so it must come after it. It totals tax plus
                    // subtotal over an invoice's lines, so the example line alone gives 32, while
                    // an invoice with no lines gets a null total from the left join.
                    to217.AddQuery("CREATE OR ALTER VIEW INVOICE_TOTAL( ID, INVOICENO, TOTAL) AS select i.id,i.invoiceno, Sum(il.tax + il.subtotal) as Total from Invoice i left join invoice_line_sum_view il on il.invoiceid = i.id group by id, invoiceno ");
                    to217.AddQuery("ALTER TABLE CLIENT ADD REFERREDBY VARCHAR(255) CHARACTER SET UTF8 ");
                    _updates.Add(to217);

                    // version 2.1.7 to 2.1.8
                    var to218 = new DefaultDbUpdater("2.1.7", "2.1.8");
                    to218.AddQuery("ALTER TABLE MYSERVICE ADD CODE VARCHAR(255) ");
                    to218.AddQuery("ALTER TABLE MYSERVICE ADD BARCODE VARCHAR(255) ");
                    to218.AddQuery("CREATE TABLE MYPRODUCT ( ID                  VARCHAR(255) NOT NULL, NAME                VARCHAR(255) NOT NULL, CODE                VARCHAR(255), BARCODE             VARCHAR(255), MEASUREQUANTITY     INTEGER, MEASURETYPE         VARCHAR(255), MEASURETYPEDISPLAY  VARCHAR(255), PRICE               DECIMAL(18,6), COST                DECIMAL(18,6), ISACTIVE            SMALLINT, INFO                VARCHAR(2000), TAXS                VARCHAR(255)) ");
                    to218.AddQuery("ALTER TABLE MYPRODUCT ADD PRIMARY KEY (ID)");
                    to218.AddQuery("CREATE TABLE CATITEM ( ID        VARCHAR(255) NOT NULL, NAME      VARCHAR(255) NOT NULL, CODE      VARCHAR(255), PARENTID  VARCHAR(255), ISLOCKED  SMALLINT DEFAULT 0 NOT NULL) ");
                    to218.AddQuery("ALTER TABLE CATITEM ADD PRIMARY KEY (ID)");
                    to218.AddQuery("CREATE TABLE CATPRODITEM ( ID      VARCHAR(255) NOT NULL, CATID   VARCHAR(255) NOT NULL, PRODID  VARCHAR(255) NOT NULL) ");
                    to218.AddQuery("ALTER TABLE CATPRODITEM ADD PRIMARY KEY (ID) ");
                    to218.AddQuery("CREATE OR ALTER VIEW PRODUCT_CAT_VIEW( ID, NAME, ISACTIVE, CATID) AS select p.Id, p.name, p.isactive, cpi.catid from myproduct p left join catproditem cpi on cpi.prodid = p.id ");
                    // Services join the same CATPRODITEM table as products through its PRODID
                    // column, so one table links categories to both products and services.
                    to218.AddQuery("CREATE OR ALTER VIEW SERVICE_CAT_VIEW( ID, NAME, ISACTIVE, CATID) AS select s.Id, s.name, s.isactive, cpi.catid from myservice s left join catproditem cpi on cpi.prodid = s.id ");
                    to218.AddQuery("CREATE TABLE PREPURCHASEDITEM ( ID               VARCHAR(255) NOT NULL, CREATEDBY        VARCHAR(255), CREATEDAT        TIMESTAMP, UPDATEDBY        VARCHAR(255), UPDATEDAT        TIMESTAMP, CLIENTID         VARCHAR(255), NAME             VARCHAR(255), CONVERTEDPOINTS  INTEGER, ITEMVALUE        NUMERIC(18,6), REFID            VARCHAR(255), SOURCEINVOICEID  VARCHAR(255)) ");
                    to218.AddQuery("ALTER TABLE PREPURCHASEDITEM ADD PRIMARY KEY (ID) ");
                    to218.AddQuery("CREATE TABLE DYFIELD ( ID         VARCHAR(255) NOT NULL, MODELNAME  VARCHAR(255), LABEL      VARCHAR(255), NAME       VARCHAR(255)) ");
                    to218.AddQuery("ALTER TABLE DYFIELD ADD PRIMARY KEY (ID) ");
                    to218.AddQuery("CREATE TABLE DYENTRY ( ID          VARCHAR(255) NOT NULL, FIELDID     VARCHAR(255), INSTANCEID  VARCHAR(255), FIELDVALUE  VARCHAR(1000)) ");
                    to218.AddQuery("ALTER TABLE DYENTRY ADD PRIMARY KEY (ID) ");
                    to218.AddQuery("ALTER TABLE CLIENT ADD FILENO VARCHAR(255) ");
                    to218.AddQuery("ALTER TABLE CLIENT ADD LABEL VARCHAR(255) ");
                    to218.AddQuery("CREATE TABLE PAYMENTMETHOD ( ID         VARCHAR(255) NOT NULL, NAME       VARCHAR(255), LABEL      VARCHAR(255), BKCOLOR    VARCHAR(255), ISENABLED  SMALLINT, DORECEIVE  SMALLINT)");
                    to218.AddQuery("ALTER TABLE PAYMENTMETHOD ADD PRIMARY KEY (ID) ");
                    // Each payment method id is a fresh ShortGuid made when Updates is first read,
                    // not when the query runs; NAME holds a fixed code while LABEL holds the
                    // localized text.
                    to218.AddQuery("INSERT INTO PAYMENTMETHOD (ID, NAME, LABEL, BKCOLOR, ISENABLED, DORECEIVE) VALUES ('" + ShortGuid.NewGuid() + "', 'CASH', '" 
                        + Sql(AppResource.SchedulerResource.PayType_Cash) + "', '#FFF7D640', 1, 1)");
                    to218.AddQuery("INSERT INTO PAYMENTMETHOD (ID, NAME, LABEL, BKCOLOR, ISENABLED, DORECEIVE) VALUES ('" + ShortGuid.NewGuid() + "', 'CHEQUE', '"
                        + Sql(AppResource.SchedulerResource.PayType_Cheque) + "', '#FF4287D8', 1, 1)");
                    to218.AddQuery("INSERT INTO PAYMENTMETHOD (ID, NAME, LABEL, BKCOLOR, ISENABLED, DORECEIVE) VALUES ('" + ShortGuid.NewGuid() + "', 'CREDIT', '"
                        + Sql(AppResource.SchedulerResource.PayType_Credit) + "', '#FF5FECD2', 1, 1)");
                    to218.AddQuery("INSERT INTO PAYMENTMETHOD (ID, NAME, LABEL, BKCOLOR, ISENABLED, DORECEIVE) VALUES ('" + ShortGuid.NewGuid() + "', 'DEBIT', '"
                        + Sql(AppResource.SchedulerResource.PayType_Debit) + "', '#FF8EF389', 1, 1)");
                    to218.AddQuery("INSERT INTO PAYMENTMETHOD (ID, NAME, LABEL, BKCOLOR, ISENABLED, DORECEIVE) VALUES ('" + ShortGuid.NewGuid() + "', 'INSTORE', '"
                        + Sql(AppResource.SchedulerResource.PayType_Instore) + "', '#FF5FECD2', 1, 1)");
                    to218.AddQuery("INSERT INTO PAYMENTMETHOD (ID, NAME, LABEL, BKCOLOR, ISENABLED, DORECEIVE) VALUES ('" + ShortGuid.NewGuid() + "', 'DEPOT', '"
                        + Sql(AppResource.SchedulerResource.PayType_Depot) + "', '#FF14C90B', 1, 1)");
                    to218.AddQuery("INSERT INTO PAYMENTMETHOD (ID, NAME, LABEL, BKCOLOR, ISENABLED, DORECEIVE) VALUES ('" + ShortGuid.NewGuid() +"', 'BADDEBT', '"
                        + Sql(AppResource.SchedulerResource.PayType_BadDebit) + "', '#FFF18940', 1, 1)");
                    to218.AddQuery("ALTER TABLE APPT ADD SECRESOURCEID VARCHAR(255) ");
                    to218.AddQuery("ALTER TABLE SALERECORD ADD CLIENTID VARCHAR(255) ");
                    _updates.Add(to218);

                    // version 2.1.8 to 2.2.0
                    var to220 = new DefaultDbUpdater("2.1.8", "2.2.0");
                    to220.AddQuery("CREATE INDEX APPT_IDX1 ON APPT (STARTTIME, ID)");
                    // A client's last visit is the latest start time among that client's
                    // appointments whose status is neither NEW nor CANCELLED; rows with a null
                    // status also drop out, since the != comparisons are not true for null.
                    to220.AddQuery("CREATE OR ALTER VIEW CLIENT_LASTVISIT(CLIENTID,LASTVISIT) AS Select a.ClientId, Max(a.StartTime) as LastVisit from Appt a where a.Status != 'NEW' and a.Status != 'CANCELLED' group by a.ClientId ");
                    _updates.Add(to220);

                    // version 2.2.0 to 2.2.2
                    var to222 = new DbUpdater220To222();
                    _updates.Add(to222);
                }
                return _updates;
            }
        }

        /// <summary>
        /// Compares each updater's from-version with the given version; a null version matches
        /// nothing, so updateAll stops.
        /// </summary>
        public bool hasUpdate(string dbVersion)
        {
            foreach (IDbUpdater updater in Updates)
            {
                if (updater.getFromVersion().Equals(dbVersion)) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first updater whose from-version equals the given version, or null when none
        /// does.
        /// </summary>
        private IDbUpdater getUpdater(string dbVersion)
        {
            foreach (IDbUpdater updater in Updates)
            {
                if (updater.getFromVersion().Equals(dbVersion)) return updater;
            }
            return null;
        }

        /// <summary>
        /// Runs one step and returns the version it reaches. With no matching updater it returns
        /// the input unchanged and runs nothing. Each query goes to RunQueryWithTrans in a separate
        /// call, and this method does not undo earlier queries of a step when a later one throws.
        /// </summary>
        public string runUpdate(string fromVersion)
        {
            IDbUpdater updater = getUpdater(fromVersion);

            if (updater == null) return fromVersion;

            foreach (string query in updater.getQueries())
            {
                settingDao.RunQueryWithTrans(query);
            }

            // The script updater is created in Updates without its DAOs, so they are injected here
            // just before RunScript, after its plain queries.
            if(updater is DbUpdater220To222) {
                DbUpdater220To222 scriptUpdater = (DbUpdater220To222)updater;
                scriptUpdater.settingDao = this.settingDao;
                scriptUpdater.venderCfgDao = this.venderCfgDao;
                scriptUpdater.myFileService = this.myFileService;
                scriptUpdater.RunScript();
            }
            return updater.getToVersion();
        }

        /// <summary>
        /// Re-reads the stored version on each pass, so each step starts from the value the
        /// previous pass saved; e.g. a stored 2.1.5 runs 2.1.5 to 2.1.6, then 2.1.6 to 2.1.7, and
        /// so on until no updater starts at the stored version. An exception from a step propagates
        /// out before the version is saved.
        /// </summary>
        public void updateAll()
        {
            while (true)
            {
                string currVersion = settingDao.GetValue(SettingKey.Database_Version.ToString());
                if (hasUpdate(currVersion))
                {
                    settingDao.UpdateValue(SettingKey.Database_Version.ToString(), runUpdate(currVersion));
                } else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Used to run the update queries and to read and save the stored database version; it is
        /// also handed to the script updater.
        /// </summary>
        public IAppSettingDao settingDao { get; set; }

        /// <summary>
        /// This and myFileService are used here only to pass on to the script updater in runUpdate.
        /// </summary>
        public IVenderCfgDao venderCfgDao { get; set; }

        public IMyFileService myFileService { get; set; }
    }
}
