using System;
using NetMessageCommon;

namespace ClientServerCommon
{
    /// <summary>
    /// One message on the wire: its id, the protobuf object it carries, its serial number and the
    /// times the load test reads.
    /// </summary>
    public class NetMessage
    {
        private MessageType m_messageId;
        private object m_probuffObject;
        private int m_serialNumber;
        /// <summary>
        /// Set when the object is built, so a message decoded by NetTools carries its decode time,
        /// not its send time.
        /// </summary>
        private DateTime m_generateTime = TimeUtil.NowDateTime();
        /// <summary>
        /// Both load test times stay MinValue until set; ToStringDetail prints them either way.
        /// </summary>
        private DateTime m_loadTestLogicSendTime = DateTime.MinValue;
        private DateTime m_loadTestSocketRecvTime = DateTime.MinValue;

        public NetMessage(MessageType messageId, object probuffObject, int serialNumber)
        {
            m_messageId = messageId;
            m_probuffObject = probuffObject;
            m_serialNumber = serialNumber;
        }

        public MessageType MessageId
        {
            get { return m_messageId; }
        }

        public object ProbuffObject
        {
            get { return m_probuffObject; }
        }

        /// <summary>
        /// Decoded messages start at 0; this setter is the only way the number changes after
        /// construction.
        /// </summary>
        public int SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }

        public DateTime GenerateTime
        {
            get { return m_generateTime; }
        }

        public DateTime LoadTestLogicSendTime
        {
            get { return m_loadTestLogicSendTime; }
        }

        public void SetLoadTestLogicSendTime(DateTime time)
        {
            m_loadTestLogicSendTime = time;
        }

        public void SetLoadTestSocketRecvTime(DateTime time)
        {
            m_loadTestSocketRecvTime = time;
        }

        public override string ToString()
        {
            return string.Format("[NetMessage MessageId = {0}({1}) SerialNumber = {2} GenerateTime = {3}]",
                                 m_messageId, (int)m_messageId, m_serialNumber, TimeUtil.DateTimeToString(m_generateTime));
        }

        public string ToStringDetail()
        {
            return ToString() + " LogicSendTime = " + TimeUtil.DateTimeToString(m_loadTestLogicSendTime)
                + " SocketRecvTime = " + TimeUtil.DateTimeToString(m_loadTestSocketRecvTime)
                + " Body = " + CommonUtil.GetObjectPropertyValueToString(m_probuffObject);
        }
    }
}
