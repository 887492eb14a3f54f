/*
 * Keeps an audit trail in a separate LiteDB file: addTrackItem wraps a DTO with the current time,
 * a comment and the operator and inserts it, and getTrackItemsByType reads entries back by
 * EntityType.
 */
using Dto;
using System;
using System.Linq;
using System.Collections.Generic;
using Common.Util;
using LiteDBv3;

namespace Service
{
    public class TrackItemService: ITrackItemService
    {
        /// <summary>
        /// Collection name inside the track database file.
        /// </summary>
        public string TrackItemName = "TrackItem";
        public void addTrackItem(IdentifiableDto item, string comment, string op)
        {
            AppTrackItem appTrack = new AppTrackItem();
            appTrack.Data = item;
            appTrack.Dt = DateTime.Now;
            appTrack.Comment = comment;
            appTrack.Op = op;

            using(LiteDatabase db = new LiteDatabase(AppUtil.TrackDBFilePath))
            {
                var trackCol = db.GetCollection<AppTrackItem>(TrackItemName);
                trackCol.Insert(appTrack);
            }
        }

        public IList<AppTrackItem> getTrackItemsByType(string type)
        {
            using(LiteDatabase db = new LiteDatabase(AppUtil.TrackDBFilePath))
            {
                var trackCol = db.GetCollection<AppTrackItem>(TrackItemName);

                // ToList materializes the results before the database is disposed.
                return trackCol.Find(x => x.EntityType == type).ToList();
            }
        }
    }
}
