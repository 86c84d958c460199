using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ViewModules.ViewCommon
{
    /// <summary>
    /// A seat's head on the game panel: icon, nickname, gold, energy with its up and down effects,
    /// countdown, current and target flags (the current flag with an effect that hides on its
    /// own), trust flag, attack button and the quick chat bubble.
    /// </summary>
    public class PlayerHeadPanel : RepeatViewItem
    {
        private Image m_HeadIcon;
        private Text m_UserName;
        private Text m_Gold;
        private Text m_Energy;
        private GameObject m_HPUpEffect;
        private GameObject m_HPDownEffect;
        private GameObject m_CountDown;
        private Text m_CountDownText;
        private GameObject m_CurrentFlag;
        private GameObject m_CurrentFlagEffect;
        private GameObject m_CurrentTargetFlag;
        private GameObject m_TrustFlag;
        private GameObject m_AttackButton;
        private GameObject m_QuickChatMsg;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_HeadIcon = allGameObjects["PG_HeadIcon"].GetComponent<Image>();
            m_UserName = allGameObjects["PG_UserName"].GetComponent<Text>();
            m_Gold = allGameObjects["PG_Gold"].GetComponent<Text>();
            m_Energy = allGameObjects["PG_Energy"].GetComponent<Text>();
            m_HPUpEffect = allGameObjects["PG_HPUpEffect"];
            m_HPDownEffect = allGameObjects["PG_HPDownEffect"];
            m_CountDown = allGameObjects["PG_CountDown"];
            m_CountDownText = allGameObjects["PG_CountDownText"].GetComponent<Text>();
            m_CurrentFlag = allGameObjects["PG_CurrentFlag"];
            m_CurrentFlagEffect = allGameObjects["PG_CurrentFlagEffect"];
            m_CurrentTargetFlag = allGameObjects["PG_CurrentTargetFlag"];
            m_TrustFlag = allGameObjects["PG_TrustFlag"];
            m_AttackButton = allGameObjects["PG_AttackButton"];
            m_QuickChatMsg = allGameObjects["PG_QuickChatMsg"];
        }

        protected override void OnRefresh()
        {
        }

        protected override void OnSetData(object data)
        {
        }

        /// <summary>
        /// Loads "UI/HeadIcon/{id}", so id 3 loads UI/HeadIcon/3; an id with no sprite there gives
        /// null and leaves the image without a sprite.
        /// </summary>
        public void SetHeadIcon(int headIconId)
        {
            m_HeadIcon.sprite = (Sprite)Resources.Load(string.Format("UI/HeadIcon/{0}", headIconId), typeof(Sprite));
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

        public void playEngergyEffect_HPUP()
        {
            // The other effect is hidden first, so at most one of the two ever shows.
            m_HPDownEffect.SetActive(false);
            m_HPUpEffect.SetActive(true);
        }

        public void playEngergyEffect_HPDOWN()
        {
            // The other effect is hidden first, so at most one of the two ever shows.
            m_HPUpEffect.SetActive(false);
            m_HPDownEffect.SetActive(true);
        }

        public void HideEngergyEffect()
        {
            m_HPUpEffect.SetActive(false);
            m_HPDownEffect.SetActive(false);
        }

        public void setCoutDownUIVisble(bool visible)
        {
            m_CountDown.SetActive(visible);
        }

        /// <summary>
        /// Shown while the seat's timer runs; whole seconds left.
        /// </summary>
        public void SetCountdown(double remainTime, bool isRunning, bool isSelf)
        {
            // The text is set even when the countdown is hidden.
            setCoutDownUIVisble(isRunning);
            // The cast cuts the fraction toward zero: 4.9 shows "4" and -0.5 shows "0".
            m_CountDownText.text = ((int)remainTime).ToString();
        }

        /// <summary>
        /// Turning the flag on also shows its effect, which HideCurrentFlagUIEffect hides again.
        /// </summary>
        public void showCurrentFlag(bool show)
        {
            m_CurrentFlag.SetActive(show);
            m_CurrentFlagEffect.SetActive(show);
        }

        public void HideCurrentFlagUIEffect()
        {
            m_CurrentFlagEffect.SetActive(false);
        }

        public void showCurrentTargetFlag(bool show)
        {
            m_CurrentTargetFlag.SetActive(show);
        }

        public void showTrustFlag(bool show)
        {
            m_TrustFlag.SetActive(show);
        }

        public void showAttackButton(bool show)
        {
            m_AttackButton.SetActive(show);
        }

        /// <summary>
        /// The bubble shows the picture of the chosen quick chat phrase.
        /// </summary>
        public void showQuickChatMsg(int selectedIndex)
        {
            // The sprite is set before the bubble shows, so it never appears with the previous
            // phrase; index 2 loads UI/QuickChat/2.
            m_QuickChatMsg.GetComponent<Image>().sprite = (Sprite)Resources.Load(string.Format("UI/QuickChat/{0}", selectedIndex), typeof(Sprite));
            m_QuickChatMsg.SetActive(true);
        }

        public void hideQuickChatMsg()
        {
            m_QuickChatMsg.SetActive(false);
        }
    }
}
