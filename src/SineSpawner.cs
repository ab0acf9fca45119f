using System;
using UnityEngine;

public class SineSpawner : MonoBehaviour
{
	private Vector3 getCardPos(float sAngle, float eAngle, int tCards, int cardNr, int currZ, int groupId)
	{
		float groupWidth = this.distance / (float)this.splitTo;
		float progress = (float)cardNr / (float)tCards;
		float angle = Mathf.Lerp(sAngle, eAngle, progress) * 0.017453292f;
		return new Vector3(groupWidth * (float)groupId + groupWidth * progress, groupWidth * Mathf.Sin(angle) * this.stretch, (float)currZ);
	}

	private Quaternion getCardRot(float sAngle, float eAngle, int tCards, int cardNr, int currZ)
	{
		float progress = (float)cardNr / (float)tCards;
		float angle = Mathf.Lerp(sAngle, eAngle, progress);
		float sine = Mathf.Sin(angle * 0.017453292f);
		return Quaternion.Euler(0f, 0f, (sine <= 0f) ? angle : (-angle));
	}

	public void CreateStack(float sAngle, float eAngle, int cardCount, int groupId)
	{
		CardBrush brush = base.GetComponent<CardBrush>();
		GameObject group = UnityEngine.Object.Instantiate(brush.cardGroupPrefab) as GameObject;
		int z = cardCount * 2;
		for (int i = 0; i < cardCount + 1; i++)
		{
			GameObject card = UnityEngine.Object.Instantiate(brush.cardPrefab) as GameObject;
			card.name = "Card " + i;
			card.transform.parent = group.transform;
			card.transform.localPosition = this.getCardPos(sAngle, eAngle, cardCount, i, z, groupId);
			if (this.rotateCards)
			{
				card.transform.localRotation = this.getCardRot(sAngle, eAngle, cardCount, i, z);
			}
			z -= 2;
		}
	}

	[ContextMenu("CreateCards")]
	public void CreateCards()
	{
		for (int i = 1; i <= this.splitTo; i++)
		{
			float sAngle = Mathf.Lerp((float)this.startAngle, (float)this.endAngle, (float)(i - 1) / (float)this.splitTo);
			float eAngle = Mathf.Lerp((float)this.startAngle, (float)this.endAngle, (float)i / (float)this.splitTo);
			this.CreateStack(sAngle, eAngle, this.cards * i / this.splitTo - this.cards * (i - 1) / this.splitTo, i);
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
