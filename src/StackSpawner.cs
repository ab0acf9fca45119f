using System;
using UnityEngine;

public class StackSpawner : MonoBehaviour
{
	[ContextMenu("CreateCards")]
	public void CreateCards()
	{
		CardBrush brush = base.GetComponent<CardBrush>();
		GameObject group = UnityEngine.Object.Instantiate(brush.cardGroupPrefab) as GameObject;
		int z = this.cards * 2;
		for (int i = 0; i < this.cards; i++)
		{
			GameObject card = UnityEngine.Object.Instantiate(brush.cardPrefab) as GameObject;
			card.transform.parent = group.transform;
			card.name = "Card " + i;
			if (this.invertVariation)
			{
				float angle = (float)((i % 2 == 0) ? this.rotVariation : (-this.rotVariation));
				card.transform.localRotation = Quaternion.Euler(0f, 0f, (!this.rotVariationOn) ? ((float)this.rotVariation) : angle);
				card.transform.localPosition = new Vector3((float)i * this.xSpacing + ((i % 2 == 0) ? this.xVariation : (-this.xVariation)), (float)i * this.ySpacing + ((i % 2 == 0) ? this.yVariation : (-this.yVariation)), (float)z);
			}
			else
			{
				float angle = (float)((i % 2 == 0) ? this.rotVariation : (-this.rotVariation));
				card.transform.localRotation = Quaternion.Euler(0f, 0f, (!this.rotVariationOn) ? ((float)this.rotVariation) : angle);
				card.transform.localPosition = new Vector3((float)i * this.xSpacing + ((i % 2 != 0) ? this.xVariation : (-this.xVariation)), (float)i * this.ySpacing + ((i % 2 != 0) ? this.yVariation : (-this.yVariation)), (float)z);
			}
			z -= 2;
		}
	}

	public float xSpacing;

	public int rotVariation;

	public float yVariation;

	public float xVariation;

	public bool invertVariation;

	public int cards = 5;

	public float ySpacing = 0.05f;

	public bool rotVariationOn = true;
}
