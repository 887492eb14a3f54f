/*
 * Declares the product service contract: lookup by id, listing all, active or inactive products,
 * searches by code, name or barcode, and writes that each take an extra op string. Only the
 * signatures are given, so behaviour belongs to the implementer.
 */
using System.Collections.Generic;
using Dao;
using Dto;

namespace Service
{
    public interface IMyProductService
    {
        MyProductDto findById(string id);
        List<MyProductDto> findAllActive();
        List<MyProductDto> findAllInactive();
        List<MyProductDto> findAll();
        List<MyProductDto> searchByCodeInActive(string code);
        List<MyProductDto> searchByCode(string code);
        List<MyProductDto> searchByNameInActive(string name);
        List<MyProductDto> searchByBarcodeInActive(string barcode);
        List<MyProductDto> searchByBarcode(string barcode);
        void addNewProduct(MyProductDto prod, string op);
        void updateProduct(MyProductDto prod, string op);
        void deleteById(string id, string op);

        /// <summary>
        /// Both category lookups return IList, unlike the List results above, so callers should not
        /// count on List-only members.
        /// </summary>
        IList<MyProductDto> findActiveProdsByCat(string catId);
        IList<MyProductDto> findAllProdsByCat(string catId);
    }
}
