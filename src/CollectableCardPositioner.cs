/*
 * Every frame, places this card in a fan of its parent's children by sibling index: x steps by
 * spacing, z drops by one per index, and the tilt spreads over angleSpread degrees starting at
 * minus half of it.
 */
using CyroTix;
using UnityEngine;

public class CollectableCardPositioner : MonoBehaviour
{
	private void Start()
	{
	}

	private int count
	{
		get
		{
			int aliveCount = 0;
			foreach (Transform child in transform.parent)
			{
				if (child.GetComponentInChildren<Card>().m_Alive)
				{
					aliveCount++;
				}
			}
			return aliveCount;
		}
	}

	private int myIndex
	{
		get
		{
			for (int i = 0; i < transform.parent.childCount; i++)
			{
				if (transform.parent.GetChild(i) == transform)
				{
					return i;
				}
			}
			return 0;
		}
	}

	private void Update()
	{
		int myIndex = this.myIndex;
		int childCount = transform.parent.childCount;
		// For 90 degrees and three siblings, indices 0, 1 and 2 get -45, -15 and 15 degrees.
		float angle = angleSpread / childCount * myIndex - angleSpread / 2f;
		transform.localPosition = new Vector3(spacing * myIndex, 0f, -myIndex);
		transform.localRotation = Quaternion.AngleAxis(angle, Vector3.back);
	}

	public float spacing = 0.03f;

	public float angleSpread = 90f;
}
