/*
 * Each frame, copies the count from HudPowerups.GetClearTopCardsRemaining into this object's
 * UILabel.
 */
using CyroTix;
using UnityEngine;

public class RemoveTopCardsRemainingLabel : MonoBehaviour
{
	private void Start()
	{
		label = GetComponent<UILabel>();
	}

	private void Update()
	{
		label.text = HudPowerups.GetClearTopCardsRemaining().ToString();
	}

	private UILabel label;
}
