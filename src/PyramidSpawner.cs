/*
 * Builds a triangular card layout from the editor's context menu. Rows shrink by one card each, or
 * grow from one when invert is set. Each row shifts half a spacing to sit over the gaps below it,
 * and pyramidAngle turns which way the rows stack.
 */
using System;
using UnityEngine;

public class PyramidSpawner : MonoBehaviour
{
	private bool isInRow(int x, int y)
	{
		bool result = false;
		if (!invert)
		{
			// With width 5, rows 0 and 1 hold 5 and 4 cards; any row y at or past width is empty.
			result = x < width - y;
		}
		else
		{
			result = x < y + 1;
		}
		return result;
	}

	private Vector3 getCardPos(int x, int y, int currZ)
	{
		switch (pyramidAngle)
		{
		// Sideways layouts put cards 0.42 apart along y and rows 1.2*ySpacing apart along x.
		case Direction.right:
			if (!invert)
			{
				return new Vector3(y * ySpacing * 1.2f, (x + y * 0.5f) * 0.42f, currZ);
			}
			// Inverted rows shift by (height - y)/2 instead, so the shift shrinks as the rows
			// grow.
			return new Vector3(y * ySpacing * 1.2f, (x + (height - y) * 0.5f) * 0.42f, currZ);
		case Direction.down:
			if (!invert)
			{
				return new Vector3((x + y * 0.5f) * xSpacing, y * -ySpacing, currZ);
			}
			return new Vector3((x + (height - y) * 0.5f) * xSpacing, y * -ySpacing, currZ);
		case Direction.left:
			if (!invert)
			{
				return new Vector3(y * -ySpacing * 1.2f, (x + y * 0.5f) * 0.42f, currZ);
			}
			return new Vector3(y * -ySpacing * 1.2f, (x + (height - y) * 0.5f) * 0.42f, currZ);
		// up falls through to here, stacking rows upward.
		default:
			if (!invert)
			{
				return new Vector3((x + y * 0.5f) * xSpacing, y * ySpacing, currZ);
			}
			return new Vector3((x + (height - y) * 0.5f) * xSpacing, y * ySpacing, currZ);
		}
	}

	[ContextMenu("CreateCards")]
	public void CreateCards()
	{
		CardBrush brush = GetComponent<CardBrush>();
		GameObject group = Instantiate(brush.cardGroupPrefab) as GameObject;
		int z = width * height * 2;
		int cardIndex = 0;
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; isInRow(x, y); x++)
			{
				GameObject card = Instantiate(brush.cardPrefab) as GameObject;
				card.transform.parent = group.transform;
				card.name = "Card " + cardIndex;
				card.transform.localPosition = getCardPos(x, y, z);
				cardIndex++;
				z -= 2;
			}
		}
	}

	public Direction pyramidAngle;

	public bool invert;

	public int width = 5;

	public int height = 2;

	public float xSpacing = 0.3f;

	public float ySpacing = 0.1f;

	public enum Direction
	{
		up,
		down,
		left,
		right
	}
}
