/*
 * Builds a staggered grid from the editor's context menu. Even rows hold width cards, odd rows
 * hold one fewer and shift half a spacing, and z falls by 2 per card.
 */
using System;
using UnityEngine;

public class StaggeredSpawner : MonoBehaviour
{
	[ContextMenu("CreateCards")]
	public void CreateCards()
	{
		CardBrush brush = GetComponent<CardBrush>();
		GameObject group = Instantiate(brush.cardGroupPrefab) as GameObject;
		int z = width * height * 2;
		int cardIndex = 0;
		for (int i = 0; i < height; i++)
		{
			// Width 5 and height 2 give 5 then 4 cards, 9 in all, with the last at z 4.
			for (int j = 0; j < width - i % 2; j++)
			{
				GameObject card = Instantiate(brush.cardPrefab) as GameObject;
				card.transform.parent = group.transform;
				card.name = "Card " + cardIndex;
				card.transform.localPosition = new Vector3((j + i * 0.5f) * xSpacing, i * ySpacing, z);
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
