/*
 * Declares account operations: lookup by name or id, listing, creating, updating roles and vender
 * ids, closing and reopening, password changes, and a login check that returns a bool. Most calls
 * that change data also take an op string.
 */
using System;
using System.Collections.Generic;
using Dto;
namespace Service
{
    public interface IAccountService
    {
        AccountDto getAccountByName(String accountName);
        AccountDto getAccountById(String id);
        void updateAccount(String accountId, String refId, IList<RoleCheckBoxItem> roles,String venderIds, String op);
        IList<AccountItem> getAccountItems();
        String createAccount(String userName, String pass, IList<RoleCheckBoxItem> roles, String venderIds, bool isActive, String op);
        /// <summary>
        /// This overload of createAccount takes roles as one string instead of a list of
        /// RoleCheckBoxItem.
        /// </summary>
        String createAccount(String userName, String pass, String roles, String venderIds, bool isActive, String op);
        void closeAccount(String accountId, String op);
        void openAccount(String accountId, String op);
        void changePassword(String accountId, String newPass, String op);
        bool Login(String accountName, String pass);
    }
}
