// Stand-in for the game's server: missions and activities (seven-day login, first recharge, daily missions)
// from the Mission table and the account's action records; a finished mission's reward is paid once.
using System;
using System.Collections.Generic;
using System.Linq;
using LocalModels.Bean;
using LocalModels.Model;
using NetMessageCommon;

namespace GameServer
{
    public partial class Server
    {
        // Shown by the client through its LocalString table (GCGetMissionReward failReason).
        public const string TipMissionNotComplete = "MissionIsNotComplete";
        public const string TipRewardTwice = "CanNotGetRewardTwice";

        // The Mission table's ActionRecordKey column: games completed (ActionRecordKey), store purchases
        // credited (first recharge, 6) and days the account was online (seven-day login, 7).
        const int RecordGamesCompleted = (int)ActionRecordKey.NumberOfGamesHaveCompleted;
        const int RecordRecharges = 6;
        const int RecordDaysOnline = 7;

        // A mission in its current period: the record's value when the period began, and whether it paid.
        class MissionProgress
        {
            public DateTime StartTime;
            public long Baseline;
            public bool Rewarded;
        }

        partial class Account
        {
            public Dictionary<int, long> ActionRecords = new Dictionary<int, long>();
            public HashSet<DateTime> DaysOnline = new HashSet<DateTime>();
            public Dictionary<int, MissionProgress> Missions = new Dictionary<int, MissionProgress>();
        }

        long Record(Account account, int key)
        {
            long value;
            switch (key)
            {
                case RecordGamesCompleted: return account.GameConfigIdCompletedCount.Values.Sum();
                case RecordDaysOnline: return account.DaysOnline.Count;
                default: return account.ActionRecords.TryGetValue(key, out value) ? value : 0;
            }
        }

        // Every Mission row with the account's count since the mission's period began: Complete once the count
        // reaches TriggerConditionCount, UnFetchRewards (as the client reads it: collected) once paid.
        List<MissionInfo> BuildMissionInfos(Account account)
        {
            // The account is online whenever its missions are built (login, its own requests).
            account.DaysOnline.Add(TimeUtil.NowDateTime().Date);
            List<MissionInfo> infos = new List<MissionInfo>();
            foreach (Mission_Mission mission in Table<Mission_MissionModel>(Mission_Mission.data_file).GetAllElements())
            {
                MissionProgress progress = Progress(account, mission);
                long count = Record(account, mission.ActionRecordKey) - progress.Baseline;
                infos.Add(new MissionInfo
                {
                    MissionTemplateId = mission.Id,
                    StartTime = TimeUtil.DateTimeToString(progress.StartTime),
                    TriggerCount = (int)count,
                    MissionStatusType = progress.Rewarded ? MissionStatusType.MCT_UnFetchRewards
                        : count >= mission.TriggerConditionCount ? MissionStatusType.MCT_Complete : MissionStatusType.MCT_UnComplete,
                });
            }
            return infos;
        }

        // A mission that resets (ResetPeriodType) begins again, counting from then, once its period is over.
        MissionProgress Progress(Account account, Mission_Mission mission)
        {
            DateTime now = TimeUtil.NowDateTime();
            MissionProgress progress;
            if (!account.Missions.TryGetValue(mission.Id, out progress)
                || (mission.ResetPeriodType != 0 && now >= PeriodUtil.GetNextNaturePeriodTime(progress.StartTime, (PeriodType)mission.ResetPeriodType)))
            {
                progress = new MissionProgress { StartTime = now, Baseline = mission.ResetPeriodType != 0 ? Record(account, mission.ActionRecordKey) : 0 };
                account.Missions[mission.Id] = progress;
            }
            return progress;
        }

        // Params are pairs of player attribute and amount, as the client's mission views show them.
        void On(Session session, CGGetMissionReward request)
        {
            Account account = session.Account;
            MissionInfo info = BuildMissionInfos(account).Find(i => i.MissionTemplateId == request.missionTemplateId);
            GCGetMissionReward reply = new GCGetMissionReward { failReason = "" };
            if (info == null || info.MissionStatusType == MissionStatusType.MCT_UnComplete)
            {
                reply.failReason = TipMissionNotComplete;
            }
            else if (info.MissionStatusType == MissionStatusType.MCT_UnFetchRewards)
            {
                reply.failReason = TipRewardTwice;
            }
            else
            {
                Mission_Mission mission = Table<Mission_MissionModel>(Mission_Mission.data_file).GetElementById(request.missionTemplateId);
                account.Missions[mission.Id].Rewarded = true;
                for (int i = 0; i + 1 < mission.Params.Length; i += 2)
                {
                    account.Attributes[(PlayerAttributeKey)mission.Params[i]] += mission.Params[i + 1];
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
