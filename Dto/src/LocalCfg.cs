/*
 * Defines two small name/value holders and a settings object for local view options. DpiItem pairs
 * a name with a float, and DsItem pairs a name with an int index. Both take every value through
 * their constructor and have no parameterless one. LocalCfg groups a set of visibility flags, a
 * selected title and a server host and port. Unlike the two item classes, it is not marked
 * Serializable.
 */
using System;

namespace Dto
{
    [Serializable]
    public class DpiItem
    {
        private String _name;
        private float _value;

        public String Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public float Value
        {
            get { return this._value; }
            set { this._value = value; }
        }

        /// <summary>
        /// The only constructor, so both the name and the value must be given when the item is
        /// created.
        /// </summary>
        public DpiItem(String name, float value)
        {
            this._name = name;
            this._value = value;
        }
    }

    [Serializable]
    public class DsItem
    {
        private String _name;
        private int _index;

        public String Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public int Index
        {
            get { return this._index; }
            set { this._index = value; }
        }

        /// <summary>
        /// The only constructor. Index is stored without any range check.
        /// </summary>
        public DsItem(String name, int index)
        {
            this._name = name;
            this._index = index;
        }
    }

    public class LocalCfg
    {
        /// <summary>
        /// This is the one flag worded as "show"; the rest are worded as "hide". Every bool here
        /// defaults to false, so on a new object cancelled items are not shown and nothing else is
        /// hidden.
        /// </summary>
        private Boolean _showCancelled;
        private Boolean _hideNew;
        private Boolean _hideCheckedIn;
        private Boolean _hideClosed;
        private Boolean _hideBilled;
        private Boolean _hidePaid;
        private Boolean _hideHasBalance;
        /// <summary>
        /// Like the other flags, it is false until it is set.
        /// </summary>
        private Boolean _hideTipsAtStartup;
        /// <summary>
        /// Null until it is set.
        /// </summary>
        private String _selectedResTitle;
        /// <summary>
        /// Server stays null and Port stays 0 until they are assigned. The port value is not
        /// checked against any range.
        /// </summary>
        private String _server;
        private int _port;

        public Boolean ShowCancelled
        {
            set { this._showCancelled = value; }
            get { return this._showCancelled; }
        }

        public Boolean HideNew
        {
            set { this._hideNew = value; }
            get { return this._hideNew; }
        }

        public Boolean HideCheckedIn
        {
            set { this._hideCheckedIn = value; }
            get { return this._hideCheckedIn; }
        }

        public Boolean HideClosed
        {
            set { this._hideClosed = value; }
            get { return this._hideClosed; }
        }

        public Boolean HideBilled
        {
            set { this._hideBilled = value; }
            get { return this._hideBilled; }
        }

        public Boolean HidePaid
        {
            set { this._hidePaid = value; }
            get { return this._hidePaid; }
        }

        public Boolean HideHasBalance
        {
            set { this._hideHasBalance = value; }
            get { return this._hideHasBalance; }
        }

        public Boolean HideTipsAtStartup
        {
            set { this._hideTipsAtStartup = value; }
            get { return this._hideTipsAtStartup; }
        }

        public String SelectedResTitle
        {
            set { this._selectedResTitle = value; }
            get { return this._selectedResTitle; }
        }

        public String Server
        {
            set { this._server = value; }
            get { return this._server; }
        }

        public int Port
        {
            set { this._port = value; }
            get { return this._port; }
        }
    }
}
