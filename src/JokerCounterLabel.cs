/*
 * Copies the remaining joker count from HudPowerups into this object's label every frame.
 */
using UnityEngine;

public class JokerCounterLabel : MonoBehaviour
{
	UILabel label;

	private void Start()
	{
		label = GetComponent<UILabel>();
	}

	private void Update()
	{
		label.text = CyroTix.HudPowerups.GetJokerRemaining().ToString();
	}
}
