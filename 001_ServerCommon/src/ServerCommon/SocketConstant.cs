/*
 * Holds public static socket settings: the socket module type plus heartbeat, delay-warning and
 * feedback timeout values, which any code can read or reassign at run time.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace ServerCommon
{
    public class SocketConstant
    {
        public static SocketModuleType SocketModuleType = SocketModuleType.AsyncEvent;
        public static double HeartBeatIntervalTime = 30;
        public static double HeartBeatLimitPeriod = 3;
        public static double DelayWarningTime = 2;
        public static double HeartBeatFeedbackTimeOut = 5;
    }
}
