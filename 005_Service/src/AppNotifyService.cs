using System;
using System.Linq;
using Common.Util;
using Dao;
using DDay.iCal;
using DDay.iCal.Serialization.iCalendar;
using Dto;
using LiteDBv3;

namespace Service {
    public class AppNotifyService {

        public void NotifyApptToCust(ClientDto cust, ApptDto appt, Common.NotifyType notifyType, Common.NotifyEventType notifyEvent) {
            if(notifyEvent.Equals(Common.NotifyEventType.BOOKING)) {
            }
            if(notifyType.Equals(Common.NotifyType.EMAIL)) {
            }

        }

        public void SendNotifyEmail(string destEmail) {
            
        }

        public NotifyCfg getNotifyCfg() {
            using (var db = new LiteDatabase(AppUtil.DBOtherFilePath)) {
                var notifyCfgCol = db.GetCollection<NotifyCfg>("NotifyCfg");
                var cfgs = notifyCfgCol.FindAll();
                // The collection is expected to hold at most one settings document. This returns
                // null when it is empty.
                return cfgs.Count() > 0 ? cfgs.First() : null;
            }
        }
        
        /// <summary>
        /// Every existing document is removed before the insert, so exactly one settings document
        /// remains. Each call opens and disposes its own database handle.
        /// </summary>
        public void updateNotifyCfg(NotifyCfg notifyCfg) {
            using (var db = new LiteDatabase(AppUtil.DBOtherFilePath)) {
                var notifyCfgCol = db.GetCollection<NotifyCfg>("NotifyCfg");
                var cfgs = notifyCfgCol.FindAll();
                foreach(NotifyCfg c in cfgs) {
                    
                    notifyCfgCol.Delete(c.Id);
                }
                
                notifyCfgCol.Insert(notifyCfg);
            }
        }

    }
}
