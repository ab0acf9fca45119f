using System;
using UnityEngine;

public class PyramidSpawner : MonoBehaviour
{
	private bool isInRow(int x, int y)
	{
		bool result = false;
		if (!this.invert)
		{
			result = x < this.width - y;
		}
		else
		{
			result = x < y + 1;
		}
		return result;
	}

	private Vector3 getCardPos(int x, int y, int currZ)
	{
		switch (this.pyramidAngle)
		{
		case PyramidSpawner.Direction.right:
			if (!this.invert)
			{
				return new Vector3((float)y * this.ySpacing * 1.2f, ((float)x + (float)y * 0.5f) * 0.42f, (float)currZ);
			}
			return new Vector3((float)y * this.ySpacing * 1.2f, ((float)x + (float)(this.height - y) * 0.5f) * 0.42f, (float)currZ);
		case PyramidSpawner.Direction.down:
			if (!this.invert)
			{
				return new Vector3(((float)x + (float)y * 0.5f) * this.xSpacing, (float)y * -this.ySpacing, (float)currZ);
			}
			return new Vector3(((float)x + (float)(this.height - y) * 0.5f) * this.xSpacing, (float)y * -this.ySpacing, (float)currZ);
		case PyramidSpawner.Direction.left:
			if (!this.invert)
			{
				return new Vector3((float)y * -this.ySpacing * 1.2f, ((float)x + (float)y * 0.5f) * 0.42f, (float)currZ);
			}
			return new Vector3((float)y * -this.ySpacing * 1.2f, ((float)x + (float)(this.height - y) * 0.5f) * 0.42f, (float)currZ);
		default:
			if (!this.invert)
			{
				return new Vector3(((float)x + (float)y * 0.5f) * this.xSpacing, (float)y * this.ySpacing, (float)currZ);
			}
			return new Vector3(((float)x + (float)(this.height - y) * 0.5f) * this.xSpacing, (float)y * this.ySpacing, (float)currZ);
		}
	}

	[ContextMenu("CreateCards")]
	public void CreateCards()
	{
		CardBrush brush = base.GetComponent<CardBrush>();
		GameObject group = UnityEngine.Object.Instantiate(brush.cardGroupPrefab) as GameObject;
		int z = this.width * this.height * 2;
		int cardIndex = 0;
		for (int y = 0; y < this.height; y++)
		{
			for (int x = 0; this.isInRow(x, y); x++)
			{
				GameObject card = UnityEngine.Object.Instantiate(brush.cardPrefab) as GameObject;
				card.transform.parent = group.transform;
				card.name = "Card " + cardIndex;
				card.transform.localPosition = this.getCardPos(x, y, z);
				cardIndex++;
				z -= 2;
			}
		}
	}

	public PyramidSpawner.Direction pyramidAngle;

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
