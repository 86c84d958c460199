using System.Collections.Generic;
using GameLogic;
using UnityEngine;
using UnityEngine.UI;

namespace ViewModules.ViewCommon
{
    /// <summary>
    /// The game panel's debug view of one seat: name, gold, energy, countdown, flags, buttons and
    /// the hand, waiting-recruit and capture cards as buttons. A card button that may be selected
    /// sends EventId.SelectCard with the card's transfer id.
    /// </summary>
    public class PlayerInfoPanel : RepeatViewItem
    {
        private Text m_UserName;
        private Text m_Gold;
        private Text m_Energy;
        private Text m_Countdown;
        private GameObject m_HandCards;
        private GameObject m_WaitingRecruitCards;
        private GameObject m_CaptureCards;
        private GameObject m_AttackButton;
        private GameObject m_TrustButton;
        private GameObject m_CancelButton;
        private GameObject m_EndTurnButton;
        private GameObject m_CurrentFlag;
        private GameObject m_CurrentTargetFlag;
        private GameObject m_TrustFlag;
        private List<RepeatViewItemButton> m_cardItems = new List<RepeatViewItemButton>();

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_UserName = allGameObjects["PG_UserName"].GetComponent<Text>();
            m_Gold = allGameObjects["PG_Gold"].GetComponent<Text>();
            m_Energy = allGameObjects["PG_Energy"].GetComponent<Text>();
            m_Countdown = allGameObjects["PG_Countdown"].GetComponent<Text>();
            m_HandCards = allGameObjects["PG_HandCards"];
            m_WaitingRecruitCards = allGameObjects["PG_WaitingRecruitCards"];
            m_CaptureCards = allGameObjects["PG_CaptureCards"];
            m_AttackButton = allGameObjects["PG_AttackButton"];
            m_TrustButton = allGameObjects["PG_TrustButton"];
            m_CancelButton = allGameObjects["PG_CancelButton"];
            m_EndTurnButton = allGameObjects["PG_EndTurnButton"];
            m_CurrentFlag = allGameObjects["PG_CurrentFlag"];
            m_CurrentTargetFlag = allGameObjects["PG_CurrentTargetFlag"];
            m_TrustFlag = allGameObjects["PG_TrustFlag"];
        }

        protected override void OnRefresh()
        {
        }

        protected override void OnSetData(object data)
        {
        }

        public void SetUserName(string userName)
        {
            m_UserName.text = userName;
        }

        public void SetGold(long gold)
        {
            m_Gold.text = gold.ToString();
        }

        public void SetEnergy(long energy)
        {
            m_Energy.text = energy.ToString();
        }

        public void SetCountdown(double remainTime)
        {
            // The cast cuts the fraction toward zero: 4.9 shows "4".
            m_Countdown.text = ((int)remainTime).ToString();
        }

        /// <summary>
        /// Another seat's hand shows only card backs and cannot be clicked.
        /// </summary>
        public void SetHandCards(List<Card> cards, bool isSelf)
        {
            // For the own seat the hand is both face up and clickable; for others it is neither.
            SetCards(m_HandCards, cards, isSelf, isSelf);
        }

        public void SetWaitingRecruitCards(List<Card> cards)
        {
            // Waiting-recruit cards are face up and never clickable.
            SetCards(m_WaitingRecruitCards, cards, true, false);
        }

        /// <summary>
        /// Captures are face up; another seat's captures can be clicked only while selecting
        /// opponent captures is allowed.
        /// </summary>
        public void SetCaptureCards(List<Card> cards, bool isSelf, bool allowSelectOpponentCaptures)
        {
            SetCards(m_CaptureCards, cards, true, isSelf || allowSelectOpponentCaptures);
        }

        private void SetCards(GameObject holder, List<Card> cards, bool faceUp, bool clickable)
        {
            // Only the buttons directly under this holder are destroyed and dropped, so refreshing
            // one pile keeps the other piles' buttons.
            m_cardItems.RemoveAll(item =>
            {
                if (item.RootGameObject.transform.parent != holder.transform)
                {
                    return false;
                }
                item.Destory();
                return true;
            });
            // Loaded once per call and shared by every new button.
            Object prefab = ResourcesManager.Load("UI/Component/RepeatViewItemButton", typeof(GameObject));
            foreach (Card card in cards)
            {
                RepeatViewItemButton item = new RepeatViewItemButton();
                // A button that may not be clicked gets a null handler; each button keeps its card
                // as data.
                item.Create(holder, prefab, 0, clickable ? onCardClicked : (OnClick)null, card);
                // A face-down card shows only "?".
                item.SetName(faceUp ? card.ToStringWithColor() : "?");
                m_cardItems.Add(item);
            }
        }

        private void onCardClicked(int index, object data)
        {
            // The button's data is always the Card given in SetCards.
            GameUtil.DispatchEvent(EventId.SelectCard, ((Card)data).TransferId);
        }

        /// <summary>
        /// Despite the name, this destroys every card button: hand, waiting-recruit and capture
        /// alike.
        /// </summary>
        public void ClearHandCards()
        {
            foreach (RepeatViewItemButton item in m_cardItems)
            {
                item.Destory();
            }
            m_cardItems.Clear();
        }

        /// <summary>
        /// The card button of that transfer id, or null.
        /// </summary>
        public GameObject findCardGameObject(int cardTransferId)
        {
            // Gives the first button whose card has that transfer id.
            RepeatViewItemButton found = m_cardItems.Find(item => ((Card)item.Data).TransferId == cardTransferId);
            return found != null ? found.RootGameObject : null;
        }

        public void showAttackButton(bool show)
        {
            m_AttackButton.SetActive(show);
        }

        public void showTrustButton(bool show)
        {
            m_TrustButton.SetActive(show);
        }

        public void showCancelButton(bool show)
        {
            m_CancelButton.SetActive(show);
        }

        public void showEndTurnButton(bool show)
        {
            m_EndTurnButton.SetActive(show);
        }

        public void showCurrentFlag(bool show)
        {
            m_CurrentFlag.SetActive(show);
        }

        public void showCurrentTargetFlag(bool show)
        {
            m_CurrentTargetFlag.SetActive(show);
        }

        public void showTrustFlag(bool show)
        {
            m_TrustFlag.SetActive(show);
        }
    }
}
