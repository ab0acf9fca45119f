using CyroTix;
using UnityEngine;

public class RemoveTopCardsRemainingLabel : MonoBehaviour
{
	private void Start()
	{
		this.label = base.GetComponent<UILabel>();
	}

	private void Update()
	{
		this.label.text = HudPowerups.GetClearTopCardsRemaining().ToString();
	}

	private UILabel label;
}
