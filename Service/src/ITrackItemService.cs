/*
 * Declares tracking: recording an IdentifiableDto with a comment and op, and listing tracked items
 * by type.
 */
using System.Collections.Generic;
using Dao;
using Dto;
using Common;
using AppResource;

namespace Service
{
    public interface ITrackItemService
    {
        void addTrackItem(IdentifiableDto item, string comment, string op);
        IList<AppTrackItem> getTrackItemsByType(string type);
    }
}
