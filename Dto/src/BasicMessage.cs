/*
 * Describes one notification to be delivered. It holds routing ids, the domain and kind of event
 * that raised it, sender and recipient names and addresses, a subject and body, a timestamp and
 * optional iCalendar text. The Id comes from the IdentifiableDto constructor, so every instance
 * gets a freshly generated Id without the caller setting one. All other members are plain get/set
 * pairs with no checks or defaults of their own.
 */
using System;
using Common;

namespace Dto
{
    [Serializable]
    public class BasicMessage : IdentifiableDto
    {
        // sender id
        private string _sourceId;
        // receiver id
        private string _destId;
        // domain id, managerial object, eg Client, Resource
        private string _domainId;

        // event type, eg Add, Modify, Delete, Test
        private NotifyEventType _eventType;

        // From Name
        private string _fromName;
        // From Address
        private string _from;
        // To Name
        private string _toName;
        // To Address
        private string _to;
        // Reply To
        private string _replyTo;

        // subject
        private string _title;
        // for sms, just a content; for email, will be html
        private string _content;
        // event fire time or create time
        private System.DateTime _timeStamp;
        
        // message type
        private NotifyType _msgType ;

        // attach ics
        private string _ical;

        #region Properties
        public string SourceId
        {
            get { return _sourceId; }
            set { _sourceId = value; }
        }

        public string DestId
        {
            get { return _destId; }
            set { _destId = value; }
        }

        public string DomainId
        {
            get { return _domainId; }
            set { _domainId = value; }
        }

        public NotifyEventType EventType
        {
            get { return _eventType; }
            set { _eventType = value; }
        }

        public string FromName
        {
            get { return _fromName; }
            set { _fromName = value; }
        }

        public string From
        {
            get { return _from; }
            set { _from = value; }
        }

        public string ToName
        {
            get { return _toName; }
            set { _toName = value; }
        }

        public string To
        {
            get { return _to; }
            set { _to = value; }
        }

        public string ReplyTo
        {
            get { return _replyTo; }
            set { _replyTo = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// DateTime is non-nullable here, so a message whose time was never set reports
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime TimeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        /// <summary>
        /// Like EventType, an unset MsgType holds the enum's zero value, not a null.
        /// </summary>
        public NotifyType MsgType
        {
            get { return _msgType; }
            set { _msgType = value; }
        }

        /// <summary>
        /// Stored as a plain string; nothing here checks its format.
        /// </summary>
        public string ICal
        {
            get { return _ical; }
            set { _ical = value; }
        }

        #endregion
    }
}
