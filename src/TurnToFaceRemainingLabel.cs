using CyroTix;
using UnityEngine;

public class TurnToFaceRemainingLabel : MonoBehaviour
{
	private void Start()
	{
		this.label = base.GetComponent<UILabel>();
	}

	private void Update()
	{
		this.label.text = HudPowerups.GetTurnToFaceRemaining().ToString();
	}

	private UILabel label;
}
