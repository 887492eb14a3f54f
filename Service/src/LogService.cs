/*
 * Writes and reads SysLog entries in a LiteDB file at AppUtil.SysLogFilePath. Every call opens the
 * database and disposes it, so no connection is held between calls. The level-specific overloads
 * all funnel into Log. In the three-argument overloads, refId comes before op, so positional
 * callers must follow that order.
 */
using System;
using System.Linq;
using Dto;
using Common;
using LiteDBv3;
using Common.Util;


namespace Service
{
    public class LogService: ILogService
    {
        public void Log(string msg, string op, LogType type, string refId)
        {
            using (var db = new LiteDatabase(AppUtil.SysLogFilePath))
            {
                var col = db.GetCollection<SysLog>("SysLog");

                // CreatedAt uses local time, and the getLogs methods sort on it.
                var log = new SysLog { Msg = msg, CreatedAt = DateTime.Now, CreatedBy = op, LogType = type, RefId = refId };

                col.Insert(log);
            }
             
        }

        public  void Info(string msg, string op)
        {
            Log(msg, op, LogType.INFO, null);
        }

        public void Error(string msg, string op)
        {
            Log(msg, op, LogType.ERROR, null);
        }

        public void Warn(string msg, string op)
        {
            Log(msg, op, LogType.WARN, null);
        }

        public void Info(string msg, string refId, string op)
        {
            Log(msg, op, LogType.INFO, refId);
        }

        public void Error(string msg, string refId,string op)
        {
            Log(msg, op, LogType.ERROR, refId);
        }

        public void Warn(string msg, string refId, string op)
        {
            Log(msg, op, LogType.WARN, refId);
        }

        public SysLog[] getLogs(string refId)
        {
            using (var db = new LiteDatabase(AppUtil.SysLogFilePath))
            {
                var col = db.GetCollection<SysLog>("SysLog");
                // Matches refId by equality, reads with no skip and no limit, then sorts newest
                // first. ToArray runs inside the using block so the results are read before the
                // database is disposed.
                return col.Find(x => x.RefId == refId, 0, int.MaxValue).OrderByDescending(x => x.CreatedAt).ToArray();
            }
        }

        public SysLog[] getLogs()
        {
            using (var db = new LiteDatabase(AppUtil.SysLogFilePath))
            {
                var col = db.GetCollection<SysLog>("SysLog");
                return col.FindAll().OrderByDescending(x => x.CreatedAt).ToArray();
            }
        }
    }
}
