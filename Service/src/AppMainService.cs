/*
 * Seeds first-run data, manages vendor configuration records and maps stored application settings
 * to and from DTOs. Collaborating DAOs and services arrive through the public property setters and
 * are dereferenced without null checks, so each must be assigned before any method that uses it
 * runs. Settings live as string key/value rows keyed by SettingKey names: numbers are written with
 * ToString and read back through AppUtil parsers, and flags are stored as the TrueFalse T or F
 * names. Vendor reads fill in default invoice sizes when blank. Notification settings are kept
 * apart, in a LiteDB file at AppUtil.DBOtherFilePath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dao.Generic;
using Dao;

using Common;
using Dto;
using Microsoft.Win32;
using Common.Util;
using AppResource;
using NHibernate;
using System.Linq.Expressions;
using LiteDBv3;

namespace Service
{
    public class AppMainService:IAppMainService
    {
       
        /// <summary>
        /// Backing fields for the injected collaborators; nothing in this class assigns them except
        /// the matching property setters.
        /// </summary>
        IAppSettingDao _settingDao;
        IRoleService _roleService;
        IAccountService _accountService;
        IClientService _clientService;
        IResourceService _resourceService;
        IMyServService _myServService;
        IVenderCfgDao _venderCfgDao;

        public IAppSettingDao settingDao
        {
            get { return _settingDao; }
            set { _settingDao = value; }
        }
        public IRoleService roleService
        {
            get { return _roleService; }
            set { _roleService = value; }
        }
        public IAccountService accountService
        {
            get { return _accountService; }
            set { _accountService = value; }
        }
        public IClientService clientService
        {
            get { return _clientService; }
            set { _clientService = value; }
        }
        public IResourceService resourceService
        {
            get { return _resourceService; }
            set { _resourceService = value; }
        }
        public IMyServService myServService
        {
            get { return _myServService; }
            set { _myServService = value; }
        }
        public IVenderCfgDao venderCfgDao
        {
            get { return _venderCfgDao; }
            set { _venderCfgDao = value; }
        }

        /// <summary>
        /// Reads SessionProvider.SessionFactory and discards the local, so any work done by that
        /// getter or by SessionProvider's static initialization happens at this call.
        /// </summary>
        public void InitDbFactory()
        {
            var sessionFactory = SessionProvider.SessionFactory;
        }


        /// <summary>
        /// The vendor row is saved first because its generated ID is passed to the sample client,
        /// the sample resource and the initial account. The admin role must be created before the
        /// account, since the account uses the ID returned for that role. Reception and manager
        /// roles get the same permission list.
        /// </summary>
        public void PrepareData()
        {
            string DEF_VENDER_ID = ShortGuid.NewGuid().ToString();
            venderCfgDao.Save(new VenderCfg
            {
                Id = DEF_VENDER_ID,
                IsMaster = true,
                Adr1 = SchedulerResource.Msg_Sample_Adr1,
                Adr2 = SchedulerResource.Msg_Sample_Adr2,
                Contact = SchedulerResource.Msg_Sample_Contact,
                Name = SchedulerResource.Msg_Sample_CompanyName,
                Other = SchedulerResource.Msg_Sample_CompanyOther,
                CreatedAt = System.DateTime.Now,
                CreatedBy = "System"
            });

            clientService.CreateSampleClient(DEF_VENDER_ID);
            resourceService.CreateSampleResource(DEF_VENDER_ID);
            myServService.createSampleService();

            AppRoleDto adminRole = new AppRoleDto();
            adminRole.Name = SchedulerResource.C_Role_Admin;
            adminRole.Description = SchedulerResource.C_Role_Admin_Desc;
            adminRole.IsActive = true;
            // Permissions are stored as one comma-separated string of permission names.
            adminRole.Permissions = "ViewCalendar,CreateAppt,ModifyAppt,ViewInvoice,CreateInvoice,DoPayment,ModifyPayment,BillingAndInvoice,ManageBilling,ManageInvoice,ManagePayment,ManageSaleRecord,ManageCustomers,QuickReport,Setting,ManageData,MultipleBranch";

            string roleId = roleService.CreateOrUpdateRole(adminRole, "System");

            AppRoleDto receptionRole = new AppRoleDto();
            receptionRole.Name = SchedulerResource.C_Role_Reception;
            receptionRole.Description = SchedulerResource.C_Role_Reception_Desc;
            receptionRole.IsActive = true;
            receptionRole.Permissions = "ViewCalendar,CreateAppt,ModifyAppt,ViewInvoice,CreateInvoice,DoPayment,ManageCustomers";

            roleService.CreateOrUpdateRole(receptionRole, "System");

            AppRoleDto managerRole = new AppRoleDto();
            managerRole.Name = SchedulerResource.C_Role_Manager;
            managerRole.Description = SchedulerResource.C_Role_Manager_Desc;
            managerRole.IsActive = true;
            managerRole.Permissions = "ViewCalendar,CreateAppt,ModifyAppt,ViewInvoice,CreateInvoice,DoPayment,ManageCustomers";
            roleService.CreateOrUpdateRole(managerRole, "System");

            accountService.createAccount("admin", "admin",
                roleId, DEF_VENDER_ID, true, "System");
        }

        /// <summary>
        /// Same loading and defaulting as getVenderCfg, keyed by vendor Id; Dictionary.Add throws
        /// ArgumentException if two rows share an Id.
        /// </summary>
        public Dictionary<string, VenderCfgDto> getVenderCfgAsDic()
        {
            Dictionary<string, VenderCfgDto> dic = new Dictionary<string, VenderCfgDto>();
            IList<VenderCfg> cfgs = venderCfgDao.List();
            VenderCfgDto cfg;
            foreach (VenderCfg obj in cfgs)
            {
                cfg = obj.TranslateTo<VenderCfgDto>();
                // Blank or null sizes get defaults: header, content and border become "12",
                // watermark "140". The same defaults are repeated in getVenderCfg and
                // getVenderCfgById and should stay in step.
                if (String.IsNullOrEmpty(cfg.InvoiceHeaderFontSize)) cfg.InvoiceHeaderFontSize = "12";
                if (String.IsNullOrEmpty(cfg.InvoiceContentFontSize)) cfg.InvoiceContentFontSize = "12";
                if (String.IsNullOrEmpty(cfg.InvoiceBorderSize)) cfg.InvoiceBorderSize = "12";
                if (String.IsNullOrEmpty(cfg.InvoiceWaterMarkFontSize)) cfg.InvoiceWaterMarkFontSize = "140";
                dic.Add(cfg.Id, cfg);
            }
            return dic;
        }

        /// <summary>
        /// Returns every vendor row as a DTO, in the order venderCfgDao.List yields them, with the
        /// invoice size defaults applied.
        /// </summary>
        public IList<VenderCfgDto> getVenderCfg()
        {
            List<VenderCfgDto> cfgResult = new List<VenderCfgDto>();
            IList<VenderCfg> cfgs = venderCfgDao.List();
            VenderCfgDto cfg;
            foreach (VenderCfg obj in cfgs)
            {
                cfg = obj.TranslateTo<VenderCfgDto>();
                if (String.IsNullOrEmpty(cfg.InvoiceHeaderFontSize)) cfg.InvoiceHeaderFontSize = "12";
                if (String.IsNullOrEmpty(cfg.InvoiceContentFontSize)) cfg.InvoiceContentFontSize = "12";
                if (String.IsNullOrEmpty(cfg.InvoiceBorderSize)) cfg.InvoiceBorderSize = "12";
                if (String.IsNullOrEmpty(cfg.InvoiceWaterMarkFontSize)) cfg.InvoiceWaterMarkFontSize = "140";
                cfgResult.Add(cfg);
            }
            return cfgResult;
        }

        public VenderCfgDto getVenderCfgById(string id)
        {
            VenderCfg cfg = venderCfgDao.Get(id);
            VenderCfgDto cfgdto = cfg.TranslateTo<VenderCfgDto>();

            if (String.IsNullOrEmpty(cfgdto.InvoiceHeaderFontSize)) cfgdto.InvoiceHeaderFontSize = "12";
            if (String.IsNullOrEmpty(cfgdto.InvoiceContentFontSize)) cfgdto.InvoiceContentFontSize = "12";
            if (String.IsNullOrEmpty(cfgdto.InvoiceBorderSize)) cfgdto.InvoiceBorderSize = "12";
            if (String.IsNullOrEmpty(cfgdto.InvoiceWaterMarkFontSize)) cfgdto.InvoiceWaterMarkFontSize = "140";
            return cfgdto;
        }

        /// <summary>
        /// Returns the first vendor in list order whose IsMaster is set, or null when none is
        /// marked. Loads and converts every vendor to find it.
        /// </summary>
        public VenderCfgDto getMasterVenderCfg()
        {
            IList<VenderCfgDto> cfgs = getVenderCfg();
            foreach (VenderCfgDto dto in cfgs)
            {
                if (dto.IsMaster) return dto;
            }
            return null;
        }

        /// <summary>
        /// Does nothing when no vendor has this id. The op argument is not read here.
        /// </summary>
        public void deleteVenderCfgById(string id, string op)
        {
            VenderCfg venderCfg = venderCfgDao.Get(id);
            if (venderCfg!=null)
            {
                // The master vendor can never be deleted through this method.
                if (venderCfg.IsMaster) throw new Exception("不能删除主店");

                // One parameter map is reused for all seven count queries, each binding :id by
                // name; every count runs before any of the checks below.
                IDictionary<string, object> param = new Dictionary<string, object>();
                param.Add("id", id);
                // QuerySingleColumn's first element holds the count, converted with
                // Convert.ToInt32.
                int accountCount = Convert.ToInt32(venderCfgDao.QuerySingleColumn("select count(*) from account where venderid = :id", param)[0]);
                int apptCount = Convert.ToInt32(venderCfgDao.QuerySingleColumn("select count(*) from appt where venderid = :id", param)[0]);
                // Working hours link to the vendor through locationid, not venderid.
                int workingHourCount = Convert.ToInt32(venderCfgDao.QuerySingleColumn("select count(*) from timespaninfo where locationid = :id", param)[0]);
                int resourceCount = Convert.ToInt32(venderCfgDao.QuerySingleColumn("select count(*) from resourceinfo where venderid = :id", param)[0]);
                int paymentCount = Convert.ToInt32(venderCfgDao.QuerySingleColumn("select count(*) from payment where venderid = :id", param)[0]);
                int invoiceCount = Convert.ToInt32(venderCfgDao.QuerySingleColumn("select count(*) from invoice where venderid = :id", param)[0]);
                int saleRecordCount = Convert.ToInt32(venderCfgDao.QuerySingleColumn("select count(*) from salerecord where venderid = :id", param)[0]);

                // The checks run in a fixed order, so the caller sees only the first reason that
                // applies. Employee/resource links and working hours share one message, which is
                // why workingHourCount and resourceCount are summed.
                if (accountCount > 0) throw new Exception("此分店有关联账户存在，不可删除");
                if (apptCount > 0) throw new Exception("此分店有预约记录存在，不可删除");
                if (workingHourCount + resourceCount > 0) throw new Exception("此分店有关联雇员/资源或者工时存在，不可删除");
                if (paymentCount > 0) throw new Exception("此分店有支付记录存在，不可删除");
                if (invoiceCount > 0) throw new Exception("此分店有关联发票存在，不可删除");
                if (saleRecordCount > 0) throw new Exception("此分店有销售记录存在，不可删除");

                venderCfgDao.Delete(venderCfg);
            }
        }

        /// <summary>
        /// Creates or updates by Id: when no row exists, the DTO is converted to a new entity
        /// stamped with Created fields. Otherwise the DTO's values are copied onto the loaded
        /// entity and the Updated fields are stamped.
        /// </summary>
        public void mergeVenderCfg(VenderCfgDto cfg, string op)
        {
            VenderCfg venderCfg = venderCfgDao.Get(cfg.Id);
            if (venderCfg == null)
            {
                venderCfg = cfg.TranslateTo<VenderCfg>();
                venderCfg.CreatedAt = System.DateTime.Now;
                venderCfg.CreatedBy = op;
                // New vendors saved here are always non-master, whatever the DTO says.
                venderCfg.IsMaster = false;
                venderCfgDao.Save(venderCfg);
            }
            else
            {
                venderCfg.PopulateWith<VenderCfg, VenderCfgDto>(cfg);
                venderCfg.UpdatedAt = System.DateTime.Now;
                venderCfg.UpdatedBy = op;
                venderCfgDao.Update(venderCfg);
            }
        }

        /// <summary>
        /// Lists every setting once and resolves each field from that in-memory list. Missing keys
        /// yield "" from getValebyKey, which for numeric fields is passed to AppUtil.StrToInt or
        /// StrToFloat as is.
        /// </summary>
        public AppCfgDto getCfg()
        {
            AppCfgDto result = new AppCfgDto();
            IList<AppSetting> settings = settingDao.List();

            result.ApptBilledColor = getValebyKey(SettingKey.ApptBilledColor, settings);
            result.ApptCanceledColor = getValebyKey(SettingKey.ApptCanceledColor, settings); 
            result.ApptCheckedInColor = getValebyKey(SettingKey.ApptCheckedInColor, settings);
            result.ApptClosedColor = getValebyKey(SettingKey.ApptClosedColor, settings);
            result.ApptNewColor = getValebyKey(SettingKey.ApptNewColor, settings);
            result.ApptPaidColor = getValebyKey(SettingKey.ApptPaidColor, settings);
            result.ApptHasBalanceColor = getValebyKey(SettingKey.ApptHasBalanceColor, settings);
            result.BkPath = getValebyKey(SettingKey.BkPath, settings);
            result.CalenderEnd = AppUtil.StrToInt(getValebyKey(SettingKey.CalenderEnd, settings));
            result.CalenderStart = AppUtil.StrToInt(getValebyKey(SettingKey.CalenderStart, settings));
            result.ColumnWidth = AppUtil.StrToInt(getValebyKey(SettingKey.ColumnWidth, settings)); 
            result.HeaderBkColor = getValebyKey(SettingKey.HeaderBkColor, settings);
            result.HeaderHeight = AppUtil.StrToInt(getValebyKey(SettingKey.HeaderHeight, settings));
            result.OffPeakTimeColor = getValebyKey(SettingKey.OffPeakTimeColor, settings);
            result.PeakTimeColor = getValebyKey(SettingKey.PeakTimeColor, settings);
            result.RowHeight = AppUtil.StrToInt(getValebyKey(SettingKey.RowHeight, settings));
            #region scanner related
            result.ScannerDpi = AppUtil.StrToFloat(getValebyKey(SettingKey.ScannerDpi, settings));
            result.ScannerId = getValebyKey(SettingKey.ScannerId, settings);
            result.ScannerName = getValebyKey(SettingKey.ScannerName, settings);
            #endregion
            #region camera related
            result.ServerIp = getValebyKey(SettingKey.ServerIp, settings);
            result.ServerPort = getValebyKey(SettingKey.ServerPort, settings);
            #endregion
            result.TimeScale = AppUtil.StrToInt(getValebyKey(SettingKey.TimeScale, settings)); 
            result.ApptToolTip = getValebyKey(SettingKey.ApptToolTip, settings);
            return result;
        }

        public AdvCfg getAdvCfg()
        {
            AdvCfg cfg = new AdvCfg();
            IList<AppSetting> settings = settingDao.List();
            return cfg;
        }
        public void updateAdvCfg(AdvCfg cfg)
        {
        }

        /// <summary>
        /// Each flag is true only when its stored value equals the TrueFalse.T name exactly. A
        /// missing, empty or other value yields false.
        /// </summary>
        public OtherCfg getOtherCfg()
        {
            OtherCfg cfg = new OtherCfg();
            string simpleAuthValue = settingDao.GetValue(SettingKey.EnableSimpleAuth.ToString());
            if (String.IsNullOrEmpty(simpleAuthValue)) cfg.EnableSimpleAuth = false; else cfg.EnableSimpleAuth = (TrueFalse.T.ToString().Equals(simpleAuthValue));
            string billingValue = settingDao.GetValue(SettingKey.EnableBilling.ToString());
            if (String.IsNullOrEmpty(billingValue)) cfg.EnableBilling = false; else cfg.EnableBilling = (TrueFalse.T.ToString().Equals(billingValue));
            string waitingListValue = settingDao.GetValue(SettingKey.DisableWaitingList.ToString());
            if (String.IsNullOrEmpty(waitingListValue)) cfg.DisableWaitingList = false; else cfg.DisableWaitingList = (TrueFalse.T.ToString().Equals(waitingListValue));
            return cfg;
        }

        /// <summary>
        /// Writes each flag as the TrueFalse T or F name, the form getOtherCfg expects when it
        /// reads them back.
        /// </summary>
        public void updateOtherCfg(OtherCfg cfg)
        {
            string simpleAuthValue = cfg.EnableSimpleAuth ? TrueFalse.T.ToString() : TrueFalse.F.ToString();
            settingDao.UpdateValue(SettingKey.EnableSimpleAuth.ToString(), simpleAuthValue);
            string billingValue = cfg.EnableBilling ? TrueFalse.T.ToString() : TrueFalse.F.ToString();
            settingDao.UpdateValue(SettingKey.EnableBilling.ToString(), billingValue);
            string waitingListValue = cfg.DisableWaitingList ? TrueFalse.T.ToString() : TrueFalse.F.ToString();
            settingDao.UpdateValue(SettingKey.DisableWaitingList.ToString(), waitingListValue);
        }

        /// <summary>
        /// Linear scan with case-sensitive string Equals. Returns the first matching setting's
        /// value, or "" if no key matches.
        /// </summary>
        private string getValebyKey(SettingKey key, IList<AppSetting> settings)
        {
            foreach (AppSetting setting in settings)
            {
                if (setting.Key.Equals(key.ToString()))
                    return setting.Value;
            }
            return "";
        }

        /// <summary>
        /// Same scan as getValebyKey but defaults to SupportedCulture.EnglishUS instead of "" when
        /// the culture key is absent.
        /// </summary>
        public string getCurrentCulture()
        {
            IList<AppSetting> settings = settingDao.List();
            foreach (AppSetting setting in settings)
            {
                if (setting.Key.Equals(SettingKey.CurrentCulture.ToString()))
                    return setting.Value;
            }
            return SupportedCulture.EnglishUS;
        }

        /// <summary>
        /// Mirror of getCfg: every field is written back under its SettingKey name, with numeric
        /// fields converted via ToString so getCfg can parse them again.
        /// </summary>
        public void updateAppCfg(AppCfgDto cfg)
        {
            settingDao.UpdateValue(SettingKey.ApptBilledColor.ToString(), cfg.ApptBilledColor);
            settingDao.UpdateValue(SettingKey.ApptCanceledColor.ToString(), cfg.ApptCanceledColor);
            settingDao.UpdateValue(SettingKey.ApptCheckedInColor.ToString(), cfg.ApptCheckedInColor);
            settingDao.UpdateValue(SettingKey.ApptClosedColor.ToString(), cfg.ApptClosedColor);
            settingDao.UpdateValue(SettingKey.ApptNewColor.ToString(), cfg.ApptNewColor);
            settingDao.UpdateValue(SettingKey.ApptPaidColor.ToString(), cfg.ApptPaidColor);
            settingDao.UpdateValue(SettingKey.ApptHasBalanceColor.ToString(), cfg.ApptHasBalanceColor);
            settingDao.UpdateValue(SettingKey.BkPath.ToString(), cfg.BkPath);
            settingDao.UpdateValue(SettingKey.CalenderEnd.ToString(), cfg.CalenderEnd.ToString());
            settingDao.UpdateValue(SettingKey.CalenderStart.ToString(), cfg.CalenderStart.ToString());
            settingDao.UpdateValue(SettingKey.ColumnWidth.ToString(), cfg.ColumnWidth.ToString());
            settingDao.UpdateValue(SettingKey.HeaderBkColor.ToString(), cfg.HeaderBkColor);
            settingDao.UpdateValue(SettingKey.HeaderHeight.ToString(), cfg.HeaderHeight.ToString());
            settingDao.UpdateValue(SettingKey.OffPeakTimeColor.ToString(), cfg.OffPeakTimeColor);
            settingDao.UpdateValue(SettingKey.PeakTimeColor.ToString(), cfg.PeakTimeColor);
            settingDao.UpdateValue(SettingKey.RowHeight.ToString(), cfg.RowHeight.ToString());
            #region scanner details
            settingDao.UpdateValue(SettingKey.ScannerDpi.ToString(), cfg.ScannerDpi.ToString());
            settingDao.UpdateValue(SettingKey.ScannerId.ToString(), cfg.ScannerId);
            settingDao.UpdateValue(SettingKey.ScannerName.ToString(), cfg.ScannerName);
            #endregion
            #region camera details
            settingDao.UpdateValue(SettingKey.ServerIp.ToString(), cfg.ServerIp);
            settingDao.UpdateValue(SettingKey.ServerPort.ToString(), cfg.ServerPort);
            #endregion
            settingDao.UpdateValue(SettingKey.TimeScale.ToString(), cfg.TimeScale.ToString());
            settingDao.UpdateValue(SettingKey.ApptToolTip.ToString(), cfg.ApptToolTip);
        }

        /// <summary>
        /// Uses Find rather than GetValue so that a missing License row is mapped to "" here.
        /// </summary>
        public string getLicense()
        {
            AppSetting setting = settingDao.Find(SettingKey.License.ToString());
            return (setting==null)?"": setting.Value;
        }

        public void updateLicense(string key)
        {
            settingDao.UpdateValue(SettingKey.License.ToString(), key);
        }

        public void updateTFlag(string value)
        {
            settingDao.UpdateValue(SettingKey.TrialFlag.ToString(), value);
        }

        public string getTFlag()
        {
            return settingDao.GetValue(SettingKey.TrialFlag.ToString());
        }

        public string getDbVersion()
        {
            return settingDao.GetValue(SettingKey.Database_Version.ToString());
        }

        /// <summary>
        /// Generic accessors for any SettingKey, using the enum's name as the stored key, as the
        /// specific getters and setters above do.
        /// </summary>
        public string getSettingValue(SettingKey key)
        {
            return settingDao.GetValue(key.ToString());
        }

        public void setSettingValue(SettingKey key, string value)
        {
            settingDao.UpdateValue(key.ToString(), value);
        }

        /// <summary>
        /// Opens and disposes the LiteDB file on each call and returns the first NotifyCfg
        /// document, or null when the collection is empty.
        /// </summary>
        public NotifyCfg getNotifyCfg() {
            using (LiteDBv3.LiteDatabase db = new LiteDatabase(AppUtil.DBOtherFilePath)) {
                LiteCollection<NotifyCfg> cfgs = db.GetCollection<NotifyCfg>("NotifyCfg");
                IEnumerable<NotifyCfg> all = cfgs.FindAll();
                return (all.Count() > 0) ? all.First() : null;
            }
        }

        /// <summary>
        /// Deletes every stored NotifyCfg before inserting the new one. This keeps at most one
        /// document, which getNotifyCfg then returns as the first.
        /// </summary>
        public void updateNotifyCfg(NotifyCfg notifyCfg) {
            using (LiteDBv3.LiteDatabase db = new LiteDatabase(AppUtil.DBOtherFilePath)) {
                LiteCollection<NotifyCfg> cfgs = db.GetCollection<NotifyCfg>("NotifyCfg");
                IEnumerable<NotifyCfg> allCfgs = cfgs.FindAll();
                foreach (NotifyCfg cfg in allCfgs) cfgs.Delete(cfg.Id);
                cfgs.Insert(notifyCfg);
            }
        }

    }
}
