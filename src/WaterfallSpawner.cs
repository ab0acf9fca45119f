/*
 * Builds arc-shaped card groups from the editor's context menu. CreateCards cuts the cards and the
 * angle range into splitTo stacks. Each stack places cardCount+1 cards around its group's origin
 * at radius distance*scale, and each group sits 1/splitTo further along z.
 */
using System;
using UnityEngine;

public class WaterfallSpawner : MonoBehaviour
{
	private Vector3 getCardPos(float sAngle, float eAngle, int tCards, int cardNr, int currZ)
	{
		// The float cast keeps the division fractional: 5 cards in 1 stack give scale 0.2, so
		// distance 2 gives a radius of 0.4.
		float scale = (float)splitTo / cards;
		float angle = Mathf.Lerp(sAngle, eAngle, (float)cardNr / tCards) * Mathf.Deg2Rad;
		// The stretch values multiply the angle, which changes how fast each axis cycles rather
		// than its extent.
		return new Vector3(distance * scale * Mathf.Sin(angle * xStretch), distance * scale * Mathf.Cos(angle * yStretch), currZ);
	}

	public void CreateStack(float sAngle, float eAngle, int cardCount, int groupId)
	{
		CardBrush brush = GetComponent<CardBrush>();
		GameObject group = Instantiate(brush.cardGroupPrefab) as GameObject;
		group.transform.localPosition += new Vector3(0f, 0f, 1f / splitTo * groupId);
		int z = cardCount * 2;
		for (int i = 0; i < cardCount + 1; i++)
		{
			GameObject card = Instantiate(brush.cardPrefab) as GameObject;
			card.name = "Card " + i;
			card.transform.parent = group.transform;
			card.transform.localPosition = getCardPos(sAngle, eAngle, cardCount, i, z);
			z -= 2;
		}
	}

	[ContextMenu("CreateCards")]
	public void CreateCards()
	{
		for (int i = 1; i <= splitTo; i++)
		{
			CreateStack(Mathf.Lerp(startAngle, endAngle, (float)(i - 1) / splitTo), Mathf.Lerp(startAngle, endAngle, (float)i / splitTo), cards * i / splitTo - cards * (i - 1) / splitTo, i);
		}
	}

	public int startAngle;

	public int endAngle;

	public int cards = 5;

	public float distance = 2f;

	public float xStretch = 1f;

	public float yStretch = 1f;

	public int splitTo = 1;
}
