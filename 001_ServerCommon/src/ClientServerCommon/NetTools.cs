using System;
using System.Collections.Generic;
using System.IO;
using NetMessageCommon;

namespace ClientServerCommon
{
    /// <summary>
    /// Frame layout (SocketParam): flag (1 byte), message id (2 bytes), body length (4 bytes),
    /// protobuf body. Integers are little-endian.
    /// </summary>
    public class NetTools
    {
        /// <summary>
        /// Flag, id and length make a 7 byte header, so a 10 byte body gives a 17 byte frame.
        /// </summary>
        private static readonly int HEAD_LEN = SocketParam.MESSAGE_FLAG_LEN_LEN + SocketParam.MESSAGE_ID_LEN + SocketParam.MESSAGE_CONTENT_LEN_LEN;

        public static MemoryStream encodeNetMessage2StreamSendPackage(List<NetMessage> netMessageList, Dictionary<MessageType, Type> probuffRegister)
        {
            MemoryStream package = new MemoryStream();
            foreach (NetMessage msg in netMessageList)
            {
                MemoryStream body = new MemoryStream();
                // The body is serialized on its own first because its length has to be written
                // before it.
                ProtoBuf.Serializer.NonGeneric.Serialize(body, msg.ProbuffObject);

                package.WriteByte(0);
                package.Write(BitConverter.GetBytes((ushort)msg.MessageId), 0, SocketParam.MESSAGE_ID_LEN);
                package.Write(BitConverter.GetBytes((int)body.Length), 0, SocketParam.MESSAGE_CONTENT_LEN_LEN);
                body.WriteTo(package);
            }
            // The stream's position is left at its end.
            return package;
        }

        /// <summary>
        /// Appends the received bytes to tempReceiveStream and decodes every whole frame in it; an
        /// incomplete frame stays in tempReceiveStream for the next call. A body longer than
        /// MAX_MESSAGE_LEN throws; a frame with an unregistered id is logged and skipped.
        /// </summary>
        public static List<NetMessage> writeTempReceiveBuff(byte[] receiveBuff, int receiveNumber, ref MemoryStream tempReceiveStream, string flag, Dictionary<MessageType, Type> probuffRegister)
        {
            if (tempReceiveStream == null)
            {
                tempReceiveStream = new MemoryStream();
            }
            // Later bytes are appended after the leftover from the last call, not written over it.
            tempReceiveStream.Position = tempReceiveStream.Length;
            tempReceiveStream.Write(receiveBuff, 0, receiveNumber);

            // GetBuffer can be longer than the data, so the loop is bounded by Length, never by
            // data.Length.
            byte[] data = tempReceiveStream.GetBuffer();
            int length = (int)tempReceiveStream.Length;
            int offset = 0;
            List<NetMessage> messages = new List<NetMessage>();
            while (length - offset >= HEAD_LEN)
            {
                int idOffset = offset + SocketParam.MESSAGE_FLAG_LEN_LEN;
                MessageType messageId = (MessageType)BitConverter.ToUInt16(data, idOffset);
                int bodyLength = BitConverter.ToInt32(data, idOffset + SocketParam.MESSAGE_ID_LEN);
                // The length is checked before completeness, so a corrupt length throws at once.
                // When it throws, tempReceiveStream still holds every byte, the bad frame
                // included.
                if (bodyLength < 0 || bodyLength > SocketParam.MAX_MESSAGE_LEN)
                {
                    throw new InvalidDataException(flag + " message body length " + bodyLength + " over MAX_MESSAGE_LEN. messageId = " + messageId);
                }
                // Only part of the body has arrived; the frame is kept from offset for the next
                // call.
                if (length - offset - HEAD_LEN < bodyLength)
                {
                    break;
                }

                int bodyOffset = offset + HEAD_LEN;
                // Offset moves past the frame before the id lookup, so an unregistered frame is
                // skipped whole.
                offset = bodyOffset + bodyLength;
                Type type;
                if (!probuffRegister.TryGetValue(messageId, out type))
                {
                    LogUtilServer.All.Error(flag + " unregistered message id " + (int)messageId + ", skipped.");
                    continue;
                }
                // Reads exactly bodyLength bytes out of the shared buffer.
                object obj = ProtoBuf.Serializer.NonGeneric.Deserialize(type, new MemoryStream(data, bodyOffset, bodyLength, false));
                messages.Add(new NetMessage(messageId, obj, 0));
            }

            // Only the unfinished tail is kept; when every frame was whole the new stream is
            // empty.
            MemoryStream remain = new MemoryStream();
            remain.Write(data, offset, length - offset);
            tempReceiveStream = remain;
            return messages;
        }
    }
}
