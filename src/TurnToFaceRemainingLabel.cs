/*
 * Each frame, copies the count from HudPowerups.GetTurnToFaceRemaining into this object's UILabel.
 */
using CyroTix;
using UnityEngine;

public class TurnToFaceRemainingLabel : MonoBehaviour
{
	private void Start()
	{
		label = GetComponent<UILabel>();
	}

	private void Update()
	{
		label.text = HudPowerups.GetTurnToFaceRemaining().ToString();
	}

	private UILabel label;
}
