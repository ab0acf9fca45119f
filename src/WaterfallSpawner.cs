using System;
using UnityEngine;

public class WaterfallSpawner : MonoBehaviour
{
	private Vector3 getCardPos(float sAngle, float eAngle, int tCards, int cardNr, int currZ)
	{
		float scale = (float)this.splitTo / (float)this.cards;
		float angle = Mathf.Lerp(sAngle, eAngle, (float)cardNr / (float)tCards) * 0.017453292f;
		return new Vector3(this.distance * scale * Mathf.Sin(angle * this.xStretch), this.distance * scale * Mathf.Cos(angle * this.yStretch), (float)currZ);
	}

	public void CreateStack(float sAngle, float eAngle, int cardCount, int groupId)
	{
		CardBrush brush = base.GetComponent<CardBrush>();
		GameObject group = UnityEngine.Object.Instantiate(brush.cardGroupPrefab) as GameObject;
		group.transform.localPosition += new Vector3(0f, 0f, 1f / (float)this.splitTo * (float)groupId);
		int z = cardCount * 2;
		for (int i = 0; i < cardCount + 1; i++)
		{
			GameObject card = UnityEngine.Object.Instantiate(brush.cardPrefab) as GameObject;
			card.name = "Card " + i;
			card.transform.parent = group.transform;
			card.transform.localPosition = this.getCardPos(sAngle, eAngle, cardCount, i, z);
			z -= 2;
		}
	}

	[ContextMenu("CreateCards")]
	public void CreateCards()
	{
		for (int i = 1; i <= this.splitTo; i++)
		{
			this.CreateStack(Mathf.Lerp((float)this.startAngle, (float)this.endAngle, (float)(i - 1) / (float)this.splitTo), Mathf.Lerp((float)this.startAngle, (float)this.endAngle, (float)i / (float)this.splitTo), this.cards * i / this.splitTo - this.cards * (i - 1) / this.splitTo, i);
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
