/*
 * Keeps file records through fileDao and their contents in a per-client LiteDB file storage, keyed
 * by the file Id. Creating a file saves the record first and then uploads the body, sets FileSize
 * from the body length and updates the record. The body is then copied to a per-client backup
 * database on a background task. Deleting removes the body from both databases before the record,
 * and reads use only the primary database.
 */
using Dao;
using Dto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Common.Util;
using LiteDBv3;
using Dao.Generic;

namespace Service {
	/// <summary>
	/// 文件对象 服务接口
	/// </summary>
	public class MyFileService : IMyFileService {

		public IMyFileDao fileDao { get; set; }

		public IFileBodyDao fileBodyDao { get; set; }

		/// <summary>
		/// 获取文件的实际数据
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public byte[] getFileBodyByFileId(string id) {
			var entity = fileDao.Get(id);
			if (entity == null)
				return null;
			// The database path comes from the record's ClientId, so the record must be loaded
			// before the body can be found.
			using (var db = new LiteDatabase(AppUtil.AppFileDbFile(entity.ClientId))) {
				var storedFile = db.FileStorage.FindById(entity.Id);
				if (storedFile == null)
					return null;
				// The whole content is copied into memory and returned as one array, so large
				// files are held in full.
				var stream = storedFile.OpenRead();
				using (MemoryStream mem = new MemoryStream()) {
					stream.CopyTo(mem);
					return mem.ToArray();
				}
			}
		}
		
		
		
		/// <summary>
		/// 创建新文件
		/// </summary>
		/// <param name="file"></param>
		/// <param name="bodyData"></param>
		public void createFile(MyFileDto file, byte[] bodyData) {
			// Save returns the new Id that becomes the storage key, and the record must exist
			// first because saveFileBody throws when Get finds nothing.
			var fileId = fileDao.Save(file.TranslateTo<MyFile>());
			saveFileBody(fileId, bodyData);
		}

		/// <summary>
		/// 保存文件内容
		/// </summary>
		/// <param name="fileId"></param>
		/// <param name="bodyData"></param>
		public void saveFileBody(string fileId, byte[] bodyData) {
			var entity = fileDao.Get(fileId);
			if (entity == null) {
				throw new Exception("文档记录未找到，无法更新内容数据");
			}
			using (var db = new LiteDatabase(AppUtil.AppFileDbFile(entity.ClientId))) {
				// The body is stored under fileId, with FileExt passed as the file name.
				db.FileStorage.Upload(fileId, entity.FileExt, new MemoryStream(bodyData));
				
			}
			// FileSize is the byte count of bodyData; for example, a 2048-byte body gives 2048.
			entity.FileSize = bodyData.Length;
			
			fileDao.Update(entity);
			//备份一次数据
			Task.Factory.StartNew(() => {
				using (var dbBk = new LiteDatabase(AppUtil.AppFileDbBkFile(entity.ClientId))) {
					dbBk.FileStorage.Upload(fileId, entity.FileExt, new MemoryStream(bodyData));
				}
			});
		}

		/// <summary>
		/// 删除文件
		/// </summary>
		/// <param name="id"></param>
		public void deleteFileById(string id) {
			if (string.IsNullOrEmpty(id))
				return;
			var entity = fileDao.Get(id);
			if (entity != null) {
				// The body is removed first while ClientId is still at hand to pick the database,
				// then the record.
				deleteFileBodyByFileId(entity.ClientId, entity.Id);
				fileDao.Delete(entity);
			}
				
		}

		/// <summary>
		/// 删除文档对象中的内容
		/// </summary>
		/// <param name="id"></param>
		public void deleteFileBodyByFileId(string custId, string id) {
			
			// custId selects which client database holds the body, and id is its storage key.
			using (var db = new LiteDatabase(AppUtil.AppFileDbFile(custId))) {
				db.FileStorage.Delete(id);
			}
			Task.Factory.StartNew(() => {
				using (var db = new LiteDatabase(AppUtil.AppFileDbBkFile(custId))) {
					db.FileStorage.Delete(id);
				}
			});
		}

		/// <summary>
		/// 根据拥有者ID获取文件
		/// </summary>
		/// <param name="ownerId"></param>
		/// <returns></returns>
		public IList<MyFileDto> ListByOwner(string ownerId) {
			var items = fileDao.ListByOwner(ownerId);
			
			List<MyFileDto> rstList = new List<MyFileDto>();
			foreach (var f in items)
				rstList.Add(f.TranslateTo<MyFileDto>());
			return rstList;
		}

		/// <summary>
		/// 更新文档记录
		/// </summary>
		/// <param name="data"></param>
		public void updateMyFile(MyFileDto data) {
			var entity = fileDao.Get(data.Id);
			if (entity != null) {
				// PopulateWith copies the DTO values onto the loaded entity, so an unknown Id
				// leaves nothing changed.
				entity.PopulateWith(data);
				fileDao.Update(entity);
			}	
		}

		/// <summary>
		/// 根据ID获取
		/// </summary>
		/// <param name="fileId"></param>
		/// <returns></returns>
		public MyFileDto getFileById(string fileId) 
		{
			if (string.IsNullOrEmpty(fileId))
				return null;
			var entity = fileDao.Get(fileId);
			if (entity == null)
				return null;
			return entity.TranslateTo<MyFileDto>();
		}
	}
}
