using System;
using System.Collections.Generic;
using NetMessageCommon;

namespace ClientServerCommon
{
    /// <summary>
    /// Maps message ids to protobuf types and back. The constructor registers the heartbeat pair,
    /// which every connection sends and reads, and then runs the subclass's Init.
    /// </summary>
    public abstract class MessageRegister
    {
        private Dictionary<MessageType, Type> m_probuffRegister = new Dictionary<MessageType, Type>();
        private Dictionary<Type, MessageType> m_typeToMessageType = new Dictionary<Type, MessageType>();

        /// <summary>id -> protobuf type, used by NetTools to decode a body.</summary>
        public Dictionary<MessageType, Type> ProbuffRegister
        {
            get { return m_probuffRegister; }
        }

        protected MessageRegister()
        {
            Register<NetHeartBeat>(MessageType.NET_HEART_BEAT);
            Register<NetHeartBeatFeedback>(MessageType.NET_HEART_BEAT_FEEDBACK);
            Init();
        }

        public abstract void Init();

        protected void Register<T>(MessageType messageType)
        {
            m_probuffRegister[messageType] = typeof(T);
            m_typeToMessageType[typeof(T)] = messageType;
        }

        /// <summary>Throws KeyNotFoundException for a type that was not registered.</summary>
        public MessageType getMessageType(object msg)
        {
            return m_typeToMessageType[msg.GetType()];
        }
    }
}
