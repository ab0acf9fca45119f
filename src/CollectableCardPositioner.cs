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
			foreach (object obj in base.transform.parent)
			{
				Transform child = (Transform)obj;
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
			for (int i = 0; i < base.transform.parent.childCount; i++)
			{
				if (base.transform.parent.GetChild(i) == base.transform)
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
		int childCount = base.transform.parent.childCount;
		float angle = this.angleSpread / (float)childCount * (float)myIndex - this.angleSpread / 2f;
		base.transform.localPosition = new Vector3(this.spacing * (float)myIndex, 0f, (float)(-1 * myIndex));
		base.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.back);
	}

	public float spacing = 0.03f;

	public float angleSpread = 90f;
}
