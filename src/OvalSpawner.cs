/*
 * Places cards+1 cards along an elliptical arc from angleStart to angleEnd, measured from +y
 * toward +x. xStretch and yStretch scale each axis, and z falls by 2 per card.
 */
using System;
using UnityEngine;

public class OvalSpawner : MonoBehaviour
{
	private Vector3 getCardPos(int cardNr, int currZ)
	{
		float angle = Mathf.Lerp(angleStart, angleEnd, (float)cardNr / cards) * Mathf.Deg2Rad;
		return new Vector3(distance * Mathf.Sin(angle) * xStretch, distance * Mathf.Cos(angle) * yStretch, currZ);
	}

	[ContextMenu("CreateCards")]
	public void CreateCards()
	{
		CardBrush brush = GetComponent<CardBrush>();
		GameObject group = Instantiate(brush.cardGroupPrefab) as GameObject;
		int z = cards * 2;
		for (int i = 0; i < cards + 1; i++)
		{
			GameObject card = Instantiate(brush.cardPrefab) as GameObject;
			card.name = "Card " + i;
			card.transform.parent = group.transform;
			// With evenOneInfront and 5 cards, even indices get z values -8, -3 and 1, against 7,
			// 2 and -3 for odd ones.
			card.transform.localPosition = getCardPos(i, (evenOneInfront && i % 2 == 0) ? (int)(cards * 0.5 - z-- - 1.0) : z);
			z -= 2;
		}
	}

	public int angleStart;

	public int angleEnd;

	public bool evenOneInfront;

	public int cards = 5;

	public float distance = 2f;

	public float xStretch = 1f;

	public float yStretch = 1f;
}
