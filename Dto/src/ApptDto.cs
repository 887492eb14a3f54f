/*
 * Carries one appointment: the client, the primary and secondary staff resources, the service,
 * fee, time span, status, close time and remark, plus the tracking fields and generated Id
 * inherited from TrackableDto. Fee starts at 0 and Status at ApptStatus.NEW. The status is set
 * both by its field initializer and again in the constructor, so a new appointment is NEW either
 * way. Desc() builds the multi-line text that describes an appointment.
 */
using System;
using AppResource;
using Common;
namespace Dto
{
    [Serializable]
    public class ApptDto:TrackableDto
    {
        private int _apptNo;
        private String _clientId;
        private String _resourceId; //employee as Master, eg Manicure
       private String _serviceId;//belongs to Nursary
        private String _serviceName;
        private decimal _fee = 0;
        private DateTime _startTime;
        /// <summary>
        /// Nothing here checks that EndTime falls after StartTime.
        /// </summary>
        private DateTime _endTime;

        private DateTime? _closeAt;//Checked in at
        private ApptStatus _status = ApptStatus.NEW;
		
        private String _remark;
        private String _secResourceId; //employee as Slaver, eg Pedicure

        private string _venderId;//环境问题临时挂靠上

        public ApptDto():base()
        {
            _status = ApptStatus.NEW;
        }
       
        public Int32 ApptNo
        {
            get { return _apptNo; }
            set { _apptNo = value; }
        }
       
        public String ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }
       
        public String ResourceId
        {
            get { return _resourceId; }
            set { _resourceId = value; }
        }
       
        public String ServiceId
        {
            get { return _serviceId; }
            set { _serviceId = value; }
        }
       
        public String ServiceName
        {
            get { return _serviceName; }
            set { _serviceName = value; }
        }

        public decimal Fee
        {
            get { return _fee; }
            set { _fee = value; }
        }
       
        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
       
        public DateTime EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
       
        public DateTime? CloseAt
        {
            get { return _closeAt; }
            set { _closeAt = value; }
        }
      
        public ApptStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }
       
        public String Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

       
        public String SecResourceId
        {
            get { return _secResourceId; }
            set { _secResourceId = value; }
        }
        public string VenderId
        {
            get { return _venderId; }
            set { _venderId = value; }
        }


        /// <summary>
        /// Joins four lines with CRLF: the status name, a fixed unknown-client message from
        /// SchedulerResource (ClientId is never looked up), the start-to-end range in short time
        /// format, and ServiceName. Example: a NEW appointment from 9:00 to 10:30 for a service
        /// named Pedicure gives NEW, then the message, then 9:00 AM ~ 10:30 AM under an en-US
        /// culture, then Pedicure. The time format follows the current culture.
        /// </summary>
        public String Desc()
        {
            return Status + "\r\n" +
                   SchedulerResource.Msg_Appt_UnknownClient + " \r\n" +
                   StartTime.ToShortTimeString() + " ~ " +
                   EndTime.ToShortTimeString() + "\r\n" +
                   ServiceName;
        }

    }
}
