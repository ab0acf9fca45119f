using CyroTix;
using UnityEngine;

public class TurnToFaceRemainingLabel : MonoBehaviour
{
	private void Start()
	{
		this.text = base.GetComponent<UILabel>();
	}

	private void Update()
	{
		this.text.text = HudPowerups.GetTurnToFaceRemaining().ToString();
	}

	private UILabel text;
}
