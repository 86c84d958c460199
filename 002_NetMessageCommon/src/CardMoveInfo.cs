/*
 * Holds one card move: start and end points, source and target position types, the target anchor
 * and the face-up state at each end.
 */
using UnityEngine;

public class CardMoveInfo
{
    public Vector3 m_fromPos;
    public Vector3 m_toPos;

    public NetMessageCommon.CardPositionType m_sourceCardPositionType;
    public NetMessageCommon.CardPositionType m_targetCardPositionType;

    public CardAnchor m_targetCardAnchor;

    //代表卡牌在原始位置上，是否是显示正面
    public bool m_sourcePositionShowFace;
    
    //代表卡牌在目标位置上，是否是显示正面
    public bool m_targetPositionShowFace;
}
