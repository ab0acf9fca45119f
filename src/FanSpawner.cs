using System;
using UnityEngine;

public class FanSpawner : MonoBehaviour
{
	private Vector3 getCardPos(int currZ)
	{
		return new Vector3(0f, 0.24f, (float)currZ);
	}

	private Quaternion getCardRot(int cardNr, int totalCards, float sAngle, float eAngle)
	{
		return Quaternion.Euler(0f, 0f, Mathf.Lerp(sAngle, eAngle, (float)cardNr / (float)totalCards));
	}

	private void CreateStack(float sAngle, float eAngle, int cardCount, int groupId)
	{
		CardBrush brush = base.GetComponent<CardBrush>();
		GameObject group = UnityEngine.Object.Instantiate(brush.cardGroupPrefab) as GameObject;
		int z = cardCount * 2;
		int cardIndex = 0;
		group.transform.localPosition += new Vector3(0f, 0f, 1f / (float)this.splitTo * (float)groupId);
		for (int i = 0; i < cardCount; i++)
		{
			GameObject cardRoot = new GameObject("CardRoot" + cardIndex);
			GameObject card = UnityEngine.Object.Instantiate(brush.cardPrefab) as GameObject;
			cardRoot.transform.parent = group.transform;
			card.transform.parent = cardRoot.transform;
			card.name = "Card " + cardIndex;
			card.transform.localPosition = this.getCardPos(z);
			cardRoot.transform.localRotation = this.getCardRot(i, cardCount, sAngle, eAngle);
			if (this.centralRotOnly)
			{
				card.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
			}
			if (this.invertCardRot)
			{
				float zRot = card.transform.localEulerAngles.z;
				card.transform.localRotation = Quaternion.Euler(0f, 0f, zRot + 180f);
			}
			card.transform.localPosition = new Vector3(0f, this.radious, (float)z);
			z -= 2;
			cardIndex++;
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

	public float radious;

	public int endAngle;

	public bool invertCardRot;

	public int cards = 5;

	public int startAngle = 90;

	public int splitTo = 1;

	public bool centralRotOnly = true;
}
