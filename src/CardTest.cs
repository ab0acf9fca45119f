/*
 * A context-menu test that logs a message when both colliders' bounds overlap and this object has
 * the larger z.
 */
using UnityEngine;

public class CardTest : MonoBehaviour
{
	public GameObject other;

	[ContextMenu("TestCollide")]
	void testCollide()
	{
		if(other.collider.bounds.Intersects(this.collider.bounds))
		{
			if(this.transform.position.z > other.transform.position.z)
				Debug.Log("They Collide");
		}
	}
}
