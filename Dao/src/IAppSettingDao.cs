/*
 * Key/value settings storage: find a setting, or read or update its value by key.
 */
using Dao.Generic;

namespace Dao
{
    public interface IAppSettingDao : IGenericDao<AppSetting, string>
    {
        AppSetting Find(string Key);
        void UpdateValue(string key, string value);
        string GetValue(string key);
    }
}
