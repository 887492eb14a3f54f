/*
 * Upgrades the application database and its side files from version 2.2.0 to 2.2.2. The
 * constructor queues schema SQL through AddQuery: a new role, inventory, conversion, in-store,
 * client, lock, vender-config and medical-record tables, vender and location columns on existing
 * tables, and generators with before-insert triggers that hand out running numbers. RunScript then
 * moves data. It builds a master VenderCfg from the vender app settings and stamps its id on
 * existing rows. It resets each generator from its table's current maximum and re-saves the logo
 * body. It copies events, event definitions and the system log from the old LiteDB store into
 * files opened with LiteDBv3.
 */
using Common;
using Common.Util;
using Dao;
using Dao.Generic;
using Dto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Service.DbUpdates
{
    /// <summary>
    /// The three DAO and service properties have public setters and are never assigned here, so
    /// they must be set before RunScript is called. RunScript also needs the tables, columns and
    /// generators created by the queued queries to exist.
    /// </summary>
    public class DbUpdater220To222 : DefaultDbUpdater
    {
        /// <summary>
        /// Used in RunScript to read the vender settings, run raw update, query and sequence SQL,
        /// and fetch the logo's file body.
        /// </summary>
        public IAppSettingDao settingDao { get; set; }

        /// <summary>
        /// Persists the master VenderCfg built from the settings; it is only called when a vender
        /// id setting was found.
        /// </summary>
        public IVenderCfgDao venderCfgDao { get; set; }

        /// <summary>
        /// Receives the logo bytes read from the filebody table so the file body is stored again
        /// through the file service.
        /// </summary>
        public IMyFileService myFileService { get; set; }

        /// <summary>
        /// The two strings are passed to the base class as the source and target versions of this
        /// step. Later queries alter or constrain tables created by earlier ones, so the queue
        /// order matters.
        /// </summary>
        public DbUpdater220To222() : base("2.2.0", "2.2.2")
        {
            // Adds one active role with a fresh ShortGuid id and a fixed permission list. Its name
            // and description come from resources and go through EscapeSql, so a quote inside them
            // does not end the SQL literal.
            AddQuery("INSERT INTO APPROLE (ID, CREATEDBY, CREATEDAT, UPDATEDBY, UPDATEDAT, NAME, ISACTIVE, PERMISSIONS, DESCRIPTION) VALUES ('"
                + ShortGuid.NewGuid().ToString() + "', 'admin', '3-AUG-2014 16:05:09', NULL, NULL, "
                 + " '" + EscapeSql(AppResource.SchedulerResource.C_Role_Resource) + "', 1, "
                 + "'" + "ViewCalendar,ModifyAppt,ViewOwnAppt" + "', "
                 + "'" + EscapeSql(AppResource.SchedulerResource.C_Role_Resource_Desc) + "')");

            //Create Transaction Table
            AddQuery("CREATE TABLE INVENTORYTRANSACTION ( "
                     + "ID         VARCHAR(255) NOT NULL, "
                     + "CREATEDBY  VARCHAR(255), "
                     + "CREATEDAT  TIMESTAMP, "
                     + "UPDATEDBY  VARCHAR(255), "
                     + "UPDATEDAT  TIMESTAMP, "

                     + "PROVIDER   VARCHAR(255), "
                     + "WAREHOUSE  VARCHAR(255), "
                     + "DISCOUNT   NUMERIC(18,6), "
                     + "TOTAL   NUMERIC(18,6), "
                     + "ORIBILLNO  VARCHAR(255), "
                     + "ORIDATE  TIMESTAMP, "
                     + "RECORDNO   INTEGER NOT NULL, "
                     + "ISRECEIVE  SMALLINT, "
                     + "ISMERGED   SMALLINT, "
                     + "ISVOID     SMALLINT, "
                     + "REMARK     VARCHAR(1000))");
            // RECORDNO must be unique. The INVENTORYTRANSACTION_BI0 trigger added further down
            // fills it from a generator when an insert gives null or a value of zero or less.
            AddQuery("ALTER TABLE INVENTORYTRANSACTION ADD CONSTRAINT UNQ1_INVENTORYTRANSACTION UNIQUE (RECORDNO)");
            AddQuery("ALTER TABLE INVENTORYTRANSACTION ADD CONSTRAINT PK_INVENTORYTRANSACTION PRIMARY KEY (ID)");

            // Item lines point back to their transaction through PARENTID. No key or constraint is
            // declared on this table by these queries.
            AddQuery("CREATE TABLE INVENTORYTRANSACTIONITEM ( "
                   + "ID           VARCHAR(255) NOT NULL, "
                   + "PARENTID    VARCHAR(255), "
                   + "PRODID     VARCHAR(255), "
                    + "PRODNAME     VARCHAR(255), "
                   + "PRODCODE    VARCHAR(255), "
                   + "BARCODE     VARCHAR(255), "
                   + "QUANTITY\tNUMERIC(18,6), "
                   + "UNIT    VARCHAR(255), "
                   + "UNITPRICE\tNUMERIC(18,6), "
                    + "DISCOUNT\tNUMERIC(18,6), "
                    + "TAXRATE\tNUMERIC(18,6), "
                   + "OTHERCHARGE\tNUMERIC(18,6), "
                   + "REMARK    VARCHAR(1000))");

            // MYPRODUCT gains merge-tracking columns and, in the next queries, audit and quantity
            // columns. Existing rows get NULL in all of them.
            AddQuery("ALTER TABLE MYPRODUCT ADD MERGEDINAT TIMESTAMP") ;
            AddQuery("ALTER TABLE MYPRODUCT ADD MERGEDINBY VARCHAR(255)");
            
            AddQuery("ALTER TABLE MYPRODUCT ADD CREATEDAT TIMESTAMP");
            AddQuery("ALTER TABLE MYPRODUCT ADD CREATEDBY VARCHAR(255)");
            AddQuery("ALTER TABLE MYPRODUCT ADD UPDATEDAT TIMESTAMP");
            AddQuery("ALTER TABLE MYPRODUCT ADD UPDATEDBY VARCHAR(255)");

            // NUMERIC(18,6) matches the other amount and quantity columns in this script: up to 18
            // digits, 6 of them after the decimal point.
            AddQuery("ALTER TABLE MYPRODUCT ADD QUANTITY NUMERIC(18,6)");

            // Conversion rules are keyed to a product by PRODID, which is NOT NULL. STARTDATE and
            // ENDDATE bound the period of each rule.
            AddQuery("CREATE TABLE ITEMCONVERTOR (" 
                            + " ID         VARCHAR(255) NOT NULL,"
                            + " CREATEDBY    VARCHAR(255),"
                            + " CREATEDAT    TIMESTAMP,"
                            + " UPDATEDBY    VARCHAR(255),"
                            + " UPDATEDAT    TIMESTAMP,"
                            + " PRODID       VARCHAR(255) NOT NULL,"
                            + " CONVERT      NUMERIC(18,6),"
                            + " FORMULA      VARCHAR(255),"
                            + " MSG          VARCHAR(500),"
                            + " CONVERTTYPE  VARCHAR(255),"
                            + " ACTION       VARCHAR(255),"
                            + " REF          VARCHAR(255),"
                            + " STARTDATE    TIMESTAMP,"
                            + " ENDDATE      TIMESTAMP)");

            AddQuery("ALTER TABLE ITEMCONVERTOR ADD CONSTRAINT PK_ITEMCONVERTOR PRIMARY KEY (ID)");
            // PAYMENT.VENDERID is filled for all existing rows by RunScript when a vender id
            // setting exists.
            AddQuery("ALTER TABLE PAYMENTMETHOD ADD ASSOTO VARCHAR(255)");
            AddQuery("ALTER TABLE PAYMENT ADD VENDERID VARCHAR(255)");
 
            // Log of in-store money movements. AMOUNTBEFORE and AMOUNTAFTER hold the balance
            // around each AMOUNT, and REFID, INVOICEID and PAYMENTID link to the source record.
            AddQuery("CREATE TABLE INSTORETRANSACTION ( " 
                        + "ID               VARCHAR(255) NOT NULL, " 
                        + "CUSTID           VARCHAR(255), " 
                        + "DESCRIPTION      VARCHAR(1000), " 
                        + "INVOICEID        VARCHAR(255), " 
                        + "PAYMENTID        VARCHAR(255), " 
                        + "VENDERID         VARCHAR(255), " 
                        + "TRANSACTIONTYPE  VARCHAR(255), " 
                        + "CREATEDAT        TIMESTAMP, " 
                        + "CREATEDBY        VARCHAR(255), " 
                        + "AMOUNT           NUMERIC(18,6), " 
                        + "REFID            VARCHAR(255), " 
                        + "AMOUNTBEFORE     NUMERIC(18,6), " 
                        + "AMOUNTAFTER      NUMERIC(18,6))");

            AddQuery("ALTER TABLE INSTORETRANSACTION ADD CONSTRAINT PK_INSTORETRANSACTION PRIMARY KEY (ID)"); 

            // Points and credits balance per client.
            AddQuery("CREATE TABLE CLIENTINFO ( " + 
                 "ID         VARCHAR(255) NOT NULL, " + 
                 "CLIENTID   VARCHAR(255), " + 
                 "POINTS     NUMERIC(18,6), " + 
                 "CREDITS    NUMERIC(18,6))");

            // The unique CLIENTID constraint allows at most one balance row per client.
            AddQuery("ALTER TABLE CLIENTINFO ADD CONSTRAINT UNQ1_CLIENTINFO UNIQUE (CLIENTID)");
            AddQuery("ALTER TABLE CLIENTINFO ADD CONSTRAINT PK_CLIENTINFO PRIMARY KEY (ID)"); 

            // Lock records for items, storing who locked an item and when.
            AddQuery("CREATE TABLE ITEMLOCK ( " + 
                 "ID        VARCHAR(255) NOT NULL, " + 
                 "ITEMID    VARCHAR(255), " + 
                 "LOCKEDAT  TIMESTAMP, " + 
                 "LOCKEDBY  VARCHAR(255), " + 
                 "LOCKEDBYID  VARCHAR(255))"); 

            // The unique ITEMID constraint allows at most one lock row per item, so a second lock
            // insert for the same item fails at the database.
            AddQuery("ALTER TABLE ITEMLOCK ADD CONSTRAINT UNQ1_ITEMLOCK UNIQUE (ITEMID)");
            AddQuery("ALTER TABLE ITEMLOCK ADD CONSTRAINT PK_ITEMLOCK PRIMARY KEY (ID)");

            // Each generator is paired with a before-insert trigger of the same pattern. The
            // trigger only assigns a number when the incoming value is NULL or not positive: an
            // insert with apptno 0 gets GEN_ID(GEN_APPT_NO, 1), while an insert with apptno 12
            // keeps 12. RunScript restarts every generator at the current maximum of its column so
            // new numbers continue after existing ones.
            AddQuery("CREATE GENERATOR GEN_APPT_NO");
            AddQuery("CREATE OR ALTER TRIGGER APPT_BI0 FOR APPT "
                        + "ACTIVE BEFORE INSERT POSITION 0 "
                        + "AS begin "
                        + "  if ((NEW.apptno is NULL) or (NEW.apptno <= 0) ) then "
                        + "NEW.apptno = GEN_ID(GEN_APPT_NO, 1); end"); 

            AddQuery("CREATE GENERATOR GEN_CLIENT_NO"); 
            AddQuery("CREATE OR ALTER TRIGGER CLIENT_BI0 FOR CLIENT "
                        + "ACTIVE BEFORE INSERT POSITION 0 "
                        + "AS begin "
                        + "  if ((NEW.PATIENTNO is NULL) or (NEW.PATIENTNO <= 0) ) then "
                        + "NEW.PATIENTNO = GEN_ID(GEN_CLIENT_NO, 1); end"); 

            AddQuery("CREATE GENERATOR GEN_INVOICE_NO"); 
            AddQuery("CREATE OR ALTER TRIGGER INVOICE_BI0 FOR INVOICE "
                        + "ACTIVE BEFORE INSERT POSITION 0 "
                        + "AS begin "
                        + "  if ((NEW.INVOICENO is NULL) or (NEW.INVOICENO <= 0) ) then "
                        + "NEW.INVOICENO = GEN_ID(GEN_INVOICE_NO, 1); end"); 

            AddQuery("CREATE GENERATOR GEN_SALERECORD_NO"); 
            AddQuery("CREATE OR ALTER TRIGGER SALERECORD_BI0 FOR SALERECORD "
                        + "ACTIVE BEFORE INSERT POSITION 0 "
                        + "AS begin "
                        + "  if ((NEW.RECORDNO is NULL) or (NEW.RECORDNO <= 0) ) then "
                        + "NEW.RECORDNO = GEN_ID(GEN_SALERECORD_NO, 1); end"); 

            AddQuery("CREATE GENERATOR GEN_RESOURCEINFO_NO"); 
            AddQuery("CREATE OR ALTER TRIGGER RESOURCEINFO_BI0 FOR RESOURCEINFO "
                        + "ACTIVE BEFORE INSERT POSITION 0 "
                        + "AS begin "
                        + "  if ((NEW.RESOURCENO is NULL) or (NEW.RESOURCENO <= 0) ) then "
                        + "NEW.RESOURCENO = GEN_ID(GEN_RESOURCEINFO_NO, 1); end"); 

            // The INVENTORYTRANSACTION table is new, so its generator restart in RunScript reads
            // the maximum of a table that the upgrade has only just created.
            AddQuery("CREATE GENERATOR GEN_INVENTORYTRANSACTION_NO"); 
            AddQuery("CREATE OR ALTER TRIGGER INVENTORYTRANSACTION_BI0 FOR INVENTORYTRANSACTION "
                        + "ACTIVE BEFORE INSERT POSITION 0 "
                        + "AS begin "
                        + "  if ((NEW.RECORDNO is NULL) or (NEW.RECORDNO <= 0) ) then "
                        + "NEW.RECORDNO = GEN_ID(GEN_INVENTORYTRANSACTION_NO, 1); end");  

            //Create Venderconfig Table
            AddQuery("CREATE TABLE VENDERCFG ( "
            + "ID                        VARCHAR(255) NOT NULL, "
            + "CREATEDBY                 VARCHAR(255), "
            + "CREATEDAT                 TIMESTAMP, "
            + "UPDATEDBY                 VARCHAR(255), "
            + "UPDATEDAT                 TIMESTAMP, "
            + "NAME                      VARCHAR(255), "
            + "ISMASTER                  SMALLINT, "
            + "CONTACT                   VARCHAR(255), "
            + "ADR1                      VARCHAR(255), "
            + "ADR2                      VARCHAR(200), "
            + "OTHER                     VARCHAR(255), "
            + "INVOICEFOOTER             VARCHAR(1000), "
            + "LOGOID                    VARCHAR(255), "
            + "INVOICEHEADERFONTSIZE     VARCHAR(255), "
            + "INVOICECONTENTFONTSIZE    VARCHAR(255), "
            + "INVOICEBORDERSIZE         VARCHAR(255), "
            + "INVOICEWATERMARK          VARCHAR(255), "
            + "INVOICEWATERMARKFONTSIZE  VARCHAR(255) )");

            // Adds vender columns to existing tables; TIMESPANINFO gets LOCATIONID instead.
            // RunScript fills every one of these with the master vender id when a vender id
            // setting exists.
            AddQuery("ALTER TABLE APPT ADD VENDERID VARCHAR(255) "); 
            AddQuery("ALTER TABLE ACCOUNT ADD VENDERID VARCHAR(255) ");
            AddQuery("ALTER TABLE INVOICE ADD VENDERID VARCHAR(255) ");
            AddQuery("ALTER TABLE SALERECORD ADD VENDERID VARCHAR(255) "); 
            AddQuery("ALTER TABLE RESOURCEINFO ADD VENDERID VARCHAR(255) "); 
            AddQuery("ALTER TABLE TIMESPANINFO ADD LOCATIONID VARCHAR(255) ");
            AddQuery("ALTER TABLE CLIENT ADD VENDERID VARCHAR(255) ");
            // A correlated subquery copies CLIENTID from the appointment whose ID equals the sale
            // record's ORDERID. A sale record with no matching appointment gets CLIENTID NULL,
            // overwriting any value it had.
            AddQuery("update SALERECORD set SALERECORD.CLIENTID = (select a.CLIENTID from APPT a where SALERECORD.ORDERID=a.ID) ");

            // COMMENTARY is a text blob, so it has no length cap. FILEIDS keeps file ids in a
            // single VARCHAR(1000) column.
            AddQuery("CREATE TABLE MEDICALRECORD ( " 
                     + "ID                  VARCHAR(255) NOT NULL, "
                     + "APPTID              VARCHAR(255) NOT NULL, "
                     + "CUSTID              VARCHAR(255) NOT NULL, "
                     + "PRESENTATION        VARCHAR(1000), " 
                     + "MEDICALHISTORY      VARCHAR(2000), "
                     + "CURRENTMEDICATIONS  VARCHAR(2000), " 
                     + "PHYSICALEXAM        VARCHAR(2000), " 
                     + "CONFIRMATORYTESTS   VARCHAR(2000), " 
                     + "HOSPITALCOURSE      VARCHAR(2000), " 
                     + "SUBSEQUENTCOURSE    VARCHAR(2000), " 
                     + "COMMENTARY          BLOB SUB_TYPE TEXT, "
                     + "FILEIDS             VARCHAR(1000), " 
                     + "CREATEDBY           VARCHAR(255), " 
                     + "CREATEDAT           TIMESTAMP, " 
                     + "UPDATEDBY           VARCHAR(255), "
                     + "UPDATEDAT           TIMESTAMP ) ");
            // The unique APPTID constraint allows at most one medical record per appointment.
            AddQuery("ALTER TABLE MEDICALRECORD ADD CONSTRAINT UNQ1_MEDICALRECORD UNIQUE (APPTID) ");
            AddQuery("ALTER TABLE MEDICALRECORD ADD CONSTRAINT PK_MEDICALRECORD PRIMARY KEY (ID) "); 

            // Existing MYFILE rows get FILESIZE NULL.
            AddQuery("ALTER TABLE MYFILE ADD FILESIZE INTEGER ");
			
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, and passes null
        /// through unchanged. For example, O'Brien becomes O''Brien.
        /// </summary>
        private static String EscapeSql(String value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Steps run in a fixed order. First the vender config and vender stamping, then the
        /// generator restarts, then the logo body, then event, definition and system log migration.
        /// Later steps reuse venderCfg.Id and logoId gathered in the first step.
        /// </summary>
        public override void RunScript()
        {
            // venderCfg is built from app settings, not loaded. Its Id later tags migrated events
            // and system logs even when no vender id setting exists, in which case the Id is
            // whatever a new VenderCfg holds.
            VenderCfg venderCfg = new VenderCfg();
            IList<AppSetting> settings = settingDao.List();
            String logoId = null;
            // runVersionUpdate only becomes true when a VENDOR_ID setting is present. That flag
            // gates saving the config and the vender-stamping updates.
            Boolean runVersionUpdate = false; 
            foreach (AppSetting data in settings)
            {
                // Every setting is checked against each key by enum name. If the same key appears
                // twice, the later setting's value wins because it is assigned last.
                if (SettingKey.VENDOR_ID.ToString().Equals(data.Key))
                {
                    venderCfg.Id = data.Value;
                    runVersionUpdate = true;
                } 
                if (SettingKey.VENDOR_Name.ToString().Equals(data.Key))
                {
                    venderCfg.Name = data.Value;
                } 
                if (SettingKey.VENDOR_Other.ToString().Equals(data.Key))
                {
                    venderCfg.Other = data.Value;
                } 
                if (SettingKey.VENDOR_Contact.ToString().Equals(data.Key))
                {
                    venderCfg.Contact = data.Value;
                } 
                if (SettingKey.VENDOR_Adr1.ToString().Equals(data.Key))
                {
                    venderCfg.Adr1 = data.Value;
                } 
                if (SettingKey.VENDOR_Adr2.ToString().Equals(data.Key))
                {
                    venderCfg.Adr2 = data.Value;
                } 
                // The logo id is kept apart in logoId so the file body can be copied after the
                // loop.
                if (SettingKey.VENDOR_LOGO.ToString().Equals(data.Key))
                {
                    venderCfg.LogoId = data.Value;
                    logoId = data.Value;
                } 
                if (SettingKey.VENDOR_InvBodMod.ToString().Equals(data.Key))
                {
                    venderCfg.InvoiceBorderSize = data.Value;
                } 
                if (SettingKey.VENDOR_InvBodFSiz.ToString().Equals(data.Key))
                {
                    venderCfg.InvoiceContentFontSize = data.Value;
                } 
                if (SettingKey.VENDOR_InvFoot.ToString().Equals(data.Key))
                {
                    venderCfg.InvoiceFooter = data.Value;
                } 
                if (SettingKey.VENDOR_InvWaterMark.ToString().Equals(data.Key))
                {
                    venderCfg.InvoiceWaterMark = data.Value;
                } 
                if (SettingKey.VENDOR_InvWaterMarkFSiz.ToString().Equals(data.Key))
                {
                    venderCfg.InvoiceWaterMarkFontSize = data.Value;
                } 
            }

            // The config is saved as the master vender before its id is written into the new
            // VENDERID and LOCATIONID columns.
            if (runVersionUpdate)
            {
                venderCfg.IsMaster = true;
                venderCfgDao.Save(venderCfg);

                // The id is escaped once and reused in all eight update statements.
                String venderIdSql = EscapeSql(venderCfg.Id);
                // These updates have no WHERE clause, so every existing row in each table gets the
                // master vender id. TIMESPANINFO gets it as LOCATIONID.
                settingDao.RunQueryWithTrans("Update APPT SET VENDERID = '" + venderIdSql + "'"); 
                settingDao.RunQueryWithTrans("Update CLIENT SET VENDERID = '" + venderIdSql + "'"); 
                settingDao.RunQueryWithTrans("Update ACCOUNT SET VENDERID = '" + venderIdSql + "'");
                settingDao.RunQueryWithTrans("Update INVOICE SET VENDERID = '" + venderIdSql + "'"); 
                settingDao.RunQueryWithTrans("Update SALERECORD SET VENDERID = '" + venderIdSql + "'"); 
                settingDao.RunQueryWithTrans("Update RESOURCEINFO SET VENDERID = '" + venderIdSql + "'"); 
                settingDao.RunQueryWithTrans("Update TIMESPANINFO SET LOCATIONID = '" + venderIdSql + "'"); 
                settingDao.RunQueryWithTrans("Update PAYMENT SET VENDERID = '" + venderIdSql + "'");
            }
            // Each pair reads a column's current maximum and restarts the matching generator with
            // it, converted to a 64-bit integer. For example, a largest PatientNo of 57 makes the
            // client sequence restart at 57, so trigger-assigned numbers continue above the rows
            // already present.
            IList<Object> objList = settingDao.QuerySingleColumn("select max(c.PatientNo) from Client c", null);
            settingDao.RunQueryWithTrans("ALTER SEQUENCE GEN_CLIENT_NO RESTART WITH " + Convert.ToInt64(objList[0]));
            objList = settingDao.QuerySingleColumn("select max(a.apptno) from appt a", null);
            settingDao.RunQueryWithTrans("ALTER SEQUENCE GEN_APPT_NO RESTART WITH " + Convert.ToInt64(objList[0]));
            objList = settingDao.QuerySingleColumn("select max(InvoiceNo) from Invoice", null);
            settingDao.RunQueryWithTrans("ALTER SEQUENCE GEN_INVOICE_NO RESTART WITH " + Convert.ToInt64(objList[0]));
            objList = settingDao.QuerySingleColumn("select max(RecordNo) from SaleRecord", null);
            settingDao.RunQueryWithTrans("ALTER SEQUENCE GEN_SALERECORD_NO RESTART WITH " + Convert.ToInt64(objList[0]));
            objList = settingDao.QuerySingleColumn("select max(ResourceNo) from ResourceInfo", null);
            settingDao.RunQueryWithTrans("ALTER SEQUENCE GEN_RESOURCEINFO_NO RESTART WITH " + Convert.ToInt64(objList[0]));
            objList = settingDao.QuerySingleColumn("select max(RecordNo) from InventoryTransaction", null);
            settingDao.RunQueryWithTrans("ALTER SEQUENCE GEN_INVENTORYTRANSACTION_NO RESTART WITH " + Convert.ToInt64(objList[0]));

            // Runs only when a logo setting had a non-empty value. The query binds fileid as a
            // named parameter rather than building it into the SQL string.
            if (!String.IsNullOrEmpty(logoId)) { 
                String sql = "select bodydata from filebody where fileid = :fileid";
                IDictionary<string, object> sqlParams = new Dictionary<string, object>(); 
                sqlParams.Add("fileid", logoId);
                // The body is re-saved only when exactly one row comes back. With zero or several
                // rows nothing is written.
                IList<Object> fileBodyBlob = settingDao.QuerySingleColumn(sql, sqlParams);
                if (fileBodyBlob != null && fileBodyBlob.Count == 1)
                {                    
                    // The `as` cast gives null when the column value is not a byte array, and that
                    // null is what gets passed on.
                    myFileService.saveFileBody(logoId, fileBodyBlob[0] as byte[]);
                }
            }
 
            // upgrade my event
            IEnumerable<MyEvent> myEventList = null;
            // The old database at DBSecFilePath is opened with the LiteDB library, and events are
            // written into a separate file opened through LiteDBv3. Both databases are disposed by
            // the using blocks.
            using (var db = new LiteDB.LiteDatabase(AppUtil.DBSecFilePath))
            {
                LiteDB.ILiteCollection<MyEvent> oldCol = db.GetCollection<MyEvent>("MyEvent");
                myEventList = oldCol.FindAll();
                // An empty old collection skips opening the new file at all.
                if (myEventList != null && myEventList.Count() > 0)
                {
                    using (var newDb = new LiteDBv3.LiteDatabase(AppUtil.MyEventDBFilePath, null))
                    {
                        LiteDBv3.LiteCollection<MyEvent> newCol = newDb.GetCollection<MyEvent>("MyEvent");
                        foreach (MyEvent evt in myEventList)
                        {
                            // Each copied event gets the master vender id as its location before
                            // being inserted.
                            evt.LocationId = venderCfg.Id; 
                            newCol.Insert(evt);
                        }
                    }
                }
            }
            // Event definitions are copied the same way as events, but without any change to their
            // fields.
            IEnumerable<MyEventDef> myEventDefList = null;
            using (var db = new LiteDB.LiteDatabase(AppUtil.DBSecFilePath))
            {
                LiteDB.ILiteCollection<MyEventDef> oldCol = db.GetCollection<MyEventDef>("MyEventDef");
                myEventDefList = oldCol.FindAll();
                if (myEventDefList != null && myEventDefList.Count() > 0)
                {
                    using (var newDb = new LiteDBv3.LiteDatabase(AppUtil.MyEventDBFilePath, null))
                    {
                        LiteDBv3.LiteCollection<MyEventDef> newCol = newDb.GetCollection<MyEventDef>("MyEventDef");
                        foreach (MyEventDef evtDef in myEventDefList)
                        {
                            newCol.Insert(evtDef);
                        }
                    }
                }
            }
             
            // upgrade sys log
            try
            {
                // The current system log file is first moved into the upgrade temp folder. Its
                // original path is then free for a fresh file written through LiteDBv3.
                if (!Directory.Exists(AppUtil.UpgradeTempPath))
                {
                    Directory.CreateDirectory(AppUtil.UpgradeTempPath);
                }

                if (File.Exists(AppUtil.SysLogFilePath))
                {
                    File.Move(AppUtil.SysLogFilePath, AppUtil.TempSysLogPath);
                }

                // The moved copy is opened with the old LiteDB library to read the existing logs.
                using (var db = new LiteDB.LiteDatabase(AppUtil.TempSysLogPath))
                {
                    LiteDB.ILiteCollection<SysLog> oldCol = db.GetCollection<SysLog>("SysLog");
                    // All old logs are read into an array, newest first by CreatedAt, before the
                    // new file is opened. That is also the order in which they are inserted.
                    SysLog[] oldLogs = oldCol.FindAll().OrderByDescending(x => x.CreatedAt).ToArray();
                    using (var newDb = new LiteDBv3.LiteDatabase(AppUtil.SysLogFilePath, null))
                    {
                        LiteDBv3.LiteCollection<SysLog> newCol = newDb.GetCollection<SysLog>("SysLog");
                        foreach (SysLog sysLog in oldLogs)
                        {
                            // Each log is tagged with the master vender id before insertion.
                            sysLog.VenderId = venderCfg.Id;
                            newCol.Insert(sysLog);
                        }
                    }
                }
 
                // The upgrade temp folder is deleted with its contents only after both databases
                // are disposed. If any earlier step throws, this line is not reached and the
                // folder stays.
                Directory.Delete(AppUtil.UpgradeTempPath, true);
            }
            catch (Exception exp)
            {
                // Any failure while moving or copying the system log is passed on to the caller of
                // RunScript.
                throw exp;
            }
        }
    }
}
