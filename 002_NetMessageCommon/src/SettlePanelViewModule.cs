/*
 * Shows the end-of-match settlement panel. A GCGameEnd event, subscribed in OnSubscribeEvents, is
 * stored and copied into three attribute dictionaries. OnCreate builds the panel from a prefab and
 * caches its named children. OnOpen calls Refresh, and OnRefresh reads the stored message and
 * dictionaries to set the grade heads, reward numbers and change arrows. The event therefore has
 * to arrive before the panel is refreshed, because OnRefresh reads the message and indexes the
 * dictionaries directly. The two buttons close the panel and open the next view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using NetMessageCommon;
using LocalModels;
using LocalModels.Bean;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using GameLogic;

public class SettlePanelViewModule : ViewModule
{
    /// <summary>
    /// Last game-end message received. OnRefresh and onReturnButtonClick both read it, so it must
    /// be set before either of them runs.
    /// </summary>
    private GCGameEnd m_msgGameEnd;
    /// <summary>
    /// Child objects of the instantiated prefab, keyed by name and filled once in OnCreate.
    /// Indexing a name that is absent from the prefab throws KeyNotFoundException.
    /// </summary>
    private Dictionary<String, GameObject> allGameObjects;
    private GameObject m_objCurrentHead;
    private GameObject m_objNextHead;
    private GameObject m_objGradeUpArraw;
    private GameObject m_objLevelFromName;
    private GameObject m_objLevelToName;
    private GameObject m_objNumMoneyUp;
    private GameObject m_objNumFoodGet;
    private GameObject m_objNumPointUp;
    private GameObject m_objPieceNumUpTo;
    private GameObject m_objValueChangeArrow1;
    private GameObject m_objValueChangeArrow2;
    private GameObject m_objValueChangeArrow3;
    private GameObject m_objValueChangeArrow4;
    private Text m_HeadFadeInText;
    private Text m_txtLevelFromNum;
    private Text m_txtLevelToNum;
    private Image m_HeadLevelFrom;
    private Image m_HeadLevelTo;

    /// <summary>
    /// Optional effects. OnCreate creates them only when the prefab has the matching child, and
    /// otherwise leaves these fields null.
    /// </summary>
    private GameObject m_effectUIPanel;
    private UIEffect m_uiEffect;

    private GameObject m_giveGoldEffectUIPanel;
    private UIEffect m_giveGoldUiEffect;

    public SettlePanelViewModule()
    {

    }

    /**
     * 获取本模块的名称
     **/
    public override String OnGetModuleName()
    {
        return ViewModuleName.SettlePanelViewModule;
    }


    /// <summary>
    /// Keyed by attribute. dicBounds holds this match's change, dicBoundsSum the summed reward and
    /// dicTotal the resulting totals. These dictionaries live as long as the module and are
    /// refilled for each match.
    /// </summary>
    private Dictionary<PlayerAttributeKey,PlayerAttributeKeyValue> dicBounds = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();
    private Dictionary<PlayerAttributeKey,PlayerAttributeKeyValue> dicBoundsSum = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();
    private Dictionary<PlayerAttributeKey,PlayerAttributeKeyValue> dicTotal = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent ((int)NetMessageEventID.GCGameEnd, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;

        switch (eventId)
        {
            case ((int)NetMessageEventID.GCGameEnd):
                {
                    m_msgGameEnd = eventObject.m_eventData as GCGameEnd;

                    // The dictionaries are emptied first, so a key absent from this message has no
                    // entry.
                    dicBounds.Clear();
                    dicBoundsSum.Clear();
                    dicTotal.Clear();
                    // A key repeated in the message does not throw. Its later value overwrites the
                    // value of the entry already stored, which is the first message object with
                    // that key. For example, entries (Gold, 5) and then (Gold, 8) leave one Gold
                    // entry whose value is 8.
                    foreach(var value in m_msgGameEnd.bounds){
                        if(dicBounds.ContainsKey(value.key)){
                            dicBounds[value.key].value = value.value;
                        }else{
                            dicBounds.Add(value.key,value);
                        }
                    }

                    foreach(var value in m_msgGameEnd.boundsSum){
                        if(dicBoundsSum.ContainsKey(value.key)){
                            dicBoundsSum[value.key].value = value.value;
                        }else{
                            dicBoundsSum.Add(value.key,value);
                        }
                    }

                    // The totals list is merged the same way. OnRefresh later requires a Score
                    // entry here.
                    foreach(var value in m_msgGameEnd.totalMaybe){
                        if(dicTotal.ContainsKey(value.key)){
                            dicTotal[value.key].value = value.value;
                        }else{
                            dicTotal.Add(value.key,value);
                        }
                    }
                }
                break;
        }
    }

    /*
     * 创建本模块的显示对象
     */
    public override GameObject OnCreate()
    {
        UnityEngine.Object UIPrefab = ResourcesManager.Load("UI/SettlePanel", typeof(GameObject), true);
        GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(UIPrefab);
        // Every child name becomes a key, and each direct lookup below requires that name to exist
        // in the prefab.
        allGameObjects = ViewTools.collectAllGameObjects(gameObject);
        m_objCurrentHead = allGameObjects["PG_HeadLevelFrom"];
        m_objNextHead = allGameObjects["PG_HeadLevelTo"];
        m_objGradeUpArraw = allGameObjects["PG_LevelUpArrow"];
        m_objLevelFromName = allGameObjects["PG_LevelFromName"];
        m_objLevelToName = allGameObjects["PG_LevelToName"];
        m_objNumMoneyUp = allGameObjects["PG_NumMoneyUp"];
        m_objNumFoodGet = allGameObjects["PG_NumFoodGet"];
        m_objNumPointUp = allGameObjects["PG_NumPointUp"];
        m_objPieceNumUpTo = allGameObjects["PG_PieceNumUpTo"];
        m_objValueChangeArrow1 = allGameObjects["PG_ValueUpArrow1"];
        m_objValueChangeArrow2 = allGameObjects["PG_ValueUpArrow2"];
        m_objValueChangeArrow3 = allGameObjects["PG_ValueUpArrow3"];
        m_objValueChangeArrow4 = allGameObjects["PG_ValueUpArrow4"];
        m_HeadLevelFrom = allGameObjects["PG_HeadLevelFrom"].GetComponent<Image>();
        m_HeadLevelTo = allGameObjects["PG_HeadLevelTo"].GetComponent<Image>();
        m_HeadFadeInText = allGameObjects["PG_NeedPointToLevelUp"].GetComponent<Text>();
        m_txtLevelFromNum = allGameObjects["PG_LevelFromNum"].GetComponent<Text>();
        m_txtLevelToNum = allGameObjects["PG_LevelToNum"].GetComponent<Text>();
        ViewTools.subscribeButtonEvent (allGameObjects["PG_ReturnButton"],new UnityAction(this.onReturnButtonClick),true);
        ViewTools.subscribeButtonEvent (allGameObjects["PG_ChargeButton"],new UnityAction(this.onChargeButtonClick),true);

        // The position-change effect is built only if the prefab has that child. OnRefresh shows
        // it when the player's position changes.
        if(allGameObjects.ContainsKey("PG_PositonUpEffect")){
            m_uiEffect = new UIEffect();     
            m_effectUIPanel = allGameObjects["PG_PositonUpEffect"];
            m_uiEffect.Create(m_effectUIPanel, null);
        }


        // The give-gold effect starts hidden, and OnRefresh turns it on only for the winner.
        if(allGameObjects.ContainsKey("PG_GiveGoldUIEffect")){
            m_giveGoldUiEffect = new UIEffect();     
            m_giveGoldEffectUIPanel = allGameObjects["PG_GiveGoldUIEffect"];
            m_giveGoldUiEffect.Create(m_giveGoldEffectUIPanel, null);
            m_giveGoldUiEffect.SetActive(false);
        }



        return gameObject;
    }

    /*
     * 当界面被送到栈顶并成为当前界面后调用此回调方法
    */
    public override void OnOpen()
    {
        // Settlement values are drawn each time the panel becomes the top view, always from the
        // last stored message.
        Refresh();
    }

    /**
     * 界面关闭回调
     * 
     **/
    public override void OnClose()
    {

    }
    /*---显示更新--------------------------------------------------------------------------------------------------------*/
    private long getNextGradeLowestScore(long curScore)
    {
        // Walks the grade templates in the order GetAllElements returns them and takes the first
        // whose ScoreMin is above curScore. Example with ScoreMin 0, 100 and 200: a curScore of
        // 150 gives 200. If no template lies above, ret keeps the first element, the final test
        // fails, and curScore itself is returned, so the needed score shown becomes 0.
        Grade_Grade ret = null;
        foreach (Grade_Grade i in LocalModels.LocalModelManager.Instance.GetGrade_GradeModelInstance().GetAllElements())
        {
            if(ret == null)
            {
                ret = i;
            }
            
            if(curScore < i.ScoreMin)
            {
                ret = i;
                break;
            }
        }
        return (ret != null && curScore < ret.ScoreMin) ? ret.ScoreMin : curScore;
    }
    /// <summary>
    /// Only positive values get a sign added: 5 gives "+5", 0 gives "0" and -3 gives "-3".
    /// </summary>
    private string plusSign(long value){
        if(value > 0){
            return "+" + value.ToString();
        }else{
            return value.ToString();
        }
    }

    public override void OnRefresh()
    {
       
        // In 3v3 games the panel is left as built, and none of the fields below are set.
        if (GameUtil.getGameDataModule().GameType == GameType.GameType_3v3) return;

        // Score must be present in both dictionaries or this lookup throws. The same holds later
        // for Gold and Diamond in whichever dictionary is read.
        long boundScore = dicBounds[PlayerAttributeKey.Score].value;
        long totalScore = dicTotal[PlayerAttributeKey.Score].value;

        GameLogic.Player self = GameUtil.getGameDataModule ().getSelf ();


        // The from-named template is looked up from the post-match total, and the to-named one
        // from the score before the match. Example: a total of 1200 with a bound of +50 gives a
        // curScore of 1150, so the two templates are those for 1200 and 1150.
        Grade_Grade tempFromGrade = GameUtil.getAccountDataModule().FindGradeTemplate(totalScore);
        long fromPos = tempFromGrade.Position;
        long fromGrade = tempFromGrade.Grade;

        long curScore = totalScore - boundScore;
        Grade_Grade tempToGrade = GameUtil.getAccountDataModule().FindGradeTemplate(curScore);
        long toPos = tempToGrade.Position;
        long toGrade = tempToGrade.Grade;

        // The grade is the same before and after, so only one head is shown, centred. The text
        // gives the points still needed to reach the next grade, computed from the total.
        if (fromGrade == toGrade)
        {
            String tempPlayerLevelText = LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById("NeedXScoreToGradeUp").Value;
            // 我们级别为5段，要晋升下一级还需要20分
            long nextGradeLowestScore = this.getNextGradeLowestScore(totalScore);
            m_HeadFadeInText.text = String.Format (tempPlayerLevelText, nextGradeLowestScore - totalScore);
            SetFromHeadIcon(tempToGrade.HeadIconId);
            m_txtLevelFromNum.text = fromGrade.ToString();
            m_objLevelFromName.GetComponent<Text>().text = tempFromGrade.Title;
            m_objCurrentHead.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,197);
            m_objNextHead.SetActive(false);
            m_objGradeUpArraw.SetActive(false);
        }
        else if (fromPos == toPos)
        {
            // The grade changed but the position did not. The single head shows the post-match
            // grade number with the GradeUpTo text.
            String tempPlayerLevelText = LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById("GradeUpTo").Value;
            m_HeadFadeInText.text = String.Format (tempPlayerLevelText, fromGrade);
            SetFromHeadIcon(tempToGrade.HeadIconId);
            m_txtLevelFromNum.text = fromGrade.ToString();
            m_objLevelFromName.GetComponent<Text>().text = tempFromGrade.Title;
            m_objCurrentHead.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,197);
            m_objNextHead.SetActive(false);
            m_objGradeUpArraw.SetActive(false);
        }
        else
        {
            // The position changed. A post-match position above the earlier one counts as up,
            // otherwise down. Both heads are shown, the left one with the earlier grade and the
            // right one with the post-match grade, and the current head moves left to make room
            // for the arrow.
            String tempRankText = String.Empty;
            if (fromPos > toPos)
            {
                tempRankText = "CongratuationToPositionUp";
            }
            else
            {
                tempRankText = "SorryToPositionDown";
            }
            String tempPlayerLevelText = LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById(tempRankText).Value;
            m_HeadFadeInText.text = tempPlayerLevelText;
            SetFromHeadIcon(tempToGrade.HeadIconId);
            SetToHeadIcon(tempFromGrade.HeadIconId);
            m_objLevelFromName.GetComponent<Text>().text = tempToGrade.Title;
            m_objLevelToName.GetComponent<Text>().text = tempFromGrade.Title;
            m_txtLevelFromNum.text = toGrade.ToString();
            m_txtLevelToNum.text = fromGrade.ToString();
            m_objCurrentHead.GetComponent<RectTransform>().anchoredPosition = new Vector2(-144,197);
            m_objNextHead.SetActive(true);
            m_objGradeUpArraw.SetActive(true);

            // Shows the position-change effect panel that OnCreate found.
            allGameObjects["PG_PositonUpEffect"].SetActive(true);
        }
        // A seat index of -1 never takes this branch. The winner sees the summed reward from
        // dicBoundsSum together with the give-gold effect. Every other player sees this match's
        // change from dicBounds, with the effect hidden.
        if (m_msgGameEnd.winnerSeatIndex != -1 && m_msgGameEnd.winnerSeatIndex == self.SeatIndex) {
            m_giveGoldEffectUIPanel.SetActive (true);
            m_giveGoldUiEffect.SetActive(true);
            m_objNumMoneyUp.GetComponent<Text>().text = plusSign(dicBoundsSum[PlayerAttributeKey.Gold].value);
            m_objNumFoodGet.GetComponent<Text>().text = plusSign(dicBoundsSum[PlayerAttributeKey.Diamond].value);
            SetValueChangeArraw(m_objValueChangeArrow1.GetComponent<Image>(),dicBoundsSum[PlayerAttributeKey.Gold].value);
            SetValueChangeArraw(m_objValueChangeArrow2.GetComponent<Image>(),dicBoundsSum[PlayerAttributeKey.Diamond].value);
        } else {
            m_giveGoldEffectUIPanel.SetActive (false);
            m_giveGoldUiEffect.SetActive(false);
            m_objNumMoneyUp.GetComponent<Text>().text = plusSign(dicBounds[PlayerAttributeKey.Gold].value);
            m_objNumFoodGet.GetComponent<Text>().text = plusSign(dicBounds[PlayerAttributeKey.Diamond].value);
            SetValueChangeArraw(m_objValueChangeArrow1.GetComponent<Image>(),dicBounds[PlayerAttributeKey.Gold].value);
            SetValueChangeArraw(m_objValueChangeArrow2.GetComponent<Image>(),dicBounds[PlayerAttributeKey.Diamond].value);
        }

        // The score change always comes from this match's values, whoever won.
        m_objNumPointUp.GetComponent<Text>().text = plusSign(dicBounds[PlayerAttributeKey.Score].value);
        long changePiece = 0;
        // Only one fragment kind is shown: the first of SOUL_NUM_1, SOUL_NUM_2 and SOUL_NUM_3
        // present in this match's change, each with its own fixed text prefix. With none present,
        // the text is 0 and the fourth arrow shows no change.
        if(dicBounds.ContainsKey(PlayerAttributeKey.SOUL_NUM_1)){
            long fragmentNum = dicBounds[PlayerAttributeKey.SOUL_NUM_1].value;
            m_objPieceNumUpTo.GetComponent<Text>().text = "魏甲" +  plusSign(fragmentNum);
            changePiece = fragmentNum;
        }
        else if(dicBounds.ContainsKey(PlayerAttributeKey.SOUL_NUM_2)){
            long fragmentNum = dicBounds[PlayerAttributeKey.SOUL_NUM_2].value;
            m_objPieceNumUpTo.GetComponent<Text>().text = "蜀甲" +  plusSign(fragmentNum);
            changePiece = fragmentNum;
        }
        else if(dicBounds.ContainsKey(PlayerAttributeKey.SOUL_NUM_3)){
            long fragmentNum = dicBounds[PlayerAttributeKey.SOUL_NUM_3].value;
            m_objPieceNumUpTo.GetComponent<Text>().text = "吴甲" +  plusSign(fragmentNum);
            changePiece = fragmentNum;
        }
        else{
            m_objPieceNumUpTo.GetComponent<Text>().text = "0";
            changePiece = 0;
        }
        SetValueChangeArraw(m_objValueChangeArrow3.GetComponent<Image>(), dicBounds[PlayerAttributeKey.Score].value);
        SetValueChangeArraw(m_objValueChangeArrow4.GetComponent<Image>(), changePiece);
    }
    /**
     * 关闭/清除所有界面
     * 
     **/
    public override void ClearAll()
    {

    }

    /*一系列回调---------------------------------------------------------------------------------------------------------*/

    /*
     * 关闭本界面
     */
    public void onReturnButtonClick()
    {
        GameUtil.PlaySound("UI/U02_anniu",false);
        CloseThisViewModule();
        // A positive win-streak count routes to the streak report first; otherwise the player goes
        // straight back to the hall.
        if (m_msgGameEnd.gameTypeWinStreakCount > 0) {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.StreakWinReportPanelViewModule);
        } else {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
        }
    }

    public void onChargeButtonClick()
    {
        GameUtil.PlaySound("UI/U02_anniu",false);
        // The hall is opened before the purchase event is dispatched with the charge type.
        CloseThisViewModule();
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
        GameUtil.DispatchEvent((int)SystemMessageEventEID.SME_ShowPurchaseGoldUIView, ChargeType.CHARGE_TYPE_SECONDS);
    }
    public void SetFromHeadIcon(int index)
    {
        // Head icons are loaded by numeric id from the HeadIcon resource folder. An id with no
        // matching sprite makes Resources.Load return null, which leaves the image without a
        // sprite.
        Sprite sprite = (Sprite)Resources.Load(String.Format("UI/HeadIcon/{0}", index), typeof(Sprite));
        m_HeadLevelFrom.sprite = sprite; 
    }
    public void SetToHeadIcon(int index)
    {
        Sprite sprite = (Sprite)Resources.Load(String.Format("UI/HeadIcon/{0}", index), typeof(Sprite));
        m_HeadLevelTo.sprite = sprite;
    }
    /// <summary>
    /// Picks one of three sprites by the sign of changeValue: a positive value shows up, a negative
    /// value shows down, and zero shows no change.
    /// </summary>
    public void SetValueChangeArraw(Image arrawImage,long changeValue)
    {
        String imageName = String.Empty;
        if (changeValue > 0)
        {
            imageName = "ValueUp";
        }
        else if (changeValue < 0)
        {
            imageName = "ValueDown";
        }
        else
        {
            imageName = "ValueNotChange";
        }
        Sprite sprite = (Sprite)Resources.Load(String.Format("UI/SettlePanel/{0}", imageName), typeof(Sprite));
        arrawImage.sprite = sprite;
    }
}
