/*
 * Builds fan-shaped card layouts from the editor's context menu. CreateCards cuts the card count
 * and the angle range into splitTo stacks, and CreateStack makes one group per stack. Each card
 * sits under its own rotated root, so its offset along the root's y swings it around the root's
 * origin.
 */
using System;
using UnityEngine;

public class FanSpawner : MonoBehaviour
{
	private Vector3 getCardPos(int currZ)
	{
		return new Vector3(0f, 0.24f, currZ);
	}

	private Quaternion getCardRot(int cardNr, int totalCards, float sAngle, float eAngle)
	{
		return Quaternion.Euler(0f, 0f, Mathf.Lerp(sAngle, eAngle, (float)cardNr / totalCards));
	}

	private void CreateStack(float sAngle, float eAngle, int cardCount, int groupId)
	{
		CardBrush brush = GetComponent<CardBrush>();
		GameObject group = Instantiate(brush.cardGroupPrefab) as GameObject;
		int z = cardCount * 2;
		int cardIndex = 0;
		// Stacks sit 1/splitTo apart on z, so with splitTo 2, stacks 1 and 2 move by 0.5 and 1.
		group.transform.localPosition += new Vector3(0f, 0f, 1f / splitTo * groupId);
		for (int i = 0; i < cardCount; i++)
		{
			GameObject cardRoot = new GameObject("CardRoot" + cardIndex);
			GameObject card = Instantiate(brush.cardPrefab) as GameObject;
			cardRoot.transform.parent = group.transform;
			card.transform.parent = cardRoot.transform;
			card.name = "Card " + cardIndex;
			card.transform.localPosition = getCardPos(z);
			// The fraction i/cardCount never reaches 1, so a stack's last card stops short of
			// eAngle, which is where the next stack begins.
			cardRoot.transform.localRotation = getCardRot(i, cardCount, sAngle, eAngle);
			if (centralRotOnly)
			{
				card.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
			}
			if (invertCardRot)
			{
				float zRot = card.transform.localEulerAngles.z;
				card.transform.localRotation = Quaternion.Euler(0f, 0f, zRot + 180f);
			}
			card.transform.localPosition = new Vector3(0f, radious, z);
			z -= 2;
			cardIndex++;
		}
	}

	[ContextMenu("CreateCards")]
	public void CreateCards()
	{
		for (int i = 1; i <= splitTo; i++)
		{
			// Integer division spreads the remainder: 5 cards over 2 stacks gives 5*1/2-5*0/2 = 2,
			// then 5*2/2-5*1/2 = 3.
			CreateStack(Mathf.Lerp(startAngle, endAngle, (float)(i - 1) / splitTo), Mathf.Lerp(startAngle, endAngle, (float)i / splitTo), cards * i / splitTo - cards * (i - 1) / splitTo, i);
		}
	}

	public float radious;

	public int endAngle;

	public bool invertCardRot;

	public int cards = 5;

	public int startAngle = 90;

	public int splitTo = 1;

	public bool centralRotOnly = true;
}
