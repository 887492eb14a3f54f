/*
 * Holds an inventory transaction as a tracked entity. It carries header values (provider,
 * warehouse, discount, total, a source bill number and date), a record number, status flags, a
 * remark and its list of line items. InventoryTransactionDao.FindById loads Items before
 * returning, so callers can read the line items after the session ends.
 */
using Dao.Generic;
using System;
using System.Collections.Generic;

namespace Dao
{
    public class InventoryTransaction : Trackable
    {
        private string _provider;
        private string _warehouse;
        /// <summary>
        /// Discount and Total are decimals, so amounts keep exact base-10 values without binary
        /// rounding.
        /// </summary>
        private decimal _discount;
        private decimal _total;
        private string _oriBillNo;
        /// <summary>
        /// DateTime is a value type, so an unset original date reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        private DateTime _oriDate;
        private int _recordNo;
        /// <summary>
        /// The three flags default to false when an object is built in code.
        /// </summary>
        private bool _isReceive;
        private bool _isMerged;
        private bool _isVoid;
        private string _remark;
        /// <summary>
        /// Stays null until assigned or loaded; this class never creates a list itself.
        /// </summary>
        private IList<InventoryTransactionItem> _items;

        public virtual String Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        public virtual String Warehouse
        {
            get { return _warehouse; }
            set { _warehouse = value; }
        }

        public virtual Decimal Discount
        {
            get { return _discount; }
            set { _discount = value; }
        }

        public virtual Decimal Total
        {
            get { return _total; }
            set { _total = value; }
        }

        public virtual String OriBillNo
        {
            get { return _oriBillNo; }
            set { _oriBillNo = value; }
        }

        public virtual DateTime OriDate
        {
            get { return _oriDate; }
            set { _oriDate = value; }
        }

        public virtual Int32 RecordNo
        {
            get { return _recordNo; }
            set { _recordNo = value; }
        }

        public virtual Boolean IsReceive
        {
            get { return _isReceive; }
            set { _isReceive = value; }
        }

        public virtual Boolean IsMerged
        {
            get { return _isMerged; }
            set { _isMerged = value; }
        }

        public virtual Boolean IsVoid
        {
            get { return _isVoid; }
            set { _isVoid = value; }
        }

        public virtual String Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        public virtual IList<InventoryTransactionItem> Items
        {
            get { return _items; }
            set { _items = value; }
        }
    }
}
