/*
 * Builds and caches one process-wide NHibernate configuration and session factory for a Firebird
 * database. The Config getter creates the Configuration on first use, picks the 32- or 64-bit
 * Firebird client library to match the running process, and loads mappings from the Dao assembly.
 * SessionFactory builds its factory from that same Config on first access. Both getters lock on
 * the type, so concurrent first calls produce one instance. RebuildSchema reuses Config to export
 * the schema.
 */
using Common.Util;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Connection;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.Tool.hbm2ddl;
using System;
using System.Runtime.CompilerServices;

namespace Dao.Generic
{
    public class SessionProvider
    {

        /// <summary>
        /// Created once by the SessionFactory getter and kept for the life of the process; nothing
        /// here resets it.
        /// </summary>
        private static ISessionFactory _sessionFactory;
        private static Configuration _config;

        public static ISessionFactory SessionFactory
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                // Lazy creation holds the class's lock, so two threads hitting this first share
                // one factory.
                if (_sessionFactory == null)
                {
                    _sessionFactory = CreateSessionFactory();
                }

                return _sessionFactory;
            }
        }

        public static Configuration Config
        {
            // Shares the type-wide lock with SessionFactory, so a waiting caller sees the finished
            // Configuration.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                if (_config == null)
                {
                    _config = new Configuration();

                    string dbConnStr = "User=SYSDBA;Password=masterkey;Database=" + AppUtil.DBFilePath + ";Dialect=3;ServerType=1;charset=utf8;Connection lifetime=15;Pooling=true;MinPoolSize=0;MaxPoolSize=50;clientlibrary=" + AppUtil.AppFb32DllPath;
                    String dbConnStr64 = "User=SYSDBA;Password=masterkey;Database=" + AppUtil.DBFilePath + ";Dialect=3;ServerType=1;charset=utf8;Connection lifetime=15;Pooling=true;MinPoolSize=0;MaxPoolSize=50;clientlibrary=" + AppUtil.AppFb64DllPath;

                    // The two strings differ only in the client library path, since a native
                    // library must match the process bitness.
                    if (System.Environment.Is64BitProcess)
                        dbConnStr = dbConnStr64;

                    _config.DataBaseIntegration(c =>
                    {
                        c.Dialect<FirebirdDialect>();
                        c.ConnectionString = dbConnStr;
                        c.ConnectionProvider<DriverConnectionProvider>();
                        c.Driver<FirebirdClientDriver>();
                    });

                    // Loads the NHibernate mapping resources embedded in the assembly named Dao.
                    _config.AddAssembly("Dao");
                }

                return _config;
            }
        }

        private static ISessionFactory CreateSessionFactory()
        {
            // Goes through Config, so the configuration is built first if needed.
            return Config.BuildSessionFactory();
        }

        public static void RebuildSchema()
        {
            var export = new SchemaExport(Config);
            // Arguments: no script echoed to the console, run against the database, and create
            // rather than only drop.
            export.Execute(false, true, false);
        }
    }
}
