/*
 * Each frame, copies the count from HudPowerups.GetUndoRemaining into this object's UILabel.
 */
using CyroTix;
using UnityEngine;

public class UndoCounterLabel : MonoBehaviour
{
	private void Start()
	{
		label = GetComponent<UILabel>();
	}

	private void Update()
	{
		label.text = HudPowerups.GetUndoRemaining().ToString();
	}

	private UILabel label;
}
