/*
 * Declares the category tree contract: a service root and a regular product root, lookups of one
 * category, its children, its hierarchy or all categories, locking, adding, updating, removing and
 * moving categories, and placing products in them.
 */
using System;
using System.Collections.Generic;
using Dao;
using Dto;

namespace Service
{
    public interface IProdCatService
    {
        CatItemDto getServiceRootCat();
        CatItemDto getRegularProdRootCat();
        IList<CatItemDto> getHierarchyByCatId(String id);
        CatItemDto getCatById(string id);
        void lockCatById(string id, String op);
        void unlockCatById(string id, String op);
        Boolean isCatLocked(string id);
        string AddNewCat(string name, string code, string parentId, String op);
        void updateCat(string catId, string name, string code, String op);
        void RemoveCat(String id);
        void MoveCat(String catId, String destCatId, String op);
        /// <summary>
        /// prodIds is a single string, so how several ids are separated is left to the implementer.
        /// </summary>
        void addProdToCat(string prodIds, string catId);
        void removeProdFromCat(string prodId, string catId);
        void moveProdsToCat(string prodIds, string sourceCatId, string destCatId);
        IList<CatItemDto> getAllCats();
        IList<CatItemDto> getChildCats(string catId);
    }
}
