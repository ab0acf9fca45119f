/*
 * Builds a sine-wave card layout from the editor's context menu. CreateCards cuts the cards and
 * the angle range into splitTo stacks. Each stack's group places cards along x by progress and
 * along y by the sine of the interpolated angle, and can tilt them.
 */
using System;
using UnityEngine;

public class SineSpawner : MonoBehaviour
{
	private Vector3 getCardPos(float sAngle, float eAngle, int tCards, int cardNr, int currZ, int groupId)
	{
		float groupWidth = distance / splitTo;
		// CreateStack makes cardCount+1 cards, so progress reaches 1 and a stack's last card
		// shares x and angle with the next stack's first.
		float progress = (float)cardNr / tCards;
		float angle = Mathf.Lerp(sAngle, eAngle, progress) * Mathf.Deg2Rad;
		// x starts at groupWidth rather than zero because groupId counts from 1; with distance 2
		// and splitTo 2, the stacks cover x 1 to 2 and 2 to 3.
		return new Vector3(groupWidth * groupId + groupWidth * progress, groupWidth * Mathf.Sin(angle) * stretch, currZ);
	}

	private Quaternion getCardRot(float sAngle, float eAngle, int tCards, int cardNr, int currZ)
	{
		float progress = (float)cardNr / tCards;
		float angle = Mathf.Lerp(sAngle, eAngle, progress);
		float sine = Mathf.Sin(angle * Mathf.Deg2Rad);
		// Cards tilt by -angle where the sine is positive and by angle elsewhere.
		return Quaternion.Euler(0f, 0f, (sine <= 0f) ? angle : (-angle));
	}

	public void CreateStack(float sAngle, float eAngle, int cardCount, int groupId)
	{
		CardBrush brush = GetComponent<CardBrush>();
		GameObject group = Instantiate(brush.cardGroupPrefab) as GameObject;
		int z = cardCount * 2;
		for (int i = 0; i < cardCount + 1; i++)
		{
			GameObject card = Instantiate(brush.cardPrefab) as GameObject;
			card.name = "Card " + i;
			card.transform.parent = group.transform;
			card.transform.localPosition = getCardPos(sAngle, eAngle, cardCount, i, z, groupId);
			if (rotateCards)
			{
				card.transform.localRotation = getCardRot(sAngle, eAngle, cardCount, i, z);
			}
			z -= 2;
		}
	}

	[ContextMenu("CreateCards")]
	public void CreateCards()
	{
		for (int i = 1; i <= splitTo; i++)
		{
			float sAngle = Mathf.Lerp(startAngle, endAngle, (float)(i - 1) / splitTo);
			float eAngle = Mathf.Lerp(startAngle, endAngle, (float)i / splitTo);
			CreateStack(sAngle, eAngle, cards * i / splitTo - cards * (i - 1) / splitTo, i);
		}
	}

	public int startAngle;

	public int endAngle;

	public bool rotateCards;

	public int cards = 5;

	public float distance = 2f;

	public float stretch = 1f;

	public int splitTo = 1;
}
