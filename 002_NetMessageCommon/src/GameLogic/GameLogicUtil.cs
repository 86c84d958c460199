/*
 * Looks up game config templates by id and splits a hand into king cards and other cards.
 * CalculateWinCardCompose first picks a main camp from the camps missing in the capture list. It
 * then fills both output lists from the hand using that camp plus Han, with the king list limited
 * to Finance cards, and sorts each list by recruit cost from high to low.
 */
using LocalModels.Bean;
using System;
using System.Collections.Generic;

namespace GameLogic
{
    class GameLogicUtil
    {

        public static GameConfig_GameConfig GetGameConfigTemplate(int gameConfigId)
        {
            return LocalModels.LocalModelManager.Instance.GetGameConfig_GameConfigModelInstance().GetElementById(gameConfigId);
        }

        public static GameConfig_GameConfig GetCurServerGameConfigTemplate()
        {
            return null;
        }

        ///算法：先凑皇帝KingList按照价值从高往低排，然后其他牌整理出UnKingList按照价值从高往低排
        public static void CalculateWinCardCompose(List<Card> in_CaptureList, List<Card> in_InHandList, List<Card> out_KingList, List<Card> out_OtherCards)
        {
            // Both output lists are cleared first, so callers can reuse them between calls.
            out_KingList.Clear();
            out_OtherCards.Clear();

            NetMessageCommon.CampType MainCampType = NetMessageCommon.CampType.CampTypeUnknown;

            // Every camp except Han that no captured card belongs to overwrites MainCampType, so
            // the last such value in Enum.GetValues order wins, and CampTypeUnknown is checked
            // too. If camps X, Y and Z come in that order and the captured cards cover X and Z, Y
            // is chosen.
            foreach (NetMessageCommon.CampType camp in Enum.GetValues(typeof(NetMessageCommon.CampType)))
            {
                if (camp == NetMessageCommon.CampType.Han)
                {
                    continue;
                }
                bool contain = false;
                for (int i = 0; i < in_CaptureList.Count; ++i)
                {
                    Card currentcard = in_CaptureList[i];
                    if (currentcard.Template.Camp == (int)camp)
                    {
                        contain = true;
                        break;
                    }
                }
                if (!contain)
                {
                    MainCampType = camp;
                }
            }

            out_KingList.AddRange(
                in_InHandList.FindAll(
                    delegate (Card p)
                    {
                        return (p.Template.Class == (int)NetMessageCommon.CardClass.Finance) && (p.Template.Camp == (int)MainCampType || p.Template.Camp == (int)NetMessageCommon.CampType.Han);
                    }
                )
            );
            // Sorts by RecuritCost descending: costs 3, 5, 1 become 5, 3, 1; List.Sort is
            // unstable, so cards with equal costs may come out in any order.
            out_KingList.Sort(delegate (Card p, Card q)
            {
                return q.Template.RecuritCost - p.Template.RecuritCost;
            });

            // Hand cards that are in neither the main camp nor Han end up in neither list.
            out_OtherCards.AddRange(
                in_InHandList.FindAll(
                    delegate (Card p)
                    {
                        // When the king list is empty no card is left out. Otherwise every card that
                        // shares the top king's template id is left out, and any other Finance
                        // cards stay in this list as well.
                        return (out_KingList.Count == 0 || p.TemplateId != out_KingList[0].TemplateId) && (p.Template.Camp == (int)MainCampType || p.Template.Camp == (int)NetMessageCommon.CampType.Han);
                    }
                )
            );
            out_OtherCards.Sort(delegate (Card p, Card q)
            {
                return q.Template.RecuritCost - p.Template.RecuritCost;
            });
        }
    }
}
