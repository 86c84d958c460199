/*
 * Runs tutorial guides. Init maps each guide type to a handler. Start looks up a guide template by
 * id, works out which guide types the template's flag field enables and configures validly, and
 * calls OnStart on each matching handler. While a guide is active, the receive dispatch of the
 * socket client is blocked and the template id is recorded. End calls each handler's OnEnd, then
 * either goes straight into the guide named by NextGuideId, keeping the block, or lifts the block.
 * Init has to run before Start or End so that handlers are registered.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using NetMessageCommon;

public class GuideHandlerManager : RegisterAble<GuideType, IGuideHandler>
{
    /// <summary>
    /// Kept equal to the flag passed to the socket client. It is set in Start and cleared only when
    /// a guide with no positive NextGuideId ends.
    /// </summary>
    private bool m_blockReciveDispatch = false;
    public bool BlockReciveDispatch
    {
        get { return m_blockReciveDispatch; }
    }

    /// <summary>
    /// -1 means no guide is running.
    /// </summary>
    private int m_curGuideTemplateId = -1;
    public int CurGuideTemplateId
    {
        get { return m_curGuideTemplateId; }
    }

    public void Init()
    {
        // The key set has to cover every type that CheckGuideType can return, because Start and
        // End look handlers up by those types.
        this.register(GuideType.GuideTypeTalk, new TalkGuideHandler());
        this.register(GuideType.GuideTypeMask, new MaskGuideHandler());
        this.register(GuideType.GuideTypeHint, new HintGuideHandler());
        this.register(GuideType.GuideTypeDialog, new DialogGuideHandler());
    }

    public void Start(int guideTemplateId)
    {
        //2. 通知监听引导的对象开始处理        
        LogUtil.Info("Guide start. guideTemplateId = " + guideTemplateId);
        var guideTemplate = LocalModels.LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements().Find(
            p => p.Id == guideTemplateId);

        // Handlers start in the order System.Enum.GetValues returns the GuideType members, which
        // is ascending value order.
        var guideTypeList = CheckGuideType(guideTemplate);
        foreach (var guideType in guideTypeList)
        {
            var handler = this.getByKey(guideType);
            if (handler == null)
            {
                LogUtil.Error("GuideType's Handle didn't find. guideTemplateId = " + guideTemplateId + " GuideType = " + guideType);
            }

            LogUtil.Info("guide start. guideTemplateId = " + guideTemplateId + " GuideType = " + guideType);
            handler.OnStart(guideTemplate);
        }

        // The flags are set only after every handler has started, and they stay on until End
        // decides no next guide follows.
        m_blockReciveDispatch = true;
        m_curGuideTemplateId = guideTemplateId;
        GameUtil.setSocketClientBlockReciveDispatch(true);
    }

    public void End(int guideTemplateId)
    {
        var curGuideTemplate = LocalModels.LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements().Find(
            p => p.Id == guideTemplateId);

        LogUtil.Info("Guide end. guideTemplateId = " + guideTemplateId);

        // End recomputes the types from the template, so it reaches the same handlers that Start
        // did as long as the template data has not changed.
        var guideTypeList = CheckGuideType(curGuideTemplate);
        foreach (var guideType in guideTypeList)
        {
            var handler = this.getByKey(guideType);
            if (handler == null)
            {
                LogUtil.Error("GuideType's Handle didn't find. guideTemplateId = " + guideTemplateId + " GuideType = " + guideType);
            }

            LogUtil.Info("guide start. guideTemplateId = " + guideTemplateId + " GuideType = " + guideType);
            handler.OnEnd(curGuideTemplate);
        }

        // Reset before chaining, so that Start records the next guide's id. Example: End(5) with
        // NextGuideId 6 calls Start(6), the block stays on and the current id becomes 6; End(6)
        // with NextGuideId 0 leaves the id at -1 and clears both block flags.
        m_curGuideTemplateId = -1;
        if (curGuideTemplate.NextGuideId > 0)
        {
            this.Start(curGuideTemplate.NextGuideId);
        }
        else
        {
            m_blockReciveDispatch = false;
            GameUtil.setSocketClientBlockReciveDispatch(false);
        }
    }

    /// <summary>
    /// A type is chosen when its integer value shares at least one bit with the template's
    /// GuideType and the template passes validation for that type. Any enum member whose value is 0
    /// can never match. A type that fails validation is dropped after its error is logged, and the
    /// guide still runs with the types that remain.
    /// </summary>
    private List<GuideType> CheckGuideType(LocalModels.Bean.Guide_Guide guideTemplate)
    {
        List<GuideType> guideTypeList = new List<GuideType>();
        foreach (GuideType guideType in System.Enum.GetValues(typeof(GuideType)))
        {
            if ((guideTemplate.GuideType & (int)guideType) != 0)
            {
                if (CheckGuideTemplateValidity(guideTemplate, guideType))
                {
                    guideTypeList.Add(guideType);
                }
            }
        }
        return guideTypeList;
    }

    private bool IsNeedAdjustGuideType(GuideType guideType)
    {
        return guideType == GuideType.GuideTypeMask || guideType == GuideType.GuideTypeHint;
    }

    private bool CheckGuideTemplateValidity(LocalModels.Bean.Guide_Guide guideTemplate, GuideType guideType)
    {
        // All checks for the type still run after one fails, so every configuration problem gets
        // logged; any single failure makes the result false.
        var isValid = true;
        switch (guideType)
        {
            case GuideType.GuideTypeTalk:
                {
                    if (string.IsNullOrEmpty(guideTemplate.TalkContext))
                    {
                        LogUtil.Error("TalkContext must fill in. GuideTemplateId = " + guideTemplate.Id);
                        isValid = false;
                    }
                }
                break;
            case GuideType.GuideTypeMask:
                {
                    // A mask needs a target: a UI panel name, a positive action card id, or both.
                    if (string.IsNullOrEmpty(guideTemplate.MaskUIPanelName)
                        && guideTemplate.MaskActionCardId <= 0)
                    {
                        LogUtil.Error("MaskUIPanelName or MaskActionCardId must fill in. GuideTemplateId = " + guideTemplate.Id);
                        isValid = false;
                    }

                    // A positive card id marks a card mask. A panel name or node name set
                    // alongside it is reported as a conflict and makes the template invalid.
                    if (guideTemplate.MaskActionCardId > 0)
                    {
                        if (!guideTemplate.MaskUIPanelName.Equals(string.Empty)
                            || !guideTemplate.MaskUINodeName.Equals(string.Empty))
                        {
                            LogUtil.Error("MaskType config in GuideTemplate is conflict. id = " + guideTemplate.Id +
                                " recognize MaskType = " + GameObjectType.GameObjectTypeCard);
                            isValid = false;
                        }
                    }
                }
                break;
            case GuideType.GuideTypeHint:
                {
                    // A hint is valid when at least one of its three target lists is non-empty.
                    if (guideTemplate.HintActionCardIds.Length == 0
                        && guideTemplate.HintGameObjectInSceneNames.Length == 0
                        && guideTemplate.HintUINodeNames.Length == 0)
                    {
                        LogUtil.Error("HintActionCardIds or HintGameObjectInSceneNames or HintUINodeNames must fill in. GuideTemplateId = " + guideTemplate.Id);
                        isValid = false;
                    }
                }
                break;
            case GuideType.GuideTypeDialog:
                {
                    // Title and detail are checked separately, so a template missing both logs two
                    // errors.
                    if (string.IsNullOrEmpty(guideTemplate.DialogContentTitle))
                    {
                        LogUtil.Error("DialogContentTitle must fill in. GuideTemplateId = " + guideTemplate.Id);
                        isValid = false;
                    }

                    if (string.IsNullOrEmpty(guideTemplate.DialogContentDetail))
                    {
                        LogUtil.Error("DialogContentDetail must fill in. GuideTemplateId = " + guideTemplate.Id);
                        isValid = false;
                    }
                }
                break;
            // Any guide type without a case here is rejected, so a new GuideType also needs a
            // validation case before its handler can ever run.
            default:
                {
                    isValid = false;
                    LogUtil.Error("GuideType didn't implement valid code. id = " + guideTemplate.Id + " GuideType = " + guideType);
                }
                break;
        }

        return isValid;
    }
}
