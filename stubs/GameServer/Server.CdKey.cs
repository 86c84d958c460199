// Stand-in for the game's server: CD-key exchange; the keys and what each gives come from the command line
// (--cdkey), and each key pays once.
using System.Collections.Generic;
using System.Linq;
using NetMessageCommon;

namespace GameServer
{
    public partial class Server
    {
        // Shown by the client through its LocalString table (GCExchangeCdKey failReason).
        public const string TipCdKeyUnknown = "CdKeyNotExist";
        public const string TipCdKeyUsed = "CdKeyHasBeenUsed";

        // Key -> the items it gives, as pairs of Item table id and count.
        readonly Dictionary<string, int[][]> m_cdKeys = new Dictionary<string, int[][]>();
        readonly HashSet<string> m_usedCdKeys = new HashSet<string>();

        /// <summary>
        /// A CD key and what it gives, written "KEY=itemId:count[,itemId:count...]" (--cdkey), e.g.
        /// "WELCOME=1:500,3:1" for 500 gold and a private card. Call before clients exchange keys.
        /// </summary>
        public void AddCdKey(string option)
        {
            int split = option.IndexOf('=');
            m_cdKeys[option.Substring(0, split)] = option.Substring(split + 1).Split(',').Select(gift => gift.Split(':').Select(int.Parse).ToArray()).ToArray();
        }

        void On(Session session, CGExchangeCdKey request)
        {
            int[][] gifts;
            GCExchangeCdKey reply = new GCExchangeCdKey { failReason = "" };
            if (!m_cdKeys.TryGetValue(request.cdKeyPwd, out gifts))
            {
                reply.failReason = TipCdKeyUnknown;
            }
            else if (!m_usedCdKeys.Add(request.cdKeyPwd))
            {
                reply.failReason = TipCdKeyUsed;
            }
            else
            {
                foreach (int[] gift in gifts)
                {
                    GiveItem(session.Account, gift[0], gift[1]);
                }
                reply.result = true;
            }
            session.sendMessage(reply);
            if (reply.result)
            {
                SendAccountInfo(session);
            }
        }
    }
}
