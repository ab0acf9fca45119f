/*
 * Holds this object at the vertical offset from target that it had in Awake, following target's y
 * while its own x and z stay put.
 */
using UnityEngine;

public class ConstrainY : MonoBehaviour
{
	private void Awake()
	{
		worldOffset = target.transform.position.y - transform.position.y;
	}

	private void Update()
	{
		transform.position = new Vector3(transform.position.x, target.transform.position.y - worldOffset, transform.position.z);
	}

	public Transform target;

	private float worldOffset;
}
