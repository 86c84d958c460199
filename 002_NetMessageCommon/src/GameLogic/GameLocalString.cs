/*
 * Turns string ids into Simplified Chinese text from a lazily loaded local model. It also builds
 * StringTF values that carry an id plus format arguments, so the text can be produced later. The
 * getStringTF overloads turn int, array or list arguments into formatParams, and
 * getStringFromStringTF looks the id up and applies string.Format with those arguments.
 */
using System.Collections.Generic;
using System.Linq;

namespace GameLogic
{
    class GameLocalString
    {
        private static LocalModels.Model.LocalString_ChineseSimpleModel m_chineseSimpleModel;
        public static LocalModels.Model.LocalString_ChineseSimpleModel ChineseSimpleModel
        {
            get
            {
                // The model is fetched from LocalModelManager on first access and cached in the
                // static field for later calls.
                if (m_chineseSimpleModel == null)
                {
                    m_chineseSimpleModel = LocalModels.LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance();
                }
                return m_chineseSimpleModel;
            }
        }

        private static string get(string stringId)
        {
            LocalModels.Bean.LocalString_ChineseSimple item = ChineseSimpleModel.GetElementById(stringId);
            // A missing id is logged and the error text itself is returned, so the lookup never
            // returns null and the missing key shows up in the resulting text.
            if (item != null)
            {
                return item.Value;
            }
            else
            {
                string errorString = "can not found local string with key: " + stringId;
                LogUtilServer.GameLogic.Error(errorString);
                return errorString;
            }
        }

        public static string getStringWithoutFormat(string stringId)
        {
            return get(stringId);
        }

        public static string getStringFromStringTF(NetMessageCommon.StringTF stringTF)
        {
            // For example, text "{0} vs {1}" with params ["A", "B"] yields "A vs B"; a placeholder
            // beyond the param count makes string.Format throw FormatException.
            return string.Format(get(stringTF.stringId), stringTF.formatParams.ToArray());
        }

        public static NetMessageCommon.StringTF getStringTF(string stringId, List<string> paramList)
        {
            NetMessageCommon.StringTF stringTF = new NetMessageCommon.StringTF();
            stringTF.stringId = stringId;
            foreach (string param in paramList)
            {
                stringTF.formatParams.Add(param);
            }
            return stringTF;
        }

        public static NetMessageCommon.StringTF getStringTF(string stringId, params string[] param)
        {
            List<string> paramList = new List<string>(param);
            return getStringTF(stringId, paramList);
        }

        public static NetMessageCommon.StringTF getStringTF(string stringId, int param)
        {
            // The int is turned into its string form and passed on as a one-element array.
            return getStringTF(stringId, new string[] { param.ToString() });
        }

        public static NetMessageCommon.StringTF getStringTF(string stringId)
        {
            NetMessageCommon.StringTF stringTF = new NetMessageCommon.StringTF();
            stringTF.stringId = stringId;
            return stringTF;
        }
    }

}
