using Common;
using Dto;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Service
{
    /// <summary>
    /// Reads and writes venders, app configuration, the license and notification configuration.
    /// </summary>
    public interface IAppMainService
    {
        void InitDbFactory();

        void PrepareData();

        /// <summary>
        /// get vender list
        /// </summary>
        IList<VenderCfgDto> getVenderCfg();
        /// <summary>
        /// get vender dictionary with id as key
        /// </summary>
        Dictionary<String, VenderCfgDto> getVenderCfgAsDic();

        VenderCfgDto getVenderCfgById(String id);
        VenderCfgDto getMasterVenderCfg();

        void deleteVenderCfgById(String id, String op);

        void mergeVenderCfg(VenderCfgDto cfg, String op);

        AppCfgDto getCfg();
        AdvCfg getAdvCfg();
        void updateAdvCfg(AdvCfg cfg);
        OtherCfg getOtherCfg();
        void updateOtherCfg(OtherCfg cfg);
        String getCurrentCulture();
        void updateAppCfg(AppCfgDto cfg);

        String getLicense();
        void updateLicense(String key);

        void updateTFlag(String value);
        String getTFlag();

        String getDbVersion();

        /// <summary>
        /// get string value from setting by key
        /// </summary>
        string getSettingValue(SettingKey key);
        /// <summary>
        /// set string value into setting by key
        /// </summary>
        void setSettingValue(SettingKey key, string value);

        NotifyCfg getNotifyCfg();
        void updateNotifyCfg(NotifyCfg notifyCfg);
    }
}
