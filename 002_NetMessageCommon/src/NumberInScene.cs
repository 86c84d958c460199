/*
 * Shows an integer as digit sprites on up to nine children named PG_Number1 to PG_Number9, slot 1
 * being the ones digit. Awake collects the slots, null where a child is missing, and hides them;
 * SetNumber fills and shows only the digits the number needs.
 */
using System.Collections.Generic;
using UnityEngine;

public class NumberInScene : MonoBehaviour
{

	private int m_number;
	private List<GameObject> m_gameObjectNumbers = new List<GameObject>();
	
	public int Number
	{
		get
		{
			return m_number;
		}
	}

	public void SetNumber(int number)
	{
		m_number = number;
		// Indexes nine list entries, so Awake must have run before this call.
		for (int numberIndex = 1; numberIndex <= 9; numberIndex++)
		{
			if (m_gameObjectNumbers[numberIndex-1])
			{
				int temp = number % (int)System.Math.Pow(10.0, numberIndex);
				int divisor = (int)System.Math.Pow(10.0, numberIndex - 1);
				int x = (numberIndex-1) == 0 ? temp : temp / divisor;
                // Slot 1 always shows, and a higher slot shows only when the number reaches its
                // place value, which hides leading zeros: for 305, slot 2 shows 305 % 100 / 10 =
                // 0, slot 3 shows 3, and slot 4 hides because 305 < 1000.
                if (numberIndex == 1 || number >= divisor)
                {
                    NumberAvatarHelper numberAvatarHelper = new NumberAvatarHelper();
                    numberAvatarHelper.SetDataByTpFrame(x, m_gameObjectNumbers[numberIndex-1], TPFrameName.DealerNumberInScene);
                    m_gameObjectNumbers[numberIndex-1].SetActive(true);
                }
				else
                {
					m_gameObjectNumbers[numberIndex-1].SetActive(false);
                }
			}
		}
	}
	private void Awake()
	{
		for (int numberIndex = 1; numberIndex <= 9; numberIndex++)
		{
			GameObject gameObjectNumber = GameUtil.FindGameObjectByName(gameObject, string.Format("PG_Number{0:D1}", numberIndex));
			if (gameObjectNumber)
			{
				m_gameObjectNumbers.Add(gameObjectNumber);
				gameObjectNumber.SetActive(false);
			}
			else
			{
				m_gameObjectNumbers.Add(null);
			}
		}
	}
	private void OnDestroy()
	{
		for (int numberIndex = 1; numberIndex <= 9; numberIndex++)
		{
			if (m_gameObjectNumbers[numberIndex - 1] != null)
				m_gameObjectNumbers[numberIndex - 1] = null;
		}
		m_gameObjectNumbers.Clear();
	}
}
