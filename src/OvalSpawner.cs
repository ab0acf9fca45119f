using System;
using UnityEngine;

public class OvalSpawner : MonoBehaviour
{
	private Vector3 getCardPos(int cardNr, int currZ)
	{
		float angle = Mathf.Lerp((float)this.angleStart, (float)this.angleEnd, (float)cardNr / (float)this.cards) * 0.017453292f;
		return new Vector3(this.distance * Mathf.Sin(angle) * this.xStretch, this.distance * Mathf.Cos(angle) * this.yStretch, (float)currZ);
	}

	[ContextMenu("CreateCards")]
	public void CreateCards()
	{
		CardBrush brush = base.GetComponent<CardBrush>();
		GameObject group = UnityEngine.Object.Instantiate(brush.cardGroupPrefab) as GameObject;
		int z = this.cards * 2;
		for (int i = 0; i < this.cards + 1; i++)
		{
			GameObject card = UnityEngine.Object.Instantiate(brush.cardPrefab) as GameObject;
			card.name = "Card " + i;
			card.transform.parent = group.transform;
			card.transform.localPosition = this.getCardPos(i, (this.evenOneInfront && i % 2 == 0) ? ((int)((double)this.cards * 0.5 - (double)z-- - 1.0)) : z);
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
