using System;
using System.Collections.Generic;
using System.Linq;
using AppResource;
using Common.Util;
using Dao;
using Dao.Generic;
using Dto;

namespace Service
{
    /// <summary>
    /// The category tree. Services and regular products each have a root category, found by its
    /// fixed name (ConstantUtil.SERVICE_ROOT_NAME, REGULAR_ROOT_NAME) and made on first use. A
    /// product sits in a category through a CatProdItem link row; a product with no link belongs
    /// to the root, which is how SERVICE_CAT_VIEW and REGULAR_CAT_VIEW read it (CATID is NULL).
    /// </summary>
    public class ProdCatService : IProdCatService
    {
        public ICatItemDao catDao { get; set; }

        public ICatProdItemDao catProdDao { get; set; }

        [UnitOfWork]
        public CatItemDto getServiceRootCat()
        {
            return getRootCat(ConstantUtil.SERVICE_ROOT_NAME);
        }

        [UnitOfWork]
        public CatItemDto getRegularProdRootCat()
        {
            return getRootCat(ConstantUtil.REGULAR_ROOT_NAME);
        }

        private CatItemDto getRootCat(string name)
        {
            CatItem root = catDao.getRootNode(name);
            if (root == null)
            {
                root = new CatItem { Name = name, CreatedAt = DateTime.Now, CreatedBy = "System" };
                catDao.Save(root);
            }
            return root.TranslateTo<CatItemDto>();
        }

        /// <summary>
        /// The path from the root down to the category, the category itself last. An unknown id
        /// gives an empty list.
        /// </summary>
        public IList<CatItemDto> getHierarchyByCatId(String id)
        {
            IList<CatItem> all = catDao.List();
            List<CatItemDto> path = new List<CatItemDto>();
            CatItem cat = all.FirstOrDefault(c => c.Id == id);
            while (cat != null)
            {
                path.Insert(0, cat.TranslateTo<CatItemDto>());
                string parentId = cat.ParentId;
                cat = String.IsNullOrEmpty(parentId) ? null : all.FirstOrDefault(c => c.Id == parentId);
            }
            return path;
        }

        /// <summary>
        /// Null when no category has this id.
        /// </summary>
        public CatItemDto getCatById(string id)
        {
            CatItem cat = catDao.Get(id);
            return cat == null ? null : cat.TranslateTo<CatItemDto>();
        }

        public void lockCatById(string id, String op)
        {
            setLocked(id, true, op);
        }

        public void unlockCatById(string id, String op)
        {
            setLocked(id, false, op);
        }

        private void setLocked(string id, bool isLocked, string op)
        {
            CatItem cat = getExistingCat(id);
            cat.IsLocked = isLocked;
            cat.UpdatedAt = DateTime.Now;
            cat.UpdatedBy = op;
            catDao.Update(cat);
        }

        public Boolean isCatLocked(string id)
        {
            return getExistingCat(id).IsLocked;
        }

        /// <summary>
        /// Returns the id of the new category.
        /// </summary>
        public string AddNewCat(string name, string code, string parentId, String op)
        {
            getExistingCat(parentId);
            CatItem cat = new CatItem
            {
                Name = name,
                Code = code,
                ParentId = parentId,
                CreatedAt = DateTime.Now,
                CreatedBy = op
            };
            return catDao.Save(cat);
        }

        public void updateCat(string catId, string name, string code, String op)
        {
            CatItem cat = getExistingCat(catId);
            cat.Name = name;
            cat.Code = code;
            cat.UpdatedAt = DateTime.Now;
            cat.UpdatedBy = op;
            catDao.Update(cat);
        }

        /// <summary>
        /// Removes the category with all its sub-categories and their product links; the products
        /// themselves stay and fall back to the root. A root category is never removed, and an
        /// unknown id is ignored.
        /// </summary>
        [UnitOfWork]
        public void RemoveCat(String id)
        {
            CatItem cat = catDao.Get(id);
            if (cat == null || cat.IsRootNode()) return;

            IList<CatItem> all = catDao.List();
            List<CatItem> toRemove = new List<CatItem> { cat };
            for (int i = 0; i < toRemove.Count; i++)
            {
                string parentId = toRemove[i].Id;
                toRemove.AddRange(all.Where(c => c.ParentId == parentId));
            }

            foreach (CatItem c in toRemove)
            {
                foreach (CatProdItem link in findLinks(c.Id, null))
                    catProdDao.Delete(link);
                catDao.Delete(c);
            }
        }

        /// <summary>
        /// Puts the category under destCatId. A root does not move, and a move under the category
        /// itself or one of its own sub-categories is ignored, since it would cut the branch off
        /// the tree.
        /// </summary>
        public void MoveCat(String catId, String destCatId, String op)
        {
            CatItem cat = getExistingCat(catId);
            getExistingCat(destCatId);
            if (cat.IsRootNode()) return;
            foreach (CatItemDto c in getHierarchyByCatId(destCatId))
            {
                if (c.Id == catId) return;
            }
            cat.ParentId = destCatId;
            cat.UpdatedAt = DateTime.Now;
            cat.UpdatedBy = op;
            catDao.Update(cat);
        }

        /// <summary>
        /// prodIds holds one or more product ids separated by commas. Adding to a root category
        /// adds no link, since a product with no link is in the root; a link that exists is not
        /// added twice.
        /// </summary>
        [UnitOfWork]
        public void addProdToCat(string prodIds, string catId)
        {
            CatItem cat = getExistingCat(catId);
            if (cat.IsRootNode()) return;
            foreach (string prodId in splitIds(prodIds))
            {
                if (findLinks(catId, prodId).Count == 0)
                    catProdDao.Save(new CatProdItem { CatId = catId, ProdId = prodId });
            }
        }

        [UnitOfWork]
        public void removeProdFromCat(string prodId, string catId)
        {
            foreach (CatProdItem link in findLinks(catId, prodId))
                catProdDao.Delete(link);
        }

        [UnitOfWork]
        public void moveProdsToCat(string prodIds, string sourceCatId, string destCatId)
        {
            foreach (string prodId in splitIds(prodIds))
            {
                removeProdFromCat(prodId, sourceCatId);
                addProdToCat(prodId, destCatId);
            }
        }

        /// <summary>
        /// Every category, roots included, sorted by Name.
        /// </summary>
        public IList<CatItemDto> getAllCats()
        {
            return catDao.List().Select(c => c.TranslateTo<CatItemDto>()).OrderBy(c => c.Name).ToList();
        }

        public IList<CatItemDto> getChildCats(string catId)
        {
            return catDao.List().Where(c => c.ParentId == catId)
                .Select(c => c.TranslateTo<CatItemDto>()).OrderBy(c => c.Name).ToList();
        }

        private CatItem getExistingCat(string id)
        {
            CatItem cat = catDao.Get(id);
            if (cat == null)
                throw new Exception(SchedulerResource.Err_CatNotFound);
            return cat;
        }

        /// <summary>
        /// The link rows of a category, of one product in it when prodId is given.
        /// </summary>
        private IList<CatProdItem> findLinks(string catId, string prodId)
        {
            return catProdDao.List().Where(l => l.CatId == catId && (prodId == null || l.ProdId == prodId)).ToList();
        }

        private static IEnumerable<string> splitIds(string prodIds)
        {
            return (prodIds ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0);
        }
    }
}
