/*
 * Builds a straight card stack from the editor's context menu. Each card steps by xSpacing and
 * ySpacing, alternate cards shift by plus or minus xVariation and yVariation, and z falls by 2 per
 * card.
 */
using System;
using UnityEngine;

public class StackSpawner : MonoBehaviour
{
	[ContextMenu("CreateCards")]
	public void CreateCards()
	{
		CardBrush brush = GetComponent<CardBrush>();
		GameObject group = Instantiate(brush.cardGroupPrefab) as GameObject;
		int z = cards * 2;
		for (int i = 0; i < cards; i++)
		{
			GameObject card = Instantiate(brush.cardPrefab) as GameObject;
			card.transform.parent = group.transform;
			card.name = "Card " + i;
			if (invertVariation)
			{
				// Rotation matches in both branches: alternating plus and minus rotVariation when
				// rotVariationOn is set, otherwise rotVariation for every card.
				float angle = (i % 2 == 0) ? rotVariation : (-rotVariation);
				card.transform.localRotation = Quaternion.Euler(0f, 0f, (!rotVariationOn) ? rotVariation : angle);
				card.transform.localPosition = new Vector3(i * xSpacing + ((i % 2 == 0) ? xVariation : (-xVariation)), i * ySpacing + ((i % 2 == 0) ? yVariation : (-yVariation)), z);
			}
			else
			{
				float angle = (i % 2 == 0) ? rotVariation : (-rotVariation);
				card.transform.localRotation = Quaternion.Euler(0f, 0f, (!rotVariationOn) ? rotVariation : angle);
				// Here even cards take the negative offset, so xVariation 0.1 with xSpacing 0 puts
				// cards 0 and 1 at x -0.1 and 0.1.
				card.transform.localPosition = new Vector3(i * xSpacing + ((i % 2 != 0) ? xVariation : (-xVariation)), i * ySpacing + ((i % 2 != 0) ? yVariation : (-yVariation)), z);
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
