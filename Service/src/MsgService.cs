/*
 * Stores and reads application messages in the LiteDB collection "AppMessage" in the file at
 * AppUtil.AppMsgFilePath. Send builds each message, and Info, Error, Warn and Critical only fix
 * its level. Every method opens its own database and disposes it before returning, so no
 * connection is kept between calls. The list methods filter by destination and sort by timestamp,
 * newest first.
 */
using System;
using System.Collections.Generic;

using Dao;
using Dao.Generic;
using NHibernate;
using NHibernate.Util;
using Common.Util;

using Common;


using LiteDBv3;
using System.Linq;
using Dto;

namespace Service
{
	public class MsgService
	{

		/// <summary>
		/// Opens the message file for each call; a null destId makes the message global, as
		/// ListGlobalMsg reads it.
		/// </summary>
		public void Send(string destId, string sourceId, string sourceName, string content, MsgLevel level){
			AppMessage msg = new AppMessage ();
			msg.SourceId = sourceId;
			msg.DestId = destId;
			msg.SourceName = sourceName;
			msg.Content = content;
			// Local time is stored here, and the list methods sort on this value.
			msg.TimeStamp = DateTime.Now;
			msg.Level = level;
			// Each sent message starts as new; no method in this class changes the flag.
			msg.IsNew = true;
			// The message type is stored as an empty string.
			msg.MsgType = "";
			using (var db = new LiteDatabase (AppUtil.AppMsgFilePath))
			{
				var col = db.GetCollection<AppMessage> ("AppMessage");
				// Insert runs inside the using block, so the file is released as soon as the
				// message is written.
				col.Insert (msg);
			}
		}

		public void Info(string destId, string sourceId, string sourceName, string content){
			this.Send (destId, sourceId, sourceName, content, MsgLevel.INFO);
		}

		public void Error(string destId, string sourceId, string sourceName, string content){
			this.Send (destId, sourceId, sourceName, content, MsgLevel.ERROR);
		}

		public void Warn(string destId, string sourceId, string sourceName, string content){
			this.Send (destId, sourceId, sourceName, content, MsgLevel.WARN);
		}

		public void Critical(string destId, string sourceId, string sourceName, string content){
			this.Send (destId, sourceId, sourceName, content, MsgLevel.CRITICAL);
		}

		public List<AppMessage> ListGlobalMsg(){
			using (var db = new LiteDatabase(AppUtil.AppMsgFilePath))
			{
				var col = db.GetCollection<AppMessage>("AppMessage");
				// ToList runs inside the using block, so all results are read before the database
				// is disposed.
				return col.Find(x => x.DestId == null).OrderByDescending(x => x.TimeStamp).ToList();
			}
		}

		public List<AppMessage> ListMsgByDest(string destId){
			using (var db = new LiteDatabase(AppUtil.AppMsgFilePath))
			{
				var col = db.GetCollection<AppMessage>("AppMessage");
				return col.Find(x => x.DestId == destId).OrderByDescending(x => x.TimeStamp).ToList();
			}
		}

		public List<AppMessage> ListAllMsgByDest(string destId){
			using (var db = new LiteDatabase(AppUtil.AppMsgFilePath))
			{
				var col = db.GetCollection<AppMessage>("AppMessage");
				// Returns global messages together with those for this destination, newest first.
				return col.Find(x => (x.DestId == null || x.DestId.Equals(destId))).OrderByDescending(x => x.TimeStamp).ToList();
			}
		}

		public void DeleteById(string msgId){
			using (var db = new LiteDatabase(AppUtil.AppMsgFilePath))
			{
				var col = db.GetCollection<AppMessage>("AppMessage");
				// Deleting an id that does not exist is not an error.
				col.Delete (x => x.Id == msgId);
			}
		}
	}
}
