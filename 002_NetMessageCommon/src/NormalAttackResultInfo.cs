/*
 * Holds the outcome of one normal attack: a result code, two transfer ids, the left and right
 * cards, and the card avatars in each role the attack involves.
 */
using GameLogic;

public class NormalAttackResultInfo
{
    public int normalFightResult;
    public int passiveSkillCardTransferId;
    public int captureCardTransferId;
    public GameLogic.Card cardLeft;
    public GameLogic.Card cardRight;
    public CardAvatarAsset cardAvatarAssetLeft;
    public CardAvatarAsset cardAvatarAssetRight;
    public CardAvatarAsset cardAvatarAssetAttacker;
    public CardAvatarAsset cardAvatarAssetDefender;
    public CardAvatarAsset cardAvatarAssetUsePassiveSkill;
    public CardAvatarAsset cardAvatarAssetPassiveSkillAttacked;
    public CardAvatarAsset cardAvatarAssetCaptured;

    public NormalAttackResultInfo()
    {
    }
}
