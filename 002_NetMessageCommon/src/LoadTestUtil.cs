/*
 * Static helpers that find a load test unit by id through the LoadTestUnitManager singleton and
 * act on it. They send a message on the unit's socket, set its step, and start or stop its step
 * probes.
 */
using System;
using ClientServerCommon;

public class LoadTestUtil
    {
        public static readonly string UserNamePrefix = "LT";
        public static readonly int TestCount = 10;

        public LoadTestUtil()
        {

        }

        public static LoadTestUnit GetLoadTestUnit(int id)
        {
            return Singleton<LoadTestUnitManager>.getSingleton().Get(id);
        }

        public static void SendMessage(int loadTestUnitId, object msg)
        {
            // The id must exist here; only the helpers below silently ignore an unknown id.
            var loadTestUnit = LoadTestUtil.GetLoadTestUnit(loadTestUnitId);
            // The NetMessage is built from the registered message type only so its MessageId can
            // be logged; the raw msg object is what goes to the socket.
            var type = Singleton<ClientServerCommon.CGMessageRegister>.getSingleton().getMessageType(msg);
            var message = new NetMessage(type, msg, 0);
            loadTestUnit.SocketClient.SendMessage(msg);
            LogUtilServer.All.Info("LoadTestUnit send msg. " + message.MessageId);
        }

        public static void SetCurrentStep(int loadTestUnitId, LoadTestStep loadTestStep)
        {
            var loadTestUnit = LoadTestUtil.GetLoadTestUnit(loadTestUnitId);
            if (loadTestUnit == null)
            {
                return;
            }
            loadTestUnit.CurrentStep = loadTestStep;
        }

        public static void ProfermanceStartProbe(int loadTestUnitId, LoadTestStep loadTestStep)
        {
            var loadTestUnit = LoadTestUtil.GetLoadTestUnit(loadTestUnitId);
            if (loadTestUnit == null)
            {
                return;
            }

            // Probe names are the enum member names, the same keys that
            // LoadTestActionManager.DoAction uses, so a probe started in one place can be stopped
            // in the other.
            var stepName = Enum.GetName(typeof(LoadTestStep), loadTestStep);

            loadTestUnit.ProfermanceManager.StartProbe(stepName);
        }

        public static void ProfermanceStopProbe(int loadTestUnitId, LoadTestStep loadTestStep)
        {
            var loadTestUnit = LoadTestUtil.GetLoadTestUnit(loadTestUnitId);
            if (loadTestUnit == null)
            {
                return;
            }

            var stepName = Enum.GetName(typeof(LoadTestStep), loadTestStep);

            loadTestUnit.ProfermanceManager.StopProbe(stepName);
        }
    }
