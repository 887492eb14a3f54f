/*
 * Holds a comma-separated license string and answers per-product questions by checking each key
 * with SKGL against a phrase built from the product name. GetLiceneKey picks the first key that
 * validates for a product, and the listing, feature, days-left and status methods all build on it.
 * One lazily created instance is shared, and LicenseStr must be set on it first, since a null
 * string makes every product look uninstalled.
 */
using Common;
using SKGL;
using System;
using System.Collections.Generic;

namespace Server.Util
{
   public class LicenseManager
   {
       private static LicenseManager instance;
       public string LicenseStr { get; set; }
       /// <summary>
       /// Keys are tried in string order and the first one valid for the product wins; an empty
       /// string means none matched.
       /// </summary>
       public string GetLiceneKey(MyProduct pro)
       {
           if (LicenseStr == null)
           {
               return "";
           }
           var keys = LicenseStr.Split(',');
           foreach (var key in keys)
           {
               if (IsProdKey(key, pro))
               {
                   return key;
               }
           }
           return "";
       }
       /// <summary>
       /// A product counts as installed when any key validates for it, whether or not it has
       /// expired; results run from PRO4 down to PRO1.
       /// </summary>
       public List<MyProduct> getInstalledProds()
       {
           List<MyProduct> prods = new List<MyProduct>();
           if(!string.IsNullOrEmpty(GetLiceneKey( MyProduct.PRO4 )))
           {
               prods.Add(MyProduct.PRO4);
           }
           if (!string.IsNullOrEmpty(GetLiceneKey(MyProduct.PRO3)))
           {
               prods.Add(MyProduct.PRO3);
           }
           if (!string.IsNullOrEmpty(GetLiceneKey(MyProduct.PRO2)))
           {
               prods.Add(MyProduct.PRO2);
           }
           if (!string.IsNullOrEmpty(GetLiceneKey(MyProduct.PRO1)))
           {
               prods.Add(MyProduct.PRO1);
           }
           return prods;
       }
       /// <summary>
       /// Returns null when the key found does not validate.
       /// </summary>
       public bool[] GetLicenseFeatures(MyProduct pro)
       {
           SKGL.Validate valid = new Validate();
           valid.Key = GetLiceneKey(pro);
           valid.secretPhase = GetProdPhase(pro);
           if (valid.IsValid)
           {
               return valid.Features;
           }
           else
           {
               return null;
           }
       }
       public int getDaysLeft(MyProduct pro)
       {
           var key = GetLiceneKey(pro);
           if (string.IsNullOrEmpty(key))
           {
               // -1 means no key at all, a case GetLicenseStatus never reaches because it checks
               // for an empty key first.
               return -1;
           }
           SKGL.Validate valid = new Validate(){secretPhase = GetProdPhase(pro),Key = key};
           return valid.DaysLeft;

       }
       public LicenseStatus GetLicenseStatus(MyProduct pro)
       {
           // SERVER needs no key and is always reported as Good.
           if (pro.Equals(MyProduct.SERVER))
           {
               return LicenseStatus.Good;
           }
           string key = GetLiceneKey(pro);
           if (string.IsNullOrEmpty(key))
           {
               return LicenseStatus.NotInstalled;
           }
           if (IsProdKey(key, pro))
           {
               // Zero or fewer days left counts as expired.
               if (getDaysLeft(pro) <= 0)
               {//expired
                   return LicenseStatus.Expired;
               }

               return LicenseStatus.Good;
           }
           else
           {
               return LicenseStatus.InvalidKey;
           }
       }
       private bool IsProdKey(string key, MyProduct pro)
       {
           SKGL.Validate valid = new Validate(){secretPhase = GetProdPhase(pro), Key = key};
           return valid.IsValid;
       }
       private string GetProdPhase(MyProduct pro)
       {
           // Names longer than 12 characters are cut to 12 before the suffix, so PRO4 gives
           // PRO4_0x01.
           string p = pro.ToString();
           if (p.Length > 12)
           {
               p = p.Substring(0, 12);
           }
           return p + "_0x01";
       }
       private LicenseManager()
       {
       }
       public static LicenseManager Instance
       {
           get
           {
               if (instance == null)
               {
                   instance = new LicenseManager();
               }
               return instance;
           }
       }
   }
}
