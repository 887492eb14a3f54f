/*
 * Keeps per-user list filters and a startup-tips flag in an XML file, and fetches a message and an
 * ad from a remote service. LocalAppMainService wraps LocalCfgDao: each getter reads the whole
 * file through Get, and each setter reads it, changes one field and writes the whole object back
 * through Update. UtilService builds a default result from resources, then replaces it with JSON
 * downloaded from a URL ending in the language code. Any download or parse failure leaves the
 * default in place.
 */
using System;
using System.Text;
using System.IO;
using AppResource;
using Common.Util;
using System.Xml.Serialization;
using Dto;
using Newtonsoft.Json;

namespace LocalService
{
    public class LocalAppMainService
    {
        /// <summary>
        /// The DAO keeps no cached config, so every getter and setter reads the file from disk
        /// again.
        /// </summary>
        private LocalCfgDao localCfgDao = new LocalCfgDao();

        public bool getShowCancelled()
        {
            // Get returns null when no config file exists; the getters then read the defaults of an
            // empty config, and the setters skip the update.
            return (this.localCfgDao.Get() ?? new LocalCfg()).ShowCancelled;
        }

        public void setShowCancelledLocal(bool value) {
            LocalCfg cfg = this.localCfgDao.Get();
            if (cfg != null) {
                cfg.ShowCancelled = value;
                this.localCfgDao.Update(cfg);
            }
        }

        public bool getShowNew()
        {
            // The config stores Hide flags while callers ask about Show, so the value is inverted:
            // a stored HideNew of true gives false here.
            return (this.localCfgDao.Get() ?? new LocalCfg()).HideNew == false;
        }

        public void setShowNew(bool value) {
            LocalCfg cfg = this.localCfgDao.Get();
            if (cfg != null) {
                // Stores the negation, so setShowNew(false) writes HideNew = true. The other Show
                // setters below follow the same pattern.
                cfg.HideNew = !value;
                this.localCfgDao.Update(cfg);
            }
        }

        public bool getShowCheckin()
        {
            return (this.localCfgDao.Get() ?? new LocalCfg()).HideCheckedIn == false;
        }

        public void setShowCheckin(bool value) {
            LocalCfg cfg = this.localCfgDao.Get();
            if (cfg != null) {
                cfg.HideCheckedIn = !value;
                this.localCfgDao.Update(cfg);
            }
        }

        public bool getShowClosed()
        {
            return (this.localCfgDao.Get() ?? new LocalCfg()).HideClosed == false;
        }

        public void setShowClosed(bool value)
        {
            LocalCfg cfg = this.localCfgDao.Get();
            if (cfg != null)
            {
                cfg.HideClosed = !value;
                this.localCfgDao.Update(cfg);
            }
        }

        public bool getShowBilled()
        {
            return (this.localCfgDao.Get() ?? new LocalCfg()).HideBilled == false;
        }

        public void setShowBilled(bool value)
        {
            LocalCfg cfg = this.localCfgDao.Get();
            if (cfg != null)
            {
                cfg.HideBilled = !value;
                this.localCfgDao.Update(cfg);
            }
        }

        public bool getShowPaid()
        {
            return (this.localCfgDao.Get() ?? new LocalCfg()).HidePaid == false;
        }

        public void setShowPaid(bool value)
        {
            LocalCfg cfg = this.localCfgDao.Get();
            if (cfg != null)
            {
                cfg.HidePaid = !value;
                this.localCfgDao.Update(cfg);
            }
        }

        public bool getShowHasBalance()
        {
            return (this.localCfgDao.Get() ?? new LocalCfg()).HideHasBalance == false;
        }

        public void setShowHasBalance(bool value)
        {
            LocalCfg cfg = this.localCfgDao.Get();
            if (cfg != null)
            {
                cfg.HideHasBalance = !value;
                this.localCfgDao.Update(cfg);
            }
        }

        /// <summary>
        /// Unlike the Show methods, this flag is passed through as stored, with no inversion.
        /// </summary>
        public bool getHideTipsAtStartup()
        {
            return (this.localCfgDao.Get() ?? new LocalCfg()).HideTipsAtStartup;
        }

