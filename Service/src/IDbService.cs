/*
 * Declares database version handling: a check for a pending update, a run from a given version,
 * and updating all.
 */
using System;

namespace Service
{
    public interface IDbService
    {
        bool hasUpdate(String dbVersion);

        String runUpdate(String fromVersion);

        void updateAll();
    }

}
