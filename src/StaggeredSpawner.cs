using System;
using UnityEngine;

public class StaggeredSpawner : MonoBehaviour
{
	[ContextMenu("CreateCards")]
	public void CreateCards()
	{
		CardBrush brush = base.GetComponent<CardBrush>();
		GameObject group = UnityEngine.Object.Instantiate(brush.cardGroupPrefab) as GameObject;
		int z = this.width * this.height * 2;
		int cardIndex = 0;
		for (int i = 0; i < this.height; i++)
		{
			for (int j = 0; j < this.width - i % 2; j++)
			{
				GameObject card = UnityEngine.Object.Instantiate(brush.cardPrefab) as GameObject;
				card.transform.parent = group.transform;
				card.name = "Card " + cardIndex;
				card.transform.localPosition = new Vector3(((float)j + (float)i * 0.5f) * this.xSpacing, (float)i * this.ySpacing, (float)z);
				z -= 2;
				cardIndex++;
			}
		}
	}

	public int width = 5;

	public int height = 2;

	public float xSpacing = 1.2f;

	public float ySpacing = 1f;
}
