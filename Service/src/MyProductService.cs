/*
 * Serves product lookups, searches and edits by loading MyProduct entities through prodDao and
 * copying them into MyProductDto objects with ReflectionExtensions.TranslateTo. Every list and
 * search method reads the full product list and filters it in memory, by active state or by a
 * substring of code, name or barcode. addNewProduct calls searchByBarcode to reject duplicates
 * before saving. The two category methods get product ids from a view through catDao and keep the
 * products from findAllActive or findAll whose id is in that set. prodDao must be set before any
 * call, and catDao before the category lookups.
 */
using System;
using System.Collections.Generic;
using Dao;
using Dao.Generic;
using NHibernate;
using NHibernate.Util;
using NHibernate.Linq;
using Dto;

using Common;

using Common.Util;

namespace Service
{
	public class MyProductService:IMyProductService
	{
		public IMyProductDao prodDao {
			get;
			set;
		}

		public ICatItemDao catDao{
			get;
			set;
		}

		/// <summary>
		/// Returns null when no product has the id, otherwise a translated copy.
		/// </summary>
		public MyProductDto findById(string id){
			MyProduct prod = this.prodDao.Get(id);
			return (prod == null) ? null : ReflectionExtensions.TranslateTo<MyProductDto>(prod);
		}

		public List<MyProductDto> findAllActive(){
			IList<MyProduct> all = this.prodDao.List();
			List<MyProductDto> rs = new List<MyProductDto>();
			foreach (MyProduct p in all) {
				if (p.IsActive) {
					rs.Add(ReflectionExtensions.TranslateTo<MyProductDto>(p));
				}
			}
			return rs;
		}

		public List<MyProductDto> findAllInactive(){
			IList<MyProduct> all = this.prodDao.List();
			List<MyProductDto> rs = new List<MyProductDto>();
			foreach (MyProduct p in all) {
				if (p.IsActive != true) {
					rs.Add(ReflectionExtensions.TranslateTo<MyProductDto>(p));
				}
			}
			return rs;
		}

		public List<MyProductDto> findAll(){
			IList<MyProduct> all = this.prodDao.List();
			List<MyProductDto> rs = new List<MyProductDto>();
			foreach (MyProduct p in all) {
				
					rs.Add(ReflectionExtensions.TranslateTo<MyProductDto>(p));
				
			}
			return rs;
		}

		/// <summary>
		/// A null or empty code returns an empty list rather than every product; otherwise the
		/// match is a case-sensitive substring test, so code "12" matches "A123".
		/// </summary>
		public List<MyProductDto> searchByCodeInActive(string code){			
			List<MyProductDto> rs = new List<MyProductDto>();
			if (string.IsNullOrEmpty (code)) {
				return rs;
			}
			IList<MyProduct> all = this.prodDao.List();

			foreach(MyProduct p in all){
				// Products with a null code are skipped before Contains is called on them.
				if(p.IsActive && p.Code != null && p.Code.Contains(code)){
					rs.Add(ReflectionExtensions.TranslateTo<MyProductDto>(p));
				}
			}
			return rs;
		}

		public List<MyProductDto> searchByCode(string code){			
			List<MyProductDto> rs = new List<MyProductDto>();
			if (string.IsNullOrEmpty (code)) {
				return rs;
			}
			IList<MyProduct> all = this.prodDao.List();

			foreach(MyProduct p in all){
				if(p.Code != null && p.Code.Contains(code)){
					rs.Add(ReflectionExtensions.TranslateTo<MyProductDto>(p));
				}
			}
			return rs;
		}

		public List<MyProductDto> searchByNameInActive(string name){
			List<MyProductDto> rs = new List<MyProductDto>();
			if (string.IsNullOrEmpty (name)) {
				return rs;
			}
			IList<MyProduct> all = this.prodDao.List();

			foreach(MyProduct p in all){
				if(p.IsActive && p.Name != null && p.Name.Contains(name)){
					rs.Add(ReflectionExtensions.TranslateTo<MyProductDto>(p));
				}
			}
			return rs;
		}

		public List<MyProductDto> searchByBarcodeInActive(string barcode){
			List<MyProductDto> rs = new List<MyProductDto>();
			if (string.IsNullOrEmpty (barcode)) {
				return rs;
			}
			IList<MyProduct> all = this.prodDao.List();

			foreach(MyProduct p in all){
				if(p.IsActive && p.Barcode != null && p.Barcode.Contains(barcode)){
					rs.Add(ReflectionExtensions.TranslateTo<MyProductDto>(p));
				}
			}
			return rs;
		}

		public List<MyProductDto> searchByBarcode(string barcode){
			List<MyProductDto> rs = new List<MyProductDto>();
			if (string.IsNullOrEmpty (barcode)) {
				return rs;
			}
			IList<MyProduct> all = this.prodDao.List();

			foreach(MyProduct p in all){
				if(p.Barcode != null && p.Barcode.Contains(barcode)){
					rs.Add(ReflectionExtensions.TranslateTo<MyProductDto>(p));
				}
			}
			return rs;
		}

