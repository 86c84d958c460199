/*
 * Groups the fixed numbers that game rules and timing read: card limits for hand, capture pile and
 * battlefield slots, player and deck counts, energy and recruit cost, turn and wait times, and
 * gold voucher limits. The static readonly values are read at runtime, while the three const
 * values are compiled into the code that uses them, so changing one needs a rebuild of every
 * assembly that references it.
 */
namespace GameLogic
{
    public class GameConstant
    {
        /// <summary>
        /// A float literal widened to double, so the stored value is close to 1e-7 but not exactly
        /// 1e-7.
        /// </summary>
        public static readonly double FLOAT_TO_INT_CORRECTION = 1.0e-7f;
        public static readonly int MAX_CARD_COUNT_IN_HAND = 5;
        /// <summary>
        /// Each _TEMP limit is one more than its base limit: 6 against 5 in hand, and 3 against 2
        /// in capture.
        /// </summary>
        public static readonly int MAX_CARD_COUNT_IN_HAND_TEMP = 6;
        public static readonly int MAX_CARD_COUNT_IN_CAPTURE = 2;
        public static readonly int MAX_CARD_COUNT_IN_CAPTURE_TEMP = 3;
        public static readonly int PLAYER_COUNT = 3;
        public static readonly int CARD_TOTAL_COUNT = 52;
        public static readonly int MAX_PLAY_ENERGY_LIMIT = 5;
        public static readonly int MAX_CARD_COUNT_IN_BattleFieldAttacker = 2;
        public static readonly int MAX_CARD_COUNT_IN_BattleFieldOpponent = 2;
        public static readonly int MAX_CARD_COUNT_IN_BattleFieldStrategy = 1;
        public static readonly int MAX_CARD_COUNT_IN_WaitRecruit = 2;
        public static readonly int RECRUIT_COST = 2;

        public static readonly int MAX_ONE_TURN_TIME = 50;
        public static readonly int ENTER_COUNT_DOWN_COST_TIME = 30;

        public static readonly int LOADING_TIPS_COUNT = 5;

        public static readonly int GAME_ROOM_ENTRY_BASE_GOLD = 200;
        public static readonly int GAME_ROOM_ENTRY_BASE_CONVERSION_SCORE = 200;

        public static readonly double GAME_INIT_LIMIT_TIME = 30;
        public static readonly double GAME_ALL_PLAYER_OFFLINE_WAIT_TIME = 60;

        public static readonly int GOLD_VOCHER_PER_DAY_LIMIT = 1000;
        public static readonly int GOLD_VOCHER_REWARD_PERWIN = 100;

        public const double OTHER_PLAYER_OPERATION_TIME = 15;
        public const double GIVE_TIME_TO_FINISH_OP = 15;          //操作的worker开始工作后至少提供这么多的时间留给本地渲染结束
        public const double MINUS_TIME_PER_TIMEOUT_HAPPEN = 5;

        public static readonly int MIN_COUNT_CAN_BE_ATTACKED = 3;   //当对手的牌不够3张时只能攻击国家

        public static readonly int TURN_2_NEXT_PLAYER_COUNT_THEN_ALL_PLAYER_TRUST_AI_ON = 31;   //超过这个回合就是bug，就可以强制所有玩家托管，否则会产生对局瘫痪
    }
}
