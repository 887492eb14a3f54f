/*
 * Holds process-wide server state in one lazily created instance: settings, the backup runner, a
 * shared lock, the login repository and the license-based limits. The limit properties query
 * LicenseManager for RMCISS on every read, so their values follow the current license status.
 */
using Server.Util;
using System;
using Caliburn.Micro;
using Dto;
using Common;
using MyServer.Util;

namespace MyServer.Com
{
    public class AppContext
    {
        public Caliburn.Micro.IWindowManager windowManager { get; set; }

        public ServerCfg serverCfg;
        public DataBackupRunner bkRunner;
        
        private static AppContext instance = null;
        public int ProcessThread = 1;

        public int _MaxClients = 2;
        public int _MaxCustomers = 100;
        public int _MaxResources = 3;
        /// <summary>
        /// If the license is not Good, this returns _MaxClients. If it is Good, the feature flags
        /// are read as a binary number, and a null flag list gives 2.
        /// </summary>
        public int MaxClients {
            get
            {
                LicenseStatus status = LicenseManager.Instance.GetLicenseStatus(MyProduct.RMCISS);
                if (!status.Equals(LicenseStatus.Good))
                {
                    return _MaxClients;
                }

                bool[] featureList = LicenseManager.Instance.GetLicenseFeatures(MyProduct.RMCISS);
                if (featureList == null)
                {
                    return 2;
                }

                else
                {
                    return BsToInt(featureList);
                }
            }
        }
        
        /// <summary>
        /// The first element becomes the most significant bit, so {true, false, true} becomes "101"
        /// and parses to 5.
        /// </summary>
        private int BsToInt(bool[] bs)
        {
            string s = "";
            foreach (bool b in bs)
            {
                s += (b) ? "1" : "0";
            }
            return Convert.ToInt32(s, 2);
        }

        /// <summary>
        /// Returns -1 for a Good license and _MaxCustomers otherwise. MaxResources below uses the
        /// same rule with _MaxResources.
        /// </summary>
        public int MaxCustomers
        {
            get
            {
                LicenseStatus status = LicenseManager.Instance.GetLicenseStatus(MyProduct.RMCISS);
                if (status.Equals(LicenseStatus.Good))
                {
                    return -1;
                }
                else
                {
                    return _MaxCustomers;
                }                
            }
        }

        public int MaxResources
        {
            get
            {
                LicenseStatus status = LicenseManager.Instance.GetLicenseStatus(MyProduct.RMCISS);
                if (status.Equals(LicenseStatus.Good))
                {
                    return -1;
                }
                else
                {
                    return _MaxResources;
                }
            }
        }


        public object ConcurLock = new object();
        public LoginRepo LoginRepo = new LoginRepo();
      
        private AppContext() { }


        public static AppContext Instance{
            get
            {
                // The instance is built on the first read of Instance, and the private constructor
                // leaves this as the only way to get one.
                if (instance == null)
                {
                    instance = new AppContext();
                }
                return  instance;
            }
        }
    }
}
