/*
 * Reads and writes settings by key on top of HibernateDao: Find looks one up, UpdateValue updates
 * or inserts it, and GetValue returns its value or null.
 */
using Dao.Generic;
using NHibernate;
using NHibernate.Criterion;

namespace Dao
{
    public class AppSettingDao : HibernateDao<AppSetting, string>, IAppSettingDao
    {
        public AppSetting Find(string Key)
        {
            ICriteria criteria = CurrentSession.CreateCriteria(typeof(AppSetting));
            criteria.Add(Restrictions.Eq("Key", Key));
            // UniqueResult throws if more than one row shares the key, so each key must stay
            // unique.
            return criteria.UniqueResult<AppSetting>();
        }

        public void UpdateValue(string key, string value)
        {

            var setting = Find(key);
            if (setting != null)
            {
                setting.Value = value;
                Update(setting);
            }
            else
            {
                // A missing key creates a new row, with a fresh Id from Identifiable, instead of
                // failing.
                setting = new AppSetting();
                setting.Key = key;
                setting.Value = value;
                Save(setting);
            }
        }

        public string GetValue(string key)
        {
            var setting = Find(key);

            return setting == null ? null : setting.Value;
        }
    }
}