		/// <summary>
		/// Name must be non-empty. The duplicate test uses the substring search over active and
		/// inactive products, so an existing barcode "98765" blocks a new "876". A null or empty
		/// barcode gets an empty search result and passes. The DTO is stamped with the creation
		/// time and operator before translation, so the caller's object is changed as well.
		/// </summary>
		public void addNewProduct(MyProductDto prod, string op){
			if (string.IsNullOrEmpty (prod.Name)) {
				throw new Exception("Name can't be null");
			}
			List<MyProductDto> rs = searchByBarcode (prod.Barcode);
			if (rs != null && rs.Count>0) {
				throw new Exception("Dup barcode");
			}
			prod.CreatedAt = DateTime.Now;
			prod.CreatedBy = op;
			this.prodDao.Save (ReflectionExtensions.TranslateTo<MyProduct> (prod));
		}

		/// <summary>
		/// Copies the listed fields onto the stored entity instead of translating the DTO, so
		/// CreatedAt and CreatedBy from the first save stay as they were. An unknown id returns
		/// without any update.
		/// </summary>
		public void updateProduct(MyProductDto prod, string op){
			if (string.IsNullOrEmpty (prod.Name)) {
				throw new Exception("Name can't be null");
			}
			MyProduct p = this.prodDao.Get (prod.Id);
			if (p == null) {
				return;
			}
			p.Code = prod.Code;
			p.Cost = prod.Cost;
			p.Info = prod.Info;
			p.IsActive = prod.IsActive;
			p.MeasureQuantity = prod.MeasureQuantity;
			p.MeasureType = prod.MeasureType;
			p.MeasureTypeDisplay = prod.MeasureTypeDisplay;
			p.Name = prod.Name;
			p.Price = prod.Price;
			p.Taxs = prod.Taxs;
			p.UpdatedAt = DateTime.Now;
			p.UpdatedBy = op;
			p.Quantity = prod.Quantity;

			this.prodDao.Update (p);
		}



		/// <summary>
		/// An unknown id returns without doing anything, so a second delete of the same id just
		/// returns.
		/// </summary>
		public void deleteById(string id, string op){
			MyProduct p = this.prodDao.Get (id);
			if (p == null) {
				return;
			}
			this.prodDao.Delete (p);
		}



		/// <summary>
		/// Throws when catId names no category. The root category matches view rows whose CATID is
		/// null; any other category binds catId as a parameter.
		/// </summary>
		public IList<MyProductDto> findActiveProdsByCat(string catId){
			CatItem rootCat = catDao.Get(catId);
			if(rootCat == null){
				throw new Exception(AppResource.SchedulerResource.Err_CatNotFound);
			}
			string sql = "Select ID from REGUlAR_CAT_VIEW where ";
			IDictionary<string, object> param = null;
			if(rootCat.IsRootNode()){
				sql += "CATID is NULL";
			}else{
				sql += "CATID = :catId";
				param = new Dictionary<string, object>();
				param.Add("catId", catId);
			}
			IList<Object> list = catDao.QuerySingleColumn(sql, param);
			// The ids are joined into one string that starts and ends with a comma, e.g. ids 7 and
			// 12 give ",7,12,". An empty view result leaves just "," and so matches no product.
			string ids = ",";
			foreach(Object obj in list){
				ids += obj.ToString()+",";
			}
			List<MyProductDto> allActive = this.findAllActive();
			List<MyProductDto> rs = new List<MyProductDto>();
			foreach(MyProductDto prod in allActive){
				// Each listed id stands between commas, so only a whole listed id matches.
				if(ids.Contains("," + prod.Id + ",")){
					rs.Add(prod);
				}
			}

			return rs;

		}

		/// <summary>
		/// Same lookup as findActiveProdsByCat, but it filters findAll, so inactive products in the
		/// category are included.
		/// </summary>
		public IList<MyProductDto> findAllProdsByCat(string catId){
			CatItem rootCat = catDao.Get(catId);
			if(rootCat == null){
				throw new Exception(AppResource.SchedulerResource.Err_CatNotFound);
			}
			string sql = "Select ID from REGUlAR_CAT_VIEW where ";
			IDictionary<string, object> param = null;
			if(rootCat.IsRootNode()){
				sql += "CATID is NULL";
			}else{
				sql += "CATID = :catId";
				param = new Dictionary<string, object>();
				param.Add("catId", catId);
			}
			IList<Object> list = catDao.QuerySingleColumn(sql, param);
			string ids = ",";
			foreach(Object obj in list){
				ids += obj.ToString()+",";
			}
			List<MyProductDto> allProds = this.findAll();
			List<MyProductDto> rs = new List<MyProductDto>();
			foreach(MyProductDto prod in allProds){
				if(ids.Contains("," + prod.Id + ",")){
					rs.Add(prod);
				}
			}

			return rs;

		}
	}
}
