/*
 * Declares a per-item lock keyed by item id, with lock, unlock and query calls.
 */
using System;
using Common;
using Dao;
using Dto;
using Dao.Generic;
using Common.Util;
namespace Service
{
    public interface IItemLockService
    {
        void lockItem(String itemId);

        void unlockItem(String itemId);

        bool isItemLocked(String itemId);
    }
}
