using UnityEngine;

public class ConstrainY : MonoBehaviour
{
	private void Awake()
	{
		this.worldOffset = this.target.transform.position.y - base.transform.position.y;
	}

	private void Update()
	{
		base.transform.position = new Vector3(base.transform.position.x, this.target.transform.position.y - this.worldOffset, base.transform.position.z);
	}

	public Transform target;

	private float worldOffset;
}
