/*
 * Wraps service records with DTO conversion, returning lists sorted by Name, and filters services
 * by category. A category filter first loads the category, throwing the resource error if it is
 * absent. It then reads matching Ids from SERVICE_CAT_VIEW, where the root category maps to rows
 * whose CATID is NULL. Those Ids are joined into a comma-delimited string, and the active or full
 * service list is kept only where a service Id appears in it. Create, update and delete pass
 * straight through to serviceDao, and update and delete do nothing for an unknown Id.
 */
using Dao;
using Dao.Generic;
using Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Util;
using AppResource;

namespace Service {
	public class MyServService : IMyServService {

		public IMyServiceDao serviceDao { get; set; }

		public ICatItemDao catDao { get; set; }

		/// <summary>
		/// 根据服务Id查询服务
		/// </summary>
		/// <param name="id">服务Id</param>
		/// <returns>服务Dto对象</returns>
		public ServiceDto getServiceById(string id) {
			if (string.IsNullOrEmpty(id))
				return null;
			var entity = serviceDao.Get(id);
			if (entity == null)
				return null; 
			return entity.TranslateTo<ServiceDto>();
		}

		
		/// <summary>
		/// 查询所有的服务
		/// </summary>
		/// <returns>服务Dto对象列表</returns>
		public IList<ServiceDto> findAllServices() {
			var entities = serviceDao.List();
			List<ServiceDto> rstList = new List<ServiceDto>();
			foreach(var entity in entities)
				rstList.Add(entity.TranslateTo<ServiceDto>());
			// Sorting happens after conversion, by the DTO Name.
			return rstList.OrderBy(x => x.Name).ToList<ServiceDto>();
		}

		/// <summary>
		/// 查询服务(已经激活的服务)
		/// </summary>
		/// <returns>服务Dto对象列表</returns>
		public IList<ServiceDto> findActiveServices() {
			var entities = serviceDao.List();
			List<ServiceDto> rstList = new List<ServiceDto>();
			foreach (var entity in entities)
				if (entity.IsActive)
					rstList.Add(entity.TranslateTo<ServiceDto>());
			return rstList.OrderBy(x => x.Name).ToList<ServiceDto>();
		}

		/// <summary>
		/// 查询服务(已经激活的服务)
		/// </summary>
		/// <returns>服务Dto对象列表</returns>
		public IList<ServiceDto> findActiveServicesByCat(string catId) {
			// An unknown catId throws before any query runs.
			var cat = catDao.Get(catId);
			if (cat == null)
				throw new Exception(SchedulerResource.Err_CatNotFound);
			var sqlForIds = "Select ID from SERVICE_CAT_VIEW where ";
			IDictionary<string, object> sqlParams = null;
			// The root category stands for services with no CATID, so no parameter is bound and
			// sqlParams stays null; other categories bind catId as the named parameter.
			if (cat.IsRootNode()) {
				sqlForIds += "CATID is NULL";
			} else {
				sqlForIds += "CATID = :catId";
				sqlParams = new Dictionary<string, object> { { "catId", catId } };
			}
			// Each returned value is turned into text with ToString before it is compared with
			// service Ids.
			var idItems = catDao.QuerySingleColumn(sqlForIds, sqlParams);
			// Matching Ids are joined between commas, for example ",a1,b2,".
			string strIds = ",";
			foreach (var id in idItems) {
				strIds += id.ToString() + ",";
			}

			// The source list is already filtered to active services and sorted by Name, and the
			// loop keeps that order.
			var servs = findActiveServices();
			List<ServiceDto> rstList = new List<ServiceDto>();
			foreach(var s in servs) {
				// The Id is looked up between commas, so only a whole listed Id matches. An empty
				// id result gives an empty list, as long as every service Id is non-empty.
				if(strIds.Contains("," + s.Id + ",")) {
					rstList.Add(s);
				}
			}
			return rstList;
		}

		/// <summary>
		/// 查询所有服务(包含没有激活的服务)
		/// </summary>
		/// <returns>服务Dto对象列表</returns>
		public IList<ServiceDto> findAllServicesByCat(string catId) {
			// Same steps as findActiveServicesByCat, but it starts from every service, inactive
			// ones included.
			var cat = catDao.Get(catId);
			if (cat == null)
				throw new Exception(SchedulerResource.Err_CatNotFound);
			var sqlForIds = "Select ID from SERVICE_CAT_VIEW where ";
			IDictionary<string, object> sqlParams = null;
			if (cat.IsRootNode()) {
				sqlForIds += "CATID is NULL";
			} else {
				sqlForIds += "CATID = :catId";
				sqlParams = new Dictionary<string, object> { { "catId", catId } };
			}
			var idItems = catDao.QuerySingleColumn(sqlForIds, sqlParams);
			string strIds = ",";
			foreach (var id in idItems) {
				strIds += id.ToString() + ",";
			}

			// This list includes inactive services, still in Name order.
			var servs = findAllServices();
			List<ServiceDto> rstList = new List<ServiceDto>();
			foreach (var s in servs) {
				if (strIds.Contains("," + s.Id + ",")) {
					rstList.Add(s);
				}
			}
			return rstList;
		}

		/// <summary>
		/// 删除一个服务
		/// </summary>
		/// <param name="id">服务ID</param>
		public void deleteServiceById(string id) {
			var entity = serviceDao.Get(id);
			// An unknown Id is ignored rather than reported.
			if(entity != null) 
				serviceDao.Delete(entity);
		}

		/// <summary>
		/// 新建一个服务
		/// </summary>
		/// <param name="data"></param>
		public void createService(ServiceDto data) {
			serviceDao.Save(data.TranslateTo<MyService>());
		}

		/// <summary>
		/// 更新一个服务
		/// </summary>
		/// <param name="data"></param>
		public void updateService(ServiceDto data) {
			// An unknown Id is ignored, so no new record is created here.
			var entity = serviceDao.Get(data.Id);
			if(entity != null) {
				entity.PopulateWith(data);
				serviceDao.Update(entity);
			}
		}

		/// <summary>
		/// 服务是否已经存在
		/// </summary>
		/// <param name="Id">服务ID</param>
		/// <returns></returns>
		public bool serviceExist(string Id) {
			// Existence means only that Get returned a record.
			var entity = serviceDao.Get(Id);
			return entity != null;
		}

		/// <summary>
		/// (TEST)添加样本数据
		/// </summary>
		public void createSampleService() {
			// Builds one active sample with fixed name, description, duration and fee, and saves
			// it through createService.
			ServiceDto ser = new ServiceDto();
			ser.Name = "Sample Service, last 80 minutes";
			ser.IsActive = true;
			ser.Description = "this is a sample service.";
			ser.Duration = 80;
			ser.Fee = 120;
			createService(ser);
		}
	}
}