        public void setHideTipsAtStartup(bool value)
        {
            LocalCfg cfg = this.localCfgDao.Get();
            if (cfg != null)
            {
                cfg.HideTipsAtStartup = value;
                this.localCfgDao.Update(cfg);
            }
        }

        /// <summary>
        /// Returns null when no config file exists, so callers must check for it.
        /// </summary>
        public LocalCfg getLocalCfg()
        {
            return this.localCfgDao.Get();
        }

        /// <summary>
        /// Writes even when no file existed yet, which the individual setters never do because they
        /// skip a null config.
        /// </summary>
        public void updateLocalCfg(LocalCfg cfg)
        {
            this.localCfgDao.Update(cfg);
        }
    }
    public class LocalCfgDao
    {
        /// <summary>
        /// A new FileInfo on each access keeps Exists in step with the disk, not with state cached
        /// by an earlier FileInfo.
        /// </summary>
        public FileInfo File
        {
            get
            {
                return new FileInfo(AppUtil.LocalCfgPath);
            }
        }

        public LocalCfg Get()
        {
            LocalCfg cfg = null;
            if (this.File.Exists)
            {
                XmlSerializer xs = new XmlSerializer(typeof(LocalCfg));
                using (Stream inputStream = this.File.OpenRead())
                {
                    // The as cast yields null if the root is not a LocalCfg, while malformed XML
                    // throws out of this method.
                    cfg = xs.Deserialize(inputStream) as LocalCfg;
                }
            }
            return cfg;
        }

        public void Update(LocalCfg data)
        {
            XmlSerializer xs = new XmlSerializer(typeof(LocalCfg));
            if (this.File.Exists)
            {
                // OpenWrite does not truncate, so without this delete a shorter XML would leave
                // old trailing bytes and corrupt the file.
                this.File.Delete();
            }
            using (Stream outputStream = this.File.OpenWrite())
            {
                xs.Serialize(outputStream, data);
                outputStream.Close();
            }
        }
    }

    public class UtilService
    {

        public ServMsg checkServerMsg(string lang)
        {
            // The default is built first so that it is what gets returned when the request or
            // parsing fails.
            ServMsg msg = new ServMsg();
            msg.Msg = SchedulerResource.Msg_PoweredBy;
            string url = "http://www.scheduler-vendor.example/app/servcheck?lang=";
            // A null or empty language leaves the query value empty.
            if (!string.IsNullOrEmpty(lang))
            {
                url += lang;
            }
            try
            {
                MyWebClient wc = new MyWebClient();
                wc.Headers.Add("user-agent", "Query data");
                wc.Encoding = Encoding.UTF8;
                String json = wc.DownloadString(url);
                // Replaces the whole default object, so any field missing from the JSON takes
                // ServMsg's own default rather than the resource message.
                msg = JsonConvert.DeserializeObject<ServMsg>(json);
            }
            catch (Exception) {
            }
            return msg;
        }


        public ServAd checkServerAd(string lang)
        {
            ServAd msg = new ServAd();
            msg.Msg = SchedulerResource.Msg_PoweredBy;
            // Only an exact, case-sensitive "cn" picks the first link; null or any other value
            // goes to the else branch.
            if ("cn".Equals(lang))
            {
                msg.LinkTo = "http://www.scheduler-vendor-cn.example";
            }
            else
            {
                msg.LinkTo = "http://www.scheduler-vendor.example";
            }
            msg.ToolTip = SchedulerResource.Msg_OpenWebTooltip;
            string url = "http://www.scheduler-vendor.example/ad/channel?lang=";
            if (!string.IsNullOrEmpty(lang))
            {
                url += lang;
            }
            try
            {
                MyWebClient wc = new MyWebClient();
                wc.Headers.Add("user-agent", "Query data");
                wc.Encoding = Encoding.UTF8;
                String json = wc.DownloadString(url);
                // On success the LinkTo and ToolTip set above are discarded along with the rest of
                // the default object.
                msg = JsonConvert.DeserializeObject<ServAd>(json);
            }
            catch (Exception)
            {
            }
            return msg;
        }


    }
}
