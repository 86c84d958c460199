// Stand-in for the game's server: the guide (tutorial) game. Triggers named by the Trigger table go to the clients
// (GCTrigger), the GuideDealer table deals the guide game's cards, and the first finished guide game is marked in the
// report (GuideIsFirstTimeFinished) and on the account (its CurMatchNeedGold action record).
using System;
using System.Linq;
using GameLogic;
using LocalModels.Bean;
using LocalModels.LocalModel;
using LocalModels.Model;
using NetMessageCommon;

namespace GameServer
{
    public partial class Server
    {
        // The GuideDealer table: the cards of a game config's guide game, row by row.
        class GuideDealer_GuideDealerModel : LocalModelBase<int, GuideDealer_GuideDealer>
        {
            protected override int GetId(GuideDealer_GuideDealer bean) { return bean.Id; }
        }

        // A first finished guide game: the report opens the guide award, and the account's next match is a room that
        // asks for gold (the least entry gold of the GameConfig rows), so the Hall no longer leads it to the guide.
        void GuideEnded(GameConfig_GameConfig config, Account account, int completedBefore, GCGameEnd end)
        {
            if ((GameType)config.GameType != GameType.Guidemode || completedBefore > 0)
            {
                return;
            }
            end.bounds.Add(new PlayerAttributeKeyValue { key = PlayerAttributeKey.GuideIsFirstTimeFinished, value = 1 });
            account.ActionRecords[(int)ActionRecordKey.CurMatchNeedGold] = Table<GameConfig_GameConfigModel>(GameConfig_GameConfig.data_file)
                .GetAllElements().Where(c => c.EntryConditionGold > 0).Select(c => c.EntryConditionGold).DefaultIfEmpty(0).Min();
        }

        partial class GameTable
        {
            // Tells the clients of an event that a row of the Trigger table names for this game config; each client
            // checks the row's conditions (round, seat, card, ...) and starts its guide.
            void Trigger(TriggerType type)
            {
                if (m_server.Table<Trigger_TriggerModel>(Trigger_Trigger.data_file).GetAllElements().Exists(t => t.TriggerType == (int)type && t.GameConfigId == Config.Id))
                {
                    SendAll(new GCTrigger { triggerType = type });
                }
            }

            // The game start: its trigger, and the deck of the GuideDealer rows of this game config (when it has
            // any): each seat's hand (Position InHand) in seat order, then the rest of the deck (Position Dealer).
            void GuideStart()
            {
                Trigger(TriggerType.TriggerTypeGameStart);
                var rows = m_server.Table<GuideDealer_GuideDealerModel>(GuideDealer_GuideDealer.data_file).GetAllElements()
                    .Where(row => row.GameConfigId == Config.Id).ToList();
                if (rows.Count == 0)
                {
                    return;
                }
                Game.CardDealer.CardList.Clear();
                foreach (GuideDealer_GuideDealer row in rows.OrderBy(row => row.Position == (int)CardPositionType.InHand ? row.SeatIndex : GameConstant.PLAYER_COUNT).ThenBy(row => row.Id))
                {
                    Card card = Game.CardTransfer.TransferId2Card(row.CardTransferId);
                    card.TemplateId = row.CardTemplateId;
                    card.CanActionTypes = (int)(ActionType.Selected | ActionType.Attack | ActionType.Discard) | (card.HasStrategy() ? (int)ActionType.Strategy : 0);
                    Game.CardDealer.CardList.Add(card);
                }
            }
        }
    }
}
