/*
 * Static wire-format and socket constants: the byte widths of header fields, a 1000 ms socket
 * timeout, a 102400-byte message cap, 1024-byte buffers and a 10-byte send margin.
 */
namespace ClientServerCommon
{
    class SocketParam
    {
        public static readonly int MESSAGE_FLAG_LEN_LEN = 1;
        public static readonly int MESSAGE_ID_LEN = 2;
        public static readonly int MESSAGE_CONTENT_LEN_LEN = 4;

        public static readonly int SOCKET_TIME_OUT = 1000;      // ms
        public static readonly int MAX_MESSAGE_LEN = 102400;    // 100k

        public static readonly int RECEIVE_BUFF_LEN = 1024; // Bytes
        public static readonly int SEND_BUFF_LEN = 1024;    // Bytes

        public static readonly int SEND_SAFE_VALUE = 10; // Bytes
    }
}
