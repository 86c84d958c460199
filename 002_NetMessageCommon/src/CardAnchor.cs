/*
 * Tracks one card slot in the scene: a GameObject anchor with its position index, an optional
 * shadow child, and at most one mounted CardAvatarAsset. Set must run first to bind the anchor and
 * find its shadow. Mount and Release keep the slot and the asset pointing at each other, and Mount
 * moves an asset off its previous anchor.
 */
using System;
using GameLogic;
using UnityEngine;


/// <summary>
/// CardAnchor means the position of a card
/// </summary>
public class CardAnchor
{
	public CardAnchor()
	{
	}

	public GameObject Anchor
	{
		get { return m_anchor; }
	}

	public CardAvatarAsset CardAvatarAsset
	{
		get { return m_cardAvatarAsset; }
		set { m_cardAvatarAsset  = value;}
	}

	public int Index
	{
		get { return m_index; }
	}

	public bool Occupied
	{
		get
		{
			return m_occupied;
		}
	}

	public void Set(GameObject anchor, int index)
	{
		m_anchor = anchor;
		m_shadow = GameUtil.FindGameObjectByName(m_anchor, "PG_CardInHandShadow");
		// A hand slot's shadow is searched first, then a capture slot's shadow; if neither exists,
		// every shadow call is skipped.
		if (!m_shadow)
			m_shadow = GameUtil.FindGameObjectByName(m_anchor, "PG_CardInCaptureShadow");
		m_index = index;
		TurnOnOffStaticShadow(false);
	}

	public void Destory()
	{
		GameUtil.DestoryAllChildren(Anchor, "Gaget");
		m_anchor = null;
		m_shadow = null;
	}

	public bool IsCanUseStaticShadow()
	{
		// Unity's object-to-bool conversion is false both for null and for a destroyed shadow
		// object.
		return (bool)m_shadow;
	}

	public void TurnOnOffStaticShadow(bool onOff)
	{
		if (!IsCanUseStaticShadow()) return;

		MeshRenderer meshRenderer = m_shadow.GetComponent<MeshRenderer>();
		meshRenderer.enabled = onOff;
	}

	public void Mount(CardAvatarAsset cardAvatarAsset)
	{
		if (Occupied)
		{
			throw new Exception("Has occupied before");
		}
		
		m_occupied = true;
		if (cardAvatarAsset.CardAnchor != null)
		{
			// The old anchor must be released before this one is linked, or the asset would still
			// be held by two slots.
			cardAvatarAsset.CardAnchor.Release(cardAvatarAsset);
		}
		cardAvatarAsset.CardAnchor = this;
		m_cardAvatarAsset = cardAvatarAsset;
	}

	public void Release(CardAvatarAsset cardAvatarAsset)
	{
		if (!Occupied)
		{
			throw new Exception("Has not occupied before");
		}
		
		// A null stored asset passes this check, so an occupied slot with no recorded asset can be
		// released by any caller.
		if (m_cardAvatarAsset != null && (m_cardAvatarAsset != cardAvatarAsset))
		{
			throw new Exception("Not occupied by this CardAvatarAsset");
		}
		
		m_occupied = false;
		cardAvatarAsset.CardAnchor = null;
		m_cardAvatarAsset = null;
	}

	private GameObject m_anchor;
	private CardAvatarAsset m_cardAvatarAsset;
	private int m_index;
	private GameObject m_shadow;
	private bool m_occupied;
}
