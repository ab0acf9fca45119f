/*
 * Holds the group and card prefabs that spawner components on the same object instantiate.
 */
using UnityEngine;

public class CardBrush : MonoBehaviour
{
	public GameObject cardGroupPrefab;

	public GameObject cardPrefab;
}
