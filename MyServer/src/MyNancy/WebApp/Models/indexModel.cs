/*
 * Plain view models for the web pages, with no logic of their own; callers fill them. They hold an
 * appointment list with its date strings, navigation values and dynamic rows, summary counters
 * with value strings, and a user name for the index page.
 */
using System.Collections.Generic;
using System.Dynamic;

namespace MyNancy.WebApp.Models
{
    public class ApptListModel
    {
        #region Properties

        //==============
        public string Title { get; set; }

        public string ApptDateDisp { get; set; }

        public string ApptDate { get; set; }
        public string NextOne { get; set; }

        public string PreOne { get; set; }

        public string NextFive { get; set; }

        public string PreFive { get; set; }
        public string NextFif { get; set; }

        public string PreFif { get; set; }
        public string NextThirty { get; set; }

        public string PreThirty { get; set; }

        /// <summary>
        /// Each row is an ExpandoObject, so its fields are added at runtime. The list stays null
        /// until a caller assigns one.
        /// </summary>
        public List<ExpandoObject> Items { get; set; }

        #endregion Properties
    }

    public class InfoModel
    {
        /// <summary>
        /// The counters start at zero explicitly, while the value strings start as null.
        /// </summary>
        public int TotalAppts = 0;
        public int TotalCut = 0;

        public string ApptValue;
        public string SoldValue;
    }

    public class indexModel
    {
        //========================

        #region Properties

        //====================

        public string UserName { get; set; }

        #endregion Properties
    }
}
